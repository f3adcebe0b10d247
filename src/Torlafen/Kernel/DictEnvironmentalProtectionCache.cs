/*
 * Builds the environmental protection lookup from DictEnvironmentalProtection. The SqlLogCache
 * base loads every row with SelString, then re-reads Logs entries dated on or after @refTime with
 * RefString. It hands each row to Translate, and Items exposes the results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictEnvironmentalProtectionObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Caches environmental class names; its cache id is CardFiles.DictEnvironmentalProtections, not a
    /// member named after the class.
    /// </summary>
    public class DictEnvironmentalProtectionCache : SqlLogCache<DictEnvironmentalProtectionObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictEnvironmentalProtection";
        /// <summary>
        /// DISTINCT and UNION collapse repeated log entries. An id updated several times under the
        /// same operation yields one row, while an id logged as both 1 and 2 yields two rows.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictEnvironmentalProtection t " +
            "WHERE t.id = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID  " +
            "  AND l2.date >= @refTime  " +
            "  AND l2.operation = 3";

        public DictEnvironmentalProtectionCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictEnvironmentalProtections, connection, SelString,
                   RefString)
        {
        }

        /// <summary>
        /// Column 0 becomes Index and column 2 becomes Name. RTRIM in both queries means Name
        /// carries no trailing spaces.
        /// </summary>
        protected override void Translate(ref DictEnvironmentalProtectionObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictEnvironmentalProtectionObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
