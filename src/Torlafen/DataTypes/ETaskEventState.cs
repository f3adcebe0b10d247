namespace Torlafen.DataTypes
{
    /// <summary>
    /// States of a task event, as MObjectTaskEvents.state holds them: the alarm module adds a new
    /// task with 1, its filters read 1, 2, 3 as new, started, closed and its state flags are
    /// indexed by state - 1.
    /// </summary>
    public enum ETaskEventState
    {
        Closed = 3,
        Close = Closed,
        TaskEventRealizationStarted = 2,
        InProgress = TaskEventRealizationStarted,
        STARTED = TaskEventRealizationStarted,
        Normal = 1,
        New = Normal,
    }
}
