namespace Torlafen.Alarms
{
    partial class EnterAreaCanv
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AreasTreeView = new Torlafen.MapControl.AreasTreeView(this.components);
            this.LMeasCnt = new System.Windows.Forms.Label();
            this.NuMeasCnt = new System.Windows.Forms.NumericUpDown();
            this.ChBoxInArea = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.NuMeasCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // AreasTreeView
            // 
            this.AreasTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AreasTreeView.HideSelection = false;
            this.AreasTreeView.Location = new System.Drawing.Point(3, 3);
            this.AreasTreeView.MapControl = null;
            this.AreasTreeView.Name = "AreasTreeView";
            this.AreasTreeView.SelectedArea = null;
            this.AreasTreeView.SelectedAreaId = 0;
            this.AreasTreeView.SelectedTagId = 0;
            this.AreasTreeView.Size = new System.Drawing.Size(380, 137);
            this.AreasTreeView.TabIndex = 0;
            // 
            // LMeasCnt
            // 
            this.LMeasCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LMeasCnt.AutoSize = true;
            this.LMeasCnt.Location = new System.Drawing.Point(3, 148);
            this.LMeasCnt.Name = "LMeasCnt";
            this.LMeasCnt.Size = new System.Drawing.Size(128, 13);
            this.LMeasCnt.TabIndex = 4;
            this.LMeasCnt.Text = "--Minimalna ilość punktów";
            // 
            // NuMeasCnt
            // 
            this.NuMeasCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NuMeasCnt.Location = new System.Drawing.Point(158, 146);
            this.NuMeasCnt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NuMeasCnt.Name = "NuMeasCnt";
            this.NuMeasCnt.Size = new System.Drawing.Size(79, 20);
            this.NuMeasCnt.TabIndex = 3;
            this.NuMeasCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NuMeasCnt.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ChBoxInArea
            // 
            this.ChBoxInArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ChBoxInArea.AutoSize = true;
            this.ChBoxInArea.Checked = true;
            this.ChBoxInArea.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxInArea.Location = new System.Drawing.Point(261, 147);
            this.ChBoxInArea.Name = "ChBoxInArea";
            this.ChBoxInArea.Size = new System.Drawing.Size(85, 17);
            this.ChBoxInArea.TabIndex = 5;
            this.ChBoxInArea.Text = "-W obszarze";
            this.ChBoxInArea.UseVisualStyleBackColor = true;
            this.ChBoxInArea.Visible = false;
            // 
            // EnterAreaCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChBoxInArea);
            this.Controls.Add(this.LMeasCnt);
            this.Controls.Add(this.NuMeasCnt);
            this.Controls.Add(this.AreasTreeView);
            this.Name = "EnterAreaCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NuMeasCnt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Torlafen.MapControl.AreasTreeView AreasTreeView;
        private System.Windows.Forms.Label LMeasCnt;
        private System.Windows.Forms.NumericUpDown NuMeasCnt;
        private System.Windows.Forms.CheckBox ChBoxInArea;
    }
}
