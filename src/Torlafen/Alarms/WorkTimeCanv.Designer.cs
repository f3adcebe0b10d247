namespace Torlafen.Alarms
{
    partial class WorkTimeCanv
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
            this.LabelName = new System.Windows.Forms.Label();
            this.LabelStart = new System.Windows.Forms.Label();
            this.TBoxStart = new System.Windows.Forms.TextBox();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TBoxPeriod = new System.Windows.Forms.TextBox();
            this.LabelPeriod = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new System.Drawing.Point(18, 25);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(35, 13);
            this.LabelName.TabIndex = 2;
            this.LabelName.Text = "label1";
            // 
            // LabelStart
            // 
            this.LabelStart.AutoSize = true;
            this.LabelStart.Location = new System.Drawing.Point(18, 67);
            this.LabelStart.Name = "LabelStart";
            this.LabelStart.Size = new System.Drawing.Size(35, 13);
            this.LabelStart.TabIndex = 5;
            this.LabelStart.Text = "label1";
            // 
            // TBoxStart
            // 
            this.TBoxStart.Location = new System.Drawing.Point(21, 83);
            this.TBoxStart.Name = "TBoxStart";
            this.TBoxStart.Size = new System.Drawing.Size(100, 20);
            this.TBoxStart.TabIndex = 7;
            this.TBoxStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBoxName
            // 
            this.TBoxName.Location = new System.Drawing.Point(21, 41);
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(275, 20);
            this.TBoxName.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "mh";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(127, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "mh";
            // 
            // TBoxPeriod
            // 
            this.TBoxPeriod.Location = new System.Drawing.Point(21, 127);
            this.TBoxPeriod.Name = "TBoxPeriod";
            this.TBoxPeriod.Size = new System.Drawing.Size(100, 20);
            this.TBoxPeriod.TabIndex = 11;
            this.TBoxPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(18, 111);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 10;
            this.LabelPeriod.Text = "label1";
            // 
            // WorkTimeCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TBoxPeriod);
            this.Controls.Add(this.LabelPeriod);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBoxName);
            this.Controls.Add(this.TBoxStart);
            this.Controls.Add(this.LabelStart);
            this.Controls.Add(this.LabelName);
            this.Name = "WorkTimeCanv";
            this.Size = new System.Drawing.Size(386, 165);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.Label LabelStart;
        private System.Windows.Forms.TextBox TBoxStart;
        private System.Windows.Forms.TextBox TBoxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TBoxPeriod;
        private System.Windows.Forms.Label LabelPeriod;

    }
}
