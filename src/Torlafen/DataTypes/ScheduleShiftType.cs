namespace Torlafen.DataTypes
{
    /// <summary>
    /// Order numbers of the shifts of a day (ScheduleTasks.orderNumber); 4 is the free time
    /// that ShiftCalculator generates.
    /// </summary>
    public enum ScheduleShiftType : short
    {
        Shift1 = 1,
        Shift2 = 2,
        Shift3 = 3
    }
}
