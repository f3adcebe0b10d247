/*
 * Asks from which moment an event aggregation should be recalculated, then requests that
 * recalculation from the server. The caller sets IdAggregation, StartTime and optionally StopTime,
 * then calls InitContent to prefill the date picker. The OK handler checks the chosen time against
 * the server clock and the stop time, converts it to UTC, asks for confirmation and calls
 * RecalculateAggreg. Whenever a check fails or the server call returns false, it resets
 * DialogResult to None.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Shared.Communication3;

namespace Torlafen.Service
{
    public partial class FRecalcEvent : Form, ILocalizable, IFormPlugin
    {
        private int mIdAggregation;

        /// <summary>
        /// Start of the aggregation. It is compared with UTC values and sent to the server
        /// unconverted, and converted with ToLocalTime only for display.
        /// </summary>
        private DateTime mStartTime;

        /// <summary>
        /// Optional end of the aggregation. When it has a value, the chosen time must fall before
        /// it.
        /// </summary>
        private DateTime? mStopTime;

        public FRecalcEvent()
        {
            InitializeComponent();
            Localize();
        }

        public void InitContent()
        {
            // With a stop time, the picker starts at the aggregation start shown in local time.
            // Otherwise it starts at the server's current time.
            if (mStopTime.HasValue)
            {
                DtRecalcFrom.Value = mStartTime.ToLocalTime();
            }
            else
            {
                DtRecalcFrom.Value = AGS.Servers.Now;
            }
        }

        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Service.FRecalcEventTitle"];
                ChBoxFullRecalc.Text = LC.Localizer["Service.LabelFullRecalc"];
                LabelRecalcFrom.Text = LC.Localizer["Service.LabelRecalcFrom"];
            }
        }

        #endregion ILocalizable Members

        #region IFormPlugin Members

        /// <summary>
        /// All of these plugin members throw NotSupportedException on every access.
        /// </summary>
        public FormInfo Info
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public Icon FormIcon
        {
            get { throw new NotSupportedException(); }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { throw new NotSupportedException(); }
        }

        #endregion IFormPlugin Members

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // The picker's value is compared with AGS.Servers.Now as entered, before any UTC
            // conversion.
            if (DtRecalcFrom.Value > AGS.Servers.Now)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgWrongRecalcTime"], LC.Localizer["Service.MsgTitleEventRecalc"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                DialogResult = DialogResult.None;
                return;
            }

            if (mStopTime.HasValue)
            {
                // The check is done in UTC. For example, a stop time of 12:00 UTC rejects any
                // picked time whose UTC equivalent is 12:00 or later.
                if (DtRecalcFrom.Value.ToUniversalTime() >= mStopTime.Value)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgRecalcTimeAfterStop"], LC.Localizer["Service.MsgTitleEventRecalc"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            DateTime TimeToRecalc;
            // A full recalculation ignores the picker and starts from mStartTime.
            if (!ChBoxFullRecalc.Checked)
            {
                TimeToRecalc = DtRecalcFrom.Value.ToUniversalTime();
            }
            else
            {
                TimeToRecalc = mStartTime;
            }
            // Answering No leaves DialogResult unchanged.
            if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalc"], LC.Localizer["Service.MsgTitleEventRecalc"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
                // On a false return a warning is shown and DialogResult is reset to None.
                if (!AGS.DiagConn.RecalculateAggreg(AGS.CurrentDBName, mIdAggregation, AggregationModules.Event, TimeToRecalc, AGS.Glob.User.IdDbUser))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalcFail"], LC.Localizer["Service.MsgTitleEventRecalc"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }
                DialogResult = DialogResult.OK;
            }
        }

        private void OnFullRecalcChange(object sender, EventArgs e)
        {
            // The date is only used for a partial recalculation, so the picker is disabled while
            // the full option is checked.
            DtRecalcFrom.Enabled = !ChBoxFullRecalc.Checked;
        }

        #region Public Member

        public int IdAggregation
        {
            set
            {
                mIdAggregation = value;
            }
            get
            {
                return mIdAggregation;
            }
        }

        public DateTime StartTime
        {
            set
            {
                mStartTime = value;
            }
            get
            {
                return mStartTime;
            }
        }

        public DateTime? StopTime
        {
            set
            {
                mStopTime = value;
            }
            get
            {
                return mStopTime;
            }
        }

        #endregion Public Member
    }
}
