/*
 * Caches vehicle equipment from FMEquipment as VehicleEquipmentObj items keyed by idEquipment,
 * which can be used as tag list entries. SqlLogCache runs SelString for the full set and RefString
 * for the rows logged against this table's CardFiles id since @refTime. Translate keeps the id and
 * the name, and GetNames turns a list of ids into one display string.
 */
using FentaTo;
using Torlafen.DataTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class VehicleEquipmentObj : BaseCacheObj, ITagListItem
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }

        public string TagName => Name;
        public int TagValue => Index;
    }

    public class VehicleEquipmentCache : SqlLogCache<VehicleEquipmentObj>
    {
        private const string SelString = "SELECT idEquipment, null, RTRIM(name) FROM FMEquipment";

        /// <summary>
        /// Operation 3 rows carry only the id and the operation, with a null name in the UNION
        /// branch.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idEquipment, l.operation, RTRIM(t.name) FROM Logs l, " +
                                         "FMEquipment t WHERE t.idEquipment = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2 " +
                                         "WHERE l2.idTable = @cacheID " +
                                         " AND l2.date >= @refTime " +
                                         " AND l2.operation = 3";

        public VehicleEquipmentCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.VehicleEquipment, connection, SelString, RefString)
        {
        }

        protected override void Translate(ref VehicleEquipmentObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, VehicleEquipmentObj>.ValueCollection Items => mItemsColl.Values;

        /// <summary>
        /// Return comma separated equipment names for the list of equipment ids.
        /// </summary>
        /// <param name="equipmentIds">Equipment ids.</param>
        /// <returns>le, isolace, zvuk, ..</returns>
        public string GetNames(IList<int> equipmentIds)
        {
            // A null or empty list returns an empty string without reading the cache.
            if (equipmentIds == null || !equipmentIds.Any())
            {
                return String.Empty;
            }

            var sb = new StringBuilder();
            foreach (var eqId in equipmentIds)
            {
                // Names are added in list order, and a repeated id repeats its name.
                VehicleEquipmentObj eq = TryGetItem(eqId);
                // The separator depends on the buffer length. Ids named "A" and "B" give "A, B".
                // If the first name is empty, the buffer is still empty, so "" and "B" give "B"
                // with no leading comma.
                if (sb.Length == 0)
                {
                    sb.Append(eq.Name);
                }
                else
                {
                    sb.AppendFormat(", {0}", eq.Name);
                }
            }

            return sb.ToString();
        }
    }
}
