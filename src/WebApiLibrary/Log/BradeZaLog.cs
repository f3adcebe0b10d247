/*
 * Forwards log records to a delegate the host assigns to LogFunc; while it is null, records are
 * dropped. Log is internal, so only library code writes records.
 */
namespace WebApiLibrary.Log
{
    public class BradeZaLog
    {
        private static readonly BradeZaLog instance = new BradeZaLog();

        public LogFunc LogFunc { get; set; }

        static BradeZaLog()
        {
        }

        private BradeZaLog()
        {
        }

        public static BradeZaLog Instance
        {
            get
            {
                return instance;
            }
        }

        internal void Log(ILogRecord rec)
        {
            if (LogFunc != null)
                LogFunc(rec);
        }
    }
}
