/*
 * A user control for editing an aggregation's time range and active state. The caller sets
 * AggregateValue, CurrentAggregation and AddMode, then calls Init to fill the controls. ReadData
 * later checks the input, asking the user to confirm doubtful choices unless silent, and copies
 * the result into an EventConditionParams. Times are shown in local time and written out in UTC.
 */
namespace Torlafen.Service
{
    using System;
    using System.Windows.Forms;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using System.Data.SqlTypes;
    using static Torlafen.Kernel.AGS;

    internal partial class EventAggOptionsCanv : UserControl, ILocalizable, ICanvas
    {
        AggregValueParams mParams;
        EventConditionParams mCurrentAgg;
        /// <summary>
        /// Defaults to adding; when set to false, ReadData reads mCurrentAgg.StartTime, so
        /// CurrentAggregation must be set as well.
        /// </summary>
        bool mAddMode = true;

        public AggregValueParams AggregateValue
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public EventConditionParams CurrentAggregation
        {
            get { return mCurrentAgg; }
            set { mCurrentAgg = value; }
        }

        public bool AddMode
        {
            get { return mAddMode; }
            set { mAddMode = value; }
        }

        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public EventAggOptionsCanv()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the designer texts;
            // with no Localizer the designer texts remain.
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                ChBoxContinueAggreg.Text = LC.Localizer["Service.LabelContinueAggreg"];
                LabelAggregValue.Text = LC.Localizer["Service.LabelAggregValue"];
                LabelAggregStart.Text = LC.Localizer["Service.LabelAggregStart"];
                LabelAggregEnd.Text = LC.Localizer["Service.LabelAggregEnd"];
                ChBoxAggregActive.Text = LC.Localizer["Service.LabelAggregActive"];
            }
        }

        public void Init()
        {
            TBoxAggregValue.BackColor = AGS.Const.TextBoxBgColor;

            if (mParams != null)
                TBoxAggregValue.Text = mParams.Name.Value;

            if (mCurrentAgg != null)
            {
                // The continue option is shown only for an aggregation that is active and has no
                // stop time.
                if (mCurrentAgg.Off == false && !mCurrentAgg.StopTime.HasValue)
                    ChBoxContinueAggreg.Visible = true;

                DtStart.Value = mCurrentAgg.StartTime.Value.ToLocalTime();
                if (mCurrentAgg.StopTime != null)
                {
                    // LockUpdateChecked is the state of the stop picker's check box: checked means
                    // a stop time is set, unchecked means the aggregation is open-ended.
                    DtStop.LockUpdateChecked = true;
                    DtStop.Value = mCurrentAgg.StopTime.Value.ToLocalTime();
                }
                else
                {
                    DtStop.LockUpdateChecked = false;
                    DtStop.Value = DateTime.Now;
                }

                ChBoxAggregActive.Checked = !mCurrentAgg.Off.Value;
            }
            else
            {
                DtStart.Value = DateTime.Now;
                DtStop.Value = DateTime.Now;
                ChBoxAggregActive.Checked = true;
            }
        }

        internal Boolean ReadData(EventConditionParams agg, Boolean silent)
        {
            DateTime lDTStart = DtStart.Value.ToUniversalTime();
            DateTime lDTStop = DtStop.Value.ToUniversalTime();

            if (DtStart.Value > DateTime.Now && silent == false)
            {
                DialogResult lResult = TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventStartOnFutureQuestion"],
                    LC.Localizer["Service.MsgTitleEventWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
                if (lResult != DialogResult.Yes)
                    return false;
            }

            // Asks before moving the start of an existing aggregation later than its stored start,
            // comparing UTC with UTC. Continuing is excluded because OnContinueCheckChanged has
            // already set the start to the current time, which would always trigger the question.
            if (mAddMode == false && ChBoxContinueAggreg.Checked == false && lDTStart > mCurrentAgg.StartTime.Value && silent == false)
            {
                DialogResult lResult = TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventStartMoveQuestion"],
                    LC.Localizer["Service.MsgTitleEventWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
                if (lResult != DialogResult.Yes)
                    return false;
            }

            // Only a checked stop time is validated, and it must be strictly after the start, so a
            // start of 10:00 with a stop of 10:00 is rejected. In silent mode this is the one
            // check that can still fail; the confirmation questions are skipped as if answered
            // yes.
            if (DtStop.LockUpdateChecked && DtStop.Value <= DtStart.Value)
            {
                if (silent == true)
                    return false;

                TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventStartStop"], LC.Localizer["Service.MsgTitleEventWizard"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }


            if (ChBoxAggregActive.Checked == false && mAddMode == true && silent == false)
            {
                DialogResult lResult =
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventActiveQuestion"],
                    LC.Localizer["Service.MsgTitleEventWizard"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Question);
                if (lResult != DialogResult.Yes)
                    return false;
            }

            // agg is written only after every check has passed, so a false return leaves it
            // untouched.
            agg.Off = !ChBoxAggregActive.Checked;
            agg.StartTime = lDTStart;

            if (DtStop.LockUpdateChecked)
                agg.StopTime = lDTStop;
            else
                agg.StopTime = null;

            return true;
        }

        /// <summary>
        /// Checking the box sets the start to AGS.Servers.Now and locks it. Unchecking restores the
        /// stored start in local time and unlocks it.
        /// </summary>
        void OnContinueCheckChanged(object sender, EventArgs e)
        {
            if (ChBoxContinueAggreg.Checked)
            {
                DtStart.Value = AGS.Servers.Now;
                DtStart.Enabled = false;
            }
            else
            {
                DtStart.Value = mCurrentAgg.StartTime.Value.ToLocalTime();
                DtStart.Enabled = true;
            }
        }
    }
}
