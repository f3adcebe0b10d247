/*
 * Caches car body names from DictCarBody by id. The SqlLogCache base runs SelString for the full
 * load and RefString for changes logged since @refTime, and Translate maps each row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictCarBodyObj : BaseCacheObj
    {
        public string Name;
        public int IdVehicleType;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictCarBodyCache : SqlLogCache<DictCarBodyObj>
    {
        /// <summary>
        /// The null column stands where the refresh query returns the log operation, which keeps
        /// both result layouts aligned.
        /// </summary>
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictCarBody";
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictCarBody t " +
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

        public DictCarBodyCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictCarBody, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Fills Index from column 0 and Name from column 2; the operation in column 1 is not read
        /// here.
        /// </summary>
        protected override void Translate(ref DictCarBodyObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        /// <summary>
        /// A live view over the base dictionary's values, not a snapshot.
        /// </summary>
        public Dictionary<int, DictCarBodyObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
