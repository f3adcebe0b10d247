using System;
using System.ComponentModel;

using Torlafen.Kernel;
using Torlafen.Reports;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Parameter panel of RRT_TR. The report is opened from an RRT_PO or RPT_POL row, which hands
    /// over the vehicle and the route (RrtTrParamsObj); the panel shows only the period.
    /// </summary>
    public class RrtTrParams : ReportParams, LangTools.ILocalizable, Plugins.IFormInitialize
    {
        private RrtTrParamsObj mReportParams = new RrtTrParamsObj();

        public RrtTrParams()
            : base()
        {
            Localize();
        }

        public void Localize()
        {
        }

        public override bool InitContent()
        {
            SetDefaultDates("RRT_TR", EReportDefDates.StartEndOfWeek, EPeriods.FullWeek);
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;

            base.SetContent(par);
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (base.DesignMode)
                    return null;

                // The route comes from the report that opened this one; without it there is
                // nothing to compare.
                if (mReportParams == null || mReportParams.RouteID < 0)
                    return null;

                mReportParams.DateStart = DtRange.StartUTC;
                mReportParams.DateStop = DtRange.StopUTC;
                return mReportParams;
            }
            set
            {
                mReportParams = (value as RrtTrParamsObj);
                SetContent(value);
            }
        }
    }
}
