/*
 * Orders report rows for a column sort through a fixed sequence of tests: nulls first, then
 * summary, header and report rows by row type, then rows of different types by type, then shift
 * rows by worker id, and only after that by the value of the selected column. The column index and
 * the direction are static, so constructing any comparer changes the order used by every existing
 * instance. Only the column step is reversed for descending order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
  /// <summary>
  /// klasa porownania elementów DG
  /// </summary>
  public class SafeWoItemRowComparer : IComparer<SafeWoItemRow>
  {
    /// <summary>
    /// Set to -1 for descending and 1 otherwise; it multiplies only the column result.
    /// </summary>
    static int SortOrder = 1;
    static int ColIndex = 0;

    public SafeWoItemRowComparer(int colIndex, SortOrder sortOrder)
    {
      ColIndex = colIndex;
      SortOrder = sortOrder == System.Windows.Forms.SortOrder.Descending ? -1 : 1;
    }

    public int Compare(SafeWoItemRow x, SafeWoItemRow y)
    {
      if (x == null)
      {
        if (y == null)
          return 0;
        else
          return -1;
      }

      if (y == null)
        return 1;

      // The same reference counts as equal without reading any column.
      if (x == y)
        return 0;

      // Summary, header and report rows are ordered by row type. They are not ordered
      // by column value.
      if (x.RowType == ERowType.ETotalGroupDescr || y.RowType == ERowType.ETotalGroupDescr || x.RowType == ERowType.ESum || y.RowType == ERowType.ESum ||
          x.RowType == ERowType.ERaport || y.RowType == ERowType.ERaport || x.RowType == ERowType.ETotalSum || y.RowType == ERowType.ETotalSum ||
        x.RowType == ERowType.ETotalHeader || y.RowType == ERowType.ETotalHeader)
        return x.RowType.CompareTo(y.RowType);

      // Rows of different types never compare by column value, so each type stays in one block in
      // enum order whatever the direction.
      if (x.RowType != y.RowType)
        return x.RowType.CompareTo(y.RowType);

      // Shift rows of different workers are ordered by worker; by column only within the same worker.
      if (x.RowType == ERowType.EShift) // sortuj po dniu
      {
          // Shift rows of different workers keep ascending worker id order even when descending is
          // selected.
          if (x.IdWo != y.IdWo)
            return x.IdWo.CompareTo(y.IdWo);
      }

      int res = 0;
      // A null value on x puts x first without looking at y; otherwise a null on y puts y first.
      // Derived values such as ratings, per-100 km counts and names are recomputed on every
      // comparison.
      switch (ColIndex)
      {
        case 0:
          res = x.RowName == null ? -1 : (y.RowName == null ? 1 : x.RowName.CompareTo(y.RowName));
          break;
        case 1:
          // CarsNames reads the vehicle cache for both rows on each comparison. Its text begins
          // with the vehicle count in parentheses and is compared as a string, so "(10)" sorts
          // before "(2)".
          res = x.CarsNames == null ? -1 : (y.CarsNames == null ? 1 : x.CarsNames.CompareTo(y.CarsNames));
          break;
        case 2:
          res = x.MinRating == null ? -1 : (y.MinRating == null ? 1 : x.MinRating.Value.CompareTo(y.MinRating.Value));
          break;
        case 3:
          res = x.Rating == null ? -1 : (y.Rating == null ? 1 : x.Rating.Value.CompareTo(y.Rating.Value));
          break;

        case 4:
          res = x.RoutesLen == null ? -1 : (y.RoutesLen == null ? 1 : x.RoutesLen.Value.CompareTo(y.RoutesLen.Value));
          break;
        case 5:
          res = x.RoutesCount == null ? -1 : (y.RoutesCount == null ? 1 : x.RoutesCount.Value.CompareTo(y.RoutesCount.Value));
          break;
        case 6:
          res = x.AvgSpeed == null ? -1 : (y.AvgSpeed == null ? 1 : x.AvgSpeed.Value.CompareTo(y.AvgSpeed.Value));
          break;
        case 7:
          res = x.AvgRouteLen == null ? -1 : (y.AvgRouteLen == null ? 1 : x.AvgRouteLen.Value.CompareTo(y.AvgRouteLen.Value));
          break;
        case 8:
          res = x.MaxSpeed == null ? -1 : (y.MaxSpeed == null ? 1 : x.MaxSpeed.Value.CompareTo(y.MaxSpeed.Value));
          break;
        case 9:
          res = x.TurnsRating == null ? -1 : (y.TurnsRating == null ? 1 : x.TurnsRating.Value.CompareTo(y.TurnsRating.Value));
          break;
        case 10:
          res = x.TurnsCnt100km == null ? -1 : (y.TurnsCnt100km == null ? 1 : x.TurnsCnt100km.Value.CompareTo(y.TurnsCnt100km.Value));
          break;
        case 11:
          res = x.BrakingRating == null ? -1 : (y.BrakingRating == null ? 1 : x.BrakingRating.Value.CompareTo(y.BrakingRating.Value));
          break;
        case 12:
          res = x.BrakingCnt100km == null ? -1 : (y.BrakingCnt100km == null ? 1 : x.BrakingCnt100km.Value.CompareTo(y.BrakingCnt100km.Value));
          break;
        case 13:
          res = x.SpeedLimitRaiting == null ? -1 : (y.SpeedLimitRaiting == null ? 1 : x.SpeedLimitRaiting.Value.CompareTo(y.SpeedLimitRaiting.Value));
          break;
        case 14:
          res = x.SpeedLimitCnt100km == null ? -1 : (y.SpeedLimitCnt100km == null ? 1 : x.SpeedLimitCnt100km.Value.CompareTo(y.SpeedLimitCnt100km.Value));
          break;
        // An unknown column index treats the rows as equal, leaving the order to the earlier
        // tests.
        default:
          return 0;
      }
      // Example: descending on column 4 with lengths 50 and 80 gives -1 * -1 = 1, so the row with
      // 80 comes first.
      return res * SortOrder;
    }
  }
}
