using System;
using Torlafen.DataTypes;

namespace BradeZa.CountersSynchronizations
{
    public interface ICounterSynchronization
    {
        int Id { get; }
        /// <summary>
        /// WorkerId is null when no worker is tied to the synchronization.
        /// </summary>
        int? WorkerId { get; }
        DateTime SynchronizationTime { get; }
        /// <summary>
        /// AddTime records when the row was entered, which may differ from SynchronizationTime, the
        /// moment the counter value applies.
        /// </summary>
        DateTime AddTime { get; }
        /// <summary>
        /// Value is a distance or a number of motor hours, depending on Type.
        /// </summary>
        double Value { get; }
        SyncCounterTypes SynchronizationType { get; }
        CounterTypes Type { get; }
    }

    /// <summary>
    /// Vsechny metody potrebujici z DB cist Counter Synchronizations by mely byt dostupne pres tento reader.
    /// </summary>
    public interface ICounterSyncronizationsReader
    {
        /// <summary>
        /// Returns the most recent synchronization of the given counter type for the vehicle.
        /// </summary>
        ICounterSynchronization GetLastSynchronization(Vehicle.IVehicle vehicle, CounterTypes type);
    }
}
