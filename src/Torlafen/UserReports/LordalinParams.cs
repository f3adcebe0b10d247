/*
 * Builds the LORDALIN option controls on top of VehiclesTagsParams and moves values both ways
 * between them and a LordalinParamsObj. The constructor takes its starting values from AGS.Config
 * under /UserReports/LORDALIN… keys, with false, 0 and 8 as fallbacks. Reading Parameters runs
 * CheckData to fill the held object from the controls. Setting Parameters stores the object and
 * SetContent shows its values, with each number limited to its box's Maximum.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the LORDALIN report: period, checked vehicles, vehicle tags, the daily work norm and the minimum engine time.
    /// </summary>
    public class LordalinParams : VehiclesTagsParams
    {
        /// <summary>
        /// The getter hands out this same instance, refilled on each read.
        /// </summary>
        private LordalinParamsObj mReportParams = new LordalinParamsObj();
        private CheckBox CBWorkEngine;
        private NumericUpDown NumWorkEngineMinutes;
        private NumericUpDown NumWorkNormHouers;
        public LordalinParams()
            : base("LORDALIN")
        {
            CBWorkEngine = AddOption("WorkEngine", AGS.Config.GetValue("/UserReports/LORDALINWorkEngine", false));
            NumWorkEngineMinutes = AddNumber("WorkEngineMinutes", AGS.Config.GetValue("/UserReports/LORDALINWorkEngineMinutes", 0), 1440);
            NumWorkNormHouers = AddNumber("WorkNormHouers", AGS.Config.GetValue("/UserReports/LORDALINWorkNormHouers", 8), 24);
        }

        /// <summary>
        /// Fills the parameters from the controls; false after a warning on the first bad input.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new LordalinParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // A null vehicle list ends the check before the engine and norm fields are written.
            mReportParams.MOList = GetCheckedVehicles();
            if (mReportParams.MOList == null)
                return false;
            mReportParams.WorkEngine = CBWorkEngine.Checked;
            // NumericUpDown.Value is decimal, and the int cast drops any fraction.
            mReportParams.WorkEngineMinutes = (int)NumWorkEngineMinutes.Value;
            mReportParams.WorkNormHouers = (int)NumWorkNormHouers.Value;
            // Tags are read last; their result decides whether the getter returns the object or
            // null.
            return GetTags(mReportParams);
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            LordalinParamsObj p = par as LordalinParamsObj;
            if (p == null)
                return;
            SetVehiclesAndTags(p.MOList, p);
            CBWorkEngine.Checked = p.WorkEngine;
            // Only the upper end is limited: a saved value above the box's Maximum is shown as the
            // Maximum.
            NumWorkEngineMinutes.Value = Math.Min(NumWorkEngineMinutes.Maximum, p.WorkEngineMinutes);
            NumWorkNormHouers.Value = Math.Min(NumWorkNormHouers.Maximum, p.WorkNormHouers);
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
                // The cast throws for another parameter type before any control changes.
                mReportParams = (LordalinParamsObj)value;
                SetContent(value);
            }
        }
    }
}
