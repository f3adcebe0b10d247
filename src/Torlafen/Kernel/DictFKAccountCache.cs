/*
 * Supplies the DictFKAccount id-to-name cache. SqlLogCache receives the DictFKAccount cache id,
 * the full-load query and the log-driven refresh query, and Translate turns each returned row into
 * a DictFKAccountObj.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictFKAccountObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictFKAccountCache : SqlLogCache<DictFKAccountObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictFKAccount";
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictFKAccount t " +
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

        public DictFKAccountCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictFKAccount, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Expects a non-NULL name, because GetString throws on NULL.
        /// </summary>
        protected override void Translate(ref DictFKAccountObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictFKAccountObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
