using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using BradeZa.CountersSynchronizations;
using BradeZa.VehicleEvent;
using BradeZa.VehicleParameters;

namespace BradeZa.Vehicle
{
    public interface IVehicle
    {
        /// <summary>
        /// VehicleId identifies the vehicle; Data carries its cached record.
        /// </summary>
        int VehicleId { get; }
        MeasureObjectObj Data { get; }
        bool HasFuel { get; }
        bool HasDistanceCounter { get; }
        bool HasMotohoursCounter { get; }
        ITaxInformations TaxInformations { get; }

        /// <summary>
        /// Gets routes
        /// </summary>
        /// <param name="toLoad">No value except: 
        /// Location = 1,
        /// Note = 2,
        /// Drivers = 4,
        /// Odometer = 8
        /// </param>
        /// <returns>if toLoad equals 0, than returns IEnumerable&lt;short&gt; with EventIds</returns>
        IEnumerable<IVehicleEvent> GetRoutes(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = default(EventLoadDetails));

        /// <summary>
        /// Gets work
        /// </summary>
        /// <param name="toLoad">No value except: 
        /// Location = 1,
        /// Note = 2,
        /// Drivers = 4,
        /// Odometer = 8
        /// </param>
        /// <returns>if toLoad equals 0, than returns IEnumerable&lt;short&gt; with EventIds</returns>
        IEnumerable<IVehicleEvent> GetWork(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = default(EventLoadDetails));

        /// <summary>
        /// Gets work
        /// </summary>
        /// <param name="toLoad">No value except: 
        /// Location = 1,
        /// Note = 2,
        /// Drivers = 4,
        /// Odometer = 8
        /// </param>
        /// <returns>if toLoad equals 0, than returns IEnumerable&lt;short&gt; with EventIds</returns>
        IEnumerable<IVehicleEvent> GetEffectiveWork(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = default(EventLoadDetails));

        /// <summary>
        /// Same as GetRoutes but for any aggregation type chosen by its id, such as one from
        /// IBradeZa.GetAggregations.
        /// </summary>
        IEnumerable<IVehicleEvent> GetEvents(DateTime fromTime, DateTime toTime, int idAggregationType, EventLoadDetails toLoad = default(EventLoadDetails));
        /// <summary>
        /// With toTime null, only the moment fromTime counts; offsetMinutes widens the search
        /// window, by 5 minutes unless told otherwise.
        /// </summary>
        IVehicleDriver GetDriverWhoMostLikelyUsedVehicleInAboutTime(DateTime fromTime, DateTime? toTime = null, int offsetMinutes = 5);
        IEnumerable<IVehicleDriver> GetVehicleDrivers(DateTime fromTime, DateTime toTime);

        IEnumerable<IVehicleParameter> GetParameters();
        IVehicleParameter GetParameterForCanOdometer();

        /// <summary>
        /// The last synchronizations of the odometer and of the motor hour counter each serve as
        /// the base for later counter values.
        /// </summary>
        ICounterSynchronization GetLastOdometerCounterSynchronization();
        ICounterSynchronization GetLastMotoHourCounterSynchronization();
        bool HasMotohoursCounterParameter();
        bool HasDistanceCounterFromCAN();

        double? GetOdometer(DateTime timeStamp);
        /// <summary>
        /// The FromCache variants return values that are already held, where the plain ones may
        /// read them again; both return null when no value is known.
        /// </summary>
        double? GetOdometerFromCache(DateTime timeStamp);
        double? GetMotoHours(DateTime timeStamp);
        double? GetMotoHoursFromCache(DateTime timeStamp);
        /// <summary>
        /// GetCounterValue returns one reading for the time, without saying which counter it came
        /// from.
        /// </summary>
        double? GetCounterValue(DateTime timeStamp);

        double? GetFuelUsage(DateTime fromTime, DateTime toTime);
        /// <summary>
        /// idAggType narrows the fuel data to events of one aggregation type.
        /// </summary>
        IEnumerable<FuelUsageData> GetFuelUsageData(DateTime fromTime, DateTime toTime, int idAggType);
        bool HaveAggregation(int idAggregationType);
        IEnumerable<VehiclePositionPoint> GetPositionPoints(DateTime fromTime, DateTime toTime);
        void MoveToArchive();
    }
}
