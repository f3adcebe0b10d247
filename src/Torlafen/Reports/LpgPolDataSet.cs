/*
 * Builds a report of how each measured object's working time and route length split between LPG
 * and PB, day by day and optionally summarised. LPG and PB are the user-defined aggregates found
 * by name. ReadData loads the work, LPG and PB events that overlap the report window, clipped to
 * it and ordered by object and start, and passes them to ConvertData. ConvertData groups the
 * events by object and trims PB and LPG intervals to the work routes with CorrectPB and
 * CorrectLPG. It then fills injector fuel for PB rows through one prepared query and appends a
 * Device row, one row per local day and a Total row for each object to mMainList. InsertSummary
 * may then put per-object and grand totals in front, and RecalcPrintTable copies mMainList into
 * ResultTable in list order.
 */
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using FentaTo.Log;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    // ***********************************************************************
    public class LpgPolDataSet: ReportDataSet
    {
        /// <summary>
        /// Copy of the parameters made by the Parameters setter; ReadData, ConvertData and
        /// InsertSummary read it, so it must be set before ReadData runs.
        /// </summary>
        LpgPolParamsObj mParam;
        /// <summary>
        /// Rows in display order: ConvertData rebuilds it, InsertSummary may prepend or replace
        /// rows, and RecalcPrintTable turns each item into one ResultTable row.
        /// </summary>
        List<LpgPolItemRow> mMainList = new List<LpgPolItemRow>();

        // *******************************************************************
        public LpgPolDataSet()
        {
            // These column names must match the keys RecalcPrintTable writes; times are whole
            // seconds and lengths are doubles, as ConvertData computes them.
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WorkTimeLPG", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WorkTimePB", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WorkTimeEffective", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLenLPG", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLenPB", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesLenEffective", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsedFromInjectors", Type.GetType("System.Double"));
        }

        // *******************************************************************
        internal List<LpgPolItemRow> MainList
        {
            get
            {
                // Returns the live list, not a copy, so callers see and can change the rows
                // RecalcPrintTable prints.
                return mMainList;
            }
        }
        // ***************************************************************************************
        void ConvertData(List<Lpg1Tmp> lst)
        {
            // Grouping relies on the rows arriving sorted by object, as ReadData's ORDER BY gives
            // them: a new list starts whenever IdMo changes, so an object that reappeared after
            // another would make dict.Add throw on the repeated key.
            Dictionary<int, List<Lpg1Tmp>> dict = new Dictionary<int, List<Lpg1Tmp>>();
            List<Lpg1Tmp> rows4Mo = null;

            int idMo = -1;

            foreach (Lpg1Tmp itm in lst)
            {
                if (idMo != itm.IdMo)
                {
                    rows4Mo = new List<Lpg1Tmp>();
                    dict.Add(itm.IdMo, rows4Mo);
                }
                idMo = itm.IdMo;
                rows4Mo.Add(itm);
            }

            // PB goes first: CorrectPB numbers every row and replaces PB rows by per-route pieces,
            // then CorrectLPG trims LPG rows in place.
            CorrectPB(ref dict);
            CorrectLPG(ref dict);

            // предварительно загрузка данных по расходы топлива на форсунках
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                // The counter grows with fuel used, so MAX minus MIN of its values inside a window
                // gives the amount used in it; GetInjectorsFuel reruns this one prepared statement
                // with new values for every PB row.
                stmt.Append(" SELECT (MAX(v.value)- MIN(v.value)) AS UsedFuel  FROM dbo.ValuesFuel v   ");
                stmt.Append(" WHERE v.time BETWEEN @start and @stop AND v.idParameter = @idParam ");

                stmt.AddParameter("@start", SqlDbType.DateTime);
                stmt.AddParameter("@stop", SqlDbType.DateTime);
                stmt.AddParameter("@idParam", SqlDbType.Int);
                stmt.PrepareQuery();

                // Rebuilt from scratch on each call; if a SqlException is thrown before this point
                // the previous rows stay in the list.
                mMainList.Clear();

                foreach (int number in dict.Keys)
                {
                    // An index of zero or less, as FindFuelUsedParam returns -1 when nothing
                    // matches, skips the query and leaves FuelInjectors of the PB rows at 0.
                    int idParIF = FindFuelUsedParam(number);
                    if (idParIF > 0) LoadFuelInjectors(ref dict, number, idParIF, stmt); 

                    LpgPolItemRow itm4Summary = new LpgPolItemRow();
                    itm4Summary.RowType = ERowType.Device;
                    itm4Summary.IdMo = number;
                    mMainList.Add(itm4Summary);

                    // Day boundaries are worked out in local time and turned back to UTC to
                    // compare with the event times; the first day runs from the window's start to
                    // the end of that local day or to DateStop, whichever is earlier.
                    DateTime date = mParam.DateStart.ToLocalTime();
                    DateTime dend = mParam.DateStop.ToLocalTime();
                    if (dend > DateUtilities.GetEndOfDay(date)) dend = DateUtilities.GetEndOfDay(date);

                    LpgPolItemRow itm = new LpgPolItemRow();
                    itm.RowType = ERowType.Total;
                    itm.IdMo = number;

                    // Example: a window from 10:00 on one day to 08:00 two days later gives three
                    // day rows: 10:00 to the end of day one, all of day two, and the start of day
                    // three to 08:00.
                    while (date < mParam.DateStop.ToLocalTime())
                    {
                        DateTime start = date.ToUniversalTime();
                        DateTime stop = dend.ToUniversalTime();
                        LpgPolItemRow itm3 = new LpgPolItemRow();
                        itm3.Day = date;
                        itm3.IdMo = number;

                        foreach (Lpg1Tmp itm2 in dict[number])
                        {
                            // An event belongs to the day in which it starts, and its whole
                            // duration and distance count there even if it runs past that day's
                            // end.
                            if (itm2.RouteStart < start || itm2.RouteStart >= stop) continue;

                            // Only LPG rows add to RoutesLenLPG, only PB rows add PB time and
                            // injector fuel, and Route (work) rows give the total time and length
                            // that the percentages below are measured against.
                            switch (itm2.RowType)
                            {
                                case RowDataType.LPG:
                                    if (!itm3.WorkTimeLPG.HasValue) itm3.WorkTimeLPG = 0;
                                    // The cast to int drops fractions of a second from each
                                    // interval before it is added.
                                    itm3.WorkTimeLPG += (int)(itm2.RouteStop - itm2.RouteStart).TotalSeconds;

                                    if (!itm3.RoutesLenLPG.HasValue) itm3.RoutesLenLPG = 0.0;
                                    itm3.RoutesLenLPG += itm2.Distance;
                                    break;

                                case RowDataType.PB:
                                    if (!itm3.WorkTimePB.HasValue) itm3.WorkTimePB = 0;
                                    itm3.WorkTimePB += (int)(itm2.RouteStop - itm2.RouteStart).TotalSeconds;

                                    if (!itm3.FuelUsedFromInjectors.HasValue) itm3.FuelUsedFromInjectors = 0.0;
                                    itm3.FuelUsedFromInjectors += itm2.FuelInjectors;
                                    break;

                                case RowDataType.Route:
                                    if (!itm3.RoutesLen.HasValue) itm3.RoutesLen = 0.0;
                                    if (!itm3.WorkTime.HasValue) itm3.WorkTime = 0;
                                    itm3.WorkTime += (int)(itm2.RouteStop - itm2.RouteStart).TotalSeconds;
                                    itm3.RoutesLen += itm2.Distance;
                                    break;
                            }
                        }

                        // PB length is not summed from PB rows but taken as total length minus LPG
                        // length, floored at zero; for example 120.0 km in total with 80.5 km on
                        // LPG gives 39.5 km on PB.
                        if (itm3.RoutesLen.HasValue)
                        {
                            double valueLen = (itm3.RoutesLenLPG.HasValue) ? itm3.RoutesLenLPG.Value : 0.0;
                            if (!itm3.RoutesLenPB.HasValue) itm3.RoutesLenPB = 0.0;
                            itm3.RoutesLenPB = itm3.RoutesLen - valueLen;
                            if (itm3.RoutesLenPB < 0) itm3.RoutesLenPB = 0.0;
                        }

                        // Share of working time spent on LPG in percent, capped at 100; for
                        // example 2700 s on LPG out of 3600 s of work gives 75.0. Without work
                        // time or LPG time it stays null.
                        if (itm3.WorkTime.HasValue && itm3.WorkTimeLPG.HasValue &&
                            itm3.WorkTime > 0)
                            itm3.WorkTimeEffective = (double)itm3.WorkTimeLPG.Value * 100.0 /(double) itm3.WorkTime.Value;
                        if (itm3.WorkTimeEffective > 100) itm3.WorkTimeEffective = 100.0;

                        // Lifted nullable arithmetic: with no LPG length the result is null, not
                        // zero, and a null RoutesLen fails the > 0 test; 80.5 km of 120.0 km gives
                        // about 67.08.
                        if (itm3.RoutesLen > 0)
                            itm3.RoutesLenEffective = ((itm3.RoutesLenLPG * 100.0 / itm3.RoutesLen));
                        if (itm3.RoutesLenEffective > 100) itm3.RoutesLenEffective = 100.0;

                        // Every day in the window gets a row, even one with no events, whose
                        // fields then stay null.
                        mMainList.Add(itm3);
                        itm.AddOneToSum(itm3);

                        // The next day starts at local midnight, and its end is clamped to
                        // DateStop so that the last day stops at the window's end.
                        date = DateUtilities.GetStartOfDay(date.AddDays(1));

                        dend = DateUtilities.GetEndOfDay(dend.AddDays(1));
                        if (dend > mParam.DateStop.ToLocalTime()) dend = mParam.DateStop.ToLocalTime();
                    }

                    // The Total row appended after the days carries this object's daily sums;
                    // InsertSummary later reads these rows.
                    mMainList.Add(itm);
                } // foreach

                stmt.Close();
            }
            catch (SqlException ex)
            {
                // The error is logged and not rethrown, so ReadData goes on with whatever rows
                // reached mMainList before the failure.
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        // ***************************************************************************************
        void InsertSummary()
        {
            // Grand total over all objects, summed from the copies of each object's Total row.
            LpgPolItemRow itmTotal = new LpgPolItemRow();
            List<LpgPolItemRow> lst = new List<LpgPolItemRow>();

            foreach (LpgPolItemRow itm in mMainList)
            {
                // Only the per-object Total rows that ConvertData appends after each object's days
                // feed the summary.
                if (itm.RowType != ERowType.Total) continue;

                // The row is copied so that changing its type does not change the Total row that
                // stays in the daily list.
                LpgPolItemRow itmx = itm.Copy();
                itmx.RowType = ERowType.TotalMo;
                lst.Add(itmx);
                itmTotal.AddOneToSum(itmx);
            }

            // The head of the list becomes one TotalMo row per object in object order, then the
            // grand total, then a TotalSeparator row for daily reports.
            lst.Add(itmTotal);

            if (mParam.DailyRep) // ставим строку суммы
            {
                LpgPolItemRow itmSum = new LpgPolItemRow();
                itmSum.RowType = ERowType.TotalSeparator;
                lst.Add(itmSum);
            }

            // Without a daily report the Device, day and Total rows are dropped and only the
            // summary remains; with one, the summary goes in front of them.
            if (!mParam.DailyRep) mMainList.Clear();
            mMainList.InsertRange(0, lst);
        }

        // ***************************************************************************************
        void CorrectPB(ref Dictionary<int, List<Lpg1Tmp>> dict)
        {
            // gId numbers rows across all objects, so Ids stay unique in the whole dictionary;
            // isInRoute is reset for each row and set by any overlap with a Route row.
            bool isInRoute = false;
            int gId = 0;

            List<Lpg1Tmp> addItms = new List<Lpg1Tmp>();

            foreach (int idMo in dict.Keys)
            {
                addItms.Clear();

                foreach (Lpg1Tmp itmPE in dict[idMo])
                {
                    // Every row gets an Id, not only PB rows; copies keep it, which links each
                    // copy to its original in the removal below.
                    itmPE.Id = ++gId;
                    isInRoute = false;

                    if (itmPE.RowType != RowDataType.PB) continue;

                    // A PB row is split into one copy per overlapping Route row, each clipped to
                    // that route; for example PB 10:00–12:00 with routes 09:00–10:30 and
                    // 11:00–13:00 gives copies 10:00–10:30 and 11:00–12:00.
                    foreach (Lpg1Tmp itmRoute in dict[idMo])
                    {
                        if (itmRoute.RowType != RowDataType.Route) continue;
                        // Intervals that only touch, one ending when the other starts, do not
                        // count as overlapping.
                        if (itmPE.RouteStart >= itmRoute.RouteStop || itmPE.RouteStop <= itmRoute.RouteStart) continue;

                        Lpg1Tmp itmNew = itmPE.Copy();
                        if (itmPE.RouteStart <= itmRoute.RouteStart)
                        {
                            itmNew.RouteStart = itmRoute.RouteStart;
                            isInRoute = true;
                        }
                        if (itmPE.RouteStop >= itmRoute.RouteStop)
                        {
                            itmNew.RouteStop = itmRoute.RouteStop;
                            isInRoute = true;
                        }

                        if (itmPE.RouteStart >= itmRoute.RouteStart &&
                            itmPE.RouteStop <= itmRoute.RouteStop) isInRoute = true;

                        if (isInRoute == true) addItms.Add(itmNew);

                    }

                    // A PB row outside every route is kept but shrunk to zero length, so it adds
                    // no time in ConvertData; a row that produced copies is removed below instead.
                    if (!isInRoute) itmPE.RouteStop = itmPE.RouteStart;
                }
                
                // удаляем строки целиком находящиеся на ПУ простоях
                List<Lpg1Tmp> lst = dict[idMo];
                // Removing by index needs i-- so that the row moving into slot i is not skipped;
                // the copies are not yet in lst, so they are never matched here.
                for (int i = 0; i < lst.Count; i++)
                {
                    int Id = lst[i].Id;
                    if ( addItms. Exists ( l => l.Id == Id ) )
                    {
                        lst.RemoveAt(i);
                        i--;
                    }
                }
                
                // Copies go to the end, so the list is no longer sorted by start; ConvertData
                // picks rows per day by start time, so this order does not affect its sums.
                lst.AddRange(addItms);
            }

        }
        
        // ***************************************************************************************
        void CorrectLPG(ref Dictionary<int, List<Lpg1Tmp>> dict)
        {
            bool isInRoute = false;
            foreach (int idMo in dict.Keys)
            {
                foreach (Lpg1Tmp itmPE in dict[idMo])
                {
                    isInRoute = false;

                    if (itmPE.RowType != RowDataType.LPG) continue;

                    // LPG rows are clipped in place, not copied, so each overlapping route narrows
                    // the same interval in list order; LPG 10:00–12:00 with routes 09:00–10:30
                    // then 11:00–13:00 ends as 10:00–10:30, since after the first clip it no
                    // longer reaches the second route.
                    foreach (Lpg1Tmp itmRoute in dict[idMo])
                    {
                        if (itmRoute.RowType != RowDataType.Route) continue;
                        if (itmPE.RouteStart >= itmRoute.RouteStop || itmPE.RouteStop <= itmRoute.RouteStart) continue;

                        if (itmPE.RouteStart <= itmRoute.RouteStart)
                        {
                            itmPE.RouteStart = itmRoute.RouteStart;
                            isInRoute = true;
                        }
                        if (itmPE.RouteStop >= itmRoute.RouteStop)
                        {
                            itmPE.RouteStop = itmRoute.RouteStop;
                            isInRoute = true;
                        }

                        if (itmPE.RouteStart >= itmRoute.RouteStart &&
                            itmPE.RouteStop <= itmRoute.RouteStop) isInRoute = true;
                    }

                    // An LPG row with no overlapping route is kept with zero length, so it adds no
                    // LPG time.
                    if (!isInRoute) itmPE.RouteStop = itmPE.RouteStart;
                }
            }
        }

        /// <summary>
        /// загрузка данных по расходам топлива на форсунках
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="idMo"></param>
        /// <param name="idParIF"></param>
        void LoadFuelInjectors(ref Dictionary<int, List<Lpg1Tmp>> dict, int idMo, int idParIF, SqlStmt stmt)
        {
            // Runs after CorrectPB, so fuel is measured once per clipped PB piece rather than over
            // the whole PB event.
            foreach (Lpg1Tmp itmPE in dict[idMo])
            {
                 if (itmPE.RowType != RowDataType.PB) continue;

                // получаем расход топлива по одному рейсу
                double? usedFuel = GetInjectorsFuel(itmPE.RouteStart, itmPE.RouteStop, idParIF, stmt);
                // A missing, null or non-positive reading is stored as 0.0.
                itmPE.FuelInjectors = (usedFuel != null) ? (double)usedFuel : 0.0;
            }
        }

        public override bool ReadData()
        {
            RowsFetched = 0;
            AGS.CacheMgr.RefreshCache(CardFiles.Events);
            List<int> idMo_lst = mParam.GetMOListFiltrByTags();
            // A null object list is a failure; an empty one is a success with no rows, returned
            // without calling base.ReadData.
            if (idMo_lst == null) return false;
            if (idMo_lst.Count == 0) return true;
            // The ids are written into the IN list of the SQL text; an empty string ends the read
            // as a failure.
            string moIds = mParam.GetIdsMOStr(idMo_lst);
            if (string.IsNullOrEmpty(moIds)) return false;

            List<Lpg1Tmp> tmpLst = new List<Lpg1Tmp>();

            // Either id is -1 when no user-defined aggregate name matches; it is still written
            // into the IN list.
            int AgIdLpg = GetAggregId(true);
            int AgIdPb = GetAggregId(false);
            SqlStmt stmt = null;
            SqlConnection conn = AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(conn);
                stmt.InitQuery();

                // Start and stop are clipped to the report window in SQL, so RouteTime and the
                // later day sums count only time inside it; the WHERE keeps every event that
                // overlaps the window at all.
                stmt.Append("     SELECT ei.idMeasureObject, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, ");
                stmt.Append("            (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ROUND(ei.distance,1) AS Distance, ");
                stmt.Append("            DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
                stmt.Append("                    (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS RouteTime, ");
                stmt.Append("             eic.idAggregateValue, RTRIM(av.name) AS EventName ");
                stmt.Append("       FROM EventConditions eic, Events ei, AggregationValues av ");
                stmt.AppendFormat("      WHERE eic.idAggregateValue IN (@idWorkAgg, {0}, {1} ) ",AgIdLpg, AgIdPb);
                stmt.Append("        AND ei.idEventCOndition = eic.idEventCondition ");
                stmt.AppendFormat  ("        AND ei.idMeasureObject IN ({0}) ", moIds);
                stmt.Append("        AND eic.idAggregateValue = av.idAggregateValue ");
                stmt.Append("        AND ei.start < @stop ");
                stmt.Append("        AND ei.stop > @start ");
                // ConvertData depends on this ordering to group rows by object.
                stmt.Append("        ORDER BY ei.idMeasureObject, ei.start   ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, (int)EAggregateValues.WORK);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    Lpg1Tmp itm = new Lpg1Tmp();
                    itm.IdMo = stmt.GetInt32(0);
                    itm.RouteStart = stmt.GetDateTime(1);
                    itm.RouteStop = stmt.GetDateTime(2);
                    itm.Distance = Math.Round(stmt.GetDouble(3, 0.0), 1);
                    itm.RouteTime = stmt.GetInt32(4);
                    int idAggregate = stmt.GetInt32(5);

                    // Work events stay Route rows; if the LPG and PB ids were equal, the PB check
                    // runs last and wins.
                    itm.RowType = RowDataType.Route;
                    if (idAggregate == AgIdLpg) itm.RowType = RowDataType.LPG;
                    if (idAggregate == AgIdPb) itm.RowType = RowDataType.PB;

                    tmpLst.Add(itm);
                    
                    // Counts raw events, before PB rows are split or summary rows added.
                    RowsFetched++;
                }
                stmt.Close();
            }
            catch (SqlException ex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                // Runs on every path, the failure return included, and always hands the connection
                // back through Unlock.
                if (stmt != null)
                {
                    stmt.Close();
                }
                AGS.SqlConnMgr.Unlock(conn);
            }

            #region Корректировка ПУ и простоя ПУ и суммарные строки

            // корректировка маршрутов ПУ отсухающихся на многие рейсы
            ConvertData(tmpLst);

            // Without a summary the list keeps only the Device, day and Total rows from
            // ConvertData.
            if (!mParam.SummaryRep) return base.ReadData(); // нет необходимости в строке суммы

            InsertSummary(); // вставка строки суммы

            #endregion

            return base.ReadData();
        }

        // *******************************************************************
        public override bool Recalculate()
        {
            // Rebuilds the printed table from mMainList and switches the report to use it.
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        // ***************************************************************************************
        public void RecalcPrintTable()
        {
            // Cleared first so that repeated Recalculate calls do not duplicate rows.
            ResultTable.Clear();

            foreach (LpgPolItemRow itm in mMainList)
            {
                DataRow rw = ResultTable.NewRow();

                rw["RowName"] = itm.RowName;
                rw["RowType"] = (int)itm.RowType;
                // Null values become DBNull so the typed DataTable columns accept them.
                rw["WorkTime"] = (itm.WorkTime != null) ? (object)itm.WorkTime : DBNull.Value;
                rw["WorkTimeLPG"] = (itm.WorkTimeLPG != null) ? (object)itm.WorkTimeLPG : DBNull.Value;
                rw["WorkTimePB"] = (itm.WorkTimePB != null) ? (object)itm.WorkTimePB : DBNull.Value;
                rw["WorkTimeEffective"] = (itm.WorkTimeEffective != null) ? (object)itm.WorkTimeEffective : DBNull.Value;
                rw["RoutesLen"] = (itm.RoutesLen != null) ? (object)itm.RoutesLen : DBNull.Value;
                rw["RoutesLenLPG"] = (itm.RoutesLenLPG != null) ? (object)itm.RoutesLenLPG : DBNull.Value;
                rw["RoutesLenPB"] = (itm.RoutesLenPB != null) ? (object)itm.RoutesLenPB : DBNull.Value;
                rw["RoutesLenEffective"] = (itm.RoutesLenEffective != null) ? (object)itm.RoutesLenEffective : DBNull.Value;
                rw["FuelUsedFromInjectors"] = (itm.FuelUsedFromInjectors != null) ? (object)itm.FuelUsedFromInjectors : DBNull.Value;
                ResultTable.Rows.Add(rw);
            }
        }

        /// <summary>
        /// поиск счетчика топлива на форсунках
        /// </summary>
        /// <returns></returns>
        int FindFuelUsedParam(int idmo)
        {
            // Returns the Index of the first FuelUsedLPG parameter of the object in cache order,
            // or -1 when the cache is missing or holds none.
            ParametersCache parCache = AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
            if (parCache == null) return -1;

            foreach (ParameterObj itm in parCache.Items )
            {
                // находим нужный счетчик
                if (idmo != itm.IdMObject) continue;
                if (itm.ParamType != ParamTypes.FuelUsedLPG) continue;

                return itm.Index;
            }

            return -1;
        }

        // *******************************************************************
        double? GetInjectorsFuel(DateTime t1, DateTime t2, int idParIF, SqlStmt stmt)
        {

            double? usedFuel = null;

            // Only parameter values change here; the statement was prepared once in ConvertData.
            stmt.SetValue("@start", t1);
            stmt.SetValue("@stop", t2);
            stmt.SetValue("@idParam", idParIF);
            stmt.Execute();
            if (stmt.Read() && !stmt.IsNull(0))
            {
                usedFuel = Math.Round(stmt.GetDouble(0, 0.0), 1);
            }
            // The reader is closed so that the same statement can run again for the next PB row.
            stmt.CloseReader();

            // A counter that did not rise in the window gives null; for example readings of 105.3
            // at both ends give 0 and so null.
            if (usedFuel != null && usedFuel <= 0) usedFuel = null;

            return usedFuel;
        }

        // *******************************************************************
        public int GetAggregId(bool isLpg)
        {
            // Returns the first user-defined aggregate whose trimmed, lower-cased name contains
            // "lpg" (isLpg true) or "pb" (false); cache order decides between several matches, and
            // -1 means no match or no cache.
            AggregationValuesCache aggCache = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) 
                                    as AggregationValuesCache;
            if (aggCache == null) return -1;

            foreach (AggregateValueObj itm in aggCache.Items)
            {
                if (!itm.IsUserDefined) continue;

                string s = itm.Name.ToLower().Trim();
                if (isLpg)
                {
                    if (!s.Contains("lpg")) continue;
                    return itm.Index;
                }else 
                {
                    if (s.Contains("pb")) return itm.Index;
                }
                
            }
            return -1;
        }

        // *******************************************************************
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Stores a new object built from the given one; a value of another type makes the
                // cast throw InvalidCastException.
                mParam = new LpgPolParamsObj((LpgPolParamsObj)value);
            }
        }

    } // class


    /// <summary>
    /// структура данных дл быстрой выборки 
    /// </summary>
    class Lpg1Tmp
    {
        public int IdMo;
        /// <summary>
        /// Set by CorrectPB on every row and used only to match PB copies to the row they came
        /// from.
        /// </summary>
        public int Id;
        public DateTime RouteStart;
        public DateTime RouteStop;
        public double Distance;
        public int RouteTime;
        public RowDataType RowType;
        /// <summary>
        /// Injector fuel over this row's interval, filled by LoadFuelInjectors for PB rows; 0
        /// otherwise.
        /// </summary>
        public double FuelInjectors;
        
        /// <summary>
        /// Field-by-field copy that keeps Id, so CorrectPB can tell which originals were split.
        /// </summary>
        public Lpg1Tmp Copy()
        {
            Lpg1Tmp itm = new Lpg1Tmp();
            itm.IdMo = IdMo;
            itm.Id = Id;
            itm.RouteStart = RouteStart;
            itm.RouteStop = RouteStop;
            itm.Distance = Distance;
            itm.RouteTime = RouteTime;
            itm.RowType = RowType;
            itm.FuelInjectors = FuelInjectors;
            return itm;
        }
    }
} // namespace
