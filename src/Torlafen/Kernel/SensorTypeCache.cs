/*
 * Caches sensor types as SensorTypeObj entries keyed by idSensorType, each with a trimmed name, a
 * global id and a compound-sensor flag, and exposes them through Items. The refresh query returns
 * data rows for log operations 1 and 2 and bare id-and-operation rows for operation 3.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class SensorTypeCache : FentaTo.SqlLogCache<SensorTypeObj>
    {
        // Wybierz
        const string SelString =
            "SELECT idSensorType, null, RTRIM(name), globalID, isCompoundSensor " +
            "FROM SensorTypes";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT t.idSensorType, l.operation, RTRIM(t.name), t.globalID, t.isCompoundSensor " +
            " FROM Logs l, SensorTypes t " +
            "WHERE t.idSensorType = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null, null " +
            "  FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public SensorTypeCache(SqlConnection connection)
            : base(16, connection, SelString, RefString)
        { }
        /// <summary>
        /// globalID and isCompoundSensor are read without null checks, as an int and a bit column.
        /// </summary>
        protected override void Translate(ref SensorTypeObj obj, SqlDataReader rd)
        {
            obj.Index = (rd.GetInt32(0));
            obj.Name = rd.GetString(2);
            obj.GlobalID = rd.GetInt32(3);
            obj.IsCompoundSensor = rd.GetBoolean(4);
        }

        public Dictionary<int, SensorTypeObj>.ValueCollection Items
        {
            get
            {
                return mItemsColl.Values;
            }
        }
    }
}
