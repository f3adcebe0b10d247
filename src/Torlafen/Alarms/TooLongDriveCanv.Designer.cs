namespace Torlafen.Alarms
{
    partial class TooLongDriveCanv
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный в конструкторе компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.NMaxWorkTime = new System.Windows.Forms.NumericUpDown();
            this.LabelPeriod = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NMaxWorkTime)).BeginInit();
            this.SuspendLayout();
            // 
            // NMaxWorkTime
            // 
            this.NMaxWorkTime.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NMaxWorkTime.Location = new System.Drawing.Point(21, 41);
            this.NMaxWorkTime.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.NMaxWorkTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NMaxWorkTime.Name = "NMaxWorkTime";
            this.NMaxWorkTime.Size = new System.Drawing.Size(78, 20);
            this.NMaxWorkTime.TabIndex = 3;
            this.NMaxWorkTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMaxWorkTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(18, 25);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 2;
            this.LabelPeriod.Text = "label1";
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
            // TooLongDriveCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NMaxWorkTime);
            this.Controls.Add(this.LabelPeriod);
            this.Name = "TooLongDriveCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NMaxWorkTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown NMaxWorkTime;
        private System.Windows.Forms.Label LabelPeriod;
        private System.Windows.Forms.Label label1;


    }
}
