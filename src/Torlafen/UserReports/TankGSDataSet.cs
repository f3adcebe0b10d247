/*
 * Builds a refuelling report that sets tank fills detected by fuel-level sensors beside refuelling
 * expenses booked for the same vehicles, then flattens both into a printable table. ReadData runs
 * a fixed chain of steps. It loads sensor fuel changes grouped per vehicle and tank aggregation
 * into mResultData, pairs expenses to them by local calendar day, and adds drivers, odometer
 * readings, addresses and optional area names. FillMainList then turns the items into
 * TankGSItemRow rows, and AddRow fills three shared dictionaries (per owner unit, per vehicle, per
 * vehicle's tanks) that FilterByRapType lays out into mMainList. RecalcPrintTable copies mMainList
 * into ResultTable, and a failed database step stops ReadData with false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;
using Torlafen.Reports;
using Torlafen.DataTypes;
using BradeZa;
using Torlafen.Utils;
using BradeZa.Vehicle;
using Torlafen.LangTools;
using FentaTo;

namespace Torlafen.UserReports {
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Report data set whose state lives in mParam, mResultData and the row collections below;
    /// ReadData has to run before Recalculate, since RecalcPrintTable only reads what FillMainList
    /// left in mMainList.
    /// </summary>
    public class TankGSDataSet : ReportDataSet {
        /// <summary>
        /// Defines the ResultTable columns once at construction, so RecalcPrintTable can fill them
        /// by name on every recalculation.
        /// </summary>
        public TankGSDataSet() {
            InitPrintData();
        }

        private TankGSParamsObj mParam;
        /// <summary>
        /// The setter stores a new TankGSParamsObj built from the given value instead of keeping
        /// the caller's reference; a value of another IReportParameters type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override IReportParameters Parameters {
            get { return mParam; }
            set { mParam = new TankGSParamsObj((TankGSParamsObj)value); }
        }

        /// <summary>
        /// One MOFuelChanges per vehicle and aggregation pair, each holding its items in start-time
        /// order; every loading step after LoadFuelChanges walks or extends this list.
        /// </summary>
        List<MOFuelChanges> mResultData = new List<MOFuelChanges>();
        /// <summary>
        /// Runs the loading chain in a fixed order. Expenses are paired to fuel changes already
        /// loaded, first-before-period lookups iterate the groups created by both loaders, drivers
        /// and counters are attached to finished items, and area names are appended to addresses
        /// only after GetTankLocation has set them. Any step returning false stops the chain, and
        /// the method then returns false without calling base.ReadData.
        /// </summary>
        public override Boolean ReadData() {
            // Clears the count and the groups left by a previous run, since every loader below
            // adds to them.
            RowsFetched = 0;
            mResultData.Clear();
            // GetMOOwner reads this cache without refreshing it, so it is refreshed once here
            // before any owner lookup.
            AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);
            List<Int32> idMos = mParam.GetMOListFiltrByTags();
            // A null list ends the read as failed; an empty list is handled below as a successful
            // empty result.
            if(idMos == null) {
                return false;
            }

            // The tank choices are saved before the empty check, so they are stored even when no
            // vehicle matches.
            AGS.Config.PutValue("/Reports/Tank_GS/MainTank", mParam.MainTank);
            AGS.Config.PutValue("/Reports/Tank_GS/OtherTank", mParam.OtherTank);

            // With no vehicles there is nothing to query: the method returns true without running
            // the loaders or base.ReadData.
            if(idMos.Count == 0) {
                return true;
            }

            if(!LoadFuelChanges(idMos)) {
                return false;
            }

            if(!GetFirstFuelChanges()) {
                return false;
            }

            // LoadDictFuelPrec adds entries with Dictionary.Add, which throws on a key already
            // present, so the map from the previous run must be emptied first.
            mDictFuelPrec.Clear();
            if(!LoadDictFuelPrec(idMos)) {
                return false;
            }

            // Expenses are loaded after the fuel changes because each one is paired to a
            // fuel-change item already in mResultData, or added as a new item when no pairing is
            // found.
            if(!LoadFuelExpenses(idMos)) {
                return false;
            }

            // Runs after LoadFuelExpenses, so groups that an expense alone created also get a
            // previous expense in First.
            if(!GetFirstFuelExpenses()) {
                return false;
            }

            if(!GetWorkers()) {
                return false;
            }

            if(!GetCounters()) {
                return false;
            }

            // GetTankLocation assigns TankLocalize, so it must precede GetAreas, which appends
            // area names to that text; a failed lookup here does not stop the report.
            GetTankLocation();

            // Areas are added only when this configuration flag is set, and a failure inside
            // GetMOAreas does not change the result of ReadData.
            if(AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false)) {
                GetAreas();
            }


            FillMainList();

            return base.ReadData();
        }

        /// <summary>
        /// Reads an odometer value for each item at its TankTime through GetOdometer, one query per
        /// item. GetOdometer already turns SQL errors and null results into -1, so only other
        /// exceptions reach this catch and make the whole read fail.
        /// </summary>
        private Boolean GetCounters() {
            foreach(MOFuelChanges ch in mResultData) {
                foreach(TankGSItem r in ch.Items) {
                    try {
                        r.Count = GetOdometer(r.IdMeasureObject, r.TankTime);
                    }
                    catch(Exception) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the owner unit of a measure object from the cache, or -1 when the cache or the
        /// object is missing; -1 then acts as an ordinary owner key in AddRow, so all such vehicles
        /// are grouped together under it.
        /// </summary>
        private Int32 GetMOOwner(Int32 idMo) {
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.None) as MeasureObjectsCache;
            if(moCache == null) {
                return -1;
            }

            MeasureObjectObj mo = moCache.TryGetItem(idMo);
            if(mo == null) {
                return -1;
            }

            return mo.IdOwner;
        }

        /// <summary>
        /// Rebuilds ResultTable from mMainList without touching the database and marks the result
        /// table as the output to use.
        /// </summary>
        public override Boolean Recalculate() {
            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Reverse-geocodes every item's position in one batch call. Sensor changes with both
        /// coordinates use them; other items fall back to the last GPS fix before the expense time,
        /// which is written into FuelFleet so the second pass finds it again. Only points accepted
        /// by LonLat.CorectCoordinate are sent. The second pass must select the same items in the
        /// same order, because idx pairs the i-th returned description with the i-th sent point.
        /// </summary>
        private void GetTankLocation() {
            IMapDataService mapService = ModInfo.GetMapDataSource();
            // Without a map service, or in offline mode, no address is resolved and the items'
            // localization text is left unset.
            if(mapService == null) {
                return;
            }
            if(mapService.OffLineMode) {
                return;
            }

            List<PositionPoint> mainList = new List<PositionPoint>();
            foreach(MOFuelChanges ch in mResultData) {
                foreach(TankGSItem r in ch.Items) {
                    // noterm is true when the sensor change is absent or lacks latitude or
                    // longitude, so the expense side must supply the position.
                    Boolean noterm = false;

                    if(r.FuelChange == null) {
                        noterm = true;
                    }
                    else {
                        if(!r.FuelChange.Latitude.HasValue) {
                            noterm = true;
                        }
                        if(!r.FuelChange.Longitude.HasValue) {
                            noterm = true;
                        }
                    }

                    // (361, 361) is outside the range GetLocation's query accepts, and it is also
                    // what GetLocation returns when it finds no fix.
                    var point = new LonLat(361, 361);
                    if(noterm) {
                        // Items with neither usable sensor coordinates nor an expense have no time
                        // to look up, so they are skipped and get no address.
                        if(r.FuelFleet == null) {
                            continue;
                        }

                        // GetLocation takes the latest GPS fix in the 15 minutes up to the expense
                        // time; storing it on FuelFleet also lets FillMainList use it as the row
                        // position.
                        point = GetLocation(r.TankTime, r.IdMeasureObject);
                        r.FuelFleet.Longitude = point.Longitude;
                        r.FuelFleet.Latitude = point.Latitude;
                    }
                    else {
                        point = new LonLat(r.FuelChange.Longitude.Value, r.FuelChange.Latitude.Value);
                    }

                    if(LonLat.CorectCoordinate (point.Longitude, point.Latitude)) {
                        PositionPoint p = new PositionPoint(point.Longitude, point.Latitude);
                        mainList.Add(p);
                    }
                }
            }

            if(mainList.Count > 0) {
                List<PointDescription> denames = mapService.Degeocode(mainList, null);
                // A null result, or a count that differs from the points sent, leaves every item
                // without an address, since descriptions can no longer be matched to points by
                // position.
                if(denames == null) {
                    return;
                }

                if(denames.Count != mainList.Count) {
                    Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
                    return;
                }

                Int32 idx = 0;
                foreach(MOFuelChanges ch in mResultData) {
                    foreach(TankGSItem r in ch.Items) {
                        // Repeats the first pass's selection rules, now reading the stored
                        // FuelFleet coordinates, so the same items reach idx in the same order.
                        Boolean noterm = false;
                        if(r.FuelChange == null) {
                            noterm = true;
                        }
                        else {
                            if(!r.FuelChange.Latitude.HasValue) {
                                noterm = true;
                            }
                            if(!r.FuelChange.Longitude.HasValue) {
                                noterm = true;
                            }
                        }

                        var point = new LonLat(361, 361);
                        if(noterm) {
                            // Mirrors the first pass's skip: without an expense there is no stored
                            // position to describe.
                            if(r.FuelFleet == null || !r.FuelFleet.Longitude.HasValue || !r.FuelFleet.Latitude.HasValue) {
                                continue;
                            }

                            point = new LonLat(r.FuelFleet.Longitude.Value, r.FuelFleet.Latitude.Value);
                        }
                        else {
                            point = new LonLat(r.FuelChange.Longitude.Value, r.FuelChange.Latitude.Value);
                        }

                        // idx advances only for points that were sent: if items A, B and C are
                        // visited and B fails the check, A and C were sent as points 0 and 1, and
                        // C receives denames[1].
                        if(LonLat.CorectCoordinate (point.Longitude, point.Latitude)) {
                            PointDescription pd = denames[idx];
                            PositionPoint loc = mainList[idx];

                            // Both an HTML and a plain form are kept; the plain one is copied into
                            // the row and feeds the Location column of ResultTable and the text
                            // filter.
                            r.TankLocalizeHtml = AGS.GetDegeolocalizeHtml(pd, 0, loc);
                            r.TankLocalize = AGS.GetDegeolocalizeText(pd, 0, loc);
                            idx++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one area query per vehicle-and-aggregation group.
        /// </summary>
        private void GetAreas() {
            foreach(MOFuelChanges ch in mResultData) {
                GetMOAreas(ch);
            }
        }

        /// <summary>
        /// Rows in the order FilterByRapType built them; only this list reaches ResultTable.
        /// </summary>
        internal List<TankGSItemRow> MainList { get { return mMainList; } }
        private List<TankGSItemRow> mMainList = new List<TankGSItemRow>();
        /// <summary>
        /// Tank capacity and precision norm per measure object id, filled by LoadDictFuelPrec and
        /// read when each row is built.
        /// </summary>
        Dictionary<Int32, FuelPrecision> mDictFuelPrec = new Dictionary<Int32, FuelPrecision>();

        /// <summary>
        /// One Department row per owner unit, into which AddRow sums every accepted fuel row; keyed
        /// by IdOrgUnit, including -1 for an unknown owner.
        /// </summary>
        Dictionary<Int32, TankGSItemRow> dictOrgs = new Dictionary<Int32, TankGSItemRow>();
        /// <summary>
        /// One MO summary row per measure object, built the same way.
        /// </summary>
        Dictionary<Int32, TankGSItemRow> dictCars = new Dictionary<Int32, TankGSItemRow>();
        /// <summary>
        /// The accepted fuel rows themselves per measure object, in the order AddRow received them,
        /// each tagged with the object id as its sort group.
        /// </summary>
        Dictionary<Int32, List<TankGSItemRow>> dictCarTanks = new Dictionary<Int32, List<TankGSItemRow>>();

        /// <summary>
        /// Converts every FUEL item of mResultData into a TankGSItemRow, applies the fill-level,
        /// status and text filters, and hands accepted rows to AddRow; FilterByRapType then lays
        /// out the grouped views. Only Items are visited, so the records stored in each group's
        /// First never become rows here.
        /// </summary>
        public void FillMainList() {
            // When set, the worker cell gets a second line naming how the driver was assigned.
            Boolean showSourceDrivTyp = AGS.Config.GetValue("/Reports/ShowDriverSourceType", false); 
            RfidTypesCache rfidCache = AGS.CacheMgr.GetCache(CardFiles.RfidTypes) as RfidTypesCache;

            // All four collections are rebuilt from scratch, so calling this again does not
            // duplicate rows.
            mMainList.Clear();
            dictOrgs.Clear();
            dictCars.Clear();
            dictCarTanks.Clear();

            foreach(MOFuelChanges ch in mResultData) {
                foreach(TankGSItem r in ch.Items) {
                    if(r.RowType != ERowType.FUEL) {
                        continue;
                    }

                    TankGSItemRow row = new TankGSItemRow();
                    row.RowType = r.RowType;
                    row.IdMo = r.IdMeasureObject;
                    if(row.IdMo.HasValue) {
                        row.IdOrgUnit = GetMOOwner(row.IdMo.Value);
                    }
                    row.Counter = r.Count;
                    // Dates are shown in local time: the GPS date is the start of the sensor
                    // change, and the fleet date is the expense time.
                    row.TankDateGps = r.FuelChange == null ? (DateTime?)null : r.FuelChange.ChangeStart.ToLocalTime();
                    row.TankDateFleet = r.FuelFleet == null ? (DateTime?)null : r.FuelFleet.TankTime.ToLocalTime();
                    row. IdFuelChange = r.FuelChange == null ? (Int32?)null : r.FuelChange.IdFuelChange;
                    row.DescFuelChange = r.FuelChange == null ? "" : r.FuelChange.Description;

                    row.IdExpense = r.FuelFleet == null ? (Int32?)null : r.FuelFleet.IdVehicleExpense;
                    row.DescExpense = r.FuelFleet == null ? "" : r.FuelFleet.Description;

                    // A worker booked on the expense takes precedence over the driver that
                    // GetWorkers matched to the sensor change.
                    if((r.FuelFleet != null) && r.FuelFleet.IdWorker.HasValue) {
                        row.IdWorker = r.FuelFleet.IdWorker;
                        row.WorkerName = r.FuelFleet.WorkerName;
                        row.WorkerNameHtml = r.FuelFleet.WorkerName;
                    }
                    else if(r.Driver != null) {
                        string driverName = r.Driver.Worker != null
                                                ? r.Driver.Worker.GetName(EWorkerNameFormat.Reverted)
                                                : LC.Localizer["Common.UnknownDriver"];

                        row.IdWorker = r.Driver.IdWorker;
                        if(showSourceDrivTyp) {
                            string driverType = Torlafen.Kernel.EnumNames.LocalName(r.Driver.AssignMethod);
                            // For RFID assignments, the generic method name is replaced by the
                            // RFID type name when the worker has an identifier matching the
                            // driver's RFID value.
                            if((r.Driver.AssignMethod == EDriverSourceType.Rfid) && (r.Driver.Worker != null)) {
                                WorkerRfid rfid = r.Driver.Worker.GetIdentifier(r.Driver.Rfid.Value);
                                if(rfid != null) {
                                    driverType = rfidCache.GetName(rfid.RfidType);
                                }
                            }
                            // The plain form puts the assignment type on a new line; the HTML form
                            // shows it as a gray second line.
                            row.WorkerName = string.Format("{0} \n{1}", driverName, driverType);
                            row.WorkerNameHtml = string.Format ("{0}<br/><font color='gray'>{1}</font>", driverName, driverType);
                        }
                        else {
                            row.WorkerName = driverName;
                            row.WorkerNameHtml = driverName;
                        }
                    }

                    // Vehicles absent from MOVehicles have no precision entry, so their norm and
                    // capacity stay unset and their levels cannot be shown as percentages.
                    if(mDictFuelPrec.ContainsKey(r.IdMeasureObject)) {
                        FuelPrecision fp = mDictFuelPrec[r.IdMeasureObject];
                        row.FuelPrecisionNormPercent = fp.FuelPrecisionPercent;
                        row.FuelPrecisionNorm = fp.CapacityPrecision;
                        row.TanksCapacity = fp.TanksCapacity;
                    }

                    if(r.FuelChange == null) {
                        row.FuelStart = null;
                        row.FuelStop = null;
                    }
                    else {
                        // Levels as a percentage of total tank capacity: a level of 45 in tanks
                        // holding 60 gives 75. Without a positive capacity, both values stay 0.
                        double fuelStart = 0;
                        double fuelStop = 0;

                        if(row.TanksCapacity.HasValue && row.TanksCapacity.Value > 0) {
                            fuelStart = r.FuelChange.LevelStart / row.TanksCapacity.Value *100;
                            fuelStop = r.FuelChange.LevelStop / row.TanksCapacity.Value * 100;
                        }

                        // In percentage mode, a vehicle without a known capacity gets no start and
                        // stop levels at all, rather than its raw values.
                        if(mParam.ShowPercentageFuelLevel) {
                            if(row.TanksCapacity.HasValue && row.TanksCapacity.Value > 0) {
                                row.FuelStart = fuelStart;
                                row.FuelStop = fuelStop;
                            }
                        }
                        else {
                            row.FuelStart = r.FuelChange.LevelStart;
                            row.FuelStop = r.FuelChange.LevelStop;
                        }

                        // When only partial refuelling is wanted, rows whose tank ends at 90% or
                        // more after rounding to one decimal are dropped. For example, a stop
                        // level of 54 of 60 gives 90.0 and is dropped, while 53.9 gives 89.8 and
                        // is kept. Without a capacity fuelStop is 0, so such rows are never
                        // dropped.
                        if(mParam.ShowNotFullyRefueled && Math.Round(fuelStop, 1) >= 90) {
                            continue;
                        }
                    }

                    // A non-negative change is a fill and a negative one a drop; the loading
                    // queries keep only positive changes, so FuelDown stays null for the items
                    // they produce.
                    Double? val = r.FuelChange == null ? (Double?)null : r.FuelChange.Value;
                    if(val.HasValue) {
                        row.FuelTank = val.Value >= 0 ? val : (Double?)null;
                        row.FuelDown = val.Value < 0 ? val : (Double?)null;
                    }
                    else {
                        row.FuelTank = null;
                        row.FuelDown = null;
                    }

                    row.FuelTankFleet = r.FuelFleet == null ? (Double?)null : r.FuelFleet.Value;
                    // A missing side counts as 0 in the difference unless both are missing: sensor
                    // 40.0 and fleet 42.5 give -2.5, and fleet 42.5 alone gives -42.5.
                    Double fueTankReal = row.FuelTank.HasValue ? row.FuelTank.Value : 0;
                    Double fueTankFleet = row.FuelTankFleet.HasValue ? row.FuelTankFleet.Value : 0;

                    if (!row.FuelTank.HasValue && !row.FuelTankFleet.HasValue) {
                        row.FuelTankDiff = null;
                    }
                    else {
                        row.FuelTankDiff = Math.Round(fueTankReal - fueTankFleet, 1);
                    }

                    // The row position prefers the sensor coordinates and falls back to the
                    // expense coordinates, which GetTankLocation may have filled from GPS history.
                    if(r.FuelChange != null && r.FuelChange.Latitude.HasValue && r.FuelChange.Longitude.HasValue) {
                        row.LL = new LonLat(r.FuelChange.Longitude.Value, r.FuelChange.Latitude.Value);
                    }
                    if(row.LL == null) {
                        row.LL = new LonLat(361, 361);
                    }

                    if(!LonLat.CorectCoordinate(row.LL.Longitude, row.LL.Latitude)
                       && r.FuelFleet != null
                       && r.FuelFleet.Longitude.HasValue
                       && r.FuelFleet.Latitude.HasValue) {

                        row.LL = new LonLat(r.FuelFleet.Longitude.Value, r.FuelFleet.Latitude.Value);
                    }

                    row.TankLocalize = r.TankLocalize;
                    row.TankLocalizeHtml = r.TankLocalizeHtml;

                    // Decides whether the row passes the status filters. Compatible means both
                    // sides are present and StatusOK holds; incompatible means one side is
                    // missing, or both are present without StatusOK. With neither option set, no
                    // row is accepted.
                    Boolean okTankStatus = false;

                    if(mParam.TanksComatible) {
                        if(row.FuelTankFleet.HasValue && row.FuelTank.HasValue && row.StatusOK) {
                            okTankStatus = true;
                        }
                    }

                    if(mParam.TanksUncomatible) {
                        if(row.FuelTankFleet.HasValue && !row.FuelTank.HasValue) {
                            okTankStatus = true;
                        }

                        if(!row.FuelTankFleet.HasValue && row.FuelTank.HasValue) {
                            okTankStatus = true;
                        }

                        if(row.FuelTankFleet.HasValue && row.FuelTank.HasValue && !row.StatusOK) {
                            okTankStatus = true;
                        }
                    }

                    // The text filter applies only to rows already accepted, and only when it is
                    // longer than two characters before trimming, so "ab" filters nothing.
                    if (okTankStatus && !string.IsNullOrEmpty(mParam.TextFilter) && mParam.TextFilter.Length > 2) {
                        if(FulFillTextFilter(row)) {
                            okTankStatus = true;
                        }
                        else {
                            okTankStatus = false;
                        }
                    }

                    // Accepted rows go into the per-vehicle lists and are summed into the owner
                    // and vehicle rows; they reach mMainList only through FilterByRapType.
                    if(okTankStatus) {
                        AddRow(row);
                    }
                }


            }

            FilterByRapType();
        }

        /// <summary>
        /// Appends the selected views to mMainList in a fixed order: owner summaries, then each
        /// owner's vehicle summaries, then per-vehicle details. With no option set, mMainList stays
        /// empty.
        /// </summary>
        private void FilterByRapType() {
            if(mParam.ShowOwners) {
                mMainList.AddRange(dictOrgs.Values);
            }

            if(mParam.ShowCarsSumm) {
                ShowCarsSumm();
            }

            if(mParam.ShowCarsDetails) {
                ShowCarDetails();
            }
        }

        /// <summary>
        /// For each owner, writes a copy of its Department row as a header, followed by that
        /// owner's vehicle summary rows and an empty separator row. The header copies get IsRowSort
        /// false, and the vehicle rows take the owner id as RowSortGroup.
        /// </summary>
        private void ShowCarsSumm() {
            // A leading separator is added only when owner summaries were already written above.
            if(mMainList.Count > 0) {
                AddEmptyRow();
            }

            foreach(TankGSItemRow orgRow in dictOrgs.Values) {
                TankGSItemRow nOrgRow = orgRow.Copy();
                nOrgRow.IsRowSort = false;
                mMainList.Add(nOrgRow);
                // The key row was created by AddRow only from a row with an owner set.
                Int32 rowSortGroup = orgRow.IdOrgUnit.Value;

                foreach(TankGSItemRow carRow in dictCars.Values) {
                    if(carRow.IdOrgUnit == orgRow.IdOrgUnit) {
                        // The vehicle row from dictCars itself, not a copy, gets the owner id as
                        // its sort group and is added to the list.
                        carRow.RowSortGroup = rowSortGroup;

                        mMainList.Add(carRow);
                    }
                }

                AddEmptyRow();
            }
        }

        /// <summary>
        /// For each owner and each of its vehicles, optionally writes a copy of the vehicle summary
        /// as a header, then the vehicle's accepted fuel rows, and then a separator row when
        /// headers are on.
        /// </summary>
        private void ShowCarDetails() {
            foreach(TankGSItemRow orgRow in dictOrgs.Values) {
                foreach(TankGSItemRow carRow in dictCars.Values) {
                    if(carRow.IdOrgUnit == orgRow.IdOrgUnit) {
                        TankGSItemRow nCarRow = carRow.Copy();
                        nCarRow.IsRowSort = false;

                        if(mParam.ShowCarsHeaders) {
                            mMainList.Add(nCarRow);
                        }

                        // dictCars and dictCarTanks are filled together in AddRow, so a vehicle
                        // found here has a matching detail list.
                        if(dictCarTanks.ContainsKey(carRow.IdMo.Value)) {
                            mMainList.AddRange(dictCarTanks[carRow.IdMo.Value]);
                        }

                        if(mParam.ShowCarsHeaders) {
                            AddEmptyRow();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the row into its owner and vehicle totals and files the row under its vehicle. The
        /// first row for each key is stored as a copy with its type switched to Department or MO,
        /// and later rows are merged into it with AddOneToSum. CarStatus is taken from the first
        /// row of a vehicle, when its summary is created.
        /// </summary>
        private void AddRow(TankGSItemRow row) {
            if(row.IdOrgUnit != null) {
                TankGSItemRow nRow = row.Copy();
                nRow.RowType = ERowType.Department;
                Int32 orgId = row.IdOrgUnit.Value;
                if(dictOrgs.ContainsKey(orgId)) {
                    dictOrgs[orgId].AddOneToSum(nRow);
                }
                else {
                    dictOrgs.Add(orgId, nRow);
                }
            }

            if(row.IdMo != null) {
                TankGSItemRow nRow = row.Copy();
                nRow.RowType = ERowType.MO;
                Int32 moId = row.IdMo.Value;
                if(dictCars.ContainsKey(moId)) {
                    dictCars[moId].AddOneToSum(nRow);
                }
                else {
                    nRow.CarStatus = nRow.StatusOK;
                    dictCars.Add(moId, nRow);
                }

                // Detail rows are tagged with their vehicle id as their sort group.
                row.RowSortGroup = moId;

                if(dictCarTanks.ContainsKey(moId)) {
                    dictCarTanks[moId].Add(row);
                }
                else {
                    List<TankGSItemRow> list = new List<TankGSItemRow>();
                    list.Add(row);
                    dictCarTanks.Add(moId, list);
                }
            }
        }

        /// <summary>
        /// Separator rows have only RowType set; RecalcPrintTable leaves their detail columns unset
        /// and their StatusState at -1.
        /// </summary>
        private void AddEmptyRow() {
            TankGSItemRow newRow = new TankGSItemRow();
            newRow.RowType = ERowType.Empty;
            mMainList.Add(newRow);
        }

        /// <summary>
        /// Reads capacity and precision per vehicle from MOVehicles into mDictFuelPrec.
        /// TanksCapacity adds both tank capacities, with missing ones as 0, and CapacityPrecision
        /// is that total times the FuelPrecision percent: tanks of 100 and 50 with precision 2 give
        /// 150 and 3.0. On SqlException it logs, shows a message and returns false.
        /// </summary>
        public bool LoadDictFuelPrec(List<Int32> idMos) {
            SqlDataReader myReader = null;
            SqlConnection aqs = null;
            try {
                StringBuilder queryBuilder = new StringBuilder();
                queryBuilder.Append(" SELECT v.idMeasureObject, v.fuelTank as TanksCnt,  ( ISNULL(v.Fuel1Capacity,0) +  ISNULL(v.Fuel2Capacity,0)) as TanksCapacity, v.FuelPrecision, (ISNULL(v.Fuel1Capacity,0) + ISNULL(v.Fuel2Capacity,0)) * FuelPrecision / 100.0 as CapacityPrecision ");
                queryBuilder.Append(" FROM MOVehicles v ");
                // The id list is written into the SQL text by GetIdsMOStr rather than bound as a
                // parameter.
                queryBuilder.AppendFormat(" WHERE v.idMeasureObject IN ({0}) ", mParam.GetIdsMOStr (idMos));

                // The shared connection is handed back through SqlConnMgr.Unlock in the finally
                // block on every exit path.
                aqs = AGS.SqlConn;

                SqlCommand sqlCommand = aqs.CreateCommand();
                sqlCommand.CommandText = queryBuilder.ToString();
                myReader = sqlCommand.ExecuteReader();

                while(myReader.Read()) {
                    FuelPrecision fp = new FuelPrecision();
                    Int32 id = (Int32)myReader["idMeasureObject"];
                    // Null columns leave the matching FuelPrecision fields unset.
                    if(myReader["FuelPrecision"] != DBNull.Value) {
                        fp.FuelPrecisionPercent = (double)myReader["FuelPrecision"];
                    }

                    if(myReader["CapacityPrecision"] != DBNull.Value) {
                        fp.CapacityPrecision = (double)myReader["CapacityPrecision"];
                    }

                    if(myReader["TanksCapacity"] != DBNull.Value) {
                        fp.TanksCapacity = (Int32)myReader["TanksCapacity"];
                    }

                    // A repeated idMeasureObject would make Add throw, which is why ReadData
                    // clears the map before this call.
                    mDictFuelPrec.Add(id, fp);
                }

                myReader.Close();
                myReader.Dispose();
                myReader = null;
            }
            catch(SqlException err) {
                Logs.Log(Logs.LogLevel.Error, err);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + err.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally {
                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }

        /// <summary>
        /// Case-insensitive substring match of the trimmed filter against the worker, owner,
        /// vehicle and location text; for example, the filter " North " matches the location "north
        /// gate".
        /// </summary>
        private Boolean FulFillTextFilter(TankGSItemRow row) {
            if(string.IsNullOrEmpty(mParam.TextFilter)) {
                return true;
            }

            string lowFilter = mParam.TextFilter.Trim().ToLower();
            String orgName = row.OrgUnitName;
            String moName = row.MoName;
            String workerName = row.WorkerName;
            String tankLocal = row.TankLocalize;

            return workerName.Trim().ToLower().Contains(lowFilter) || orgName.Trim().ToLower().Contains(lowFilter) || moName.Trim().ToLower().Contains(lowFilter) || tankLocal.Trim().ToLower().Contains(lowFilter);
        }

        #region  Print table

        /// <summary>
        /// The column names defined here must match the keys that RecalcPrintTable writes.
        /// </summary>
        private void InitPrintData() {
            AddColumn(ResultTable, "OrgUnit", Type.GetType("System.String"));
            AddColumn(ResultTable, "Car", Type.GetType("System.String"));
            AddColumn(ResultTable, "Workers", Type.GetType("System.String"));
            AddColumn(ResultTable, "TankDateGPS", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankDateFleet", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelTankFleet", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankDiff", Type.GetType("System.Double"));

            AddColumn(ResultTable, "FuelPrecisionNorm", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankDiffPercent", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelPrecisionNormPercent", Type.GetType("System.Double"));

            // StatusImg is written as null by RecalcPrintTable; StatusState carries the status as
            // -1, 0 or 1.
            AddColumn(ResultTable, "StatusImg", Type.GetType("System.Byte[]"));
            AddColumn(ResultTable, "Note", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Counter", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Location", Type.GetType("System.String"));

            AddColumn(ResultTable, "StatusState", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
        }

        /// <summary>
        /// Copies mMainList into ResultTable, one row each, in the same order. Every row gets the
        /// owner, totals and RowType. Only FUEL rows get the worker, dates, precision, levels,
        /// counter and location, and FUEL and MO rows get the vehicle name. StatusState comes from
        /// StatusOK for FUEL rows and from CarStatus for MO rows, and stays -1 for all other rows.
        /// </summary>
        public void RecalcPrintTable() {
            ResultTable.Clear();
            foreach(TankGSItemRow r in mMainList) {
                DataRow row = ResultTable.NewRow();
                row["OrgUnit"] = r.OrgUnitName;
                // Nullable values are stored as DBNull when absent, since DataRow does not accept
                // a null for a typed column.
                row["FuelTank"] = r.FuelTank.HasValue ? (object)r.FuelTank.Value : DBNull.Value;
                row["FuelTankFleet"] = r.FuelTankFleet.HasValue ? (object)r.FuelTankFleet.Value : DBNull.Value;
                row["TankDiff"] = r.FuelTankDiff.HasValue ? (object)r.FuelTankDiff.Value : DBNull.Value;

                row["RowType"] = (int)r.RowType;

                row["StatusImg"] = DBNull.Value;
                row["StatusState"] = -1;
                if(r.RowType == ERowType.FUEL) {
                    row["Workers"] = r.WorkerName;
                    row["TankDateGPS"] = r.TankDateGpsStr;
                    row["TankDateFleet"] = r.TankDateFleetStr;
                    row["FuelPrecisionNorm"] = r.FuelPrecisionNorm.HasValue? (object)r.FuelPrecisionNorm.Value : DBNull.Value;
                    row["TankDiffPercent"] = r.TankDiffPercent.HasValue ? (object)r.TankDiffPercent : DBNull.Value;
                    row["FuelPrecisionNormPercent"] = r.FuelPrecisionNormPercent.HasValue ? (object)r.FuelPrecisionNormPercent : DBNull.Value;
                    if(r.StatusOK) {
                        row["StatusState"] = 1;
                    }
                    else {
                        row["StatusState"] = 0;
                    }
                    row["Note"] = r.Note;
                    row["FuelStart"] = r.FuelStart.HasValue ? (object)r.FuelStart : DBNull.Value;
                    row["FuelStop"] = r.FuelStop.HasValue ? (object)r.FuelStop : DBNull.Value;
                    row["Counter"] = r.Counter.HasValue ? (object)r.Counter : DBNull.Value;
                    row["Location"] = r.TankLocalize;
                }

                if(r.RowType == ERowType.FUEL || r.RowType == ERowType.MO) {
                    row["Car"] = r.MoName;
                }

                if(r.RowType == ERowType.MO) {
                    if(r.CarStatus) {
                        row["StatusState"] = 1;
                    }
                    else {
                        row["StatusState"] = 0;
                    }
                }

                ResultTable.Rows.Add(row);
            }
        }
        #endregion

        #region load data

        /// <summary>
        /// Loads accepted, best-flagged positive fuel changes that start in [DateStart, DateStop)
        /// for the given vehicles, and groups consecutive rows by vehicle and aggregation value
        /// into mResultData. The ORDER BY makes the grouping correct: the rows of one pair arrive
        /// together and in start order, so each pair yields one group with time-ordered items.
        /// </summary>
        private Boolean LoadFuelChanges(List<Int32> idMos) {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.Append ("SELECT fc.idMeasureObject, fg.idAggregationValue, fc.idFuelAgregation, fc.idFuelChange, fb.start, fb.stop, ROUND(fb.changeVal, 1), ");
                sql.Append ("       fc.accepted, fc.latitude, fc.longitude, ");
                sql.Append ("       flSt.average AS levelStart, flEnd.average AS levelStop, ");
                sql.Append ("       p.idParameter, RTRIM(p.name) AS ParamName, fc.description ");
                sql.Append ("  FROM FuelChangeDesc fb ");
                sql.Append ("  JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) ");
                sql.Append ("  JOIN FuelLevels flSt ON (flSt.idFuelLevel = fc.idFuelLevelStart) ");
                sql.Append ("  JOIN FuelLevels flEnd ON (flEnd.idFuelLevel = fc.idFuelLevelStop)  ");
                sql.Append ("  JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
                sql.Append ("  JOIN Parameters p ON (p.idParameter = fg.idParameter) ");
                sql.Append (" WHERE fb.best = 1 ");
                sql.Append ("   AND fb.Start >= @start ");
                sql.Append ("   AND fb.Start < @stop ");
                sql.Append ("   AND fb.changeVal > 0 ");
                // With only MainTank set, the query keeps aggregation value 1; with only
                // OtherTank, it keeps every other value. With both or neither set, it adds no tank
                // filter and no @idAgg parameter, which is what the check below also tests.
                if (mParam.MainTank && !mParam.OtherTank) {
                    sql.Append ("   AND fg.idAggregationValue = @idAgg ");
                }
                else if (!mParam.MainTank && mParam.OtherTank) {
                    sql.Append ("   AND fg.idAggregationValue != @idAgg ");
                }
                sql.AppendFormat (" AND fc.idMeasureObject IN ({0}) ", mParam.GetIdsMOStr (idMos));
                sql.Append (" ORDER BY fc.idMeasureObject, fg.idAggregationValue, fb.start ");


                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                if(mParam.MainTank != mParam.OtherTank) {
                    sql.AddParameter ("@idAgg", SqlDbType.Int, 1);
                }

                sql.PrepareQuery();

                sql.Execute();
                MOFuelChanges currCar = null;
                while(sql.Read()) {
                    TankGSItem r = new TankGSItem();
                    // Ordinals follow the SELECT column order, so adding or moving a column means
                    // renumbering these reads, here and in GetFirstFuelChanges.
                    r.IdMeasureObject = sql.GetInt32 (0);
                    r.IdAggregation = sql.GetInt32 (1);

                    r.FuelChange = new FuelChangeItem ();
                    r.FuelChange.IdFuelAgg = sql.GetInt32 (2);
                    r.FuelChange.IdFuelChange = sql.GetInt32 (3);
                    r.FuelChange.ChangeStart = sql.GetDateTime (4);
                    r.FuelChange.ChangeStop = sql.GetDateTime (5);
                    r.FuelChange.Value = sql.GetDouble (6);
                    r.FuelChange.Accepted = sql.GetInt8 (7) > 0;
                    if (!sql.IsNull (8))
                        r.FuelChange.Latitude = sql.GetDouble (8);
                    if (!sql.IsNull (9))
                        r.FuelChange.Longitude = sql.GetDouble (9);
                    r.FuelChange.LevelStart = sql.GetDouble (10);
                    r.FuelChange.LevelStop = sql.GetDouble (11);
                    r.FuelChange.IdParameter = sql.GetInt32 (12);
                    r.FuelChange.ParamName = sql.GetString (13, "");
                    r.FuelChange.Description = sql.GetString(14, "").Trim();

                    r.RowType = ERowType.FUEL;

                    // A new group starts whenever the vehicle or the aggregation differs from the
                    // previous row.
                    if(currCar == null || currCar.Summary.IdMeasureObject != r.IdMeasureObject 
                        || currCar.Summary.IdAggregation != r.IdAggregation) {
                        currCar = new MOFuelChanges();
                        currCar.Summary.IdAggregation = r.IdAggregation;
                        currCar.Summary.IdMeasureObject = r.IdMeasureObject;
                        currCar.Summary.RowType = ERowType.Summary;
                        mResultData.Add(currCar);
                    }

                    currCar.Items.Add(r);

                    // RowsFetched counts items across all the loaders, not the rows of one query.
                    RowsFetched++;
                }
                sql.Close();
            }
            catch(SqlException err) {
                sql.Close();
                Logs.Log(Logs.LogLevel.Error, err);
                return false;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }

                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }

        /// <summary>
        /// Value key pairing a measure object with an aggregation value; its hash adds both ids, so
        /// (1, 2) and (2, 1) hash alike and are told apart by the default field comparison in
        /// Equals.
        /// </summary>
        struct CarData {
            public CarData(Int32 idMo, Int32 idAgg) {
                IdMo = idMo;
                IdAgg = idAgg;
            }

            public Int32 IdMo;
            public Int32 IdAgg;

            public override int GetHashCode() {
                return IdAgg.GetHashCode() + IdMo.GetHashCode (); 
            }
        }

        private Boolean GetFirstFuelChanges() {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.Append ("SELECT TOP 1 fc.idMeasureObject, fg.idAggregationValue, fc.idFuelAgregation, fc.idFuelChange, fb.start, fb.stop, ROUND(fb.changeVal, 1), ");
                sql.Append ("       fc.accepted, fc.latitude, fc.longitude, ");
                sql.Append ("       flSt.average AS levelStart, flEnd.average AS levelStop, ");
                sql.Append ("       p.idParameter, RTRIM(p.name) AS ParamName, fc.description  ");
                sql.Append ("  FROM FuelChangeDesc fb ");
                sql.Append ("  JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) ");
                sql.Append ("  JOIN FuelLevels flSt ON (flSt.idFuelLevel = fc.idFuelLevelStart) ");
                sql.Append ("  JOIN FuelLevels flEnd ON (flEnd.idFuelLevel = fc.idFuelLevelStop)  ");
                sql.Append ("  JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
                sql.Append ("  JOIN Parameters p ON (p.idParameter = fg.idParameter) ");
                sql.Append (" WHERE fb.best = 1 ");
                sql.Append ("   AND fb.Start < @start ");
                sql.Append ("   AND fb.changeVal > 0 ");
                sql.Append ("   AND fc.idMeasureObject = @idMo ");
                sql.Append ("   AND fg.idAggregationValue = @idAgg ");
                sql.Append (" ORDER BY fb.start DESC ");

                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@idAgg", SqlDbType.Int);
                sql.AddParameter("@idMo", SqlDbType.Int);

                sql.PrepareQuery();

                // At this point mResultData holds only the groups that LoadFuelChanges created.
                foreach(MOFuelChanges ch in mResultData) {
                    sql.SetValue("@idMo", ch.Summary.IdMeasureObject);
                    sql.SetValue("@idAgg", ch.Summary.IdAggregation);
                    sql.Execute();

                    if(sql.Read()) {
                        TankGSItem r = new TankGSItem();
                        r.IdMeasureObject = sql.GetInt32(0);
                        r.IdAggregation = sql.GetInt32(1);

                        r.FuelChange = new FuelChangeItem();
                        r.FuelChange.IdFuelAgg = sql.GetInt32(2);
                        r.FuelChange.IdFuelChange = sql.GetInt32(3);
                        r.FuelChange.ChangeStart = sql.GetDateTime(4);
                        r.FuelChange.ChangeStop = sql.GetDateTime(5);
                        r.FuelChange.Value = sql.GetDouble(6);
                        r.FuelChange.Accepted = sql.GetInt8(7) > 0;
                        if(!sql.IsNull(8)) {
                            r.FuelChange.Latitude = sql.GetDouble(8);
                        }
                        if(!sql.IsNull(9)) {
                            r.FuelChange.Longitude = sql.GetDouble(9);
                        }
                        r.FuelChange.LevelStart = sql.GetDouble(10);
                        r.FuelChange.LevelStop = sql.GetDouble(11);
                        r.FuelChange.IdParameter = sql.GetInt32(12);
                        r.FuelChange.ParamName = sql.GetString(13, "");
                        r.FuelChange.Description = sql.GetString(14, "").Trim();

                        r.RowType = ERowType.FUEL;
                        ch.First = r;
                        RowsFetched++;
                    }

                    sql.CloseReader();
                }
                sql.Close();
            }
            catch(SqlException err) {
                sql.Close();
                Logs.Log(Logs.LogLevel.Error, err);
                return false;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }

                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }

        /// <summary>
        /// Returns the value of the database function GetOdometerNoSynch for the vehicle at the
        /// given time, or -1 when that value is null or the query raises SqlException.
        /// </summary>
        public float GetOdometer (int idVehicle, DateTime dt) {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            float ret = -1;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery ();
                sql.AddParameter ("@idMO", SqlDbType.Int, idVehicle);
                sql.AddParameter ("@time", SqlDbType.DateTime, dt);

                sql.Append ("  SELECT dbo.GetOdometerNoSynch(@idMO, @time)  ");

                sql.PrepareQuery ();
                sql.Execute ();

                if (sql.Read ()) {
                    ret = sql.IsNull(0) ? -1 : (float)sql.GetFloat (0);
                }

                sql.Close ();
            }
            catch (SqlException err) {
                sql.Close ();
                Logs.Log (Logs.LogLevel.Error, err);
                return -1;
            }
            finally {
                if (sql != null) {
                    sql.Close ();
                }
            }

            return ret;
        }

        /// <summary>
        /// Loads positive type-1 expenses dated within [DateStart, DateStop], inclusive at both
        /// ends, in date order, and attaches each to the vehicle's aggregation-1 group. An expense
        /// pairs with the first item of that group that has no expense yet and whose sensor change
        /// started on the same local day; otherwise it becomes a new item of its own.
        /// </summary>
        private Boolean LoadFuelExpenses(List<Int32> moList) {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.Append ("SELECT ve.idExpense, ve.idVehicle, ve.date, ROUND(ve.value, 1) as value, ve.idWorker, ve.info, (RTRIM(p.lastName) + ' ' + RTRIM(p.name)) as WrkName, ");
                // opis is the ExpenseInfo text taken from the XML info column; the raw XML is also
                // read, as column 5.
                sql.Append ("  info.value('(/ExtraExpenseParams/ExpenseInfo)[1]', 'nvarchar(max)') as opis ");
                sql.Append ("  FROM FMVehicleExpenses ve ");
                sql.Append (" LEFT JOIN Persons p ON (ve.idWorker = p.idUser) ");
                sql.Append (" WHERE ve.date >= @start ");
                sql.Append ("   AND ve.date <= @stop ");
                sql.AppendFormat ("   AND ve.idVehicle IN ({0}) ", mParam.GetIdsMOStr (moList));
                sql.Append ("   and ve.value > 0 ");
                sql.Append ("   AND ve.idEType = @eType ");
                sql.Append(" ORDER BY ve.date ");

                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sql.AddParameter("@eType", SqlDbType.Int, 1);

                sql.PrepareQuery();

                sql.Execute();
                while(sql.Read()) {
                    Int32 idMo = sql.GetInt32(1);
                    FuelFleetTank r = new FuelFleetTank();
                    r.IdVehicleExpense = sql.GetInt32(0);
                    r.TankTime = sql.GetDateTime(2);
                    r.Value = sql.GetDouble(3);

                    if (!sql.IsNull (4))
                        r.IdWorker = sql.GetInt32 (4);
                    if(!sql.IsNull(5)) {
                        r.XmlParams = sql.GetString(5);
                    }
                    if(!sql.IsNull(6)) {
                        r.WorkerName = sql.GetString(6);
                    }
                    if(!sql.IsNull(7)) {
                        r.Description = sql.GetString(7);
                    }

                    Boolean added = false;

                    MOFuelChanges dataCar = null;
                    foreach(MOFuelChanges ch in mResultData) {
                        // Only the aggregation-1 group takes expenses; groups for other tanks are
                        // never paired.
                        if(ch.Summary.IdMeasureObject == idMo && ch.Summary.IdAggregation == 1) {
                            dataCar = ch;

                            // Items inserted by this method have FuelFleet set and are skipped, so
                            // FuelChange is read only on items from LoadFuelChanges, each of which
                            // has one.
                            foreach(TankGSItem r1 in ch.Items) {
                                if(r1.FuelFleet == null) {
                                    // Matching uses the local calendar date only: with changes at
                                    // 08:00 and 15:00 on one day, that day's first expense pairs
                                    // with 08:00 and its second with 15:00, whatever their times.
                                    if(r1.FuelChange.ChangeStart.ToLocalTime().Date == r.TankTime.ToLocalTime().Date && r1.FuelChange.Value >= 0) {
                                        r1.FuelFleet = r;
                                        added = true;
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }

                    if(!added) {
                        // A vehicle with no aggregation-1 group gets a new one, for example when
                        // only other tanks had changes in the period.
                        if(dataCar == null) {
                            dataCar = new MOFuelChanges();
                            dataCar.Summary.IdAggregation = 1;
                            dataCar.Summary.IdMeasureObject = idMo;
                            dataCar.Summary.RowType = ERowType.Summary;
                            mResultData.Add(dataCar);
                        }

                        TankGSItem newRow = new TankGSItem();
                        newRow.IdMeasureObject = sql.GetInt32 (1);
                        newRow.IdAggregation = 1;
                        newRow.FuelFleet = r;
                        newRow.RowType = ERowType.FUEL;

                        // Inserts the new item before the first item whose sensor change starts
                        // after the expense, which keeps time order: with changes on days 1 and 3,
                        // an expense on day 2 lands at index 1. Items without a FuelChange are
                        // passed over, so consecutive unpaired expenses stay in date order.
                        Int32 insertIndex = 0;
                        for(insertIndex=0; insertIndex < dataCar.Items.Count; insertIndex++) {
                            TankGSItem row = dataCar.Items[insertIndex];
                            if(row.FuelChange != null && row.FuelChange.ChangeStart > r.TankTime) {
                                break;
                            }
                        }

                        if(insertIndex == dataCar.Items.Count) {
                            dataCar.Items.Add(newRow);
                        }
                        else {
                            dataCar.Items.Insert(insertIndex, newRow);
                        }
                    }

                    RowsFetched++;
                }

                sql.Close();
            }
            catch(SqlException err) {
                sql.Close();
                Logs.Log(Logs.LogLevel.Error, err);
                return false;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }

                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }

        /// <summary>
        /// Reads the info XML of the vehicle's latest expense of any type before dt, and returns
        /// the TankFleetCounter that FuelFleetTank derives from it. With no earlier expense an
        /// empty string is given to FuelFleetTank, and an SqlException yields null.
        /// </summary>
        private Double? GetPrevCounter(int idMO, DateTime dt) {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            String info = "";

            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.AddParameter("@idMO", SqlDbType.Int, idMO);
                sql.AddParameter("@time", SqlDbType.DateTime, dt);

                sql.Append(" SELECT TOP 1 info ");
                sql.Append(" FROM FMVehicleExpenses ");
                sql.Append(" WHERE date < @time AND idVehicle = @idMO ");
                sql.Append(" ORDER BY date DESC  ");

                sql.PrepareQuery();
                sql.Execute();

                if(sql.Read()) {
                    info = sql.IsNull (0) ? "" : sql.GetString(0);
                }

                FuelFleetTank fuelFleet = new FuelFleetTank() {XmlParams = info};
                return fuelFleet.TankFleetCounter;

            }
            catch(SqlException) {
                return null;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }
            }
        }

        /// <summary>
        /// For each group, takes the latest positive type-1 expense before DateStart and stores it
        /// as FuelFleet on First, creating First when GetFirstFuelChanges found none. The lookup is
        /// by vehicle only, so every group of one vehicle gets the same expense. Because of TOP 1,
        /// the inner loop runs at most once per group.
        /// </summary>
        private Boolean GetFirstFuelExpenses() {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.Append("SELECT TOP 1 ve.idExpense, ve.date, ROUND(ve.value, 1) as value, ve.idWorker, ");
                sql.Append (" info.value('(/ExtraExpenseParams/ExpenseInfo)[1]', 'nvarchar(max)') as opis ");
                sql.Append("  FROM FMVehicleExpenses ve ");
                sql.Append(" WHERE ve.date < @start ");
                sql.Append("   AND ve.idVehicle = @idMo ");
                sql.Append("   and ve.value > 0 ");
                sql.Append("   AND ve.idEType = @eType ");
                sql.Append(" ORDER BY ve.date DESC ");

                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@eType", SqlDbType.Int, 1);
                sql.AddParameter("@idMo", SqlDbType.Int);
              

                sql.PrepareQuery();

                foreach(MOFuelChanges ch in mResultData) {
                    sql.SetValue("@idMo", ch.Summary.IdMeasureObject);
                    sql.Execute();

                    while (sql.Read())
                    {
                        TankGSItem newFuel = ch.First;
                        if (newFuel == null)
                        {
                            // A First created here has no FuelChange and no RowType set; it
                            // carries only the expense.
                            newFuel = new TankGSItem();
                            newFuel.IdMeasureObject = ch.Summary.IdMeasureObject;
                            newFuel.IdAggregation = 1;
                            ch.First = newFuel;
                        }
                        newFuel.FuelFleet = new FuelFleetTank();
                        newFuel.FuelFleet.IdVehicleExpense = sql.GetInt32(0);
                        newFuel.FuelFleet.TankTime = sql.GetDateTime(1);
                        newFuel.FuelFleet.Value = sql.GetDouble(2);

                        if (!sql.IsNull (3))
                            newFuel.FuelFleet.IdWorker = sql.GetInt32 (3);
                        if(!sql.IsNull(4)) {
                            newFuel.FuelFleet.Description = sql.GetString(4);
                        }

                        RowsFetched++;
                    }
                    sql.CloseReader();
                }

                sql.Close();
            }
            catch(SqlException err) {
                sql.Close();
                Logs.Log(Logs.LogLevel.Error, err);
                return false;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }

                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }

        /// <summary>
        /// Assigns each sensor-change item the first driver whose assignment overlaps the change
        /// widened by five minutes at each end. Drivers are ordered by AssignMethod and then by
        /// start, so among overlapping drivers the assignment method decides first. For example, a
        /// change from 10:00 to 10:10 matches a driver ending at 09:57, because 09:57 is after
        /// 09:55. Items without a sensor change get no driver.
        /// </summary>
        private Boolean GetWorkers() {
            SqlConnection aqs = AGS.SqlConn;

            try {
                IBradeZa bradeZa = BradeZa.BradeZa.CreateInstance(aqs);

                foreach(MOFuelChanges ch in mResultData) {
                    IEnumerable<IVehicleDriver> driversQry = bradeZa.GetVehicle(ch.Summary.IdMeasureObject).GetVehicleDrivers(mParam.DateStart, mParam.DateStop)
                                                                 .OrderBy(x => x.AssignMethod).ThenBy(x => x.Start);

                    List<IVehicleDriver> drivers = driversQry.ToList();

                    // Groups with no drivers in the period are skipped and do not add to
                    // RowsFetched.
                    if (!drivers.Any()) continue;

                    foreach (TankGSItem r in ch.Items) {
                        if (r.FuelChange == null) continue;

                        r.Driver = drivers.FirstOrDefault(x => x.Stop > r.FuelChange.ChangeStart.AddMinutes(-5) && x.Start < r.FuelChange.ChangeStop.AddMinutes(5));
                    }

                    RowsFetched++;
                }
            }
            catch(SqlException err) {
                Logs.Log(Logs.LogLevel.Error, err);
                return false;
            }
            finally {
                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }


        /// <summary>
        /// Returns the latest GPS fix of the object in the 15 minutes up to t, such as 11:45 to
        /// 12:00 for t at 12:00, keeping only coordinates strictly between 0 and 361. With no row
        /// or a null column, the coordinate stays 361; on SqlException both stay 361 and a message
        /// box is also shown.
        /// </summary>
        private Torlafen.MapControl.LonLat GetLocation(DateTime t, Int32 idmo) {
            LonLat latlon = new Torlafen.MapControl.LonLat(361, 361);

            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;

            try {
                sql = new SqlStmt(aqs);
                sql.Query = " SELECT TOP 1 latitude, longitude FROM ValuesGPS WHERE IdMeasureObject = @idMeasureObject AND time >= @start AND time <= @stop AND latitude < 361  AND latitude > 0 AND longitude < 361 AND longitude > 0 ORDER BY time DESC;";

                sql.AddParameter("@start", SqlDbType.DateTime, t.AddMinutes(-15));
                sql.AddParameter("@stop", SqlDbType.DateTime, t);
                sql.AddParameter("@idMeasureObject", SqlDbType.Int, idmo);

                sql.Execute();
                if(sql.Read()) {
                    latlon.Latitude = sql.GetDouble(0, 361);
                    latlon.Longitude = sql.GetDouble(1, 361);
                }

                sql.Close();
            }
            catch(SqlException err) {
                Logs.Log(Logs.LogLevel.Error, err);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + err.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return latlon;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }
                AGS.SqlConnMgr.Unlock(aqs);
            }

            return latlon;
        }


        /// <summary>
        /// Finds area events with aggregate value 4 and flag 1 that overlap the report period, and
        /// appends each area name plus "; " to every item whose TankTime lies in [event start,
        /// event stop). The collected names are then added as an extra line to both localization
        /// texts, so this must run after GetTankLocation has written them. On SqlException it shows
        /// a message and returns false.
        /// </summary>
        private Boolean GetMOAreas(MOFuelChanges car) {
            SqlStmt sql = null;
            SqlConnection aqs = AGS.SqlConn;
            try {
                sql = new SqlStmt(aqs);

                sql.InitQuery();
                sql.Append("SELECT ei.start, ei.stop, RTRIM(a.name) ");
                sql.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
                sql.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                sql.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
                sql.Append(" WHERE ei.start < @stop ");
                sql.Append("   AND ei.stop > @start ");
                sql.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                sql.Append("   AND ea.flag = 1 ");
                sql.Append("   AND ei.idMeasureObject = @idMeasureObject ");
                sql.Append(" ORDER BY ei.start ");

                sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sql.AddParameter("@idMeasureObject", SqlDbType.Int, car.Summary.IdMeasureObject);
                sql.AddParameter("@idAreaAgg", SqlDbType.Int, 4);

                sql.PrepareQuery();

                sql.Execute();

                while(sql.Read()) {
                    DateTime start = sql.GetDateTime(0);
                    DateTime stop = sql.GetDateTime(1);
                    // Names pass through GMarkupLabel.Normalize before they are placed into the
                    // HTML text.
                    string areaName = GMarkupLabel.Normalize(sql.GetString(2, ""));

                    foreach(TankGSItem r in car.Items) {
                        if(r.TankTime >= start && r.TankTime < stop) {
                            r.ClientAreas.AppendFormat("{0}; ", areaName);
                        }
                    }
                }

                sql.Close();
                // Runs after all events are read, so each item gets one extra line listing every
                // area it fell into.
                foreach(TankGSItem r in car.Items) {
                    if(r.ClientAreas.Length > 0) {
                        r.TankLocalizeHtml += string.Format("<br/><font color='#0078af'><b>{0}</b></font>", r.ClientAreas);
                        r.TankLocalize += string.Format("\n{0}", r.ClientAreas);
                    }
                }
            }
            catch(SqlException err) {
                Logs.Log(Logs.LogLevel.Error, err);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + err.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally {
                if(sql != null) {
                    sql.Close();
                }

                AGS.SqlConnMgr.Unlock(aqs);
            }

            return true;
        }
        #endregion
    }
}
