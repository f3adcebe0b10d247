using System;
using System.Diagnostics;

namespace BradeZaUpdate
{
    public static class EventLogger
    {
        /// <summary>
        /// Writes an error entry to the Windows Application event log; if that fails, the exception
        /// text goes to the file log instead, so the failure is not lost.
        /// </summary>
        public static void LogError(string msg)
        {
            try
            {
                using var ev = new EventLog("Application");
                ev.Source = "Application";
                ev.WriteEntry(msg, EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().LogError(ex.ToString());
            }
        }
    }
}
