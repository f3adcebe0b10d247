/*
 * Keeps route target names from DictRouteTarget in an id-keyed cache. SelString loads it and
 * RefString updates it through the SqlLogCache base, with Translate filling each object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictRouteTargetObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictRouteTargetCache : SqlLogCache<DictRouteTargetObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictRouteTarget";
        /// <summary>
        /// Both halves return id, operation and name so that UNION can combine them. The operation
        /// 3 half has no join and therefore no name.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictRouteTarget t " +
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

        public DictRouteTargetCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictRouteTarget, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Only the id and the trimmed name are copied; column 1 is not read here.
        /// </summary>
        protected override void Translate(ref DictRouteTargetObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        /// <summary>
        /// A live view of the base dictionary's values.
        /// </summary>
        public Dictionary<int, DictRouteTargetObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
