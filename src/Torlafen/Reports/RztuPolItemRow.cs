using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.MapControl;
using Torlafen.Organizer;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// One row of the RZTU_POL tables (RztuPolDataSet.FillMainList); RZTZ_PO's row comparer reads
    /// its kind. Kinds: MeasObjHeader (the gap before a vehicle), FirstDataRow (the vehicle's name),
    /// Item (a refuelling), Sum (a vehicle's total, and the grand total), Total (a vehicle's total
    /// at the top).
    /// </summary>
    public class RztuPolItemRow
    {
        public ERowType RowType = ERowType.Sum;
        public int? IdMo;
        /// <summary>Work time between refuellings, in seconds.</summary>
        public int? WorkTimeBT;
        public DateTime? TankTime;

        public double? Counter;
        public CounterTypes CounterType;
        public int? IdWorker;
        public string WorkerName = "";
        public EDriverSourceType? DriverSourceType;
        public bool ShowDriverSourceType;
        public ShiftData Shift;

        public double? FuelStart;
        public double? FuelStop;
        public double? FuelTank;
        public double? FuelDown;
        public double? FuelTankFleet;
        public double? FuelTankDiff;

        public double? FuelUsedBT;
        public double? RoutesLenBT;
        public double? RoutesLenFleetBT;
        public double? FleetFuelUsedBT;
        public double? FuelUsageAvg100Km;
        public double? FuelUsageAvgH;
        public double? FuelUsageFleetAvg100Km;
        public double? FuelUsageFleetAvgH;

        public double? TankFleetSum;
        public double? RoutesLenFleetBTSum;
        public double? FuelUsageFleetAvg100KmVer2;

        public LonLat LL;
        public string TankLocalizeHtml = "";
        public string TankLocalize = "";

        /// <summary>The workers of the rows added into this sum, each once.</summary>
        public List<int> WorkersList = new List<int>();

        /// <summary>Lines of the location cell (split on "&lt;br/&gt;"); an empty text is one line.</summary>
        public int LinesCnt
        {
            get { return (TankLocalizeHtml ?? "").Split(new string[1] { "<br/>" }, StringSplitOptions.None).Length; }
        }

        public string RowName
        {
            get
            {
                switch (RowType)
                {
                    case ERowType.FirstDataRow:
                    case ERowType.Total:
                        return MoName;
                    case ERowType.Item:
                        return TankTime.HasValue ? TankTime.Value.ToString("ddd dd-MM-yyyy HH:mm:ss") : "";
                    case ERowType.Sum:
                        return "Razem";
                    default:
                        return "";
                }
            }
        }

        public string ShiftName
        {
            get { return Shift != null ? Shift.Name : ""; }
        }

        /// <summary>The counter with its unit: engine hours or kilometres; none when it was not found (-1).</summary>
        public string CounterWithType
        {
            get
            {
                if (!Counter.HasValue || Counter.Value < 0)
                    return "";
                return string.Format("{0:F1} {1}", Counter.Value, CounterType == CounterTypes.MoHours ? "mth" : "km");
            }
        }

        /// <summary>The worker, with where the assignment came from when the settings show it.</summary>
        public string Workers
        {
            get
            {
                if (ShowDriverSourceType && DriverSourceType.HasValue && !string.IsNullOrEmpty(WorkerName))
                    return string.Format("{0} \n{1}", WorkerName, EnumNames.LocalName(DriverSourceType.Value));
                return WorkerName;
            }
        }

        public string GetWorkerHtml()
        {
            if (ShowDriverSourceType && DriverSourceType.HasValue && !string.IsNullOrEmpty(WorkerName))
                return string.Format("<p align='left' padding='15,18,2,18'>{0}<br/><font color='gray'>{1}</font></p>",
                    WorkerName, EnumNames.LocalName(DriverSourceType.Value));
            return string.Format("<p align='left' padding='15,23,2,23'>{0}</p>", WorkerName);
        }

        public string GetWorkerAssingMethodDescription()
        {
            if (ShowDriverSourceType && DriverSourceType.HasValue)
                return EnumNames.LocalDescription(DriverSourceType.Value);
            return "";
        }

        /// <summary>The vehicle's name from the vehicles' cache.</summary>
        public string MoName
        {
            get
            {
                if (!IdMo.HasValue)
                    return "";
                MeasureObjectsCache c = AGS.CacheMgr.GetCache(CardFiles.CarFile) as MeasureObjectsCache;
                MeasureObjectObj mo = c == null ? null : c.TryGetItem(IdMo.Value);
                return mo == null ? "" : mo.Name.Trim();
            }
        }

        /// <summary>The names of the workers of a sum row ("LastName Name, " each).</summary>
        public string CarWorkers
        {
            get
            {
                if (WorkersList.Count == 0)
                    return "";
                WorkersCache workersCache = AGS.CacheMgr.GetCache(CardFiles.Worker) as WorkersCache;
                if (workersCache == null)
                    return "";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (int id in WorkersList)
                {
                    WorkerCacheObj worker = workersCache.TryGetItem(id);
                    if (worker != null)
                        sb.AppendFormat("{0} {1}, ", worker.LastName.Trim(), worker.Name.Trim());
                }
                return sb.ToString();
            }
        }

        public RztuPolItemRow Copy()
        {
            RztuPolItemRow ret = (RztuPolItemRow)MemberwiseClone();
            ret.WorkersList = new List<int>(WorkersList);
            return ret;
        }

        static double? Add(double? a, double? b)
        {
            if (!a.HasValue && !b.HasValue)
                return null;
            return (a.HasValue ? a.Value : 0) + (b.HasValue ? b.Value : 0);
        }

        /// <summary>
        /// Adds one row into this sum row: the amounts and the values between refuellings are summed
        /// (a value missing on both sides stays missing), the difference and the averages are worked
        /// out again from the sums as FillMainList works them out for one refuelling.
        /// </summary>
        public void AddOneToSum(RztuPolItemRow it)
        {
            IdMo = it.IdMo;
            FuelTank = Add(FuelTank, it.FuelTank);
            FuelTankFleet = Add(FuelTankFleet, it.FuelTankFleet);
            FuelDown = Add(FuelDown, it.FuelDown);
            if (!FuelTank.HasValue && !FuelTankFleet.HasValue)
                FuelTankDiff = null;
            else
                FuelTankDiff = (FuelTank.HasValue ? FuelTank.Value : 0) - (FuelTankFleet.HasValue ? FuelTankFleet.Value : 0);

            FuelUsedBT = Add(FuelUsedBT, it.FuelUsedBT);
            RoutesLenBT = Add(RoutesLenBT, it.RoutesLenBT);
            RoutesLenFleetBT = Add(RoutesLenFleetBT, it.RoutesLenFleetBT);
            FleetFuelUsedBT = Add(FleetFuelUsedBT, it.FleetFuelUsedBT);
            if (it.WorkTimeBT.HasValue)
                WorkTimeBT = (WorkTimeBT.HasValue ? WorkTimeBT.Value : 0) + it.WorkTimeBT.Value;
            TankFleetSum = Add(TankFleetSum, it.TankFleetSum);
            RoutesLenFleetBTSum = Add(RoutesLenFleetBTSum, it.RoutesLenFleetBTSum);

            FuelUsageAvg100Km = FuelUsedBT.HasValue && RoutesLenBT.HasValue && RoutesLenBT.Value != 0 ? FuelUsedBT.Value * 100 / RoutesLenBT.Value : (double?)null;
            FuelUsageAvgH = FuelUsedBT.HasValue && WorkTimeBT.HasValue && WorkTimeBT.Value != 0 ? FuelUsedBT.Value / WorkTimeBT.Value * 60 * 60 : (double?)null;
            FuelUsageFleetAvg100Km = FleetFuelUsedBT.HasValue && RoutesLenBT.HasValue && RoutesLenBT.Value != 0 ? FleetFuelUsedBT.Value * 100 / RoutesLenBT.Value : (double?)null;
            FuelUsageFleetAvgH = FleetFuelUsedBT.HasValue && WorkTimeBT.HasValue && WorkTimeBT.Value != 0 ? FleetFuelUsedBT.Value / WorkTimeBT.Value * 60 * 60 : (double?)null;
            FuelUsageFleetAvg100KmVer2 = RoutesLenFleetBTSum.HasValue && RoutesLenFleetBTSum.Value != 0 ? (TankFleetSum.HasValue ? TankFleetSum.Value : 0) * 100 / RoutesLenFleetBTSum.Value : (double?)null;

            if (it.IdWorker.HasValue && !WorkersList.Contains(it.IdWorker.Value))
                WorkersList.Add(it.IdWorker.Value);
            foreach (int id in it.WorkersList)
                if (!WorkersList.Contains(id))
                    WorkersList.Add(id);
        }
    }
}
