/*
 * Represents one vehicle over a SQL connection and answers questions about its events, counters,
 * fuel, drivers, parameters and tax data, mostly with parameterized SQL and partly through
 * singleton caches. GetEvents is the central path. BuildEventsQuery assembles columns and joins
 * from the EventLoadDetails flags, and LoadVehicleEvent reads them back under the same flags.
 * Optional steps then append raw binary periods and attach drivers, fuel usage and GPS points, in
 * that order. Parameters, the capability flags, last counter synchronizations and tax data are
 * loaded on first use and kept for the life of the instance. MoveToArchive may record a final
 * odometer reading around the archive procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;
using BradeZa.VehicleParameters;
using BradeZa.VehicleEvent;
using Torlafen.DataTypes;
using BradeZa.CountersSynchronizations;

namespace BradeZa.Vehicle
{
    /// <summary>
    /// Answers IVehicle queries for the single vehicle whose id is Data.Index. Every query runs on
    /// the connection given to the constructor, and how much each event carries depends on the
    /// EventLoadDetails flags the caller passes.
    /// </summary>
    class VehicleImpl : IVehicle
    {
        /// <summary>
        /// Used as seconds added on each side of an event's fuel window. JoinNotAggregated also
        /// uses it as the minimum duration, in seconds, of a raw binary period it will merge.
        /// </summary>
        private const int AdditionalSecondsForFuelCalculation = 5;
        /// <summary>
        /// Union of the five flags whose columns come from the DynamicStats join. The test (toLoad
        /// &amp; DynamicStatDetails) &gt; 0 is true when at least one of them is set, and both the
        /// query builder and the row loader use this same mask.
        /// </summary>
        private const EventLoadDetails DynamicStatDetails = EventLoadDetails.OverSpeedLimit | 
            EventLoadDetails.OverAllowed20 | EventLoadDetails.OverAllowed50 | EventLoadDetails.SafeDriving | EventLoadDetails.EcoDriving;

        /// <summary>
        /// Shared by every query in the class. The shown code never opens or closes it, so it must
        /// already be open whenever a method that queries is called.
        /// </summary>
        private SqlConnection Connection;
        /// <summary>
        /// In the shown code, used only to turn worker ids into worker objects when driver rows are
        /// read.
        /// </summary>
        private IBradeZaInternal ApplicationInstance;

        /// <summary>
        /// Null means not yet computed. Each of these three flags is set on the first read of its
        /// property and never reset afterwards.
        /// </summary>
        private bool? _HasFuel;
        private bool? HasDistanceCounterValue;
        private bool? HasMotohoursCounterValue;
        /// <summary>
        /// Stays null until GetParameters first fills it from the shared parameter cache.
        /// </summary>
        private IEnumerable<IVehicleParameter> Parameters;
        /// <summary>
        /// Filled by the TaxInformations getter after the first successful read.
        /// </summary>
        private ITaxInformations TaxInformationsValue;
        /// <summary>
        /// Per-instance store of the last synchronization for each counter type.
        /// GetLastCounterSynchronization and MoveToArchive fill it.
        /// </summary>
        private IDictionary<CounterTypes, ICounterSynchronization> LastSynchronizations = new Dictionary<CounterTypes, ICounterSynchronization>();
       
        /// <summary>
        /// Only stores its arguments and runs no query. All database work happens later, on first
        /// use of a member.
        /// </summary>
        public VehicleImpl(MeasureObjectObj vehicleData, SqlConnection connection, IBradeZaInternal instance)
        {
            Data = vehicleData;
            Connection = connection;
            ApplicationInstance = instance;
        }

        /// <summary>
        /// The vehicle record. VehicleId and DistanceMeasureType are read from it.
        /// </summary>
        public MeasureObjectObj Data { get; private set; }

        public int VehicleId { get { return Data.Index; } }

       /// <summary>
       /// True when any parameter is a fuel level or fuel usage meter. The first read loads the
       /// parameter list through GetParameters if it has not been loaded yet.
       /// </summary>
       public bool HasFuel
        {
            get
            {
                if (_HasFuel == null)
                {
                    _HasFuel = VehicleHasFuelParameters();
                }
                return _HasFuel.Value;
            }
        }
       
        /// <summary>
        /// Because || short-circuits, the CAN parameter check runs first and the synchronization
        /// lookup runs only when that check fails. Either step may query the database on the first
        /// read.
        /// </summary>
        public bool HasDistanceCounter
        {
            get
            {
                if (HasDistanceCounterValue == null)
                {
                    // Cached after the first read; a distance counter comes either from a CAN
                    // parameter or from a manual odometer synchronization.
                    HasDistanceCounterValue = HasDistanceCounterFromCAN() || HasDistanceCounterSynchronization();
                }
                return HasDistanceCounterValue.Value;
            }
        }
        
        /// <summary>
        /// As with the distance flag, the synchronization lookup runs only when no Counter-type
        /// parameter exists.
        /// </summary>
        public bool HasMotohoursCounter
        {
            get
            {
                if (HasMotohoursCounterValue == null)
                { 
                    // Cached after the first read, like the distance flag.
                    HasMotohoursCounterValue = HasMotohoursCounterParameter() || 
                        HasMotohoursCounterSynchronization();
                }
                return HasMotohoursCounterValue.Value;
            }
        }
       
        /// <summary>
        /// Returns events of the moving-vehicle aggregation type. GetWork and GetEffectiveWork
        /// below differ only in the aggregation type they pass to GetEvents.
        /// </summary>
        public IEnumerable<IVehicleEvent> GetRoutes(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = EventLoadDetails.None)
        {
            return GetEvents(fromTime, toTime, (int)EAggregateValues.MovingVehicle, toLoad);
        }

        public IEnumerable<IVehicleEvent> GetWork(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = EventLoadDetails.None)
        {
            return GetEvents(fromTime, toTime, (int)EAggregateValues.WorkVehicle, toLoad);
        }

        public IEnumerable<IVehicleEvent> GetEffectiveWork(DateTime fromTime, DateTime toTime, EventLoadDetails toLoad = EventLoadDetails.None)
        {
            return GetEvents(fromTime, toTime, (int)EAggregateValues.PerfectVehicle, toLoad);
        }

        /// <summary>
        /// Queries the database on every call. GetOdometerFromCache instead goes through the shared
        /// odometer cache.
        /// </summary>
        public double? GetOdometer(DateTime timeStamp)
        {
            return GetCounterState(CounterTypes.Odometer, timeStamp);
        }

        /// <summary>
        /// Passes this vehicle and the connection so the singleton cache can load the value when it
        /// does not have it.
        /// </summary>
        public double? GetOdometerFromCache(DateTime timeStamp)
        {
            return VehicleOdometerCache.GetInstance().GetOdometer(this, timeStamp, Connection);
        }

        public double? GetMotoHours(DateTime timeStamp)
        {
            return GetCounterState(CounterTypes.MotoHours, timeStamp);
        }

        public double? GetMotoHoursFromCache(DateTime timeStamp)
        {
            return VehicleMotoHoursCache.GetInstance().GetMotoHours(this, timeStamp, Connection);
        }

        /// <summary>
        /// Prefers the odometer, so a vehicle that has both a distance and a motohours counter
        /// always returns its odometer reading. It returns null when the vehicle has neither
        /// counter. The first call may query for parameters and synchronizations.
        /// </summary>
        public double? GetCounterValue(DateTime timeStamp)
        {
            if (HasDistanceCounter)
            {
                return GetOdometer(timeStamp);
            }
            else if (HasMotohoursCounter)
            {
                return GetMotoHours(timeStamp);
            }
            return null;
        }

        /// <summary>
        /// Chooses one of two scalar database functions by counter type; any type other than
        /// Odometer uses the motohours function. The result is null when the function returns NULL
        /// or a non-float value.
        /// </summary>
        private double? GetCounterState(CounterTypes counterType, DateTime timeStamp)
        {
            using (var cmd = Connection.CreateCommand())
            {
                // Only the vehicle id and the time are SQL parameters. The function name is taken
                // from one of two fixed literals.
                cmd.CommandText = string.Format("SELECT [dbo].{0}(@idMO, @time) ",
                    counterType == CounterTypes.Odometer ? "GetOdometerNoSynch" : "GetWorkTime_MotoHours");

                cmd.Parameters.Add("@idMO", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.Parameters.Add("@time", System.Data.SqlDbType.DateTime).Value = timeStamp;
                // Prepared before execution. The command is disposed at the end of the using
                // block, so the preparation serves only this one call.
                cmd.Prepare();

                object result = cmd.ExecuteScalar();
                // The database functions return a SQL real, read here as float; a NULL or any
                // other type gives null.
                if (result != null && result is float)
                {
                    return (double)((float)result);
                }
            }
            return null;
        }

        /// <summary>
        /// ExecuteScalar takes the first column of the first row only, so any further rows from
        /// fuelUsage are ignored. When no row comes back, the result is null and fails the float
        /// test, so null is returned.
        /// </summary>
        public double? GetFuelUsage(DateTime fromTime, DateTime toTime)
        {
            using (var cmd = Connection.CreateCommand())
            {
                // The function reports usage as a negative figure, so it is negated to give
                // positive litres.
                cmd.CommandText = "SELECT -fu.fuelUsage " +
                    "FROM [dbo].fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu ";
                cmd.Parameters.Add("@idMeasureObject", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;

                object result = cmd.ExecuteScalar();
                // A DBNull result, meaning no data in the range, yields null.
                if (!DBNull.Value.Equals(result) && result is float)
                {
                    return (double)((float)result);
                }
            }

            return null;
        }

        /// <summary>
        /// Reads every row from the fuelUsage function into a list, by column position 0 through 9,
        /// so the select list order must stay exactly as written. A NULL in any of these columns
        /// makes the matching typed Get call throw, because none of them is read as nullable.
        /// </summary>
        public IEnumerable<FuelUsageData> GetFuelUsageData(DateTime fromTime, DateTime toTime, int idAggType)
        {
            using (var cmd = Connection.CreateCommand())
            {
                // Usage is negated here, the same way as in GetFuelUsage. The tank and loss
                // columns are read as they come.
                cmd.CommandText = "SELECT fu.idMeasureObject, fu.idParameter, fu.idOwner, fu.fuelStart, fu.fuelStop, -fu.fuelUsage," +
                    "\r\n             fu.fuelTank, fu.fuelTankCnt, fu.fuelLoss, fu.fuelLossCnt " + 
                "\r\n        FROM [dbo].fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu ";
                cmd.Parameters.Add("@idMeasureObject", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;
               
                using (var dr = cmd.ExecuteReader())
                {
                    // The list is fully built before the reader and command are disposed, so the
                    // returned data stays valid after the using blocks end.
                    var tankings = new List<FuelUsageData>();
                    while (dr.Read())
                    {
                        var tanking = new FuelUsageData { VehicleId = dr.GetInt32(0), 
                            ParameterId = dr.GetInt32(1), OwnerId = dr.GetInt32(2),
                            FuelLevelStart = dr.GetFloat(3), FuelLevelStop = dr.GetFloat(4),
                            FuelUsage = dr.GetFloat(5), 
                            FuelTank = dr.GetFloat(6), FuelTankCount = dr.GetInt32(7),
                            FuelLoss = dr.GetFloat(8), FuelLossCount = dr.GetInt32(9)
                        };
                        tankings.Add(tanking);
                    }
                    return tankings;
                }

            }
        }

        /// <summary>
        /// Runs one query for the events whose start falls in [fromTime, toTime) and maps each row.
        /// It then runs the enrichment steps selected in toLoad on the resulting list. The same
        /// list object is returned, already extended by any appended raw periods.
        /// </summary>
        public IEnumerable<IVehicleEvent> GetEvents(DateTime fromTime, DateTime toTime, 
            int idAggregationType, EventLoadDetails toLoad = EventLoadDetails.None)
        {
            // Times only the prepare, execute and read steps. The enrichment steps further down
            // are not included in the logged time.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            IList<IVehicleEvent> vehicleEvents = null;

            using (var cmd = Connection.CreateCommand())
            {
                // The query text depends on toLoad. The same value must reach LoadVehicleEvent, or
                // it will look up columns the query never selected.
                cmd.CommandText = BuildEventsQuery(toLoad);

                cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;
                cmd.Parameters.Add("@idAgg", System.Data.SqlDbType.Int).Value = idAggregationType;

                sw.Start();
                cmd.Prepare();

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    // Maps column names to ordinals. Columns are then found by name, so the select
                    // list order does not matter, but the aliases must match the names used in
                    // LoadVehicleEvent.
                    var columnOrd = dr.GetColumnsOrder();

                    vehicleEvents = new List<IVehicleEvent>();
                    while (dr.Read())
                    {
                        VehicleEventImpl ve = LoadVehicleEvent(dr, columnOrd, toLoad);

                        vehicleEvents.Add(ve);
                    }
                }
            }
            sw.Stop();

            // The times are converted to local time only for this log text. The query itself
            // receives them unchanged.
            if (BradeZa.LogDBExecutionTime) Logs.Log(Logs.LogLevel.Information, "Vehicle[{0}]:GetEvents({1}, {2}, {3}, {4}) execute time {5:F2} return records {6}", 
                VehicleId, fromTime.ToLocalTime().ToString(), toTime.ToLocalTime().ToString(), 
                idAggregationType, toLoad, sw.Elapsed.TotalMilliseconds, vehicleEvents.Count);

            // Enrichment order matters: the unaggregated events are appended first so that
            // drivers, fuel and points below are attached to them as well.
            if ((toLoad & EventLoadDetails.NotAggregate) > 0)
            {

                // Raw activity is merged only after the last aggregated event, or from fromTime
                // when none came back, so the two sources never overlap in time.
                DateTime toJoinTime = vehicleEvents.Count > 0 ? vehicleEvents.Last().StopTime : fromTime;
                if (toJoinTime < toTime)
                {
                    // Only windows ending within the last hour get the raw merge, since older
                    // periods are expected to be aggregated already; toTime is compared with
                    // UtcNow, so callers pass UTC.
                    if (toTime > DateTime.UtcNow.AddHours(-1))
                    { 
                        // The appended periods start strictly after toJoinTime and come back
                        // ordered by start. The list therefore stays sorted by start time, which
                        // LoadPoints relies on.
                        JoinNotAggregated(vehicleEvents, toJoinTime, toTime, idAggregationType);
                    }
                }
             }

            // Runs after the raw merge, so appended periods also get a driver.
            if ((toLoad & EventLoadDetails.Driver) > 0)
            {
                JoinDrivers(vehicleEvents, fromTime, toTime);
            }

            // HasFuel is checked only when the FuelUsage flag is set. Its first evaluation may
            // load the parameter list.
            if ((toLoad & EventLoadDetails.FuelUsage) > 0 && HasFuel)
            {
                JoinFuelUsage(vehicleEvents, fromTime, toTime);
            }

            // Runs last, so points are distributed over both aggregated and appended events.
            if ((toLoad & EventLoadDetails.Points) > 0)
            {
                LoadPoints(vehicleEvents);
            }

            return vehicleEvents;
        }

        /// <summary>
        /// Maps one row to an event. idEvent, start, stop, distance and maxSpeed are always read,
        /// and distance and maxSpeed may be null. Every other group is read only when its flag is
        /// set in toLoad.
        /// </summary>
        private VehicleEventImpl LoadVehicleEvent(SqlDataReader dr, 
            IDictionary<string, int> columnsOrdinal, EventLoadDetails toLoad)
        {
            var ve = new VehicleEventImpl
            {
                Vehicle = this,
                IdEvent = dr.GetInt32(columnsOrdinal["idEvent"]),
                StartTime = dr.GetDateTimeUtc(columnsOrdinal["start"]),
                StopTime = dr.GetDateTimeUtc(columnsOrdinal["stop"]),
                Distance = dr.GetNullableDouble(columnsOrdinal["distance"]),
                MaxSpeed = dr.GetNullableSingle(columnsOrdinal["maxSpeed"])
            };

            // A location is set only when both coordinates are non-null and GetPositionPoint
            // accepts them. Otherwise the location stays unassigned.
            if ((toLoad & EventLoadDetails.Location) > 0)
            {
                if (!dr.IsDBNull(columnsOrdinal["latitudeStart"]) && !dr.IsDBNull(columnsOrdinal["longitudeStart"]))
                {
                    // Longitude goes first, matching the parameter order of GetPositionPoint.
                    ve.StartLocation = GetPositionPoint(dr.GetDouble(columnsOrdinal["longitudeStart"]), 
                        dr.GetDouble(columnsOrdinal["latitudeStart"]));

                }

                if (!dr.IsDBNull(columnsOrdinal["latitudeStop"]) && !dr.IsDBNull(columnsOrdinal["longitudeStop"]))
                {
                    ve.StopLocation = GetPositionPoint(dr.GetDouble(columnsOrdinal["longitudeStop"]), 
                        dr.GetDouble(columnsOrdinal["latitudeStop"]));
                }

                // The location times are read even when the coordinates were NULL or rejected, so
                // an event can have a time without a point.
                ve.StartLocationTime = dr.GetNullableDateTimeUtc(columnsOrdinal["locationStartTime"]);
                ve.StopLocationTime = dr.GetNullableDateTimeUtc(columnsOrdinal["locationStopTime"]);
            }

            if ((toLoad & EventLoadDetails.EventNote) > 0)
            {
                ve.Note = dr.GetNullableString(columnsOrdinal["note"]);
            }

            if ((toLoad & EventLoadDetails.EndEventOdometer) > 0)
            {
                // The counter column comes from GetOdometerNoSynch evaluated at the event's stop
                // time.
                ve.EndEventOdometer = dr.GetNullableSingle(columnsOrdinal["counter"]);
            }

            DynamicStatisticImpl ds = null;
            // The statistics object is created when any of the five flags is set; the blocks below
            // dereference ds and rely on this, since each of their flags is part of
            // DynamicStatDetails.
            if ((toLoad & DynamicStatDetails) > 0)
            {
                // Assigned to both the event and the local ds, so the blocks below fill the object
                // the event already holds.
                ve.DynamicStatistic = ds = new DynamicStatisticImpl();
            }

            // Every column read below exists only when BuildEventsQuery added it for the same
            // flag, so these checks must stay paired with the query builder.
            if ((toLoad & EventLoadDetails.OverSpeedLimit) > 0)
            {
                // speedLimit is the DynamicStats maxSpeed under an alias, so it is not confused
                // with the event's own maxSpeed column.
                ds.SpeedLimit = dr.GetNullableInt32(columnsOrdinal["speedLimit"]);
                ds.OverSpeedLimitAmount = dr.GetNullableInt32(columnsOrdinal["overSpeedCnt"]);
                ds.OverSpeedLimitTime = dr.GetNullableInt32(columnsOrdinal["overSpeedTime"]);
                ds.OverSpeedLimitLength = dr.GetNullableDouble(columnsOrdinal["overSpeedLen"]);
                ds.OverSpeedLimitAvgSpeed = dr.GetNullableSingle(columnsOrdinal["overSpeedAvg"]);
            }

            if ((toLoad & EventLoadDetails.OverAllowed20) > 0)
            {
                // Counts and lengths for the 20 band are split into built-up and non-built-up
                // areas. The lengths arrive already rounded to one decimal by the query.
                var o20 = (OverAllowedSpeedImpl)ds.Over20;

                o20.InBulidAreaAmount = dr.GetNullableInt32(columnsOrdinal["buildArea20Cnt"]);
                o20.InBulidAreaLength = dr.GetNullableDouble(columnsOrdinal["buildArea20Len"]);

                o20.NoBulidAreaAmount = dr.GetNullableInt32(columnsOrdinal["noBuildArea20Cnt"]);
                o20.NoBulidAreaLength = dr.GetNullableDouble(columnsOrdinal["noBuildArea20Len"]);
            }

            if ((toLoad & EventLoadDetails.OverAllowed50) > 0)
            {
                // Same layout as the 20 band, filled from the columns with the 50 suffix.
                var o50 = (OverAllowedSpeedImpl)ds.Over50;

                o50.InBulidAreaAmount = dr.GetNullableInt32(columnsOrdinal["buildArea50Cnt"]);
                o50.InBulidAreaLength = dr.GetNullableDouble(columnsOrdinal["buildArea50Len"]);

                o50.NoBulidAreaAmount = dr.GetNullableInt32(columnsOrdinal["noBuildArea50Cnt"]);
                o50.NoBulidAreaLength = dr.GetNullableDouble(columnsOrdinal["noBuildArea50Len"]);
            }
            if ((toLoad & EventLoadDetails.SafeDriving) > 0)
            {
                // Four counters read as nullable ints. A NULL column leaves the matching property
                // null instead of zero.
                var sd = (SafeDrivingImpl)ds.SafeDriving;

                sd.Over20SpeedLimitAmount = dr.GetNullableInt32(columnsOrdinal["twentySLCnt"]);
                sd.Over50SpeedLimitAmount = dr.GetNullableInt32(columnsOrdinal["fiftySLCnt"]);
                sd.AccelTurnAmount = dr.GetNullableInt32(columnsOrdinal["accelTurnCnt"]);
                sd.DecelerationAmount = dr.GetNullableInt32(columnsOrdinal["decelerationCnt"]);
            }
            if ((toLoad & EventLoadDetails.EcoDriving) > 0)
            {
                var ed = (EcoDrivingImpl)ds.EcoDriving;

                ed.AccelerateAmount = dr.GetNullableInt32(columnsOrdinal["accelCnt"]);
                ed.AccelerateSum = dr.GetNullableInt32(columnsOrdinal["accelSum"]);
                ed.AccIntensitySum = dr.GetNullableInt32(columnsOrdinal["accIntensitySum"]);
                ed.DecelerateAmount = dr.GetNullableInt32(columnsOrdinal["decelCnt"]);
                ed.DecelerateySum = dr.GetNullableInt32(columnsOrdinal["decelSum"]);

                // These two lengths are read as single-precision values and are not rounded by the
                // query, unlike the other lengths.
                ed.Over120SpeedLen = dr.GetNullableSingle(columnsOrdinal["overSpeedLen120"]);
                ed.Over160SpeedLen = dr.GetNullableSingle(columnsOrdinal["overSpeedLen160"]);
            }
            return ve;
        }

        /// <summary>
        /// Builds the select list, then the joins, then a fixed WHERE clause. Each column group and
        /// join is gated by the same flag test that LoadVehicleEvent uses. For example, Location |
        /// OverSpeedLimit yields the five base columns, six location columns and five speed-limit
        /// columns, and joins EventsLocation and DynamicStats.
        /// </summary>
        private string BuildEventsQuery(EventLoadDetails toLoad)
        {
            StringBuilder sb = new StringBuilder();

            // Always selected. Distance is rounded to one decimal in SQL before it is read.
            sb.Append("SELECT ei.idEvent, ei.start, ei.stop, ROUND(ei.distance,1) AS distance, ei.maxSpeed ");

            if ((toLoad & EventLoadDetails.Location) > 0)
            {
                sb.Append(", el.latitudeStart, el.longitudeStart, el.latitudeStop, el.longitudeStop ");
                sb.Append(", el.locationStartTime, el.locationStopTime ");
            }

            if ((toLoad & EventLoadDetails.EventNote) > 0)
            {
                sb.Append(", n.note ");
            }
            if ((toLoad & EventLoadDetails.EndEventOdometer) > 0)
            {
                // A correlated subquery, so the odometer function is evaluated once for each
                // returned event row.
                sb.Append(", (SELECT dbo.GetOdometerNoSynch(@idMo, ei.stop)) as counter ");
            }

            if ((toLoad & EventLoadDetails.OverSpeedLimit) > 0)
            {
                sb.Append(", ds.maxSpeed as speedLimit, ds.overSpeedCnt, ds.overSpeedTime, ds.overSpeedAvg, ROUND(ds.overSpeedLen, 1) as overSpeedLen");
            }

            if ((toLoad & EventLoadDetails.OverAllowed20) > 0)
            {
                sb.Append(", ds.noBuildArea20Cnt, ds.buildArea20Cnt, ROUND(ds.noBuildArea20Len,1) as noBuildArea20Len, ROUND(ds.buildArea20Len,1) as buildArea20Len");
            }

            if ((toLoad & EventLoadDetails.OverAllowed50) > 0)
            {
                sb.Append(", ds.noBuildArea50Cnt, ds.buildArea50Cnt, ROUND(ds.noBuildArea50Len,1 ) as noBuildArea50Len, ROUND(ds.buildArea50Len,1) as buildArea50Len");
            }

            if ((toLoad & EventLoadDetails.SafeDriving) > 0)
            {
                sb.Append(", ds.twentySLCnt, ds.fiftySLCnt, ds.decelerationCnt, ds.accelTurnCnt ");
            }

            if ((toLoad & EventLoadDetails.EcoDriving) > 0)
            {
                sb.Append(", ds.accelSum, ds.accelCnt, ds.decelSum, ds.decelCnt, ds.accIntensitySum, ds.overSpeedLen120, ds.overSpeedLen160 ");
            }
            
            // The leading and trailing spaces keep this clause separate from whatever the flags
            // appended before it.
            sb.Append("  FROM Events ei ");

            if ((toLoad & EventLoadDetails.Location) > 0)
            {
                // A LEFT OUTER join keeps events that have no location row; their location columns
                // come back NULL.
                sb.Append(" LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent) ");
            }

            if ((toLoad & EventLoadDetails.EventNote) > 0)
            {
                sb.Append(" LEFT OUTER JOIN EventsNote n ON  (n.idEvent = ei.idEvent) ");
            }

            // A single join serves all five statistic groups; it is added when any of their flags
            // is requested.
            if ((toLoad & DynamicStatDetails) > 0)
            {
                sb.Append(" LEFT OUTER JOIN DynamicStats ds ON  (ds.idEvent = ei.idEvent) ");
            }

            // The condition filter keeps events from conditions active anywhere in the window,
            // including open-ended ones with a NULL stop; events are taken by their start in
            // [start, stop).
            sb.Append(" WHERE ei.idEventCondition IN " +
                "       (SELECT eic.idEventCondition FROM EventConditions eic " +
                "           JOIN Parameters p ON (p.idParameter = eic.idParameter AND p.idMeasureObject = @idMo) " +
                "         WHERE eic.idAggregateValue = @idAgg " +
                "           AND eic.start < @stop " +
                "           AND (eic.stop > @start OR eic.stop IS NULL))" +
                "    AND ei.idMeasureObject = @idMo" +
                "    AND ei.start >= @start" +
                "    AND ei.start < @stop" +
                "  ORDER BY ei.start "
                );

            return sb.ToString();
        }

        /// <summary>
        /// Reads the GPS points for the whole span of the events once and distributes them in a
        /// single pass. For events 10:00–10:10 and 10:20–10:30, a point at 10:05 goes to the first
        /// event. A point at 10:15 advances the index to the second event but falls before its
        /// start, so it is dropped. A point at 10:25 goes to the second event.
        /// </summary>
        private void LoadPoints(IList<IVehicleEvent> vehicleEvents)
        {
            if (vehicleEvents.Count == 0) return;

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            // The span is taken from the first and last list entries, which assumes the list is
            // ordered by start time.
            DateTime fromTime = vehicleEvents.First().StartTime;
            DateTime toTime = vehicleEvents.Last().StopTime;

            // The reader is created for this call only. Points are requested through the
            // IPositionPointsReader interface.
            IEnumerable<VehiclePositionPoint> points = ((IPositionPointsReader)(new PositionPointsReader(Connection))).GetPoints(this, fromTime, toTime);

            int idx = 0;

            // The early return on an empty list keeps this index access valid.
            VehicleEventImpl currentEvent = (VehicleEventImpl)vehicleEvents[idx];
            foreach (VehiclePositionPoint point in points)
            {
                // Points and events are both walked in time order; a point later than the current
                // event's stop advances to the next event, so each list is scanned once. The GPS
                // read spans first start to last stop, so a point after every stop is not expected
                // here.
                while (currentEvent.StopTime < point.Time)
                {
                    idx++;

                    currentEvent = (VehicleEventImpl)vehicleEvents[idx];
                }

                // A point that falls in a gap between two events matches neither and is dropped; a
                // point exactly on a shared boundary goes to the earlier event.
                if (currentEvent.StartTime <= point.Time && currentEvent.StopTime >= point.Time)
                {
                    currentEvent.AddPositionPoint(point);
                }
            }
            sw.Stop();
        }

        /// <summary>
        /// Returns null for coordinates that AGS.IsCorectCoordinate rejects. Callers assign the
        /// result directly, so rejected coordinates leave the location null.
        /// </summary>
        private Torlafen.MapInterface.PositionPoint GetPositionPoint(double longitude, double latitude)
        {
            if (AGS.IsCorectCoordinate(longitude, latitude))
            {
                return new Torlafen.MapInterface.PositionPoint(longitude, latitude);
            }
            return null;
        }

        /// <summary>
        /// Fills FuelUsageLitres for each event with GetFuelUsage, which leaves it null when the
        /// function has no data. Adjacent widened windows can overlap. If one event stops at
        /// 10:20:00 and the next starts at 10:20:03, both windows cover 10:19:58 to 10:20:05.
        /// </summary>
        private void JoinFuelUsage(IList<IVehicleEvent> vehicleEvents, DateTime fromTime, DateTime toTime)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            sw.Start();
            foreach (VehicleEventImpl ve in vehicleEvents)
            {
                // The fuel window is widened by 5 seconds each side; for an event from 10:00:00 to
                // 10:20:00 the query covers 09:59:55 to 10:20:05. One query runs per event.
                ve.FuelUsageLitres = GetFuelUsage(ve.StartTime.AddSeconds(-AdditionalSecondsForFuelCalculation),
                    ve.StopTime.AddSeconds(AdditionalSecondsForFuelCalculation));
            }
            sw.Stop();
            if (BradeZa.LogDBExecutionTime) Logs.Log(Logs.LogLevel.Information, "Vehicle[{0}]:JoinFuelUsage() for {1} routes execute time {2:F2}",
                VehicleId, vehicleEvents.Count, sw.Elapsed.TotalMilliseconds);
         }

        /// <summary>
        /// Appends raw binary-value periods as events that have no aggregated counterpart. The
        /// periods must start strictly after fromTime and before toTime, last at least the
        /// configured number of seconds, and match the parameter and state chosen by
        /// GetEventBinaryParameter.
        /// </summary>
        private void JoinNotAggregated(IList<IVehicleEvent> vehicleEvents, DateTime fromTime, DateTime toTime, int idAggregationType)
         {
             System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
             sw.Start();

            // Item1 is the parameter id and Item2 the bit state that counts as active.
            MyTuple<int, bool> ignitionParameter = GetEventBinaryParameter(idAggregationType);

            // Without a binary condition parameter for this aggregation type there is nothing to
            // merge, and the aggregated list is returned unchanged.
            if(ignitionParameter == null) return;

            SqlCommand cmd = Connection.CreateCommand();
            // GPS rows are joined on an exact timestamp match with the period's start and stop, so
            // a location appears only when a GPS record has exactly that time. The strict > on
            // @start excludes a period that starts exactly at the last aggregated stop.
            cmd.CommandText = (
                " SELECT vb.startTime, vb.stopTime, " +
                "        vl1.latitude AS LatitudeStart, vl1.longitude AS LongitudeStart, " +
                "        vl2.latitude AS LatitudeStop, vl2.longitude AS LongitudeStop " +
                "   FROM ValuesBinary vb " +
                "   LEFT OUTER JOIN ValuesGPS vl1 ON (vl1.time = vb.startTime AND vl1.idMeasureObject = @idMo) " +
                "   LEFT OUTER JOIN ValuesGPS vl2 ON (vl2.time = vb.stopTime AND vl2.idMeasureObject = @idMo) " +
                "  WHERE vb.startTime > @start AND vb.startTime < @stop " +
                "    AND vb.value = @aggValue AND vb.idParameter = @idParameter " + 
                "    AND DATEDIFF(second, vb.startTime, vb.stopTime) >= @additionalTime " + 
                "  ORDER by vb.startTime ").ToString();

            cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = VehicleId;
            cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
            cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;
            cmd.Parameters.Add("@idParameter", System.Data.SqlDbType.Int).Value = ignitionParameter.Item1;
            // Only periods whose stored value equals the active state are selected.
            cmd.Parameters.Add("@aggValue", System.Data.SqlDbType.Bit).Value = ignitionParameter.Item2;
            // A period from 10:00:00 to 10:00:04 lasts 4 seconds and is skipped. One from 10:00:00
            // to 10:00:05 lasts 5 seconds and is kept.
            cmd.Parameters.Add("@additionalTime", System.Data.SqlDbType.Int).Value = AdditionalSecondsForFuelCalculation;

            int notAggregatedCount = 0;
            using (SqlDataReader dr = cmd.ExecuteReader())
            {
                var columnOrd = dr.GetColumnsOrder();
                while (dr.Read())
                {
                    // These rows get IdEvent 0 and only start, stop and locations. Distance, speed
                    // and statistics are not assigned even when their flags were requested.
                    var ve = new VehicleEventImpl
                    {
                        Vehicle = this,
                        IdEvent = 0,
                        StartTime = dr.GetDateTimeUtc(columnOrd["startTime"]),
                        StopTime = dr.GetDateTimeUtc(columnOrd["stopTime"])
                    };

                    // Applies the same validity rule as GetPositionPoint, written inline.
                    if (!dr.IsDBNull(columnOrd["LatitudeStart"]) && !dr.IsDBNull(columnOrd["LongitudeStart"]))
                    {
                        double longitude = dr.GetDouble(columnOrd["LongitudeStart"]);
                        double latitude = dr.GetDouble(columnOrd["LatitudeStart"]);
                        if (AGS.IsCorectCoordinate(longitude, latitude))
                        {
                            ve.StartLocation = new Torlafen.MapInterface.PositionPoint(longitude, latitude);
                        }
                    }

                    if (!dr.IsDBNull(columnOrd["LatitudeStop"]) && !dr.IsDBNull(columnOrd["LongitudeStop"]))
                    {
                        double longitude = dr.GetDouble(columnOrd["LongitudeStop"]);
                        double latitude = dr.GetDouble(columnOrd["LatitudeStop"]);
                        if (AGS.IsCorectCoordinate(longitude, latitude))
                        {
                            ve.StopLocation = new Torlafen.MapInterface.PositionPoint(longitude, latitude);
                        }
                    }

                    // Counted only for the log line below.
                    notAggregatedCount++;
                    vehicleEvents.Add(ve);
                }
            }
            sw.Stop();

            if (BradeZa.LogDBExecutionTime) Logs.Log(Logs.LogLevel.Information, "Vehicle[{0}]:JoinNotAggregated({1}, {2}, {3}) execute time {4:F2} return records {5}", 
                VehicleId, fromTime.ToLocalTime().ToString(), toTime.ToLocalTime().ToString(),
                idAggregationType, sw.Elapsed.TotalMilliseconds, notAggregatedCount);

         }

        /// <summary>
        /// Picks the parameter and state of the most recently started condition of this aggregation
        /// type on an ignition or binary parameter; a value above zero means the active state is
        /// "on".
        /// </summary>
        private MyTuple<int, bool> GetEventBinaryParameter(int idAggregationType)
        {
            // Unlike HaveAggregation, this query also matches closed conditions. TOP 1 with ORDER
            // BY start DESC picks the newest one.
            SqlCommand cmd = Connection.CreateCommand();
            cmd.CommandText = (
                "SELECT TOP 1 ec.idParameter, ec.value " +
                  "FROM EventConditions ec " +
                 "WHERE ec.idAggregateValue = @idAgg "+
                "   AND ec.idParameter IN (SELECT p.idParameter FROM Parameters p WHERE p.idMeasureObject = @idMo AND p.idParamType IN (@ign, @binary, @moveBinary)) " +
                 "ORDER BY ec.start DESC ").ToString();

             cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = VehicleId;
             cmd.Parameters.Add("@idAgg", System.Data.SqlDbType.Int).Value = idAggregationType;
             cmd.Parameters.Add("@ign", System.Data.SqlDbType.Int).Value = (int)ParamTypes.Ignition;
             cmd.Parameters.Add("@binary", System.Data.SqlDbType.Int).Value = (int)ParamTypes.Binary;
             cmd.Parameters.Add("@moveBinary", System.Data.SqlDbType.Int).Value = (int)ParamTypes.MoveBinary;
             
             using(SqlDataReader dr = cmd.ExecuteReader())
             {
                  if (dr.Read())
                  {
                      // ec.value is read as a decimal. A value of 1 gives true, while 0 or any
                      // negative value gives false.
                      return new MyTuple<int,bool>() {Item1 = dr.GetInt32(0), Item2 = dr.GetDecimal(1) > 0 };
                  }
                  return null;
             }
         }

        /// <summary>
        /// Fetches the drivers once for the whole range and matches them to events in memory.
        /// ToList fixes the sorted order, so the deferred OrderBy is not rerun for every event. The
        /// overlap test is strict: a driver whose stop equals an event's start does not match it.
        /// </summary>
        private void JoinDrivers(IList<IVehicleEvent> vehicleEvents, DateTime fromTime, DateTime toTime)
        {
            // Drivers are sorted by assignment method first, then start time; each event takes the
            // first driver overlapping it, so assignment method outranks time.
            IEnumerable<IVehicleDriver> drivers = 
                GetVehicleDrivers(fromTime, toTime)
                    .OrderBy(x=>x.AssignMethod)
                    .ThenBy(x=>x.Start)
                    .ToList();

            foreach(VehicleEventImpl vehicleEvent in vehicleEvents)
            {
                // Null when no driver period overlaps the event.
                vehicleEvent.Driver = drivers
                    .FirstOrDefault(x => x.Stop > vehicleEvent.StartTime && x.Start < vehicleEvent.StopTime);
            }
         }

        /// <summary>
        /// Returns the highest-ranked driver by the same ordering as JoinDrivers, or null when none
        /// is found.
        /// </summary>
        public IVehicleDriver GetDriverWhoMostLikelyUsedVehicleInAboutTime(DateTime fromTime, DateTime? toTime = null, int offsetMinutes = 5)
        {
            // A null toTime means a search around the single instant fromTime, so only a given
            // toTime is compared.
            if (toTime != null && (fromTime > toTime))
            {
                throw new ArgumentException("fromTime is later then to timeTime.");
            }

            // A zero offset is allowed. With no toTime, it searches from fromTime to fromTime.
            if (offsetMinutes < 0)
            {
                throw new ArgumentOutOfRangeException("offset can't be negative.");
            }

            // The offset widens the search on both sides; fromTime 8:00 with offset 5 and no
            // toTime searches 7:55 to 8:05.
            var _fromTime = fromTime.AddMinutes(-offsetMinutes);
            var _toTime = (toTime == null) ? fromTime.AddMinutes(offsetMinutes)
                                           : toTime.Value.AddMinutes(offsetMinutes);

            // Ranks the drivers by assignment method and then by earliest start, with no further
            // overlap check beyond what GetVehicleDrivers returns.
            var drivers =
                GetVehicleDrivers(_fromTime, _toTime)
                    .OrderBy(x => x.AssignMethod)
                    .ThenBy(x => x.Start)
                    .FirstOrDefault();

            return drivers;
        }

        /// <summary>
        /// Each row from the GetVehicleDrivers database function becomes a VehicleDriverImpl. The
        /// names come through a LEFT OUTER join on Persons, so they are null when no person row
        /// matches the worker.
        /// </summary>
        public IEnumerable<IVehicleDriver> GetVehicleDrivers(DateTime fromTime, DateTime toTime)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            IList<IVehicleDriver> vehicleDrivers = null;

            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = ("SELECT vd.idWorker, vd.start, vd.stop, vd.sourceType, vd.rfidTag, " +
                    "        ps.lastname, ps.name as firstname " +
                    "   FROM GetVehicleDrivers(@idMo, @start, @stop) vd " +
                    "   LEFT OUTER JOIN Persons ps ON (ps.idUser = vd.idWorker) ").ToString();

                cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = fromTime;
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = toTime;

                sw.Start();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    vehicleDrivers = new List<IVehicleDriver>();
                    while (dr.Read())
                    {
                        // A NULL worker id leaves Worker null without calling TryGetWorker.
                        int? workerId = dr.GetNullableInt32(0);

                        // sourceType is read with GetByte, so the column is expected to be a
                        // single byte before it is cast to EDriverSourceType.
                        var d = new VehicleDriverImpl
                        {
                            Worker = workerId == null ? null : ApplicationInstance.TryGetWorker(workerId.Value),
                            Start = dr.GetDateTimeUtc(1),
                            Stop = dr.GetDateTimeUtc(2),
                            AssignMethod = (EDriverSourceType)dr.GetByte(3),
                            Rfid = dr.GetNullableInt64(4),
                            LastName = dr.GetNullableString(5),
                            FirstName = dr.GetNullableString(6)
                        };
                        vehicleDrivers.Add(d);
                    }
                }
            }
            sw.Stop();
            if (BradeZa.LogDBExecutionTime) Logs.Log(Logs.LogLevel.Information, "Vehicle[{0}]:GetDrivers({1}, {2}) execute time {3:F2} return records {4}", 
                VehicleId, fromTime.ToLocalTime().ToString(), toTime.ToLocalTime().ToString(),
                sw.Elapsed.TotalMilliseconds, vehicleDrivers.Count);
            return vehicleDrivers;
         }

        public ICounterSynchronization GetLastOdometerCounterSynchronization()
        {
            return GetLastCounterSynchronization(CounterTypes.Odometer);
        }

        public ICounterSynchronization GetLastMotoHourCounterSynchronization()
        {
             return GetLastCounterSynchronization(CounterTypes.MotoHours);
        }

        /// <summary>
        /// Checks the instance dictionary before the shared cache. Once a synchronization is found,
        /// later calls on this object return it without consulting the shared cache again.
        /// </summary>
        private ICounterSynchronization GetLastCounterSynchronization(CounterTypes counterType)
        {
            ICounterSynchronization synchronization = null;

            // Only non-null synchronizations are cached, so a missing one is looked up again on
            // each call.
            if (LastSynchronizations.TryGetValue(counterType, out synchronization))
            {
                return synchronization;
            }

            synchronization = VehicleCounterSynchCache.GetInstance().GetLastSynchronization(this, counterType, Connection);
            if (synchronization != null)
            {
                LastSynchronizations[counterType] = synchronization;
            }
            return synchronization;
        }

        public IEnumerable<IVehicleParameter> GetParameters()
        {
            // Parameters are loaded once per instance; later changes are not seen by this object.
            if (Parameters != null)
            {
                return Parameters;
            }

            VehicleParamsCache cache = VehicleParamsCache.GetInstance();

            // If the shared cache returns null, Parameters stays null and the next call asks the
            // cache again.
            Parameters = cache.GetParameters(this, Connection);
            
            return Parameters;
        }

        /// <summary>
        /// Among impulse counters, sorts by sensor type descending and then by id ascending, and
        /// examines only the first one. If that first candidate is neither sci_Odometr nor None,
        /// the result is null even when another impulse counter would have qualified.
        /// </summary>
        public IVehicleParameter GetParameterForCanOdometer()
        {
            IVehicleParameter parameter = GetParameters()
                .Where(x => x.Type == ParamTypes.ImpulseCounter)
                .OrderByDescending(x => x.SensorType)
                .ThenBy(x => x.Id)
                .FirstOrDefault();

            if (parameter == null) return null;

            if (parameter.SensorType == SensorTypes.sci_Odometr)
            {
                return parameter;
            }
            else if (parameter.SensorType == SensorTypes.None)
            {
                // An impulse counter with no sensor type counts as an odometer only when the
                // vehicle measures distance from CAN.
                return (Data.DistanceMeasureType == EDistanceMeasureType.CAN) ? parameter : null;
            }
            return null;
        }

        /// <summary>
        /// Evaluates the full parameter ranking on every call; HasDistanceCounter is the member
        /// that caches the answer.
        /// </summary>
        public bool HasDistanceCounterFromCAN()
        {
            return GetParameterForCanOdometer() != null;
        }

        private bool HasDistanceCounterSynchronization()
        {
            return (GetLastOdometerCounterSynchronization() != null);
        }

        /// <summary>
        /// Any Counter-type parameter qualifies. Unlike the odometer check, there is no sensor-type
        /// or measure-type condition.
        /// </summary>
        public bool HasMotohoursCounterParameter()
        {
            return GetParameters().Any(x => x.Type == ParamTypes.Counter);
        }

        private bool HasMotohoursCounterSynchronization()
        {
            return (GetLastMotoHourCounterSynchronization() != null);
        }

        private bool VehicleHasFuelParameters()
        {
             var parameters = GetParameters();

             return parameters.Any(x => x.Type == ParamTypes.FuelLevel || x.Type == ParamTypes.FuelUsageMeter );
        }

        /// <summary>
        /// True when a condition of this aggregation type is open (stop IS NULL) and enabled
        /// (offFlag = 0) on any of the vehicle's parameters. ExecuteScalar returns null when no row
        /// matches, which yields false.
        /// </summary>
        public bool HaveAggregation(int idAggregationType)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = ("SELECT TOP 1 idEventCondition " +
                    "  FROM EventConditions" +
                    " WHERE [idAggregateValue] = @idAggregationType " +
                    "   AND [stop] IS NULL AND offFlag = 0 " +
                    "   AND idParameter IN (SELECT p.idParameter FROM Parameters p WHERE p.idMeasureObject = @idVehicle ) ");

                cmd.Parameters.Add("@idAggregationType", System.Data.SqlDbType.Int).Value = idAggregationType;
                cmd.Parameters.Add("@idVehicle", System.Data.SqlDbType.Int).Value = VehicleId;

                object result = cmd.ExecuteScalar();
                // True only when an open, enabled condition of this type exists on any of the
                // vehicle's parameters.
                return (result != null && result is int);
            }
        }
        
        public ITaxInformations TaxInformations
        {
            get
            {
                // A failed read throws each time, since nothing is cached until a row is found.
                if(TaxInformationsValue == null)
                {
                        TaxInformationsValue = ReadTaxInformations();
                }
                return TaxInformationsValue;
            }
        }

        /// <summary>
        /// Reads the vehicle's row from MOVehicles and throws when there is none. A NULL VAT type
        /// becomes -1 before the enum cast, the account name is trimmed of trailing spaces in SQL,
        /// and a NULL PrivateUse becomes false.
        /// </summary>
        private ITaxInformations ReadTaxInformations()
        {
            using(var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT v.IdVATType, v.eppStart, v.eppStop, v.VATFromOdometer, v.VATToOdometer, FKAccount = RTRIM(fk.name), v.PrivateUse " +
                    "  FROM MOVehicles v" + 
                    "  LEFT JOIN DictFKAccount fk ON (fk.id = v.IdFKAccount) " +
                    " WHERE [idMeasureObject] = @idVehicle ";

                cmd.Parameters.Add("@idVehicle", System.Data.SqlDbType.Int).Value = VehicleId;

                using(SqlDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first row is read; any further rows for the same vehicle are
                    // ignored.
                    if(!dr.Read())
                        throw new Exception("Fail to read vehicle tax informations");

                    return new TaxInformations()
                    {
                        VatType = (EVATType)(dr.IsDBNull(0) ? (short)-1 : (short)dr.GetInt32(0)),
                        SettlementStart = dr.GetNullableDateTimeUtc(1),
                        SettlementStop = dr.GetNullableDateTimeUtc(2),
                        OdometerOnStart = dr.GetNullableInt32(3),
                        OdometerOnStop = dr.GetNullableInt32(4),
                        AccountFK = dr.GetNullableString(5),
                        PrivateUse = dr.GetNullableBoolean(6).GetValueOrDefault()
                    };
                }
            }
        }

        /// <summary>
        /// Creates a new reader on each call, and nothing is cached, unlike LoadPoints which feeds
        /// the points into events.
        /// </summary>
        public IEnumerable<VehiclePositionPoint> GetPositionPoints(DateTime fromTime, DateTime toTime)
        {
            IPositionPointsReader reader = new PositionPointsReader(Connection);

            return reader.GetPoints(this, fromTime, toTime);
        }

        /// <summary>
        /// Builds a final odometer synchronization first when one is needed, then runs the archive
        /// procedure, and writes the synchronization only afterwards.
        /// </summary>
        public void MoveToArchive()
        {
            CounterSynchronization lastOdometerSynch = null;

            // The last counter reading is captured before archiving, because afterwards the
            // parameter values may no longer be readable the same way; this happens only when no
            // odometer synchronization exists yet.
            IVehicleParameter distanceParameter = GetParameters().FirstOrDefault(x => x.Type == ParamTypes.ImpulseCounter);
            // Takes the first impulse-counter parameter as listed, without the sensor-type ranking
            // that GetParameterForCanOdometer applies.
            if (distanceParameter != null && GetLastOdometerCounterSynchronization() == null)
            {
                var paramReader = new ParameterValuesReader(Connection);
                // Null when the parameter has no stored value, in which case no synchronization is
                // created.
                ParameterValue<float> lastVal = paramReader.GetLastValue<float>(distanceParameter);
                if (lastVal != null)
                {
                    lastOdometerSynch = new CounterSynchronization();
                    lastOdometerSynch.Type = CounterTypes.Odometer;
                    // AddTime records when the entry was made, in UTC, while SynchronizationTime
                    // is the time of the reading itself.
                    lastOdometerSynch.AddTime = DateTime.UtcNow;
                    lastOdometerSynch.SynchronizationType = SyncCounterTypes.User;
                    lastOdometerSynch.SynchronizationTime = lastVal.Time;
                    lastOdometerSynch.Value = lastVal.Value;
                    // A zero or negative user id is stored as no worker.
                    lastOdometerSynch.WorkerId = (AGS.Glob.User.IdUser > 0) ? AGS.Glob.User.IdUser : (int?)null;
                }
            }
            using (var cmd = Connection.CreateCommand())
            {
                // Runs as a stored procedure whose only argument is the vehicle id.
                cmd.CommandText = "archiveVehicle";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@idVehicle", System.Data.SqlDbType.Int).Value = VehicleId;
                cmd.ExecuteNonQuery();
            }
            // The synchronization is written after the archive call and also put in the local
            // cache, so HasDistanceCounter-style checks see it without another query.
            if (lastOdometerSynch != null)
            {
                var synchWriter = new CounterSynchronizationWriter(Connection);

                // If the archive call threw, execution never reaches this point, so no
                // synchronization is written.
                synchWriter.Add(this, lastOdometerSynch);

                LastSynchronizations[CounterTypes.Odometer] = lastOdometerSynch;
            }
        }
    }
}
