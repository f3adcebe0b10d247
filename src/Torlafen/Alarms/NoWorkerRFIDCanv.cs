/*
 * Configures a no-RFID-activity alarm with either a time limit in minutes or a distance limit in
 * kilometres, chosen by two radio buttons. SetAlarmOptions picks the mode from the alarm's values,
 * and ReadAlarmOptions writes the chosen limit back and zeroes the other one. OnPeriodTypeChanged
 * keeps only the box of the checked mode enabled, matching the designer start state of time
 * checked and distance disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Configuration GUI for alarm on no RFID activity
	/// </summary>
	internal class NoWorkerRFIDCanv : UserControl, ILocalizable, IAlarmOptions {
		private IContainer components;
		private NumericUpDown NMinWorkTime;
		private Label label1;
		private RadioButton RBTimePeriod;
		private RadioButton RBDistancePeriod;
		private Label label2;
		private NumericUpDown NuDistance;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NoWorkerRFIDCanv() {
			// Required to designer support.
			InitializeComponent();
			// Initialize localized strings.
			Localize();
			// Initial content layout.
			InitContent();
		}

		public void InitContent() {
		}

		/// <summary>
		/// Unserializes language
		/// </summary>
		public void Localize() {
			if(LC.Localizer != null) {
				RBTimePeriod.Text = LC.Localizer["AlarmMod.LabelMaxTimeWithoutRFID"];
				RBDistancePeriod.Text = LC.Localizer["AlarmMod.LabelMaxDistWithoutRFID"];
			}
		}

		/// <summary>
		/// Responds to user modifications of time period setup options.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPeriodTypeChanged(object sender, EventArgs e) {
			// This is wired only to RBTimePeriod.CheckedChanged. That event also fires when
			// RBDistancePeriod takes the check, so one handler covers both switches.
			NMinWorkTime.Enabled = RBTimePeriod.Checked;
			NuDistance.Enabled = RBDistancePeriod.Checked;
		}

		public void SetObjects(List<AlarmObject> objs) {
		}

		/// <summary>
		/// Sets alarm parameters
		/// </summary>
		/// <param name="alarm"></param>
		public void SetAlarmOptions(Alarms alarm) {
			StdAlarmNoWorkerRFID a = alarm as StdAlarmNoWorkerRFID;
			// Set up time-limit
			if(a.MaxTime >= NMinWorkTime.Minimum) {
				// Times above the box maximum are clamped, so 200 becomes 120. A time below the
				// minimum sends control to the distance branch instead.
				if(a.MaxTime <= NMinWorkTime.Maximum) {
					NMinWorkTime.Value = Convert.ToDecimal(a.MaxTime);
				} else {
					NMinWorkTime.Value = NMinWorkTime.Maximum;
				}
				RBTimePeriod.Checked = true;
			// Setup distance limit
			} else {
				// MaxDistance is divided by 1000 to match the kilometre box, so 3000 gives 3.0. If
				// this is also below the box minimum, neither radio button is touched and the
				// controls keep their current state.
				if(Convert.ToDecimal(a.MaxDistance / 1000.0) >= NuDistance.Minimum) {
					if(Convert.ToDecimal(a.MaxDistance / 1000.0) <= NuDistance.Maximum) {
						NuDistance.Value = Convert.ToDecimal(a.MaxDistance / 1000.0);
					} else {
						NuDistance.Value = NuDistance.Maximum;
					}
					RBDistancePeriod.Checked = true;
				}
			}
		}

		/// <summary>
		/// Reads params from GUI into alarm
		/// </summary>
		/// <param name="alarm"></param>
		/// <returns></returns>
		public bool ReadAlarmOptions(Alarms alarm) {
			StdAlarmNoWorkerRFID a = alarm as StdAlarmNoWorkerRFID;
			if(RBTimePeriod.Checked) {
				a.MaxTime = Convert.ToInt32(NMinWorkTime.Value);
				// Zeroing the unused limit makes SetAlarmOptions choose the same mode on reload,
				// because a MaxTime of 0 is below the time box minimum.
				a.MaxDistance = 0;
			} else {
				a.MaxTime = 0;
				// Kilometres are turned back into whole units of 1/1000 km, so 2.5 gives 2500.
				a.MaxDistance = Convert.ToInt32(NuDistance.Value * 1000);
			}
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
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
			this.NMinWorkTime = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.RBTimePeriod = new System.Windows.Forms.RadioButton();
			this.RBDistancePeriod = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.NuDistance = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.NMinWorkTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NuDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// NMinWorkTime
			// 
			this.NMinWorkTime.Location = new System.Drawing.Point(39, 41);
			this.NMinWorkTime.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.NMinWorkTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.NMinWorkTime.Name = "NMinWorkTime";
			this.NMinWorkTime.Size = new System.Drawing.Size(78, 20);
			this.NMinWorkTime.TabIndex = 3;
			this.NMinWorkTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NMinWorkTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(123, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(23, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "min";
			// 
			// RBTimePeriod
			// 
			this.RBTimePeriod.AutoSize = true;
			this.RBTimePeriod.Checked = true;
			this.RBTimePeriod.Location = new System.Drawing.Point(21, 18);
			this.RBTimePeriod.Name = "RBTimePeriod";
			this.RBTimePeriod.Size = new System.Drawing.Size(93, 17);
			this.RBTimePeriod.TabIndex = 5;
			this.RBTimePeriod.TabStop = true;
			this.RBTimePeriod.Text = "RBTimePeriod";
			this.RBTimePeriod.UseVisualStyleBackColor = true;
			this.RBTimePeriod.CheckedChanged += new System.EventHandler(this.OnPeriodTypeChanged);
			// 
			// RBDistancePeriod
			// 
			this.RBDistancePeriod.AutoSize = true;
			this.RBDistancePeriod.Location = new System.Drawing.Point(21, 67);
			this.RBDistancePeriod.Name = "RBDistancePeriod";
			this.RBDistancePeriod.Size = new System.Drawing.Size(112, 17);
			this.RBDistancePeriod.TabIndex = 6;
			this.RBDistancePeriod.Text = "RBDistancePeriod";
			this.RBDistancePeriod.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(123, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(21, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "km";
			// 
			// NuDistance
			// 
			this.NuDistance.DecimalPlaces = 1;
			this.NuDistance.Enabled = false;
			this.NuDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.NuDistance.Location = new System.Drawing.Point(39, 90);
			this.NuDistance.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.NuDistance.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.NuDistance.Name = "NuDistance";
			this.NuDistance.Size = new System.Drawing.Size(78, 20);
			this.NuDistance.TabIndex = 7;
			this.NuDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NuDistance.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// NoWorkerRFIDCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.NuDistance);
			this.Controls.Add(this.RBDistancePeriod);
			this.Controls.Add(this.RBTimePeriod);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.NMinWorkTime);
			this.Name = "NoWorkerRFIDCanv";
			this.Size = new System.Drawing.Size(386, 169);
			((System.ComponentModel.ISupportInitialize)(this.NMinWorkTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NuDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
