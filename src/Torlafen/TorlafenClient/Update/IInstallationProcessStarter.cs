/*
 * Starts installing a finished download, optionally silently and with restart.
 */
namespace Torlafen.TorlafenClient.Update
{
    internal interface IInstallationProcessStarter
    {
        bool InstallationStarted { get; }

        void InstallUpdate(IDownloadProcess process, bool silent, bool restartApp);
    }
}
