namespace Torlafen.Devices
{
    partial class FModDevice
    {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TabDev = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.TBoxPhone = new System.Windows.Forms.TextBox();
            this.TBoxSerialNR = new System.Windows.Forms.TextBox();
            this.LabelDevType = new System.Windows.Forms.Label();
            this.LabelPhone = new System.Windows.Forms.Label();
            this.LabelSerialNr = new System.Windows.Forms.Label();
            this.BItemDevice = new DevComponents.DotNetBar.ButtonItem();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.ChBActiveReset = new System.Windows.Forms.CheckBox();
            this.TBoxDevType = new System.Windows.Forms.TextBox();
            this.tabControlPanel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            this.TabDev.AttachedControl = this.tabControlPanel4;
            this.TabDev.Name = "TabDev";
            this.TabDev.Text = "tabItem1";
            this.tabControlPanel4.Controls.Add(this.panel3);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(515, 273);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(244)))), ((int)(((byte)(250)))));
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(244)))), ((int)(((byte)(250)))));
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(148)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = 90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabDev;
            this.panel3.Controls.Add(this.ChBActiveReset);
            this.panel3.Controls.Add(this.TBoxPhone);
            this.panel3.Controls.Add(this.TBoxDevType);
            this.panel3.Controls.Add(this.TBoxSerialNR);
            this.panel3.Controls.Add(this.LabelDevType);
            this.panel3.Controls.Add(this.LabelPhone);
            this.panel3.Controls.Add(this.LabelSerialNr);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(1, 1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(513, 271);
            this.panel3.TabIndex = 1;

            this.TBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxPhone.BackColor = System.Drawing.Color.White;
            this.TBoxPhone.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TBoxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxPhone.Location = new System.Drawing.Point(192, 112);
            this.TBoxPhone.MaxLength = 15;
            this.TBoxPhone.Name = "TBoxPhone";
            this.TBoxPhone.Size = new System.Drawing.Size(215, 20);
            this.TBoxPhone.TabIndex = 1;
            this.TBoxPhone.TabStop = false;

            this.TBoxSerialNR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxSerialNR.BackColor = System.Drawing.Color.White;
            this.TBoxSerialNR.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TBoxSerialNR.Enabled = false;
            this.TBoxSerialNR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxSerialNR.Location = new System.Drawing.Point(192, 76);
            this.TBoxSerialNR.MaxLength = 50;
            this.TBoxSerialNR.Name = "TBoxSerialNR";
            this.TBoxSerialNR.Size = new System.Drawing.Size(215, 20);
            this.TBoxSerialNR.TabIndex = 1;
            this.TBoxSerialNR.TabStop = false;

            this.LabelDevType.Location = new System.Drawing.Point(51, 48);
            this.LabelDevType.Name = "LabelDevType";
            this.LabelDevType.Size = new System.Drawing.Size(124, 13);
            this.LabelDevType.TabIndex = 10;
            this.LabelDevType.Text = "---Typ urządzenia";
            this.LabelDevType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelPhone.Location = new System.Drawing.Point(51, 112);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(124, 13);
            this.LabelPhone.TabIndex = 7;
            this.LabelPhone.Text = "---Nr tel. karty SIM";
            this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelSerialNr.Location = new System.Drawing.Point(51, 80);
            this.LabelSerialNr.Name = "LabelSerialNr";
            this.LabelSerialNr.Size = new System.Drawing.Size(124, 13);
            this.LabelSerialNr.TabIndex = 7;
            this.LabelSerialNr.Text = "---Nr seryjny urządzenia";
            this.LabelSerialNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BItemDevice.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemDevice.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BItemDevice.Name = "BItemDevice";
            this.BItemDevice.OptionGroup = "Menu";
            this.BItemDevice.Text = "Urządzenie";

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
            this.PanelMenu.AutoScroll = true;
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.tlo_kartoteka_urza;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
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
            this.PanelMenu.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(155, 299);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.PanelMenu.TabIndex = 14;
            this.PanelMenu.Text = "itemPanel1";
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 299);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(670, 48);
            this.saveCancelLogo1.TabIndex = 4;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            this.ChBActiveReset.AutoSize = true;
            this.ChBActiveReset.Location = new System.Drawing.Point(192, 146);
            this.ChBActiveReset.Name = "ChBActiveReset";
            this.ChBActiveReset.Size = new System.Drawing.Size(131, 17);
            this.ChBActiveReset.TabIndex = 11;
            this.ChBActiveReset.Text = "---SMS-Reset aktywny";
            this.ChBActiveReset.UseVisualStyleBackColor = true;

            this.TBoxDevType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDevType.BackColor = System.Drawing.Color.White;
            this.TBoxDevType.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TBoxDevType.Enabled = false;
            this.TBoxDevType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxDevType.Location = new System.Drawing.Point(192, 44);
            this.TBoxDevType.MaxLength = 50;
            this.TBoxDevType.Name = "TBoxDevType";
            this.TBoxDevType.Size = new System.Drawing.Size(215, 20);
            this.TBoxDevType.TabIndex = 1;
            this.TBoxDevType.TabStop = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 347);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FModDevice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modyfikacja urządzenia";
            this.tabControlPanel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label LabelDevType;
        private System.Windows.Forms.Label LabelSerialNr;
        private DevComponents.DotNetBar.TabItem TabDev;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.ButtonItem BItemDevice;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.TextBox TBoxSerialNR;
        private System.Windows.Forms.TextBox TBoxPhone;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.CheckBox ChBActiveReset;
        private System.Windows.Forms.TextBox TBoxDevType;
    }
}
