/*
 * Orders DataGridView rows by one column of the item held in each row's Tag, for grids whose rows
 * carry RwfPoItemRow items. The object-based Compare fits DataGridView.Sort(IComparer), which
 * passes rows as objects. It keeps untagged rows in grid order; for tagged rows it calls the
 * row-based Compare and multiplies that result by SortOrder to flip direction. The row-based
 * Compare checks the generic type, and GetRwfPo maps ColIndex to one item property and a typed
 * comparison helper from the base class. ColIndex and SortOrder must be set before sorting, either
 * directly or through the two-argument constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    /// <summary>
    /// Compares grid rows by the selected column.
    /// </summary>
    public class GridComparer<T> : TypeComparer, System.Collections.IComparer
    {
        /// <summary>
        /// Grid column index that picks the property compared in GetRwfPo; an index with no case
        /// there makes every pair compare as equal.
        /// </summary>
        public int ColIndex;
        /// <summary>
        /// Multiplier applied to the final result: 1 keeps ascending order and -1 reverses it, so a
        /// raw -1 for the smaller value becomes 1 under descending order.
        /// </summary>
        public int SortOrder = 1;

        /// <summary>
        /// Leaves ColIndex at 0 and SortOrder at 1, so rows sort ascending by the first column
        /// until the fields are changed.
        /// </summary>
        public GridComparer()
            : base()
        {
        }

        //ASC hodnota 1 alebo DESC hodnota -1
        public GridComparer(SortOrder ord, int idx)
            : base()
        {
            // The enum is written with its full name because the field SortOrder has the same
            // name. Descending gives -1, and both Ascending and None give 1.
            this.SortOrder = (ord == System.Windows.Forms.SortOrder.Descending) ? -1 : 1;
            this.ColIndex = idx;
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow c1 = x as DataGridViewRow;
            DataGridViewRow c2 = y as DataGridViewRow;

            // A row without a Tag keeps its grid place, before SortOrder is applied, so this
            // result is the same in both directions.
            if (c1.Tag == null || c2.Tag == null)
                return c1.Index.CompareTo(c2.Index);

            // Only pairs where both rows are tagged reach this line, so only their result is
            // flipped for descending order.
            return (Compare(c1, c2) * this.SortOrder);
        }

        public virtual int Compare(DataGridViewRow r1, DataGridViewRow r2)
        {
            // Returns -1 when either row lacks a Tag, whichever argument that row is.
            if (r1.Tag == null || r2.Tag == null)
                return -1;
            int rslt = 0;
            // Only a grid typed for RwfPoItemRow gets a column comparison; for any other T the
            // result stays 0 and all tagged rows compare equal.
            if (typeof(T) == typeof(RwfPoItemRow))
            {
                rslt = GetRwfPo(r1.Tag as RwfPoItemRow, r2.Tag as RwfPoItemRow);
            }

            return rslt;
        }

        private int GetRwfPo(RwfPoItemRow it1, RwfPoItemRow it2)
        {
            // A Tag of another type becomes null through the as casts above, and such a pair
            // compares as -1.
            if (it1 == null || it2 == null)
                return -1;

            // Cases follow the grid's column order. Text columns use CompareStr, counts and years
            // use CompareInt, measured amounts use CompareDouble, dates use CompareDate and
            // durations use CompareTime.
            switch (this.ColIndex)
            {
                //Branch
                case 0:
                    return this.CompareStr(it1.Branch, it2.Branch);
                //Unit
                case 1:
                    return this.CompareStr(it1.Unit, it2.Unit);
                //RegistrationNr
                case 2:
                    return this.CompareStr(it1.RegistrationNr, it2.RegistrationNr);
                //Mark
                case 3:
                    return this.CompareStr(it1.Mark, it2.Mark);
                //Model
                case 4:
                    return this.CompareStr(it1.Model, it2.Model);
                //ProdYear
                case 5:
                    return this.CompareInt(it1.ProdYear, it2.ProdYear);
                //VIN
                case 6:
                    return this.CompareStr(it1.VIN, it2.VIN);
                //DMC
                case 7:
                    return this.CompareInt(it1.DMC, it2.DMC);
                //VehicleGroup
                case 8:
                    return this.CompareStr(it1.VehicleGroup, it2.VehicleGroup);
                //VehicleType
                case 9:
                    return this.CompareStr(it1.VehicleType, it2.VehicleType);
                //VehicleSubType
                case 10:
                    return this.CompareStr(it1.VehicleSubType, it2.VehicleSubType);
                //FKAccount
                case 11:
                    return this.CompareStr(it1.FKAccount, it2.FKAccount);
                //ControlingNumber
                case 12:
                    return this.CompareStr(it1.ControlingNumber, it2.ControlingNumber);
                //VATType
                case 13:
                    return this.CompareStr(it1.VATType, it2.VATType);
                //FirstRegistryDate
                case 14:
                    return this.CompareDate(it1.FirstRegistryDate, it2.FirstRegistryDate);
                //EuroNorm
                case 15:
                    return this.CompareStr(it1.EuroNorm, it2.EuroNorm);
                //EnvironmentalProtection
                case 16:
                    return this.CompareStr(it1.EnvironmentalProtection, it2.EnvironmentalProtection);
                //FuelType
                case 17:
                    return this.CompareStr(it1.FuelType, it2.FuelType);
                //FuelCapacity
                case 18:
                    return this.CompareInt(it1.FuelCapacity, it2.FuelCapacity);
                //Fuel
                case 19:
                    return this.CompareDouble(it1.Fuel, it2.Fuel);
                //FuelCosts
                case 20:
                    return this.CompareDouble(it1.FuelCosts, it2.FuelCosts);
                //OdometerStart
                case 21:
                    return this.CompareDouble(it1.OdometerStart, it2.OdometerStart);
                //OdometerStop
                case 22:
                    return this.CompareDouble(it1.OdometerStop, it2.OdometerStop);
                //Distance
                case 23:
                    return this.CompareDouble(it1.Distance, it2.Distance);
                //FuelUsageAvg100Km
                case 24:
                    return this.CompareDouble(it1.FuelUsageAvg100Km, it2.FuelUsageAvg100Km);
                //FuelUsage
                case 25:
                    return this.CompareDouble(it1.FuelUsage, it2.FuelUsage);
                //FuelNormUsage
                case 26:
                    return this.CompareDouble(it1.FuelNormUsage, it2.FuelNormUsage);
                //WorkingTime
                case 27:
                    return this.CompareTime(it1.WorkingTime, it2.WorkingTime);
                //RoutesTime
                case 28:
                    return this.CompareTime(it1.RoutesTime, it2.RoutesTime);
                //WorkingDaysCount
                case 30:
                    return this.CompareInt(it1.WorkingDaysCount, it2.WorkingDaysCount);
                //VehicleUsedDaysCount
                case 31:
                    return this.CompareInt(it1.VehicleUsedDaysCount, it2.VehicleUsedDaysCount);
                //VehicleRealUsedDaysCount
                case 32:
                    return this.CompareInt(it1.VehicleRealUsedDaysCount, it2.VehicleRealUsedDaysCount);
                //DailyUsage
                case 33:
                    return this.CompareDouble(it1.DailyUsage, it2.DailyUsage);
                //WorkingHoursUsage
                case 34:
                    return this.CompareDouble(it1.WorkingHoursUsage, it2.WorkingHoursUsage);
                //AddDevWorkingHours
                case 35:
                    // Column 35 compares the time-typed AddDevWorkingHoursTime property rather
                    // than a numeric hours value.
                    return this.CompareTime(it1.AddDevWorkingHoursTime, it2.AddDevWorkingHoursTime);
                //AddDevUsage
                case 36:
                    return this.CompareDouble(it1.AddDevUsage, it2.AddDevUsage);
                // Index 29, negative indexes and indexes above 36 land here, so every pair
                // compares as equal.
                default:
                    return 0;
            }
        }
    }
}
