/*
 * Holds DictRentTo names by id. The constructor passes the DictRentTo cache id and both queries to
 * SqlLogCache, which runs them and calls Translate for every returned row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictRentToObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictRentToCache : SqlLogCache<DictRentToObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictRentTo";
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictRentTo t " +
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

        public DictRentToCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictRentTo, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Index gets column 0 and Name gets column 2. GetString fails on NULL, so a name must be
        /// present.
        /// </summary>
        protected override void Translate(ref DictRentToObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictRentToObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
