/*
 * Builds a route report for one vehicle, or for one worker across every vehicle they drove, as
 * rows in ResultTable. ReadData loads the routes and the work shifts for the chosen period.
 * Recalculate turns each route into a row, ordered by start time, and links each row to the next
 * one to get parking time. It then optionally replaces coordinates with place descriptions and
 * adds area names. It keeps an unfiltered copy in AllCalculatedRows, and ApplyFilters rebuilds
 * ResultTable from that copy. Finally, a chosen extra column is filled with parameter values or
 * refuelling totals for the rows that remain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Globalization;
using System.Text;

using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.Reports;
using Torlafen.Utils;
using Torlafen.MapControl;
using Torlafen.DBTools;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.GpsReports
{
    public class RslotPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Report settings. The Parameters setter replaces this object and Recalculate writes
        /// ShowDriverSourceType into it. ReadData may move its start and stop dates forward.
        /// </summary>
        private RslotPoParamsObj mParam;
        /// <summary>
        /// Shifts for the owner in the report period, loaded by ReadData. ApplyFilters reads them
        /// when a shift number is selected.
        /// </summary>
        private List<Organizer.ShiftData> mShiftsLst;
           
        /// <summary>
        /// Routes loaded by ReadData. Recalculate reads them, so ReadData must have succeeded
        /// before Recalculate runs.
        /// </summary>
        private IList<BradeZa.VehicleEvent.IVehicleEvent> Routes;
        /// <summary>
        /// Load options passed to every GetRoutes call.
        /// </summary>
        private const BradeZa.VehicleEvent.EventLoadDetails RouteLoadData = (BradeZa.VehicleEvent.EventLoadDetails)63;

        /// <summary>
        /// Every row Recalculate produced before filtering. ApplyFilters can be called again with
        /// new settings, and it re-imports rows from this copy without reloading anything.
        /// </summary>
        public DataTable AllCalculatedRows { get; private set; }

        /// <summary>
        /// Chooses whether routes are read for a vehicle or a worker. It also chooses whether the
        /// name column shows the driver or the vehicle.
        /// </summary>
        public RslotPoForm.RSLOT_POType ReportType { get; private set; }

        /// <summary>
        /// Timer for the load and lookup steps. Recalculate reports it at the end.
        /// </summary>
        private MethodMeasurement MethodTimeReport = new MethodMeasurement();

        /// <summary>
        /// Declares every ResultTable column and its type up front. Columns never set on a row stay
        /// DBNull, and the filters and lookups test for that.
        /// </summary>
        public RslotPoDataSet(RslotPoForm.RSLOT_POType reportType)
        {
            ReportType = reportType;
            AddColumn(ResultTable, Columns.IdEvent, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.WorkerOrCarName, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.RouteStartTime, Type.GetType("System.DateTime"));
            AddColumn(ResultTable, Columns.RouteStopTime, Type.GetType("System.DateTime"));
            AddColumn(ResultTable, Columns.NextRouteStartTime, Type.GetType("System.DateTime"));
            AddColumn(ResultTable, Columns.PositionStartHtml, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.PositionStopHtml, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.Distance, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.RouteTime, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.ParkingTime, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.AverageSpeed, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.MaxSpeed, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.LatitudeStart, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.LongitudeStart, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.LatitudeStop, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.LongitudeStop, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.PositionStart, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.PositionStop, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.RouteStartTimeDif, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.RouteStopTimeDif, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.FuelUsed, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.FuelUsageAverage, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.Note, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.Odometer, Type.GetType("System.Double"));
            AddColumn(ResultTable, Columns.OtherParams, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.PositionStartHyperLink, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.PositionStopHyperLink, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.StopInArea, Type.GetType("System.Boolean"));
            AddColumn(ResultTable, Columns.IdMeasureObject, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.ShowFuelInfo, Type.GetType("System.Boolean"));
            AddColumn(ResultTable, Columns.WorkerOrCarNameHtml, Type.GetType("System.String"));
            AddColumn(ResultTable, Columns.DriverSourceType, Type.GetType("System.Byte"));
            AddColumn(ResultTable, Columns.IdWorker, Type.GetType("System.Int32"));
            AddColumn(ResultTable, Columns.RfidTag, Type.GetType("System.Int64"));
            AddColumn(ResultTable, Columns.AverageSpeedSummary, Type.GetType("System.Double"));
        }

        /// <summary>
        /// Column names used in ResultTable and AllCalculatedRows. Several stored names differ from
        /// the property names, so always refer to columns through these constants.
        /// </summary>
        public static class Columns
        {
            public const string IdEvent = "IdEvent";
            public const string WorkerOrCarName = "WrkName";
            public const string RouteStartTime = "RouteStart";
            public const string RouteStopTime = "RouteStop";
            public const string NextRouteStartTime = "NextRouteStart";
            public const string PositionStartHtml = "RouteStartPozHtml";
            public const string PositionStopHtml = "RouteStopPozHtml";
            public const string Distance = "Distance";
            public const string RouteTime = "RouteTime";
            public const string ParkingTime = "StopTime";
            public const string AverageSpeed = "AvgSpeed";
            public const string MaxSpeed = "MaxSpeed";
            public const string LatitudeStart = "LatitudeStart";
            public const string LongitudeStart = "LongitudeStart";
            public const string LatitudeStop = "LatitudeStop";
            public const string LongitudeStop = "LongitudeStop";
            public const string PositionStart = "RouteStartPoz";
            public const string PositionStop = "RouteStopPoz";
            public const string RouteStartTimeDif = "RouteStartTimeDif";
            public const string RouteStopTimeDif = "RouteStopTimeDif";
            public const string FuelUsed = "FUsed";
            public const string FuelUsageAverage = "FUsageKM";
            public const string Note = "Note";
            public const string Odometer = "Counter";
            public const string OtherParams = "OtherParams";
            public const string PositionStartHyperLink = "HyperLinkStart";
            public const string PositionStopHyperLink = "HyperLinkStop";
            public const string StopInArea = "StopInArea";
            public const string IdMeasureObject = "IdMeasureObject";
            public const string ShowFuelInfo = "ShowFuelInfo";
            public const string WorkerOrCarNameHtml = "WrkNameHtml";
            public const string DriverSourceType = "DriverSourceType";
            public const string IdWorker = "IdWorker";
            public const string RfidTag = "RfidTag";
            public const string AverageSpeedSummary = "AverageSpeedSummary";
        }

        /// <summary>
        /// The getter returns the stored object. The setter casts the value to RslotPoParamsObj,
        /// which throws for any other type, and stores a new object built from it.
        /// </summary>
        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Wraps the value in a new RslotPoParamsObj instead of keeping the caller's reference.
            set { mParam = new RslotPoParamsObj((RslotPoParamsObj)value); }
        }

        /// <summary>
        /// Builds one row per loaded route, then adds place names, area names, filtering and the
        /// extra column, in that order. It returns false only when the area query fails.
        /// </summary>
        public override bool Recalculate()
        {
            UseResultTable = true;
            XMLDocSupport Cfg = AGS.Config;
            RfidTypesCache RfidTypes = AGS.CacheMgr.GetCache(DataTypes.CardFiles.RfidTypes) as RfidTypesCache;
            List<PositionPoint> ptsToLocalize = new List<PositionPoint>();
            string MapType = AGS.Config.GetValue("/Main/Maps/GoogleLinkMapType", "m");
            string coordsFormat = AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
            // Routes shorter than this distance (default 10) get ShowFuelInfo false, even when
            // fuel data exists.
            double FilterFuelDistance = Cfg.GetValue("/Reports/RSLOT_PO/FuelDistance", 10d);
            // Stored on the parameters object so later steps use the same setting.
            mParam.ShowDriverSourceType = Cfg.GetValue("/Reports/ShowDriverSourceType", false);

            // Distinct vehicle ids seen in the routes. GetAreas limits its query to these ids.
            HashSet<int> idMOs = new HashSet<int>();

            // The previous route and row are kept so the current route can fill in the previous
            // row's next start time and parking time.
            BradeZa.VehicleEvent.IVehicleEvent previousRoute = null;
            DataRow previousRow = null;
            double maxSpeed = 0;
            double distanceSum = 0;
            int totalSeconds = 0;

            // Rows are added in start-time order. Parking time, the Degeolocalize index pairing
            // and GetAreas all depend on that order.
            foreach (var route in Routes.OrderBy(x => x.StartTime))
            {
                DataRow Row = ResultTable.NewRow();
                idMOs.Add(route.IdVehicle);

                Row[Columns.IdEvent] = route.IdEvent;
                Row[Columns.RouteStartTime] = route.StartTime;
                Row[Columns.RouteStopTime] =  route.StopTime;

                Row[Columns.Note] = route.Note;
                // Nullable route values go in as DBNull or 0. Distance becomes 0 rather than
                // DBNull, so the distance filter still compares it.
                Row[Columns.Odometer] = route.EndEventOdometer ?? (object)DBNull.Value;
                Row[Columns.IdMeasureObject] = route.IdVehicle;
                Row[Columns.StopInArea] = false;
                Row[Columns.Distance] = route.Distance ?? 0;
                // Route time is stored in whole seconds. Fractions are dropped by the int cast.
                Row[Columns.RouteTime] = (int)route.EventTime.TotalSeconds;
                Row[Columns.AverageSpeed] = route.AvgSpeed ?? 0;
                Row[Columns.MaxSpeed] = route.MaxSpeed ?? 0;
                // A null MaxSpeed compares false, so it never changes the running maximum.
                if (route.MaxSpeed > maxSpeed)
                    maxSpeed = route.MaxSpeed.Value;

                distanceSum += route.Distance ?? 0;
                totalSeconds += (int)route.EventTime.TotalSeconds;

                // Coordinates are set only for a valid start location, and the point is then
                // queued for lookup. Degeolocalize relies on LatitudeStart being non-null exactly
                // when a point was queued.
                if (route.StartLocation != null && LonLat.CorectCoordinate(route.StartLocation))
                {
                    Row[Columns.LatitudeStart] = route.StartLocation.Latitude;
                    Row[Columns.LongitudeStart] = route.StartLocation.Longitude;
                    // Seconds between the route start and the start fix, passed later to the
                    // place-description helpers.
                    Row[Columns.RouteStartTimeDif] = (int)route.StartLocationDiffTime.TotalSeconds;
                    Row[Columns.PositionStartHyperLink] = GetHyperLink(route.StartLocation.Latitude, route.StartLocation.Longitude, MapType); 
                    Row[Columns.PositionStart] = route.StartLocation.ToString(coordsFormat);
                    // The HTML column starts as the plain coordinate text. Degeolocalize and
                    // GetAreas may replace it or add to it later.
                    Row[Columns.PositionStartHtml] = Row[Columns.PositionStart];
                    ptsToLocalize.Add(route.StartLocation);
                }
                else
                {
                    Row[Columns.PositionStartHtml] = LC.Localizer["Common.NoGPS"];
                    Row[Columns.PositionStart] = LC.Localizer["Common.NoGPS"];
                }

                if (route.StopLocation != null && LonLat.CorectCoordinate(route.StopLocation))
                {
                    Row[Columns.LatitudeStop] = route.StopLocation.Latitude;
                    Row[Columns.LongitudeStop] = route.StopLocation.Longitude;
                    // Negated, so the stop difference has the opposite sign to the stored
                    // StopLocationDiffTime.
                    Row[Columns.RouteStopTimeDif] = (int)-route.StopLocationDiffTime.TotalSeconds;
                    Row[Columns.PositionStopHyperLink] = GetHyperLink(route.StopLocation.Latitude, route.StopLocation.Longitude, MapType);
                    Row[Columns.PositionStop] = route.StopLocation.ToString(coordsFormat);
                    Row[Columns.PositionStopHtml] = Row[Columns.PositionStop];
                    ptsToLocalize.Add(route.StopLocation);
                }
                else
                {
                    Row[Columns.PositionStopHtml] = LC.Localizer["Common.NoGPS"];
                    Row[Columns.PositionStop] = LC.Localizer["Common.NoGPS"];
                }


                // Name columns are filled only when the route has a driver. Otherwise
                // WorkerOrCarName stays DBNull, which the text filter treats as empty.
                if (route.Driver != null)
                {
                    string driverName = "";
                    // A vehicle report shows who drove; a worker report shows which vehicle was
                    // driven.
                    if (ReportType == RslotPoForm.RSLOT_POType.Vehicle)
                    {
                        driverName = route.Driver.Worker != null ? route.Driver.Worker.GetName(EWorkerNameFormat.FirstNameLastName) : LC.Localizer["Common.UnknownDriver"];
                    }
                    else
                    {
                        driverName = route.Vehicle.Data.Name;
                    }

                    // When enabled, the driver name gets a second line naming how the driver was
                    // assigned. For RFID, the card type name is used when the worker has a
                    // matching identifier.
                    if (mParam.ShowDriverSourceType)
                    {
                        string driverSource = route.Driver.AssignMethod.LocalName();
                        // Rfid.Value is read only for RFID assignments with a known worker.
                        if (route.Driver.AssignMethod == DataTypes.EDriverSourceType.RFID && route.Driver.Worker != null)
                        {
                            var rfidWorkerIdentifier = route.Driver.Worker.GetIdentifier(route.Driver.Rfid.Value);
                            if (rfidWorkerIdentifier != null)
                            {
                                driverSource = RfidTypes.GetName(rfidWorkerIdentifier.RfidType);
                            }
                        }
                        
                        // TrimEnd removes the trailing newline and space when the source name is
                        // empty.
                        Row[Columns.WorkerOrCarName] = (driverName + " \n" + driverSource).TrimEnd();
                        Row[Columns.WorkerOrCarNameHtml] = "<p align='left' padding='20,8,2,8'>" + driverName + "<br/><font color='gray'>" + driverSource + "</font></p>";
                        Row[Columns.DriverSourceType] = route.Driver.AssignMethod;
                    }
                    else
                    {
                        Row[Columns.WorkerOrCarName] = driverName;
                        Row[Columns.WorkerOrCarNameHtml] = "<p align='left' padding='20,8,2,8'>" + driverName + "</p>";
                    }

                    if (route.Driver.IdWorker.HasValue)
                    {
                        Row[Columns.IdWorker] = route.Driver.IdWorker.Value;
                    }
                    if (route.Driver.Rfid.HasValue)
                    {
                        Row[Columns.RfidTag] = route.Driver.Rfid.Value;
                    }
                }
                // Fuel values are set only when litres are known. A null average still writes
                // DBNull.
                if (route.FuelUsageLitres != null)
                {
                    Row[Columns.FuelUsed] = route.FuelUsageLitres.Value;
                    Row[Columns.FuelUsageAverage] = route.FuelUsageAverage == null ? (object)DBNull.Value : route.FuelUsageAverage.Value;
                    // Example: Distance 8.2 with the default threshold 10 gives false, so the fuel
                    // figures are hidden for that short route.
                    Row[Columns.ShowFuelInfo] = ((double)Row[Columns.Distance] >= FilterFuelDistance);
                }
                else
                {
                    Row[Columns.ShowFuelInfo] = false;
                }
                

                // Fills the previous row, which is already in the table, now that the next start
                // is known. The last row keeps DBNull parking time and next start.
                if (previousRoute != null)
                {
                    previousRow[Columns.NextRouteStartTime] = route.StartTime;
                    // Example: previous stop 10:00:00, this start 10:15:00, gives 900. Overlapping
                    // or touching routes give 0.
                    previousRow[Columns.ParkingTime] = route.StartTime > previousRoute.StopTime
                                                           ? (int)(route.StartTime - previousRoute.StopTime).TotalSeconds
                                                           : 0;
                }

                ResultTable.Rows.Add(Row);

                previousRoute = route;
                previousRow = Row;
            }

            // The summary average goes only on the last row. It needs at least one route with a
            // positive total time.
            if (previousRow != null && totalSeconds > 0)
            {
                // Total distance divided by total hours. Example: 30 over 5400 s is 1.5 h, so 20.
                // The result is capped at the highest per-route MaxSpeed.
                double avgSpeed = distanceSum / (totalSeconds / 3600.0); ;
                if (avgSpeed > maxSpeed)
                    avgSpeed = maxSpeed;
                previousRow[Columns.AverageSpeedSummary] = avgSpeed;
            }

            // Place lookup runs only when the maps module is loaded. Otherwise coordinate text
            // stays in the position columns.
            if (AGS.IsMapsModuleLoaded)
            {
                Degeolocalize(ResultTable.Rows, ptsToLocalize);
            }


            bool showAreasDesc = mParam.ShowAreasDesc;
            bool showAreas = mParam.ShowAreas;
            // The area query runs only if one of the area options is set and at least one route
            // was read.
            if (showAreas || showAreasDesc)
            {
                if (idMOs.Count > 0)
                {
                    if (!GetAreas(showAreas, showAreasDesc, idMOs.ToList()))
                        return false;
                }
            }

            // The copy is taken after place and area text are added, so filtering later does not
            // redo those lookups.
            AllCalculatedRows = ResultTable.Copy();

            // ApplyFilters is called with ResultTable already filled. It clears ResultTable and
            // re-imports only the matching rows from the copy.
            ApplyFilters();
            // Runs after filtering, so its queries touch only rows that passed. Its values are
            // written into ResultTable, not into AllCalculatedRows.
            ShowOtherParams();

            MethodTimeReport.Report();
            return true;
        }

        /// <summary>
        /// Fills the OtherParams column from the selected source. Empty and any unlisted type leave
        /// it untouched.
        /// </summary>
        private void ShowOtherParams()
        {
            switch (mParam.OtherParamType)
            {
                case RslotPoOtherParamType.Empty:
                    break;
                case RslotPoOtherParamType.Temperature:
                    GetParams();
                    break;
                case RslotPoOtherParamType.Refueling:
                    var refuelings = GetRefuelingsToList();
                    // A null list means the refuelling query failed and was already reported, so
                    // the table is left unchanged.
                    if (refuelings != null)
                        ShowRefuelingsInTable(refuelings);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces coordinate text with place descriptions from the map data source. The lookup
        /// results are paired with the queued points by position.
        /// </summary>
        private void Degeolocalize(DataRowCollection rows, List<PositionPoint> ptsToLocalize)
        {
            MethodTimeReport.StartMeasure("RSLOT.Degeolocalize");
            GpsRepsMapDS map = new GpsRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());
            List<PointDescription> pts;
            // Sends one batch request for all queued points. When nothing is queued, no request is
            // made.
            pts = (ptsToLocalize.Count > 0)
                        ? map.Degeocode(ptsToLocalize)
                        : new List<PointDescription>();
            // Index shared by pts and ptsToLocalize. Rows are walked in the order Recalculate
            // queued them, start point before stop point. Example: row 0 has both points (indexes
            // 0 and 1) and row 1 has only a stop point (index 2).
            int j = 0;
            foreach (DataRow row in ResultTable.Rows)
            {
                // A non-null latitude marks a queued point. Skipping rows without one keeps j
                // aligned with the queue.
                if (!DBNull.Value.Equals(row[Columns.LatitudeStart]))
                {
                    PointDescription pt = pts[j];

                    row[Columns.PositionStartHtml] = AGS.GetDegeolocalizeHtml(pt, (int)row[Columns.RouteStartTimeDif], ptsToLocalize[j]);
                    row[Columns.PositionStart] = AGS.GetDegeolocalizeText(pt, (int)row[Columns.RouteStartTimeDif], ptsToLocalize[j]);
                    j++;
                }

                if (!DBNull.Value.Equals(row[Columns.LatitudeStop]))
                {
                    PointDescription pt = pts[j];

                    row[Columns.PositionStopHtml] = AGS.GetDegeolocalizeHtml(pt, (int)row[Columns.RouteStopTimeDif], ptsToLocalize[j]);
                    row[Columns.PositionStop] = AGS.GetDegeolocalizeText(pt, (int)row[Columns.RouteStopTimeDif], ptsToLocalize[j]);
                    j++;
                }
            }
            MethodTimeReport.StopMeasure("RSLOT.Degeolocalize");
        }

        /// <summary>
        /// Keeps a row when the trimmed, lower-cased filter text appears in the name, start
        /// position, stop position or note. An empty filter keeps every row.
        /// </summary>
        private bool FulFillTextFilter(DataRow row)
        {
            if (string.IsNullOrEmpty(mParam.TextFilter))
                return true;

            // Position columns may already hold place and area text, so the filter also matches
            // those.
            string filter = mParam.TextFilter.Trim().ToLower();

            string workerOrCarName = DBNull.Value.Equals(row[Columns.WorkerOrCarName]) ? "" : (string)row[Columns.WorkerOrCarName];
            string positionStart = DBNull.Value.Equals(row[Columns.PositionStart]) ? "" : (string)row[Columns.PositionStart];
            string positionStop = DBNull.Value.Equals(row[Columns.PositionStop]) ? "" : (string)row[Columns.PositionStop];
            string note = DBNull.Value.Equals(row[Columns.Note]) ? "" : (string)row[Columns.Note];

            return workerOrCarName.Trim().ToLower().Contains(filter) ||
                   positionStart.Trim().ToLower().Contains(filter) ||
                   positionStop.Trim().ToLower().Contains(filter) ||
                   note.Trim().ToLower().Contains(filter);
        }

        /// <summary>
        /// Applies the parking-time and stop-area conditions. A row with no parking time, such as
        /// the last route, always passes.
        /// </summary>
        private bool FulFillStopsFilter(DataRow row)
        {
            // Parking time is in seconds and the filter value is in minutes.
            if (!DBNull.Value.Equals(row[Columns.ParkingTime]))
            {
                int parkingTime = (int)row[Columns.ParkingTime];

                // Integer division rounds down. Example: 150 s gives 2 minutes, so with Greater
                // and FilterTime 3 the row is dropped.
                if (mParam.Filter == RslotPoParamsObj.StandFilter.Greater && parkingTime / 60 < mParam.FilterTime)
                {
                    return false;
                }

                if (mParam.Filter == RslotPoParamsObj.StandFilter.Less && parkingTime / 60 > mParam.FilterTime)
                {
                    return false;
                }

                if (mParam.AreaFilter != RslotPoParamsObj.AreasFilter.None)
                {
                    // The XOR keeps a row when its stop-in-area flag matches the Inside choice.
                    // Example: the flag is true with Inside, so true ^ true is false and the row
                    // is kept. With any other non-None choice, true ^ false drops it.
                    if ((DBNull.Value.Equals(row[Columns.StopInArea]) ? false : (bool)row[Columns.StopInArea]) ^
                        (mParam.AreaFilter == RslotPoParamsObj.AreasFilter.Inside))
                    {
                        return false;
                    }
                }

                return true;
            }
            // Rows without parking time skip both the time and the area conditions.
            return true;
        }

        /// <summary>
        /// A null list means no shift filter, so every row passes. Otherwise the row must overlap
        /// at least one listed shift.
        /// </summary>
        private bool FulFillChangesFilter(DataRow row, IList<Organizer.ShiftData> shiftList)
        {
            if (shiftList == null)
                return true;
            foreach (var shift in shiftList)
            {
                if (RouteInShift(row, shift))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the route and the shift overlap. End points only touching do not count.
        /// </summary>
        private bool RouteInShift(DataRow row, Organizer.ShiftData shift)
        {
            DateTime date1 = (DateTime)row[Columns.RouteStartTime];
            DateTime date2 = (DateTime)row[Columns.RouteStopTime];
            // Example: a route from 08:00 to 09:00 and a shift from 06:00 to 14:00 gives 08:00 <
            // 14:00 and 09:00 > 06:00, so it overlaps.
            return date1 < shift.Stop && date2 > shift.Start;
        }

        /// <summary>
        /// Len is divided by 1000 before comparing. Example: Len 500 keeps rows with Distance of at
        /// least 0.5. A DBNull distance passes.
        /// </summary>
        private bool FulFillDistanceFilter(DataRow row)
        {
            return DBNull.Value.Equals(row[Columns.Distance]) || (double)row[Columns.Distance] >= (mParam.Len / 1000.0);
        }

        /// <summary>
        /// Rebuilds ResultTable from AllCalculatedRows using the text, shift, stop and distance
        /// filters. The table stays empty before Recalculate has run.
        /// </summary>
        public void ApplyFilters()
        {
            // Cleared first, so an early return below leaves an empty result.
            ResultTable.Rows.Clear();
            if (AllCalculatedRows == null)
            {
                return;
            }
            IList<Organizer.ShiftData> shiftList = null;
            // Shift number 0 or below means no shift filter.
            if (mParam.ShiftNr > 0)
            {
                shiftList = mShiftsLst.Where(shift=>shift.Number == mParam.ShiftNr).ToList();

                // If no shift has the chosen number in the period, the error is logged and the
                // result stays empty.
                if (shiftList.Count == 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "Shift " + mParam.ShiftNr + " not defined or not in given timespan");
                    return;
                }
            }
            // The cheaper text filter is checked first. The && operator skips the later checks
            // once one fails.
            for (int i = 0; i < AllCalculatedRows.Rows.Count; i++)
            {
                DataRow row = AllCalculatedRows.Rows[i];
                if (FulFillTextFilter(row) && FulFillChangesFilter(row, shiftList) &&
                    FulFillStopsFilter(row) && FulFillDistanceFilter(row))
                {
                    ResultTable.ImportRow(row);
                }
            }
        }

        /// <summary>
        /// Reads the user's right level for this report from RelUserMod. ReadData uses it as a
        /// number of days of history. It returns 0 when there is no matching row or the query
        /// fails.
        /// </summary>
        private int GetLimitDays()
        {
            short rightLevel = 0;
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The module is matched by its fixed unique name, and the user by the current
                // database user id.
                stmt.Append(" SELECT r.rightLevel FROM RelUserMod r, AppObjects app ");
                stmt.Append(" WHERE r.idDBUser = @idUser AND r.idObject = app.idObject  AND app.uniqName = 'RSLOT_PO' ");
                stmt.AddParameter("@idUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
                stmt.PrepareQuery();
                stmt.Execute();
                if (stmt.Read())
                {
                    rightLevel = stmt.GetInt16(0, 0);

                }
                stmt.Close();
                // The finally block runs on this return too.
                return rightLevel;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error,e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);
                return rightLevel;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

        /// <summary>
        /// Saves the route-length setting, limits the date range for some databases, loads the
        /// routes and shifts, then hands over to the base class.
        /// </summary>
        public override bool ReadData()
        {
            // Stores the current minimum length so the next report starts from it.
            AGS.Config.PutValue("/Reports/RSLOT_PO/RouteLen", mParam.Len);

            // The history limit applies only when the current database name contains this marker,
            // compared case-insensitively.
            if (AGS.CurrentDBName.IndexOf("BrameBex", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                int days = GetLimitDays();
                if (days > 0)
                {
                    // Example: a limit of 30 days moves a start date older than 30 days back from
                    // now (UTC) up to that point. The stop date is moved only if it is also older.
                    DateTime limit = DateTime.Now.ToUniversalTime().AddDays(-1 * days);
                    if (mParam.DateStart < limit)
                        mParam.DateStart = limit;

                    if (mParam.DateStop < limit)
                        mParam.DateStop = limit;
                }
            }

            // Returns false without calling the base class when the vehicle or worker load fails.
            if (!((ReportType == RslotPoForm.RSLOT_POType.Vehicle) ? GetVehicleReportNew() : GetWorkerReportNew()))
                return false;

            // Called only after Routes and mShiftsLst are set.
            return base.ReadData();
        }


        /// <summary>
        /// Loads the routes of one vehicle in the period and the shifts for its owner and this
        /// vehicle. It returns false after reporting an SQL error.
        /// </summary>
        private bool GetVehicleReportNew()
        {
            SqlConnection conn = null;
            // Stays -1 if loading fails before the routes are counted.
            RowsFetched = -1;
            try
            {
                conn = AGS.SqlConn;
                MethodTimeReport.StartMeasure("RSLOT.VehicleReport");
                BradeZa.Vehicle.IVehicle vehicle = BradeZa.BradeZa.CreateInstance(conn).GetVehicle(mParam.MOID);
                Routes = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, RouteLoadData).ToList();
                RowsFetched = Routes.Count;
                // Shift calculation uses the vehicle owner and the vehicle id.
                mShiftsLst = GetShifts(vehicle.Data.IdOwner, vehicle.VehicleId);
                MethodTimeReport.StopMeasure("RSLOT.VehicleReport");
                return true;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error,e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);
                return false;
            }
            finally
            {
                // Releases the shared connection whether or not the load succeeded.
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Calculates shifts for the report period. A null object id asks for the owner's shifts
        /// without a specific vehicle.
        /// </summary>
        private List<Organizer.ShiftData> GetShifts(int idOwner, int? idObject)
        {
            return new Organizer.ShiftCalculator().Calculate(mParam.DateStart, mParam.DateStop, idOwner, idObject, false);
        }

        /// <summary>
        /// Collects the worker's routes from every vehicle they drove in the period, keeping only
        /// routes whose driver is this worker. It returns false after reporting an SQL error.
        /// </summary>
        private bool GetWorkerReportNew()
        {
            SqlConnection conn = null;
            RowsFetched = -1;
            try
            {
                conn = AGS.SqlConn;
                MethodTimeReport.StartMeasure("RSLOT.WorkerReport");
                List<BradeZa.VehicleEvent.IVehicleEvent> routes = new List<BradeZa.VehicleEvent.IVehicleEvent>();
                BradeZa.IBradeZa bradeZa = BradeZa.BradeZa.CreateInstance(conn);
                BradeZa.Worker.IWorker worker = bradeZa.GetWorker(mParam.WorkerID);
                // A vehicle can appear here even if another driver drove most of it. The Where
                // filter drops routes not driven by this worker.
                foreach (var db in worker.GetVehiclesWasDriving(mParam.DateStart, mParam.DateStop))
                {
                    // Routes are appended per vehicle, unsorted. Recalculate orders them by start
                    // time later.
                    routes.AddRange(db.Vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, RouteLoadData).Where(
                        x => x.Driver != null && x.Driver.IdWorker == worker.IdWorker));
                    RowsFetched = routes.Count;
                }

                Routes = routes;
                RowsFetched = Routes.Count;
                // No vehicle id is passed, so the shifts come from the worker's owner only.
                mShiftsLst = GetShifts(worker.Data.IdOwner, null);
                MethodTimeReport.StopMeasure("RSLOT.WorkerReport");
                return true;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);
                return false;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Adds the names of the areas where each route started or stopped to its position columns,
        /// and sets StopInArea. It returns false when the query fails.
        /// </summary>
        private bool GetAreas(bool showAreas, bool showAreasDesc, List<int> idMOs)
        {
            SqlStmt stmt = null;
            try
            {
                MethodTimeReport.StartMeasure("RSLOT.GetAreas");
                // Builds a comma-separated id list for the IN clause. Example: ids 5 and 12 give
                // "5,12".
                string idMOsString = "";
                foreach (var id in idMOs)
                    idMOsString += id.ToString() + ",";

                idMOsString = idMOsString.TrimEnd(',');
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT ei.idMeasureObject, ei.start, ei.stop, RTRIM(a.name), RTRIM(a.info) ");
                stmt.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
                stmt.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                stmt.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
                stmt.Append(" WHERE ei.start < @stop ");
                stmt.Append("   AND ei.stop > @start ");
                // Keeps area events that overlap the report period, belong to the listed vehicles
                // and use the in-area aggregate value.
                stmt.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                stmt.Append("   AND ea.flag = 1 ");
                stmt.Append("   AND ei.idMeasureObject IN (" + idMOsString + ") ");
                stmt.Append(" ORDER BY ei.start ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idAreaAgg", SqlDbType.Int, (int)DataTypes.AggregateValues.aggInArea);
                stmt.PrepareQuery();
                stmt.Execute();
                int startIndex = 0;
                // Two text slots per row: slot i*2 for the start and slot i*2+1 for the stop.
                // Example: row 3 uses slots 6 and 7.
                string[] areas = new string[ResultTable.Rows.Count*2];
                while (stmt.Read())
                {
                    int idMO = stmt.GetInt32(0);
                    DateTime start = stmt.GetDateTime(1);
                    DateTime stop = stmt.GetDateTime(2);
                    string areaName = GMarkupLabel.Normalize(stmt.GetString(3, "")).Trim();
                    string areaInfo = GMarkupLabel.Normalize(stmt.GetString(4, "")).Trim();

                    // Builds the label from the area name and/or description, depending on the two
                    // options.
                    string curArea = Kernel.Areas.JoinNames(areaName, areaInfo, showAreas, showAreasDesc);

                    // Each area event is checked against the rows of the same vehicle, starting at
                    // startIndex instead of row 0.
                    for (int i = startIndex; i < ResultTable.Rows.Count; i++)
                    {
                        DataRow row = ResultTable.Rows[i];
                        if (!DBNull.Value.Equals(row[Columns.IdMeasureObject]) &&
                            (int)row[Columns.IdMeasureObject] == idMO)
                        {
                            // A start point counts only when it has coordinates and the start time
                            // is within the event, start included and stop excluded.
                            if (!DBNull.Value.Equals(row[Columns.LatitudeStart]) &&
                                !DBNull.Value.Equals(row[Columns.LongitudeStart]) &&
                                (DateTime)row[Columns.RouteStartTime] >= start &&
                                (DateTime)row[Columns.RouteStartTime] < stop)
                            {
                                // The first area fills the slot. Later non-empty areas are
                                // appended after "; ".
                                if (string.IsNullOrEmpty(areas[i * 2]))
                                {
                                    areas[i * 2] = curArea;
                                }
                                else if (!string.IsNullOrEmpty(curArea))
                                {
                                    areas[i * 2] += "; " + curArea;
                                }
                            }

                            if (!DBNull.Value.Equals(row[Columns.LatitudeStop]) &&
                                !DBNull.Value.Equals(row[Columns.LongitudeStop]) &&
                                (DateTime)row[Columns.RouteStopTime] >= start &&
                                (DateTime)row[Columns.RouteStopTime] < stop)
                            {
                                if (string.IsNullOrEmpty(areas[i * 2 + 1]))
                                {
                                    areas[i * 2 + 1] = curArea;
                                }
                                else if (!string.IsNullOrEmpty(curArea))
                                {
                                    areas[i * 2 + 1] += "; " + curArea;
                                }
                                // Only a stop inside an area sets the flag that the area filter
                                // reads. A start inside an area does not.
                                row[Columns.StopInArea] = true;
                            }

                            // Remembers the last matching row that ended before this event began.
                            // Events come ordered by start, so scans for later events begin there.
                            if ((DateTime)row[Columns.RouteStopTime] < start)
                            {
                                startIndex = i;
                            }
                        }
                    }
                }
                stmt.Close();
                // Appends the collected names to both the HTML and plain position columns, after
                // any place description already there.
                for (int i = 0; i < ResultTable.Rows.Count; i++)
                {
                    var row = ResultTable.Rows[i];
                    if (!string.IsNullOrEmpty(areas[i * 2]))
                    {
                        row[Columns.PositionStartHtml] += string.Format("<br/><font color='#0078af'><b>{0}</b></font>",
                                                                        areas[i * 2]);
                        row[Columns.PositionStart] += "\n" + areas[i * 2];
                    }
                    if (!string.IsNullOrEmpty(areas[i * 2 + 1]))
                    {
                        row[Columns.PositionStopHtml] +=
                            string.Format("<br/><font color='#0078af'><b>{0}</b></font>", areas[i * 2 + 1]);
                        row[Columns.PositionStop] += "\n" + areas[i * 2 + 1];
                    }
                }
                stmt.Close();
                MethodTimeReport.StopMeasure("RSLOT.GetAreas");
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error,e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Fills OtherParams for each row with the event's parameter values of the average type,
        /// one line per value. It returns false after reporting an SQL error.
        /// </summary>
        private bool GetParams()
        {
            SqlStmt stmt = null;
            try
            {
                string paramTypes = String.Format("{0}", (int)Torlafen.DataTypes.ParamTypes.CanAvg);
                MethodTimeReport.StartMeasure("RSLOT.GetParams");
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT RTRIM(p.name), RTRIM(j.symbol), ep.valueStop  ");
                stmt.Append("   FROM EventsParameters ep ");
                stmt.Append("   JOIN Parameters p ON (p.idParameter = ep.idParameter) ");
                stmt.Append("   JOIN ParamUnits j ON (j.idJM = p.idJM) ");
                stmt.Append("  WHERE ep.idEvent = @idEvent  ");
                stmt.AppendFormat("    AND p.idParamType IN ({0})", paramTypes);
                // The query is prepared once with this parameter. The loop only sets its value and
                // runs it again for each row.
                stmt.AddParameter("@idEvent", SqlDbType.Int);
                stmt.PrepareQuery();

                String otherParams = "";

                foreach (DataRow row in ResultTable.Rows)
                {
                    if (row[Columns.IdEvent] != DBNull.Value)
                    {
                        // A row without an event id keeps its OtherParams unchanged.
                        stmt.SetValue(0, (int)row[Columns.IdEvent]);
                        stmt.Execute();
                        otherParams = "";
                        int i = 0;
                        while (stmt.Read())
                        {
                            if (!stmt.IsNull(2))
                            {
                                String paramName = stmt.GetString(0);
                                String unitName = stmt.GetString(1, "");
                                decimal value = stmt.GetDecimal(2);
                                // Lines are joined with CRLF only between values. Example: two
                                // values give "name: 12.3 unit", a line break, then the second
                                // entry. Null values are skipped and do not count toward i.
                                if (i == 0)
                                {
                                    otherParams += String.Format("{0}: {1:F1} {2}", paramName, value, unitName);
                                }
                                else
                                {
                                    otherParams += "\r\n";
                                    otherParams += String.Format("{0}: {1:F1} {2}", paramName, value, unitName);
                                }
                                i++;
                            }
                        }
                        stmt.CloseReader();
                        // Rows whose event has no non-null values get an empty string.
                        row[Columns.OtherParams] = otherParams;
                    }
                }

                stmt.Close();
                MethodTimeReport.StopMeasure("RSLOT.GetParams");
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error,e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Reads accepted refuelling changes for the report's vehicle id whose start falls in the
        /// period. It returns null after reporting any failure and releases the connection in all
        /// cases.
        /// </summary>
        List<Refueling> GetRefuelingsToList()
        {
            SqlConnection conn = null;
            SqlDataReader reader = null;
            List<Refueling> refuelings = new List<Refueling>();
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                // Only best-marked descriptions with a positive change are read, with the amount
                // rounded to one decimal place in SQL.
                cmd.CommandText = @" SELECT fb.start, fb.stop, ROUND(fb.changeVal, 1) 
          FROM FuelChangeDesc fb 
          JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) 
         WHERE fb.best = 1 
           AND fb.Start >= @start 
           AND fb.Start < @stop 
           AND fb.changeVal > 0
           AND fc.idMeasureObject = @idMo";

                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = mParam.MOID;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mParam.DateStart;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = mParam.DateStop;

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    DateTime start = reader.GetDateTime(0);
                    DateTime stop = reader.GetDateTime(1);
                    double value = reader.GetDouble(2);
                    refuelings.Add(new Refueling { Start = start, Stop = stop, Value = value });
                }
                reader.Close();reader = null;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error,ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"]);
                // Null tells ShowOtherParams to skip the table update.
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            return refuelings;
        }

        /// <summary>
        /// Writes into OtherParams the total refuelling of each row whose start falls strictly
        /// inside that route's start and stop. Rows with no refuelling are left as they are.
        /// </summary>
        private void ShowRefuelingsInTable(List<Refueling> refuelings)
        {
            foreach (DataRow row in ResultTable.Rows)
            {
                DateTime start = (DateTime)row[Columns.RouteStartTime];
                DateTime stop = (DateTime)row[Columns.RouteStopTime];
                double? sum = 0;
                bool add = false;
                foreach (Refueling scheme in refuelings)
                {
                    // Strict comparisons, so a refuelling starting exactly at the route start or
                    // stop is not counted.
                    if (scheme.Start > start && scheme.Start < stop)
                    {
                        sum = sum + scheme.Value;
                        add = true;
                    }
                }
                // Example: refuellings of 20.5 and 15 within one route give "35.5", using the
                // current culture's decimal separator.
                if (add)
                {
                    row[Columns.OtherParams] = sum.Value.ToString("F1");
                }
            }
        }

        /// <summary>
        /// Returns a Google Maps search link for the point, or an empty string when the coordinates
        /// are invalid.
        /// </summary>
        private string GetHyperLink(double latStart, double lonStart, string mapType)
        {
            StringBuilder hyperLink = new StringBuilder("");
            if (LonLat.CorectCoordinate(lonStart, latStart))
            {
                LonLat Pos = new LonLat(lonStart, latStart);
                // The en-US number format gives '.' as the decimal separator in both coordinates
                // whatever the user culture. The point text goes in escaped parentheses as the
                // label.
                hyperLink.AppendFormat(new CultureInfo("en-US", false).NumberFormat, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl&t={3}", Pos.Latitude, Pos.Longitude, Pos.ToString(), mapType);
            }
            // The builder starts empty, so invalid coordinates give an empty string rather than
            // null.
            return hyperLink.ToString();
        }
    }
}
