namespace Torlafen.GpsReports
{
    partial class RztpPoParams
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Kernel.BevelLine BevelLUnit;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;
        private Kernel.BevelLine BevelTags;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private CommonComp.TagListView TagListView;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        private CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;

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
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.BevelTags = new Torlafen.Kernel.BevelLine();
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.TagListView = new Torlafen.CommonComp.TagListView();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.SuspendLayout();
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(341, 130);
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.RBSum);
            this.BackPanel.Controls.Add(this.RBInter);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Location = new System.Drawing.Point(0, 135);
            this.BackPanel.Size = new System.Drawing.Size(345, 508);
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
            this.BackDtPanel.Size = new System.Drawing.Size(345, 135);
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
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Location = new System.Drawing.Point(15, 487);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 86;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(114, 487);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 85;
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
            this.BevelTags.Location = new System.Drawing.Point(2, 284);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(335, 21);
            this.BevelTags.TabIndex = 82;
            this.BevelTags.Text = "---Tagi pojazdów";
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(15, 312);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 84;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(2, 335);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(343, 148);
            this.TagListView.TabIndex = 83;
            this.TagListView.TopLabelVisible = false;
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // MOTree
            // 
            this.MOTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MOTree.Location = new System.Drawing.Point(3, 154);
            this.MOTree.Name = "MOTree";
            this.MOTree.Size = new System.Drawing.Size(339, 259);
            this.MOTree.TabIndex = 2;
            // 
            // RztpPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Controls.Add(this.MOTree);
            this.Name = "RztpPoParams";
            this.Text = "RztpPoParams";
            this.Controls.SetChildIndex(this.BackDtPanel, 0);
            this.Controls.SetChildIndex(this.BackPanel, 0);
            this.Controls.SetChildIndex(this.MOTree, 0);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.BackDtPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
