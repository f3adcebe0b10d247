/*
 * Common core of every sink. Each public Log overload checks interval, level and emptiness and may
 * turn line breaks into tabs. Then, under a per-sink lock, it clears the shared LogString buffer,
 * writes the header, message parts and trailer, and hands the finished record to the subclass
 * through PushLog. Any exception raised while building or pushing is caught and reported as false,
 * and true tells Logs the record was written so it can refresh the interval time. Subclasses set
 * TimeFormat, MessageDelimiter, FormatFlags, MinLogInterval and, where they need it,
 * ElementsDelimiter in their constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace FentaTo.Log
{
    abstract class LogBase
    {
        /// <summary>
        /// Minimum level written; public so that Logs.ChangeAllFileLogLevel can change it at run
        /// time.
        /// </summary>
        public Logs.LogLevel CurrLevel;

        protected string TimeFormat;
        protected string MessageDelimiter;

        /// <summary>
        /// Reused for every record, so building it must stay inside Locker; AddLogFirstElements
        /// clears it first.
        /// </summary>
        protected readonly StringBuilder LogString = new StringBuilder();
        private readonly object Locker = new object();

        protected TimeSpan MinLogInterval;

        protected Logs.EFormatFlags FormatFlags;

        protected string ElementsDelimiter;


        protected abstract void PushLog();

        /// <summary>
        /// True only when all bits of formatFlag are set; a zero flag always yields true.
        /// </summary>
        protected bool IsFormatSet(Logs.EFormatFlags formatFlag)
        {
            return ((FormatFlags & formatFlag) == formatFlag);
        }

        /// <summary>
        /// Example: with MinLogInterval at 30 s and a last write 10 s ago, 20 s &lt; 30 s, so the
        /// record is skipped. A null message throws here, outside the try block, and the exception
        /// reaches the caller.
        /// </summary>
        protected virtual bool  InputConditionsAreMet(DateTime lastLogTime, Logs.LogLevel level, string message)
        {
            if (DateTime.UtcNow - lastLogTime < MinLogInterval)
                return false;

            if (level < CurrLevel)
                return false; // nie rejestruj komunikatow nizszego priorytetu
            
            if (message.Length == 0)
                return false; // nie przetwarzaj pustych komunikatow
            
            return true;
        }

                
        /// <summary>
        /// CRLF is replaced first so it becomes one tab, not two: "a\r\nb\nc" becomes "a\tb\tc".
        /// </summary>
        void PrepareLogMessage(ref string message)
        {
            if(IsFormatSet(Logs.EFormatFlags.ChangeMessageNewLinesToTABs))
                message = message.Replace("\r\n", "\t").Replace("\n", "\t").Replace("\r", "\t");
        }

        /// <summary>
        /// Each optional header part ends in a space, and ElementsDelimiter follows only when the
        /// level or thread ID is shown. Example for a multi-line file log with date and level: the
        /// time, a space, "Warning", a space, CRLF, then the message.
        /// </summary>
        protected virtual void AddLogFirstElements(Logs.LogLevel level)
        {
            LogString.Remove(0, LogString.Length);
            if (IsFormatSet(Logs.EFormatFlags.IncludeDateTime))
            {
                LogString.Append(DateTime.Now.ToString(TimeFormat));
                LogString.Append(" ");
            }

            if (IsFormatSet(Logs.EFormatFlags.IncludeLogLevel))
            {
                LogString.Append(level.ToString());
                LogString.Append(" ");
            }

            if (IsFormatSet(Logs.EFormatFlags.IncludeThreadID))
            {
                LogString.Append("[TH" + Thread.CurrentThread.ManagedThreadId.ToString() + "]");
                LogString.Append(" ");
            }

            if (IsFormatSet(Logs.EFormatFlags.IncludeLogLevel) || IsFormatSet(Logs.EFormatFlags.IncludeThreadID))
            {
                LogString.Append(ElementsDelimiter);
            }
        }

        /// <summary>
        /// The delimiter line, if any, then CRLF, so every record ends with a line break.
        /// </summary>
        void AddLogEndElements()
        {
            if (MessageDelimiter.Length > 0)
                LogString.AppendFormat("{0}", MessageDelimiter);
            LogString.AppendFormat("\r\n");
        }

        public bool Log(DateTime lastLogTime, Logs.LogLevel level, string message)
        {
            if (!InputConditionsAreMet(lastLogTime, level, message))
                return false;
            
            PrepareLogMessage(ref message);

            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);
                    LogString.AppendFormat("{0}{1}", message, ElementsDelimiter);
                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// A null buff throws inside the try, so the call returns false.
        /// </summary>
        public bool Log(DateTime lastLogTime, Logs.LogLevel level, string message, byte[] buff)
        {
            if (!InputConditionsAreMet(lastLogTime, level, message))
                return false;

            PrepareLogMessage(ref message);
             
            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);
                    LogString.Append(message);
                    LogString.Append(ElementsDelimiter);

                    LogString.AppendFormat("HEX: ");
                    foreach (byte b in buff)
                    {
                        LogString.AppendFormat("{0:X2} ", b);
                    }
                    LogString.Append(ElementsDelimiter);

                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch 
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Dumps the first length bytes; a length beyond buff.Length throws and the call returns
        /// false.
        /// </summary>
        public bool Log(DateTime lastLogTime, Logs.LogLevel level, string message, byte[] buff, int length)
        {
            if (!InputConditionsAreMet(lastLogTime, level, message))
                return false;

            PrepareLogMessage(ref message);
             
            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);
                    LogString.Append(message);
                    LogString.Append(ElementsDelimiter);

                    LogString.AppendFormat("HEX: ");
                    for (int i = 0; i < length; i++)
                    {
                        LogString.AppendFormat("{0:X2} ", buff[i]);
                    }
                    LogString.Append(ElementsDelimiter);

                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The check sees the format string, not the formatted result, and String.Format runs
        /// outside the try, so a malformed format or missing arguments throw to the caller.
        /// </summary>
        public bool Log(DateTime lastLogTime, Logs.LogLevel level, string msgFormat, params object[] args)
        {
            if (!InputConditionsAreMet(lastLogTime, level, msgFormat))
                return false;

            string message = String.Format(msgFormat, args);

            PrepareLogMessage(ref message);

            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);
                    LogString.Append(message);
                    LogString.Append(ElementsDelimiter);
                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool Log(DateTime lastLogTime, Logs.LogLevel level, Exception ex)
        {
            // The literal "EX" keeps the emptiness check from rejecting the call, so only interval
            // and level decide; a null exception is rejected just after.
            if (!InputConditionsAreMet(lastLogTime, level, "EX"))
                return false;

            if (ex == null)
                return false;

            StringBuilder formatException = new StringBuilder(512);

            formatException.AppendFormat("Exception: {0}\r\n", ex.Message);
            // With ExceptionFullInfo, the target method and the stack trace follow on their own
            // lines.
            if (IsFormatSet(Logs.EFormatFlags.ExceptionFullInfo))
            {
                formatException.AppendFormat("Source   : {0}\r\n", ex.TargetSite);
                formatException.AppendFormat("Trace    :\r\n{0}", ex.StackTrace);
            }
            string message = formatException.ToString();

            PrepareLogMessage(ref message);

            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);
                    
                    LogString.AppendFormat("{0}{1}", message, ElementsDelimiter);

                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool Log(DateTime lastLogTime, Logs.LogLevel level, Exception ex, string message)
        {
            // Here the emptiness check applies to message, so an empty message skips the record
            // even when an exception is given.
            if (!InputConditionsAreMet(lastLogTime, level, message))
                return false;

            if (ex == null)
                return false;

            StringBuilder formatException = new StringBuilder(512);

            formatException.AppendFormat("Exception: {0}\r\n", ex.Message);
            if (IsFormatSet(Logs.EFormatFlags.ExceptionFullInfo))
            {
                formatException.AppendFormat("Source   : {0}\r\n", ex.TargetSite);
                formatException.AppendFormat("Trace    :\r\n{0}", ex.StackTrace);
            }
            string exStr = formatException.ToString();

            // Only the exception text gets tab replacement; message is appended as given.
            PrepareLogMessage(ref exStr);

            lock (Locker)
            {
                try
                {
                    AddLogFirstElements(level);

                    LogString.AppendFormat("{0}{1}", exStr, ElementsDelimiter);
                    LogString.AppendFormat("Message  : {0}{1}", message, ElementsDelimiter);
                    
                    AddLogEndElements();
                    PushLog();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

    }
}
