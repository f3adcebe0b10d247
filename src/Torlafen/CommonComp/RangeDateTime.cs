/*
 * A WinForms user control for picking a date range, with two date pickers and, in the time styles,
 * two time pickers, arranged in one of four fixed pixel layouts. Setting Style calls RefreshStyle,
 * which moves, shows or hides the pickers, resizes the control and places the quick-period button
 * after the last visible picker. Begin and End join the day from a date picker with the hour and
 * minute from its time picker, but only in the time styles. Each quick-period menu item stores a
 * signed day count in its Tag. Item1day_Click uses that count to set the range, and
 * RefreshFastPeriodVisible uses it to build the item captions and decide which items show.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Torlafen.LangTools;


namespace Torlafen.CommonComp
{
    public class RangeDateTime : UserControl, ILocalizable
    {
    public enum RDTStyle {st2DateH, st2DateTimeH, st2DateV, st2DateTimeV };
        private RDTStyle mStyle;
        /// <summary>
        /// Starts false, so forward menu items stay hidden until FastNextPeriods is set to true.
        /// </summary>
        private bool mNextPeriods;
        /// <summary>
        /// These caption words have Polish defaults and are replaced by Localize when a localizer
        /// exists.
        /// </summary>
        private string mDays = "dni";
        private string mDay = "dzień";
        private string mNext = "Następne";
        private string mNextOne = "Następny";
        private string mPrev = "Poprzednie";
        private string mPrevOne = "Poprzedni";

    public RangeDateTime()
        {
            // Localize must run before RefreshFastPeriodVisible so the menu captions are built
            // from localized words. mStyle starts at its first enum value, so RefreshStyle applies
            // the st2DateH layout.
            InitializeComponent();
            Localize();            						 			       
			RefreshFastPeriodVisible();
            RefreshStyle();
        }

        // Propseria Style określa w jaki sposób będą wyświetlane kolejne komponenty wyboru daty/czasu 
            // st2DateH: 2 komponenty z datą, wyświetlane w jednej linii poziomej (jeden obok drugiego) 
            // st2DateTimeH: 4 komponenty - 2 z datą i 2 z czasem, wyświetlane w jednej linii poziomej (jeden obok drugiego) 
            // st2DateV: 2 komponenty z datą, wyświetlane w jednej lini pionowej (jeden pod drugim)
            // st2DateTimeV: 4 komponenty, 2 z datq i z czasem wyświetlane w dwóch liniach pionowych (po bokach)
	
        [Description("Wybierz styl kontrolki RangeDateTime")]
        [DefaultValue(RDTStyle.st2DateH)]
        public RDTStyle Style
        { get { return mStyle; }
          // Assigning Style re-lays out the control at once, even when the value has not changed.
          set { mStyle = value; RefreshStyle(); } 
        }

        [Description("Data i czas początku przedziału")]
        public DateTime Begin
        {
            get
            {
                // The time of day from the date picker is always thrown away. Seconds from the
                // time picker are dropped. Example: DateBegin 2020-05-03 14:22 and TimeBegin
                // 09:45:30 give 2020-05-03 00:00 in a date-only style and 2020-05-03 09:45 in a
                // time style.
                DateTime begin = new DateTime(DateBegin.Value.Year, DateBegin.Value.Month, DateBegin.Value.Day, 0, 0, 0);
                if ((Style == RDTStyle.st2DateH) || (Style == RDTStyle.st2DateV)) return begin;
                else return begin.AddHours(TimeBegin.Value.Hour).AddMinutes(TimeBegin.Value.Minute);
            }
            set
            {
                DateTime begin = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
                DateBegin.Value = begin;
                // TimeBegin receives the full value, but the getter reads back only its hour and
                // minute.
                TimeBegin.Value = value;
            }
        }

        [Description("Data i czas końca przedziału")]
        public DateTime End
        {
            get
            {
                // Built the same way as Begin, from DateEnd and TimeEnd.
                DateTime end = new DateTime(DateEnd.Value.Year, DateEnd.Value.Month, DateEnd.Value.Day, 0, 0, 0);
                if ((Style == RDTStyle.st2DateH) || (Style == RDTStyle.st2DateV)) return end;
                else return end.AddHours(TimeEnd.Value.Hour).AddMinutes(TimeEnd.Value.Minute);
            }
            set
            {
                DateTime end = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
                DateEnd.Value = end;
                TimeEnd.Value = value;
            }
        }

        [Description("Przycisk szybkiego wyboru przedziału czasowego")]
        [DefaultValue(true)]
        public bool VisibleBtnFast
        {
            // This passes straight through to the button. DefaultValue(true) only tells the
            // designer what the default is.
            get { return BtnFastPeriod.Visible; }
            set { BtnFastPeriod.Visible = value; }
        }

        [Description("W menu przycisku dostępne szybkie przedziały do przodu")]
        public bool FastNextPeriods
        {
            get { return mNextPeriods; }
            // The captions are rebuilt here as well, so words changed by a later Localize call
            // show up only after this setter or another RefreshFastPeriodVisible call runs.
            set { mNextPeriods = value; RefreshFastPeriodVisible(); }
        }

        public void Localize()
        {
            // If no localizer is set, the labels keep their designer text and the word fields keep
            // their Polish defaults.
            if (LC.Localizer != null)
            {
                LabelFrom.Text = LC.Localizer["Common.LabelFrom"];
                LabelTo.Text = LC.Localizer["Common.LabelTo"];
                mDays = LC.Localizer["Common.StringDays"];
                mDay = LC.Localizer["Common.StringDay"];
                mNext = LC.Localizer["Common.StringNext"];
                mNextOne = LC.Localizer["Common.StringNextOne"];
                mPrev = LC.Localizer["Common.StringPrev"];
                mPrevOne = LC.Localizer["Common.StringPrevOne"];
            }
        }

        private void Item1day_Click(object sender, EventArgs e)
        {
            // All ten menu items share this handler. A positive Tag makes the range start now and
            // run forward. Any other value makes it end now and start the given number of days
            // earlier. Example: Tag "-7" sets the end to now and the begin to now minus 7 days,
            // and both time pickers get the same time of day.
            double ile = Convert.ToDouble((sender as DevComponents.DotNetBar.ButtonItem).Tag);
            if (ile > 0)
            {
                DateBegin.Value = System.DateTime.Now;
                TimeBegin.Value = System.DateTime.Now;

                // The end is copied from the begin before the days are added, so it keeps the same
                // time of day, moved by whole days.
                DateEnd.Value = DateBegin.Value;
                DateEnd.Value = DateEnd.Value.AddDays(ile);
                TimeEnd.Value = TimeBegin.Value;
            }
            else
            {
                DateEnd.Value = System.DateTime.Now;
                TimeEnd.Value = System.DateTime.Now;

                // This is the mirror of the forward branch: the begin copies the end, and then the
                // negative count moves it back.
                DateBegin.Value = DateEnd.Value;
                DateBegin.Value = DateBegin.Value.AddDays(ile);
                TimeBegin.Value = TimeEnd.Value;
            }
        }

        private void Style2DateH()
        {
            // Date-only horizontal layout in one row. The button goes 1 px to the right of
            // DateEnd, at 155+84+1 = 240 with the designer sizes, and 1 px lower.
            Size = new Size(255, 22);

            TimeBegin.Visible = false;
            int y = LabelFrom.Location.Y;
            LabelTo.Location = new Point(122, y);

            y = DateBegin.Location.Y;
            DateEnd.Location = new Point(155, y);
            TimeEnd.Visible = false;

            int x = DateEnd.Location.X + DateEnd.Size.Width + 1;
            y = DateEnd.Location.Y+1;
            BtnFastPeriod.Location = new Point(x, y);
        }

        private void Style2DateTimeH()
        {
            int y = DateBegin.Location.Y;
            // TimeBegin goes 2 px after DateBegin, at 36+84+2 = 122 with the designer sizes.
            int x = DateBegin.Location.X + DateBegin.Size.Width + 2;
            Size = new Size(375, 22);
            TimeBegin.Location = new Point(x,y);
            TimeBegin.Visible = true;

            y = LabelFrom.Location.Y;
            LabelTo.Location = new Point(186, y);

            y = DateBegin.Location.Y;
            DateEnd.Location = new Point(220, y);
            TimeEnd.Location = new Point(306, y);
            TimeEnd.Visible = true;

            // The button follows TimeEnd, at 306+53+1 = 360.
            x = TimeEnd.Location.X + TimeEnd.Size.Width + 1;
            y = TimeEnd.Location.Y+1;
            BtnFastPeriod.Location = new Point(x, y);
        }

        private void Style2DateTimeV()
        {
            // Two-row layout. The end pickers and the "to" label move down to the second row, at y
            // 27 and 30.
            Size = new Size(190, 48);

            int y = DateBegin.Location.Y;
            TimeBegin.Location = new Point(122, y);
            TimeBegin.Visible = true;

            int x = LabelFrom.Location.X;
            LabelTo.Location = new Point(x, 30);

            DateEnd.Location = new Point(36, 27);
            y = DateEnd.Location.Y;
            TimeEnd.Location = new Point(122, y);
            TimeEnd.Visible = true;

            // The button follows TimeEnd on the second row, at 122+53+1 = 176.
            x = TimeEnd.Location.X + TimeEnd.Size.Width + 1;
            y = TimeEnd.Location.Y+1;
            BtnFastPeriod.Location = new Point(x, y);
        }

        private void Style2DateV()
        {
            // Same two-row layout, with both time pickers hidden. The button goes after DateEnd,
            // at 36+84+1 = 121.
            Size = new Size(135, 48);
            
            TimeBegin.Visible = false;
     
            int x = LabelFrom.Location.X;
            LabelTo.Location = new Point(x, 30);

            DateEnd.Location = new Point(36, 27);
            TimeEnd.Visible = false;

            x = DateEnd.Location.X + DateEnd.Size.Width + 1;
            int y = DateEnd.Location.Y+1;
            BtnFastPeriod.Location = new Point(x, y);
        }

        private void RefreshFastPeriodVisible()
        {
            foreach (DevComponents.DotNetBar.ButtonItem b in BtnFastPeriod.SubItems)
            {
                // Each item is made visible first, so turning mNextPeriods back on shows the
                // forward items again.
                b.Visible = true;
                int ile = Convert.ToInt32(b.Tag);
                // A count of 1 or -1 uses the singular words and every other count uses the
                // plural. Example: Tag "-1" gives "Poprzedni 1 dzień", and Tag "14" gives
                // "Następne 14 dni".
                string days = Math.Abs(ile) == 1 ? mDay : mDays;
                string next;
                if (ile > 0) next = ile == 1 ? mNextOne : mNext;
                else next = ile == -1 ? mPrevOne : mPrev;

                // Only forward items can be hidden. Backward items always stay visible.
                if ((ile > 0) && (!mNextPeriods)) b.Visible = false;
                // Both branches print the count without its sign, because the direction is already
                // given by the first word.
                if (ile < 0) b.Text = String.Format("{0} {1} {2}", next, Math.Abs(ile).ToString(), days);
                else b.Text = String.Format("{0} {1} {2}", next, ile.ToString(), days);
            }
        }

        private void RefreshStyle()
        {
            // The default branch is reached only by a value cast to RDTStyle that the enum does
            // not define, and it uses the horizontal date-and-time layout.
            switch(mStyle)
            { 
                case RDTStyle.st2DateH:      Style2DateH();     break;
                case RDTStyle.st2DateTimeH:  Style2DateTimeH(); break;
                case RDTStyle.st2DateTimeV:  Style2DateTimeV(); break;
                case RDTStyle.st2DateV:      Style2DateV();     break;
                default:                     Style2DateTimeH(); break;
            }
        }

#region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The child controls added to Controls are disposed by base.Dispose, not through
            // components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelTo = new System.Windows.Forms.Label();
            this.LabelFrom = new System.Windows.Forms.Label();
            this.DateBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.TimeBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.TimeEnd = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DateEnd = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.BtnFastPeriod = new DevComponents.DotNetBar.ButtonX();
            this.Item1day = new DevComponents.DotNetBar.ButtonItem();
            this.Item7days = new DevComponents.DotNetBar.ButtonItem();
            this.Item10days = new DevComponents.DotNetBar.ButtonItem();
            this.Item14days = new DevComponents.DotNetBar.ButtonItem();
            this.Item30days = new DevComponents.DotNetBar.ButtonItem();
            this.Item1dayPrev = new DevComponents.DotNetBar.ButtonItem();
            this.Item7daysPrev = new DevComponents.DotNetBar.ButtonItem();
            this.Item10daysPrev = new DevComponents.DotNetBar.ButtonItem();
            this.Item14daysPrev = new DevComponents.DotNetBar.ButtonItem();
            this.Item30daysPrev = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.DateBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelTo
            // 
            this.LabelTo.Location = new System.Drawing.Point(3, 30);
            this.LabelTo.Name = "LabelTo";
            this.LabelTo.Size = new System.Drawing.Size(32, 13);
            this.LabelTo.TabIndex = 16;
            this.LabelTo.Text = "Do:";
            this.LabelTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFrom
            // 
            this.LabelFrom.Location = new System.Drawing.Point(3, 4);
            this.LabelFrom.Name = "LabelFrom";
            this.LabelFrom.Size = new System.Drawing.Size(32, 13);
            this.LabelFrom.TabIndex = 15;
            this.LabelFrom.Text = "Od:";
            this.LabelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DateBegin
            // 
            this.DateBegin.AllowEmptyState = false;
            // 
            // 
            // 
            this.DateBegin.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateBegin.ButtonDropDown.Visible = true;
            this.DateBegin.CustomFormat = "yyyy-MM-dd HH : mm";
            this.DateBegin.Location = new System.Drawing.Point(36, 1);
            this.DateBegin.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
            this.DateBegin.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
            // 
            // 
            // 
            this.DateBegin.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DateBegin.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateBegin.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateBegin.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
            this.DateBegin.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateBegin.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateBegin.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DateBegin.MonthCalendar.TodayButtonVisible = true;
            this.DateBegin.Name = "DateBegin";
            this.DateBegin.Size = new System.Drawing.Size(84, 20);
            this.DateBegin.TabIndex = 18;
            this.DateBegin.Value = new System.DateTime(2000, 1, 19, 21, 56, 0, 0);
            // 
            // TimeBegin
            // 
            this.TimeBegin.AllowEmptyState = false;
            // 
            // 
            // 
            this.TimeBegin.BackgroundStyle.Class = "DateTimeInputBackground";
            this.TimeBegin.CustomFormat = "yyyy-MM-dd HH : mm";
            this.TimeBegin.Format = DevComponents.Editors.eDateTimePickerFormat.Time;
            this.TimeBegin.Location = new System.Drawing.Point(124, 1);
            this.TimeBegin.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
            this.TimeBegin.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
            // 
            // 
            // 
            this.TimeBegin.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.TimeBegin.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.TimeBegin.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.TimeBegin.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
            this.TimeBegin.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.TimeBegin.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.TimeBegin.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.TimeBegin.MonthCalendar.TodayButtonVisible = true;
            this.TimeBegin.Name = "TimeBegin";
            this.TimeBegin.ShowUpDown = true;
            this.TimeBegin.Size = new System.Drawing.Size(53, 20);
            this.TimeBegin.TabIndex = 23;
            this.TimeBegin.Value = new System.DateTime(2000, 1, 19, 11, 56, 0, 0);
            // 
            // TimeEnd
            // 
            this.TimeEnd.AllowEmptyState = false;
            // 
            // 
            // 
            this.TimeEnd.BackgroundStyle.Class = "DateTimeInputBackground";
            this.TimeEnd.CustomFormat = "yyyy-MM-dd HH : mm";
            this.TimeEnd.Format = DevComponents.Editors.eDateTimePickerFormat.Time;
            this.TimeEnd.Location = new System.Drawing.Point(124, 27);
            this.TimeEnd.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
            this.TimeEnd.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
            // 
            // 
            // 
            this.TimeEnd.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.TimeEnd.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.TimeEnd.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.TimeEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.TimeEnd.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
            this.TimeEnd.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.TimeEnd.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.TimeEnd.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.TimeEnd.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.TimeEnd.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.TimeEnd.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.TimeEnd.MonthCalendar.TodayButtonVisible = true;
            this.TimeEnd.Name = "TimeEnd";
            this.TimeEnd.ShowUpDown = true;
            this.TimeEnd.Size = new System.Drawing.Size(53, 20);
            this.TimeEnd.TabIndex = 25;
            this.TimeEnd.Value = new System.DateTime(2000, 1, 19, 21, 56, 0, 0);
            // 
            // DateEnd
            // 
            this.DateEnd.AllowEmptyState = false;
            // 
            // 
            // 
            this.DateEnd.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateEnd.ButtonDropDown.Visible = true;
            this.DateEnd.CustomFormat = "yyyy-MM-dd HH : mm";
            this.DateEnd.Location = new System.Drawing.Point(36, 27);
            this.DateEnd.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
            this.DateEnd.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
            // 
            // 
            // 
            this.DateEnd.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DateEnd.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateEnd.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DateEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateEnd.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
            this.DateEnd.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateEnd.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateEnd.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DateEnd.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DateEnd.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateEnd.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DateEnd.MonthCalendar.TodayButtonVisible = true;
            this.DateEnd.Name = "DateEnd";
            this.DateEnd.Size = new System.Drawing.Size(84, 20);
            this.DateEnd.TabIndex = 24;
            this.DateEnd.Value = new System.DateTime(2000, 1, 19, 21, 56, 0, 0);
            // 
            // BtnFastPeriod
            // 
            this.BtnFastPeriod.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnFastPeriod.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnFastPeriod.Location = new System.Drawing.Point(178, 28);
            this.BtnFastPeriod.Name = "BtnFastPeriod";
            this.BtnFastPeriod.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.BtnFastPeriod.Size = new System.Drawing.Size(13, 18);
            this.BtnFastPeriod.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.Item1day,
            this.Item7days,
            this.Item10days,
            this.Item14days,
            this.Item30days,
            this.Item1dayPrev,
            this.Item7daysPrev,
            this.Item10daysPrev,
            this.Item14daysPrev,
            this.Item30daysPrev});
            this.BtnFastPeriod.TabIndex = 26;
            // 
            // Item1day
            // 
            this.Item1day.ImagePaddingHorizontal = 8;
            this.Item1day.Name = "Item1day";
            this.Item1day.Tag = "1";
            this.Item1day.Text = "Następny dzień";
            this.Item1day.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item7days
            // 
            this.Item7days.ImagePaddingHorizontal = 8;
            this.Item7days.Name = "Item7days";
            this.Item7days.Tag = "7";
            this.Item7days.Text = "Następne 7 dni";
            this.Item7days.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item10days
            // 
            this.Item10days.ImagePaddingHorizontal = 8;
            this.Item10days.Name = "Item10days";
            this.Item10days.Tag = "10";
            this.Item10days.Text = "Następne 10 dni";
            this.Item10days.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item14days
            // 
            this.Item14days.ImagePaddingHorizontal = 8;
            this.Item14days.Name = "Item14days";
            this.Item14days.Tag = "14";
            this.Item14days.Text = "Następne 14 dni";
            this.Item14days.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item30days
            // 
            this.Item30days.ImagePaddingHorizontal = 8;
            this.Item30days.Name = "Item30days";
            this.Item30days.Tag = "30";
            this.Item30days.Text = "Następne 30 dni";
            this.Item30days.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item1dayPrev
            // 
            this.Item1dayPrev.ImagePaddingHorizontal = 8;
            this.Item1dayPrev.Name = "Item1dayPrev";
            this.Item1dayPrev.Tag = "-1";
            this.Item1dayPrev.Text = "Poprzedni dzień";
            this.Item1dayPrev.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item7daysPrev
            // 
            this.Item7daysPrev.ImagePaddingHorizontal = 8;
            this.Item7daysPrev.Name = "Item7daysPrev";
            this.Item7daysPrev.Tag = "-7";
            this.Item7daysPrev.Text = "Poprzedne 7 dni";
            this.Item7daysPrev.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item10daysPrev
            // 
            this.Item10daysPrev.ImagePaddingHorizontal = 8;
            this.Item10daysPrev.Name = "Item10daysPrev";
            this.Item10daysPrev.Tag = "-10";
            this.Item10daysPrev.Text = "Poprzednie 10 dni";
            this.Item10daysPrev.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item14daysPrev
            // 
            this.Item14daysPrev.ImagePaddingHorizontal = 8;
            this.Item14daysPrev.Name = "Item14daysPrev";
            this.Item14daysPrev.Tag = "-14";
            this.Item14daysPrev.Text = "Poprzednie 14 dni";
            this.Item14daysPrev.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // Item30daysPrev
            // 
            this.Item30daysPrev.ImagePaddingHorizontal = 8;
            this.Item30daysPrev.Name = "Item30daysPrev";
            this.Item30daysPrev.Tag = "-30";
            this.Item30daysPrev.Text = "Poprzednie 30 dni";
            this.Item30daysPrev.Click += new System.EventHandler(this.Item1day_Click);
            // 
            // RangeDateTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnFastPeriod);
            this.Controls.Add(this.TimeEnd);
            this.Controls.Add(this.DateEnd);
            this.Controls.Add(this.TimeBegin);
            this.Controls.Add(this.DateBegin);
            this.Controls.Add(this.LabelTo);
            this.Controls.Add(this.LabelFrom);
            this.Name = "RangeDateTime";
            this.Size = new System.Drawing.Size(204, 64);
            ((System.ComponentModel.ISupportInitialize)(this.DateBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateEnd)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// These controls are created and wired in InitializeComponent. The layout methods and the
        /// Begin and End properties read them, so those must run after it.
        /// </summary>
        private System.Windows.Forms.Label LabelTo;
        private System.Windows.Forms.Label LabelFrom;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DateBegin;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput TimeBegin;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput TimeEnd;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DateEnd;
        private DevComponents.DotNetBar.ButtonX BtnFastPeriod;
        private DevComponents.DotNetBar.ButtonItem Item1day;
        private DevComponents.DotNetBar.ButtonItem Item7days;
        private DevComponents.DotNetBar.ButtonItem Item10days;
        private DevComponents.DotNetBar.ButtonItem Item14days;
        private DevComponents.DotNetBar.ButtonItem Item30days;
        private DevComponents.DotNetBar.ButtonItem Item1dayPrev;
        private DevComponents.DotNetBar.ButtonItem Item7daysPrev;
        private DevComponents.DotNetBar.ButtonItem Item10daysPrev;
        private DevComponents.DotNetBar.ButtonItem Item14daysPrev;
        private DevComponents.DotNetBar.ButtonItem Item30daysPrev;
        #endregion

    }
}
