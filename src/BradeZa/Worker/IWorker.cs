/*
 * A worker exposes its cached data, a name in a chosen format and a lookup of an RFID identifier.
 * It also lists the vehicles it drove in a time range, each returned as an IVehicleWasDriving with
 * a vehicle and a FromTime–ToTime period.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using BradeZa.Vehicle;

namespace BradeZa.Worker
{
    /// <summary>
    /// Vehicle was driving in period
    /// </summary>
    public interface IVehicleWasDriving
    {
        IVehicle Vehicle { get; }
        DateTime FromTime { get; }
        DateTime ToTime { get; }
    }

    public interface IWorker
    {
        int IdWorker { get; }
        WorkerCacheObj Data { get; }
        IEnumerable<IVehicleWasDriving> GetVehiclesWasDriving(DateTime fromTime, DateTime toTime);
        string GetName(EWorkerNameFormat format);
        WorkerRfid GetIdentifier(long rfidTag);
    }
}
