/*
 * Sink that appends each record to a text file, opening the file on the first write. When
 * DayCutLogs is set and Logs.OneLogFile is off, it switches to a new file once today's date
 * differs from the date of the last write. The file name joins directory, prefix and extension
 * with a time stamp whose form depends on Logs.OneLogFile and Logs.NoTimeInFilename, both read
 * when a file is opened.
 */
using System;
using System.Linq;
using System.IO;

namespace FentaTo.Log
{
    class FileLog : LogBase
    {
        static byte[] UTFFlag = new byte[] {0xEF, 0xBB, 0xBF};
        string BaseDirectory; string FileNamePrefix, FileNameExt;
        StreamWriter LogFile;
        DateTime LogTime = DateTime.MinValue;

        public FileLog(string baseDirectory, string fileNamePrefix, string fileNameExt, Logs.LogLevel minLevelOfLog, Logs.EFormatFlags formatFlags, string msgDelimiter, string timeFormat, int minLogInterval)
        {
            TimeFormat = ((timeFormat == "") ? "yyyy-MM-dd HH:mm:ss" : timeFormat);
            CurrLevel = minLevelOfLog;
            MessageDelimiter = msgDelimiter;
            BaseDirectory = baseDirectory;
            FileNamePrefix = fileNamePrefix;
            FileNameExt = fileNameExt;
            MinLogInterval = TimeSpan.FromSeconds(minLogInterval);
            FormatFlags = formatFlags;

            // One-line logs join the header, message and hex parts with a space; otherwise each
            // part goes on its own line.
            ElementsDelimiter = IsFormatSet(Logs.EFormatFlags.OneLineLog) ? " " : "\r\n";

            // A directory of zero or one character is taken relative to the application base
            // directory, so an empty value logs beside the executable.
            if (BaseDirectory.Length < 2)
                BaseDirectory = AppDomain.CurrentDomain.BaseDirectory + BaseDirectory;
        }


        void CheckForNew()
        {
            // LogTime holds the time of the previous write, so a record at 00:01 after one at
            // 23:59 the day before opens a new file.
            if ((!Logs.OneLogFile && IsFormatSet(Logs.EFormatFlags.DayCutLogs) && LogTime.Date != DateTime.Now.Date) || LogFile == null)
            {
                CreateFile();
            }
            LogTime = DateTime.Now;
        }

        void CreateFile()
        {
            if (LogFile != null)
                LogFile.Close();
            if (!Directory.Exists(BaseDirectory))
                Directory.CreateDirectory(BaseDirectory);
            
            try
            {
                string slashStr = "";
                string s = "";

                if (!String.IsNullOrEmpty(BaseDirectory))
                    s = BaseDirectory[BaseDirectory.Length - 1].ToString();
                
                // A separator is added unless the directory already ends with one, so "C:\logs"
                // becomes "C:\logs\" followed by the prefix.
                if(s != "/" && s != "\\")
                    slashStr = "\\";

                string fileStr = String.Format("{0}{1}{2}", BaseDirectory, slashStr, FileNamePrefix);

                if (!Logs.OneLogFile)
                {
                    fileStr += "__";

                    // LogFile is null only for the first file, which gets a full stamp such as
                    // prefix__yyyy_MM_dd__HH_mm_ss.ext; later day-cut files, and all files when
                    // NoTimeInFilename is set, get only the date.
                    if (LogFile == null && !Logs.NoTimeInFilename)
                        LogFile = new StreamWriter(new FileStream(fileStr + DateTime.Now.ToString("yyyy_MM_dd__HH_mm_ss") + "." + FileNameExt,
                                                                    FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                    else
                        LogFile = new StreamWriter(new FileStream(fileStr + DateTime.Now.ToString("yyyy_MM_dd") + "." + FileNameExt,
                                                                    FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                }
                else
                {
                    if (LogFile == null)
                        LogFile = new StreamWriter(new FileStream(fileStr + "." + FileNameExt,
                                                                    FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                }
            }
            catch
            {
                
            }
        }

        protected override void PushLog()
        {
            CheckForNew();
            // If opening failed, LogFile may be null or already closed, so this write throws;
            // LogBase.Log catches that and returns false.
            LogFile.Write(LogString.ToString());
            LogFile.Flush();
        }
    }
}
