/*
 * Read-only log entry: level, message, class name and exception, plus an optional thread id and
 * source file position.
 */
using System;

namespace WebApiLibrary.Log {
    public interface ILogRecord {

        LogLevel Level { get; }
        string Message { get; }
        string ClassName { get; }
        Exception Exception { get; }
        int? ThreadId { get; }
        string FileName { get; }
        int? FileLineNumber { get; }

    }
}
