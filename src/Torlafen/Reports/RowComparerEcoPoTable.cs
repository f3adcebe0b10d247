/*
 * Orders the rows of a DataGridView by one column for an eco report while pinning every non-data
 * row in place. The constructor stores the column and the direction in static fields, so all
 * instances share the settings of the most recently constructed comparer, and Compare reads them.
 * Only comparable data rows are ranked, by typed values taken from each row's Tag; any other pair
 * falls back to grid order. Missing values sort as the lowest value, and the result is multiplied
 * by the direction factor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using Torlafen.Kernel;
using Torlafen.LangTools;


namespace Torlafen.Reports
{
    public class RowComparerEcoPoTable : System.Collections.IComparer
    {
        /// <summary>
        /// 1 for ascending, -1 for descending; it multiplies the comparison result at the end of
        /// Compare.
        /// </summary>
        private static int sortOrderModifier = 1;
        private static int mColumnIndex = 0;
        private static DataGridViewColumn mCol = null; // по какому столбцу таблицы сравниваем
        public RowComparerEcoPoTable(System.Windows.Forms.SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            // SortOrder.None changes neither branch, so the direction set by an earlier
            // construction stays in force.
            if (sortOrder == System.Windows.Forms.SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(Object x, Object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            int CompareResult = 0;
            // Only the vehicles of the summary (Data rows without a day) and the days of one
            // vehicle are ranked by the column; every other row (headers, vehicle captions,
            // totals, blank rows) keeps its place in the grid.
            EcoPoItemRow cpir1 = DataGridViewRow1.Tag as EcoPoItemRow;
            EcoPoItemRow cpir2 = DataGridViewRow2.Tag as EcoPoItemRow;
            if (cpir1 == null || cpir2 == null || cpir1.RowType != ERowType.Data || cpir2.RowType != ERowType.Data
                || (cpir1.Day == default(DateTime)) != (cpir2.Day == default(DateTime))
                || (cpir1.Day != default(DateTime) && cpir1.IdMo != cpir2.IdMo))
            {
                // Grid index order is returned without the direction factor, so these pairs keep
                // their order in both ascending and descending sorts.
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);
            }

            // Columns are told apart by name. Any name not listed falls to the default branch,
            // which reads the cell value as a double.
            switch (mCol.Name)
            {
                case "ColumnCars":
                    if ((cpir1.RowType == ERowType.RowWorker) && (cpir2.RowType == ERowType.RowWorker))
                    {
                        // Culture-sensitive comparison of the cells' display text.
                        string Cell = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                        string strCompValue = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                        CompareResult = Cell.CompareTo(strCompValue);
                    }
                    else if ((cpir1.RowType == ERowType.RowWorkerDay) && (cpir2.RowType == ERowType.RowWorkerDay))
                    {
                        string Cell = DataGridViewRow1.Cells[mColumnIndex].Value.ToString();
                        string strCompValue = DataGridViewRow2.Cells[mColumnIndex].Value.ToString();
                        CompareResult = Cell.CompareTo(strCompValue);
                        if (CompareResult < 0)
                            return -1;
                    }
                    break;
                case "ColProgressRating":
                    // A missing rating becomes Double.MinValue, so it sorts first ascending and
                    // last descending.
                    double raiting1 = cpir1.Rating ?? Double.MinValue;
                    double raiting2 = cpir2.Rating ?? Double.MinValue;
                    CompareResult = raiting1.CompareTo(raiting2);
                    break;
                case "ColRoutesLen":
                    CompareResult = cpir1.RoutesLen.CompareTo(cpir2.RoutesLen);
                    break;
                case "ColRoutesCount":
                    CompareResult = cpir1.RoutesCount.CompareTo(cpir2.RoutesCount);
                    break;
                case "ColAvgSpeed":
                    double d1 = cpir1.AvgSpeed != null ? cpir1.AvgSpeed.Value : Double.MinValue;
                    double d2 = cpir2.AvgSpeed != null ? cpir2.AvgSpeed.Value : Double.MinValue;
                    CompareResult = d1.CompareTo(d2);
                    break;
                case "ColAvgRouteLen":
                    CompareResult = cpir1.AvgRouteLen.CompareTo(cpir2.AvgRouteLen);
                    break;
                case "ColMaxSpeed":
                    CompareResult = cpir1.MaxSpeed.CompareTo(cpir2.MaxSpeed);
                    break;
                case "ColEnergySum1km":
                    double energySum1_1 = cpir1.EnergySum1km ?? Double.MinValue;
                    double energySum1_2 = cpir2.EnergySum1km ?? Double.MinValue;
                    CompareResult = energySum1_1.CompareTo(energySum1_2);
                    break;
                case "ColEnergySumRating":
                    double energySumRaiting1 = cpir1.EnergySumRating ?? Double.MinValue;
                    double energySumRaiting2 = cpir2.EnergySumRating ?? Double.MinValue;
                    CompareResult = energySumRaiting1.CompareTo(energySumRaiting2);
                    break;
                case "ColAvgAccel":
                    double d1v1 = cpir1.AvgAccel ?? Double.MinValue;
                    double d1v2 = cpir2.AvgAccel ?? Double.MinValue;
                    CompareResult = d1v1.CompareTo(d1v2);
                    break;
                case "ColAvgAccelRating":
                    // The rating columns use Int32.MinValue as the missing-value marker, which is
                    // still below any real rating.
                    double d1v11 = cpir1.AvgAccelRating ?? Int32.MinValue;
                    double d1v22 = cpir2.AvgAccelRating ?? Int32.MinValue;
                    CompareResult = d1v11.CompareTo(d1v22);
                    break;
                case "ColAvgDecel":
                    double d2v1 = cpir1.AvgDecel ?? Double.MinValue;
                    double d2v2 = cpir2.AvgDecel ?? Double.MinValue;
                    CompareResult = d2v1.CompareTo(d2v2);
                    break;
                case "ColAvgDecelRating":
                    double d2v11 = cpir1.AvgDecelRating ?? Int32.MinValue;
                    double d2v22 = cpir2.AvgDecelRating ?? Int32.MinValue;
                    CompareResult = d2v11.CompareTo(d2v22);
                    break;
                case "ColSpeedExceedingLen":
                    double speedExcLen1 = cpir1.SpeedExceedingLen100 ?? Double.MinValue;
                    double speedExcLen2 = cpir2.SpeedExceedingLen100 ?? Double.MinValue;
                    CompareResult = speedExcLen1.CompareTo(speedExcLen2);    
                    break;
                case "ColSpeedRating":
                    double speedExcRating1 = cpir1.SpeedExceedingRating ?? Int32.MinValue;
                    double speedExcRating2 = cpir2.SpeedExceedingRating ?? Int32.MinValue;
                    CompareResult = speedExcRating1.CompareTo(speedExcRating2);
                    break;
                   
                default:            // double
                    try
                    {
                        // A cell holding anything other than a boxed double makes the cast throw;
                        // the catch below leaves CompareResult at 0, so that pair counts as equal.
                        double v1 = DataGridViewRow1.Cells[mColumnIndex].Value == null ? Double.MinValue : (double)DataGridViewRow1.Cells[mColumnIndex].Value;
                        double v2 = DataGridViewRow2.Cells[mColumnIndex].Value == null ? Double.MinValue : (double)DataGridViewRow2.Cells[mColumnIndex].Value;
                        CompareResult = v1.CompareTo(v2);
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
