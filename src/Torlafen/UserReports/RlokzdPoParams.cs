/*
 * Keeps one RlokzdPoParamsObj in step with the panel's controls. Reading Parameters copies the
 * period, vehicle and aggregate into it; assigning Parameters stores the object and pushes its
 * values back into the controls. Aggregate ID 0 and an empty combo selection map to each other in
 * both directions.
 */
using System;
using System.ComponentModel;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the RLOKZD_PO report: period, one vehicle and the event aggregate (none = all).
    /// </summary>
    public class RlokzdPoParams : OneVehicleParams
    {
        private RlokzdPoParamsObj mReportParams = new RlokzdPoParamsObj();

        public RlokzdPoParams()
            : base("RLOKZD_PO", true)
        {
        }

        private bool CheckData()
        {
            // The setter may have stored null, so the object is recreated before it is filled.
            if (mReportParams == null)
                mReportParams = new RlokzdPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = GetSelectedVehicle();
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative vehicle ID means no vehicle is selected, so the getter returns null.
            if (mReportParams.MOID < 0)
                return false;
            mReportParams.AggregationID = CBAggreg.SelectedID.HasValue ? CBAggreg.SelectedID.Value : 0;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            RlokzdPoParamsObj p = par as RlokzdPoParamsObj;
            if (p == null)
                return;
            SetSelectedVehicle(p.MOID);
            CBAggreg.SelectedID = p.AggregationID == 0 ? (int?)null : p.AggregationID;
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
                // This is a cast, not "as": an object of another type throws here, while null
                // passes and is rebuilt on the next read.
                mReportParams = (RlokzdPoParamsObj)value;
                SetContent(value);
            }
        }
    }
}
