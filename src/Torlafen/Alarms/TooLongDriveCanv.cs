/*
 * Edits the maximum drive time of a StdAlarmTooLongDrive alarm through one spin box. The
 * constructor fills the label text from the localizer. SetAlarmOptions copies the alarm's value
 * into NMaxWorkTime, and ReadAlarmOptions writes the box's value back, rounded to a whole int.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
    internal partial class TooLongDriveCanv : UserControl, ILocalizable, IAlarmOptions
    {   
        public TooLongDriveCanv()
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
                LabelPeriod.Text = LC.Localizer["AlarmMod.LabelMaxDriveTime"];
            }
        }

        #endregion

        #region IAlarmOptions Members

        public void SetObjects(List<AlarmObject> objs)
        {
            
        }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmTooLongDrive worktimealarm = alarm as StdAlarmTooLongDrive;
            // NumericUpDown rejects a Value below its Minimum of 5, so a smaller stored time is
            // skipped and the box keeps its current value.
            if (worktimealarm.MaxDriveTime >= NMaxWorkTime.Minimum)
            {
                NMaxWorkTime.Value = Convert.ToDecimal(worktimealarm.MaxDriveTime);
            }
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            (alarm as StdAlarmTooLongDrive).MaxDriveTime = Convert.ToInt32(NMaxWorkTime.Value);
            // No check is needed, because the designer limits the spin box to 5 through 1440 in
            // steps of 5.
            return true;
        }

        #endregion
    }
}
