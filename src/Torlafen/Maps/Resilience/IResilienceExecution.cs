using System;

namespace Torlafen.Maps.Resilience
{
    /// <summary>
    /// Executes actions when the execution service is available.
    /// </summary>
    public interface IResilienceExecution
    {
        /// <summary>
        /// Reports whether the fallback execution service is present.
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Runs the action only when the service is available.
        /// </summary>
        bool ExecuteIfAvailable(Action action);
    }
}
