using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Reports;
using Torlafen.ResData;
namespace Torlafen.Tacho
{
    /// <summary>
    /// Orders grid rows by their TachoVehicleFileRow tag; sorting by ColFrom and ColTo uses the
    /// tag's dates, any other column compares cell text.
    /// </summary>
    public class RowComparerTacho1Table : System.Collections.IComparer
    {
        /// <summary>
        /// These fields are static, so every instance shares them and constructing a new comparer
        /// changes how any existing one compares.
        /// </summary>
        static int sortOrderModifier = 1;
        static int mColumnIndex = 0;
        static DataGridViewColumn mCol = null;

        public RowComparerTacho1Table(System.Windows.Forms.SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;

            // A sort order of None leaves the modifier at whatever the last constructed comparer
            // set.
            if (sortOrder == System.Windows.Forms.SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                sortOrderModifier = 1;
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = 0;


            // A row without a usable tag returns -1 whichever side it is on, so the result is not
            // symmetric and such rows have no stable position.
            if (DataGridViewRow1.Tag == null) return -1;
            if (DataGridViewRow2.Tag == null) return -1;
            TachoVehicleFileRow r1 = DataGridViewRow1.Tag as TachoVehicleFileRow;
            TachoVehicleFileRow r2 = DataGridViewRow2.Tag as TachoVehicleFileRow;
            if (r1 == null) return -1;
            if (r2 == null) return -1;

            string colName = mCol.Name;
            switch (colName)
            {

                case "ColTo":
                    // A missing date compares as DateTime.MinValue, so rows without a date come
                    // first in ascending order.
                    DateTime d1 = r1.DateTo.HasValue ? r1.DateTo.Value : DateTime.MinValue;
                    DateTime d2 = r2.DateTo.HasValue ? r2.DateTo.Value : DateTime.MinValue;

                    CompareResult = d1.CompareTo(d2);
                    break;
                case "ColFrom":
                    DateTime s1 = r1.DateFrom.HasValue ? r1.DateFrom.Value : DateTime.MinValue;
                    DateTime s2 = r2.DateFrom.HasValue ? r2.DateFrom.Value : DateTime.MinValue;
                    CompareResult = s1.CompareTo(s2);
                    break;
                default:
                    // A null cell value throws on ToString and lands in the empty catch, leaving
                    // the result at 0.
                    try
                    {
                        string item1 = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                        string item2 = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                        CompareResult = item1.CompareTo(item2);
                        // if values are equal - keep the rows' order in either direction
                        if (CompareResult == 0)
                            return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
                    }
                    catch (Exception)
                    {
                    }
                    break;

            }
            // Descending order comes only from flipping the sign here; the early -1 returns are
            // never flipped.
            return CompareResult * sortOrderModifier;
        }
    }
    /// <summary>
    /// Same scheme as RowComparerTacho1Table but for TachoVehicleItemRow tags: file count, last and
    /// next load compare by value, other columns by cell text.
    /// </summary>
    public class RowComparerTachoVehMainTable : System.Collections.IComparer
    {
        /// <summary>
        /// Shared static state, as above: the newest instance decides column and direction for all
        /// of them.
        /// </summary>
        static int sortOrderModifier = 1;
        static int mColumnIndex = 0;
        static DataGridViewColumn mCol = null;

        public RowComparerTachoVehMainTable(System.Windows.Forms.SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;

            if (sortOrder == System.Windows.Forms.SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                sortOrderModifier = 1;
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = 0;


            if (DataGridViewRow1.Tag == null) return -1;
            if (DataGridViewRow2.Tag == null) return -1;
            TachoVehicleItemRow r1 = DataGridViewRow1.Tag as TachoVehicleItemRow;
            TachoVehicleItemRow r2 = DataGridViewRow2.Tag as TachoVehicleItemRow;
            if (r1 == null) return -1;
            if (r2 == null) return -1;
            string colName = mCol.Name;
            switch (colName)
            {
                case "ColFilesCnt":
                    int i1 = r1.Count;
                    int i2 = r2.Count;
                    CompareResult = i1.CompareTo(i2);
                    break;
                case "ColLast":
                    // Rows that were never loaded compare as DateTime.MinValue and sort before
                    // every real date.
                    DateTime d1 = r1.LastLoad.HasValue ? r1.LastLoad.Value : DateTime.MinValue;
                    DateTime d2 = r2.LastLoad.HasValue ? r2.LastLoad.Value : DateTime.MinValue;

                    CompareResult = d1.CompareTo(d2);
                    break;
                case "ColNext":
                    DateTime s1 = r1.NextLoad.HasValue ? r1.NextLoad.Value : DateTime.MinValue;
                    DateTime s2 = r2.NextLoad.HasValue ? r2.NextLoad.Value : DateTime.MinValue;
                    CompareResult = s1.CompareTo(s2);
                    break;
                default:
                    try
                    {
                        string item1 = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                        string item2 = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                        CompareResult = item1.CompareTo(item2);
                        // if values are equal - keep the rows' order in either direction
                        if (CompareResult == 0)
                            return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
                    }
                    catch (Exception)
                    {
                    }
                    break;

            }
            return CompareResult * sortOrderModifier;
        }
    }
}
