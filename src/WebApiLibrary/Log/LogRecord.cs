/*
 * Data for one log entry; DoRequest fills only Level, ClassName and Message, so the other fields
 * stay null.
 */
using System;

namespace WebApiLibrary.Log
{
    class LogRecord : ILogRecord
    {
        public LogLevel Level { get; set; }
        public string Message { get; set; }
        public string ClassName { get; set; }

        public Exception Exception { get; set; }

        public int? ThreadId { get; set; }
        public string FileName { get; set; }
        public int? FileLineNumber { get; set; }
    }
}
