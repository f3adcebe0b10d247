using System;
using System.Collections.Generic;
using Torlafen.MapInterface;
using Torlafen.Kernel;
using BradeZa.Vehicle;

namespace BradeZa.VehicleEvent
{
    /// <summary>
    /// Powers of two, so details combine with OR, for example Location | Drivers = 5. Any new
    /// member must take the next unused bit, 4096.
    /// </summary>
    [Flags]
    public enum EventLoadDetails
    {
        None = 0,
        Location = 1,
        Note = 2,
        Drivers = 4,
        Odometer = 8,
        NotAggregated = 16,
        FuelUsage = 32,
        OverSpeedLimit = 64,
        OverAllowed20 = 128,
        OverAllowed50 = 256,
        SafeDriving = 512,
        EcoDriving = 1024,
        LocationPoints = 2048,
        // Spellings other versions of the code use for the same values.
        Basic = None,
        Driver = Drivers,
        EventNote = Note,
        EndEventOdometer = Odometer,
        NotAggregate = NotAggregated,
        Points = LocationPoints,
        Fuel = FuelUsage,
        StartLocation = Location,
        StopLocation = Location,
        IncludeEndpoints = Location,
        IncludeWho = Drivers,
        IncludeNoteAndType = Note,
        ChangedResource = Drivers,
        // Only the event's own fields (times, distance, speed).
        Account = None,
        RouteProperties = None,
        // The driving statistics of DynamicStatistic.
        Statistic = OverSpeedLimit | OverAllowed20 | OverAllowed50 | SafeDriving | EcoDriving,
        // Spellings of the report part (036).
        Statistics = Statistic,
        DynamicStatistic = Statistic,
        LoadDrivers = Drivers,
        EventsTempAndOptional = Drivers,
        DriverInfo = Drivers,
        Dynamic = Statistic,
        LoadStartPoint = Location | Drivers,
        OnlyBasicInfo = None,
        RoutesBasic = Drivers,
        // IVehicleEvent.EstimatedDistance prorates the loaded Distance: nothing more to load.
        EstDistance = None,
        Speed = None,
        // Spellings of the status part (038): the route points, and no extra load.
        WithPositionPoints = LocationPoints,
        NoFetchTestDrivePeriods = None,
        AllExceptCoordinates = Note | Drivers | Odometer | NotAggregated | FuelUsage | Statistic
    }

    public interface IVehicleEvent
    {
        int IdVehicle { get; }
        int IdEvent { get; }
        IVehicle Vehicle { get; }
        DateTime StartTime { get; }
        DateTime StopTime { get; }

        /// <summary>
        /// EventTime is presumably StopTime − StartTime.
        /// </summary>
        TimeSpan EventTime { get; }
        double?  Distance { get; }
        double?  MaxSpeed { get; }
        double?  AvgSpeed { get; }

        /// <summary>
        /// Methods returns estimated distance of event
        /// </summary>
        /// <remarks>
        /// Event can start before date range's start and stop after range's stop.
        /// Method cuts off parts of event, that are not in date range.
        /// (use this method to get distance of route in specified hour, delimited by midnight - 23:59-0:00)
        /// </remarks>
        /// <param name="fromTime"></param>
        /// <param name="toTime"></param>
        /// <returns></returns>
        double? EstimatedDistance(DateTime fromTime, DateTime toTime);

        /// <summary>
        /// CommonTime returns the part of the event that falls inside the range, for example a
        /// 22:00–02:00 event and a range beginning at midnight give 2 hours.
        /// </summary>
        TimeSpan CommonTime(DateTime fromTime, DateTime toTime);
        PositionPoint StartLocation { get; }
        PositionPoint StopLocation { get; }
        DateTime? StartLocationTime { get; }
        DateTime? StopLocationTime { get; }
        /// <summary>
        /// The diff times give the gap between the event boundary and the time of the located
        /// position.
        /// </summary>
        TimeSpan StartLocationDiffTime { get; }
        TimeSpan StopLocationDiffTime { get; }

        string Note { get; }
        /// <summary>
        /// Null unless the Odometer flag was requested when the event was loaded.
        /// </summary>
        double? EndEventOdometer { get; }
        double? FuelUsageLitres { get; }
        double? FuelUsageAverage { get; }

        IVehicleDriver Driver { get; }
        IDynamicStatistic DynamicStatistic { get; }

        /// <summary>
        /// Stays empty or null unless LocationPoints was requested when the event was loaded.
        /// </summary>
        IEnumerable<VehiclePositionPoint> PositionPoints { get; }
    }
}
