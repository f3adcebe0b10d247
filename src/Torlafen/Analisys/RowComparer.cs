using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Sortowanie kolumny DataGridView
    /// </summary>	
    public class RowComparer : IComparer
    {
        /// <summary>
        /// These fields are static, so every RowComparer instance shares the column and direction
        /// of the one constructed last.
        /// </summary>
        private static int sortOrderModifier = 1;
        private static int mColumnIndex = 0;
        private static DataGridViewColumn mCol = null;

        public RowComparer(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            // SortOrder.None leaves the direction from the previous construction unchanged.
            if (sortOrder == SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == SortOrder.Ascending)
                sortOrderModifier = 1;
        }

        public int Compare(Object x, Object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            int CompareResult = 0;

            // A row without a Tag (a summary row) sorts after the rows with one before the
            // direction is applied, so descending order does not flip it; two summary rows keep
            // their order by the tag of their first cell (1 totals, 2 shares).
            if (DataGridViewRow1.Tag == null)
                return DataGridViewRow2.Tag == null ? Convert.ToInt32(DataGridViewRow1.Cells[0].Tag).CompareTo(Convert.ToInt32(DataGridViewRow2.Cells[0].Tag)) : 1;

            if (DataGridViewRow2.Tag == null)
                return -1;


            // The progress bar column holds int values. Every other sorted column is read as
            // double.
            if (mCol.Name == "ColumnProgressBar")
            {
                int d1 = (int)DataGridViewRow1.Cells[mColumnIndex].Value;
                int d2 = (int)DataGridViewRow2.Cells[mColumnIndex].Value;
                CompareResult = d1.CompareTo(d2);
            }
            else
            {
                // If a cell is not a boxed double, the cast throws and the pair compares as equal
                // (0).
                try
                {
                    double d1 = (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                    double d2 = (double)DataGridViewRow2.Cells[mColumnIndex].Value;
                    CompareResult = d1.CompareTo(d2);
                }
                catch (Exception e)
                {
                    string s = e.Message;
                }
            }
            return (CompareResult * sortOrderModifier);

        }
    }
}
