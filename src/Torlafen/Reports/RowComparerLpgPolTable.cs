/*
 * Orders DataGridView rows whose Tag is an LpgPolItemRow by the column given to the constructor,
 * in the direction given there. The column, its index and the direction are static, so
 * constructing any comparer resets them for every instance; build one right before the sort that
 * uses it. Compare ranks only rows of the same type, and then only totals per vehicle, daily
 * items, or daily positions of the same vehicle. Named columns are read as typed values from the
 * tag, and other columns from the cell. Every other pair keeps grid order by row index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    public class RowComparerLpgPolTable : IComparer
    {
        /// <summary>
        /// Shared by all instances; SortOrder.None leaves the value from the previous construction
        /// unchanged.
        /// </summary>
        static int sortOrderModifier = 1;
        static int mColumnIndex = 0;
        static DataGridViewColumn mCol = null;

        public RowComparerLpgPolTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            // The column index is used only to read cell values; the switch in Compare chooses by
            // column name.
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
        /// Both arguments are cast to DataGridViewRow, so passing any other object throws
        /// InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = 0;
            string xValue, yValue;

            // Only the vehicles of the summary (TotalMo), the daily items, and the daily positions
            // of one vehicle are ranked by the column; every other row (captions, days, totals,
            // separators) keeps its place in the grid.
            LpgPolItemRow leftTag = DataGridViewRow1.Tag as LpgPolItemRow;
            LpgPolItemRow rightTag = DataGridViewRow2.Tag as LpgPolItemRow;

            // Falls back to grid position, for example for a DailyItem against a TotalMo, or for
            // DailyPositions of two different vehicles. This index result is returned before the
            // direction multiplier, so those rows keep their place in both directions.
            if (leftTag == null || rightTag == null || leftTag.RowType != rightTag.RowType
                || (leftTag.RowType != ERowType.TotalMo && leftTag.RowType != ERowType.DailyItem
                    && (leftTag.RowType != ERowType.DailyPosition || leftTag.IdMo != rightTag.IdMo)))
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

            switch (mCol.Name)
            {
                // Compares the cell text with culture-aware string comparison, and only for two
                // DailyItems or two DailyPositions; two TotalMo rows leave the result at 0 and
                // rank as equal.
                case "ColumnCar":
                    {
                        if (leftTag.RowType == ERowType.DailyItem && rightTag.RowType == ERowType.DailyItem)
                        {
                            xValue = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                            yValue = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                            CompareResult = xValue.CompareTo(yValue);
                        }

                        if (leftTag.RowType == ERowType.DailyPosition && rightTag.RowType == ERowType.DailyPosition)
                        {
                            xValue = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                            yValue = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                            CompareResult = xValue.CompareTo(yValue);
                            if (CompareResult < 0) return -1;
                        }
                        break;
                    }
                case "ColWorkTime":
                    // A missing value becomes int.MinValue, so it sorts first when ascending and
                    // last when descending; for example, null against 30 gives -1 before the
                    // direction is applied.
                    int tLeftWorkTime = leftTag.WorkTime.HasValue ? leftTag.WorkTime.Value : int.MinValue;
                    int tRightWorkTime = rightTag.WorkTime.HasValue ? rightTag.WorkTime.Value : int.MinValue;
                    CompareResult = tLeftWorkTime.CompareTo(tRightWorkTime);
                    break;
                case "ColWorkTimeLPG":
                    int tLeftWorkTimeLPG = leftTag.WorkTimeLPG.HasValue ? leftTag.WorkTimeLPG.Value : int.MinValue;
                    int tRightWorkTimeLPG = rightTag.WorkTimeLPG.HasValue ? rightTag.WorkTimeLPG.Value : int.MinValue;
                    CompareResult = tLeftWorkTimeLPG.CompareTo(tRightWorkTimeLPG);
                    break;
                case "ColDriveTimePB":
                    int tLeftWorkTimePB = leftTag.WorkTimePB.HasValue ? leftTag.WorkTimePB.Value : int.MinValue;
                    int tRightWorkTimePB = rightTag.WorkTimePB.HasValue ? rightTag.WorkTimePB.Value : int.MinValue;
                    CompareResult = tLeftWorkTimePB.CompareTo(tRightWorkTimePB);
                    break;
                case "ColEffectiveTime":
                    // Double columns follow the same rule, with double.MinValue standing in for
                    // missing values.
                    double tLeftColWorkTimeEffective = leftTag.WorkTimeEffective.HasValue ? leftTag.WorkTimeEffective.Value : double.MinValue;
                    double tRightWorkTimeEffective = rightTag.WorkTimeEffective.HasValue ? rightTag.WorkTimeEffective.Value : double.MinValue;
                    CompareResult = tLeftColWorkTimeEffective.CompareTo(tRightWorkTimeEffective);
                    break;
                case "ColRoutesLen":
                    double tLeftRoutesLen = leftTag.RoutesLen.HasValue ? leftTag.RoutesLen.Value : double.MinValue;
                    double tRightRoutesLen = rightTag.RoutesLen.HasValue ? rightTag.RoutesLen.Value : double.MinValue;
                    CompareResult = tLeftRoutesLen.CompareTo(tRightRoutesLen);
                    break;
                case "ColRoutesLenLPG":
                    double tLeftRoutesLenLPG = leftTag.RoutesLenLPG.HasValue ? leftTag.RoutesLenLPG.Value : double.MinValue;
                    double tRightRoutesLenLPG = rightTag.RoutesLenLPG.HasValue ? rightTag.RoutesLenLPG.Value : double.MinValue;
                    CompareResult = tLeftRoutesLenLPG.CompareTo(tRightRoutesLenLPG);
                    break;
                case "ColRoutesLenPB":
                    double tLeftRoutesLenPB = leftTag.RoutesLenPB.HasValue ? leftTag.RoutesLenPB.Value : double.MinValue;
                    double tRightRoutesLenPB = rightTag.RoutesLenPB.HasValue ? rightTag.RoutesLenPB.Value : double.MinValue;
                    CompareResult = tLeftRoutesLenPB.CompareTo(tRightRoutesLenPB);
                    break;
                case "ColEffectiveRoutesLen":
                    double tLeftColRoutesLenEffective = leftTag.RoutesLenEffective.HasValue ? leftTag.RoutesLenEffective.Value : double.MinValue;
                    double tRightRoutesLenEffective = rightTag.RoutesLenEffective.HasValue ? rightTag.RoutesLenEffective.Value : double.MinValue;
                    CompareResult = tLeftColRoutesLenEffective.CompareTo(tRightRoutesLenEffective);
                    break;
                case "ColUsedFuelPB":
                    double tLeftFuelUsedFromInjectors = leftTag.FuelUsedFromInjectors.HasValue ? leftTag.FuelUsedFromInjectors.Value : double.MinValue;
                    double tRightFuelUsedFromInjectors = rightTag.FuelUsedFromInjectors.HasValue ? rightTag.FuelUsedFromInjectors.Value : double.MinValue;
                    CompareResult = tLeftFuelUsedFromInjectors.CompareTo(tRightFuelUsedFromInjectors);
                    break;

                default:
                    // Other columns unbox the cell value as double, and a null cell counts as
                    // double.MinValue. A value that is not a boxed double, such as an int, a
                    // string or DBNull, throws InvalidCastException; the exception is swallowed
                    // and the result stays 0, so the two rows rank as equal.
                    try
                    {
                        double xValueDec = DataGridViewRow1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                        double yValueDec = DataGridViewRow2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;
                        CompareResult = xValueDec.CompareTo(yValueDec);
                    }
                    catch (Exception)
                    { 
                    }
                    break;
            }
            
            // Return the result, sorting based on direction.
            return CompareResult * sortOrderModifier;
        }
    }
}
