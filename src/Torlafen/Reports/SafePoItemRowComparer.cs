/*
 * Orders SafePoItemRow entries for a column sort in the report table. A constructor picks the
 * column index and the direction. Compare first places nulls and identical references. It then
 * keeps structural rows and rows of differing type or vehicle grouped by row type and IdMo. Only
 * rows in the same group are ranked by the chosen column's value. Missing values rank below
 * present ones, and the direction is applied only to that column result.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    public class SafePoItemRowComparer : IComparer<SafePoItemRow>
    {
        /// <summary>
        /// Any SortOrder other than Descending, including None, is treated as ascending (1).
        /// </summary>
        public SafePoItemRowComparer(int colIndex, SortOrder sortOrder)
        {
            ColIndex = colIndex;
            SortOrder = sortOrder == System.Windows.Forms.SortOrder.Descending ? -1 : 1;
        }

        /// <summary>
        /// Both fields are static and overwritten by every constructor call. The last comparer
        /// constructed sets the column and direction for all instances.
        /// </summary>
        private static int SortOrder = 1;
        private static int ColIndex = 0;

        public int Compare(SafePoItemRow x, SafePoItemRow y)
        {
            // A null row ranks below any non-null row, and two nulls are equal.
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }

            if (y == null)
                return 1;

            if (ReferenceEquals(x, y))
            {
                return 0;
            }


            // Structural rows, rows of different types, and tpSel rows with different IdMo are
            // ordered by type and vehicle and never ranked by column value. Sort direction is not
            // applied to this result.
            if (x.RowType == ERowType.tpStandart ||
                y.RowType == ERowType.tpStandart ||
                x.RowType == ERowType.tpSection ||
                y.RowType == ERowType.tpSection ||
                x.RowType == ERowType.tpScanningRoot ||
                y.RowType == ERowType.tpScanningRoot ||
                x.RowType == ERowType.tpScanningSubRoot ||
                y.RowType == ERowType.tpScanningSubRoot ||
                x.RowType == ERowType.tpHead ||
                y.RowType == ERowType.tpHead ||
                x.RowType != y.RowType ||
                x.RowType == ERowType.tpSel &&
                y.RowType == ERowType.tpSel &&
                x.IdMo != y.IdMo)
            {
                // Enum values are compared by underlying value. For example, two tpSel rows with
                // IdMo 3 and 7 return -1 in both ascending and descending sorts.
                return x.RowType != y.RowType ? x.RowType.CompareTo(y.RowType) : x.IdMo.CompareTo(y.IdMo);
            }

            // Only same-type non-structural rows reach here; tpSel rows also need equal IdMo.
            int result = 0;

            // A column index outside 0–13 leaves result at 0, so all such rows compare as equal.
            switch (ColIndex)
            {
                case 0:
                    // When only x has no value it ranks lower; when neither has one they are equal. When only y
                    // lacks a value, x ranks higher. Every case below follows the same rule.
                    result = x.RowName != null ? y.RowName != null ? x.RowName.CompareTo(y.RowName) : 1 : (y.RowName != null ? -1 : 0);
                    break;
                case 1: result = x.MinRating.HasValue ? (!y.MinRating.HasValue ? 1 : x.MinRating.Value.CompareTo(y.MinRating.Value)) : (y.MinRating.HasValue ? -1 : 0); break;
                case 2: result = x.Rating.HasValue ? (!y.Rating.HasValue ? 1 : x.Rating.Value.CompareTo(y.Rating.Value)) : (y.Rating.HasValue ? -1 : 0); break;
                case 3: result = x.RoutesLen.HasValue ? (!y.RoutesLen.HasValue ? 1 : x.RoutesLen.Value.CompareTo(y.RoutesLen.Value)) : (y.RoutesLen.HasValue ? -1 : 0); break;
                case 4: result = x.RoutesCount.HasValue ? y.RoutesCount.HasValue ? x.RoutesCount.Value.CompareTo(y.RoutesCount.Value) : 1 : (y.RoutesCount.HasValue ? -1 : 0); break;
                case 5: result = x.AvgSpeed.HasValue ? (!y.AvgSpeed.HasValue ? 1 : x.AvgSpeed.Value.CompareTo(y.AvgSpeed.Value)) : (y.AvgSpeed.HasValue ? -1 : 0); break;
                case 6: result = x.AvgRouteLen.HasValue ? (!y.AvgRouteLen.HasValue ? 1 : x.AvgRouteLen.Value.CompareTo(y.AvgRouteLen.Value)) : (y.AvgRouteLen.HasValue ? -1 : 0); break;
                case 7: result = x.MaxSpeed.HasValue ? (!y.MaxSpeed.HasValue ? 1 : x.MaxSpeed.Value.CompareTo(y.MaxSpeed.Value)) : (y.MaxSpeed.HasValue ? -1 : 0); break;
                case 8: result = x.TurnsRating.HasValue ? (!y.TurnsRating.HasValue ? 1 : x.TurnsRating.Value.CompareTo(y.TurnsRating.Value)) : (y.TurnsRating.HasValue ? -1 : 0); break;
                case 9: result = x.TurnsCnt100km.HasValue ? (!y.TurnsCnt100km.HasValue ? 1 : x.TurnsCnt100km.Value.CompareTo(y.TurnsCnt100km.Value)) : (y.TurnsCnt100km.HasValue ? -1 : 0); break;
                case 10: result = x.BrakingRating.HasValue ? (!y.BrakingRating.HasValue ? 1 : x.BrakingRating.Value.CompareTo(y.BrakingRating.Value)) : (y.BrakingRating.HasValue ? -1 : 0); break;
                case 11: result = x.BrakingCnt100km.HasValue ? (!y.BrakingCnt100km.HasValue ? 1 : x.BrakingCnt100km.Value.CompareTo(y.BrakingCnt100km.Value)) : (y.BrakingCnt100km.HasValue ? -1 : 0); break;
                case 12: result = x.SpeedLimitRaiting.HasValue ? (!y.SpeedLimitRaiting.HasValue ? 1 : x.SpeedLimitRaiting.Value.CompareTo(y.SpeedLimitRaiting.Value)) : (y.SpeedLimitRaiting.HasValue ? -1 : 0); break;
                case 13: result = x.SpeedLimitCnt100km.HasValue ? (!y.SpeedLimitCnt100km.HasValue ? 1 : x.SpeedLimitCnt100km.Value.CompareTo(y.SpeedLimitCnt100km.Value)) : (y.SpeedLimitCnt100km.HasValue ? -1 : 0); break;

            }

            // The sign flips for descending sorts. With Rating 4.5 against a missing Rating, the
            // ascending result is 1, while descending gives -1. In a descending sort, rows with
            // missing values therefore come after rows that have them.
            return result * SortOrder;
        }

    }
}
