/*
 * Dialog that asks for a date range over which one vehicle's data is reprocessed. The constructors
 * build the controls, apply localized texts, set the range to the whole current day and show the
 * vehicle name. The two buttons close the dialog with OK or Cancel, after which the caller reads
 * the public DateFrom and DateTo inputs.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.Editors.DateTimeAdv;

#endregion

namespace Torlafen.CardFiles.Solrinia {
    public class FSolriniaReloadData : Form, ILocalizable {
        #region Fields

        private IContainer components;
        private Label LDateTo;
        private Label LDateFrom;
        /// <summary>
        /// Public so the caller can read the chosen bounds once the dialog closes; the designer
        /// turns off the empty state on both inputs.
        /// </summary>
        public DateTimeInput DateTo;
        public DateTimeInput DateFrom;
        private Label LDate;
        private Label LTitleVeh;
        private Label LNameVeh;
        private ButtonX BtnReloadData;
        private ButtonX BtnCancel;

        #endregion

        #region Constructors and Destructors

        public FSolriniaReloadData() {
            // The controls must exist before Localize and the date defaults write to them.
            InitializeComponent();
            Localize();
            // Replaces the designer's fixed timestamps with the full current day, so at 14:30 the
            // range runs from 00:00:00 to 23:59:59 of that day.
            var today = DateTime.Now;
            DateFrom.Value = new DateTime(today.Year, today.Month, today.Day, 00, 00, 00);
            DateTo.Value = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
        }

        public FSolriniaReloadData(string vehicleName)
            : this() {
            SetContent(vehicleName);
        }

        private void SetContent(string vehicleName) {
            LNameVeh.Text = vehicleName;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region ILocalizable Members

        public void Localize() {
            // Without a localizer the texts set in InitializeComponent stay in place.
            if (LC.Localizer != null) {
                Text = LC.Localizer["CardFiles.ReprocessData"]; //"Przetwórz ponownie dane";
                LTitleVeh.Text = LC.Localizer["Common.LabVehicle"] + ":";
                LDate.Text = LC.Localizer["FleetMgr.LabelDateRange"] + ":";
                LDateFrom.Text = LC.Localizer["Common.LabelFrom"];
                LDateTo.Text = LC.Localizer["Common.LabelTo"];
                BtnReloadData.Text = LC.Localizer["CardFiles.Reprocess"]; //"&Przetwórz";
                BtnCancel.Text = LC.Localizer["Common.Button_Cancel"];
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            LDateTo = new Label();
            LDateFrom = new Label();
            DateTo = new DateTimeInput();
            DateFrom = new DateTimeInput();
            LDate = new Label();
            LTitleVeh = new Label();
            LNameVeh = new Label();
            BtnReloadData = new ButtonX();
            BtnCancel = new ButtonX();
            ((ISupportInitialize)DateTo).BeginInit();
            ((ISupportInitialize)DateFrom).BeginInit();
            SuspendLayout();
            // 
            // LDateTo
            // 
            LDateTo.AutoSize = true;
            LDateTo.Location = new Point(38, 146);
            LDateTo.Name = "LDateTo";
            LDateTo.Size = new Size(22, 13);
            LDateTo.TabIndex = 211;
            LDateTo.Text = "do:";
            // 
            // LDateFrom
            // 
            LDateFrom.AutoSize = true;
            LDateFrom.Location = new Point(38, 120);
            LDateFrom.Name = "LDateFrom";
            LDateFrom.Size = new Size(22, 13);
            LDateFrom.TabIndex = 210;
            LDateFrom.Text = "od:";
            // 
            // DateTo
            // 
            DateTo.AllowEmptyState = false;
            DateTo.BackgroundStyle.BorderBottomWidth = 2;
            DateTo.BackgroundStyle.BorderColor = Color.FromArgb(250, 250, 250);
            DateTo.BackgroundStyle.BorderLeftWidth = 2;
            DateTo.BackgroundStyle.BorderRightWidth = 2;
            DateTo.BackgroundStyle.Class = "DateTimeInputBackground";
            DateTo.BackgroundStyle.CornerType = eCornerType.Square;
            DateTo.ButtonDropDown.Shortcut = eShortcut.AltDown;
            DateTo.ButtonDropDown.Visible = true;
            DateTo.Format = eDateTimePickerFormat.Short;
            DateTo.Location = new Point(71, 143);
            DateTo.LockUpdateChecked = false;
            DateTo.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            DateTo.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            DateTo.MonthCalendar.BackgroundStyle.Class = "";
            DateTo.MonthCalendar.BackgroundStyle.CornerType = eCornerType.Square;
            DateTo.MonthCalendar.ClearButtonVisible = true;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = eColorSchemePart.BarBackground2;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = eColorSchemePart.BarBackground;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = eStyleBorderType.Solid;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = eColorSchemePart.BarDockedBorder;
            DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            DateTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
            DateTo.MonthCalendar.CommandsBackgroundStyle.CornerType = eCornerType.Square;
            DateTo.MonthCalendar.DisplayMonth = new DateTime(2017, 7, 1, 0, 0, 0, 0);
            DateTo.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            DateTo.MonthCalendar.MarkedDates = new DateTime[0];
            DateTo.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            DateTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = eColorSchemePart.PanelBackground;
            DateTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
            DateTo.MonthCalendar.NavigationBackgroundStyle.CornerType = eCornerType.Square;
            DateTo.MonthCalendar.TodayButtonVisible = true;
            DateTo.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            DateTo.Name = "DateTo";
            DateTo.Size = new Size(138, 20);
            DateTo.Style = eDotNetBarStyle.StyleManagerControlled;
            DateTo.TabIndex = 209;
            DateTo.Value = new DateTime(2017, 8, 31, 16, 56, 8, 408);
            // 
            // DateFrom
            // 
            DateFrom.AllowEmptyState = false;
            DateFrom.BackgroundStyle.BorderBottomWidth = 2;
            DateFrom.BackgroundStyle.BorderColor = Color.FromArgb(250, 250, 250);
            DateFrom.BackgroundStyle.BorderLeftWidth = 2;
            DateFrom.BackgroundStyle.BorderRightWidth = 2;
            DateFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            DateFrom.BackgroundStyle.CornerType = eCornerType.Square;
            DateFrom.ButtonDropDown.Shortcut = eShortcut.AltDown;
            DateFrom.ButtonDropDown.Visible = true;
            DateFrom.Format = eDateTimePickerFormat.Short;
            DateFrom.Location = new Point(71, 117);
            DateFrom.LockUpdateChecked = false;
            DateFrom.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            DateFrom.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            DateFrom.MonthCalendar.BackgroundStyle.Class = "";
            DateFrom.MonthCalendar.BackgroundStyle.CornerType = eCornerType.Square;
            DateFrom.MonthCalendar.ClearButtonVisible = true;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = eColorSchemePart.BarBackground2;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = eColorSchemePart.BarBackground;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = eStyleBorderType.Solid;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = eColorSchemePart.BarDockedBorder;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            DateFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            DateFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = eCornerType.Square;
            DateFrom.MonthCalendar.DisplayMonth = new DateTime(2017, 7, 1, 0, 0, 0, 0);
            DateFrom.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            DateFrom.MonthCalendar.MarkedDates = new DateTime[0];
            DateFrom.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = eColorSchemePart.PanelBackground;
            DateFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            DateFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = eCornerType.Square;
            DateFrom.MonthCalendar.TodayButtonVisible = true;
            DateFrom.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            DateFrom.Name = "DateFrom";
            DateFrom.Size = new Size(138, 20);
            DateFrom.Style = eDotNetBarStyle.StyleManagerControlled;
            DateFrom.TabIndex = 208;
            DateFrom.Value = new DateTime(2017, 8, 31, 16, 54, 51, 624);
            // 
            // LDate
            // 
            LDate.AutoSize = true;
            LDate.Location = new Point(12, 91);
            LDate.Name = "LDate";
            LDate.Size = new Size(67, 13);
            LDate.TabIndex = 212;
            LDate.Text = "Data zakres:";
            LDate.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LTitleVeh
            // 
            LTitleVeh.AutoSize = true;
            LTitleVeh.Location = new Point(12, 19);
            LTitleVeh.Name = "LTitleVeh";
            LTitleVeh.Size = new Size(42, 13);
            LTitleVeh.TabIndex = 213;
            LTitleVeh.Text = "Pojazd:";
            LTitleVeh.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LNameVeh
            // 
            LNameVeh.Location = new Point(43, 44);
            LNameVeh.Name = "LNameVeh";
            LNameVeh.Size = new Size(186, 38);
            LNameVeh.TabIndex = 214;
            LNameVeh.Text = "-";
            // 
            // BtnReloadData
            // 
            BtnReloadData.AccessibleRole = AccessibleRole.PushButton;
            BtnReloadData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnReloadData.ColorTable = eButtonColor.OrangeWithBackground;
            BtnReloadData.DialogResult = DialogResult.OK;
            BtnReloadData.Location = new Point(30, 257);
            BtnReloadData.Name = "BtnReloadData";
            BtnReloadData.Size = new Size(75, 23);
            BtnReloadData.Style = eDotNetBarStyle.StyleManagerControlled;
            BtnReloadData.TabIndex = 215;
            BtnReloadData.Text = "&Przetwórz";
            // 
            // BtnCancel
            // 
            BtnCancel.AccessibleRole = AccessibleRole.PushButton;
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(154, 257);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(75, 23);
            BtnCancel.Style = eDotNetBarStyle.StyleManagerControlled;
            BtnCancel.TabIndex = 216;
            BtnCancel.Text = "&Anuluj";
            // 
            // FSolriniaReloadData
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(260, 301);
            Controls.Add(BtnCancel);
            Controls.Add(BtnReloadData);
            Controls.Add(LNameVeh);
            Controls.Add(LTitleVeh);
            Controls.Add(LDate);
            Controls.Add(LDateTo);
            Controls.Add(LDateFrom);
            Controls.Add(DateTo);
            Controls.Add(DateFrom);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FSolriniaReloadData";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Przetwórz ponownie dane";
            ((ISupportInitialize)DateTo).EndInit();
            ((ISupportInitialize)DateFrom).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
