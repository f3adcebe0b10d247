/*
 * Presents a modal dialog for choosing a configuration file and a license key file from the
 * application data folder. On load it reads the previously chosen names from config.xml in that
 * folder. It then lists each *.alk file that verifies against the built-in public key and each
 * *.cfg file that loads and has a non-empty database server entry, preselecting rows whose names
 * match the saved ones. On OK it requires both selections, stores the bare file names in CfgFile
 * and LicFile, and saves them back to config.xml.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.CommonComp;
using Torlafen.PublicKey;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Summary description for FormSelectLicCfg.
    /// </summary>
	
	public class FormSelectLicCfg : Form
	{
		/// <summary>
		/// Forma za izbor fajlova za licencni kljuc i konfiguraciju
		/// </summary>
        
        private System.ComponentModel.IContainer components;
        private OkCancelLogo LogoBtn;
        private ComboTree CTConfigFile;
        private ComboTree CTLicFile;
        private LabelX labelX1;
        private LabelX labelX2;
        private DevComponents.AdvTree.ColumnHeader ColFileName;
        private DevComponents.AdvTree.ColumnHeader ColDbServer;
        private DevComponents.AdvTree.ColumnHeader ColAppServer;
        private DevComponents.AdvTree.ColumnHeader ColFileLic;
        private DevComponents.AdvTree.ColumnHeader ColClientID;
        private DevComponents.AdvTree.ColumnHeader ColLicenceID;
        private DevComponents.AdvTree.ColumnHeader ColExpDate;
        //*osobine forme...
        //***********************
        private string mLicFile;
        private string mCfgFile;
        /// <summary>
        /// Names remembered from the last run, used only to preselect rows; they stay null when the
        /// data folder is missing.
        /// </summary>
        private string mLastLicFile;
        private string mLastCfgFile;
        private XMLDocSupport mConfig;
        //*osobine forme...
        //***********************
		public FormSelectLicCfg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Enter and Escape are routed to the logo control's OK and Cancel buttons.
			this.CancelButton = this.LogoBtn.CancelButton;
			this.AcceptButton = this.LogoBtn.AcceptButton;
		}
        //*osobine forme...
        //***********************
        #region Osobine fomre...

        public string CfgFile {
            // Holds only the file name without a directory, as taken from the selected node's Tag.
            get { return mCfgFile; }
            set { mCfgFile = value; }
        }

        public string LicFile {
            get { return mLicFile; }
            set { mLicFile = value; }
        }
        #endregion
        
        private void LogoBtn_ClickOk(object sender, System.EventArgs e) {
            // The configuration choice is checked before the license choice, so only the first
            // missing one is reported.
            if (this.CTConfigFile.SelectedNode == null) {
                TorlafenMessageBox.Show("Please select a configuration file", "Warning",
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                // Resetting DialogResult to None keeps the modal form open so the user can correct
                // the selection.
                DialogResult = DialogResult.None;
                return;
            }
            else
                mCfgFile = (string)this.CTConfigFile.SelectedNode.Tag;

            if (this.CTLicFile.SelectedNode == null) {
                DialogResult = DialogResult.None;
                TorlafenMessageBox.Show("Please select a license file", "Warning",
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            else
                mLicFile = (string)this.CTLicFile.SelectedNode.Tag;

            // A fresh document replaces the loaded one, so config.xml ends up holding only the two
            // keys written below.
            mConfig = new XMLDocSupport("Config");
            mConfig.InitDocument();

            mConfig.PutValue("/LastCfgFile", mCfgFile);
            mConfig.PutValue("/LastLicFile", mLicFile);
            mConfig.SaveToFile(AGS.ApplicationDataPath + "\\config.xml");
            
            return;
        }

        private void FormSelectLicCfg_Load(object sender, System.EventArgs e) {
            // Without the folder neither list is filled, which also avoids calling ToLower on the
            // still-null remembered names.
            if (!Directory.Exists(AGS.ApplicationDataPath))
                return;
            
            mConfig = new XMLDocSupport("Config");
            mConfig.LoadFromFile(AGS.ApplicationDataPath + "\\config.xml");
            
            // A missing key yields an empty string, which matches no real file name, so nothing is
            // preselected.
            mLastCfgFile = mConfig.GetValue("/LastCfgFile", "");
            mLastLicFile = mConfig.GetValue("/LastLicFile", "");

            FillLicenseTree(AGS.ApplicationDataPath);
            FillConfigTree(AGS.ApplicationDataPath);
        }
        


        private void FillLicenseTree(string path) {
            DirectoryInfo dir = new DirectoryInfo(path);
            Node n;
            LicenseKey lic;

            foreach (FileInfo fi in dir.GetFiles("*.alk")) {
                // Veryfy license key file
                lic = new LicenseKey();
                // Files that fail to load or fail signature verification are skipped without any
                // message.
                if (!lic.LoadAndVeryfi(fi.FullName, Torlafen.PublicKey.PublicKey.PubKey))
                    continue;
                
                n = new Node();
                this.CTLicFile.Nodes.Add(n);
                n.Text = fi.Name;
                // The Tag is what LogoBtn_ClickOk copies into LicFile, so it must stay the bare
                // name.
                n.Tag = fi.Name;
                // Cells after the node text fill the Client ID, Licence ID and Expiration date
                // columns, in that order.
                n.Cells.Add(new Cell(lic.GetString("/Data/ClientID")));
                n.Cells.Add(new Cell(lic.GetString("/Data/LicenceID")));
                n.Cells.Add(new Cell(lic.GetString("/Data/ExpirationTime")));

                // Comparison ignores case, so a saved name of "Main.ALK" still selects main.alk.
                if (fi.Name.ToLower() == mLastLicFile.ToLower())
                    this.CTLicFile.SelectedNode = n;
            }

        }

        private void FillConfigTree(string path) {
            DirectoryInfo dir = new DirectoryInfo(path);
            Node n;
            XMLDocSupport doc;

            foreach (FileInfo fi in dir.GetFiles("*.cfg")) {
                // Proveri dal je ispravni config
                doc = new XMLDocSupport("Config");
                // A file that does not load as XML is skipped, as is one without a DBServer value
                // below.
                if (!doc.LoadFromFile(fi.FullName))
                    continue;

                if (doc.GetValue("/Main/DBServer", "") == "")                   
                    continue;
                
                n = new Node();
                this.CTConfigFile.Nodes.Add(n);
                n.Text = fi.Name;
                n.Tag = fi.Name;
                // These two cells fill the database server and application server columns after
                // the file name column.
                n.Cells.Add(new Cell(doc.GetString("/Main/DBServer")));
                n.Cells.Add(new Cell(doc.GetString("/Main/TorlafenServer/Address")));

                if (fi.Name.ToLower() == mLastCfgFile.ToLower())
                    this.CTConfigFile.SelectedNode = n;

            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectLicCfg));
            this.CTConfigFile = new DevComponents.DotNetBar.Controls.ComboTree();
            this.ColFileName = new DevComponents.AdvTree.ColumnHeader();
            this.ColDbServer = new DevComponents.AdvTree.ColumnHeader();
            this.ColAppServer = new DevComponents.AdvTree.ColumnHeader();
            this.CTLicFile = new DevComponents.DotNetBar.Controls.ComboTree();
            this.ColFileLic = new DevComponents.AdvTree.ColumnHeader();
            this.ColClientID = new DevComponents.AdvTree.ColumnHeader();
            this.ColLicenceID = new DevComponents.AdvTree.ColumnHeader();
            this.ColExpDate = new DevComponents.AdvTree.ColumnHeader();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.LogoBtn = new Torlafen.CommonComp.OkCancelLogo();
            this.SuspendLayout();
            // 
            // CTConfigFile
            // 
            this.CTConfigFile.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CTConfigFile.BackgroundStyle.Class = "TextBoxBorder";
            this.CTConfigFile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.CTConfigFile.ButtonDropDown.Visible = true;
            this.CTConfigFile.Columns.Add(this.ColFileName);
            this.CTConfigFile.Columns.Add(this.ColDbServer);
            this.CTConfigFile.Columns.Add(this.ColAppServer);
            this.CTConfigFile.DropDownHeight = 240;
            this.CTConfigFile.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CTConfigFile.Location = new System.Drawing.Point(12, 35);
            this.CTConfigFile.Name = "CTConfigFile";
            this.CTConfigFile.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.CTConfigFile.Size = new System.Drawing.Size(501, 23);
            this.CTConfigFile.TabIndex = 1;
            this.CTConfigFile.WatermarkText = "Select configuration file name";
            // 
            // ColFileName
            // 
            this.ColFileName.Name = "ColFileName";
            this.ColFileName.Text = "File";
            this.ColFileName.Width.Absolute = 150;
            // 
            // ColDbServer
            // 
            this.ColDbServer.Name = "ColDbServer";
            this.ColDbServer.Text = "Database server";
            this.ColDbServer.Width.Absolute = 150;
            // 
            // ColAppServer
            // 
            this.ColAppServer.Name = "ColAppServer";
            this.ColAppServer.Text = "Galtavan server";
            this.ColAppServer.Width.Absolute = 150;
            // 
            // CTLicFile
            // 
            this.CTLicFile.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CTLicFile.BackgroundStyle.Class = "TextBoxBorder";
            this.CTLicFile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.CTLicFile.ButtonDropDown.Visible = true;
            this.CTLicFile.Columns.Add(this.ColFileLic);
            this.CTLicFile.Columns.Add(this.ColClientID);
            this.CTLicFile.Columns.Add(this.ColLicenceID);
            this.CTLicFile.Columns.Add(this.ColExpDate);
            this.CTLicFile.DropDownHeight = 240;
            this.CTLicFile.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CTLicFile.Location = new System.Drawing.Point(12, 91);
            this.CTLicFile.Name = "CTLicFile";
            this.CTLicFile.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.CTLicFile.Size = new System.Drawing.Size(501, 23);
            this.CTLicFile.TabIndex = 2;
            this.CTLicFile.WatermarkText = "Select license key file name";
            // 
            // ColFileLic
            // 
            this.ColFileLic.Name = "ColFileLic";
            this.ColFileLic.Text = "License file";
            this.ColFileLic.Width.Absolute = 150;
            // 
            // ColClientID
            // 
            this.ColClientID.Name = "ColClientID";
            this.ColClientID.Text = "Client ID";
            this.ColClientID.Width.Absolute = 100;
            // 
            // ColLicenceID
            // 
            this.ColLicenceID.Name = "ColLicenceID";
            this.ColLicenceID.Text = "Licence ID";
            this.ColLicenceID.Width.Absolute = 140;
            // 
            // ColExpDate
            // 
            this.ColExpDate.Name = "ColExpDate";
            this.ColExpDate.Text = "Expiration date";
            this.ColExpDate.Width.Absolute = 80;
            // 
            // labelX1
            // 
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(12, 16);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(240, 17);
            this.labelX1.TabIndex = 3;
            this.labelX1.Text = "Configuration file:";
            this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Far;
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.Class = "";
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(12, 71);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(240, 18);
            this.labelX2.TabIndex = 4;
            this.labelX2.Text = "License Key file:";
            this.labelX2.TextLineAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LogoBtn
            // 
            this.LogoBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LogoBtn.Location = new System.Drawing.Point(0, 141);
            this.LogoBtn.MinimumSize = new System.Drawing.Size(0, 48);
            this.LogoBtn.Name = "LogoBtn";
            this.LogoBtn.Size = new System.Drawing.Size(525, 71);
            this.LogoBtn.TabIndex = 0;
            this.LogoBtn.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.LogoBtn_ClickOk);
            // 
            // FormSelectLicCfg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(525, 212);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.CTLicFile);
            this.Controls.Add(this.CTConfigFile);
            this.Controls.Add(this.LogoBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectLicCfg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BradeZa Business - Administrator window";
            this.Load += new System.EventHandler(this.FormSelectLicCfg_Load);
            this.ResumeLayout(false);

        }
		#endregion


	}
}
