using System;
using System.Globalization;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// One row of the JPJS_WO report: a worker's trips of one day and one route type (business,
    /// private, unknown), or a sum, divider or info row built from such rows. Sums start null so
    /// untouched rows print blank instead of 0.
    /// </summary>
    public class JpJsWoDataRow
    {
        public ERowType RowType { get; set; }
        public int? IdWorker { get; set; }
        public DateTime? Date { get; set; }
        public ERouteType? DrivingMode { get; set; }
        public bool FreeDay { get; set; }

        public int? RoutesCnt { get; set; }
        /// <summary>Trip time in seconds.</summary>
        public int? RoutesTime { get; set; }
        public double? RoutesLen { get; set; }
        public double? FuelUsage { get; set; }
        public double? Cost1km { get; set; }
        public double? Cost { get; set; }

        /// <summary>1 when printing must use the highlight colour of the grid row.</summary>
        public int PrintBkgColor { get; set; }
        public int PrintFontColor { get; set; }

        public string EwidenceNr { get; set; } = "";
        public string MainOrgUnit { get; set; } = "";
        public string MPK { get; set; } = "";

        /// <summary>Fuel used per 100 km, known only when a distance was driven.</summary>
        public double? FuelUsage100Km
        {
            get
            {
                if (!FuelUsage.HasValue || !RoutesLen.HasValue || RoutesLen.Value <= 0)
                    return null;
                return FuelUsage.Value * 100.0 / RoutesLen.Value;
            }
        }

        /// <summary>The day of a data row, the worker of an info row, a sum's label otherwise.</summary>
        public string RowName
        {
            get
            {
                switch (RowType)
                {
                    case ERowType.Data:
                        return Date.HasValue ? Date.Value.ToString("yyyy-MM-dd") : "";
                    case ERowType.WorkerInfo:
                        return WorkerName;
                    case ERowType.WorkerRouteSum:
                        return DrivingModeStr;
                    case ERowType.Total:
                        return Localize(IdWorker == -1 ? "UserReports.JPJS_WO_GrandTotal" : "UserReports.JPJS_WO_Total");
                    default:
                        return "";
                }
            }
        }

        public string WeekDay
        {
            get { return Date.HasValue ? Date.Value.ToString("dddd", CultureInfo.CurrentCulture) : ""; }
        }

        public string DrivingModeStr
        {
            get { return DrivingMode.HasValue ? Localize("UserReports.RouteType" + DrivingMode.Value) : ""; }
        }

        public string WorkerName
        {
            get
            {
                WorkerCacheObj wo = GetWorker();
                return wo == null ? "" : string.Format("{0} {1}", wo.LastName, wo.Name).Trim();
            }
        }

        public string OwnerName
        {
            get
            {
                WorkerCacheObj wo = GetWorker();
                if (wo == null || AGS.CacheMgr == null)
                    return "";
                OrgUnitCache units = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.OrgUnits) as OrgUnitCache;
                OrgUnitObj unit = units == null ? null : units.GetItem(wo.IdOwner);
                return unit == null ? "" : unit.Name;
            }
        }

        /// <summary>
        /// Adds a row's counts, time, distance, fuel and cost to this one, which becomes a sum row
        /// of the first row's worker.
        /// </summary>
        public void AddOneToSum(JpJsWoDataRow row)
        {
            RowType = ERowType.Total;
            if (!IdWorker.HasValue)
                IdWorker = row.IdWorker;
            if (row.RoutesCnt.HasValue) RoutesCnt = RoutesCnt.GetValueOrDefault() + row.RoutesCnt.Value;
            if (row.RoutesTime.HasValue) RoutesTime = RoutesTime.GetValueOrDefault() + row.RoutesTime.Value;
            if (row.RoutesLen.HasValue) RoutesLen = RoutesLen.GetValueOrDefault() + row.RoutesLen.Value;
            if (row.FuelUsage.HasValue) FuelUsage = FuelUsage.GetValueOrDefault() + row.FuelUsage.Value;
            if (row.Cost.HasValue) Cost = Cost.GetValueOrDefault() + row.Cost.Value;
        }

        private WorkerCacheObj GetWorker()
        {
            if (!IdWorker.HasValue || AGS.CacheMgr == null)
                return null;
            WorkersCache workers = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.cfWorkers) as WorkersCache;
            return workers == null ? null : workers.TryGetItem(IdWorker.Value);
        }

        private static string Localize(string key)
        {
            return LC.Localizer != null ? LC.Localizer[key] : key;
        }
    }
}
