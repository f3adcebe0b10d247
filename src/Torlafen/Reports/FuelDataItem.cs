/*
 * Holds one row of a fuel report: a vehicle's fuel figures, work time and route length, plus rates
 * derived from them. Total rows are built by calling AddOneToSum on one item for each data row.
 * That call adds the nullable figures, treating null as zero, and marks the item as a Total row.
 * Items sort by owner name and then by vehicle name. AppendDrivers builds a comma-separated list
 * of driver surnames and keeps a per-item set of worker IDs so that no driver is added twice
 * across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Organizer;
using BradeZa.Vehicle;

namespace Torlafen.Reports
{
    public class FuelAllPolData : List<FuelDataItem> { }

    public class FuelDataItem : IComparable
    {
        public int? IdMo;
        public int? IdOwner;
        public string MoName;
        public ShiftData Shift;
        public double? FuelUsed;
        public double? FuelStart;
        public double? FuelStop;
        public double? FuelTank;
        public double? FuelTankFleet;
        public double? FuelDown;
        public int? WorkTime;
        public double? RoutesLen;
        public ERowType RowType;
        public double? FuelCombustionNorm;

        public bool HasFuel;
        public double? FuelUsageAvgH
        {
            get
            {
                // WorkTime is treated as seconds and divided by 3600 to give hours, so 30 fuel
                // over 7200 s gives 15 per hour. A null FuelUsed or WorkTime makes the comparison
                // false, so the result is null, not zero.
                if (FuelUsed > 0 && WorkTime > 0)
                    return FuelUsed / ((double)WorkTime / 3600);

                return null;
            }
        }
        public double? FuelUsageAvg100Km
        {
            get
            {
                // Gives fuel per 100 route units, so 12 used over 240 gives 5. The result is null
                // when either value is null or not positive.
                if (FuelUsed > 0 && RoutesLen > 0)
                    return (FuelUsed / RoutesLen) * 100;

                return null;
            }
        }

        public double? FuelTankDiff
        {
            get
            {
                // Missing values count as zero, so this never returns null: FuelTank 50 with no
                // FuelTankFleet gives 50.
                return FuelTank.GetValueOrDefault() - FuelTankFleet.GetValueOrDefault();
            }
        }

        public string WorkersNames { get; private set; }

        public string RowName
        {
            get
            {
                // Owner and Info rows both show OwnerName, and any other row type yields an empty
                // string.
                if (RowType == ERowType.Data)
                    return MoName;
                else if (RowType == ERowType.Owner)
                    return OwnerName;
                else if (RowType == ERowType.Total)
                    return "Razem";
                else if (RowType == ERowType.Info)
                    return OwnerName;

                return "";
            }
        }

        public string ShiftName
        {
            get
            {
                if (Shift == null)
                    return "";
                else
                    return Shift.Name;
            }
        }

        public string OwnerName { get; set; }

        /// <summary>
        /// Worker IDs already written into WorkersNames, where -1 stands for drivers with no
        /// IdWorker.
        /// </summary>
        private HashSet<int> UniqueDriversIDs = new HashSet<int>();

        public FuelDataItem()
        {
            WorkersNames = String.Empty;
        }

        /// <summary>
        /// Each added row overwrites the owner, so the total keeps the owner of the last row added.
        /// FuelStart, FuelStop, FuelCombustionNorm and HasFuel are not summed.
        /// </summary>
        public void AddOneToSum(FuelDataItem it)
        {
            IdOwner = it.IdOwner;
            OwnerName = it.OwnerName;

            double a = FuelUsed.HasValue ? FuelUsed.Value : 0;
            double b = (it.FuelUsed.HasValue ? it.FuelUsed.Value : 0);
            FuelUsed = a + b;

            a = FuelTank.HasValue ? FuelTank.Value : 0;
            b = (it.FuelTank.HasValue ? it.FuelTank.Value : 0);
            FuelTank = a + b;

            a = FuelTankFleet.HasValue ? FuelTankFleet.Value : 0;
            b = (it.FuelTankFleet.HasValue ? it.FuelTankFleet.Value : 0);
            FuelTankFleet = a + b;

            a = FuelDown.HasValue ? FuelDown.Value : 0;
            b = (it.FuelDown.HasValue ? it.FuelDown.Value : 0);
            FuelDown = a + b;

            int i_a = WorkTime.HasValue ? WorkTime.Value : 0;
            int i_b = (it.WorkTime.HasValue ? it.WorkTime.Value : 0);
            WorkTime = i_a + i_b;

            a = RoutesLen.HasValue ? RoutesLen.Value : 0;
            b = (it.RoutesLen.HasValue ? it.RoutesLen.Value : 0);
            RoutesLen = a + b;

            RowType = ERowType.Total;
        }

        /// <summary>
        /// The copy starts with an empty driver-ID set, FuelCombustionNorm and HasFuel keep their
        /// defaults, and Shift refers to the same object.
        /// </summary>
        public FuelDataItem Copy()
        {
            return new FuelDataItem()
            {
                IdMo = this.IdMo,
                IdOwner = this.IdOwner,
                MoName = this.MoName,
                OwnerName = this.OwnerName,
                Shift = this.Shift,
                WorkersNames = this.WorkersNames,

                FuelUsed = this.FuelUsed,
                FuelStart = this.FuelStart,
                FuelStop = this.FuelStop,
                FuelTank = this.FuelTank,
                FuelTankFleet = this.FuelTankFleet,
                FuelDown = this.FuelDown,
                WorkTime = this.WorkTime,
                RoutesLen = this.RoutesLen,
                RowType = this.RowType
            };
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // The cast throws if obj is not a FuelDataItem.
            FuelDataItem item = (FuelDataItem)obj;
            int ret = 0;

            // Sort by Owner and Vehicle Name
            ret = this.OwnerName.CompareTo(item.OwnerName);
            if (ret == 0)
            {
                ret = this.MoName.CompareTo(item.MoName);
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// Appends the string with drivers' surnames to WorkersNames string
        /// </summary>
        internal void AppendDrivers(IEnumerable<IVehicleDriver> drivers)
        {
            foreach (var d in drivers)
            {
                // All drivers without an IdWorker map to -1, so each row gets at most one
                // unknown-driver entry.
                int workerID = d.IdWorker ?? -1;

                if (!this.UniqueDriversIDs.Contains(workerID))
                {
                    // Dodajemy surname
                    string driverName = (workerID == -1)
                        ? LangTools.LC.Localizer["Common.UnknownDriver"]
                        : d.Worker.GetName(EWorkerNameFormat.Surname);

                    // A separator is added only before the second and later names, giving "A, B".
                    if (this.WorkersNames.Length > 0)
                        this.WorkersNames += ", ";

                    this.WorkersNames += driverName;
                    this.UniqueDriversIDs.Add(workerID);
                }
            }
        }
    }
}
