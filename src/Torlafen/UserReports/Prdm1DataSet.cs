/*
 * Builds a per-vehicle report of fuel use against norm and of motion, engine and idle time against
 * a daily time norm. ReadData takes the tag-filtered measure-object ids and, for each, loads its
 * norm combustion, fuel-calc mode, three event lists and fuel-level rows into a CarValues entry in
 * mCars. FillMainList then splits each vehicle's data into local-day RowData lines with car-title
 * and total heads, and stores them in mReportData. Recalculate flattens mReportData.Rows into
 * ResultTable, and RowComparer sorts those lines for display. ReadData must run first, because
 * FillMainList works from mCars.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose ResultTable is rebuilt from mReportData; Parameters must be assigned
    /// before ReadData, since mParam is dereferenced there without a null check.
    /// </summary>
    public class Prdm1DataSet : ReportDataSet
    {
        #region Data

        /// <summary>
        /// Lazily enumerates mReportData.Rows, so each enumeration reflects whatever FillMainList
        /// last stored.
        /// </summary>
        internal IEnumerable<RowData> MainList
        {
            get { return mReportData.Rows; }
        }

        private Prdm1ParamsObj mParam;
        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new Prdm1ParamsObj built from the given value; the cast throws
            // InvalidCastException for any other IReportParameters type.
            set { mParam = new Prdm1ParamsObj((Prdm1ParamsObj)value); }
        }

        /// <summary>
        /// Raw query results per vehicle, in idList order; filled by ReadData and read by
        /// FillMainList.
        /// </summary>
        private List<CarValues> mCars;

        /// <summary>
        /// Finished report lines keyed by measure-object id; cleared and refilled by each
        /// FillMainList.
        /// </summary>
        private readonly ReportData mReportData = new ReportData();

        #endregion

        public Prdm1DataSet()
        {
            // Column names must match the keys written in Recalculate; the time columns are
            // strings because they hold formatted durations, not seconds.
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "CombustionHrs", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Combustion", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CombustionRealHrs", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CombustionReal", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageNorm", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelDiff", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelDiffPercent", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimeNorm", Type.GetType("System.String"));
            AddColumn(ResultTable, "TimeReal", Type.GetType("System.String"));
            AddColumn(ResultTable, "TimeDiff", Type.GetType("System.String"));
            AddColumn(ResultTable, "TimeDiffPercent", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimeWorkIdle", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
        }

        #region Filling

        public override bool ReadData()
        {
            RowsFetched = 0;
            // The measure-object cache is refreshed before the tag-filtered id list is built and
            // before GetMoName looks up names.
            AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);
            var idList = mParam.GetMOListFiltrByTags();
            // A null list aborts before parameters are saved or any query runs; an empty list
            // still goes on and yields an empty report.
            if (idList == null)
                return false;

            mParam.SaveParamsToAGS();
            mCars = new List<CarValues>(idList.Count);

            // Only the statement created last is closed here on error; each helper closes its own
            // statement on the normal path.
            SqlStmt stmt = null;
            try
            {
                foreach (var idMO in idList)
                {
                    var car = new CarValues { IdMo = idMO };
                    stmt = new SqlStmt(AGS.SqlConn);
                    // GetCombustion also fills car.FuelCalc through the out argument, which
                    // Recalculate later uses to pick km-based or hour-based columns.
                    car.Combustion = GetCombustion(stmt, idMO, out car.FuelCalc);
                    RowsFetched++;

                    stmt = new SqlStmt(AGS.SqlConn);
                    car.WorkValueList = GetWork(stmt, idMO, SystemAgregation.Ignition);
                    RowsFetched += car.WorkValueList.Rows.Count;
                    Tick(RowsFetched);

                    stmt = new SqlStmt(AGS.SqlConn);
                    car.WorkEffectiveValueList = GetWork(stmt, idMO, SystemAgregation.EngineWorks);
                    RowsFetched += car.WorkEffectiveValueList.Rows.Count;
                    Tick(RowsFetched);

                    stmt = new SqlStmt(AGS.SqlConn);
                    car.WorkMoList = GetWork(stmt, idMO, SystemAgregation.MotionStatus);
                    RowsFetched += car.WorkMoList.Rows.Count;
                    Tick(RowsFetched);

                    stmt = new SqlStmt(AGS.SqlConn);
                    // Day mode needs one fuel row per local day, so GetMoFuelDays runs the query
                    // per day; otherwise a single row covers the whole range.
                    car.FuelUsageList = mParam.ReportDays ? GetMoFuelDays(stmt, idMO) : GetMoFuel(stmt, idMO);
                    RowsFetched += car.FuelUsageList.Rows.Count;
                    Tick(RowsFetched);

                    mCars.Add(car);
                }
            }
            catch (Exception ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                // Any failure for any vehicle ends the whole read; mCars keeps the vehicles loaded
                // so far, but FillMainList is not called.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            // Runs only after every vehicle loaded without error.
            FillMainList();

            return base.ReadData();
        }

        private DataTable GetMoFuel(SqlStmt stmt, int idMO)
        {
            var idAgg = mParam.AggValue;
            // An AggValue of 2 is sent to the query as 1; every other value passes through
            // unchanged.
            if (idAgg == 2)
                idAgg = 1;
            stmt.InitQuery();
            stmt.Query = " SELECT @start AS WrkDay, fuelStart, fuelStop, -fuelUsage AS fuelUsage, fuelTank FROM fuelUsage2(NULL, @idMeasureObj, @start, @stop, 0, @idAgg)";
            stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
            stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
            stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
            stmt.AddParameter("@idAgg", SqlDbType.Int, idAgg);
            stmt.PrepareQuery();
            var table = new DataTable();

            stmt.SetValue("@start", mParam.DateStart);
            stmt.SetValue("@stop", mParam.DateStop);
            // SingleRow means only the first result row is loaded.
            table.Load(stmt.Execute(CommandBehavior.SingleRow));
            stmt.Close();

            return table;
        }
        /// <summary>
        /// Runs the same fuel query once per local day window, converting each window to UTC for
        /// the parameters. For example, with DateStart at 10:00 on day 1 and DateStop at 15:00 on
        /// day 3, the windows are day 1 10:00 to end of day, day 2 whole, and day 3 start to 15:00.
        /// Each row's WrkDay is its window start, so its local date matches the day row built in
        /// GetDaysData.
        /// </summary>
        private DataTable GetMoFuelDays(SqlStmt stmt, int idMO)
        {

            stmt.InitQuery();
            stmt.Query = " SELECT @start AS WrkDay, fuelStart, fuelStop, -fuelUsage AS fuelUsage, fuelTank FROM fuelUsage2(NULL, @idMeasureObj, @start, @stop, 0, @idAgg)";
            var t1 = mParam.DateStart.ToLocalTime();
            var t2 = mParam.DateStop.ToLocalTime();
            // Clips the first window to the end of the start day, so the first query covers no
            // more than one day.
            if (t2 > t1.GetEndOfDay())
                t2 = t1.GetEndOfDay();
            var idAgg = mParam.AggValue;
            if (idAgg == 2)
                idAgg = 1;
            stmt.AddParameter("@start", SqlDbType.DateTime, t1.ToUniversalTime());
            stmt.AddParameter("@stop", SqlDbType.DateTime, t2.ToUniversalTime());
            stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
            stmt.AddParameter("@idAgg", SqlDbType.Int, idAgg);
            stmt.PrepareQuery();

            var table = new DataTable();


            // After each query, t1 moves to the next local midnight and t2 to that day's end,
            // clamped to DateStop; the loop ends once t1 reaches DateStop.
            while (t1 < mParam.DateStop.ToLocalTime())
            {
                stmt.SetValue("@start", t1.ToUniversalTime());
                stmt.SetValue("@stop", t2.ToUniversalTime());
                table.Load(stmt.Execute(CommandBehavior.SingleRow));
                t1 = t1.AddDays(1).GetStartOfDay();
                t2 = t2.AddDays(1).GetEndOfDay();
                if (t2 > mParam.DateStop.ToLocalTime())
                    t2 = mParam.DateStop.ToLocalTime();
            }
            stmt.Close();

            return table;
        }
        /// <summary>
        /// Returns events of one aggregate kind that overlap the range, ordered by start, with
        /// start and stop clipped to the range. Distance is prorated by the share of the event
        /// inside the range: an event from 10:00 to 12:00 with 50 km and a range starting at 11:00
        /// gives 50 × 3600 / 7200 = 25.0.
        /// </summary>
        private DataTable GetWork(SqlStmt stmt, int idMO, SystemAgregation idAgg)
        {
            var table = new DataTable();
            stmt.InitQuery();
            stmt.Query =
                " SELECT " +
                "(CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart" +
                ", (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop" +
                ", ROUND((CASE WHEN ei.start < @start OR ei.stop > @stop THEN ROUND(ei.distance,1) * DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) / DATEDIFF(second, ei.start, ei.stop) ELSE ROUND(ei.distance,1) END),1) AS Distance " +
                "FROM Events ei, EventConditions eic" +
                " WHERE eic.idAggregateValue = @idAgg" +
                "  AND ei.idEventCOndition = eic.idEventCondition" +
                " AND ei.idMeasureObject = @idMeasureObj" +
                " AND ei.start < @stop" +
                " AND ei.stop > @start" +
                " ORDER BY ei.start;";

            stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
            stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
            stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
            // The enum is sent as its integer value, which is matched against
            // EventConditions.idAggregateValue.
            stmt.AddParameter("@idAgg", SqlDbType.Int, (int)idAgg);
            stmt.PrepareQuery();

            table.Load(stmt.Execute(CommandBehavior.Default));
            stmt.Close();
            return table;
        }
        /// <summary>
        /// Reads the norm combustion and fuel-calc mode from MOVehicles. If no row exists,
        /// combustion is 0 rather than null and fuelCalc is null; if a row exists with NULL
        /// columns, both come back null.
        /// </summary>
        private double? GetCombustion(SqlStmt stmt, int idMO, out byte? fuelCalc)
        {
            stmt.InitQuery();
            stmt.Query = "SELECT combustion, fuelCalc FROM MOVehicles WHERE idMeasureObject = @idMeasureObj";
            stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
            stmt.PrepareQuery();
            stmt.Execute();

            double? combustion = 0;
            if (stmt.Read())
            {
                combustion = stmt.IsNull(0) ? (double?)null : stmt.GetDouble(0);
                fuelCalc = stmt.IsNull(1) ? (byte?)null : stmt.GetInt8(1);
            }
            else
                fuelCalc = null;
            stmt.Close();

            return combustion;
        }

        /// <summary>
        /// Rebuilds mReportData from mCars. Only the layout is chosen here: in day mode GetCarData
        /// still builds total rows whenever ReportSumamry is set, and Rows shows them.
        /// </summary>
        public void FillMainList()
        {
            mReportData.Clear();
            mReportData.Days = mParam.ReportDays;
            mReportData.Summary = mParam.ReportSumamry;
            if (mParam.ReportDays)
                CreateDaysReport();
            else
                CreateSummaryReport();
        }


        /// <summary>
        /// Keeps a vehicle only if its total row passes FilterRow; the day rows behind the total
        /// are not filtered in this mode.
        /// </summary>
        private void CreateSummaryReport()
        {
            foreach (var it in mCars)
            {
                var car = GetCarData(it);
                if (FilterRow(car.SummHead))
                    mReportData.Add(it.IdMo, car);
            }
        }
        /// <summary>
        /// Day rows are filtered one by one inside GetDaysData, so a vehicle is dropped only when
        /// none of its days pass.
        /// </summary>
        private void CreateDaysReport()
        {
            foreach (var it in mCars)
            {
                var carData = GetCarData(it);
                if (carData.Rows.Count > 0)
                    mReportData.Add(it.IdMo, carData);
            }
        }
        /// <summary>
        /// Builds one vehicle's day rows and sums them into heads. Totals that come out zero or
        /// negative become null, so empty vehicles show blanks. Rates come from the totals: 30 fuel
        /// over 200 km gives 15 per 100 km, and 30 fuel over 36000 s of motion (10 h) gives 3 per
        /// hour.
        /// </summary>
        private CarData GetCarData(CarValues car)
        {
            var rows = GetDaysData(car);

            var ret = new CarData();
            if (mParam.ReportDays)
            {
                // In day mode the car-title head starts with only identity and norm; the sums are
                // copied in after the loop.
                ret.DaysHead = new RowData { RowType = ERowType.CarTitle, IdMo = car.IdMo, Combustion = car.Combustion, FuelCalc = car.FuelCalc };
                ret.Rows = rows;
            }

            double? distance = 0;
            double? fuelUsage = 0;
            int? timeNorme = 0;
            int? workTimeMo = 0;
            int? idleTime = 0;
            foreach (var it in rows)
            {
                if (it.Distance != null)
                    distance = distance + it.Distance;

                if (it.FuelUsage != null)
                    fuelUsage = fuelUsage + it.FuelUsage;

                if (it.TimeNorm != null)
                    timeNorme = timeNorme + it.TimeNorm;
                if (it.WorkTimeMo != null)
                    workTimeMo = workTimeMo + it.WorkTimeMo;
                if (it.IdleTime != null)
                    idleTime = idleTime + it.IdleTime;

                // Links each day to its car-title head, which RowComparer uses to keep days
                // grouped with their car; outside day mode DaysHead is null.
                it.DaySummaryRow = ret.DaysHead;
            }

            distance = distance > 0 ? distance : null;
            fuelUsage = fuelUsage > 0 ? fuelUsage : null;
            timeNorme = timeNorme > 0 ? timeNorme : null;
            workTimeMo = workTimeMo > 0 ? workTimeMo : null;
            idleTime = idleTime > 0 ? idleTime : null;
            // Nullable arithmetic leaves the rate null if fuel usage is null.
            var fUsageKM = (distance > 0) ? ((fuelUsage / distance) * 100) : null;
            var fUsageHrs = (workTimeMo > 0) ? (fuelUsage / (workTimeMo / 3600.0)) : null;

            if (mParam.ReportSumamry)
            {
                ret.SummHead = new RowData
                {
                    RowType = ERowType.TotalSumm,
                    IdMo = car.IdMo,
                    Combustion = car.Combustion,
                    FuelCalc = car.FuelCalc,
                    Distance = distance,
                    FuelUsage = fuelUsage,
                    TimeNorm = timeNorme,
                    WorkTimeMo = workTimeMo,
                    IdleTime = idleTime,
                    FUsageKM = fUsageKM,
                    FUsageHrs = fUsageHrs,
                };
                // Derives the norm, differences and row name from the totals just set.
                ret.SummHead.Recalculate();
            }

            if (mParam.ReportDays)
            {
                ret.DaysHead.Distance = distance;
                ret.DaysHead.FuelUsage = fuelUsage;
                ret.DaysHead.TimeNorm = timeNorme;
                ret.DaysHead.WorkTimeMo = workTimeMo;
                ret.DaysHead.IdleTime = idleTime;
                ret.DaysHead.FUsageKM = fUsageKM;
                ret.DaysHead.FUsageHrs = fUsageHrs;
                ret.DaysHead.Recalculate();
            }
            return ret;
        }
        /// <summary>
        /// Makes one row per local day from DateStart to DateStop. With a start of Monday 10:00 and
        /// a stop of Wednesday 09:00, the days are Monday, Tuesday and Wednesday. Each window runs
        /// from local midnight to end of day, but the event lists are already clipped to the range
        /// in SQL, so partial first and last days still count only in-range time.
        /// </summary>
        private List<RowData> GetDaysData(CarValues car)
        {
            var ret = new List<RowData>();
            var t1 = mParam.DateStart.ToLocalTime();
            var t2 = mParam.DateStop.ToLocalTime();
            var rowList = new List<RowData>();
            while (t1 < t2)
            {
                var r = GetRowData(car, t1.Date, t1.GetEndOfDay());
                rowList.Add(r);
                t1 = t1.AddDays(1).GetStartOfDay();
            }
            // -1 means no earlier day has reported a fuel stop level yet.
            var lastFuelStop = -1.0;
            foreach (var row in rowList)
            {
                // In summary mode every day is kept so that totals cover the whole range; filters
                // apply only to day rows in day mode.
                if (!mParam.ReportDays || FilterRow(row))
                {
                    var fuelStart = -1.0;
                    // A gap of at least 0.1 between the previous day's stop level and this day's
                    // start level is added to this day's usage. Previous stop 40.0 and start 37.5
                    // add 2.5; a level that rose between days makes the difference negative and
                    // lowers usage.
                    if (lastFuelStop >= 0.0 && row.FuelStart.HasValue)
                    {
                        fuelStart = row.FuelStart.Value;
                        if (Math.Abs(Math.Round(lastFuelStop - fuelStart, 1)) >= 0.1)
                        {
                            // FuelStart and FuelUsage are set together in GetRowData, so FuelUsage
                            // has a value here.
                            var fUsage = row.FuelUsage.Value + (lastFuelStop - fuelStart);
                            if (fUsage > 0)
                            {
                                // Rates are recomputed from the adjusted usage, and the per-hour
                                // rate uses motion time WorkTimeMo.
                                if (row.Distance != null && row.Distance.Value > 0)
                                    row.FUsageKM = (fUsage) / row.Distance.Value * 100;
                                if (row.WorkTimeMo != null && row.WorkTimeMo.Value > 0)
                                    row.FUsageHrs = fUsage / (row.WorkTimeMo.Value / 3600.0);
                            }
                            // The adjusted usage is stored even when it is not positive; in that
                            // case the rates keep the values set in GetRowData.
                            row.FuelUsage = fUsage;
                        }
                    }
                    row.Recalculate();
                    ret.Add(row);
                }

                // Updated even for days the filter rejected, so the next kept day is compared with
                // the day right before it.
                if (row.FuelStop.HasValue)
                    lastFuelStop = row.FuelStop.Value;
            }
            return ret;
        }
        /// <summary>
        /// Builds one day row for the local window t1 to t2: distance from ignition events, engine
        /// time from engine-work events, motion time from motion-status events, and fuel from the
        /// row dated t1.
        /// </summary>
        private RowData GetRowData(CarValues car, DateTime t1, DateTime t2)
        {
            var row = new RowData
            {
                RowType = ERowType.Day,
                IdMo = car.IdMo,
                WrkDay = t1,
                Combustion = car.Combustion,
                FuelCalc = car.FuelCalc,
                TimeNorm = GetDayTimeNorme(t1),
            };
            var work = GetWorkSummary(t1, t2, car.WorkValueList);
            var workEffectiv = GetWorkSummary(t1, t2, car.WorkEffectiveValueList);
            var workMo = GetWorkSummary(t1, t2, car.WorkMoList);
            var fuelUsage = GetFuelUsageSummary(t1, car.FuelUsageList);

            if (work != null)
                row.Distance = work.Distance;
            row.EngineTime = workEffectiv != null ? (int)workEffectiv.WorkTime.TotalSeconds : 0;
            if (workMo != null)
                row.WorkTimeMo = (int)workMo.WorkTime.TotalSeconds;
            else
                row.WorkTimeMo = 0;
            // Idle time is motion time minus engine-run time: 5 h in motion and 4 h of engine work
            // give 3600 s idle. The result can be negative.
            row.IdleTime = row.WorkTimeMo - row.EngineTime;
            if (fuelUsage != null)
            {
                row.FuelStart = fuelUsage.LevelStart;
                row.FuelStop = fuelUsage.LevelStop;
                row.FuelUsage = fuelUsage.FuelUsage;

                // Both rates here are based on ignition events: distance for the km rate and
                // ignition time for the hour rate.
                if (work != null && work.Distance > 0 && fuelUsage.FuelUsage > 0)
                    row.FUsageKM = fuelUsage.FuelUsage / work.Distance * 100;

                if (work != null && work.WorkTime.TotalSeconds > 0 && fuelUsage.FuelUsage > 0)
                    row.FUsageHrs = fuelUsage.FuelUsage / (work.WorkTime.TotalSeconds / 3600.0);
            }

            // A day with neither motion nor engine time shows blanks instead of zeros, and
            // FilterRow's idle check then rejects it.
            if (row.WorkTimeMo.Value == 0 && row.EngineTime.Value == 0)
            {
                row.WorkTimeMo = null;
                row.EngineTime = null;
                row.IdleTime = null;
            }
            return row;
        }

        /// <summary>
        /// Sum of the events clipped to one day; StartWork and StopWork are kept in UTC.
        /// </summary>
        private class WorkSummary
        {
            public DateTime StartWork { get; set; }
            public DateTime StopWork { get; set; }
            public TimeSpan WorkTime { get; set; }
            public double Distance { get; set; }
        }
        /// <summary>
        /// Sums the events overlapping [t1, t2] after clipping each to the window, and prorates
        /// each event's distance by the clipped share. An event from 22:00 to 02:00 with 20 km
        /// contributes about 2 h of 4 h, so 10.0 km, to the first day. Returns null when no event
        /// overlaps.
        /// </summary>
        private WorkSummary GetWorkSummary(DateTime t1, DateTime t2, DataTable table)
        {
            WorkSummary ret = null;
            foreach (DataRow row in table.Rows)
            {
                var st = ((DateTime)row["WrkStart"]).ToLocalTime();
                var sp = ((DateTime)row["WrkStop"]).ToLocalTime();
                double distance;
                if (!DBNull.Value.Equals(row["Distance"]))
                    distance = (double)row["Distance"];
                else
                    distance = 0;
                if (st < t2 && sp > t1)
                {
                    var total = sp - st;
                    st = t1 > st ? t1 : st;
                    sp = t2 < sp ? t2 : sp;
                    var work = sp - st;
                    if (ret == null)
                    {
                        ret = new WorkSummary
                        {
                            StartWork = st.ToUniversalTime(),
                            WorkTime = TimeSpan.Zero,
                        };
                    }
                    ret.StopWork = sp.ToUniversalTime();
                    ret.WorkTime += work;
                    // Zero-length events add time but no distance, which avoids dividing by zero.
                    if (total.TotalSeconds != 0)
                        ret.Distance += Math.Round(distance * (work.TotalSeconds / total.TotalSeconds), 1);
                }
            }
            return ret;
        }

        private class FuelUsageSummary
        {
            public double LevelStart { get; set; }
            public double LevelStop { get; set; }
            public double FuelUsage { get; set; }
        }
        /// <summary>
        /// Returns the first fuel row whose local WrkDay date equals t1's date, rounded to 0.1, or
        /// null if none. The casts require the columns to hold real (float) values; DBNull would
        /// throw.
        /// </summary>
        private FuelUsageSummary GetFuelUsageSummary(DateTime t1, DataTable table)
        {
            FuelUsageSummary ret = null;
            foreach (DataRow row in table.Rows)
            {
                var tr = ((DateTime)row["WrkDay"]).ToLocalTime();
                if (tr.Date == t1.Date)
                {
                    ret = new FuelUsageSummary();
                    ret.LevelStart = Math.Round(((float)row["fuelStart"]), 1);
                    ret.LevelStop = Math.Round(((float)row["fuelStop"]), 1);
                    ret.FuelUsage = Math.Round(((float)row["fuelUsage"]), 1);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns true to keep a row; every enabled filter must pass. WorkZero keeps only rows
        /// with no positive motion time. WorkIdle keeps rows idle at least WorkIdleValue minutes
        /// (30 means 1800 s) and rejects null idle. WorkBelow rejects rows whose motion time
        /// exceeds WorkBelowValue hours, while null motion time passes.
        /// </summary>
        private bool FilterRow(RowData r)
        {
            if (mParam.WorkZero && r.WorkTimeMo != null && r.WorkTimeMo > 0)
                return false;
            if (mParam.WorkIdle)
            {
                if (r.IdleTime == null || r.IdleTime.Value < TimeSpan.FromMinutes(mParam.WorkIdleValue).TotalSeconds)
                    return false;
            }
            if (mParam.WorkBelow && r.WorkTimeMo != null)
            {
                if (r.WorkTimeMo.Value > TimeSpan.FromHours(mParam.WorkBelowValue).TotalSeconds)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the day's time norm in seconds: DayTimeNormeHouer hours, so 8 gives 28800, or 0
        /// on Saturday or Sunday unless that day is enabled.
        /// </summary>
        private int GetDayTimeNorme(DateTime dateLocal)
        {
            switch (dateLocal.DayOfWeek)
            {
                case DayOfWeek.Saturday:
                    if (!mParam.Saturday)
                        return 0;
                    break;
                case DayOfWeek.Sunday:
                    if (!mParam.Sunday)
                        return 0;
                    break;
            }
            return (int)TimeSpan.FromHours(mParam.DayTimeNormeHouer).TotalSeconds;
        }

        #endregion

        #region Recalculate

        /// <summary>
        /// Refills ResultTable from MainList. Norm and actual consumption go to the per-hour
        /// columns when FuelCalc equals EFuelCalc.Time and to the km columns otherwise, including
        /// when FuelCalc is null; the other pair stays DBNull.
        /// </summary>
        public override bool Recalculate()
        {
            ResultTable.Clear();
            foreach (var it in MainList)
            {
                var row = ResultTable.NewRow();
                row["RowName"] = it.RowName;
                row["CombustionHrs"] = it.Combustion.HasValue && it.FuelCalc == (int) Torlafen.DataTypes.EFuelCalc.Time ? (object)it.Combustion.Value : DBNull.Value;
                row["Combustion"] = it.Combustion.HasValue && it.FuelCalc != (int) Torlafen.DataTypes.EFuelCalc.Time ? (object)it.Combustion.Value : DBNull.Value;
                row["CombustionRealHrs"] = it.FUsageHrs.HasValue && it.FuelCalc == (int) Torlafen.DataTypes.EFuelCalc.Time ? (object)it.FUsageHrs.Value : DBNull.Value;
                row["CombustionReal"] = it.FUsageKM.HasValue && it.FuelCalc != (int) Torlafen.DataTypes.EFuelCalc.Time ? (object)it.FUsageKM.Value : DBNull.Value;
                row["FuelUsage"] = it.FuelUsage.HasValue ? (object)it.FuelUsage.Value : DBNull.Value;
                row["FuelUsageNorm"] = it.FuelUsageNorm.HasValue ? (object)it.FuelUsageNorm.Value : DBNull.Value;
                row["FuelDiff"] = it.FuelDiff.HasValue ? (object)it.FuelDiff.Value : DBNull.Value;
                row["FuelDiffPercent"] = it.FuelDiffPercent.HasValue ? (object)it.FuelDiffPercent.Value : DBNull.Value;
                row["TimeNorm"] = TimeSpanFormat(it.TimeNorm);
                row["TimeReal"] = TimeSpanFormat(it.WorkTimeMo);
                row["TimeDiff"] = TimeSpanFormat(it.TimeDiff);
                row["TimeDiffPercent"] = it.TimeDiffPercent.HasValue ? (object)it.TimeDiffPercent.Value : DBNull.Value;
                row["TimeWorkIdle"] = TimeSpanFormat(it.IdleTime);
                row["RowType"] = (int)it.RowType;
                ResultTable.Rows.Add(row);
            }
            // Tells the base report to read from ResultTable before its own recalculation runs.
            UseResultTable = true;
            return base.Recalculate();
        }
        /// <summary>
        /// Formats seconds with AGS.TimeSpanFormat. Negative values are formatted by magnitude with
        /// a leading minus, so -90 becomes "-" plus the text for 90; null gives an empty string.
        /// </summary>
        private string TimeSpanFormat(int? sec)
        {
            if (sec != null)
                return sec >= 0 ? AGS.TimeSpanFormat(sec.Value, true, false) : "-" + AGS.TimeSpanFormat(-sec.Value, true, false);
            return "";
        }

        /// <summary>
        /// One report line of any kind: a day, car-title head, total or empty separator. Times are
        /// in seconds. Public fields are set while filling, and the properties with private setters
        /// are derived only by Recalculate.
        /// </summary>
        internal class RowData
        {
            public RowData DaySummaryRow;
            public int? IdMo;
            public ERowType RowType;
            public DateTime? WrkDay;
            public string RowName { get; private set; }
            public double? Combustion;
            public int? TimeNorm;
            public int? WorkTimeMo;
            public double? FuelUsage;
            public double? FuelUsageNorm { get; private set; }
            public double? FuelDiff { get; private set; }
            public double? FuelDiffPercent { get; private set; }
            public double? FUsageKM;
            public double? FUsageHrs;
            public int? TimeDiff { get; private set; }
            public double? TimeDiffPercent { get; private set; }
            public int? IdleTime;
            public double? Distance;
            public int? EngineTime; 
            public double? FuelStart;
            public double? FuelStop;
            public byte? FuelCalc;

            /// <summary>
            /// Columns RowComparer can sort by.
            /// </summary>
            public enum ECol
            {
                RowName,
                Combustion,
                CombustionHrs,
                FUsageKM,
                FUsageHrs,
                FuelUsage,
                FuelUsageNorm,
                FuelDiff,
                FuelDiffPercent,
                TimeNorm,
                WorkTime,
                TimeDiff,
                TimeDiffPercent,
                IdleTime,
            };
            /// <summary>
            /// Norm fuel is Combustion × Distance / 100: 12 and 250 km give 30, so usage 33 gives
            /// FuelDiff 3 and 10 percent. TimeDiff is motion time minus norm: 32400 − 28800 = 3600,
            /// which is 12.5 percent. A null operand makes the result null, and a zero norm gives
            /// NaN or infinity, which Round turns into null.
            /// </summary>
            public void Recalculate()
            {
                FuelUsageNorm = Round(Combustion * (Distance / 100), 1);
                FuelUsage = Round(FuelUsage, 1);
                FuelDiff = FuelUsage - FuelUsageNorm;
                FuelDiffPercent = Round((FuelDiff * 100) / FuelUsageNorm, 1);

                TimeDiff = WorkTimeMo - TimeNorm;
                TimeDiffPercent = Round((TimeDiff * 100.0) / TimeNorm, 1);

                FUsageKM = Round(FUsageKM, 1);
                FUsageHrs = Round(FUsageHrs, 1);
                RowName = GetRowName();
            }

            /// <summary>
            /// Head and total rows show the vehicle name, day rows show the date in the current
            /// culture as "ddd dd.MM", and other rows such as EmptyRow show nothing.
            /// </summary>
            public string GetRowName()
            {
                switch (RowType)
                {
                    case ERowType.CarTitle:
                    case ERowType.TotalSumm:
                    case ERowType.DaySumm:
                        return GetMoName();
                    case ERowType.Day:
                        return WrkDay == null ? "" : WrkDay.Value.ToString("ddd dd.MM");
                }
                return "";
            }
            /// <summary>
            /// Looks up the name in the measure-object cache. If the cache comes back empty it is
            /// fetched again with the default refresh, and if GetItem throws it is fetched once
            /// more and retried; a second failure propagates.
            /// </summary>
            private string GetMoName()
            {
                if (IdMo != null)
                {
                    var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.Always) as MeasureObjectsCache;
                    if (cache == null)
                        return "";
                    if (cache.Items.Count == 0)
                    {
                        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                    }
                    MeasureObjectObj it = null;
                    try
                    {
                        it = cache.GetItem(IdMo.Value);
                    }
                    catch (Exception)
                    {
                        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                        it = cache.GetItem(IdMo.Value);
                    }

                    return string.Format("{0}", it.Name.Trim());
                }
                return "";
            }
            /// <summary>
            /// Null stays null, NaN and infinity become null, and other values are rounded with
            /// Math.Round's default midpoint rule.
            /// </summary>
            private double? Round(double? d, int decimals)
            {
                if (d == null)
                    return d;
                if (double.IsNaN(d.Value) || double.IsInfinity(d.Value))
                    return null;
                return Math.Round(d.Value, decimals);
            }
        }

        /// <summary>
        /// SummHead is set only when ReportSumamry is on; DaysHead and Rows are set only in day
        /// mode.
        /// </summary>
        internal class CarData
        {
            public RowData SummHead;
            public RowData DaysHead;
            public List<RowData> Rows;
        }

        /// <summary>
        /// Holds vehicles by measure-object id; Add throws ArgumentException on a repeated id, so
        /// the id list must not contain duplicates.
        /// </summary>
        internal class ReportData
        {
            private readonly Dictionary<int, CarData> mCars = new Dictionary<int, CarData>();

            public bool Days { get; set; }
            public bool Summary { get; set; }

            /// <summary>
            /// Yields total rows first, then one EmptyRow separator if day rows follow, then for
            /// each vehicle its car-title head and its day rows, in the dictionary's enumeration
            /// order.
            /// </summary>
            public IEnumerable<RowData> Rows
            {
                get
                {
                    if (Summary)
                    {
                        foreach (var it in mCars)
                            yield return it.Value.SummHead;
                        if (Days)
                            yield return new RowData { RowType = ERowType.EmptyRow };
                    }
                    if (Days)
                    {
                        foreach (var it in mCars)
                        {
                            yield return it.Value.DaysHead;
                            foreach (var day in it.Value.Rows)
                            {
                                yield return day;
                            }
                        }
                    }
                    yield break;
                }
            }

            internal void Clear()
            {
                mCars.Clear();
            }
            internal void Add(int id, CarData car)
            {
                mCars.Add(id, car);
            }


            /// <summary>
            /// Sorts report lines by one column while keeping row types grouped; the grouping
            /// results are never multiplied by sortOrderModifier, so only column comparisons change
            /// with direction.
            /// </summary>
            public class RowComparer : IComparer<RowData>
            {
                private readonly int sortOrderModifier;
                public readonly RowData.ECol Col;

                public RowComparer(RowData.ECol col, SortOrder order)
                {
                    Col = col;
                    // Ascending flips the column comparison by -1; any other order keeps it
                    // unchanged.
                    sortOrderModifier = order == SortOrder.Ascending ? -1 : 1;
                }

                /// <summary>
                /// Ranks by row type first: other types such as DaySumm come before everything,
                /// then car-title and day rows, then EmptyRow, then total rows. A car's day rows
                /// compare before its own title row, and vehicles are ordered by comparing their
                /// heads.
                /// </summary>
                public int Compare(RowData x, RowData y)
                {
                    switch (x.RowType)
                    {
                        case ERowType.EmptyRow:
                            if (y.RowType == ERowType.EmptyRow)
                                return 0;
                            if (y.RowType == ERowType.TotalSumm)
                                return -1;
                            return 1;
                        case ERowType.TotalSumm:
                            if (y.RowType == ERowType.TotalSumm)
                                return CompareCarCar(x, y);
                            return 1;
                        case ERowType.CarTitle:
                            switch (y.RowType)
                            {
                                case ERowType.EmptyRow:
                                case ERowType.TotalSumm:
                                    return -1;
                                case ERowType.CarTitle:
                                    return CompareCarCar(x, y);
                                case ERowType.Day:
                                    return CompareCarData(x, y);
                                default:
                                    return 1;
                            }
                        case ERowType.Day:
                            switch (y.RowType)
                            {
                                case ERowType.EmptyRow:
                                case ERowType.TotalSumm:
                                    return -1;
                                case ERowType.CarTitle:
                                    return -CompareCarData(y, x);
                                case ERowType.Day:
                                    return CompareDataData(x, y);
                                default:
                                    return 1;
                            }
                        default:
                            switch (y.RowType)
                            {
                                case ERowType.CarTitle:
                                case ERowType.EmptyRow:
                                case ERowType.TotalSumm:
                                case ERowType.Day:
                                    return -1;
                                default:
                                    return 0;
                            }
                    }
                }

                /// <summary>
                /// Compares only by the selected column; null sorts below any value. RowName
                /// compares rows of the same type only, and day rows by date. For the combustion
                /// columns, rows with different FuelCalc are split by whether they use
                /// EFuelCalc.Time. Unlisted columns return 0.
                /// </summary>
                private int CompareColData(RowData x, RowData y)
                {
                    int ret = 0;
                    switch (Col)
                    {
                        case RowData.ECol.RowName:
                            switch (x.RowType)
                            {
                                case ERowType.CarTitle:
                                    if (y.RowType == ERowType.CarTitle)
                                        ret = string.Compare(x.RowName, y.RowName);
                                    break;
                                case ERowType.TotalSumm:
                                    if (y.RowType == ERowType.TotalSumm)
                                        ret = string.Compare(x.RowName, y.RowName);
                                    break;
                                case ERowType.Day:
                                    if (y.RowType == ERowType.Day)
                                        ret = Nullable.Compare(x.WrkDay, y.WrkDay);
                                    break;
                            }
                            break;
                        case RowData.ECol.CombustionHrs:
                             if ((int?)x.FuelCalc == (int?)y.FuelCalc)
                                 ret = Nullable.Compare(x.Combustion, y.Combustion);
                             else
                                 ret = (int?)x.FuelCalc == (int?)Torlafen.DataTypes.EFuelCalc.Time ? 1 : -1;
                            break;
                        case RowData.ECol.Combustion:            
                            if ((int?)x.FuelCalc == (int?)y.FuelCalc)
                                ret = Nullable.Compare(x.Combustion, y.Combustion);
                            else
                                ret = (int?)x.FuelCalc != (int?)Torlafen.DataTypes.EFuelCalc.Time ? 1 : -1;
                            break;
                        case RowData.ECol.FUsageKM:
                            ret = Nullable.Compare(x.FUsageKM, y.FUsageKM);
                            break;
                        case RowData.ECol.FUsageHrs:
                            ret = Nullable.Compare(x.FUsageHrs, y.FUsageHrs);
                            break;
                        case RowData.ECol.FuelUsage:
                            ret = Nullable.Compare(x.FuelUsage, y.FuelUsage);
                            break;
                        case RowData.ECol.FuelUsageNorm:
                            ret = Nullable.Compare(x.FuelUsageNorm, y.FuelUsageNorm);
                            break;
                        case RowData.ECol.FuelDiff:
                            ret = Nullable.Compare(x.FuelDiff, y.FuelDiff);
                            break;
                        case RowData.ECol.FuelDiffPercent:
                            ret = Nullable.Compare(x.FuelDiffPercent, y.FuelDiffPercent);
                            break;
                        case RowData.ECol.TimeNorm:
                            ret = Nullable.Compare(x.TimeNorm, y.TimeNorm);
                            break;
                        case RowData.ECol.WorkTime:
                            ret = Nullable.Compare(x.WorkTimeMo, y.WorkTimeMo);
                            break;
                        case RowData.ECol.TimeDiff:
                            ret = Nullable.Compare(x.TimeDiff, y.TimeDiff);
                            break;
                        case RowData.ECol.TimeDiffPercent:
                            ret = Nullable.Compare(x.TimeDiffPercent, y.TimeDiffPercent);
                            break;
                        case RowData.ECol.IdleTime:
                            ret = Nullable.Compare(x.IdleTime, y.IdleTime);
                            break;

                        default:
                            return 0;
                    }

                    return ret * sortOrderModifier;
                }
                /// <summary>
                /// Ties break on IdMo so that different vehicles never compare equal; both rows
                /// must have IdMo set.
                /// </summary>
                private int CompareCarCar(RowData x, RowData y)
                {
                    var ret = CompareColData(x, y);
                    if (ret != 0)
                        return ret;
                    return x.IdMo.Value.CompareTo(y.IdMo.Value) * sortOrderModifier;
                }
                /// <summary>
                /// A day of the same vehicle always returns 1, whatever the direction; otherwise
                /// the title is compared with the day's own car-title head.
                /// </summary>
                private int CompareCarData(RowData car, RowData data)
                {
                    if (car.IdMo == data.IdMo)
                        return 1;
                    var ret = CompareColData(car, data.DaySummaryRow);
                    if (ret != 0)
                        return ret;
                    return car.IdMo.Value.CompareTo(data.IdMo.Value) * sortOrderModifier;
                }
                /// <summary>
                /// Orders days first by their vehicles' heads, then by the column, then by date.
                /// </summary>
                private int CompareDataData(RowData dataX, RowData dataY)
                {
                    int ret = CompareCarCar(dataX.DaySummaryRow, dataY.DaySummaryRow);
                    if (ret != 0)
                        return ret;

                    ret = CompareColData(dataX, dataY);
                    if (ret != 0)
                        return ret;

                    return Nullable.Compare(dataX.WrkDay, dataY.WrkDay) * sortOrderModifier;
                }
            }
        }

        private class CarValues
        {
            public int IdMo;
            public double? Combustion;
            public byte? FuelCalc;
            /// <summary>
            /// One row per fuel query window: the whole range, or one row per local day in day
            /// mode.
            /// </summary>
            public DataTable FuelUsageList;

            public DataTable WorkValueList; // Ignition
            public DataTable WorkEffectiveValueList; // EngineWorks
            public DataTable WorkMoList; // MotionStatus
        }

        #endregion
    }
}
