/*
 * Shows a dialog where the user picks the time range for recalculating a parameter's data, with
 * two minute-precision date pickers. The constructor builds the controls, translates the texts,
 * then fills the defaults: from midnight eight days back until now. Clicking OK closes the dialog
 * only if the chosen span is at most 30 days. The Start and Stop properties put the two pickers in
 * order, cut off seconds and return UTC times.
 */
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.Devices
{
    /// <summary>
    /// Klasa okna przliczania wartosci parametru.
    /// </summary>
    public class FRecalcParam : CFBaseForm, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private Label LabelStop;
        private Label LabelStart;
        private Label LabelDesc;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DTStart;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DTStop;
        
        /// <summary>
        /// Konstruktor inicjujacy okno.
        /// </summary>
        public FRecalcParam()
        {
            // This must run first, because Localize and InitContent write to labels and pickers
            // that are created here.
            InitializeComponent();
            Localize();
            InitContent();
        }
        
        /// <summary>
        /// Przetlumaczenie elementow okna.
        /// </summary>
        public void Localize()
        {
            Text = LC.Localizer["Devices.RecalcDataTitle"];
            LabelDesc.Text = LC.Localizer["Devices.LabelDescRecalc"];
            LabelStart.Text = LC.Localizer["Devices.LabelStartRecalc"];
            LabelStop.Text = LC.Localizer["Devices.LabelStopRecalc"];
        }
        
        /// <summary>
        /// Inicjalizacja kontrolek okna.
        /// </summary>
        public bool InitContent()
        {
            DateTime currentDate = DateTime.Now;
            DateTime startDate = currentDate.AddDays(-8);
            
            // The start default drops the time of day. For example, if now is the 10th at 14:37,
            // the start becomes the 2nd at 00:00 and the stop becomes the current time.
            DTStart.Value = new DateTime(startDate.Year,startDate.Month,startDate.Day, 0, 0, 0);
            DTStop.Value = DateTime.Now;

            return true;
        }
        
        /// <summary>
        /// Zamykanie okna przez OK.
        /// </summary>
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // If the check fails, DialogResult is reset to None so that the dialog stays open for
            // correction.
            if (CheckData())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Wykonanie kontroli danych wejsciowych.
        /// </summary>
        private bool CheckData()
        {
            // The check uses the ordered Start and Stop values, so swapped pickers still give a
            // positive span. A span of exactly 30 days passes, while 30 days and one minute fails.
            if ((Stop - Start).TotalDays > 30)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.TimeRecalcError"],
                            LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK,
                            MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Wyznaczenie poczatku zakresu przeliczania.
        /// </summary>
        public DateTime Start
        {
            get 
            {
                // Takes the earlier of the two pickers, so Start never lies after Stop even if the
                // user entered them in reverse order.
                DateTime toConvert = ((DTStart.Value < DTStop.Value) ? DTStart.Value : DTStop.Value);
                // The new value has no Kind set, so ToUniversalTime treats it as local time before
                // converting it.
                DateTime dtSecAns = new DateTime(toConvert.Year, toConvert.Month, toConvert.Day, toConvert.Hour, toConvert.Minute, 0);
                return dtSecAns.ToUniversalTime();
            }
        }

        /// <summary>
        /// Wyznaczenie końca zakresu przeliczania.
        /// </summary>
        public DateTime Stop
        {
            get 
            {
                // Mirrors Start by taking the later picker, with the same truncation to the minute
                // and conversion to UTC.
                DateTime toConvert = ((DTStart.Value < DTStop.Value) ? DTStop.Value : DTStart.Value);
                DateTime dtSecAns = new DateTime(toConvert.Year, toConvert.Month, toConvert.Day, toConvert.Hour, toConvert.Minute, 0);
                return dtSecAns.ToUniversalTime();
            }
        }

        /// <summary>
        /// Czyszczenie zasobow.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inicjalizacja kontrolek okna.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.LabelStop = new System.Windows.Forms.Label();
            this.LabelStart = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.DTStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DTStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            ((System.ComponentModel.ISupportInitialize)(this.DTStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTStop)).BeginInit();
            this.SuspendLayout();
            //
            // okCancelLogo1
            //
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 165);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(330, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            //
            // LabelStop
            //
            this.LabelStop.Location = new System.Drawing.Point(7, 115);
            this.LabelStop.Name = "LabelStop";
            this.LabelStop.Size = new System.Drawing.Size(133, 13);
            this.LabelStop.TabIndex = 5;
            this.LabelStop.Text = "---Koniec przeliczania";
            this.LabelStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // LabelStart
            //
            this.LabelStart.Location = new System.Drawing.Point(7, 84);
            this.LabelStart.Name = "LabelStart";
            this.LabelStart.Size = new System.Drawing.Size(133, 13);
            this.LabelStart.TabIndex = 4;
            this.LabelStart.Text = "---Początek przeliczania";
            this.LabelStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // LabelDesc
            //
            this.LabelDesc.Location = new System.Drawing.Point(18, 4);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(307, 46);
            this.LabelDesc.TabIndex = 3;
            this.LabelDesc.Text = "---Ponowne przeliczenie danych parametru wg. najnowszej kalibracji  w wybranym prz" +
                "edziale czasowym";
            this.LabelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // DTStart
            //
            // 
            // DTStart.BackgroundStyle
            // 
            this.DTStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // DTStart.ButtonDropDown
            // 
            this.DTStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTStart.ButtonDropDown.Visible = true;
            this.DTStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.DTStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DTStart.Location = new System.Drawing.Point(146, 77);
            // 
            // DTStart.MonthCalendar
            // 
            this.DTStart.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.DTStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DTStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStart.MonthCalendar.ClearButtonVisible = true;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemSeparator;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStart.MonthCalendar.DisplayMonth = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.DTStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTStart.MonthCalendar.MarkedDates = new DateTime[0];
            this.DTStart.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.DTStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DTStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DTStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStart.MonthCalendar.TodayButtonVisible = true;
            this.DTStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DTStart.Name = "DTStart";
            this.DTStart.ShowUpDown = true;
            this.DTStart.Size = new System.Drawing.Size(155, 20);
            this.DTStart.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTStart.TabIndex = 0;
            //
            // DTStop
            //
            this.DTStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTStop.ButtonDropDown.Visible = true;
            this.DTStop.CustomFormat = "yyyy-MM-dd HH:mm";
            this.DTStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DTStop.Location = new System.Drawing.Point(146, 108);
            // 
            // DTStop.MonthCalendar
            // 
            this.DTStop.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.DTStop.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTStop.MonthCalendar.BackgroundStyle.Class = "";
            this.DTStop.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStop.MonthCalendar.ClearButtonVisible = true;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemSeparator;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTStop.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStop.MonthCalendar.DisplayMonth = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.DTStop.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTStop.MonthCalendar.MarkedDates = new DateTime[0];
            this.DTStop.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.DTStop.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DTStop.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTStop.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DTStop.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTStop.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTStop.MonthCalendar.TodayButtonVisible = true;
            this.DTStop.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DTStop.Name = "DTStop";
            this.DTStop.ShowUpDown = true;
            this.DTStop.Size = new System.Drawing.Size(155, 20);
            this.DTStop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTStop.TabIndex = 1;
            //
            // FRecalcParam
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 213);
            this.Controls.Add(this.DTStop);
            this.Controls.Add(this.DTStart);
            this.Controls.Add(this.LabelDesc);
            this.Controls.Add(this.LabelStop);
            this.Controls.Add(this.LabelStart);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRecalcParam";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FRecalcParam";
            ((System.ComponentModel.ISupportInitialize)(this.DTStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTStop)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
