/*
 * Static file logger that also forwards entries to an optional message manager. Every Log overload
 * drops entries below the global Level and builds its text in shared StringBuilders under one
 * lock. It sends the message body to Diagnostic modules when a manager is set, then appends a
 * header, the body and a delimiter to a per-day file, which CheckForNew reopens when the local
 * date changes. Errors inside the lock are swallowed with a short beep, so callers never see
 * logging failures. LogBridge exposes the same calls through ILogBase by casting levels
 * numerically.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using Torlafen.Log;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Log Manager
    /// </summary>
    public class LogMgr
    {
        /// <summary>
        /// Log levels
        /// </summary>
        public enum LogLevel : byte
        {
            /// <summary>
            /// Order matters: every Log overload discards a level that compares below Level.
            /// </summary>
            Trace        = 0,
            Debug        = 1,
            Information  = 2,
            Event        = 3,
            Warning      = 4,
            Error        = 5,
            FatalError   = 6,
        }
        /// <summary>
        /// With the default Debug, only Trace entries are dropped. This is read without the lock,
        /// so a change applies from the next call. LogBridge maps Torlafen.Log.LogLevel onto these
        /// values by number, not by name.
        /// </summary>
        public static LogLevel Level = LogLevel.Debug;
        /// <summary>
        /// Blokada dostępu
        /// </summary>
        private static Object Locker = new Object();
        /// <summary>
        /// Opened by SetDirectory or by the first write; every entry goes through this one writer.
        /// </summary>
        private static StreamWriter LogFile = null;
        /// <summary>
        /// Time of the last write; MinValue makes the first write open a file.
        /// </summary>
        private static DateTime LogTime = DateTime.MinValue;
        /// <summary>
        /// The default folder is Log under the application base directory; paths are joined with a
        /// backslash.
        /// </summary>
        private static string DirName = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
        private static string MessageDelimeter = "-----------------------------------------------------------"; // Znacznik końca komunikatu
        /// <summary>
        /// String przechowujący komunikat do zapisu w logu
        /// </summary>
        private static StringBuilder LogString = new StringBuilder();
        /// <summary>
        /// Holds only the message body, which is what the message manager receives, while LogString
        /// holds the full file entry. Both are reused between calls, so they are touched only
        /// inside Locker.
        /// </summary>
        private static StringBuilder MessageString = new StringBuilder();
        /// <summary>
        /// Null means entries go only to the file.
        /// </summary>
        private static IMsgManager MsgManager = null;

        /// <summary>
        /// Ustawia katalog logu i otwiera w nim plik
        /// </summary>
        /// <param name="dir"></param>
        public static void SetDirectory(string dir)
        {
            // CreateFile closes any open file and opens today's file in the new folder, creating
            // the folder if needed. This method has no catch, so a failure here reaches the
            // caller.
            DirName = dir;
            lock (Locker)
            {
                CreateFile();
            }
        }

        /// <summary>
        /// Podłączenie menedżera wiadomości
        /// </summary>
        /// <param name="msgManager"></param>
        public static void SetMsgMgr(IMsgManager msgManager)
        {
            // Assigned without the lock; passing null stops forwarding.
            MsgManager = msgManager;
        }

        /// <summary>
        /// Wypisanie i wysyłka wiadomości 
        /// </summary>
        /// <param name="level">Poziom komunikatu logu</param>
        /// <param name="message">Wiadomość</param>
        public static void Log(LogLevel level, string message)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if (message.Length == 0)
                return;

            // message must be non-null, because its Length is read before the try. The lock
            // serialises use of the shared builders and writer across threads.
            lock (Locker)
            {
                // Any exception from the manager, formatting or file I/O is swallowed after a 50
                // ms beep at 3000 Hz, and the entry is lost.
                try
                {
                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log, new object[] { DateTime.Now, level, message });

                    // Tworzenie komunikatu do log-a
                    LogString.Remove(0, LogString.Length);
                    // This overload forwards the raw message before formatting, while the others
                    // forward after building MessageString. Each entry is a header line with local
                    // time to the second and the level name (e.g. Warning), then the message, then
                    // the delimiter, each ended by CRLF.
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.AppendFormat("{0}\r\n", message);
                    // An empty delimiter would leave out the separator line.
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Must run before the write so the entry lands in the file for today's date;
                    // Flush pushes each entry to disk at once.
                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        /// <summary>
        /// Do wypisania z tablicą bajtów
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        /// <param name="buff"></param>
        public static void Log(LogLevel level, string message, byte[] buff)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if (message.Length == 0)
                return;

            // buff must be non-null; otherwise the foreach throws inside the try and the entry is
            // lost.
            lock (Locker)
            {
                // Tworzenie komunikatu do log-a
                try
                {
                    LogString.Remove(0, LogString.Length);
                    MessageString.Remove(0, MessageString.Length);
                    MessageString.Append(message);
                    MessageString.Append("\r\n");
                    MessageString.AppendFormat("HEX: ");
                    // Each byte becomes two uppercase hex digits and a space, e.g. bytes 10 and
                    // 255 give "HEX: 0A FF ".
                    foreach (byte b in buff)
                        MessageString.AppendFormat("{0:X2} ", b);
                    MessageString.Append("\r\n");
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.Append(MessageString.ToString());
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log,
                            new object[] { DateTime.Now, level, MessageString.ToString() });

                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        
        /// <summary>
        /// Do wypisania z tablicą bajtów z podaniem jej rozmiaru
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        /// <param name="buff"></param>
        /// <param name="length"></param>
        public static void Log(LogLevel level, string message, byte[] buff, int length)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if (message.Length == 0)
                return;

            // Dumps only the first length bytes. A length beyond buff throws inside the try and
            // nothing is written, while zero or a negative length leaves the HEX line empty.
            lock (Locker)
            {
                // Tworzenie komunikatu do log-a
                try
                {
                    LogString.Remove(0, LogString.Length);
                    MessageString.Remove(0, MessageString.Length);
                    MessageString.Append(message);
                    MessageString.Append("\r\n");
                    MessageString.AppendFormat("HEX: ");
                    for( int i = 0; i < length; i++)
                        MessageString.AppendFormat("{0:X2} ", buff[i]);
                    MessageString.Append("\r\n");
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.Append(MessageString.ToString());
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log,
                            new object[] { DateTime.Now, level, MessageString.ToString() });

                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        /// <summary>
        /// Dodaje w postaci ciagu formatującego
        /// </summary>
        /// <param name="level"></param>
        /// <param name="msgFormat"></param>
        /// <param name="args"></param>
        public static void Log(LogLevel level, string msgFormat, params object[] args)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if (msgFormat.Length == 0)
                return;

            // Calls with only a message, or a message and a byte array, bind to the string and
            // byte[] overloads, so this one handles format strings with arguments.
            lock (Locker)
            {
                // Tworzenie komunikatu do log-a
                try
                {

                    LogString.Remove(0, LogString.Length);
                    MessageString.Remove(0, MessageString.Length);
                    // Braces that do not match args throw FormatException, which the catch turns
                    // into a beep with nothing logged; literal braces must be doubled.
                    MessageString.AppendFormat(msgFormat, args);
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.AppendFormat("{0}\r\n", MessageString.ToString());
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log,
                            new object[] { DateTime.Now, level, MessageString.ToString() });

                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        /// <summary>
        /// Do wypisania logu z wyjątkiem
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exp"></param>
        public static void Log(LogLevel level, Exception exp)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if(exp == null)
                return;

            // The body lists the exception message, its TargetSite and its stack trace, one
            // labelled line each.
            lock (Locker)
            {
                // Tworzenie komunikatu do log-a
                try
                {

                    LogString.Remove(0, LogString.Length);
                    MessageString.Remove(0, MessageString.Length);
                    MessageString.AppendFormat("Exception: {0}\r\n", exp.Message);
                    MessageString.AppendFormat("Source   : {0}\r\n", exp.TargetSite.ToString());
                    MessageString.AppendFormat("Trace    :\r\n{0}", exp.StackTrace);
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.AppendFormat("{0}\r\n", MessageString.ToString());
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log,
                            new object[] { DateTime.Now, level, MessageString.ToString() });

                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        /// <summary>
        /// Wypisanie z wyjątkiem i czytelną wiadomością
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exp"></param>
        /// <param name="message"></param>
        public static void Log(LogLevel level, Exception exp, string message)
        {
            // Wyjście gdy komunikat nie ma poziomu
            if (level < Level)
                return;
            // Wyjście gdy pusta wiadomość
            if (message.Length == 0 && exp == null)
                return;

            // message must be non-null even when exp is given, since its Length is read first; the
            // entry is skipped only when message is empty and exp is null.
            lock (Locker)
            {
                // Tworzenie komunikatu do log-a
                try
                {

                    LogString.Remove(0, LogString.Length);
                    MessageString.Remove(0, MessageString.Length);
                    if (exp != null)
                    {
                        MessageString.AppendFormat("Exception: {0}\r\n", exp.Message);
                        MessageString.AppendFormat("Source   : {0}\r\n", exp.TargetSite.ToString());
                        MessageString.AppendFormat("Trace    :\r\n{0}\r\n", exp.StackTrace);
                    }
                    // The Message line is always written, even when message is empty.
                    MessageString.AppendFormat("Message  : {0}", message);
                    LogString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    LogString.Append(" ");
                    LogString.Append(level.ToString());
                    LogString.Append("\r\n");
                    LogString.AppendFormat("{0}\r\n", MessageString.ToString());
                    if (MessageDelimeter.Length > 0)
                        LogString.AppendFormat("{0}\r\n", MessageDelimeter);

                    // Wysyłanie do klienta
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.Diagnostic, Msg.Log, 
                            new object[] {DateTime.Now, level, MessageString.ToString()});

                    CheckForNew();
                    LogFile.Write(LogString.ToString());
                    LogFile.Flush();
                }
                catch
                {
                    Console.Beep(3000, 50);
                    return;
                }
            }
        }

        /// <summary>
        /// Sprawdzenie dnia - jak się zmieni to nowy plik
        /// </summary>
        private static void CheckForNew()
        {
            // Runs under the caller's lock. Because local dates are compared, the first write
            // after midnight closes the old file and opens one named for the new day; LogTime then
            // records this write.
            if (LogTime.Date != DateTime.Now.Date || LogFile == null)
            {
                CreateFile();
            }
            LogTime = DateTime.Now;
        }

        /// <summary>
        /// Otwarcie lub utworzenie pliku
        /// </summary>
        private static void CreateFile()
        {
            // Closes the previous writer before the new one is opened.
            if (LogFile != null)
                LogFile.Close();

            if( !Directory.Exists(DirName) )
                Directory.CreateDirectory(DirName);
            // Append mode keeps earlier entries when the process restarts on the same day; the
            // file name carries the local date as yyyy.MM.dd.
            LogFile = new StreamWriter(DirName + "\\TorlafenSrvLog_" + DateTime.Now.ToString("yyyy.MM.dd")+ ".txt", true);
        }
    }

    /// <summary>
    /// Klasa do przekazywania informacji na temat logu
    /// </summary>
    public class LogBridge: ILogBase
    {
        /// <summary>
        /// Single shared instance, created on first request; it holds no state of its own.
        /// </summary>
        static LogBridge Log = null;
        public static LogBridge GetLogObject()
        {
            if (Log == null)
                Log = new LogBridge();
            return Log;
        }

        /// <summary>
        /// Reads LogMgr.Level cast by number. The setter ignores its value, so the level changes
        /// only through LogMgr.Level.
        /// </summary>
        public Torlafen.Log.LogLevel CurrentLogLevel
        {
            get
            {
                return (Torlafen.Log.LogLevel)LogMgr.Level;
            }
            set
            {
            }
        }

        #region ILogBase Members

        /// <summary>
        /// Each ILogBase method casts the level by number, forwards to the matching LogMgr
        /// overload, and returns true whether the entry was written, filtered or lost.
        /// </summary>
        bool ILogBase.Log(Torlafen.Log.LogLevel level, Exception exp, string message)
        {
            LogMgr.Log((LogMgr.LogLevel)level, exp, message);
            return true;
        }

        bool ILogBase.Log(Torlafen.Log.LogLevel level, Exception exp)
        {
            LogMgr.Log((LogMgr.LogLevel)level, exp);
            return true;
        }

        bool ILogBase.Log(Torlafen.Log.LogLevel level, string msgFormat, params object[] args)
        {
            LogMgr.Log((LogMgr.LogLevel)level, msgFormat, args);
            return true;
        }

        /// <summary>
        /// Dumps the whole buffer.
        /// </summary>
        bool ILogBase.Log(Torlafen.Log.LogLevel level, string message, byte[] buff)
        {
            LogMgr.Log((LogMgr.LogLevel)level, message, buff);
            return true;
        }

        bool ILogBase.Log(Torlafen.Log.LogLevel level, string message)
        {
            LogMgr.Log((LogMgr.LogLevel)level, message);
            return true;
        }
    

        #endregion
    }
}
