namespace Torlafen.CardFiles {
    public partial class FOrgUnitEdit {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.comboMPK1 = new Torlafen.CommonComp.ComboMPK();
            this.button1 = new System.Windows.Forms.Button();
            this.BtnMPK = new System.Windows.Forms.Button();
            this.BtnExternalSysNameChange = new System.Windows.Forms.Button();
            this.BtnChoseFirm = new System.Windows.Forms.Button();
            this.LabelFirmLocalization = new System.Windows.Forms.Label();
            this.TBFirmLocalization = new System.Windows.Forms.TextBox();
            this.LabelNip = new System.Windows.Forms.Label();
            this.TextBoxNip = new System.Windows.Forms.TextBox();
            this.TextBoxIdExternalSys = new System.Windows.Forms.TextBox();
            this.TextBoxEmail = new System.Windows.Forms.TextBox();
            this.TextBoxRegon = new System.Windows.Forms.TextBox();
            this.LabelPhone = new System.Windows.Forms.Label();
            this.TextBoxFax = new System.Windows.Forms.TextBox();
            this.LabelRegon = new System.Windows.Forms.Label();
            this.LabelMPK = new System.Windows.Forms.Label();
            this.LabelIdExternalSys = new System.Windows.Forms.Label();
            this.TextBoxPhone = new System.Windows.Forms.TextBox();
            this.LabelEmail = new System.Windows.Forms.Label();
            this.LabelUrl = new System.Windows.Forms.Label();
            this.LabelFax = new System.Windows.Forms.Label();
            this.TextBoxUrl = new System.Windows.Forms.TextBox();
            this.TabItOtherData = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.ComboBoxNadrzJO = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.LabelJednNadrzJO = new System.Windows.Forms.Label();
            this.LabelNazwaJO = new System.Windows.Forms.Label();
            this.TextBoxNazwaJO = new System.Windows.Forms.TextBox();
            this.TabItMain = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.ComboBoxState = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TextBoxCountry = new System.Windows.Forms.TextBox();
            this.LabelState = new System.Windows.Forms.Label();
            this.LabelCountry = new System.Windows.Forms.Label();
            this.LabelCountrCode = new System.Windows.Forms.Label();
            this.LabelStreet = new System.Windows.Forms.Label();
            this.LabelCity = new System.Windows.Forms.Label();
            this.TextBoxPost = new System.Windows.Forms.TextBox();
            this.TextBoxStreet = new System.Windows.Forms.TextBox();
            this.LabelPost = new System.Windows.Forms.Label();
            this.TextBoxPostCode = new System.Windows.Forms.TextBox();
            this.TextBoxCity = new System.Windows.Forms.TextBox();
            this.LabelPostCode = new System.Windows.Forms.Label();
            this.TabItAddres = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.XmlControls = new Torlafen.CommonComp.XmlControls();
            this.TabItRegInfo = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.TextBoxNameL2 = new System.Windows.Forms.TextBox();
            this.LabelNameL2 = new System.Windows.Forms.Label();
            this.LabelNameL1 = new System.Windows.Forms.Label();
            this.TextBoxNameL1 = new System.Windows.Forms.TextBox();
            this.TabItName = new DevComponents.DotNetBar.TabItem(this.components);
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemMain = new DevComponents.DotNetBar.ButtonItem();
            this.BItemName = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddres = new DevComponents.DotNetBar.ButtonItem();
            this.BItemOtherData = new DevComponents.DotNetBar.ButtonItem();
            this.BItemRegInfo = new DevComponents.DotNetBar.ButtonItem();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.CBCountryCode = new CountryCombo(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = false;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel4);
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel5);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(155, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 1;
            this.tabControl1.Size = new System.Drawing.Size(462, 288);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.MultilineNoNavigationbox;
            this.tabControl1.Tabs.Add(this.TabItMain);
            this.tabControl1.Tabs.Add(this.TabItName);
            this.tabControl1.Tabs.Add(this.TabItAddres);
            this.tabControl1.Tabs.Add(this.TabItOtherData);
            this.tabControl1.Tabs.Add(this.TabItRegInfo);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.comboMPK1);
            this.tabControlPanel4.Controls.Add(this.button1);
            this.tabControlPanel4.Controls.Add(this.BtnMPK);
            this.tabControlPanel4.Controls.Add(this.BtnExternalSysNameChange);
            this.tabControlPanel4.Controls.Add(this.BtnChoseFirm);
            this.tabControlPanel4.Controls.Add(this.LabelFirmLocalization);
            this.tabControlPanel4.Controls.Add(this.TBFirmLocalization);
            this.tabControlPanel4.Controls.Add(this.LabelNip);
            this.tabControlPanel4.Controls.Add(this.TextBoxNip);
            this.tabControlPanel4.Controls.Add(this.TextBoxIdExternalSys);
            this.tabControlPanel4.Controls.Add(this.TextBoxEmail);
            this.tabControlPanel4.Controls.Add(this.TextBoxRegon);
            this.tabControlPanel4.Controls.Add(this.LabelPhone);
            this.tabControlPanel4.Controls.Add(this.TextBoxFax);
            this.tabControlPanel4.Controls.Add(this.LabelRegon);
            this.tabControlPanel4.Controls.Add(this.LabelMPK);
            this.tabControlPanel4.Controls.Add(this.LabelIdExternalSys);
            this.tabControlPanel4.Controls.Add(this.TextBoxPhone);
            this.tabControlPanel4.Controls.Add(this.LabelEmail);
            this.tabControlPanel4.Controls.Add(this.LabelUrl);
            this.tabControlPanel4.Controls.Add(this.LabelFax);
            this.tabControlPanel4.Controls.Add(this.TextBoxUrl);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(462, 262);
            // 
            // 
            // 
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = -90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabItOtherData;
            // 
            // comboMPK1
            // 
            this.comboMPK1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboMPK1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboMPK1.DisplayMember = "Text";
            this.comboMPK1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMPK1.DropDownHeight = 150;
            this.comboMPK1.DropDownWidth = 300;
            this.comboMPK1.FormattingEnabled = true;
            this.comboMPK1.IntegralHeight = false;
            this.comboMPK1.ItemHeight = 14;
            this.comboMPK1.Location = new System.Drawing.Point(186, 229);
            this.comboMPK1.MaxDropDownItems = 25;
            this.comboMPK1.MPK = new int?();
            this.comboMPK1.Name = "comboMPK1";
            this.comboMPK1.Size = new System.Drawing.Size(200, 20);
            this.comboMPK1.Sorted = true;
            this.comboMPK1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboMPK1.TabIndex = 38;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(238)));
            this.button1.ForeColor = System.Drawing.Color.Red;
            this.button1.Location = new System.Drawing.Point(415, 176);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 22);
            this.button1.TabIndex = 36;
            this.button1.Text = "X";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // BtnMPK
            // 
            this.BtnMPK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMPK.Location = new System.Drawing.Point(389, 228);
            this.BtnMPK.Name = "BtnMPK";
            this.BtnMPK.Size = new System.Drawing.Size(24, 22);
            this.BtnMPK.TabIndex = 36;
            this.BtnMPK.Text = "...";
            this.BtnMPK.UseVisualStyleBackColor = true;
            this.BtnMPK.Click += new System.EventHandler(this.BtnMPK_Click);
            // 
            // BtnExternalSysNameChange
            // 
            this.BtnExternalSysNameChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExternalSysNameChange.Location = new System.Drawing.Point(389, 202);
            this.BtnExternalSysNameChange.Name = "BtnExternalSysNameChange";
            this.BtnExternalSysNameChange.Size = new System.Drawing.Size(24, 22);
            this.BtnExternalSysNameChange.TabIndex = 36;
            this.BtnExternalSysNameChange.Text = "...";
            this.BtnExternalSysNameChange.UseVisualStyleBackColor = true;
            this.BtnExternalSysNameChange.Click += new System.EventHandler(this.BtnExternalSysNameChange_Click);
            // 
            // BtnChoseFirm
            // 
            this.BtnChoseFirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseFirm.Location = new System.Drawing.Point(389, 176);
            this.BtnChoseFirm.Name = "BtnChoseFirm";
            this.BtnChoseFirm.Size = new System.Drawing.Size(24, 22);
            this.BtnChoseFirm.TabIndex = 36;
            this.BtnChoseFirm.Text = "...";
            this.BtnChoseFirm.UseVisualStyleBackColor = true;
            this.BtnChoseFirm.Click += new System.EventHandler(this.BtnChoseFirm_Click);
            // 
            // LabelFirmLocalization
            // 
            this.LabelFirmLocalization.Location = new System.Drawing.Point(51, 177);
            this.LabelFirmLocalization.Name = "LabelFirmLocalization";
            this.LabelFirmLocalization.Size = new System.Drawing.Size(129, 16);
            this.LabelFirmLocalization.TabIndex = 37;
            this.LabelFirmLocalization.Text = "Obszar dla jednostki";
            this.LabelFirmLocalization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBFirmLocalization
            // 
            this.TBFirmLocalization.Enabled = false;
            this.TBFirmLocalization.Location = new System.Drawing.Point(186, 177);
            this.TBFirmLocalization.MaxLength = 250;
            this.TBFirmLocalization.Name = "TBFirmLocalization";
            this.TBFirmLocalization.Size = new System.Drawing.Size(200, 20);
            this.TBFirmLocalization.TabIndex = 35;
            // 
            // LabelNip
            // 
            this.LabelNip.BackColor = System.Drawing.Color.Transparent;
            this.LabelNip.Location = new System.Drawing.Point(43, 24);
            this.LabelNip.Name = "LabelNip";
            this.LabelNip.Size = new System.Drawing.Size(138, 13);
            this.LabelNip.TabIndex = 34;
            this.LabelNip.Text = "LabelNip";
            this.LabelNip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNip
            // 
            this.TextBoxNip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNip.Location = new System.Drawing.Point(186, 21);
            this.TextBoxNip.MaxLength = 20;
            this.TextBoxNip.Name = "TextBoxNip";
            this.TextBoxNip.Size = new System.Drawing.Size(200, 20);
            this.TextBoxNip.TabIndex = 0;
            // 
            // TextBoxIdExternalSys
            // 
            this.TextBoxIdExternalSys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxIdExternalSys.Location = new System.Drawing.Point(186, 203);
            this.TextBoxIdExternalSys.MaxLength = 60;
            this.TextBoxIdExternalSys.Name = "TextBoxIdExternalSys";
            this.TextBoxIdExternalSys.Size = new System.Drawing.Size(200, 20);
            this.TextBoxIdExternalSys.TabIndex = 4;
            // 
            // TextBoxEmail
            // 
            this.TextBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxEmail.Location = new System.Drawing.Point(186, 125);
            this.TextBoxEmail.MaxLength = 60;
            this.TextBoxEmail.Name = "TextBoxEmail";
            this.TextBoxEmail.Size = new System.Drawing.Size(200, 20);
            this.TextBoxEmail.TabIndex = 4;
            // 
            // TextBoxRegon
            // 
            this.TextBoxRegon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxRegon.Location = new System.Drawing.Point(186, 47);
            this.TextBoxRegon.MaxLength = 20;
            this.TextBoxRegon.Name = "TextBoxRegon";
            this.TextBoxRegon.Size = new System.Drawing.Size(200, 20);
            this.TextBoxRegon.TabIndex = 1;
            // 
            // LabelPhone
            // 
            this.LabelPhone.BackColor = System.Drawing.Color.Transparent;
            this.LabelPhone.Location = new System.Drawing.Point(43, 76);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(138, 13);
            this.LabelPhone.TabIndex = 29;
            this.LabelPhone.Text = "LabelPhone";
            this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxFax
            // 
            this.TextBoxFax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxFax.Location = new System.Drawing.Point(186, 99);
            this.TextBoxFax.MaxLength = 15;
            this.TextBoxFax.Name = "TextBoxFax";
            this.TextBoxFax.Size = new System.Drawing.Size(200, 20);
            this.TextBoxFax.TabIndex = 3;
            // 
            // LabelRegon
            // 
            this.LabelRegon.BackColor = System.Drawing.Color.Transparent;
            this.LabelRegon.Location = new System.Drawing.Point(43, 50);
            this.LabelRegon.Name = "LabelRegon";
            this.LabelRegon.Size = new System.Drawing.Size(138, 13);
            this.LabelRegon.TabIndex = 24;
            this.LabelRegon.Text = "LabelRegon";
            this.LabelRegon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMPK
            // 
            this.LabelMPK.BackColor = System.Drawing.Color.Transparent;
            this.LabelMPK.Location = new System.Drawing.Point(6, 231);
            this.LabelMPK.Name = "LabelMPK";
            this.LabelMPK.Size = new System.Drawing.Size(174, 15);
            this.LabelMPK.TabIndex = 26;
            this.LabelMPK.Text = "Centrum kosztów MPK";
            this.LabelMPK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelIdExternalSys
            // 
            this.LabelIdExternalSys.BackColor = System.Drawing.Color.Transparent;
            this.LabelIdExternalSys.Location = new System.Drawing.Point(0, 205);
            this.LabelIdExternalSys.Name = "LabelIdExternalSys";
            this.LabelIdExternalSys.Size = new System.Drawing.Size(181, 15);
            this.LabelIdExternalSys.TabIndex = 26;
            this.LabelIdExternalSys.Text = "Id systemu zewn.";
            this.LabelIdExternalSys.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPhone
            // 
            this.TextBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPhone.Location = new System.Drawing.Point(186, 73);
            this.TextBoxPhone.MaxLength = 15;
            this.TextBoxPhone.Name = "TextBoxPhone";
            this.TextBoxPhone.Size = new System.Drawing.Size(200, 20);
            this.TextBoxPhone.TabIndex = 2;
            // 
            // LabelEmail
            // 
            this.LabelEmail.BackColor = System.Drawing.Color.Transparent;
            this.LabelEmail.Location = new System.Drawing.Point(43, 128);
            this.LabelEmail.Name = "LabelEmail";
            this.LabelEmail.Size = new System.Drawing.Size(138, 13);
            this.LabelEmail.TabIndex = 26;
            this.LabelEmail.Text = "LabelEmail";
            this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelUrl
            // 
            this.LabelUrl.BackColor = System.Drawing.Color.Transparent;
            this.LabelUrl.Location = new System.Drawing.Point(43, 154);
            this.LabelUrl.Name = "LabelUrl";
            this.LabelUrl.Size = new System.Drawing.Size(138, 13);
            this.LabelUrl.TabIndex = 27;
            this.LabelUrl.Text = "LabelUrl";
            this.LabelUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFax
            // 
            this.LabelFax.BackColor = System.Drawing.Color.Transparent;
            this.LabelFax.Location = new System.Drawing.Point(43, 102);
            this.LabelFax.Name = "LabelFax";
            this.LabelFax.Size = new System.Drawing.Size(138, 13);
            this.LabelFax.TabIndex = 28;
            this.LabelFax.Text = "LabelFax";
            this.LabelFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxUrl
            // 
            this.TextBoxUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxUrl.Location = new System.Drawing.Point(186, 151);
            this.TextBoxUrl.MaxLength = 60;
            this.TextBoxUrl.Name = "TextBoxUrl";
            this.TextBoxUrl.Size = new System.Drawing.Size(200, 20);
            this.TextBoxUrl.TabIndex = 5;
            // 
            // TabItOtherData
            // 
            this.TabItOtherData.AttachedControl = this.tabControlPanel4;
            this.TabItOtherData.BackColor = System.Drawing.SystemColors.Control;
            this.TabItOtherData.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItOtherData.Name = "TabItOtherData";
            this.TabItOtherData.Text = "tabItem4";
            // 
            // tabControlPanel1
            // 
            // 
            // 
            // 
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = -90;
            this.tabControlPanel1.CanvasColor = System.Drawing.Color.Empty;
            this.tabControlPanel1.Controls.Add(this.ComboBoxNadrzJO);
            this.tabControlPanel1.Controls.Add(this.LabelJednNadrzJO);
            this.tabControlPanel1.Controls.Add(this.LabelNazwaJO);
            this.tabControlPanel1.Controls.Add(this.TextBoxNazwaJO);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(462, 262);
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabItMain;
            // 
            // ComboBoxNadrzJO
            // 
            this.ComboBoxNadrzJO.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ComboBoxNadrzJO.BackgroundStyle.Class = "TextBoxBorder";
            this.ComboBoxNadrzJO.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ComboBoxNadrzJO.ButtonDropDown.Visible = true;
            this.ComboBoxNadrzJO.ImageIndex = 0;
            this.ComboBoxNadrzJO.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ComboBoxNadrzJO.Location = new System.Drawing.Point(164, 74);
            this.ComboBoxNadrzJO.Name = "ComboBoxNadrzJO";
            this.ComboBoxNadrzJO.SelectedUnit = null;
            this.ComboBoxNadrzJO.SelectedUnitId = -1;
            this.ComboBoxNadrzJO.Size = new System.Drawing.Size(234, 20);
            this.ComboBoxNadrzJO.TabIndex = 1;
            // 
            // LabelJednNadrzJO
            // 
            this.LabelJednNadrzJO.BackColor = System.Drawing.Color.Transparent;
            this.LabelJednNadrzJO.Location = new System.Drawing.Point(23, 71);
            this.LabelJednNadrzJO.Name = "LabelJednNadrzJO";
            this.LabelJednNadrzJO.Size = new System.Drawing.Size(134, 23);
            this.LabelJednNadrzJO.TabIndex = 11;
            this.LabelJednNadrzJO.Text = "label2";
            this.LabelJednNadrzJO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNazwaJO
            // 
            this.LabelNazwaJO.BackColor = System.Drawing.Color.Transparent;
            this.LabelNazwaJO.Location = new System.Drawing.Point(26, 46);
            this.LabelNazwaJO.Name = "LabelNazwaJO";
            this.LabelNazwaJO.Size = new System.Drawing.Size(131, 23);
            this.LabelNazwaJO.TabIndex = 10;
            this.LabelNazwaJO.Text = "label1";
            this.LabelNazwaJO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNazwaJO
            // 
            this.TextBoxNazwaJO.Location = new System.Drawing.Point(164, 48);
            this.TextBoxNazwaJO.MaxLength = 50;
            this.TextBoxNazwaJO.Name = "TextBoxNazwaJO";
            this.TextBoxNazwaJO.Size = new System.Drawing.Size(234, 20);
            this.TextBoxNazwaJO.TabIndex = 0;
            // 
            // TabItMain
            // 
            this.TabItMain.AttachedControl = this.tabControlPanel1;
            this.TabItMain.BackColor = System.Drawing.SystemColors.Control;
            this.TabItMain.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItMain.Name = "TabItMain";
            this.TabItMain.Text = "tabItem1";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.ComboBoxState);
            this.tabControlPanel3.Controls.Add(this.CBCountryCode);
            this.tabControlPanel3.Controls.Add(this.TextBoxCountry);
            this.tabControlPanel3.Controls.Add(this.LabelState);
            this.tabControlPanel3.Controls.Add(this.LabelCountry);
            this.tabControlPanel3.Controls.Add(this.LabelCountrCode);
            this.tabControlPanel3.Controls.Add(this.LabelStreet);
            this.tabControlPanel3.Controls.Add(this.LabelCity);
            this.tabControlPanel3.Controls.Add(this.TextBoxPost);
            this.tabControlPanel3.Controls.Add(this.TextBoxStreet);
            this.tabControlPanel3.Controls.Add(this.LabelPost);
            this.tabControlPanel3.Controls.Add(this.TextBoxPostCode);
            this.tabControlPanel3.Controls.Add(this.TextBoxCity);
            this.tabControlPanel3.Controls.Add(this.LabelPostCode);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(462, 262);
            // 
            // 
            // 
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = -90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabItAddres;
            // 
            // ComboBoxState
            // 
            this.ComboBoxState.DisplayMember = "Text";
            this.ComboBoxState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxState.FormattingEnabled = true;
            this.ComboBoxState.ItemHeight = 14;
            this.ComboBoxState.Location = new System.Drawing.Point(110, 74);
            this.ComboBoxState.Name = "ComboBoxState";
            this.ComboBoxState.Size = new System.Drawing.Size(125, 20);
            this.ComboBoxState.TabIndex = 41;
            // 
            // TextBoxCountry
            // 
            this.TextBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxCountry.Location = new System.Drawing.Point(110, 170);
            this.TextBoxCountry.MaxLength = 30;
            this.TextBoxCountry.Name = "TextBoxCountry";
            this.TextBoxCountry.Size = new System.Drawing.Size(79, 20);
            this.TextBoxCountry.TabIndex = 40;
            this.TextBoxCountry.Visible = false;
            // 
            // LabelState
            // 
            this.LabelState.BackColor = System.Drawing.Color.Transparent;
            this.LabelState.Location = new System.Drawing.Point(12, 77);
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(92, 13);
            this.LabelState.TabIndex = 37;
            this.LabelState.Text = "LabelState";
            this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCountry
            // 
            this.LabelCountry.BackColor = System.Drawing.Color.Transparent;
            this.LabelCountry.Location = new System.Drawing.Point(12, 173);
            this.LabelCountry.Name = "LabelCountry";
            this.LabelCountry.Size = new System.Drawing.Size(92, 13);
            this.LabelCountry.TabIndex = 38;
            this.LabelCountry.Text = "LabelCountry";
            this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelCountry.Visible = false;
            // 
            // LabelCountrCode
            // 
            this.LabelCountrCode.BackColor = System.Drawing.Color.Transparent;
            this.LabelCountrCode.Location = new System.Drawing.Point(9, 55);
            this.LabelCountrCode.Name = "LabelCountrCode";
            this.LabelCountrCode.Size = new System.Drawing.Size(95, 13);
            this.LabelCountrCode.TabIndex = 36;
            this.LabelCountrCode.Text = "LabelCountrCode";
            this.LabelCountrCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStreet
            // 
            this.LabelStreet.BackColor = System.Drawing.Color.Transparent;
            this.LabelStreet.Location = new System.Drawing.Point(12, 129);
            this.LabelStreet.Name = "LabelStreet";
            this.LabelStreet.Size = new System.Drawing.Size(92, 13);
            this.LabelStreet.TabIndex = 34;
            this.LabelStreet.Text = "LabelStreet";
            this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCity
            // 
            this.LabelCity.BackColor = System.Drawing.Color.Transparent;
            this.LabelCity.Location = new System.Drawing.Point(249, 77);
            this.LabelCity.Name = "LabelCity";
            this.LabelCity.Size = new System.Drawing.Size(89, 13);
            this.LabelCity.TabIndex = 28;
            this.LabelCity.Text = "LabelCity";
            this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPost
            // 
            this.TextBoxPost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPost.Location = new System.Drawing.Point(343, 100);
            this.TextBoxPost.MaxLength = 30;
            this.TextBoxPost.Name = "TextBoxPost";
            this.TextBoxPost.Size = new System.Drawing.Size(96, 20);
            this.TextBoxPost.TabIndex = 4;
            // 
            // TextBoxStreet
            // 
            this.TextBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxStreet.Location = new System.Drawing.Point(110, 126);
            this.TextBoxStreet.MaxLength = 50;
            this.TextBoxStreet.Name = "TextBoxStreet";
            this.TextBoxStreet.Size = new System.Drawing.Size(329, 20);
            this.TextBoxStreet.TabIndex = 5;
            // 
            // LabelPost
            // 
            this.LabelPost.BackColor = System.Drawing.Color.Transparent;
            this.LabelPost.Location = new System.Drawing.Point(249, 103);
            this.LabelPost.Name = "LabelPost";
            this.LabelPost.Size = new System.Drawing.Size(89, 13);
            this.LabelPost.TabIndex = 29;
            this.LabelPost.Text = "LabelPost";
            this.LabelPost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPostCode
            // 
            this.TextBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPostCode.Location = new System.Drawing.Point(110, 100);
            this.TextBoxPostCode.MaxLength = 10;
            this.TextBoxPostCode.Name = "TextBoxPostCode";
            this.TextBoxPostCode.Size = new System.Drawing.Size(125, 20);
            this.TextBoxPostCode.TabIndex = 3;
            // 
            // TextBoxCity
            // 
            this.TextBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxCity.Location = new System.Drawing.Point(343, 74);
            this.TextBoxCity.MaxLength = 30;
            this.TextBoxCity.Name = "TextBoxCity";
            this.TextBoxCity.Size = new System.Drawing.Size(96, 20);
            this.TextBoxCity.TabIndex = 2;
            // 
            // LabelPostCode
            // 
            this.LabelPostCode.BackColor = System.Drawing.Color.Transparent;
            this.LabelPostCode.Location = new System.Drawing.Point(12, 103);
            this.LabelPostCode.Name = "LabelPostCode";
            this.LabelPostCode.Size = new System.Drawing.Size(94, 13);
            this.LabelPostCode.TabIndex = 30;
            this.LabelPostCode.Text = "LabelPostCode";
            this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TabItAddres
            // 
            this.TabItAddres.AttachedControl = this.tabControlPanel3;
            this.TabItAddres.BackColor = System.Drawing.SystemColors.Control;
            this.TabItAddres.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItAddres.Name = "TabItAddres";
            this.TabItAddres.Text = "tabItem3";
            // 
            // tabControlPanel5
            // 
            // 
            // 
            // 
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.ForeColor.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Style.GradientAngle = -90;
            this.tabControlPanel5.CanvasColor = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Controls.Add(this.XmlControls);
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(462, 262);
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.TabItRegInfo;
            // 
            // XmlControls
            // 
            this.XmlControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.XmlControls.BackColor = System.Drawing.Color.Transparent;
            this.XmlControls.Location = new System.Drawing.Point(1, 48);
            this.XmlControls.Name = "XmlControls";
            this.XmlControls.Size = new System.Drawing.Size(460, 213);
            this.XmlControls.TabIndex = 1;
            // 
            // TabItRegInfo
            // 
            this.TabItRegInfo.AttachedControl = this.tabControlPanel5;
            this.TabItRegInfo.BackColor = System.Drawing.SystemColors.Control;
            this.TabItRegInfo.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItRegInfo.Name = "TabItRegInfo";
            this.TabItRegInfo.Text = "tabItem5";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.TextBoxNameL2);
            this.tabControlPanel2.Controls.Add(this.LabelNameL2);
            this.tabControlPanel2.Controls.Add(this.LabelNameL1);
            this.tabControlPanel2.Controls.Add(this.TextBoxNameL1);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(462, 262);
            // 
            // 
            // 
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = -90;
            this.tabControlPanel2.TabIndex = 0;
            this.tabControlPanel2.TabItem = this.TabItName;
            // 
            // TextBoxNameL2
            // 
            this.TextBoxNameL2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNameL2.Location = new System.Drawing.Point(164, 74);
            this.TextBoxNameL2.MaxLength = 60;
            this.TextBoxNameL2.Name = "TextBoxNameL2";
            this.TextBoxNameL2.Size = new System.Drawing.Size(200, 20);
            this.TextBoxNameL2.TabIndex = 1;
            // 
            // LabelNameL2
            // 
            this.LabelNameL2.BackColor = System.Drawing.Color.Transparent;
            this.LabelNameL2.Location = new System.Drawing.Point(20, 77);
            this.LabelNameL2.Name = "LabelNameL2";
            this.LabelNameL2.Size = new System.Drawing.Size(138, 13);
            this.LabelNameL2.TabIndex = 12;
            this.LabelNameL2.Text = "LabelNameL2";
            this.LabelNameL2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNameL1
            // 
            this.LabelNameL1.BackColor = System.Drawing.Color.Transparent;
            this.LabelNameL1.Location = new System.Drawing.Point(20, 51);
            this.LabelNameL1.Name = "LabelNameL1";
            this.LabelNameL1.Size = new System.Drawing.Size(138, 13);
            this.LabelNameL1.TabIndex = 13;
            this.LabelNameL1.Text = "LabelNameL1";
            this.LabelNameL1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNameL1
            // 
            this.TextBoxNameL1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNameL1.Location = new System.Drawing.Point(164, 48);
            this.TextBoxNameL1.MaxLength = 60;
            this.TextBoxNameL1.Name = "TextBoxNameL1";
            this.TextBoxNameL1.Size = new System.Drawing.Size(200, 20);
            this.TextBoxNameL1.TabIndex = 0;
            // 
            // TabItName
            // 
            this.TabItName.AttachedControl = this.tabControlPanel2;
            this.TabItName.BackColor = System.Drawing.SystemColors.Control;
            this.TabItName.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItName.Name = "TabItName";
            this.TabItName.Text = "tabItem2";
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            // 
            // 
            // 
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.tlo_kartoteka_firm;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
            this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.PanelMenu.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderLeftWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderRightWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderTopWidth = 1;
            this.PanelMenu.BackgroundStyle.Class = "";
            this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.PanelMenu.BackgroundStyle.PaddingBottom = 1;
            this.PanelMenu.BackgroundStyle.PaddingLeft = 1;
            this.PanelMenu.BackgroundStyle.PaddingRight = 1;
            this.PanelMenu.BackgroundStyle.PaddingTop = 1;
            this.PanelMenu.ContainerControlProcessDialogKey = true;
            this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelMenu.FadeEffect = false;
            this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemMain,
            this.BItemName,
            this.BItemAddres,
            this.BItemOtherData,
            this.BItemRegInfo});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(155, 288);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.PanelMenu.TabIndex = 10;
            this.PanelMenu.Text = "itemPanel1";
            // 
            // BItemMain
            // 
            this.BItemMain.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemMain.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemMain.Name = "BItemMain";
            this.BItemMain.OptionGroup = "Menu";
            this.BItemMain.Text = "Main";
            this.BItemMain.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemName
            // 
            this.BItemName.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemName.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemName.Name = "BItemName";
            this.BItemName.OptionGroup = "Menu";
            this.BItemName.Text = "Name";
            this.BItemName.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemAddres
            // 
            this.BItemAddres.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemAddres.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemAddres.Name = "BItemAddres";
            this.BItemAddres.OptionGroup = "Menu";
            this.BItemAddres.Text = "Addres";
            this.BItemAddres.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemOtherData
            // 
            this.BItemOtherData.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemOtherData.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemOtherData.Name = "BItemOtherData";
            this.BItemOtherData.OptionGroup = "Menu";
            this.BItemOtherData.Text = "OtherData";
            this.BItemOtherData.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemRegInfo
            // 
            this.BItemRegInfo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemRegInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BItemRegInfo.Name = "BItemRegInfo";
            this.BItemRegInfo.OptionGroup = "Menu";
            this.BItemRegInfo.Text = "RegInfo";
            this.BItemRegInfo.Click += new System.EventHandler(this.BItem_Click);
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 288);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(617, 48);
            this.saveCancelLogo1.TabIndex = 1;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // CBCountryCode
            // 
            this.CBCountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBCountryCode.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBCountryCode.BackgroundStyle.Class = "TextBoxBorder";
            this.CBCountryCode.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBCountryCode.ButtonDropDown.Visible = true;
            this.CBCountryCode.CountryCode = "";
            this.CBCountryCode.DropDownWidth = 200;
            this.CBCountryCode.IdCountry = -1;
            this.CBCountryCode.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBCountryCode.Location = new System.Drawing.Point(110, 48);
            this.CBCountryCode.Name = "CBCountryCode";
            this.CBCountryCode.Size = new System.Drawing.Size(329, 20);
            this.CBCountryCode.TabIndex = 0;
            this.CBCountryCode.SelectedIndexChanged += new System.EventHandler(this.CBCountryCode_SelectedIndexChanged);
            // 
            // FOrgUnitEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 336);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FOrgUnitEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FOrgUnitEdit";
            this.Load += new System.EventHandler(this.FOrgUnitEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel4.PerformLayout();
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.tabControlPanel5.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.tabControlPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabItMain;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabItName;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.Label LabelJednNadrzJO;
        private System.Windows.Forms.Label LabelNazwaJO;
        private System.Windows.Forms.TextBox TextBoxNazwaJO;
        private System.Windows.Forms.TextBox TextBoxNameL2;
        private System.Windows.Forms.Label LabelNameL2;
        private System.Windows.Forms.Label LabelNameL1;
        private System.Windows.Forms.TextBox TextBoxNameL1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem TabItOtherData;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private System.Windows.Forms.TextBox TextBoxCountry;
        private System.Windows.Forms.Label LabelState;
        private System.Windows.Forms.Label LabelCountry;
        private System.Windows.Forms.Label LabelCountrCode;
        private System.Windows.Forms.Label LabelStreet;
        private System.Windows.Forms.Label LabelCity;
        private System.Windows.Forms.TextBox TextBoxPost;
        private System.Windows.Forms.TextBox TextBoxStreet;
        private System.Windows.Forms.Label LabelPost;
        private System.Windows.Forms.TextBox TextBoxPostCode;
        private System.Windows.Forms.TextBox TextBoxCity;
        private System.Windows.Forms.Label LabelPostCode;
        private DevComponents.DotNetBar.TabItem TabItAddres;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem TabItRegInfo;
        private System.Windows.Forms.Label LabelNip;
        private System.Windows.Forms.TextBox TextBoxNip;
        private System.Windows.Forms.TextBox TextBoxEmail;
        private System.Windows.Forms.TextBox TextBoxRegon;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.TextBox TextBoxFax;
        private System.Windows.Forms.Label LabelRegon;
        private System.Windows.Forms.TextBox TextBoxPhone;
        private System.Windows.Forms.Label LabelEmail;
        private System.Windows.Forms.Label LabelUrl;
        private System.Windows.Forms.Label LabelFax;
        private System.Windows.Forms.TextBox TextBoxUrl;
        private Torlafen.CommonComp.XmlControls XmlControls;
        private Torlafen.CommonComp.ComboTreeUnits ComboBoxNadrzJO;
        private CountryCombo CBCountryCode;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxState;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemMain;
        private DevComponents.DotNetBar.ButtonItem BItemName;
        private DevComponents.DotNetBar.ButtonItem BItemAddres;
        private DevComponents.DotNetBar.ButtonItem BItemOtherData;
        private DevComponents.DotNetBar.ButtonItem BItemRegInfo;
        private System.Windows.Forms.Button BtnChoseFirm;
        private System.Windows.Forms.Label LabelFirmLocalization;
        private System.Windows.Forms.TextBox TBFirmLocalization;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox TextBoxIdExternalSys;
        private System.Windows.Forms.Label LabelIdExternalSys;
        private System.Windows.Forms.Button BtnExternalSysNameChange;
        private Torlafen.CommonComp.ComboMPK comboMPK1; 
        private System.Windows.Forms.Label LabelMPK;
        private System.Windows.Forms.Button BtnMPK;
    }
}
