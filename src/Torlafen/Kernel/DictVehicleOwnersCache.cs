/*
 * Caches vehicle owners from DictVehicleOwner as DictVehicleOwnerObj items keyed by id and
 * displayed by name. The base SqlLogCache runs SelString for a full load and RefString for the
 * rows logged against this table's CardFiles id since @refTime. Translate maps either result by
 * ordinal.
 */
using FentaTo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class DictVehicleOwnerObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictVehicleOwnerCache : SqlLogCache<DictVehicleOwnerObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictVehicleOwner";

        /// <summary>
        /// The UNION branch returns operation 3 log rows with a null name, which pads them to the
        /// three columns of the first branch.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) FROM Logs l, " +
                                         "DictVehicleOwner t WHERE t.id = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public DictVehicleOwnerCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictVehicleOwner, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Column 1 is skipped: it is null in SelString and holds the log operation in RefString.
        /// </summary>
        protected override void Translate(ref DictVehicleOwnerObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictVehicleOwnerObj>.ValueCollection Items => mItemsColl.Values;
    }
}
