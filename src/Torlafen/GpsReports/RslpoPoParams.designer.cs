namespace Torlafen.GpsReports
{
    partial class RslpoPoParams
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Torlafen.CommonComp.MObjectList ObjectList;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private System.Windows.Forms.Label LStandFilterGreatMeasUnit;
        private System.Windows.Forms.Label LStandFilterLessMeasUnit;
        private System.Windows.Forms.TextBox TBoxGreatVal;
        private System.Windows.Forms.TextBox TBoxLessVal;
        private System.Windows.Forms.RadioButton RBStandGreatThan;
        private System.Windows.Forms.RadioButton RBStandLessThan;
        private System.Windows.Forms.CheckBox ChBoxFilterStand;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        private Torlafen.Kernel.BevelLine BevelFilters;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxAreaFilter;
        

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana przez Projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.ChBoxFilterStand = new System.Windows.Forms.CheckBox();
            this.RBStandLessThan = new System.Windows.Forms.RadioButton();
            this.RBStandGreatThan = new System.Windows.Forms.RadioButton();
            this.TBoxLessVal = new System.Windows.Forms.TextBox();
            this.TBoxGreatVal = new System.Windows.Forms.TextBox();
            this.LStandFilterLessMeasUnit = new System.Windows.Forms.Label();
            this.LStandFilterGreatMeasUnit = new System.Windows.Forms.Label();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.CBoxAreaFilter = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BevelFilters = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(348, 130);
            // 
            // 
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.BevelFilters);
            this.BackPanel.Controls.Add(this.CBoxAreaFilter);
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.LStandFilterGreatMeasUnit);
            this.BackPanel.Controls.Add(this.LStandFilterLessMeasUnit);
            this.BackPanel.Controls.Add(this.TBoxGreatVal);
            this.BackPanel.Controls.Add(this.TBoxLessVal);
            this.BackPanel.Controls.Add(this.RBStandGreatThan);
            this.BackPanel.Controls.Add(this.RBStandLessThan);
            this.BackPanel.Controls.Add(this.ChBoxFilterStand);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(348, 535);
            // 
            // 
            // 
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(348, 108);
            // 
            // ObjectList
            // 
            this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjectList.EnableWordWrap = true;
            this.ObjectList.FullRowSelect = true;
            this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ObjectList.Location = new System.Drawing.Point(3, 53);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(342, 338);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(313, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            this.BevelLCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLCar.Angle = 90;
            this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCar.Location = new System.Drawing.Point(7, 1);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(338, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // 
            // ChBoxFilterStand
            // 
            this.ChBoxFilterStand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxFilterStand.AutoSize = true;
            this.ChBoxFilterStand.Location = new System.Drawing.Point(12, 452);
            this.ChBoxFilterStand.Name = "ChBoxFilterStand";
            this.ChBoxFilterStand.Size = new System.Drawing.Size(145, 17);
            this.ChBoxFilterStand.TabIndex = 51;
            this.ChBoxFilterStand.Text = "-Wyświetl postoje gdy są:";
            this.ChBoxFilterStand.UseVisualStyleBackColor = true;
            this.ChBoxFilterStand.CheckedChanged += new System.EventHandler(this.OnFilterCheckChanged);
            // 
            // RBStandLessThan
            // 
            this.RBStandLessThan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBStandLessThan.AutoSize = true;
            this.RBStandLessThan.Checked = true;
            this.RBStandLessThan.Enabled = false;
            this.RBStandLessThan.Location = new System.Drawing.Point(31, 475);
            this.RBStandLessThan.Name = "RBStandLessThan";
            this.RBStandLessThan.Size = new System.Drawing.Size(81, 17);
            this.RBStandLessThan.TabIndex = 52;
            this.RBStandLessThan.TabStop = true;
            this.RBStandLessThan.Text = "-krótsze niż:";
            this.RBStandLessThan.UseVisualStyleBackColor = true;
            this.RBStandLessThan.CheckedChanged += new System.EventHandler(this.OnFilterStateChanged);
            // 
            // RBStandGreatThan
            // 
            this.RBStandGreatThan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBStandGreatThan.AutoSize = true;
            this.RBStandGreatThan.Enabled = false;
            this.RBStandGreatThan.Location = new System.Drawing.Point(31, 501);
            this.RBStandGreatThan.Name = "RBStandGreatThan";
            this.RBStandGreatThan.Size = new System.Drawing.Size(81, 17);
            this.RBStandGreatThan.TabIndex = 53;
            this.RBStandGreatThan.Text = "-dłuższe niż";
            this.RBStandGreatThan.UseVisualStyleBackColor = true;
            // 
            // TBoxLessVal
            // 
            this.TBoxLessVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBoxLessVal.Enabled = false;
            this.TBoxLessVal.Location = new System.Drawing.Point(129, 474);
            this.TBoxLessVal.Name = "TBoxLessVal";
            this.TBoxLessVal.Size = new System.Drawing.Size(57, 20);
            this.TBoxLessVal.TabIndex = 54;
            this.TBoxLessVal.Text = "30";
            this.TBoxLessVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBoxGreatVal
            // 
            this.TBoxGreatVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBoxGreatVal.Enabled = false;
            this.TBoxGreatVal.Location = new System.Drawing.Point(129, 500);
            this.TBoxGreatVal.Name = "TBoxGreatVal";
            this.TBoxGreatVal.Size = new System.Drawing.Size(57, 20);
            this.TBoxGreatVal.TabIndex = 55;
            this.TBoxGreatVal.Text = "30";
            this.TBoxGreatVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LStandFilterLessMeasUnit
            // 
            this.LStandFilterLessMeasUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LStandFilterLessMeasUnit.AutoSize = true;
            this.LStandFilterLessMeasUnit.Location = new System.Drawing.Point(192, 477);
            this.LStandFilterLessMeasUnit.Name = "LStandFilterLessMeasUnit";
            this.LStandFilterLessMeasUnit.Size = new System.Drawing.Size(26, 13);
            this.LStandFilterLessMeasUnit.TabIndex = 56;
            this.LStandFilterLessMeasUnit.Text = "-min";
            // 
            // LStandFilterGreatMeasUnit
            // 
            this.LStandFilterGreatMeasUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LStandFilterGreatMeasUnit.AutoSize = true;
            this.LStandFilterGreatMeasUnit.Location = new System.Drawing.Point(192, 503);
            this.LStandFilterGreatMeasUnit.Name = "LStandFilterGreatMeasUnit";
            this.LStandFilterGreatMeasUnit.Size = new System.Drawing.Size(26, 13);
            this.LStandFilterGreatMeasUnit.TabIndex = 57;
            this.LStandFilterGreatMeasUnit.Text = "-min";
            // 
            // TBFind
            // 
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(31, 25);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(313, 20);
            this.TBFind.TabIndex = 59;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // 
            // BFind
            // 
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(4, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BFind.TabIndex = 58;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // 
            // CBoxAreaFilter
            // 
            this.CBoxAreaFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxAreaFilter.DisplayMember = "Text";
            this.CBoxAreaFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxAreaFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxAreaFilter.FormattingEnabled = true;
            this.CBoxAreaFilter.ItemHeight = 14;
            this.CBoxAreaFilter.Location = new System.Drawing.Point(12, 422);
            this.CBoxAreaFilter.Name = "CBoxAreaFilter";
            this.CBoxAreaFilter.Size = new System.Drawing.Size(324, 20);
            this.CBoxAreaFilter.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.CBoxAreaFilter.TabIndex = 60;
            // 
            // BevelFilters
            // 
            this.BevelFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelFilters.Angle = 90;
            this.BevelFilters.BackColor = System.Drawing.Color.Transparent;
            this.BevelFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelFilters.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelFilters.Location = new System.Drawing.Point(4, 397);
            this.BevelFilters.Name = "BevelFilters";
            this.BevelFilters.Size = new System.Drawing.Size(338, 18);
            this.BevelFilters.TabIndex = 61;
            this.BevelFilters.Text = "Filtr";
            // 
            // RslpoPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 643);
            this.Name = "RslpoPoParams";
            this.Text = "RslpoPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
