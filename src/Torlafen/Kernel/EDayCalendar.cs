using System;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Kinds of a calendar day as flags (DayCalendar.GetDaysByType). A day starts as AllDays (no
    /// flag) and gets WorkDay when the calendar marks it as not a working day, Weekends on Saturday
    /// and Sunday, Holidays on a public holiday. GetDays keeps a day when all its flags are in the
    /// type asked for, so WorkDays (no flag) keeps only the days with none of them.
    /// </summary>
    [Flags]
    public enum EDayCalendar
    {
        AllDays = 0,
        WorkDays = AllDays,
        WorkDay = 0x1,
        Weekends = 0x2,
        Holidays = 0x4,
    }
}
