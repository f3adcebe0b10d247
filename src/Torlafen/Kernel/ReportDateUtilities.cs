/*
 * Computes billing-month boundaries, where a billing month starts on day
 * AGS.Reports.BillingMonthStart and ends just before that day of the following month. The last,
 * current and next variants shift DateTime.Now's month by one, rolling the year at January and
 * December. They pass the result to the two base methods.
 */
using System;
using System.Data.SqlTypes;
using FentaTo;
using Torlafen.MapInterface;
using static FentaTo.Log.Logs;

namespace Torlafen.Kernel
{
    /// <summary>
    /// obsluga dat w raportach z podzialem na miesiace rozliczeniowe (poczatek miesiaca wg ustawien raportow)
    /// </summary>
    public class ReportDateUtilities
    {
        public static DateTime GetStartOfBillMonth(int Month, int Year)
        {
            // BillingMonthStart must be a valid day of the given month, or the DateTime
            // constructor throws.
            return new DateTime(Year, Month, AGS.Reports.BillingMonthStart, 0, 0, 0, 0);
        }

        public static DateTime GetEndOfBillMonth(int Month, int Year)
        {
            // A start of 1 means calendar months, so the end of the same month is used.
            if (AGS.Reports.BillingMonthStart == 1)
                return DateUtilities.GetEndOfMonth(Month, Year);

            // Example: start 15 and Month 12 give 14 January of Year + 1 at 23:59:59.999; for
            // other months the end is day start minus 1 of Month + 1.
            if (Month == 12)
                return new DateTime(Year + 1, 1, AGS.Reports.BillingMonthStart - 1, 23, 59, 59, 999);

            return new DateTime(Year, Month + 1, AGS.Reports.BillingMonthStart - 1, 23, 59, 59, 999);
        }

        public static DateTime GetStartOfLastBillMonth()
        {
            if (DateTime.Now.Month == 1)
            {
                return GetStartOfBillMonth(12, DateTime.Now.Year - 1);
            }

            return GetStartOfBillMonth(DateTime.Now.Month - 1, DateTime.Now.Year);
        }

        public static DateTime GetEndOfLastBillMonth()
        {
            if (DateTime.Now.Month == 1)
            {
                return GetEndOfBillMonth(12, DateTime.Now.Year - 1);
            }

            return GetEndOfBillMonth(DateTime.Now.Month - 1, DateTime.Now.Year);
        }

        public static DateTime GetStartOfNextBillMonth()
        {
            if (DateTime.Now.Month == 12)
            {
                return GetStartOfBillMonth(1, DateTime.Now.Year + 1);
            }

            return GetStartOfBillMonth(DateTime.Now.Month + 1, DateTime.Now.Year);
        }

        public static DateTime GetEndOfNextBillMonth()
        {
            if (DateTime.Now.Month == 12)
            {
                return GetEndOfBillMonth(1, DateTime.Now.Year + 1);
            }

            return GetEndOfBillMonth(DateTime.Now.Month + 1, DateTime.Now.Year);
        }

        public static DateTime GetStartOfCurrentBillMonth()
        {
            return GetStartOfBillMonth(DateTime.Now.Month, DateTime.Now.Year);
        }

        public static DateTime GetEndOfCurrentBillMonth()
        {
            return GetEndOfBillMonth(DateTime.Now.Month, DateTime.Now.Year);
        }
    }
}
