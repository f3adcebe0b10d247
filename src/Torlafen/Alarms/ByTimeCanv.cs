/*
 * Shows and edits the settings of a time-based alarm: its name, its first event, and a repeat
 * count with a period type. The constructor builds the controls, applies localized labels and then
 * fills in defaults and the period list. SetAlarmOptions copies an existing StdAlarmByTime into
 * the controls. ReadAlarmOptions checks the input and writes it back, storing the first event in
 * UTC and reading it back as local time.
 */
using System;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    internal partial class ByTimeCanv : UserControl, ILocalizable, IAlarmOptions
    {
        /// <summary>
        /// Combo box entry: ToString returns the localized Name so the list shows it, while Type
        /// keeps the enum value.
        /// </summary>
        class PeriodTypeObj
        {
            public EPeriodType Type;
            public string Name;
            public PeriodTypeObj(EPeriodType type, string name)
            {
                Type = type;
                Name = name;
            }
            public override string ToString()
            {
                return Name;
            }
        }

        public ByTimeCanv()
        {
            InitializeComponent();
            Localize();
            InitContent();
        }
        public void InitContent()
        {
            DateTime now = DateTime.Now;
            // Default first alarm is 09:00 tomorrow; at 15:30 on any day this gives 09:00 the next
            // day.
            DtFirstAlarm.Value = new DateTime(now.Year,now.Month,now.Day,9,0,0).AddDays(1);
            // Start of tomorrow is the earliest date allowed. Value is set first and lies at or
            // after this bound.
            DtFirstAlarm.MinDate = now.Date.AddDays(1);

            // ReadAlarmOptions and SetAlarmOptions treat SelectedIndex as the EPeriodType value
            // itself, so these items must be added in the enum's numeric order.
            CBoxPeriodType.Items.Add(new PeriodTypeObj(EPeriodType.yearly,
                                                       PeriodTypeDict.Dict[EPeriodType.yearly]));
            CBoxPeriodType.Items.Add(new PeriodTypeObj(EPeriodType.monthly,
                                                       PeriodTypeDict.Dict[EPeriodType.monthly]));
            CBoxPeriodType.Items.Add(new PeriodTypeObj(EPeriodType.weekly,
                                                       PeriodTypeDict.Dict[EPeriodType.weekly]));
            CBoxPeriodType.Items.Add(new PeriodTypeObj(EPeriodType.daily,
                                                       PeriodTypeDict.Dict[EPeriodType.daily]));
        }
        public void Localize()
        {
            // Without a localizer the designer's placeholder label texts stay.
            if (LC.Localizer != null)
            {
                LabelName.Text = LC.Localizer["AlarmMod.LabelByTimeName"];
                LabelFirstAlarm.Text = LC.Localizer["AlarmMod.LabelFirstAlarm"];
                LabelPeriodType.Text = LC.Localizer["AlarmMod.LabelPeriodType"];
                LabelPeriod.Text = LC.Localizer["AlarmMod.LabelPeriod"];
            }
        }
        public void SetObjects(System.Collections.Generic.List<AlarmObject> objs)
        {
        }
        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmByTime al = alarm as StdAlarmByTime;
            TBoxName.Text = al.EventName;
            // MaxValue means no first event is set. A stored UTC time that is earlier than
            // tomorrow in local time is also skipped, so the default of 09:00 tomorrow stays.
            if (al.FirstEvent!=DateTime.MaxValue && al.FirstEvent.ToLocalTime() >= DtFirstAlarm.MinDate)
            {
                    DtFirstAlarm.Value = al.FirstEvent.ToLocalTime();
            }
            // A period below the control's minimum of 1 is ignored and the current value stays.
            if ((decimal)al.Period >= NPeriodCount.Minimum)
            {
                NPeriodCount.Value = Convert.ToDecimal(al.Period);
            }
            // Casts the enum straight to a list index; this depends on the item order set in
            // InitContent.
            CBoxPeriodType.SelectedIndex = (int)al.PeriodType;
        }
        public bool ReadAlarmOptions(Alarms alarm)
        {
            // Trimming makes a name of only spaces count as empty.
            if(String.IsNullOrEmpty(TBoxName.Text.Trim()))
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgByTimeNoName"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            if(CBoxPeriodType.SelectedIndex==-1)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgByTimeNoPeriodType"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            (alarm as StdAlarmByTime).EventName = TBoxName.Text.Trim();
            (alarm as StdAlarmByTime).FirstEvent = DtFirstAlarm.Value.ToUniversalTime();
            (alarm as StdAlarmByTime).Period = Convert.ToInt32(NPeriodCount.Value);
            (alarm as StdAlarmByTime).PeriodType = (EPeriodType)CBoxPeriodType.SelectedIndex;
            // The alarm is changed only after both checks pass; on false it is left as it was.
            return true;
        }
    }
}
