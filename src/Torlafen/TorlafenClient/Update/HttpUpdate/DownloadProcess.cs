/*
 * Downloads an update in the background: a BackgroundWorker first fetches security.xml from the
 * update URL and checks its signature over the FILES element. It then walks the listed files and
 * fetches each one whose hash differs from the installed copy into the update directory. Progress,
 * cancellation and the completion, error and cancel events all go through the worker's callbacks.
 * FilesToUpdate is rebuilt on each run and holds only files that differ from the installed ones
 * and were verified in the update directory; InstallationProcessStarter turns that list into copy
 * commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FentaTo;
using FentaTo.Log;
using FentaTo.Signature;
using Logs = FentaTo.Log.Logs;
using LogLevel = FentaTo.Log.Logs.LogLevel;

namespace Torlafen.TorlafenClient.Update.HttpUpdate
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    internal sealed class DownloadProcess : IDownloadProcess, IDisposable
    {
        /// <summary>
        /// Used both as the remote file name under UpdateUrl and as the local copy in
        /// UpdateDirectory; InstallationProcessStarter reads it through UpdateDetailsFileName.
        /// </summary>
        private const string SecurityFileName = "security.xml";
        /// <summary>
        /// Kept as a double so the fractional per-file share is not lost; Progress and each
        /// ReportProgress call truncate it to int.
        /// </summary>
        private double ProgressValue;

        /// <summary>
        /// Filled only by DownloadWork on the worker thread, and null until the first run starts.
        /// </summary>
        private List<SecurityUpdateFileInfo> FilesToUpdateList;
        private readonly string LocalDirectory;
        private readonly BackgroundWorker Worker;
        /// <summary>
        /// One WebClient carries the CustomerId header for both the security file and the update
        /// files.
        /// </summary>
        private readonly WebClient WebClient;
        /// <summary>
        /// Its digests, as Base64, are compared with each FILE element's Hash attribute.
        /// </summary>
        private readonly HashAlgorithm HashAlg;
        private readonly ISignatureProvider SignatureProvider;
        private bool Disposed;

        /// <summary>
        /// Subscriptions go straight to the BackgroundWorker, so handlers get the worker's events
        /// with the truncated percentage.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { Worker.ProgressChanged += value; }
            remove { Worker.ProgressChanged -= value; }
        }

        public event EventHandler<EventArgs> DownloadCompleted;
        public event EventHandler<EventArgs> DownloadCanceled;
        public event EventHandler<EventArgs> DownloadError;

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

        public string UpdateDetailsFileName
        {
            get { return SecurityFileName; }
        }

        public IEnumerable<SecurityUpdateFileInfo> FilesToUpdate
        {
            get { return FilesToUpdateList; }
        }

        /// <summary>
        /// Nothing is downloaded until DownloadUpdate; installed files are compared under
        /// Application.StartupPath.
        /// </summary>
        public DownloadProcess(UpdateInformation updateInfo, string updateDir, VersionInfoList changeLog, Image updateImg,
            HashAlgorithm hashAlgorithm, ISignatureProvider signProvider, string clientId)
        {
            VersionAvailableInfo = updateInfo;
            UpdateDirectory = updateDir;
            ChangeLog = changeLog;
            UpdateImage = updateImg;
            HashAlg = hashAlgorithm;
            SignatureProvider = signProvider;
            LocalDirectory = Application.StartupPath;

            WebClient = new WebClient();
            WebClient.Headers.Add("CustomerId", clientId);

            Worker = new BackgroundWorker
                         {
                             WorkerReportsProgress = true,
                             WorkerSupportsCancellation = true
                         };
            Worker.DoWork += DownloadWork;
            Worker.RunWorkerCompleted += DownloadEnd;
        }

        /// <summary>
        /// BackgroundWorker throws InvalidOperationException if a previous run is still busy.
        /// </summary>
        public void DownloadUpdate()
        {
            Worker.RunWorkerAsync();
        }

        public void CancelDownload()
        {
            // CancelAsync only sets CancellationPending; DownloadWork and DownloadFile poll it
            // between steps, so a transfer already under way runs to its end first.
            if (Worker.IsBusy && !Worker.CancellationPending)
                Worker.CancelAsync();
        }

        /// <summary>
        /// A cancel or an exception each raise their own event and return early, so
        /// DownloadCompleted fires only after a full run.
        /// </summary>
        private void DownloadEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            InProgress = false;
            if (e.Cancelled)
            {
                if (DownloadCanceled != null)
                    DownloadCanceled(this, EventArgs.Empty);
                return;
            }
            if (e.Error != null)
            {
                // Exceptions from DownloadWork, such as a hash mismatch or a failed signature
                // check, arrive here as e.Error; handlers get no details.
                Logs.Log(LogLevel.Error, e.Error);
                if (DownloadError != null)
                    DownloadError(this, EventArgs.Empty);
                return;
            }

            if (DownloadCompleted != null)
                DownloadCompleted(this, EventArgs.Empty);
            // Set after the handlers return, so a DownloadCompleted handler still reads Completed
            // as false.
            Completed = true;
        }

        /// <summary>
        /// Progress goes 0, then 1 after the file list is verified, then 99/N per file; with 4
        /// files each adds 24.75, giving 25, 50, 75, 100 after truncation, and the last step sets
        /// exactly 100 to absorb rounding.
        /// </summary>
        private void DownloadWork(object sender, DoWorkEventArgs e)
        {
            InProgress = true;

            var thread = Thread.CurrentThread;
            thread.Priority = ThreadPriority.Lowest;
            thread.Name = "Download update thread";

            e.Result = false;
            ProgressValue = 0;
            // Recreated on every run so files from an earlier cancelled or failed run are not
            // listed twice.
            FilesToUpdateList = new List<SecurityUpdateFileInfo>();

            Worker.ReportProgress((int) ProgressValue);

            var filesToDownload = GetFileListToDownload();
            Worker.ReportProgress((int)(ProgressValue += 1));

            // With an empty list this is infinity, but the loop never runs, so progress goes from
            // 1 straight to 100.
            var perFileProgress = 99.0/filesToDownload.Count;
            foreach (var fileInfo in filesToDownload)
            {
                // Setting e.Cancel makes DownloadEnd raise DownloadCanceled instead of
                // DownloadCompleted.
                if (Worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                DownloadFile(fileInfo);
                Worker.ReportProgress((int) (ProgressValue += perFileProgress));
            }
            // DownloadFile returns early on a cancel without throwing, so the flag is checked
            // again before reporting success.
            if (Worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            ProgressValue = 100;
            e.Result = true;
            Worker.ReportProgress((int) ProgressValue);
        }

        /// <summary>
        /// An installed copy with a matching hash needs nothing and stays out of FilesToUpdateList;
        /// a matching copy already in UpdateDirectory is reused; otherwise a stale copy is deleted,
        /// the file is fetched and its hash must match or the run fails.
        /// </summary>
        private void DownloadFile(SecurityUpdateFileInfo fileInfo)
        {
            Logs.Log(LogLevel.Trace, "Check update file: {0}", fileInfo.Name);
            string fileHash;

            var localFileName = fileInfo.GetFullPath(LocalDirectory);
            if (File.Exists(localFileName))
            {
                fileHash = ComputeFileHash(localFileName);
                if (fileInfo.Hash.Equals(fileHash))
                {
                    Logs.Log(LogLevel.Trace, "File are not changed", fileInfo.Name);
                    return;
                }
                Logs.Log(LogLevel.Trace, "File exists in current version and is different");
            }
            if (Worker.CancellationPending)
                return;
            var destFileName = fileInfo.GetFullPath(UpdateDirectory);
            // This also catches a file downloaded before a cancel but never verified.
            if (File.Exists(destFileName))
            {
                fileHash = ComputeFileHash(destFileName);
                if (fileInfo.Hash.Equals(fileHash))
                {
                    Logs.Log(LogLevel.Trace, "File already dowloaded");
                    FilesToUpdateList.Add(fileInfo);
                    return;
                }
                Logs.Log(LogLevel.Trace, "File need to be dowloaded");
                File.Delete(destFileName);
            }
            if (Worker.CancellationPending)
                return;
            DownloadFile(fileInfo, destFileName);
            if (Worker.CancellationPending)
                return;
            fileHash = ComputeFileHash(destFileName);
            // Hashes are compared as exact, case-sensitive Base64 strings.
            if (!fileInfo.Hash.Equals(fileHash))
                throw new Exception(string.Format("Downloaded file {0} hash corrupted", fileInfo.Name));
            FilesToUpdateList.Add(fileInfo);
        }

        /// <summary>
        /// Backslashes in RelPath become slashes and Name follows with no extra separator: RelPath
        /// bin\ and Name a.dll give {UpdateUrl}/bin/a.dll. Missing folders are created first
        /// because WebClient.DownloadFile does not create them.
        /// </summary>
        private void DownloadFile(SecurityUpdateFileInfo fileInfo, string destFile)
        {
            var fileUrl = string.Format("{0}/{1}{2}",
                                        VersionAvailableInfo.UpdateUrl,
                                        (fileInfo.RelPath ?? string.Empty).Replace('\\', '/'),
                                        fileInfo.Name);
            Logs.Log(LogLevel.Trace, "Try to download file {0}", fileUrl);
            
            var directory = Path.GetDirectoryName(destFile);
            if (directory != null && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            
            WebClient.DownloadFile(Uri.EscapeUriString(fileUrl), destFile);
        }

        /// <summary>
        /// The stream is closed before returning so the file can then be deleted or replaced.
        /// </summary>
        private string ComputeFileHash(string filePath)
        {
            using (var streamReader = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return Convert.ToBase64String(HashAlg.ComputeHash(streamReader));
            }
        }
            
        /// <summary>
        /// security.xml is saved into UpdateDirectory, overwriting any earlier copy, and the list
        /// is deserialized from the same file that was verified; no folder is created here, so
        /// UpdateDirectory must exist.
        /// </summary>
        private List<SecurityUpdateFileInfo> GetFileListToDownload()
        {
            var securityFileUrl = string.Format("{0}/{1}",
                                                VersionAvailableInfo.UpdateUrl,
                                                SecurityFileName);
            var destFileName = string.Format("{0}\\{1}",
                                             UpdateDirectory,
                                             SecurityFileName);
            WebClient.DownloadFile(Uri.EscapeUriString(securityFileUrl), destFileName);
            if (!IsFileListSignedOk(destFileName))
                    throw new Exception("Security file is corrupted");
            Logs.Log(LogLevel.Information, "Security file verified - ok");
            return XmlSerializationSupport.Instance.LoadFromFile<UpdateSecurity>(destFileName).FILES;
        }

        /// <summary>
        /// The signature covers only the OuterXml of the FILES element under the root, checked
        /// against the text of the first SIGN element anywhere; a missing section throws instead of
        /// returning false. With XmlResolver null, external DTDs and entities are not fetched.
        /// </summary>
        private bool IsFileListSignedOk(string detailsFile)
        {
            var document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(detailsFile);
            var filesNode = document.SelectSingleNode("/*/FILES");
            if (filesNode == null)
                throw new Exception("Security file is corrupted, no files section.");
            var signNode = document.SelectSingleNode("//SIGN");
            if (signNode == null)
                throw new Exception("Security file is corrupted, no sign section");
            return SignatureProvider.Verify(filesNode.OuterXml, signNode.InnerText);
        }

        /// <summary>
        /// Cancels any running download and disposes the WebClient and worker; repeat calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (Disposed)
                return;
            if (disposing)
            {
                CancelDownload();
                WebClient.Dispose();
                Worker.Dispose();
            }
            Disposed = true;
        }
    }
}
