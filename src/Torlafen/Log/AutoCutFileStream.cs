using System;
using System.IO;

namespace Torlafen.Log
{
    /// <summary>
    /// An append-only file stream cut by day: it writes to "&lt;prefix&gt;_yyyy.MM.dd.&lt;ext&gt;"
    /// of the current day and opens the next day's file when the day changes. LastWriteTime is
    /// the day of the file written last (the file date the archive index keeps).
    /// </summary>
    public class AutoCutFileStream : Stream
    {
        private readonly string mPrefix;
        private readonly string mExt;
        private FileStream mFile;
        private DateTime mFileDate = DateTime.MinValue;

        public AutoCutFileStream(string prefix, string ext)
        {
            mPrefix = prefix;
            mExt = ext;
            CheckFile();
        }

        public DateTime LastWriteTime { get { return mFileDate; } }

        private void CheckFile()
        {
            DateTime today = DateTime.Now.Date;
            if (mFile != null && today == mFileDate)
                return;
            if (mFile != null)
                mFile.Dispose();
            string dir = Path.GetDirectoryName(mPrefix);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            mFileDate = today;
            mFile = new FileStream(mPrefix + "_" + today.ToString("yyyy.MM.dd") + "." + mExt,
                FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { CheckFile(); return mFile.Length; } }
        public override long Position
        {
            get { CheckFile(); return mFile.Position; }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public override void Flush()
        {
            if (mFile != null)
                mFile.Flush();
        }

        /// <summary>Only the end of the current file can be reached (the file is append-only).</summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            CheckFile();
            return mFile.Position;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            CheckFile();
            mFile.Write(buffer, offset, count);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mFile != null)
            {
                mFile.Dispose();
                mFile = null;
            }
            base.Dispose(disposing);
        }
    }
}
