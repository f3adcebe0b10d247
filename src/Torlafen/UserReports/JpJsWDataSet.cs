/*
 * Builds a per-route report table for workers from rows that ReadData merges into EntryTable.
 * Recalculate turns each entry row that passes the shift filter, or the weekday-and-hour filter,
 * into a ResultTable row with stop gaps, coordinates, map links and speed figures. When the maps
 * module is loaded, it then swaps the coordinate texts for degeocoded descriptions, adds fuel use
 * per route and appends area names. The finished table is copied into AllCalculatedRows, and
 * ApplyFilters rebuilds ResultTable from that copy with the text filter. InitializeShiftsFilter
 * must fill mShiftLstDict before FilterRoute reads it.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Organizer;
using Torlafen.Reports;
using FentaTo.Log;

#endregion

namespace Torlafen.UserReports
{
    /// <summary>
    /// ReadData must run before Recalculate, because Recalculate reads only EntryTable and writes
    /// into the columns the constructor declares.
    /// </summary>
    public class JpJsWDataSet : ReportDataSet
    {
        /// <summary>
        /// Every filter and query here reads this object, so Parameters must be set before ReadData
        /// or Recalculate.
        /// </summary>
        private JpJsWParamsObj mParam;

        /// <summary>
        /// Maps a vehicle id to its shift periods. It is filled only in shift mode with a nonzero
        /// ShiftNo, and a vehicle absent from it is never dropped by FilterRoute.
        /// </summary>
        private Dictionary<int, List<ShiftData>> mShiftLstDict = new Dictionary<int, List<ShiftData>>();
        /// <summary>
        /// Stage timestamps taken with UtcNow: slots 0–1 bracket the read, 2–3 the fuel query, 4–5
        /// the area query, 8–9 degeocoding and 10–13 the later stages of Recalculate.
        /// </summary>
        private DateTime[] mTimeElaps = new DateTime[15];

        /// <summary>
        /// Declares the ResultTable schema. Every column that Recalculate, GetFuel and GetAreas
        /// write must exist here, and the types matter because later code casts Distance, AvgSpeed
        /// and MaxSpeed to double and RouteTime to int.
        /// </summary>
        public JpJsWDataSet()
        {
            AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WrkName", Type.GetType("System.String"));

            //kolumny do prezentacji niepogrupowanej
            AddColumn(ResultTable, "RouteStart", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RouteStop", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RouteStopString", Type.GetType("System.String"));
            AddColumn(ResultTable, "NextRouteStart", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RouteStartPozHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteStopPozHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            // Recalculate sums this column and divides the total by 3600, so it is treated as
            // seconds when the summary speed is computed.
            AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MaxSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LatitudeStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LongitudeStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RouteStartPoz", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteStopPoz", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteStartTimeDif", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RouteStopTimeDif", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "FUsed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FUsageKM", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Note", Type.GetType("System.String"));
            AddColumn(ResultTable, "Counter", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WholeUsageKM", Type.GetType("System.Double"));
            AddColumn(ResultTable, "HyperLinkStart", Type.GetType("System.String"));
            AddColumn(ResultTable, "HyperLinkStop", Type.GetType("System.String"));
            // Recalculate sets this to false on every row, and only GetAreas sets it to true.
            AddColumn(ResultTable, "StopInArea", Type.GetType("System.Boolean"));
            AddColumn(ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "IsJP", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "JPJS", Type.GetType("System.String"));
            AddColumn(ResultTable, "ChangedByIdUser", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MachineName", Type.GetType("System.String"));
            AddColumn(ResultTable, "ChangeDate", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "IdAttribute", Type.GetType("System.Int32"));
            // Only GetFuel writes this column, and only on rows it queries, so other rows keep
            // DBNull.
            AddColumn(ResultTable, "ShowFuelInfo", Type.GetType("System.Boolean"));
            // Filled only on the last kept row, and only when the summed RouteTime is positive.
            AddColumn(ResultTable, "AverageSpeedSummary", Type.GetType("System.Double"));
            AddColumn(ResultTable, "DriverSource", Type.GetType("System.Byte"));
        }

        /// <summary>
        /// Holds the complete result of the last successful Recalculate, before the text filter. It
        /// is null during a recalculation and after a failed one, and ApplyFilters then leaves
        /// ResultTable empty.
        /// </summary>
        public DataTable AllCalculatedRows { get; private set; }

        public override IReportParameters Parameters
        {
            get => mParam;
            // Stores a copy built by the copy constructor, so the caller's object can change later
            // without affecting the report. Passing any other parameter type makes the cast throw
            // InvalidCastException.
            set => mParam = new JpJsWParamsObj((JpJsWParamsObj)value);
        }

        /// <summary>
        /// RowsFetched stays -1 unless the merge succeeds. A SqlException is logged and shown to
        /// the user, and the method returns false without calling the base ReadData.
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = -1;

            try
            {
                mTimeElaps[0] = DateTime.UtcNow;
                EntryTable.Merge(JPJSData.GetMergedJPJSROUTESForWorker(mParam));
                // This counts every row in EntryTable after the merge, not only the rows just
                // fetched.
                RowsFetched = EntryTable.Rows.Count;
                mTimeElaps[1] = DateTime.UtcNow;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }

            return base.ReadData();
        }

        /// <summary>
        /// Works in two passes over the rows. The first pass builds the result rows and queues
        /// positions that have no stored address. The second pass, run only with the maps module,
        /// fills the descriptions. Fuel, areas, the snapshot and the text filter follow in that
        /// order. The method returns false as soon as a step fails.
        /// </summary>
        public override bool Recalculate()
        {
            // Cleared first so that an early return leaves no stale snapshot for ApplyFilters to
            // re-import.
            AllCalculatedRows = null;
            // Collects only the vehicles of kept rows, and GetAreas later limits its query to
            // them.
            var lIds = new HashSet<int>(); // lista pojazdów do określenia stref                   
            // Positions that need degeocoding, in the order start then stop of each result row.
            // The second pass consumes the degeocoded list in that same order with its counter.
            var posDSList = new List<PositionPoint>();

            UseResultTable = true;

            DataRow row;
            DataRow nextRow = null;
            DataRow lastRow = null;
            var maxSpeed = 0.0;
            var summaryDistance = 0.0;
            var summaryTime = 0;
            // Both settings fall back to the shown defaults when they are missing from the
            // configuration.
            var coordsFormat = Kernel.AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
            var googleMapType = Kernel.AGS.Config.GetValue("/Main/Maps/GoogleLinkMapType", "m");
            // Keyed by IdEvent, each value holds two slots: the stored start address and the
            // stored stop address. An empty slot means that point was queued for degeocoding
            // instead.
            var descriptions = new Dictionary<int, string[]>();

            // Must run before the loop, because FilterRoute reads mShiftLstDict.
            InitializeShiftsFilter();

            var rc = EntryTable.Rows.Count;
            // Indices run over the whole EntryTable, so the next-row lookup below can land on a
            // row that the filter drops or that belongs to another vehicle.
            for (var i = 0; i < rc; i++)
            {
                row = EntryTable.Rows[i];
                var newRow = ResultTable.NewRow();
                var startDate = (DateTime)row["RouteStart"];
                var IdMo = (int)row["IdMeasureObject"];

                // A filtered row's newRow is created but never added to ResultTable.
                if (FilterRoute(startDate, IdMo))
                    continue;

                lIds.Add(IdMo);
                newRow["IdEvent"] = row["IdEvent"];
                newRow["IdAttribute"] = row["IdAttribute"];
                newRow["WrkName"] = row["WrkName"];
                newRow["ChangedByIdUser"] = row["ChangedByIdUser"];
                newRow["ChangeDate"] = row["ChangeDate"];
                newRow["MachineName"] = row["MachineName"];

                var startTime = (DateTime)row["RouteStart"];
                var stopTime = (DateTime)row["RouteStop"];
                // The date is shown only when the day of the month differs. For example, a start
                // at 23:50 and a stop at 00:10 the next day gives "dd-MM-yyyy HH:mm:ss". The day
                // check uses the stored values before they are converted to local time.
                newRow["RouteStopString"] = stopTime.ToLocalTime()
                    .ToString(startTime.Day != stopTime.Day ? "dd-MM-yyyy HH:mm:ss" : "HH:mm:ss");
                newRow["RouteStart"] = row["RouteStart"];
                newRow["RouteStop"] = row["RouteStop"];

                newRow["Note"] = row["Note"];
                newRow["IdMeasureObject"] = row["IdMeasureObject"];
                newRow["IsJP"] = row["IsJP"];
                // The IsJP integer is cast to ERouteType and turned into display text.
                newRow["JPJS"] = JPJSData.GetRouteType((ERouteType)(int)row["IsJP"]);
                newRow["StopInArea"] = false;

                // StopTime is the gap in seconds to the next entry row's start, and a negative gap
                // becomes 0. For example, a stop at 10:00:00 and a next start at 10:05:30 give
                // 330. The last row uses its own stop as NextRouteStart and leaves StopTime as
                // DBNull.
                if (i < rc - 1)
                {
                    nextRow = EntryTable.Rows[i + 1];
                    newRow["NextRouteStart"] = nextRow["RouteStart"];

                    var timeDiff = (DateTime)nextRow["RouteStart"] - (DateTime)row["RouteStop"];
                    newRow["StopTime"] = timeDiff.TotalSeconds < 0 ? 0 : timeDiff.TotalSeconds;
                }
                else
                    newRow["NextRouteStart"] = row["RouteStop"];

                newRow["LatitudeStart"] = row["LatitudeStart"];
                newRow["LongitudeStart"] = row["LongitudeStart"];
                newRow["LatitudeStop"] = row["LatitudeStop"];
                newRow["LongitudeStop"] = row["LongitudeStop"];
                // These offsets are later passed as t1 and t2 to the degeocode text builders.
                newRow["RouteStartTimeDif"] = row["LocStartTime"];
                newRow["RouteStopTimeDif"] = row["LocStopTime"];

                double latStart;
                double lonStart;
                double latStop;
                double lonStop;

                // A null coordinate becomes 361.0, which is outside any latitude or longitude
                // range. CorectCoordinate then decides validity, and GetHyperLink receives a plain
                // double.
                if (!DBNull.Value.Equals(row["LatitudeStart"]))
                    latStart = (double)row["LatitudeStart"];
                else
                    latStart = 361.0;

                if (!DBNull.Value.Equals(row["LongitudeStart"]))
                    lonStart = (double)row["LongitudeStart"];
                else
                    lonStart = 361.0;

                if (!DBNull.Value.Equals(row["LatitudeStop"]))
                    latStop = (double)row["LatitudeStop"];
                else
                    latStop = 361.0;

                if (!DBNull.Value.Equals(row["LongitudeStop"]))
                    lonStop = (double)row["LongitudeStop"];
                else
                    lonStop = 361.0;

                newRow["HyperLinkStart"] = GetHyperLink(latStart, lonStart, googleMapType);
                newRow["HyperLinkStop"] = GetHyperLink(latStop, lonStop, googleMapType);

                // One array is shared by start and stop. Because the dictionary stores this same
                // instance, writing descs[1] later also updates an entry that was added for the
                // start address.
                var descs = new[] { "", "" };

                // A valid start position is either queued for degeocoding or has its stored
                // address recorded. The formatted coordinates set here remain the text unless the
                // second pass replaces them.
                if (LonLat.CorectCoordinate(lonStart, latStart))
                {
                    var pos = new PositionPoint(lonStart, latStart);
                    if (DBNull.Value.Equals(row["StartAddress"]))
                    {
                        posDSList.Add(pos);
                    }
                    else
                    {
                        descs[0] = (string)row["StartAddress"];
                        // If two entry rows share an IdEvent and both have a stored start address,
                        // Add throws ArgumentException.
                        descriptions.Add((int)row["IdEvent"], descs);
                    }

                    newRow["RouteStartPozHtml"] = pos.ToString(coordsFormat);
                    newRow["RouteStartPoz"] = pos.ToString(coordsFormat);
                }
                else
                {
                    newRow["RouteStartPozHtml"] = "Brak GPS";
                    newRow["RouteStartPoz"] = "Brak GPS";
                }

                if (LonLat.CorectCoordinate(lonStop, latStop))
                {
                    var pos = new PositionPoint(lonStop, latStop);
                    if (DBNull.Value.Equals(row["StopAddress"]))
                    {
                        posDSList.Add(pos);
                    }
                    else
                    {
                        descs[1] = (string)row["StopAddress"];
                        // The entry may already exist from the start address, and the write to
                        // descs[1] above has already updated it.
                        if (!descriptions.ContainsKey((int)row["IdEvent"]))
                            descriptions.Add((int)row["IdEvent"], descs);
                    }

                    newRow["RouteStopPozHtml"] = pos.ToString(coordsFormat);
                    newRow["RouteStopPoz"] = pos.ToString(coordsFormat);
                }
                else
                {
                    newRow["RouteStopPozHtml"] = "Brak GPS";
                    newRow["RouteStopPoz"] = "Brak GPS";
                }

                // Null distance and speeds become 0.0 so the double casts below cannot fail on
                // DBNull.
                newRow["Distance"] = !DBNull.Value.Equals(row["Distance"]) ? row["Distance"] : 0.0;
                newRow["RouteTime"] = row["RouteTime"];
                newRow["AvgSpeed"] = !DBNull.Value.Equals(row["AvgSpeed"]) ? row["AvgSpeed"] : 0.0;
                newRow["MaxSpeed"] = !DBNull.Value.Equals(row["MaxSpeed"]) ? row["MaxSpeed"] : 0.0;
                newRow["WholeUsageKM"] = 0;

                // The average is capped at the maximum. For example, an average of 55 with a
                // maximum of 50 is stored as 50.
                if ((double)newRow["AvgSpeed"] > (double)newRow["MaxSpeed"])
                    newRow["AvgSpeed"] = (double)newRow["MaxSpeed"];

                // Tracks the highest maximum speed over the kept rows, and the summary average is
                // capped by it.
                if ((double)newRow["MaxSpeed"] > maxSpeed)
                    maxSpeed = (double)newRow["MaxSpeed"];

                summaryDistance += (double)newRow["Distance"];
                summaryTime += (int)newRow["RouteTime"];
                ResultTable.Rows.Add(newRow);
                lastRow = newRow;
            }

            if (lastRow != null && summaryTime > 0)
            {
                // For example, a total distance of 120 over 7200 seconds gives 120 / 2 = 60, which
                // is then capped at maxSpeed. The summaryTime > 0 guard above prevents a division
                // by zero.
                var avgSpeed = summaryDistance / (summaryTime / 3600.0);
                if (avgSpeed > maxSpeed)
                    avgSpeed = maxSpeed;

                lastRow["AverageSpeedSummary"] = avgSpeed;
            }

            // Degeokoder nie dostaje normalizowanych stopni z BDO, więc zapytanie degeokodujące nie może być jako wsad zapytania BORa
            if (Kernel.AGS.IsMapsModuleLoaded)
            {
                // The code below does its degeocoding here, on the client, instead of inside the
                // main query.
                var worker = new GpsReports.GpsRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());

                mTimeElaps[8] = DateTime.UtcNow;

                // Degeocode is called only when something is queued. Otherwise an empty list lets
                // the pass still apply stored addresses, with pd left null for the other points.
                var poss = posDSList.Count > 0
                    ? worker.Degeocode(posDSList)
                    : new List<PointDescription>();
                mTimeElaps[9] = DateTime.UtcNow;
                // Index into poss. This pass must take exactly the same queue-or-stored decision
                // for each point as the first pass did, or descriptions shift onto the wrong rows.
                var cnt = 0;
                if (ResultTable == null)
                    return false;
                foreach (DataRow dr in ResultTable.Rows)
                {
                    // Coordinates are re-read with the same 361.0 rule, so validity matches the
                    // decision made in the first pass.
                    double latStart;
                    if (!DBNull.Value.Equals(dr["LatitudeStart"]))
                        latStart = (double)dr["LatitudeStart"];
                    else
                        latStart = 361.0;

                    double lonStart;
                    if (!DBNull.Value.Equals(dr["LongitudeStart"]))
                        lonStart = (double)dr["LongitudeStart"];
                    else
                        lonStart = 361.0;

                    double latStop;
                    if (!DBNull.Value.Equals(dr["LatitudeStop"]))
                        latStop = (double)dr["LatitudeStop"];
                    else
                        latStop = 361.0;

                    double lonStop;
                    if (!DBNull.Value.Equals(dr["LongitudeStop"]))
                        lonStop = (double)dr["LongitudeStop"];
                    else
                        lonStop = 361.0;

                    // A null offset is passed as 0.
                    var t1 = 0;
                    var t2 = 0;
                    if (!DBNull.Value.Equals(dr["RouteStartTimeDif"]))
                        t1 = (int)dr["RouteStartTimeDif"];
                    if (!DBNull.Value.Equals(dr["RouteStopTimeDif"]))
                        t2 = (int)dr["RouteStopTimeDif"];
                    var startPosition = new LonLat(lonStart, latStart);
                    var stopPosition = new LonLat(lonStop, latStop);

                    if (LonLat.CorectCoordinate(lonStart, latStart))
                    {
                        if (poss != null)
                        {
                            PointDescription pd = null;

                            if (dr["IdEvent"] != DBNull.Value && descriptions.ContainsKey((int)dr["IdEvent"]))
                            {
                                var descs = descriptions[(int)dr["IdEvent"]];

                                // A stored address is parsed as XML. A parse failure returns false
                                // from Recalculate and leaves AllCalculatedRows null.
                                if (!string.IsNullOrEmpty(descs[0]))
                                {
                                    pd = new PointDescription();
                                    if (!pd.FromXML(descs[0], true))
                                        return false;
                                }
                                else
                                {
                                    // cnt advances even past the end of poss, which keeps the
                                    // alignment for later points. Beyond the end, pd stays null.
                                    if (cnt < poss.Count)
                                        pd = poss[cnt];
                                    cnt++;
                                }
                            }
                            else
                            {
                                if (cnt < poss.Count)
                                    pd = poss[cnt];
                                cnt++;
                            }

                            // Kernel.AGS builds the HTML and plain-text forms from the
                            // description, the time offset and the raw position.
                            dr["RouteStartPozHtml"] = Kernel.AGS.GetDegeolocalizeHtml(pd, t1, startPosition);
                            dr["RouteStartPoz"] = Kernel.AGS.GetDegeolocalizeText(pd, t1, startPosition);
                        }
                    }
                    else
                    {
                        dr["RouteStartPozHtml"] = "Brak GPS";
                        dr["RouteStartPoz"] = "Brak GPS";
                    }

                    if (LonLat.CorectCoordinate(lonStop, latStop))
                    {
                        if (poss != null)
                        {
                            PointDescription pd = null;

                            if (dr["IdEvent"] != DBNull.Value && descriptions.ContainsKey((int)dr["IdEvent"]))
                            {
                                var descs = descriptions[(int)dr["IdEvent"]];

                                if (!string.IsNullOrEmpty(descs[1]))
                                {
                                    pd = new PointDescription();
                                    if (!pd.FromXML(descs[1], true))
                                        return false;
                                }
                                else
                                {
                                    // This point was queued in the first pass even though the stop
                                    // address was stored, so it consumes the next degeocoded
                                    // entry.
                                    if (cnt < poss.Count)
                                        pd = poss[cnt];
                                    cnt++;
                                }
                            }
                            else
                            {
                                if (cnt < poss.Count)
                                    pd = poss[cnt];
                                cnt++;
                            }

                            dr["RouteStopPozHtml"] = Kernel.AGS.GetDegeolocalizeHtml(pd, t2, stopPosition);
                            dr["RouteStopPoz"] = Kernel.AGS.GetDegeolocalizeText(pd, t2, stopPosition);
                        }
                    }
                    else
                    {
                        dr["RouteStopPozHtml"] = "Brak GPS";
                        dr["RouteStopPoz"] = "Brak GPS";
                    }
                }
            }

            mTimeElaps[10] = DateTime.UtcNow;

            //paliwo
            if (!GetFuel())
                return false;
            mTimeElaps[11] = DateTime.UtcNow;

            //strefy
            var showAreas = mParam.ShowAreas;
            var showAreasDesc = mParam.ShowAreasDesc;
            // Areas are queried only when either flag is set, and a query failure aborts the
            // recalculation.
            if ((showAreas || showAreasDesc) && !GetAreas(showAreas, showAreasDesc, lIds.ToList()))
                return false;

            // The snapshot is taken after the fuel and area steps, so re-filtering keeps their
            // columns without querying again.
            AllCalculatedRows = ResultTable.Copy();

            mTimeElaps[12] = DateTime.UtcNow;
            // ApplyFilters empties ResultTable and re-imports the rows of the snapshot that pass
            // the text filter.
            ApplyFilters();
            mTimeElaps[13] = DateTime.UtcNow;

            return true;
        }

        /// <summary>
        /// Replaces the dictionary with the shift periods that ShiftCalculator returns for every
        /// vehicle in EntryTable between DateStart and DateStop. Outside shift mode, or with
        /// ShiftNo 0, it stays empty.
        /// </summary>
        private void InitializeShiftsFilter()
        {
            mShiftLstDict.Clear();
            if (mParam.ByShifts && mParam.ShiftNo != 0)
            {
                ShiftCalculator calc = new ShiftCalculator();
                mShiftLstDict = calc.GetShiftForVehicles(mParam.DateStart, mParam.DateStop, mParam.ShiftNo, GetVehicles(EntryTable.Rows));
            }
        }

        /// <summary>
        /// The HashSet passes each vehicle id once, however many routes it has.
        /// </summary>
        private IEnumerable<int> GetVehicles(DataRowCollection tableRows)
        {
            HashSet<int> result = new HashSet<int>();
            foreach (DataRow row in tableRows)
            {
                result.Add((int)row["IdMeasureObject"]);
            }

            return result;
        }

        /// <summary>
        /// Returns true when the route should be dropped. In shift mode, the start must fall inside
        /// some shift, with both ends included. Otherwise the local weekday must be enabled in
        /// Days, which is indexed by DayOfWeek with Sunday as 0, and the local time of day in
        /// seconds must fall in the FromHour–ToHour window.
        /// </summary>
        private bool FilterRoute(DateTime startDate, int idMo)
        {
            if (mParam.ByShifts)
            {
                // ShiftNo 0 disables shift filtering, so every route is kept.
                if (mParam.ShiftNo == 0)
                    return false;

                List<ShiftData> shiftList;
                if (!mShiftLstDict.TryGetValue(idMo, out shiftList))
                    return false;
                
                bool dateOk = false;

                foreach (var shift in shiftList)
                {
                    if (startDate >= shift.Start && startDate <= shift.Stop)
                    {
                        dateOk = true;
                        break;
                    }
                }

                if(!dateOk)
                    return true;//brak zmiany-nie rysuj    
            }
            else
            {
                if (!mParam.Days[(int)startDate.ToLocalTime().DayOfWeek])
                    return true;

                var seconds = (int)startDate.ToLocalTime().TimeOfDay.TotalSeconds;

                // With From < To, the window is inclusive. Otherwise it wraps past midnight. For
                // example, From 79200 and To 21600 keep 82800 and drop 43200. Equal bounds drop
                // nothing, because no value is both below and above the same bound.
                if (mParam.FromHour < mParam.ToHour)
                {
                    if (seconds < mParam.FromHour || seconds > mParam.ToHour)
                        return true;
                }
                else if (seconds < mParam.FromHour && seconds > mParam.ToHour)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty filter passes every row. Otherwise the filter passes a row when the trimmed,
        /// lower-cased text appears in the worker name, the start or stop position text or the
        /// note, with null treated as empty. The position texts may already contain degeocoded and
        /// area names.
        /// </summary>
        private bool FulFillTextFilter(DataRow row)
        {
            if (string.IsNullOrEmpty(mParam.TextFilter))
                return true;

            var lowerFilterText = mParam.TextFilter.Trim().ToLower();
            var workerName = !DBNull.Value.Equals(row["WrkName"]) ? (string)row["WrkName"] : "";
            var startPos = !DBNull.Value.Equals(row["RouteStartPoz"]) ? (string)row["RouteStartPoz"] : "";
            var stopPos = !DBNull.Value.Equals(row["RouteStopPoz"]) ? (string)row["RouteStopPoz"] : "";
            var note = !DBNull.Value.Equals(row["Note"]) ? (string)row["Note"] : "";
            return workerName.Trim().ToLower().Contains(lowerFilterText) ||
                   startPos.Trim().ToLower().Contains(lowerFilterText) ||
                   stopPos.Trim().ToLower().Contains(lowerFilterText) ||
                   note.Trim().ToLower().Contains(lowerFilterText);
        }

        /// <summary>
        /// Public so that the text filter can be reapplied without recalculating. Each ImportRow
        /// copies a snapshot row into ResultTable.
        /// </summary>
        public void ApplyFilters()
        {
            ResultTable.Rows.Clear();
            if (AllCalculatedRows == null)
                return;

            for (var i = 0; i < AllCalculatedRows.Rows.Count; i++)
            {
                var row = AllCalculatedRows.Rows[i];
                if (FulFillTextFilter(row))
                    ResultTable.ImportRow(row);
            }
        }

        /// <summary>
        /// Reuses one prepared statement inside one transaction and only changes its parameters for
        /// each row. The query runs only for rows whose vehicle has fuel and whose start, stop and
        /// distance are not null. Returns false on a SqlException.
        /// </summary>
        private bool GetFuel()
        {
            SqlStmt stmt = null;

            try
            {
                mTimeElaps[2] = DateTime.UtcNow;
                stmt = new SqlStmt(Kernel.AGS.SqlConn);
                stmt.InitQuery();
                // The function's value is negated here, so FUsed holds the negated result.
                stmt.Append(" SELECT -fu.fuelUsage                                                    ");
                stmt.Append(" FROM fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu             ");
                stmt.AddParameter("@start", SqlDbType.DateTime);
                stmt.AddParameter("@stop", SqlDbType.DateTime);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, 0);

                stmt.PrepareQueryAndBeginTransaction();

                double distance = 0;
                var summaryDistance = 0.0;
                // Rows whose distance is below this setting, 10 by default, get ShowFuelInfo
                // false.
                var minDistance = Kernel.AGS.Config.GetValue("/Reports/RSLOT_PO/FuelDistance", 10);

                var count = ResultTable.Rows.Count;
                for (var i = 0; i < count; i++)
                {
                    var row = ResultTable.Rows[i];
                    if (!DBNull.Value.Equals(row["IdMeasureObject"]))
                    {
                        var idMo = (int)row["IdMeasureObject"];
                        if (Kernel.AGS.HasFuel(idMo) != 0 &&
                            !DBNull.Value.Equals(row["RouteStart"]) &&
                            !DBNull.Value.Equals(row["RouteStop"]) &&
                            !DBNull.Value.Equals(row["Distance"]))
                        {
                            distance = (double)row["Distance"];
                            summaryDistance += distance;

                            row["ShowFuelInfo"] = distance >= minDistance;

                            var start = (DateTime)row["RouteStart"];
                            var stop = (DateTime)row["RouteStop"];

                            // The query window is widened by one minute on each side of the route.
                            stmt.SetValue("@start", start.AddMinutes(-1));
                            stmt.SetValue("@stop", stop.AddMinutes(1));
                            stmt.SetValue("@idMeasureObject", idMo);

                            // The previous row's reader is closed before the same statement runs
                            // again.
                            stmt.CloseReader();

                            stmt.Execute();

                            if (stmt.Read())
                            {
                                var fuelUsed = stmt.GetDouble(0);
                                row["FUsed"] = fuelUsed;
                                // Usage per 100 distance units. For example, 6 used over 80 gives
                                // 6 * 100 / 80 = 7.5. A zero distance gives 0, and only positive
                                // values are written.
                                var fuelUsage = distance > 0 ? fuelUsed * 100 / distance : 0;
                                if (fuelUsage > 0)
                                    row["FUsageKM"] = fuelUsage;
                            }
                        }
                    }
                }

                stmt.Close();
                stmt.Commit();
                mTimeElaps[3] = DateTime.UtcNow;
            }
            catch (SqlException e)
            {
                // The statement is closed before the rollback. If the rollback itself throws, that
                // error is logged and shown instead of the original one.
                if (stmt != null)
                    stmt.Close();

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception exc)
                {
                    Logs.Log(Logs.LogLevel.Error, exc);
                    TorlafenMessageBox.Show(exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
                        MessageBoxIconA.Error);

                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                // Runs after both the normal path and the catch path, so Close can be called more
                // than once on one statement.
                if (stmt != null)
                    stmt.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the area events that overlap the report period for the listed vehicles, sorted by
        /// start. Each event is matched against rows of the same vehicle. A start or stop time in
        /// the half-open range [start, stop) adds the area text to that point, and a matched stop
        /// also sets StopInArea.
        /// </summary>
        private bool GetAreas(bool showAreas, bool showAreasDesc, List<int> idMOs)
        {
            SqlStmt stmt = null;

            try
            {
                mTimeElaps[4] = DateTime.UtcNow;

                // Builds a comma list, for example ids 5 and 7 give "5,7". An empty list adds no
                // IN clause, so area events of all vehicles are read.
                var strVehiclesIds = "";
                foreach (var id in idMOs)
                    strVehiclesIds += id + ",";
                strVehiclesIds = strVehiclesIds.TrimEnd(',');

                stmt = new SqlStmt(Kernel.AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT ei.idMeasureObject, ei.start, ei.stop, RTRIM(a.name), RTRIM(a.info) ");
                stmt.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
                stmt.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                stmt.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
                stmt.Append(" WHERE ei.start < @stop ");
                stmt.Append("   AND ei.stop > @start ");
                stmt.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                stmt.Append("   AND ea.flag = 1 ");

                if (!string.IsNullOrEmpty(strVehiclesIds))
                    stmt.Append("   AND ei.idMeasureObject IN (" + strVehiclesIds + ") ");

                stmt.Append(" ORDER BY ei.start ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idAreaAgg", SqlDbType.Int, 4);

                stmt.PrepareQuery();

                stmt.Execute();

                var from = 0;

                // Two slots per result row: 2*i holds the start point's area text and 2*i+1 the
                // stop point's.
                var poss = new string[ResultTable.Rows.Count * 2];
                while (stmt.Read())
                {
                    var idMo = stmt.GetInt32(0);

                    var sTime = stmt.GetDateTime(1);
                    var eTime = stmt.GetDateTime(2);

                    var areaName = GMarkupLabel.Normalize(stmt.GetString(3, "")).Trim();
                    var areaDesc = GMarkupLabel.Normalize(stmt.GetString(4, "")).Trim();

                    // JoinNames combines the name and the description according to the two flags.
                    var info = Areas.JoinNames(areaName, areaDesc, showAreas, showAreasDesc);

                    // Areas arrive ordered by start time and result rows are in route order, so
                    // scanning resumes at from instead of at row 0. from only moves past a leading
                    // run of rows, of any vehicle, whose stops are before the current area's start.
                    for (var i = from; i < ResultTable.Rows.Count; i++)
                    {
                        var row = ResultTable.Rows[i];

                        // This row and all rows before it ended before the current area began.
                        // Later areas start no earlier, so none of these rows can match them.
                        if (i == from && (DateTime)row["RouteStop"] < sTime)
                            from = i + 1;

                        if (DBNull.Value.Equals(row["IdMeasureObject"]) || (int)row["IdMeasureObject"] != idMo)
                            continue;

                        // Both start coordinates must be non-null, and the route start must lie in
                        // [sTime, eTime).
                        if (!DBNull.Value.Equals(row["LatitudeStart"]) &&
                            !DBNull.Value.Equals(row["LongitudeStart"]) &&
                            (DateTime)row["RouteStart"] >= sTime && (DateTime)row["RouteStart"] < eTime)
                        {
                            // The first match sets the slot, and later non-empty matches are
                            // appended. For example, "A" and then "B" give "A; B".
                            if (string.IsNullOrEmpty(poss[i * 2]))
                                poss[i * 2] = info;
                            else if (!string.IsNullOrEmpty(info))
                                poss[i * 2] += "; " + info;
                        }

                        if (!DBNull.Value.Equals(row["LatitudeStop"]) && !DBNull.Value.Equals(row["LongitudeStop"]) &&
                            (DateTime)row["RouteStop"] >= sTime && (DateTime)row["RouteStop"] < eTime)
                        {
                            if (string.IsNullOrEmpty(poss[i * 2 + 1]))
                                poss[i * 2 + 1] = info;
                            else if (!string.IsNullOrEmpty(info))
                                poss[i * 2 + 1] += "; " + info;

                            row["StopInArea"] = true;
                        }
                    }
                }

                stmt.Close();

                // Runs after the reader is closed. The HTML form gets a line break and bold
                // coloured text, and the plain form gets a newline. A DBNull cell converts to an
                // empty string.
                for (var i = 0; i < ResultTable.Rows.Count; i++)
                {
                    var row = ResultTable.Rows[i];
                    if (!string.IsNullOrEmpty(poss[i * 2]))
                    {
                        row["RouteStartPozHtml"] =
                            row["RouteStartPozHtml"]?.ToString() +
                            $"<br/><font color='#0078af'><b>{poss[i * 2]}</b></font>";
                        row["RouteStartPoz"] = row["RouteStartPoz"]?.ToString() + "\n" + poss[i * 2];
                    }

                    if (!string.IsNullOrEmpty(poss[i * 2 + 1]))
                    {
                        row["RouteStopPozHtml"] =
                            row["RouteStopPozHtml"]?.ToString() +
                            $"<br/><font color='#0078af'><b>{poss[i * 2 + 1]}</b></font>";
                        row["RouteStopPoz"] = row["RouteStopPoz"]?.ToString() + "\n" + poss[i * 2 + 1];
                    }
                }

                stmt.Close();

                mTimeElaps[5] = DateTime.UtcNow;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);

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
        /// Returns an empty string for an invalid coordinate. Otherwise it returns a map-search URL
        /// with latitude and longitude at five decimals, the position text as its label and the
        /// configured map type. The en-US number format forces a dot as the decimal separator
        /// whatever the user's culture.
        /// </summary>
        private string GetHyperLink(double latStart, double lonStart, string mapType)
        {
            var sb = new System.Text.StringBuilder("");
            if (LonLat.CorectCoordinate(lonStart, latStart))
            {
                var pos = new LonLat(lonStart, latStart);
                sb.AppendFormat(new CultureInfo("en-US", false).NumberFormat,
                    "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl&t={3}",
                    pos.Latitude, pos.Longitude, pos.ToString(), mapType);
            }

            return sb.ToString();
        }
    }
}
