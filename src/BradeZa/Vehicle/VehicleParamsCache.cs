/*
 * Caches vehicle parameter lists per measure object id behind a lazily created shared instance.
 * GetParameters works under a lock and drops the map once the refresh timeout reports expiry. It
 * reloads every parameter through VehicleParametersReader when the map is empty or lacks the
 * vehicle's id, and returns null for ids still absent afterwards.
 */
using BradeZa.VehicleParameters;
using BradeZa.Vehicle;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace BradeZa.Vehicle
{
    public class VehicleParamsCache
    {

        private static VehicleParamsCache Instance;


        private IDictionary<int, IList<IVehicleParameter>> ParametersByIDMO;
        private object Locker = new object();

        public static VehicleParamsCache GetInstance()
        {
            if(Instance==null)
            {
                Instance = new VehicleParamsCache();
            }
            return Instance;
        }

        /// <summary>
        /// Expiry is tracked by this timeout object itself, not by a time the caller passes in.
        /// </summary>
        FentaTo.Timeout TO_RefreshCache = new FentaTo.Timeout(5.1112, FentaTo.Timeout.ETimeUnit.Minutes, false);
		
		private VehicleParamsCache()
        {

        }

        public IEnumerable<IVehicleParameter> GetParameters(IVehicle forVehicle, SqlConnection connection)
        {

            lock (Locker)
            {
                if (TO_RefreshCache.IsTimeout())
                {
                    ParametersByIDMO = null;
                }
                // A missing id forces a full reload even before the timeout expires.
                if (ParametersByIDMO == null || !ParametersByIDMO.ContainsKey(forVehicle.VehicleId))
                {
                    var reader = new VehicleParametersReader(connection);
                    ParametersByIDMO = reader.GetParametersByMOID();
                }
                // Callers get null, not an empty sequence, for vehicles without parameters.
                if (!ParametersByIDMO.ContainsKey(forVehicle.VehicleId))


                   return null;

                return ParametersByIDMO[forVehicle.VehicleId];
            }

        }

        /// <summary>
        /// The next GetParameters call reloads from the database.
        /// </summary>
        public void Clear()
        {
            ParametersByIDMO = null;
        }



    }
}
