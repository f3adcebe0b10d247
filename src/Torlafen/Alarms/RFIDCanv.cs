/*
 * Edits the worker condition of an RFID alarm through four radio buttons, two of which are paired
 * with a worker combo. SetAlarmOptions copies the alarm's compare type and worker id into the
 * controls, and the user changes them. ReadAlarmOptions then checks them and writes them back,
 * returning false without writing when a required worker is missing. OnOptionChanged keeps each
 * combo enabled only while its own radio button is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
    internal partial class RFIDCanv : UserControl, ILocalizable, IAlarmOptions
    {

        #region Constructors
        public RFIDCanv()
        {
            // The controls must exist before Localize sets their Text or refreshes the combos.
            InitializeComponent();
            InitContent();
            Localize();
        }
        #endregion Constructors

        #region ILocalizable Members
        public void InitContent()
        {
        }

        public void Localize()
        {
            // With no localizer, the designer's default texts stay and neither combo is refreshed.
            if (LC.Localizer != null)
            {
                RBAnyWorker.Text = LC.Localizer["AlarmMod.LabelAnyWorker"]; 
                RBNoWorker.Text = LC.Localizer["AlarmMod.LabelNoWorker"];
                RBCurrent.Text = LC.Localizer["AlarmMod.LabelCurrentWorker"];
                RBOtherWorker.Text = LC.Localizer["AlarmMod.LabelOtherWorker"];
                CBoxCurrentWorker.RefreshCombo(false, false);
                CBoxOtherWorker.RefreshCombo(false, false);
            }
        }
        #endregion ILocalizable Members

        #region Event Handlers
        /// <summary>
        /// All four buttons raise this, including the one being unchecked. Both Enabled states are
        /// recomputed from scratch each time, so the order of the events does not matter.
        /// </summary>
        private void OnOptionChanged(object sender, EventArgs e)
        {
            CBoxCurrentWorker.Enabled = RBCurrent.Checked;
            CBoxOtherWorker.Enabled = RBOtherWorker.Checked;
        }

        #endregion Event Handlers

        #region IAlarmOptions Members
        /// <summary>
        /// This editor uses no alarm objects, so the list is ignored.
        /// </summary>
        public void SetObjects(List<AlarmObject> objs) { }

        public void SetAlarmOptions(Alarms alarm)
        {
            StdAlarmRFID ac = alarm as StdAlarmRFID;
            // Only the CurrentWorker and OtherWorker cases restore a worker id, each into its own
            // combo. For AnyWorker and NoWorker the combos keep whatever they showed, and any
            // other value leaves all controls as they were.
            switch (ac.CompareType)
            { 
                case ERFIDCompareType.AnyWorker :
                    RBAnyWorker.Checked=true;
                    break;
                case ERFIDCompareType.NoWorker :
                    RBNoWorker.Checked = true;
                    break;
                case ERFIDCompareType.CurrentWorker :
                    RBCurrent.Checked=true;
                    CBoxCurrentWorker.SelectedID = ac.IdWorker;
                    break;
                case ERFIDCompareType.OtherWorker :
                    RBOtherWorker.Checked=true;
                    CBoxOtherWorker.SelectedID = ac.IdWorker;
                    break;
            }
        }

        public bool ReadAlarmOptions(Alarms alarm)
        {
            StdAlarmRFID ac = alarm as StdAlarmRFID;
            // The branches mirror SetAlarmOptions: AnyWorker and NoWorker store worker id 0, and
            // the other two store the id from their own combo. If no button is checked, the alarm
            // is left untouched and true is returned.
            if (RBAnyWorker.Checked)
            {
                ac.IdWorker = 0;
                ac.CompareType = ERFIDCompareType.AnyWorker;
            }
            else if (RBNoWorker.Checked)
            {
                ac.IdWorker = 0;
                ac.CompareType = ERFIDCompareType.NoWorker;
            }
            else if (RBCurrent.Checked)
            {
                // A null SelectedID means no worker is picked. The alarm is not modified before
                // returning false, so a false result leaves it exactly as it was.
                if (CBoxCurrentWorker.SelectedID == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoSelectedWorker"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                ac.IdWorker=(int)CBoxCurrentWorker.SelectedID;
                ac.CompareType = ERFIDCompareType.CurrentWorker;
            }
            else if (RBOtherWorker.Checked)
            {
                if (CBoxOtherWorker.SelectedID == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoSelectedWorker"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                ac.IdWorker = (int)CBoxOtherWorker.SelectedID;
                ac.CompareType = ERFIDCompareType.OtherWorker;
            }

            return true;
        }
        #endregion IAlarmOptions Members

    }
}
