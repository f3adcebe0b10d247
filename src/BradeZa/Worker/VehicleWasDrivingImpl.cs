/*
 * Record of one vehicle and the start and end of a span when it was driven, filled by WorkerImpl.
 */
using System;
using BradeZa.Vehicle;

namespace BradeZa.Worker
{
    internal class VehicleWasDrivingImpl : IVehicleWasDriving
    {
        #region IVehicleWasDriving Members

        public IVehicle Vehicle { get; internal set; }

        public DateTime FromTime { get; internal set; }

        public DateTime ToTime { get; internal set; }

        #endregion
    }
}
