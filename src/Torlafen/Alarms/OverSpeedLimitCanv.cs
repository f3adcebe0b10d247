/*
 * Edits two settings of a speed-over-limit alarm: MaxOver, shown in km/h, and the count MeasCnt.
 * SetAlarmOptions loads each value into its own numeric box, and ReadAlarmOptions writes both back
 * as integers.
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
	/// Configuration GUI for alarm over speed limit
	/// </summary>
	internal class OverSpeedLimitCanv : UserControl, ILocalizable, IAlarmOptions {
		private IContainer components;
		private Label label1;
		private NumericUpDown NMaxOver;
		private Label LabelMaxOver;
		private NumericUpDown NPeriodCount;
		private Label LabelPeriod;

		/// <summary>
		/// Constructor.
		/// </summary>
		public OverSpeedLimitCanv() {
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
			if(LC.Localizer != null) {
				LabelMaxOver.Text = LC.Localizer["AlarmMod.LabelOverSpeedLimit"];
				LabelPeriod.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
			}
		}

		public void SetObjects(List<AlarmObject> objs) {
		}

		/// <summary>
		/// Sets alarm parameters
		/// </summary>
		/// <param name="alarm"></param>
		public void SetAlarmOptions(Alarms alarm) {
			StdAlarmSpeedOverLimit a = alarm as StdAlarmSpeedOverLimit;
			// Each value is checked on its own. A value below its box minimum, such as a MaxOver
			// of 10 against 20, leaves only that box unchanged.
			if(Convert.ToDecimal(a.MaxOver) >= NMaxOver.Minimum) {
				NMaxOver.Value = Convert.ToDecimal(a.MaxOver);
			}
			// NPeriodCount sets no maximum in the designer, so the NumericUpDown default upper
			// bound of 100 applies.
			if(a.MeasCnt >= NPeriodCount.Minimum) {
				NPeriodCount.Value = Convert.ToDecimal(a.MeasCnt);
			}
		}

		/// <summary>
		/// Reads params from GUI into alarm.
		/// </summary>
		/// <param name="alarm"></param>
		/// <returns></returns>
		public bool ReadAlarmOptions(Alarms alarm) {
			(alarm as StdAlarmSpeedOverLimit).MaxOver = Convert.ToInt32(NMaxOver.Value);
			(alarm as StdAlarmSpeedOverLimit).MeasCnt = Convert.ToInt32(NPeriodCount.Value);
			// Always returns true, since both values come from boxes already held within their
			// ranges.
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// components is disposed only on an explicit dispose. base.Dispose runs in every case,
			// so the child controls are released as well.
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
			this.label1 = new System.Windows.Forms.Label();
			this.NMaxOver = new System.Windows.Forms.NumericUpDown();
			this.LabelMaxOver = new System.Windows.Forms.Label();
			this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
			this.LabelPeriod = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.NMaxOver)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(106, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "km/h";
			// 
			// NMaxOver
			// 
			this.NMaxOver.Location = new System.Drawing.Point(22, 41);
			this.NMaxOver.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.NMaxOver.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.NMaxOver.Name = "NMaxOver";
			this.NMaxOver.Size = new System.Drawing.Size(78, 20);
			this.NMaxOver.TabIndex = 6;
			this.NMaxOver.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NMaxOver.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// LabelMaxOver
			// 
			this.LabelMaxOver.AutoSize = true;
			this.LabelMaxOver.Location = new System.Drawing.Point(19, 25);
			this.LabelMaxOver.Name = "LabelMaxOver";
			this.LabelMaxOver.Size = new System.Drawing.Size(35, 13);
			this.LabelMaxOver.TabIndex = 5;
			this.LabelMaxOver.Text = "label1";
			// 
			// NPeriodCount
			// 
			this.NPeriodCount.Location = new System.Drawing.Point(22, 86);
			this.NPeriodCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.NPeriodCount.Name = "NPeriodCount";
			this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
			this.NPeriodCount.TabIndex = 9;
			this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NPeriodCount.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// LabelPeriod
			// 
			this.LabelPeriod.AutoSize = true;
			this.LabelPeriod.Location = new System.Drawing.Point(19, 70);
			this.LabelPeriod.Name = "LabelPeriod";
			this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
			this.LabelPeriod.TabIndex = 8;
			this.LabelPeriod.Text = "label1";
			// 
			// OverSpeedLimitCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.NPeriodCount);
			this.Controls.Add(this.LabelPeriod);
            this.Controls.Add(this.label1);
			this.Controls.Add(this.NMaxOver);
			this.Controls.Add(this.LabelMaxOver);
			this.Name = "OverSpeedLimitCanv";
			this.Size = new System.Drawing.Size(386, 169);
			((System.ComponentModel.ISupportInitialize)(this.NMaxOver)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
