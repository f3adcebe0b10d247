/*
 * Builds the PRDM1 option controls on top of VehiclesTagsParams and moves values both ways between
 * them and a Prdm1ParamsObj. The constructor adds check boxes and number boxes to the inherited
 * Options panel in a fixed order, with hard-coded starting values: both report parts on, the
 * limits at 0, the daily norm at 8 and the weekend days off. Reading Parameters runs CheckData,
 * which fills the held object from the period, the checked vehicles, every control and the tags,
 * and yields null when the vehicle list or the tags fail. Setting Parameters stores the object and
 * SetContent shows it again, with numbers limited to each box's Maximum.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the PRDM1 report: period, checked vehicles, vehicle tags, the summary and daily parts, idle and short work limits, the daily norm and weekend days.
    /// </summary>
    public class Prdm1Params : VehiclesTagsParams
    {
        /// <summary>
        /// The getter hands out this same instance, refilled on each read, so an earlier result
        /// changes with the next read.
        /// </summary>
        private Prdm1ParamsObj mReportParams = new Prdm1ParamsObj();
        private CheckBox CBSummary;
        private CheckBox CBDays;
        private CheckBox CBWorkIdle;
        private NumericUpDown NumWorkIdle;
        private CheckBox CBWorkZero;
        private CheckBox CBWorkBelow;
        private NumericUpDown NumWorkBelow;
        private NumericUpDown NumDayNorm;
        private CheckBox CBSaturday;
        private CheckBox CBSunday;
        public Prdm1Params()
            : base("PRDM1")
        {
            CBSummary = AddOption("ReportSummary", true);
            CBDays = AddOption("ReportDays", true);
            CBWorkIdle = AddOption("WorkIdle", false);
            // Each limit's number box is added right after its check box, so the two follow each
            // other in the options.
            NumWorkIdle = AddNumber("WorkIdleValue", 0, 1440);
            CBWorkZero = AddOption("WorkZero", false);
            CBWorkBelow = AddOption("WorkBelow", false);
            NumWorkBelow = AddNumber("WorkBelowValue", 0, 1440);
            NumDayNorm = AddNumber("DayTimeNormeHouer", 8, 24);
            CBSaturday = AddOption("Saturday", false);
            CBSunday = AddOption("Sunday", false);
        }

        /// <summary>
        /// Fills the parameters from the controls; false after a warning on the first bad input.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new Prdm1ParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOList = GetCheckedVehicles();
            // A null vehicle list ends the check before any option field is written, so the object
            // keeps the older option values.
            if (mReportParams.MOList == null)
                return false;
            // The property name ReportSumamry is used as the parameter object spells it.
            mReportParams.ReportSumamry = CBSummary.Checked;
            mReportParams.ReportDays = CBDays.Checked;
            mReportParams.WorkIdle = CBWorkIdle.Checked;
            // NumericUpDown.Value is decimal, and the int cast drops any fraction.
            mReportParams.WorkIdleValue = (int)NumWorkIdle.Value;
            mReportParams.WorkZero = CBWorkZero.Checked;
            mReportParams.WorkBelow = CBWorkBelow.Checked;
            mReportParams.WorkBelowValue = (int)NumWorkBelow.Value;
            mReportParams.DayTimeNormeHouer = (int)NumDayNorm.Value;
            mReportParams.Saturday = CBSaturday.Checked;
            mReportParams.Sunday = CBSunday.Checked;
            // Tags are read last, and their result decides whether the getter returns the object
            // or null.
            return GetTags(mReportParams);
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            // base.SetContent receives any non-null parameters, while the fields below are set
            // only for a Prdm1ParamsObj.
            base.SetContent(par);
            Prdm1ParamsObj p = par as Prdm1ParamsObj;
            if (p == null)
                return;
            SetVehiclesAndTags(p.MOList, p);
            CBSummary.Checked = p.ReportSumamry;
            CBDays.Checked = p.ReportDays;
            CBWorkIdle.Checked = p.WorkIdle;
            // Only the upper end is limited: a saved value above the box's Maximum is shown as the
            // Maximum.
            NumWorkIdle.Value = Math.Min(NumWorkIdle.Maximum, p.WorkIdleValue);
            CBWorkZero.Checked = p.WorkZero;
            CBWorkBelow.Checked = p.WorkBelow;
            NumWorkBelow.Value = Math.Min(NumWorkBelow.Maximum, p.WorkBelowValue);
            NumDayNorm.Value = Math.Min(NumDayNorm.Maximum, p.DayTimeNormeHouer);
            CBSaturday.Checked = p.Saturday;
            CBSunday.Checked = p.Sunday;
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
                // The cast throws for another parameter type before SetContent runs.
                mReportParams = (Prdm1ParamsObj)value;
                SetContent(value);
            }
        }
    }
}
