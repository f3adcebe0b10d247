using System;

namespace Torlafen.Kernel
{
    /// <summary>How often an automatic report is mailed (AutoRepParams.SendMode).</summary>
    public enum ReportSendMode
    {
        Day = 0,
        Week = 1,
        Month = 2,
    }

    /// <summary>
    /// Which period a mailed report covers (AutoRepParams.Range). The two spellings the code uses
    /// name one value.
    /// </summary>
    public enum ReportRange
    {
        ALL = 0,
        AllDay = ALL,
        HOURS = 1,
        Hours = HOURS,
        WEEK = 2,
        AllWeek = WEEK,
        WORK_DAYS_OF_WEEK = 3,
        MondayFriday = WORK_DAYS_OF_WEEK,
        WEEKEND = 4,
        WeekEnd = WEEKEND,
        FIRST_DAY_OF_MONTH = 5,
        MonthDay = FIRST_DAY_OF_MONTH,
    }

    /// <summary>Files attached to a mailed report (flags, stored as a byte).</summary>
    [Flags]
    public enum AttachmentType : byte
    {
        None = 0,
        PDF = 1,
        Pdf = PDF,
        XLS = 2,
        Xls = XLS,
    }
}
