namespace Torlafen.DataTypes
{
    /// <summary>
    /// Kinds of schedule tasks (ScheduleTasks.taskType). Shift tasks name the shifts of a weekly
    /// plan by their order number (see ScheduleShiftType).
    /// </summary>
    public enum ScheduleTaskType : short
    {
        Shift = 3
    }
}
