/*
 * Declares a logging sink. Every overload takes an interval id, a log id and a Logs.LogLevel,
 * followed by a message, a format with arguments, a byte buffer (optionally with a length) or an
 * exception.
 */
using System;

namespace FentaTo.Log
{
  public interface ILoggerProvider
  {
    void Log(int intervalId, byte logId, Logs.LogLevel level, string message);
    void Log(int intervalId, byte logId, Logs.LogLevel level, string message, byte[] buff);
    void Log(int intervalId, byte logId, Logs.LogLevel level, string message, byte[] buff, int length);
    void Log(int intervalId, byte logId, Logs.LogLevel level, string msgFormat, params object[] args);
    void Log(int intervalId, byte logId, Logs.LogLevel level, Exception ex);
    void Log(int intervalId, byte logId, Logs.LogLevel level, Exception ex, string message);
  }
}
