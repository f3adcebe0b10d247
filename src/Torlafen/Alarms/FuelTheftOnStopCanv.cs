/*
 * Edits the settings of a StdAlarmFuelTheftOnStop alarm on a WinForms panel of numeric fields and
 * checkboxes. SetAlarmOptions copies the alarm into the controls and ReadAlarmOptions writes the
 * controls back. The daily alert limit and the power filter are optional, stored as -1 when their
 * checkbox is clear, and the checkbox handlers enable each field only while its box is checked.
 */
namespace Torlafen.Alarms
{
    using Torlafen.LangTools;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class FuelTheftOnStopCanv : UserControl, ILocalizable, IAlarmOptions
    {
        private bool CanPowerFilter;
        private System.ComponentModel.IContainer components;
        private NumericUpDown NWaitTime;
        private Label LabelLevelPoints;
        private NumericUpDown NMinValue;
        private Label LMinValue;
        private NumericUpDown NChangePoints;
        private Label LChangePoints;
        private Label LMinValueMU;
        private Label label1;
        private CheckBox CBoxMaxAlertsActive;
        private NumericUpDown NMaxAlerts;
        private CheckBox ChBoxPowerFilter;
        private NumericUpDown NuPowerFilter;
        private Label label2;
        private Label LabelInfo;

        /// <summary>
        /// InitializeComponent runs first because Localize writes into the labels it creates;
        /// without a localizer the designer captions remain.
        /// </summary>
        public FuelTheftOnStopCanv()
        {
            this.InitializeComponent();
            this.Localize();
            this.InitContent();
        }

		#region ILocalizable Members

		public void InitContent()
		{
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.LabelLevelPoints.Text = LC.Localizer["AlarmMod.LabelFuelThetWaitTime"];
                this.LMinValue.Text = LC.Localizer["AlarmMod.LabelFuelThetMinValue"];
                this.LMinValueMU.Text = LC.Localizer["AlarmMod.LabelFuelThetMinValueMU"];
                this.LChangePoints.Text = LC.Localizer["AlarmMod.LabelFuelThetChangePoints"];
                this.CBoxMaxAlertsActive.Text = LC.Localizer["AlarmMod.LabelFuelThetMaxAlerts"];
                this.ChBoxPowerFilter.Text = LC.Localizer["AlarmMod.LabelPowerFilter"];
                this.LabelInfo.Text = LC.Localizer["AlarmMod.LabelFTOSInfo"];
			}
		}
      
		#endregion

		#region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
        }

        /// <summary>
        /// Each value is range-checked first because NumericUpDown.Value rejects anything outside
        /// Minimum..Maximum; a value outside the range keeps the current one, e.g. a WaitTime of
        /// 150 leaves the field at its default 5 (range 1 to 120).
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmFuelTheftOnStop fuelAlarm = alarm as StdAlarmFuelTheftOnStop;

            if (Convert.ToDecimal(fuelAlarm.WaitTime) >= this.NWaitTime.Minimum && Convert.ToDecimal(fuelAlarm.WaitTime) <= this.NWaitTime.Maximum)
                this.NWaitTime.Value = Convert.ToDecimal(fuelAlarm.WaitTime);

            if (Convert.ToDecimal(fuelAlarm.MinValue) >= this.NMinValue.Minimum && Convert.ToDecimal(fuelAlarm.MinValue) <= this.NMinValue.Maximum)
                this.NMinValue.Value = Convert.ToDecimal(fuelAlarm.MinValue);

            if (Convert.ToDecimal(fuelAlarm.MinPoints) >= this.NChangePoints.Minimum && Convert.ToDecimal(fuelAlarm.MinPoints) <= this.NChangePoints.Maximum)
                this.NChangePoints.Value = Convert.ToDecimal(fuelAlarm.MinPoints);

            // -1 means no limit. A MaxAlerts of 10 checks the box, which through
            // OnMaxAlertsActiveChange enables the field, and sets it to 10; a MaxAlerts of 0 also
            // checks the box but is below the minimum of 1, so the field keeps 5.
            this.CBoxMaxAlertsActive.Checked = fuelAlarm.MaxAlerts > -1;
            if (fuelAlarm.MaxAlerts > -1 && Convert.ToDecimal(fuelAlarm.MaxAlerts) >= this.NMaxAlerts.Minimum && Convert.ToDecimal(fuelAlarm.MaxAlerts) <= this.NMaxAlerts.Maximum)
                this.NMaxAlerts.Value = Convert.ToDecimal(fuelAlarm.MaxAlerts);

            if (Convert.ToDecimal(fuelAlarm.PowerFilter) >= this.NuPowerFilter.Minimum && Convert.ToDecimal(fuelAlarm.PowerFilter) <= this.NuPowerFilter.Maximum)
                this.NuPowerFilter.Value = Convert.ToDecimal(fuelAlarm.PowerFilter);

			// A filter of zero or more checks the box and so enables NuPowerFilter; the -1 that
			// ReadAlarmOptions stores for a clear box leaves the checkbox as it is.
			if (fuelAlarm.PowerFilter >= 0.0)
				this.ChBoxPowerFilter.Checked = true;
        }

        /// <summary>
        /// Copies the controls into the alarm and always reports success; a cleared checkbox turns
        /// its setting into -1 whatever its field holds.
        /// </summary>
        public bool ReadAlarmOptions(Alarms alarm)
        {
            StdAlarmFuelTheftOnStop fuelAlarm = alarm as StdAlarmFuelTheftOnStop;

            fuelAlarm.WaitTime = Convert.ToInt32(this.NWaitTime.Value);
            fuelAlarm.MinValue = Convert.ToDouble(this.NMinValue.Value);
            fuelAlarm.MinPoints = Convert.ToInt32(this.NChangePoints.Value);

            fuelAlarm.MaxAlerts = this.CBoxMaxAlertsActive.Checked ? Convert.ToInt32(this.NMaxAlerts.Value) : -1;
            if (this.ChBoxPowerFilter.Checked)
                fuelAlarm.PowerFilter = Convert.ToDouble(this.NuPowerFilter.Value);
            else
                fuelAlarm.PowerFilter = -1;

            return true;
        }
		#endregion

        private void OnMaxAlertsActiveChange(object sender, EventArgs e)
        {
            this.NMaxAlerts.Enabled = this.CBoxMaxAlertsActive.Checked;
        }

        private void OnPowerFilterStateChange(object sender, EventArgs e)
        {
            this.NuPowerFilter.Enabled = this.ChBoxPowerFilter.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// NMinValue accepts 0.5 to 36 in steps of 0.1 and NuPowerFilter 0 to 36 starting at 11;
        /// BeginInit and EndInit hold back range checks until each field's limits and value are
        /// set.
        /// </summary>
        private void InitializeComponent()
        {
            this.NWaitTime = new System.Windows.Forms.NumericUpDown();
            this.LabelLevelPoints = new System.Windows.Forms.Label();
            this.NMinValue = new System.Windows.Forms.NumericUpDown();
            this.LMinValue = new System.Windows.Forms.Label();
            this.NChangePoints = new System.Windows.Forms.NumericUpDown();
            this.LChangePoints = new System.Windows.Forms.Label();
            this.LMinValueMU = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CBoxMaxAlertsActive = new System.Windows.Forms.CheckBox();
            this.NMaxAlerts = new System.Windows.Forms.NumericUpDown();
            this.ChBoxPowerFilter = new System.Windows.Forms.CheckBox();
            this.NuPowerFilter = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NWaitTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMinValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NChangePoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMaxAlerts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NuPowerFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // NWaitTime
            // 
            this.NWaitTime.Location = new System.Drawing.Point(21, 34);
            this.NWaitTime.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.NWaitTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NWaitTime.Name = "NWaitTime";
            this.NWaitTime.Size = new System.Drawing.Size(78, 20);
            this.NWaitTime.TabIndex = 3;
            this.NWaitTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NWaitTime.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // LabelLevelPoints
            // 
            this.LabelLevelPoints.AutoSize = true;
            this.LabelLevelPoints.Location = new System.Drawing.Point(18, 18);
            this.LabelLevelPoints.Name = "LabelLevelPoints";
            this.LabelLevelPoints.Size = new System.Drawing.Size(183, 13);
            this.LabelLevelPoints.TabIndex = 2;
            this.LabelLevelPoints.Text = "- Czas od zakończenia pracy pojazdu";
            // 
            // NMinValue
            // 
            this.NMinValue.DecimalPlaces = 1;
            this.NMinValue.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NMinValue.Location = new System.Drawing.Point(21, 75);
            this.NMinValue.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.NMinValue.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.NMinValue.Name = "NMinValue";
            this.NMinValue.Size = new System.Drawing.Size(78, 20);
            this.NMinValue.TabIndex = 5;
            this.NMinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMinValue.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // LMinValue
            // 
            this.LMinValue.AutoSize = true;
            this.LMinValue.Location = new System.Drawing.Point(18, 59);
            this.LMinValue.Name = "LMinValue";
            this.LMinValue.Size = new System.Drawing.Size(135, 13);
            this.LMinValue.TabIndex = 4;
            this.LMinValue.Text = "- Minimalna wartość ubytku";
            // 
            // NChangePoints
            // 
            this.NChangePoints.Location = new System.Drawing.Point(21, 116);
            this.NChangePoints.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.NChangePoints.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.NChangePoints.Name = "NChangePoints";
            this.NChangePoints.Size = new System.Drawing.Size(78, 20);
            this.NChangePoints.TabIndex = 7;
            this.NChangePoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NChangePoints.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // LChangePoints
            // 
            this.LChangePoints.AutoSize = true;
            this.LChangePoints.Location = new System.Drawing.Point(18, 100);
            this.LChangePoints.Name = "LChangePoints";
            this.LChangePoints.Size = new System.Drawing.Size(123, 13);
            this.LChangePoints.TabIndex = 6;
            this.LChangePoints.Text = "- Liczba punktów ubytku";
            // 
            // LMinValueMU
            // 
            this.LMinValueMU.AutoSize = true;
            this.LMinValueMU.Location = new System.Drawing.Point(105, 77);
            this.LMinValueMU.Name = "LMinValueMU";
            this.LMinValueMU.Size = new System.Drawing.Size(122, 13);
            this.LMinValueMU.TabIndex = 8;
            this.LMinValueMU.Text = "- % pojemności zbiornika";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(105, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "[min]";
            // 
            // CBoxMaxAlertsActive
            // 
            this.CBoxMaxAlertsActive.AutoSize = true;
            this.CBoxMaxAlertsActive.Location = new System.Drawing.Point(21, 144);
            this.CBoxMaxAlertsActive.Name = "CBoxMaxAlertsActive";
            this.CBoxMaxAlertsActive.Size = new System.Drawing.Size(205, 17);
            this.CBoxMaxAlertsActive.TabIndex = 10;
            this.CBoxMaxAlertsActive.Text = "- Maksymalna liczba alarmów na dobę";
            this.CBoxMaxAlertsActive.UseVisualStyleBackColor = true;
            this.CBoxMaxAlertsActive.CheckedChanged += new System.EventHandler(this.OnMaxAlertsActiveChange);
            // 
            // NMaxAlerts
            // 
            this.NMaxAlerts.Enabled = false;
            this.NMaxAlerts.Location = new System.Drawing.Point(21, 167);
            this.NMaxAlerts.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.NMaxAlerts.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NMaxAlerts.Name = "NMaxAlerts";
            this.NMaxAlerts.Size = new System.Drawing.Size(78, 20);
            this.NMaxAlerts.TabIndex = 11;
            this.NMaxAlerts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMaxAlerts.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // ChBoxPowerFilter
            // 
            this.ChBoxPowerFilter.AutoSize = true;
            this.ChBoxPowerFilter.Location = new System.Drawing.Point(21, 195);
            this.ChBoxPowerFilter.Name = "ChBoxPowerFilter";
            this.ChBoxPowerFilter.Size = new System.Drawing.Size(217, 17);
            this.ChBoxPowerFilter.TabIndex = 12;
            this.ChBoxPowerFilter.Text = "- Użyj poniższych ustawień filtru zasilania";
            this.ChBoxPowerFilter.UseVisualStyleBackColor = true;
            this.ChBoxPowerFilter.CheckedChanged += new System.EventHandler(this.OnPowerFilterStateChange);
            // 
            // NuPowerFilter
            // 
            this.NuPowerFilter.DecimalPlaces = 1;
            this.NuPowerFilter.Enabled = false;
            this.NuPowerFilter.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NuPowerFilter.Location = new System.Drawing.Point(21, 218);
            this.NuPowerFilter.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.NuPowerFilter.Name = "NuPowerFilter";
            this.NuPowerFilter.Size = new System.Drawing.Size(78, 20);
            this.NuPowerFilter.TabIndex = 14;
            this.NuPowerFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NuPowerFilter.Value = new decimal(new int[] { 1100, 0, 0, 131072 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(105, 220);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "V";
            // 
            // LabelInfo
            // 
            this.LabelInfo.AutoSize = true;
            this.LabelInfo.Location = new System.Drawing.Point(125, 220);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(246, 13);
            this.LabelInfo.TabIndex = 16;
            this.LabelInfo.Text = "(- Działa wraz z filtrem zasilania w agregacji paliwa)";
            // 
            // FuelTheftOnStopCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelInfo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NuPowerFilter);
            this.Controls.Add(this.ChBoxPowerFilter);
            this.Controls.Add(this.NMaxAlerts);
            this.Controls.Add(this.CBoxMaxAlertsActive);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LMinValueMU);
            this.Controls.Add(this.NChangePoints);
            this.Controls.Add(this.LChangePoints);
            this.Controls.Add(this.NMinValue);
            this.Controls.Add(this.LMinValue);
            this.Controls.Add(this.NWaitTime);
            this.Controls.Add(this.LabelLevelPoints);
            this.Name = "FuelTheftOnStopCanv";
            this.Size = new System.Drawing.Size(386, 252);
            ((System.ComponentModel.ISupportInitialize)(this.NWaitTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMinValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NChangePoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMaxAlerts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NuPowerFilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
