namespace Torlafen.Service
{
    partial class EventAggOptionsCanv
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

        private void InitializeComponent()
        {
            this.ChBoxContinueAggreg = new System.Windows.Forms.CheckBox();
            this.DtStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.TBoxAggregValue = new System.Windows.Forms.TextBox();
            this.LabelAggregEnd = new System.Windows.Forms.Label();
            this.ChBoxAggregActive = new System.Windows.Forms.CheckBox();
            this.LabelAggregStart = new System.Windows.Forms.Label();
            this.LabelAggregValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).BeginInit();
            this.SuspendLayout();
            // 
            // ChBoxContinueAggreg
            // 
            this.ChBoxContinueAggreg.AutoSize = true;
            this.ChBoxContinueAggreg.Location = new System.Drawing.Point(161, 25);
            this.ChBoxContinueAggreg.Name = "ChBoxContinueAggreg";
            this.ChBoxContinueAggreg.Size = new System.Drawing.Size(176, 17);
            this.ChBoxContinueAggreg.TabIndex = 247;
            this.ChBoxContinueAggreg.Text = "Kontynuacja bierzącej agregacji";
            this.ChBoxContinueAggreg.UseVisualStyleBackColor = true;
            this.ChBoxContinueAggreg.Visible = false;
            this.ChBoxContinueAggreg.CheckedChanged += new System.EventHandler(this.OnContinueCheckChanged);
            // 
            // DtStop
            // 
            this.DtStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStop.ButtonDropDown.Visible = true;
            this.DtStop.CustomFormat = "'Do: 'yyyy-MM-dd  HH:mm:ss";
            this.DtStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStop.Location = new System.Drawing.Point(161, 105);
            this.DtStop.LockUpdateChecked = false;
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
            this.DtStop.ShowCheckBox = true;
            this.DtStop.Size = new System.Drawing.Size(273, 20);
            this.DtStop.TabIndex = 250;
            this.DtStop.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            // 
            // DtStart
            // 
            this.DtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStart.ButtonDropDown.Visible = true;
            this.DtStart.CustomFormat = "'Od: 'yyyy-MM-dd  HH:mm:ss";
            this.DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStart.Location = new System.Drawing.Point(161, 76);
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
            this.DtStart.Size = new System.Drawing.Size(273, 20);
            this.DtStart.TabIndex = 249;
            this.DtStart.Value = new System.DateTime(2009, 8, 14, 0, 0, 0, 0);
            // 
            // TBoxAggregValue
            // 
            this.TBoxAggregValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxAggregValue.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxAggregValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxAggregValue.Location = new System.Drawing.Point(161, 48);
            this.TBoxAggregValue.MaxLength = 50;
            this.TBoxAggregValue.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxAggregValue.Name = "TBoxAggregValue";
            this.TBoxAggregValue.ReadOnly = true;
            this.TBoxAggregValue.Size = new System.Drawing.Size(273, 20);
            this.TBoxAggregValue.TabIndex = 248;
            this.TBoxAggregValue.TabStop = false;
            // 
            // LabelAggregEnd
            // 
            this.LabelAggregEnd.Location = new System.Drawing.Point(12, 102);
            this.LabelAggregEnd.Name = "LabelAggregEnd";
            this.LabelAggregEnd.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregEnd.TabIndex = 254;
            this.LabelAggregEnd.Text = "Koniec agregacji";
            this.LabelAggregEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChBoxAggregActive
            // 
            this.ChBoxAggregActive.AutoSize = true;
            this.ChBoxAggregActive.Location = new System.Drawing.Point(161, 131);
            this.ChBoxAggregActive.Name = "ChBoxAggregActive";
            this.ChBoxAggregActive.Size = new System.Drawing.Size(117, 17);
            this.ChBoxAggregActive.TabIndex = 251;
            this.ChBoxAggregActive.Text = "Agregacja aktywna";
            this.ChBoxAggregActive.UseVisualStyleBackColor = true;
            // 
            // LabelAggregStart
            // 
            this.LabelAggregStart.Location = new System.Drawing.Point(12, 73);
            this.LabelAggregStart.Name = "LabelAggregStart";
            this.LabelAggregStart.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregStart.TabIndex = 253;
            this.LabelAggregStart.Text = "Data agregacji";
            this.LabelAggregStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelAggregValue
            // 
            this.LabelAggregValue.Location = new System.Drawing.Point(12, 46);
            this.LabelAggregValue.Name = "LabelAggregValue";
            this.LabelAggregValue.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregValue.TabIndex = 252;
            this.LabelAggregValue.Text = "-Wartość agregowana";
            this.LabelAggregValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EventAggOptionsCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChBoxContinueAggreg);
            this.Controls.Add(this.DtStop);
            this.Controls.Add(this.DtStart);
            this.Controls.Add(this.TBoxAggregValue);
            this.Controls.Add(this.LabelAggregEnd);
            this.Controls.Add(this.ChBoxAggregActive);
            this.Controls.Add(this.LabelAggregStart);
            this.Controls.Add(this.LabelAggregValue);
            this.Name = "EventAggOptionsCanv";
            this.Size = new System.Drawing.Size(536, 164);
            ((System.ComponentModel.ISupportInitialize)(this.DtStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.CheckBox ChBoxContinueAggreg;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStop;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;
        private System.Windows.Forms.TextBox TBoxAggregValue;
        private System.Windows.Forms.Label LabelAggregEnd;
        private System.Windows.Forms.CheckBox ChBoxAggregActive;
        private System.Windows.Forms.Label LabelAggregStart;
        private System.Windows.Forms.Label LabelAggregValue;
    }
}
