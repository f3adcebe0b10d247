/*
 * Lets the user choose when an alarm is active: either a time range limited to work days, weekends
 * or both, or a single shift. It moves that choice between the controls and an Alarms object. Two
 * radio buttons pick the mode, and OnOptionChange enables only the controls of that mode.
 * SetAlarmOptions fills the controls from an alarm. ReadAlarmOptions checks the input and writes
 * it back, returning false without touching the alarm when the input is incomplete. InitContent
 * reloads the shift list and resets the fields to their starting values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.Alarms
{
    internal partial class AlarmPeriodCanv : UserControl, ILocalizable, IAlarmOptions
    {
        public AlarmPeriodCanv()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer's placeholder texts are replaced;
            // when no localizer is set, the placeholders stay.
            Localize();
        }

        public void InitContent()
        {
            // Date gives midnight today, and the pickers show only the time, so both start at
            // 00:00.
            DtFrom.Value = DateTime.Now.Date;
            DtTo.Value = DateTime.Now.Date;
            CBoxShifts.RefreshCombo();
            CBoxShifts.SelectedShift = 0;
        }
      
        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                RBByShifts.Text = LC.Localizer["AlarmMod.ShiftPeriod"];
                RBOther.Text = LC.Localizer["AlarmMod.OtherPeriod"];
                LabelChoseShift.Text = LC.Localizer["AlarmMod.LabelChoseShift"];
                LTimeFrom.Text = LC.Localizer["Common.LabelFrom"];
                LTimeTo.Text = LC.Localizer["Common.LabelTo"];
                ChBoxInWorkDays.Text = LC.Localizer["Common.LabelWorkDays"];
                ChBoxInWeekend.Text = LC.Localizer["Common.LabelWeekends"];
            }
        }

        #endregion

        #region IAlarmOptions Members

        /// <summary>
        /// Wired to CheckedChanged of both radio buttons, so it runs twice per switch; it reads
        /// both button states rather than the sender, so each run gives the same result.
        /// </summary>
        private void OnOptionChange(object sender, EventArgs e)
        {
            DtFrom.Enabled = RBOther.Checked;
            DtTo.Enabled = RBOther.Checked;
            ChBoxInWorkDays.Enabled = RBOther.Checked;
            ChBoxInWeekend.Enabled = RBOther.Checked;
            CBoxShifts.Enabled = RBByShifts.Checked;
        }

        public void SetObjects(List<AlarmObject> objs)
        {
        }
  

        public void SetAlarmOptions(Alarms alarm)
        {
            DtFrom.Value = alarm.Start;
            DtTo.Value = alarm.Stop;
            ChBoxInWeekend.Checked = alarm.Weekends;
            ChBoxInWorkDays.Checked = alarm.WorkDays;
            CBoxShifts.SelectedShift = alarm.Shift;
            // Setting the radio buttons fires OnOptionChange, which enables the controls that
            // match the loaded mode.
            RBByShifts.Checked = alarm.ShiftPeriod;
            RBOther.Checked = !alarm.ShiftPeriod;
      }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            // In time-range mode at least one of work days or weekends must be checked, otherwise
            // the period would match no day.
            if ((RBOther.Checked) && (!ChBoxInWeekend.Checked) && (!ChBoxInWorkDays.Checked))
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoDayChecked"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            if ((RBByShifts.Checked) && (CBoxShifts.SelectedIndex == -1))
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoShiftSelected"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            
            // The values of both modes are written whatever mode is active; ShiftPeriod records
            // which one applies.
            alarm.Start = DtFrom.Value;
            alarm.Stop = DtTo.Value;
            alarm.Weekends = ChBoxInWeekend.Checked;
            alarm.WorkDays = ChBoxInWorkDays.Checked;
            alarm.Shift = CBoxShifts.SelectedShift.Value;
            alarm.ShiftPeriod = RBByShifts.Checked;
            return true;
        }

        #endregion
    }
}
