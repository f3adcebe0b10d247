/*
 * Caches odometer readings for every measure object, keyed by id and loaded in one query for a
 * given time, behind a lazily created shared instance. GetOdometer works under a lock: it drops
 * the map when the requested time is more than five minutes from the time of the last load, and
 * reloads it when the map is empty or lacks the vehicle's id. It returns null for ids still absent
 * after that reload. Clear drops the map so the next call reloads.
 */
using BradeZa.Vehicle;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BradeZa.Vehicle
{

    public class VehicleOdometerCache
    {

        private static VehicleOdometerCache Instance;


        private IDictionary<int, double?> OdometerByIDMO;
        private object Locker = new object();

        public static VehicleOdometerCache GetInstance()
        {
            if(Instance==null)
            {
                Instance = new VehicleOdometerCache();
            }
            return Instance;
        }

        private DateTime CacheTime = DateTime.MinValue;
		
		private VehicleOdometerCache()
        {

        }

        public double? GetOdometer(IVehicle forVehicle, DateTime time, SqlConnection connection)
        {

            lock (Locker)
            {
                // Duration makes the gap absolute, so times five minutes or more before or after
                // CacheTime both count. With CacheTime 10:00, a request at 10:04 keeps the map and
                // one at 09:54 drops it.
                if ((time - CacheTime).Duration() > TimeSpan.FromMinutes(5d))
                {
                    OdometerByIDMO = null;
                }
                // An unknown id reloads the whole map even inside the window, and the window
                // restarts at this call's time.
                if (OdometerByIDMO == null || !OdometerByIDMO.ContainsKey(forVehicle.VehicleId))
                {
                    OdometerByIDMO = GetOdometersByMOID(time, connection);
                    CacheTime = time;
                }
                // Null here means the id is unknown, while a stored null means the database
                // returned no odometer.
                if (! OdometerByIDMO.ContainsKey(forVehicle.VehicleId))


                    return null;

                return OdometerByIDMO[forVehicle.VehicleId];
            }

        }

        public void Clear()
        {
            OdometerByIDMO = null;
        }


        private IDictionary<int, double?> GetOdometersByMOID( DateTime timeStamp, SqlConnection connection)
        {
            var cmd = connection.CreateCommand();


            // Yields one row per measure object, with the scalar function evaluated for each id at
            // the given time.
            cmd.CommandText = @"
                	SELECT mo.idMeasureObject, x.odo
                     FROM MeasureObjects mo
		                 CROSS APPLY (SELECT [dbo].GetOdometerNoSynch(mo.idMeasureObject, @time) as odo) as x ";

            
            cmd.Parameters.Add("@time", System.Data.SqlDbType.DateTime).Value = timeStamp;

            
            Dictionary<int, double?> odoByMOID = new Dictionary<int, double?>();

            using (var rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    int mo = rd.GetInt32(0);
                    // A NULL column is kept as null, and other values are read as float and
                    // widened to double.
                    double? odo = rd.IsDBNull(1)? default(double?) : rd.GetFloat(1);
                    // If an id repeats, the last row read wins.
                    if (odoByMOID.ContainsKey(mo))
                    {
                       odoByMOID[mo] = odo;
                        
                    }
                    else
                    {
                        odoByMOID.Add(mo, odo);

                    }

                }
            }
           

            return odoByMOID;
        }


    }
}
