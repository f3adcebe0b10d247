using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Configuration GUI for alarm off device.
	/// </summary>
	internal class OffDeviceCanv : UserControl, ILocalizable, IAlarmOptions {
		private IContainer components;
		private NumericUpDown NMaxOffTime;
		private Label LabelPeriod;
		private Label label1;

		/// <summary>
		/// Constructor.
		/// </summary>
		public OffDeviceCanv() {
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
		/// Unserializes language.
		/// </summary>
		public void Localize() {
			// Without a localizer the label keeps its designer text.
			if(LC.Localizer != null) {
				LabelPeriod.Text = LC.Localizer["AlarmMod.LabelOffDeviceTime"];
			}
		}

		public void SetObjects(List<AlarmObject> objs) {
		}

		/// <summary>
		/// Sets alarm parameters.
		/// </summary>
		/// <param name="alarm"></param>
		public void SetAlarmOptions(Alarms alarm) {
			StdAlarmOffDevice a = alarm as StdAlarmOffDevice;
			// A stored time below the 5 min minimum is not applied, so the field keeps its current
			// value, 5 min when freshly built.
			if(a.Minutes >= NMaxOffTime.Minimum) {
				NMaxOffTime.Value = Convert.ToDecimal(a.Minutes);
			}
		}

		/// <summary>
		/// Reads params from GUI into alarm.
		/// </summary>
		/// <param name="alarm"></param>
		/// <returns></returns>
		public bool ReadAlarmOptions(Alarms alarm) {
			(alarm as StdAlarmOffDevice).Minutes = Convert.ToInt32(NMaxOffTime.Value);
			// Always succeeds because the control bounds the time to 5–36000 min in whole minutes.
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
			this.NMaxOffTime = new System.Windows.Forms.NumericUpDown();
			this.LabelPeriod = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.NMaxOffTime)).BeginInit();
			this.SuspendLayout();
			// 
			// NMaxOffTime
			// 
			this.NMaxOffTime.Location = new System.Drawing.Point(21, 41);
			this.NMaxOffTime.Maximum = new decimal(new int[] {
            36000,
            0,
            0,
            0});
			this.NMaxOffTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.NMaxOffTime.Name = "NMaxOffTime";
			this.NMaxOffTime.Size = new System.Drawing.Size(78, 20);
			this.NMaxOffTime.TabIndex = 3;
			this.NMaxOffTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NMaxOffTime.Value = new decimal(new int[] {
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
			// OffDeviceCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.NMaxOffTime);
			this.Controls.Add(this.LabelPeriod);
			this.Name = "OffDeviceCanv";
			this.Size = new System.Drawing.Size(386, 169);
			((System.ComponentModel.ISupportInitialize)(this.NMaxOffTime)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
