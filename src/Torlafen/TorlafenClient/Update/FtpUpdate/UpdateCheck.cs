/*
 * Decides whether the FTP update server offers a newer client build. The server's /Release
 * directory holds one subdirectory per build number, plus Offlines.info, which can pin a client id
 * to a build. UpdateAvailable compares the running build with these. When an update applies, it
 * downloads that build's vh.xml change log and update.png, filling ChangeLog, UpdateImage and
 * VersionAvailableInfo, which are the values DownloadProcess takes. Any failure except one with
 * the image turns into UpdateCheckResult.Error.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Utils.GlobalConfiguration.Connections;
using FentaTo.FTP;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    internal class UpdateCheck : IUpdateCheck
    {
        private const string HistoryVersionFileName = "vh.xml";
        private const string UpdateImageFileName = "update.png";
        private const string UpdateOfflineFileName = "Offlines.info";

        /// <summary>
        /// Root of all build directories on the server; the UpdateUrl of a found version is built
        /// under it, for example /Release/125.
        /// </summary>
        private string FtpUpdateDir = "/Release";

        private readonly IUpdateServerConfiguration ServerConfig;
        private readonly string UpdateDirectory;
        private readonly UserInfoProxy UserInfo;

        /// <summary>
        /// Created anew on each UpdateAvailable call and used by all the helpers, so they work only
        /// inside that call.
        /// </summary>
        private FTPclient FtpClient;

        public UpdateInformation VersionAvailableInfo { get; private set; }

        public Image UpdateImage { get; private set; }

        public VersionInfoList ChangeLog { get; private set; }

        public UpdateCheck(IUpdateServerConfiguration serverConfig, string updateDir, UserInfoProxy userInfo)
        {
            ServerConfig = serverConfig;
            UpdateDirectory = updateDir;
            UserInfo = userInfo;
        }

        public UpdateCheckResult UpdateAvailable()
        {
            try
            {
                FtpClient = new FTPclient("ftp://" + ServerConfig.Address, ServerConfig.Login, ServerConfig.Password, true);

                if (!Directory.Exists(UpdateDirectory))
                {
                    Directory.CreateDirectory(UpdateDirectory);
                }

                Logs.Log(LogLevel.Debug, "Checking {0} is update available ", FtpClient.Hostname);

                // Worked cases: current 126 pinned to 125 is up to date; current 120 pinned to 125
                // with 130 on the server gets 125; unpinned at 120 with 130 gets 130; unpinned
                // with nothing above 120 stays. A pin above the highest build falls back to that
                // build.
                var currentVersion = GetCurrentVersion();
                var offlineVersion = CheckIsClientOffline(UserInfo.ClientId);
                if (offlineVersion.HasValue && (currentVersion >= offlineVersion.Value))
                {
                    return UpdateCheckResult.UpToDate;
                }

                var maxAvailableVersion = CheckAvailableVersion();
                int updateVersion = 0;
                if (offlineVersion.HasValue)
                {
                    updateVersion = Math.Min(offlineVersion.Value, maxAvailableVersion);
                }
                else if (maxAvailableVersion > currentVersion)
                {
                    updateVersion = maxAvailableVersion;
                }

                // Zero means no update. It also results when the server has no numeric build
                // directories.
                if (updateVersion > 0)
                {
                    Logs.Log(LogLevel.Information, "Update available [{0}] current version is [{1}] ", updateVersion, currentVersion);

                    DownloadVersionHistory(updateVersion);
                    var availableVersion = GetUpdateFullVersion(updateVersion);

                    // UpdateUrl points at the build directory, where DownloadProcess looks for its
                    // files; the version text comes from the change log.
                    VersionAvailableInfo = new UpdateInformation
                    {
                        Mandatory = false,
                        Type = VersionType.Official,
                        UpdateUrl = string.Format("{0}/{1}", FtpUpdateDir, updateVersion),
                        Version = availableVersion
                    };

                    DownloadUpdateImage(updateVersion);
                    return UpdateCheckResult.NewVersionAvailable;
                }

                Logs.Log(LogLevel.Debug, "No update aviable, current version is [{0}] ", currentVersion);
                return UpdateCheckResult.UpToDate;
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Error, ex);
                return UpdateCheckResult.Error;
            }
        }

        /// <summary>
        /// Directory names that are not integers are ignored; when there are none, the result is 0.
        /// </summary>
        private int CheckAvailableVersion()
        {
            int maxVersion = 0;
            var dirList = FtpClient.ListDirectory(FtpUpdateDir + "/");
            foreach (string dir in dirList)
            {
                int version;
                if (int.TryParse(dir, out version) && (version > maxVersion))
                {
                    maxVersion = version;
                }
            }
            return maxVersion;
        }

        /// <summary>
        /// The file holds elements without a root, so they are wrapped in OfflineClients before
        /// deserializing. The client id is matched by name ignoring case, and no match means the
        /// client is not pinned. A missing file throws, so the check ends with Error.
        /// </summary>
        private int? CheckIsClientOffline(string clientId)
        {
            string remotePath = string.Format("{0}/{1}", FtpUpdateDir, UpdateOfflineFileName);
            string localFile = Path.Combine(UpdateDirectory, UpdateOfflineFileName);
            if (DownloadFile(remotePath, localFile))
            {
                string content = File.ReadAllText(localFile);
                DeleteFile(localFile);
                content = string.Format("<OfflineClients>{0}</OfflineClients>", content);
                var offlines = FentaTo.XmlSerializationSupport.Instance.DeserializeFormXml<OfflineClients>(content);
                var offlineClient = offlines.Clients.FirstOrDefault(x => x.Name.Equals(clientId, StringComparison.InvariantCultureIgnoreCase));
                if (offlineClient != null)
                {
                    return offlineClient.Version;
                }
                return null;
            }
            else
            {
                throw new DownLoadFileException(UpdateOfflineFileName);
            }
        }
        
        private void DownloadVersionHistory(int version)
        {
            string remotePath = string.Format("{0}/{1}/{2}", FtpUpdateDir, version, HistoryVersionFileName);
            string localFile = Path.Combine(UpdateDirectory, HistoryVersionFileName);
            if (DownloadFile(remotePath, localFile))
            {
                ChangeLog = new VersionInfoList();
                ChangeLog.LoadXml(localFile);
                DeleteFile(localFile);
            }
            else
            {
                throw new DownLoadFileException(HistoryVersionFileName);
            }
        }

        /// <summary>
        /// Takes the Number of the change-log entry whose Build equals the build directory. Without
        /// such an entry it logs a warning and falls back to 1.0.0.&lt;build&gt;.
        /// </summary>
        private string GetUpdateFullVersion(int version)
        {
            var versionChangeLog = ChangeLog.FirstOrDefault(x => x.Build == version);
            if (versionChangeLog == null)
            {
                Logs.Log(LogLevel.Warning, string.Format("Update information corrupted - not found description for {0} version", version));
                return string.Format("1.0.0.{0}", version);
            }
            return versionChangeLog.Number;
        }

        /// <summary>
        /// The image is optional: failures are only logged, and UpdateImage keeps its previous
        /// value.
        /// </summary>
        private void DownloadUpdateImage(int version)
        {
            try
            {
                string remotePath = string.Format("{0}/{1}/{2}", FtpUpdateDir, version, UpdateImageFileName);
                string localFile = Path.Combine(UpdateDirectory, UpdateImageFileName);
                if (DownloadFile(remotePath, localFile))
                {
                    UpdateImage = Image.FromFile(localFile);
                    DeleteFile(localFile);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Deletes any old local copy first; false means the file is absent on the server or the
        /// transfer failed.
        /// </summary>
        private bool DownloadFile(string remoteFile, string localFile)
        {
            DeleteFile(localFile);
            if (!FtpClient.FtpFileExists(remoteFile))
            {
                return false;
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

        private int GetCurrentVersion()
        {
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FilePrivatePart;
        }

        private void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
