namespace Torlafen.Alarms
{
    partial class FromScheduleCanv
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
            this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
            this.LabelTaskType = new System.Windows.Forms.Label();
            this.CBoxTaskType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelPeriod = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
            this.SuspendLayout();
            // 
            // NPeriodCount
            // 
            this.NPeriodCount.Location = new System.Drawing.Point(21, 89);
            this.NPeriodCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NPeriodCount.Name = "NPeriodCount";
            this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
            this.NPeriodCount.TabIndex = 3;
            this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NPeriodCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelTaskType
            // 
            this.LabelTaskType.AutoSize = true;
            this.LabelTaskType.Location = new System.Drawing.Point(18, 25);
            this.LabelTaskType.Name = "LabelTaskType";
            this.LabelTaskType.Size = new System.Drawing.Size(35, 13);
            this.LabelTaskType.TabIndex = 2;
            this.LabelTaskType.Text = "label1";
            // 
            // CBoxTaskType
            // 
            this.CBoxTaskType.DisplayMember = "Text";
            this.CBoxTaskType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxTaskType.DropDownHeight = 150;
            this.CBoxTaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxTaskType.FormattingEnabled = true;
            this.CBoxTaskType.IntegralHeight = false;
            this.CBoxTaskType.ItemHeight = 14;
            this.CBoxTaskType.Location = new System.Drawing.Point(21, 41);
            this.CBoxTaskType.MaxDropDownItems = 25;
            this.CBoxTaskType.Name = "CBoxTaskType";
            this.CBoxTaskType.Size = new System.Drawing.Size(194, 20);
            this.CBoxTaskType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxTaskType.TabIndex = 4;
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(18, 73);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 5;
            this.LabelPeriod.Text = "label1";
            // 
            // FromScheduleCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelPeriod);
            this.Controls.Add(this.CBoxTaskType);
            this.Controls.Add(this.NPeriodCount);
            this.Controls.Add(this.LabelTaskType);
            this.Name = "FromScheduleCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown NPeriodCount;
        private System.Windows.Forms.Label LabelTaskType;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxTaskType;
        private System.Windows.Forms.Label LabelPeriod;
    }
}
