namespace Torlafen.Analisys
{
    partial class AvFuelPoParams
    {
        private System.ComponentModel.IContainer components;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private Torlafen.Kernel.BevelLine BevelLArea;
        private Torlafen.CommonComp.MObjectList ObjectList;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.BevelLArea = new Torlafen.Kernel.BevelLine();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.panel1);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 6);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(309, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            this.BevelLCar.Angle = 90;
            this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCar.Dock = System.Windows.Forms.DockStyle.Top;
            this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCar.Location = new System.Drawing.Point(0, 0);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(345, 16);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "---Pojazd";
            // 
            // BevelLArea
            // 
            this.BevelLArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLArea.Angle = 90;
            this.BevelLArea.BackColor = System.Drawing.Color.Transparent;
            this.BevelLArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLArea.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLArea.Location = new System.Drawing.Point(0, 439);
            this.BevelLArea.Name = "BevelLArea";
            this.BevelLArea.Size = new System.Drawing.Size(339, 15);
            this.BevelLArea.TabIndex = 48;
            this.BevelLArea.Text = "---Planowana Trasa";
            // 
            // ObjectList
            // 
            this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ObjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectList.EnableWordWrap = true;
            this.ObjectList.FullRowSelect = true;
            this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ObjectList.Location = new System.Drawing.Point(0, 50);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(345, 485);
            this.ObjectList.TabIndex = 54;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.ObjectList_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBFind);
            this.panel1.Controls.Add(this.BFind);
            this.panel1.Controls.Add(this.CBTreeUnits);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 34);
            this.panel1.TabIndex = 55;
            // 
            // TBFind
            // 
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(32, 7);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(308, 20);
            this.TBFind.TabIndex = 58;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(5, 6);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // AvFuelPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "AvFuelPoParams";
            this.Text = "AvFuelPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
