/*
 * Runs a login dialog that collects a client database, a login and a password, and closes with OK
 * only when all three are filled in. On load, when the license base name is "Torlafen_AllBases",
 * it connects to the SQL server at DatabaseAddress with the entered credentials. It fills the
 * combo with the "Torlafen_" databases, prefix removed, and preselects the last one used. For any
 * other base the combo shows what ClientWithPrefix set. DatabaseAddress, login and password should
 * be set before the form is shown, because loading reads them. With an "autorun" argument, loading
 * goes straight to the OK handler.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.CommonComp;

namespace Torlafen.TorlafenClient
{
	public class FormLogin : System.Windows.Forms.Form, ILocalizable
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_login;
		private System.Windows.Forms.Label label_pass;
		private System.Windows.Forms.TextBox TextBoxLogin;
		private Torlafen.CommonComp.OkCancelLogo LogoButtons;
		private Torlafen.CommonComp.SecureTextBox TextBoxPass;
        private ComboBox CBoxClient;
        private Label LClient;

		#region ILocalizable Members

		/// <summary>
		/// If no localizer is set, the designer's default texts stay. The constructor calls this
		/// after InitializeComponent, so the labels already exist.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				label_login.Text = LC.Localizer[ "TorlafenClient.Login" ];
				label_pass.Text = LC.Localizer[ "TorlafenClient.Password" ];
                LClient.Text = LC.Localizer["TorlafenClient.Client"];
                Text = LC.Localizer["TorlafenClient.LoginTitle"];
			}
		}

		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		public FormLogin()
		{
			InitializeComponent();
			Localize();
			// Points the form's Enter and Escape handling at the logo panel's buttons.
			AcceptButton = LogoButtons.AcceptButton;
			CancelButton = LogoButtons.CancelButton;
		}

		/// <summary>
		/// Adres bazy danych
		/// </summary>
		public string DatabaseAddress
		{
			get;
			set;
		}

		/// <summary>
		/// Login z przedrostkiem
		/// </summary>
		public string LoginWithPrefix
		{
			get
			{
                // The getter passes the typed text through AGS.AddPrefix. The setter stores the
                // value unchanged.
                return AGS.AddPrefix( TextBoxLogin.Text );
			}
			set
			{
				TextBoxLogin.Text = value;
			}
		}

        /// <summary>
        /// Login bez przedrostka
        /// </summary>
        public string LoginWithoutPrefix
        {
            get
            {
                string result = TextBoxLogin.Text.Trim();
                // With no user prefix in the license, text up to the first underscore is dropped,
                // e.g. "abc_jan" becomes "jan". An underscore at index 0 is kept.
                if (String.IsNullOrEmpty(AGS.LicenseKey.UserPrefix))
                {
                    int loc = result.IndexOf('_');
                    if (loc > 0)
                    {
                        result = result.Substring(loc + 1);
                    }
                }
                return result;
            }
        }

        public string ClientWithPrefix
        {
            get
            {
                // Not trimmed, unlike ClientWithoutPrefix: "North" gives "Torlafen_North", and an
                // empty combo gives "Torlafen_".
                return "Torlafen_" + CBoxClient.Text;
            }
            set
            {
                // Any other name is shown without its "Torlafen_" prefix in the still-disabled
                // combo. Only "Torlafen_AllBases" lets the user choose.
                if (value != "Torlafen_AllBases")
                {
                    // The value must be at least nine characters, or Substring throws.
                    CBoxClient.Text = value.Substring("Torlafen_".Length);
                }
                else
                {
                    CBoxClient.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Klient
        /// </summary>
        public string ClientWithoutPrefix
        {
            get
            {
                return CBoxClient.Text.Trim();
            }
        }

		/// <summary>
		/// Hasło
		/// </summary>
		public SecureString SecurePassword
		{
			get
			{
				return TextBoxPass.SecureText;
			}
			set
			{
				TextBoxPass.SecureText = value;
			}
		}

		private void OnFormLoad( object sender, EventArgs e )
		{
            // Without the all-bases license there is nothing to list, so only autorun is handled
            // here.
            if (AGS.LicenseKey.BaseName != "Torlafen_AllBases")
            {
                if (AGS.Args["autorun"] != null)
                    OnClickOkButton(this, null);
                return;
            }

            // pobieramy listę dostępnych baz danych
            SqlConnectionStringBuilder _builder = new SqlConnectionStringBuilder();
            _builder.DataSource = DatabaseAddress;
            _builder.UserID = this.LoginWithPrefix;
            _builder.Password = AGS.DecryptString(this.SecurePassword);
            _builder.IntegratedSecurity = false;
            _builder.Encrypt = AGS.Config.Server.SqlConnectionEncrypt;
            _builder.TrustServerCertificate = false;
            _builder.WorkstationID = AGS.WorkstationID;

            SqlDataReader _reader = null;
            SqlConnection _conn = null;
            try
            {
                _conn = new SqlConnection(_builder.ConnectionString);
                _builder.Clear();
                _conn.Open();
                SqlCommand _cmd = _conn.CreateCommand();
                // Lists only databases whose names start with "Torlafen_"; the brackets make the
                // underscore literal, since a bare "_" in LIKE matches any single character.
                _cmd.CommandText = "use master; select name from sys.databases where name like 'Torlafen[_]%' order by name";
                _reader = _cmd.ExecuteReader();
                // A "db" command-line argument takes precedence over the saved LastDBName. With
                // neither, the default "" matches no database.
                string lastDb = AGS.Args["db"] != null ? AGS.Args["db"] : AGS.Config.GetValue("/Main/LastDBName","");
                while (_reader.Read())
                {
                    // name starts from "Torlafen_" and should be skipped
                    string dbName = _reader.GetString(0);
                    // Drops the nine-character "Torlafen_" prefix, e.g. "Torlafen_North" shows as "North".
                    // ClientWithPrefix adds it back.
                    dbName = dbName.Substring(9);
                    CBoxClient.Items.Add(dbName);
                    // Matches case-insensitively. If several names match, the last one read stays
                    // selected.
                    if (dbName.ToLower() == lastDb.ToLower())
                    {
                        CBoxClient.Text = dbName;
                    }
                }
                // Nulling both after closing them keeps the finally block from closing them a
                // second time.
                _reader.Close();
                _reader = null;
                _conn.Close();
                _conn = null;
                
            }
            catch (Exception exc)
            {
                // Failures are only logged. The dialog goes on with whatever items were added, and
                // an empty client is then caught by the OK check.
                Logs.Log(Logs.LogLevel.Error, exc);
            }
            finally
            {
                if (_reader != null)
                    _reader.Close();
                if (_conn != null)
                    _conn.Close();
            }
            // Runs after the list is loaded, so the preselected client is in place before the
            // checks.
            if (AGS.Args["autorun"] != null)
                OnClickOkButton(this, null);
		}

		private void OnClickOkButton( object sender, EventArgs e )
		{
			// Checks client, then login, then password. Setting DialogResult to None keeps the
			// dialog open after the warning. The autorun path calls this with null event args.
			if (CBoxClient.Text.Length <= 0)
			{
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.NullClient" ],
					LC.Localizer[ "Messages.Error" ], MessageBoxButtons.OK,
					MessageBoxIconA.Warning );
				DialogResult = DialogResult.None;
				return;
			}
			if( TextBoxLogin.Text.Length <= 0 )
			{
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.NullLogin" ],
					LC.Localizer[ "Messages.Error" ], MessageBoxButtons.OK,
					MessageBoxIconA.Warning );
				DialogResult = DialogResult.None;
				return;
			}
			if( TextBoxPass.Text.Length <= 0 )
			{
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.NullPassword" ],
					LC.Localizer[ "Messages.Error" ], MessageBoxButtons.OK,
					MessageBoxIconA.Warning );
				DialogResult = DialogResult.None;
				return;
			}
			DialogResult = DialogResult.OK;
            // Reached only after every check passes. It saves the combo text without its prefix,
            // which the next load compares against.
            AGS.Config.PutValue("/Main/LastDBName", CBoxClient.Text);
            AGS.Config.SaveConfig();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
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
            SecureString _pass = new SecureString();
            label_login = new System.Windows.Forms.Label();
            label_pass = new System.Windows.Forms.Label();
            TextBoxLogin = new System.Windows.Forms.TextBox();
            LogoButtons = new Torlafen.CommonComp.OkCancelLogo();
            TextBoxPass = new Torlafen.CommonComp.SecureTextBox();
            CBoxClient = new System.Windows.Forms.ComboBox();
            LClient = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_login
            // 
            label_login.Location = new System.Drawing.Point(10, 43);
            label_login.Name = "label_login";
            label_login.Size = new System.Drawing.Size(100, 23);
            label_login.TabIndex = 3;
            label_login.Text = "Login";
            label_login.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_pass
            // 
            label_pass.Location = new System.Drawing.Point(10, 67);
            label_pass.Name = "label_pass";
            label_pass.Size = new System.Drawing.Size(100, 23);
            label_pass.TabIndex = 4;
            label_pass.Text = "Hasło";
            label_pass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxLogin
            // 
            TextBoxLogin.Location = new System.Drawing.Point(116, 43);
            TextBoxLogin.Name = "TextBoxLogin";
            TextBoxLogin.Size = new System.Drawing.Size(141, 20);
            TextBoxLogin.TabIndex = 1;
            // 
            // LogoButtons
            // 
            LogoButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            LogoButtons.Location = new System.Drawing.Point(0, 102);
            LogoButtons.MinimumSize = new System.Drawing.Size(0, 48);
            LogoButtons.Name = "LogoButtons";
            LogoButtons.Size = new System.Drawing.Size(363, 72);
            LogoButtons.TabIndex = 3;
            LogoButtons.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnClickOkButton);
            // 
            // TextBoxPass
            // 
            TextBoxPass.Location = new System.Drawing.Point(116, 69);
            TextBoxPass.Name = "TextBoxPass";
            TextBoxPass.PasswordChar = '*';
            TextBoxPass.SecureText = _pass;
            TextBoxPass.ShowDialogWhenPasting = false;
            TextBoxPass.Size = new System.Drawing.Size(141, 20);
            TextBoxPass.TabIndex = 2;
            TextBoxPass.UseSystemPasswordChar = true;
            // 
            // CBoxClient
            // 
            CBoxClient.Enabled = false;
            CBoxClient.FormattingEnabled = true;
            CBoxClient.Location = new System.Drawing.Point(116, 16);
            CBoxClient.Name = "CBoxClient";
            CBoxClient.Size = new System.Drawing.Size(141, 21);
            CBoxClient.Sorted = true;
            CBoxClient.TabIndex = 0;
            // 
            // LClient
            // 
            LClient.Location = new System.Drawing.Point(10, 14);
            LClient.Name = "LClient";
            LClient.Size = new System.Drawing.Size(100, 23);
            LClient.TabIndex = 7;
            LClient.Text = "Klient";
            LClient.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(363, 174);
            this.Controls.Add(LClient);
            this.Controls.Add(CBoxClient);
            this.Controls.Add(TextBoxPass);
            this.Controls.Add(LogoButtons);
            this.Controls.Add(TextBoxLogin);
            this.Controls.Add(label_pass);
            this.Controls.Add(label_login);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logowanie";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
