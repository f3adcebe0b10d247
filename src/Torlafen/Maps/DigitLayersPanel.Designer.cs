namespace Torlafen.Maps {
    partial class DigitLayersPanel {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitLayersPanel));
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CHBMainMap = new System.Windows.Forms.CheckBox();
            this.LayersLV = new System.Windows.Forms.ListView();
            this.ColCheck = new System.Windows.Forms.ColumnHeader();
            this.ColID = new System.Windows.Forms.ColumnHeader();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zaznaczWszystkieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.odznaczWszystkieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BItemNote = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExcel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdf = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGenerate = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.BICheckall = new DevComponents.DotNetBar.ButtonItem();
            this.BIUncheck = new DevComponents.DotNetBar.ButtonItem();
            this.BIShow = new DevComponents.DotNetBar.ButtonItem();
            this.BLDigitLayers = new Torlafen.Kernel.BevelLine();
            this.BLMapsVisibility = new Torlafen.Kernel.BevelLine();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(174, 14);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.CHBMainMap);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(310, 39);
            this.panel1.TabIndex = 54;
            // 
            // CHBMainMap
            // 
            this.CHBMainMap.AutoSize = true;
            this.CHBMainMap.Checked = true;
            this.CHBMainMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHBMainMap.Location = new System.Drawing.Point(12, 13);
            this.CHBMainMap.Name = "CHBMainMap";
            this.CHBMainMap.Size = new System.Drawing.Size(101, 17);
            this.CHBMainMap.TabIndex = 2;
            this.CHBMainMap.Text = "---Mapa główna";
            this.CHBMainMap.UseVisualStyleBackColor = true;
            this.CHBMainMap.CheckedChanged += new System.EventHandler(this.CHBMainMap_CheckedChanged);
            // 
            // LayersLV
            // 
            this.LayersLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.LayersLV.BackColor = System.Drawing.Color.White;
            this.LayersLV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LayersLV.CheckBoxes = true;
            this.LayersLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCheck,
            this.ColID,
            this.ColName});
            this.LayersLV.ContextMenuStrip = this.contextMenuStrip1;
            this.LayersLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayersLV.ForeColor = System.Drawing.Color.Black;
            this.LayersLV.FullRowSelect = true;
            this.LayersLV.GridLines = true;
            this.LayersLV.HideSelection = false;
            this.LayersLV.LabelEdit = true;
            this.LayersLV.Location = new System.Drawing.Point(0, 115);
            this.LayersLV.MultiSelect = false;
            this.LayersLV.Name = "LayersLV";
            this.LayersLV.ShowGroups = false;
            this.LayersLV.ShowItemToolTips = true;
            this.LayersLV.Size = new System.Drawing.Size(310, 398);
            this.LayersLV.TabIndex = 55;
            this.LayersLV.UseCompatibleStateImageBehavior = false;
            this.LayersLV.View = System.Windows.Forms.View.Details;
            this.LayersLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LayersLV_ColumnClick);
            this.LayersLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LayersLV_ItemChecked);
            // 
            // ColCheck
            // 
            this.ColCheck.Text = "";
            this.ColCheck.Width = 25;
            // 
            // ColID
            // 
            this.ColID.Text = "---ID";
            this.ColID.Width = 50;
            // 
            // ColName
            // 
            this.ColName.Text = "---Nazwa";
            this.ColName.Width = 160;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zaznaczWszystkieToolStripMenuItem,
            this.odznaczWszystkieToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 48);
            // 
            // zaznaczWszystkieToolStripMenuItem
            // 
            this.zaznaczWszystkieToolStripMenuItem.Name = "zaznaczWszystkieToolStripMenuItem";
            this.zaznaczWszystkieToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.zaznaczWszystkieToolStripMenuItem.Text = "Zaznacz wszystkie";
            this.zaznaczWszystkieToolStripMenuItem.Click += new System.EventHandler(this.CheckAllLayMI_Click);
            // 
            // odznaczWszystkieToolStripMenuItem
            // 
            this.odznaczWszystkieToolStripMenuItem.Name = "odznaczWszystkieToolStripMenuItem";
            this.odznaczWszystkieToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.odznaczWszystkieToolStripMenuItem.Text = "Odznacz wszystkie";
            this.odznaczWszystkieToolStripMenuItem.Click += new System.EventHandler(this.UnCheckAllLayMI_Click);
            // 
            // BItemNote
            // 
            this.BItemNote.Name = "BItemNote";
            this.BItemNote.Text = "Note";
            // 
            // BItemPreview
            // 
            this.BItemPreview.BeginGroup = true;
            this.BItemPreview.ImageIndex = 1;
            this.BItemPreview.Name = "BItemPreview";
            this.BItemPreview.Text = "Preview";
            // 
            // BItemPrint
            // 
            this.BItemPrint.ImageIndex = 2;
            this.BItemPrint.Name = "BItemPrint";
            this.BItemPrint.Text = "Print";
            // 
            // BItemExcel
            // 
            this.BItemExcel.ImageIndex = 3;
            this.BItemExcel.Name = "BItemExcel";
            this.BItemExcel.Text = "Excel";
            // 
            // BItemPdf
            // 
            this.BItemPdf.ImageIndex = 4;
            this.BItemPdf.Name = "BItemPdf";
            this.BItemPdf.Text = "Pdf";
            // 
            // BItemGenerate
            // 
            this.BItemGenerate.BeginGroup = true;
            this.BItemGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemGenerate.FontBold = true;
            this.BItemGenerate.HotFontBold = true;
            this.BItemGenerate.ImageIndex = 0;
            this.BItemGenerate.Name = "BItemGenerate";
            this.BItemGenerate.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(10);
            this.BItemGenerate.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
            this.BItemGenerate.Text = "Generuj";
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "Note";
            // 
            // buttonItem2
            // 
            this.buttonItem2.BeginGroup = true;
            this.buttonItem2.ImageIndex = 1;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "Preview";
            // 
            // buttonItem3
            // 
            this.buttonItem3.ImageIndex = 2;
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "Print";
            // 
            // buttonItem4
            // 
            this.buttonItem4.ImageIndex = 3;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "Excel";
            // 
            // buttonItem5
            // 
            this.buttonItem5.ImageIndex = 4;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "Pdf";
            // 
            // buttonItem6
            // 
            this.buttonItem6.BeginGroup = true;
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.FontBold = true;
            this.buttonItem6.HotFontBold = true;
            this.buttonItem6.ImageIndex = 0;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(10);
            this.buttonItem6.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
            this.buttonItem6.Text = "Generuj";
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BICheckall,
            this.BIUncheck,
            this.BIShow});
            this.bar1.Location = new System.Drawing.Point(0, 90);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(310, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 58;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // BICheckall
            // 
            this.BICheckall.Image = global::Torlafen.Maps.Properties.Resources.Checkall;
            this.BICheckall.Name = "BICheckall";
            this.BICheckall.Text = "buttonItem7";
            this.BICheckall.Click += new System.EventHandler(this.CheckAllLayMI_Click);
            // 
            // BIUncheck
            // 
            this.BIUncheck.Image = global::Torlafen.Maps.Properties.Resources.Uncheck1;
            this.BIUncheck.Name = "BIUncheck";
            this.BIUncheck.Text = "buttonItem8";
            this.BIUncheck.Click += new System.EventHandler(this.UnCheckAllLayMI_Click);
            // 
            // BIShow
            // 
            this.BIShow.Image = global::Torlafen.Maps.Properties.Resources.eye;
            this.BIShow.Name = "BIShow";
            this.BIShow.Text = "buttonItem9";
            this.BIShow.Click += new System.EventHandler(this.buttonItem9_Click);
            // 
            // BLDigitLayers
            // 
            this.BLDigitLayers.Angle = 90;
            this.BLDigitLayers.BackColor = System.Drawing.Color.Transparent;
            this.BLDigitLayers.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLDigitLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLDigitLayers.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLDigitLayers.Location = new System.Drawing.Point(0, 62);
            this.BLDigitLayers.Name = "BLDigitLayers";
            this.BLDigitLayers.Size = new System.Drawing.Size(310, 28);
            this.BLDigitLayers.TabIndex = 56;
            this.BLDigitLayers.Text = "---Warstwy mapy cyfrowej";
            // 
            // BLMapsVisibility
            // 
            this.BLMapsVisibility.Angle = 90;
            this.BLMapsVisibility.BackColor = System.Drawing.Color.Transparent;
            this.BLMapsVisibility.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLMapsVisibility.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLMapsVisibility.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLMapsVisibility.Location = new System.Drawing.Point(0, 0);
            this.BLMapsVisibility.Name = "BLMapsVisibility";
            this.BLMapsVisibility.Size = new System.Drawing.Size(310, 23);
            this.BLMapsVisibility.TabIndex = 53;
            this.BLMapsVisibility.Text = "---Widoczność map";
            // 
            // DigitLayersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(310, 513);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.LayersLV);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.BLDigitLayers);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BLMapsVisibility);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DigitLayersPanel";
            this.Text = "---Ustawienia dodatkowej mapy";
            this.Shown += new System.EventHandler(this.DigitLayersPanel_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
