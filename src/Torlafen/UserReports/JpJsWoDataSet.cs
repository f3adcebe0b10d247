/*
 * Builds the employee journeys report. ReadData loads merged business, private and unclassified
 * routes for the chosen period and groups them by worker. SetMainList turns each visible day of
 * each worker into one row per checked driving mode, and AppendRecordToRow sums count, time,
 * distance, fuel and per-km cost into those rows. After sorting by worker and date, AddExtRows
 * adds per-worker info, total and divider rows, and the report type flags decide whether mode sums
 * with a grand total go on top and whether daily detail is kept. RecalcPrintTable copies the
 * finished list into ResultTable, so ReadData must run before Recalculate.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Torlafen.Reports;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    public class JpJsWoDataSet : ReportDataSet
    {
        #region Private Members

        private JpJsWoParamsObj mParam = null;
        /// <summary>
        /// Route records grouped by IdWorker, rebuilt by ConvertToWorkersDict and read by
        /// SetMainList; records with IdWorker -1 reach the report only when ReadData adds -1 to the
        /// worker filter.
        /// </summary>
        private Dictionary<int, List<JPJSEventRecord>> WorkersDict = new Dictionary<int, List<JPJSEventRecord>>();
        /// <summary>
        /// Report rows in display order; MainList hands out this same list instance, so changes
        /// made through it show up in what RecalcPrintTable prints.
        /// </summary>
        private List<JpJsWoDataRow> mMainList = new List<JpJsWoDataRow>();
        public List<JpJsWoDataRow> MainList { get { return mMainList; } }
        /// <summary>
        /// Calendar result keyed by day; SetMainList treats a false value as a free day, and a day
        /// missing from the dictionary counts as a working day.
        /// </summary>
        private Dictionary<DateTime, bool> FreeDays = new Dictionary<DateTime, bool>();
        /// <summary>
        /// InitKmRates must run, as ReadData does, before GetCost1km reads rates from here.
        /// </summary>
        private KmRates RatesFor1km = new KmRates();
        /// <summary>
        /// Fills FuelUsage on the route records when fuel is shown; AppendRecordToRow then sums
        /// those values per row.
        /// </summary>
        JpJsWoFuelData FuelLoader = new JpJsWoFuelData();
        #endregion

        #region IReportDataSet implementation

        public JpJsWoDataSet()
        {
            // Column names must match the keys written by both RecalcPrintTable methods;
            // RoutesTime is a string column because it receives a formatted duration, not seconds.
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WeekDay", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkerName", Type.GetType("System.String"));
            AddColumn(ResultTable, "EwidenceNr", Type.GetType("System.String"));
            AddColumn(ResultTable, "MainOrgUnit", Type.GetType("System.String"));
            AddColumn(ResultTable, "MPK", Type.GetType("System.String"));
            AddColumn(ResultTable, "OwnerName", Type.GetType("System.String"));
            AddColumn(ResultTable, "DrivingModeStr", Type.GetType("System.String"));
            AddColumn(ResultTable, "RoutesCnt", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RoutesLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage100km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Cost1km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Cost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RoutesTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "ExtraBkgColor", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "ExtraFontColor", Type.GetType("System.Int32"));
        }

        #endregion

        public override IReportParameters Parameters
        {
            get { return mParam; }

            set
            {
                // A parameter object of any other type makes the cast throw InvalidCastException;
                // the dataset stores a new object built from the given one, not the caller's
                // reference.
                mParam = new JpJsWoParamsObj((JpJsWoParamsObj)value);
            }
        }

        /// <summary>
        /// Tworzy tablice tymczasową z posortowanymi wynikami raportu
        /// </summary>
        public override bool ReadData()
        {
            // The list is cleared first, so a read that stops with false below leaves no rows from
            // a previous read.
            mMainList.Clear();
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Journeys, FentaTo.CacheRefreshType.UpdateWhenOlderThanCacheTimeout);

            List<int> listWO = mParam.GetWorkersListFiltrByTags();
            if (listWO == null) return false;
            // Adding -1 lets records with IdWorker -1 pass the worker filter in SetMainList, and
            // with this option on the list is never empty at the next check.
            if (mParam.ShowAnonimDrive) listWO.Add(-1);
            if (listWO.Count == 0) return false;

            // Rates are loaded before SetMainList, because AppendRecordToRow looks up per-km costs
            // while rows are built.
            RatesFor1km.InitKmRates();

            List<JPJSEventRecord> data = JPJSData.GetMergedJPJSRoutes
                        (mParam.DateStart, mParam.DateStop,
                         mParam.PrivateAgrId, mParam.BusinesAgrId,
                         mParam.PrivateAgrChecked, mParam.BusinesAgrChecked, mParam.UnknownRoutesChecked);

            // zaladowanie spalania
            if (AGS.JpJsWoReportFuelVisible)
                FuelLoader.CalculateFuelUsageForAllRecords(data);


            DayCalendar calendar = new DayCalendar();

            // Days are checked in local time, the same time base as the day windows SetMainList
            // walks.
            FreeDays = calendar.CheckDays(mParam.DateStart.ToLocalTime(), mParam.DateStop.ToLocalTime(), null, 1, true);

            // Order matters: grouping must come before SetMainList, and AddExtRows needs the
            // sorted list so each worker's rows are contiguous.
            ConvertToWorkersDict(data);
            SetMainList(listWO);
            AddExtRows();
            return base.ReadData();
 
        }

        public override bool Recalculate()
        {
            // Only rebuilds the print table from the current list; no data is re-read and the
            // result is always true.
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        #region Private Methods
        public void RecalcPrintTable()
        {
            // Rebuilt from scratch on every call, one table row per list row, in list order.
            ResultTable.Clear();
            
            foreach (JpJsWoDataRow mdr in mMainList)
            {
                DataRow tbl_row = ResultTable.NewRow();
                tbl_row["RowName"] = mdr.RowName;
                tbl_row["RowType"] = (int)mdr.RowType;

                if (mdr.RowType == ERowType.Divider)
                {
                    // nie wypełniam pozostałych kolumn- pusty wiersz
                    ResultTable.Rows.Add(tbl_row);
                    // Divider rows get only RowName and RowType; the remaining columns stay
                    // DBNull.
                    continue;
                }

                tbl_row["WeekDay"] = mdr.WeekDay;
                tbl_row["WorkerName"] = mdr.WorkerName;
                tbl_row["EwidenceNr"] = mdr.EwidenceNr;
                tbl_row["MainOrgUnit"] = mdr.MainOrgUnit;
                tbl_row["MPK"] = mdr.MPK;
                tbl_row["OwnerName"] = mdr.OwnerName;
                tbl_row["DrivingModeStr"] = mdr.DrivingModeStr;

                // A null sum means no route fell into that row, so the cell gets DBNull rather
                // than zero.
                tbl_row["RoutesCnt"] = mdr.RoutesCnt.HasValue ? (object)mdr.RoutesCnt : DBNull.Value;
                tbl_row["RoutesLen"] = mdr.RoutesLen.HasValue ? (object)mdr.RoutesLen : DBNull.Value;
                tbl_row["FuelUsage"] = mdr.FuelUsage.HasValue ? (object)mdr.FuelUsage : DBNull.Value;
                tbl_row["FuelUsage100km"] = mdr.FuelUsage100Km.HasValue ? (object)mdr.FuelUsage100Km : DBNull.Value;
                tbl_row["Cost1km"] = mdr.Cost1km.HasValue ? (object)mdr.Cost1km : DBNull.Value;
                tbl_row["Cost"] = mdr.Cost.HasValue ? (object)mdr.Cost : DBNull.Value;
                // RoutesTime holds seconds; a row without routes gets an empty string.
                tbl_row["RoutesTime"] = mdr.RoutesTime.HasValue ? AGS.TimeSpanFormat(mdr.RoutesTime.Value, true, false) : "";

                // Total rows keep WeekDay and the sums but blank every identity column, WorkerName
                // included.
                if (mdr.RowType == ERowType.Total)
                {
                    // dodanie sumarycznego wiersza informacji
                    tbl_row["WorkerName"] = "";
                    tbl_row["OwnerName"] = "";
                    tbl_row["EwidenceNr"] = "";
                    tbl_row["MainOrgUnit"] = "";
                    tbl_row["MPK"] = "";
                    tbl_row["DrivingModeStr"] = "";
                }
                // Info rows keep WorkerName and WeekDay and blank the remaining identity columns.
                if (mdr.RowType == ERowType.WorkerInfo)
                {
                    tbl_row["OwnerName"] = "";
                    tbl_row["EwidenceNr"] = "";
                    tbl_row["MainOrgUnit"] = "";
                    tbl_row["MPK"] = "";
                    tbl_row["DrivingModeStr"] = "";
                }

                tbl_row["ExtraBkgColor"] = mdr.PrintBkgColor;
                tbl_row["ExtraFontColor"] = mdr.PrintFontColor;

                ResultTable.Rows.Add(tbl_row);
            }
        }

        // Wyodrębnianie danych dla poszczególnych pracowników
        private void ConvertToWorkersDict(List<JPJSEventRecord> list)
        {
            WorkersDict.Clear();
            List<int> filterList = null;
            // The list is fetched unless both flags are set; with both set no record is filtered
            // here.
            if (!mParam.ShowWorkersPrivRoutesDenied || !mParam.ShowWorkersPrivRoutesAccess)
                filterList = mParam.GetPrivRoutesWorkers();

            foreach (JPJSEventRecord r in list)
            {
                if (filterList != null) // jeśli jest lista do filtrowania
                {
                    // Denied drops workers on the list and Access keeps only workers on it; with
                    // both flags false the list is fetched but neither test drops anything.
                    if (mParam.ShowWorkersPrivRoutesDenied && filterList.Contains(r.IdWorker))
                        continue; // wyrzucam rekord

                    if (mParam.ShowWorkersPrivRoutesAccess && !filterList.Contains(r.IdWorker))
                        continue;
                }

                // Records keep their input order inside each worker's list.
                if (WorkersDict.ContainsKey(r.IdWorker))
                    WorkersDict[r.IdWorker].Add(r);
                else
                {
                    List<JPJSEventRecord> nl = new List<JPJSEventRecord>();
                    nl.Add(r);
                    WorkersDict.Add(r.IdWorker, nl);
                }
            }
        }

        /// <summary>
        /// Sprawdza wyłączenie wyświetlania poszczególnych dni tygodnia
        /// </summary>
        /// <returns></returns>
        private bool HideThisDayofWeek(DateTime t1)
        {
            // Days is indexed by DayOfWeek, Sunday 0 to Saturday 6; for example, a five-element
            // array makes Saturday log an error and stay visible.
            bool[] days = mParam.Days;
            int dow = (int)t1.DayOfWeek;
            if (days.Length <= dow)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Bład dni tygodnia - parametr raportu jazdy pracowników JS / JP  Symbol: JPJSWO");
                return false;
            }

            // Returns true, meaning hide, when the flag for that weekday is false.
            return !days[dow];
        }

        private void SetMainList(List<int> listWO)
        {
            mMainList.Clear();

            // Workers with no records in WorkersDict get no rows; workers grouped there but
            // missing from listWO are skipped.
            foreach (int idw in WorkersDict.Keys)
                if (listWO.Contains(idw)) // wyrzucanie elementów spoza aktualnych filtrów
                {
                    // The first window runs from DateStart to the earlier of its day's end and
                    // DateStop. Example: start on day 1 at 10:00 and stop on day 3 at 12:00 give
                    // windows day 1 10:00 to end of day, all of day 2, and day 3 from 00:00 to
                    // 12:00.
                    DateTime t1 = mParam.DateStart.ToLocalTime();
                    DateTime t2 = mParam.DateStop.ToLocalTime();
                    if (t2 > t1.GetEndOfDay())
                        t2 = t1.GetEndOfDay();

                    while (t1 < mParam.DateStop.ToLocalTime())
                    {
                        // sprawdzanie tablicy dni
                        if (HideThisDayofWeek(t1))
                        {
                            // Hidden days advance both window ends exactly as the normal path
                            // below does, so t1 and t2 stay on the same day.
                            t1 = t1.AddDays(1.0).GetStartOfDay();
                            t2 = t2.AddDays(1.0).GetEndOfDay();

                            if (t2 > mParam.DateStop.ToLocalTime())
                                t2 = mParam.DateStop.ToLocalTime();
                            continue;
                        }
                        
                        bool FreeDay = false;
                        // t1 itself is the key, so a day counts as free only when t1 equals a
                        // calendar key exactly.
                        if (FreeDays.ContainsKey(t1))
                            FreeDay = !FreeDays[t1];

                        // Record start times are compared against the local window converted to
                        // UTC.
                        DateTime da1 = t1.ToUniversalTime();
                        DateTime da2 = t2.ToUniversalTime();

                        // Three rows per day, one per mode; each is added below only if its
                        // category is checked, even when no route fell into it.
                        JpJsWoDataRow drBus = new JpJsWoDataRow();
                        drBus.Date = t1;
                        drBus.RowType = ERowType.Data;
                        drBus.IdWorker = idw;
                        drBus.DrivingMode = ERouteType.Business;
                        drBus.FreeDay = FreeDay;
                        JpJsWoDataRow drPriv = new JpJsWoDataRow();
                        drPriv.Date = t1;
                        drPriv.RowType = ERowType.Data;
                        drPriv.IdWorker = idw;
                        drPriv.DrivingMode = ERouteType.Private;
                        drPriv.FreeDay = FreeDay;
                        JpJsWoDataRow drNoInf = new JpJsWoDataRow();
                        drNoInf.Date = t1;
                        drNoInf.RowType = ERowType.Data;
                        drNoInf.IdWorker = idw;
                        drNoInf.DrivingMode = ERouteType.Unknown;
                        drNoInf.FreeDay = FreeDay;

                        foreach (JPJSEventRecord jps in WorkersDict[idw])
                        {
                            if (!mParam.BusinesAgrChecked && jps.RouteType == ERouteType.Business)
                                continue;

                            if (!mParam.PrivateAgrChecked && jps.RouteType == ERouteType.Private)
                                continue;

                            if (!mParam.UnknownRoutesChecked && jps.RouteType == ERouteType.Unknown)
                                continue;

                            // Half-open window: a route belongs to the day its start falls in,
                            // even if it ends on a later day.
                            if (jps.Start < da1 || jps.Start >= da2)
                                continue;

                            switch (jps.RouteType)
                            {
                                case ERouteType.Business:
                                    AppendRecordToRow(drBus, jps);
                                    break;
                                case ERouteType.Private:
                                    AppendRecordToRow(drPriv, jps);
                                    break;
                                case ERouteType.Unknown:
                                    AppendRecordToRow(drNoInf, jps);
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Rows with no routes keep null sums and print as blank cells.
                        if (mParam.BusinesAgrChecked)
                            mMainList.Add(drBus);
                        if (mParam.PrivateAgrChecked)
                            mMainList.Add(drPriv);
                        if (mParam.UnknownRoutesChecked)
                            mMainList.Add(drNoInf);

                        t1 = t1.AddDays(1.0).GetStartOfDay();
                        t2 = t2.AddDays(1.0).GetEndOfDay();

                        if (t2 > mParam.DateStop.ToLocalTime())
                            t2 = mParam.DateStop.ToLocalTime();

                        da1 = t1.ToUniversalTime();
                        da2 = t2.ToUniversalTime();
                    }
                }

            // Groups rows by worker, then by day; rows of one worker and day compare equal, so
            // their mode order is not set by this comparer.
            mMainList.Sort((d1, d2) => { return GetMyOrder(d1, d2);});

            // Counts only data rows; AddExtRows adds info, total and divider rows later.
            RowsFetched = mMainList.Count;
            Tick(RowsFetched);
        }

        /// <summary>
        /// Dodaje podany rekord do danego wiersza podsumowania
        /// </summary>
        private void AppendRecordToRow(JpJsWoDataRow row, JPJSEventRecord r)
        {
            // Each sum starts from zero on the first record, so a row that never receives one
            // keeps null values.
            if (!row.RoutesCnt.HasValue) row.RoutesCnt = 0;
            row.RoutesCnt++;

            if (!row.RoutesTime.HasValue) row.RoutesTime = 0;
            // Duration is counted in whole seconds, with fractions truncated per record.
            row.RoutesTime += (int)(r.Stop - r.Start).TotalSeconds;

            if (!row.RoutesLen.HasValue) row.RoutesLen = 0.0;
            // A record without distance or fuel still counts in RoutesCnt and RoutesTime.
            if (r.Distance.HasValue)
                row.RoutesLen += r.Distance;

            if (!row.FuelUsage.HasValue) row.FuelUsage = 0.0;
            if (r.FuelUsage.HasValue)
                row.FuelUsage += r.FuelUsage;

            // only private route or unknown when config is set
            if ((r.RouteType == ERouteType.Private) ||
                (r.RouteType == ERouteType.Unknown) && (mParam.AddKmRateToRouteWithoutDescription))
            {
                // && binds tighter than ||, so private routes are always costed and unknown ones
                // only with AddKmRateToRouteWithoutDescription, while business rows keep null
                // cost. The rate is fetched once per row from the first costed record's start and
                // measured object and reused; e.g. 12.5 km at 0.8 adds 10.0 to Cost.
                if (!row.Cost1km.HasValue) row.Cost1km = GetCost1km(r.Start, r.IdMeasureObject);
                if (r.Distance != null) row.Cost = (row.Cost.GetValueOrDefault())  + (r.Distance.Value * row.Cost1km);
            }
         
        }

        /// <summary>
        /// Zwraca wartość referencji wyjazdu posortowane po nazwisku pracownika
        /// dla tej samej nazwy kolejność dnia
        /// </summary>
        private int GetMyOrder(JpJsWoDataRow d1, JpJsWoDataRow d2)
        {
            // A missing IdWorker sorts as -1 and a missing Date as the earliest date; workers are
            // ordered by numeric id.
            int r1 = d1.IdWorker.HasValue ? d1.IdWorker.Value : -1;
            int r2 = d2.IdWorker.HasValue ? d2.IdWorker.Value : -1;

            if (r1 == r2)
            {
                DateTime dt1 = d1.Date.HasValue ? d1.Date.Value : DateTime.MinValue;
                DateTime dt2 =d2.Date.HasValue ? d2.Date.Value : DateTime.MinValue;
                return dt1.CompareTo(dt2);
            }
            return r1.CompareTo(r2);
        }

        /// <summary>
        /// Dodaje wiersze informacji o pracowniku i sumę dla pracownika
        /// </summary>
        public void AddExtRows()
        {
            // An empty list gets nothing, including no summary block and no grand total.
            if (mMainList.Count == 0) return;
            // group puts per-worker mode sums and a grand total at the top, dvs keeps the daily
            // detail, and both may be set together.
            bool group = ((mParam.RepType & JpJsWoParamsObj.JpJsWoRepType.Workers) == JpJsWoParamsObj.JpJsWoRepType.Workers);
            bool dvs = ((mParam.RepType & JpJsWoParamsObj.JpJsWoRepType.WorkersDays) == JpJsWoParamsObj.JpJsWoRepType.WorkersDays);

            JpJsWoDataRow total = null;
            JpJsWoDataRow business = null;
            JpJsWoDataRow priv = null;
            JpJsWoDataRow unknown = null;

            List<JpJsWoDataRow> tmpList = new List<JpJsWoDataRow>();
            // nFirst keeps the first worker's id for the top divider; nLast holds the previous
            // worker's id and starts at 0.
            int nPos = -1;
            int nLast = 0;
            int nFirst = -1;
            // przeorganizowanie listy  dla łączenia wyników
            for (int i = 0; i < mMainList.Count; i++)
            {
                // The loop inserts into the list it walks and moves i past each insert, so i keeps
                // pointing at dr. Example: rows A-bus, A-priv, B-bus become infoA, A-bus, A-priv,
                // totalA, divider, infoB, B-bus, and totalB is appended after the loop.
                JpJsWoDataRow dr = mMainList[i];
                // SetMainList sets IdWorker on every data row, so Value is present here.
                nPos = dr.IdWorker.Value;
                
                if (nFirst < 0)
                    nFirst = nPos;

                // nowy pracownik
                if (nPos != nLast)
                {
                    // wiersz z sumą
                    if (total != null)
                    {
                        // The previous worker's total goes right before the new worker's first
                        // rows.
                        mMainList.Insert(i, total);
                        i++;
                    }

                    //wiersz z uprawnionymi do przejazdów prywatnych
                    if (mParam.PrivateAgrChecked && priv != null)
                        tmpList.Add(priv);

                    //wiersz z uprawnionymi do przejazdów służbowych
                    if (mParam.BusinesAgrChecked && business != null)
                        tmpList.Add(business);

                    //wiersz z uprawnionymi do przejazdów bez kategorii
                    if (mParam.UnknownRoutesChecked && unknown != null)
                        tmpList.Add(unknown);
                    // pusty wiersz rozdzielający
                    if (i > 0)
                    {
                        // The divider carries the new worker's id, and none is added before the
                        // first worker.
                        mMainList.Insert(i, NewEmptyRow(nPos));
                        i++;
                    }
                    // wiersz z informacjami o pracowniku i pierwszym dniu przejazdu
                    mMainList.Insert(i, NewInfoRow(dr.IdWorker.Value));
                    i++;

                    // Fresh accumulators for each worker; the three mode sums reach tmpList for
                    // every checked mode, even if that worker had no rows of that mode.
                    total = new JpJsWoDataRow();
                    business = new JpJsWoDataRow();
                    business.DrivingMode = ERouteType.Business;
                    priv = new JpJsWoDataRow();
                    priv.DrivingMode = ERouteType.Private;
                    unknown = new JpJsWoDataRow();
                    unknown.DrivingMode = ERouteType.Unknown;
                    nLast = nPos;
                }
                // Each data row counts into the total and into the accumulator of its own mode.
                total.AddOneToSum(dr);
                if (dr.DrivingMode == ERouteType.Business)
                    business.AddOneToSum(dr);
                if (dr.DrivingMode == ERouteType.Private)
                    priv.AddOneToSum(dr);
                if (dr.DrivingMode == ERouteType.Unknown)
                    unknown.AddOneToSum(dr);
            }

            // sumy dla ostatniego pracownika
            if (total != null)
                mMainList.Add(total);
            //wiersz z uprawnionymi do przejazdów prywatnych
            if (mParam.PrivateAgrChecked && priv != null)
                tmpList.Add(priv);

            //wiersz z uprawnionymi do przejazdów służbowych
            if (mParam.BusinesAgrChecked && business != null)
                tmpList.Add(business);

            //wiersz z uprawnionymi do przejazdów bez kategorii
            if (mParam.UnknownRoutesChecked && unknown != null)
                tmpList.Add(unknown);

            // Without WorkersDays the daily detail and per-worker totals are dropped, leaving only
            // what the group branch adds.
            if (!dvs)
                mMainList.Clear();
            // dodanie wierszy z sumami dla każdego pracownika 
            //i pierwszy wiersz do akceptacji wydruku
            if (group)
            {
                // InsertWorkersRows then inserts at index 0 ahead of this divider, so the divider
                // ends up between the summary block and the detail.
                mMainList.Insert(0, NewEmptyRow(nFirst));
                InsertWorkersRows(tmpList);
            }
        }

        private void InsertWorkersRows(List<JpJsWoDataRow> tmpList)
        {
            // Sum rows, in private, business, unknown order per worker, are marked WorkerRouteSum
            // and folded into one grand total tagged IdWorker -1, and the whole block goes to the
            // front. With an empty tmpList the grand total is still added, but its IdWorker stays
            // unset.
            JpJsWoDataRow total = new JpJsWoDataRow();
            foreach (JpJsWoDataRow dr in tmpList)
            {
                dr.RowType = ERowType.WorkerRouteSum;
                total.AddOneToSum(dr);
                total.IdWorker = -1; // do rozróżnienia wierszy
            }
            tmpList.Add(total);
            mMainList.InsertRange(0, tmpList);
        }

        /// <summary>
        /// Tworzy nowy, pusty wiersz raportu
        /// </summary>
        /// <param name="idWorker">referencja pracownika dla którego tworzony jest wiersz</param>
        /// <returns></returns>
        private JpJsWoDataRow NewEmptyRow(int idWorker)
        {
            return new JpJsWoDataRow() { IdWorker = idWorker, RowType = ERowType.Divider };
        }

        /// <summary>
        /// Tworzy nowy wiersz z informacjami o pracowniku
        /// </summary>
        /// <param name="idWorker">referencja pracownika dla którego tworzony jest wiersz</param>
        /// <returns></returns>
        private JpJsWoDataRow NewInfoRow(int idWorker)
        {
            return new JpJsWoDataRow() { IdWorker = idWorker, RowType = ERowType.WorkerInfo };
        }

        private double GetCost1km(DateTime date, int idMO)
        {
            return RatesFor1km.GetcostOneKm(date, idMO);
        }
        #endregion
    }
}
