/*
 * Builds the per-day distance and cost report for one vehicle between the parameter dates.
 * ReadData must run first: it loads the vehicle's routes from the BradeZa service into
 * mRoutesList, ordered by start time. Recalculate then turns route endpoints into city names when
 * the maps module is loaded, and reads tagged expenses, km rates and the working-day calendar.
 * From these it produces one KmPolItemRow per day plus a closing total row in mMainList.
 * RecalcPrintTable copies that list into ResultTable, whose columns the constructor declares under
 * the same names as the row properties.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.MapInterface;
using Torlafen.Reports;
using Torlafen.Utils;
using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.MapControl;
using static Torlafen.Maps.MInf;

namespace Torlafen.Analisys
{
    public class KmPolDataSet : ReportDataSet
    {
        private KmPolParamsObj mParam;
        /// <summary>
        /// Day rows followed by the total row, rebuilt on each Recalculate.
        /// </summary>
        private List<KmPolItemRow> mMainList = new List<KmPolItemRow>();
        private List<KmPolRoute> mRoutesList = new List<KmPolRoute>();

        //=============================================
        public KmPolDataSet()
            : base()
        {
           // These names must match the keys RecalcPrintTable writes. RowType is stored as the int
           // value of ERowType.
           AddColumn(ResultTable, "DayStr", System.Type.GetType("System.String"));
           AddColumn(ResultTable, "RouteName", System.Type.GetType("System.String"));
           AddColumn(ResultTable, "TargetName", System.Type.GetType("System.String"));
           AddColumn(ResultTable, "Distance", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "KmRate", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "KmCost", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "Cost1", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "Cost2", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "Cost3", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "Cost4", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "CostAll", System.Type.GetType("System.Double"));
           AddColumn(ResultTable, "RowType", System.Type.GetType("System.Int32"));
        }

        internal List<KmPolItemRow> MainList
        {
            get
            {
                // Returns the live list rather than a copy, so changes made by callers show up in
                // the next RecalcPrintTable.
                return mMainList;
            }
        }
        //=================================================
         public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Stores a new KmPolParamsObj built from the value. Because of the cast, any other
                // IReportParameters type throws InvalidCastException.
                mParam = new KmPolParamsObj((KmPolParamsObj)value);
            }
        }
        //=========================================
        public override bool ReadData()
        {
            // Reset here; Recalculate adds one for each day row.
            RowsFetched = 0;
            AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.Vehicle);
            SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;
                var serv = BradeZa.BradeZa.CreateInstance(conn);

                var Routes = serv.GetVehicle(mParam.MOID).
                    GetRoutes(mParam.DateStart, mParam.DateStop,
                    BradeZa.VehicleEvent.EventLoadDetails.Basic); ;
                mRoutesList = new List<KmPolRoute>();
                // Sorting by start time is required by the day loop in Recalculate. That loop
                // skips routes starting before the day and stops at the first route ending after
                // it.
                foreach (var rt in Routes.OrderBy(x => x.StartTime))
                {
                    KmPolRoute okr = new KmPolRoute();
                    okr.IdEvent = rt.IdEvent;
                    okr.RouteStart = rt.StartTime;
                    okr.RouteStop = rt.StopTime;
                    okr.Distance = rt.Distance;
                    if (rt.StartLocation != null)
                    {
                        okr.LatitudeStart = rt.StartLocation.Latitude;
                        okr.LongitudeStart = rt.StartLocation.Longitude;
                    }
                    if (rt.StopLocation != null)
                    {
                        okr.LatitudeStop = rt.StopLocation.Latitude;
                        okr.LongitudeStop = rt.StopLocation.Longitude;
                    }
                    mRoutesList.Add(okr);
                }
            }
            catch (SqlException e)
            {
                // Only SqlException is caught: the user sees the localized error and false is
                // returned. Other exceptions propagate. In both cases the finally block unlocks
                // the connection.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]
                    + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }

            // Base processing runs only after the routes have been read.
            return base.ReadData();
        }

        //===========================================================
        public override bool Recalculate()
        {
            UseResultTable = true;
            //----------------------- 
            List<PositionPoint> pp = new List<PositionPoint>();
            // A missing coordinate is replaced by 361, which lies outside the range of any
            // latitude or longitude. CorectCoordinate then decides whether the point is used.
            double clatitude = -1; 
            double clongitude = -1;
            double latitude = -1;
            double longitude = -1;

            foreach (var km in mRoutesList)
            {
                if (km.LatitudeStart.HasValue) clatitude = km.LatitudeStart.Value;
                else clatitude = 361;
                if (km.LongitudeStart.HasValue) clongitude = km.LongitudeStart.Value;
                else clongitude = 361;
                if (km.LatitudeStop.HasValue) latitude = km.LatitudeStop.Value;
                else latitude = 361;
                if (km.LongitudeStop.HasValue) longitude = km.LongitudeStop.Value;
                else longitude = 361;
                // The start and then the stop of each route are tested, so pp lists the usable
                // points in route order.
                if (LonLat.CorectCoordinate(clongitude, clatitude))
                {
                    var pt = new PositionPoint(clongitude, clatitude);
                    pp.Add(pt);
                }
                if (LonLat.CorectCoordinate(longitude, latitude))
                {
                    var pt = new PositionPoint(longitude, latitude);
                    pp.Add(pt);
                }
            }

            // Without the maps module, StartName and StopName stay null. RouteName skips null
            // names, so routes then show no cities.
            if (AGS.IsMapsModuleLoaded)
            {
                RepsMapDS ds = new RepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());
                List<PointDescription> msgbuff = null;
                // Descriptions are read back by position: entry i is paired with the i-th point
                // put into pp.
                msgbuff = ds.DegeocodeKmPol(pp);
            
                int i = 0;
                // This loop repeats the exact tests of the first pass so that i advances once per
                // point that went into pp. Example: route 1 with a valid start and no stop, and
                // route 2 with both ends valid, give pp = [s1, s2, e2]. s1 takes entry 0, route
                // 1's stop becomes "", s2 takes entry 1 and e2 takes entry 2. Changing one pass
                // without the other shifts every later name.
                foreach (var km in mRoutesList)
                {
                    if (km.LatitudeStart.HasValue) clatitude = km.LatitudeStart.Value;
                    else clatitude = 361;
                    if (km.LongitudeStart.HasValue) clongitude = km.LongitudeStart.Value;
                    else clongitude = 361;
                    if (km.LatitudeStop.HasValue) latitude = km.LatitudeStop.Value;
                    else latitude = 361;
                    if (km.LongitudeStop.HasValue) longitude = km.LongitudeStop.Value;
                    else longitude = 361;

                    LonLat postart = new LonLat(clongitude, clatitude);
                    LonLat poststop = new LonLat(longitude, latitude);

                    if (LonLat.CorectCoordinate(clongitude, clatitude))
                    {
                        if (msgbuff != null)
                        {
                            PointDescription p = null;
                            // When msgbuff is shorter than pp, p stays null and GetName turns that
                            // into an empty name.
                            if(i<msgbuff.Count) 
                                p = msgbuff[i];
                            km.StartName = GetName(p);
                        }
                        i++;
                    }
                    else km.StartName = "";
                    if (LonLat.CorectCoordinate(longitude, latitude))
                    {
                        if (msgbuff != null)
                        {
                            PointDescription p = null;
                            if (i < msgbuff.Count) 
                                p = msgbuff[i];
                            km.StopName = GetName(p);
                        }
                        i++;
                    }
                    else km.StopName = "";
                }
            }

            //Odczyt wydatków z bazy danych
            List<ExpenseItem> Expenses = GetExpensesFromDB();

            //Odczyt stawek kilometrowych z bazy danych
            DateTime start = mParam.DateStart.ToLocalTime();
            DateTime stop = mParam.DateStop.ToLocalTime();
            // Rates are looked up below by the exact start of each day window. GetRates must
            // return a key for every such instant, or the dictionary indexer throws
            // KeyNotFoundException.
            Dictionary<DateTime, double> rates = KmRate.
                GetRates(start, stop, mParam.EngineCapacity);

            //calendar
            DayCalendar cal = new DayCalendar();
            // Indexed below by each row's Day, which is the same instant used for the rates. true
            // marks a working day for GetTarget.
            Dictionary<DateTime, bool> calendar =
                cal.CheckDays(mParam.DateStart.ToLocalTime(), 
                mParam.DateStop.ToLocalTime(),
                mParam.MOID, null, true);

            DateTime dstart = mParam.DateStart.ToLocalTime();
            DateTime dstop = mParam.DateStop.ToLocalTime();
            // The first window runs from the start time to the end of that day, or to DateStop if
            // that comes earlier.
            if(dstop>dstart.GetEndOfDay())
                dstop=dstart.GetEndOfDay();

            double daydistance = 0;

            mMainList.Clear();
            KmPolItemRow sum = new KmPolItemRow();

            // Each pass of this loop is one window and one row. A range from 14:00 on day 1 to
            // 09:00 on day 3 gives three rows: 14:00 to the end of day 1, all of day 2, and the
            // start of day 3 to 09:00. After that, dstart passes DateStop and the loop ends.
            while (dstart < mParam.DateStop.ToLocalTime())
            {
                daydistance = 0;
                KmPolItemRow oi = new KmPolItemRow();
                oi.Day = dstart;
                foreach (var ij in mRoutesList)
                {
                    // Routes are sorted by start, so earlier ones are skipped here and the first
                    // route ending after the window ends the scan.
                    if (ij.RouteStart < dstart)
                        continue;
                    if (ij.RouteStop > dstop)
                        break;

                    if (ij.Distance.HasValue)
                        daydistance += ij.Distance.Value;

                    oi.Cities.Add(ij.StartName);
                    oi.Cities.Add(ij.StopName);
                }
                // A day without driving shows an empty distance, but KmCost below becomes 0 rather
                // than null.
                oi.Distance = daydistance > 0? daydistance : new double?();
                oi.RowType = ERowType.Normal;
                oi.TargetType = oi.GetTarget(calendar[oi.Day.Value]);
                oi.KmRate = rates[dstart];
                // For example, a rate of 0.8 and 120 km give 96.
                oi.KmCost = oi.KmRate.Value * daydistance;

                // Each column sums only the expenses whose tags it selects. A hidden column stays
                // null.
                oi.Cost1 = GetCost(mParam.Col1, Expenses, dstart);
                oi.Cost2 = GetCost(mParam.Col2, Expenses, dstart);
                oi.Cost3 = GetCost(mParam.Col3, Expenses, dstart);
                oi.Cost4 = GetCost(mParam.Col4, Expenses, dstart);

                // Every day row is added into the total before it is stored.
                sum.AddOneToSum(oi);

                mMainList.Add(oi);
                ++RowsFetched;
                // Later windows start at midnight. dstop moves to the end of the next day and is
                // clamped to DateStop on the last day.
                dstart = dstart.AddDays(1).GetStartOfDay();
                dstop = dstop.AddDays(1).GetEndOfDay();
                if (dstop > mParam.DateStop.ToLocalTime())
                    dstop = mParam.DateStop.ToLocalTime();
            }

            //Na konier wiersz rozliczeniowy
            mMainList.Add(sum);

            //stworzenie ResultTable
            RecalcPrintTable();

            return true;
        }
        //=======================================================
        private List<ExpenseItem> GetExpensesFromDB()
        {
            List<ExpenseItem> lst = new List<ExpenseItem>();
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                // Joining expenses with their tag relations yields one row per tag for an expense
                // with several tags. DateStart and DateStop are passed unconverted, unlike the
                // local times used for the day windows.
                stmt.Append(" SELECT e.idExpense, e.date, e.cost, rel.idExpenseTag ");
                stmt.Append(" FROM FMVehicleExpenses e, RelExpenseTags rel ");
                stmt.Append(" WHERE rel.idExpense = e.idExpense AND  idVehicle = @idMeasureObject ");
                stmt.Append(" AND e.date >= @start  AND e.date <= @stop ");
                stmt.Append(" ORDER BY e.date ");
                stmt.AddParameter("@start", System.Data.SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", System.Data.SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", System.Data.SqlDbType.Int, mParam.MOID);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    ExpenseItem it = new ExpenseItem();
                    it.IdExpense = stmt.GetInt32(0);
                    it.Date = stmt.GetDateTime(1);
                    it.Cost = stmt.GetDouble(2, -1);
                    it.IdExpenseTag = stmt.GetInt32(3);
                    // Only expenses with a positive cost are kept.
                    if (it.Cost > 0)
                        lst.Add(it);
                }
                stmt.Close();
            }
            catch (SqlException e)
            {

                // On a database error the user is told and null is returned. GetCost then yields
                // null for every column.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]
                    + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                // Closes the statement and unlocks the connection whether or not the query failed.
                if (stmt != null)
                    stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }

            return lst;
        }
        //=============================================================
        private double? GetCost(CostColParams p, List<ExpenseItem> lst, DateTime t)
        {
            double? suma = null;
            // Returns null for a hidden column or when expenses could not be read.
            if (!p.Visible || lst == null)
                return suma;
            Dictionary<int, double> dct = new Dictionary<int, double>();
            foreach (var it in lst)
            {
                // The stored date is converted to local time before its calendar day is compared
                // with the row's day. An expense already taken under another tag of the same
                // column is ignored. For example, expense 5 costing 50, tagged 1 and 2 with both
                // tags in the column, adds 50 once.
                if (it.Date.ToLocalTime().Date == t.Date &&
                    p.TagsList.Contains(it.IdExpenseTag) && !dct.ContainsKey(it.IdExpense))
                {
                    dct.Add(it.IdExpense, it.Cost);
                }
            }
            foreach (double el in dct.Values)
            {
                // The sum stays null when nothing matched, so the cell is empty rather than 0.
                if (!suma.HasValue)
                    suma = 0;
                suma += el;
            }
            return suma;
        }
        //========================================================
        private string GetName(PointDescription p)
        {
            //obliczanie nazwy
            if (p == null)
                return "";

            // The result is the trimmed city name of the description; an empty name gives an empty
            // string.
            StringBuilder str = new StringBuilder();

            string delim = "";
            if (p.City.Name.Trim().Length == 0)
                delim = "";
            str.AppendFormat("{0}{1}", delim, p.City.Name.Trim());
            return str.ToString();
        }

        //======================================================
        public void RecalcPrintTable()
        {
            // Clears the rows and writes one row per list item, with the total last. Null values
            // become DBNull.Value so those cells stay empty.
            ResultTable.Clear();
            var buff = mMainList;
            foreach (var oi in buff)
            {
                DataRow row = ResultTable.NewRow();
                row["DayStr"] = oi.DayStr;
                row["RouteName"] = oi.RouteName;
                row["TargetName"] = oi.TargetName;
                row["Distance"] = oi.Distance.HasValue? oi.Distance: (object)DBNull.Value;
                row["KmRate"] = oi.KmRate.HasValue?oi.KmRate: (object)DBNull.Value;
                row["KmCost"] =oi.KmCost.HasValue? oi.KmCost: (object)DBNull.Value;
                row["Cost1"] = oi.Cost1.HasValue?oi.Cost1: (object)DBNull.Value;
                row["Cost2"] =oi.Cost2.HasValue? oi.Cost2: (object)DBNull.Value;
                row["Cost3"] = oi.Cost3.HasValue?oi.Cost3: (object)DBNull.Value;
                row["Cost4"] = oi.Cost4.HasValue?oi.Cost4: (object)DBNull.Value;
                row["CostAll"] = oi.CostAll.HasValue? oi.CostAll: (object)DBNull.Value;
                row["RowType"] = (int)oi.RowType;
                ResultTable.Rows.Add(row);
            }
        }

    }
}
