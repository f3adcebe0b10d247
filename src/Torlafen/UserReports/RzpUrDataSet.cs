/*
 * Builds a report of per-vehicle, per-local-day work time, odometer or motor-hour readings and
 * fuel figures, then arranges those rows into summary and daily sections for ResultTable. ReadData
 * must run first: for each vehicle id in the parameters it loads the period's routes, and
 * GetRoutesByDayForVehicle turns them into one row per local day. It merges in daily fuel figures
 * from GetFuelUsage and fuel fills from GetFuelDistrib, and the rows are collected in mDailyList.
 * Recalculate then sorts those rows, GroupData appends grouped rows to mMainList, and
 * RecalcPrintTable copies mMainList into ResultTable. Each query method takes AGS.SqlConn and
 * releases it through AGS.SqlConnMgr.Unlock in a finally block, and TimeReport gathers timings
 * that Recalculate reports at its end.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Reports;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;


using System.Windows.Forms;

using DevComponents.DotNetBar;

using FentaTo.Log;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RzpUrDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy of the report parameters made by the Parameters setter; every step reads
        /// period, vehicle list and section flags from it.
        /// </summary>
        RzpUrParamsObj mParam;

        public RzpUrDataSet() : base()
        {
            // These column names must match the ones RecalcPrintTable writes. WorkTime holds
            // seconds, as both ways of computing it in GetRoutesByDayForVehicle yield seconds.
            AddColumn(ResultTable, "IdMo", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MoName", Type.GetType("System.String"));
            AddColumn(ResultTable, "OrgUnit", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkDay", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "OdometerStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "OdometerStop", Type.GetType("System.Double"));

            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsagePH", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageKM", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTankFleet", Type.GetType("System.Double"));
        }

        /// <summary>
        /// mDailyList holds one row per vehicle per local day, filled by ReadData; mMainList holds
        /// the grouped rows in display order, appended by GroupData and emptied only in ReadData.
        /// </summary>
        List<RzpUrItemRow> mDailyList = new List<RzpUrItemRow>();
        List<RzpUrItemRow> mMainList = new List<RzpUrItemRow>();

        internal List<RzpUrItemRow> MainList { get { return mMainList; } }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a copy built by the RzpUrParamsObj copy constructor, so later changes to the
            // caller's object do not reach this data set; the cast throws if value is another
            // IReportParameters type.
            set { mParam = new RzpUrParamsObj((RzpUrParamsObj)value); }
        }

        Kernel.MethodMeasurement TimeReport = new Kernel.MethodMeasurement();

        /// <summary>
        /// Resets counters, both lists and the table, then gathers day rows for every vehicle. A
        /// null vehicle list returns false and an empty one returns true; neither of these early
        /// returns calls base.ReadData.
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = 0;
            mDailyList.Clear();
            mMainList.Clear();
            ResultTable.Clear();

            TimeReport.StartMeasure("RzpUr.ReadData");

            // Refreshed here because GetOrgUnitName later reads the org cache with NoAuto refresh.
            AGS.CacheMgr.RefreshCache(CardFiles.Vehicle);
            AGS.CacheMgr.RefreshCache(CardFiles.Orgs);
            
            System.Data.SqlClient.SqlConnection sqlConn = null;
            try
            {
                List<int> moIds = mParam.MOList;
                if (moIds == null)
                    return false;

                if (moIds.Count == 0)
                    return true;

                sqlConn = AGS.SqlConn;

                var bradeZa = BradeZa.BradeZa.CreateInstance(sqlConn);

                foreach (int idMO in moIds)
                {
                    IVehicle mo = bradeZa.GetVehicle(idMO);
                    // Sorting by StartTime lets GetRoutesByDayForVehicle take a day's first start
                    // and last stop with FirstOrDefault and LastOrDefault.
                    IList<IVehicleEvent> routes = mo.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.RouteProperties).OrderBy(x => x.StartTime).ToList();

                    IEnumerable<RzpUrItemRow> itemRows = GetRoutesByDayForVehicle(routes, mo);

                    // The latest fuelStop from the month before DateStart replaces the first day's
                    // FuelStart. First() relies on at least one day row, which exists only when
                    // DateStart is before DateStop.
                    double? fuelStop = GetFuelStopForPreviousDay(mo);
                    if (fuelStop != null)
                    {
                        itemRows.First().FuelStart = fuelStop;
                    }
                    mDailyList.AddRange(itemRows);

                    // Overwrites whatever GetFuelUsage added to RowsFetched, so progress counts
                    // day rows only.
                    RowsFetched = mDailyList.Count;
                    Tick(RowsFetched);
                }

                TimeReport.StopMeasure("RzpUr.ReadData");
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                // -1 marks the failed read; the finally block still unlocks the connection before
                // false is returned.
                RowsFetched = -1;
                Logs.Log(Logs.LogLevel.Error, x);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + x.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK,MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }

            return base.ReadData();
        }

        /// <summary>
        /// Asks GetFuelUsage for one row per local day from one month before DateStart up to one
        /// second before it. The loop keeps the last row, the latest day, so a DateStart of 1 March
        /// 00:00 yields the fuelStop of 28 February; with no rows the result is null.
        /// </summary>
        private double? GetFuelStopForPreviousDay(IVehicle vehicle)
        {
            DateTime start = mParam.DateStart.ToLocalTime().AddMonths(-1);
            DateTime end = mParam.DateStart.ToLocalTime().AddSeconds(-1);

            var dt = GetFuelUsage(vehicle.VehicleId, start, end);

            double? result = null;
            foreach(DataRow row in dt.Rows)
            {
                // Unboxing with (float) requires the column to arrive as a single-precision value;
                // Math.Round then keeps one decimal.
                result = Math.Round((float)row["fuelStop"], 1);
            }
            return result;
        }

        /// <summary>
        /// One positive fuel expense row of a vehicle, with its amount and timestamp.
        /// </summary>
        class FuelDistribItem
        {
            public int IdMO;
            public double Fuel;
            public DateTime Date;
        }

        /// <summary>
        /// Reads FMVehicleExpenses rows with idEType 1 and a positive value for one vehicle, with
        /// both time bounds inclusive and values rounded to one decimal in SQL. Rows come back in
        /// the order the server returns them.
        /// </summary>
        private IEnumerable<FuelDistribItem> GetFuelDistrib(int idMo, DateTime fromTime, DateTime toTime)
        {
            TimeReport.StartMeasure("FuelAllPol.GetFuelDistrib");

            System.Data.SqlClient.SqlConnection sqlConn = null;
            System.Data.SqlClient.SqlDataReader reader = null;
            List<FuelDistribItem> result = new List<FuelDistribItem>();

            try
            {
                sqlConn = AGS.SqlConn;

                System.Data.SqlClient.SqlCommand query = sqlConn.CreateCommand();
                query.CommandText =
                    " SELECT ROUND(ve.value, 1), ve.date " +
                    "  FROM FMVehicleExpenses ve" +
                    "  WHERE ve.idVehicle = @idMO" +
                    "    AND ve.date >= @start" +
                    "    AND ve.date <= @stop" +
                    "    AND ve.value > 0" +
                    "    AND ve.idEType = 1 ";

                query.Parameters.Add("@idMO", SqlDbType.Int).Value = idMo;
                query.Parameters.Add("@start", SqlDbType.DateTime).Value = fromTime;
                query.Parameters.Add("@stop", SqlDbType.DateTime).Value = toTime;

                reader = query.ExecuteReader();

                while (reader.Read())
                {
                    FuelDistribItem item = new FuelDistribItem();
                    item.IdMO = idMo;
                    item.Fuel = reader.GetDouble(0);
                    item.Date = reader.GetDateTime(1);
                    result.Add(item);
                }
                // Closing and nulling the reader here keeps the finally block from closing it
                // twice; after an exception the finally block closes it instead.
                reader.Close();
                reader = null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }

            TimeReport.StopMeasure("FuelAllPol.GetFuelDistrib");
            return result;
        }

        /// <summary>
        /// Produces one row per local day from DateStart to DateStop, even for days without routes.
        /// Only the first day can begin mid-day, because each later day starts at
        /// AddDays(1).GetStartOfDay(). Fuel usage and fills for the whole period are loaded once up
        /// front and matched to days by local date.
        /// </summary>
        private IEnumerable<RzpUrItemRow> GetRoutesByDayForVehicle(IEnumerable<IVehicleEvent> routes, IVehicle vehicle)
        {
            DateTime dateStartLocal = mParam.DateStart.ToLocalTime();
            DateTime dateStopLocal = mParam.DateStop.ToLocalTime();

            IList<RzpUrItemRow> result = new List<RzpUrItemRow>();
            var dtFuelUsage = GetFuelUsage(vehicle.VehicleId, dateStartLocal, dateStopLocal);
            IList<FuelDistribItem> fuelFill = GetFuelDistrib(vehicle.VehicleId, dateStartLocal, dateStopLocal).ToList();

            while (dateStartLocal < dateStopLocal)
            {
                DateTime dateEndLocal = dateStartLocal.GetEndOfDay();

                // Route times are compared in UTC against the day's bounds converted from local
                // time. A route belongs to the day it starts in, even if it ends after midnight.
                IList<IVehicleEvent> routesInDay =
                    routes.Where(r => r.StartTime >= dateStartLocal.ToUniversalTime() && r.StartTime < dateEndLocal.ToUniversalTime()).ToList();

                RzpUrItemRow result2 = new RzpUrItemRow(Kernel.ERowType.Info);
                result2.WorkDay = dateStartLocal.Date;
                // Both stay null on a day with no routes.
                result2.StartTime = routesInDay.FirstOrDefault()?.StartTime;
                result2.StopTime = routesInDay.LastOrDefault()?.StopTime;
                result2.IdMo = vehicle.VehicleId;
                result2.MoName = vehicle.Data.Name;
                result2.OrgUnit = GetOrgUnitName(vehicle.Data.IdOwner);

                // With a motor-hour counter the odometer columns hold motor hours and Distance
                // stays null. For example, readings of 1520.5 and 1523.0 give 2.5 h, so WorkTime
                // is 9000 s.
                if (vehicle.HasMotohoursCounter)
                {
                    result2.OdometerStart = vehicle.GetMotoHours(dateStartLocal.ToUniversalTime());
                    result2.OdometerStop = vehicle.GetMotoHours(dateEndLocal.ToUniversalTime());
                    double? diff = result2.OdometerStop - result2.OdometerStart;
                    var diffInSeconds = diff * 3600;
                    result2.WorkTime = (int)diffInSeconds.Value;
                }
                else
                {
                    // Without a motor-hour counter, Distance is the odometer difference over the
                    // day window and WorkTime is the sum of the day's route durations in whole
                    // seconds.
                    result2.OdometerStart = vehicle.GetOdometer(dateStartLocal.ToUniversalTime());
                    result2.OdometerStop = vehicle.GetOdometer(dateEndLocal.ToUniversalTime());
                    result2.Distance = result2.OdometerStop - result2.OdometerStart;
                    result2.WorkTime = routesInDay.Sum(x => (int)x.EventTime.TotalSeconds);
                }

                // WrkDay echoes the UTC @start of each daily query in GetFuelUsage, so converting
                // it back to a local date pairs it with this day; the first match wins.
                foreach (DataRow row in dtFuelUsage.Rows)
                {
                    if(((DateTime)row["WrkDay"]).ToLocalTime().Date == dateStartLocal.Date)
                    {
                        result2.FuelStart = Math.Round((float)row["fuelStart"], 1);
                        result2.FuelStop = Math.Round((float)row["fuelStop"], 1);
                        result2.FuelUsage = Math.Round((float)row["fuelUsage"], 1);
                        // Unlike the other three fuel values, FuelTank is not rounded.
                        result2.FuelTank = (float)row["fuelTank"];
                        break;
                    }
                }

                // Sums the day's fills. FuelTankFleet stays null on days without fills, so the
                // summary rows skip those days.
                double fuelSum = fuelFill.Where(x => x.Date.ToLocalTime().Date == dateStartLocal.Date).Sum(x => x.Fuel);
                if(fuelSum > 0)
                    result2.FuelTankFleet = fuelSum;

                result.Add(result2);
                
                dateStartLocal = dateStartLocal.AddDays(1).GetStartOfDay();
            }

            return result;
        }

        /// <summary>
        /// Runs the fuelUsage table function once per local day, reusing one prepared statement and
        /// changing only its parameters. Each run loads at most one row, and the sign of fuelUsage
        /// is flipped. For example, t1 = 3 May 08:00 and t2 = 5 May 12:00 give the windows 3 May
        /// 08:00 to end of 3 May, all of 4 May, and 5 May 00:00 to 12:00. If t1 is not before t2,
        /// the table comes back empty.
        /// </summary>
        private DataTable GetFuelUsage(int idMO, DateTime t1, DateTime t2)
        {
            // Keeps the requested end, because t2 is reused as the end of each day window.
            DateTime orgT2 = t2;
            var result = new DataTable();
            DBTools.SqlStmt query = null;
            System.Data.SqlClient.SqlConnection sqlConn = AGS.SqlConn;
            try
            {
                query = new DBTools.SqlStmt(sqlConn);
                query.InitQuery();

                query.Append(" SELECT @start AS WrkDay, fu.fuelStart, fu.fuelStop, (fu.fuelUsage * -1) AS fuelUsage, fu.fuelTank ");
                query.Append("   FROM fuelUsage(NULL, @idMeasureObj, @start, @stop, 0) fu ");

                // Clips the first window to the end of t1's day.
                if(t2 > t1.GetEndOfDay())
                {
                    t2 = t1.GetEndOfDay();
                }

                query.AddParameter("@start", SqlDbType.DateTime, t1.ToUniversalTime());
                query.AddParameter("@stop", SqlDbType.DateTime, t2.ToUniversalTime());
                query.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
                query.PrepareQuery();

                while (t1 < orgT2.ToLocalTime())
                {
                    query.SetValue("@start", t1.ToUniversalTime());
                    query.SetValue("@stop", t2.ToUniversalTime());
                    result.Load(query.Execute(System.Data.CommandBehavior.SingleRow));

                    t1 = t1.AddDays(1).GetStartOfDay();
                    t2 = t2.AddDays(1).GetEndOfDay();
                    // Clips the last window to the requested end.
                    if (t2 > orgT2.ToLocalTime())
                        t2 = orgT2.ToLocalTime();
                }

                RowsFetched += result.Rows.Count;

                query.Close();
                query = null;

                return result;
            }
            finally
            {
                if (query != null)
                    query.Close();

                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }
        }

        /// <summary>
        /// Returns the cached org unit's name, or an empty string when the id is not in the cache.
        /// </summary>
        private string GetOrgUnitName(int idOrgUnit)
        {
            OrgUnitObj myOrg = (AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Orgs, FentaTo.CacheRefreshType.NoAuto) as OrgUnitCache).TryGetItem(idOrgUnit);

            if (myOrg != null)
                return myOrg.Name;

            return string.Empty;
        }

        /// <summary>
        /// Filters the rows of the result table (an empty filter keeps every row).
        /// </summary>
        internal void SetKeysAndFilter(string filter)
        {
            // Only the DefaultView is filtered; ResultTable.Rows still holds every row, and
            // RecalcPrintTable does not reset the filter.
            ResultTable.DefaultView.RowFilter = filter;
        }

        /// <summary>
        /// Relies on ReadData having filled mDailyList. TimeReport.Report prints the timings
        /// gathered since the report started.
        /// </summary>
        public override bool Recalculate()
        {
            // The sort order comes from RzpUrItemRow and decides the order of day rows inside each
            // vehicle's daily block.
            mDailyList.Sort();

            GroupData();
            RecalcPrintTable();

            UseResultTable = true;
            TimeReport.Report();
            return true;
        }

        /// <summary>
        /// Rebuilds ResultTable from mMainList, turning every null value into DBNull. Start and
        /// stop times are stored in UTC and converted to local here, while WorkDay is already a
        /// local date.
        /// </summary>
        public void RecalcPrintTable()
        {
            TimeReport.StartMeasure("RzpUr.RecalcPrintTable");
           
            ResultTable.Clear();

            foreach (RzpUrItemRow item in mMainList)
            {
                DataRow row = ResultTable.NewRow();

                row["IdMo"] = item.IdMo;
                row["RowType"] = (int)item.RowType;
                row["MoName"] = item.MoName;
                row["OrgUnit"] = item.OrgUnit;
                row["WorkDay"] = item.WorkDay == null ? System.DBNull.Value : (object)item.WorkDay;
                row["StartTime"] = item.StartTime == null ? System.DBNull.Value : (object)item.StartTime.Value.ToLocalTime();
                row["StopTime"] = item.StopTime == null ? System.DBNull.Value : (object)item.StopTime.Value.ToLocalTime();
                row["WorkTime"] = item.WorkTime == null ? System.DBNull.Value : (object)item.WorkTime;
                
                row["OdometerStart"] = item.OdometerStart == null ? System.DBNull.Value : (object)item.OdometerStart;
                row["OdometerStop"] = item.OdometerStop == null ? System.DBNull.Value : (object)item.OdometerStop;

                row["Distance"] = item.Distance == null ? System.DBNull.Value : (object)item.Distance;
                row["FuelStart"] = item.FuelStart == null ? System.DBNull.Value : (object)item.FuelStart;
                row["FuelStop"] = item.FuelStop == null ? System.DBNull.Value : (object)item.FuelStop;
                row["FuelUsage"] = item.FuelUsage == null ? System.DBNull.Value : (object)item.FuelUsage;
                row["FuelUsagePH"] = item.FuelUsagePH == null ? System.DBNull.Value : (object)item.FuelUsagePH;
                row["FuelUsageKM"] = item.FuelUsageKM == null ? System.DBNull.Value : (object)item.FuelUsageKM;

                row["FuelTank"] = item.FuelTank == null ? System.DBNull.Value : (object)item.FuelTank;
                row["FuelTankFleet"] = item.FuelTankFleet == null ? System.DBNull.Value : (object)item.FuelTankFleet;

                ResultTable.Rows.Add(row);
            }
            
            TimeReport.StopMeasure("RzpUr.RecalcPrintTable");
        }

        /// <summary>
        /// With SummaryRep set, it adds one Info row per vehicle in MOList order, then one TotalMo
        /// row for all vehicles. With DailyRep set, it adds for each vehicle a blank separator row,
        /// its day rows and a TotalMo row. With both flags off, mMainList stays empty.
        /// </summary>
        private void GroupData()
        {
            TimeReport.StartMeasure("RzpUr.GroupData");

            if (mParam.SummaryRep)
            {
                foreach (int idMO in mParam.MOList)
                {
                    List<RzpUrItemRow> routesForOneMO = mDailyList.FindAll(m => m.IdMo == idMO);
                    
                    mMainList.Add(CreateSummaryRowForMO(routesForOneMO, Torlafen.Kernel.ERowType.Info, true));
                }
                mMainList.Add(CreateSummaryRowForAllMO(mDailyList));
            }

            if (mParam.DailyRep)
            {
                foreach (int idMO in mParam.MOList)
                {
                    mMainList.Add(CreateEmptyRow());
                    List<RzpUrItemRow> routesForOneMO = mDailyList.FindAll(m => m.IdMo == idMO);
                    mMainList.AddRange(routesForOneMO);
                    mMainList.Add(CreateSummaryRowForMO(routesForOneMO, Torlafen.Kernel.ERowType.TotalMo, false));
                }
            }
            
            TimeReport.StopMeasure("RzpUr.GroupData");
        }

        /// <summary>
        /// Folds a vehicle's day rows into one row. It sums WorkTime, Distance, FuelUsage, FuelTank
        /// and FuelTankFleet, skipping nulls. OdometerStart takes the smallest value and
        /// OdometerStop the largest, FuelStart the first non-null value and FuelStop the last
        /// non-null one. For example, days with fuel 40.0→35.2 and 35.2→30.1 and usage 4.8 and 5.1
        /// give 40.0→30.1 and usage 9.9. An empty list leaves every value null.
        /// </summary>
        private RzpUrItemRow CreateSummaryRowForMO(List<RzpUrItemRow> itemsForMO, Torlafen.Kernel.ERowType rowType, bool withMOName)
        {
            RzpUrItemRow result = new RzpUrItemRow(rowType);

            foreach (RzpUrItemRow row in itemsForMO)
            {
                // Name and org unit are copied only for summary-section rows; the daily block's
                // total row leaves them empty.
                if (withMOName)
                {
                    result.MoName = row.MoName;
                    result.OrgUnit = row.OrgUnit;
                }

                if (row.WorkTime != null)
                {
                    result.WorkTime = result.WorkTime == null ? row.WorkTime :
                        result.WorkTime + row.WorkTime;
                }

                // The null test on result lets the first row seed the value, even a null one, so a
                // later non-null row can still replace it.
                if (result.OdometerStart == null || 
                    (row.OdometerStart != null && row.OdometerStart < result.OdometerStart))
                {
                    result.OdometerStart = row.OdometerStart;
                }

                if (result.OdometerStop == null || 
                    (row.OdometerStop != null && row.OdometerStop > result.OdometerStop))
                {
                    result.OdometerStop = row.OdometerStop;
                }

                if (row.Distance != null)
                {
                    result.Distance = result.Distance == null ? row.Distance :
                        result.Distance + row.Distance;
                }

                if (result.FuelStart == null)
                {
                    result.FuelStart = row.FuelStart;
                }

                if (row.FuelStop != null)
                {
                    result.FuelStop = row.FuelStop;
                }

                if (row.FuelUsage != null)
                {
                    result.FuelUsage = result.FuelUsage == null ? row.FuelUsage :
                        result.FuelUsage + row.FuelUsage;
                }

                if (row.FuelTank != null)
                {
                    result.FuelTank = result.FuelTank == null ? row.FuelTank :
                        result.FuelTank + row.FuelTank;
                }

                if (row.FuelTankFleet != null)
                {
                    result.FuelTankFleet = result.FuelTankFleet == null ? row.FuelTankFleet :
                        result.FuelTankFleet + row.FuelTankFleet;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Sums only WorkTime, Distance, FuelUsage, FuelTank and FuelTankFleet across all day rows,
        /// skipping nulls. Odometer, fuel start and stop and names stay null in the all-vehicle
        /// total.
        /// </summary>
        private RzpUrItemRow CreateSummaryRowForAllMO(List<RzpUrItemRow> itemsForAllMO)
        {
            RzpUrItemRow result = new RzpUrItemRow(Torlafen.Kernel.ERowType.TotalMo);

            foreach (RzpUrItemRow row in itemsForAllMO)
            {
                if (row.WorkTime != null)
                {
                    result.WorkTime = result.WorkTime == null ? row.WorkTime :
                        result.WorkTime + row.WorkTime;
                }

                result.Distance = row.Distance != null ?
                    (result.Distance == null ? row.Distance :
                        result.Distance + row.Distance)
                        : result.Distance;

                result.FuelUsage = row.FuelUsage != null ?
                    (result.FuelUsage == null ? row.FuelUsage :
                        result.FuelUsage + row.FuelUsage)
                        : result.FuelUsage;

                result.FuelTank = row.FuelTank != null ?
                    (result.FuelTank == null ? row.FuelTank :
                        result.FuelTank + row.FuelTank)
                        : result.FuelTank;

                result.FuelTankFleet = row.FuelTankFleet != null ?
                    (result.FuelTankFleet == null ? row.FuelTankFleet :
                        result.FuelTankFleet + row.FuelTankFleet)
                        : result.FuelTankFleet;
            }
            return result;
        }

        /// <summary>
        /// Blank Detail row that GroupData puts before each vehicle's daily block; its other fields
        /// keep the defaults of RzpUrItemRow's parameterless constructor, so its nullable values
        /// print as DBNull.
        /// </summary>
        private RzpUrItemRow CreateEmptyRow()
        {
            RzpUrItemRow item = new RzpUrItemRow();
            item.RowType = Kernel.ERowType.Detail;
            return item;
        }

    }
}
