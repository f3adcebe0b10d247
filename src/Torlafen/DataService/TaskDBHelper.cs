using Torlafen.DataTypes;

namespace Torlafen.DataService
{
    /// <summary>Database conventions of scheduled tasks.</summary>
    public static class TaskDBHelper
    {
        /// <summary>The state of a task whose latest schedule entry is running.</summary>
        public const ETaskEventState LATEST_SHEDULE_TASK_STATE = ETaskEventState.STARTED;
    }
}
