/*
 * Edits the name, starting point and period of a StdAlarmWorkTime alarm through three text boxes.
 * Label captions come from the localizer when one is set. SetAlarmOptions writes the alarm's
 * fields into the boxes as text. ReadAlarmOptions checks each box in turn, warns on the first bad
 * one, and returns false in that case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
    internal partial class WorkTimeCanv : UserControl, ILocalizable, IAlarmOptions
    {   
        public WorkTimeCanv()
        {
            InitializeComponent();
            Localize();
            InitContent();
        }

        #region ILocalizable Members

        public void InitContent()
        {
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelName.Text = LC.Localizer["AlarmMod.LabelWorkTimeName"];
                LabelStart.Text = LC.Localizer["AlarmMod.LabelStartFromWorkTime"];
                LabelPeriod.Text = LC.Localizer["AlarmMod.LabelWorkTimePeriod"];
            }
        }
      
        #endregion

        #region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
            
        }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmWorkTime workTimeAlarm = alarm as StdAlarmWorkTime;
            TBoxName.Text = workTimeAlarm.Desc;
            TBoxStart.Text = workTimeAlarm.StartFrom.ToString();
            TBoxPeriod.Text = workTimeAlarm.Period.ToString();
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            // The name is trimmed first, so a name made only of spaces counts as empty.
            if (String.IsNullOrEmpty(TBoxName.Text.Trim()))
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoAlarmName"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            int startFrom;
            // StartFrom must parse as an int and must not be negative, so "0" is accepted while
            // "-3" and "abc" are rejected.
            if (!int.TryParse(TBoxStart.Text.Trim(), out startFrom) || startFrom < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoStartWorkTime"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            int period;
            // The period must be positive, so unlike StartFrom a value of "0" is rejected.
            if (!int.TryParse(TBoxPeriod.Text.Trim(), out period) || period <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoWorkTimePeriod"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            (alarm as StdAlarmWorkTime).Desc = TBoxName.Text.Trim();
            (alarm as StdAlarmWorkTime).StartFrom = startFrom;
            (alarm as StdAlarmWorkTime).Period = period;
            // Reached only after all three checks pass, so a false return leaves the alarm's
            // fields unchanged.
            return true;
        }

      #endregion
   }
}
