namespace Torlafen.Reports
{
    public partial class RzzpJoParams
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TreeUnits = new Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView();
            this.BevelOrgUnit = new Torlafen.Kernel.BevelLine();
            this.CBAggreg = new Torlafen.CommonComp.ComboAggregationValues();
            this.BevelAggregParam = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(330, 130);
            // 
            // 
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.CBAggreg);
            this.BackPanel.Controls.Add(this.BevelAggregParam);
            this.BackPanel.Controls.Add(this.TreeUnits);
            this.BackPanel.Controls.Add(this.BevelOrgUnit);
            this.BackPanel.Size = new System.Drawing.Size(330, 508);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(330, 108);
            // 
            // TreeUnits
            // 
            this.TreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeUnits.Location = new System.Drawing.Point(3, 24);
            this.TreeUnits.Name = "TreeUnits";
            this.TreeUnits.Size = new System.Drawing.Size(324, 427);
            this.TreeUnits.TabIndex = 51;
            // 
            // BevelOrgUnit
            // 
            this.BevelOrgUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelOrgUnit.Angle = 90;
            this.BevelOrgUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelOrgUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelOrgUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelOrgUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelOrgUnit.Name = "BevelOrgUnit";
            this.BevelOrgUnit.Size = new System.Drawing.Size(324, 18);
            this.BevelOrgUnit.TabIndex = 47;
            this.BevelOrgUnit.Text = "Jednostki organizacyjne";
            // 
            // CBAggreg
            // 
            this.CBAggreg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBAggreg.DisplayMember = "Text";
            this.CBAggreg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBAggreg.DropDownHeight = 150;
            this.CBAggreg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBAggreg.FormattingEnabled = true;
            this.CBAggreg.IntegralHeight = false;
            this.CBAggreg.ItemHeight = 14;
            this.CBAggreg.Location = new System.Drawing.Point(3, 481);
            this.CBAggreg.MaxDropDownItems = 25;
            this.CBAggreg.Name = "CBAggreg";
            this.CBAggreg.SelectedID = null;
            this.CBAggreg.Size = new System.Drawing.Size(324, 20);
            this.CBAggreg.Sorted = true;
            this.CBAggreg.TabIndex = 75;
            // 
            // BevelAggregParam
            // 
            this.BevelAggregParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelAggregParam.Angle = 90;
            this.BevelAggregParam.BackColor = System.Drawing.Color.Transparent;
            this.BevelAggregParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelAggregParam.Location = new System.Drawing.Point(3, 457);
            this.BevelAggregParam.Name = "BevelAggregParam";
            this.BevelAggregParam.Size = new System.Drawing.Size(324, 18);
            this.BevelAggregParam.TabIndex = 74;
            this.BevelAggregParam.Text = "Parametr agregujący";
            // 
            // RzzpJoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 616);
            this.Name = "RzzpJoParams";
            this.Text = "RzzpJoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView TreeUnits;
        private Torlafen.Kernel.BevelLine BevelOrgUnit;
        private Torlafen.CommonComp.ComboAggregationValues CBAggreg;
        private Torlafen.Kernel.BevelLine BevelAggregParam;
    }
}
