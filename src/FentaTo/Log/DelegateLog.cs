/*
 * Sink that passes each finished record, built by LogBase, to a caller-supplied callback as one
 * string.
 */
using System;

namespace FentaTo.Log
{
    class DelegateLog : LogBase
    {
        Logs.DMakeLog MakeLogFn;

        public DelegateLog(Logs.DMakeLog makeLogFn, Logs.LogLevel minLevelOfLog, Logs.EFormatFlags formatFlags, string msgDelimiter, string timeFormat, int minLogInterval)
        {
            TimeFormat = ((timeFormat == "") ? "yyyy-MM-dd HH:mm:ss" : timeFormat);
            CurrLevel = minLevelOfLog;
            MakeLogFn = makeLogFn;
            MessageDelimiter = msgDelimiter;
            FormatFlags = formatFlags;
            MinLogInterval = TimeSpan.FromSeconds(minLogInterval);
        }


        protected override void PushLog()
        {
            // With no callback the record is built and then dropped, and LogBase.Log still reports
            // it as written.
            if(MakeLogFn != null)
                MakeLogFn(LogString.ToString());
        }

    }
}
