using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
  /// <summary>
  /// Orders fuel grid rows by one column while ordering any pair involving an untagged, sum
  /// or separator row, or rows of different types, by row index, so those rows are not ranked by column value.
  /// </summary>
  public class RowComparerFuelAllPolTable: IComparer
  {
    public RowComparerFuelAllPolTable(SortOrder sortOrder, DataGridViewColumn col)
    {
      mColumnIndex = col.Index;

      mCol = col;

      // SortOrder.None leaves the previous multiplier in place, because the field is static.
      if (sortOrder == SortOrder.Descending)
        sortOrderModifier = -1;
      else if (sortOrder == SortOrder.Ascending)
        sortOrderModifier = 1;
    }

    // Compare two rows in the DataGridView
    public int Compare(object x, object y)
    {
      DataGridViewRow r1 = (DataGridViewRow)x;
      DataGridViewRow r2 = (DataGridViewRow)y;

      int compareResult = 0;

      // Rows without a FuelDataItem tag, such as blank rows, are never ranked by value.
      if (r1.Tag == null) return CompareUnranked(r1, r2);

      if (r2.Tag == null) return CompareUnranked(r1, r2);

      FuelDataItem R1 = (r1.Tag) as FuelDataItem;
      FuelDataItem R2 = (r2.Tag) as FuelDataItem;
      if (R1 == null) return CompareUnranked(r1, r2);
      if (R2 == null) return CompareUnranked(r1, r2);

      // Rows are only ranked against rows of the same type.
      if (R1.RowType != R2.RowType) return CompareUnranked(r1, r2);

      // Only the department rows, and the vehicle rows of one department, are ranked by value;
      // totals (ShiftSum, AllSum, MOGSum), separators and department captions keep their places.
      if (R1.RowType != ERowType.Owner && (R1.RowType != ERowType.Data || R1.IdOwner != R2.IdOwner)) return CompareUnranked(r1, r2);

      string s = mCol.Name;

      if (s == "ColumnCar")
      {
        string s1 = "";
        string s2 = "";

        // CarHour rows are ranked by owner name; other row types are ranked by MoName.
        if (R1.RowType == ERowType.CarHour)
        {
          s1 = R1.OwnerName;
          s2 = R2.OwnerName;
        }
        else
        {
          s1 = R1.MoName;
          s2 = R2.MoName;
        }
         compareResult = s1.CompareTo(s2);
      }
      else if (s == "ColumnShift")
      {
        if (R1.Shift != null && R2.Shift != null)
          compareResult = R1.Shift.Number.CompareTo(R2.Shift.Number);
      }
      else if (s == "ColumnWorkers")
      {
        string s1 = R1.WorkersNames;
        string s2 = R2.WorkersNames;
        compareResult = s1.CompareTo(s2);
      }
      else if (s == "ColumnProgressBar")
      {
        int s1 = (int)r1.Cells[mColumnIndex].Value;
        int s2 = (int)r2.Cells[mColumnIndex].Value;

        compareResult = s1.CompareTo(s2);
      }
      else if (s == "ColWorkTime")
      {
        // A missing work time counts as int.MinValue, so it sorts first when ascending.
        int s1;
        if (R1.WorkTime.HasValue)
          s1 = R1.WorkTime.Value;
        else
          s1 = int.MinValue;
        int s2;
        if (R2.WorkTime.HasValue)
          s2 = R2.WorkTime.Value;
        else
          s2 = int.MinValue;
        compareResult = s1.CompareTo(s2);
      }
      else
      {
        // Try to sort based on the cell value in the current column.
        try
        {
          // A null cell counts as double.MinValue; a value that is not a boxed double throws and
          // leaves the result at 0.
          double s1, s2;
          if (r1.Cells[mColumnIndex].Value == null)
            s1 = double.MinValue;
          else
            s1 = (double)r1.Cells[mColumnIndex].Value;
          if (r2.Cells[mColumnIndex].Value == null)
            s2 = double.MinValue;
          else
            s2 = (double)r2.Cells[mColumnIndex].Value;

          compareResult = s1.CompareTo(s2);
        }
        catch(Exception er)
        {
          string s3 = er.Message; //Do Nothing ...
        }
      }
      // For example, values 3 and 5 give -1, and -1 times a descending modifier of -1 gives 1.
      return compareResult * sortOrderModifier;
    }

    /// <summary>
    /// These fields are static, so every new comparer overwrites the column and direction used by
    /// all instances.
    /// </summary>
    private static int sortOrderModifier = 1;
    private static int mColumnIndex = 0;

    private static int CompareUnranked(DataGridViewRow r1, DataGridViewRow r2)
    {
      return r1.Index.CompareTo(r2.Index);
    }
    private static DataGridViewColumn mCol = null;
  }
}
