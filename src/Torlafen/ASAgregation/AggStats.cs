/*
 * Appends one line per recorded duration to a text file named after the instance inside the given
 * log directory. Start must be called before Add has any effect. Stop or Dispose closes the file,
 * after which Add does nothing until Start reopens it. Errors while opening or closing go to the
 * optional logger, and write errors are dropped.
 */
using System;
using System.IO;

namespace Torlafen.ASAgregation
{
	public class AggStats : IDisposable
	{
		StreamWriter  mWriter = null;
		FileStream    mStream = null;
        string        mName   = "Unknown";
        string        mLogDir = "Log";
        Torlafen.Log.ILogBase mLog = null;

        object        mLock = new object();

        public AggStats(string logDir, string name, Torlafen.Log.ILogBase log)
        {
            mName   = name;
            mLogDir = logDir;
            mLog    = log;
        }

        public void Start()
        {
            try
            {
                // The path joins the directory and the name with a backslash and adds the .lsw
                // extension; Append mode keeps lines from earlier runs.
                string name = String.Format("{0}\\{1}.lsw", mLogDir, mName);
                mStream = new FileStream(name, FileMode.Append, FileAccess.Write);
                mWriter = new StreamWriter(mStream);
            }
            catch(Exception ex)
            {
                if (mLog != null) mLog.Log(Torlafen.Log.LogLevel.Error, ex);
                mWriter = null;
                mStream = null;
            }
        }

        public void Stop()
        {
            try
            {
                if (mWriter != null) mWriter.Close();
                if (mStream != null) mStream.Close();

                mWriter = null;
                mStream = null;
            }
            catch(Exception ex)
            {
                if (mLog != null) mLog.Log(Torlafen.Log.LogLevel.Error, ex);
            }
        }

        public void Dispose()
        {
            Stop();
        }

        public void Add(TimeSpan res)
        {
            try
            {
                if (mWriter == null) return;
                // Each line is the local time, a tab, then the total seconds with three decimals
                // right-aligned in eight characters, so 1.5 seconds becomes "   1.500".
                string msg = string.Format("{0}\t{1,8:F3}", 
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), res.TotalSeconds);

                mWriter.WriteLine(msg);

                // Flushing after every line puts each entry on disk at once instead of when the
                // writer closes.
                mWriter.Flush();
            }
            catch
            {
            }
        }
	}
}
