namespace Torlafen.ConfigTools {
    partial class FConfirmCrashLogs {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.DateTimeFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DateTimeTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.LabelFrom = new DevComponents.DotNetBar.LabelX();
            this.LabelTo = new DevComponents.DotNetBar.LabelX();
            this.BtnGet = new System.Windows.Forms.Button();
            this.Table = new Torlafen.CommonComp.BrwsTable(this.components);
            this.BevelList = new Torlafen.Kernel.BevelLine();
            this.BevelDate = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Table)).BeginInit();
            this.SuspendLayout();
            // 
            // DateTimeFrom
            // 
            this.DateTimeFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateTimeFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DateTimeFrom.ButtonDropDown.Visible = true;
            this.DateTimeFrom.Location = new System.Drawing.Point(51, 30);
            this.DateTimeFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DateTimeFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateTimeFrom.MonthCalendar.BackgroundStyle.Class = "";
            this.DateTimeFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeFrom.MonthCalendar.ClearButtonVisible = true;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeFrom.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
            this.DateTimeFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateTimeFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateTimeFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeFrom.MonthCalendar.TodayButtonVisible = true;
            this.DateTimeFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DateTimeFrom.Name = "DateTimeFrom";
            this.DateTimeFrom.ShowUpDown = true;
            this.DateTimeFrom.Size = new System.Drawing.Size(102, 20);
            this.DateTimeFrom.TabIndex = 1;
            this.DateTimeFrom.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
            // 
            // DateTimeTo
            // 
            this.DateTimeTo.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateTimeTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DateTimeTo.ButtonDropDown.Visible = true;
            this.DateTimeTo.Location = new System.Drawing.Point(51, 56);
            this.DateTimeTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DateTimeTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateTimeTo.MonthCalendar.BackgroundStyle.Class = "";
            this.DateTimeTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeTo.MonthCalendar.ClearButtonVisible = true;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground2;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeTo.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
            this.DateTimeTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateTimeTo.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateTimeTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTimeTo.MonthCalendar.TodayButtonVisible = true;
            this.DateTimeTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DateTimeTo.Name = "DateTimeTo";
            this.DateTimeTo.ShowUpDown = true;
            this.DateTimeTo.Size = new System.Drawing.Size(102, 20);
            this.DateTimeTo.TabIndex = 2;
            this.DateTimeTo.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
            // 
            // LabelFrom
            // 
            this.LabelFrom.BackgroundStyle.Class = "";
            this.LabelFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelFrom.Location = new System.Drawing.Point(12, 31);
            this.LabelFrom.Name = "LabelFrom";
            this.LabelFrom.Size = new System.Drawing.Size(33, 19);
            this.LabelFrom.TabIndex = 3;
            this.LabelFrom.Text = "Od:";
            this.LabelFrom.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // LabelTo
            // 
            this.LabelTo.BackgroundStyle.Class = "";
            this.LabelTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelTo.Location = new System.Drawing.Point(12, 56);
            this.LabelTo.Name = "LabelTo";
            this.LabelTo.Size = new System.Drawing.Size(33, 19);
            this.LabelTo.TabIndex = 4;
            this.LabelTo.Text = "Do:";
            this.LabelTo.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // BtnGet
            // 
            this.BtnGet.Location = new System.Drawing.Point(505, 54);
            this.BtnGet.Name = "BtnGet";
            this.BtnGet.Size = new System.Drawing.Size(75, 23);
            this.BtnGet.TabIndex = 7;
            this.BtnGet.Text = "Pokaż";
            this.BtnGet.UseVisualStyleBackColor = true;
            this.BtnGet.Click += new System.EventHandler(this.BtnGet_Click);
            // 
            // Table
            // 
            this.Table.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.Table.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Table.FullRowSelect = true;
            this.Table.GridLines = XPTable.Models.GridLines.Both;
            this.Table.Location = new System.Drawing.Point(12, 118);
            this.Table.Name = "Table";
            this.Table.NoItemsText = "";
            this.Table.Size = new System.Drawing.Size(751, 422);
            this.Table.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.Table.TabIndex = 8;
            this.Table.Text = "brwsTable1";
            // 
            // BevelList
            // 
            this.BevelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelList.Angle = 90;
            this.BevelList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelList.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelList.Location = new System.Drawing.Point(12, 89);
            this.BevelList.Name = "BevelList";
            this.BevelList.Size = new System.Drawing.Size(751, 23);
            this.BevelList.TabIndex = 6;
            this.BevelList.Text = "bevelLine2";
            // 
            // BevelDate
            // 
            this.BevelDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelDate.Angle = 90;
            this.BevelDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelDate.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelDate.Location = new System.Drawing.Point(12, 2);
            this.BevelDate.Name = "BevelDate";
            this.BevelDate.Size = new System.Drawing.Size(751, 23);
            this.BevelDate.TabIndex = 5;
            this.BevelDate.Text = "bevelLine1";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 554);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(775, 48);
            this.okCancelLogo1.TabIndex = 0;
            // 
            // FConfirmCrashLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 602);
            this.Controls.Add(this.Table);
            this.Controls.Add(this.BtnGet);
            this.Controls.Add(this.BevelList);
            this.Controls.Add(this.BevelDate);
            this.Controls.Add(this.LabelTo);
            this.Controls.Add(this.LabelFrom);
            this.Controls.Add(this.DateTimeTo);
            this.Controls.Add(this.DateTimeFrom);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfirmCrashLogs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FConfirmCrashLogs";
            ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Table)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion   
    }
}
