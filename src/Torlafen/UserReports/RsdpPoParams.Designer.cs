namespace Torlafen.UserReports
{
    partial class RsdpPoParams
    {
        System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        Torlafen.CommonComp.MObjectList ObjectList;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private Torlafen.CommonComp.ComboAggregationValues CBAggreg;
        private Torlafen.Kernel.BevelLine BevelAggregParam;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            components = new System.ComponentModel.Container();
            ObjectList = new Torlafen.CommonComp.MObjectList();
            CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(components);
            BevelLCar = new Torlafen.Kernel.BevelLine();
            CBAggreg = new Torlafen.CommonComp.ComboAggregationValues();
            BevelAggregParam = new Torlafen.Kernel.BevelLine();
            TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            BFind = new DevComponents.DotNetBar.ButtonX();
            BackPanelDt.SuspendLayout();
            BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ObjectList).BeginInit();
            SuspendLayout();
            // 
            // BackPanelDt
            // 
            BackPanelDt.Size = new System.Drawing.Size(348, 130);
            BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            BackPanel.Controls.Add(TBFind);
            BackPanel.Controls.Add(BFind);
            BackPanel.Controls.Add(CBAggreg);
            BackPanel.Controls.Add(BevelAggregParam);
            BackPanel.Controls.Add(ObjectList);
            BackPanel.Controls.Add(CBTreeUnits);
            BackPanel.Controls.Add(BevelLCar);
            BackPanel.Size = new System.Drawing.Size(348, 513);
            BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            DtRangeCanv.Size = new System.Drawing.Size(348, 130);
            // 
            // ObjectList
            // 
            ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(244, 244, 244);
            ObjectList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ObjectList.EnableWordWrap = true;
            ObjectList.FullRowSelect = true;
            ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            ObjectList.Location = new System.Drawing.Point(3, 109);
            ObjectList.Name = "ObjectList";
            ObjectList.NoItemsText = "";
            ObjectList.OnlyEPP = false;
            ObjectList.RedCarsList = null;
            ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.None;
            ObjectList.SelectedVehicle = -1;
            ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            ObjectList.ShowArchived = false;
            ObjectList.ShowCarerMO = true;
            ObjectList.Size = new System.Drawing.Size(342, 396);
            ObjectList.TabIndex = 50;
            ObjectList.Text = "mObjectList1";
            ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            ObjectList.DoubleClick += ObjectList_DoubleClick;
            // 
            // CBTreeUnits
            // 
            CBTreeUnits.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            CBTreeUnits.ButtonDropDown.Visible = true;
            CBTreeUnits.ImageIndex = 0;
            CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            CBTreeUnits.Location = new System.Drawing.Point(32, 80);
            CBTreeUnits.Name = "CBTreeUnits";
            CBTreeUnits.SelectedUnit = null;
            CBTreeUnits.SelectedUnitId = -1;
            CBTreeUnits.Size = new System.Drawing.Size(313, 23);
            CBTreeUnits.TabIndex = 49;
            CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(CBTreeUnits_SelectionChanged);
            // 
            // BevelLCar
            // 
            BevelLCar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BevelLCar.Angle = 90;
            BevelLCar.BackColor = System.Drawing.Color.Transparent;
            BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            BevelLCar.Location = new System.Drawing.Point(3, 56);
            BevelLCar.Name = "BevelLCar";
            BevelLCar.Size = new System.Drawing.Size(342, 18);
            BevelLCar.TabIndex = 48;
            BevelLCar.Text = "Pojazd";
            // 
            // CBAggreg
            // 
            CBAggreg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            CBAggreg.DisplayMember = "Text";
            CBAggreg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            CBAggreg.DropDownHeight = 150;
            CBAggreg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CBAggreg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CBAggreg.FormattingEnabled = true;
            CBAggreg.IntegralHeight = false;
            CBAggreg.ItemHeight = 14;
            CBAggreg.Location = new System.Drawing.Point(3, 30);
            CBAggreg.MaxDropDownItems = 25;
            CBAggreg.Name = "CBAggreg";
            CBAggreg.SelectedID = null;
            CBAggreg.Size = new System.Drawing.Size(342, 20);
            CBAggreg.Sorted = true;
            CBAggreg.TabIndex = 59;
            // 
            // BevelAggregParam
            // 
            BevelAggregParam.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BevelAggregParam.Angle = 90;
            BevelAggregParam.BackColor = System.Drawing.Color.Transparent;
            BevelAggregParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
            BevelAggregParam.Location = new System.Drawing.Point(3, 6);
            BevelAggregParam.Name = "BevelAggregParam";
            BevelAggregParam.Size = new System.Drawing.Size(342, 18);
            BevelAggregParam.TabIndex = 58;
            BevelAggregParam.Text = "Parametr agregujący";
            // 
            // TBFind
            // 
            TBFind.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // 
            // 
            TBFind.Border.Class = "TextBoxBorder";
            TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            TBFind.Location = new System.Drawing.Point(31, 81);
            TBFind.Name = "TBFind";
            TBFind.Size = new System.Drawing.Size(313, 20);
            TBFind.TabIndex = 61;
            TBFind.Visible = false;
            TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonFocused;
            TBFind.WatermarkText = "Szukaj pojazdu";
            TBFind.TextChanged += new System.EventHandler(TBFind_TextChanged);
            // 
            // BFind
            // 
            BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            BFind.AutoCheckOnClick = true;
            BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            BFind.FocusCuesEnabled = false;
            BFind.Location = new System.Drawing.Point(4, 79);
            BFind.Name = "BFind";
            BFind.Size = new System.Drawing.Size(22, 22);
            BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BFind.TabIndex = 60;
            BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            BFind.Click += new System.EventHandler(BFind_Click);
            // 
            // RsdpPoParams
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(348, 643);
            Name = "RsdpPoParams";
            Text = "RsdpPoParams";
            BackPanelDt.ResumeLayout(false);
            BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ObjectList).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
