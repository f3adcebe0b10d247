/*
 * Asks an HTTP update server whether a different build should replace this client's build, and if
 * so fetches a version-history XML and an optional image from the update URL the server returns.
 * UpdateAvailable drives the flow: it reads the local build number, queries the server, and calls
 * the two download helpers only when the versions call for a change. The server query sets
 * VersionAvailableInfo, and the helpers read it, so they only work after that query succeeds. A
 * single WebClient carrying a CustomerId header is shared by all requests and released by Dispose.
 */
using System;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using Torlafen.Utils.GlobalConfiguration.Connections;
using Newtonsoft.Json;
using FentaTo.Log;

namespace Torlafen.TorlafenClient.Update.HttpUpdate
{
    internal sealed class UpdateCheck : IUpdateCheck, IDisposable
    {
        #region Fields

        private const string HistoryVersionFileName = "vh.xml";
        private const string UpdateImageFileName = "update.png";
        private const string CheckVersionMethodName = "AppVersion";

        private readonly IUpdateHttpServerConfiguration ServerConfig;
        private readonly string UpdateDirectory;
        private readonly UserInfoProxy UserInfo;
        private WebClient WebClient;
        private bool Disposed;
        #endregion

        #region Properties

        public UpdateInformation VersionAvailableInfo { get; private set; }
        public Image UpdateImage { get; private set; }
        public VersionInfoList ChangeLog { get; private set; }
        #endregion

        #region Ctors and disposer

        public UpdateCheck(
            IUpdateHttpServerConfiguration serverConfig, 
            string updateDir,
            UserInfoProxy userInfo)
        {
            this.ServerConfig = serverConfig;
            this.UpdateDirectory = updateDir;
            this.UserInfo = userInfo;
            this.WebClient = new WebClient();
            // The header is added once here and then goes out with every request this instance
            // makes.
            this.WebClient.Headers.Add("CustomerId", userInfo.ClientId);
            Logs.Log(Logs.LogLevel.Debug, "Update data path is {0}", updateDir);
        }

        #endregion


        /// <summary>
        /// For example, current 120 and available 125 gives NewVersionAvailable. Current 120 and
        /// available 118 gives it only when NeedToDowngrade is true. Equal numbers give UpToDate.
        /// Any exception gives Error, and a WebException also logs its status.
        /// </summary>
        public UpdateCheckResult UpdateAvailable()
        {
            try
            {
                // Both download helpers write temporary files into this directory, so it must
                // exist before they run.
                if (!Directory.Exists(UpdateDirectory))
                    Directory.CreateDirectory(UpdateDirectory);
                Logs.Log(Logs.LogLevel.Debug, "Checking {0} is update available ", ServerConfig.Address);
                int currentVersion = GetCurrentVersion();
                int availableVersion = CheckAvailableVersion(currentVersion);
                // VersionAvailableInfo cannot be null here, because CheckAvailableVersion either
                // dereferenced it or threw.
                if (currentVersion < availableVersion 
                    || (currentVersion > availableVersion && VersionAvailableInfo.NeedToDowngrade))
                {
                    Logs.Log(Logs.LogLevel.Information, "Update available [{0}] current version is [{1}] ", availableVersion, currentVersion);
                    // A failure while loading the history reaches the outer catch and turns the
                    // whole result into Error. Image failures are absorbed inside
                    // DownloadUpdateImage.
                    DownloadVersionHistory();
                    DownloadUpdateImage();
                    return UpdateCheckResult.NewVersionAvailable;
                }
                else 
                {
                    Logs.Log(Logs.LogLevel.Debug, "No update aviable, current version is [{0}] ", currentVersion);
                    return UpdateCheckResult.UpToDate;
                }
            }
            catch (WebException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                Logs.Log(Logs.LogLevel.Error, "WebException status {0}", ex.Status);
                return UpdateCheckResult.Error;
            }
            catch (Exception ex) 
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return UpdateCheckResult.Error;
            }
        }

        /// <summary>
        /// Builds {Address}/v2/AppVersion/{ClientId}/{currentVersion} and inserts the user name
        /// before the version when one is set. A trailing slash is trimmed from Address first so
        /// the path has no double slash.
        /// </summary>
        private int CheckAvailableVersion(int currentVersion)
        {
            var path = string.IsNullOrEmpty(UserInfo.UserName)
                ? string.Format(
                    "{0}/v2/{1}/{2}/{3}",
                    ServerConfig.Address.TrimEnd(new char[] {'/'}),
                    CheckVersionMethodName,
                    UserInfo.ClientId,
                    currentVersion)
                : string.Format(
                    "{0}/v2/{1}/{2}/{3}/{4}",
                    ServerConfig.Address.TrimEnd(new char[] {'/'}),
                    CheckVersionMethodName,
                    UserInfo.ClientId,
                    UserInfo.UserName,
                    currentVersion);
            // EscapeUriString escapes characters such as spaces in the user name but keeps the
            // slashes that separate the segments.
            using (var stream = WebClient.OpenRead(Uri.EscapeUriString(path)))
            {
                if (stream != null)
                {
                    var sr = new StreamReader(stream);
                    string responce = sr.ReadToEnd();
                    if (!string.IsNullOrEmpty(responce))
                    {
                        VersionAvailableInfo = JsonConvert.DeserializeObject<UpdateInformation>(responce);
                        return VersionAvailableInfo.UpdateNumber;
                    }
                }
            }
            // Reached when the server returns no stream or an empty body.
            throw new Exception("No informaction about available version");
        }

        /// <summary>
        /// Fetches {UpdateUrl}/verhist/vh.xml into the update directory and parses it into
        /// ChangeLog. Any local copy is removed before the download and again after parsing.
        /// </summary>
        private void DownloadVersionHistory() 
        {
            string historyPath = string.Format("{0}/verhist/{1}", VersionAvailableInfo.UpdateUrl, HistoryVersionFileName);
            string localHistoryPath = Path.Combine(UpdateDirectory, HistoryVersionFileName);
            DeleteFile(localHistoryPath);
            Logs.Log(Logs.LogLevel.Trace, "Downloading file " + historyPath + " ...");
            WebClient.DownloadFile(Uri.EscapeUriString(historyPath), localHistoryPath);
            ChangeLog = new VersionInfoList();
            ChangeLog.LoadXml(localHistoryPath);
            DeleteFile(localHistoryPath);
        }

        private void DownloadUpdateImage() 
        {
            try
            {
                string updateImage = string.Format("{0}/{1}", VersionAvailableInfo.UpdateUrl, UpdateImageFileName);
                string localUpdateImage = Path.Combine(UpdateDirectory, UpdateImageFileName);
                DeleteFile(localUpdateImage);
                Logs.Log(Logs.LogLevel.Trace, "Downloading file " + localUpdateImage + " ...");
                WebClient.DownloadFile(Uri.EscapeUriString(updateImage), localUpdateImage);
                // Image.FromFile keeps the file locked while the image is alive. Copying it into a
                // new Bitmap and disposing the original lets the file be deleted on the next line.
                using (Image fileImage = Image.FromFile(localUpdateImage))
                    UpdateImage = new Bitmap(fileImage);
                DeleteFile(localUpdateImage);
            }
            catch (WebException ex)
            {
                // A 404 means this update has no image, which is not an error. Any other failure
                // is only logged. In both cases UpdateImage keeps its previous value and the check
                // still reports a new version.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound) 
                {
                    Logs.Log(Logs.LogLevel.Information, "No image for available update");
                    return;
                }
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            catch (Exception ex) 
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }

        }

        private int GetCurrentVersion()
        {
            // Uses path to running update application, to check this version,
            // not the version of calling client application
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
            return info.FilePrivatePart;
        }
        
        private void DeleteFile(string filePath) 
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Disposed flag turns repeated calls into no-ops. From the finalizer (disposing
        /// false), the WebClient is not disposed, and only the reference is cleared.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (Disposed)
                return;
            if (disposing)
            {
                this.WebClient.Dispose();
            }
            this.WebClient = null;
            Disposed = true;
        }

        ~UpdateCheck()
        {
            Dispose(false);
        }


        #endregion
    }
}
