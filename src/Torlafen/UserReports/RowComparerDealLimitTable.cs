/*
 * Supplies the ordering for sorting a deal-limit DataGridView by one column. The constructor
 * stores the column and direction in static fields, so all instances share them and the most
 * recently built comparer decides how every Compare call sorts. Compare first sets aside pairs
 * that are not two Standard DealLimitItemRow entries, then compares by column name: text columns
 * as strings, the two date columns from the row object's dates, three columns as int and any other
 * as double. It finally applies the direction sign.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Compares DataGridView rows of the deal-limit table for a custom sort; only rows whose Tag is
    /// a DealLimitItemRow of type Standard are ordered by value.
    /// </summary>
    public class RowComparerDealLimitTable : System.Collections.IComparer
    {

        /// <summary>
        /// Static: shared by every instance and overwritten by each constructor call.
        /// </summary>
        private static int sortOrderModifier = 1;
        private static int mColumnIndex = 0;
        private static DataGridViewColumn mCol = null;


        public RowComparerDealLimitTable(System.Windows.Forms.SortOrder sortOrder,DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            // SortOrder.None changes nothing here, so the direction left by the previous comparer
            // stays in force.
            if (sortOrder == System.Windows.Forms.SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                sortOrderModifier = 1;
        }
        public int Compare(Object x, Object y)
        {

            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = 0;

            // Untagged, header, summary and other non-data rows are not ranked: they keep their
            // places in the grid.
            int byPlace = DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            // byPlace orders by the rows' current grid indexes and is returned before the
            // direction sign is applied, so Descending does not reverse these pairs.
            if (DataGridViewRow1.Tag == null) return byPlace;
            if (DataGridViewRow2.Tag == null) return byPlace;            
            DealLimitItemRow Ri1 = DataGridViewRow1.Tag as DealLimitItemRow;
            DealLimitItemRow Ri2 = DataGridViewRow2.Tag as DealLimitItemRow;

            if (Ri1 == null) return byPlace;
            if (Ri2 == null) return byPlace;

            if (Ri1.RowType == ERowType.GroupHeader) return byPlace;
            if (Ri2.RowType == ERowType.GroupHeader) return byPlace;

            if (Ri1.RowType == ERowType.GroupSummary) return byPlace;
            if (Ri2.RowType == ERowType.GroupSummary) return byPlace;

            if (Ri1.RowType == ERowType.ReportSummary) return byPlace;
            if (Ri2.RowType == ERowType.ReportSummary) return byPlace;

            if (Ri1.RowType != ERowType.Standard) return byPlace;
            if (Ri2.RowType != ERowType.Standard) return byPlace;

            if (Ri1.RowType != Ri2.RowType) return byPlace;

            // The switch uses the column name, so a column whose name is not listed falls through
            // to the double comparison.
            switch (mCol.Name)
            {
                case "ColumnMO":
                case "ColumnRegNo":
                case "ColumnModel":
                case "ColumnMark":
                case "ColumnCarType":
                case "ColumnOrgUnit":
                case "ColumnCarUser":
                case "ColumnNewCarUserSuggestion":
                    string s1, s2;
                    try
                    {
                        // A null cell becomes an empty string, so blank cells sort first in
                        // ascending order; string.CompareTo compares using the current culture.
                        s1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                        s2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                        
                        CompareResult = s1.CompareTo(s2);
                    }
                    catch (Exception ex)
                    {
                        string a = ex.Message;
                    }
                    break;

                case "ColumnDealDateStart":

                    // Dates come from the row object, not the cell; a missing date becomes
                    // DateTime.MinValue and sorts before every real date.
                    DateTime dtStart1 = Ri1.DealDateStart.HasValue ? Ri1.DealDateStart.Value : DateTime.MinValue;
                    DateTime dtStart2 = Ri2.DealDateStart.HasValue ? Ri2.DealDateStart.Value : DateTime.MinValue;
                    CompareResult = dtStart1.CompareTo(dtStart2);
                    break;

                case "ColumnDealDateStop":

                    DateTime dtStop1 = Ri1.DealDateStop.HasValue ? Ri1.DealDateStop.Value : DateTime.MinValue;
                    DateTime dtStop2 = Ri2.DealDateStop.HasValue ? Ri2.DealDateStop.Value : DateTime.MinValue;
                    CompareResult = dtStop1.CompareTo(dtStop2);
                    break;

                case "ColumnLimit":
                case "ColumnLimitPerMonth":
                case "ColumnDealPeriod":

                    int n1, n2;
                    try
                    {
                        // The cast unboxes, so it succeeds only if the cell holds a boxed int. Any
                        // other type throws, the catch leaves CompareResult at 0, and the two rows
                        // compare as equal. A null cell becomes int.MinValue and sorts first.
                        n1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? int.MinValue : (int)DataGridViewRow1.Cells[mColumnIndex].Value;
                        n2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? int.MinValue : (int)DataGridViewRow2.Cells[mColumnIndex].Value;
                        CompareResult = n1.CompareTo(n2);
                    }
                    catch (Exception ex)
                    {
                        string a = ex.Message;
                    }
                    break;

                default:
                    try
                    {
                        // The same pattern applies to doubles: a cell holding an int or decimal
                        // instead of a double fails the unboxing and compares as equal, and a null
                        // cell becomes double.MinValue.
                        double d1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                        double d2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;
                        CompareResult = d1.CompareTo(d2);
                    }
                    catch (Exception ex)
                    {
                        string a = ex.Message;
                    }
                    break;
            }

            // Multiplying by -1 reverses the order, so Descending flips every value comparison.
            return CompareResult * sortOrderModifier;
        }

    }

}
