/*
 * Builds a per-vehicle work sheet for a date range. ReadData turns each route of each selected
 * vehicle into a start row and a stop row in mMainList. Recalculate then adds accepted fuel
 * changes from the database, sorts by vehicle and time, appends area names and reverse-geocoded
 * addresses to each row's Location, and inserts empty, header and summary rows per vehicle and
 * local day. RecalcPrintTable copies the finished list into ResultTable, whose columns the
 * constructor creates. ReadData must run before Recalculate, because every later step works on the
 * rows it fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.Reports;
using LogLevel = FentaTo.Log.Logs.LogLevel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// One line of the report, used for route starts, route stops, fuel changes and the inserted
    /// empty and day header rows. Which fields are filled depends on the row's kind: rows from
    /// ReadData carry RouteTime, Distance, FuelUsed and Odometer only on the stop row, and the
    /// driver name only on the start row.
    /// </summary>
    class ZtPoItemRow : IComparable
    {
        /// <summary>
        /// Display names that EventName returns for the four data event types; they end up in the
        /// EventName column of the printed table.
        /// </summary>
        private const string CEventRoute = "Pojazd uruchomiony";
        private const string CEventParking = "Pojazd zatrzymany";
        private const string CEventFuelDown = "Ubytek paliwa";
        private const string CEventRefueling = "Tankowanie";

        public ERowType RowType { get; set; }
        public int IdMo { get; set; }
        public EEventType EventType { get; set; }
        public DateTime EventDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime StopDate { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Seconds of driving, set only on stop rows; null prints as DBNull.
        /// </summary>
        public int? RouteTime { get; set; }
        /// <summary>
        /// Seconds. On a stop row this is the gap until the same vehicle's next route start; on a
        /// summary row it is the day's remainder.
        /// </summary>
        public int? StopTime { get; set; }
        public double? FuelUsed { get; set; }
        public double? FuelTank { get; set; }
        public double? Distance { get; set; }
        public double? Odometer { get; set; }
        public string WorkeName { get; set; }
        public string MoName { get; set; }
        public int IdEvent { get; set; }
        /// <summary>
        /// Seconds taken from the route's location time difference and passed with Coordinates to
        /// AGS.GetDegeolocalizeText; it stays zero for rows without a location.
        /// </summary>
        public int DifferenceStart { get; set; }
        /// <summary>
        /// Filled from route or fuel-change positions. A row whose point fails CorectCoordinate
        /// gets "Brak GPS" as its Location in GetPointsToLocalization.
        /// </summary>
        public MapInterface.PositionPoint Coordinates = new MapInterface.PositionPoint();

        public ZtPoItemRow()
        {
        }

        public ZtPoItemRow(EEventType eventType, ERowType rowType)
        {
            EventType = eventType;
            RowType = rowType;
        }

        /// <summary>
        /// Copies the data fields into a new row. Coordinates, IdEvent and DifferenceStart are not
        /// carried over, so the copy gets a fresh default point and zeros.
        /// </summary>
        public ZtPoItemRow Copy()
        {
            ZtPoItemRow newRow = new ZtPoItemRow()
            {
                IdMo = IdMo,
                RowType = RowType,
                EventType = EventType,
                EventDate = EventDate,
                StartDate = StartDate,
                StopDate = StopDate,
                Location = Location,
                RouteTime = RouteTime,
                StopTime = StopTime,
                FuelUsed = FuelUsed,
                FuelTank = FuelTank,
                Distance = Distance,
                Odometer = Odometer,
                WorkeName = WorkeName,
                MoName = MoName,
            };

            return newRow;
        }
        #region IComparable Members

        /// <summary>
        /// Orders rows by IdMo and then by EventDate, which is what mMainList.Sort in Recalculate
        /// relies on. A non-row argument throws InvalidCastException and null throws
        /// NullReferenceException. List.Sort is not stable, so rows with the same vehicle and time
        /// can end up in either order.
        /// </summary>
        public int CompareTo(object obj)
        {
            ZtPoItemRow p = (ZtPoItemRow)obj;

            int result = this.IdMo.CompareTo(p.IdMo);
            if (result == 0)
            {
                result = this.EventDate.CompareTo(p.EventDate);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Header rows return the vehicle name here, though RecalcPrintTable overwrites it with the
        /// weekday. Empty and any unlisted type return an empty string. ZtPoItemRowSum overrides
        /// this method.
        /// </summary>
        public virtual string EventName()
        {
            if (this.EventType == EEventType.Route)
            {
                return CEventRoute;
            }
            else if (this.EventType == EEventType.Stop)
            {
                return CEventParking;
            }
            else if (this.EventType == EEventType.FuelDown)
            {
                return CEventFuelDown;
            }
            else if (this.EventType == EEventType.Refueling)
            {
                return CEventRefueling;
            }
            else if (this.EventType == EEventType.Empty)
            {
                return "";
            }
            else if (this.EventType == EEventType.Header)
            {
                return this.MoName;
            }
            return "";
        }
    }

    /// <summary>
    /// Daily total row for one vehicle. GroupData passes it every row of one vehicle's local day
    /// through AddOneToSum. It is inserted into the list only if at least one route start was
    /// counted.
    /// </summary>
    class ZtPoItemRowSum: ZtPoItemRow
    {
        private const string CEventSummary = "Uruchomienia pojazdu: {0}";
        /// <summary>
        /// DateTime.MinValue means no route start or stop has been seen yet; SummaryDayWorkTime
        /// returns an empty string until both are set.
        /// </summary>
        private DateTime FirstRouteStart = DateTime.MinValue;
        private DateTime LastRouteStop = DateTime.MinValue;

        public ZtPoItemRowSum()
        {
            this.EventType = EEventType.Summary;
            RowType = ERowType.Sum;
        }

        public int RoutesCount { get; set; }

        public override string EventName()
        {
            return string.Format(CEventSummary, this.RoutesCount);
        }

        public void AddOneToSum(ZtPoItemRow it)
        {
            this.IdMo = it.IdMo;
            this.MoName = it.MoName;

            if (it.EventType == EEventType.Route)
            {
                this.RoutesCount++;
            }

            // Only stop rows carry RouteTime, so each route adds its driving seconds once; a null
            // on either side counts as zero.
            int rt = ((this.RouteTime.HasValue) ? this.RouteTime.Value : 0) + ((it.RouteTime.HasValue) ? it.RouteTime.Value : 0);
            this.RouteTime = rt;

            int oneDay = 24 * 60 * 60;
            // The rest of the 86400-second day counts as stop time. For example, routes of 1800
            // and 3600 seconds give RouteTime 5400 and StopTime 81000. The value goes negative if
            // the summed route time passes 86400.
            this.StopTime = oneDay - this.RouteTime;

            // Sums signed fuel changes, so a refuel of 50 and a loss of -5 net to 45.
            double ft = ((this.FuelTank.HasValue) ? this.FuelTank.Value : 0) + ((it.FuelTank.HasValue) ? it.FuelTank.Value : 0);
            this.FuelTank = ft;

            double fu = ((this.FuelUsed.HasValue) ? this.FuelUsed.Value : 0) + ((it.FuelUsed.HasValue) ? it.FuelUsed.Value : 0);
            this.FuelUsed = fu;

            double dis = ((this.Distance.HasValue) ? this.Distance.Value : 0) + ((it.Distance.HasValue) ? it.Distance.Value : 0);
            this.Distance = dis;

            // The first non-empty driver name wins. With time-sorted input, that is the earliest
            // start row of the day that has a driver.
            if (string.IsNullOrEmpty(this.WorkeName))
            {
                this.WorkeName = it.WorkeName;
            }

            RowType = ERowType.Sum;
            EventType = EEventType.Summary;

            // The first route start is kept once. The last stop is overwritten on each call, so
            // with time-sorted input it ends as the day's final stop.
            if (it.EventType == EEventType.Route)
            {
                if (this.FirstRouteStart == DateTime.MinValue)
                {
                    this.FirstRouteStart = it.EventDate;
                }
            }
            if (it.EventType == EEventType.Stop)
            {
                this.LastRouteStop = it.EventDate;
            }
        }

        /// <summary>
        /// Span from the first route start to the last stop, formatted by TimeSpan.ToString. For
        /// example, 07:15 to 16:45 gives "09:30:00". Shown in the EventTime column of summary rows.
        /// </summary>
        public string SummaryDayWorkTime
        {
            get
            {
                if (this.FirstRouteStart == DateTime.MinValue || this.LastRouteStop == DateTime.MinValue)
                {
                    return "";
                }
                return (this.LastRouteStop - this.FirstRouteStart).ToString();
            }
        }
    }

    /// <summary>
    /// RSLOT_PO - Karta pracy pojazdu
    /// </summary>
    public class ZtPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parameters in use; they supply the date range and the tag-filtered vehicle list to every
        /// query.
        /// </summary>
        private ZtPoParamsObj mParam = null;
        /// <summary>
        /// Working list shared by all steps. ReadData fills it; Recalculate adds to it, sorts it
        /// and inserts into it; RecalcPrintTable reads it.
        /// </summary>
        private List<ZtPoItemRow> mMainList = new List<ZtPoItemRow>();
        /// <summary>
        /// Collects timings of the named steps; Recalculate reports them at the end.
        /// </summary>
        private MethodMeasurement TimeReport = new MethodMeasurement();
        /// <summary>
        /// Asks GetRoutes to load the driver, start and stop locations and fuel data, which
        /// ReadData reads from each route.
        /// </summary>
        private BradeZa.VehicleEvent.EventLoadDetails RouteDetails = BradeZa.VehicleEvent.EventLoadDetails.Driver |
            BradeZa.VehicleEvent.EventLoadDetails.StartLocation | BradeZa.VehicleEvent.EventLoadDetails.StopLocation | BradeZa.VehicleEvent.EventLoadDetails.Fuel;

        /// <summary>
        /// Column names must match the keys that RecalcPrintTable writes, or row assignment there
        /// fails.
        /// </summary>
        public ZtPoDataSet()
            : base()
        {
            this.AddColumn(ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));
            this.AddColumn(ResultTable, "CarName", Type.GetType("System.String"));
            this.AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            this.AddColumn(ResultTable, "EventName", Type.GetType("System.String"));
            this.AddColumn(ResultTable, "EventTime", Type.GetType("System.String"));
            this.AddColumn(ResultTable, "Location", Type.GetType("System.String"));
            this.AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
            this.AddColumn(ResultTable, "StopTime", Type.GetType("System.Int32"));
            this.AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            this.AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));
            this.AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            this.AddColumn(ResultTable, "Odometer", Type.GetType("System.Double"));
            this.AddColumn(ResultTable, "WorkeName", Type.GetType("System.String"));
        }

        /// <summary>
        /// Exposes the live list, not a copy.
        /// </summary>
        internal List<ZtPoItemRow> MainList
        {
            get { return this.mMainList; }
        }

        public override IReportParameters Parameters
        {
            get { return this.mParam; }
            // Stores a new object built from the given one rather than the caller's reference; a
            // value of any other parameter type throws InvalidCastException.
            set { this.mParam = new ZtPoParamsObj((ZtPoParamsObj)value); }
        }

        /// <summary>
        /// Otwiera zrodlo danych (pobiera dane do obszaru roboczego).
        /// </summary>
        /// <returns></returns>
        public override bool ReadData()
        {
            // Resets the counter and both containers so that a repeated run does not append to old
            // rows.
            base.RowsFetched = 0;

            this.mMainList.Clear();
            this.ResultTable.Clear();

            TimeReport.StartMeasure("ZtPo.ReadData");

            // The cache supplies the Name and RefName that are joined into MoName for each
            // vehicle.
            MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;

            SqlConnection tConn = null;
            try
            {
                List<int> idMOs = mParam.GetMOListFiltrByTags();
                // A null list ends with false. An empty list ends with true and skips both the
                // database and base.ReadData.
                if (idMOs == null)
                {
                    return false; // false - nie pokazuj okna z komunikatem brak danych
                }
                if (idMOs.Count == 0)
                {
                    return true;
                }

                // The connection is released through Unlock in the finally block, on success and
                // on exception alike.
                tConn = AGS.SqlConn;
                BradeZa.IBradeZa car = BradeZa.BradeZa.CreateInstance(tConn);

                foreach (int carId in idMOs)
                {
                    IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> routes = car.GetVehicle(carId).GetRoutes(mParam.DateStart, mParam.DateStop, RouteDetails);
                    // prevRow is reset for each vehicle, so gaps are measured only between routes
                    // of the same car.
                    ZtPoItemRow prevRow = null;
                    MeasureObjectObj measureObject = mCache.TryGetItem(carId);
                    foreach (BradeZa.VehicleEvent.IVehicleEvent r in routes)
                    {
                        // Each route yields two rows: a Route row dated at StartTime and a Stop
                        // row dated at StopTime. Both hold the full interval in StartDate and
                        // StopDate. Because GroupData groups by StartDate, both halves of a route
                        // that crosses midnight fall into the day it started.
                        ZtPoItemRow startRow = new ZtPoItemRow(EEventType.Route, ERowType.Data);
                        ZtPoItemRow stopRow = new ZtPoItemRow(EEventType.Stop, ERowType.Data);
                        startRow.IdEvent = r.IdEvent;
                        stopRow.IdEvent = r.IdEvent;
                        startRow.IdMo = r.IdVehicle;
                        stopRow.IdMo = r.IdVehicle;
                        startRow.MoName = stopRow.MoName = string.Format("{0} {1}", measureObject.Name.Trim(), measureObject.RefName);
                        // The driver name goes only on the start row. A driver without a worker
                        // gets the localized unknown-driver text, and a null Driver leaves the
                        // name null.
                        if (r.Driver != null)
                        {
                            startRow.WorkeName = r.Driver.Worker != null 
                                ? r.Driver.Worker.GetName(EWorkerNameFormat.FirstnameLastname) 
                                : LangTools.LC.Localizer["Common.UnknownDriver"];
                        }
                        startRow.StartDate = startRow.EventDate = stopRow.StartDate = r.StartTime;
                        startRow.StopDate = stopRow.EventDate = stopRow.StopDate = r.StopTime;
                        stopRow.Odometer = r.EndEventOdometer;

                        if (prevRow != null)
                        {
                            // The previous stop row receives the idle gap. For example, a stop at
                            // 10:00:00 followed by a start at 10:25:00 gives 1500 seconds. The
                            // last stop row of each vehicle keeps a null StopTime.
                            prevRow.StopTime = (int)(r.StartTime - prevRow.StopDate).TotalSeconds;
                        }

                        if (r.StartLocation != null)
                        {
                            startRow.Coordinates.Latitude = r.StartLocation.Latitude;
                            startRow.Coordinates.Longitude = r.StartLocation.Longitude;
                            startRow.DifferenceStart = (int)r.StartLocationDiffTime.TotalSeconds;
                        }
                        if (r.StopLocation != null)
                        {
                            stopRow.Coordinates.Latitude = r.StopLocation.Latitude;
                            stopRow.Coordinates.Longitude = r.StopLocation.Longitude;
                            stopRow.DifferenceStart = (int)r.StopLocationDiffTime.TotalSeconds;
                        }

                        // Missing distance and fuel become 0 rather than null, so the report
                        // prints 0 instead of a blank.
                        stopRow.Distance = r.Distance.GetValueOrDefault();
                        stopRow.RouteTime = (int)r.EventTime.TotalSeconds;
                        stopRow.FuelUsed = r.FuelUsageLitres.GetValueOrDefault();

                        mMainList.Add(startRow);
                        mMainList.Add(stopRow);

                        prevRow = stopRow;
                    }

                    // The count is cumulative across vehicles, and progress is ticked after each
                    // vehicle.
                    base.RowsFetched = mMainList.Count;
                    this.Tick(RowsFetched);
                }

                TimeReport.StopMeasure("ZtPo.ReadData");
            }
            catch (SqlException ex)
            {
                // -1 marks a failed read. Other exception types are not caught here, but the
                // finally block still releases the connection.
                base.RowsFetched = -1;
                Logs.Log(LogLevel.Error, ex);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"]
                    , MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (tConn != null)
                {
                    AGS.SqlConnMgr.Unlock(tConn);
                }
            }

            return base.ReadData();
        }

        /// <summary>
        /// Przeprowadza analize dancyh.
        /// </summary>
        /// <returns></returns>
        public override bool Recalculate()
        {
            // Fuel rows are appended first. Sorting then interleaves them by vehicle and time,
            // which GroupData needs because it expects each vehicle's day to be contiguous. The
            // results of GetRefueling and GetAreas are ignored, so a failure there only leaves
            // rows without those additions.
            this.GetRefueling();

            this.mMainList.Sort();

            // Areas run before geocoding: rows that received area text have a non-empty Location,
            // and FillLocalization skips them.
            this.GetAreas();

            this.FillLocalization();

            // Grouping runs after geocoding, so the inserted empty, header and summary rows are
            // neither geocoded nor marked as lacking GPS.
            this.GroupData();

            // Przerzucam dane do drukowalnej tabelki.
            this.RecalcPrintTable();

            base.UseResultTable = true;

            this.TimeReport.Report();
            return true;
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as integers, rewritten from the parsed
        /// value. For example, "12, x,7" becomes "12,7". This is the only text spliced into the IN
        /// lists.
        /// </summary>
        private static string SafeIdList(string idList)
        {
            List<string> ids = new List<string>();
            foreach (string part in idList.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids);
        }

        private bool GetRefueling()
        {
            TimeReport.StartMeasure("ZtPo.GetRefueling");
            #region Kwerenda
            string idMOs = mParam.GetMOListFiltrByTagsStr();
            // With no vehicles the method returns false before any query runs.
            if (string.IsNullOrEmpty(idMOs))
            {
                return false;
            }

            string sql = @"        
           SELECT fc.idMeasureObject AS idMO, fb.start AS Start, fb.stop AS Stop , ROUND(fb.changeVal, 1) AS TankValue,
             fc.latitude AS Latitude , fc.longitude AS Longitude,
             fc.idFuelAgregation, fc.idFuelChange, fc.accepted 
          FROM FuelChangeDesc fb   
          JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) 
          JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation)  
          WHERE fb.best = 1    
          AND fb.Start >= @start    
          AND fb.Start < @stop  
          AND fg.idAggregationValue = @idAgg  
          AND fc.idMeasureObject IN (" + SafeIdList(idMOs) + ") "
                    + @" ORDER BY fc.idMeasureObject, fg.idAggregationValue, fb.start ";
            #endregion

            SqlDataReader sqlData = null;
            SqlConnection tConn = null;
            try
            {
                tConn = AGS.SqlConn;

                SqlCommand sqlQuery = tConn.CreateCommand();
                sqlQuery.CommandText = sql;

                sqlQuery.Parameters.Add("@start", SqlDbType.DateTime).Value = mParam.DateStart;
                sqlQuery.Parameters.Add("@stop", SqlDbType.DateTime).Value = mParam.DateStop;
                sqlQuery.Parameters.Add("@idAgg", SqlDbType.Int).Value = 1; // the main tank, as in RsluPoDataSet

                sqlData = sqlQuery.ExecuteReader();

                // Each accepted fuel change becomes a Refueling row dated at its start.
                while (sqlData.Read())
                {
                    ZtPoItemRow row = new ZtPoItemRow(EEventType.Refueling, ERowType.Data);

                    row.IdMo = (int)sqlData["idMO"];
                    row.StartDate = row.EventDate = (DateTime)sqlData["Start"];
                    row.StopDate = (DateTime)sqlData["Stop"];
                    // Records whose value is null add no row at all.
                    if (sqlData["TankValue"] != DBNull.Value)
                    {
                        row.FuelTank = (double)sqlData["TankValue"];

                        // A negative change, for example -12.5, is shown as a fuel loss instead of
                        // a refuel.
                        if (row.FuelTank < 0)
                        {
                            row.EventType = EEventType.FuelDown;
                        }

                        // Null coordinates leave the default point, which GetPointsToLocalization
                        // then handles.
                        if (sqlData["Latitude"] != DBNull.Value)
                        {
                            row.Coordinates.Latitude = (double)sqlData["Latitude"];
                        }
                        if (sqlData["Longitude"] != DBNull.Value)
                        {
                            row.Coordinates.Longitude = (double)sqlData["Longitude"];
                        }

                        mMainList.Add(row);
                    }
                }

                // The reader is closed and nulled here so that the finally block does not close it
                // a second time.
                sqlData.Close();
                sqlData = null;

                TimeReport.StopMeasure("ZtPo.GetRefueling");
            }
            catch (SqlException ex)
            {
                Logs.Log(LogLevel.Error, ex);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"]
                    , MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlData != null)
                {
                    sqlData.Close();
                    sqlData = null;
                }
                if (tConn != null)
                {
                    AGS.SqlConnMgr.Unlock(tConn);
                }
            }

            return true;
        }

        /// <summary>
        /// These three steps must walk mMainList with the same filter, because the geocoding
        /// results are matched back to rows purely by position.
        /// </summary>
        private void FillLocalization()
        {
            TimeReport.StartMeasure("ZtPo.Degeocode");
            List<MapInterface.PositionPoint> pointsToLocalization = GetPointsToLocalization();
            List<MapInterface.PointDescription> resultDegeocode = Degeocode(pointsToLocalization);
            SetLocalizedPoints(resultDegeocode);
            TimeReport.StopMeasure("ZtPo.Degeocode");
        }

        private List<MapInterface.PositionPoint> GetPointsToLocalization()
        {
            List<MapInterface.PositionPoint> sourceCoordinates = new List<MapInterface.PositionPoint>();

            foreach (var item in this.mMainList)
            {
                double lon1 = item.Coordinates.Longitude;
                double lat1 = item.Coordinates.Latitude;
                // Rows with a valid point and an empty Location are queued in list order. Rows
                // with an invalid point get "Brak GPS" and are not queued.
                if (MapControl.LonLat.CorectCoordinate(lon1, lat1))
                {
                    if (string.IsNullOrEmpty(item.Location))
                    {
                        sourceCoordinates.Add(item.Coordinates);
                    }
                }
                else
                {
                    item.Location = "Brak GPS";
                }
            }
            return sourceCoordinates;
        }

        /// <summary>
        /// Returns an empty list when the maps module is not loaded or there are no points;
        /// SetLocalizedPoints then does nothing.
        /// </summary>
        private List<MapInterface.PointDescription> Degeocode(List<MapInterface.PositionPoint> points)
        {
            List<MapInterface.PointDescription> resultDegeocode = new List<MapInterface.PointDescription>();
            if (AGS.IsMapsModuleLoaded)
            {
                GpsReports.GpsRepsMapDS dataForReports = new GpsReports.GpsRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());
                if (points.Count > 0)
                {
                    resultDegeocode = dataForReports.Degeocode(points);
                }
            }
            return resultDegeocode;
        }

        private void SetLocalizedPoints(List<MapInterface.PointDescription> resultDegeocode)
        {
            // An empty result leaves every Location unchanged.
            if (resultDegeocode.Count == 0)
            {
                return;
            }
            int i = 0;
            foreach (var item in this.mMainList)
            {
                double lon1 = item.Coordinates.Longitude;
                double lat1 = item.Coordinates.Latitude;
                // The i-th result belongs to the i-th queued point. This holds because this loop
                // repeats the queueing filter in the same order, and nothing changes Location
                // between the two passes.
                if (MapControl.LonLat.CorectCoordinate(lon1, lat1))
                {
                    if (string.IsNullOrEmpty(item.Location))
                    {
                        string loc = AGS.GetDegeolocalizeText(resultDegeocode[i++], item.DifferenceStart, item.Coordinates);
                        item.Location = CleanLocation(loc);
                    }
                }
            }
        }

        /// <summary>
        /// Removes newline characters and leading spaces. For example, "\n  Main St" becomes "Main
        /// St". Carriage returns and trailing spaces are kept.
        /// </summary>
        private string CleanLocation(string location)
        {
            return location.Replace("\n", "").TrimStart(' ');
        }

        private bool GetAreas()
        {
            TimeReport.StartMeasure("ZtPo.GetAreas");

            string idMOs = mParam.GetMOListFiltrByTagsStr();
            if (string.IsNullOrEmpty(idMOs))
            {
                return false;
            }

            // Both settings default to false, and the area query runs only when at least one is
            // on.
            bool showAreas = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
            bool showAreasDesc = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
            if ((showAreas || showAreasDesc))
            {
                if (!GetAreasFromDB(showAreas, showAreasDesc, idMOs))
                {
                    return false;
                }
            }

            TimeReport.StopMeasure("ZtPo.GetAreas");
            return true;
        }

        private bool GetAreasFromDB(bool showAreas, bool showAreasDesc, string idMOs)
        {
            SqlDataReader sqlData = null;
            SqlConnection tConn = null;

            try
            {
                // Selects area visits that overlap the report period at all, starting before its
                // end and ending after its start.
                string sql =
        @"        
        SELECT ei.idMeasureObject, ei.start, ei.stop, RTRIM(a.name) as AreaName, RTRIM(a.info)  as AreaDescription
          FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition 
          JOIN EventsAreas ea ON ea.idEvent = ei.idEvent 
          JOIN Areas a ON ea.idArea = a.idArea 
         WHERE ei.start < @stop 
           AND ei.stop > @start 
           AND eic.idAggregateValue = @idAreaAgg 
           AND ea.flag = 1 
           AND ei.idMeasureObject IN (" + SafeIdList(idMOs) + ") ORDER BY ei.start ";

                tConn = AGS.SqlConn;
                SqlCommand sqlQuery = tConn.CreateCommand();
                sqlQuery.CommandText = sql;

                sqlQuery.Parameters.Add("@start", SqlDbType.DateTime).Value = this.mParam.DateStart;
                sqlQuery.Parameters.Add("@stop", SqlDbType.DateTime).Value = this.mParam.DateStop;
                sqlQuery.Parameters.Add("@idAreaAgg", SqlDbType.Int).Value = (int)DataTypes.EAggregateValues.IN_AREA;

                sqlData = sqlQuery.ExecuteReader();

                while (sqlData.Read())
                {
                    int idMO = (int)sqlData["idMeasureObject"];
                    DateTime start = (DateTime)sqlData["start"];
                    DateTime stop = (DateTime)sqlData["stop"];
                    string name = (sqlData["AreaName"] != DBNull.Value) ? sqlData["AreaName"].ToString() : "";
                    string desc = (sqlData["AreaDescription"] != DBNull.Value) ? sqlData["AreaDescription"].ToString() : "";
                    name = GMarkupLabel.Normalize(name).Trim();
                    desc = GMarkupLabel.Normalize(desc).Trim();

                    string itemText = Areas.JoinNames(name, desc, showAreas, showAreasDesc);

                    // The text is appended to every row of the same vehicle whose EventDate lies
                    // within the half-open visit [start, stop). Visits are read in start order, so
                    // a row inside two areas ends as "Depot; Yard; ".
                    foreach (var row in this.mMainList)
                    {
                        if (idMO == row.IdMo && row.EventDate >= start && row.EventDate < stop)
                        {
                            row.Location = row.Location + itemText + "; ";
                        }
                    }
                }

                sqlData.Close();
                sqlData = null;
            }
            catch (SqlException ex)
            {
                Logs.Log(LogLevel.Error, ex);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"]
                    , MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlData != null)
                {
                    sqlData.Close();
                    sqlData = null;
                }
                if (tConn != null)
                {
                    AGS.SqlConnMgr.Unlock(tConn);
                }
            }
            return true;
        }

        /// <summary>
        /// Przelicza dane na wiersze w tabeli wyjsciowej.
        /// Ta tabela jest drukowana w raporcie.
        /// </summary>
        public void RecalcPrintTable()
        {
            TimeReport.StartMeasure("ZtPo.RecalcPrintTable");

            // Rebuilt from scratch on each call, one DataRow per list item in list order.
            base.ResultTable.Clear();

            foreach (ZtPoItemRow rowData in this.mMainList)
            {
                DataRow row = base.ResultTable.NewRow();

                row["IdMeasureObject"] = rowData.IdMo;
                row["CarName"] = rowData.MoName;
                row["RowType"] = (int)rowData.RowType;
                row["EventName"] = rowData.EventName();
                // Header rows show the weekday, upper-cased in the current culture, instead of the
                // vehicle name. The vehicle name moves to Location and the date to EventTime.
                if (rowData.EventType == EEventType.Header)
                {
                    row["EventName"] = rowData.EventDate.ToString("dddd").ToUpper().Trim();
                }
                // Empty rows leave EventTime unset, so it stays DBNull.
                if (rowData.EventType != EEventType.Empty)
                {
                    row["EventTime"] = rowData.EventDate.ToLocalTime().ToString();
                }
                row["Location"] = rowData.Location;
                if (rowData.EventType == EEventType.Header)
                {
                    row["Location"] = rowData.MoName;
                    // The header's EventDate already has a local Kind from GroupData, so
                    // ToLocalTime does not shift it again.
                    row["EventTime"] = rowData.EventDate.ToLocalTime().ToString("yyyy-MM-dd"); ;
                }
                // Null numeric values are written as DBNull so that the report prints blanks.
                row["RouteTime"] = (rowData.RouteTime != null) ? (object)rowData.RouteTime : DBNull.Value;
                row["StopTime"] = (rowData.StopTime != null) ? (object)rowData.StopTime : DBNull.Value;
                row["FuelUsage"] = (rowData.FuelUsed != null) ? (object)rowData.FuelUsed : DBNull.Value;
                row["FuelTank"] = (rowData.FuelTank != null) ? (object)rowData.FuelTank : DBNull.Value;
                row["Distance"] = (rowData.Distance != null) ? (object)rowData.Distance : DBNull.Value;
                row["Odometer"] = (rowData.Odometer != null) ? (object)rowData.Odometer : DBNull.Value;
                row["WorkeName"] = rowData.WorkeName;

                // Summary rows show the work span in EventTime and drop the driver name.
                if (rowData.EventType == EEventType.Summary)
                {
                    ZtPoItemRowSum rowDataSum = rowData as ZtPoItemRowSum;
                    if (rowDataSum != null)
                    {
                        row["EventTime"] = rowDataSum.SummaryDayWorkTime;
                    }
                    row["WorkeName"] = "";
                }

                base.ResultTable.Rows.Add(row);
            }

            TimeReport.StopMeasure("ZtPo.RecalcPrintTable");
        }

        /// <summary>
        /// Walks the sorted list and starts a new group whenever the vehicle or the local date of
        /// StartDate changes. Before each group it inserts the previous group's summary (if it
        /// counted a route), an empty row and a day header.
        /// </summary>
        private void GroupData()
        {
            TimeReport.StartMeasure("ZtPo.GroupData");

            ZtPoItemRowSum sum = new ZtPoItemRowSum();

            int idMoReg = -1;
            DateTime regDate = DateTime.MinValue;

            for (int i = 0; i < this.mMainList.Count; i++)
            {
                ZtPoItemRow row = this.mMainList[i];

                // Rows of the current vehicle and local day only feed the running sum.
                if (idMoReg == row.IdMo && regDate == row.StartDate.ToLocalTime().Date)
                {
                    sum.AddOneToSum(row);
                    continue;
                }

                if (sum.RoutesCount > 0)
                {
                    // Insert(i++) puts the new row before the current one and moves i on, so i
                    // still points at the current row. For example, in [A1, A2, B1] with A1 and A2
                    // on one day: A1 gets Empty and Header before it and sits at index 2; A2 is
                    // summed at index 3; at B1 (index 4), Sum, Empty and Header are inserted, and
                    // B1 moves to index 7.
                    this.mMainList.Insert(i++, sum);
                }

                ZtPoItemRow rowEmpty = new ZtPoItemRow(EEventType.Empty, ERowType.Empty);
                rowEmpty.IdMo = row.IdMo;
                rowEmpty.MoName = row.MoName;
                this.mMainList.Insert(i++, rowEmpty);
                ZtPoItemRow rowDay = new ZtPoItemRow(EEventType.Header, ERowType.Head);
                rowDay.IdMo = row.IdMo;
                rowDay.EventDate = row.StartDate.ToLocalTime().Date;
                rowDay.MoName = row.MoName;
                this.mMainList.Insert(i++, rowDay);

                idMoReg = row.IdMo;
                regDate = row.StartDate.ToLocalTime().Date;
                // The new sum is seeded with the group's first row, so that row is counted too.
                sum = new ZtPoItemRowSum();
                sum.AddOneToSum(row);
            }
            // The last group has no following row to trigger its insert, so its summary is
            // appended here.
            if (sum.RoutesCount > 0)
            {
                this.mMainList.Add(sum);
            }

            this.TimeReport.StopMeasure("ZtPo.GroupData");
        }
    }
}
