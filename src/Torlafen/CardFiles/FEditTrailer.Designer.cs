namespace Torlafen.CardFiles
{
    partial class FEditTrailer
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny być zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana dla obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.TabIdName = new DevComponents.DotNetBar.TabItem(this.components);
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemIdName = new DevComponents.DotNetBar.ButtonItem();
            this.NameCanv = new Torlafen.CardFiles.TrailerNameCanv();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = true;
            // 
            // 
            // 
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(155, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 3;
            this.tabControl1.Size = new System.Drawing.Size(531, 214);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.TabIdName);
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
            this.tabControlPanel1.Size = new System.Drawing.Size(531, 188);
            // 
            // 
            // 
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = -90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabIdName;
            // 
            // TabIdName
            // 
            this.TabIdName.AttachedControl = this.tabControlPanel1;
            this.TabIdName.BackColor = System.Drawing.SystemColors.Control;
            this.TabIdName.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabIdName.Name = "TabIdName";
            this.TabIdName.Text = "Identyfikacja";
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 214);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(686, 48);
            this.saveCancelLogo1.TabIndex = 0;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            // 
            // 
            // 
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.tlo_kartoteka_sam;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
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
            this.BItemIdName});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(155, 214);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMenu.TabIndex = 9;
            this.PanelMenu.Text = "itemPanel1";
            // 
            // BItemIdName
            // 
            this.BItemIdName.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemIdName.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BItemIdName.Name = "BItemIdName";
            this.BItemIdName.OptionGroup = "Menu";
            this.BItemIdName.Text = "Identyfikacja";
            this.BItemIdName.Click += new System.EventHandler(this.BItem_Click);
            // 
            // NameCanv
            // 
            this.NameCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NameCanv.Location = new System.Drawing.Point(1, 1);
            this.NameCanv.Name = "NameCanv";
            this.NameCanv.Size = new System.Drawing.Size(529, 186);
            this.NameCanv.TabIndex = 0;
            // 
            // FEditTrailer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 262);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditTrailer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditTrailer";
            this.Load += new System.EventHandler(this.FEditTrailer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabIdName;
        private TrailerNameCanv NameCanv;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemIdName;
    }
}
