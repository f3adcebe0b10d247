namespace Torlafen.Service
{
    partial class FRecalcEvent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.DtRecalcFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.ChBoxFullRecalc = new System.Windows.Forms.CheckBox();
            this.LabelRecalcFrom = new System.Windows.Forms.Label();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            ((System.ComponentModel.ISupportInitialize)(this.DtRecalcFrom)).BeginInit();
            this.SuspendLayout();
            // 
            // DtRecalcFrom
            // 
            this.DtRecalcFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DtRecalcFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtRecalcFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtRecalcFrom.ButtonDropDown.Visible = true;
            this.DtRecalcFrom.CustomFormat = "yyyy-MM-dd  HH:mm:ss";
            this.DtRecalcFrom.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtRecalcFrom.Location = new System.Drawing.Point(151, 46);
            this.DtRecalcFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtRecalcFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtRecalcFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtRecalcFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.MonthCalendar.TodayButtonVisible = true;
            this.DtRecalcFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtRecalcFrom.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtRecalcFrom.Name = "DtRecalcFrom";
            this.DtRecalcFrom.Size = new System.Drawing.Size(162, 20);
            this.DtRecalcFrom.TabIndex = 174;
            this.DtRecalcFrom.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            // 
            // ChBoxFullRecalc
            // 
            this.ChBoxFullRecalc.AutoSize = true;
            this.ChBoxFullRecalc.Location = new System.Drawing.Point(151, 23);
            this.ChBoxFullRecalc.Name = "ChBoxFullRecalc";
            this.ChBoxFullRecalc.Size = new System.Drawing.Size(123, 17);
            this.ChBoxFullRecalc.TabIndex = 173;
            this.ChBoxFullRecalc.Text = "-Przeliczenie całosci";
            this.ChBoxFullRecalc.UseVisualStyleBackColor = true;
            this.ChBoxFullRecalc.CheckedChanged += new System.EventHandler(this.OnFullRecalcChange);
            // 
            // LabelRecalcFrom
            // 
            this.LabelRecalcFrom.Location = new System.Drawing.Point(11, 44);
            this.LabelRecalcFrom.Name = "LabelRecalcFrom";
            this.LabelRecalcFrom.Size = new System.Drawing.Size(134, 23);
            this.LabelRecalcFrom.TabIndex = 172;
            this.LabelRecalcFrom.Text = "-Przelicz dane od";
            this.LabelRecalcFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 95);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(396, 48);
            this.okCancelLogo1.TabIndex = 171;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnBtnOkClick);
            // 
            // FRecalcEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 143);
            this.Controls.Add(this.DtRecalcFrom);
            this.Controls.Add(this.ChBoxFullRecalc);
            this.Controls.Add(this.LabelRecalcFrom);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRecalcEvent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FRecalcEvent";
            ((System.ComponentModel.ISupportInitialize)(this.DtRecalcFrom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtRecalcFrom;
        private System.Windows.Forms.CheckBox ChBoxFullRecalc;
        private System.Windows.Forms.Label LabelRecalcFrom;
        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    }
}
