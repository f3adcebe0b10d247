/*
 * Builds an eco-driving report: for each selected vehicle, or for each selected worker, it loads
 * vehicle events for a date range, totals them into one EcoHeavyRow, and orders the rows by rating
 * and name. ReadData clears the shared per-vehicle event dictionaries. It then either loads
 * vehicles and builds one row per vehicle, or loads workers and every vehicle they drove. In the
 * worker case each row is built from the parts of those vehicles' events that fall in the worker's
 * driving periods and name the worker as driver. Route, work and effective-work events come from
 * dedicated vehicle calls; the other six event types come from user-defined aggregations looked up
 * by name. Several durations come from intersecting or subtracting sorted lists of time segments
 * rather than from summing event times.
 */
using Torlafen.DataTypes;
using Torlafen.Kernel;
using BradeZa;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using BradeZa.Worker;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FentaTo.Log;

namespace Torlafen.Reports.Eco_Heavy
{
    /// <summary>
    /// Works as a ReportDataSet whose ReadData fills ResultList; the state fields below are reused
    /// between calls and reset by ClearLists at the start of each run.
    /// </summary>
    public class EcoHeavyDataSet : ReportDataSet
    {
        /// <summary>
        /// Each value names one event source and has its own dictionary in eventDictionaryMap;
        /// Enum.GetValues walks them in this declared order both when loading events and when
        /// gathering a worker's events.
        /// </summary>
        private enum EcoHeavyEventType
        {
            Routes,
            Work,
            EffectiveWork,
            AdditionalDeviceWork,
            MaxEngineRpm,
            MaxGasPedal,
            NonZeroSpeed,
            GasPedalReleased,
            CruiseControl
        }

        /// <summary>
        /// Search texts for GetAggregationId; matching is by lowercase containment, so a cached
        /// aggregate name only has to include this text to match.
        /// </summary>
        private const string AdditionalDeviceAggregationName = "Przystawka";
        private const string MaxRpmAggregationName = "Przekroczenie obrotów maksymalnych";
        private const string KickDownAggregationName = "Przekroczenie pozycji pedału gazu";
        private const string NonZeroSpeedAggregationName = "Prędkość > 3";
        private const string GasPedalReleasedAggregationName = "Pozycja pedału gazu < 1";
        private const string CruiseControlAggregationName = "Tempomat";

        /// <summary>
        /// Routes are always loaded with these details, because the route totals read fuel usage
        /// and maximum speed and the worker path filters routes by driver id.
        /// </summary>
        private const EventLoadDetails RouteDetails = EventLoadDetails.Driver | EventLoadDetails.Speed | EventLoadDetails.FuelUsage;

        /// <summary>
        /// Filled by LoadVehicles or by LoadWorkers depending on ReportForObjects; only one of the
        /// two lists is used in a run.
        /// </summary>
        private readonly List<IVehicle> vehicles = new List<IVehicle>();
        private readonly List<IWorker> workers = new List<IWorker>();

        /// <summary>
        /// Lets generic code pick the per-vehicle dictionary for an event type; it holds the same
        /// dictionary instances as the fields below, so clearing those fields also empties what
        /// this map returns.
        /// </summary>
        private readonly Dictionary<EcoHeavyEventType, Dictionary<int, List<IVehicleEvent>>> eventDictionaryMap = new Dictionary<EcoHeavyEventType, Dictionary<int, List<IVehicleEvent>>>();
        /// <summary>
        /// Only the six aggregation-based types have entries; GetEventsForType returns null for the
        /// other three.
        /// </summary>
        private readonly Dictionary<EcoHeavyEventType, string> eventAggregationNameMap = new Dictionary<EcoHeavyEventType, string>();

        /// <summary>
        /// Worker id to the vehicles and periods that worker drove in the report range; the worker
        /// path uses these periods to cut each vehicle's events down to the worker's share.
        /// </summary>
        private readonly Dictionary<int, List<IVehicleWasDriving>> drivenVehicles = new Dictionary<int, List<IVehicleWasDriving>>();

        /// <summary>
        /// Each dictionary maps vehicle id to that vehicle's events of one type for the whole
        /// report range. A vehicle is absent when its event source gave null, which for aggregation
        /// types means the vehicle lacks that aggregation; the row builders then leave the matching
        /// value at its default.
        /// </summary>
        private readonly Dictionary<int, List<IVehicleEvent>> routeEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> workEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> effectiveWorkEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> additionalDeviceWorkEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> maxEngineRpmEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> maxGasPedalEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> nonZeroSpeedEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> gasPedalReleasedEvents = new Dictionary<int, List<IVehicleEvent>>();
        private readonly Dictionary<int, List<IVehicleEvent>> cruiseControlEvents = new Dictionary<int, List<IVehicleEvent>>();

        /// <summary>
        /// Null when Parameters is some other type; ReadData checks the type before any method that
        /// reads this runs.
        /// </summary>
        private EcoHeavyParamsObj ReportParameters
        {
            get { return Parameters as EcoHeavyParamsObj; }
        }

        internal List<EcoHeavyRow> ResultList { get; }

        /// <summary>
        /// Declares the result columns and wires every event type to its dictionary and every
        /// aggregation type to its search text; both maps are read by the load methods, so they
        /// must be filled before ReadData runs.
        /// </summary>
        public EcoHeavyDataSet()
        {
            AddColumn(ResultTable, "Name", typeof(string));
            AddColumn(ResultTable, "Rating", typeof(double));
            AddColumn(ResultTable, "Distance", typeof(double));
            AddColumn(ResultTable, "DrivingTime", typeof(string));
            AddColumn(ResultTable, "AverageFuelUsage", typeof(double));
            AddColumn(ResultTable, "AverageSpeed", typeof(double));
            AddColumn(ResultTable, "DeviceWorkTimeOnNeutral", typeof(string));
            AddColumn(ResultTable, "Brakings", typeof(double));
            AddColumn(ResultTable, "Accelerations", typeof(double));
            AddColumn(ResultTable, "WorkTimeOnNeutral", typeof(double));
            AddColumn(ResultTable, "TimeOverMaxEngineRpm", typeof(double));
            AddColumn(ResultTable, "KickDownTime", typeof(double));
            AddColumn(ResultTable, "ClutchBrakingTime", typeof(double));
            AddColumn(ResultTable, "CruiseControlTime", typeof(double));
            ResultList = new List<EcoHeavyRow>();
            eventDictionaryMap.Add(EcoHeavyEventType.Routes, routeEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.Work, workEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.EffectiveWork, effectiveWorkEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.AdditionalDeviceWork, additionalDeviceWorkEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.MaxEngineRpm, maxEngineRpmEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.MaxGasPedal, maxGasPedalEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.NonZeroSpeed, nonZeroSpeedEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.GasPedalReleased, gasPedalReleasedEvents);
            eventDictionaryMap.Add(EcoHeavyEventType.CruiseControl, cruiseControlEvents);

            eventAggregationNameMap.Add(EcoHeavyEventType.AdditionalDeviceWork, AdditionalDeviceAggregationName);
            eventAggregationNameMap.Add(EcoHeavyEventType.MaxEngineRpm, MaxRpmAggregationName);
            eventAggregationNameMap.Add(EcoHeavyEventType.MaxGasPedal, KickDownAggregationName);
            eventAggregationNameMap.Add(EcoHeavyEventType.NonZeroSpeed, NonZeroSpeedAggregationName);
            eventAggregationNameMap.Add(EcoHeavyEventType.GasPedalReleased, GasPedalReleasedAggregationName);
            eventAggregationNameMap.Add(EcoHeavyEventType.CruiseControl, CruiseControlAggregationName);
        }

        /// <summary>
        /// Clearing comes first so events from a previous run never mix into this one, even when
        /// the parameter check then fails. ReportForObjects picks the vehicle path or the worker
        /// path; the worker path needs LoadWorkers before LoadVehiclesWithEventsForWorkers, since
        /// the latter walks the loaded workers.
        /// </summary>
        public override bool ReadData()
        {
            ClearLists();
            if (!(Parameters is EcoHeavyParamsObj))
            {
                return false;
            }

            if (ReportParameters.ReportForObjects)
            {
                LoadVehicles();
                AddToResultTable(GetRowsForVehicles());
            }
            else
            {
                LoadWorkers();
                LoadVehiclesWithEventsForWorkers();
                AddToResultTable(GetRowsForWorkers());
            }
            return base.ReadData();
        }

        /// <summary>
        /// Returns the Index of the first user-defined cached aggregate whose lowercased, trimmed
        /// name contains the lowercased search text, or -1 when the cache is missing or nothing
        /// matches. A longer cached name that includes the search text also matches, and the cache
        /// order decides which of several matches wins.
        /// </summary>
        private int GetAggregationId(string aggregationName)
        {
            if (!(AGS.CacheMgr.GetCache(DataTypes.CardFiles.AggregateValues) is AggregationValuesCache cache))
            {
                return -1;
            }
            foreach (AggregateValueObj aggregateValue in cache.Items)
            {
                if (aggregateValue.IsUserDefined && aggregateValue.Name.ToLower().Trim().Contains(aggregationName.ToLower()))
                {
                    return aggregateValue.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Empties every list and dictionary the load and row methods share, including the
        /// dictionaries referenced by eventDictionaryMap.
        /// </summary>
        private void ClearLists()
        {
            vehicles.Clear();
            workers.Clear();
            drivenVehicles.Clear();
            routeEvents.Clear();
            workEvents.Clear();
            effectiveWorkEvents.Clear();
            additionalDeviceWorkEvents.Clear();
            maxEngineRpmEvents.Clear();
            maxGasPedalEvents.Clear();
            nonZeroSpeedEvents.Clear();
            gasPedalReleasedEvents.Clear();
            cruiseControlEvents.Clear();
        }

        /// <summary>
        /// Resolves the selected ids through GetLstMOsFromCarTags and fetches each vehicle over a
        /// pooled connection. A SqlException is logged and not rethrown, so vehicles fetched before
        /// it stay in the list and the report continues with them; once obtained, the connection is
        /// unlocked in every case.
        /// </summary>
        private void LoadVehicles()
        {
            SqlConnection sqlConnection = null;
            try
            {
                sqlConnection = AGS.SqlConn;
                IBradeZa bradeZa = global::BradeZa.BradeZa.CreateInstance(sqlConnection);
                List<int> vehiclesIds = ReportParameters.GetLstMOsFromCarTags(ReportParameters.ObjectIds, AGS.IntListToStr(ReportParameters.ObjectIds));
                foreach (int vehicleId in vehiclesIds)
                {
                    vehicles.Add(bradeZa.GetVehicle(vehicleId));
                }
            }
            catch (SqlException sqlException)
            {
                Logs.Log(Logs.LogLevel.Error, sqlException);
            }
            finally
            {
                if (sqlConnection != null)
                {
                    AGS.SqlConnMgr.Unlock(sqlConnection);
                }
            }
        }

        /// <summary>
        /// Builds one row per loaded vehicle and keeps it only when its distance reaches
        /// MinimumRouteLength; with a minimum of 0 every row passes. AddToResultTable later sets
        /// RowsFetched to the number of kept rows.
        /// </summary>
        private List<EcoHeavyRow> GetRowsForVehicles()
        {
            List<EcoHeavyRow> rows = new List<EcoHeavyRow>();
            foreach (IVehicle vehicle in vehicles)
            {
                EcoHeavyRow row = GetRowForVehicle(vehicle);
                if (row.Distance >= ReportParameters.MinimumRouteLength)
                {
                    rows.Add(row);
                    ++RowsFetched;
                }
            }
            return rows;
        }

        /// <summary>
        /// Loads this vehicle's events into the shared dictionaries, then fills each value whose
        /// inputs exist. Work time on neutral needs both work and effective work, and device time
        /// also needs additional-device events. Clutch braking time is computed only inside the
        /// cruise-control branch and also needs non-zero-speed and released-pedal events.
        /// </summary>
        private EcoHeavyRow GetRowForVehicle(IVehicle vehicle)
        {
            EcoHeavyRow row = new EcoHeavyRow { RowType = ERowType.Vehicle };
            LoadAllEventsForVehicle(vehicle);
            row.Name = vehicle.Data.Name;

            if (routeEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> routeEvent))
            {
                CalculateRouteBasedValuesForRow(row, routeEvent);
            }

            if (workEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> workEvent) &&
                effectiveWorkEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> effectiveWorkEvent))
            {
                row.WorkTimeOnNeutral = CalculateWorkTimeOnNeutral(workEvent, effectiveWorkEvent);
                if (additionalDeviceWorkEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> additionalDeviceWorkEvent))
                {
                    row.DeviceWorkTimeOnNeutral = CalculateDeviceWorkTimeOnNeutral(effectiveWorkEvent, workEvent, additionalDeviceWorkEvent);
                }
            }

            if (maxEngineRpmEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> maxRpmEvent))
            {
                row.TimeOverMaxEngineRpm = CalculateTimeOverMaxRpm(maxRpmEvent);
            }

            if (maxGasPedalEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> maxGasPedalEvent))
            {
                row.KickDownTime = CalculateKickDownTime(maxGasPedalEvent);
            }

            if (cruiseControlEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> cruiseControlEvent))
            {
                row.CruiseControlTime = CalculateCruiseControlTime(cruiseControlEvent);
                if (nonZeroSpeedEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> nonZeroSpeedEvent) &&
                    gasPedalReleasedEvents.TryGetValue(vehicle.VehicleId, out List<IVehicleEvent> gasPedalReleasedEvent))
                {
                    row.ClutchBrakingTime = CalculateClutchBrakingTime(nonZeroSpeedEvent, gasPedalReleasedEvent, cruiseControlEvent);
                }
            }

            return row;
        }

        /// <summary>
        /// Loads all nine event types in enum order. Results are appended to an existing entry,
        /// which is why LoadVehiclesWithEventsForWorkers tracks loaded ids so each vehicle goes
        /// through here once per run.
        /// </summary>
        private void LoadAllEventsForVehicle(IVehicle vehicle)
        {
            foreach (EcoHeavyEventType eventType in Enum.GetValues(typeof(EcoHeavyEventType)))
            {
                LoadEventsForVehicle(vehicle, eventType);
            }
        }

        /// <summary>
        /// Driver details are requested for non-route events only in the worker path, where
        /// EventsForWorker keeps events by driver id. Routes, work and effective work come from
        /// their own vehicle calls and always give a list, possibly empty; the aggregation types
        /// can give null.
        /// </summary>
        private void LoadEventsForVehicle(IVehicle vehicle, EcoHeavyEventType eventType)
        {
            EventLoadDetails loadDetails = ReportParameters.ReportForObjects ? EventLoadDetails.None : EventLoadDetails.Driver;
            List<IVehicleEvent> events;
            switch (eventType)
            {
                case EcoHeavyEventType.Routes:
                    events = vehicle.GetRoutes(ReportParameters.DateStart, ReportParameters.DateStop, RouteDetails).ToList();
                    break;
                case EcoHeavyEventType.Work:
                    events = vehicle.GetWork(ReportParameters.DateStart, ReportParameters.DateStop, loadDetails).ToList();
                    break;
                case EcoHeavyEventType.EffectiveWork:
                    events = vehicle.GetEffectiveWork(ReportParameters.DateStart, ReportParameters.DateStop, loadDetails).ToList();
                    break;
                case EcoHeavyEventType.AdditionalDeviceWork:
                case EcoHeavyEventType.MaxEngineRpm:
                case EcoHeavyEventType.MaxGasPedal:
                case EcoHeavyEventType.NonZeroSpeed:
                case EcoHeavyEventType.GasPedalReleased:
                case EcoHeavyEventType.CruiseControl:
                    events = GetEventsForType(vehicle, eventType, loadDetails);
                    break;
                default:
                    return;
            }
            AddEventsToDictionary(vehicle.VehicleId, events, eventType);
        }

        /// <summary>
        /// Looks up the aggregation id by name on every call and fetches that aggregation's events
        /// only when the vehicle has it; otherwise it returns null, which keeps the vehicle out of
        /// that type's dictionary.
        /// </summary>
        private List<IVehicleEvent> GetEventsForType(IVehicle vehicle, EcoHeavyEventType eventType, EventLoadDetails loadDetails)
        {
            if (!eventAggregationNameMap.ContainsKey(eventType))
            {
                return null;
            }

            int aggregationId = GetAggregationId(eventAggregationNameMap[eventType]);
            if (vehicle.HaveAggregation(aggregationId))
            {
                return vehicle.GetEvents(ReportParameters.DateStart, ReportParameters.DateStop, aggregationId, loadDetails).ToList();
            }
            return null;
        }

        /// <summary>
        /// Null input adds nothing. A vehicle already present gets the new events appended to its
        /// list; a new vehicle stores the given list instance itself.
        /// </summary>
        private void AddEventsToDictionary(int vehicleId, List<IVehicleEvent> events, EcoHeavyEventType eventType)
        {
            if (events == null)
            {
                return;
            }

            var dictionary = eventDictionaryMap[eventType];
            if (dictionary.TryGetValue(vehicleId, out List<IVehicleEvent> existingEvents))
            {
                existingEvents.AddRange(events);
                return;
            }

            dictionary[vehicleId] = events;
        }

        /// <summary>
        /// Replaces ResultList with the rows sorted by Rating descending, ties broken by Name
        /// ascending, then numbers Ordinal from 1 in that order; two rows rated 4.5 named B and A
        /// come out as A with Ordinal 1 and B with Ordinal 2.
        /// </summary>
        private void AddToResultTable(List<EcoHeavyRow> rows)
        {
            ResultList.Clear();
            ResultList.AddRange(rows.OrderByDescending(x => x.Rating).ThenBy(x => x.Name));
            for (int i = 0; i < ResultList.Count; i++)
            {
                ResultList[i].Ordinal = i + 1;
            }
            RowsFetched = rows.Count;
        }

        /// <summary>
        /// Sums distance, driving time and fuel litres over the routes and keeps the highest
        /// maximum speed. Fuel becomes litres per 100 distance units and speed becomes distance per
        /// hour: routes of 120 and 80 over 3 h and 1 h using 30 and 10 litres give 40 / (200 / 100)
        /// = 20 and 200 / 4 = 50. Zero distance or zero time gives 0 instead of dividing.
        /// </summary>
        private void CalculateRouteBasedValuesForRow(EcoHeavyRow row, List<IVehicleEvent> routeEvent)
        {
            // Accumulates the routes' FuelUsageLitres values; routes without a fuel value add
            // nothing.
            double metersPerLitre = 0;
            foreach (IVehicleEvent e in routeEvent)
            {
                row.Distance += e.Distance ?? 0;
                row.DrivingTime += e.EventTime;
                if (e.FuelUsageLitres.HasValue)
                {
                    metersPerLitre += e.FuelUsageLitres.Value;
                }

                // A route without MaxSpeed is ignored here; the first route that has a value sets
                // it, later ones replace it only when higher.
                if (e.MaxSpeed.HasValue && (!row.MaxSpeed.HasValue || row.MaxSpeed.Value < e.MaxSpeed.Value))
                {
                    row.MaxSpeed = e.MaxSpeed.Value;
                }
            }

            row.AverageFuelUsage = row.Distance == 0 ? 0 : metersPerLitre / (row.Distance / 100.0);
            row.AverageSpeed = row.DrivingTime.TotalHours == 0 ? 0 : row.Distance / row.DrivingTime.TotalHours;
        }
        /// <summary>
        /// Same totals as CalculateRouteBasedValuesForRow, but only over routes whose driver's
        /// worker id equals workerId; routes with no driver or no worker id add nothing.
        /// </summary>
        private void CalculateRouteBasedValuesForWorkerRow(EcoHeavyRow row, List<IVehicleEvent> routeEvent, int workerId)
        {
            double metersPerLitre = 0;
            foreach (IVehicleEvent e in routeEvent)
            {
                if (e.Driver?.IdWorker.HasValue ?? false)
                {
                    if (e.Driver.IdWorker.Value == workerId)
                    {
                        row.Distance += e.Distance ?? 0;
                        row.DrivingTime += e.EventTime;
                        if (e.FuelUsageLitres.HasValue)
                        {
                            metersPerLitre += e.FuelUsageLitres.Value;
                        }

                        if (e.MaxSpeed.HasValue && (!row.MaxSpeed.HasValue || row.MaxSpeed.Value < e.MaxSpeed.Value))
                        {
                            row.MaxSpeed = e.MaxSpeed.Value;
                        }
                    }
                }
            }

            row.AverageFuelUsage = row.Distance == 0 ? 0 : metersPerLitre / (row.Distance / 100.0);
            row.AverageSpeed = row.DrivingTime.TotalHours == 0 ? 0 : row.Distance / row.DrivingTime.TotalHours;
        }

        /// <summary>
        /// Subtracts summed effective-work seconds from summed work seconds; unlike the device
        /// calculation, the two lists' intervals are not compared here.
        /// </summary>
        private TimeSpan CalculateWorkTimeOnNeutral(List<IVehicleEvent> workEvent, List<IVehicleEvent> effectiveWorkEvent)
        {
            return TimeSpan.FromSeconds(
                workEvent.Sum(x => x.EventTime.TotalSeconds) -
                effectiveWorkEvent.Sum(x => x.EventTime.TotalSeconds));
        }

        /// <summary>
        /// Total seconds of the given events, counting overlapping events in full each time.
        /// </summary>
        private TimeSpan CalculateTimeOverMaxRpm(List<IVehicleEvent> maxEngineRpmEvent)
        {
            return TimeSpan.FromSeconds(maxEngineRpmEvent.Sum(x => x.EventTime.TotalSeconds));
        }

        /// <summary>
        /// Same plain sum of event seconds, over the events found for the gas-pedal aggregation.
        /// </summary>
        private TimeSpan CalculateKickDownTime(List<IVehicleEvent> maxGasPedalEvent)
        {
            return TimeSpan.FromSeconds(maxGasPedalEvent.Sum(x => x.EventTime.TotalSeconds));
        }

        /// <summary>
        /// Turns each event into a segment, subtracts effective-work segments from work segments,
        /// then keeps only the parts also covered by additional-device segments. Work 0–10,
        /// effective work 4–6 and device 2–8 give 0–4 and 6–10, then 2–4 and 6–8, so 4 time units.
        /// </summary>
        private TimeSpan CalculateDeviceWorkTimeOnNeutral(
            List<IVehicleEvent> effectiveWorkEvent,
            List<IVehicleEvent> workEvent,
            List<IVehicleEvent> additionalDeviceWorkEvent)
        {
            List<TimeSegment> engineWithoutEffectiveWork = workEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> effectiveWork = effectiveWorkEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> weNeedToSubtractThis = GetDifference(engineWithoutEffectiveWork, effectiveWork);
            List<TimeSegment> additionalDevice = additionalDeviceWorkEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> commons = GetCommonPart(weNeedToSubtractThis, additionalDevice);
            return TimeSpan.FromSeconds(commons.Sum(x => x.Duration.TotalSeconds));
        }

        /// <summary>
        /// Takes the time where non-zero speed and released gas pedal hold together, then removes
        /// cruise-control time. Non-zero speed 0–10, pedal released 3–9 and cruise control 5–7 give
        /// 3–9, then 3–5 and 7–9, so 4 time units.
        /// </summary>
        private TimeSpan CalculateClutchBrakingTime(List<IVehicleEvent> nonZeroSpeedEvent, List<IVehicleEvent> gasPedalReleasedEvent, List<IVehicleEvent> cruiseControlEvent)
        {
            List<TimeSegment> nonZeroSpeed = nonZeroSpeedEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> gasPedalReleased = gasPedalReleasedEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> cruiseControl = cruiseControlEvent.Select(x => new TimeSegment(x)).ToList();
            List<TimeSegment> commons = GetCommonPart(nonZeroSpeed, gasPedalReleased);
            List<TimeSegment> difference = GetDifference(commons, cruiseControl);
            return TimeSpan.FromSeconds(difference.Sum(x => x.Duration.TotalSeconds));
        }

        /// <summary>
        /// Plain sum of cruise-control event seconds; the same list is also subtracted in
        /// CalculateClutchBrakingTime.
        /// </summary>
        private TimeSpan CalculateCruiseControlTime(List<IVehicleEvent> cruiseControlEvent)
        {
            return TimeSpan.FromSeconds(cruiseControlEvent.Sum(x => x.EventTime.TotalSeconds));
        }

        /// <summary>
        /// Same connection and error handling as LoadVehicles, for the workers picked by
        /// GetWorkerIdsFilteredByTags.
        /// </summary>
        private void LoadWorkers()
        {
            SqlConnection sqlConnection = null;
            try
            {
                sqlConnection = AGS.SqlConn;
                IBradeZa bradeZa = global::BradeZa.BradeZa.CreateInstance(sqlConnection);

                List<int> workerIds = ReportParameters.GetWorkerIdsFilteredByTags();
                foreach (int workerId in workerIds)
                {
                    workers.Add(bradeZa.GetWorker(workerId));
                }
            }
            catch (SqlException sqlException)
            {
                Logs.Log(Logs.LogLevel.Error, sqlException);
            }
            finally
            {
                if (sqlConnection != null)
                {
                    AGS.SqlConnMgr.Unlock(sqlConnection);
                }
            }
        }

        /// <summary>
        /// Records each worker's driving periods and loads the events of each vehicle they drove.
        /// The loadedVehicles set makes a vehicle shared by several workers load once, since its
        /// whole-range events are stored per vehicle and each worker's share is cut out later in
        /// GetRowForWorker.
        /// </summary>
        private void LoadVehiclesWithEventsForWorkers()
        {
            var loadedVehicles = new HashSet<int>();
            foreach (IWorker worker in workers)
            {
                List<IVehicleWasDriving> workerVehicles = worker.GetVehiclesWasDriving(ReportParameters.DateStart, ReportParameters.DateStop).ToList();
                // Creates the entry even when the worker drove nothing, so GetRowForWorker can
                // index drivenVehicles for every loaded worker.
                if (!drivenVehicles.ContainsKey(worker.IdWorker))
                {
                    drivenVehicles[worker.IdWorker] = new List<IVehicleWasDriving>();
                }
                drivenVehicles[worker.IdWorker].AddRange(workerVehicles);

                foreach (IVehicleWasDriving vehicleWasDriving in workerVehicles)
                {
                    if (!loadedVehicles.Contains(vehicleWasDriving.Vehicle.VehicleId))
                    {
                        LoadAllEventsForVehicle(vehicleWasDriving.Vehicle);
                        loadedVehicles.Add(vehicleWasDriving.Vehicle.VehicleId);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same MinimumRouteLength filter as GetRowsForVehicles, to worker rows.
        /// </summary>
        private List<EcoHeavyRow> GetRowsForWorkers()
        {
            List<EcoHeavyRow> rows = new List<EcoHeavyRow>();
            foreach (IWorker worker in workers)
            {
                EcoHeavyRow row = GetRowForWorker(worker);
                if (row.Distance >= ReportParameters.MinimumRouteLength)
                {
                    rows.Add(row);
                    ++RowsFetched;
                }
            }
            return rows;
        }

        /// <summary>
        /// Gathers, over every period the worker drove, the events of that vehicle overlapping the
        /// period and naming the worker as driver, then computes the same values as
        /// GetRowForVehicle. A null list in EventsForWorker means no driven vehicle had that event
        /// type at all, so the matching value keeps its default.
        /// </summary>
        private EcoHeavyRow GetRowForWorker(IWorker worker)
        {
            EcoHeavyRow row = new EcoHeavyRow { RowType = ERowType.Vehicle };
            EventsForWorker events = new EventsForWorker(worker);
            foreach (IVehicleWasDriving drivenVehicle in drivenVehicles[worker.IdWorker])
            {
                GetEventsForDrivenVehicle(drivenVehicle, events);
            }

            row.Name = worker.GetName(EWorkerNameFormat.LastNameSurname);
            if (events.Route != null)
            {
                CalculateRouteBasedValuesForWorkerRow(row, events.Route, worker.IdWorker);
            }

            if (events.Work != null && events.EffectiveWork != null)
            {
                row.WorkTimeOnNeutral = CalculateWorkTimeOnNeutral(events.Work, events.EffectiveWork);
                if (events.AdditionalDevice != null)
                {
                    row.DeviceWorkTimeOnNeutral = CalculateDeviceWorkTimeOnNeutral(events.EffectiveWork, events.Work, events.AdditionalDevice);
                }
            }

            if (events.MaxEngineRpm != null)
            {
                row.TimeOverMaxEngineRpm = CalculateTimeOverMaxRpm(events.MaxEngineRpm);
            }

            if (events.MaxGasPedal != null)
            {
                row.KickDownTime = CalculateKickDownTime(events.MaxGasPedal);
            }

            if (events.CruiseControl != null)
            {
                row.CruiseControlTime = CalculateCruiseControlTime(events.CruiseControl);
                if (events.NonZeroSpeed != null && events.GasPedalReleased != null)
                {
                    row.ClutchBrakingTime = CalculateClutchBrakingTime(events.NonZeroSpeed, events.GasPedalReleased, events.CruiseControl);
                }
            }

            return row;
        }

        /// <summary>
        /// For each event type the vehicle has, sorts its events by start so
        /// FindEventsIntersectingWithTimeframe can stop early, keeps those touching the driving
        /// period, and hands them to EventsForWorker, which filters them by driver.
        /// </summary>
        private void GetEventsForDrivenVehicle(IVehicleWasDriving drivenVehicle, EventsForWorker events)
        {
            foreach (EcoHeavyEventType eventType in Enum.GetValues(typeof(EcoHeavyEventType)))
            {
                if (eventDictionaryMap[eventType].ContainsKey(drivenVehicle.Vehicle.VehicleId))
                {
                    var allEventsFromVehicle = eventDictionaryMap[eventType][drivenVehicle.Vehicle.VehicleId];
                    var eventsOrderedByStart = allEventsFromVehicle.OrderBy(x => x.StartTime).ToList();
                    var filteredEvents = FindEventsIntersectingWithTimeframe(drivenVehicle.FromTime, drivenVehicle.ToTime, eventsOrderedByStart);
                    events.AddEvents(filteredEvents, eventType);
                }
            }
        }

        private List<IVehicleEvent> FindEventsWithinTimeframe(DateTime from, DateTime to, List<IVehicleEvent> source)
        {
            List<IVehicleEvent> returnList = new List<IVehicleEvent>();
            foreach (IVehicleEvent e in source)
            {
                if (e.StartTime >= from && e.StartTime < to)
                {
                    returnList.Add(e);
                }
                else if (e.StartTime > to)
                {
                    break;
                }
            }
            return returnList;
        }

        /// <summary>
        /// Keeps events that start within [from, to) or start before from and end after it. The
        /// source must be sorted by StartTime, because the loop stops at the first event starting
        /// after to. For a period 08:00–10:00, events running 07:30–08:15 or starting 09:59 are
        /// kept; one starting exactly at 10:00 is skipped without stopping the loop; one starting
        /// at 10:05 ends it.
        /// </summary>
        private List<IVehicleEvent> FindEventsIntersectingWithTimeframe(DateTime from, DateTime to, List<IVehicleEvent> source)
        {
            List<IVehicleEvent> returnList = new List<IVehicleEvent>();
            foreach (IVehicleEvent e in source)
            {
                if ((e.StartTime >= from && e.StartTime < to) || (e.StartTime < from && e.StopTime > from))
                {
                    returnList.Add(e);
                }
                else if (e.StartTime > to)
                {
                    break;
                }
            }
            return returnList;
        }

        /// <summary>
        /// A mutable interval copied from an event's start and stop times; GetDifference moves From
        /// forward as it trims a segment.
        /// </summary>
        private class TimeSegment
        {
            public DateTime From { get; set; }
            public DateTime To { get; set; }
            public TimeSpan Duration => To - From;

            public TimeSegment() { }
            public TimeSegment(IVehicleEvent vehicleEvent)
            {
                this.From = vehicleEvent.StartTime;
                this.To = vehicleEvent.StopTime;
            }
        }

        /// <summary>
        /// Intersects two segment lists by walking both sorted by From, emitting each overlap and
        /// advancing the side that ends first. Null or empty input gives an empty list. A = 0–10
        /// and B = 2–4, 6–12 give 2–4 (then B advances) and 6–10 (then A advances), 6 units in
        /// total.
        /// </summary>
        private List<TimeSegment> GetCommonPart(ICollection<TimeSegment> listA, ICollection<TimeSegment> listB)
        {
            var returnList = new List<TimeSegment>();
            if (listA == null || listA.Count == 0 ||
                listB == null || listB.Count == 0)
            {
                return returnList;
            }

            var isAOrderedByFrom = listA.OrderBy(x => x.From).ToList();
            var isBOrderedByFrom = listB.OrderBy(x => x.From).ToList();
            for (int i = 0, j = 0; i < isAOrderedByFrom.Count && j < isBOrderedByFrom.Count;)
            {
                var a = isAOrderedByFrom[i];
                var b = isBOrderedByFrom[j];
                // Strict comparisons mean segments that only touch, such as 0–4 and 4–8, yield no
                // overlap.
                if (a.From < b.To && a.To > b.From)
                {
                    returnList.Add(new TimeSegment { From = a.From > b.From ? a.From : b.From, To = a.To < b.To ? a.To : b.To });
                }
                if (a.From > b.To)
                {   // b was before a - we go to next b
                    ++j;
                }
                else if (a.To < b.From)
                {   // a was before b - we go to next a
                    ++i;
                }
                else if (b.To < a.To)
                {   // b ends before a - we go to next b
                    ++j;
                }
                else
                {   // a ends before b - we go to next a
                    ++i;
                }
            }

            return returnList;
        }

        /// <summary>
        /// Subtracts B from A by walking both sorted by From and cutting out each part of an A
        /// segment covered by a B segment. Null or empty A gives an empty list; null or empty B
        /// returns A's segments as they are. A = 0–10 and B = 2–4, 6–8 give 0–2, 4–6 and 8–10.
        /// </summary>
        private List<TimeSegment> GetDifference(ICollection<TimeSegment> listA, ICollection<TimeSegment> listB)
        {
            var returnList = new List<TimeSegment>();
            if (listA == null || listA.Count == 0)
            {
                return returnList;
            }
            if (listB == null || listB.Count == 0)
            {
                return listA.ToList();
            }

            var isAOrderedByFrom = listA.OrderBy(x => x.From).ToList();
            var isBOrderedByFrom = listB.OrderBy(x => x.From).ToList();
            // Once B runs out, every remaining A segment is kept whole.
            for (int i = 0, j = 0; i < isAOrderedByFrom.Count;)
            {
                var a = isAOrderedByFrom[i];

                if (j >= isBOrderedByFrom.Count)
                {
                    returnList.Add(a);
                    ++i;
                    continue;
                }

                var b = isBOrderedByFrom[j];
                if (b.To <= a.From)
                {   // b was before a - we go to next b
                    ++j;
                    continue;
                }
                if (b.From >= a.To)
                {   // a was before b - a stays whole, we go to next a
                    returnList.Add(a);
                    ++i;
                    continue;
                }

                // The part of a before b starts is kept as its own segment, ending at b.From.
                if (b.From > a.From)
                {
                    returnList.Add(new TimeSegment { From = a.From, To = b.From });
                }

                if (b.To < a.To)
                {   // rest of a is after b - we go to next b
                    // Changes the segment object shared with listA; the callers build these lists
                    // locally and do not read them afterwards. The trimmed a is then compared with
                    // the next b.
                    a.From = b.To;
                    ++j;
                    continue;
                }
                // b covers the rest of a - we go to next a
                ++i;
            }

            return returnList;
        }

        /// <summary>
        /// Collects one worker's events per type across all driven periods. Each list is created on
        /// the first AddEvents call for its type, even if nothing then passes the driver filter, so
        /// an empty list and null mean different things to GetRowForWorker.
        /// </summary>
        private class EventsForWorker
        {
            private readonly int workerId;
            public List<IVehicleEvent> Route { get; private set; }
            public List<IVehicleEvent> Work { get; private set; }
            public List<IVehicleEvent> EffectiveWork { get; private set; }
            public List<IVehicleEvent> AdditionalDevice { get; private set; }
            public List<IVehicleEvent> MaxEngineRpm { get; private set; }
            public List<IVehicleEvent> MaxGasPedal { get; private set; }
            public List<IVehicleEvent> NonZeroSpeed { get; private set; }
            public List<IVehicleEvent> GasPedalReleased { get; private set; }
            public List<IVehicleEvent> CruiseControl { get; private set; }

            public EventsForWorker(IWorker worker)
            {
                this.workerId = worker.IdWorker;
            }

            public void AddEvents(List<IVehicleEvent> events, EcoHeavyEventType eventType)
            {
                List<IVehicleEvent> currentCollection;
                switch (eventType)
                {
                    case EcoHeavyEventType.Routes:
                        if (Route == null)
                        {
                            Route = new List<IVehicleEvent>();
                        }
                        currentCollection = Route;
                        break;
                    case EcoHeavyEventType.Work:
                        if (Work == null)
                        {
                            Work = new List<IVehicleEvent>();
                        }
                        currentCollection = Work;
                        break;
                    case EcoHeavyEventType.EffectiveWork:
                        if (EffectiveWork == null)
                        {
                            EffectiveWork = new List<IVehicleEvent>();
                        }
                        currentCollection = EffectiveWork;
                        break;
                    case EcoHeavyEventType.AdditionalDeviceWork:
                        if (AdditionalDevice == null)
                        {
                            AdditionalDevice = new List<IVehicleEvent>();
                        }
                        currentCollection = AdditionalDevice;
                        break;
                    case EcoHeavyEventType.MaxEngineRpm:
                        if (MaxEngineRpm == null)
                        {
                            MaxEngineRpm = new List<IVehicleEvent>();
                        }
                        currentCollection = MaxEngineRpm;
                        break;
                    case EcoHeavyEventType.MaxGasPedal:
                        if (MaxGasPedal == null)
                        {
                            MaxGasPedal = new List<IVehicleEvent>();
                        }
                        currentCollection = MaxGasPedal;
                        break;
                    case EcoHeavyEventType.NonZeroSpeed:
                        if (NonZeroSpeed == null)
                        {
                            NonZeroSpeed = new List<IVehicleEvent>();
                        }
                        currentCollection = NonZeroSpeed;
                        break;
                    case EcoHeavyEventType.GasPedalReleased:
                        if (GasPedalReleased == null)
                        {
                            GasPedalReleased = new List<IVehicleEvent>();
                        }
                        currentCollection = GasPedalReleased;
                        break;
                    case EcoHeavyEventType.CruiseControl:
                        if (CruiseControl == null)
                        {
                            CruiseControl = new List<IVehicleEvent>();
                        }
                        currentCollection = CruiseControl;
                        break;
                    default:
                        return;
                }

                // Keeps only events whose driver's worker id equals this worker; an event without
                // a driver, or whose driver has a null worker id, never matches.
                currentCollection.AddRange(events.Where(x => (x.Driver is null ? false : x.Driver.IdWorker == workerId)));
            }
        }
    }
}
