/*
 * Represents one row of the fuel report. A row compares the GPS-measured fill (FuelTank) with the
 * fleet-recorded fill (FuelTankFleet), their difference (FuelTankDiff) and a tolerance norm. The
 * display properties turn ids into names through the AGS.CacheMgr caches; MoName also fills
 * IdOrgUnit, which OrgUnitName depends on. Sum rows are built by calling AddOneToSum once per item
 * row. Copy duplicates a row, and CompareTo orders rows by object name.
 */
using System;
using System.Collections.Generic;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.MapControl;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    class TankGSItemRow : IComparable
    {
        #region поля
        public double? Counter;

        public string WorkerName = "";
        public string WorkerNameHtml = "";

        /// <summary>
        /// When non-empty, OrgUnitName returns this value directly and skips the cache lookup.
        /// </summary>
        private string orgUnitName = "";

        public int? IdMo;
        public int? IdWorker;
        public int? IdOrgUnit;
        public string DescExpense = "";
        public string DescFuelChange = "";

        public double? FuelStart;
        public double? FuelStop;
        public double? FuelTank;
        public double? FuelDown;

        public double? FuelTankFleet;
        public double? FuelTankDiff;

        public DateTime? TankDateGps;

        public bool IsRowSort = true;

        public int? IdFuelChange;
        public int? IdExpense;

        /// <summary>
        /// Procent normy dla różnicy.
        /// </summary>
        public double? FuelPrecisionNormPercent;
        /// <summary>
        /// Norma w litrach dla różnicy.
        /// </summary>
        public double? FuelPrecisionNorm;
        /// <summary>
        /// Pojemność zbiorników.
        /// </summary>
        public int? TanksCapacity;

        /// <summary>
        /// Data wskazania zbiornika.
        /// </summary>
        public DateTime? TankDateFleet;

        public string TankLocalizeHtml = "";
        public string TankLocalize = "";

        public LonLat LL;

        /// <summary>
        /// Ilość wierszy wpisu "TankDescription".
        /// </summary>
        public int LinesCnt
        {
            // Counts the segments between "<br/>" tags. An empty string gives 1, and "a<br/>b"
            // gives 2.
            get { return TankLocalizeHtml.Split(new string[1] { "<br/>" }, StringSplitOptions.None).Length; }
        }

        #endregion

        public ERowType RowType;

        public int RowSortGroup;
        public bool HasFuel;

        /// <summary>
        /// Nazwa wiersza raportu.
        /// </summary>
        public string RowName
        {
            // Object rows and no-data rows show the object name, and sum rows show a fixed label.
            // Group-end rows show the GPS date with the day of the week in the "ddd dd-MM-yyyy
            // HH:mm:ss" format, or an empty string without a date. Every other row type gets an
            // empty string.
            get 
            {
                if (RowType == ERowType.RowObject)
                    return MoName;
                if (RowType == ERowType.RowEmpty)
                    return "";
                if (RowType == ERowType.RowSum)
                    return "Razem";
                if (RowType == ERowType.RowObjectNoData)
                    return MoName;
                if (RowType == ERowType.RowNameOrg)
                    return "";
                if (RowType == ERowType.RowGroupEnd)
                {
                    if (TankDateGps.HasValue)
                        return TankDateGps.Value.ToString("ddd dd-MM-yyyy HH:mm:ss");
                    return "";
                }
                return "";
            }
        }
        public string TankDateGpsStr
        {
            get 
            {
                if (TankDateGps.HasValue == false)
                    return "";
                return TankDateGps.Value.ToString("dd-MM-yyyy HH:mm:ss"); 
            }
        }
        public string TankDateFleetStr
        {
            get
            {
                if (TankDateFleet.HasValue == false)
                    return "";
                return TankDateFleet.Value.ToString("dd-MM-yyyy HH:mm:ss"); 
            }
        }
        public string Note
        {
            // Uses the fuel-change description when a GPS date is set. Otherwise it uses the
            // expense description when a fleet date is set, and returns an empty string when
            // neither date is set.
            get
            {
                if (TankDateGps.HasValue == true)
                    return DescFuelChange;
                if (TankDateFleet.HasValue == true)
                    return DescExpense;
                return "";
            }
        }
        /// <summary>
        /// Nazwa jednostki dla wiersza raportu.
        /// </summary>
        public string MoName
        {
            // Requests the car cache with a background refresh and returns "" if the result is not
            // a MeasureObjectsCache. An empty cache is fetched again with the default refresh. If
            // GetItem throws IndexOutOfRangeException, the cache is fetched once more and the
            // lookup retried once. As a side effect, IdOrgUnit is set to the object's owner.
            get
            {
                if (IdMo.HasValue)
                {
                    MeasureObjectsCache c = AGS.CacheMgr.GetCache(CardFiles.CarFile, 
                        CacheRefreshType.CacheWillRefreshedAndWaitInBackground) as MeasureObjectsCache;
                    if (c == null)
                        return "";
                    if (c.Items.Count == 0)
                        c = AGS.CacheMgr.GetCache(CardFiles.CarFile) as MeasureObjectsCache;
                    MeasureObjectObj mo = null;
                    try
                    {
                        mo = c.GetItem(IdMo.Value);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        c = AGS.CacheMgr.GetCache(CardFiles.CarFile) as MeasureObjectsCache;
                        mo = c.GetItem(IdMo.Value);
                    }
                    string s = string.Format("{0}", mo.Name.Trim());
                    IdOrgUnit = mo.IdOwner;
                    return s;
                }
                return "";
            }
        }
        /// <summary>
        /// Nazwa jednostki organizacyjnej dla wiersza raportu.
        /// </summary>
        public string OrgUnitName
        {
            get
            {
                if (!string.IsNullOrEmpty(orgUnitName))
                    return orgUnitName;
                // The MoName result is discarded; it is read only to fill IdOrgUnit from the
                // object's owner.
                if (IdOrgUnit.HasValue == false)
                    MoName.ToString();
                if (IdOrgUnit.HasValue)
                {
                    // Uses the same lookup and retry pattern as MoName, but on the org unit cache.
                    OrgUnitCache c = AGS.CacheMgr.GetCache(CardFiles.OrgUnit, CacheRefreshType.CacheWillRefreshedAndWaitInBackground) as OrgUnitCache;
                    if (c == null)
                        return "";
                    if (c.Items.Count == 0)
                        c = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
                    OrgUnitObj ou = null;
                    try
                    {
                        ou = c.GetItem(IdOrgUnit.Value);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        c = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
                        ou = c.GetItem(IdOrgUnit.Value);
                    }
                    return string.Format("{0}", ou.Name.Trim());
                }
                return "";
            }
        }
        /// <summary>
        /// Różnica - procent.
        /// </summary>
        public double? TankDiffPercent
        {
            // Returns 100 when either fill value is missing. Otherwise it returns the difference
            // as a percentage of tank capacity, without its sign: a diff of -15 with capacity 300
            // gives 5. It returns null when the diff or the capacity is missing, or the capacity
            // is 0.
            get
            {
                if (FuelTank.HasValue == false || FuelTankFleet.HasValue == false)
                    return 100.0;
                if (FuelTankDiff.HasValue && TanksCapacity.HasValue && TanksCapacity.Value != 0)
                    return Math.Abs(FuelTankDiff.Value / TanksCapacity.Value * 100.0);
                else return null;
            }
        }
        /// <summary>
        /// True jeżeli wiersz spełnia wymogi raportu.
        /// </summary>
        public bool StatusOK
        {
            // True only when both fills, the diff and the norm are all set and the diff, without
            // its sign, is at most the norm. With a norm of 10, a diff of -8 or 10 passes and a
            // diff of 12 fails.
            get 
            {
                if (FuelTankFleet.HasValue == false)
                    return false;
                if (FuelTank.HasValue == false)
                    return false;
                if (FuelTankDiff.HasValue == false)
                    return false;
                if (FuelPrecisionNorm.HasValue == false)
                    return false;
                if (FuelPrecisionNorm.Value < Math.Abs(FuelTankDiff.Value))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Filled by AddOneToSum with each distinct worker id taken from the added rows.
        /// </summary>
        public List<int> WorkersList = new List<int>();
        /// <summary>
        /// Nazwiska wszystkich pracowników przypisanych do jednostki na okres raportu.
        /// </summary>
        public string CarWorkers
        {
            // Builds "LastName Name, " for each id found in the workers cache and skips unknown
            // ids; the trailing ", " is kept. It returns "" when the list is empty or the cache is
            // unavailable.
            get
            {
                if (WorkersList.Count > 0)
                {
                    WorkersCache workersCache = AGS.CacheMgr.GetCache
                     (CardFiles.Worker, CacheRefreshType.CacheWillRefreshedInBackground) as WorkersCache;
                    if (workersCache != null)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        foreach (int id in WorkersList)
                        {
                            WorkerCacheObj worker = workersCache.TryGetItem(id);
                            if (worker == null)
                                continue;
                            sb.AppendFormat("{0} {1}, ", worker.LastName.Trim(), worker.Name.Trim());
                        }
                        return sb.ToString();
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Starts true. AddOneToSum clears it as soon as any added row fails StatusOK.
        /// </summary>
        public bool CarStatus = true;

        /// <summary>
        /// WorkersList gets a new list, so changing the copy's list leaves the original unchanged.
        /// WorkerNameHtml and LL are not copied and keep their defaults.
        /// </summary>
        public TankGSItemRow Copy()
        {
            TankGSItemRow ret = new TankGSItemRow();
            ret.Counter = Counter;
            ret.WorkerName = WorkerName;
            ret.IdMo = IdMo;
            ret.FuelStart = FuelStart;
            ret.FuelStop = FuelStop;
            ret.FuelTank = FuelTank;

            ret.FuelTankFleet = FuelTankFleet;
            ret.FuelTankDiff = FuelTankDiff;

            ret.FuelDown = FuelDown;
            ret.RowType = RowType;
            ret.IsRowSort = IsRowSort;
            ret.RowSortGroup = RowSortGroup;
            ret.TankDateGps = TankDateGps;
            ret.HasFuel = HasFuel;
            ret.TankLocalizeHtml = TankLocalizeHtml;
            ret.TankLocalize = TankLocalize;
            ret.IdWorker = IdWorker;
            ret.WorkersList = new List<int>(WorkersList);
            ret.IdOrgUnit = IdOrgUnit;
            ret.orgUnitName = orgUnitName;
            ret.FuelPrecisionNormPercent = FuelPrecisionNormPercent;
            ret.FuelPrecisionNorm = FuelPrecisionNorm;
            ret.TanksCapacity = TanksCapacity;
            ret.TankDateFleet = TankDateFleet;

            ret.IdFuelChange = IdFuelChange;
            ret.IdExpense = IdExpense;
            ret.DescExpense = DescExpense;
            ret.DescFuelChange = DescFuelChange;
            ret.CarStatus = CarStatus;

            return ret;
        }

        /// <summary>
        /// Missing values count as 0, so after a call FuelTank, FuelTankFleet and FuelDown are
        /// always set. The diff is recomputed from the new totals rather than summed. Example: a
        /// sum row of 40/38 plus a row of 20/null becomes 60/38 with a diff of 22. IdMo is
        /// overwritten by the added row's id.
        /// </summary>
        public void AddOneToSum(TankGSItemRow it)
        {
            IdMo = it.IdMo;
            
            double a = FuelTank.HasValue ? FuelTank.Value : 0;
            double b = it.FuelTank.HasValue ? it.FuelTank.Value : 0;
            FuelTank = a + b;
            
            a = FuelTankFleet.HasValue ? FuelTankFleet.Value : 0;
            b = it.FuelTankFleet.HasValue ? it.FuelTankFleet.Value : 0;
            FuelTankFleet = a + b;

            double t1 = FuelTank.HasValue ? FuelTank.Value : 0;
            double t2 = FuelTankFleet.HasValue ? FuelTankFleet.Value : 0;
            if (FuelTank.HasValue == false && FuelTankFleet.HasValue == false) FuelTankDiff = null;
            else FuelTankDiff = t1 - t2;

            a = FuelDown.HasValue ? FuelDown.Value : 0;
            b = it.FuelDown.HasValue ? it.FuelDown.Value : 0;
            FuelDown = a + b;
            if (it.IdWorker.HasValue && !WorkersList.Contains(it.IdWorker.Value))
                WorkersList.Add(it.IdWorker.Value);

            if (it.StatusOK == false)
                CarStatus = false;
        }

        /// <summary>
        /// Throws InvalidCastException for anything that is not a TankGSItemRow. Rows are ordered
        /// by MoName, so every comparison reads names through the car cache.
        /// </summary>
        public int CompareTo(object obj)
        {
            TankGSItemRow i = (TankGSItemRow)obj;
            return this.MoName.CompareTo(i.MoName);
        }
    }
}
