namespace Torlafen.Alarms
{
    partial class TimeoutIdleCanv
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.NMaxIdleWork = new System.Windows.Forms.NumericUpDown();
            this.LabelMaxIldeWork = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NMeasCount = new System.Windows.Forms.NumericUpDown();
            this.LabelMeasCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NMaxIdleWork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMeasCount)).BeginInit();
            this.SuspendLayout();
            // 
            // NMaxIdleWork
            // 
            this.NMaxIdleWork.Location = new System.Drawing.Point(21, 41);
            this.NMaxIdleWork.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NMaxIdleWork.Name = "NMaxIdleWork";
            this.NMaxIdleWork.Size = new System.Drawing.Size(78, 20);
            this.NMaxIdleWork.TabIndex = 3;
            this.NMaxIdleWork.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMaxIdleWork.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // LabelMaxIldeWork
            // 
            this.LabelMaxIldeWork.AutoSize = true;
            this.LabelMaxIldeWork.Location = new System.Drawing.Point(18, 25);
            this.LabelMaxIldeWork.Name = "LabelMaxIldeWork";
            this.LabelMaxIldeWork.Size = new System.Drawing.Size(35, 13);
            this.LabelMaxIldeWork.TabIndex = 2;
            this.LabelMaxIldeWork.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(105, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "min";
            // 
            // NMeasCount
            // 
            this.NMeasCount.Location = new System.Drawing.Point(21, 86);
            this.NMeasCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NMeasCount.Name = "NMeasCount";
            this.NMeasCount.Size = new System.Drawing.Size(78, 20);
            this.NMeasCount.TabIndex = 6;
            this.NMeasCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMeasCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelMeasCount
            // 
            this.LabelMeasCount.AutoSize = true;
            this.LabelMeasCount.Location = new System.Drawing.Point(18, 70);
            this.LabelMeasCount.Name = "LabelMeasCount";
            this.LabelMeasCount.Size = new System.Drawing.Size(35, 13);
            this.LabelMeasCount.TabIndex = 5;
            this.LabelMeasCount.Text = "label1";
            // 
            // TimeoutIdleCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NMeasCount);
            this.Controls.Add(this.LabelMeasCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NMaxIdleWork);
            this.Controls.Add(this.LabelMaxIldeWork);
            this.Name = "TimeoutIdleCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NMaxIdleWork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMeasCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown NMaxIdleWork;
        private System.Windows.Forms.Label LabelMaxIldeWork;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown NMeasCount;
        private System.Windows.Forms.Label LabelMeasCount;
    }
}
