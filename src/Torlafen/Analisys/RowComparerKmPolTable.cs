/*
 * Orders DataGridView rows by the column chosen when the comparer is built, using the KmPolItemRow
 * stored in each row's Tag. Rows with a null Tag or a Tag of another type, and the totals row, are
 * placed by early returns. Other rows compare by date for ColumnData, by route or target name as
 * strings, and otherwise by the cell value read as a double. The result is then flipped for
 * descending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
    // This class implements a custom comparer for sorting data grid rows.
    public class RowComparerKmPolTable : System.Collections.IComparer
    {
        /// <summary>
        /// These fields are static, so each new comparer overwrites the column and direction read
        /// by every instance.
        /// </summary>
        private static int sortOrderModifier = 1;
        private static int mColumnIndex = 0;
        private static DataGridViewColumn mCol = null;

        /// <summary>
        /// SortOrder.None sets no direction, so the modifier keeps the value left by the previous
        /// comparer, which is 1 at start.
        /// </summary>
        public RowComparerKmPolTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            if (sortOrder == SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == SortOrder.Ascending)
                sortOrderModifier = 1;
        }
        
        public int Compare(object x, object y)
        {
            int compareResult = 0;
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            // Two rows without a Tag compare equal, and a row without a Tag sorts before one with
            // a Tag.
            if (DataGridViewRow1.Tag == null)
                return DataGridViewRow2.Tag == null ? 0 : -1;
            if (DataGridViewRow2.Tag == null)
                return 1;
            
            KmPolItemRow ir1 = DataGridViewRow1.Tag as KmPolItemRow;
            KmPolItemRow ir2 = DataGridViewRow2.Tag as KmPolItemRow;

            // A Tag that is not a KmPolItemRow makes the call return -1 whichever argument holds
            // it.
            if (ir1 == null)
                return -1;
            if (ir2 == null)
                return -1;

            // Rows of one type (the day rows) are compared by the column; the totals row
            // (SumRow) sorts after the day rows before the direction is applied.
            if (ir1.RowType != ir2.RowType)
                return ir1.RowType == ERowType.SumRow ? 1 : -1;

            string colName = mCol.Name;

            // Chooses the comparison by the column's Name, not its index; the index is used only
            // in the default branch.
            switch (colName)
            { 
                case "ColumnData":
                    // A missing day counts as DateTime.MinValue, so such rows come first in
                    // ascending order.
                    DateTime dt1 = ir1.Day.HasValue ? ir1.Day.Value : DateTime.MinValue;
                    DateTime dt2 = ir2.Day.HasValue ? ir2.Day.Value : DateTime.MinValue;
                    compareResult = dt1.CompareTo(dt2);
                break;
                case "ColRouteName":
                    string routeName = ir1.RouteName;
                    string routeName2 = ir2.RouteName;
                    compareResult = routeName.CompareTo(routeName2);
                break;
                case "ColTarget":
                    string PlanObjName = ir1.TargetName;
                    string PlanObjName2 = ir2.TargetName;
                    compareResult = PlanObjName.CompareTo(PlanObjName2);
                break;
                // The cast unboxes the cell value, so any value that is not a boxed double throws;
                // the catch leaves compareResult at 0 and the two rows tie. A null cell counts as
                // double.MinValue.
                default:
                    try
                    {
                        double val1 = DataGridViewRow1.Cells[mColumnIndex].Value == null 
                            ? double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                        double val2 = DataGridViewRow2.Cells[mColumnIndex].Value == null 
                            ? double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;

                        compareResult = val1.CompareTo(val2);
                    }
                    catch (Exception)
                    { 
                    }
                break;
            }
            // Multiplying by -1 reverses the order; for example, a later date against an earlier
            // one gives 1 ascending and -1 descending. The early returns above skip this step, so
            // rows without a Tag and the totals row keep their place in both directions.
            return compareResult * sortOrderModifier;
        }
    }
}
