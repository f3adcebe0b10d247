/*
 * Sort comparer for DataGridView rows whose Tag holds an LpgFlItemRow. Compare ranks two rows by
 * the clicked column only when both are GroupHeader rows, or both are Detail rows of the same
 * object with a set TankTime. Any other pair is ordered by the rows' current index. Numeric
 * columns compare nullable fields of the tags, with a missing value treated as the smallest, and
 * the result is negated for descending order.
 */
namespace Torlafen.Reports
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Orders rows of the LPG fuel grid by the clicked column: the vehicles of the summary among
    /// themselves and each vehicle's rows among themselves; the other rows keep their places.
    /// </summary>
    public class RowComparerLpgFlTable : IComparer
    {
        /// <summary>
        /// Static, so shared by all instances: building a comparer for another column or grid
        /// changes how every existing one compares.
        /// </summary>
        private static DataGridViewColumn mCol = null;
        private static int mColumnIndex = 0;
        private static int sortOrderModifier = 1;

        public RowComparerLpgFlTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;
            // SortOrder.None leaves the modifier from the previous comparer unchanged.
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow row = (DataGridViewRow) x;
            DataGridViewRow row3 = (DataGridViewRow) y;
            int num = 0;
            // Only the vehicles of the summary, or the refuellings of one vehicle, are ranked by the
            // column; every other row (captions, totals, blank rows, and the summary's total, a
            // Detail row without a tank time) keeps its place in the grid.
            LpgFlItemRow tag = row.Tag as LpgFlItemRow;
            LpgFlItemRow row2 = row3.Tag as LpgFlItemRow;
            // Two Detail rows of different objects fail this test and keep their index order, so
            // refuellings never move from one vehicle's block to another.
            if (tag == null || row2 == null || tag.RowType != row2.RowType
                || (tag.RowType != Torlafen.Kernel.ERowType.GroupHeader && (tag.RowType != Torlafen.Kernel.ERowType.Detail || tag.IdMo != row2.IdMo
                    || tag.TankTime == default(DateTime) || row2.TankTime == default(DateTime))))
            {
                // Index order is not multiplied by sortOrderModifier, so these rows keep the same
                // order in both directions.
                return row.Index.CompareTo(row3.Index);
            }
            string name = mCol.Name;
            switch (name)
            {
                case "ColumnCar":
                    if ((tag.RowType == Torlafen.Kernel.ERowType.Data) && (row2.RowType == Torlafen.Kernel.ERowType.Data))
                    {
                        string str = row.Cells[mColumnIndex].Value.ToString();
                        string strB = row3.Cells[mColumnIndex].Value.ToString();
                        num = str.CompareTo(strB);
                    }
                    if ((tag.RowType == Torlafen.Kernel.ERowType.MoTotal) && (row2.RowType == Torlafen.Kernel.ERowType.MoTotal))
                    {
                        string str3 = row.Cells[mColumnIndex].Value.ToString();
                        string str4 = row3.Cells[mColumnIndex].Value.ToString();
                        num = str3.CompareTo(str4);
                        if (num < 0)
                        {
                            return -1;
                        }
                    }
                    break;
                case "ColTanksLPGLen":
                {
                    // Null maps to double.MinValue, so rows without a value come first ascending
                    // and last descending; null against 12.5 gives -1, then 1 under Descending.
                    double val1 = tag.BetwTanksLen.HasValue ? tag.BetwTanksLen.Value : double.MinValue;
                    double val2 = row2.BetwTanksLen.HasValue ? row2.BetwTanksLen.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColTanksLPGFleet":
                {
                    double val1 = tag.TankLPGValue.HasValue ? tag.TankLPGValue.Value : double.MinValue;
                    double val2 = row2.TankLPGValue.HasValue ? row2.TankLPGValue.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColFuelAvgLPG":
                {
                    double val1 = tag.BetwAvgUsedLPG.HasValue ? tag.BetwAvgUsedLPG.Value : double.MinValue;
                    double val2 = row2.BetwAvgUsedLPG.HasValue ? row2.BetwAvgUsedLPG.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColFuelUsedPB":
                {
                    double val1 = tag.BetwUsedPBInectors.HasValue ? tag.BetwUsedPBInectors.Value : double.MinValue;
                    double val2 = row2.BetwUsedPBInectors.HasValue ? row2.BetwUsedPBInectors.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColFuelAvgPB":
                {
                    double val1 = tag.BetwAvgUsedPBTanks.HasValue ? tag.BetwAvgUsedPBTanks.Value : double.MinValue;
                    double val2 = row2.BetwAvgUsedPBTanks.HasValue ? row2.BetwAvgUsedPBTanks.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColTanksPBFleet":
                {
                    double val1 = tag.TankPBValue.HasValue ? tag.TankPBValue.Value : double.MinValue;
                    double val2 = row2.TankPBValue.HasValue ? row2.TankPBValue.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColFuelAvgLPG_PB":
                {
                    double val1 = tag.AvgPB_LPG.HasValue ? tag.AvgPB_LPG.Value : double.MinValue;
                    double val2 = row2.AvgPB_LPG.HasValue ? row2.AvgPB_LPG.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColCostPB":
                {
                    double val1 = tag.CostPB.HasValue ? tag.CostPB.Value : double.MinValue;
                    double val2 = row2.CostPB.HasValue ? row2.CostPB.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColCostLPG":
                {
                    double val1 = tag.CostLPG.HasValue ? tag.CostLPG.Value : double.MinValue;
                    double val2 = row2.CostLPG.HasValue ? row2.CostLPG.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                case "ColCost1km":
                {
                    double val1 = tag.Cost1km.HasValue ? tag.Cost1km.Value : double.MinValue;
                    double val2 = row2.Cost1km.HasValue ? row2.Cost1km.Value : double.MinValue;
                    num = val1.CompareTo(val2);
                    break;
                }
                default:
                    try
                    {
                        // The cell value must be a boxed double; DBNull or any other type throws
                        // InvalidCastException, the catch leaves num at 0, and the two rows
                        // compare as equal.
                        double num33 = (row.Cells[mColumnIndex].Value == null) ? double.MinValue : ((double) row.Cells[mColumnIndex].Value);
                        double num34 = (row3.Cells[mColumnIndex].Value == null) ? double.MinValue : ((double) row3.Cells[mColumnIndex].Value);
                        num = num33.CompareTo(num34);
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }
            // For example 3.0 against 5.0 gives -1 ascending and 1 under Descending.
            return (num * sortOrderModifier);
        }
    }
}
