namespace Torlafen.CommonComp
{
    partial class WorkingTimeNormCanv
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
            this.CheckRoutesTime = new System.Windows.Forms.CheckBox();
            this.CheckDistance = new System.Windows.Forms.CheckBox();
            this.LDailyNorm = new System.Windows.Forms.Label();
            this.InputRoutesTime = new DevComponents.Editors.IntegerInput();
            this.InputDailyNorm = new DevComponents.Editors.IntegerInput();
            this.InputDistance = new DevComponents.Editors.IntegerInput();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.InputRoutesTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputDailyNorm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputDistance)).BeginInit();
            this.SuspendLayout();
            // 
            // CheckRoutesTime
            // 
            this.CheckRoutesTime.Location = new System.Drawing.Point(17, 65);
            this.CheckRoutesTime.Name = "CheckRoutesTime";
            this.CheckRoutesTime.Size = new System.Drawing.Size(177, 17);
            this.CheckRoutesTime.TabIndex = 72;
            this.CheckRoutesTime.Text = "Filtr czasu tras";
            this.CheckRoutesTime.UseVisualStyleBackColor = true;
            this.CheckRoutesTime.CheckedChanged += new System.EventHandler(this.CheckRoutesTime_CheckedChanged);
            // 
            // CheckDistance
            // 
            this.CheckDistance.Location = new System.Drawing.Point(17, 110);
            this.CheckDistance.Name = "CheckDistance";
            this.CheckDistance.Size = new System.Drawing.Size(177, 17);
            this.CheckDistance.TabIndex = 73;
            this.CheckDistance.Text = "Filtr długości tras";
            this.CheckDistance.UseVisualStyleBackColor = true;
            this.CheckDistance.CheckedChanged += new System.EventHandler(this.CheckDistance_CheckedChanged);
            // 
            // LDailyNorm
            // 
            this.LDailyNorm.AutoSize = true;
            this.LDailyNorm.Location = new System.Drawing.Point(14, 15);
            this.LDailyNorm.Name = "LDailyNorm";
            this.LDailyNorm.Size = new System.Drawing.Size(138, 13);
            this.LDailyNorm.TabIndex = 74;
            this.LDailyNorm.Text = "Dzienna norma czasu pracy";
            // 
            // InputRoutesTime
            // 
            // 
            // 
            // 
            this.InputRoutesTime.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.InputRoutesTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputRoutesTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputRoutesTime.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.InputRoutesTime.Enabled = false;
            this.InputRoutesTime.Location = new System.Drawing.Point(79, 85);
            this.InputRoutesTime.MaxValue = 999999;
            this.InputRoutesTime.MinValue = 0;
            this.InputRoutesTime.Name = "InputRoutesTime";
            this.InputRoutesTime.ShowUpDown = true;
            this.InputRoutesTime.Size = new System.Drawing.Size(76, 20);
            this.InputRoutesTime.TabIndex = 75;
            // 
            // InputDailyNorm
            // 
            // 
            // 
            // 
            this.InputDailyNorm.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.InputDailyNorm.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputDailyNorm.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputDailyNorm.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.InputDailyNorm.Location = new System.Drawing.Point(79, 35);
            this.InputDailyNorm.MaxValue = 24;
            this.InputDailyNorm.MinValue = 0;
            this.InputDailyNorm.Name = "InputDailyNorm";
            this.InputDailyNorm.ShowUpDown = true;
            this.InputDailyNorm.Size = new System.Drawing.Size(76, 20);
            this.InputDailyNorm.TabIndex = 76;
            this.InputDailyNorm.Value = 8;
            // 
            // InputDistance
            // 
            // 
            // 
            // 
            this.InputDistance.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.InputDistance.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputDistance.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputDistance.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.InputDistance.Enabled = false;
            this.InputDistance.Location = new System.Drawing.Point(79, 130);
            this.InputDistance.MaxValue = 999999;
            this.InputDistance.MinValue = 0;
            this.InputDistance.Name = "InputDistance";
            this.InputDistance.ShowUpDown = true;
            this.InputDistance.Size = new System.Drawing.Size(76, 20);
            this.InputDistance.TabIndex = 77;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(161, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "h";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(161, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 79;
            this.label2.Text = "min";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(161, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 13);
            this.label3.TabIndex = 80;
            this.label3.Text = "km";
            // 
            // WorkingTimeNormCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.InputDistance);
            this.Controls.Add(this.InputDailyNorm);
            this.Controls.Add(this.InputRoutesTime);
            this.Controls.Add(this.LDailyNorm);
            this.Controls.Add(this.CheckDistance);
            this.Controls.Add(this.CheckRoutesTime);
            this.DoubleBuffered = true;
            this.Name = "WorkingTimeNormCanv";
            this.Size = new System.Drawing.Size(227, 168);
            ((System.ComponentModel.ISupportInitialize)(this.InputRoutesTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputDailyNorm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputDistance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox CheckRoutesTime;
        private System.Windows.Forms.CheckBox CheckDistance;
        private System.Windows.Forms.Label LDailyNorm;
        public DevComponents.Editors.IntegerInput InputRoutesTime;
        public DevComponents.Editors.IntegerInput InputDailyNorm;
        public DevComponents.Editors.IntegerInput InputDistance;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

    }
}
