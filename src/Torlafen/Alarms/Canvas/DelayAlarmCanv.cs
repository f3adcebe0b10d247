/*
 * Edits an alarm's delay in minutes through a numeric box inside a group box. SetAlarmOptions
 * loads the alarm's TimeDelay into the box, and ReadAlarmOptions writes the box value back to the
 * alarm. ChangeTime refreshes a small gray label with a days, hours and minutes breakdown when the
 * value changes, when the box scrolls and when a key is released. Localize replaces the group and
 * description captions only when a localizer is available.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;

using Torlafen.LangTools;
using Torlafen.DataTypes;

using DevComponents.AdvTree;

namespace Torlafen.Alarms.Canvas
{
    /// <summary>
    /// Summary description for DelayAlarmCanv.
    /// </summary>
    public class DelayAlarmCanv : System.Windows.Forms.UserControl, Torlafen.LangTools.ILocalizable,IAlarmOptions
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown NTimeDelay;
        private System.Windows.Forms.GroupBox DelaysBox;
        private System.Windows.Forms.Label LabTime;
        private System.Windows.Forms.Label LabelDelayDesc;
        #region Constructor

        public DelayAlarmCanv()
        {
           InitializeComponent();
           // Runs after InitializeComponent, because it writes to the labels that method creates.
           Localize();
           InitContent();
        }
        #endregion

        #region ILocalizable Members

        public void InitContent()
        {
        }

        public void Localize()
        {
            // With no localizer, the designer captions set in InitializeComponent stay on screen.
            if (LC.Localizer != null) 
            {
                DelaysBox.Text = LC.Localizer["AlarmMod.LabelTimeDelay"];
                LabelDelayDesc.Text = LC.Localizer["AlarmMod.LabelDelayDesc"];
            }
        }
        #endregion

        #region IAlarmOptions Members
        /// <summary>
        /// The delay editor takes nothing from the alarm objects, so the list is not used.
        /// </summary>
        public void SetObjects(List<AlarmObject> objs)
        {

        }
        /// <summary>
        /// NumericUpDown.Value throws when set outside Minimum..Maximum, so the stored delay is
        /// clamped first. The range is 0 to 44640 minutes, which is 31 days.
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
           if (alarm.TimeDelay < (int)NTimeDelay.Minimum)
            {
                NTimeDelay.Value = NTimeDelay.Minimum;
            }
            else if (alarm.TimeDelay > (int)NTimeDelay.Maximum)
            {
                NTimeDelay.Value = NTimeDelay.Maximum;
            }
            else 
            {
                NTimeDelay.Value = Convert.ToDecimal(alarm.TimeDelay);
            }
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            // Always returns true, since the control's range already bounds the value.
            alarm.TimeDelay = Convert.ToInt32(NTimeDelay.Value);
            return true;
        }
        #endregion

        #region Private Methods


        #endregion

        #region Event handlers

        /// <summary>
        /// Shows the delay as days, hours and minutes under the box. Below 60 minutes the label
        /// stays blank, since the box already shows minutes.
        /// </summary>
        private void ChangeTime(object sender, System.EventArgs e)
        {
            // The box keeps the default of zero decimal places, so this cast yields whole minutes.
            long minutes = (long)NTimeDelay.Value;

            if (minutes < 60) {
                this.LabTime.Text = "";
                return;
            }

            // One millisecond is 10000 ticks. Zero parts are left out: 1500 minutes shows "1d  1h
            // ", and 120 shows "2h  ".
            TimeSpan tmp = new TimeSpan((long)minutes * 60 * 1000 * 10000);
            // This first line assigns rather than appends, so it clears the previous text. At the
            // maximum, 44640 minutes, the label reads "31d  ".
            LabTime.Text = tmp.Days > 0 ? tmp.Days.ToString() + "d  " : "";
            LabTime.Text += tmp.Hours > 0 ? tmp.Hours.ToString() + "h  " : "";
            LabTime.Text += tmp.Minutes > 0 ? tmp.Minutes.ToString() + "min" : "";
        }
        #endregion


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum keeps its default of 0. Value is set to 2 before ChangeTime is hooked up, so the
        /// label starts blank, which matches the under-60 case anyway.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.NTimeDelay = new System.Windows.Forms.NumericUpDown();
            this.DelaysBox = new System.Windows.Forms.GroupBox();
            this.LabelDelayDesc = new System.Windows.Forms.Label();
            this.LabTime = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NTimeDelay)).BeginInit();
            this.DelaysBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "min";
            // 
            // NTimeDelay
            // 
            this.NTimeDelay.Location = new System.Drawing.Point(16, 27);
            this.NTimeDelay.Maximum = new decimal(new int[] {
            44640,
            0,
            0,
            0});
            this.NTimeDelay.Name = "NTimeDelay";
            this.NTimeDelay.Size = new System.Drawing.Size(78, 20);
            this.NTimeDelay.TabIndex = 10;
            this.NTimeDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NTimeDelay.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.NTimeDelay.ValueChanged += new System.EventHandler(this.ChangeTime);
            this.NTimeDelay.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ChangeTime);
            this.NTimeDelay.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChangeTime);
            // 
            // DelaysBox
            // 
            this.DelaysBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DelaysBox.Controls.Add(this.LabelDelayDesc);
            this.DelaysBox.Controls.Add(this.LabTime);
            this.DelaysBox.Controls.Add(this.NTimeDelay);
            this.DelaysBox.Controls.Add(this.label1);
            this.DelaysBox.Location = new System.Drawing.Point(3, 5);
            this.DelaysBox.Name = "DelaysBox";
            this.DelaysBox.Size = new System.Drawing.Size(314, 188);
            this.DelaysBox.TabIndex = 12;
            this.DelaysBox.TabStop = false;
            this.DelaysBox.Text = "groupBox1";
            // 
            // LabelDelayDesc
            // 
            this.LabelDelayDesc.AutoSize = true;
            this.LabelDelayDesc.Location = new System.Drawing.Point(13, 62);
            this.LabelDelayDesc.Name = "LabelDelayDesc";
            this.LabelDelayDesc.Size = new System.Drawing.Size(80, 13);
            this.LabelDelayDesc.TabIndex = 13;
            this.LabelDelayDesc.Text = "opis opóźnienia";
            // 
            // LabTime
            // 
            this.LabTime.AutoSize = true;
            this.LabTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabTime.ForeColor = System.Drawing.Color.Gray;
            this.LabTime.Location = new System.Drawing.Point(14, 42);
            this.LabTime.Name = "LabTime";
            this.LabTime.Size = new System.Drawing.Size(0, 12);
            this.LabTime.TabIndex = 12;
            // 
            // DelayAlarmCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DelaysBox);
            this.Name = "DelayAlarmCanv";
            this.Size = new System.Drawing.Size(320, 196);
            ((System.ComponentModel.ISupportInitialize)(this.NTimeDelay)).EndInit();
            this.DelaysBox.ResumeLayout(false);
            this.DelaysBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
