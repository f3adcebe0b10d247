namespace Torlafen.Service
{
    partial class FRecalcFuel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.LabelRecalcFrom = new System.Windows.Forms.Label();
            this.ChBoxFullRecalc = new System.Windows.Forms.CheckBox();
            this.DtRecalcFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            ((System.ComponentModel.ISupportInitialize)(this.DtRecalcFrom)).BeginInit();
            this.SuspendLayout();
            //
            // okCancelLogo1
            //
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 101);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(365, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnBtnOkClick);
            //
            // LabelRecalcFrom
            //
            this.LabelRecalcFrom.Location = new System.Drawing.Point(12, 47);
            this.LabelRecalcFrom.Name = "LabelRecalcFrom";
            this.LabelRecalcFrom.Size = new System.Drawing.Size(134, 23);
            this.LabelRecalcFrom.TabIndex = 167;
            this.LabelRecalcFrom.Text = "-Przelicz dane od";
            this.LabelRecalcFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // ChBoxFullRecalc
            //
            this.ChBoxFullRecalc.AutoSize = true;
            this.ChBoxFullRecalc.Location = new System.Drawing.Point(152, 26);
            this.ChBoxFullRecalc.Name = "ChBoxFullRecalc";
            this.ChBoxFullRecalc.Size = new System.Drawing.Size(123, 17);
            this.ChBoxFullRecalc.TabIndex = 169;
            this.ChBoxFullRecalc.Text = "-Przeliczenie całosci";
            this.ChBoxFullRecalc.UseVisualStyleBackColor = true;
            this.ChBoxFullRecalc.CheckedChanged += new System.EventHandler(this.OnFullRecalcChange);
            //
            // DtRecalcFrom
            //
            this.DtRecalcFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            //
            // 
            // 
            this.DtRecalcFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtRecalcFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtRecalcFrom.ButtonDropDown.Visible = true;
            this.DtRecalcFrom.CustomFormat = "yyyy-MM-dd  HH:mm:ss";
            this.DtRecalcFrom.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtRecalcFrom.Location = new System.Drawing.Point(152, 49);
            //
            // 
            // 
            this.DtRecalcFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtRecalcFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtRecalcFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtRecalcFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarTitleBackground2;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CalendarTitleBackground;
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtRecalcFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRecalcFrom.MonthCalendar.TodayButtonVisible = true;
            this.DtRecalcFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtRecalcFrom.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtRecalcFrom.Name = "DtRecalcFrom";
            this.DtRecalcFrom.Size = new System.Drawing.Size(176, 20);
            this.DtRecalcFrom.TabIndex = 170;
            this.DtRecalcFrom.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            //
            // FRecalcFuel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 149);
            this.Controls.Add(this.DtRecalcFrom);
            this.Controls.Add(this.ChBoxFullRecalc);
            this.Controls.Add(this.LabelRecalcFrom);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRecalcFuel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FRecalcFuel";
            ((System.ComponentModel.ISupportInitialize)(this.DtRecalcFrom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private CommonComp.OkCancelLogo okCancelLogo1;
        private System.Windows.Forms.Label LabelRecalcFrom;
        private System.Windows.Forms.CheckBox ChBoxFullRecalc;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtRecalcFrom;
    }
}
