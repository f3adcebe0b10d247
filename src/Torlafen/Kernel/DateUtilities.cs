/*
 * Static helpers that turn a given date or the current clock into period boundaries for a day,
 * hour, week, month, quarter or year. Starts fall at 00:00:00 and ends at 23:59:59 with zero
 * milliseconds, so a time later within that last second falls outside. Weeks run Monday to Sunday,
 * and the "last", "current" and "next" variants read DateTime.Now and build on the parameterised
 * ones. GetWeekNumber computes ISO 8601-style week numbers.
 */
using System;

namespace Torlafen.Kernel
{
public static class DateUtilities
{
	/// <summary>
	/// Any Quarter other than First, Second or Third gives the fourth quarter's start, 1 October.
	/// </summary>
	public static DateTime GetStartOfQuarter(int Year, Quarter Qtr)
	{
		if (Qtr == Quarter.First)
		{
            return new DateTime(Year, 1, 1, 0, 0, 0, 0);
		}
		else if (Qtr == Quarter.Second)
		{
            return new DateTime(Year, 4, 1, 0, 0, 0, 0);
		}
		else if (Qtr == Quarter.Third)
		{
            return new DateTime(Year, 7, 1, 0, 0, 0, 0);
		}
		else
		{
            return new DateTime(Year, 10, 1, 0, 0, 0, 0);
		}
	}

	public static DateTime GetEndOfQuarter(int Year, Quarter Qtr)
	{
		if (Qtr == Quarter.First)
		{
            // DaysInMonth supplies the last day; for March, June, September and December this does
            // not depend on the year.
            return new DateTime(Year, 3, DateTime.DaysInMonth(Year, 3), 23, 59, 59, 0);
		}
		else if (Qtr == Quarter.Second)
		{
            return new DateTime(Year, 6, DateTime.DaysInMonth(Year, 6), 23, 59, 59, 0);
		}
		else if (Qtr == Quarter.Third)
		{
            return new DateTime(Year, 9, DateTime.DaysInMonth(Year, 9), 23, 59, 59, 0);
		}
		else
		{
            return new DateTime(Year, 12, DateTime.DaysInMonth(Year, 12), 23, 59, 59, 0);
		}
	}

	/// <summary>
	/// Relies on Month values being in calendar order; anything after September falls to the fourth
	/// quarter.
	/// </summary>
	public static Quarter GetQuarter(Month month)
	{
		if (month <= Month.March)
		{
			return Quarter.First;
		}
		else if (month >= Month.April && month <= Month.June)
		{
			return Quarter.Second;
		}
		else if (month >= Month.July && month <= Month.September)
		{
			return Quarter.Third;
		}
		else
		{
			return Quarter.Fourth;
		}
	}

	public static DateTime GetEndOfLastQuarter()
	{
        // Compared with Month.March as a number, so Month values are taken as month numbers. From
        // January to March, the previous quarter is the fourth quarter of last year.
        if (DateTime.Now.Month <= (uint)Month.March)
		{
            return GetEndOfQuarter(DateTime.Now.Year - 1, GetQuarter(Month.December));
		}
		else
		{
            // Going three months back always lands in the previous quarter. For example, May (5)
            // becomes February (2), which is the first quarter, ending 31 March at 23:59:59.
            return GetEndOfQuarter(DateTime.Now.Year, GetQuarter((Month)(DateTime.Now.Month - 3)));
		}
	}

	public static DateTime GetStartOfLastQuarter()
	{
        if (DateTime.Now.Month <= (uint)Month.March)
		{
            return GetStartOfQuarter(DateTime.Now.Year - 1, GetQuarter(Month.December));
		}
		else
		{
            return GetStartOfQuarter(DateTime.Now.Year, GetQuarter((Month)(DateTime.Now.Month - 3)));
		}
	}

	public static DateTime GetStartOfCurrentQuarter()
	{
        return GetStartOfQuarter(DateTime.Now.Year, GetQuarter((Month)DateTime.Now.Month));
	}

	public static DateTime GetEndOfCurrentQuarter()
	{
        return GetEndOfQuarter(DateTime.Now.Year, GetQuarter((Month)DateTime.Now.Month));
	}

	public static DateTime GetStartOfLastWeek()
	{
		// DayOfWeek is 0 for Sunday, so the adjustment turns it into days since Monday: Sunday
		// becomes 6 and Monday becomes 0.
		int DayOfWeek = (int)DateTime.Now.DayOfWeek;
		if (DayOfWeek == 0)
		{
			DayOfWeek = 6;
		}
		else
		{
			DayOfWeek--;
		}
		// Seven more days reach the previous Monday; on a Wednesday, for example, this is 2 + 7 =
		// 9 days back.
		DayOfWeek += 7;
        DateTime dt = DateTime.Now.Subtract(TimeSpan.FromDays(DayOfWeek));
        // Rebuilt from the date parts to drop the time of day carried over from DateTime.Now.
        return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0); 
	}

	public static DateTime GetEndOfLastWeek()
	{
		DateTime dt = GetStartOfLastWeek().AddDays(6);
        return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 0); 
	}

	public static DateTime GetStartOfNextWeek()
	{
		// Adding seven days keeps the 00:00:00 time of the current week's start.
		return GetStartOfCurrentWeek().AddDays(7);
	}

	public static DateTime GetEndOfNextWeek()
	{
		return GetEndOfCurrentWeek().AddDays(7);
	}

	public static DateTime GetStartOfCurrentWeek()
	{
		int DayOfWeek = (int)DateTime.Now.DayOfWeek;
		if (DayOfWeek == 0)
		{
			DayOfWeek = 6;
		}
		else
		{
			DayOfWeek--;
		}
        DateTime dt = DateTime.Now.Subtract(TimeSpan.FromDays(DayOfWeek));
        return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0); 
	}

	public static DateTime GetEndOfCurrentWeek()
	{
		DateTime dt = GetStartOfCurrentWeek().AddDays(6);
        return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 0); 
	}

    public static DateTime GetStartOfWeek(DateTime date)
    {
        int DayOfWeek = (int)date.DayOfWeek;
        if (DayOfWeek == 0)
        {
            DayOfWeek = 6;
        }
        else
        {
            DayOfWeek--;
        }
        DateTime dt = date.Subtract(TimeSpan.FromDays(DayOfWeek));
        return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0); 
    }

    public static DateTime GetEndOfWeek(DateTime date)
    {
        DateTime dt = GetStartOfWeek(date).AddDays(6);
        return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 0); 
    }

    public static int GetWeekNumber(DateTime date)
    {
        return GetISO8601WeekNumber(date);
    }

    public static DateTime GetStartOfMonth(int Month, int Year)
    {
        // A month outside 1 to 12 makes the DateTime constructor throw
        // ArgumentOutOfRangeException.
        return new DateTime(Year, Month, 1, 0, 0, 0, 0); 
    }

    public static DateTime GetStartOfMonth(DateTime date)
    {
        return GetStartOfMonth(date.Month, date.Year);
    }

    public static DateTime GetEndOfMonth(int Month, int Year)
    {
        return new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month), 23, 59, 59, 0); 
    }

    public static DateTime GetEndOfMonth(DateTime date)
    {
        return GetEndOfMonth(date.Month, date.Year);
    }

	public static DateTime GetStartOfLastMonth()
	{
        // The month before January is December of the previous year.
        if (DateTime.Now.Month == 1)
		{
            return GetStartOfMonth(12, DateTime.Now.Year - 1);
		}
		else
		{
            return GetStartOfMonth(DateTime.Now.Month - 1, DateTime.Now.Year);
		}
	}

	public static DateTime GetEndOfLastMonth()
	{
        if (DateTime.Now.Month == 1)
		{
            return GetEndOfMonth(12, DateTime.Now.Year - 1);
		}
		else
		{
            return GetEndOfMonth(DateTime.Now.Month - 1, DateTime.Now.Year);
		}
	}

	public static DateTime GetStartOfNextMonth()
	{
        if (DateTime.Now.Month == 12)
		{
            return GetStartOfMonth(1, DateTime.Now.Year + 1);
		}
		else
		{
            return GetStartOfMonth(DateTime.Now.Month + 1, DateTime.Now.Year);
		}
	}

	public static DateTime GetEndOfNextMonth()
	{
        if (DateTime.Now.Month == 12)
		{
            return GetEndOfMonth(1, DateTime.Now.Year + 1);
		}
		else
		{
            return GetEndOfMonth(DateTime.Now.Month + 1, DateTime.Now.Year);
		}
	}

    public static DateTime GetStartOfCurrentMonth()
    {
        return GetStartOfMonth(DateTime.Now.Month, DateTime.Now.Year);
    }

    public static DateTime GetEndOfCurrentMonth()
    {
        return GetEndOfMonth(DateTime.Now.Month, DateTime.Now.Year);
    }

	public static DateTime GetStartOfYear(int Year)
	{
        return new DateTime(Year, 1, 1, 0, 0, 0, 0); 
	}

	public static DateTime GetEndOfYear(int Year)
	{
		return new DateTime(Year, 12, DateTime.DaysInMonth(Year, 12), 23, 59, 59, 0);
	}

	public static DateTime GetStartOfLastYear()
	{
        return GetStartOfYear(DateTime.Now.Year - 1);
	}

	public static DateTime GetEndOfLastYear()
	{
        return GetEndOfYear(DateTime.Now.Year - 1);
	}

	public static DateTime GetStartOfNextYear()
	{
        return GetStartOfYear(DateTime.Now.Year + 1);
	}

	public static DateTime GetEndOfNextYear()
	{
        return GetEndOfYear(DateTime.Now.Year + 1);
	}

	public static DateTime GetStartOfCurrentYear()
	{
        return GetStartOfYear(DateTime.Now.Year);
	}

	public static DateTime GetEndOfCurrentYear()
	{
        return GetEndOfYear(DateTime.Now.Year);
	}

    public static DateTime GetStartOfDay(this DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0); 
    }

    public static DateTime GetEndOfDay(this DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 0); 
    }

    public static DateTime GetStartOfDayUTC(this DateTime localDate)
    {
        // The built value has Unspecified kind, which ToUniversalTime treats as local, so the
        // result is local midnight expressed in UTC.
        return new DateTime(localDate.Year, localDate.Month, localDate.Day, 0, 0, 0, 0).ToUniversalTime();
    }

    public static DateTime GetEndOfDayUTC(this DateTime localDate)
    {
        return new DateTime(localDate.Year, localDate.Month, localDate.Day, 23, 59, 59, 0).ToUniversalTime();
    }

    public static DateTime GetStartOfHour(DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, 0);
    }

    public static DateTime GetEndOfHour(DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day, date.Hour, 59, 59, 0);
    }

    public static string TimeToStr( TimeSpan? ts )
    {
      if( !ts.HasValue || ( ts.Value == null ) )
        return null;
      // Days are folded into hours, so 1 day 2 h 3 min 4 s gives "26:03:04"; minutes and seconds
      // are padded to two digits.
      return string.Format( "{0}:{1:00}:{2:00}", ( ts.Value.Days * 24 ) + ts.Value.Hours, ts.Value.Minutes, ts.Value.Seconds );
    }

	private static int GetISO8601WeekNumber(System.DateTime date)
	{
		bool isLongYear = false;
		int daysOfTheYear = date.DayOfYear;
		int firstJanWeekDay = (int)(new System.DateTime(date.Year, 1, 1).DayOfWeek);
		int lastDecWeekDay = (int)(new System.DateTime(date.Year, 12, 31).DayOfWeek);
		// This is 8 minus the DayOfWeek number of 1 January, where Sunday is 0; for example, it is
		// 7 when 1 January is a Monday.
		int daysOfFirstWeek = 8 - firstJanWeekDay;

		// A year whose 1 January or 31 December is a Thursday is treated as having a week 53.
		if ((firstJanWeekDay == 4 || lastDecWeekDay == 4))
		{
			isLongYear = true;
		}

		// Example for a year starting on a Monday: 8 January gives ceil(1/7) = 1, plus 1 below,
		// which is week 2. 1 January gives ceil(-6/7) = 0, plus 1, which is week 1.
		int weekNumber = (int)Math.Ceiling(((double)(daysOfTheYear - daysOfFirstWeek) / 7));

		// A partial first week of four or more days counts as week 1, so the count shifts up by
		// one.
		if (daysOfFirstWeek >= 4)
		{
			weekNumber += 1;
		}

		// Past 52 in a year without a week 53, the date belongs to week 1 of the next year.
		if ((weekNumber > 52) && !isLongYear)
		{
			weekNumber = 1;
		}

        // Week 0 means the date lies before the first counted week, so it takes the number of 31
        // December of the previous year.
        if (weekNumber == 0)
        {
            weekNumber = GetISO8601WeekNumber(new System.DateTime(date.Year - 1, 12, 31));
        }

		return weekNumber;

	}

}
}
