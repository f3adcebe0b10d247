/*
 * Drives one application update from check to installation. CheckAndStart either asks IUpdateCheck
 * for a new version and starts a download through the factory, or, once a download exists, shows
 * its progress or result to the user. The DownloadProcess field is the shared state: it is null
 * until a download is created and is cleared on error or in End. When a download completes, an
 * info dialog can lead to installing with a restart, while End installs Official versions silently
 * without restarting. Dispose calls End(true), which cancels rather than installs.
 */
using Torlafen.Kernel;
using Torlafen.LangTools;
using System;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.TorlafenClient.Update
{
    internal sealed class UpdateProcess : IDisposable
    {
        public const string UpdateCatalogName = "Update";

        private readonly Form Owner;
        private readonly IUpdateCheck UpdateCheck;
        private readonly IDownloadProcessFactory DownloadProcessFactory;
        private readonly IInstallationProcessStarter InstallationProcess;
        private readonly string UpdateDir;
        private readonly string ClientId;
        /// <summary>
        /// Null means no download has begun; ProcessBegun reports exactly this, and both
        /// UpdateDownloadError and End set it back to null so the next check starts afresh.
        /// </summary>
        private IDownloadProcess DownloadProcess;
        /// <summary>
        /// True only while the modal progress dialog is open, so UpdateDownloadCompleted does not
        /// open a second info dialog over it; the progress dialog returning OK shows the info
        /// instead.
        /// </summary>
        private bool ProgressDialogDisplayed;
        private bool Disposed;

        public event EventHandler<EventArgs> DownloadCompleted;
        public event EventHandler<EventArgs> InstallationStarted;

        public bool ProcessBegun
        {
            get { return DownloadProcess != null; }
        }

        public UpdateProcess(Form owner, IUpdateCheck updateCheck, IDownloadProcessFactory downloadProcessFactory,
            IInstallationProcessStarter installationProcess, string updateDir, string clientId)
        {
            this.Owner = owner;
            this.UpdateCheck = updateCheck;
            this.DownloadProcessFactory = downloadProcessFactory;
            this.InstallationProcess = installationProcess;
            this.UpdateDir = updateDir;
            this.ClientId = clientId;
        }

        /// <summary>
        /// With silent set, a repeat call does nothing at all, and a first call still starts a
        /// download but shows no message boxes.
        /// </summary>
        public void CheckAndStart(bool silent)
        {
            if (ProcessBegun)
            {
                if (silent)
                    return;
                // A finished download goes straight to the info dialog, a running one gets the
                // progress dialog, and a download in neither state shows nothing.
                if (DownloadProcess.Completed)
                    DisplayUpdateInfo(DownloadProcess);
                else if (DownloadProcess.InProgress)
                {
                    // Set before ShowDialog because the completion event can fire while the modal
                    // dialog is running.
                    ProgressDialogDisplayed = true;
                    FormUpdate frm = new FormUpdate(DownloadProcess);
                    if (frm.ShowDialog(Owner) == DialogResult.OK)
                        DisplayUpdateInfo(DownloadProcess);
                    ProgressDialogDisplayed = false;
                }
            }
            else
            {
                var result = UpdateCheck.UpdateAvailable();
                if (result == UpdateCheckResult.NewVersionAvailable)
                {
                    if (!silent)
                        TorlafenMessageBox.Show(String.Format(LC.Localizer["TorlafenClient.UpdateAvailable"],
                                            UpdateCheck.VersionAvailableInfo.Version), LC.Localizer["TorlafenClient.AppUpdate"],
                                            LC.Localizer["TorlafenClient.AppUpdate"],
                                            MessageBoxButtons.OK, MessageBoxIconA.Asterisk);

                    // The handlers are attached before DownloadUpdate is called, so a completion
                    // or error raised during that call still reaches this class.
                    DownloadProcess = DownloadProcessFactory.CreateProcess(UpdateCheck.VersionAvailableInfo,
                         UpdateCheck.ChangeLog, UpdateCheck.UpdateImage, UpdateDir, ClientId);
                    DownloadProcess.DownloadCompleted += UpdateDownloadCompleted;
                    DownloadProcess.DownloadError += UpdateDownloadError;
                    DownloadProcess.DownloadUpdate();
                }
                else if (!silent)
                    TorlafenMessageBox.Show(result == UpdateCheckResult.UpToDate ? LC.Localizer["TorlafenClient.UpdateNotFoundMsg"] :
                        LC.Localizer["TorlafenClient.UpdateCheckErrorMsg"],
                        LC.Localizer["TorlafenClient.AppUpdate"], LC.Localizer["TorlafenClient.AppUpdate"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Asterisk);
            }
        }

        /// <summary>
        /// An explicit cancel or an unfinished download is cancelled; a finished Official version
        /// is installed silently without restarting; other finished types are only dropped. In
        /// every begun case the download is disposed and cleared.
        /// </summary>
        public void End(bool cancel)
        {
            if (ProcessBegun)
            {
                if (cancel || !DownloadProcess.Completed)
                    DownloadProcess.CancelDownload();
                else if (DownloadProcess.Completed && DownloadProcess.VersionAvailableInfo.Type == VersionType.Official)
                {
                    InstallUpdate(DownloadProcess, true, false);
                }
                DownloadProcess.Dispose();
                DownloadProcess = null;
            }
        }

        private void UpdateDownloadError(object sender, EventArgs e)
        {
            // Clearing the field makes ProcessBegun false, so the next CheckAndStart runs a new
            // update check.
            DownloadProcess.Dispose();
            DownloadProcess = null;
        }

        private void UpdateDownloadCompleted(object sender, EventArgs e)
        {
            // Uses the sender rather than the field, so it works on the process that raised the
            // event.
            var currentProcess = (IDownloadProcess)sender;
            if (DownloadCompleted != null)
                DownloadCompleted(this, EventArgs.Empty);

            // Listeners are told first; the info dialog opens on its own only for versions flagged
            // InstallImmediately and only when no progress dialog is open.
            if (!ProgressDialogDisplayed && currentProcess.VersionAvailableInfo.InstallImmediately)
                DisplayUpdateInfo(currentProcess);
        }

        private void DisplayUpdateInfo(IDownloadProcess process)
        {
            IUpdateInfoDisplay infoDisplayForm;
            // An update image takes priority over the change log; installation with UI and restart
            // follows only when the dialog returns OK.
            if (process.UpdateImage != null)
                infoDisplayForm = new FormUpdateImg(process.UpdateImage, process.VersionAvailableInfo);
            else
                infoDisplayForm = new FormUpdateInfo(process.ChangeLog, process.VersionAvailableInfo);
            if (infoDisplayForm.ShowDialog(Owner) != DialogResult.OK)
                return;
            InstallUpdate(process, false, true);
        }

        private void InstallUpdate(IDownloadProcess process, bool silent, bool restartApp)
        {
            // Both End and DisplayUpdateInfo can reach this method, and the guard stops a second
            // install once one has started.
            if (InstallationProcess.InstallationStarted)
                return;
            try
            {
                InstallationProcess.InstallUpdate(process, silent, restartApp);
                // The InstallationStarted event is raised only for the interactive path.
                if (!silent)
                {
                    if (InstallationStarted != null)
                        InstallationStarted(this, EventArgs.Empty);
                }
            }
            catch (InstallationProcessAlreadyStartedException ipe)
            {
                // Errors are always logged, but message boxes appear only when not silent.
                Logs.Log(Logs.LogLevel.Error, ipe.Message);
                if (!silent)
                {
                    TorlafenMessageBox.Show(LC.Localizer["TorlafenClient.UpdateInstallationStartedMsg"], LC.Localizer["TorlafenClient.AppTitle"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Asterisk);
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (!silent)
                {
                    TorlafenMessageBox.Show(e.Message, LC.Localizer["TorlafenClient.AppTitle"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (Disposed)
                return;
            // The finalizer passes false, so End and the download's Dispose are not run from the
            // finalizer.
            if (disposing)
            {
                End(true);
            }
            Disposed = true;
        }

        ~UpdateProcess()
        {
            Dispose(false);
        }
    }
}
