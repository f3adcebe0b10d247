/*
 * Edits the minimum satellite count and grace period of a StdAlarmGPSSignalLost alarm through two
 * numeric fields. SetAlarmOptions loads the alarm into the fields and ReadAlarmOptions stores them
 * back as integers, while Localize replaces the placeholder captions when a localizer exists.
 */
namespace Torlafen.Alarms
{
    using Torlafen.LangTools;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class GPSSignalLostCanv : UserControl, ILocalizable, IAlarmOptions
    {
        private System.ComponentModel.IContainer components;
        private NumericUpDown NMinSatelitesCount;
        private Label LabelMinSatelitesCount;
        private NumericUpDown NMeasCount;
        private Label LabelMeasCount;

        public GPSSignalLostCanv()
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
				this.LabelMinSatelitesCount.Text = LC.Localizer["AlarmMod.LabelMinSatelitesCount"];
				this.LabelMeasCount.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
			}
		}

		#endregion

		#region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
        }

        /// <summary>
        /// Only the lower bound is checked here: a MinStatelites of 1, below the minimum of 2,
        /// leaves the field at its default 2.
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmGPSSignalLost GPSAlarm = alarm as StdAlarmGPSSignalLost;

            if (GPSAlarm.MinStatelites >= NMinSatelitesCount.Minimum)
                this.NMinSatelitesCount.Value = Convert.ToDecimal(GPSAlarm.MinStatelites);

            if (GPSAlarm.GracePeriod >= NMeasCount.Minimum)
                this.NMeasCount.Value = Convert.ToDecimal(GPSAlarm.GracePeriod);
        }

        /// <summary>
        /// Reports success without further checks; the fields' own limits bound what is stored.
        /// </summary>
        public bool ReadAlarmOptions(Alarms alarm)
        {
            StdAlarmGPSSignalLost GPSAlarm = alarm as StdAlarmGPSSignalLost;
            GPSAlarm.MinStatelites = Convert.ToInt32(NMinSatelitesCount.Value);
            GPSAlarm.GracePeriod = Convert.ToInt32(NMeasCount.Value);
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
        /// NMinSatelitesCount spans 2 to 20; NMeasCount sets only a minimum of 1, so its upper
        /// limit is the NumericUpDown default.
        /// </summary>
        private void InitializeComponent()
        {
            this.NMinSatelitesCount = new System.Windows.Forms.NumericUpDown();
            this.LabelMinSatelitesCount = new System.Windows.Forms.Label();
            this.NMeasCount = new System.Windows.Forms.NumericUpDown();
            this.LabelMeasCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NMinSatelitesCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMeasCount)).BeginInit();
            this.SuspendLayout();
            // 
            // NMinSatelitesCount
            // 
            this.NMinSatelitesCount.Location = new System.Drawing.Point(21, 41);
            this.NMinSatelitesCount.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.NMinSatelitesCount.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.NMinSatelitesCount.Name = "NMinSatelitesCount";
            this.NMinSatelitesCount.Size = new System.Drawing.Size(78, 20);
            this.NMinSatelitesCount.TabIndex = 3;
            this.NMinSatelitesCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMinSatelitesCount.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // LabelMinSatelitesCount
            // 
            this.LabelMinSatelitesCount.AutoSize = true;
            this.LabelMinSatelitesCount.Location = new System.Drawing.Point(18, 25);
            this.LabelMinSatelitesCount.Name = "LabelMinSatelitesCount";
            this.LabelMinSatelitesCount.Size = new System.Drawing.Size(35, 13);
            this.LabelMinSatelitesCount.TabIndex = 2;
            this.LabelMinSatelitesCount.Text = "label1";
            // 
            // NMeasCount
            // 
            this.NMeasCount.Location = new System.Drawing.Point(21, 86);
            this.NMeasCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NMeasCount.Name = "NMeasCount";
            this.NMeasCount.Size = new System.Drawing.Size(78, 20);
            this.NMeasCount.TabIndex = 6;
            this.NMeasCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMeasCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            // GPSSignalLostCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NMeasCount);
            this.Controls.Add(this.LabelMeasCount);
            this.Controls.Add(this.NMinSatelitesCount);
            this.Controls.Add(this.LabelMinSatelitesCount);
            this.Name = "GPSSignalLostCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NMinSatelitesCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NMeasCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
