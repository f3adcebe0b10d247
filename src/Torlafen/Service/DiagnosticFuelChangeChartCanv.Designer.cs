namespace Torlafen.Service
{
    partial class DiagnosticFuelChangeChartCanv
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
            this.label1 = new System.Windows.Forms.Label();
            this.FuelAnalogNo = new System.Windows.Forms.NumericUpDown();
            this.ChBoxFuelCAN = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ButtonSave = new System.Windows.Forms.Button();
            this.ButtonGetData = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FuelAnalogNo)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnDecreaseBounds
            // 
            this.BtnDecreaseBounds.Click += new System.EventHandler(this.BtnDecreaseBounds_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Size = new System.Drawing.Size(972, 403);
            // 
            // BtnBigWindow
            // 
            this.BtnBigWindow.Location = new System.Drawing.Point(5495, 5);
            // 
            // BtnIncreaseBounds
            // 
            this.BtnIncreaseBounds.Click += new System.EventHandler(this.BtnIncreaseBounds_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "We paliwo:";
            // 
            // FuelAnalogNo
            // 
            this.FuelAnalogNo.Location = new System.Drawing.Point(70, 7);
            this.FuelAnalogNo.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.FuelAnalogNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FuelAnalogNo.Name = "FuelAnalogNo";
            this.FuelAnalogNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FuelAnalogNo.Size = new System.Drawing.Size(56, 20);
            this.FuelAnalogNo.TabIndex = 33;
            this.FuelAnalogNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FuelAnalogNo.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.FuelAnalogNo.ValueChanged += new System.EventHandler(this.FuelAnalogNo_ValueChanged);
            // 
            // ChBoxFuelCAN
            // 
            this.ChBoxFuelCAN.AutoSize = true;
            this.ChBoxFuelCAN.Location = new System.Drawing.Point(132, 8);
            this.ChBoxFuelCAN.Name = "ChBoxFuelCAN";
            this.ChBoxFuelCAN.Size = new System.Drawing.Size(48, 17);
            this.ChBoxFuelCAN.TabIndex = 35;
            this.ChBoxFuelCAN.Text = "CAN";
            this.ChBoxFuelCAN.UseVisualStyleBackColor = true;
            this.ChBoxFuelCAN.CheckedChanged += new System.EventHandler(this.ChBoxFuelCAN_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ButtonSave);
            this.panel3.Controls.Add(this.ButtonGetData);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.ChBoxFuelCAN);
            this.panel3.Controls.Add(this.FuelAnalogNo);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(972, 403);
            this.panel3.TabIndex = 0;
            // 
            // ButtonSave
            // 
            this.ButtonSave.Location = new System.Drawing.Point(280, 4);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new System.Drawing.Size(75, 23);
            this.ButtonSave.TabIndex = 38;
            this.ButtonSave.Text = "Zapisz";
            this.ButtonSave.UseVisualStyleBackColor = true;
            this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // ButtonGetData
            // 
            this.ButtonGetData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonGetData.Location = new System.Drawing.Point(186, 4);
            this.ButtonGetData.Name = "ButtonGetData";
            this.ButtonGetData.Size = new System.Drawing.Size(88, 23);
            this.ButtonGetData.TabIndex = 37;
            this.ButtonGetData.Text = "Odśwież";
            this.ButtonGetData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonGetData.UseVisualStyleBackColor = true;
            this.ButtonGetData.Click += new System.EventHandler(this.ButtonGetData_Click);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Location = new System.Drawing.Point(0, 32);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(972, 375);
            this.panel4.TabIndex = 36;
            // 
            // DiagnosticFuelChangeChartCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DiagnosticFuelChangeChartCanv";
            this.Size = new System.Drawing.Size(972, 438);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FuelAnalogNo)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown FuelAnalogNo;
        private System.Windows.Forms.CheckBox ChBoxFuelCAN;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button ButtonGetData;
        private System.Windows.Forms.Button ButtonSave;
    }
}
