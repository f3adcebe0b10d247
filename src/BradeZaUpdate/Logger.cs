using System;
using System.IO;

namespace BradeZaUpdate
{
    public class Logger
    {
        private static Logger Instance;

        /// <summary>
        /// Lazy singleton without locking; two threads calling this first at once could each create
        /// an instance.
        /// </summary>
        public static Logger GetInstance()
        {
            return Instance ?? (Instance = new Logger());
        }

        private readonly object Locker = new object();
        private string Path;

        private Logger()
        {
        }

        /// <summary>
        /// Must be called before logging; until then Path is null, the StreamWriter throws and
        /// every message is silently dropped.
        /// </summary>
        public void Initialize(string logPath)
        {
            Path = logPath;
            LogInfo("Logger initialized");
        }

        public void LogError(string msg)
        {
            Log("ERROR", msg);
        }

        public void LogInfo(string msg)
        {
            Log("INFO", msg);
        }

        /// <summary>
        /// The lock serialises appends from threads sharing this instance. Each call opens, appends
        /// one line and closes the file, so nothing stays open between writes. Failures are
        /// swallowed so logging never throws.
        /// </summary>
        private void Log(string logLevel, string msg)
        {
            lock (Locker)
            {
                try
                {
                    using var log = new StreamWriter(Path, true);
                    log.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, logLevel, msg);
                }
                catch
                {
                }
            }
        }
    }
}
