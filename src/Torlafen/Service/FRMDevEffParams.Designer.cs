namespace Torlafen.Service
{
    partial class FRMDevEffParams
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackPanelDt = new DevComponents.DotNetBar.PanelEx();
            this.label4 = new System.Windows.Forms.Label();
            this.MaxOffTime = new System.Windows.Forms.NumericUpDown();
            this.LabelMaxOffTime = new System.Windows.Forms.Label();
            this.ChbVehicles = new System.Windows.Forms.CheckedListBox();
            this.CLBoxDeviceTypes = new System.Windows.Forms.CheckedListBox();
            this.ChbJumpNoIgnition = new System.Windows.Forms.CheckBox();
            this.ChbSkipEfficient = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MaxJump = new System.Windows.Forms.NumericUpDown();
            this.LabelMaxJump = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MaxBrakeTime = new System.Windows.Forms.NumericUpDown();
            this.MaxBreakGPS = new System.Windows.Forms.NumericUpDown();
            this.LabelMaxBreakTime = new System.Windows.Forms.Label();
            this.LabelMaxGPSBreak = new System.Windows.Forms.Label();
            this.DateRange = new Torlafen.Reports.PeriodCanv();
            this.ChbSelectActCompany = new System.Windows.Forms.CheckBox();
            this.CBoxCompany = new System.Windows.Forms.ComboBox();
            this.BevelLOptions = new Torlafen.Kernel.BevelLine();
            this.BevelLCompany = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxOffTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxJump)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBrakeTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBreakGPS)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackPanelDt.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BackPanelDt.Controls.Add(this.label4);
            this.BackPanelDt.Controls.Add(this.MaxOffTime);
            this.BackPanelDt.Controls.Add(this.LabelMaxOffTime);
            this.BackPanelDt.Controls.Add(this.ChbVehicles);
            this.BackPanelDt.Controls.Add(this.CLBoxDeviceTypes);
            this.BackPanelDt.Controls.Add(this.ChbJumpNoIgnition);
            this.BackPanelDt.Controls.Add(this.ChbSkipEfficient);
            this.BackPanelDt.Controls.Add(this.label3);
            this.BackPanelDt.Controls.Add(this.MaxJump);
            this.BackPanelDt.Controls.Add(this.LabelMaxJump);
            this.BackPanelDt.Controls.Add(this.label2);
            this.BackPanelDt.Controls.Add(this.label1);
            this.BackPanelDt.Controls.Add(this.MaxBrakeTime);
            this.BackPanelDt.Controls.Add(this.MaxBreakGPS);
            this.BackPanelDt.Controls.Add(this.LabelMaxBreakTime);
            this.BackPanelDt.Controls.Add(this.LabelMaxGPSBreak);
            this.BackPanelDt.Controls.Add(this.DateRange);
            this.BackPanelDt.Controls.Add(this.ChbSelectActCompany);
            this.BackPanelDt.Controls.Add(this.CBoxCompany);
            this.BackPanelDt.Controls.Add(this.BevelLOptions);
            this.BackPanelDt.Controls.Add(this.BevelLCompany);
            this.BackPanelDt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackPanelDt.Location = new System.Drawing.Point(0, 0);
            this.BackPanelDt.Name = "BackPanelDt";
            this.BackPanelDt.Size = new System.Drawing.Size(322, 596);
            // 
            // 
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            this.BackPanelDt.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(285, 434);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "min";
            // 
            // MaxOffTime
            // 
            this.MaxOffTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxOffTime.Location = new System.Drawing.Point(213, 432);
            this.MaxOffTime.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.MaxOffTime.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.MaxOffTime.Name = "MaxOffTime";
            this.MaxOffTime.Size = new System.Drawing.Size(66, 20);
            this.MaxOffTime.TabIndex = 20;
            this.MaxOffTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MaxOffTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // LabelMaxOffTime
            // 
            this.LabelMaxOffTime.AutoSize = true;
            this.LabelMaxOffTime.Location = new System.Drawing.Point(12, 434);
            this.LabelMaxOffTime.Name = "LabelMaxOffTime";
            this.LabelMaxOffTime.Size = new System.Drawing.Size(113, 13);
            this.LabelMaxOffTime.TabIndex = 21;
            this.LabelMaxOffTime.Text = "-Min. czas rozłączenia";
            // 
            // ChbVehicles
            // 
            this.ChbVehicles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ChbVehicles.CheckOnClick = true;
            this.ChbVehicles.FormattingEnabled = true;
            this.ChbVehicles.Location = new System.Drawing.Point(150, 231);
            this.ChbVehicles.Name = "ChbVehicles";
            this.ChbVehicles.Size = new System.Drawing.Size(160, 139);
            this.ChbVehicles.TabIndex = 4;
            // 
            // CLBoxDeviceTypes
            // 
            this.CLBoxDeviceTypes.CheckOnClick = true;
            this.CLBoxDeviceTypes.FormattingEnabled = true;
            this.CLBoxDeviceTypes.Location = new System.Drawing.Point(12, 231);
            this.CLBoxDeviceTypes.Name = "CLBoxDeviceTypes";
            this.CLBoxDeviceTypes.Size = new System.Drawing.Size(132, 139);
            this.CLBoxDeviceTypes.TabIndex = 3;
            this.CLBoxDeviceTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnDevTypeCheck);
            // 
            // ChbJumpNoIgnition
            // 
            this.ChbJumpNoIgnition.AutoSize = true;
            this.ChbJumpNoIgnition.Location = new System.Drawing.Point(12, 517);
            this.ChbJumpNoIgnition.Name = "ChbJumpNoIgnition";
            this.ChbJumpNoIgnition.Size = new System.Drawing.Size(114, 17);
            this.ChbJumpNoIgnition.TabIndex = 11;
            this.ChbJumpNoIgnition.Text = "-Skoki bez stacyjki";
            this.ChbJumpNoIgnition.UseVisualStyleBackColor = true;
            // 
            // ChbSkipEfficient
            // 
            this.ChbSkipEfficient.AutoSize = true;
            this.ChbSkipEfficient.Checked = true;
            this.ChbSkipEfficient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChbSkipEfficient.Location = new System.Drawing.Point(12, 494);
            this.ChbSkipEfficient.Name = "ChbSkipEfficient";
            this.ChbSkipEfficient.Size = new System.Drawing.Size(155, 17);
            this.ChbSkipEfficient.TabIndex = 9;
            this.ChbSkipEfficient.Text = "-Pomiń urządzenia sprawne";
            this.ChbSkipEfficient.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(285, 461);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "m";
            // 
            // MaxJump
            // 
            this.MaxJump.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxJump.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.MaxJump.Location = new System.Drawing.Point(213, 459);
            this.MaxJump.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.MaxJump.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.MaxJump.Name = "MaxJump";
            this.MaxJump.Size = new System.Drawing.Size(66, 20);
            this.MaxJump.TabIndex = 7;
            this.MaxJump.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MaxJump.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // LabelMaxJump
            // 
            this.LabelMaxJump.AutoSize = true;
            this.LabelMaxJump.Location = new System.Drawing.Point(12, 461);
            this.LabelMaxJump.Name = "LabelMaxJump";
            this.LabelMaxJump.Size = new System.Drawing.Size(91, 13);
            this.LabelMaxJump.TabIndex = 16;
            this.LabelMaxJump.Text = "-Min. skok pozycji";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(285, 407);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "min";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(285, 380);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "min";
            // 
            // MaxBrakeTime
            // 
            this.MaxBrakeTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxBrakeTime.Location = new System.Drawing.Point(213, 405);
            this.MaxBrakeTime.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.MaxBrakeTime.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MaxBrakeTime.Name = "MaxBrakeTime";
            this.MaxBrakeTime.Size = new System.Drawing.Size(66, 20);
            this.MaxBrakeTime.TabIndex = 6;
            this.MaxBrakeTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MaxBrakeTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // MaxBreakGPS
            // 
            this.MaxBreakGPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxBreakGPS.Location = new System.Drawing.Point(213, 378);
            this.MaxBreakGPS.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.MaxBreakGPS.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MaxBreakGPS.Name = "MaxBreakGPS";
            this.MaxBreakGPS.Size = new System.Drawing.Size(66, 20);
            this.MaxBreakGPS.TabIndex = 5;
            this.MaxBreakGPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MaxBreakGPS.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // LabelMaxBreakTime
            // 
            this.LabelMaxBreakTime.AutoSize = true;
            this.LabelMaxBreakTime.Location = new System.Drawing.Point(12, 407);
            this.LabelMaxBreakTime.Name = "LabelMaxBreakTime";
            this.LabelMaxBreakTime.Size = new System.Drawing.Size(94, 13);
            this.LabelMaxBreakTime.TabIndex = 15;
            this.LabelMaxBreakTime.Text = "-Min. czas przerwy";
            // 
            // LabelMaxGPSBreak
            // 
            this.LabelMaxGPSBreak.AutoSize = true;
            this.LabelMaxGPSBreak.Location = new System.Drawing.Point(12, 380);
            this.LabelMaxGPSBreak.Name = "LabelMaxGPSBreak";
            this.LabelMaxGPSBreak.Size = new System.Drawing.Size(100, 13);
            this.LabelMaxGPSBreak.TabIndex = 14;
            this.LabelMaxGPSBreak.Text = "-Min. czas bez GPS";
            // 
            // DateRange
            // 
            this.DateRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.DateRange.BackColor = System.Drawing.Color.Transparent;
            this.DateRange.Location = new System.Drawing.Point(3, 3);
            this.DateRange.Name = "DateRange";
            this.DateRange.PeriodCombo = Torlafen.Reports.EPeriods.pToday;
            this.DateRange.ShowOnlyOneDay = false;
            this.DateRange.ShowTime = true;
            this.DateRange.Size = new System.Drawing.Size(316, 132);
            this.DateRange.TabIndex = 0;
            // 
            // ChbSelectActCompany
            // 
            this.ChbSelectActCompany.AutoSize = true;
            this.ChbSelectActCompany.Location = new System.Drawing.Point(12, 184);
            this.ChbSelectActCompany.Name = "ChbSelectActCompany";
            this.ChbSelectActCompany.Size = new System.Drawing.Size(89, 17);
            this.ChbSelectActCompany.TabIndex = 2;
            this.ChbSelectActCompany.Text = "-ActCompany";
            this.ChbSelectActCompany.UseVisualStyleBackColor = true;
            this.ChbSelectActCompany.Click += new System.EventHandler(this.OnCurrentCompanyClick);
            // 
            // CBoxCompany
            // 
            this.CBoxCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxCompany.FormattingEnabled = true;
            this.CBoxCompany.Location = new System.Drawing.Point(12, 157);
            this.CBoxCompany.Name = "CBoxCompany";
            this.CBoxCompany.Size = new System.Drawing.Size(298, 21);
            this.CBoxCompany.TabIndex = 1;
            this.CBoxCompany.SelectedIndexChanged += new System.EventHandler(this.OnSelectedDBChange);
            // 
            // BevelLOptions
            // 
            this.BevelLOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLOptions.Angle = 90;
            this.BevelLOptions.BackColor = System.Drawing.Color.Transparent;
            this.BevelLOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLOptions.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLOptions.Location = new System.Drawing.Point(3, 207);
            this.BevelLOptions.Name = "BevelLOptions";
            this.BevelLOptions.Size = new System.Drawing.Size(316, 18);
            this.BevelLOptions.TabIndex = 13;
            this.BevelLOptions.Text = "-Opcje dodatkowe";
            // 
            // BevelLCompany
            // 
            this.BevelLCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLCompany.Angle = 90;
            this.BevelLCompany.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCompany.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCompany.Location = new System.Drawing.Point(3, 133);
            this.BevelLCompany.Name = "BevelLCompany";
            this.BevelLCompany.Size = new System.Drawing.Size(316, 18);
            this.BevelLCompany.TabIndex = 12;
            this.BevelLCompany.Text = "-Firma";
            // 
            // FRMDevEffParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 596);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.BackPanelDt);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FRMDevEffParams";
            this.ShowInTaskbar = false;
            this.Text = "FRMDevEffParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanelDt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxOffTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxJump)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBrakeTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxBreakGPS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx BackPanelDt;
        private Kernel.BevelLine BevelLCompany;
        private System.Windows.Forms.CheckBox ChbSelectActCompany;
        private System.Windows.Forms.ComboBox CBoxCompany;
        private Kernel.BevelLine BevelLOptions;
        private Reports.PeriodCanv DateRange;
        private System.Windows.Forms.Label LabelMaxBreakTime;
        private System.Windows.Forms.Label LabelMaxGPSBreak;
        private System.Windows.Forms.NumericUpDown MaxBrakeTime;
        private System.Windows.Forms.NumericUpDown MaxBreakGPS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown MaxJump;
        private System.Windows.Forms.Label LabelMaxJump;
        private System.Windows.Forms.CheckBox ChbSkipEfficient;
        private System.Windows.Forms.CheckBox ChbJumpNoIgnition;
        private System.Windows.Forms.CheckedListBox CLBoxDeviceTypes;
        private System.Windows.Forms.CheckedListBox ChbVehicles;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown MaxOffTime;
        private System.Windows.Forms.Label LabelMaxOffTime;
    }
}
