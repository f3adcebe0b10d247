/*
 * Collects the ECO_CUP parameters from the panel into one reused EcoCupParamsObj and shows stored
 * ones back in the controls. Reading Parameters validates the input and remembers the minimum
 * distance in the configuration for the next panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the ECO_CUP eco-driving contest: period, checked drivers, their
    /// appointments and the minimum distance (km) a driver needs to be ranked.
    /// </summary>
    public class EcoCupParams : WorkersAppointmentsParams
    {
        private EcoCupParamsObj mReportParams = new EcoCupParamsObj();
        private NumericUpDown NumLen;

        public EcoCupParams()
            : base("ECO_CUP")
        {
            // The start value comes from the configuration, default 0, and the box allows at most
            // 100000.
            NumLen = AddNumber("Len", AGS.Config.GetValue("/Reports/ECO_CUP/Len", 0), 100000);
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new EcoCupParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.WorkersList = GetCheckedWorkers();
            if (mReportParams.WorkersList == null)
                return false;
            mReportParams.Len = (int)NumLen.Value;
            // Saved as soon as the workers pass, before tags are read, so even a later tag failure
            // keeps the new distance.
            AGS.Config.PutValue("/Reports/ECO_CUP/Len", mReportParams.Len);
            return GetTags(mReportParams);
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            EcoCupParamsObj p = par as EcoCupParamsObj;
            if (p == null)
                return;
            SetWorkersAndTags(p.WorkersList, p);
            // Capped at the box maximum because NumericUpDown throws for a value above it, e.g.
            // 150000 is shown as 100000.
            NumLen.Value = Math.Min(NumLen.Maximum, p.Len);
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (DesignMode)
                    return null;
                // Returns the same object each time, refilled by CheckData, or null when a check
                // fails.
                return CheckData() ? mReportParams : null;
            }
            set
            {
                mReportParams = (EcoCupParamsObj)value;
                SetContent(value);
            }
        }
    }
}
