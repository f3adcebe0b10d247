using System;

namespace Torlafen.Reports
{
    partial class RzzpPoParams
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton RButtonAllVehicles;
        private System.Windows.Forms.RadioButton RButtonCombustionVehicles;
        private System.Windows.Forms.RadioButton RButtonElectricVehicles;
        private Torlafen.Kernel.BevelLine LineReportType;
        private Torlafen.Kernel.BevelLine BevelLUnit;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;
        private Kernel.BevelLine BevelTags;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private CommonComp.TagListView TagListView;
        private CommonComp.ComboAggregationValues CBAggreg;
        private Kernel.BevelLine BevelAggregParam;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        private CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;

        public RzzpPoParams()
        {
            InitializeComponent();
            Localize();
            this.DoubleBuffered = true;
        }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.BevelTags = new Kernel.BevelLine();
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.TagListView = new CommonComp.TagListView();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.CBAggreg = new CommonComp.ComboAggregationValues();
            this.BevelAggregParam = new Kernel.BevelLine();
            this.MOTree = new CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.LineReportType = new Torlafen.Kernel.BevelLine();
            this.RButtonAllVehicles = new System.Windows.Forms.RadioButton();
            this.RButtonCombustionVehicles = new System.Windows.Forms.RadioButton();
            this.RButtonElectricVehicles = new System.Windows.Forms.RadioButton();
            this.BackPanel.SuspendLayout();
            this.BackDtPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(304, 130);
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.RButtonElectricVehicles);
            this.BackPanel.Controls.Add(this.RButtonCombustionVehicles);
            this.BackPanel.Controls.Add(this.RButtonAllVehicles);
            this.BackPanel.Controls.Add(this.LineReportType);
            this.BackPanel.Controls.Add(this.MOTree);
            this.BackPanel.Controls.Add(this.CBAggreg);
            this.BackPanel.Controls.Add(this.BevelAggregParam);
            this.BackPanel.Controls.Add(this.RBSum);
            this.BackPanel.Controls.Add(this.RBInter);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Location = new System.Drawing.Point(0, 135);
            this.BackPanel.Size = new System.Drawing.Size(308, 639);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            this.BackPanel.TabIndex = 1;
            // 
            // BackDtPanel
            // 
            this.BackDtPanel.Size = new System.Drawing.Size(308, 135);
            this.BackDtPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackDtPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackDtPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackDtPanel.Style.GradientAngle = 90;
            this.BackDtPanel.TabIndex = 0;
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 111);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(302, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Cars";
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Location = new System.Drawing.Point(12, 619);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 71;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(139, 619);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 70;
            this.RBInter.Text = "---Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;
            // 
            // BevelTags
            // 
            this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelTags.Angle = 90;
            this.BevelTags.BackColor = System.Drawing.Color.Transparent;
            this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTags.Location = new System.Drawing.Point(3, 425);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(302, 21);
            this.BevelTags.TabIndex = 67;
            this.BevelTags.Text = "---Tagi pojazdów";
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(9, 448);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 69;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(3, 470);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(302, 146);
            this.TagListView.TabIndex = 68;
            this.TagListView.TopLabelVisible = false;
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "<LICENSE-KEY>";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // CBAggreg
            // 
            this.CBAggreg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBAggreg.DisplayMember = "Text";
            this.CBAggreg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBAggreg.DropDownHeight = 150;
            this.CBAggreg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBAggreg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBAggreg.FormattingEnabled = true;
            this.CBAggreg.IntegralHeight = false;
            this.CBAggreg.ItemHeight = 14;
            this.CBAggreg.Location = new System.Drawing.Point(3, 394);
            this.CBAggreg.MaxDropDownItems = 25;
            this.CBAggreg.Name = "CBAggreg";
            this.CBAggreg.SelectedID = null;
            this.CBAggreg.Size = new System.Drawing.Size(302, 20);
            this.CBAggreg.Sorted = true;
            this.CBAggreg.TabIndex = 73;
            // 
            // BevelAggregParam
            // 
            this.BevelAggregParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelAggregParam.Angle = 90;
            this.BevelAggregParam.BackColor = System.Drawing.Color.Transparent;
            this.BevelAggregParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelAggregParam.Location = new System.Drawing.Point(3, 370);
            this.BevelAggregParam.Name = "BevelAggregParam";
            this.BevelAggregParam.Size = new System.Drawing.Size(302, 18);
            this.BevelAggregParam.TabIndex = 72;
            this.BevelAggregParam.Text = "Parametr agregujący";
            // 
            // MOTree
            // 
            this.MOTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MOTree.DefaultChecked = true;
            this.MOTree.GroupsFilterWatermarkText = "";
            this.MOTree.Location = new System.Drawing.Point(2, 135);
            this.MOTree.Name = "MOTree";
            this.MOTree.ObjectsFilterWatermarkText = "";
            this.MOTree.ShowArchived = false;
            this.MOTree.ShowArchivedLocalizeText = "ShowArchived";
            this.MOTree.Size = new System.Drawing.Size(302, 234);
            this.MOTree.TabIndex = 2;
            this.MOTree.UserCanDisplayArchivedItems = true;
            // 
            // LineReportType
            // 
            this.LineReportType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LineReportType.Angle = 90;
            this.LineReportType.BackColor = System.Drawing.Color.Transparent;
            this.LineReportType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LineReportType.ForeColor = System.Drawing.Color.DarkBlue;
            this.LineReportType.Location = new System.Drawing.Point(3, 3);
            this.LineReportType.Name = "LineReportType";
            this.LineReportType.Size = new System.Drawing.Size(302, 18);
            this.LineReportType.TabIndex = 74;
            this.LineReportType.Text = "Rodzaj raportu";
            // 
            // RButtonAllVehicles
            // 
            this.RButtonAllVehicles.Checked = true;
            this.RButtonAllVehicles.Location = new System.Drawing.Point(9, 27);
            this.RButtonAllVehicles.Name = "RButtonAllVehicles";
            this.RButtonAllVehicles.Size = new System.Drawing.Size(302, 24);
            this.RButtonAllVehicles.TabIndex = 75;
            this.RButtonAllVehicles.TabStop = true;
            this.RButtonAllVehicles.Text = "Dla wszystkich pojazdów";
            this.RButtonAllVehicles.UseVisualStyleBackColor = true;
            // 
            // RButtonCombustionVehicles
            // 
            this.RButtonCombustionVehicles.Location = new System.Drawing.Point(9, 54);
            this.RButtonCombustionVehicles.Name = "RButtonCombustionVehicles";
            this.RButtonCombustionVehicles.Size = new System.Drawing.Size(302, 24);
            this.RButtonCombustionVehicles.TabIndex = 76;
            this.RButtonCombustionVehicles.Text = "Dla pojazdów spalinowych";
            this.RButtonCombustionVehicles.UseVisualStyleBackColor = true;
            // 
            // RButtonElectricVehicles
            // 
            this.RButtonElectricVehicles.Location = new System.Drawing.Point(9, 81);
            this.RButtonElectricVehicles.Name = "RButtonElectricVehicles";
            this.RButtonElectricVehicles.Size = new System.Drawing.Size(302, 24);
            this.RButtonElectricVehicles.TabIndex = 77;
            this.RButtonElectricVehicles.Text = "Dla pojazdów elektrycznych";
            this.RButtonElectricVehicles.UseVisualStyleBackColor = true;
            this.RButtonElectricVehicles.CheckedChanged += new System.EventHandler(this.RButtonCheckedChanged);
            // 
            // RzzpPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(308, 605);
            this.Name = "RzzpPoParams";
            this.Text = "RzzpPoParams";
            this.Load += new System.EventHandler(this.RzzpPoParams_Load);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.BackDtPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
