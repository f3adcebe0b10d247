/*
 * Keeps one shared cache of the last counter synchronizations, keyed first by counter type and
 * then by vehicle id, and reads it from the database through CounterSynchronizationsReader.
 * GetLastSynchronization runs under a lock. It drops everything when the refresh timeout reports
 * expiry, loads a type's map on the first request for that type, and reloads that map when the
 * vehicle is missing from it.
 */
using Torlafen.DataTypes;
using BradeZa.CountersSynchronizations;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo;

namespace BradeZa.Vehicle
{
    public class VehicleCounterSynchCache
    {
        /// <summary>
        /// Builds the single instance on the first call and returns that same object after that;
        /// the constructor is private, so this is the only way to get one.
        /// </summary>
        public static VehicleCounterSynchCache GetInstance()
        {
            if (Instance == null)
            {
                Instance = new VehicleCounterSynchCache();
            }
            return Instance;
        }

        public ICounterSynchronization GetLastSynchronization(IVehicle forVehicle, CounterTypes type, SqlConnection connection)
        {
            lock (Locker)
            {
                if (TO_RefreshCache.IsTimeout())
                {
                    Counters = null;
                }
                if (Counters == null)
                {
                    Counters = new Dictionary<CounterTypes, IDictionary<int, ICounterSynchronization>>();
                }

                // A known type whose map lacks this vehicle is reread in full, so a vehicle with
                // no synchronization of that type causes a database read on every call until the
                // whole cache is dropped.
                if (!Counters.ContainsKey(type))
                {
                    CounterSynchronizationsReader reader = new CounterSynchronizationsReader(connection);
                    Counters.Add(type, reader.GetLastSynchronizationByMOID(type));
                }
                else if (!Counters[type].ContainsKey(forVehicle.VehicleId))
                {
                    CounterSynchronizationsReader reader = new CounterSynchronizationsReader(connection);
                    Counters[type] = reader.GetLastSynchronizationByMOID(type);
                }

                if (!Counters.TryGetValue(type, out var pairs))
                {
                    return null;
                }

                // Null here means the vehicle is still absent after the reload, not that the load
                // failed.
                if (!pairs.ContainsKey(forVehicle.VehicleId))
                {
                    return null;
                }

                return pairs[forVehicle.VehicleId];
            }
        }

        public void Clear()
        {
            Counters = null;
        }

        private VehicleCounterSynchCache()
        {

        }

        private static VehicleCounterSynchCache Instance;
        private object Locker = new object();
        private IDictionary<CounterTypes, IDictionary<int, ICounterSynchronization>> Counters;
        private Timeout TO_RefreshCache = new Timeout(5.1112, Timeout.ETimeUnit.minutes, false);
    }
}
