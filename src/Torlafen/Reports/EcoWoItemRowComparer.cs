/*
 * Orders EcoWoItemRow objects for a grid sorted by column. Fixed row types go first in a set
 * order, other rows follow by RowType, TitleLevel2 rows by IdWo, and finally rows compare by the
 * value of the column chosen by index. The constructor stores the column and direction in static
 * fields, so every instance uses the values from the most recent construction. Only the column
 * comparison is reversed for descending order.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Reports
{
    public class EcoWoItemRowComparer : IComparer<EcoWoItemRow>
    {
        private static int SortOrder = 1;
        private static int ColIndex = 0;

        /// <summary>
        /// Descending maps to -1; Ascending and None both map to 1.
        /// </summary>
        public EcoWoItemRowComparer(int colIndex, System.Windows.Forms.SortOrder sortOrder)
        {
            ColIndex = colIndex;
            SortOrder = (sortOrder == System.Windows.Forms.SortOrder.Descending) ? -1 : 1;
        }

        /// <summary>
        /// A null row sorts before any row and two nulls are equal.
        /// </summary>
        public int Compare(EcoWoItemRow x, EcoWoItemRow y)
        {
            if (x == null)
            {
                if (y != null)
                    return -1;
                else
                    return 0;
            }
            else if (y == null)
                return 1;

            // The same instance compares equal without further checks.
            if (x == y)
                return 0;

            // This puts the special row first, and it is returned before
            // SortOrder is applied, so sort direction does not affect it.
            if (x.RowType == Torlafen.Kernel.ERowType.Total || y.RowType == Torlafen.Kernel.ERowType.Total)
                return x.RowType == y.RowType ? 0 : x.RowType == Torlafen.Kernel.ERowType.Total ? -1 : 1;

            // Each check runs only when the earlier ones did not match, so precedence is Total,
            // WoSmry, TitleLevel3SUM, TitleLevel3, TitleLevel1; a WoSmry row against a TitleLevel1
            // row returns -1.
            if (x.RowType == Torlafen.Kernel.ERowType.WoSmry || y.RowType == Torlafen.Kernel.ERowType.WoSmry)
                return x.RowType == y.RowType ? 0 : x.RowType == Torlafen.Kernel.ERowType.WoSmry ? -1 : 1;

            if (x.RowType == Torlafen.Kernel.ERowType.TitleLevel3SUM || y.RowType == Torlafen.Kernel.ERowType.TitleLevel3SUM)
                return x.RowType == y.RowType ? 0 : x.RowType == Torlafen.Kernel.ERowType.TitleLevel3SUM ? -1 : 1;

            if (x.RowType == Torlafen.Kernel.ERowType.TitleLevel3  || y.RowType == Torlafen.Kernel.ERowType.TitleLevel3)
                return x.RowType == y.RowType ? 0 : x.RowType == Torlafen.Kernel.ERowType.TitleLevel3 ? -1 : 1;

            if (x.RowType == Torlafen.Kernel.ERowType.TitleLevel1 || y.RowType == Torlafen.Kernel.ERowType.TitleLevel1)
                return x.RowType == y.RowType ? 0 : x.RowType == Torlafen.Kernel.ERowType.TitleLevel1 ? -1 : 1;

            // Other row types order by enum value, unaffected by the sort direction.
            if (x.RowType != y.RowType)
                return x.RowType.CompareTo(y.RowType);

            // Here both types are equal; TitleLevel2 rows with different IdWo order by IdWo
            // ascending, and equal IdWo falls through to the column.
            if (x.RowType == Torlafen.Kernel.ERowType.TitleLevel2 && y.RowType == Torlafen.Kernel.ERowType.TitleLevel2)
                if (x.IdWo != y.IdWo)
                return System.Collections.Comparer.Default.Compare(x.IdWo, y.IdWo);

            int retval = 0;
            // Derived columns such as Rating and the rating sub-scores are computed on each call,
            // and column 0 reads RowName, which can query the worker cache.
            switch (ColIndex)
            {
                case 0:
                        // A null value sorts before any other value and two nulls are equal. Because the result
                        // is multiplied by SortOrder, descending order also moves nulls.
                        retval = x.RowName != null ? y.RowName != null ? x.RowName.CompareTo(y.RowName) : 1 : y.RowName != null ? -1 : 0;
                    break;
                case 1: retval = x.MinRating != null ? y.MinRating != null ? x.MinRating.Value.CompareTo(y.MinRating.Value) : 1 : y.MinRating != null ? -1 : 0;break;
                case 2: retval = x.Rating != null ? y.Rating != null ? x.Rating.Value.CompareTo(y.Rating.Value) : 1 : y.Rating != null ? -1 : 0; break;
                case 3: retval = x.RoutesLen != null ? y.RoutesLen != null ? x.RoutesLen.Value.CompareTo(y.RoutesLen.Value) : 1 : y.RoutesLen != null ? -1 : 0; break;
                case 4: retval = x.RoutesCount != null ? y.RoutesCount != null ? x.RoutesCount.Value.CompareTo(y.RoutesCount.Value) : 1 : y.RoutesCount != null ? -1 : 0; break;
                case 5: retval = x.AvgSpeed != null ? y.AvgSpeed != null ? x.AvgSpeed.Value.CompareTo(y.AvgSpeed.Value) : 1 : y.AvgSpeed != null ? -1 : 0; break;
                case 6: retval = x.AvgRouteLen != null ? y.AvgRouteLen != null ? x.AvgRouteLen.Value.CompareTo(y.AvgRouteLen.Value) : 1 : y.AvgRouteLen != null ? -1 : 0; break;
                case 7: retval = x.MaxSpeed != null ? y.MaxSpeed != null ? x.MaxSpeed.Value.CompareTo(y.MaxSpeed.Value) : 1 : y.MaxSpeed != null ? -1 : 0; break;
                case 8:retval = x.EnergySumRating != null ? y.EnergySumRating != null ? x.EnergySumRating.Value.CompareTo(y.EnergySumRating.Value) : 1 : y.EnergySumRating != null ? -1 : 0; break;
                case 9: retval = x.EnergySum1km != null ? y.EnergySum1km != null ? x.EnergySum1km.Value.CompareTo(y.EnergySum1km.Value) : 1 : y.EnergySum1km != null ? -1 : 0; break;
                case 10: retval = x.AvgAccelRating != null ? y.AvgAccelRating != null ? x.AvgAccelRating.Value.CompareTo(y.AvgAccelRating.Value) : 1 : y.AvgAccelRating != null ? -1 : 0; break;
                case 11: retval = x.AvgAccel != null ? y.AvgAccel != null ? x.AvgAccel.Value.CompareTo(y.AvgAccel.Value) : 1 : y.AvgAccel != null ? -1 : 0; break;
                case 12: retval = x.AvgDecelRating != null ? y.AvgDecelRating != null ? x.AvgDecelRating.Value.CompareTo(y.AvgDecelRating.Value) : 1 : y.AvgDecelRating != null ? -1 : 0; break;
                case 13: retval = x.AvgDecel != null ? y.AvgDecel != null ? x.AvgDecel.Value.CompareTo(y.AvgDecel.Value) : 1 : y.AvgDecel != null ? -1 : 0; break;
                case 14: retval = x.Speed120Rating != null ? y.Speed120Rating != null ? x.Speed120Rating.Value.CompareTo(y.Speed120Rating.Value) : 1 : y.Speed120Rating != null ? -1 : 0; break;
                case 15: retval = x.Speed120Len100 != null ? y.Speed120Len100 != null ? x.Speed120Len100.Value.CompareTo(y.Speed120Len100.Value) : 1 : y.Speed120Len100 != null ? -1 : 0; break;
                // An unknown column index leaves every pair equal in both directions.
                default:
                    return 0;
            }

            // The only place the direction applies: -1 reverses the column result.
            return retval * SortOrder;
        }

    }
}
