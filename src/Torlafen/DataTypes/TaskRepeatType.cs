namespace Torlafen.DataTypes
{
    /// <summary>
    /// Repeat kinds of a scheduled task.
    /// </summary>
    public enum TaskRepeatType
    {
        EveryDays = 0,
        EveryDay = EveryDays,
        EveryWorkDay = 1,
        WorkDays = EveryWorkDay,
    }
}
