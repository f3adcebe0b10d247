/*
 * Lets the user pick a report time range: a start/stop editor (DtRange), a combo of period kinds
 * and four buttons that move or resize the range. The constructor builds the controls, sets the
 * header text, then InitContent fills the combo with PeriodObject items, attaches tooltips and
 * selects the period held in mPeriodCombo. Each button handler reads the selected PeriodObject and
 * rewrites DtRange.StartDateTime and StopDateTime: "<<" and ">>" shift the range by one period,
 * while "|<" and ">|" keep one end and fit the other to the period. Calendar periods are computed
 * by DateUtilities, and billing months by ReportDateUtilities together with
 * AGS.Reports.BillingMonthStart. Public methods let a host form disable, hide or narrow parts of
 * the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid.Style;

using Torlafen.Reports;

namespace Torlafen.Reports
{
    public partial class PeriodCanv
        : UserControl, 
          ILocalizable,
          IFormInitialize
    {
        /// <summary>
        /// Combo item that pairs a period kind with its localized label, so the handlers can read
        /// the kind straight from SelectedItem.
        /// </summary>
        private class PeriodObject
        {
            public EPeriods Period;
            /// <summary>
            /// ToString returns this label, which is the text the combo shows for the item.
            /// </summary>
            private string mName;

            public PeriodObject(EPeriods per, string name)
            {
                Period = per;
                mName = name;
            }

            public override string ToString()
            {
                return mName;
            }
        }

        /// <summary>
        /// Used by AddHint for every tooltip, so all hints on this control share one color.
        /// </summary>
        private DevComponents.DotNetBar.eTooltipColor mTooltipColor = eTooltipColor.LightOrange;
        /// <summary>
        /// Period selected once InitContent runs; the field initializer runs before the constructor
        /// body, so by default the combo opens on FullMonth.
        /// </summary>
        private EPeriods mPeriodCombo = EPeriods.FullMonth;

        public PeriodCanv()
        {
            // The designer must create the child controls first, because Localize and InitContent
            // write to them straight away.
            InitializeComponent();
            Localize();
            InitContent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Passes through to DtRange and keeps no copy, so reading it always gives the editor's
        /// current value; ShowTime below works the same way.
        /// </summary>
        public bool ShowOnlyOneDay
        {
            get
            {
                return DtRange.ShowOnlyOneDay;
            }
            set
            {
                DtRange.ShowOnlyOneDay = value;
            }
        }

        /// <summary>
        /// ButPrev and ButNext stay enabled, so the user can still step a range of the current
        /// length back and forth but cannot edit it, resize it or change its kind.
        /// </summary>
        public void OnlyOnePeriod()
        {
            
            DtRange.Enabled = false;
            ButNextEq.Enabled = false;
            ButPrevEq.Enabled = false;
            CBoxPeriod.Enabled = false;
        }

        public void SpecialEcoCupDtRange()
        {
            // Only the start field is switched off and every navigation control is hidden, so the
            // range can change only through the stop field or through code.
            DtRange.DtStartEnable = false;
            ButNextEq.Visible = false;
            ButPrevEq.Visible = false;
            CBoxPeriod.Visible = false;
            ButPrev.Visible = false;
            ButNext.Visible  = false;
        }


        public void SpecialDealLimitDtRange()
        {
            // Hides the whole control, navigation included; NoDateTimeCtrls below does the same
            // thing.
            this.Visible = false; 
        }

        public void OnlyMonthAndYearAvailable()
        {
            // Clearing Items also clears the selection, so SelectedIndex becomes -1 and all four
            // buttons return at once until PeriodCombo is set or the user picks an item. Tooltips
            // attached by InitContent stay in place.
            DtRange.Enabled = false;
            CBoxPeriod.Items.Clear();
            CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullMonth, LC.Localizer["StdReports.PerFullMonth"]));
            CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullYear, LC.Localizer["StdReports.PerFullYear"]));
        }

        public void NoDateTimeCtrls()
        {
            this.Visible = false;
        }

        public bool ShowTime
        {
            get
            {
                return DtRange.ShowTime;
            }
            set
            {
                DtRange.ShowTime = value;
            }
        }

        /// <summary>
        /// The getter returns the last value assigned here or the default. A choice the user makes
        /// in the combo does not update it.
        /// </summary>
        public EPeriods PeriodCombo
        {
            get
            {
                return mPeriodCombo;
            }
            set
            {
                mPeriodCombo = value;
                // If the value has no matching item, for example after OnlyMonthAndYearAvailable
                // has narrowed the list, the combo keeps its current selection while the field
                // still stores the new value.
                SelectedPeriod(value);
            }
        }
        
        #region ILocalizable Member

        /// <summary>
        /// Implementation of the <see cref="ILocalizable">ILocalizable</see> 
        /// interface. It sets all text controls in the current dialog box or
        /// panel contained within the respective resource files.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the header keeps the text set by the designer.
            if (LC.Localizer != null)
            {
                BevelDatetime.Text = LC.Localizer["StdReports.RepBevelDatetime"];
            }
        }
        #endregion

        #region IFormInitialize Member

        public bool InitContent()
        {
            // With no localizer the combo stays empty and has no tooltips, so every button handler
            // returns early. InitContent still returns true either way.
            if (LC.Localizer != null)
            {
                // Custom, with no fixed length, is ignored by ButPrevEq and ButNextEq.
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.Custom, LC.Localizer["StdReports.PerCustom"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.OneHour, LC.Localizer["StdReports.PerOneHour"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.OneDay, LC.Localizer["StdReports.PerOneDay"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.SevenDays, LC.Localizer["StdReports.PerSevenDays"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FourteenDays, LC.Localizer["StdReports.PerFourteenDays"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.ThirtyDays, LC.Localizer["StdReports.PerThirtyDays"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullHour, LC.Localizer["StdReports.PerFullHour"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullDay, LC.Localizer["StdReports.PerFullDay"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullWeek, LC.Localizer["StdReports.PerFullWeek"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullMonth, LC.Localizer["StdReports.PerFullMonth"]));
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullBillMonth, LC.Localizer["StdReports.PerFullBillMonth"])); 
                CBoxPeriod.Items.Add(new PeriodObject(EPeriods.FullYear, LC.Localizer["StdReports.PerFullYear"]));
                AddHint(ButPrevEq, LC.Localizer["StdReports.PCTipButPrevEq"]);
                AddHint(ButNextEq, LC.Localizer["StdReports.PCTipButNextEq"]);
                AddHint(ButPrev, LC.Localizer["StdReports.PCTipButPrev"]);
                AddHint(ButNext, LC.Localizer["StdReports.PCTipButNext"]);
                AddHint(CBoxPeriod, LC.Localizer["StdReports.PCTipCBoxPeriod"]);

                // Selecting an item only after the list is filled is required, because
                // SelectedPeriod searches Items and would find nothing before that.
                SelectedPeriod(mPeriodCombo);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Linear search over the combo items that stops at the first match. If nothing matches,
        /// the selection is left as it was.
        /// </summary>
        private void SelectedPeriod(EPeriods period)
        {
            foreach (object obj in CBoxPeriod.Items)
            {
                if ((obj as PeriodObject).Period == period)
                {
                    CBoxPeriod.SelectedItem = obj;
                    return;
                }
            }
        }

        /// <summary>
        /// Previous period button.
        /// </summary>
        private void ButPrev_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no period to apply, so the range is left unchanged.
            if (CBoxPeriod.SelectedIndex < 0) return;
            PeriodObject po = (PeriodObject)CBoxPeriod.SelectedItem;
            // Calendar-aligned periods step back from the stop time, so the result is the unit
            // just before the one that holds the current end.
            DateTime tmp = DtRange.StopDateTime;
            int mon, year;
		
            switch (po.Period) {
                case EPeriods.Custom:
                    // The range shifts back by its own length, so the new stop lands on the old
                    // start. For example, 10:00–12:00 becomes 08:00–10:00.
                    TimeSpan ts = DtRange.StopDateTime - DtRange.StartDateTime;
                    DtRange.StartDateTime = DtRange.StartDateTime.Subtract(ts);
                    DtRange.StopDateTime = DtRange.StopDateTime.Subtract(ts);
                    break;
                // Fixed-length periods move both ends by the same amount, so the length and the
                // time of day are kept even when the range does not match the period's length.
                case EPeriods.OneHour:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddHours(-1);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddHours(-1);
                    break;
                case EPeriods.OneDay:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(-1);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(-1);
                    break;
                case EPeriods.SevenDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(-7);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(-7);
                    break;
                case EPeriods.FourteenDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(-14);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(-14);
                    break;
                case EPeriods.ThirtyDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(-30);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(-30);
                    break;
                case EPeriods.FullHour:
                    // Moves one hour back from the stop time and then widens that instant to the
                    // whole hour, so any partial range turns into a full hour.
                    tmp = tmp.AddHours(-1);
                    DtRange.StartDateTime = DateUtilities.GetStartOfHour(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfHour(tmp);
                    break;
                case EPeriods.FullDay:
                    tmp = tmp.AddDays(-1);
                    DtRange.StartDateTime = DateUtilities.GetStartOfDay(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfDay(tmp);
                    break;
                case EPeriods.FullWeek:
                    // A week back from the stop, widened to the week that holds that instant by
                    // GetStartOfWeek and GetEndOfWeek.
                    tmp = tmp.AddDays(-7);
                    DtRange.StartDateTime = DateUtilities.GetStartOfWeek(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfWeek(tmp);
                    break;
                case EPeriods.FullMonth:
                    mon = tmp.Month - 1;
                    year = tmp.Year;
                    // Wraps month 0 to month 12 of the previous year, so a stop in month 1 of year
                    // Y gives month 12 of year Y-1.
                    if (mon < 1) { mon = 12; year--; }
                    DtRange.StartDateTime = DateUtilities.GetStartOfMonth(mon, year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfMonth(mon, year);
                    break;
                case EPeriods.FullBillMonth:
                    // On or after the billing start day, the billing month number is one less than
                    // the value ButPrevEq uses; before that day it is two less. In both cases it
                    // steps back one billing month from ButPrevEq's snap.
                    mon = tmp.Day >= AGS.Reports.BillingMonthStart ? tmp.Month - 1 : tmp.Month - 2;
                    year = tmp.Year;
                    // The lowest value here is -1 (month 1, before the start day), and adding 12
                    // gives 11 of the previous year, so one correction is enough.
                    if (mon < 1) { mon+=12 ; year--; }
                    DtRange.StartDateTime = ReportDateUtilities.GetStartOfBillMonth(mon, year);
                    DtRange.StopDateTime = ReportDateUtilities.GetEndOfBillMonth(mon, year);
                    break;
                case EPeriods.FullYear:
                    // The calendar year before the year of the current stop.
                    DtRange.StartDateTime = DateUtilities.GetStartOfYear(tmp.Year-1);
                    DtRange.StopDateTime = DateUtilities.GetEndOfYear(tmp.Year-1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Next period button.
        /// </summary>
        private void ButNext_Click(object sender, EventArgs e)
        {
            if (CBoxPeriod.SelectedIndex < 0) return;
            PeriodObject po = (PeriodObject)CBoxPeriod.SelectedItem;
            // Moving forward anchors on the start time, mirroring ButPrev, which anchors on the
            // stop.
            DateTime tmp = DtRange.StartDateTime;
            int mon, year;
            switch (po.Period) {
                case EPeriods.Custom:
                    // Shifts forward by the range's own length, so the new start lands on the old
                    // stop. For example, 10:00–12:00 becomes 12:00–14:00.
                    TimeSpan ts = DtRange.StopDateTime - DtRange.StartDateTime;
                    DtRange.StartDateTime = DtRange.StartDateTime.Add(ts);
                    DtRange.StopDateTime = DtRange.StopDateTime.Add(ts);
                    break;
                case EPeriods.OneHour:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddHours(1);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddHours(1);
                    break;
                case EPeriods.OneDay:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(1);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(1);
                    break;
                case EPeriods.SevenDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(7);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(7);
                    break;
                case EPeriods.FourteenDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(14);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(14);
                    break;
                case EPeriods.ThirtyDays:
                    DtRange.StartDateTime = DtRange.StartDateTime.AddDays(30);
                    DtRange.StopDateTime = DtRange.StopDateTime.AddDays(30);
                    break;
                case EPeriods.FullHour:
                    // One hour past the start, widened to its whole hour.
                    tmp = tmp.AddHours(1);
                    DtRange.StartDateTime = DateUtilities.GetStartOfHour(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfHour(tmp);
                    break;
                case EPeriods.FullDay:
                    tmp = tmp.AddDays(1);
                    DtRange.StartDateTime = DateUtilities.GetStartOfDay(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfDay(tmp);
                    break;
                case EPeriods.FullWeek:
                    tmp = tmp.AddDays(7);
                    DtRange.StartDateTime = DateUtilities.GetStartOfWeek(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfWeek(tmp);
                    break;
                case EPeriods.FullMonth:
                    mon = tmp.Month + 1;
                    year = tmp.Year;
                    // Month 13 wraps to month 1 of the next year.
                    if (mon > 12) { mon = 1; year++; }
                    DtRange.StartDateTime = DateUtilities.GetStartOfMonth(mon, year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfMonth(mon, year);
                    break;
                case EPeriods.FullBillMonth:
                    // On or after the billing start day the target is the next month number;
                    // before it, the current month number. Both are one more than the value
                    // ButNextEq computes for the same start.
                    mon = tmp.Day >= AGS.Reports.BillingMonthStart ? tmp.Month + 1 : tmp.Month;
                    year = tmp.Year;
                    // The highest value is 13 (month 12, on or after the start day), which becomes
                    // 1 of the next year after one subtraction.
                    if (mon > 12) { mon-=12 ; year++; }
                    DtRange.StartDateTime = ReportDateUtilities.GetStartOfBillMonth(mon, year);
                    DtRange.StopDateTime = ReportDateUtilities.GetEndOfBillMonth(mon, year);
                    break;
                case EPeriods.FullYear:
                    // The calendar year after the year of the current start.
                    DtRange.StartDateTime = DateUtilities.GetStartOfYear(tmp.Year+1);
                    DtRange.StopDateTime = DateUtilities.GetEndOfYear(tmp.Year+1);
                    break;
                default:
                    break;
            }
        }

        private void ButPrevEq_Click(object sender, EventArgs e)
        {
            // Custom has no length to snap to and falls through to the default case.
            if (CBoxPeriod.SelectedIndex < 0) return;
            // Keeps the stop time and moves the start so that the range fits the selected period.
            PeriodObject po = (PeriodObject)CBoxPeriod.SelectedItem;
            DateTime tmp = DtRange.StopDateTime;
            int mon, year;
            switch (po.Period) {
                case EPeriods.OneHour:
                    // Only the start moves. It is set to stop minus the length plus one second, so
                    // a stop of 12:59:59 gives a start of 12:00:00 and both ends fall inside one
                    // hour.
                    DtRange.StartDateTime = tmp.AddHours(-1).AddSeconds(1);
                    break;
                case EPeriods.OneDay:
                    DtRange.StartDateTime = tmp.AddDays(-1).AddSeconds(1);
                    break;
                case EPeriods.SevenDays:
                    DtRange.StartDateTime = tmp.AddDays(-7).AddSeconds(1);
                    break;
                case EPeriods.FourteenDays:
                    DtRange.StartDateTime = tmp.AddDays(-14).AddSeconds(1);
                    break;
                case EPeriods.ThirtyDays:
                    DtRange.StartDateTime = tmp.AddDays(-30).AddSeconds(1);
                    break;
                case EPeriods.FullHour:
                    // Calendar periods widen to the unit that holds the current stop, so both ends
                    // may change here.
                    DtRange.StartDateTime = DateUtilities.GetStartOfHour(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfHour(tmp);
                    break;
                case EPeriods.FullDay:
                    DtRange.StartDateTime = DateUtilities.GetStartOfDay(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfDay(tmp);
                    break;
                case EPeriods.FullWeek:
                    DtRange.StartDateTime = DateUtilities.GetStartOfWeek(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfWeek(tmp);
                    break;
                case EPeriods.FullMonth:
                    // No wrap check is needed, because the month number is taken from the stop
                    // unchanged.
                    mon = tmp.Month;
                    year = tmp.Year;
                    DtRange.StartDateTime = DateUtilities.GetStartOfMonth(mon, year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfMonth(mon, year);
                    break;
                case EPeriods.FullBillMonth:
                    // Before the billing start day the stop still belongs to the billing month
                    // labeled with the previous month number. Month 1 then gives 0, which wraps to
                    // 12 of the previous year.
                    mon = tmp.Day >= AGS.Reports.BillingMonthStart ? tmp.Month : tmp.Month-1;
                    year = tmp.Year;
                    if (mon < 1 ) { mon+=12 ; year--; }
                    DtRange.StartDateTime = ReportDateUtilities.GetStartOfBillMonth(mon, year);
                    DtRange.StopDateTime = ReportDateUtilities.GetEndOfBillMonth(mon, year);
                    break;
                case EPeriods.FullYear:
                    DtRange.StartDateTime = DateUtilities.GetStartOfYear(tmp.Year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfYear(tmp.Year);
                    break;
                default:
                    break;
            }
        }

        private void ButNextEq_Click(object sender, EventArgs e)
        {
            if (CBoxPeriod.SelectedIndex < 0) return;
            PeriodObject po = (PeriodObject)CBoxPeriod.SelectedItem;
            // The mirror of ButPrevEq: keeps the start and fits the stop.
            DateTime tmp = DtRange.StartDateTime;
            int mon, year;
            switch (po.Period) {
                case EPeriods.OneHour:
                    // Only the stop moves, to start plus the length minus one second. For example,
                    // OneDay from 08:00:00 ends at 07:59:59 on the next day.
                    DtRange.StopDateTime = tmp.AddHours(1).AddSeconds(-1);
                    break;
                case EPeriods.OneDay:
                    DtRange.StopDateTime = tmp.AddDays(1).AddSeconds(-1);
                    break;
                case EPeriods.SevenDays:
                    DtRange.StopDateTime = tmp.AddDays(7).AddSeconds(-1);
                    break;
                case EPeriods.FourteenDays:
                    DtRange.StopDateTime = tmp.AddDays(14).AddSeconds(-1);
                    break;
                case EPeriods.ThirtyDays:
                    DtRange.StopDateTime = tmp.AddDays(30).AddSeconds(-1);
                    break;
                // Calendar periods snap both ends to the unit that holds the current start, not
                // the stop.
                case EPeriods.FullHour:
                    DtRange.StartDateTime = DateUtilities.GetStartOfHour(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfHour(tmp);
                    break;
                case EPeriods.FullDay:
                    DtRange.StartDateTime = DateUtilities.GetStartOfDay(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfDay(tmp);
                    break;
                case EPeriods.FullWeek:
                    DtRange.StartDateTime = DateUtilities.GetStartOfWeek(tmp);
                    DtRange.StopDateTime = DateUtilities.GetEndOfWeek(tmp);
                    break;
                case EPeriods.FullMonth:
                    mon = tmp.Month;
                    year = tmp.Year;
                    DtRange.StartDateTime = DateUtilities.GetStartOfMonth(mon, year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfMonth(mon, year);
                    break;
                case EPeriods.FullBillMonth:
                    // Same billing-month choice as ButPrevEq, but based on the start time.
                    mon = tmp.Day >= AGS.Reports.BillingMonthStart ? tmp.Month : tmp.Month-1;
                    year = tmp.Year;
                    if (mon < 1 ) { mon+=12 ; year--; }
                    DtRange.StartDateTime = ReportDateUtilities.GetStartOfBillMonth(mon, year);
                    DtRange.StopDateTime = ReportDateUtilities.GetEndOfBillMonth(mon, year);
                    break;
                case EPeriods.FullYear:
                    DtRange.StartDateTime = DateUtilities.GetStartOfYear(tmp.Year);
                    DtRange.StopDateTime = DateUtilities.GetEndOfYear(tmp.Year);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates a new SuperTooltipInfo for each call and registers it on the shared mTooltips,
        /// so a second call for the same component sets a new body text on it.
        /// </summary>
        private void AddHint(System.ComponentModel.IComponent component, string hint)
        {
            SuperTooltipInfo tipInfo = new SuperTooltipInfo();
            tipInfo.BodyText = hint;
            tipInfo.Color = mTooltipColor;
            mTooltips.SetSuperTooltip(component, tipInfo);
        }
    }
}
