/*
 * Internal contract for reading a vehicle's position points within a time range.
 */
using System;
using System.Collections.Generic;

namespace BradeZa.Vehicle
{
    internal interface IPositionPointsReader
    {
        IEnumerable<VehiclePositionPoint> GetPoints(IVehicle forVehicle, DateTime fromTime, DateTime toTime);
    }
}
