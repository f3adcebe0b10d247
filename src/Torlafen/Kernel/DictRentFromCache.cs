/*
 * Provides an id-keyed lookup of DictRentFrom names. The SqlLogCache base loads the table in full
 * and then refreshes it from Logs entries for the DictRentFrom cache id, passing each row through
 * Translate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictRentFromObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictRentFromCache : SqlLogCache<DictRentFromObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictRentFrom";
        /// <summary>
        /// The join keeps operation 1 and 2 entries only while the row still exists. Operation 3
        /// entries come straight from Logs with null for the name.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictRentFrom t " +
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

        public DictRentFromCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictRentFrom, connection, SelString, RefString)
        {
        }

        protected override void Translate(ref DictRentFromObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        /// <summary>
        /// Not a copy: enumerating it while the cache is being refreshed throws
        /// InvalidOperationException.
        /// </summary>
        public Dictionary<int, DictRentFromObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
