/*
 * Lets a user edit the minimum voltage of a low-battery alarm through one numeric box.
 * SetAlarmOptions copies the alarm's MinVoltage into the box, and ReadAlarmOptions writes the box
 * value back as a double. The constructor must call InitializeComponent before Localize, because
 * Localize writes into a label that exists only after the designer code has created it.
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
	/// Configuration GUI for alarm on low voltage battery.
	/// </summary>
	internal class LowBatteryCanv : UserControl, ILocalizable, IAlarmOptions {
		private IContainer components;
		private NumericUpDown NMinVoltage;
		private Label LabelMinVoltage;
		private Label label1;

		/// <summary>
		/// Constructor.
		/// </summary>
		public LowBatteryCanv() {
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
			// Without a localizer the label keeps its designer text.
			if(LC.Localizer != null) {
				LabelMinVoltage.Text = LC.Localizer["AlarmMod.LabelMinVoltage"];
			}
		}

		public void SetObjects(List<AlarmObject> objs) {
		}

		/// <summary>
		/// Sets alarm parameters
		/// </summary>
		/// <param name="alarm"></param>
		public void SetAlarmOptions(Alarms alarm) {
			StdAlarmLowBattery a = alarm as StdAlarmLowBattery;
			// A stored voltage below the box minimum leaves the box at its current value. For
			// example, 0.5 against a minimum of 1 keeps the default 1.
			if(Convert.ToDecimal(a.MinVoltage) >= NMinVoltage.Minimum) {
				NMinVoltage.Value = Convert.ToDecimal(a.MinVoltage);
			}
		}

		/// <summary>
		/// Reads params from GUI into alarm
		/// </summary>
		/// <param name="alarm"></param>
		/// <returns></returns>
		public bool ReadAlarmOptions(Alarms alarm) {
			(alarm as StdAlarmLowBattery).MinVoltage = Convert.ToDouble(NMinVoltage.Value);
			// Always reports success. No range check is done here, because a NumericUpDown only
			// holds values between its minimum and maximum.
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
            this.NMinVoltage = new System.Windows.Forms.NumericUpDown();
            this.LabelMinVoltage = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NMinVoltage)).BeginInit();
            this.SuspendLayout();
            // 
            // NMinVoltage
            // 
            this.NMinVoltage.DecimalPlaces = 1;
            this.NMinVoltage.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NMinVoltage.Location = new System.Drawing.Point(21, 41);
            this.NMinVoltage.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.NMinVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NMinVoltage.Name = "NMinVoltage";
            this.NMinVoltage.Size = new System.Drawing.Size(78, 20);
            this.NMinVoltage.TabIndex = 3;
            this.NMinVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NMinVoltage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelMinVoltage
            // 
            this.LabelMinVoltage.AutoSize = true;
            this.LabelMinVoltage.Location = new System.Drawing.Point(18, 25);
            this.LabelMinVoltage.Name = "LabelMinVoltage";
            this.LabelMinVoltage.Size = new System.Drawing.Size(35, 13);
            this.LabelMinVoltage.TabIndex = 2;
            this.LabelMinVoltage.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(105, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "V";
            // 
            // LowBatteryCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NMinVoltage);
            this.Controls.Add(this.LabelMinVoltage);
            this.Name = "LowBatteryCanv";
            this.Size = new System.Drawing.Size(386, 169);
            ((System.ComponentModel.ISupportInitialize)(this.NMinVoltage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
