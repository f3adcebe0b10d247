/*
 * Builds the worker's mobile-app permission dialog in code, with a label, a phone box, an SMS box
 * and the OK and Cancel buttons. OK starts WorkerAPIManager.CreateWorkerAsync, and the dialog
 * waits for CreateWorkerCompleted, which decides from the reply whether to close it and with which
 * result.
 */
using System;
using System.Windows.Forms;
using Torlafen.CardFiles.Workers.WorkerAPI;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.CardFiles.Workers
{
    /// <summary>
    /// Grants a worker access to the mobile app: creates the worker's session in the web API (the
    /// registration code optionally sent by SMS to the phone given). Closes with OK and the
    /// RegistrationCode once the session is made, with Retry when the worker already has one (the
    /// caller fetches the state again).
    /// </summary>
    public class FPersonMobileAppPermission : Form
    {
        /// <summary>
        /// The only input passed on to the web API; workerName is only shown and cellPhone only
        /// pre-fills the box.
        /// </summary>
        private readonly int mWorkerId;
        private readonly Label LblWorker;
        private readonly Label LblPhone;
        private readonly TextBox TBoxPhone;
        private readonly CheckBox CBSendSMS;
        private readonly Button BtnOk;
        private readonly Button BtnCancel;

        public FPersonMobileAppPermission(int workerId, string workerName, string cellPhone)
        {
            mWorkerId = workerId;
            Text = LC.Localizer != null ? LC.Localizer["CardFiles.MobileAppAddPermission"] : "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 130);

            LblWorker = new Label { Text = workerName, Left = 12, Top = 12, Width = 296 };
            LblPhone = new Label { Text = LC.Localizer != null ? LC.Localizer["CardFiles.LabelCellPhone"] : "", Left = 12, Top = 42, Width = 100 };
            TBoxPhone = new TextBox { Text = cellPhone, Left = 120, Top = 40, Width = 188 };
            // Ticked only when a phone number came in; the user may still change both the box and
            // the number.
            CBSendSMS = new CheckBox { Text = "SMS", Left = 120, Top = 66, Width = 188, Checked = !string.IsNullOrEmpty(cellPhone) };
            BtnOk = new Button { Text = "OK", Left = 152, Top = 96, Width = 75 };
            // This DialogResult closes the dialog without any call, and CancelButton gives Esc the
            // same effect.
            BtnCancel = new Button { Text = LC.Localizer != null ? LC.Localizer["Common.Cancel"] : "Cancel", Left = 233, Top = 96, Width = 75, DialogResult = DialogResult.Cancel };
            BtnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { LblWorker, LblPhone, TBoxPhone, CBSendSMS, BtnOk, BtnCancel });
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
        }

        /// <summary>The code the worker enters in the app; set once the session is made.</summary>
        public string RegistrationCode { get; private set; }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Stops a second click from starting another CreateWorkerSession while one is pending;
            // CreateWorkerCompleted enables it again.
            BtnOk.Enabled = false;
            Cursor = Cursors.WaitCursor;
            // Returns at once, and WorkerAPIManager posts the callback back to this window's
            // thread, so the callback can touch the controls.
            WorkerAPIManager.CreateWorkerAsync(mWorkerId, TBoxPhone.Text.Trim(), CBSendSMS.Checked, CreateWorkerCompleted);
        }

        private void CreateWorkerCompleted(CreateWorkerSessionResponse response, Exception exception)
        {
            // Restored before any branch, because the error branches leave the dialog open for
            // another try.
            Cursor = Cursors.Default;
            BtnOk.Enabled = true;
            if (exception != null)
            {
                // An exception means no reply was built and response is null, so the code returns
                // before reading it.
                Logs.Log(Logs.LogLevel.Error, exception);
                TorlafenMessageBox.Show(exception.Message, "", MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return;
            }
            if (response.ErrorCode == ResultCode.Ok)
            {
                // Setting DialogResult closes a modal form; if Result is null, RegistrationCode
                // stays null even on success.
                RegistrationCode = response.Result != null ? response.Result.RegistrationCode : null;
                DialogResult = DialogResult.OK;
            }
            else if (response.ErrorCode == ResultCode.WorkerSessionExists)
            {
                DialogResult = DialogResult.Retry;
            }
            else
            {
                // Any other code leaves the dialog open, e.g. InvalidPhoneNumber shows the text
                // localized under "CardFiles.WorkerAPI.InvalidPhoneNumber".
                TorlafenMessageBox.Show(WorkerAPIManager.GetErrorMessage(response.ErrorCode), "", MessageBoxButtons.OK, MessageBoxIconA.Stop);
            }
        }
    }
}
