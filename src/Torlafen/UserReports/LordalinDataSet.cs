/*
 * Builds a per-vehicle, per-day report of engine work, effective work, idle time and stop time
 * against a daily work norm. ReadData runs the loading step: for each selected measure object it
 * loads two sets of event intervals, clipped to the report period, into DataTables. FillMainList
 * cuts those intervals into local calendar days as RowData and groups them in GroupData, which
 * also builds a summary row. Recalculate must run after ReadData, because it reads the groups held
 * in mReportData. It first reverse-geocodes each day's first engine-start point, then formats
 * every row as text in ResultTable. RowComparer gives the sort order for grid display, keeping
 * each group's header, data, summary and spacer rows together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;
using Torlafen.MapControl;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.MapInterface;
using FentaTo;

using FentaTo.Log;
using Torlafen.DataTypes;


namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// All durations are held as whole seconds until Recalculate turns them into text; percentages
    /// are floats rounded to two decimals.
    /// </summary>
    public class LordalinDataSet : ReportDataSet
    {
        #region props

        /// <summary>
        /// Set only through the Parameters setter; ReadData and the day and row builders read the
        /// date range, vehicle list, work norm and engine filter from it.
        /// </summary>
        private LordalinParamsObj mParam;
        /// <summary>
        /// Replaced in full on each ReadData through FillMainList, so a second read never mixes
        /// with the first.
        /// </summary>
        private readonly ReportData mReportData = new ReportData();

        #endregion

        #region consts

        /// <summary>
        /// Converts the work norm, given in hours, into seconds so it can be compared with engine
        /// times; 8 hours gives 28800.
        /// </summary>
        private const int SECOND_IN_HOURS = 3600;

        #endregion

        #region ctor

        /// <summary>
        /// Konstruktoro
        /// </summary>
        public LordalinDataSet() 
        {
			// RowType is the only numeric column; every other column holds preformatted text or
			// DBNull, as Recalculate fills it.
			AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
			AddColumn(ResultTable, "Month", Type.GetType("System.String"));
			AddColumn(ResultTable, "Week", Type.GetType("System.String"));
			AddColumn(ResultTable, "Date", Type.GetType("System.String"));
			AddColumn(ResultTable, "Day", Type.GetType("System.String"));
			AddColumn(ResultTable, "Start", Type.GetType("System.String"));
			AddColumn(ResultTable, "Stop", Type.GetType("System.String"));
			AddColumn(ResultTable, "OperationTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "EngineTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "StopTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "EffectiveEngineTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "IdleTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "WorkEffective", Type.GetType("System.String"));
			AddColumn(ResultTable, "DayStopTime", Type.GetType("System.String"));
			AddColumn(ResultTable, "DayStopTimePercent", Type.GetType("System.String"));
			AddColumn(ResultTable, "FirstTimeEnginStartLocation", Type.GetType("System.String"));
        }

        #endregion

        /// <summary>
        /// Lazy: each enumeration walks the current groups again, so FillStartDayLocation's two
        /// passes and Recalculate all see rows in the same order.
        /// </summary>
        internal IEnumerable<RowData> MainList
        {
            get
            {
                return mReportData.Rows;
            }
        }

        #region override


        /// <summary>
		/// Parametry raportu.
		/// </summary>
        public override IReportParameters Parameters
        {
            // Stores a new LordalinParamsObj built from the given value rather than the given
            // reference; a value of any other type makes the cast throw InvalidCastException.
            set
            {
                mParam = new LordalinParamsObj((LordalinParamsObj)value);
            }

            get
            {
                return mParam;
            }
        }

        /// <summary>
        /// Returns true when the measure object has at least one enabled event condition using the
        /// Work aggregation; ReadData then reads Work events instead of Input events for it.
        /// </summary>
        bool CheckVehicleWorkObjectAggregation(int idmo)
        {
            SqlConnection conn = null;
            try
            {
                StringBuilder sql = new StringBuilder(); 
                sql.Append(" SELECT COUNT(*) FROM EventConditions ec, Parameters p ");
                sql.Append(" WHERE ");
                // An offFlag of 0 or NULL counts as enabled, so conditions that were never flagged
                // are included.
                sql.Append(" ec.idParameter = p.idParameter AND (ec.offFlag = 0 OR ec.offFlag IS NULL) " );
                sql.Append(" AND idAggregateValue = " + ((int)SystemAgregation.Work).ToString() + " ");
                sql.Append(" AND p.idMeasureObject = @idMO " );

                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql.ToString();
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idmo;

                // A DBNull result counts as no matching conditions.
                object countObj = cmd.ExecuteScalar();
                if (DBNull.Value.Equals(countObj))
                    return false;
                return (int)countObj > 0;
            }
            catch (SqlException e)
            {
                // A database error is logged and shown to the user, and the false result makes
                // ReadData fall back to Input events for this vehicle.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            finally
            {
                // Runs on success and on failure so the connection taken from AGS.SqlConn is
                // always handed back to the connection manager.
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Wczytuje dane z serwera.
        /// </summary>
        /// <returns></returns>
        public override bool ReadData()
        {

            // Progress counter reported through Tick; it grows by the number of interval rows
            // loaded, not by the number of vehicles.
            RowsFetched = 0;

			// Refreshes the measure object cache before GroupData looks up vehicle names and
			// owners in it.
			AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);

            // A null vehicle list stops the read with false before any query runs; an empty list
            // yields an empty report.
            List<int> moList = mParam.MOList;
            if (moList == null)
                return false;

            mParam.SaveParamsToAGS();

            // Collects every vehicle's tables first; report rows are built only after every query
            // has succeeded, so a failed query leaves mReportData unchanged.
            List<CarValues> allCars = new List<CarValues>(moList.Count);
            SqlStmt work = null;
            try
            {
                foreach (int idMO in moList)
                {
                    CarValues moValues = new CarValues() { IdMo =  idMO};
                    // Decides the source of engine time: Work aggregation events when the vehicle
                    // has such a condition, otherwise Input aggregation events.
                    bool aggregationWorkObject = CheckVehicleWorkObjectAggregation(idMO);
                    SqlConnection conn = AGS.SqlConn;
                    if (aggregationWorkObject)
                    {
                        work = new SqlStmt(conn);
                        moValues.WorkValueList = GetWork(work, idMO, SystemAgregation.Work);  //valuesIn
                    }
                    else
                    {
                        work = new SqlStmt(conn);
                        moValues.WorkValueList = GetWork(work, idMO, SystemAgregation.Input);  //valuesIn
                    }
                    // Tick is called after each table so a progress display advances during long
                    // vehicle lists.
                    RowsFetched += moValues.WorkValueList.Rows.Count;
                    Tick(RowsFetched);

                    // Effective work intervals are always read from the Effective aggregation,
                    // whichever source was chosen for engine time.
                    work = new SqlStmt(conn);
                    moValues.WorkEffectiveValueList = GetWork(work, idMO, SystemAgregation.Effective);  //valuesIn
                    RowsFetched += moValues.WorkEffectiveValueList.Rows.Count;
                    Tick(RowsFetched);

                    allCars.Add(moValues);
                }
            }
            catch (Exception e)
            {
                // Any failure aborts the whole read: the open statement is closed, the error
                // logged and shown, and false returned.
                if (work != null)
                    work.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            finally
            {
                if (work != null)
                    work.Close();
            }

            // Runs only when every vehicle was read; the base ReadData call follows.
            FillMainList(allCars);
            return base.ReadData();
        }

        /// <summary>
        /// Loads the events of one measure object and aggregation that overlap the report period,
        /// one row per event, sorted by start time. GetWorkSummary relies on that order to take the
        /// first row's location as the day's first start.
        /// </summary>
        DataTable GetWork(SqlStmt stmt, int idMO, SystemAgregation idAgg)
        {
            DataTable table = new DataTable();
            stmt.InitQuery();
            // Each event is clipped to [@start, @stop] and a clipped event's distance is scaled by
            // the share of its length kept: an event from 10:00 to 12:00 with distance 20 and a
            // period starting at 11:00 gives WrkStart 11:00 and Distance 20 * 3600 / 7200 = 10.
            // The LEFT JOIN keeps events without a location, whose coordinates come back NULL.
            stmt.Query =
 " SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, " + 
 " (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop, " + 
 " ROUND((CASE WHEN ei.start < @start OR ei.stop > @stop THEN " + 
 " ROUND(ei.distance,1) * DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), " + 
 " (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) / DATEDIFF(second, ei.start, ei.stop) ELSE ROUND(ei.distance,1) END),1) AS Distance, " +
 " el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart " + 
 " FROM EventConditions eic, Events ei LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent) " + 
 " WHERE eic.idAggregateValue = @idAgg " +
 " AND ei.idEventCOndition = eic.idEventCondition " +
 " AND ei.idMeasureObject = @idMeasureObj " + 
 " AND ei.start < @stop AND ei.stop > @start " + 
 " ORDER BY ei.start;";

              // The period bounds are passed as stored in the parameters; GetWorkSummary converts
              // the returned times with ToLocalTime.
              stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
              stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
              stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
              stmt.AddParameter("@idAgg", SqlDbType.Int, (int)idAgg);

              stmt.PrepareQuery();
              // The statement is closed here on success; on an exception ReadData's catch block
              // closes it.
              table.Load(stmt.Execute());
              stmt.Close();
              return table;
        }

        /// <summary>
        /// Creates one group per vehicle; Dictionary.Add in ReportData.Add throws if the same
        /// measure object id appears twice in the list.
        /// </summary>
        void FillMainList(List<CarValues> cars)
        {
            mReportData.Clear();

            foreach (CarValues car in cars)
            {
                // GetDaysData is a lazy iterator; the GroupData constructor runs it by copying it
                // into its Rows list, so all day rows are computed here.
                GroupData group = new GroupData(car.IdMo, GetDaysData(car), TimeSpan.FromHours(mParam.WorkNormHouers));
                mReportData.Add(car.IdMo, group);
            }
        }

        /// <summary>
        /// Yields one data row per local calendar day in the report period, skipping days below the
        /// minimum engine time when that filter is on.
        /// </summary>
        IEnumerable<RowData> GetDaysData(CarValues car)
        {
            DateTime dt1 = mParam.DateStart;
            DateTime dt2 = mParam.DateStop;

            // Day boundaries are computed in local time, so a day in the report matches a calendar
            // day at the user's clock.
            dt1 = dt1.ToLocalTime();
            dt2 = dt2.ToLocalTime();

            // The first pass starts at the period start, which may fall in the middle of a day;
            // later passes jump to the start of each following day. Every row is built with
            // t0.Date, so a partial first day still covers the day from midnight.
            for (DateTime t0 = dt1; t0 < dt2; t0 = t0.AddDays(1).GetStartOfDay())
            {
                RowData data = GetRowData(car, t0.Date,  t0.GetEndOfDay());

                // When the engine filter is on, a day with no engine time has a null EngineTime;
                // the lifted >= comparison is then false, so that day is dropped as well.
                if (mParam.WorkEngine)
                {
                    int? engineTime = data.EngineTime;
                    // The minimum is set in minutes and compared in seconds: 30 minutes gives
                    // 1800.
                    int engineMin = mParam.WorkEngineMinutes * 60;
                    // filtr
                    if (!(engineTime >= engineMin))
                        continue;
                }
                
                yield return data;
            }
        }

        /// <summary>
        /// Builds one day's data row from the two interval tables. Engine-based fields stay null
        /// when the day has no engine intervals, and effective-based fields stay null when it has
        /// no effective intervals.
        /// </summary>
        RowData GetRowData(CarValues car, DateTime t1, DateTime t2)
        {
            int normSec = mParam.WorkNormHouers * SECOND_IN_HOURS;
     
            RowData rd = new RowData(ERowType.Data) { Date = t1 };
            
            WorkSummary workSummary = GetWorkSummary(t1, t2, car.WorkValueList);
            if (workSummary != null)
            {
                // Engine time is the sum of the clipped intervals, not the span from first start
                // to last stop.
                rd.EngineTime = (int)workSummary.WorkTime.TotalSeconds;
                // Start and Stop are seconds since local midnight: a first start at 07:30 local
                // gives 27000.
                rd.Start = (int)workSummary.StartWork.ToLocalTime().TimeOfDay.TotalSeconds;
                rd.Stop = (int)workSummary.StopWork.ToLocalTime().TimeOfDay.TotalSeconds;
                rd.FirstTimeEnginStartCoordinates = workSummary.FirstTimeEnginStartCoordinates;

                // Operation time is the span from first start to last stop. For a first start at
                // 07:00 and a last stop at 15:00 it is 28800; a zero result leaves the field null.
                int operationTime = rd.Stop.Value - rd.Start.Value;
                if (operationTime > 0)
                    rd.OperationTime = operationTime;

                // Stop time is the part of the operation span without engine work: 28800 span
                // minus 21600 engine time gives 7200.
                int stopTime = operationTime - rd.EngineTime.Value;
                if (stopTime > 0)
                    rd.StopTime = stopTime;

                // Stop time against the norm may be negative when the engine ran longer than the
                // norm; it is stored either way, but the percentage is set only when it is
                // positive.
                int dayStopTime = normSec - rd.EngineTime.GetValueOrDefault();
                rd.DayStopTime = dayStopTime;
                if (dayStopTime > 0)
                {
                    // With an 8-hour norm (28800) and 21600 seconds of engine time, the stop time
                    // is 7200 and the percentage is 25.00.
                    rd.DayStopTimePercent =  (float)Math.Round( (double)(100 * rd.DayStopTime.Value) /(double)normSec, 2);
                }
            }

            WorkSummary workEffectiveSummary = GetWorkSummary(t1, t2, car.WorkEffectiveValueList);
            if (workEffectiveSummary != null)
            {
                rd.EffectiveEngineTime = (int)workEffectiveSummary.WorkTime.TotalSeconds;

                // Idle time is engine time minus effective time, using 0 when there is no engine
                // time, and is stored only when positive.
                int idleTime = rd.EngineTime.GetValueOrDefault() - rd.EffectiveEngineTime.Value;
                if (idleTime > 0)
                    rd.IdleTime = idleTime;

                // Effectiveness is the effective share of engine time: 5400 effective out of 7200
                // engine seconds gives 75.00.
                if (rd.EffectiveEngineTime.HasValue)
                {
                    if (rd.EngineTime.HasValue)
                        rd.WorkEffective = (float)Math.Round((double)(100 * rd.EffectiveEngineTime.Value) / (double)rd.EngineTime.Value, 2);
                }
            }

            return rd;
        }

        /// <summary>
        /// Sums the intervals of the table that overlap [t1, t2], each clipped to the day. It
        /// returns null when none overlap, which GetRowData reads as no activity that day.
        /// </summary>
        WorkSummary GetWorkSummary(DateTime t1, DateTime t2, DataTable table)
        {
            WorkSummary work = null;
            foreach (DataRow row in table.Rows)
            {
                // ToLocalTime treats values of unspecified kind as UTC, so the database times are
                // taken as UTC and shown in local time.
                DateTime start = ((DateTime)(row["WrkStart"])).ToLocalTime();
                DateTime stop = ((DateTime)(row["WrkStop"])).ToLocalTime();

                // Keeps only intervals that actually overlap the day; an interval that merely
                // touches a day boundary is ignored.
                if ((start < t2) && (stop > t1))
                {
                    // An interval running past midnight is split across days; 22:00 to 02:00 adds
                    // 2 hours to each of the two days.
                    start = t1 > start ? t1 : start;
                    stop = t2 < stop ? t2 : stop;

                    // The first overlapping row, which has the earliest start because of the
                    // query's sort order, sets the start time and the start coordinates;
                    // coordinates are kept only when both are present.
                    if (work == null)
                    {
                        work = new WorkSummary() { StartWork = start.ToUniversalTime(), WorkTime = TimeSpan.Zero };
                        if (!row.IsNull("LongitudeStart") && !row.IsNull("LatitudeStart"))
                        {
                            double longitude = (double)row["LongitudeStart"];
                            double latitude = (double)row["LatitudeStart"];
                            work.FirstTimeEnginStartCoordinates = new LonLat(longitude, latitude);
                        }
                    }
                    // Overwritten by each overlapping row, so it ends as the clipped stop of the
                    // last row read, not necessarily the latest stop.
                    work.StopWork = stop.ToUniversalTime();
                    work.WorkTime += stop - start;
                }
            }
            return work;
        }

        /// <summary>
        /// Result of GetWorkSummary for one day; the times are held in UTC and GetRowData converts
        /// them back to local time.
        /// </summary>
        class WorkSummary
        {
            public DateTime StartWork;
            public DateTime StopWork;
            public TimeSpan WorkTime;
            public LonLat FirstTimeEnginStartCoordinates = null;
        }

        /// <summary>
        /// Must follow ReadData: it rebuilds ResultTable entirely from the groups currently held in
        /// mReportData.
        /// </summary>
        public override bool Recalculate()
        {
            FillStartDayLocation();

            // Clearing first lets Recalculate run many times without duplicating rows.
            ResultTable.Clear();

            foreach (RowData rowData in MainList)
			{
				DataRow newrow = ResultTable.NewRow();
                newrow["RowType"] = (int)rowData.RowType;
                newrow["RowName"] = rowData.RowName;
				if (rowData.Date.HasValue)
				{
					DateTime date = rowData.Date.Value;

					// The month name and the date text use the current culture's formatting.
					newrow["Month"] = date.ToString("MMMM");
					// The week label is fixed text followed by the number from GetWeekNumber.
					newrow["Week"] = string.Format("Tydz. {0}", date.GetWeekNumber());
					newrow["Date"] =  date.ToString("yyyy-MM-dd");
                    newrow["Day"] = DateTimeTools.ShortName(date.DayOfWeek);
				}
				else
				{
					newrow["Month"] = DBNull.Value;
					newrow["Week"] = DBNull.Value;
					newrow["Date"] = DBNull.Value;
					newrow["Day"] = DBNull.Value;
				}

                // Second-count fields are formatted through DateTimeTools.TimeSpanFormat; header,
                // summary and spacer rows pass their nulls through it as well.
                newrow["Start"] = DateTimeTools.TimeSpanFormat(rowData.Start);
                newrow["Stop"] = DateTimeTools.TimeSpanFormat(rowData.Stop);
                newrow["OperationTime"] = DateTimeTools.TimeSpanFormat(rowData.OperationTime);
                newrow["EngineTime"] = DateTimeTools.TimeSpanFormat(rowData.EngineTime);
                newrow["StopTime"] = DateTimeTools.TimeSpanFormat(rowData.StopTime);
                newrow["EffectiveEngineTime"] = DateTimeTools.TimeSpanFormat(rowData.EffectiveEngineTime);
                newrow["IdleTime"] = DateTimeTools.TimeSpanFormat(rowData.IdleTime);
                // Percentages are written with two decimals and a percent sign, or DBNull when
                // absent.
                newrow["WorkEffective"] = (rowData.WorkEffective.HasValue) ? (rowData.WorkEffective.Value).ToString("F2") + "%" : (object)DBNull.Value;
                newrow["DayStopTime"] = DateTimeTools.TimeSpanFormat(rowData.DayStopTime);
                newrow["DayStopTimePercent"] = (rowData.DayStopTimePercent.HasValue) ? (rowData.DayStopTimePercent.Value).ToString("F2") + "%" : (object)DBNull.Value;
                newrow["FirstTimeEnginStartLocation"] = rowData.FirstTimeEnginStartLocation;

                ResultTable.Rows.Add(newrow);
			}

            // Tells the base report to use ResultTable as its output before the base Recalculate
            // runs.
            UseResultTable = true;
            return base.Recalculate();
		}

        /// <summary>
        /// Fills each day row's start location text and HTML by reverse-geocoding its first
        /// engine-start point in one batch call. It does nothing without a map data service or in
        /// offline mode, leaving the locations empty.
        /// </summary>
        private void FillStartDayLocation()
        {
            IMapDataService mapDataService = ModInfo.GetMapDataSource();
            if (mapDataService == null)
                return;
            if (mapDataService.OffLineMode)
                return;

            // The points are gathered in MainList order with the same null and validity checks
            // used in the second loop, so the nth result belongs to the nth row that passes them.
            List<PositionPoint> coordinates = new List<PositionPoint>();
            foreach (RowData rd in MainList)
            {
                if (rd.FirstTimeEnginStartCoordinates != null)
                    if (LonLat.CorectCoordinate(rd.FirstTimeEnginStartCoordinates))
                        coordinates.Add(rd.FirstTimeEnginStartCoordinates);
            }

            // No service call is made when no row has a valid point.
            if (coordinates.Count > 0)
            {
                List<PointDescription> degeo = mapDataService.Degeocode(coordinates, null);
                if (degeo == null)
                    return;

                // Results are matched by position, so a result list of any other length cannot be
                // mapped to rows; it is logged and every location is left empty.
                if (degeo.Count != coordinates.Count)
                {
                    Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
                    return;
                }

                // Advances only for rows that passed the checks, keeping it in step with the
                // coordinates and degeo lists.
                int idx = 0;
                foreach (RowData rd in MainList)
                {
                    if (rd.FirstTimeEnginStartCoordinates != null)
                    {
                        if (LonLat.CorectCoordinate(rd.FirstTimeEnginStartCoordinates))
                        {
                            // Both the plain text and the HTML form are built from the same result
                            // and point; RowData.LinesCnt counts the lines of the HTML form.
                            PointDescription pd = degeo[idx];
                            PositionPoint cord = coordinates[idx];
                            rd.FirstTimeEnginStartLocationHtml = AGS.GetDegeolocalizeHtml(pd, 0, cord);
                            rd.FirstTimeEnginStartLocation = AGS.GetDegeolocalizeText(pd, 0, cord);
                            idx++;
                        }
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Raw query results for one vehicle, kept only until FillMainList has turned them into
        /// rows.
        /// </summary>
        class CarValues
        {
            public int IdMo;
            public DataTable WorkValueList;
            public DataTable WorkEffectiveValueList;
        }
        #region vaulues in & out

        /// <summary>
        /// Holds one GroupData per measure object id and lays the groups out as flat report rows.
        /// </summary>
        internal class ReportData
        {
            /// <summary>
            /// Keyed by measure object id; a second Add with the same id throws.
            /// </summary>
            readonly Dictionary<int, GroupData> mGroups = new Dictionary<int, GroupData>();

            #region public

            /// <summary>
            /// For each group: a header row, the day rows, the summary row and an empty spacer row.
            /// A group with no day rows is left out entirely, for example when the engine filter
            /// dropped every day.
            /// </summary>
            public IEnumerable<RowData> Rows
            {
                get
                {
                    foreach (var kvPar in mGroups)
                    {
                        GroupData group = kvPar.Value;
                        if (group.Rows.Count > 0)
                        {
                            yield return group.Car;
                            foreach (var rd in group.Rows)
                            {
                                yield return rd;
                            }
                            yield return group.Summ;
                            yield return group.Empty;
                        }
                    }
                }
            }
            #endregion 

            #region internal
            
            /// <summary>
            /// Sorts the flat rows by one column while keeping groups intact: groups are ordered
            /// first, then rows within a group.
            /// </summary>
            public class RowComparer : IComparer<RowData>
            {
                private readonly int sortOrderModifier;
                public readonly RowData.ECol Col;
                public RowComparer(RowData.ECol col, System.Windows.Forms.SortOrder order)
                {
                    Col = col;
                    // Ascending maps to -1 and any other order to 1; the existing CompareRowType
                    // note says the caller negates the result.
                    sortOrderModifier = order == System.Windows.Forms.SortOrder.Ascending ? -1 : 1;
                }

                /// <summary>
                /// Rows of different groups are ordered by their groups alone; only rows of the
                /// same group reach the within-group comparison.
                /// </summary>
                public int Compare(RowData x, RowData y)
                {
                    int result;
                    result = CompareGroup(x.Group, y.Group);
                    if (result == 0)
                    {
                        result = CompareGroupRows(x, y);
                    }
                    return result;
                }

                /// <summary>
                /// The same group reference compares equal, so its rows go on to the within-group
                /// comparison.
                /// </summary>
                private int CompareGroup(GroupData gx, GroupData gy)
                {
                    if (gx == gy)
                        return 0;

                    int result;

                    // For date, name and time-of-day columns groups have no meaningful summary
                    // value, so they are ordered by name only.
                    switch (Col)
                    {
                        case RowData.ECol.RowName:
                        case RowData.ECol.Month:
                        case RowData.ECol.Week:
                        case RowData.ECol.Date:
                        case RowData.ECol.Day:
                        case RowData.ECol.Start:
                        case RowData.ECol.Stop:
                            result = 0;
                            break;
                        default:
                            // For duration and percentage columns, groups are ordered by their
                            // summary rows' values.
                            result = CompareColData(gx.Summ, gy.Summ);
                            break;
                    }

                    if (result == 0)
                    {
                        return CompareGroupName(gx, gy);                    
                    }

                    return result;
                }

                /// <summary>
                /// Ties are broken by owner group name, then vehicle name, then id, so two distinct
                /// groups never compare equal.
                /// </summary>
                private int CompareGroupName(GroupData gx, GroupData gy)
                {
                    int result = string.Compare(gx.GroupName, gy.GroupName);
                    if (result == 0)
                    {
                        result = string.Compare(gx.MoName, gy.MoName);
                        if (result == 0)
                        {
                            result = gx.IdMo.CompareTo(gy.IdMo);
                        }
                    }
                    // Applying the direction here makes name ordering follow the chosen sort
                    // direction.
                    return result * sortOrderModifier;
                }

                /// <summary>
                /// Row type decides first and is not affected by the sort direction, so header,
                /// data, summary and spacer rows keep their layout; only rows of the same type are
                /// ordered by column value, then by date.
                /// </summary>
                private int CompareGroupRows(RowData x, RowData y)
                {
                    // Within a group only data rows share a type, so in practice only they are
                    // compared by value.
                    int result = CompareRowType(x.RowType, y.RowType);
                    if (result == 0)
                    {
                        result = CompareColData(x, y);
                        if (result == 0)
                        {
                            // Rows equal in the sorted column fall back to date order in the same
                            // direction.
                            return (Nullable.Compare(x.Date, y.Date) * sortOrderModifier);
                        }
                    }
                    return result;
                }

                /// <summary>
                /// Orders the row types within a group as spacer, then total, then data rows, then
                /// header, in either direction; LordalinTable negates the result, so the grid shows
                /// the header first. Unknown types sort before all known ones.
                /// </summary>
                private int CompareRowType(ERowType x, ERowType y)
                {
                    switch (x)
                    {
                        case ERowType.Group:
                            return y == ERowType.Group ? 0 : 1;
                        case ERowType.Data:
                            switch (y)
                            {
                                case ERowType.Group:
                                    return -1;
                                case ERowType.Data:
                                    return 0;
                                default:
                                    return 1;
                            }
                        case ERowType.Summary:
                            switch (y)
                            {
                                case ERowType.Summary:
                                    return 0;
                                case ERowType.Group:
                                case ERowType.Data:
                                    return -1;
                                default:
                                    return 1;
                            }
                        case ERowType.Empty:
                            return y == ERowType.Empty ? 0 : -1;
                        default:
                            switch (y)
                            {
                                case ERowType.Group:
                                case ERowType.Empty:
                                case ERowType.Summary:
                                case ERowType.Data:
                                    return -1;
                                default:
                                    return 0;
                            }
                    }
                }

                /// <summary>
                /// Returns the direction-adjusted comparison of one column; Nullable.Compare puts a
                /// null value before any value.
                /// </summary>
                private int CompareColData(RowData x, RowData y)
                {
                    int result = 0;
                    switch (Col)
                    {
                        case RowData.ECol.RowName:
                        case RowData.ECol.Month:
                        case RowData.ECol.Week:
                        case RowData.ECol.Date:
                            result = Nullable.Compare(x.Date, y.Date);
                            break;
                        case RowData.ECol.Day:
                            // Orders weekdays Monday first and Sunday last: Sunday against Monday
                            // gives 1. Rows missing a date compare equal.
                            if (x.Date != null && y.Date != null)
                            {
                                if (x.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    if (y.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                    { return 0; }
                                    result = 1;
                                }
                                else if (y.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    result = -1;
                                }
                                else
                                    result = x.Date.Value.DayOfWeek.CompareTo(y.Date.Value.DayOfWeek);
                            }
                            break;
                        case RowData.ECol.Start:
                            result = Nullable.Compare(x.Start, y.Start);
                            break;
                        case RowData.ECol.Stop:
                            result = Nullable.Compare(x.Stop, y.Stop);
                            break;
                        case RowData.ECol.OperatorTime:
                            result = Nullable.Compare(x.OperationTime, y.OperationTime);
                            break;
                        case RowData.ECol.EngineTime:
                            result = Nullable.Compare(x.EngineTime, y.EngineTime);
                            break;
                        case RowData.ECol.StopTime:
                            result = Nullable.Compare(x.StopTime, y.StopTime);
                            break;
                        case RowData.ECol.EffectiveTime:
                            result = Nullable.Compare(x.EffectiveEngineTime, y.EffectiveEngineTime);
                            break;
                        case RowData.ECol.IdleTime:
                            result = Nullable.Compare(x.IdleTime, y.IdleTime);
                            break;
                        case RowData.ECol.WorkEffective:
                            result = Nullable.Compare(x.WorkEffective, y.WorkEffective);
                            break;
                        case RowData.ECol.DayStopTime:
                            result = Nullable.Compare(x.DayStopTime, y.DayStopTime);
                            break;
                        case RowData.ECol.DayStopTimePercent:
                            result = Nullable.Compare(x.DayStopTimePercent, y.DayStopTimePercent);
                            break;
                        case RowData.ECol.Location:
                            // Location text is compared with String.Compare, which uses the
                            // current culture.
                            result = String.Compare(x.FirstTimeEnginStartLocation, y.FirstTimeEnginStartLocation);
                            break;
                        default:
                            return 0;
                    }
                    return result * sortOrderModifier;                    
                }
            }

            internal void Clear()
            {
                mGroups.Clear();
            }

            /// <summary>
            /// Throws on a duplicate id.
            /// </summary>
            internal void Add(int id, GroupData group)
            {
                mGroups.Add(id, group);
            }

            #endregion
        }

        /// <summary>
        /// One vehicle's block of rows plus a summary computed once in the constructor; the fields
        /// are readonly and are not recomputed later.
        /// </summary>
        internal class GroupData
        {
            public readonly RowData Car;
            public readonly RowData Summ;
            public readonly RowData Empty;
            public readonly List<RowData> Rows; 

            public readonly int IdMo;
            public readonly string MoName;
            public readonly string GroupName;

            /// <summary>
            /// Materializes rows, links every row to this group and sums its columns. Owner and
            /// vehicle names stay null when the cache lookups fail.
            /// </summary>
            public GroupData(int idMo, IEnumerable<RowData> rows, TimeSpan workNorm)
            {
                IdMo = idMo;
                // The vehicle name is trimmed; the group name is the name of the vehicle's owner
                // unit.
                MeasureObjectObj moObj = TryGetMeasureObjectObj(idMo);
				if (moObj != null)
				{
					MoName = moObj.Name.Trim();
					OrgUnitObj unituObj = TryGetOrgUnitObj(moObj.IdOwner);
					if (unituObj != null)
						GroupName = unituObj.Name;
				}

                // Header, summary and spacer rows carry no values besides the summary's totals;
                // their names come from GetRowName.
                Car = new RowData(ERowType.Group) { Group = this};
                Rows = new List<RowData>(rows);
                Summ  = new RowData(ERowType.Summary)  { Group = this};
                Empty = new RowData(ERowType.Empty) { Group = this };

                // Every time is truncated to whole minutes before it is added, so the totals match
                // the minute-level values shown in the rows.
                int operationTime = 0;
                int workTime = 0;
                int effectiveWorkTime = 0;
                int stopTime = 0;
                int idleTimeTime = 0;
                float effWork = 0;
                int dayStopTime = 0;
                TimeSpan allWorkNorm = TimeSpan.Zero;
                foreach (RowData rd in Rows)
                {
                    rd.Group = this;
                    if (rd.OperationTime != null)
                        operationTime += CutSeconds(rd.OperationTime.Value);
                    if (rd.EngineTime != null)
                    {
                        workTime += CutSeconds(rd.EngineTime.Value);
                        // The norm counts only for days that have engine time, so days without
                        // work do not raise the percentage base.
                        allWorkNorm += workNorm;
                    }
                    if (rd.EffectiveEngineTime != null)
                        effectiveWorkTime += CutSeconds(rd.EffectiveEngineTime.Value);
                    if (rd.StopTime != null)
                        stopTime += CutSeconds(rd.StopTime.Value);
                    if (rd.IdleTime != null)
                        idleTimeTime += CutSeconds(rd.IdleTime.Value);

                    if (rd.WorkEffective != null)
                    { 
                        effWork += rd.WorkEffective.Value;
                    }
                    if (rd.DayStopTime != null)
                        dayStopTime += CutSeconds(rd.DayStopTime.Value);
                }

                if (operationTime > 0)
                    Summ.OperationTime = operationTime;

                if (effectiveWorkTime > 0)
                    Summ.EffectiveEngineTime = effectiveWorkTime;

                if (workTime > 0)
                {
                    Summ.EngineTime = workTime;
                    // The total effectiveness is computed from the summed times rather than by
                    // averaging the daily percentages: 3000 effective out of 6000 engine seconds
                    // gives 50.00.
                    var tmp = (float)Math.Round((double)(100 * effectiveWorkTime) / (double)workTime, 2);
                    if (tmp > 0)
                        Summ.WorkEffective = tmp;
                }

                if (stopTime > 0)
                    Summ.StopTime = stopTime;

                if (idleTimeTime > 0)
                    Summ.IdleTime = idleTimeTime;

                // A negative total (work beyond the norm) is still stored; only zero leaves it
                // null.
                if (dayStopTime != 0)
                    Summ.DayStopTime = dayStopTime;
                int summ = (int)(allWorkNorm.TotalSeconds);
                // With three working days at an 8-hour norm the base is 86400; 14400 seconds of
                // stop time gives 16.67.
                if (summ > 0 && dayStopTime > 0)
                    Summ.DayStopTimePercent = (float)Math.Round((double)(100 * dayStopTime) / (double)summ, 2);
            }

            /// <summary>
            /// Truncates toward zero: 3725 gives 3720 and -125 gives -120, because C# % keeps the
            /// sign of the dividend.
            /// </summary>
            public int CutSeconds(int timeInSeconds)
            {
                int mod = timeInSeconds % 60;
                return timeInSeconds - mod;
            }

            /// <summary>
            /// Asks for a full refresh first and falls back to the default cache request if that
            /// yields no items; null means the vehicle is unknown or no cache is available.
            /// </summary>
            MeasureObjectObj TryGetMeasureObjectObj(int idMo)
            {
                MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.FullRefresh) as MeasureObjectsCache;
                if (cache == null)
                    return null;
                if (cache.Items.Count == 0)
                    cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

                if (cache == null)
                    return null;

                return cache.TryGetItem(idMo);
            }

            /// <summary>
            /// Asks for the cache without a refresh type first and requests a full refresh only
            /// when it is empty.
            /// </summary>
            OrgUnitObj TryGetOrgUnitObj(int idUnit)
            {
                OrgUnitCache cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
                if (cache == null)
                    return null;
                if (cache.Items.Count == 0)
                    cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.FullRefresh) as OrgUnitCache;
                if (cache == null)
                    return null;

                return cache.TryGetItem(idUnit);
            }
        }

        /// <summary>
        /// One report line of any type; null fields mean no value and become empty cells.
        /// </summary>
        internal class RowData
        {
            /// <summary>
            /// Column identifiers used by RowComparer; OperatorTime selects the OperationTime
            /// field.
            /// </summary>
            public enum ECol
            {
                RowName = 0,
                Month,
                Week,
                Date,
                Day,
                Start,
                Stop,
                OperatorTime,
                EngineTime,
                StopTime,
                EffectiveTime,
                IdleTime,
                WorkEffective,
                DayStopTime,
                DayStopTimePercent,
                Location
            }

            public GroupData Group;
            public string RowName { get { return GetRowName(); } }
           
            public readonly ERowType RowType;

            public DateTime? Date;

            /// <summary>
            /// Start and Stop are seconds since local midnight; the other time fields are durations
            /// in seconds.
            /// </summary>
            public int? Start { get; set; }
            public int? Stop { get; set; }
            public int? OperationTime { get; set; }
            public int? EngineTime { get; set; }
            public int? StopTime { get; set; }
            public int? EffectiveEngineTime { get; set; } //efektywna praca
            public int? IdleTime { get; set; }

            public float? WorkEffective {get; set;}
            public int? DayStopTime {get; set;}
            public float? DayStopTimePercent {get;set;}

            /// <summary>
            /// Set by GetRowData; FillStartDayLocation turns valid points into the two location
            /// strings below, which stay empty otherwise.
            /// </summary>
            public LonLat FirstTimeEnginStartCoordinates = null;
            public string FirstTimeEnginStartLocation = "";
            public string FirstTimeEnginStartLocationHtml = "";

            public RowData(ERowType type)
            { RowType = type;  }

            /// <summary>
            /// Summary rows get the fixed label Razem; header and data rows show the owner and
            /// vehicle names, or an empty string when not linked to a group.
            /// </summary>
            public string GetRowName()
            {
                switch (RowType)
                {
                    case ERowType.Empty:
                        return "";

                    case ERowType.Summary:
                        return "Razem";

                    case ERowType.Group:
                        if (Group == null)
                            return "";
                        return Group.GroupName;

                    case ERowType.Data:
                        if (Group == null)
                            return "";
                        return Group.MoName;

                    default:
                        return "";
                }
            }

            /// <summary>
            /// Returns null for NaN or infinite values instead of rounding them.
            /// </summary>
            private double? Round(double? d, int decimals)
            {
                if (d == null || double.IsNaN(d.Value) || double.IsInfinity(d.Value))
                    return null;
                return Math.Round(d.Value, decimals);
            }

            /// <summary>
            /// Counts the lines of the HTML location separated by &lt;br/&gt;; an empty string
            /// still counts as one line.
            /// </summary>
            public int LinesCnt
            {
                get { return this.FirstTimeEnginStartLocationHtml.Split(new string[] { "<br/>" }, StringSplitOptions.None).Length; }
            }
        }
        #endregion
    }
}
