using System;

namespace Torlafen.Log
{
    /// <summary>
    /// Log levels of ILogBase; the numbers match FentaTo.Log.Logs.LogLevel and the server's
    /// LogMgr.LogLevel, which LogBridge casts to by value.
    /// </summary>
    public enum LogLevel : byte
    {
        Trace = 0,
        Debug,
        Information,
        Event,
        Warning,
        Error,
        FatalError,
    }

    /// <summary>
    /// A log object handed to threads and connections (LogBridge writes it to the server's LogMgr).
    /// </summary>
    public interface ILogBase
    {
        LogLevel CurrentLogLevel { get; set; }
        bool Log(LogLevel level, Exception exp, string message);
        bool Log(LogLevel level, Exception exp);
        bool Log(LogLevel level, string msgFormat, params object[] args);
        bool Log(LogLevel level, string message, byte[] buff);
        bool Log(LogLevel level, string message);
    }
}
