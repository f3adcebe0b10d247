/*
 * Mirrors an IDownloadProcess: the constructor subscribes to its progress and end events, and
 * OnFormClosed unsubscribes them so the process keeps no handlers pointing at a closed form. The
 * handlers check InvokeRequired and re-post themselves with BeginInvoke before touching controls,
 * because the events may be raised off the UI thread. Completion closes the form with OK, a
 * cancelled or failed download closes it with Cancel, and the Cancel button only closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// Progress of an update download that is under way. It closes with OK when the download
    /// completes; Cancel (or an error or cancelled download) closes it with Cancel and the
    /// download goes on in the background.
    /// </summary>
    internal class FormUpdate : Form, ILocalizable
    {
        private readonly IDownloadProcess mProcess;
        private ProgressBar ProgressDownload;
        private Button BtnCancel;

        public FormUpdate(IDownloadProcess process)
        {
            mProcess = process;
            InitializeComponent();
            Localize();
            // ProgressBar.Value throws outside Minimum..Maximum (0..100 by default), so the value
            // is clamped: 120 becomes 100 and -5 becomes 0.
            ProgressDownload.Value = Math.Max(0, Math.Min(100, process.Progress));
            mProcess.ProgressChanged += Process_ProgressChanged;
            mProcess.DownloadCompleted += Process_DownloadCompleted;
            mProcess.DownloadCanceled += Process_DownloadEnded;
            mProcess.DownloadError += Process_DownloadEnded;
            // Completed between the check in UpdateProcess and now.
            if (process.Completed)
                Shown += (s, e) => Finish(DialogResult.OK);
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["TorlafenClient.AppUpdate"];
            BtnCancel.Text = LC.Localizer["Common.Button_Cancel"];
        }

        private void Process_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ProgressChangedEventHandler(Process_ProgressChanged), sender, e);
                return;
            }
            // Same clamp as in the constructor, for each reported percentage.
            ProgressDownload.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void Process_DownloadCompleted(object sender, EventArgs e)
        {
            Finish(DialogResult.OK);
        }

        private void Process_DownloadEnded(object sender, EventArgs e)
        {
            Finish(DialogResult.Cancel);
        }

        private void Finish(DialogResult result)
        {
            // Drops end events that arrive once the form is disposed, where BeginInvoke or Close
            // would fail.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Re-enters Finish on the UI thread with the same result.
                BeginInvoke(new Action<DialogResult>(Finish), result);
                return;
            }
            DialogResult = result;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Must mirror the four subscriptions made in the constructor, or the process keeps
            // calling into this closed form.
            mProcess.ProgressChanged -= Process_ProgressChanged;
            mProcess.DownloadCompleted -= Process_DownloadCompleted;
            mProcess.DownloadCanceled -= Process_DownloadEnded;
            mProcess.DownloadError -= Process_DownloadEnded;
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            ProgressDownload = new ProgressBar();
            BtnCancel = new Button();
            SuspendLayout();
            ProgressDownload.Location = new Point(12, 14);
            ProgressDownload.Name = "ProgressDownload";
            ProgressDownload.Size = new Size(336, 22);
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(273, 46);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(75, 24);
            BtnCancel.Text = "Cancel";
            ClientSize = new Size(360, 80);
            Controls.Add(ProgressDownload);
            Controls.Add(BtnCancel);
            CancelButton = BtnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormUpdate";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update";
            ResumeLayout(false);
        }
    }
}
