/*
 * Shows a dialog that checks the new password locally and then hands the change to
 * BaseUsersEdit.ChangePassword, passing whether the old password is skipped. The login argument
 * picks the mode in the constructor: a non-empty login takes the expired-password path for that
 * login, and an empty one uses the logged user's login with the old-password row shown. OK checks
 * for blank fields, then for a mismatch, then the AGS length rule, and closes with OK only when
 * the change succeeds; Cancel closes with Cancel.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Changes the password of a SQL Server login through BaseUsersEdit. With an empty login the
    /// logged user changes his own password and gives the old one; with a login (FormConnect
    /// found its password expired) the old password is not asked for and the change goes
    /// through the stored connection string.
    /// </summary>
    public class PassChange : Form, ILocalizable
    {
        private readonly string mLogin;
        private readonly bool mPasswordExpired;
        private Label LabelOldPass;
        private Label LabelPass;
        private Label LabelRepPass;
        private SecureTextBox TBoxOldPass;
        private SecureTextBox TBoxPass;
        private SecureTextBox TBoxRepPass;
        private OkCancelLogo LogoButtons;

        public PassChange(string login)
        {
            // Any non-empty login, not only an expired one, switches the dialog into the mode that
            // skips the old password.
            mPasswordExpired = !string.IsNullOrEmpty(login);
            // Falls back to an empty string when AGS.Glob.User is null, so mLogin is never null.
            mLogin = mPasswordExpired ? login : (AGS.Glob.User != null ? AGS.Glob.User.Login : "");
            InitializeComponent();
            Localize();
            AcceptButton = LogoButtons.AcceptButton;
            CancelButton = LogoButtons.CancelButton;
            // Hiding the old-password row matches ClickOk, which checks that box for emptiness
            // only when mPasswordExpired is false.
            LabelOldPass.Visible = !mPasswordExpired;
            TBoxOldPass.Visible = !mPasswordExpired;
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["TorlafenClient.MnuPassCh"];
            LabelOldPass.Text = LC.Localizer["TorlafenClient.OldPassword"];
            LabelPass.Text = LC.Localizer["TorlafenClient.Password"];
            LabelRepPass.Text = LC.Localizer["TorlafenClient.RepeatPassword"];
        }

        private void LogoButtons_ClickOk(object sender, EventArgs e)
        {
            if (TBoxPass.Text.Length == 0 || (!mPasswordExpired && TBoxOldPass.Text.Length == 0))
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullPassword"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            if (TBoxPass.Text != TBoxRepPass.Text)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrPrsDiffPass"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            // The check gets only the length, and a false result returns without a message here
            // and keeps the dialog open.
            if (!AGS.IsMin15CharsPasswordTaltevan(TBoxPass.Text.Length))
                return;

            BaseUsersEdit user = new BaseUsersEdit();
            user.Login = new SqlString(mLogin);
            user.Password = new SqlString(TBoxPass.Text);
            // OldPassword is set in both modes; on the expired path it holds the hidden box's
            // text.
            user.OldPassword = new SqlString(TBoxOldPass.Text);
            // BaseUsersEdit shows its own message when the server refuses the change.
            if (!user.ChangePassword(mPasswordExpired))
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void LogoButtons_ClickCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            LabelOldPass = new Label();
            LabelPass = new Label();
            LabelRepPass = new Label();
            TBoxOldPass = new SecureTextBox();
            TBoxPass = new SecureTextBox();
            TBoxRepPass = new SecureTextBox();
            LogoButtons = new OkCancelLogo();
            SuspendLayout();
            Row(LabelOldPass, TBoxOldPass, "LabelOldPass", "TBoxOldPass", "Old password", 12, 1);
            Row(LabelPass, TBoxPass, "LabelPass", "TBoxPass", "Password", 38, 2);
            Row(LabelRepPass, TBoxRepPass, "LabelRepPass", "TBoxRepPass", "Repeat password", 64, 3);
            LogoButtons.Dock = DockStyle.Bottom;
            LogoButtons.Name = "LogoButtons";
            LogoButtons.TabIndex = 4;
            LogoButtons.ClickOk += LogoButtons_ClickOk;
            LogoButtons.ClickCancel += LogoButtons_ClickCancel;
            ClientSize = new Size(300, 140);
            Controls.AddRange(new Control[] { LabelOldPass, TBoxOldPass, LabelPass, TBoxPass, LabelRepPass, TBoxRepPass, LogoButtons });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PassChange";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Password";
            ResumeLayout(false);
        }

        /// <summary>
        /// Lays one label and one masked box side by side at the given top: the label spans x 8 to
        /// 128 and the box x 134 to 284, and the rows at tops 12, 38 and 64 are 26 pixels apart.
        /// </summary>
        private static void Row(Label label, TextBox box, string labelName, string boxName, string text, int top, int tab)
        {
            label.Name = labelName;
            label.Location = new Point(8, top);
            label.Size = new Size(120, 20);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleRight;
            box.Name = boxName;
            box.Location = new Point(134, top);
            box.Size = new Size(150, 20);
            box.TabIndex = tab;
            box.UseSystemPasswordChar = true;
        }
    }
}
