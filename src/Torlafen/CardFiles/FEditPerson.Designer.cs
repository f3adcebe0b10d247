namespace Torlafen.CardFiles
{
    partial class FEditPerson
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
            this.LogoButtons = new Torlafen.CommonComp.SaveCancelLogo();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.TabName = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.TabAppoint = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.TabAddress = new DevComponents.DotNetBar.TabItem(this.components);
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemName = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddress = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAppoint = new DevComponents.DotNetBar.ButtonItem();
            this.TabPersonIdentifiers = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.BItemIdentifiers = new DevComponents.DotNetBar.ButtonItem();
            this.PersonIndentifiers = new Torlafen.CardFiles.Canvas.PersonIdentifiersControl();
            this.OrgUnitCanv = new Torlafen.CardFiles.Canvas.PersonOrgUnitCanv();
            this.NameCanv = new Torlafen.CardFiles.Canvas.PersonNameCanv();
            this.AddrCanv = new Torlafen.CardFiles.Canvas.PersonAddrCanv();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogoButtons
            // 
            this.LogoButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LogoButtons.Location = new System.Drawing.Point(0, 299);
            this.LogoButtons.MinimumSize = new System.Drawing.Size(0, 48);
            this.LogoButtons.Name = "LogoButtons";
            this.LogoButtons.Size = new System.Drawing.Size(725, 48);
            this.LogoButtons.TabIndex = 1;
            this.LogoButtons.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.LogoButtons_ClickSave);
            this.LogoButtons.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.LogoButtons_ClickHelp);
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.ColorScheme.TabItemBackground2 = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel4);
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(155, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 1;
            this.tabControl1.Size = new System.Drawing.Size(570, 299);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.TabName);
            this.tabControl1.Tabs.Add(this.TabAddress);
            this.tabControl1.Tabs.Add(this.TabAppoint);
            this.tabControl1.Tabs.Add(this.TabPersonIdentifiers);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.NameCanv);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(570, 273);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabName;
            // 
            // TabName
            // 
            this.TabName.AttachedControl = this.tabControlPanel1;
            this.TabName.Name = "TabName";
            this.TabName.Text = "Imię i nazwisko";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.OrgUnitCanv);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(570, 273);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabAppoint;
            // 
            // TabAppoint
            // 
            this.TabAppoint.AttachedControl = this.tabControlPanel3;
            this.TabAppoint.Name = "TabAppoint";
            this.TabAppoint.Text = "Stanowisko pracy";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.AddrCanv);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(570, 273);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.TabAddress;
            // 
            // TabAddress
            // 
            this.TabAddress.AttachedControl = this.tabControlPanel2;
            this.TabAddress.Name = "TabAddress";
            this.TabAddress.Text = "Adres";
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.tlo_kartoteka_prac;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
            this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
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
            this.BItemName,
            this.BItemAddress,
            this.BItemAppoint,
            this.BItemIdentifiers});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(155, 299);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.PanelMenu.TabIndex = 10;
            this.PanelMenu.Text = "itemPanel1";
            // 
            // BItemName
            // 
            this.BItemName.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemName.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemName.Name = "BItemName";
            this.BItemName.OptionGroup = "Menu";
            this.BItemName.Text = "Imię i nazwisko";
            this.BItemName.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemAddress
            // 
            this.BItemAddress.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemAddress.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemAddress.Name = "BItemAddress";
            this.BItemAddress.OptionGroup = "Menu";
            this.BItemAddress.Text = "Adres";
            this.BItemAddress.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemAppoint
            // 
            this.BItemAppoint.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemAppoint.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemAppoint.Name = "BItemAppoint";
            this.BItemAppoint.OptionGroup = "Menu";
            this.BItemAppoint.Text = "Stanowisko pracy";
            this.BItemAppoint.Click += new System.EventHandler(this.BItem_Click);
            // 
            // TabPersonIdentifiers
            // 
            this.TabPersonIdentifiers.AttachedControl = this.tabControlPanel4;
            this.TabPersonIdentifiers.Name = "TabPersonIdentifiers";
            this.TabPersonIdentifiers.Text = "Identyfikacja";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.PersonIndentifiers);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(570, 273);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = 90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabPersonIdentifiers;
            // 
            // BItemIdentifiers
            // 
            this.BItemIdentifiers.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemIdentifiers.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemIdentifiers.Name = "BItemIdentifiers";
            this.BItemIdentifiers.Text = "Identyfikacja";
            this.BItemIdentifiers.Click += new System.EventHandler(this.BItem_Click);
            // 
            // PersonIndentifiers
            // 
            this.PersonIndentifiers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersonIndentifiers.Location = new System.Drawing.Point(1, 1);
            this.PersonIndentifiers.Name = "PersonIndentifiers";
            this.PersonIndentifiers.Padding = new System.Windows.Forms.Padding(10);
            this.PersonIndentifiers.Size = new System.Drawing.Size(568, 271);
            this.PersonIndentifiers.TabIndex = 0;
            // 
            // OrgUnitCanv
            // 
            this.OrgUnitCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OrgUnitCanv.Location = new System.Drawing.Point(1, 1);
            this.OrgUnitCanv.Name = "OrgUnitCanv";
            this.OrgUnitCanv.Size = new System.Drawing.Size(568, 271);
            this.OrgUnitCanv.TabIndex = 1;
            // 
            // NameCanv
            // 
            this.NameCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NameCanv.Location = new System.Drawing.Point(1, 1);
            this.NameCanv.Name = "NameCanv";
            this.NameCanv.Size = new System.Drawing.Size(568, 271);
            this.NameCanv.TabIndex = 1;
            this.NameCanv.UserPhoto = false;
            // 
            // AddrCanv
            // 
            this.AddrCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AddrCanv.Location = new System.Drawing.Point(1, 1);
            this.AddrCanv.Name = "AddrCanv";
            this.AddrCanv.Size = new System.Drawing.Size(568, 271);
            this.AddrCanv.TabIndex = 1;
            // 
            // FEditPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 347);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.LogoButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FEditPerson";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditPerson";
            this.Load += new System.EventHandler(this.FEditPerson_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.SaveCancelLogo LogoButtons;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabName;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabAddress;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem TabAppoint;
        private Torlafen.CardFiles.Canvas.PersonNameCanv NameCanv;
        private Torlafen.CardFiles.Canvas.PersonAddrCanv AddrCanv;
        private Torlafen.CardFiles.Canvas.PersonOrgUnitCanv OrgUnitCanv;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemName;
        private DevComponents.DotNetBar.ButtonItem BItemAddress;
        private DevComponents.DotNetBar.ButtonItem BItemAppoint;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private Torlafen.CardFiles.Canvas.PersonIdentifiersControl PersonIndentifiers;
        private DevComponents.DotNetBar.TabItem TabPersonIdentifiers;
        private DevComponents.DotNetBar.ButtonItem BItemIdentifiers;
    }
}
