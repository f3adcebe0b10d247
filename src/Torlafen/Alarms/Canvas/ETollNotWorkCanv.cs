/*
 * A user control that edits the thresholds and optional area restriction of an ETollNotWork alarm.
 * The constructor builds the controls, localizes their labels, then fills the area combo from the
 * area tag cache. SetAlarmOptions copies the alarm's values into the controls, and
 * ReadAlarmOptions validates them and writes them back. The area checkbox enables the radio
 * buttons and the combo, so the area choices are only read while it is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Alarms.Canvas
{
    public partial class ETollNotWorkCanv : System.Windows.Forms.UserControl, ILocalizable, IAlarmOptions
    {
        public ETollNotWorkCanv()
        {
            InitializeComponent();
            Localize();
            // Must follow InitializeComponent, which creates AreasGroup; SetAlarmOptions later
            // searches these items for the saved area.
            InitContent();
        }

        private void InitContent()
        {
            AreaTagsCache areaCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AreaTags_CF) as AreaTagsCache;

            // With no AreaTagsCache the combo stays empty, so a checked area filter can never pass
            // CheckData.
            if (areaCache != null)
                AreasGroup.Items.AddRange(areaCache.Items.ToArray());
        }

        #region ILocalizable Members
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                DisconnectTimeLabel.Text = LC.Localizer["AlarmMod.ETollNotWorkDisconnectTimeLabel"];
                MinSatellitesLabel.Text = LC.Localizer["AlarmMod.ETollNotWorkMinSatellitesLabel"];
                MinVoltageLabel.Text = LC.Localizer["AlarmMod.ETollNotWorkMinVoltageLabel"];
                DelayTimeLabel.Text = LC.Localizer["AlarmMod.ETollNotWorkDelayTimeLabel"];
                AreaFilter.Text = LC.Localizer["AlarmMod.ETollNotWorkAreaFilter"];
                InArea.Text = LC.Localizer["AlarmMod.ETollNotWorkInArea"];
                OutOfArea.Text = LC.Localizer["AlarmMod.ETollNotWorkOutOfArea"];
                AreasGroupLabel.Text = LC.Localizer["AlarmMod.ETollNotWorkAreasGroupLabel"];
            }
        }
        #endregion

        #region IAlarmOptions Members
        public void SetObjects(List<AlarmObject> objs)
        { }

        public void SetAlarmOptions(Alarms alarm)
        {
            // Throws InvalidCastException if the alarm is not an ETollNotWork.
            ETollNotWork eToll = (ETollNotWork)alarm;

            SetValue(eToll.DisconnectionMaxTime, DisconnectTime);
            SetValue(eToll.MinSatellitesCountForLowSignal, MinSatellites);
            SetValue(eToll.MinVoltageLevel, MinVoltage);
            SetValue(eToll.TimeDelay, DelayTime);

            // An AreaTagId of 0 or less means no area filter, and the area controls keep their
            // designer defaults.
            if (eToll.AreaTagId > 0)
            {
                AreaFilter.Checked = true;

                if (eToll.InArea)
                    InArea.Checked = true;
                else
                    OutOfArea.Checked = true;

                // A saved tag that is not in the cache leaves the combo unselected while the
                // filter stays checked.
                var findedArea = AreasGroup.Items.Cast<AreaTagsObj>().FirstOrDefault(x => x.Index == eToll.AreaTagId);

                if (findedArea != null)
                    AreasGroup.SelectedItem = findedArea;
            }
        }

        private void SetValue(int value, System.Windows.Forms.NumericUpDown control)
        {
            // Out-of-range values fall back to Minimum rather than the nearest bound: a
            // DisconnectionMaxTime of 150 against the 1–120 range shows as 1, not 120.
            control.Value = (value >= control.Minimum && value <= control.Maximum) ? value : control.Minimum;
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            // On failure the alarm is left untouched.
            if (!CheckData()) return false;

            ETollNotWork eToll = (ETollNotWork)alarm;
            eToll.DisconnectionMaxTime = Convert.ToInt32(DisconnectTime.Value);
            eToll.MinSatellitesCountForLowSignal = Convert.ToInt32(MinSatellites.Value);
            eToll.MinVoltageLevel = Convert.ToInt32(MinVoltage.Value);
            eToll.TimeDelay = Convert.ToInt32(DelayTime.Value);

            if (AreaFilter.Checked)
            {
                eToll.InArea = InArea.Checked;
                // CheckData has already ensured that an item is selected here.
                eToll.AreaTagId = ((AreaTagsObj)AreasGroup.SelectedItem).Index;
            }
            else
                eToll.AreaTagId = 0;
 
            return true;
        }

        private bool CheckData()
        {
            if (AreaFilter.Checked && AreasGroup.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ChooseAreaTagMessage"], String.Empty, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Question);
                return false;
            }

            return true;
        }

        #endregion

        private void AreaFilter_CheckedChanged(object sender, EventArgs e)
        {
            InArea.Enabled = AreaFilter.Checked;
            OutOfArea.Enabled = AreaFilter.Checked;
            AreasGroup.Enabled = AreaFilter.Checked;
        }
    }
}
