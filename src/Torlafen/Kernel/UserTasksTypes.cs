namespace Torlafen.Kernel
{
    /// <summary>
    /// Types of the schedule tasks (ScheduleTasks.taskType); the shift tasks are type 3, as the
    /// organizer's shift windows read them.
    /// </summary>
    public enum UserTasksTypes
    {
        Shift = 3
    }
}
