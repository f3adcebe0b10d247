/*
 * Builds a route-execution report. ReadData loads one data row per scheduled route run for the
 * selected vehicles and dates. It then adds each run's visit, timing, order and value figures from
 * a second query per route. Finally it rearranges the list into sections with headers, per-vehicle
 * sums, per-unit sums and an overall total. SetOwners fills unit names from the application
 * caches, and Recalculate copies the finished list, in order, into ResultTable. Parameters must be
 * set before ReadData, because both queries read mParam.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose working data is the ordered list mMainList. ResultTable is only filled
    /// from that list by RecalcPrintTable.
    /// </summary>
    public class RptPolDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy of the report parameters made by the Parameters setter. It supplies the
        /// vehicle filter, the date range and the weekday mask.
        /// </summary>
        private RptPolParamsObj mParam;
        /// <summary>
        /// Rows in final display order once ReadData has run. Data, header, sum and empty-line rows
        /// are told apart by RowType.
        /// </summary>
        private List<RptPolItemRow> mMainList = new List<RptPolItemRow>();

        public RptPolDataSet()
        {
            // Columns are added in a fixed order, and the trailing numbers mark each ordinal.
            // RecalcPrintTable writes them by name, so every name here must match the names used
            // there.
            base.AddColumn(base.ResultTable, "RouteDateStart", Type.GetType("System.DateTime"));//0
            base.AddColumn(base.ResultTable, "RouteDateStop", Type.GetType("System.DateTime"));//1
            base.AddColumn(base.ResultTable, "RouteName", Type.GetType("System.String"));//2
            base.AddColumn(base.ResultTable, "PlanPointsCnt", Type.GetType("System.Int32"));//3
            base.AddColumn(base.ResultTable, "Visited", Type.GetType("System.Int32"));//4
            base.AddColumn(base.ResultTable, "NotVisited", Type.GetType("System.Int32"));//5
            base.AddColumn(base.ResultTable, "FirstPointTime", Type.GetType("System.String"));//6
            base.AddColumn(base.ResultTable, "LastPointTime", Type.GetType("System.String"));//7
            base.AddColumn(base.ResultTable, "AvgTime", Type.GetType("System.Int32"));//8
            base.AddColumn(base.ResultTable, "MinTime", Type.GetType("System.Int32"));//9
            base.AddColumn(base.ResultTable, "MaxTime", Type.GetType("System.Int32"));//10
            base.AddColumn(base.ResultTable, "SumValue", Type.GetType("System.Double"));//11
            base.AddColumn(base.ResultTable, "PlanDistance", Type.GetType("System.Double"));//12
            base.AddColumn(base.ResultTable, "RealDistance", Type.GetType("System.Double"));//13
            base.AddColumn(base.ResultTable, "DiffDistance", Type.GetType("System.Double"));//14
            base.AddColumn(base.ResultTable, "DiffPercent", Type.GetType("System.Double"));//15
            base.AddColumn(base.ResultTable, "IdRoutePlanner", Type.GetType("System.Int32"));//16
            base.AddColumn(base.ResultTable, "DefaultBreakTime", Type.GetType("System.Int32"));//17
            base.AddColumn(base.ResultTable, "IdRoutePlannerSchedule", Type.GetType("System.Int32"));//18
            base.AddColumn(base.ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));//19
            base.AddColumn(base.ResultTable, "RowType", Type.GetType("System.Int32"));//20
            base.AddColumn(base.ResultTable, "RowName", Type.GetType("System.String"));//21
            base.AddColumn(base.ResultTable, "OrdersCnt", Type.GetType("System.Int32"));//22
            base.AddColumn(base.ResultTable, "OrdersTelCnt", Type.GetType("System.Int32"));//23
            base.AddColumn(base.ResultTable, "OrdersOutPlan", Type.GetType("System.Int32"));//24
        }

        internal List<RptPolItemRow> MainList
        {
            // Returns the live list instance, so callers see and can change the same rows the
            // report prints.
            get { return mMainList; }
        }

        #region IDataSetCreator Members

        public override IReportParameters Parameters
        {
            get
            {
                // Returns the copy made by the setter, not the object originally passed in.
                return mParam;
            }
            set
            {
                // The value is cast to RptPolParamsObj, so any other parameter type throws
                // InvalidCastException. A new object is built from it, so later changes to the
                // caller's object do not affect this report.
                mParam = new RptPolParamsObj((RptPolParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // The order matters: route rows must exist before their values are filled, and
            // FillSummaryRows needs filled values to sum. The result of ReadDataRoutes is ignored.
            // With no routes, the list still ends up with the all-units header, the overall sum
            // row and an empty line.
            mMainList.Clear();
            ReadDataRoutes();
            GetRoutesValues();
            FillSummaryRows();

            return base.ReadData();
        }

        //слияние данных из списка и словаря по машинам
        private void FillSummaryRows()
        {
            // Per-vehicle totals are keyed by IdMo. The first pass assumes each vehicle's data
            // rows are contiguous, which the ORDER BY rps.idMO in ReadDataRoutes provides. If a
            // vehicle's rows were split, dictSummary.Add would throw on the repeated key.
            int repSummary = 0;
            RptPolItemRow itSummarMo = null;
            // Overall total over every data row. It later becomes the row under key -1 in the
            // owner block.
            RptPolItemRow itGroupSum = new RptPolItemRow(ERowType.rowGroupSum);

            Dictionary<int, RptPolItemRow> dictSummary = new Dictionary<int, RptPolItemRow>();

            //проход по списку для создания итоговых строк по МО
            foreach (RptPolItemRow it in mMainList)
            {
                if (it.RowType == ERowType.rowData)
                {
                    // A new vehicle total starts whenever IdMo changes from the previous data row.
                    // A null IdMo on a data row throws here.
                    if (itSummarMo == null || itSummarMo.IdMo.Value != it.IdMo.Value)
                    {
                        itSummarMo = new RptPolItemRow();
                        itSummarMo.RowType = ERowType.rowSum;
                        itSummarMo.IdMo = it.IdMo.Value;
                        dictSummary.Add(itSummarMo.IdMo.Value, itSummarMo);
                    }

                    itSummarMo.AddOneToSum(it);
                    itGroupSum.AddOneToSum(it);
                    repSummary++;
                }
            }

            //проход по списку для вставки итоговых строк
            int itGroupByID = -1;
            // Starting at -2 means that, if no data rows exist, the check after the loop adds no
            // trailing sum. For example, data rows for vehicles 7, 7, 9 become header 7, row, row,
            // sum 7, empty line, header 9, row, and sum 9 is appended after the loop.
            int rowGroupById = -2;
            for (int n = 0; n < mMainList.Count; n++)
            {
                RptPolItemRow it = mMainList[n];

                if (it != null && it.RowType == ERowType.rowData)
                {
                    rowGroupById = it.IdMo.Value;
                    if (rowGroupById != itGroupByID)
                    {
                        // Only a positive previous id counts as a finished group. For the first
                        // group, and for ids of 0 or less, only a header is inserted.
                        if (itGroupByID > 0)
                        {
                            // RowType is changed on the result of Copy(), not on the dictSummary
                            // entry. Those entries are reused as rowSum rows by GetDictOwners
                            // below.
                            RptPolItemRow itSummary = dictSummary[itGroupByID].Copy();
                            itSummary.RowType = ERowType.rowGroupSum;
                            // Three rows are inserted at n, and n ends on the header. The loop's
                            // n++ then lands on the current data row again, and since its id now
                            // equals itGroupByID, nothing more is inserted for it.
                            mMainList.Insert(n, itSummary);
                            mMainList.Insert(n = n + 1, new RptPolItemRow(ERowType.rowEmptyLine));
                            RptPolItemRow itHeader = new RptPolItemRow(ERowType.rowHeader);
                            itHeader.IdMo = it.IdMo;
                            mMainList.Insert(n = n + 1, itHeader);
                        }
                        else
                        {
                            RptPolItemRow itHeader = new RptPolItemRow(ERowType.rowHeader);
                            itHeader.IdMo = it.IdMo;
                            // After this insert the current data row sits at n+1. The loop's
                            // increment reaches it again without adding a second header.
                            mMainList.Insert(n, itHeader);
                        }
                        itSummarMo = new RptPolItemRow();
                        itSummarMo.RowType = ERowType.rowGroupSum;
                        itGroupByID = rowGroupById;
                    }
                }
            }

            //добавляем последнюю строку итого
            if (rowGroupById > 0)
            {
                // The loop only closes a group when the next one starts, so the last vehicle's sum
                // is appended here.
                RptPolItemRow itSummary = dictSummary[rowGroupById].Copy();
                itSummary.RowType = ERowType.rowGroupSum;
                mMainList.Add(itSummary);
            }

            //добавляем в начало списка
            mMainList.Insert(0, new RptPolItemRow(ERowType.rowEmptyLine));



            //Формировние словаря описывающего подразделение
            SetOwners(mMainList);
            // The main list holds copies of the vehicle totals, so the dictSummary entries need
            // their own owner data. GetDictOwners reads IdOwner.Value from them and throws on any
            // that stay null.
            SetOwners(dictSummary);

            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Trace, "RPT_POL: Before generating summary to owners");

            //создание авто и сумморрующих авто по подразделениям
            Dictionary<int, RptPolItemRow> dictOwners = GetDictOwners(dictSummary);
            // Fills OwnerName for the unit headers and unit sums, which carry only IdOwner.
            SetOwners(dictOwners);

            RptPolItemRow itGroup = new RptPolItemRow(ERowType.rowHeader);
            itGroup.OwnerName = "Wszystkie jednostki";
            // Keys -2 and -1 are added after the unit entries, giving the all-units header and the
            // overall total.
            dictOwners.Add(-2, itGroup);
            dictOwners.Add(-1, itGroupSum);//Zsumowany wiersz

            // The whole owner block goes before the leading empty line, in the dictionary's
            // enumeration order of Values.
            mMainList.InsertRange(0, dictOwners.Values);
        }

        //добавление в словарь суммирующих строк и заголовков
        private Dictionary<int, RptPolItemRow> GetDictOwners(Dictionary<int, RptPolItemRow> dict)
        {
            // Returns, for each unit, a header, that unit's vehicle totals keyed by IdMo, and a
            // unit sum. A key collision throws ArgumentException from Add.
            Dictionary<int, RptPolItemRow> dictOwners = new Dictionary<int, RptPolItemRow>();

            Dictionary<int, List<RptPolItemRow>> dictAutoKey = new Dictionary<int, List<RptPolItemRow>>();

            //ключ словаря подразделение, значение список авто с  полем  Rowtype = rowSum
            foreach (RptPolItemRow it in dict.Values)
            {
                // Groups the vehicle total rows by the owner id that SetOwners gave them.
                int ownerId = it.IdOwner.Value;
                if (dictAutoKey.ContainsKey(ownerId))
                {
                    dictAutoKey[ownerId].Add(it);
                }
                else
                {
                    List<RptPolItemRow> itemList = new List<RptPolItemRow>();
                    itemList.Add(it);
                    dictAutoKey.Add(ownerId, itemList);
                }
            }
            RptPolItemRow itUnitSum = new RptPolItemRow(ERowType.rowGroupSum);
            RptPolItemRow itUnitHeader = new RptPolItemRow(ERowType.rowHeader);

            foreach (int ownerId in dictAutoKey.Keys)//обходим каждое подразделение, так как по словарю 
                //машина идет сразу, а не предыдущая группа машин
            {
                List<RptPolItemRow> itemOwnerList = dictAutoKey[ownerId];
                itUnitSum = new RptPolItemRow(ERowType.rowGroupSum);
                itUnitSum.IdOwner = ownerId;
                itUnitHeader = new RptPolItemRow(ERowType.rowHeader);
                itUnitHeader.IdOwner = ownerId;
                // For an int, GetHashCode returns the value itself, so the header key is -3·id²
                // and the sum key is -4·id². For owner 5 these are -75 and -100, which are
                // negative and so differ from positive vehicle ids.
                dictOwners.Add(ownerId * -3 * ownerId.GetHashCode(), itUnitHeader);

                foreach (RptPolItemRow it in itemOwnerList)
                {
                    // The unit sum accumulates the same vehicle totals that are listed between its
                    // header and itself.
                    itUnitSum.AddOneToSum(it);
                    dictOwners.Add(it.IdMo.Value, it);
                }

                dictOwners.Add(ownerId * -4 * ownerId.GetHashCode(), itUnitSum);
            }

            return dictOwners;
        }
        /// <summary>
        /// Copies the values into a list so both collection kinds share one lookup routine.
        /// </summary>
        private void SetOwners(Dictionary<int, RptPolItemRow> dict)
        {
            List<RptPolItemRow> list = new List<RptPolItemRow>();
            foreach (RptPolItemRow it in dict.Values)
            {
                list.Add(it);
            }
            SetOwners(list);
        }
        private void SetOwners(List<RptPolItemRow> list)
        {
            // First tries the cache without refreshing it, and refreshes only if it is empty. If
            // either cache is unavailable, the method returns and no row gets owner data.
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.Transports, CacheRefreshType.None) as MeasureObjectsCache;
            if (moCache == null)
                return;
            if (moCache.Items.Count == 0)
            {
                moCache = AGS.CacheMgr.GetCache(CardFiles.Transports) as MeasureObjectsCache;
            }
            MeasureObjectObj moItem = null;

            OrgUnitCache ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.None) as OrgUnitCache;
            if (ouCache == null)
                return;
            if (ouCache.Items.Count == 0)
            {
                ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            }
            OrgUnitObj ouItem = null;

            foreach (RptPolItemRow it in list)
            {
                // Rows with a vehicle take their unit from that vehicle. Rows with only an owner
                // id are just named. Rows with neither, such as empty lines, are left unchanged.
                if (it.IdMo.HasValue)
                {
                    try
                    {
                        // An IndexOutOfRangeException is treated as a stale cache: the cache is
                        // reloaded and the lookup retried once, and a second failure propagates
                        // out of the report.
                        moItem = moCache.GetItem(it.IdMo.Value);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        moCache = AGS.CacheMgr.GetCache(CardFiles.Transports) as MeasureObjectsCache;
                        moItem = moCache.GetItem(it.IdMo.Value);
                    }
                    try
                    {
                        ouItem = ouCache.GetItem(moItem.IdOwner);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
                        ouItem = ouCache.GetItem(moItem.IdOwner);
                    }
                    it.OwnerName = ouItem.Name.Trim();
                    // IdOwner is replaced with the unit's own Index, and GetDictOwners later
                    // groups on this value.
                    it.IdOwner = ouItem.Index;
                }
                else if (it.IdOwner.HasValue)
                {
                    try
                    {
                        ouItem = ouCache.GetItem(it.IdOwner.Value);
                    }
                    catch (System.IndexOutOfRangeException)
                    {
                        ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
                        ouItem = ouCache.GetItem(it.IdOwner.Value);
                    }
                    it.OwnerName = ouItem.Name.Trim();
                }
            }
        }

        private bool ReadDataRoutes()
        {
            SqlStmt stmt = null;

            // The vehicle filter comes back as comma-separated text. Each part is parsed, and
            // non-integer parts are dropped.
            string sMoId = mParam.GetMOListFiltrByTagsStr();
            if (string.IsNullOrEmpty(sMoId))
                return false; // мы не нашли машины ни одной

            List<string> moIds = new List<string>();
            foreach (string part in sMoId.Split(','))
            {
                int moId;
                if (int.TryParse(part.Trim(), out moId))
                    moIds.Add(moId.ToString());
            }
            // Returns false with the list untouched when no vehicle id could be parsed.
            if (moIds.Count == 0)
                return false;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT rp.idRoutePlanner, rp.name, rps.startTime, rps.stopTime, rps.defaultBreakTime, rps.idRoutePlannersSchedule, ROUND(rpe.routeLen, 1),  ");
                stmt.Append(" (SELECT MAX(ROUND(rpp.segmentLen, 1)) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rps.idRoutePlanner) AS PlanDistance, ");
                stmt.Append(" (SELECT MIN(rpi.arriveTime) FROM RoutePlannerItinerary rpi, RoutePlannerPoints rpp WHERE rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution AND rpp.idRoutePlannerPoint = rpi.idRoutePlannerPoint AND rpi.stopTime > 0 AND (rpp.skip is NULL OR rpp.skip = 0)) AS LastPointTime, ");
                stmt.Append(" (SELECT MAX(rpi.departTime) FROM RoutePlannerItinerary rpi, RoutePlannerPoints rpp WHERE rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution AND rpp.idRoutePlannerPoint = rpi.idRoutePlannerPoint AND rpi.stopTime > 0 AND (rpp.skip is NULL OR rpp.skip = 0)) AS FirstPointTime, ");
                stmt.Append("  mo.idMeasureObject ");
                stmt.Append(" FROM RoutePlanners rp, RoutePlannersSchedule rps, MeasureObjects mo, RoutePlannerExecutions  rpe ");
                stmt.Append(" WHERE rp.idRoutePlanner = rps.idRoutePlanner  AND rps.idMO = mo.idMeasureObject ");
                stmt.AppendFormat(" AND mo.idMeasureObject in ({0})   ", string.Join(",", moIds));
                // Selects runs whose schedule start falls in the half-open range from DateStart up
                // to, but not including, DateStop.
                stmt.Append(" AND  rps.startTime >= @start  AND rps.startTime < @stop  ");
                stmt.Append(" AND rps.idRoutePlannersSchedule = rpe.idRoutePlannersSchedule ");
                // Rows are sorted by vehicle and then route, which FillSummaryRows relies on to
                // find contiguous vehicle groups.
                stmt.Append(" ORDER BY rps.idMO, rp.idRoutePlanner  ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);

                stmt.PrepareQueryAndBeginTransaction();
                stmt.Execute();

                #region reader logic

                int fetched = 0;

                while (stmt.Read())
                {
                    // The start time is converted to local time before its weekday is taken, so a
                    // run is filed under its local day. Days is indexed by DayOfWeek, from 0 for
                    // Sunday to 6 for Saturday.
                    DateTime result = stmt.GetDateTime(2).ToLocalTime();
                    if (mParam.Days[(int)result.DayOfWeek])
                    {
                        // RowsFetched counts only the rows that pass the weekday filter, not every
                        // row the query returned.
                        fetched++;
                        RptPolItemRow row = new RptPolItemRow();
                        row.RowType = ERowType.rowData;
                        row.IdRoutePlanner = stmt.IsNull(0) ? (int?)null : (int?)stmt.GetSqlInt32(0);
                        row.IdMo = stmt.IsNull(10) ? (int?)null : (int?)stmt.GetSqlInt32(10);
                        row.RouteName = stmt.GetString(1,"").Trim();
                        row.RouteDateStart = stmt.IsNull(2) ? (DateTime?)null : (DateTime?)stmt.GetSqlDateTime(2);
                        row.RouteDateStop = stmt.IsNull(3) ? (DateTime?)null : (DateTime?)stmt.GetSqlDateTime(3);
                        row.DefaultBreakTime = stmt.GetInt32(4,0);
                        row.IdRoutePlannerSchedule = stmt.IsNull(5) ? (int?)null : (int?)stmt.GetSqlInt32(5);
                        // Columns are read by position, so the SQL aliases play no part. Column 6
                        // is the rounded routeLen and column 7 is the largest rounded segmentLen
                        // of the plan's points.
                        row.RealDistance = stmt.IsNull(6) ? (double?)null : (double?)stmt.GetSqlDouble(6);
                        row.PlanDistance = stmt.IsNull(7) ? (double?)null : (double?)stmt.GetSqlDouble(7);
                        // Only the planned distance is divided by 1000, so 12345.6 becomes
                        // 12.3456. Because the division is lifted, a null plan distance stays
                        // null.
                        row.PlanDistance /= 1000;
                        // By position, column 8 is the earliest arriveTime and column 9 the latest
                        // departTime. Both count only points with a positive stopTime that are not
                        // skipped.
                        row.FirstPointTime = stmt.IsNull(8) ? (DateTime?)null : (DateTime?)stmt.GetSqlDateTime(8);
                        row.LastPointTime = stmt.IsNull(9) ? (DateTime?)null : (DateTime?)stmt.GetSqlDateTime(9); 
                        mMainList.Add(row);
                    }
                }

                RowsFetched = fetched;
                stmt.Close();
                stmt.Commit();

                #endregion

            }
            catch (SqlException sqlEx)
            {
                // On a database error the statement is closed and rolled back, a message is shown
                // and false is returned. If the rollback itself throws, only the rollback error is
                // logged and shown.
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception rbEx)
                {
                    Logs.Log(Logs.LogLevel.Error, rbEx);
                    TorlafenMessageBox.Show(rbEx.Message, LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                Logs.Log(Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Close runs here on every path, including after the Close calls above.
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        private void GetRoutesValues()
        {
            if (mMainList == null)
                return;

            foreach (RptPolItemRow it in mMainList)
            {
                if (it.RowType == ERowType.rowData)
                {
                    // Missing distances count as 0. With a plan of 10 and a real distance of 12.5,
                    // the difference is 2.5 and the percent is 25. With a plan of 0 or null, the
                    // percent stays 0.
                    double diffDistance = 0;
                    double diffPercent = 0;
                    diffDistance = CalcDiffDistance(it);
                    if (it.PlanDistance.HasValue && it.PlanDistance.Value != 0)
                        diffPercent = (diffDistance * 100 / it.PlanDistance.Value);
                    it.DiffPercent = diffPercent;
                    it.DiffDistance = diffDistance;

                    // One query runs per data row. A null IdRoutePlanner throws here.
                    RepValues vals = GetRoutValues(it.IdRoutePlanner.Value);
                    // A failed query returns null. The row then keeps its distance figures but has
                    // no visit, time or order values.
                    if (vals == null)
                        continue;
                    it.VisitPoints = vals.VisitPoints;

                    it.PlanPointsCnt = vals.AllCnt;
                    it.VisitedPts = vals.VisitCnt;
                    it.NoVisitedPts = vals.NoVisitCnt;

                    // A zero time becomes null, so RecalcPrintTable writes DBNull and the report
                    // shows an empty cell instead of 0.
                    it.AvgVisitTime = (vals.AvgTime != 0) ? (int?)vals.AvgTime : null;
                    it.SumVisitTime = (vals.SumTime != 0) ? (int?)vals.SumTime : null;
                    it.MinVisitTime = (vals.MinTime != 0) ? (int?)vals.MinTime : null;
                    it.MaxVisitTime = (vals.MaxTime != 0) ? (int?)vals.MaxTime : null;
                    it.OrdersCnt = vals.OrdersCnt;
                    it.OrdersTelCnt = vals.OrdersTelCnt;
                    it.OrdersOutPlan = vals.OrdersOutPlan;
                    it.SumValue = vals.SumValue;
                }
            }
        }

        private RepValues GetRoutValues(int idRouePlan)
        {
            SqlStmt stmt = null;

            RepValues repValues = new RepValues();
            
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Each result row is one non-skipped point of the plan, with its itinerary entries
                // aggregated. The LEFT JOIN keeps points that have no itinerary entry, and their
                // aggregates come back null.
                stmt.Append(" SELECT rpp.idRoutePlanner, rpp.idRoutePlannerPoint, (SELECT SUM(dd.value) FROM DeliveryDocuments dd WHERE dd.idRoutePlannerPoint = rpp.idRoutePlannerPoint), ");
                stmt.Append(" SUM(it.stopTime) as ResidenceTime, ");
                stmt.Append(" MIN(it.ArriveTime) as ArriveTime, ");
                stmt.Append(" MAX(it.departTime) as DepartTime, ");
                stmt.Append(" MAX(CAST (it.visited AS int)) as Visited, ");
                stmt.Append(" MIN(it.stopTime) as MinStopTime, ");
                stmt.Append(" MAX(it.stopTime) as MaxStopTime, ");
                stmt.Append(" AVG(it.stopTime) as AvgStopTime, ");
                stmt.Append(" (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS OrdersCnt, ");
                stmt.Append(" (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idOrderType = 2 AND dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS TelCnt, ");
                stmt.Append(" (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idOrderType = 4 AND dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS OutPlan ");
                stmt.Append(" FROM RoutePlannerPoints  rpp ");
                stmt.Append(" LEFT OUTER JOIN  RoutePlannerItinerary it  ON rpp.idRoutePlannerPoint = it.idRoutePlannerPoint ");
                stmt.Append(" WHERE rpp.idRoutePlanner = @idRp ");
                stmt.Append(" AND (rpp.skip is null OR rpp.skip = 0 ) ");
                stmt.Append(" GROUP BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");
                stmt.Append(" ORDER BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");

                stmt.AddParameter("@idRp", SqlDbType.Int, idRouePlan);

                stmt.PrepareQueryAndBeginTransaction();
                stmt.Execute();

                // A point is counted only when its id differs from the previous row. Since the
                // query groups by point and orders by point id, this holds once per point.
                int oldPointId = -1;
                int newPointId = -1;
                int minTime = int.MaxValue;
                int maxTime = 0;
                int countStopTime = 0;

                while (stmt.Read()) 
                {
                    newPointId = stmt.GetInt32(1);
                    if (newPointId != oldPointId)
                    {
                        oldPointId = newPointId;
                        repValues.AllCnt += 1;
                        // Column 6 is MAX(visited), so a point counts as visited if any of its
                        // itinerary entries is visited. A null value reads as 0, which counts as
                        // not visited.
                        if (stmt.GetInt32(6, 0) > 0)
                            repValues.VisitCnt += 1;
                        else
                            repValues.NoVisitCnt += 1;
                        int tm = stmt.GetInt32(7, 0);
                        // Zero and null stop times are ignored. The minimum starts at int.MaxValue
                        // and becomes 0 if no positive value was seen.
                        if (tm > 0 && tm < minTime)
                            minTime = tm;
                        tm = stmt.GetInt32(8, 0);
                        if (tm > 0 && tm > maxTime)
                            maxTime = tm;
                        // Column 3 is a point's total stop time. Only positive totals are summed
                        // and counted. For points with totals of 120, 0 and 300, SumTime is 420
                        // and AvgTime is 420/2 = 210.
                        tm = stmt.GetInt32(3, 0);
                        if(tm >0)
                        {
                            repValues.SumTime += tm;
                            repValues.AvgTime += tm;
                            countStopTime += 1;
                        }

                    }
                    int vis = stmt.GetInt32(6,0);
                    repValues.AddVisitState(newPointId, vis);

                    double val = 0;
                    // The document value sum arrives as a decimal and is converted to double. A
                    // point with no documents gives null, which counts as 0.
                    val = (double)(stmt.IsNull(2) ? 0 : stmt.GetDecimal(2));
                    repValues.SumValue += val;

                    int ordersCnt = stmt.GetInt32(10, 0);
                    int teleOrders = stmt.GetInt32(11, 0);
                    int notPlanned = stmt.GetInt32(12, 0);
                
                    repValues.OrdersCnt += ordersCnt;
                    repValues.OrdersTelCnt += teleOrders;
                    // This counts points having at least one document of type 4, not the documents
                    // themselves. A point with three such documents adds 1.
                    if (notPlanned > 0)
                        repValues.OrdersOutPlan += 1;
                }
                repValues.MinTime = (minTime < int.MaxValue) ? minTime : 0;
                repValues.MaxTime = maxTime;

                if(countStopTime != 0)
                    repValues.AvgTime = repValues.AvgTime / countStopTime;
                else
                    repValues.AvgTime = 0;

                stmt.Close();
                stmt.Commit();

            }
            catch (SqlException sqlEx)
            {
                // The error path mirrors ReadDataRoutes but returns null, which GetRoutesValues
                // then skips.
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception rbEx)
                {
                    Logs.Log(Logs.LogLevel.Error, rbEx);
                    TorlafenMessageBox.Show(rbEx.Message, LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return null;
                }
                Logs.Log(Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return repValues;
        }

        private double CalcDiffDistance(RptPolItemRow it)
        {
            double planDistance = 0;
            double realDistance = 0;

            // Missing distances count as 0. A null plan with a real distance of 5 gives 5.
            planDistance = (!it.PlanDistance.HasValue) ? 0 : it.PlanDistance.Value;
            realDistance = (!it.RealDistance.HasValue) ? 0 : it.RealDistance.Value;

            return realDistance - planDistance;
        }

        #endregion


        public override bool Recalculate()
        {            
            // Rebuilds the print table from mMainList on every call, so it needs ReadData to have
            // filled the list first. Setting UseResultTable makes the report use the rebuilt
            // table.
            RecalcPrintTable();
            UseResultTable = true;

            return true;
        }

        public void RecalcPrintTable()
        {            
            // Clearing first stops rows from a previous call from staying alongside the new ones.
            ResultTable.Clear();
            foreach (RptPolItemRow it in mMainList)
            {
                DataRow newRow = ResultTable.NewRow();
                // Nullable values without a value are written as DBNull, because a DataRow cell
                // cannot hold a null Nullable directly.
                newRow["RouteDateStart"] = it.RouteDateStart.HasValue ? it.RouteDateStart : (object)DBNull.Value;
                newRow["RouteDateStop"] = it.RouteDateStop.HasValue ? it.RouteDateStop : (object)DBNull.Value;
                newRow["RouteName"] = it.RouteName;
                newRow["PlanPointsCnt"] = it.PlanPointsCnt.HasValue ? it.PlanPointsCnt : (object)DBNull.Value;
                // The property and column names differ: VisitedPts goes to Visited and
                // NoVisitedPts to NotVisited.
                newRow["Visited"] = it.VisitedPts.HasValue ? it.VisitedPts : (object)DBNull.Value;
                newRow["NotVisited"] = it.NoVisitedPts.HasValue ? it.NoVisitedPts : (object)DBNull.Value;
                // Times are converted to local time and stored as HH:mm:ss text, which matches the
                // String type of these columns.
                newRow["FirstPointTime"] = (!it.FirstPointTime.HasValue) ? (object)DBNull.Value : it.FirstPointTime.Value.ToLocalTime().ToString("HH:mm:ss");
                newRow["LastPointTime"] = (!it.LastPointTime.HasValue) ? (object)DBNull.Value : it.LastPointTime.Value.ToLocalTime().ToString("HH:mm:ss");
                newRow["AvgTime"] = it.AvgVisitTime.HasValue? it.AvgVisitTime : (object)DBNull.Value;
                newRow["MinTime"] = it.MinVisitTime.HasValue ? it.MinVisitTime : (object)DBNull.Value;
                newRow["MaxTime"] = it.MaxVisitTime.HasValue ? it.MaxVisitTime : (object)DBNull.Value;
                newRow["SumValue"] = it.SumValue.HasValue ? it.SumValue : (object)DBNull.Value;
                newRow["PlanDistance"] = it.PlanDistance.HasValue ? it.PlanDistance : (object)DBNull.Value;
                newRow["RealDistance"] = it.RealDistance.HasValue ? it.RealDistance : (object)DBNull.Value;
                newRow["DiffDistance"] = it.DiffDistance.HasValue ? it.DiffDistance : (object)DBNull.Value;
                newRow["DiffPercent"] = it.DiffPercent.HasValue ? it.DiffPercent : (object)DBNull.Value;
                newRow["IdRoutePlanner"] = it.IdRoutePlanner.HasValue ? it.IdRoutePlanner : (object)DBNull.Value;
                newRow["DefaultBreakTime"] = it.DefaultBreakTime.HasValue ? it.DefaultBreakTime : (object)DBNull.Value;
                newRow["IdRoutePlannerSchedule"] = it.IdRoutePlannerSchedule.HasValue ? it.IdRoutePlannerSchedule : (object)DBNull.Value;
                newRow["IdMeasureObject"] = it.IdMo.HasValue ? it.IdMo : (object)DBNull.Value;
                // The row kind is stored as its integer value, and it is the only column that
                // separates data, header, sum and empty-line rows.
                newRow["RowType"] = (int)it.RowType;
                newRow["RowName"] = it.RowName;
                newRow["OrdersCnt"] = it.OrdersCnt.HasValue ? it.OrdersCnt : (object)DBNull.Value;
                newRow["OrdersTelCnt"] = it.OrdersTelCnt.HasValue ? it.OrdersTelCnt : (object)DBNull.Value;
                newRow["OrdersOutPlan"] = it.OrdersOutPlan.HasValue ? it.OrdersOutPlan : (object)DBNull.Value;

                // Rows are added in list order, so the grouping and section order built in
                // FillSummaryRows are kept in the table.
                ResultTable.Rows.Add(newRow);
            }
        }
    }
}
