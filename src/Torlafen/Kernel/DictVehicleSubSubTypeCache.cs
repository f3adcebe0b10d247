/*
 * Caches vehicle sub-subtypes from DictVehicleSubSubType keyed by id, each with its name and
 * parent idVehicleSubType. The SqlLogCache base runs the full load and the refresh from Logs.
 * Translate fills a DictVehicleSubSubTypeObj from each four-column row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo;

namespace Torlafen.Kernel {
    public class DictVehicleSubSubTypeCache : SqlLogCache<DictVehicleSubSubTypeObj> {

        private const string SelString = "SELECT id, null, RTRIM(name), idVehicleSubType FROM DictVehicleSubSubType";
        /// <summary>
        /// Operation 3 rows carry nulls for both name and idVehicleSubType, because they are read
        /// from Logs without the join.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.id, l.operation, RTRIM(t.name), t.idVehicleSubType " +
                                         "FROM Logs l, DictVehicleSubSubType t " +
                                         "WHERE t.id = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION " +
                                         "SELECT l2.idRec, l2.operation, null, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID  " +
                                         "  AND l2.date >= @refTime  " +
                                         "  AND l2.operation = 3";

        public DictVehicleSubSubTypeCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictVehicleSubSubType, connection, SelString, RefString) {

        }

        /// <summary>
        /// GetString and GetInt32 throw on NULL, so each row needs a name and a parent sub-type id.
        /// </summary>
        protected override void Translate(ref DictVehicleSubSubTypeObj obj, SqlDataReader rd) {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.IdVehicleSubType = rd.GetInt32(3);
        }

        /// <summary>
        /// A live values view, so it changes as the cache refreshes.
        /// </summary>
        public Dictionary<int, DictVehicleSubSubTypeObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
