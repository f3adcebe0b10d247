namespace Torlafen.Service
{
    partial class FFuelAnalizeParams
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelFuelChangeGrade = new System.Windows.Forms.Label();
            this.CBoxFuelChangeGrade = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelFuelChangeType = new System.Windows.Forms.Label();
            this.CBoxFuelChangeType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ChBoxThresholdFilter = new System.Windows.Forms.CheckBox();
            this.LabelAggregation = new System.Windows.Forms.Label();
            this.CBoxAggregations = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.MObjectSelector = new Torlafen.Reports.MObjectSelector();
            this.BackPanel.SuspendLayout();
            this.BackDtPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(296, 142);
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.MObjectSelector);
            this.BackPanel.Controls.Add(this.LabelAggregation);
            this.BackPanel.Controls.Add(this.CBoxAggregations);
            this.BackPanel.Controls.Add(this.LabelFuelChangeType);
            this.BackPanel.Controls.Add(this.CBoxFuelChangeType);
            this.BackPanel.Controls.Add(this.LabelFuelChangeGrade);
            this.BackPanel.Controls.Add(this.CBoxFuelChangeGrade);
            this.BackPanel.Controls.Add(this.ChBoxThresholdFilter);
            this.BackPanel.Location = new System.Drawing.Point(0, 0);
            this.BackPanel.Size = new System.Drawing.Size(300, 625);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // BackDtPanel
            // 
            this.BackDtPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackDtPanel.Size = new System.Drawing.Size(300, 625);
            this.BackDtPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackDtPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackDtPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackDtPanel.Style.GradientAngle = 90;
            // 
            // LabelFuelChangeGrade
            // 
            this.LabelFuelChangeGrade.AutoSize = true;
            this.LabelFuelChangeGrade.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LabelFuelChangeGrade.Location = new System.Drawing.Point(5, 537);
            this.LabelFuelChangeGrade.Name = "LabelFuelChangeGrade";
            this.LabelFuelChangeGrade.Padding = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.LabelFuelChangeGrade.Size = new System.Drawing.Size(113, 26);
            this.LabelFuelChangeGrade.TabIndex = 10014;
            this.LabelFuelChangeGrade.Text = "- Ocena zmiany paliwa";
            // 
            // CBoxFuelChangeGrade
            // 
            this.CBoxFuelChangeGrade.DisplayMember = "Text";
            this.CBoxFuelChangeGrade.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CBoxFuelChangeGrade.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxFuelChangeGrade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxFuelChangeGrade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBoxFuelChangeGrade.FormattingEnabled = true;
            this.CBoxFuelChangeGrade.ItemHeight = 14;
            this.CBoxFuelChangeGrade.Location = new System.Drawing.Point(5, 563);
            this.CBoxFuelChangeGrade.Name = "CBoxFuelChangeGrade";
            this.CBoxFuelChangeGrade.Size = new System.Drawing.Size(290, 20);
            this.CBoxFuelChangeGrade.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxFuelChangeGrade.TabIndex = 10013;
            // 
            // LabelFuelChangeType
            // 
            this.LabelFuelChangeType.AutoSize = true;
            this.LabelFuelChangeType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LabelFuelChangeType.Location = new System.Drawing.Point(5, 491);
            this.LabelFuelChangeType.Name = "LabelFuelChangeType";
            this.LabelFuelChangeType.Padding = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.LabelFuelChangeType.Size = new System.Drawing.Size(114, 26);
            this.LabelFuelChangeType.TabIndex = 10012;
            this.LabelFuelChangeType.Text = "- Rodzaj zmiany paliwa";
            // 
            // CBoxFuelChangeType
            // 
            this.CBoxFuelChangeType.DisplayMember = "Text";
            this.CBoxFuelChangeType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CBoxFuelChangeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxFuelChangeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxFuelChangeType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBoxFuelChangeType.FormattingEnabled = true;
            this.CBoxFuelChangeType.ItemHeight = 14;
            this.CBoxFuelChangeType.Location = new System.Drawing.Point(5, 517);
            this.CBoxFuelChangeType.Name = "CBoxFuelChangeType";
            this.CBoxFuelChangeType.Size = new System.Drawing.Size(290, 20);
            this.CBoxFuelChangeType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxFuelChangeType.TabIndex = 10011;
            // 
            // ChBoxThresholdFilter
            // 
            this.ChBoxThresholdFilter.AutoSize = true;
            this.ChBoxThresholdFilter.Checked = true;
            this.ChBoxThresholdFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxThresholdFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ChBoxThresholdFilter.Location = new System.Drawing.Point(5, 583);
            this.ChBoxThresholdFilter.Name = "ChBoxThresholdFilter";
            this.ChBoxThresholdFilter.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.ChBoxThresholdFilter.Size = new System.Drawing.Size(290, 37);
            this.ChBoxThresholdFilter.TabIndex = 10010;
            this.ChBoxThresholdFilter.Text = "- Pokaż powyżej progu agregacji";
            this.ChBoxThresholdFilter.UseVisualStyleBackColor = true;
            // 
            // LabelAggregation
            // 
            this.LabelAggregation.AutoSize = true;
            this.LabelAggregation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LabelAggregation.Location = new System.Drawing.Point(5, 445);
            this.LabelAggregation.Name = "LabelAggregation";
            this.LabelAggregation.Padding = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.LabelAggregation.Size = new System.Drawing.Size(61, 26);
            this.LabelAggregation.TabIndex = 10009;
            this.LabelAggregation.Text = "- Agregacja";
            // 
            // CBoxAggregations
            // 
            this.CBoxAggregations.DisplayMember = "Text";
            this.CBoxAggregations.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CBoxAggregations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxAggregations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxAggregations.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBoxAggregations.FormattingEnabled = true;
            this.CBoxAggregations.ItemHeight = 14;
            this.CBoxAggregations.Location = new System.Drawing.Point(5, 471);
            this.CBoxAggregations.Name = "CBoxAggregations";
            this.CBoxAggregations.Size = new System.Drawing.Size(290, 20);
            this.CBoxAggregations.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxAggregations.TabIndex = 10006;
            this.CBoxAggregations.SelectedIndexChanged += new System.EventHandler(this.OnAggregSelChange);
            // 
            // MObjectSelector
            // 
            this.MObjectSelector.BackColor = System.Drawing.Color.Transparent;
            this.MObjectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MObjectSelector.Location = new System.Drawing.Point(5, 0);
            this.MObjectSelector.Name = "MObjectSelector";
            this.MObjectSelector.SelectedUnitId = -1;
            this.MObjectSelector.SelectedVehicle = -1;
            this.MObjectSelector.Size = new System.Drawing.Size(290, 445);
            this.MObjectSelector.TabIndex = 2;
            this.MObjectSelector.VehicleChanged += new XPTable.Events.SelectionEventHandler(this.OnVehicleChanged);
            // 
            // FFuelAnalizeParams
            // 
            this.AutoHidePortion = 304D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 625);
            this.Name = "FFuelAnalizeParams";
            this.Text = "FFuelAnalizeParams";
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.BackDtPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxAggregations;
        private System.Windows.Forms.Label LabelAggregation;
        private System.Windows.Forms.CheckBox ChBoxThresholdFilter;
        private System.Windows.Forms.Label LabelFuelChangeType;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxFuelChangeType;
        private System.Windows.Forms.Label LabelFuelChangeGrade;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxFuelChangeGrade;
        private Torlafen.Reports.MObjectSelector MObjectSelector;
    }
}
