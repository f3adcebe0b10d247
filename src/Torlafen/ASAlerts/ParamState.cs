using System;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// A parameter value that raised an alert, with the time it was measured; written with the
    /// alert (AlarmParameters).
    /// </summary>
    class ParamState
    {
        public int IdParameter = 0;
        public DateTime Time = DateTime.UtcNow;
        public decimal Value = 0;
    }
}
