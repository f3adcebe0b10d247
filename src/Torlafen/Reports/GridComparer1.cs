/*
 * Sorts DataGridView rows for a report grid by one column. Compare casts both objects to
 * DataGridViewRow and uses the column index to choose a kind of value. It turns the two cell
 * values into strings, integers, time spans, dates or doubles, then passes them to comparison
 * helpers inherited from TypeComparer. The result is multiplied by the direction set in the
 * constructor. Rows without a Tag, null cells and unlisted column indices fall back to comparing
 * the rows' Index, and that fallback ignores the sort direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Utils;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.Controls;


namespace Torlafen.Reports
{
    public class GridComparer1<T> : TypeComparer, IComparer
    {
        // Specifies the column to be sorted
        public Int32 ColIndex = 0;
        /// <summary>
        /// Multiplier applied to every typed comparison result: 1 for ascending, -1 for descending.
        /// It is a public field, so it can also be set directly after using the default
        /// constructor.
        /// </summary>
        public int SortOrder = 1;

     
        /// <summary>
        /// Leaves ColIndex at 0 and SortOrder at 1, so rows sort ascending on the first column.
        /// </summary>
        public GridComparer1()
            : base()
        {
        }
        public GridComparer1(System.Windows.Forms.SortOrder ord, Int32 idx) : base()
        {
            // Only Descending maps to -1; both Ascending and None give 1.
            SortOrder = ord == System.Windows.Forms.SortOrder.Descending ? -1 : 1;
            ColIndex = idx;
        }

        public int Compare(object x, object y)
        {

            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            // Untagged rows keep their grid order. Because this result is returned before the
            // SortOrder multiplication, they keep that order in both directions.
            if (DataGridViewRow1.Tag == null || DataGridViewRow2.Tag == null)
                return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

            int compareResult = 0;


            // Compare the column values.
            switch (ColIndex)
            {
                // Text columns compare the cells' ToString output; a null cell reaches CompareStr
                // as null.
                case 0://"DevName":
                case 1://"DriverName":
                case 2://"BeginAddress":
                case 3://"EndAddress":
                case 4://"AddressFromGps":
                case 6://"Route":
                case 7://"LicensePlate":
                case 8://"Model":
                case 9://"Garage":
                case 10://"Contractor":
                case 11://"AssetNum":
                case 12://"Note":
                case 13://"VehicleType":
                case 14://"VehicleGroup":
                case 20://"OwnerName":
                case 21://"OwnerPhone":
                case 22://"OwnerEmail":
                case 25://"BeginAddressInfo":
                case 26://"EndAddressInfo":            
                case 28://"DriverPhone":
                case 29://"DriverEmail":
                case 30://"DriverWorkPhone":
                case 31://"DriverHomePhone":
                case 32://"RouteStr":
                case 33://"CurrentOwners":
                case 34://"Driver":
                case 35://"Day":
                case 36://"VehicleOwners":
                case 37://"Vendor":
                case 38://"Chauffeur":
                case 39://"FleetNo":
                case 48://"TripDescr"

                    String x1 = DataGridViewRow1.Cells[ColIndex].Value != null ? DataGridViewRow1.Cells[ColIndex].Value.ToString() : null;
                    String y1 = DataGridViewRow2.Cells[ColIndex].Value != null ? DataGridViewRow2.Cells[ColIndex].Value.ToString() : null;

                    compareResult = CompareStr(x1, y1);
                    break;

                case 5://"NodeNum":
                case 15://"Mileage":
                case 16://"RawLength":
                case 17://"AdjustedLength":
                case 18://"RefuelCost":
                case 19://"RefuelCount":

                    // A null cell in either row ends the comparison with the row Index order.
                    if (DataGridViewRow1.Cells[ColIndex].Value == null || DataGridViewRow2.Cells[ColIndex].Value == null) return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

                    // Empty text becomes int.MinValue, the lowest int, instead of being parsed.
                    // Text that is not an integer makes int.Parse throw.
                    int x32 = string.IsNullOrEmpty(DataGridViewRow1.Cells[ColIndex].Value.ToString()) ? 
                                                                int.MinValue :
                                                                int.Parse(DataGridViewRow1.Cells[ColIndex].Value.ToString());
                    int y32 = string.IsNullOrEmpty(DataGridViewRow2.Cells[ColIndex].Value.ToString()) ? 
                                                                int.MinValue :
                                                                int.Parse(DataGridViewRow2.Cells[ColIndex].Value.ToString());

                    compareResult = CompareInt(x32, y32);
                    break;

                case 42://"FmTime":
                case 43://"PdTime":
                case 44://"MvTime":

                    if (DataGridViewRow1.Cells[ColIndex].Value == null || DataGridViewRow2.Cells[ColIndex].Value == null) return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

                    // TryGetTimeSpan yields null for text without exactly one or two colons, so
                    // CompareTime can receive null values.
                    TimeSpan? tx32 = DataGridViewRow1.Cells[ColIndex].Value != null ? TryGetTimeSpan(DataGridViewRow1.Cells[ColIndex].Value.ToString()) :TimeSpan.MinValue;
                    TimeSpan? ty32 = DataGridViewRow2.Cells[ColIndex].Value != null ? TryGetTimeSpan(DataGridViewRow2.Cells[ColIndex].Value.ToString()) : TimeSpan.MinValue;

                    compareResult = CompareTime(tx32, ty32);
                    break;

                case 23://"BegTime":
                case 24://"EndTime":

                    if (DataGridViewRow1.Cells[ColIndex].Value == null || DataGridViewRow2.Cells[ColIndex].Value == null) return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

                    DateTime DateTimeX, DateTimeY;

                    // Text that DateTime.TryParse rejects becomes DateTime.MinValue, so each such
                    // cell compares as the earliest possible date.
                    if (!DateTime.TryParse(DataGridViewRow1.Cells[ColIndex].Value?.ToString(), out DateTimeX))
                        DateTimeX = DateTime.MinValue;

                    if (!DateTime.TryParse(DataGridViewRow2.Cells[ColIndex].Value?.ToString(), out DateTimeY))
                        DateTimeY = DateTime.MinValue;

                    compareResult = CompareDate(DateTimeX, DateTimeY);
                    break;

                case 27://"Lenght":
                case 40://"TotalCost":
                case 41://"TotalTime":
                case 45://"AdditionalFee":
                case 46://"WithVat":
                case 47://"WithoutVat":
                  
                    if (DataGridViewRow1.Cells[ColIndex].Value == null || DataGridViewRow2.Cells[ColIndex].Value == null) return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

                    // Empty text becomes a null double rather than a number. double.Parse reads
                    // the text with the current culture and throws on non-numeric text.
                    double? DoubleX = !string.IsNullOrEmpty(DataGridViewRow1.Cells[ColIndex].Value.ToString()) ? double.Parse(DataGridViewRow1.Cells[ColIndex].Value.ToString()) : (double?)null;
                    double? DoubleY = !string.IsNullOrEmpty(DataGridViewRow2.Cells[ColIndex].Value.ToString()) ? double.Parse(DataGridViewRow2.Cells[ColIndex].Value.ToString()) : (double?)null;

                    compareResult = CompareDouble(DoubleX, DoubleY);
                    break;

                default:
                    // Any column index not listed above, for example 49, compares by row Index
                    // without applying SortOrder.
                    return DataGridViewRow1.Index.CompareTo(DataGridViewRow2.Index);

            }
         
                // Applies the direction: a typed result of -1 with SortOrder -1 becomes 1, which
                // places x after y.
                return compareResult * SortOrder;

        }
        /// <summary>
        /// Splits on ':'. Two parts are read as hours and minutes, three parts go to the
        /// four-argument TimeSpan constructor, and any other count returns null. Parts that are not
        /// integers make int.Parse throw.
        /// </summary>
        private TimeSpan? TryGetTimeSpan(string formattedTimeSpan)
        {
            var split = formattedTimeSpan.Split(':');

            if(split.Length == 2)
                return new TimeSpan(int.Parse(split[0]), int.Parse(split[1]), 0);

            if (split.Length == 3)
                return new TimeSpan(int.Parse(split[0]), int.Parse(split[1]), int.Parse(split[2]), 0);

            return null;       

        }    
    }


}
