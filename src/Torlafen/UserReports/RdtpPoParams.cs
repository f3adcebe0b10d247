/*
 * Collects the RDTP_PO report parameters from the shared vehicle and tag controls into one
 * RdtpPoParamsObj, and loads saved parameters back into those controls. Reading Parameters runs
 * CheckData, which fills the object in place and gives null when validation stops. Writing
 * Parameters replaces the object and then passes it to SetContent, which hands the vehicles and
 * tags back to the base panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the RDTP_PO report: period, checked vehicles, vehicle tags.
    /// </summary>
    public class RdtpPoParams : VehiclesTagsParams
    {
        /// <summary>
        /// The one parameter object that CheckData fills and the Parameters getter returns, so
        /// repeated reads give the same instance until the setter replaces it.
        /// </summary>
        private RdtpPoParamsObj mReportParams = new RdtpPoParamsObj();

        public RdtpPoParams()
            : base("RDTP_PO")
        {

        }

        /// <summary>
        /// Fills the parameters from the controls; false after a warning on the first bad input.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RdtpPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOList = GetCheckedVehicles();
            // A null list stops validation early. The dates written just above stay in the object.
            if (mReportParams.MOList == null)
                return false;

            return GetTags(mReportParams);
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            RdtpPoParamsObj p = par as RdtpPoParamsObj;
            // Any other parameter type only gets the base fields restored. The vehicles and tags
            // are left as they were.
            if (p == null)
                return;
            SetVehiclesAndTags(p.MOList, p);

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
                // The cast throws for any other IReportParameters type. A null value leaves the
                // field null until CheckData creates a new object.
                mReportParams = (RdtpPoParamsObj)value;
                SetContent(value);
            }
        }
    }
}
