/*
 * Static entry point of the logging library: callers register file or delegate sinks under a byte
 * log ID, and every Log or LogWMI overload funnels into a private core overload. That overload
 * first forwards the call to each external provider. Then, under one global lock, it counts the
 * call for the hourly statistics, finds the sinks for the ID and lets each decide whether to
 * write. A nonzero interval ID throttles messages: its last successful write time is kept in
 * LogsTime and passed to each sink, which skips the record until its own MinLogInterval has
 * elapsed. The helper classes time intervals with the Windows performance counter, reset the
 * hourly counts, and keep the provider set copy-on-write so it can be enumerated without a lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;
using System.ComponentModel;

namespace FentaTo.Log
{
    public static class Logs
    {
        #region Public garbages ==================================
        /// <summary>
        /// Callback type for delegate sinks; it receives the whole formatted record, including its
        /// trailing CRLF.
        /// </summary>
        public delegate void DMakeLog(string msg);

        /// <summary>
        /// Ordered by severity: a sink writes a record only when its level is at least the sink's
        /// CurrLevel, so Warning passes a sink set to Event but Debug does not.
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

        public enum LogIDType : byte 
        {
            Default = 0,
            MeasurmentGoogleAn = 100
        }

        /// <summary>
        /// Bits combine freely; sinks test them with LogBase.IsFormatSet, which requires every bit
        /// of the tested value to be set.
        /// </summary>
        [Flags]
        public enum EFormatFlags
        {
            OneLineLog = 0x1,
            IncludeDateTime = 0x2,
            IncludeLogLevel = 0x4,
            ExceptionFullInfo = 0x8,
            AddUTFPrefix = 0x10,
            ChangeMessageNewLinesToTABs = 0x20,
            DayCutLogs = 0x40,
            IncludeThreadID = 0x80,
            // The older spellings callers still use; the message, its origin and the delimiter are always written.
            SHOW_DATE = IncludeDateTime, SHOW_TIME = IncludeDateTime, SHOW_MSG_TYPE = IncludeLogLevel,
            SHOW_TASK = IncludeThreadID, SHOW_TASK_TITLE = IncludeThreadID, EXCEPTION_MESSAGE = ExceptionFullInfo,
            /// <summary>
            /// These aliases are zero, so OR-ing them into a flag set changes nothing.
            /// </summary>
            SHOW_SEPARATOR = 0, MESSAGE = 0, ORIGIN = 0,
        }
        #endregion
        #region Public log access ================================

        /// <summary>
        /// Limit checked in AddNewLog against the number of file sinks already registered under one
        /// log ID.
        /// </summary>
        public const int MaxFileLog = 5;

        /// <summary>
        /// Number of Log calls counted since this counter last reset; the reset happens only when
        /// the property is read more than an hour after the previous reset.
        /// </summary>
        public static int LogsPerHour
        {
            get { return LogsCounter.CounterValue; }
        }

        /// <summary>
        /// Like LogsPerHour, but it counts only Error and FatalError calls and has its own reset
        /// timer.
        /// </summary>
        public static int ErrorLogsPerHour
        {
            get { return ErrorsCounter.CounterValue; }
        }

        /// <summary>
        /// Read by every FileLog each time it opens a file; DefaultValue is only metadata, and the
        /// property starts false as any bool does.
        /// </summary>
        [DefaultValue(false)]
        public static bool NoTimeInFilename { get; set; }

        /// <summary>
        /// When set, each file sink writes to a single file named prefix.ext and never cuts it by
        /// day.
        /// </summary>
        [DefaultValue(false)]
        public static bool OneLogFile { get; set; }

		/// <summary>
		/// Case-insensitive parse, so "warning" gives Warning and a numeric string such as "5"
		/// gives Error; null or an unknown name falls back to Debug.
		/// </summary>
		public static LogLevel GetLogLevel(string logLv)
		{
			try
			{
                LogLevel level = (LogLevel)Enum.Parse(typeof(LogLevel), logLv, true);
				return level;
			}
			catch
			{
				return LogLevel.Debug;
			}
		}

        [Obsolete]
        public static void AddNewFileLog(string baseDirectory, string fileNamePrefix, string fileNameExt, bool isDayCut, string msgDelimiter, bool addUTFprefix, bool includeLogLevel, bool exceptionFullInfo, LogLevel minLevelOfLog, string timeFormat, int minLogInterval = 0)
        {
            AddNewFileLog((byte)LogIDType.Default, baseDirectory, fileNamePrefix, fileNameExt, isDayCut, msgDelimiter, addUTFprefix, includeLogLevel, exceptionFullInfo, minLevelOfLog, timeFormat, minLogInterval);
        }

        [Obsolete]
        public static void AddNewFileLog(byte logID, string baseDirectory, string fileNamePrefix, string fileNameExt, bool isDayCut, string msgDelimiter,
                                         bool addUTFprefix, bool includeLogLevel, bool exceptionFullInfo, LogLevel minLevelOfLog, string timeFormat, int minLogInterval = 0)
        {
            // IncludeLogLevel is already in the starting set, so passing includeLogLevel as false
            // leaves it on; OneLineLog is never set, so these file logs are multi-line.
            EFormatFlags formatFlags = EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel;

            if(isDayCut)
                formatFlags |= EFormatFlags.DayCutLogs;

            if (addUTFprefix)
                formatFlags |= EFormatFlags.AddUTFPrefix;

            if (includeLogLevel)
                formatFlags |= EFormatFlags.IncludeLogLevel;

            if (exceptionFullInfo)
                formatFlags |= EFormatFlags.ExceptionFullInfo;

            AddNewFileLog(logID, baseDirectory, fileNamePrefix, fileNameExt, minLevelOfLog, formatFlags, msgDelimiter, timeFormat, minLogInterval);
        }


        public static void AddNewFileLog(string baseDirectory, string fileNamePrefix, 
                                             string fileNameExt = "log", LogLevel minLevelOfLog = LogLevel.Debug,
                                            EFormatFlags formatFlags = EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel | EFormatFlags.ExceptionFullInfo | EFormatFlags.DayCutLogs, 
                                            string msgDelimiter = "----------------------------------", string timeFormat = "yyyy-MM-dd HH:mm:ss", int minLogInterval = 0)
        {
            AddNewFileLog((byte)LogIDType.Default, baseDirectory, fileNamePrefix, fileNameExt, minLevelOfLog, formatFlags, msgDelimiter, timeFormat, minLogInterval);
        }

        public static void AddNewFileLog(byte logID, string baseDirectory, string fileNamePrefix,
                                            string fileNameExt = "log", LogLevel minLevelOfLog = LogLevel.Debug,
                                            EFormatFlags formatFlags = EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel | EFormatFlags.ExceptionFullInfo | EFormatFlags.DayCutLogs,
                                            string msgDelimiter = "----------------------------------", string timeFormat = "yyyy-MM-dd HH:mm:ss", int minLogInterval = 0)
        {
            // Constructing a FileLog opens no file; the first record written does that.
            AddNewLog(logID, new FileLog(baseDirectory, fileNamePrefix, fileNameExt, minLevelOfLog,  formatFlags, msgDelimiter, timeFormat, minLogInterval));
        }

        [Obsolete]
        public static void AddNewDelegateLog(DMakeLog makeLogFn, string msgDelimiter, bool includeLogLevel, bool exceptionFullInfo, LogLevel minLevelOfLog, string timeFormat, int minLogInterval = 0)
        {
            AddNewDelegateLog((byte)LogIDType.Default, makeLogFn, msgDelimiter, includeLogLevel, exceptionFullInfo, minLevelOfLog, timeFormat, minLogInterval);
        }

        [Obsolete]
        public static void AddNewDelegateLog(byte logID, DMakeLog makeLogFn, string msgDelimiter, bool includeLogLevel, bool exceptionFullInfo, LogLevel minLevelOfLog, string timeFormat, int minLogInterval = 0)
        {
            // IncludeLogLevel starts set here too, and unlike the newer overloads OneLineLog and
            // tab replacement stay off, so records keep their line breaks.
            EFormatFlags formatFlags = EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel;
            if (includeLogLevel)
                formatFlags |= EFormatFlags.IncludeLogLevel;

            if (exceptionFullInfo)
                formatFlags |= EFormatFlags.ExceptionFullInfo;

            AddNewDelegateLog(logID, makeLogFn, minLevelOfLog, formatFlags, msgDelimiter, timeFormat, minLogInterval);
        }


        /// <summary>
        /// The defaults suit a callback that expects one line per record: newlines inside the
        /// message become tabs and no delimiter line is added, though the record still ends with
        /// CRLF.
        /// </summary>
        public static void AddNewDelegateLog(DMakeLog makeLogFn, LogLevel minLevelOfLog = LogLevel.Debug,
                                               EFormatFlags formatFlags = EFormatFlags.OneLineLog | EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel | EFormatFlags.ChangeMessageNewLinesToTABs, 
                                               string msgDelimiter = "", string timeFormat = "yyyy-MM-dd HH:mm:ss", int minLogInterval = 0)
        {
            AddNewDelegateLog((byte)LogIDType.Default, makeLogFn, minLevelOfLog, formatFlags, msgDelimiter, timeFormat, minLogInterval);
        }

        public static void AddNewDelegateLog(byte logID, DMakeLog makeLogFn, LogLevel minLevelOfLog = LogLevel.Debug,
                                                EFormatFlags formatFlags = EFormatFlags.OneLineLog | EFormatFlags.IncludeDateTime | EFormatFlags.IncludeLogLevel | EFormatFlags.ChangeMessageNewLinesToTABs,
                                                string msgDelimiter = "", string timeFormat = "yyyy-MM-dd HH:mm:ss", int minLogInterval = 0)
        {
            AddNewLog(logID, new DelegateLog(makeLogFn, minLevelOfLog, formatFlags, msgDelimiter, timeFormat, minLogInterval));
        }

        /// <summary>
        /// Creates the list for a log ID on first use. The check runs before adding and counts only
        /// FileLog entries: with five file sinks a sixth is still accepted, and once six exist any
        /// further sink, file or delegate, throws.
        /// </summary>
        static void AddNewLog(byte logId, LogBase logBase)
        {
            lock (Locker)
            {
                List<LogBase> list;
                if (!Store.TryGetValue(logId, out list))
                {
                    list = new List<LogBase>();
                    Store.Add(logId, list);
                }

                if (list.OfType<FileLog>().Count() > MaxFileLog)
                    throw new Exception("Too many log files");

                list.Add(logBase);
            }
        }

        /// <summary>
        /// Providers get every Log call before any sink filtering; null throws
        /// ArgumentNullException, and adding a provider already present does nothing.
        /// </summary>
        public static void AddLoggerProvider(ILoggerProvider loggerProvider)
        {
            Providers.Add(loggerProvider);
        }

        /// <summary>
        /// Returns false when the provider was not registered.
        /// </summary>
        public static bool RemoveLoggerProvider(ILoggerProvider loggerProvider)
        {
            return Providers.Remove(loggerProvider);
        }

		/// <summary>
		/// Only file sinks change; delegate sinks keep their level, and an unknown log ID is
		/// ignored. The new level applies to records logged after this returns.
		/// </summary>
		public static void ChangeAllFileLogLevel(byte logID, LogLevel newLogLevel)
		{
            lock (Locker)
            {
                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                foreach (FileLog logBase in list.OfType<FileLog>())
                    logBase.CurrLevel = newLogLevel;
            }
        }

		public static void ChangeAllFileLogLevel(LogLevel newLogLevel)
		{
			ChangeAllFileLogLevel((byte)LogIDType.Default, newLogLevel);
		}


        /// <summary>
        /// Overloads taking a log ID use interval ID 0, which means no throttling.
        /// </summary>
        public static void Log(byte logID, LogLevel level, string message)
        {
            Log(0, logID, level, message);
        }
        public static void Log(byte logID, LogLevel level, string message, byte[] buff)
        {
            Log(0, logID, level, message, buff);
        }
        public static void Log(byte logID, LogLevel level, string message, byte[] buff, int length)
        {
            Log(0, logID, level, message, buff, length);
        }
        public static void Log(byte logID, LogLevel level, string msgFormat, params object[] args)
        {
            Log(0, logID, level, msgFormat, args);
        }
        public static void Log(byte logID, LogLevel level, Exception ex)
        {
            Log(0, logID, level, ex);
        }
        public static void Log(byte logID, LogLevel level, Exception ex, string message)
        {
            Log(0, logID, level, ex, message);
        }




        /// <summary>
        /// The same calls, aimed at the Default log ID.
        /// </summary>
        public static void Log(LogLevel level, string message)
        {   
            Log(0, (byte)LogIDType.Default, level, message);
        }
        public static void Log(LogLevel level, string message, byte[] buff)
        {
            Log(0, (byte)LogIDType.Default, level, message, buff);
        }
        public static void Log(LogLevel level, string message, byte[] buff, int length)
        {
            Log(0, (byte)LogIDType.Default, level, message, buff, length);
        }
        public static void Log(LogLevel level, string msgFormat, params object[] args)
        {
            Log(0, (byte)LogIDType.Default, level, msgFormat, args);
        }
        public static void Log(LogLevel level, Exception ex)
        {
            Log(0, (byte)LogIDType.Default, level, ex);
        }
        public static void Log(LogLevel level, Exception ex, string message)
        {
            Log(0, (byte)LogIDType.Default, level, ex, message);
        }



        /// <summary>
        /// LogWMI overloads throttle by intervalID on the Default log ID: after a write, each sink
        /// skips later calls with the same intervalID until its MinLogInterval has passed. Interval
        /// IDs form one table for all callers, so two call sites using the same number throttle
        /// each other.
        /// </summary>
        public static void LogWMI(int intervalID, LogLevel level, string message)
        {
            Log(intervalID, (byte)LogIDType.Default, level, message);
        }

        public static void LogWMI(int intervalID, LogLevel level, string message, byte[] buff)
        {
            Log(intervalID, (byte)LogIDType.Default, level, message, buff);
        }

        public static void LogWMI(int intervalID, LogLevel level, string message, byte[] buff, int length)
        {
            Log(intervalID, (byte)LogIDType.Default, level, message, buff, length);
        }

        public static void LogWMI(int intervalID, LogLevel level, string msgFormat, params object[] args)
        {
            Log(intervalID, (byte)LogIDType.Default, level, msgFormat, args);
        }

        public static void LogWMI(int intervalID, LogLevel level, Exception ex)
        {
            Log(intervalID, (byte)LogIDType.Default, level, ex);
        }

        public static void LogWMI(int intervalID, LogLevel level, Exception ex, string message)
        {
            Log(intervalID, (byte)LogIDType.Default, level, ex, message);
        }

        #endregion
        #region Log private core =================================
        /// <summary>
        /// Copy-on-write set, read without taking Locker.
        /// </summary>
        static readonly ExternalProviders Providers = new ExternalProviders();

        /// <summary>
        /// Registered sinks per log ID; read and changed only under Locker.
        /// </summary>
        static readonly Dictionary<byte/*LogID*/, List<LogBase>> Store = new Dictionary<byte, List<LogBase>>();
        /// <summary>
        /// Time of the last successful write, in UTC, per interval ID; entries are added on first
        /// use and never removed.
        /// </summary>
        static readonly Dictionary<int/*IntervalID*/, DateTime/*LastPut*/> LogsTime = new Dictionary<int, DateTime>();
        /// <summary>
        /// Global lock: sink registration, level changes and sink writes all run under it, so sinks
        /// write one record at a time.
        /// </summary>
        static readonly object Locker = new object();

        static void Log(int intervalID, byte logID, LogLevel level, string message)
        {
            // Providers run outside the lock and before any level or interval check, and they are
            // called even for log IDs with no sinks.
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, message);
            }

	        lock (Locker)
	        {
	            // Counted before the sink lookup, so calls for unregistered log IDs and records
	            // later filtered out still count.
	            CalcStatistic(level);

	            List<LogBase> list;
	            if (!Store.TryGetValue(logID, out list))
	                return;

	            // With intervalID 0, lastLogTime stays DateTime.MinValue, so UtcNow minus it
	            // exceeds any MinLogInterval. A failed TryGetValue also yields default(DateTime),
	            // which is MinValue.
	            DateTime lastLogTime = DateTime.MinValue;
	            if (intervalID != 0)
	            {
	                if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
	                    LogsTime.Add(intervalID, lastLogTime);
	            }

	            // Every sink compares against the same lastLogTime read above. Example: sinks with
	            // intervals of 0 s and 60 s and a write 10 s ago, so the first writes and
	            // refreshes the time while the second skips.
	            foreach (var log in list)
	            {
	                // True means this sink wrote the record; a write by any sink refreshes the
	                // interval's time.
	                if (log.Log(lastLogTime, level, message))
	                    LogsTime[intervalID] = DateTime.UtcNow;
	            }
	        }
        }

        /// <summary>
        /// Same flow as the plain message overload; each sink appends a hex dump of the whole
        /// buffer.
        /// </summary>
        static void Log(int intervalID, byte logID, LogLevel level, string message, byte[] buff)
        {
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, message, buff);
            }

            lock (Locker)
            {
                CalcStatistic(level);

                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                DateTime lastLogTime = DateTime.MinValue;
                if (intervalID != 0)
                {
                    if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
                    {
                        lastLogTime = DateTime.MinValue;
                        LogsTime.Add(intervalID, lastLogTime);
                    }
                }

                foreach (var log in list)
                {
                    if (log.Log(lastLogTime, level, message, buff))
                        LogsTime[intervalID] = DateTime.UtcNow;
                }    
            }
        }

        /// <summary>
        /// Only the first length bytes of buff are dumped; a length beyond the buffer makes the
        /// sink's write fail and return false.
        /// </summary>
        static void Log(int intervalID, byte logID, LogLevel level, string message, byte[] buff, int length)
        {
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, message, buff, length);
            }

            lock (Locker)
            {
                CalcStatistic(level);

                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                DateTime lastLogTime = DateTime.MinValue;
                if (intervalID != 0)
                {
                    if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
                    {
                        lastLogTime = DateTime.MinValue;
                        LogsTime.Add(intervalID, lastLogTime);
                    }
                }

                foreach (var log in list)
                {
                    if (log.Log(lastLogTime, level, message, buff, length))
                        LogsTime[intervalID] = DateTime.UtcNow;
                }    
            }
        }

        /// <summary>
        /// Each sink formats the message only after its own checks pass, so a filtered record never
        /// calls String.Format; providers receive the raw format and arguments.
        /// </summary>
        static void Log(int intervalID, byte logID, LogLevel level, string msgFormat, params object[] args)
        {
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, msgFormat, args);
            }

            lock (Locker)
            {
                CalcStatistic(level);

                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                DateTime lastLogTime = DateTime.MinValue;
                if (intervalID != 0)
                {
                    if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
                    {
                        lastLogTime = DateTime.MinValue;
                        LogsTime.Add(intervalID, lastLogTime);
                    }
                }

                foreach (var log in list)
                {
                    if (log.Log(lastLogTime, level, msgFormat, args))
                        LogsTime[intervalID] = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Sinks return false for a null exception, so such a call never refreshes the interval
        /// time.
        /// </summary>
        static void Log(int intervalID, byte logID, LogLevel level, Exception ex)
        {
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, ex);
            }

            lock (Locker)
            {
                CalcStatistic(level);

                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                DateTime lastLogTime = DateTime.MinValue;
                if (intervalID != 0)
                {
                    if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
                    {
                        lastLogTime = DateTime.MinValue;
                        LogsTime.Add(intervalID, lastLogTime);
                    }
                }

                foreach (var log in list)
                {
                    if (log.Log(lastLogTime, level, ex))
                        LogsTime[intervalID] = DateTime.UtcNow;
                }    
            }
        }

        /// <summary>
        /// Same as the exception overload, except the sink's emptiness check applies to message, so
        /// an empty message is skipped.
        /// </summary>
        static void Log(int intervalID, byte logID, LogLevel level, Exception ex, string message)
        {
            foreach (var provider in Providers.GetProviders())
            {
                provider.Log(intervalID, logID, level, ex, message);
            }

            lock (Locker)
            {
                CalcStatistic(level);

                List<LogBase> list;
                if (!Store.TryGetValue(logID, out list))
                    return;

                DateTime lastLogTime = DateTime.MinValue;
                if (intervalID != 0)
                {
                    if (!LogsTime.TryGetValue(intervalID, out lastLogTime))
                    {
                        lastLogTime = DateTime.MinValue;
                        LogsTime.Add(intervalID, lastLogTime);
                    }
                }

                foreach (var log in list)
                {
                    if (log.Log(lastLogTime, level, ex, message))
                        LogsTime[intervalID] = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Both counters are incremented only through CalcStatistic, which runs inside Locker.
        /// </summary>
        static HourCounter LogsCounter = new HourCounter();
        static HourCounter ErrorsCounter = new HourCounter();
        /// <summary>
        /// Every call counts once; Error and FatalError also count as errors.
        /// </summary>
        static void CalcStatistic(LogLevel level)
        {
            LogsCounter.Increment();
            if(level == LogLevel.Error || level == LogLevel.FatalError)
                ErrorsCounter.Increment();
        }
        #endregion
        #region Hex functions ====================================
        /// <summary>
        /// Per-byte format used by GetHex: two uppercase hex digits and a space.
        /// </summary>
        public const string HexFormat = "{0:X2} ";
        public const string HexPrefix = "HEX: ";


        public static string GetHex(byte[] buff)
        {
            return GetHex(buff, buff.Length);
        }

        /// <summary>
        /// Example: {0x0A, 0xFF} with length 2 gives "HEX: 0A FF ". length must not exceed
        /// buff.Length or the loop throws; the initial capacity is only a sizing hint.
        /// </summary>
        public static string GetHex(byte[] buff, int length)
        {
            StringBuilder hex = new StringBuilder(length + 5);
            hex.Append(HexPrefix);
            for (int i = 0; i < length; i++)
            {
                hex.AppendFormat(HexFormat, buff[i]);
            }
            return hex.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Stopwatch on the Windows performance counter that reports elapsed time in microseconds;
    /// StartTick is 0 until Start is called.
    /// </summary>
    class TimeCounter
    {
        const double cStepsInSecond = 1000000; //microseconds
        long StartTick;
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        public void Start()
        {
            QueryPerformanceCounter(out StartTick);
        }

        /// <summary>
        /// Divides elapsed ticks by ticks per microsecond: with a frequency of 10,000,000 and
        /// 25,000 ticks elapsed, 25,000 / 10 gives 2,500 microseconds.
        /// </summary>
        public double GetElapsedTime()
        {
            long NowTick;
            QueryPerformanceCounter(out NowTick);

            long Delta = NowTick - StartTick;

            long Freq;
            QueryPerformanceFrequency(out Freq);
            double Res = Delta / (Freq / cStepsInSecond);
            return Res;
        }

        /// <summary>
        /// Chooses the unit by size: the 2,500 microsecond example prints as 2.5 ms, and values of
        /// a million or more print in seconds.
        /// </summary>
        public override string ToString()
        {
            double Val = GetElapsedTime();
            if (Val < 1000)
                return Val.ToString() + " us";
            if (Val < 1000000)
                return (Val / 1000.0).ToString() + " ms";
            return (Val / 1000000.0).ToString() + " s";
        }
    }

    /// <summary>
    /// Hourly counter whose count resets only when CounterValue is read at least an hour
    /// (3,600,000,000 microseconds) after the timer last started.
    /// </summary>
    class HourCounter
    {
        TimeCounter Timer = new TimeCounter();
        int m_CounterValue;
        
        public int CounterValue
        {
            get
            {
                if (Timer.GetElapsedTime() < 3600.0 * 1000 * 1000)
                    return m_CounterValue;
                // Restarting the timer and zeroing the count opens a new window; increments made
                // since the last read are dropped at this point.
                Timer.Start();
                m_CounterValue = 0;
                return 0;
            }
        }

        /// <summary>
        /// Has no lock of its own; Logs calls it only while holding its global lock.
        /// </summary>
        public void Increment()
        {
            m_CounterValue++;
        }
    }

    /// <summary>
    /// Copy-on-write provider set: Add and Remove build a new HashSet and swap the field under
    /// Locker, so a foreach over a set returned earlier keeps iterating that old set undisturbed.
    /// </summary>
    class ExternalProviders
    {
        private readonly object Locker = new object();
        private HashSet<ILoggerProvider> Providers = new HashSet<ILoggerProvider>();

        /// <summary>
        /// Returns the current set without locking; a later Add or Remove replaces the field
        /// instead of changing this set.
        /// </summary>
        public IEnumerable<ILoggerProvider> GetProviders()
        {
            return Providers;
        }

        public void Add(ILoggerProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            lock (Locker)
            {
                if (Providers.Contains(provider))
                    return;

                Providers = new HashSet<ILoggerProvider>(Providers) {provider};
            }
        }

        public bool Remove(ILoggerProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            lock (Locker)
            {
                if (!Providers.Contains(provider))
                    return false;

                // The copy is made before removing so that the set handed out by GetProviders is
                // never changed.
                Providers = new HashSet<ILoggerProvider>(Providers);
                return Providers.Remove(provider);
            }
        }
    }
}
