/*
 * Edits the idle-work limit and the count of a timeout-idle alarm through two numeric fields.
 * SetAlarmOptions loads the alarm's MaxIdleWork and GracePeriod into the fields, and
 * ReadAlarmOptions writes the field values back as integers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
    internal partial class TimeoutIdleCanv : UserControl, ILocalizable, IAlarmOptions
    {
        #region Constructors
        public TimeoutIdleCanv()
        {
            InitializeComponent();
            Localize();
            InitContent();
        }
        #endregion Constructors

        #region ILocalizable Members
        public void InitContent()
        {
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelMaxIldeWork.Text = LC.Localizer["AlarmMod.LabelMaxIdleWork"];
                LabelMeasCount.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
            }
        }
        #endregion ILocalizable Members

        #region IAlarmOptions Members
        public void SetObjects(List<AlarmObject> objs) { }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmTimeoutIdle ac = alarm as StdAlarmTimeoutIdle;
            // A value below the control's minimum is not loaded, and the control keeps its current
            // value; the designer sets that minimum to 5 for NMaxIdleWork and 1 for NMeasCount.
            // For example, MaxIdleWork 3 leaves the field at 5, and a later read stores 5.
            if (ac.MaxIdleWork >= NMaxIdleWork.Minimum)
            {
                NMaxIdleWork.Value = Convert.ToDecimal(ac.MaxIdleWork);
            }
            if(ac.GracePeriod >= NMeasCount.Minimum)
            {
                NMeasCount.Value = Convert.ToDecimal(ac.GracePeriod);
            }
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            (alarm as StdAlarmTimeoutIdle).MaxIdleWork = Convert.ToInt32(NMaxIdleWork.Value);
            (alarm as StdAlarmTimeoutIdle).GracePeriod = Convert.ToInt32(NMeasCount.Value);
            // Always returns true, because nothing here is checked before the values are stored.
            return true;
        }
        #endregion IAlarmOptions Members
    }
}
