/*
 * A WinForms user control that stacks two date-time inputs for choosing a start and a stop moment.
 * Its properties read and write the inputs directly, and the UTC variants convert through local
 * time. ShowTime and ShowOnlyOneDay choose a custom display format through SetFormat, but only
 * when LC.Localizer is set. When an input's popup closes, its time of day is saved and a flag is
 * set, and that input's next ValueChanged rebuilds the value from the picked date and the saved
 * time. A ValueObjectChanged on either input raises OnStartStopValuesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// ILocalizable is met by Localize, which the constructor calls once so the starting formats
    /// match the localizer present at creation.
    /// </summary>
    public class DateTimeVControl : UserControl, ILocalizable
    {
        private System.ComponentModel.IContainer components = null;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Defaults to true, which matches the designer's date-and-time format.
        /// </summary>
        private bool mShowTime = true;
        /// <summary>
        /// Set by DtStart_PopupClose and cleared by the next DtStart_ValueChanged, so only the
        /// first value change after a popup closes is adjusted.
        /// </summary>
        private bool mClose;
        private bool mCloseStop;
        /// <summary>
        /// Only the hour, minute and second of this value are used when the start value is rebuilt.
        /// </summary>
        private DateTime mTime;
        private DateTime mTimeStop;

        #region Constructors
        public DateTimeVControl()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because SetFormat writes CustomFormat on the
            // inputs created there.
            this.Localize();
            // The default range runs from midnight seven days ago to midnight today.
            this.DtStart.Value = DateTime.Today.AddDays(-7);
            this.DtStop.Value = DateTime.Today;
            // DtStart_PopupClose overwrites this before DtStart_ValueChanged can read it.
            this.mTime = this.DtStart.Value;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Public Events
        /// <summary>
        /// Raised with no arguments, so a handler reads StartDateTime and StopDateTime itself to
        /// learn the new range.
        /// </summary>
        public event ValueChangedDelegate OnStartStopValuesChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting this goes through the input's Value, so the input's change handlers run just as
        /// they do for a user edit.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return (this.DtStart.Value); }
            set { this.DtStart.Value = value; }
        }

        public DateTime StopDateTime
        {
            get { return (this.DtStop.Value); }
            set { this.DtStop.Value = value; }
        }

        /// <summary>
        /// ToUniversalTime treats an Unspecified value as local, and the setter's ToLocalTime
        /// treats an Unspecified value as UTC.
        /// </summary>
        public DateTime StartUTC
        {
            get { return (this.DtStart.Value.ToUniversalTime()); }
            set { this.DtStart.Value = value.ToLocalTime(); }
        }

        public DateTime StopUTC
        {
            get { return (this.DtStop.Value.ToUniversalTime()); }
            // With the machine at UTC+2, setting 08:00 as a Utc or Unspecified value shows 10:00,
            // and the getter returns 08:00 UTC again.
            set { this.DtStop.Value = value.ToLocalTime(); }
        }

        public bool ShowTime
        {
            get { return mShowTime; }
            set
            {
                this.mShowTime = value;
                // SetFormat reads LC.Localizer in the one-day branch, so setters reapply the
                // format only when a localizer exists. Otherwise the current format stays.
                if (LC.Localizer != null)
                {
                    SetFormat();
                    Refresh();
                }
            }
        }

        bool mShowOnlyOneDay = false;
        public bool ShowOnlyOneDay
        {
            get { return this.mShowOnlyOneDay; }
            set
            {
                this.mShowOnlyOneDay = value;
                // Hiding the stop input does not change StopDateTime, which still returns that
                // input's value.
                this.label2.Visible = this.DtStop.Visible = !this.mShowOnlyOneDay;
                if (LC.Localizer != null)
                { SetFormat(); this.Refresh(); }
            }
        }

        public string FirstLabelText
        {
            get { return label1.Text; }
            set
            {
                this.label1.Text = value;
                if (LC.Localizer != null)
                { SetFormat(); this.Refresh(); }
            }
        }
        /// <summary>
        /// Enables or disables only the start input; the stop input keeps its own Enabled state.
        /// </summary>
        public bool DtStartEnable
        {
            get { return this.DtStart.Enabled; }
            set
            {
                this.DtStart.Enabled = value;
                if (LC.Localizer != null)
                { SetFormat(); this.Refresh(); }
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// With no localizer the designer format stays, which shows the time even when ShowTime is
        /// false.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.SetFormat();
            }
        }

        /// <summary>
        /// Picks one of four formats from ShowOnlyOneDay and ShowTime. In one-day mode the
        /// localized label is wrapped in single quotes so it prints as literal text ahead of the
        /// date.
        /// </summary>
        private void SetFormat()
        {
            if (!this.mShowOnlyOneDay)
            {
                if (mShowTime)
                {
                    this.DtStop.CustomFormat = string.Format("yyyy-MM-dd  HH:mm:ss");
                    this.DtStart.CustomFormat = string.Format("yyyy-MM-dd  HH:mm:ss");
                }
                else
                {
                    this.DtStop.CustomFormat = string.Format("yyyy-MM-dd");
                    this.DtStart.CustomFormat = string.Format("yyyy-MM-dd");
                }
            }
            else
            {
                if (mShowTime)
                {
                    // Both inputs get the same prefixed format, even though the stop input is
                    // hidden in one-day mode.
                    this.DtStop.CustomFormat = string.Format("'{0} 'yyyy-MM-dd  HH:mm:ss",LC.Localizer["Common.LabelTime"]);
                    this.DtStart.CustomFormat = string.Format("'{0} 'yyyy-MM-dd  HH:mm:ss", LC.Localizer["Common.LabelTime"]);
                }
                else
                {
                    this.DtStop.CustomFormat = string.Format("'{0} 'yyyy-MM-dd", LC.Localizer["Common.LabelDate"]);
                    this.DtStart.CustomFormat = string.Format("'{0} 'yyyy-MM-dd", LC.Localizer["Common.LabelDate"]);
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Both inputs send LocalizeString to DtStop_LocalizeString, so one handler localizes the
        /// Today button on both calendars.
        /// </summary>
        private void InitializeComponent()
        {
            this.DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DtStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).BeginInit();
            this.SuspendLayout();
            // 
            // DtStart
            // 
            this.DtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStart.ButtonDropDown.Visible = true;
            this.DtStart.CustomFormat = "yyyy-MM-dd  HH:mm:ss";
            this.DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStart.Location = new System.Drawing.Point(29, 0);
            this.DtStart.MinimumSize = new System.Drawing.Size(0, 22);
            this.DtStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.TodayButtonVisible = true;
            this.DtStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStart.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStart.Name = "DtStart";
            this.DtStart.Size = new System.Drawing.Size(156, 22);
            this.DtStart.TabIndex = 0;
            this.DtStart.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            this.DtStart.ValueObjectChanged += new System.EventHandler(this.DtStart_ValueObjectChanged);
            this.DtStart.ValueChanged += new System.EventHandler(this.DtStart_ValueChanged);
            this.DtStart.PopupClose += new System.EventHandler(this.DtStart_PopupClose);
            this.DtStart.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.DtStop_LocalizeString);
            // 
            // DtStop
            // 
            this.DtStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStop.ButtonDropDown.Visible = true;
            this.DtStop.CustomFormat = "yyyy-MM-dd  HH:mm:ss";
            this.DtStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStop.Location = new System.Drawing.Point(29, 31);
            this.DtStop.MinimumSize = new System.Drawing.Size(0, 22);
            this.DtStop.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStop.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStop.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStop.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStop.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.MonthCalendar.TodayButtonVisible = true;
            this.DtStop.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStop.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStop.Name = "DtStop";
            this.DtStop.Size = new System.Drawing.Size(156, 22);
            this.DtStop.TabIndex = 2;
            this.DtStop.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            this.DtStop.ValueObjectChanged += new System.EventHandler(this.DtStop_ValueObjectChanged);
            this.DtStop.ValueChanged += new System.EventHandler(this.DtStop_ValueChanged);
            this.DtStop.PopupClose += new System.EventHandler(this.DtStop_PopupClose);
            this.DtStop.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.DtStop_LocalizeString);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Od";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Do";
            // 
            // DateTimeVControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DtStop);
            this.Controls.Add(this.DtStart);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(185, 47);
            this.Name = "DateTimeVControl";
            this.Size = new System.Drawing.Size(185, 53);
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events Handlers
        private void DtStop_LocalizeString(object sender, DevComponents.DotNetBar.LocalizeEventArgs e)
        {
            // Only the calendar's Today button text is replaced; all other keys keep the library's
            // text.
            if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MonthCalendarTodayButtonText && LC.Localizer != null)
            {
                // The library shows this text in place of its default because Handled is set on
                // the next line.
                e.LocalizedValue = LC.Localizer["Common.Today"];
                e.Handled = true;
            }
        }

        private void OnGetPrevDays(object sender, EventArgs e)
        {
            ToolStripMenuItem currentItem = sender as ToolStripMenuItem;
            if (currentItem == null)
                return;

            // Tag must hold a boxed int day count. Start becomes stop minus that many days plus
            // one second: a stop of 10:00:00 with Tag 7 gives a start seven days earlier at
            // 10:00:01.
            this.DtStart.Value = this.DtStop.Value.AddDays((int)(-1 * (int)currentItem.Tag)).AddSeconds(1);
        }

        private void OnGetNextDays(object sender, EventArgs e)
        {
            ToolStripMenuItem currentItem = sender as ToolStripMenuItem;
            if (currentItem == null)
                return;

            // Stop becomes start plus the Tag's days minus one second: a start of 00:00:00 with
            // Tag 1 gives a stop of 23:59:59 on the same day.
            this.DtStop.Value = this.DtStart.Value.AddDays((int)currentItem.Tag).AddSeconds(-1);
        }

        /// <summary>
        /// Closing the popup records the current time of day and sets mClose, so the next
        /// ValueChanged rebuilds the value.
        /// </summary>
        private void DtStart_PopupClose(object sender, EventArgs e)
        {
            this.mTime = this.DtStart.Value;
            this.mClose = true;
        }

        private void DtStart_ValueChanged(object sender, EventArgs e)
        {
            if (this.mClose)
            {
                // Keeps the date picked in the calendar but restores the hour, minute and second
                // captured when the popup closed, so milliseconds become zero. The stop input
                // keeps its own time and flag.
                this.DtStart.Value = new DateTime(this.DtStart.Value.Year, this.DtStart.Value.Month, this.DtStart.Value.Day, this.mTime.Hour, this.mTime.Minute, this.mTime.Second);
                this.mClose = false;
            }
        }

        /// <summary>
        /// Uses its own fields, so closing one popup never changes the time or flag saved for the
        /// other input.
        /// </summary>
        private void DtStop_PopupClose(object sender, EventArgs e)
        {
            this.mTimeStop = this.DtStop.Value;
            this.mCloseStop = true;
        }

        private void DtStop_ValueChanged(object sender, EventArgs e)
        {
            if (this.mCloseStop)
            {
                // For example, picking a day in the calendar after the popup closed at
                // 10:15:30.250 gives that day at 10:15:30, with no milliseconds.
                this.DtStop.Value = new DateTime(this.DtStop.Value.Year, this.DtStop.Value.Month, this.DtStop.Value.Day, this.mTimeStop.Hour, this.mTimeStop.Minute, this.mTimeStop.Second);
                this.mCloseStop = false;
            }
        }

        private void DtStop_ValueObjectChanged(object sender, EventArgs e)
        {
            // Start and stop changes share one notification, so subscribers cannot tell which
            // input changed.
            StartStopValuesChanged();
        }

        private void DtStart_ValueObjectChanged(object sender, EventArgs e)
        {
            StartStopValuesChanged();
        }

        private void StartStopValuesChanged()
        {
            // InitializeComponent wires the value handlers, so the constructor's value assignments
            // raise this before anyone can subscribe. The null check covers that case.
            if (OnStartStopValuesChanged != null)//if this event has atleast one delegate
                OnStartStopValuesChanged();
        }
        #endregion
    }
}
