/*
 * Finds when each vehicle or each driver entered and left stored country areas, and turns those
 * stays into a report with times, distances and tachograph totals. ReadData loads the area
 * polygons once and reads routes and thinned GPS samples over the requested range, widened by ten
 * days on each side. It then walks the time-sorted points through each area to form stay rows,
 * fills in their figures and trims the rows back to the range. Recalculate then builds two XML
 * exports and optional summary rows from the detail rows, can drop the details, and renders
 * everything into ResultTable. All steps share mMainList and the per-run route and point fields,
 * so Parameters must be set before ReadData, and ReadData must run before Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;
using Torlafen.Reports;
using BradeZa;
using BradeZa.VehicleEvent;
using Shared.Communication3;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose whole pipeline runs on mMainList. ReadData fills it with
    /// CountryDetails rows plus title and empty rows, and Recalculate then derives summaries and
    /// exports from it before rendering ResultTable. The RepModeIsCars flag decides whether rows
    /// are keyed by IdMo or by IdWorker, so sorting, trimming, summary keys and header rows all
    /// follow that one flag.
    /// </summary>
    public class CountryDataSet : ReportDataSet
    {
        /// <summary>
        /// Set only through the Parameters setter. ReadData and Recalculate read it without a null
        /// check, so Parameters must be assigned before either runs.
        /// </summary>
        private CountryParamsObj mParam;
        /// <summary>
        /// Shared working list. Rows are appended per vehicle or worker, then reordered and
        /// trimmed, then interleaved with title, empty and CountrySum rows. RecalcPrintTable
        /// renders it as one DataRow per entry, in list order.
        /// </summary>
        private List<CountryItemRow> mMainList = new List<CountryItemRow>();
        /// <summary>
        /// Area polygons, loaded on the first ReadData and reused by later runs of the same
        /// instance. GetCountryAreas assigns this list only after both queries succeed. After a
        /// failed load it stays empty, so CarInAreas finds no crossings and the next ReadData tries
        /// again.
        /// </summary>
        private List<CountryArea> mAreasCords = new List<CountryArea>();
        /// <summary>
        /// Time-ordered input of CarInAreas, rebuilt for each vehicle or worker in turn. It is a
        /// single shared list, so the per-id steps in ReadData must run for one id at a time.
        /// </summary>
        private List<GpsPoint> mGpsPoints = new List<GpsPoint>();
        /// <summary>
        /// Keyed by vehicle id and filled by GetCarRoutes with the start and stop positions of each
        /// route. ReadData merges these into the sampled GPS points, so a route that ends abroad
        /// still yields a point there.
        /// </summary>
        private Dictionary<int, List<GpsPoint>> mGpsPointsFromRoutes = new Dictionary<int, List<GpsPoint>> (); //gdy nie ma gps-ów to robimy tylko na podstawie zdarzeń
        /// <summary>
        /// Keyed by worker id and filled the same way by GetWorkersRoutes. FillGpsPointsWO decides
        /// whether these positions join the worker's points.
        /// </summary>
        private Dictionary<int, List<GpsPoint>> mGpsPointsFromRoutesWO = new Dictionary<int, List<GpsPoint>>(); //gdy nie ma gps-ów to robimy tylko na podstawie zdarzeń
        /// <summary>
        /// Route intervals per vehicle from GetCarRoutes; GetIgnitionTime reads them in vehicle
        /// mode.
        /// </summary>
        private Dictionary<int, List<RouteTime>> mRoutes = new Dictionary<int, List<RouteTime>>();
        /// <summary>
        /// Route intervals per worker. Its keys decide which workers ReadData processes, and
        /// SetCarsToWorker and GetIgnitionTime read the intervals.
        /// </summary>
        private Dictionary<int, List<RouteTime>> mRoutesWO = new Dictionary<int, List<RouteTime>>(); //dla pracownika
        /// <summary>
        /// Collects named timings through StartMeasure/StopMeasure pairs; Recalculate calls Report
        /// after stopping its own measure.
        /// </summary>
        private MethodMeasurement Timer = new MethodMeasurement();
        private WorkersCache mWorkersCache;
        private MeasureObjectsCache CacheMeasureObjects;
        /// <summary>
        /// Days added on both sides of the requested range for data loading. With DateStart at
        /// midnight on day 20 of a month, StartEx is midnight on day 10. An entry made before the
        /// range is therefore still detected, and SortAndDiscarOutOfRangeRows then judges its row.
        /// </summary>
        private const int marginDays = 10;
        /// <summary>
        /// Widened bounds, set at the start of every ReadData and used by the GPS and route
        /// queries.
        /// </summary>
        private DateTime StartEx;
        private DateTime StopEx;  
        
        /// <summary>
        /// Declares the printed columns. RecalcPrintTable writes them by these exact names, so a
        /// column renamed here must be renamed there too. Times and dates are stored as already
        /// formatted strings, while RoutesLen stays numeric and holds DBNull when no length is
        /// known.
        /// </summary>
        public CountryDataSet()
        {

            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Country", Type.GetType("System.String"));
            AddColumn(ResultTable, "CountryInDate", Type.GetType("System.String"));
            AddColumn(ResultTable, "CountryInTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "CountryOutDate", Type.GetType("System.String"));
            AddColumn(ResultTable, "CountryOutTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "StayTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "RoutesLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "InLocalize", Type.GetType("System.String"));
            AddColumn(ResultTable, "Worker", Type.GetType("System.String"));
            AddColumn(ResultTable, "TachoTimeDrive", Type.GetType("System.String"));
            AddColumn(ResultTable, "TachoTimeReady", Type.GetType("System.String"));
            AddColumn(ResultTable, "TachoTimeRest", Type.GetType("System.String"));
            AddColumn(ResultTable, "TachoTimeWork", Type.GetType("System.String"));
        }

        /// <summary>
        /// Returns the live list itself, not a snapshot, so the vehicle, driver and crossing
        /// helpers see rows as they are at call time.
        /// </summary>
        internal List<CountryItemRow> MainList
        {
            get { return mMainList; }
        }

        /// <summary>
        /// The setter casts, so a value of any other IReportParameters type throws
        /// InvalidCastException. It stores a new CountryParamsObj built from the given one instead
        /// of keeping the caller's reference.
        /// </summary>
        public override IReportParameters Parameters
        {
            get { return mParam; }
            set { mParam = new CountryParamsObj((CountryParamsObj)value); }
        }

        /// <summary>
        /// Collects and trims the report rows. It returns false when the tag filter yields null and
        /// true with an empty report when it yields no ids. Otherwise it builds rows for every
        /// vehicle or worker and returns the result of base.ReadData.
        /// </summary>
        public override bool ReadData()
        {
            // Widens the range for all queries; trimming back to DateStart..DateStop happens
            // later, on the finished rows.
            StartEx = mParam.DateStart.AddDays(-marginDays);
            StopEx = mParam.DateStop.AddDays(marginDays);

            RowsFetched = 0;
            // Areas are loaded only while the list is empty, so a reused instance keeps the
            // polygons from its first successful load.
            if (mAreasCords.Count == 0)
            { //Wczytanie kordynatow obszarow
                GetCountryAreas();
            }
            // Every per-run collection is cleared so that a second ReadData on the same instance
            // does not mix old routes, points or rows into the new result.
            mRoutes.Clear();
            mRoutesWO.Clear();
            mGpsPointsFromRoutes.Clear();
            mGpsPointsFromRoutesWO.Clear();
            mMainList.Clear();
            mGpsPoints.Clear();
            // The caches are looked up on each run. The as casts yield null for a different cache
            // type, which SetTachoTimes checks before use.
            mWorkersCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            CacheMeasureObjects = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            bool byCars = mParam.RepModeIsCars;
            if (byCars)
            {
                List<int> moids = mParam.GetMOListFiltrByTags();
                if (moids == null)
                    return false;
                if (moids.Count == 0)
                    return true;
                // Routes for all vehicles load first, because the loop below reads each vehicle's
                // route positions from mGpsPointsFromRoutes.
                GetCarRoutes(moids);
                foreach (int moId in moids)
                {
                    mGpsPoints.Clear();
                    // Sampled GPS over the whole widened window comes first. The route start and
                    // stop positions follow it in the list until the sort below.
                    mGpsPoints.AddRange(FillGpsPoints(moId, StartEx, StopEx));
                    if (mGpsPointsFromRoutes.ContainsKey(moId))
                        mGpsPoints.AddRange(mGpsPointsFromRoutes[moId]);
                    // CarInAreas reads entries and exits from consecutive points, so the merged
                    // list must be in time order before it runs.
                    mGpsPoints.Sort(delegate(GpsPoint x, GpsPoint y) { return x.Time.CompareTo(y.Time); }); //Sortowanie po czasie
                    List<CountryItemRow> list = CarInAreas(moId, false);
                    // SetItemTimes fills stay, ignition and stop times. SetOdometer then sets
                    // RoutesLen from odometer readings, because in vehicle mode SetItemTimes
                    // leaves RoutesLen alone.
                    SetItemTimes(list);
                    SetOdometer(list);
                    mMainList.AddRange(list);
                }
                // Trimming waits until all vehicles are in, because it sorts the whole list. The
                // grouping by IdMo that it produces is what AddEmptyRows relies on when it inserts
                // titles.
                SortAndDiscarOutOfRangeRows();
                AddEmptyRows();
                // Runs after the titles are added. GetListCoordinates and SetListCoordinates
                // filter rows by the same coordinate check, so inserted rows take part only if
                // their points pass it.
                DegeocodeBorderPlace();
            }
            else
            {
                List<int> woIds = mParam.GetWorkersListFiltrByTags();
                if (woIds == null)
                    return false;
                if (woIds.Count == 0)
                    return true;

                GetWorkersRoutes(woIds);
                // Loops over workers that have routes in the widened window, not over woIds. A
                // filtered worker without any route therefore gets no rows at all.
                foreach (int workerId in mRoutesWO.Keys) //Dla kazdego
                {
                    mGpsPoints.Clear();
                    // Appends straight into mGpsPoints, which was just cleared.
                    FillGpsPointsWO(workerId);
                    mGpsPoints.Sort(delegate(GpsPoint x, GpsPoint y) { return x.Time.CompareTo(y.Time); }); //Sortowanie po czasie
                    List<CountryItemRow> list = CarInAreas(workerId, true);
                    // Sets IdMo and ListCars from overlapping routes. SetTachoTimes later looks up
                    // tachograph data by this IdMo, so this must run first.
                    SetCarsToWorker(list);
                    SetItemTimes(list);
                    mMainList.AddRange(list);
                }
                // Runs once over all rows after the loop and adds four tachograph totals to each
                // worker row.
                SetTachoTimes();
                SortAndDiscarOutOfRangeRows();
                // Unlike vehicle mode, worker titles and separators are added only when a summary
                // is requested.
                if (mParam.SummaryRep)
                    AddEmptyAndHeaderRowsWorker();
                DegeocodeBorderPlace();
            }
            return base.ReadData();
        }

        /// <summary>
        /// Sorts rows by id and entry time, then drops rows outside DateStart..DateStop for each
        /// id. A row entirely before DateStart is always dropped. A row that starts before the
        /// range and ends inside it is dropped only if it is the first row of that id. Example for
        /// one vehicle: A exits before DateStart and B straddles it, so A is removed and B kept;
        /// with B alone, B is removed. The backward pass applies the same rule at DateStop.
        /// </summary>
        private void SortAndDiscarOutOfRangeRows()
        {
            Timer.StartMeasure("Country.SortAndDiscarOutOfRangeRows");
            bool byCars = mParam.RepModeIsCars;
            if (byCars)
                mMainList.Sort(CompareByCars); //Sortowanie po samochodach i potem po czasie wjazdu
            if (!byCars)
                mMainList.Sort(CompareByWorkers); //Sortowanie po pracownikach i potem po czasie wjazdu
            // The two passes below need the rows of one id to be contiguous and ordered by entry
            // time, which the sort above provides.
            int lastId = -1;
            int currentId = -1;
            int howManyOutOfRange = 0;
            for (int i = 0; i < mMainList.Count; i++)
            {
                CountryItemRow currentRow = mMainList[i];
                // In worker mode every row here came from CarInAreas with IdWorker set, and title
                // rows are inserted only later, so Value is present.
                currentId = byCars ? currentRow.IdMo : currentRow.IdWorker.Value;
                // The counter restarts at each new id, so the straddling-row rule is judged
                // separately for each vehicle or worker.
                if (currentId != lastId)
                {
                    howManyOutOfRange = 0;
                    lastId = currentId;
                }
                if (currentRow.CountryOutDate< mParam.DateStart)
                { //Typowy przypadek - wyjazd przed zakresem
                    // Removing at i shifts the next row into i, so i is stepped back to revisit
                    // that index.
                    mMainList.RemoveAt(i); howManyOutOfRange++; i--; continue;
                }
                // Reached only when the exit is on or after DateStart. howManyOutOfRange is zero
                // only when no earlier row of this id was removed above.
                if (currentRow.CountryInDate < mParam.DateStart && currentRow.CountryOutDate >= mParam.DateStart && howManyOutOfRange == 0)
                { //Pierwszy wyjazd - tylko przed zakresem
                    mMainList.RemoveAt(i); i--; continue;
                }
            }
            howManyOutOfRange = 0;
            lastId = -1;
            // Walking from the end makes the first row seen for each id its latest entry. A row
            // straddling DateStop is therefore removed only when no later row of that id was
            // already removed as lying wholly after the range.
            for (int i = mMainList.Count - 1; i >= 0; i--)
            {
                CountryItemRow currentRow = mMainList[i];
                currentId = byCars ? currentRow.IdMo : currentRow.IdWorker.Value;
                if (currentId != lastId)
                {
                    howManyOutOfRange = 0;
                    lastId = currentId;
                }
                if (currentRow.CountryInDate > mParam.DateStop)
                { //Typowy przypadek - wjazd po zakresie
                    // No index fix-up is needed when removing while walking backwards.
                    mMainList.RemoveAt(i); howManyOutOfRange++; continue;
                }
                if (currentRow.CountryOutDate > mParam.DateStop && currentRow.CountryInDate <= mParam.DateStop && howManyOutOfRange == 0)
                { //Ostatni wyjazd - tylko po zakresie
                    mMainList.RemoveAt(i); continue;
                }
            }
            Timer.StopMeasure("Country.SortAndDiscarOutOfRangeRows");
        }

        /// <summary>
        /// Builds the outputs from the rows ReadData left, and the order matters. RecalcExtraData
        /// and InsertSummary read CountryDetails rows, so they run before RemoveDetails deletes
        /// them, and RecalcPrintTable renders whatever is left. RowsFetched then counts every row,
        /// including titles, separators and sums.
        /// </summary>
        public override bool Recalculate()
        {
            Timer.StartMeasure("Country.Recalculate");
            RecalcExtraData();
            if (mParam.SummaryRep)
                InsertSummary(!mParam.RepModeIsCars);
            if (!mParam.DetailsRep)
                RemoveDetails();
            RecalcPrintTable();
            UseResultTable = true;
            Timer.StopMeasure("Country.Recalculate");
            Timer.Report();
            RowsFetched = mMainList.Count;
            return true;
        }

        /// <summary>
        /// Adds tachograph totals in seconds to worker rows. Each of the worker's Driver
        /// identifiers is queried against the row's vehicle and stay interval, and the results are
        /// summed per state. Example: two driver cards with Drive 3600 and 1200 give TachoTimeDrive
        /// 4800.
        /// </summary>
        private void SetTachoTimes()
        {
            Timer.StartMeasure("Country.SetTachoTimes");
            foreach (CountryItemRow row in mMainList)
            {
                if (row.IdWorker.HasValue)
                {
                    // Without the worker cache the whole loop stops, leaving every tachograph
                    // value unset.
                    if (mWorkersCache == null) return; //protection
                    WorkerCacheObj worker = mWorkersCache.TryGetItem(row.IdWorker.Value);
                    if (worker != null)
                    {
                        // Every enum value starts at zero, so the four lookups below succeed even
                        // when no status rows exist, and the row then shows zero instead of
                        // nothing.
                        Dictionary<ETachoWorkState, int> tacho = new Dictionary<ETachoWorkState, int>();
                        foreach (ETachoWorkState value in Enum.GetValues(typeof(ETachoWorkState)))
                        {
                            tacho.Add(value, 0);
                        }
                        foreach (var card in worker.Identifiers)
                        {
                            if (card.RfidType == Torlafen.DataTypes.RfidType.Driver)
                            {
                                foreach (var item in GetTachoTimes(card.Rfid, row.IdMo, row.CountryInDate, row.CountryOutDate))
                                {
                                    // A key missing here can only be a state byte that is not a
                                    // defined ETachoWorkState value, since every defined value was
                                    // preloaded.
                                    if (tacho.ContainsKey(item.Key))
                                        tacho[item.Key] += item.Value;
                                    else
                                        Logs.Log(Logs.LogLevel.Warning, "Unknown tacho status {0} for vehicle {1}, time {2} {3}", item.Key, row.IdMo, row.CountryInDate, row.CountryOutDate);
                                }
                            }
                        }
                        row.TachoTimeDrive = tacho[ETachoWorkState.Drive];
                        // The Control state feeds the TachoTimeReady column.
                        row.TachoTimeReady = tacho[ETachoWorkState.Control];
                        row.TachoTimeRest = tacho[ETachoWorkState.Rest];
                        row.TachoTimeWork = tacho[ETachoWorkState.Work];
                    }
                }
            }
            Timer.StopMeasure("Country.SetTachoTimes");
        }

        /// <summary>
        /// For each row, every route of the worker that overlaps the stay (both ends inclusive)
        /// adds its vehicle to ListCars once. IdMo is overwritten on each match, so it ends as the
        /// vehicle of the last overlapping route in mRoutesWO order. A row with no overlapping
        /// route keeps its IdMo unchanged.
        /// </summary>
        private void SetCarsToWorker(List<CountryItemRow> list)
        {
            foreach (CountryItemRow it in list)
            {
                if(mRoutesWO.ContainsKey(it.IdWorker.Value))
                {
                    List<RouteTime> rt = mRoutesWO[it.IdWorker.Value];
                    foreach(RouteTime tm in rt)
                    {
                        if (it.CountryInDate <= tm.Stop && it.CountryOutDate >= tm.Start)
                        {
                            int moId = tm.IdMO;
                            it.IdMo = moId;
                            if (!it.ListCars.Contains(moId))                            
                                it.ListCars.Add(moId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the list already has a row with the same vehicle, worker and both dates.
        /// Nullable Equals makes two rows without a worker match each other.
        /// </summary>
        private bool RowExistInList(CountryItemRow newRow, List<CountryItemRow> list)
        {
            foreach (CountryItemRow row in list)
            {
                if (row.IdMo == newRow.IdMo && row.IdWorker.Equals(newRow.IdWorker) &&
                    row.CountryInDate == newRow.CountryInDate && row.CountryOutDate == newRow.CountryOutDate)
                    return true;
            }
            return false;
        }

        private void InsertSummary()
        {
            InsertSummary(false);
        }

        /// <summary>
        /// Builds one CountrySum row per key and area from CountryDetails rows, then places each
        /// key's sums right after that key's rows. The first detail row for a pair is copied with
        /// Copy(false) and retyped, and later rows are folded in by AddOneToSum. Example: rows for
        /// vehicle 5 in areas 1, 2, 1 followed by vehicle 7 give two sum rows for vehicle 5,
        /// inserted just before the first row with key 7.
        /// </summary>
        private void InsertSummary(bool byWorkers)
        {
            Dictionary<int, Dictionary<int, CountryItemRow>> dict = new Dictionary<int, Dictionary<int, CountryItemRow>>();
            foreach (CountryItemRow row in mMainList)
            {
                int key = GetSummaryId(byWorkers, row);
                // A negative key means a worker-mode row without a worker. Such rows, and all
                // non-detail rows, stay out of the sums.
                if (key >= 0 && row.RowType == ERowType.CountryDetails)
                {
                    if (dict.ContainsKey(key))
                    {
                        if (dict[key].ContainsKey(row.IdArea))
                            dict[key][row.IdArea].AddOneToSum(row);
                        else
                        {
                            CountryItemRow newRow = row.Copy(false);
                            newRow.RowType = ERowType.CountrySum;
                            dict[key].Add(row.IdArea, newRow);
                        }
                    }
                    else
                    {
                        Dictionary<int, CountryItemRow> dict2 = new Dictionary<int, CountryItemRow>();
                        CountryItemRow newRow = row.Copy(false);
                        newRow.RowType = ERowType.CountrySum;
                        dict2.Add(row.IdArea, newRow);
                        dict.Add(key, dict2);
                    }
                }
            }

            int lastkey = -1;
            for (int i = 0; i < mMainList.Count; i++)
            {
                CountryItemRow row = mMainList[i];
                int key = GetSummaryId(byWorkers, row);
                // A key change marks the end of the previous group, so its sums are inserted at
                // the current position, ahead of the row that starts the new group.
                if (key != lastkey && lastkey > 0 && dict.ContainsKey(lastkey))
                {
                    List<CountryItemRow> newList = new List<CountryItemRow>(dict[lastkey].Values);
                    mMainList.InsertRange(i, newList);
                    // Skips over the inserted rows so that i again points at the row read above
                    // before the loop advances.
                    i += newList.Count;
                }
                lastkey = key;
            }
            // The last group has no following key change, so its sums are appended at the end.
            if (lastkey > 0 && dict.ContainsKey(lastkey))
            {
                List<CountryItemRow> newList = new List<CountryItemRow>(dict[lastkey].Values);
                mMainList.InsertRange(mMainList.Count, newList);
            }
        }

        /// <summary>
        /// Returns the worker id in worker mode, or -1 when the row has none, and IdMo in vehicle
        /// mode.
        /// </summary>
        private int GetSummaryId(bool byWorkers, CountryItemRow data)
        { //klucz sumowania
            int key = -1;
            if (byWorkers)
            {
                if (data.IdWorker.HasValue)
                    key = data.IdWorker.Value;
            }
            else
                key = data.IdMo;
            return key;
        }

        /// <summary>
        /// Walks backwards so that each removal leaves the indexes still to be visited unchanged.
        /// </summary>
        private void RemoveDetails()
        {
            for (int i = mMainList.Count - 1; i >= 0; i--)
            {
                if (mMainList[i].RowType == ERowType.CountryDetails)
                    mMainList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Orders by vehicle id, then by entry time.
        /// </summary>
        private static int CompareByCars(CountryItemRow a, CountryItemRow b)
        {
            int res = a.IdMo.CompareTo(b.IdMo);
            if (res != 0)
                return res;
            return a.CountryInDate.CompareTo(b.CountryInDate);
        }

        /// <summary>
        /// Orders by worker id, then by entry time; a row without a worker compares equal to any
        /// row. During ReadData every row sorted here has a worker.
        /// </summary>
        private static int CompareByWorkers(CountryItemRow a, CountryItemRow b)
        {
            if (!a.IdWorker.HasValue)
                return 0;
            if (!b.IdWorker.HasValue)
                return 0;
            int res = a.IdWorker.Value.CompareTo(b.IdWorker.Value);
            if (res != 0)
                return res;
            return a.CountryInDate.CompareTo(b.CountryInDate);
        }

        /// <summary>
        /// At each change of IdMo, inserts an empty separator (except before the first group) and a
        /// CountryTitle row carrying that IdMo. Each insert advances i, so currentRow stays at
        /// index i. Example: ids 5, 5, 7 become title 5, 5, 5, empty, title 7, 7.
        /// </summary>
        private void AddEmptyRows()
        {
            int lastIdMO = -1;
            for (int i = 0; i < mMainList.Count; i++)
            {
                CountryItemRow currentRow = mMainList[i];
                if (currentRow.IdMo != lastIdMO)
                {
                    CountryItemRow empty = new CountryItemRow();
                    empty.RowType = ERowType.Empty;
                    if (i > 0)
                        mMainList.Insert(i++, empty); //Pusty wiersz na końcu kazdej tabeli
                    CountryItemRow header = new CountryItemRow();
                    header.RowType = ERowType.CountryTitle;
                    header.IdMo = currentRow.IdMo;
                    mMainList.Insert(i++, header);
                }
                lastIdMO = currentRow.IdMo;
            }
        }

        /// <summary>
        /// Same layout for workers, keyed by GetSummaryId. A row without a worker has key -1, and a
        /// title whose key is zero or below gets a null IdWorker.
        /// </summary>
        private void AddEmptyAndHeaderRowsWorker()
        {
            int lastIdWorker = -1;
            for (int i = 0; i < mMainList.Count; i++)
            {
                CountryItemRow currentRow = mMainList[i];
                int id = GetSummaryId(true, currentRow);
                if (id != lastIdWorker)
                {
                    CountryItemRow empty = new CountryItemRow();
                    empty.RowType = ERowType.Empty;
                    if (i > 0)
                        mMainList.Insert(i++, empty); //Pusty wiersz na końcu kazdej tabeli
                    CountryItemRow header = new CountryItemRow();
                    header.RowType = ERowType.WorkerTitle;
                    header.IdWorker = id <= 0 ? default(int?) : id;
                    mMainList.Insert(i++, header);
                }
                lastIdWorker = id;
            }
        }

        /// <summary>
        /// Rebuilds ResultTable from mMainList, one DataRow per entry. Country, stay, ignition,
        /// stop time and length are written only for detail and sum rows. Entry and exit dates,
        /// worker and InLocalize are written only for detail rows. Worker titles get the worker
        /// name, and tachograph columns are filled for any row that has them. Columns that are not
        /// written stay null.
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();
            foreach (CountryItemRow r in mMainList)
            {
                DataRow rw = ResultTable.NewRow();
                rw["RowName"] = r.RowName;
                rw["RowType"] = (int)r.RowType;
                if (r.RowType == ERowType.CountryDetails || r.RowType == ERowType.CountrySum)
                {
                    // Name and code are joined by one space.
                    rw["Country"] = string.Format("{0} {1}", r.Country, r.CountryCode);
                    rw["StayTime"] = AGS.TimeSpanFormat(r.StayTime, true, false);
                    rw["WorkTime"] = AGS.TimeSpanFormat(r.WorkTime, true, false);
                    rw["StopTime"] = AGS.TimeSpanFormat(r.StopTime, true, false);
                    // A null length becomes DBNull, so the numeric cell stays empty rather than
                    // showing 0.
                    rw["RoutesLen"] = r.RoutesLen.HasValue ? r.RoutesLen : DBNull.Value;
                    if (r.RowType == ERowType.CountryDetails)
                    {
                        // DateTime.ToLocalTime treats a value of unspecified kind as UTC, so
                        // stored times are shifted to the machine's time zone before display.
                        rw["CountryInDate"] = r.CountryInDate.ToLocalTime().Date.ToString("yyyy-MM-dd");
                        // TimeSpan.ToString gives hh:mm:ss, with a fraction only when the time has
                        // sub-second parts.
                        rw["CountryInTime"] = r.CountryInDate.ToLocalTime().TimeOfDay.ToString();
                        rw["CountryOutDate"] = r.CountryOutDate.ToLocalTime().Date.ToString("yyyy-MM-dd");
                        rw["CountryOutTime"] = r.CountryOutDate.ToLocalTime().TimeOfDay.ToString();
                        rw["Worker"] = r.WorkerName;
                        rw["InLocalize"] = r.BordeaPoints;
                    }
                }
                if (r.RowType == ERowType.WorkerTitle)
                    rw["Worker"] = r.WorkerName;
                if (r.TachoTimeDrive.HasValue)
                    rw["TachoTimeDrive"] = AGS.TimeSpanFormat((int)r.TachoTimeDrive, true, false);
                if (r.TachoTimeReady.HasValue)
                    rw["TachoTimeReady"] = AGS.TimeSpanFormat((int)r.TachoTimeReady, true, false);
                if (r.TachoTimeRest.HasValue)
                    rw["TachoTimeRest"] = AGS.TimeSpanFormat((int)r.TachoTimeRest, true, false);
                if (r.TachoTimeWork.HasValue)
                    rw["TachoTimeWork"] = AGS.TimeSpanFormat((int)r.TachoTimeWork, true, false);
                ResultTable.Rows.Add(rw);
            }
        }

        /// <summary>
        /// Computes both XML exports from the current detail rows and stores them together in
        /// ExtraData.
        /// </summary>
        public void RecalcExtraData()
        {
            ContryDataSetExtraData extra = new ContryDataSetExtraData();
            extra.ExtraData4TransInelo = RecalcExtraData4TransInelo();
            extra.ExtraDataTachospeed = RecalcExtraDataTachospeed();
            ExtraData = extra;            
        }

        /// <summary>
        /// Builds one XML document. Under Eksport/TRozListaKierowca it writes one TSysKierowca
        /// element per worker. Each holds the name and surname from the worker cache (or the worker
        /// id in both when the worker is not cached), a nested import definition holding the id,
        /// and one FRozListaOdcinekZagr record per stay in the worker's detail rows.
        /// </summary>
        private XmlDocument RecalcExtraData4TransInelo()
        {
            XmlNode drivers;
            XmlHelper xml = new XmlHelper(new XmlDocument());
            xml.Node = xml.CreateNewNode("Eksport");
            XmlNode eksport = xml.Node = xml.CreateNewNode("TRozListaKierowca");
            xml.CreateAttribute("type", "TSysListaKierowca");
            // Only CountryDetails rows with a worker take part, grouped by worker id.
            Dictionary<int, List<CountryItemRow>> dict = CreateDict4Trans();
            foreach (int key in dict.Keys)
            {
                List<CountryItemRow> list = dict[key];
                string name = "";
                string surname = "";
                WorkerCacheObj w = mWorkersCache.TryGetItem(key);
                if (w != null)
                {
                    name = w.Name;
                    surname = w.LastName;
                }
                else
                {
                    name = surname = key.ToString();
                }
                // Each worker element is created under eksport, so xml.Node is set back to it
                // first.
                xml.Node = eksport;
                {                    
                    drivers = xml.Node = xml.CreateNewNode("TSysKierowca");
                    xml.CreateAttribute("type", "TSysKierowca");
                    xml.PutValue("imie", name);
                    xml.PutValue("nazwisko", surname);                                       
                    {
                        xml.Node = xml.CreateNewNode("FSysListaDefinicjaImportuWartosc");
                        xml.CreateAttribute("type", "TSysListaDefinicjaImportuWartosc");                        
                        xml.Node = xml.CreateNewNode("TSysDefinicjaImportuWartosc");
                        xml.CreateAttribute("type", "TSysDefinicjaImportuWartosc");
                        xml.PutValue("wartosc", string.Format("{0}",key));
                        xml.Node = xml.CreateNewNode("SysDefinicjaImportu");
                        xml.CreateAttribute("type", "TSysDefinicjaImportu");
                        xml.PutValue("nazwa", "BRADEZA-LANNOBEX");                         

                        foreach (CountryItemRow it in list)
                        {
                            // Stays in the area named polska (after trimming and lowercasing) are
                            // left out of this export.
                            if (it.Country.Trim().ToLower().Equals("polska")) continue;                    
                            // Records attach to the worker element, not to the import definition
                            // created above.
                            xml.Node = drivers;
                            xml.Node = xml.CreateNewNode("FRozListaOdcinekZagr");
                            xml.CreateAttribute("type", "TRozListaOdcinekZagr");
                            AddCountryRecord(xml, it);
                        }
                    }
                }
            }
            return xml.OwnerDoc;
        }

        /// <summary>
        /// Returns nothing in vehicle mode. In worker mode it produces one XML document per vehicle
        /// found in the detail rows, keyed by a file name built from the vehicle name and the
        /// report range. Each document holds vehicle data, the drivers seen on that vehicle, one
        /// borderCrossing per detail row and an empty loadingUnloadingEntries element.
        /// </summary>
        private Dictionary<string, XmlDocument> RecalcExtraDataTachospeed()
        {
            var result = new Dictionary<string, XmlDocument>();
            if (mParam.RepModeIsCars) return result;
            var vehicleIds = GetVehicleIdsTachospeed();
            foreach (var vehicleId in vehicleIds)
            {
                var xml = new XmlHelper(new XmlDocument());
                var xmlLoadingUnloadingEntries = xml.CreateNewNode("export");
                xml.Node = xmlLoadingUnloadingEntries;

                    xml.CreateAttribute("version", "3");
                    xml.CreateAttribute("name", "Bradeza");
                // Vehicle details come from the measure-object cache by the row's IdMo, which
                // SetCarsToWorker set.
                var vehicle = CacheMeasureObjects.TryGetItem(vehicleId);
                var xmlVehicle = xml.CreateNewNode("vehicle");
                xml.Node = xmlVehicle;
                xml.PutValue("registrationNumber", vehicle.RegistrationNumber);
                xml.PutValue("registrationNation", vehicle.CountryCode);
                xml.PutValue("vin", vehicle.VIN);
                    
                xml.Node = xmlLoadingUnloadingEntries;
                var xmlLoadingEntries = xml.CreateNewNode("drivers");
                // The drivers are the distinct worker ids of this vehicle's detail rows.
                foreach (int driverId in GetDriverIdsForVehicleTachospeed(vehicleId))
                {
                    var driver = mWorkersCache.TryGetItem(driverId);
                    xml.Node = xmlLoadingEntries;
                    var xmlDriver = xml.CreateNewNode("driver");
                    xml.Node = xmlDriver;
                    // Picks the first identifier valid at the current clock time, not at the
                    // report dates: ApplyDate is on or before now and now is before ExpireDate,
                    // where no ExpireDate means no end. When none is valid, both card fields are
                    // written empty.
                    var rfid = driver.Identifiers.FirstOrDefault(x => DateTime.Now >= x.ApplyDate && DateTime.Now < x.ExpireDate.GetValueOrDefault(DateTime.MaxValue));
                    xml.PutValue("id", driverId);
                    xml.PutValue("firstName", driver.Name);
                    xml.PutValue("secondName", "");
                    xml.PutValue("surname", driver.LastName);
                    // Birth date in day.month.year form, or empty when unknown.
                    xml.PutValue("birthDate", driver.BirthDate.HasValue ? driver.BirthDate.Value.ToString("dd.MM.yyyy") : "");
                    xml.PutValue("personalNumber", driver.Pesel);
                    xml.PutValue("driverNationality", driver.CountryCode);
                    xml.PutValue("cardNumber", rfid != null ? rfid.RfidText : "");
                    xml.PutValue("cardNationality", rfid != null ? rfid.CountryCode : "");                    
                }

                xml.Node = xmlLoadingUnloadingEntries;
                var xmlBorderCrossings = xml.CreateNewNode("borderCrossings");
                foreach (var crossing in GetBorderCrossingsForVehicleTachospeed(vehicleId))
                {
                    xml.Node = xmlBorderCrossings;
                    var xmlLoadingEntry = xml.CreateNewNode("borderCrossing");
                    xml.Node = xmlLoadingEntry;
                    xml.PutValue("driverID", crossing.IdWorker.Value); //W Tachospeed jest numer id, a nie inteligent.                    
                    // Entry time is written as stored, without ToLocalTime, unlike the other
                    // export and the printed table.
                    xml.PutValue("date", crossing.CountryInDate.ToString("dd.MM.yyyy HH:mm:ss"));
                    // The "lon" element is filled from Longitude and "lat" from Latitude.
                    xml.PutValue("lon", crossing.FirstPointInCountry.Longitude.ToString("#.######", System.Globalization.CultureInfo.InvariantCulture));
                    xml.PutValue("lat", crossing.FirstPointInCountry.Latitude.ToString("#.######", System.Globalization.CultureInfo.InvariantCulture));
                    // The ISO code comes from the area's countryCode column. The other export uses
                    // CountryCode, which CarInAreas fills from the Info column.
                    xml.PutValue("country", crossing.CountryCodeISO);
                }

                xml.Node = xmlLoadingUnloadingEntries;
                var xmlCompanyEntries = xml.CreateNewNode("loadingUnloadingEntries");
                xml.Node = xmlCompanyEntries;
                // Colons from the formatted times become underscores, because a Windows file name
                // cannot contain a colon.
                string sDateInterval = String.Format("od {0} do {1}", mParam.DateStart.ToLocalTime().ToString(), mParam.DateStop.ToLocalTime().ToString()).Replace(":","_");
                string fileName = string.Format("{0} [{1}] TACHOSPEED.xml", vehicle.Name, sDateInterval);
                // Dictionary.Add throws ArgumentException if two vehicles produce the same file
                // name, for example when they share a Name.
                result.Add(fileName, xml.OwnerDoc);  
            }
            return result;
        }

        /// <summary>
        /// Distinct vehicle ids of the detail rows, in first-seen order.
        /// </summary>
        private List<int> GetVehicleIdsTachospeed()
        {
            return MainList.Where(x => x.RowType == ERowType.CountryDetails).Select(x => x.IdMo).Distinct().ToList();            
        }

        private List<int> GetDriverIdsForVehicleTachospeed(int vehicleId)
        {
            // Assumes every detail row has a worker, which holds in worker mode, the only mode
            // that calls this.
            return MainList.Where(x => x.RowType == ERowType.CountryDetails && x.IdMo == vehicleId).Select(x => x.IdWorker.Value).Distinct().ToList();
        }

        private List<CountryItemRow> GetBorderCrossingsForVehicleTachospeed(int vehicleId)
        {                        
            // Every detail row of the vehicle, in the list's current order.
            return MainList.Where(x => x.RowType == ERowType.CountryDetails && x.IdMo == vehicleId).ToList();
        }

        /// <summary>
        /// Groups detail rows that have a worker by worker id, keeping list order within each
        /// group. Title, sum, empty and worker-less rows are skipped.
        /// </summary>
        private Dictionary<int, List<CountryItemRow>> CreateDict4Trans()
        {
            Dictionary<int, List<CountryItemRow>> data = new Dictionary<int, List<CountryItemRow>>();
            foreach (CountryItemRow row in mMainList)
            {                
                if (row.RowType != ERowType.CountryDetails || row.IdWorker.HasValue == false)
                    continue;
                int key = row.IdWorker.Value;
                if (data.ContainsKey(key))
                    data[key].Add(row);
                else
                {
                    List<CountryItemRow> list = new List<CountryItemRow>();
                    list.Add(row);
                    data.Add(key, list);
                }
            }
            return data;
        }

        /// <summary>
        /// Writes one stay: entry and exit as local yyyy-MM-dd HH:mm:ss, then a SysPanstwo element
        /// whose sam value is the trimmed CountryCode, or a single space when that is empty.
        /// </summary>
        private void AddCountryRecord(XmlHelper h, CountryItemRow it)
        {
            h.Node = h.CreateNewNode("TRozOdcinekZagr");
            h.CreateAttribute("type", "TRozOdcinekZagr");
            h.PutValue("data_od", it.CountryInDate.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
            h.PutValue("data_do", it.CountryOutDate.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
            h.Node = h.CreateNewNode("SysPanstwo");
            h.CreateAttribute("type", "TSysPanstwo");
            string s = " ";
            if (!string.IsNullOrEmpty(it.CountryCode.Trim()))
                s = it.CountryCode.Trim();
            h.PutValue("sam", s);
        }

        /// <summary>
        /// Loads the area list and then its polygon points over one connection, assigning
        /// mAreasCords only when both reads succeed. Any exception is logged and false is returned,
        /// leaving the previous areas in place. The connection goes back through SqlConnMgr.Unlock
        /// in every case.
        /// </summary>
        private bool GetCountryAreas()
        {
            
            Timer.StartMeasure("Country.GetCountryAreas");
            SqlConnection c = null;
            try
            {
                c = AGS.SqlConn;
                List<CountryArea> areas = GetCountries(c);
                LoadCountriesArea(areas, c);
                mAreasCords = areas;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                Timer.StopMeasure("Country.GetCountryAreas");
                AGS.SqlConnMgr.Unlock(c);
            }
            return true;
        }

        /// <summary>
        /// Reads every area row. idAreaType is read as a 16-bit value. Text columns that are NULL
        /// leave the matching property at its default; the others are trimmed.
        /// </summary>
        private List<CountryArea> GetCountries(SqlConnection conn)
        {
            List<CountryArea> areas = new List<CountryArea>();
            SqlDataReader r = null;
            try
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT a.idArea, a.idAreaType, a.Info, a.Name, a.countryCode " +
                    " FROM [Ext_CommonData].[dbo].[AreasHidden] a";                    
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    CountryArea ca = new CountryArea();
                    ca.IdArea = r.GetInt32(0);
                    ca.AreaType = (AreaTypes)r.GetInt16(1);
                    if (!r.IsDBNull(2))
                        ca.Info = r.GetString(2).Trim();
                    if (!r.IsDBNull(3))
                        ca.Name = r.GetString(3).Trim();
                    if (!r.IsDBNull(4))
                        ca.Code = r.GetString(4).Trim();
                    areas.Add(ca);
                }
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                    r = null;
                }
            }
            return areas;
        }

        /// <summary>
        /// Reads all polygon points ordered by area and point id, so each area's vertices are
        /// appended in their stored order. Because the rows of one area arrive together, the area
        /// is looked up with Find only when idArea changes.
        /// </summary>
        private void LoadCountriesArea(List<CountryArea> areas, SqlConnection conn)
        {
            SqlDataReader r = null;
            try
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT ap.idArea, ap.lon, ap.lat " +
                    " FROM [Ext_CommonData].[dbo].[AreaPointsHidden] ap ORDER BY ap.idArea, ap.idPoint";
                CountryArea lastCountry = null;
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    int areaId = r.GetInt32(0);
                    if (lastCountry == null || lastCountry.IdArea != areaId)
                        lastCountry = areas.Find(delegate(CountryArea x) { return x.IdArea == areaId; });
                    double lon = r.GetDouble(1);
                    double lat = r.GetDouble(2);
                    // PositionPoint takes longitude first, then latitude.
                    lastCountry.Points.Add(new PositionPoint(lon, lat));
                }
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                    r = null;
                }
            }            
        }

        /// <summary>
        /// Returns the vehicle id when every route in the list uses the same vehicle, and -1 for an
        /// empty list or mixed vehicles. Example: routes on 12, 12, 12 give 12; routes on 12 and 15
        /// give -1.
        /// </summary>
        private int ChceckOneCar(List<RouteTime> routes)
        {//Czy dla tego pracownika wystepuja trasy tylko jednego pojazdu
            int firstMo = -1;
            if (routes.Count == 0)
                return -1;
            firstMo = routes[0].IdMO;
            foreach (RouteTime rt in routes)
            {
                if (firstMo != rt.IdMO)
                    return -1;
            }
            return firstMo;
        }

        /// <summary>
        /// Builds a worker's points in mGpsPoints. For each route it adds the sampled GPS of that
        /// route's vehicle, limited to the route's own interval, and then possibly the route start
        /// and stop positions. When all routes use one vehicle and that vehicle has no samples at
        /// all in the widened window, it returns before adding anything, so the worker gets no
        /// rows.
        /// </summary>
        private void FillGpsPointsWO(int workerID)
        {
            int num = 0;
            List<RouteTime> rtw = mRoutesWO[workerID];
            int onecar = ChceckOneCar(rtw); //Czy tylko pojazd na trasie

            // A vehicle id of 0 or below is handled like the mixed case and skips this check.
            if (onecar > 0)
            {
                List<GpsPoint> gps = FillGpsPoints(onecar, StartEx, StopEx);
                if (gps.Count == 0)
                    return;
            }

            foreach (RouteTime rt in rtw) //Tabla z rekordami routeWO
            {
                // Unlike vehicle mode, only the time the worker spent driving is queried, route by
                // route.
                mGpsPoints.AddRange(FillGpsPoints(rt.IdMO, rt.Start, rt.Stop));
                ++num;
            }

            if (mGpsPointsFromRoutesWO.ContainsKey(workerID))
            { //Gdy trasa ma punkty start i stop w różnych miejscach
                var gps = mGpsPointsFromRoutesWO[workerID];
                // With no samples at all, route positions are used only when at least one of them
                // lies outside the area named polska. When that area is missing,
                // PointsOnlyInPoland returns false, so the positions are always used.
                if (mGpsPoints.Count == 0)
                { //Gdy nie ma gps-ów
                    if (!PointsOnlyInPoland(gps)) //jesli znajdują się poza granicami Polski (Niemcy, Czechy, Słowacja) (bo w tym wypadku kórki wyjazdów próbowały nam "zasłonić")
                        mGpsPoints.AddRange(gps);//to dopiero weź z listy routowej jako fantom
                }
                else //standardowo, GPSy + fantom
                    mGpsPoints.AddRange(gps);
            }
        }
        
        /// <summary>
        /// Returns the GPS samples of one vehicle between start and stop inclusive, ordered by
        /// time, or null after logging when the query fails. Only rows in minutes 1, 6, 11 and so
        /// on of each hour are read, which thins the samples. Rows inside any of four latitude and
        /// longitude rectangles are excluded.
        /// </summary>
        private List<GpsPoint> FillGpsPoints(int idMO, DateTime start, DateTime stop)
        {
            Timer.StartMeasure("Country.FillGpsPoints");
            int howmany = 0;
            SqlDataReader r = null;
            SqlConnection conn = null;
            List<GpsPoint> points = new List<GpsPoint>();
            try
            {
                conn = AGS.SqlConn;

                StringBuilder sb = new StringBuilder();
                sb.Append(" SELECT time, longitude, latitude ");
                sb.Append(" FROM ValuesGPS ");
                sb.Append(" WHERE idMeasureObject = @idMeasureObject ");
                sb.Append(" AND time <= @stop AND time >= @start  ");
                // Keeps every row whose minute leaves remainder 1 when divided by 5, such as
                // 10:01:30 and 10:06:05, but not 10:03:00.
                sb.Append(" AND DATEPART(minute, time) % 5 = 1 "); // + 1 min - tak by zlapalo >=

                sb.Append("  AND ");
                sb.Append("  (  ");
                // A point is kept only if it lies outside all four rectangles. For example,
                // latitude 52 and longitude 20 fall inside the first one, so that point is
                // dropped.
                sb.Append("    (latitude < 51.138303 OR latitude > 54.00001 OR longitude < 15.330451 OR longitude > 22.580009)  ");
                sb.Append("     AND ");
                sb.Append("    (latitude < 50.537871814 OR latitude > 51.22752790 OR longitude < 16.671752929 OR longitude > 23.280029296) ");
                sb.Append("     AND ");
                sb.Append("    (latitude < 49.81398034 OR latitude > 50.50908796 OR longitude < 19.6875 OR longitude > 21.884765625) ");
                sb.Append("     AND ");
                sb.Append("    (latitude < 50.035973672 OR latitude > 50.5204121867 OR longitude < 18.731689453 OR longitude > 19.621582031)  ");
                sb.Append(" )  ");

                sb.Append(" AND latitude < 360 AND longitude < 360 ");  //  10 czerwca 2015 - dodane zabezpieczenie na pkt latitude = 512.0000 oraz longitude >= 512.0000

                sb.Append(" ORDER BY time ");

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMO;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = start;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = stop;
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    GpsPoint gp = new GpsPoint();
                    gp.Time = r.GetDateTime(0);
                    gp.Longitude = r.GetDouble(1);
                    gp.Latitude = r.GetDouble(2);                    
                    points.Add(gp);
                    howmany++;
                }
                r.Close();
                r = null;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                Timer.StopMeasure("Country.FillGpsPoints");
                if (r != null)
                {
                    r.Close();
                }
                // The connection is handed back even when the query throws.
                AGS.SqlConnMgr.Unlock(conn);
            }
            return points;
        }

        /// <summary>
        /// For each vehicle, reads its routes over the widened window through BradeZa, ordered by
        /// start time. Each route is recorded as a RouteTime, and its start and stop locations
        /// become extra points. Empty lists are registered even for vehicles with no routes. Any
        /// error is logged and false is returned, keeping whatever was added before the failure.
        /// </summary>
        private bool GetCarRoutes(List<int> moIds)
        {
            Timer.StartMeasure("Country.GetAllCarRoutes");
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                IBradeZa bradeza = BradeZa.BradeZa.CreateInstance(conn);

                foreach (int moId in moIds)
                {
                    var obj = bradeza.GetVehicle(moId);

                    List<RouteTime> list = null;
                    if (!mRoutes.TryGetValue(moId, out list))
                    {
                        list = new List<RouteTime>();
                        mRoutes.Add(moId, list);
                    }

                    List<GpsPoint> gpsPoints = null;
                    if (!mGpsPointsFromRoutes.TryGetValue(moId, out gpsPoints))
                    {
                        gpsPoints = new List<GpsPoint>();
                        mGpsPointsFromRoutes.Add(moId, gpsPoints);
                    }

                    foreach (var route in obj.GetRoutes(this.StartEx, this.StopEx, EventLoadDetails.Location).OrderBy(x=> x.StartTime))
                    {
                        list.Add(new RouteTime(route.StartTime, route.StopTime, route.IdVehicle));
                        if (route.StartLocation != null)
                        {
                            GpsPoint gp = new GpsPoint();
                            gp.Latitude = route.StartLocation.Latitude;
                            gp.Longitude = route.StartLocation.Longitude;
                            gp.Time = route.StartTime;
                            gpsPoints.Add(gp);
                        }
                        // A stop position later than StopEx is left out, so no extra point falls
                        // after the window; start positions are kept as they are.
                        if (route.StopLocation != null && route.StopTime <= StopEx)
                        {
                            GpsPoint gp = new GpsPoint();
                            gp.Latitude = route.StopLocation.Latitude;
                            gp.Longitude = route.StopLocation.Longitude;
                            gp.Time = route.StopTime;
                            gpsPoints.Add(gp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            Timer.StopMeasure("Country.GetAllCarRoutes");
            return true;
        }

        /// <summary>
        /// Asks BradeZa for the vehicles the workers drove in the widened window, then walks each
        /// vehicle's routes with their driver. A route is kept only if its driver has an IdWorker
        /// that is in woIds. A worker's lists are created on the first such route, so mRoutesWO
        /// ends with keys only for workers who actually drove.
        /// </summary>
        private bool GetWorkersRoutes(List<int> woIds)
        {
            Timer.StartMeasure("Country.GetWorkersRoutes");
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                IBradeZa bradeza = BradeZa.BradeZa.CreateInstance(conn);

                var vehicles = bradeza.GetVehiclesForWorkersWasDriving(woIds, StartEx, StopEx);

                foreach (var vehicle in vehicles)
                {
                    foreach (var routeEvent in vehicle.GetRoutes(StartEx, StopEx, EventLoadDetails.Location | EventLoadDetails.Driver).OrderBy(x=>x.StartTime))
                    {
                        if (routeEvent.Driver == null) continue;

                        var driverID = routeEvent.Driver.IdWorker;
                        if (!driverID.HasValue) continue;
                        if (!woIds.Contains(driverID.Value)) continue;

                        List<RouteTime> list = null;
                        if (!mRoutesWO.TryGetValue(driverID.Value, out list))
                        {
                            list = new List<RouteTime>();
                            mRoutesWO.Add(driverID.Value, list);
                        }

                        List<GpsPoint> fantomPoints = null;
                        if (!mGpsPointsFromRoutesWO.TryGetValue(driverID.Value, out fantomPoints))
                        {
                            fantomPoints = new List<GpsPoint>();
                            mGpsPointsFromRoutesWO.Add(driverID.Value, fantomPoints);
                        }

                        // Routes are appended vehicle by vehicle, each vehicle's in start order,
                        // so a worker's list is not sorted across vehicles.
                        list.Add(new RouteTime(routeEvent.StartTime, routeEvent.StopTime, routeEvent.IdVehicle));

                        if (routeEvent.StartLocation != null)
                        {
                            GpsPoint gp = new GpsPoint();
                            gp.Latitude = routeEvent.StartLocation.Latitude;
                            gp.Longitude = routeEvent.StartLocation.Longitude;
                            gp.Time = routeEvent.StartTime;
                            fantomPoints.Add(gp);
                        }
                        if (routeEvent.StopLocation != null && routeEvent.StopTime <= StopEx)
                        {
                            GpsPoint gp = new GpsPoint();
                            gp.Latitude = routeEvent.StopLocation.Latitude;
                            gp.Longitude = routeEvent.StopLocation.Longitude;
                            gp.Time = routeEvent.StopTime;
                            fantomPoints.Add(gp);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            Timer.StopMeasure("Country.GetWorkersRoutes");
            return true;
        }

        /// <summary>
        /// Fills durations in seconds for each row: StayTime from entry to exit, WorkTime from the
        /// routes overlapping the stay, and StopTime as the remainder. Example: a 10-hour stay with
        /// 6 hours of routes gives 36000, 21600 and 14400. The int cast drops fractions of a
        /// second.
        /// </summary>
        private void SetItemTimes(List<CountryItemRow> list)
        {
            Timer.StartMeasure("Country.SetItemTimes");
            foreach (CountryItemRow it in list)
            {
                double routesLen = 0d;
                TimeSpan ts = it.CountryOutDate - it.CountryInDate;
                it.StayTime = (int)ts.TotalSeconds;
                it.WorkTime = GetIgnitionTime(it, out routesLen);
                // In worker mode RoutesLen comes from odometer readings per route piece; in
                // vehicle mode SetOdometer sets it afterwards.
                if (!mParam.RepModeIsCars)
                    it.RoutesLen = routesLen;
                it.StopTime = it.StayTime - it.WorkTime;
            }
            Timer.StopMeasure("Country.SetItemTimes");
        }

        /// <summary>
        /// Reads the odometer at entry and at exit for each row and sets RoutesLen to their
        /// difference. A start reading of 0 or below is logged and dropped, while a stop reading is
        /// dropped only when negative. Example: 1000.5 at entry and 1250 at exit give 249.5; if
        /// either reading is dropped, RoutesLen stays null.
        /// </summary>
        private void SetOdometer(List<CountryItemRow> list)
        {
            Timer.StartMeasure("Country.SetOdometer");
            foreach (CountryItemRow row in list)
            {
                row.OdometerStart = GetOdometer(row.IdMo, row.CountryInDate);
                if (row.OdometerStart <= 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "GetOdometer({0}, {1}) <= 0  ", row.IdMo, row.CountryInDate);
                    row.OdometerStart = null;
                }

                row.OdometerStop = GetOdometer(row.IdMo, row.CountryOutDate);

                if (row.OdometerStop < 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "GetOdometer({0}, {1}) < 0  ", row.IdMo, row.CountryOutDate);
                    row.OdometerStop = null;
                }

                row.RoutesLen = null;
                if (row.OdometerStart.HasValue && row.OdometerStop.HasValue)
                    row.RoutesLen = row.OdometerStop.Value - row.OdometerStart.Value;
            }
            Timer.StopMeasure("Country.SetOdometer");
        }

        /// <summary>
        /// Reads one odometer value with dbo.GetOdometerNoSynch. Unboxing resultObj as float
        /// succeeds only when the scalar is a SQL real. Any other type throws InvalidCastException,
        /// which is caught, logged and turned into -1.
        /// </summary>
        public float GetOdometer(int idVehicle, DateTime dt)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand sqlCmd = conn.CreateCommand();
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.CommandText = "SELECT dbo.GetOdometerNoSynch(@idMO, @time)";
                sqlCmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idVehicle;
                sqlCmd.Parameters.Add("@time", SqlDbType.DateTime).Value = dt;               
                sqlCmd.Prepare();
                object resultObj = sqlCmd.ExecuteScalar();
                // A NULL result is read as 0; -1 means the query failed. Callers treat
                // negative values as errors and may treat 0 as a missing reading.
                if (DBNull.Value.Equals(resultObj))
                    return 0;
                return (float)resultObj;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
            return -1;
        }

        /// <summary>
        /// Distance between two odometer readings, or 0 unless both readings are above zero;
        /// negative readings are also logged. Example: 500 and 620 give 120, while 0 and 620 give
        /// 0.
        /// </summary>
        private double GetRouteLenFromOdometer(int idmo, DateTime start, DateTime stop)
        {
            double len = 0d;
            float odoStart = GetOdometer(idmo, start);
            if (odoStart < 0)
                Logs.Log(Logs.LogLevel.Error, "GetOdometer({0}, {1}) < 0  ", idmo, start);
            float odostop = GetOdometer(idmo, stop);
            if (odostop < 0)
                Logs.Log(Logs.LogLevel.Error, "GetOdometer({0}, {1}) < 0  ", idmo, stop);
            if (odoStart > 0 && odostop > 0)
                len = odostop - odoStart;
            return len;
        }

        private Dictionary<ETachoWorkState, int> GetTachoTimes(long idCard, int idMO, DateTime start, DateTime stop)
        {
            Dictionary<ETachoWorkState, int> result = new Dictionary<ETachoWorkState, int>();
            SqlDataReader r = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                StringBuilder sb = new StringBuilder();

                sb.Append(" WITH TachoTimes AS ( ");
                sb.Append("        select t.idCard, t.idmo, t.state, t.start, t.stop, ");
                sb.Append("        \"diff2\" =  ");
                sb.Append(" 	   CASE ");
                sb.Append("         WHEN (@start > t.start AND t.stop is null) THEN (DATEDIFF(second, @start, @stop))  ");
                sb.Append("         WHEN (t.stop is null) THEN (DATEDIFF(second, t.start, @stop))  ");
                sb.Append("         WHEN (@start > t.start AND t.stop > @stop) THEN (DATEDIFF(second, @start, @stop))          ");
                sb.Append(" 		WHEN (t.stop > @stop) THEN (DATEDIFF(second, t.start, @stop))  ");
                sb.Append("         WHEN (@start > t.start ) THEN (DATEDIFF(second, @start, t.stop))  ");
                sb.Append(" 		ELSE  (DATEDIFF(second, t.start, t.stop))  ");
                sb.Append("        END		  	          ");
                sb.Append("        FROM TachoCardStatus t             ");
                // Only intervals overlapping the window are read, and none at all when start is
                // not before stop, which gives an empty result.
                sb.Append("        WHERE t.start < @stop  AND ( t.stop > @start OR t.stop is null) AND (@start < @stop) ");
                sb.Append(" 	   AND t.idCard = @idCard ");
                sb.Append(" 	   AND t.idMO = @idMO  ");
                sb.Append("        ) ");
                sb.Append(" 	   SELECT  tt.state,  SUM(diff2)  FROM TachoTimes tt ");
                sb.Append(" 	   GROUP BY tt.state ");



                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@idCard", SqlDbType.BigInt).Value = idCard;
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = start;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = stop;
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    // GetByte and GetInt32 require the state to come back as tinyint and the sum
                    // as int.
                    result.Add((ETachoWorkState)r.GetByte(0), r.GetInt32(1));
                }
                r.Close(); r = null;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                if (r != null)
                    r.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }
            return result;
        }

        /// <summary>
        /// Adds up the seconds of the routes that overlap the stay, each clipped to the stay. The
        /// four tests are mutually exclusive: route inside, route starting before entry, route
        /// ending after exit, or route covering the whole stay. Example for a stay from 10:00 to
        /// 18:00: routes 09:00-11:00, 12:00-13:00 and 17:00-19:00 add 3600 each, 10800 in all. A
        /// route ending exactly at 10:00 adds nothing.
        /// </summary>
        private int GetIgnitionTime(CountryItemRow row, out double routesLen)
        {
            int result = 0;
            routesLen = 0d;
            List<RouteTime> list = null;
            if (mParam.RepModeIsCars)
            {
                if (mRoutes.ContainsKey(row.IdMo))
                    list = mRoutes[row.IdMo];
            }
            else
            {
                // Worker-mode rows always carry IdWorker, which CarInAreas sets.
                if (mRoutesWO.ContainsKey(row.IdWorker.Value))                
                    list = mRoutesWO[row.IdWorker.Value];                
            }
            if (list != null)
            {
                foreach (RouteTime rt in list)
                {
                    //routa w dziedzinie wyjazdu za granice                     
                    if (rt.Start >= row.CountryInDate && rt.Stop <= row.CountryOutDate)
                    {
                        TimeSpan ts = rt.Stop - rt.Start;
                        result += (int)ts.TotalSeconds;
                        if (!mParam.RepModeIsCars)
                            routesLen += GetRouteLenFromOdometer(rt.IdMO, rt.Start, rt.Stop); //tu wylicza tylko dla solo (bo m.RepModeIsCars = false)
                    }
                    //routa startuje przed za granicą
                    if (rt.Start < row.CountryInDate && rt.Stop > row.CountryInDate && rt.Stop <= row.CountryOutDate)
                    {
                        TimeSpan ts = rt.Stop - row.CountryInDate;
                        result += (int)ts.TotalSeconds;
                        if (!mParam.RepModeIsCars)
                            routesLen += GetRouteLenFromOdometer(rt.IdMO, row.CountryInDate, rt.Stop); //j.w.
                    }
                    //routa kończy się po wyjeździe do kraju
                    if (rt.Stop > row.CountryOutDate && rt.Start < row.CountryOutDate && rt.Start >= row.CountryInDate)
                    {
                        TimeSpan ts = row.CountryOutDate - rt.Start;
                        result += (int)ts.TotalSeconds;
                        if (!mParam.RepModeIsCars)
                            routesLen += GetRouteLenFromOdometer(rt.IdMO, rt.Start, row.CountryOutDate); //j.w.
                    }
                    //routa wystepuje wewnatz wyjazdu za granice
                    if (rt.Start < row.CountryInDate && rt.Stop > row.CountryOutDate)
                    {
                        TimeSpan ts = row.CountryOutDate - row.CountryInDate;
                        result += (int)ts.TotalSeconds;
                        if (!mParam.RepModeIsCars)
                            routesLen += GetRouteLenFromOdometer(rt.IdMO, row.CountryInDate, row.CountryOutDate); //j.w.
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the stays of one vehicle or worker in every area from the time-ordered mGpsPoints,
        /// scanning each area separately. The first point inside opens a row with its time and
        /// position, and later inside points move the last position. The first point outside closes
        /// the row with that outside point's time. Example: points out at 08:00, in at 09:00 and
        /// 10:00, and out at 11:00 give one stay from 09:00 to 11:00. Rows come out grouped by
        /// area, and a point inside two areas opens a row in each.
        /// </summary>
        private List<CountryItemRow> CarInAreas(int id, bool isWorker)
        {
            Timer.StartMeasure("Country.CarInAreas");
            List<CountryItemRow> crossings = new List<CountryItemRow>();
            foreach (CountryArea co in this.mAreasCords)
            {
                CountryItemRow row = null;
                int num = 0;
                foreach (GpsPoint gp in mGpsPoints)
                {
                    ++num;
                    if (co.InArea(gp))
                    { //Czy punkt nalezy do obszaru (kraju)
                        if (row != null)
                        { //Więcej niż 1 punkt z rzedu
                            row.LastPointInCountry = new PositionPoint(gp.Longitude, gp.Latitude);
                        }
                        else
                        {
                            row = new CountryItemRow();
                            if (isWorker)
                                row.IdWorker = id;
                            else
                                row.IdMo = id;
                            row.IdArea = co.IdArea;
                            row.Country = co.Name;
                            // CountryCode holds the area's Info text, and CountryCodeISO holds its
                            // countryCode column.
                            row.CountryCode = co.Info;
                            row.CountryCodeISO = co.Code;
                            row.CountryInDate = gp.Time;
                            row.FirstPointInCountry = new PositionPoint(gp.Longitude, gp.Latitude);
                        }
                    }
                    else if (row != null)
                    { //Jezeli przedtem byl punkt w kraju
                        row.CountryOutDate = gp.Time;                       
                        crossings.Add(row);
                        row = null;
                    }
                }
                // A stay still open after the last point is closed at that point's time. A stay
                // opened by the single final point would have equal times, so it is dropped.
                if (row != null)
                {
                    row.CountryOutDate = mGpsPoints[mGpsPoints.Count - 1].Time;
                    if (row.CountryOutDate != row.CountryInDate)
                        crossings.Add(row);
                    row = null;
                }
            }

            Timer.StopMeasure("Country.CarInAreas");
            return crossings;
        }

        //Znajdź polskę w polach: najpierw wszędzie tam, potem routówki dla pracowników. Potrzebne do wstawienia Fantomów.
        private CountryArea FindPL()
        {
            // Returns the first area whose trimmed, lowercased name is polska, or null when none
            // matches.
            foreach (CountryArea co in mAreasCords)
            {
                if (co.Name.ToLower().Trim() == "polska")
                {
                    return co;
                }
            }
            return null;
        }

        //Jeśli punkty GPS nie zawierają się od razu w polskich granicach, to spróbuj znaleźć routówkę i zbadać, czy ta również nie znajduje się poza PL.
        //Ma to zapobiec przekłamaniom raportu.
        private bool PointsOnlyInPoland(List<GpsPoint> gpsPoints)
        {
            // True only when that area exists and every point is inside it; an empty list gives
            // true.
            var pl = FindPL();
            if (pl == null) return false;

            foreach (var point in gpsPoints)
            {
                if (!pl.InArea(point)) return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the first entry point of each row into a text place description with one batch
        /// call to the map data service. Nothing changes when there is no service, when it returns
        /// null, or when its result count differs from the request; the count mismatch is also
        /// logged.
        /// </summary>
        private void DegeocodeBorderPlace()
        {
            Timer.StartMeasure("Country.DegeocodeBorderPlace");
            IMapDataService map = ModInfo.GetMapDataSource();
            if (map == null)
                return;

            List<Torlafen.MapInterface.PositionPoint> coordst = GetListCoordinates();            
            if (coordst.Count > 0)
            {
                List<PointDescription> mapDegeocodeResult = map.Degeocode(coordst, null);
                if (mapDegeocodeResult == null)
                    return;

                if (mapDegeocodeResult.Count != coordst.Count)
                {
                    Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
                    return;
                }
                SetListCoordinates(mapDegeocodeResult);
            }
            Timer.StopMeasure("Country.DegeocodeBorderPlace");
        }

        /// <summary>
        /// Must select rows with the same test, in the same order, as SetListCoordinates, because
        /// the results are matched back by position.
        /// </summary>
        private List<PositionPoint> GetListCoordinates()
        {
            List<PositionPoint> points = new List<PositionPoint>();

            foreach (CountryItemRow it in mMainList)
            {
                if (LonLat.CorectCoordinate(it.FirstPointInCountry))
                {
                    {
                        points.Add(it.FirstPointInCountry);
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// Assigns the descriptions in order to the rows that pass the same coordinate test used to
        /// build the request, advancing index once per such row.
        /// </summary>
        private void SetListCoordinates(List<PointDescription> mapDegeocodeResult)
        {
            int index = 0;
            const string descPattern = "{0}; {C}";
            foreach (CountryItemRow it in mMainList)
            {
                if (LonLat.CorectCoordinate(it.FirstPointInCountry))
                    it.FirstPiontInCountryStr = mapDegeocodeResult[index++].ToString(descPattern);
            }
        }
    }
}
