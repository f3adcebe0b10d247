namespace Torlafen.Alarms
{
    partial class ByTimeCanv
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
            this.LabelFirstAlarm = new System.Windows.Forms.Label();
            this.LabelPeriodType = new System.Windows.Forms.Label();
            this.LabelPeriod = new System.Windows.Forms.Label();
            this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
            this.CBoxPeriodType = new System.Windows.Forms.ComboBox();
            this.DtFirstAlarm = new System.Windows.Forms.DateTimePicker();
            this.LabelName = new System.Windows.Forms.Label();
            this.TBoxName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelFirstAlarm
            // 
            this.LabelFirstAlarm.AutoSize = true;
            this.LabelFirstAlarm.Location = new System.Drawing.Point(20, 64);
            this.LabelFirstAlarm.Name = "LabelFirstAlarm";
            this.LabelFirstAlarm.Size = new System.Drawing.Size(35, 13);
            this.LabelFirstAlarm.TabIndex = 3;
            this.LabelFirstAlarm.Text = "label1";
            // 
            // LabelPeriodType
            // 
            this.LabelPeriodType.AutoSize = true;
            this.LabelPeriodType.Location = new System.Drawing.Point(20, 109);
            this.LabelPeriodType.Name = "LabelPeriodType";
            this.LabelPeriodType.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriodType.TabIndex = 4;
            this.LabelPeriodType.Text = "label1";
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(20, 152);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 5;
            this.LabelPeriod.Text = "label2";
            // 
            // NPeriodCount
            // 
            this.NPeriodCount.Location = new System.Drawing.Point(23, 168);
            this.NPeriodCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NPeriodCount.Name = "NPeriodCount";
            this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
            this.NPeriodCount.TabIndex = 7;
            this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NPeriodCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // CBoxPeriodType
            // 
            this.CBoxPeriodType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPeriodType.FormattingEnabled = true;
            this.CBoxPeriodType.Location = new System.Drawing.Point(23, 125);
            this.CBoxPeriodType.Name = "CBoxPeriodType";
            this.CBoxPeriodType.Size = new System.Drawing.Size(147, 21);
            this.CBoxPeriodType.TabIndex = 8;
            // 
            // DtFirstAlarm
            // 
            this.DtFirstAlarm.Location = new System.Drawing.Point(23, 80);
            this.DtFirstAlarm.Name = "DtFirstAlarm";
            this.DtFirstAlarm.Size = new System.Drawing.Size(147, 20);
            this.DtFirstAlarm.TabIndex = 9;
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new System.Drawing.Point(20, 20);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(35, 13);
            this.LabelName.TabIndex = 10;
            this.LabelName.Text = "label1";
            // 
            // TBoxName
            // 
            this.TBoxName.Location = new System.Drawing.Point(23, 36);
            this.TBoxName.MaxLength = 60;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(238, 20);
            this.TBoxName.TabIndex = 11;
            // 
            // ByTimeCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBoxName);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.DtFirstAlarm);
            this.Controls.Add(this.CBoxPeriodType);
            this.Controls.Add(this.NPeriodCount);
            this.Controls.Add(this.LabelPeriod);
            this.Controls.Add(this.LabelPeriodType);
            this.Controls.Add(this.LabelFirstAlarm);
            this.Name = "ByTimeCanv";
            this.Size = new System.Drawing.Size(372, 212);
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LabelFirstAlarm;
        private System.Windows.Forms.Label LabelPeriodType;
        private System.Windows.Forms.Label LabelPeriod;
        private System.Windows.Forms.NumericUpDown NPeriodCount;
        private System.Windows.Forms.ComboBox CBoxPeriodType;
        private System.Windows.Forms.DateTimePicker DtFirstAlarm;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.TextBox TBoxName;
    }
}
