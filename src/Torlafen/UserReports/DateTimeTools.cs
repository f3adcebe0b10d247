using System;
using System.Globalization;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Date and time formatting of the machine-work reports (Lordalin, RZPP_ME): times are seconds,
    /// a missing time stays an empty cell.
    /// </summary>
    public static class DateTimeTools
    {
        public static string TimeSpanFormat(this int? totalSec)
        {
            return totalSec.HasValue ? AGS.TimeSpanFormat(totalSec.Value, true, false) : "";
        }

        public static string ShortName(this DayOfWeek day)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day);
        }

        public static int GetWeekNumber(this DateTime date)
        {
            return DateUtilities.GetWeekNumber(date);
        }
    }
}
