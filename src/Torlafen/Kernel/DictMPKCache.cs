/*
 * Caches DictMPK names keyed by id. The SqlLogCache base fills the cache from SelString and then
 * updates it from Logs rows via RefString, with Translate mapping each row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictMPKObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictMPKCache : SqlLogCache<DictMPKObj>
    {
        /// <summary>
        /// Three columns: the id, a null in place of the log operation, and the trimmed name.
        /// </summary>
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictMPK";
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictMPK t " +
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

        public DictMPKCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictMPK, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Reads the id and name and leaves the operation column alone; a NULL name makes GetString
        /// throw.
        /// </summary>
        protected override void Translate(ref DictMPKObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        /// <summary>
        /// Reflects later refreshes because it is the dictionary's own values view.
        /// </summary>
        public Dictionary<int, DictMPKObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
