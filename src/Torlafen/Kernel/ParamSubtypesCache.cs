/*
 * Caches parameter subtypes from ParamSubtypes as ParamSubtypeObj items keyed by idParamSubtype
 * and shown by name. The base class loads them with SelString and applies logged changes with
 * RefString, and Translate reads the id and the name from either result.
 */
using FentaTo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class ParamSubtypeObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class ParamSubtypesCache : SqlLogCache<ParamSubtypeObj>
    {
        private const string SelString = "SELECT idParamSubtype, null, RTRIM(name) FROM ParamSubtypes";

        /// <summary>
        /// The first branch reads current names for log operations 1 and 2. The second branch
        /// returns operation 3 rows from Logs alone, whether or not a ParamSubtypes row with that
        /// id exists.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idParamSubtype, l.operation, RTRIM(t.name) FROM Logs l, " +
                                         "ParamSubtypes t WHERE t.idParamSubtype = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public ParamSubtypesCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.ParamSubtypes, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Name comes from column 2 via GetString, so the name column must be non-null.
        /// </summary>
        protected override void Translate(ref ParamSubtypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, ParamSubtypeObj>.ValueCollection Items => mItemsColl.Values;
    }
}
