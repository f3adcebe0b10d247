/*
 * Dialog that asks the server to recalculate fuel data for one aggregation, starting either from a
 * time the user picks or, for a full recalculation, from StartTime. The caller sets IdAggregation,
 * StartTime and StopTime, then calls InitContent, which reads them to seed the picker. The OK
 * handler checks the picked time against the server clock and StopTime, asks for confirmation, and
 * then calls RecalculateAggreg. Stored times are compared and sent in UTC, while the picker shows
 * local time.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Shared;
using Shared.Communication3;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Service
{
    internal partial class FRecalcFuel : Form, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Numer zbiornika, którego dotyczy przeliczanie
        /// </summary>
        private Int32 mIdAggregation;

        /// <summary>
        /// Czas przesunięcia danych
        /// </summary>
        private DateTime mStartTime;

        /// <summary>
        /// Czas zatrzymania silnika
        /// Null jeżeli przeliczanie dotychczasowe
        /// </summary>
        private DateTime? mStopTime;

        public FRecalcFuel()
        {
            InitializeComponent();
            Localize();
        }

        public void InitContent()
        {
            // With no stop time the picker starts at the server's current time; otherwise it
            // starts at StartTime, which is held in UTC and shown here in local time.
            if (mStopTime == null)
                DtRecalcFrom.Value = AGS.Servers.Now;
            else
                DtRecalcFrom.Value = mStartTime.ToLocalTime();
        }

        #region Implementacja metody ILocalizable
       
        public void Localize()
        {
            // Without a localizer the designer's placeholder texts stay in place.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Service.FRecalcFuelTitle"];
                ChBoxFullRecalc.Text = LC.Localizer["Service.LabelFullRecalc"];
                LabelRecalcFrom.Text = LC.Localizer["Service.LabelRecalcFrom"];
            }
        }
        #endregion

        #region Implementacja Interfejsu plug-in
        public FormInfo Info
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        public Icon FormIcon
        {
            get { return null; }
        }
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        #endregion
        /// <summary>
        /// Kliknięcie przycisku OK
        /// </summary>
        private void OnBtnOkClick(Object sender, EventArgs e)
        {
            // A start in the future is refused; setting DialogResult to None keeps the dialog open
            // so the time can be corrected.
            if (DtRecalcFrom.Value > AGS.Servers.Now)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgWrongRecalcTime"],
                    LC.Localizer["Service.MsgTitleFuelRecalc"],
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                this.DialogResult = DialogResult.None;
                return;
            }
            // The comparison is done in UTC: with the stop at 10:00 UTC and the picker at 12:00
            // local on a UTC+2 machine, 10:00 is not before the stop, so the time is refused.
            if (mStopTime != null)
                if (DtRecalcFrom.Value.ToUniversalTime() >= mStopTime)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgRecalcTimeAfterStop"],
                        LC.Localizer["Service.MsgTitleFuelRecalc"],
                        MessageBoxButtons.OK, MessageBoxIconA.Information);
                    this.DialogResult = DialogResult.None;
                    return;
                }
            if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalc"],
                        LC.Localizer["Service.MsgTitleFuelRecalc"],
                        MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
                DateTime startTime; 
                // A full recalculation sends StartTime unchanged; otherwise the picked local time
                // is converted to UTC first.
                if (!ChBoxFullRecalc.Checked)
                    startTime = DtRecalcFrom.Value.ToUniversalTime();
                else
                    startTime = mStartTime;
                // A false result shows an error and keeps the dialog open; only success sets
                // DialogResult to OK.
                if (!AGS.DiagConn.RecalculateAggreg(Torlafen.Kernel.AGS.CurrentDBName,
                        mIdAggregation, AggregationModules.Fuel, startTime,
                        AGS.Glob.User.IdDbUser))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalcFail"],
                        LC.Localizer["Service.MsgTitleFuelRecalc"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    this.DialogResult = DialogResult.None;
                    return;
                }
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Kliknięcie w checkbox Przeliczenie całości
        /// </summary>
        private void OnFullRecalcChange( Object sender, EventArgs e)
        {
            // The picker is disabled while a full recalculation is chosen, because its value is
            // then not sent as the start time.
            DtRecalcFrom.Enabled = !ChBoxFullRecalc.Checked;
        }

        #region Properties

        public Int32 IdAggregation
        {
            get { return mIdAggregation; }
            set { mIdAggregation = value; }
        }


        public DateTime StartTime
        {
            get { return mStartTime; }
            set { mStartTime = value; }
        }


        /// <summary>
        /// Also decides how InitContent seeds the picker and whether the OK handler checks the
        /// picked time against a stop time.
        /// </summary>
        public DateTime? StopTime
        {
            get { return mStopTime; }
            set { mStopTime = value; }
        }
        #endregion Properties
    }
}
