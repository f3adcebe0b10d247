/*
 * Collects and saves an e-mail address for one worker, identified by the id passed to the
 * constructor. When shown, the form focuses the text box and completes the prompt with the
 * worker's name from the workers cache. A click on accept or Enter in the text box checks the
 * trimmed text and saves it through the modPersonMail stored procedure. On success it posts a
 * Workers card file message to the server and closes with OK. Editing the text clears any
 * validation message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Dialog that stores an e-mail address for one worker and, after a successful save, notifies
    /// the server about the change.
    /// </summary>
    public class FormAddPersonMail : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX ButtonAccept;
        private DevComponents.DotNetBar.ButtonX ButtonCancel;
        private DevComponents.DotNetBar.LabelX LabelWorker;
        private DevComponents.DotNetBar.Controls.TextBoxX TBEmail;
        private DevComponents.DotNetBar.LabelX LabelError;
        /// <summary>
        /// Id of the worker being edited. The constructor always overwrites the -1 default, and the
        /// stored procedure, the server message and the cache lookup all use it.
        /// </summary>
        private int IdPerson = -1;

        public FormAddPersonMail(int idPerson)
        {
            InitializeComponent();
            IdPerson = idPerson;
            LabelError.Text = "";
            TBEmail.Text = "";
        }

        public string Email
        {
            get 
            { 
                // Callers can read the trimmed address after the dialog closes with OK.
                return TBEmail.Text.Trim();
            }
        }

   
        private void ButtonAccept_Click(object sender, System.EventArgs e)
        {
            LabelError.Text = "";
            // Surrounding spaces are trimmed before the check, so "  " fails it just like empty
            // text.
            string email = TBEmail.Text.Trim();
            // Only the presence of both characters is checked, in any order, so "a.b@" passes.
            if (email.IndexOf('@')<0 || email.IndexOf('.')< 0)
            {
                LabelError.Text = "Adres e-mail ma zawierać znaki  '@'  '.'";
                // ButtonAccept has DialogResult OK set in the designer, so None is needed here to
                // keep the dialog open while the error is shown.
                DialogResult = DialogResult.None;
                return;
            }
            // The server message is posted only after the stored procedure ran without a
            // SqlException.
            if (AddEmailToPerson(IdPerson))
            {
                AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Workers, ModTypes.Ins, IdPerson, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                // OK is set explicitly because the Enter path calls this handler directly, and the
                // button's designer DialogResult does not apply there.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // A failed save closes the dialog with Cancel. The error is only logged.
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns false only on SqlException, and other exceptions propagate. The connection is
        /// unlocked in every case.
        /// </summary>
        private bool AddEmailToPerson(int IdPerson)
        {
            string email = this.Email.Trim();
            // A 60-character address is stored as its first 49 characters, while addresses of up
            // to 50 characters pass unchanged.
            if (email.Length > 50)
                email = email.Substring(0, 49);

            SqlConnection conn = null;
            try
            {
                // The shared connection from AGS is used as is and is not disposed here. It is
                // handed back through SqlConnMgr.Unlock in finally.
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "modPersonMail";
                cmd.Parameters.Add("@idUser", SqlDbType.Int).Value = IdPerson;
                // The parameter size follows the length of the trimmed text.
                cmd.Parameters.Add("@email", SqlDbType.NChar, email.Length).Value = email;
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                // If AGS.SqlConn itself threw, conn is still null when it reaches Unlock.
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }

        private void TBEmail_TextChanged(object sender, System.EventArgs e)
        {
            // The error text disappears as soon as the user edits the address, so a stale message
            // never stays next to new input.
            LabelError.Text = "";
        }

        private void TBEmail_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter runs the same validation and save as the accept button.
                ButtonAccept_Click(this, null);
            }
        }

        private void FormAddPersonMail_Shown(object sender, System.EventArgs e)
        {
            // Focus is set in Shown because controls cannot take focus before the form is visible.
            this.TBEmail.Focus();
            // If the cache is missing, is not a WorkersCache, or lacks this id, the prompt stays
            // without a name. A found worker gives, for example, "… pracownika Kowalski Jan, ".
            WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            WorkerCacheObj wco = null;
            string workerName = "Wprowadź adres e-mail dla pracownika ";
            if (wc != null)
                wco = wc.TryGetItem(IdPerson);
            if (wco != null)
                workerName += string.Format("{0} {1}, ", wco.LastName, wco.Name);
            LabelWorker.Text = workerName;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // components holds only container-owned designer components and may be null when
                // none were created.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

       

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonAccept = new DevComponents.DotNetBar.ButtonX();
            this.ButtonCancel = new DevComponents.DotNetBar.ButtonX();
            this.LabelWorker = new DevComponents.DotNetBar.LabelX();
            this.TBEmail = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.LabelError = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // ButtonAccept
            // 
            this.ButtonAccept.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAccept.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.ButtonAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonAccept.FocusCuesEnabled = false;
            this.ButtonAccept.Location = new System.Drawing.Point(106, 94);
            this.ButtonAccept.Name = "ButtonAccept";
            this.ButtonAccept.Size = new System.Drawing.Size(80, 23);
            this.ButtonAccept.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButtonAccept.TabIndex = 93;
            this.ButtonAccept.Text = "&Zapisz";
            this.ButtonAccept.Click += new System.EventHandler(this.ButtonAccept_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FocusCuesEnabled = false;
            this.ButtonCancel.Location = new System.Drawing.Point(192, 94);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(80, 23);
            this.ButtonCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButtonCancel.TabIndex = 94;
            this.ButtonCancel.Text = "&Anuluj";
            // 
            // LabelWorker
            // 
            this.LabelWorker.BackgroundStyle.Class = "";
            this.LabelWorker.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelWorker.Location = new System.Drawing.Point(14, 12);
            this.LabelWorker.Name = "LabelWorker";
            this.LabelWorker.Size = new System.Drawing.Size(239, 30);
            this.LabelWorker.TabIndex = 95;
            this.LabelWorker.Text = "Wprowadź adres e-mail dla pracownika";
            this.LabelWorker.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.LabelWorker.WordWrap = true;
            // 
            // TBEmail
            // 
            // 
            // 
            // 
            this.TBEmail.Border.Class = "TextBoxBorder";
            this.TBEmail.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBEmail.Location = new System.Drawing.Point(14, 47);
            this.TBEmail.Name = "TBEmail";
            this.TBEmail.Size = new System.Drawing.Size(258, 20);
            this.TBEmail.TabIndex = 96;
            this.TBEmail.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBEmail.WatermarkColor = System.Drawing.Color.Silver;
            this.TBEmail.WatermarkText = "adres@firma.example";
            this.TBEmail.TextChanged += new System.EventHandler(this.TBEmail_TextChanged);
            this.TBEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBEmail_KeyPress);
            // 
            // LabelError
            // 
            this.LabelError.BackgroundStyle.Class = "";
            this.LabelError.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LabelError.Location = new System.Drawing.Point(14, 65);
            this.LabelError.Name = "LabelError";
            this.LabelError.Size = new System.Drawing.Size(239, 23);
            this.LabelError.TabIndex = 95;
            this.LabelError.Text = "Wprowadź adres e-mail dla pracownika";
            // 
            // FormAddPersonMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 129);
            this.Controls.Add(this.TBEmail);
            this.Controls.Add(this.LabelError);
            this.Controls.Add(this.LabelWorker);
            this.Controls.Add(this.ButtonAccept);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddPersonMail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wprowadź e-mail";
            this.Shown += new System.EventHandler(this.FormAddPersonMail_Shown);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
