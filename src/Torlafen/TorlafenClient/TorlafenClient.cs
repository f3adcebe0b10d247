/*
 * Two modal dialogs for the client. FormAdvMsg shows a server message image and sizes itself to
 * fit it. It takes its caption and an optional web link from XML in the message text, opens that
 * link in the shell on click, and records the checkbox state through a stored procedure.
 * FormArchivedDB lists the current database plus archived copies found on the server. The caller
 * sets DBAddress, Login, SecurePassword and DataBase, calls HasArchiveBases to fill the list, then
 * shows the form, whose Load handler labels and adds the archives; ArchivumDB gives the chosen
 * name after OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using FentaTo.Log;

namespace Torlafen.TorlafenClient
{
	/// <summary>
	/// Okno do wyswietlania komunikatu z serwera.
	/// </summary>
	public class FormAdvMsg : Form, ILocalizable
	{
		private Message mMessageInfo;
		/// <summary>
		/// Raw Link text from the message XML; it is checked again by GetWebLink on every click.
		/// </summary>
		private string mUrl;
		
		private System.Windows.Forms.PictureBox AdvPicture;
		private System.Windows.Forms.CheckBox ChBoxNoShow;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The message image must be set, since ResizeForm reads its size here and again on Load.
		/// </summary>
		public FormAdvMsg(Message msg)
		{
			InitializeComponent();
			mMessageInfo = msg;
			Localize();
			ResizeForm();
		}

		public void Localize()
		{
			// Without a localizer the designer caption stays.
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["TorlafenClient.Msg"];
			} 
		}
		private void OnFormLoad(object sender, EventArgs e)
		{
			ResizeForm();
			AdvPicture.Image = mMessageInfo.MsgImage;
			if (!String.IsNullOrEmpty(mMessageInfo.MsgText))
			{
				// MsgText is read as XML. A non-empty Title replaces the localized caption, and
				// the hand cursor appears only when Link passes GetWebLink.
				XMLDocSupport doc = new XMLDocSupport("AdvCfg");
				doc.LoadXML(mMessageInfo.MsgText);
				string title = doc.GetValue(@"/Title", "");
				if (!String.IsNullOrEmpty(title))
					this.Text = title; 
				mUrl = doc.GetValue(@"/Link", "");
				if (GetWebLink(mUrl) != null)
					AdvPicture.Cursor = System.Windows.Forms.Cursors.Hand;
			}
		}
		private void OnImageClick(object sender, EventArgs e)
		{
			// A click on a picture without a usable link does nothing, and any failure to start
			// the shell is swallowed.
			Uri link = GetWebLink(mUrl);
			if (link != null)
			{				
				ProcessStartInfo psi = new ProcessStartInfo(link.AbsoluteUri);
				psi.UseShellExecute = true;
				try
				{
					Process.Start(psi);
				}
				catch
				{
				}
			}
		}
		private static Uri GetWebLink(string url)
		{
			Uri uri;
			// Returns the trimmed text as an absolute Uri only when its scheme is http or https.
			// Empty text, relative paths and other schemes give null.
			if (String.IsNullOrEmpty(url) || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
				return null;
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
				return null;
			return uri;
		}
		/// <summary>
		/// Dopasuj rozmiar okna do rozmiarów przekazanego obrazka
		/// </summary>
		private void ResizeForm()
		{
			// Keeps the form's margin around the picture and swaps the picture size for the image
			// size. For example, a 656x459 form with a 640x398 picture and an 800x600 image gives
			// nw 16 and nh 61, so the form becomes 816x661.
			int w = Size.Width;
			int h = Size.Height;
			if (mMessageInfo.MsgImage.Width != AdvPicture.Size.Width)
			{
				int nw = Size.Width - AdvPicture.Size.Width;
				w = mMessageInfo.MsgImage.Width + nw;
			}
			if (mMessageInfo.MsgImage.Height != AdvPicture.Size.Height)
			{
				int nh = Size.Height - AdvPicture.Size.Height;
				h = mMessageInfo.MsgImage.Height + nh;
			}
			Size = new Size(w, h);
		}

		private void ChBoxNoShow_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox state goes to the stored procedure as @add, so every toggle makes a
			// call and unchecking sends 0.
			bool showAgain = ChBoxNoShow.Checked;

			// Wiadomość produkcyjna nie zna Id tabeli, nie należy kontynuować
			if (mMessageInfo.IdMessage.IsNull)
				return;

            System.Data.SqlClient.SqlConnection conn = null;
            try
            {
                // The connection from AGS.SqlConn is handed back through Unlock in the finally
                // block whether the call succeeds or fails. Errors are only logged.
                conn = AGS.SqlConn;
                var cmd = conn.CreateCommand();

                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "modMessageHide";
                cmd.Parameters.Add("@idMsg", System.Data.SqlDbType.Int).Value = mMessageInfo.IdMessage.Value;
                cmd.Parameters.Add("@idUser", System.Data.SqlDbType.Int).Value = AGS.Glob.User.IdDbUser;
                cmd.Parameters.Add("@add", System.Data.SqlDbType.Bit).Value = showAgain;

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// The picture fills the area above a 22-pixel bottom panel that holds the checkbox. This
		/// fixed strip is part of the margin ResizeForm keeps.
		/// </summary>
		private void InitializeComponent()
		{
			this.AdvPicture = new System.Windows.Forms.PictureBox();
			this.ChBoxNoShow = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.AdvPicture)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// AdvPicture
			// 
			this.AdvPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AdvPicture.Location = new System.Drawing.Point(0, 0);
			this.AdvPicture.Name = "AdvPicture";
			this.AdvPicture.Size = new System.Drawing.Size(640, 398);
			this.AdvPicture.TabIndex = 45;
			this.AdvPicture.TabStop = false;
			this.AdvPicture.Click += new System.EventHandler(this.OnImageClick);
			// 
			// ChBoxNoShow
			// 
			this.ChBoxNoShow.AutoSize = true;
			this.ChBoxNoShow.Location = new System.Drawing.Point(18, 4);
			this.ChBoxNoShow.Name = "ChBoxNoShow";
			this.ChBoxNoShow.Size = new System.Drawing.Size(197, 17);
			this.ChBoxNoShow.TabIndex = 51;
			this.ChBoxNoShow.Text = "Nie pokazuj więcej tego komunikatu";
			this.ChBoxNoShow.UseVisualStyleBackColor = true;
			this.ChBoxNoShow.CheckedChanged += new System.EventHandler(this.ChBoxNoShow_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ChBoxNoShow);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 398);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(640, 22);
			this.panel1.TabIndex = 52;
			// 
			// FormAdvMsg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 420);
			this.Controls.Add(this.AdvPicture);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAdvMsg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormAdvMsg";
			this.Load += new System.EventHandler(this.OnFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.AdvPicture)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
	}

    /// <summary>
    /// Okno wyboru archiwalnej bazy
    /// </summary>
	public class FormArchivedDB : Form, ILocalizable
	{ 
		private string mLogin;
		private string mDB;
		private System.Security.SecureString mPassword;
        /// <summary>
        /// Archived databases found by HasArchiveBases, highest name first. OnFormLoad relabels
        /// them and adds them to the combo box.
        /// </summary>
        private List<GaltavanBase> mDBLists = new List<GaltavanBase>();
        private System.ComponentModel.IContainer components = null;

        private Torlafen.CommonComp.OkCancelLogo LogoButtons;
        private System.Windows.Forms.Label LArchivum;
        private System.Windows.Forms.ComboBox CBoxArchivum;
        private System.Windows.Forms.CheckBox ChBoxRemeberChoise;

		public FormArchivedDB()
		{  
			InitializeComponent();
			Localize();

			// Enter and Esc act on the OK and Cancel buttons of the logo bar.
			this.AcceptButton = LogoButtons.AcceptButton;
			this.CancelButton = LogoButtons.CancelButton;
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.LArchivum.Text = LC.Localizer["TorlafenClient.ChooseArchiveDB"];
				this.ChBoxRemeberChoise.Text = LC.Localizer["TorlafenClient.RemeberDBChoise"];
				this.Text = LC.Localizer["TorlafenClient.ArchivumDBTitle"];
			}
		}

        public bool HasArchiveBases()
        {
            // Returns true only when at least one archived database is found. Any error, including
            // a failed connection or DataBase shorter than nine characters, is logged and gives
            // false.
            bool result = false;
            var cnnStr = new System.Data.SqlClient.SqlConnectionStringBuilder();
            cnnStr.DataSource = DBAddress;
            cnnStr.UserID = mLogin;
            cnnStr.Password = AGS.DecryptString(mPassword);
            cnnStr.IntegratedSecurity = false;
            cnnStr.Encrypt = AGS.Config.Server.SqlConnectionEncrypt;
            cnnStr.TrustServerCertificate = false;
            cnnStr.WorkstationID = AGS.WorkstationID;

            System.Data.SqlClient.SqlDataReader rdr = null;
            System.Data.SqlClient.SqlConnection conn = null;
            try
            {
                conn = new System.Data.SqlClient.SqlConnection(cnnStr.ConnectionString);
                // The builder holds the decrypted password, so it is cleared as soon as the
                // connection has taken its string.
                cnnStr.Clear();
                conn.Open();

                // Wszystkie dostępne bazy, dodaj aktualną
                GaltavanBase dbn = new GaltavanBase(); 
                // The current database goes into the combo box before the query, so it is index 0.
                dbn.FullName = this.mDB;                                
                dbn.Name = "Aktualna";
                dbn.Archived = false;
                CBoxArchivum.Items.Add(dbn);

                var cmd = conn.CreateCommand();
                cmd.CommandText = "use master; select name from sys.databases " + 
                    "where name like 'Old_' + @dbSuffix + '_%' order by name desc";
                // The suffix is DataBase without its first nine characters. Names are matched as
                // Old_, the suffix, an underscore and anything after, sorted descending.
                cmd.Parameters.Add("@dbSuffix", System.Data.SqlDbType.NVarChar, 128).Value = mDB.Substring(9);
                rdr = cmd.ExecuteReader();

                int len = mDB.Substring(9).Length;
                while (rdr.Read())
                {
                    dbn = new GaltavanBase();
                    dbn.FullName = rdr.GetString(0);
                    // Strips Old_, the suffix and the following underscore. With suffix ABC (len
                    // 3), Old_ABC_12345678 starts at index 8 and becomes 12345678.
                    dbn.Name = dbn.FullName.Substring(4 + len + 1);
                    dbn.Archived = true;
                    mDBLists.Add(dbn);
                }
                rdr.Close(); rdr = null;
                conn.Close(); conn = null;
                result = mDBLists.Count >= 1;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (rdr != null) rdr.Close();
                if (conn != null) conn.Close();
            }
            return result;
        }

        public string ArchivumDB
        {
            get
            {
                // Full name of the selected entry, or null when nothing is selected.
                if (CBoxArchivum.SelectedIndex != -1)
                {
                    return ((GaltavanBase)CBoxArchivum.SelectedItem).FullName;
                }
                else
                {
                    return null;
                }
            }
        }

		public string Login
		{
			get { return this.mLogin; }
			set { this.mLogin = value; }
		}

		public string DataBase
		{
			get { return this.mDB; }
			set { this.mDB = value; }
        }

        public string DBAddress { get; set; }

		public SecureString SecurePassword
		{
			get { return this.mPassword; }
			set { this.mPassword = value; }
		}

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Wszystkie dostępne bazy w formacie "Od dnia do dnia"
            for (Int32 i = 0; i<mDBLists.Count; i++)
            {       
                // The list is sorted descending, so the next item has the lower name. Each entry
                // is labelled Od with the next name and do with its own, and the last entry gets
                // only Do. Inserting at 4 and then 7 turns 12345678 into 1234-56-78.
                if (i+1 < mDBLists.Count)
                {
                    String toName = mDBLists[i].Name;
                    toName = toName.Insert(4, "-");
                    toName = toName.Insert(7, "-"); 
                    String fromName = mDBLists[i+1].Name;
                    fromName = fromName.Insert(4, "-");
                    fromName = fromName.Insert(7, "-");
                    mDBLists[i].Name = "Od " + fromName + " do " + toName;
                    CBoxArchivum.Items.Add(mDBLists[i]);
                }
                else
                {
                    String toName = mDBLists[i].Name;
                    toName = toName.Insert(4, "-");
                    toName = toName.Insert(7, "-");
                    mDBLists[i].Name = "Do " + toName;
                    CBoxArchivum.Items.Add(mDBLists[i]);
                }
            }

            // Index 0 is the current database added by HasArchiveBases.
            CBoxArchivum.SelectedIndex = 0;
        }

        void OnClickOkButton(object sender, EventArgs e)
        {
            if (CBoxArchivum.SelectedIndex == -1) // archivum nie jest zaznaczone
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullArchivum"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);

                // None keeps the dialog open after the OK click.
                DialogResult = DialogResult.None;
                return;
            }

            if (ChBoxRemeberChoise.Checked)
            {              
                TorlafenMessageBox.Show(LC.Localizer["Messages.AutoChoseDBInformation"], LC.Localizer["TorlafenClient.AppTitle"],
                    MessageBoxButtons.OK, MessageBoxIconA.Information);

                GaltavanBase dbn = (GaltavanBase)CBoxArchivum.SelectedItem;

                // The full name is stored and ShowArchForm is set to false, then the config is
                // saved at once.
                AGS.Config.PutValue("/Main/Archivum/LastDBName", dbn.FullName);
                AGS.Config.PutValue("/Main/Archivum/ShowArchForm", false);

                AGS.Config.SaveConfig();
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Load is wired to OnFormLoad, and the logo bar's ClickOk to OnClickOkButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.LArchivum = new System.Windows.Forms.Label();
            this.CBoxArchivum = new System.Windows.Forms.ComboBox();
            this.ChBoxRemeberChoise = new System.Windows.Forms.CheckBox();
            this.LogoButtons = new Torlafen.CommonComp.OkCancelLogo();
            this.SuspendLayout();
            // 
            // LArchivum
            // 
            this.LArchivum.Location = new System.Drawing.Point(12, 28);
            this.LArchivum.Name = "LArchivum";
            this.LArchivum.Size = new System.Drawing.Size(130, 23);
            this.LArchivum.TabIndex = 9;
            this.LArchivum.Text = "Archiwum";
            this.LArchivum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxArchivum
            // 
            this.CBoxArchivum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxArchivum.FormattingEnabled = true;
            this.CBoxArchivum.Location = new System.Drawing.Point(148, 30);
            this.CBoxArchivum.Name = "CBoxArchivum";
            this.CBoxArchivum.Size = new System.Drawing.Size(155, 21);
            this.CBoxArchivum.TabIndex = 8;
            // 
            // ChBoxRemeberChoise
            // 
            this.ChBoxRemeberChoise.AutoSize = true;
            this.ChBoxRemeberChoise.Location = new System.Drawing.Point(148, 61);
            this.ChBoxRemeberChoise.Name = "ChBoxRemeberChoise";
            this.ChBoxRemeberChoise.Size = new System.Drawing.Size(131, 17);
            this.ChBoxRemeberChoise.TabIndex = 10;
            this.ChBoxRemeberChoise.Text = "-Zapamiętaj mój wybór";
            this.ChBoxRemeberChoise.UseVisualStyleBackColor = true;
            // 
            // LogoButtons
            // 
            this.LogoButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LogoButtons.Location = new System.Drawing.Point(0, 110);
            this.LogoButtons.MinimumSize = new System.Drawing.Size(0, 48);
            this.LogoButtons.Name = "LogoButtons";
            this.LogoButtons.Size = new System.Drawing.Size(381, 67);
            this.LogoButtons.TabIndex = 4;
            this.LogoButtons.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnClickOkButton);
            // 
            // FormArchivedDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 177);
            this.Controls.Add(this.ChBoxRemeberChoise);
            this.Controls.Add(this.LArchivum);
            this.Controls.Add(this.CBoxArchivum);
            this.Controls.Add(this.LogoButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormArchivedDB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór archiwum";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
