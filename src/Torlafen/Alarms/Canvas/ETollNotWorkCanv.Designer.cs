namespace Torlafen.Alarms.Canvas
{
    partial class ETollNotWorkCanv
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
            this.DisconnectTime = new System.Windows.Forms.NumericUpDown();
            this.DisconnectTimeLabel = new System.Windows.Forms.Label();
            this.MinSatellites = new System.Windows.Forms.NumericUpDown();
            this.MinSatellitesLabel = new System.Windows.Forms.Label();
            this.MinVoltage = new System.Windows.Forms.NumericUpDown();
            this.MinVoltageLabel = new System.Windows.Forms.Label();
            this.DelayTime = new System.Windows.Forms.NumericUpDown();
            this.DelayTimeLabel = new System.Windows.Forms.Label();
            this.AreaFilter = new System.Windows.Forms.CheckBox();
            this.InArea = new System.Windows.Forms.RadioButton();
            this.OutOfArea = new System.Windows.Forms.RadioButton();
            this.AreasGroup = new System.Windows.Forms.ComboBox();
            this.AreasGroupLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DisconnectTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinSatellites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayTime)).BeginInit();
            this.SuspendLayout();
            // 
            // DisconnectTime
            // 
            this.DisconnectTime.Location = new System.Drawing.Point(21, 41);
            this.DisconnectTime.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.DisconnectTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DisconnectTime.Name = "DisconnectTime";
            this.DisconnectTime.Size = new System.Drawing.Size(78, 20);
            this.DisconnectTime.TabIndex = 3;
            this.DisconnectTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DisconnectTime.Value = new decimal(new int[] {
            59,
            0,
            0,
            0});
            // 
            // DisconnectTimeLabel
            // 
            this.DisconnectTimeLabel.AutoSize = true;
            this.DisconnectTimeLabel.Location = new System.Drawing.Point(18, 25);
            this.DisconnectTimeLabel.Name = "DisconnectTimeLabel";
            this.DisconnectTimeLabel.Size = new System.Drawing.Size(83, 13);
            this.DisconnectTimeLabel.TabIndex = 2;
            this.DisconnectTimeLabel.Text = "Disconnect time";
            // 
            // MinSatellites
            // 
            this.MinSatellites.Location = new System.Drawing.Point(21, 87);
            this.MinSatellites.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.MinSatellites.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.MinSatellites.Name = "MinSatellites";
            this.MinSatellites.Size = new System.Drawing.Size(78, 20);
            this.MinSatellites.TabIndex = 5;
            this.MinSatellites.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MinSatellites.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // MinSatellitesLabel
            // 
            this.MinSatellitesLabel.AutoSize = true;
            this.MinSatellitesLabel.Location = new System.Drawing.Point(18, 71);
            this.MinSatellitesLabel.Name = "MinSatellitesLabel";
            this.MinSatellitesLabel.Size = new System.Drawing.Size(79, 13);
            this.MinSatellitesLabel.TabIndex = 4;
            this.MinSatellitesLabel.Text = "Satellites count";
            // 
            // MinVoltage
            // 
            this.MinVoltage.Location = new System.Drawing.Point(21, 133);
            this.MinVoltage.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.MinVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.MinVoltage.Name = "MinVoltage";
            this.MinVoltage.Size = new System.Drawing.Size(78, 20);
            this.MinVoltage.TabIndex = 7;
            this.MinVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MinVoltage.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // MinVoltageLabel
            // 
            this.MinVoltageLabel.AutoSize = true;
            this.MinVoltageLabel.Location = new System.Drawing.Point(18, 117);
            this.MinVoltageLabel.Name = "MinVoltageLabel";
            this.MinVoltageLabel.Size = new System.Drawing.Size(62, 13);
            this.MinVoltageLabel.TabIndex = 6;
            this.MinVoltageLabel.Text = "Min voltage";
            // 
            // DelayTime
            // 
            this.DelayTime.Location = new System.Drawing.Point(21, 202);
            this.DelayTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.DelayTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DelayTime.Name = "DelayTime";
            this.DelayTime.Size = new System.Drawing.Size(78, 20);
            this.DelayTime.TabIndex = 9;
            this.DelayTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DelayTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // DelayTimeLabel
            // 
            this.DelayTimeLabel.AutoSize = true;
            this.DelayTimeLabel.Location = new System.Drawing.Point(18, 186);
            this.DelayTimeLabel.Name = "DelayTimeLabel";
            this.DelayTimeLabel.Size = new System.Drawing.Size(56, 13);
            this.DelayTimeLabel.TabIndex = 8;
            this.DelayTimeLabel.Text = "Dalay time";
            // 
            // AreaFilter
            // 
            this.AreaFilter.AutoSize = true;
            this.AreaFilter.Location = new System.Drawing.Point(265, 24);
            this.AreaFilter.Name = "AreaFilter";
            this.AreaFilter.Size = new System.Drawing.Size(70, 17);
            this.AreaFilter.TabIndex = 10;
            this.AreaFilter.Text = "Area filter";
            this.AreaFilter.UseVisualStyleBackColor = true;
            this.AreaFilter.CheckedChanged += new System.EventHandler(this.AreaFilter_CheckedChanged);
            // 
            // InArea
            // 
            this.InArea.AutoSize = true;
            this.InArea.Checked = true;
            this.InArea.Enabled = false;
            this.InArea.Location = new System.Drawing.Point(284, 47);
            this.InArea.Name = "InArea";
            this.InArea.Size = new System.Drawing.Size(58, 17);
            this.InArea.TabIndex = 11;
            this.InArea.TabStop = true;
            this.InArea.Text = "In area";
            this.InArea.UseVisualStyleBackColor = true;
            // 
            // OutOfArea
            // 
            this.OutOfArea.AutoSize = true;
            this.OutOfArea.Enabled = false;
            this.OutOfArea.Location = new System.Drawing.Point(284, 71);
            this.OutOfArea.Name = "OutOfArea";
            this.OutOfArea.Size = new System.Drawing.Size(78, 17);
            this.OutOfArea.TabIndex = 12;
            this.OutOfArea.Text = "Out of area";
            this.OutOfArea.UseVisualStyleBackColor = true;
            // 
            // AreasGroup
            // 
            this.AreasGroup.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.AreasGroup.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.AreasGroup.Enabled = false;
            this.AreasGroup.FormattingEnabled = true;
            this.AreasGroup.Location = new System.Drawing.Point(265, 132);
            this.AreasGroup.Name = "AreasGroup";
            this.AreasGroup.Size = new System.Drawing.Size(180, 21);
            this.AreasGroup.TabIndex = 13;
            // 
            // AreasGroupLabel
            // 
            this.AreasGroupLabel.AutoSize = true;
            this.AreasGroupLabel.Location = new System.Drawing.Point(262, 116);
            this.AreasGroupLabel.Name = "AreasGroupLabel";
            this.AreasGroupLabel.Size = new System.Drawing.Size(64, 13);
            this.AreasGroupLabel.TabIndex = 14;
            this.AreasGroupLabel.Text = "Areas group";
            // 
            // ETollNotWorkCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AreasGroupLabel);
            this.Controls.Add(this.AreasGroup);
            this.Controls.Add(this.OutOfArea);
            this.Controls.Add(this.InArea);
            this.Controls.Add(this.AreaFilter);
            this.Controls.Add(this.DelayTime);
            this.Controls.Add(this.DelayTimeLabel);
            this.Controls.Add(this.MinVoltage);
            this.Controls.Add(this.MinVoltageLabel);
            this.Controls.Add(this.MinSatellites);
            this.Controls.Add(this.MinSatellitesLabel);
            this.Controls.Add(this.DisconnectTime);
            this.Controls.Add(this.DisconnectTimeLabel);
            this.Name = "ETollNotWorkCanv";
            this.Size = new System.Drawing.Size(466, 262);
            ((System.ComponentModel.ISupportInitialize)(this.DisconnectTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinSatellites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown DisconnectTime;
        private System.Windows.Forms.Label DisconnectTimeLabel;
        private System.Windows.Forms.NumericUpDown MinSatellites;
        private System.Windows.Forms.Label MinSatellitesLabel;
        private System.Windows.Forms.NumericUpDown MinVoltage;
        private System.Windows.Forms.Label MinVoltageLabel;
        private System.Windows.Forms.NumericUpDown DelayTime;
        private System.Windows.Forms.Label DelayTimeLabel;
        private System.Windows.Forms.CheckBox AreaFilter;
        private System.Windows.Forms.RadioButton InArea;
        private System.Windows.Forms.RadioButton OutOfArea;
        private System.Windows.Forms.ComboBox AreasGroup;
        private System.Windows.Forms.Label AreasGroupLabel;
    }
}
