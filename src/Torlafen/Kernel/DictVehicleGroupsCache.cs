/*
 * Caches vehicle groups from DictVehicleGroup as DictVehicleGroupObj items keyed by id, and each
 * item's ToString returns its name. SelString loads all rows, and RefString loads the rows named
 * in Logs for this table's CardFiles id since @refTime. Translate reads columns 0 and 2 of either
 * query.
 */
using FentaTo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class DictVehicleGroupObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictVehicleGroupCache : SqlLogCache<DictVehicleGroupObj>
    {
        /// <summary>
        /// Column 1 is null to match RefString, where it holds the log operation. There is no ORDER
        /// BY, so the row order is not defined.
        /// </summary>
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictVehicleGroup";

        private const string RefString = "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) FROM Logs l, " +
                                         "DictVehicleGroup t WHERE t.id = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public DictVehicleGroupCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictVehicleGroup, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Name is read with GetString, which throws on DBNull, so the name column must be
        /// non-null.
        /// </summary>
        protected override void Translate(ref DictVehicleGroupObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictVehicleGroupObj>.ValueCollection Items => mItemsColl.Values;
    }
}
