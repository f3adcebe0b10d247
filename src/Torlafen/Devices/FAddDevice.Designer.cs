namespace Torlafen.Devices
{
    partial class FAddDevice
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private DevComponents.DotNetBar.TabItem TabDev;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label LabelDevType;
        private System.Windows.Forms.Label LabelSerialNr;
        private DevComponents.DotNetBar.ButtonItem BItemDevice;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.TextBox TBoxSerialNR;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxVer;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxDevType;
        private System.Windows.Forms.Label LabelVer;
        private System.Windows.Forms.CheckBox ChBDefSensors;
        private System.Windows.Forms.Label LabelAddSensors;
        private System.Windows.Forms.CheckBox ChBActiveReset;
        private System.Windows.Forms.TextBox TBoxPhone;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.Label LabelSMSResetActive;
        
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Forms Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	this.TabDev = new DevComponents.DotNetBar.TabItem(this.components);
        	this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
        	this.panel3 = new System.Windows.Forms.Panel();
        	this.ChBActiveReset = new System.Windows.Forms.CheckBox();
        	this.TBoxPhone = new System.Windows.Forms.TextBox();
        	this.LabelPhone = new System.Windows.Forms.Label();
        	this.ChBDefSensors = new System.Windows.Forms.CheckBox();
        	this.CBoxVer = new DevComponents.DotNetBar.Controls.ComboBoxEx();
        	this.CBoxDevType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
        	this.TBoxSerialNR = new System.Windows.Forms.TextBox();
        	this.LabelVer = new System.Windows.Forms.Label();
        	this.LabelSMSResetActive = new System.Windows.Forms.Label();
        	this.LabelAddSensors = new System.Windows.Forms.Label();
        	this.LabelDevType = new System.Windows.Forms.Label();
        	this.LabelSerialNr = new System.Windows.Forms.Label();
        	this.BItemDevice = new DevComponents.DotNetBar.ButtonItem();
        	this.tabControl1 = new DevComponents.DotNetBar.TabControl();
        	this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
        	this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
        	this.tabControlPanel4.SuspendLayout();
        	this.panel3.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
        	this.tabControl1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// TabDev
        	// 
        	this.TabDev.AttachedControl = this.tabControlPanel4;
        	this.TabDev.Name = "TabDev";
        	this.TabDev.Text = "tabItem1";
        	// 
        	// tabControlPanel4
        	// 
        	this.tabControlPanel4.Controls.Add(this.panel3);
        	this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
        	this.tabControlPanel4.Name = "tabControlPanel4";
        	this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
        	this.tabControlPanel4.Size = new System.Drawing.Size(515, 273);
        	this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
        	this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
        	this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.Raised;
        	this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
        	this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
        	            | DevComponents.DotNetBar.eBorderSide.Bottom)));
        	this.tabControlPanel4.Style.GradientAngle = 90;
        	this.tabControlPanel4.TabIndex = 4;
        	this.tabControlPanel4.TabItem = this.TabDev;
        	// 
        	// panel3
        	// 
        	this.panel3.Controls.Add(this.ChBActiveReset);
        	this.panel3.Controls.Add(this.TBoxPhone);
        	this.panel3.Controls.Add(this.LabelPhone);
        	this.panel3.Controls.Add(this.ChBDefSensors);
        	this.panel3.Controls.Add(this.CBoxVer);
        	this.panel3.Controls.Add(this.CBoxDevType);
        	this.panel3.Controls.Add(this.TBoxSerialNR);
        	this.panel3.Controls.Add(this.LabelVer);
        	this.panel3.Controls.Add(this.LabelSMSResetActive);
        	this.panel3.Controls.Add(this.LabelAddSensors);
        	this.panel3.Controls.Add(this.LabelDevType);
        	this.panel3.Controls.Add(this.LabelSerialNr);
        	this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.panel3.Location = new System.Drawing.Point(1, 1);
        	this.panel3.Name = "panel3";
        	this.panel3.Size = new System.Drawing.Size(513, 271);
        	this.panel3.TabIndex = 1;
        	// 
        	// ChBActiveReset
        	// 
        	this.ChBActiveReset.AutoSize = true;
        	this.ChBActiveReset.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.ChBActiveReset.Location = new System.Drawing.Point(192, 161);
        	this.ChBActiveReset.Name = "ChBActiveReset";
        	this.ChBActiveReset.Size = new System.Drawing.Size(15, 14);
        	this.ChBActiveReset.TabIndex = 14;
        	this.ChBActiveReset.UseVisualStyleBackColor = true;
        	// 
        	// TBoxPhone
        	// 
        	this.TBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        	            | System.Windows.Forms.AnchorStyles.Right)));
        	this.TBoxPhone.BackColor = System.Drawing.Color.White;
        	this.TBoxPhone.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        	this.TBoxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
        	this.TBoxPhone.Location = new System.Drawing.Point(192, 131);
        	this.TBoxPhone.MaxLength = 15;
        	this.TBoxPhone.Name = "TBoxPhone";
        	this.TBoxPhone.Size = new System.Drawing.Size(215, 20);
        	this.TBoxPhone.TabIndex = 12;
        	this.TBoxPhone.TabStop = false;
        	// 
        	// LabelPhone
        	// 
        	this.LabelPhone.Location = new System.Drawing.Point(51, 134);
        	this.LabelPhone.Name = "LabelPhone";
        	this.LabelPhone.Size = new System.Drawing.Size(124, 13);
        	this.LabelPhone.TabIndex = 13;
        	this.LabelPhone.Text = "---Nr tel. karty SIM";
        	this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// ChBDefSensors
        	// 
        	this.ChBDefSensors.AutoSize = true;
        	this.ChBDefSensors.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.ChBDefSensors.Location = new System.Drawing.Point(192, 107);
        	this.ChBDefSensors.Name = "ChBDefSensors";
        	this.ChBDefSensors.Size = new System.Drawing.Size(15, 14);
        	this.ChBDefSensors.TabIndex = 11;
        	this.ChBDefSensors.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        	this.ChBDefSensors.UseVisualStyleBackColor = true;
        	this.ChBDefSensors.CheckedChanged += new System.EventHandler(this.ChBDefSensors_CheckedChanged);
        	// 
        	// CBoxVer
        	// 
        	this.CBoxVer.DisplayMember = "Text";
        	this.CBoxVer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        	this.CBoxVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.CBoxVer.FormattingEnabled = true;
        	this.CBoxVer.ItemHeight = 14;
        	this.CBoxVer.Location = new System.Drawing.Point(192, 189);
        	this.CBoxVer.Name = "CBoxVer";
        	this.CBoxVer.Size = new System.Drawing.Size(159, 20);
        	this.CBoxVer.TabIndex = 3;
        	this.CBoxVer.Visible = false;
        	// 
        	// CBoxDevType
        	// 
        	this.CBoxDevType.DisplayMember = "Text";
        	this.CBoxDevType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        	this.CBoxDevType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.CBoxDevType.FormattingEnabled = true;
        	this.CBoxDevType.ItemHeight = 14;
        	this.CBoxDevType.Location = new System.Drawing.Point(192, 47);
        	this.CBoxDevType.MaxDropDownItems = 15;
        	this.CBoxDevType.Name = "CBoxDevType";
        	this.CBoxDevType.Size = new System.Drawing.Size(215, 20);
        	this.CBoxDevType.TabIndex = 2;
        	this.CBoxDevType.SelectionChangeCommitted += new System.EventHandler(this.CBoxDevType_SelectionChangeCommitted);
        	// 
        	// TBoxSerialNR
        	// 
        	this.TBoxSerialNR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        	            | System.Windows.Forms.AnchorStyles.Right)));
        	this.TBoxSerialNR.BackColor = System.Drawing.Color.White;
        	this.TBoxSerialNR.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        	this.TBoxSerialNR.ForeColor = System.Drawing.SystemColors.WindowText;
        	this.TBoxSerialNR.Location = new System.Drawing.Point(192, 77);
        	this.TBoxSerialNR.MaxLength = 50;
        	this.TBoxSerialNR.Name = "TBoxSerialNR";
        	this.TBoxSerialNR.Size = new System.Drawing.Size(159, 20);
        	this.TBoxSerialNR.TabIndex = 1;
        	this.TBoxSerialNR.TabStop = false;
        	// 
        	// LabelVer
        	// 
        	this.LabelVer.Location = new System.Drawing.Point(51, 192);
        	this.LabelVer.Name = "LabelVer";
        	this.LabelVer.Size = new System.Drawing.Size(124, 13);
        	this.LabelVer.TabIndex = 10;
        	this.LabelVer.Text = "Wersja urządzenia";
        	this.LabelVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.LabelVer.Visible = false;
        	// 
        	// LabelSMSResetActive
        	// 
        	this.LabelSMSResetActive.Location = new System.Drawing.Point(51, 160);
        	this.LabelSMSResetActive.Name = "LabelSMSResetActive";
        	this.LabelSMSResetActive.Size = new System.Drawing.Size(124, 13);
        	this.LabelSMSResetActive.TabIndex = 10;
        	this.LabelSMSResetActive.Text = "---SMS-Reset aktywny";
        	this.LabelSMSResetActive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// LabelAddSensors
        	// 
        	this.LabelAddSensors.Location = new System.Drawing.Point(51, 108);
        	this.LabelAddSensors.Name = "LabelAddSensors";
        	this.LabelAddSensors.Size = new System.Drawing.Size(124, 13);
        	this.LabelAddSensors.TabIndex = 10;
        	this.LabelAddSensors.Text = "Dodaj domyślne czujniki";
        	this.LabelAddSensors.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// LabelDevType
        	// 
        	this.LabelDevType.Location = new System.Drawing.Point(51, 50);
        	this.LabelDevType.Name = "LabelDevType";
        	this.LabelDevType.Size = new System.Drawing.Size(124, 13);
        	this.LabelDevType.TabIndex = 10;
        	this.LabelDevType.Text = "Typ urządzenia";
        	this.LabelDevType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// LabelSerialNr
        	// 
        	this.LabelSerialNr.Location = new System.Drawing.Point(51, 80);
        	this.LabelSerialNr.Name = "LabelSerialNr";
        	this.LabelSerialNr.Size = new System.Drawing.Size(124, 13);
        	this.LabelSerialNr.TabIndex = 7;
        	this.LabelSerialNr.Text = "Nr seryjny urządzenia";
        	this.LabelSerialNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// BItemDevice
        	// 
        	this.BItemDevice.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
        	this.BItemDevice.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
        	this.BItemDevice.Name = "BItemDevice";
        	this.BItemDevice.OptionGroup = "Menu";
        	this.BItemDevice.Text = "Urządzenie";
        	// 
        	// tabControl1
        	// 
        	this.tabControl1.CanReorderTabs = true;
        	this.tabControl1.Controls.Add(this.tabControlPanel4);
        	this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.tabControl1.Location = new System.Drawing.Point(155, 0);
        	this.tabControl1.Name = "tabControl1";
        	this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        	this.tabControl1.SelectedTabIndex = 0;
        	this.tabControl1.Size = new System.Drawing.Size(515, 299);
        	this.tabControl1.TabIndex = 15;
        	this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
        	this.tabControl1.Tabs.Add(this.TabDev);
        	this.tabControl1.TabsVisible = false;
        	this.tabControl1.Text = "tabControl1";
        	// 
        	// PanelMenu
        	// 
        	this.PanelMenu.AutoScroll = true;
        	this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
        	this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.tlo_kartoteka_urza;
        	this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TiledBottom;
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
        	        	        	this.BItemDevice});
        	this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
        	this.PanelMenu.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
        	this.PanelMenu.Location = new System.Drawing.Point(0, 0);
        	this.PanelMenu.Name = "PanelMenu";
        	this.PanelMenu.Size = new System.Drawing.Size(155, 299);
        	this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
        	this.PanelMenu.TabIndex = 14;
        	this.PanelMenu.Text = "itemPanel1";
        	// 
        	// saveCancelLogo1
        	// 
        	this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.saveCancelLogo1.Location = new System.Drawing.Point(0, 299);
        	this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
        	this.saveCancelLogo1.Name = "saveCancelLogo1";
        	this.saveCancelLogo1.Size = new System.Drawing.Size(670, 48);
        	this.saveCancelLogo1.TabIndex = 4;
        	this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.ClickSave);
        	this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
        	// 
        	// FAddDevice
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.ClientSize = new System.Drawing.Size(670, 347);
        	this.Controls.Add(this.tabControl1);
        	this.Controls.Add(this.PanelMenu);
        	this.Controls.Add(this.saveCancelLogo1);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.MaximizeBox = false;
        	this.MinimizeBox = false;
        	this.Name = "FAddDevice";
        	this.ShowInTaskbar = false;
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        	this.Text = "Dodawanie urządzenia";
        	this.Load += new System.EventHandler(this.FAddDevice_Load);
        	this.tabControlPanel4.ResumeLayout(false);
        	this.panel3.ResumeLayout(false);
        	this.panel3.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
        	this.tabControl1.ResumeLayout(false);
        	this.ResumeLayout(false);
        }
        #endregion
    }
}
