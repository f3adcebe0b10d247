/*
 * Orders DataGridView rows of a country table for sorting by reading the CountryItemRow kept in
 * each row's Tag. Pairs that cannot be ranked return the comparison of their grid indexes. Other
 * pairs are compared by a value chosen from the sort column's Name, either the cell text or a
 * typed field of the tag, and the sign is flipped for descending order. The constructor sets the
 * column and direction that Compare reads, so a comparer is built before it is handed to a sort.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    public class RowComparerCountryTable : IComparer
    {
        /// <summary>
        /// These fields are static, so constructing a new comparer changes the column and direction
        /// used by every instance.
        /// </summary>
        private static int sortOrderModifier = 1;

        /// <summary>
        /// Position of the sort column in the row's Cells collection. Compare reads the cell values
        /// through this index and picks the comparison case from mCol's Name.
        /// </summary>
        private static int mColumnIndex = 0;

        private static DataGridViewColumn mCol = null;

        /// <summary>
        /// col is read directly, so it must not be null. Its Index and Name decide which cells and
        /// which case every later Compare uses.
        /// </summary>
        public RowComparerCountryTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;

            // SortOrder.None changes nothing, so the direction from the previous comparer stays in
            // effect.
            if(sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if(sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(Object x, Object y)
        {
            // The arguments are cast without a check, so anything other than a DataGridViewRow
            // throws InvalidCastException.
            DataGridViewRow dataRow1 = (DataGridViewRow)x;
            DataGridViewRow dataRow2 = (DataGridViewRow)y;
            int returnVal = 0;

            // Rows without a tag, group rows, entry rows, pairs of differing types and end-work or
            // pause rows of different vehicles are not ranked against each other: they keep their
            // places in the grid.
            int byPlace = dataRow1.Index.CompareTo(dataRow2.Index);
            // The index results returned by these early exits are not multiplied by
            // sortOrderModifier. Such rows therefore keep their grid order in both ascending and
            // descending sorts.
            if (dataRow1.Tag == null)
            {
                return byPlace;
            }

            if (dataRow2.Tag == null)
            {
                return byPlace;
            }

            CountryItemRow row1 = dataRow1.Tag as CountryItemRow;
            CountryItemRow row2 = dataRow2.Tag as CountryItemRow;

            if (row1 == null)
            {
                return byPlace;
            }

            if (row2 == null)
            {
                return byPlace;
            }

            if (row1.RowType == ERowType.CountryItemGroupRow)
            {
                return byPlace;
            }

            if (row2.RowType == ERowType.CountryItemGroupRow)
            {
                return byPlace;
            }

            if (row1.RowType == ERowType.CountryEntryRow)
            {
                return byPlace;
            }

            if (row2.RowType == ERowType.CountryEntryRow)
            {
                return byPlace;
            }

            // From here on both rows have the same type. Each case below tests that type before it
            // compares values.
            if (row1.RowType != row2.RowType)
            {
                return byPlace;
            }

            // End-work rows and pause rows are compared only against rows of the same IdMo.
            if (row1.RowType == ERowType.CountryEndWorkRow && row2.RowType == ERowType.CountryEndWorkRow && row1.IdMo != row2.IdMo)
            {
                return byPlace;
            }

            if (row1.RowType == ERowType.CountryPauseRow && row2.RowType == ERowType.CountryPauseRow && row1.IdMo != row2.IdMo)
            {
                return byPlace;
            }

            // Name matching is exact. A column whose Name is not listed falls to the default case
            // and is compared as a double.
            switch (mCol.Name)
            {
                case "ColCar":
                    // Only pairs of standard rows and pairs of end-work rows are compared here, by
                    // their cell text. Pause pairs stay at 0. Cell values must not be null,
                    // because ToString is called on them. For example, "Alpha" against "Beta"
                    // gives a negative result, and descending order turns it positive.
                    if (row1.RowType == ERowType.StandartRow
                        && row2.RowType == ERowType.StandartRow)
                    {
                        string strValue1 = dataRow1.Cells[mColumnIndex].Value.ToString();
                        string strValue2 = dataRow2.Cells[mColumnIndex].Value.ToString();
                        returnVal = strValue1.CompareTo(strValue2);
                    }

                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        string val1 = dataRow1.Cells[mColumnIndex].Value.ToString();
                        string val2 = dataRow2.Cells[mColumnIndex].Value.ToString();
                        returnVal = val1.CompareTo(val2);
                    }
                    break;
                // Unlike the other cases, this one compares the cell text for any row type that
                // passes the filters above.
                case "ColCountry":
                    // If either cell is null the result stays 0 and the rows count as equal.
                    if (dataRow1.Cells[mColumnIndex].Value != null && dataRow2.Cells[mColumnIndex].Value != null)
                    {
                        string country1 = dataRow1.Cells[mColumnIndex].Value.ToString();
                        string country2 = dataRow2.Cells[mColumnIndex].Value.ToString();
                        returnVal = country1.CompareTo(country2);
                    }
                    break;
                // The in-date and out-date cases rank only end-work pairs. Pause and standard
                // pairs return 0 and count as equal.
                case "ColCountryInDate":
                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        returnVal = row1.CountryInDate.CompareTo(row2.CountryInDate);
                    }
                    break;
                case "ColCountryOutDate":
                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        returnVal = row1.CountryOutDate.CompareTo(row2.CountryOutDate);
                    }
                    break;
                // The stay, work and stop time cases rank both end-work pairs and pause pairs by
                // the field in the tag. The two tests cannot both hold, because the rows share a
                // type.
                case "ColStayTime":
                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        returnVal = row1.StayTime.CompareTo(row2.StayTime);
                    }

                    if (row1.RowType == ERowType.CountryPauseRow
                        && row2.RowType == ERowType.CountryPauseRow)
                    {
                        returnVal = row1.StayTime.CompareTo(row2.StayTime);
                    }
                    break;
                case "ColWorkTime":
                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        returnVal = row1.WorkTime.CompareTo(row2.WorkTime);
                    }

                    if (row1.RowType == ERowType.CountryPauseRow
                        && row2.RowType == ERowType.CountryPauseRow)
                    {
                        returnVal = row1.WorkTime.CompareTo(row2.WorkTime);
                    }
                    break;
                case "ColStopTime":
                    if (row1.RowType == ERowType.CountryEndWorkRow
                        && row2.RowType == ERowType.CountryEndWorkRow)
                    {
                        returnVal = row1.StopTime.CompareTo(row2.StopTime);
                    }

                    if (row1.RowType == ERowType.CountryPauseRow
                        && row2.RowType == ERowType.CountryPauseRow)
                    {
                        returnVal = row1.StopTime.CompareTo(row2.StopTime);
                    }
                    break;
                // This case does not check the row type. It applies to every pair that reached the
                // switch. For example, 12.5 against a missing length compares 12.5 with
                // double.MinValue and gives 1. Descending order turns that into -1.
                case "ColRoutesLen":
                    // A missing length counts as double.MinValue. In ascending order it sorts
                    // before every real length, and in descending order after them.
                    double val11 = row1.RoutesLen.HasValue ? row1.RoutesLen.Value : double.MinValue;
                    double val12 = row2.RoutesLen.HasValue ? row2.RoutesLen.Value : double.MinValue;
                    returnVal = val11.CompareTo(val12);
                    break;
                default:
                    try
                    {
                        // A cell value that is not a boxed double makes the cast throw. The
                        // exception is caught and the result stays 0, so the rows count as equal.
                        double value1 = dataRow1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)dataRow1.Cells[mColumnIndex].Value;
                        double value2 = dataRow2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)dataRow2.Cells[mColumnIndex].Value;
                        returnVal = value1.CompareTo(value2);
                    }
                    catch (Exception)
                    {
                        //ignored
                    }
                    break;

            }

            // Every value comparison is inverted here for descending order.
            return returnVal * sortOrderModifier;
        }
    }
}
