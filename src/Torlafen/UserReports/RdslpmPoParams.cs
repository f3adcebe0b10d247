/*
 * A parameter panel that collects a period and one vehicle into an RdslpmPoParamsObj. Each read of
 * Parameters refreshes that object from the date range and vehicle list. The read returns null in
 * design mode or when the selected vehicle id is negative. Setting Parameters stores the object
 * and pushes its values into the controls through SetContent.
 */
using System;
using System.ComponentModel;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the RDSLPM_PO report: period and one vehicle (RdslpmPoParamsObj).
    /// </summary>
    public class RdslpmPoParams : OneVehicleParams
    {
        private RdslpmPoParamsObj mReportParams = new RdslpmPoParamsObj();

        public RdslpmPoParams()
            : base("RDSLPM_PO", false)
        {
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RdslpmPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = GetSelectedVehicle();
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative id from GetSelectedVehicle makes the Parameters getter return null
            // instead of the object.
            return mReportParams.MOID >= 0;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            RdslpmPoParamsObj p = par as RdslpmPoParamsObj;
            // Other parameter types still get the shared settings from base.SetContent but leave
            // the vehicle selection unchanged.
            if (p == null)
                return;
            SetSelectedVehicle(p.MOID);
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (DesignMode)
                    return null;
                return CheckData() ? mReportParams : null;
            }
            set
            {
                // A null value leaves mReportParams null until CheckData recreates it. A value of
                // any other type throws InvalidCastException.
                mReportParams = (RdslpmPoParamsObj)value;
                SetContent(value);
            }
        }
    }
}
