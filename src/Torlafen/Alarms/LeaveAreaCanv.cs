/*
 * Configures a leave-area alarm through one area picked in a tree and a minimum point count. The
 * constructor builds the controls, sets localized label text, then fills the tree. SetAlarmOptions
 * loads an alarm's area id and count into the controls, and ReadAlarmOptions writes them back only
 * when an area is selected. Both methods treat the passed alarm as a StdAlarmLeaveArea.
 */
using DevComponents.DotNetBar.Controls;
namespace Torlafen.Alarms
{
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.MapControl;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Options panel for the leave-area alarm. It holds one area chosen in the tree plus a minimum
    /// point count from 1 to 10000.
    /// </summary>
    internal class LeaveAreaCanv : UserControl, ILocalizable, IAlarmOptions
    {
        private System.ComponentModel.IContainer components;
        private AreasTreeView AreasTreeView;
        private NumericUpDown NuMeasCnt;
        private Label LMeasCnt;

        public LeaveAreaCanv()
        {
            // This must run first, because Localize and InitContent use controls that it creates.
            this.InitializeComponent();
            this.Localize();
            this.InitContent();
        }

		#region ILocalizable Members

		public void InitContent()
		{
			this.AreasTreeView.InitializeHelper();
			// Only SelectedAreaId is read back, so a single selected area is what counts and
			// checkboxes are hidden.
			this.AreasTreeView.ShowCheckBoxes = false;
            this.AreasTreeView.RefreshTree();
		}

		public void Localize()
		{
			// With no localizer, the label keeps its designer placeholder text.
			if (LC.Localizer != null)
			{
				this.LMeasCnt.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
			}
		}
     
		#endregion

		#region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
        }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmLeaveArea glAlarm = alarm as StdAlarmLeaveArea;
            this.AreasTreeView.SelectedAreaId = glAlarm.IdArea;
            // The stored count is clamped to the control's range, because assigning an
            // out-of-range Value throws. For example, 0 loads as 1 and 25000 loads as 10000.
            this.NuMeasCnt.Value = Math.Max(this.NuMeasCnt.Minimum, Math.Min(this.NuMeasCnt.Maximum, Convert.ToDecimal(glAlarm.MeasCnt)));
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
			int idArea = this.AreasTreeView.SelectedAreaId;
			// The designer starts SelectedAreaId at 0, meaning no area is chosen. The check runs
			// before any write, so on false the alarm keeps its previous settings.
			if (idArea <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoSelectedArea"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
            StdAlarmLeaveArea glAlarm = alarm as StdAlarmLeaveArea;
            glAlarm.IdArea = idArea;
            // NuMeasCnt keeps Value within 1..10000, so this conversion fits in an int.
            glAlarm.MeasCnt = Convert.ToInt32(this.NuMeasCnt.Value);

            return true;
        }
		#endregion

        /// <summary>
        /// Mirrors NuMeasCnt. The setter goes through the control's Value, so values outside
        /// 1..10000 throw ArgumentOutOfRangeException.
        /// </summary>
        public int GracePeriod
        {
			get { return Convert.ToInt32(this.NuMeasCnt.Value); }
            set { this.NuMeasCnt.Value = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container exists only after InitializeComponent has run, which is why
            // it is checked for null.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AreasTreeView = new Torlafen.MapControl.AreasTreeView(this.components);
            this.NuMeasCnt = new System.Windows.Forms.NumericUpDown();
            this.LMeasCnt = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NuMeasCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // AreasTreeView
            // 
            this.AreasTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AreasTreeView.FindMode = false;
            this.AreasTreeView.HideSelection = false;
            this.AreasTreeView.Location = new System.Drawing.Point(3, 3);
            this.AreasTreeView.MapControl = null;
            this.AreasTreeView.Name = "AreasTreeView";
            this.AreasTreeView.SelectedArea = null;
            this.AreasTreeView.SelectedAreaId = 0;
            this.AreasTreeView.SelectedTagId = 0;
            this.AreasTreeView.Size = new System.Drawing.Size(380, 158);
            this.AreasTreeView.TabIndex = 0;
            // 
            // NuMeasCnt
            // 
            this.NuMeasCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NuMeasCnt.Location = new System.Drawing.Point(158, 167);
            this.NuMeasCnt.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.NuMeasCnt.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NuMeasCnt.Name = "NuMeasCnt";
            this.NuMeasCnt.Size = new System.Drawing.Size(79, 20);
            this.NuMeasCnt.TabIndex = 1;
            this.NuMeasCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NuMeasCnt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // LMeasCnt
            // 
            this.LMeasCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LMeasCnt.AutoSize = true;
            this.LMeasCnt.Location = new System.Drawing.Point(3, 169);
            this.LMeasCnt.Name = "LMeasCnt";
            this.LMeasCnt.Size = new System.Drawing.Size(128, 13);
            this.LMeasCnt.TabIndex = 2;
            this.LMeasCnt.Text = "--Minimalna ilość punktów";
            // 
            // LeaveAreaCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LMeasCnt);
            this.Controls.Add(this.NuMeasCnt);
            this.Controls.Add(this.AreasTreeView);
            this.Name = "LeaveAreaCanv";
            this.Size = new System.Drawing.Size(386, 190);
            ((System.ComponentModel.ISupportInitialize)(this.NuMeasCnt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
