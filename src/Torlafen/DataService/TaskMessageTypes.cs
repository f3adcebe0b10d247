using System;

namespace Torlafen.DataService
{
    /// <summary>How the reminder of a scheduled task is sent (flags: both may be set).</summary>
    [Flags]
    public enum TaskMessageTypes : byte
    {
        NONE = 0,
        EMAIL = 1,
        SMS = 2,
    }
}
