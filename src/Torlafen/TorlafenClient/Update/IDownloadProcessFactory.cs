using System.Drawing;

namespace Torlafen.TorlafenClient.Update
{
    internal interface IDownloadProcessFactory
    {
        /// <summary>
        /// Creates a download process for one update, target directory and client id.
        /// </summary>
        IDownloadProcess CreateProcess(UpdateInformation updateInfo, VersionInfoList changeLog, Image updateImage, string updateDir, string clientId);
    }
}
