/*
 * Caches motohours per measure-object id, computed for all objects by one SQL query at a given
 * time, so lookups for many vehicles share a single round trip. GetMotoHours runs under a lock and
 * discards the map when the requested time is more than five minutes from the last load's time. It
 * reloads the whole map when the map is empty or lacks the vehicle, and records the requested time
 * as the new load time. Clear drops the map so the next call reloads.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BradeZa.Vehicle
{
    public class VehicleMotoHoursCache
    {
        public static VehicleMotoHoursCache GetInstance()
        {
            if (Instance == null)
            {
                Instance = new VehicleMotoHoursCache();
            }
            return Instance;
        }

        public double? GetMotoHours(IVehicle forVehicle, DateTime time, SqlConnection connection)
        {
            lock (Locker)
            {
                // Age is measured against the requested time, not the clock. A request 5 min 1 s
                // after the last load's time drops the cache. An earlier time is measured by the
                // size of the difference in the same way.
                if ((time - CacheTime).Duration() > TimeSpan.FromMinutes(5))
                {
                    MotoHoursByIDMO = null;
                }
                // A reload replaces the values for every vehicle with values at this request's
                // time, so entries cached for other vehicles move to the new time as well.
                if (MotoHoursByIDMO == null || !MotoHoursByIDMO.ContainsKey(forVehicle.VehicleId))
                {
                    MotoHoursByIDMO = GetMotoHoursByMOID(time, connection);
                    CacheTime = time;
                }

                // An id missing from the query result gives null, and so does an id whose function
                // result was NULL; callers cannot tell these apart.
                if (!MotoHoursByIDMO.ContainsKey(forVehicle.VehicleId))
                {
                    return null;
                }

                return MotoHoursByIDMO[forVehicle.VehicleId];
            }
        }

        public void Clear()
        {
            MotoHoursByIDMO = null;
        }

        private VehicleMotoHoursCache()
        {

        }
        private IDictionary<int, double?> GetMotoHoursByMOID(DateTime timeStamp, SqlConnection connection)
        {
            SqlCommand cmd = connection.CreateCommand();
            // The ids are the union of objects that have at least one sync counter of @counterType
            // and objects that have a parameter of @paramType. UNION removes overlap between the
            // two sets, and the database function is then evaluated once per id at @time.
            cmd.CommandText = @"
          SELECT t.idMeasureObject, x.motoHours
            FROM
            (
            SELECT distinct mo.idMeasureObject
                FROM MeasureObjects mo
	              CROSS APPLY (SELECT TOP 1 Id = sc.idSyncCounter
					            FROM FMSyncCounter sc
					            WHERE sc.idMeasureObject = mo.idMeasureObject AND idCounterType = @counterType ) as x
            UNION
            SELECT distinct p.idMeasureObject 
               FROM Parameters p 
               WHERE p.idParamType = @paramType
            ) t
            CROSS APPLY (SELECT [dbo].GetWorkTime_MotoHours(t.idMeasureObject, @time) as motoHours) as x ";

            cmd.Parameters.Add("@time", System.Data.SqlDbType.DateTime).Value = timeStamp;
            cmd.Parameters.Add("@counterType", System.Data.SqlDbType.Int).Value = (int)Torlafen.DataTypes.CounterTypes.MILLIS;
            cmd.Parameters.Add("@paramType", System.Data.SqlDbType.Int).Value = (int)Torlafen.DataTypes.ParamTypes.MOTO_HOURS_HISTORICAL;
            Dictionary<int, double?> retDictionary = new Dictionary<int, double?>();
            using (SqlDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    int id = rdr.GetInt32(0);
                    // GetFloat expects a SQL real column. A NULL result is stored as a null entry
                    // rather than skipped, so the id still counts as present for the reload check.
                    double? motoHours = (rdr.IsDBNull(1) ? (double?)null : rdr.GetFloat(1));
                    // A repeated id keeps the value from the last row read instead of throwing
                    // from Add.
                    if (retDictionary.ContainsKey(id))
                    {
                        retDictionary[id] = motoHours;
                    }
                    else
                    {
                        retDictionary.Add(id, motoHours);
                    }
                }
            }
            return retDictionary;
        }

        private static VehicleMotoHoursCache Instance;

        private object Locker = new object();
        private DateTime CacheTime = DateTime.MinValue;
        private IDictionary<int, double?> MotoHoursByIDMO;
    }
}
