/*
 * Sends the application's log calls to NLog. Each public overload converts the level and wraps the
 * actual NLog call in a lambda. The shared private Log checks the global threshold first and only
 * then resolves a logger, so formatting and hex conversion are skipped for suppressed levels. The
 * logger name comes from a stack frame at a fixed depth, optionally prefixed with the log id.
 */
using System;
using System.Diagnostics;
using NLog;

namespace FentaTo.Log
{
	public class NLogProvider : ILoggerProvider
	{
		/// <summary>
		/// GetCurrentClassName reads the frame this many levels above itself, which is two frames
		/// above the direct caller of a public Log overload. Adding or removing a wrapper layer
		/// shifts the class that gets picked.
		/// </summary>
		private const int FramesToSkip = 5;

		static NLogProvider()
		{
			// Registering this assembly as hidden makes NLog skip its frames when it determines
			// the call site.
			LogManager.AddHiddenAssembly(typeof(NLogProvider).Assembly);
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, string message)
		{
			var ll = Convert(level);

			Log(logId, ll, logger => logger.Log(ll, message));
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, string message, byte[] buff)
		{
			var ll = Convert(level);

			Log(logId, ll, logger => logger.Log(ll, message, Logs.GetHex(buff)));
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, string message, byte[] buff, int length)
		{
			var ll = Convert(level);

			Log(logId, ll, logger => logger.Log(ll, message, Logs.GetHex(buff, length)));
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, string msgFormat, params object[] args)
		{
			var ll = Convert(level);

			// The lambda defers string.Format until after the threshold check.
			Log(logId, ll, logger => logger.Log(ll, string.Format(msgFormat, args)));
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, Exception ex)
		{
			var ll = Convert(level);

			Log(logId, ll, logger => logger.Log(ll, ex));
		}

		public void Log(int intervalId, byte logId, Logs.LogLevel level, Exception ex, string message)
		{
			var ll = Convert(level);

			Log(logId, ll, logger => logger.Log(ll, ex, message));
		}

		private static void Log(byte logId, LogLevel level, Action<Logger> log)
		{
			// Returning here means the lambda, and any hex or format work inside it, never runs.
			if (level < LogManager.GlobalThreshold)
				return;

			var name = GetLoggerName(GetCurrentClassName(), logId);
			var logger = LogManager.LogFactory.GetLogger(name);
			
			log(logger);
		}

		private static LogLevel Convert(Logs.LogLevel level)
		{
			switch (level)
			{
				case Logs.LogLevel.Trace: return LogLevel.Trace;
				case Logs.LogLevel.Debug: return LogLevel.Debug;
				case Logs.LogLevel.Information: return LogLevel.Info;
				// Event and Information both map to Info, so NLog cannot tell them apart.
				case Logs.LogLevel.Event: return LogLevel.Info;
				case Logs.LogLevel.Warning: return LogLevel.Warn;
				case Logs.LogLevel.Error: return LogLevel.Error;
				case Logs.LogLevel.FatalError: return LogLevel.Fatal;
				// Any level outside this list throws instead of being logged.
				default: throw new ArgumentOutOfRangeException("level", level, null);
			}
		}

		private static string GetLoggerName(string className, byte logId)
		{
			// For example, logId 3 and class A.B give ID_3.A.B, while logId 0 gives A.B.
			return logId > 0 ? string.Format("ID_{0}.{1}", logId, className) : className;
		}

		private static string GetCurrentClassName()
		{
			var type = new StackFrame(FramesToSkip, false).GetMethod().ReflectedType;

			// A null ReflectedType yields an empty logger name.
			return type == null ? string.Empty : type.FullName;
		}
	}
}
