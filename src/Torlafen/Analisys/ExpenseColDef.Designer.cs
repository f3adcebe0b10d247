using Torlafen.CommonComp;
namespace Torlafen.Analisys
{
    partial class ExpenseColDef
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
            this.TBName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.ChBVisibleCol = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.LabelTags = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TagListView = new Torlafen.CommonComp.TagListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TBName
            // 
            this.TBName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.TBName.Border.Class = "TextBoxBorder";
            this.TBName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBName.Location = new System.Drawing.Point(72, 14);
            this.TBName.Name = "TBName";
            this.TBName.Size = new System.Drawing.Size(156, 20);
            this.TBName.TabIndex = 1;
            this.TBName.TextChanged += new System.EventHandler(this.TBName_TextChanged);
            // 
            // ChBVisibleCol
            // 
            this.ChBVisibleCol.AutoSize = true;
            // 
            // 
            // 
            this.ChBVisibleCol.BackgroundStyle.Class = "";
            this.ChBVisibleCol.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ChBVisibleCol.Checked = true;
            this.ChBVisibleCol.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBVisibleCol.CheckValue = "Y";
            this.ChBVisibleCol.Location = new System.Drawing.Point(5, 16);
            this.ChBVisibleCol.Name = "ChBVisibleCol";
            this.ChBVisibleCol.Size = new System.Drawing.Size(66, 15);
            this.ChBVisibleCol.TabIndex = 2;
            this.ChBVisibleCol.Text = "Kolumna";
            this.ChBVisibleCol.CheckedChanged += new System.EventHandler(this.ChBVisibleCol_CheckedChanged);
            // 
            // LabelTags
            // 
            this.LabelTags.AutoSize = true;
            this.LabelTags.Location = new System.Drawing.Point(1, 50);
            this.LabelTags.Name = "LabelTags";
            this.LabelTags.Size = new System.Drawing.Size(79, 13);
            this.LabelTags.TabIndex = 0;
            this.LabelTags.Text = "Tagi wydatków";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBName);
            this.panel1.Controls.Add(this.LabelTags);
            this.panel1.Controls.Add(this.ChBVisibleCol);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(229, 67);
            this.panel1.TabIndex = 4;
            // 
            // TagListView
            // 
            this.TagListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagListView.Location = new System.Drawing.Point(0, 67);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(229, 103);
            this.TagListView.TabIndex = 3;
            this.TagListView.TopLabelVisible = false;
            // 
            // ExpenseColDef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TagListView);
            this.Controls.Add(this.panel1);
            this.Name = "ExpenseColDef";
            this.Size = new System.Drawing.Size(229, 170);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public DevComponents.DotNetBar.Controls.TextBoxX TBName;
        public DevComponents.DotNetBar.Controls.CheckBoxX ChBVisibleCol;
        private System.Windows.Forms.Label LabelTags;
        private Torlafen.CommonComp.TagListView TagListView;
        private System.Windows.Forms.Panel panel1;
    }
}
