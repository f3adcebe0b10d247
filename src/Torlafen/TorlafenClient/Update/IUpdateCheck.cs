/*
 * Update check returning one of three outcomes, and exposing the found version's information,
 * image and change log.
 */
using System.Drawing;

namespace Torlafen.TorlafenClient.Update
{
    public enum UpdateCheckResult
    {
        NewVersionAvailable,
        UpToDate,
        Error
    }

    internal interface IUpdateCheck
    {
        UpdateInformation VersionAvailableInfo { get; }

        Image UpdateImage { get; }

        VersionInfoList ChangeLog { get; }

        UpdateCheckResult UpdateAvailable();
    }
}
