/*
 * Holds one row of a usage report for a measure object, with engine time, fuel and odometer values
 * for a day, a one-object caption or a total. Work time, stop time, fuel by norm and average fuel
 * are derived on read from the stored fields. Names are read from the measure object and
 * organization unit caches through AGS.CacheMgr. Reading MoName also fills IdOrgUnit, which
 * OrgUnitName then uses. Total rows are built by calling AddOneToSum once for each detail row, and
 * rows sort by MoName.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Sorting through IComparable orders rows alphabetically by MoName, so each comparison does a
    /// cache lookup.
    /// </summary>
    class RpaItemRow: IComparable
    {
        public int IdMo;
        public int IdOrgUnit;
        public Nullable<System.DateTime> Day;
        public Nullable<int> WorkTimeEngine;
        /// <summary>
        /// In this class only AddOneToSum writes WorkTimeSum and StopTimeSum.
        /// </summary>
        public Nullable<int> WorkTimeSum;
        public Nullable<int> StopTimeSum;
        /// <summary>
        /// Used as a rate per hour: FuelUsageByNorm multiplies it by seconds and divides by 3600.
        /// </summary>
        public Nullable<double> FuelUsageNorm;
        public Nullable<double> FuelUsage;
        public ERowType RowType = ERowType.RowTypeDay;
        public Nullable<DateTime> FirstRun;
        public Nullable<DateTime> LastStop;
        public EFuelUsageMeasureType FuelMeasureType;
        public Nullable<double> OdometerStart;
        public Nullable<double> OdometerStop;
        public bool IsMotoHours;

        public string FuelMeasureTypeStr { get { return new CFuelUsageMeasureType(FuelMeasureType).ToString(); } }

        public string RowName
        {
            get {
                // One-car rows and daily captions show the object name, the total row shows a
                // fixed caption, and every other type shows an empty string.
                if (RowType == ERowType.RowTypeOneCar){return this.MoName;}
                else if (RowType == ERowType.RowTypeEmpty){return "";}
                else if (RowType == ERowType.TOTAL_ROW){return "Razem";}
                else if (RowType == ERowType.RowTypeOneCarDailyCaption){ return this.MoName; }
                else if (RowType == ERowType.RowTypeDay){return "";}
                return "";
            }
        }

        public string MoName
        {
            get {
                if (IdMo > 0){
                    // The cache is read without a refresh first, then reloaded if it is empty or
                    // if GetItem throws IndexOutOfRangeException; a second failure is not caught.
                    MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, CacheRefreshType.NoRefresh) as MeasureObjectsCache;
                    if (moCache == null){return "";}
                    if (moCache.Items.Count == 0) { moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache; }
                    MeasureObjectObj it = null;
                    try { it = moCache.GetItem(IdMo); }
                        catch (IndexOutOfRangeException) {
                        moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
                        it = moCache.GetItem(IdMo); }
                    string retValue = string.Format("{0}", it.Name.Trim());
                    // Side effect: reading the name also stores the object's owner as IdOrgUnit.
                    IdOrgUnit = it.IdOwner;
                    return retValue;
                }
                return "";
            }
        }
        
        public string OrgUnitName
        {
            get 
            {
                // When IdOrgUnit is not yet set, it is filled from GetOrgUnit; IdOrgUnit
                // is normally filled by reading MoName first.
                if (IdOrgUnit <= 0) { IdOrgUnit = GetOrgUnit(this.IdMo); }
                // A value of zero or below means unresolved; GetOrgUnit returns -1 when the lookup
                // fails.
                if (IdOrgUnit <= 0) { return ""; }
                OrgUnitCache orgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrganizationUnit, CacheRefreshType.NoRefresh) as OrgUnitCache;
                if (orgUnitCache == null) { return ""; }
                if (orgUnitCache.Items.Count == 0) { orgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrganizationUnit) as OrgUnitCache; }
                OrgUnitObj it = null; 
                try { it = orgUnitCache.GetItem(IdOrgUnit); }
                    catch (IndexOutOfRangeException) { 
                        orgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrganizationUnit) as OrgUnitCache;
                        it = orgUnitCache.GetItem(IdOrgUnit); }
                return string.Format("{0}", it.Name.Trim());
            }
        }

        /// <summary>
        /// Only the unrefreshed cache is used here; any lookup exception is logged at information
        /// level and turned into -1.
        /// </summary>
        public int GetOrgUnit(int idmo)
        {
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, CacheRefreshType.NoRefresh) as MeasureObjectsCache;
            if (moCache == null) { return -1; }
            MeasureObjectObj it = null;
            try { it = moCache.GetItem(idmo); }
            catch (Exception ex) { Logs.Log(Logs.LogLevel.Information, ex); return -1; }
            return it.IdOwner;
        }

        public Int32? WorkTime
        {
            get
            {
                if (this.FirstRun.HasValue && this.LastStop.HasValue)
                {
                    TimeSpan d = this.LastStop.Value - this.FirstRun.Value;
                    // Fractions of a second are truncated; a first run at 08:00 and last stop at
                    // 16:30 gives 30600.
                    return (int)d.TotalSeconds;
                }
                return null;
            }
        }

        public Int32? StopTime
        {
            get
            {
                // The stop time is the span minus engine time, so 30600 with 25200 engine seconds
                // gives 5400; without engine time the whole span counts as stopped.
                if (WorkTime == null) { return null; }
                if (WorkTimeEngine == null) { return WorkTime; }
                return WorkTime - WorkTimeEngine.Value;
            }
        }

        public double? FuelUsageByNorm
        {
            get 
            {
                if (this.FuelUsageNorm == null) { return null; }
                // When engine time is missing the whole first-run to last-stop span is charged at
                // the norm.
                if(this.WorkTimeEngine == null)
                {
                    if (this.WorkTime == null) { return null; }
                    else { return (this.WorkTime.Value * FuelUsageNorm.Value) / 3600.0; }
                }
                // For example, 25200 engine seconds at a norm of 12 gives 25200 * 12 / 3600 = 84.
                return (this.WorkTimeEngine.Value * FuelUsageNorm.Value)/3600.0;
            }
        }

        public Nullable<double> FuelUsageAvg
        {
            get
            {
                // With no fuel, no engine time or zero engine time the norm is returned, which
                // also avoids dividing by zero; 84 used over 25200 s gives 12 per hour.
                if (!FuelUsage.HasValue || !WorkTimeEngine.HasValue || WorkTimeEngine.Value == 0) { return FuelUsageNorm; }
                return (double)FuelUsage.Value / (double)WorkTimeEngine.Value * 60.0 * 60.0;
            }
        }

        public string OdometerUnit
        {
            get
            {
                return IsMotoHours? "mh":"km";
            }
        }

        public RpaItemRow Copy()
        {
            // WorkTimeSum, StopTimeSum, FuelMeasureType, the odometer fields and IsMotoHours are
            // left at their defaults in the copy.
            return new RpaItemRow()
            {
                IdMo = this.IdMo,
                IdOrgUnit = this.IdOrgUnit,
                Day = this.Day,
                WorkTimeEngine = this.WorkTimeEngine,
                FuelUsageNorm = this.FuelUsageNorm,
                FuelUsage = this.FuelUsage,
                RowType = this.RowType,
                FirstRun = this.FirstRun,
                LastStop = this.LastStop
            };
        }

        public void AddOneToSum(RpaItemRow it)
        {
            int sum1 = this.WorkTimeSum == null ? 0 : this.WorkTimeSum.Value;
            // The other row's derived WorkTime is added, not its WorkTimeSum.
            int sum2 = it.WorkTime==null?0: it.WorkTime.Value;
            this.WorkTimeSum = sum1 + sum2;
            // A zero total becomes null so it shows as blank; WorkTimeEngine below is kept as 0
            // instead.
            if (this.WorkTimeSum == 0) { this.WorkTimeSum = null; }
            int weSum1 = this.WorkTimeEngine == null ? 0 : this.WorkTimeEngine.Value;
            int weSum2 = it.WorkTimeEngine == null ? 0 : it.WorkTimeEngine.Value;
            this.WorkTimeEngine = weSum1 + weSum2;
            int stopSum1 = this.StopTimeSum == null ? 0 : this.StopTimeSum.Value;
            int stopSum2 = it.StopTime == null ? 0 : it.StopTime.Value;
            this.StopTimeSum = stopSum1 + stopSum2;
            if (this.StopTimeSum == 0) { this.StopTimeSum = null; }
            Nullable<double> d1 = this.FuelUsageNorm;
            Nullable<double> d2 = it.FuelUsageNorm;
            // The first norm that is not null is kept.
            this.FuelUsageNorm = d1 != null ? d1 : d2;
            d1 = new Nullable<double>(this.FuelUsage == null ? 0 : this.FuelUsage.Value);
            d2 = new Nullable<double>(it.FuelUsage == null ? 0 : it.FuelUsage.Value);
            // Missing fuel counts as 0, so FuelUsage is never null after a call.
            this.FuelUsage = d1 + d2;
        }

        #region IComparable Members
        public int CompareTo(object obj)
        {
            // Any object that is not an RpaItemRow makes the cast throw InvalidCastException.
            RpaItemRow it = (RpaItemRow)obj;
			return this.MoName.CompareTo(it.MoName);
        }
        #endregion
    }
}
