namespace Torlafen.Alarms
{
    partial class AlarmPeriodCanv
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LTimeTo = new System.Windows.Forms.Label();
            this.LTimeFrom = new System.Windows.Forms.Label();
            this.ChBoxInWeekend = new System.Windows.Forms.CheckBox();
            this.ChBoxInWorkDays = new System.Windows.Forms.CheckBox();
            this.DtTo = new System.Windows.Forms.DateTimePicker();
            this.DtFrom = new System.Windows.Forms.DateTimePicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CBoxShifts = new Torlafen.CommonComp.ComboShifts();
            this.LabelChoseShift = new System.Windows.Forms.Label();
            this.RBOther = new System.Windows.Forms.RadioButton();
            this.RBByShifts = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LTimeTo);
            this.groupBox1.Controls.Add(this.LTimeFrom);
            this.groupBox1.Controls.Add(this.ChBoxInWeekend);
            this.groupBox1.Controls.Add(this.ChBoxInWorkDays);
            this.groupBox1.Controls.Add(this.DtTo);
            this.groupBox1.Controls.Add(this.DtFrom);
            this.groupBox1.Location = new System.Drawing.Point(3, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(225, 131);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // LTimeTo
            // 
            this.LTimeTo.AutoSize = true;
            this.LTimeTo.Location = new System.Drawing.Point(14, 58);
            this.LTimeTo.Name = "LTimeTo";
            this.LTimeTo.Size = new System.Drawing.Size(35, 13);
            this.LTimeTo.TabIndex = 6;
            this.LTimeTo.Text = "label2";
            // 
            // LTimeFrom
            // 
            this.LTimeFrom.AutoSize = true;
            this.LTimeFrom.Location = new System.Drawing.Point(14, 32);
            this.LTimeFrom.Name = "LTimeFrom";
            this.LTimeFrom.Size = new System.Drawing.Size(35, 13);
            this.LTimeFrom.TabIndex = 5;
            this.LTimeFrom.Text = "label1";
            // 
            // ChBoxInWeekend
            // 
            this.ChBoxInWeekend.AutoSize = true;
            this.ChBoxInWeekend.Checked = true;
            this.ChBoxInWeekend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxInWeekend.Location = new System.Drawing.Point(17, 104);
            this.ChBoxInWeekend.Name = "ChBoxInWeekend";
            this.ChBoxInWeekend.Size = new System.Drawing.Size(80, 17);
            this.ChBoxInWeekend.TabIndex = 4;
            this.ChBoxInWeekend.Text = "checkBox2";
            this.ChBoxInWeekend.UseVisualStyleBackColor = true;
            // 
            // ChBoxInWorkDays
            // 
            this.ChBoxInWorkDays.AutoSize = true;
            this.ChBoxInWorkDays.Checked = true;
            this.ChBoxInWorkDays.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxInWorkDays.Location = new System.Drawing.Point(17, 81);
            this.ChBoxInWorkDays.Name = "ChBoxInWorkDays";
            this.ChBoxInWorkDays.Size = new System.Drawing.Size(80, 17);
            this.ChBoxInWorkDays.TabIndex = 3;
            this.ChBoxInWorkDays.Text = "checkBox1";
            this.ChBoxInWorkDays.UseVisualStyleBackColor = true;
            // 
            // DtTo
            // 
            this.DtTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DtTo.Location = new System.Drawing.Point(55, 54);
            this.DtTo.Name = "DtTo";
            this.DtTo.ShowUpDown = true;
            this.DtTo.Size = new System.Drawing.Size(69, 20);
            this.DtTo.TabIndex = 2;
            // 
            // DtFrom
            // 
            this.DtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DtFrom.Location = new System.Drawing.Point(55, 28);
            this.DtFrom.Name = "DtFrom";
            this.DtFrom.ShowUpDown = true;
            this.DtFrom.Size = new System.Drawing.Size(69, 20);
            this.DtFrom.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CBoxShifts);
            this.groupBox2.Controls.Add(this.LabelChoseShift);
            this.groupBox2.Location = new System.Drawing.Point(234, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(225, 131);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // CBoxShifts
            // 
            this.CBoxShifts.DisplayMember = "Text";
            this.CBoxShifts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxShifts.DropDownHeight = 150;
            this.CBoxShifts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxShifts.Enabled = false;
            this.CBoxShifts.FormattingEnabled = true;
            this.CBoxShifts.IntegralHeight = false;
            this.CBoxShifts.ItemHeight = 14;
            this.CBoxShifts.Location = new System.Drawing.Point(16, 54);
            this.CBoxShifts.MaxDropDownItems = 25;
            this.CBoxShifts.Name = "CBoxShifts";
            this.CBoxShifts.SelectedShift = null;
            this.CBoxShifts.Size = new System.Drawing.Size(194, 20);
            this.CBoxShifts.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxShifts.TabIndex = 2;
            // 
            // LabelChoseShift
            // 
            this.LabelChoseShift.AutoSize = true;
            this.LabelChoseShift.Location = new System.Drawing.Point(13, 35);
            this.LabelChoseShift.Name = "LabelChoseShift";
            this.LabelChoseShift.Size = new System.Drawing.Size(35, 13);
            this.LabelChoseShift.TabIndex = 0;
            this.LabelChoseShift.Text = "label3";
            // 
            // RBOther
            // 
            this.RBOther.AutoSize = true;
            this.RBOther.Checked = true;
            this.RBOther.Location = new System.Drawing.Point(17, 3);
            this.RBOther.Name = "RBOther";
            this.RBOther.Size = new System.Drawing.Size(66, 17);
            this.RBOther.TabIndex = 2;
            this.RBOther.TabStop = true;
            this.RBOther.Text = "RBOther";
            this.RBOther.UseVisualStyleBackColor = true;
            this.RBOther.CheckedChanged += new System.EventHandler(this.OnOptionChange);
            // 
            // RBByShifts
            // 
            this.RBByShifts.AutoSize = true;
            this.RBByShifts.Location = new System.Drawing.Point(250, 3);
            this.RBByShifts.Name = "RBByShifts";
            this.RBByShifts.Size = new System.Drawing.Size(85, 17);
            this.RBByShifts.TabIndex = 3;
            this.RBByShifts.Text = "radioButton2";
            this.RBByShifts.UseVisualStyleBackColor = true;
            this.RBByShifts.CheckedChanged += new System.EventHandler(this.OnOptionChange);
            // 
            // AlarmPeriodCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RBByShifts);
            this.Controls.Add(this.RBOther);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "AlarmPeriodCanv";
            this.Size = new System.Drawing.Size(464, 143);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LTimeTo;
        private System.Windows.Forms.Label LTimeFrom;
        private System.Windows.Forms.CheckBox ChBoxInWeekend;
        private System.Windows.Forms.CheckBox ChBoxInWorkDays;
        private System.Windows.Forms.DateTimePicker DtTo;
        private System.Windows.Forms.DateTimePicker DtFrom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label LabelChoseShift;
        private System.Windows.Forms.RadioButton RBOther;
        private System.Windows.Forms.RadioButton RBByShifts;
        private Torlafen.CommonComp.ComboShifts CBoxShifts;
    }
}
