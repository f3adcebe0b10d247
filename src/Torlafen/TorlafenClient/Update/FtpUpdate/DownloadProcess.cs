/*
 * Downloads one update version over FTP in the background. DownloadUpdate starts a
 * BackgroundWorker whose DownloadWork fetches Summary.info from the version's UpdateUrl and checks
 * that each listed path stays inside both the application and update directories. For each file
 * whose hash matches neither the installed copy nor a copy already in UpdateDirectory, it
 * downloads the LZMA-compressed form to Work.tmp and unpacks it into place. Downloaded files are
 * collected in FilesToUpdate. When the work ends, DownloadEnd raises DownloadCompleted,
 * DownloadCanceled or DownloadError, and any exception thrown during the work counts as an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Torlafen.Utils.GlobalConfiguration.Connections;
using FentaTo.FTP;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    internal class DownloadProcess : IDownloadProcess
    {
        /// <summary>
        /// Name of the file list on the server and of its temporary copy in UpdateDirectory; it is
        /// also exposed as UpdateDetailsFileName.
        /// </summary>
        private const string SummaryFileName = "Summary.info";
        /// <summary>
        /// Every compressed file is downloaded to this one name in UpdateDirectory before being
        /// unpacked, so each download replaces the previous one.
        /// </summary>
        private const string TemporaryFileName = "Work.tmp";

        private readonly BackgroundWorker Worker;
        private readonly FTPclient FtpClient;
        private readonly string ApplicationDir;
        private readonly HashAlgorithm HashAlgorithm;
        private readonly LzmaCompression Compression;

        /// <summary>
        /// Kept as a double so fractional per-file steps add up without loss; Progress truncates it
        /// to an int.
        /// </summary>
        private double ProgressValue;

        /// <summary>
        /// Filled by DownloadWork on the worker thread with the hash, name and relative path from
        /// the summary of each file downloaded in this run.
        /// </summary>
        private readonly List<SecurityUpdateFileInfo> FilesToUpdateList = new List<SecurityUpdateFileInfo>();
        
        /// <summary>
        /// Handlers attach to the worker itself, so they are called where BackgroundWorker raises
        /// ProgressChanged, on the context of the thread that called DownloadUpdate when that
        /// thread has one.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { Worker.ProgressChanged += value; }
            remove { Worker.ProgressChanged -= value; }
        }

        public event EventHandler<EventArgs> DownloadCompleted;

        public event EventHandler<EventArgs> DownloadCanceled;

        public event EventHandler<EventArgs> DownloadError;

        /// <summary>
        /// Set only after a successful run, and only once the DownloadCompleted handlers have
        /// returned.
        /// </summary>
        public bool Completed { get; private set; }

        public bool InProgress { get; private set; }

        public int Progress
        {
            get { return (int)ProgressValue; }
        }

        public VersionInfoList ChangeLog { get; }
        
        public Image UpdateImage { get; }

        public UpdateInformation VersionAvailableInfo { get; }

        public string UpdateDirectory { get; }

        public string UpdateDetailsFileName { get { return SummaryFileName; } }

        public IEnumerable<SecurityUpdateFileInfo> FilesToUpdate
        {
            get { return FilesToUpdateList; }
        }

        public DownloadProcess(
            UpdateInformation updateInfo,
            string updateDir,
            string applicationDir,
            VersionInfoList changeLog,
            Image updateImg,
            IUpdateServerConfiguration serverConfig,
            HashAlgorithm hashAlgorithm)
        {
            ApplicationDir = applicationDir;
            HashAlgorithm = hashAlgorithm;

            VersionAvailableInfo = updateInfo;
            UpdateDirectory = updateDir;
            ChangeLog = changeLog;
            UpdateImage = updateImg;

            Worker = new BackgroundWorker();
            Worker.WorkerReportsProgress = true;
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += DownloadWork;
            Worker.RunWorkerCompleted += DownloadEnd;

            // One FTP client is created here and reused for the summary and for every file of the
            // run.
            FtpClient = new FTPclient("ftp://" + serverConfig.Address, serverConfig.Login, serverConfig.Password, true);
            Compression = new LzmaCompression();
        }

        public void DownloadUpdate()
        {
            // BackgroundWorker throws if it is already busy, so a second call while a download is
            // running fails.
            Worker.RunWorkerAsync();
        }

        public void CancelDownload()
        {
            // This only asks the worker to stop. DownloadWork sees the request before the next
            // file, so the file being fetched still finishes.
            if (Worker.IsBusy && (!Worker.CancellationPending))
            {
                Worker.CancelAsync();
            }
        }

        private void DownloadEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared before any handler runs, so the handlers already see the download as
            // finished.
            InProgress = false;
            if (e.Cancelled)
            {
                if (DownloadCanceled != null)
                    DownloadCanceled(this, EventArgs.Empty);
            }
            else if (e.Error != null)
            {
                // Exceptions thrown in DownloadWork, such as an invalid path, a missing file or a
                // failed unpack, arrive here as e.Error.
                Logs.Log(LogLevel.Error, e.Error);
                if (DownloadError != null)
                    DownloadError(this, EventArgs.Empty);
            }
            else
            {
                if (DownloadCompleted != null)
                    DownloadCompleted(this, EventArgs.Empty);
                Completed = true;
            }
        }

        private void DownloadWork(object sender, DoWorkEventArgs e)
        {
            InProgress = true;
            var thread = System.Threading.Thread.CurrentThread;
            thread.Priority = System.Threading.ThreadPriority.Lowest;
            thread.Name = "Download update thread";
            // The 100% is split evenly over the listed files; with 4 files, each one adds 25. An
            // empty list makes the step infinite, but then the loop body never runs and 100 is
            // reported afterwards.
            ProgressValue = 0;
            Worker.ReportProgress(Progress);

            var fileList = GetFileListToDownload();
            double step = 100.0 / fileList.Count;

            foreach (UpdateFileInfo fileInfo in fileList)
            {
                // Cancellation is checked only between files; FilesToUpdateList keeps whatever was
                // collected before the request.
                if (Worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Logs.Log(LogLevel.Debug, "Chekcing file " + fileInfo.PathAndNameWithExtension + " to update");
                // Both roots are checked because the same relative path is read under
                // ApplicationDir and written under UpdateDirectory. A single path that resolves
                // outside either root aborts the whole download.
                if (!IsInsideDirectory(ApplicationDir, fileInfo.PathAndNameWithExtension) ||
                    !IsInsideDirectory(UpdateDirectory, fileInfo.PathAndNameWithExtension))
                {
                    throw new Exception("Invalid file path " + fileInfo.PathAndNameWithExtension);
                }
                if (FileToDownload(fileInfo))
                {
                    Logs.Log(LogLevel.Debug, "File " + fileInfo.PathAndNameWithExtension + " have new version");
                    DownloadFile(fileInfo);
                    FilesToUpdateList.Add(new SecurityUpdateFileInfo
                    {
                        Hash = fileInfo.Hash,
                        Name = fileInfo.NameWithExtension,
                        RelPath = fileInfo.RelPath
                    });
                }

                ProgressValue += step;
                Worker.ReportProgress(Progress);
            }

            ProgressValue = 100;
            Worker.ReportProgress(Progress);
        }

        /// <summary>
        /// A file is skipped when the installed copy already has the expected hash, or when a copy
        /// left in UpdateDirectory by an earlier run has it. Only otherwise is it downloaded.
        /// </summary>
        private bool FileToDownload(UpdateFileInfo fileInfo)
        {
            string localFile = Path.Combine(ApplicationDir, fileInfo.PathAndNameWithExtension);
            string localUpdateFile = Path.Combine(UpdateDirectory, fileInfo.PathAndNameWithExtension);

            if (File.Exists(localFile) && IsTheSame(localFile, fileInfo.Hash))
            {
                return false;
            }

            if (File.Exists(localUpdateFile) && IsTheSame(localUpdateFile, fileInfo.Hash))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves both paths to absolute form and compares prefixes. The base gets exactly one
        /// trailing separator, so C:\App does not accept C:\App2\x. For example, base C:\App with
        /// ..\x.dll resolves to C:\x.dll and fails. An empty base means the current directory, and
        /// case is ignored.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string relativePath)
        {
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(fullBase, relativePath));
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsTheSame(string filePath, string expectedHash)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                var hash = HashAlgorithm.ComputeHash(fs);
                string hashString = ConvertToStr(hash);
                return expectedHash.Equals(hashString, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Gives upper-case hex with two digits per byte, so bytes 0x0A 0xFF become "0AFF";
        /// IsTheSame then compares this ignoring case.
        /// </summary>
        private string ConvertToStr(byte[] hash)
        {
            var values = hash.Select(x => x.ToString("X2")).ToArray();
            return string.Join("", values);
        }

        private void DownloadFile(UpdateFileInfo fileInfo)
        {
            // The server keeps each file compressed under its path and name, with the extension
            // placed after an underscore and .lzma appended.
            string remotePath = string.Format("{0}/{1}_{2}.lzma", VersionAvailableInfo.UpdateUrl, fileInfo.PathAndName, fileInfo.Extension);
            string tempFilePath = Path.Combine(UpdateDirectory, TemporaryFileName);

            if (DownloadFile(remotePath, tempFilePath))
            {
                string filePath = UpdateDirectory + fileInfo.RelPath;
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                string localFile = Path.Combine(UpdateDirectory, fileInfo.PathAndNameWithExtension);
                // Decompress is given the size from the summary; a false result is treated as a
                // corrupted file and aborts the download.
                if (!Compression.Decompress(tempFilePath, localFile, fileInfo.Size))
                {
                    throw new Exception("File " + fileInfo.PathAndNameWithExtension + " is corrupted");
                }
            }
            else
            {
                throw new Exception("Failed to download file " + fileInfo.PathAndNameWithExtension);
            }
        }

        /// <summary>
        /// The summary is deserialized and its local copy deleted at once. If it cannot be fetched,
        /// the exception ends the run through DownloadError.
        /// </summary>
        private List<UpdateFileInfo> GetFileListToDownload()
        {
            string remotePath = string.Format("{0}/{1}", VersionAvailableInfo.UpdateUrl, SummaryFileName);
            string localFile = Path.Combine(UpdateDirectory, SummaryFileName);
            if (DownloadFile(remotePath, localFile))
            {
                var summary = FentaTo.XmlSerializationSupport.Instance.LoadFromFile<UpdateSummary>(localFile);
                DeleteFile(localFile);
                return summary.Files;
            }
            else
            {
                throw new Exception("Failed to download file with information about new version.");
            }
        }

        /// <summary>
        /// Any old local file is removed first, so a failed transfer cannot leave an earlier file
        /// that looks freshly downloaded. Returns false when the file is absent on the server or
        /// the transfer fails, and creates the target directory when needed.
        /// </summary>
        private bool DownloadFile(string remoteFile, string localFile)
        {
            DeleteFile(localFile);
            if (!FtpClient.FtpFileExists(remoteFile))
            {
                return false;
            }
            string localDir = Path.GetDirectoryName(localFile);
            if ((localDir != null) && (!Directory.Exists(localDir)))
            {
                Directory.CreateDirectory(localDir);
            }
            if (!FtpClient.Download(remoteFile, localFile, true))
            {
                Logs.Log(LogLevel.Error, "Can't download " + remoteFile);
                return false;
            }
            else
            {
                return true;
            }
        }

        private void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Disposing only requests cancellation of a running download.
        /// </summary>
        public void Dispose()
        {
            CancelDownload();
        }
    }
}
