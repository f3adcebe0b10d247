using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Orders rows of the worker summary table: the summary of workers by the clicked column, the
    /// workers' blocks in the order given by the dictionary, and a worker's vehicle rows by the
    /// clicked column; other rows keep their places.
    /// </summary>
    public class RowComparerRtrPrTable : IComparer
    {

        /// <summary>
        /// These fields are static, so building a comparer resets the direction and column for
        /// every instance.
        /// </summary>
        static int sortOrderModifier = 1;
        static int mColumnIndex = 0;
        static DataGridViewColumn mCol = null;
        private Dictionary<int, int> mDict;
        public RowComparerRtrPrTable(SortOrder sortOrder, DataGridViewColumn col, Dictionary<int, int> dict)
        {
            mDict = dict;
            mColumnIndex = col.Index;
            mCol = col;
            // SortOrder.None leaves the direction from the previous comparer in place.
            if (sortOrder == SortOrder.Descending)
                sortOrderModifier = -1;
            else if (sortOrder == SortOrder.Ascending)
                sortOrderModifier = 1;
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = 0;
            // Rows that are not ranked against each other keep their places in the grid.
            if (DataGridViewRow1.Tag == null || DataGridViewRow2.Tag == null)
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            RtrPrData t1 = DataGridViewRow1.Tag as RtrPrData;
            RtrPrData t2 = DataGridViewRow2.Tag as RtrPrData;
            if (t1 == null || t2 == null)
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            // The summary of workers and its total (a Summary row without a worker) stand before
            // the workers' blocks; the worker rows are ranked among themselves and the total
            // stays after them.
            bool top1 = t1.RowType == ERowType.WorkerSummary || !t1.IdWorker.HasValue;
            bool top2 = t2.RowType == ERowType.WorkerSummary || !t2.IdWorker.HasValue;
            if (top1 != top2)
                return top1 ? -1 : 1;
            if (top1 && (t1.RowType != ERowType.WorkerSummary || t2.RowType != ERowType.WorkerSummary))
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            // The dictionary maps worker id to display position, and every compared id must be a
            // key. For example, {7→0, 3→1} puts the block of worker 7 above worker 3 when
            // ascending. Without it the blocks keep their order.
            if (!top1 && t1.IdWorker != t2.IdWorker)
                if (mDict.Count != 0)
                {
                    int ind1 = mDict[t1.IdWorker.Value];
                    int ind2 = mDict[t2.IdWorker.Value];

                    CompareResult = ind1.CompareTo(ind2);
                    return CompareResult * sortOrderModifier;
                }
                else
                    return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            // Within a worker's block only the vehicle rows are ranked; the empty row and the
            // worker's name stay first and the worker's sum last.
            if (!top1 && (t1.RowType != ERowType.Data || t2.RowType != ERowType.Data))
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            switch (mCol.Name)
            {
                case "ColCar":
                case "ColOwnerName":
                    // A null cell compares as an empty string.
                    string nr1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                    string nr2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? "" : DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                    CompareResult = nr1.CompareTo(nr2);
                    break;
                case "VehiclesCountCol":
                    CompareResult = t1.VehiclesCount.CompareTo(t2.VehiclesCount);
                    break;
                case "ColStopTime":
                    // A missing stop time becomes int.MinValue, so it sorts before every real
                    // value when ascending.
                    int st1 = (t1.StopsTime == null ? int.MinValue : t1.StopsTime.Value);
                    int st2 = (t2.StopsTime == null ? int.MinValue : t2.StopsTime.Value);
                    CompareResult = st1.CompareTo(st2);
                    break;
                case "ColRoutesCount":
                    CompareResult = t1.RoutesCount.CompareTo(t2.RoutesCount);
                    break;
                case "ColRoutesTime":
                    CompareResult = t1.RoutesTime.CompareTo(t2.RoutesTime);
                    break;
                case "ColWorkStart":
                    DateTime ws1 = t1.WorkStart.HasValue ? t1.WorkStart.Value : DateTime.MinValue;
                    DateTime ws2 = t2.WorkStart.HasValue ? t2.WorkStart.Value : DateTime.MinValue;
                    CompareResult = ws1.CompareTo(ws2);
                    break;
                case "ColWorkStop":
                    DateTime wd1 = t1.WorkStop.HasValue ? t1.WorkStop.Value : DateTime.MinValue;
                    DateTime wd2 = t2.WorkStop.HasValue ? t2.WorkStop.Value : DateTime.MinValue;
                    CompareResult = wd1.CompareTo(wd2);
                    break;
                // Other columns must box a double. Any other cell type throws
                // InvalidCastException, which is caught and leaves the rows equal.
                default:
                    try
                    {
                        double d1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                        double d2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;
                        CompareResult = d1.CompareTo(d2);
                    }
                    catch (Exception e)
                    {
                        string s = e.Message;
                    }
                    break;
            }
            return CompareResult * sortOrderModifier;
        }


    }
}
