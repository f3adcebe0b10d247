/*
 * Gives access to vehicles, workers, aggregation types and RFID identifier records.
 * IBradeZaInternal has no access modifier, so it is internal to its assembly. It adds
 * TryGetWorker, which sits beside GetWorker and also looks a worker up by index.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using BradeZa.AggregationTypes;
using BradeZa.Vehicle;
using BradeZa.Worker;

namespace BradeZa
{
    public interface IBradeZa
    {
        IVehicle GetVehicle(int index);
        IWorker GetWorker(int index);
        IEnumerable<IVehicle> GetVehiclesForWorkersWasDriving(IEnumerable<int> workersIds, DateTime fromTime, DateTime toTime);
        IEnumerable<IAggregationType> GetAggregations();

        IAggregationType GetPrivateRouteAggregation();
        IAggregationType GetBusinessRouteAggregation();
        /// <summary>
        /// Returns a bool and takes the RFID tag, the target worker id and the time from which the
        /// new assignment applies.
        /// </summary>
        bool RewriteIdentifierToWorker(long rfid, int workerId, DateTime fromTime);
        WorkerRfid GetLastRfidTagUsage(long rfid);
        IWorker CheckRfidConflict(WorkerRfid rfidData, DateTime? currentApplyDate);
    }

    /// <summary>
    /// Internal interface for executable bradeza
    /// </summary>
    interface IBradeZaInternal: IBradeZa
    {
        IWorker TryGetWorker(int index);
    }
}
