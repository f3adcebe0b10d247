/*
 * Edits the grace period of a StdAlarmHighSpeed alarm with one numeric field, loaded by
 * SetAlarmOptions and written back by ReadAlarmOptions.
 */
namespace Torlafen.Alarms
{
    using Torlafen.LangTools;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class HightSpeedCanv : UserControl, ILocalizable, IAlarmOptions
    {
        private System.ComponentModel.IContainer components;
        private Label LabelPeriod;
        private NumericUpDown NPeriodCount;

        public HightSpeedCanv()
        {
            this.InitializeComponent();
            this.Localize();
            this.InitContent();
        }

		#region ILocalizable Members

		public void InitContent()
		{
		}

		/// <summary>
		/// Reuses the AlarmMod.LabelMeasCount key, so this caption matches the measurement-count
		/// label of the GPS signal panel.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.LabelPeriod.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
			}
		}

		#endregion

		#region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
        }

        /// <summary>
        /// A GracePeriod below the minimum of 1, such as 0, is ignored and the field keeps its
        /// default 1.
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmHighSpeed HSAlarm = alarm as StdAlarmHighSpeed;

            if (HSAlarm.GracePeriod >= NPeriodCount.Minimum)
                this.NPeriodCount.Value = Convert.ToDecimal(HSAlarm.GracePeriod);
        }

        /// <summary>
        /// Always returns true; the field's limits are the only check on the stored value.
        /// </summary>
        public bool ReadAlarmOptions(Alarms alarm)
        {
            StdAlarmHighSpeed GPSAlarm = alarm as StdAlarmHighSpeed;
            GPSAlarm.GracePeriod = Convert.ToInt32(NPeriodCount.Value);
            return true;
        }
		#endregion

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
        /// NPeriodCount sets only a minimum of 1, leaving the upper limit at the NumericUpDown
        /// default.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelPeriod = new System.Windows.Forms.Label();
            this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(18, 25);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 0;
            this.LabelPeriod.Text = "label1";
            // 
            // NPeriodCount
            // 
            this.NPeriodCount.Location = new System.Drawing.Point(21, 41);
            this.NPeriodCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NPeriodCount.Name = "NPeriodCount";
            this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
            this.NPeriodCount.TabIndex = 1;
            this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NPeriodCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // HightSpeedCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NPeriodCount);
            this.Controls.Add(this.LabelPeriod);
            this.Name = "HightSpeedCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
