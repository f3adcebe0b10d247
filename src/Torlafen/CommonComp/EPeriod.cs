/*
 * Lists the periods a period picker can offer, numbered implicitly from 0 in declaration order.
 */
namespace Torlafen.CommonComp
{
    /// <summary>Period a ComboPeriod offers; its number is kept in the settings.</summary>
    public enum EPeriod
    {
        Unknown = 0,
        /// <summary>
        /// Later values count up from here (Last1Day is 1, ALL is 21), so inserting or reordering
        /// members renumbers every later period.
        /// </summary>
        Last1Day,
        Last2Days,
        Last3Days,
        Last4Days,
        Last5Days,
        Last1Week,
        Last2Weeks,
        Last1Month,
        Last2Months,
        Last3Months,
        Last6Months,
        Last1Year,
        Next1Day,
        Next2Days,
        Next3Days,
        Next4Days,
        Next5Days,
        Next1Week,
        Next2Weeks,
        Next1Month,
        ALL,
        /// <summary>
        /// Last member, numbered 22; adding members after it keeps existing numbers unchanged.
        /// </summary>
        PreviousMonth_15_15,
    }
}
