/*
 * Supplies an IComparer that sorts a DataGridView's rows by one chosen column, ranking only rows
 * whose Tag is an EcoWoItemRow of a comparable kind. The constructor stores the column and
 * direction in static fields, and Compare reads them. Compare first decides whether two rows may
 * be ranked at all, falling back to their grid index when they may not. Otherwise it picks a
 * comparison by the column's Name, using either a nullable metric from the tagged item or the raw
 * cell value, and finally flips the sign for descending order. Because this state is static, the
 * most recently constructed comparer sets the column and direction for every instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;
namespace Torlafen.Reports
{
    public class RowComparerEcoWoTable : IComparer
    {
        /// <summary>
        /// Multiplier applied to every value-based result: 1 for ascending, -1 for descending.
        /// SortOrder.None leaves it unchanged, so it keeps the previous comparer's direction, which
        /// is 1 before any comparer is built.
        /// </summary>
        private static int sortOrderModifier = 1;
        private static int mColumnIndex = 0;
        /// <summary>
        /// The Name of this column selects the comparison in Compare, and mColumnIndex, its Index,
        /// locates the cells.
        /// </summary>
        private static DataGridViewColumn mCol = null;
        /// <summary>
        /// col must not be null, since its Index is read before anything else.
        /// </summary>
        public RowComparerEcoWoTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }
        /// <summary>
        /// x and y must be DataGridViewRow objects, or the casts throw InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            DataGridViewRow row1 = (DataGridViewRow)x;
            DataGridViewRow row2 = (DataGridViewRow)y;
            int result = 0;
            // Only the workers of the summary, or the days of one worker, are ranked by the
            // column; every other row (headers, captions, totals, blank rows) keeps its place in
            // the grid.
            EcoWoItemRow erow1 = row1.Tag as EcoWoItemRow;
            EcoWoItemRow erow2 = row2.Tag as EcoWoItemRow;
            // The index fallback is not multiplied by sortOrderModifier, so these rows keep grid
            // order whichever direction is chosen. Worker-day rows are ranked only against days
            // that share the same IdWo.
            if (erow1 == null || erow2 == null || erow1.RowType != erow2.RowType
                || (erow1.RowType != ERowType.RowWorker && (erow1.RowType != ERowType.RowWorkerDay || erow1.IdWo != erow2.IdWo)))
                return row1.Index.CompareTo(row2.Index);
            // Columns are matched by Name, not by position, so a column with any other Name falls
            // through to the default cell comparison.
            string colName = mCol.Name;
            switch (colName)
            {
                case "ColumnCars":
                    if (erow1.RowType == ERowType.Vehicle && erow2.RowType == ERowType.Vehicle)
                    {
                        // String.CompareTo is culture-sensitive, so text is ordered by the current
                        // culture's rules. A null cell Value would throw when ToString is called.
                        string str1 = row1.Cells[mColumnIndex].Value.ToString();
                        string str2 = row2.Cells[mColumnIndex].Value.ToString();
                        result = str1.CompareTo(str2);
                    }
                    if (erow1.RowType == ERowType.WaybillData && erow2.RowType == ERowType.WaybillData)
                    {
                        string str1 = row1.Cells[mColumnIndex].Value.ToString();
                        string str2 = row2.Cells[mColumnIndex].Value.ToString();
                        result = str1.CompareTo(str2);
                        if (result < 0) { return -1; }
                    }
                    break;
                case "ColProgressRating":
                    {
                        // A missing value becomes double.MinValue so it ranks lowest. With Rating
                        // null versus 3.5, CompareTo gives -1, so the empty row comes first when
                        // ascending and last once the modifier turns the result into 1.
                        double x1 = erow1.Rating == null ? double.MinValue : (double)erow1.Rating, 
                            y1 = erow2.Rating == null ? double.MinValue : (double)erow2.Rating;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColRoutesLen":
                    {
                        double x1 = erow1.RoutesLen == null ? double.MinValue : (double)erow1.RoutesLen,
                            y1 = erow2.RoutesLen == null ? double.MinValue : (double)erow2.RoutesLen;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColRoutesCount":
                    {
                        // Uses the same scheme as the rating column, with int.MinValue standing in
                        // for a missing integer route count.
                        int x1 = erow1.RoutesCount == null ? int.MinValue : (int)erow1.RoutesCount,
                            y1 = erow2.RoutesCount == null ? int.MinValue : (int)erow2.RoutesCount;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgSpeed":
                    {
                        double x1 = erow1.AvgSpeed == null ? double.MinValue : (double)erow1.AvgSpeed,
                        y1 = erow2.AvgSpeed == null ? double.MinValue : (double)erow2.AvgSpeed;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgRouteLen":
                    {
                        double x1 = erow1.AvgRouteLen == null ? double.MinValue : (double)erow1.AvgRouteLen,
                        y1 = erow2.AvgRouteLen == null ? double.MinValue : (double)erow2.AvgRouteLen;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColMaxSpeed":
                    {
                        double x1 = erow1.MaxSpeed == null ? double.MinValue : (double)erow1.MaxSpeed,
                        y1 = erow2.MaxSpeed == null ? double.MinValue : (double)erow2.MaxSpeed;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColEnergySum1km":
                    {
                        double x1 = erow1.EnergySum1km == null ? double.MinValue : (double)erow1.EnergySum1km,
                            y1 = erow2.EnergySum1km == null ? double.MinValue : (double)erow2.EnergySum1km;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColEnergySumRating":
                    {
                        double x1 = erow1.EnergySumRating == null ? double.MinValue : (double)erow1.EnergySumRating,
                            y1 = erow2.EnergySumRating == null ? double.MinValue : (double)erow2.EnergySumRating;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgAccel":
                    {
                        double x1 = erow1.AvgAccel == null ? double.MinValue : (double)erow1.AvgAccel,
                            y1 = erow2.AvgAccel == null ? double.MinValue : (double)erow2.AvgAccel;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgAccelRating":
                    {
                        // Here null maps to int.MinValue converted to double, -2147483648, which
                        // still ranks below any larger rating.
                        double x1 = erow1.AvgAccelRating == null ? int.MinValue : (double)erow1.AvgAccelRating,
                            y1 = erow2.AvgAccelRating == null ? int.MinValue : (double)erow2.AvgAccelRating;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgDecel":
                    {
                        double x1 = erow1.AvgDecel == null ? double.MinValue : (double)erow1.AvgDecel,
                            y1 = erow2.AvgDecel == null ? double.MinValue : (double)erow2.AvgDecel;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColAvgDecelRating":
                    {
                        double x1 = erow1.AvgDecelRating == null ? int.MinValue : (double)erow1.AvgDecelRating,
                            y1 = erow2.AvgDecelRating == null ? int.MinValue : (double)erow2.AvgDecelRating;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColSpeed120Len":
                    {
                        double x1 = erow1.Speed120Len100 == null ? double.MinValue : (double)erow1.Speed120Len100,
                            y1 = erow2.Speed120Len100 == null ? double.MinValue : (double)erow2.Speed120Len100;
                        result = x1.CompareTo(y1);
                    }
                    break;
                case "ColSpeedRating":
                    {
                        double x1 = erow1.Speed120Rating == null ? int.MinValue : (double)erow1.Speed120Rating,
                            y1 = erow2.Speed120Rating == null ? int.MinValue : (double)erow2.Speed120Rating;
                        result = x1.CompareTo(y1);
                    }
                    break;
                default:
                    try
                    {
                        // The (double) cast unboxes, so it succeeds only when the cell holds a
                        // boxed double. An int, decimal or string throws InvalidCastException, and
                        // the catch below absorbs it.
                        double x1 = row1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)row1.Cells[mColumnIndex].Value,
                        y1 = row2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)row2.Cells[mColumnIndex].Value;
                        result = x1.CompareTo(y1);
                    }
                    catch (Exception)
                    {
                        // result is still 0, so the two rows compare as equal for this column.
                        break;
                    }
                    break;
            }
            // For example, ascending with 1.2 versus 3.4 gives -1 times 1, which is -1. Descending
            // gives -1 times -1, which is 1, so 3.4 comes first.
            return result * sortOrderModifier;
        }
    }
}
