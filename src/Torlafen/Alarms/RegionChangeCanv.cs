/*
 * Edits a region-change alarm: whether it fires on entering or on leaving, the kind of region, and
 * the region's name. Each radio button carries its value in Tag, which InitContent sets. The
 * CheckedChanged handlers copy the sender's Tag into mSelectedRegion or IsEntry, and
 * ReadAlarmOptions later writes those fields to the alarm. SetAlarmOptions works the other way,
 * checking buttons so that the same handlers update the fields. ReadAlarmOptions rejects an empty
 * name and, for cities only, a name the map data source cannot find.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Maps;

namespace Torlafen.Alarms
{
    internal partial class RegionChangeCanv : UserControl, ILocalizable, IAlarmOptions
    {
        #region Private Variables
        /// <summary>
        /// Starts as City to match RBCity, which the designer checks by default.
        /// </summary>
        private ERegionType mSelectedRegion = ERegionType.City;
        private bool IsEntry;
        #endregion Private Variables

        #region Constructors
        public RegionChangeCanv()
        {
            InitializeComponent();
            Localize();
            // The handlers unbox Tag, so the Tags must be assigned before any user-driven
            // CheckedChanged. Running this right after InitializeComponent, inside the
            // constructor, ensures that.
            InitContent();
        }
        #endregion Constructors

        #region ILocalizable Members
        public void InitContent()
        {
            RBCity.Tag = ERegionType.City;
            RBCommune.Tag = ERegionType.Commune;
            RBCountry.Tag = ERegionType.Country;
            RBDistrict.Tag = ERegionType.District;
            // RBCounty stands for ERegionType.Voivodeship. SetSelectedRegion uses the same
            // pairing, so the two places must change together.
            RBCounty.Tag = ERegionType.Voivodeship;
            RBEntryRegion.Tag = true;
            RBLeavingRegion.Tag = false;
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelRegionName.Text = LC.Localizer["AlarmMod.LabelRegionName"];
                RBCity.Text = LC.Localizer["Common.City"];
                RBCommune.Text = LC.Localizer["Common.Commune"];
                RBCountry.Text = LC.Localizer["Common.Country"];
                RBDistrict.Text = LC.Localizer["Common.District"];
                RBCounty.Text = LC.Localizer["Common.County"];
                RBEntryRegion.Text = LC.Localizer["Common.EntryRegion"];
                RBLeavingRegion.Text = LC.Localizer["Common.LeavingRegion"];
            }
        }
        #endregion ILocalizable Members

        #region IAlarmOptions Members
        public void SetObjects(List<AlarmObject> objs) { }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmRegionChange ac = alarm as StdAlarmRegionChange;
            SetSelectedEntryLeaving(ac.IsEnter);
            SetSelectedRegion(ac.RegionType);
            TBoxRegionName.Text = ac.RegionName;
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            // This check runs before any field of the alarm is written, so a false result leaves
            // the alarm unchanged. A name made only of spaces counts as empty.
            if (String.IsNullOrEmpty(TBoxRegionName.Text.Trim()))
            { 
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoRegionName"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Only cities are looked up on the map, and every other region type is accepted by
            // name alone. For example, a name entered with City selected must be found by
            // FindRegion, while the same name with District selected is stored without a lookup.
            if (mSelectedRegion == ERegionType.City)
            {
                AlarmMapDS ds = new AlarmMapDS(Maps.MInf.ModInfo.GetMapDataSource());
                if(!ds.FindRegion(TBoxRegionName.Text.Trim(), mSelectedRegion))
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoRegionOnMapNotFound"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
            }

            (alarm as StdAlarmRegionChange).RegionType = mSelectedRegion;
            (alarm as StdAlarmRegionChange).RegionName = TBoxRegionName.Text.Trim();
            (alarm as StdAlarmRegionChange).IsEnter = IsEntry;
            return true;
        }
        #endregion IAlarmOptions Members

        #region Event Handlers

        private void OnRegionTypeChange(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing its check as well as for the one gaining
            // it. The field therefore holds the Tag of whichever event arrives last.
            Control _ctrl = sender as Control;
            mSelectedRegion = (ERegionType)_ctrl.Tag;
        }

        private void OnEntryLeavingChange(object sender, EventArgs e)
        {
            Control _ctrl = sender as Control;
            // Follows the same pattern as OnRegionTypeChange, with true on RBEntryRegion and false
            // on RBLeavingRegion.
            IsEntry = (bool)_ctrl.Tag;
        }

        #endregion Event Handlers

        #region Private methods
        private void SetSelectedRegion(ERegionType rType)
        {
            // A region type not listed here leaves the buttons as they are.
            switch (rType)
            {
                case ERegionType.City:
                    RBCity.Checked = true;
                    break;
                case ERegionType.Commune:
                    RBCommune.Checked = true;
                    break;
                case ERegionType.Country:
                    RBCountry.Checked = true;
                    break;
                case ERegionType.Voivodeship:
                    RBCounty.Checked = true;
                    break;
                case ERegionType.District:
                    RBDistrict.Checked = true;
                    break;
            }
        }

        private void SetSelectedEntryLeaving(bool isEntry)
        {
            // Both buttons are set, so either value works: true checks Entry and unchecks Leaving,
            // and false does the reverse.
            RBEntryRegion.Checked = isEntry;
            RBLeavingRegion.Checked = !isEntry;
        }
        #endregion Private methods
    }
}
