/*
 * Severity levels stored in a byte, rising from Trace to FatalError.
 */
using System;

namespace WebApiLibrary.Log {
    [Serializable]
    public enum LogLevel : byte {
        Trace,
        Debug,
        Information,
        Event,
        Warning,
        Error,
        FatalError,
    }
}
