/*
 * A settings page for mailing standard reports. It covers attachment formats, three recipient
 * addresses and the SMTP server. SetContent fills the controls from AGS.Config and its SMTPServer
 * section. GetContent validates the input, writes it back and re-initialises MailSender with the
 * result. The "use default" checkbox decides whether the SMTP fields hold local values or are
 * cleared and read-only. ReportHelper is a separate static helper that maps a measure object id to
 * its owning organisational unit's name through two caches.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Reports
{
    public class RepMailCfgCanv : System.Windows.Forms.UserControl, IConfigCanvas, ILocalizable
    {
        private System.ComponentModel.IContainer components;

        int	  mIdArea = -1;
        private Label LabelAdr1;
        private TextBox TBAdr1;
        private BevelLine BevelAttach;
        private CheckBox CheckPdf;
        private BevelLine BevelAddresses;
        private CheckBox CheckXls;
        private TextBox TBAdr2;
        private Label label1;
        private TextBox TBAdr3;
        private Label label2;
        private BevelLine BewelSMTP;
        private Label LAddrSMTP;
        private TextBox TBoxAddrSMTP;
        private Label LLoginSMTP;
        private TextBox TBoxLoginSMTP;
        private Label LPsswdSMTP;
        private TextBox TBoxPsswdSMTP;
        private Label LPortSMTP;
        private TextBox TBoxPortSMTP;
        private CheckBox ChBoxUseDefault;
        private Label LReplyAddr;
        private TextBox TBoxReplyAddr;

        public RepMailCfgCanv() {

            InitializeComponent();

            // Runs after InitializeComponent because it assigns texts to controls created there;
            // if no localizer is set, the designer's texts stay.
            Localize();
        }
        
        #region Implementation of ILocalizable
        
        public void Localize() {
            
            if (LC.Localizer != null) {
                BevelAttach.Text = LC.Localizer["StdReports.BevelAttach"];
                BevelAddresses.Text = LC.Localizer["StdReports.BevelAddresses"];
                BewelSMTP.Text = LC.Localizer["ConfigTools.BevelSMTP"];
                ChBoxUseDefault.Text = LC.Localizer["ConfigTools.UseDefSMTP"];
                LAddrSMTP.Text = LC.Localizer["ConfigTools.LabelAddrSMTP"];
                LLoginSMTP.Text = LC.Localizer["ConfigTools.LabelLoginSMTP"];
                LPsswdSMTP.Text = LC.Localizer["ConfigTools.LabelPsswdSMTP"];
                LPortSMTP.Text = LC.Localizer["ConfigTools.LabelPortSMTP"];
                LReplyAddr.Text = LC.Localizer["ConfigTools.LabelReplyAddr"];
            }
        }

        #endregion
        
        public void InitContent() {
        }

        public string MenuItemName {
            // Unlike Localize, this reads LC.Localizer without checking it for null.
            get {return LC.Localizer["StdReports.StdReportsMailCfgName"];}
        }

        public void SetContent() {
            CheckPdf.Checked = AGS.Config.GetValue("/Main/StdReports/Mail/AttachPdf", true);
            CheckXls.Checked = AGS.Config.GetValue("/Main/StdReports/Mail/AttachXls", false);
            TBAdr1.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr1", "");
            TBAdr2.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr2", "");
            TBAdr3.Text = AGS.Config.GetValue("/Main/StdReports/Mail/Adr3", "");
            // Assigning Checked raises CheckedChanged when the value changes, so
            // OnUseDefCheckedChange updates the ReadOnly state of the four SMTP fields here too.
            ChBoxUseDefault.Checked = !AGS.Config.SMTPServer.HaveLocalSettings;
            if (!ChBoxUseDefault.Checked) {
                TBoxAddrSMTP.Text = AGS.Config.SMTPServer.Address;
                TBoxLoginSMTP.Text = AGS.Config.SMTPServer.Login;
                TBoxPsswdSMTP.Text = AGS.Config.SMTPServer.Password;
                TBoxReplyAddr.Text = AGS.Config.SMTPServer.ReplyAddress;
            } else {
                // The fields are emptied when defaults are used, so no values from an earlier load
                // stay visible.
                TBoxAddrSMTP.Text = string.Empty;
                TBoxLoginSMTP.Text = string.Empty;
                TBoxPsswdSMTP.Text = string.Empty;
                TBoxReplyAddr.Text = string.Empty;
            }
            // The port is shown in both modes and is the only SMTP value the defaults checkbox
            // does not clear.
            TBoxPortSMTP.Text = AGS.Config.SMTPServer.Port.ToString();
        }

        public bool GetContent() {
            // Checks run only for local settings and stop at the first empty field. Each failure
            // shows a message and returns false before anything is written. Address and login are
            // checked after trimming; password and reply address are checked as typed.
            if (!ChBoxUseDefault.Checked) {
                if (string.IsNullOrEmpty(TBoxAddrSMTP.Text.Trim())) {
                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.SetupSMTPAddrMsg"],
                                                            LC.Localizer["ConfigTools.MailConfig"]);
                    return false;
                }
                if (string.IsNullOrEmpty(TBoxLoginSMTP.Text.Trim())) {
                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.SetupSMTPLoginMsg"],
                                                            LC.Localizer["ConfigTools.MailConfig"]);
                    return false;
                }
                if (string.IsNullOrEmpty(TBoxPsswdSMTP.Text)) {
                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.SetupSMTPPsswdMsg"],
                                                            LC.Localizer["ConfigTools.MailConfig"]);
                    return false;
                }
                if (string.IsNullOrEmpty(TBoxReplyAddr.Text)) {
                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.SetupSMTPReplyAddressMsg"],
                                                            LC.Localizer["ConfigTools.MailConfig"]);
                    return false;
                }
            }
            int port = -1;
            // The text is trimmed before parsing, so " 587 " gives 587. Text like "25a" fails,
            // shows the port message and returns false with nothing saved.
            if (!int.TryParse(TBoxPortSMTP.Text.Trim(), out port)) {
                TorlafenMessageBox.Show(LC.Localizer["ConfigTools.SetupSMTPPortMsg"],
                                                        LC.Localizer["ConfigTools.MailConfig"]);
                return false;
            }
            // This point is reached only after every check above has passed, so a failed
            // validation leaves the configuration unchanged.
            AGS.Config.PutValue("/Main/StdReports/Mail/AttachPdf", CheckPdf.Checked);
            AGS.Config.PutValue("/Main/StdReports/Mail/AttachXls", CheckXls.Checked);
            AGS.Config.PutValue("/Main/StdReports/Mail/Adr1", TBAdr1.Text);
            AGS.Config.PutValue("/Main/StdReports/Mail/Adr2", TBAdr2.Text);
            AGS.Config.PutValue("/Main/StdReports/Mail/Adr3", TBAdr3.Text);
            if (!ChBoxUseDefault.Checked) {
                AGS.Config.SMTPServer.Address = TBoxAddrSMTP.Text.Trim();
                AGS.Config.SMTPServer.Login = TBoxLoginSMTP.Text.Trim();
                AGS.Config.SMTPServer.Password = TBoxPsswdSMTP.Text.Trim();
                AGS.Config.SMTPServer.ReplyAddress = TBoxReplyAddr.Text.Trim();
            } else {
                // With defaults chosen, the four SMTP values are stored as empty strings rather
                // than left at their old values.
                AGS.Config.SMTPServer.Address = string.Empty;
                AGS.Config.SMTPServer.Login = string.Empty;
                AGS.Config.SMTPServer.Password = string.Empty;
                AGS.Config.SMTPServer.ReplyAddress = string.Empty;
            }
            AGS.Config.SMTPServer.Port = port;
            // Called after all SMTPServer properties, including the port, are assigned, so
            // MailSender is initialised from the complete new settings.
            MailSender.Init(AGS.Config.SMTPServer);
            return true;
        }

        public bool GetContent(ref object cnt) {
            return false;
        }

        public void SetContent(object cnt) {
        }

        /// <summary>
        /// Keeps the four SMTP fields read-only while defaults are in use. The designer starts the
        /// checkbox checked and the fields read-only, which matches this rule.
        /// </summary>
        private void OnUseDefCheckedChange(object sender, EventArgs e) {
            TBoxAddrSMTP.ReadOnly = ChBoxUseDefault.Checked;
            TBoxLoginSMTP.ReadOnly = ChBoxUseDefault.Checked;
            TBoxPsswdSMTP.ReadOnly = ChBoxUseDefault.Checked;
            TBoxReplyAddr.ReadOnly = ChBoxUseDefault.Checked;
        }

        /// <summary>
        /// Explicit implementation that forwards the interface's Name to the control's own Name
        /// property.
        /// </summary>
        string IConfigCanvas.Name {
            get { return this.Name; }
            set { this.Name = value; }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout. It also wires ChBoxUseDefault.CheckedChanged to
        /// OnUseDefCheckedChange, which the read-only behaviour depends on.
        /// </summary>
        private void InitializeComponent(){
			this.LabelAdr1 = new System.Windows.Forms.Label();
			this.TBAdr1 = new System.Windows.Forms.TextBox();
			this.CheckPdf = new System.Windows.Forms.CheckBox();
			this.BevelAttach = new Torlafen.Kernel.BevelLine();
			this.BevelAddresses = new Torlafen.Kernel.BevelLine();
			this.CheckXls = new System.Windows.Forms.CheckBox();
			this.TBAdr2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TBAdr3 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BewelSMTP = new Torlafen.Kernel.BevelLine();
			this.LAddrSMTP = new System.Windows.Forms.Label();
			this.TBoxAddrSMTP = new System.Windows.Forms.TextBox();
			this.LLoginSMTP = new System.Windows.Forms.Label();
			this.TBoxLoginSMTP = new System.Windows.Forms.TextBox();
			this.LPsswdSMTP = new System.Windows.Forms.Label();
			this.TBoxPsswdSMTP = new System.Windows.Forms.TextBox();
			this.LPortSMTP = new System.Windows.Forms.Label();
			this.TBoxPortSMTP = new System.Windows.Forms.TextBox();
			this.ChBoxUseDefault = new System.Windows.Forms.CheckBox();
			this.LReplyAddr = new System.Windows.Forms.Label();
			this.TBoxReplyAddr = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// LabelAdr1
			// 
			this.LabelAdr1.Location = new System.Drawing.Point(24, 92);
			this.LabelAdr1.Name = "LabelAdr1";
			this.LabelAdr1.Size = new System.Drawing.Size(52, 16);
			this.LabelAdr1.TabIndex = 9;
			this.LabelAdr1.Text = "1";
			this.LabelAdr1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBAdr1
			// 
			this.TBAdr1.Location = new System.Drawing.Point(82, 92);
			this.TBAdr1.MaxLength = 250;
			this.TBAdr1.Name = "TBAdr1";
			this.TBAdr1.Size = new System.Drawing.Size(281, 20);
			this.TBAdr1.TabIndex = 2;
			// 
			// CheckPdf
			// 
			this.CheckPdf.Location = new System.Drawing.Point(27, 27);
			this.CheckPdf.Name = "CheckPdf";
			this.CheckPdf.Size = new System.Drawing.Size(66, 17);
			this.CheckPdf.TabIndex = 13;
			this.CheckPdf.Text = "Pdf";
			this.CheckPdf.UseVisualStyleBackColor = true;
			// 
			// BevelAttach
			// 
			this.BevelAttach.Angle = 90;
			this.BevelAttach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelAttach.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelAttach.Location = new System.Drawing.Point(3, 3);
			this.BevelAttach.Name = "BevelAttach";
			this.BevelAttach.Size = new System.Drawing.Size(430, 18);
			this.BevelAttach.TabIndex = 8;
			this.BevelAttach.Text = "Ustawienia załaczników";
			// 
			// BevelAddresses
			// 
			this.BevelAddresses.Angle = 90;
			this.BevelAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelAddresses.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelAddresses.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelAddresses.Location = new System.Drawing.Point(3, 62);
			this.BevelAddresses.Name = "BevelAddresses";
			this.BevelAddresses.Size = new System.Drawing.Size(430, 18);
			this.BevelAddresses.TabIndex = 8;
			this.BevelAddresses.Text = "Adresy e-mail";
			// 
			// CheckXls
			// 
			this.CheckXls.Enabled = false;
			this.CheckXls.Location = new System.Drawing.Point(102, 27);
			this.CheckXls.Name = "CheckXls";
			this.CheckXls.Size = new System.Drawing.Size(66, 17);
			this.CheckXls.TabIndex = 13;
			this.CheckXls.Text = "Xls";
			this.CheckXls.UseVisualStyleBackColor = true;
			// 
			// TBAdr2
			// 
			this.TBAdr2.Location = new System.Drawing.Point(82, 117);
			this.TBAdr2.MaxLength = 250;
			this.TBAdr2.Name = "TBAdr2";
			this.TBAdr2.Size = new System.Drawing.Size(281, 20);
			this.TBAdr2.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 117);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "2";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBAdr3
			// 
			this.TBAdr3.Location = new System.Drawing.Point(82, 143);
			this.TBAdr3.MaxLength = 250;
			this.TBAdr3.Name = "TBAdr3";
			this.TBAdr3.Size = new System.Drawing.Size(281, 20);
			this.TBAdr3.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 143);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 16);
			this.label2.TabIndex = 9;
			this.label2.Text = "3";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BewelSMTP
			// 
			this.BewelSMTP.Angle = 90;
			this.BewelSMTP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BewelSMTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BewelSMTP.ForeColor = System.Drawing.Color.DarkBlue;
			this.BewelSMTP.Location = new System.Drawing.Point(3, 169);
			this.BewelSMTP.Name = "BewelSMTP";
			this.BewelSMTP.Size = new System.Drawing.Size(430, 18);
			this.BewelSMTP.TabIndex = 14;
			this.BewelSMTP.Text = "Konfiguracja poczty";
			// 
			// LAddrSMTP
			// 
			this.LAddrSMTP.Location = new System.Drawing.Point(18, 218);
			this.LAddrSMTP.Name = "LAddrSMTP";
			this.LAddrSMTP.Size = new System.Drawing.Size(144, 16);
			this.LAddrSMTP.TabIndex = 16;
			this.LAddrSMTP.Text = "Adres serwera SMTP";
			this.LAddrSMTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxAddrSMTP
			// 
			this.TBoxAddrSMTP.Location = new System.Drawing.Point(168, 217);
			this.TBoxAddrSMTP.MaxLength = 250;
			this.TBoxAddrSMTP.Name = "TBoxAddrSMTP";
			this.TBoxAddrSMTP.ReadOnly = true;
			this.TBoxAddrSMTP.Size = new System.Drawing.Size(195, 20);
			this.TBoxAddrSMTP.TabIndex = 15;
			// 
			// LLoginSMTP
			// 
			this.LLoginSMTP.Location = new System.Drawing.Point(18, 244);
			this.LLoginSMTP.Name = "LLoginSMTP";
			this.LLoginSMTP.Size = new System.Drawing.Size(144, 16);
			this.LLoginSMTP.TabIndex = 18;
			this.LLoginSMTP.Text = "Login";
			this.LLoginSMTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxLoginSMTP
			// 
			this.TBoxLoginSMTP.Location = new System.Drawing.Point(168, 243);
			this.TBoxLoginSMTP.MaxLength = 250;
			this.TBoxLoginSMTP.Name = "TBoxLoginSMTP";
			this.TBoxLoginSMTP.ReadOnly = true;
			this.TBoxLoginSMTP.Size = new System.Drawing.Size(195, 20);
			this.TBoxLoginSMTP.TabIndex = 17;
			// 
			// LPsswdSMTP
			// 
			this.LPsswdSMTP.Location = new System.Drawing.Point(18, 270);
			this.LPsswdSMTP.Name = "LPsswdSMTP";
			this.LPsswdSMTP.Size = new System.Drawing.Size(144, 16);
			this.LPsswdSMTP.TabIndex = 20;
			this.LPsswdSMTP.Text = "Hasło";
			this.LPsswdSMTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxPsswdSMTP
			// 
			this.TBoxPsswdSMTP.Location = new System.Drawing.Point(168, 269);
			this.TBoxPsswdSMTP.MaxLength = 250;
			this.TBoxPsswdSMTP.Name = "TBoxPsswdSMTP";
			this.TBoxPsswdSMTP.PasswordChar = '*';
			this.TBoxPsswdSMTP.ReadOnly = true;
			this.TBoxPsswdSMTP.Size = new System.Drawing.Size(195, 20);
			this.TBoxPsswdSMTP.TabIndex = 19;
			// 
			// LPortSMTP
			// 
			this.LPortSMTP.Location = new System.Drawing.Point(18, 322);
			this.LPortSMTP.Name = "LPortSMTP";
			this.LPortSMTP.Size = new System.Drawing.Size(144, 16);
			this.LPortSMTP.TabIndex = 22;
			this.LPortSMTP.Text = "Port";
			this.LPortSMTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxPortSMTP
			// 
			this.TBoxPortSMTP.Location = new System.Drawing.Point(168, 321);
			this.TBoxPortSMTP.MaxLength = 250;
			this.TBoxPortSMTP.Name = "TBoxPortSMTP";
			this.TBoxPortSMTP.Size = new System.Drawing.Size(                           71, 20);
			this.TBoxPortSMTP.TabIndex = 21;
			this.TBoxPortSMTP.Text = "25";
			this.TBoxPortSMTP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ChBoxUseDefault
			// 
			this.ChBoxUseDefault.Checked = true;
			this.ChBoxUseDefault.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxUseDefault.Location = new System.Drawing.Point(168, 193);
			this.ChBoxUseDefault.Name = "ChBoxUseDefault";
			this.ChBoxUseDefault.Size = new System.Drawing.Size(                           195, 17);
			this.ChBoxUseDefault.TabIndex = 23;
			this.ChBoxUseDefault.Text = "Użyj domyślnych ustawień";
			this.ChBoxUseDefault.UseVisualStyleBackColor = true;
			this.ChBoxUseDefault.CheckedChanged += new System.EventHandler(this.OnUseDefCheckedChange);
			// 
			// LReplyAddr
			// 
			this.LReplyAddr.Location = new System.Drawing.Point(18, 296);
			this.LReplyAddr.Name = "LReplyAddr";
			this.LReplyAddr.Size = new System.Drawing.Size(144, 16);
			this.LReplyAddr.TabIndex = 25;
			this.LReplyAddr.Text = "Adres zwrotny";
			this.LReplyAddr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxReplyAddr
			// 
			this.TBoxReplyAddr.Location = new System.Drawing.Point(168, 295);
			this.TBoxReplyAddr.MaxLength = 250;
			this.TBoxReplyAddr.Name = "TBoxReplyAddr";
			this.TBoxReplyAddr.ReadOnly = true;
			this.TBoxReplyAddr.Size = new System.Drawing.Size(195, 20);
			this.TBoxReplyAddr.TabIndex = 24;
			// 
			// RepMailCfgCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LReplyAddr);
			this.Controls.Add(this.TBoxReplyAddr);
			this.Controls.Add(this.ChBoxUseDefault);
			this.Controls.Add(this.LPortSMTP);
			this.Controls.Add(this.TBoxPortSMTP);
			this.Controls.Add(this.LPsswdSMTP);
			this.Controls.Add(this.TBoxPsswdSMTP);
			this.Controls.Add(this.LLoginSMTP);
			this.Controls.Add(this.TBoxLoginSMTP);
			this.Controls.Add(this.LAddrSMTP);
			this.Controls.Add(this.TBoxAddrSMTP);
			this.Controls.Add(this.BewelSMTP);
			this.Controls.Add(this.CheckXls);
			this.Controls.Add(this.CheckPdf);
			this.Controls.Add(this.BevelAddresses);
			this.Controls.Add(this.BevelAttach);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TBAdr3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TBAdr2);
			this.Controls.Add(this.LabelAdr1);
			this.Controls.Add(this.TBAdr1);
			this.Name = "RepMailCfgCanv";
			this.Size = new System.Drawing.Size(451, 351);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
    }


    public static class ReportHelper {

        private static MeasureObjectsCache moCache;
        private static OrgUnitCache ouCache;

        /// <summary>
        /// Runs once before first use. Because of the "as" casts, a cache of another type leaves
        /// the field null, and GetOwnerName then returns null.
        /// </summary>
        static ReportHelper() {
            moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            ouCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnit) as OrgUnitCache;
        }

        /// <summary>
        /// Follows idMo to a measure object, then its IdOwner to an organisational unit, and
        /// returns that unit's Name. It returns null if either cache is missing or any lookup finds
        /// nothing.
        /// </summary>
        public static string GetOwnerName(int idMo) {
            if (moCache == null || ouCache == null)
                return null;
            MeasureObjectObj moObj = moCache.TryGetItem(idMo);
            if (moObj == null)
                return null;
            OrgUnitObj orgObj = ouCache.TryGetItem(moObj.IdOwner);
            if (orgObj == null)
                return null;
            return orgObj.Name;
        }
    }
}
