namespace Torlafen.ConfigTools {
  partial class FormUserLog {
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
      this.BtnGet = new System.Windows.Forms.Button();
      this.LabelTo = new DevComponents.DotNetBar.LabelX();
      this.LabelFrom = new DevComponents.DotNetBar.LabelX();
      this.DateTimeTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.DateTimeFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.BtnPrint = new System.Windows.Forms.Button();
      this.BtnExportXLS = new System.Windows.Forms.Button();
      this.SaveToExcelDlg = new System.Windows.Forms.SaveFileDialog();
      this.LabelWorkerChoose = new DevComponents.DotNetBar.LabelX();
      this.CBoxWorkers = new Torlafen.CommonComp.ComboWorkers();
      this.Table = new Torlafen.CommonComp.BrwsTable(this.components);
      this.BevelList = new Torlafen.Kernel.BevelLine();
      this.BevelDate = new Torlafen.Kernel.BevelLine();
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Table)).BeginInit();
      this.SuspendLayout();
      // 
      // BtnGet
      // 
      this.BtnGet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnGet.Location = new System.Drawing.Point(714, 29);
      this.BtnGet.Name = "BtnGet";
      this.BtnGet.Size = new System.Drawing.Size(81, 23);
      this.BtnGet.TabIndex = 16;
      this.BtnGet.Text = "Pokaż";
      this.BtnGet.UseVisualStyleBackColor = true;
      this.BtnGet.Click += new System.EventHandler(this.OnBtnGetClick);
      // 
      // LabelTo
      // 
      this.LabelTo.BackgroundStyle.Class = "";
      this.LabelTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTo.Location = new System.Drawing.Point(12, 58);
      this.LabelTo.Name = "LabelTo";
      this.LabelTo.Size = new System.Drawing.Size(33, 19);
      this.LabelTo.TabIndex = 13;
      this.LabelTo.Text = "Do:";
      this.LabelTo.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // LabelFrom
      // 
      this.LabelFrom.BackgroundStyle.Class = "";
      this.LabelFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelFrom.Location = new System.Drawing.Point(12, 30);
      this.LabelFrom.Name = "LabelFrom";
      this.LabelFrom.Size = new System.Drawing.Size(33, 19);
      this.LabelFrom.TabIndex = 12;
      this.LabelFrom.Text = "Od:";
      this.LabelFrom.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // DateTimeTo
      // 
      this.DateTimeTo.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateTimeTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateTimeTo.ButtonDropDown.Visible = true;
      this.DateTimeTo.Location = new System.Drawing.Point(51, 58);
      this.DateTimeTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DateTimeTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DateTimeTo.MonthCalendar.BackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.MonthCalendar.ClearButtonVisible = true;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
      this.DateTimeTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DateTimeTo.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateTimeTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateTimeTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeTo.MonthCalendar.TodayButtonVisible = true;
      this.DateTimeTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateTimeTo.Name = "DateTimeTo";
      this.DateTimeTo.ShowUpDown = true;
      this.DateTimeTo.Size = new System.Drawing.Size(102, 20);
      this.DateTimeTo.TabIndex = 11;
      this.DateTimeTo.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
      // 
      // DateTimeFrom
      // 
      this.DateTimeFrom.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateTimeFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateTimeFrom.ButtonDropDown.Visible = true;
      this.DateTimeFrom.Location = new System.Drawing.Point(51, 29);
      this.DateTimeFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.MonthCalendar.ClearButtonVisible = true;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.MonthCalendar.DisplayMonth = new System.DateTime(2009, 11, 1, 0, 0, 0, 0);
      this.DateTimeFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DateTimeFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateTimeFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateTimeFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTimeFrom.MonthCalendar.TodayButtonVisible = true;
      this.DateTimeFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateTimeFrom.Name = "DateTimeFrom";
      this.DateTimeFrom.ShowUpDown = true;
      this.DateTimeFrom.Size = new System.Drawing.Size(102, 20);
      this.DateTimeFrom.TabIndex = 10;
      this.DateTimeFrom.Value = new System.DateTime(2009, 11, 4, 0, 0, 0, 0);
      // 
      // BtnPrint
      // 
      this.BtnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnPrint.Enabled = false;
      this.BtnPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnPrint.Location = new System.Drawing.Point(801, 29);
      this.BtnPrint.Name = "BtnPrint";
      this.BtnPrint.Size = new System.Drawing.Size(81, 23);
      this.BtnPrint.TabIndex = 18;
      this.BtnPrint.Text = "BtnPrint";
      this.BtnPrint.UseVisualStyleBackColor = true;
      this.BtnPrint.Click += new System.EventHandler(this.OnBtnPrintClick);
      // 
      // BtnExportXLS
      // 
      this.BtnExportXLS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnExportXLS.Enabled = false;
      this.BtnExportXLS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnExportXLS.Location = new System.Drawing.Point(801, 57);
      this.BtnExportXLS.Name = "BtnExportXLS";
      this.BtnExportXLS.Size = new System.Drawing.Size(81, 23);
      this.BtnExportXLS.TabIndex = 19;
      this.BtnExportXLS.Text = "BtnExportXLS";
      this.BtnExportXLS.UseVisualStyleBackColor = true;
      this.BtnExportXLS.Click += new System.EventHandler(this.OnBtnExportClick);
      // 
      // SaveToExcelDlg
      // 
      this.SaveToExcelDlg.DefaultExt = "xls";
      this.SaveToExcelDlg.Filter = "Excel file (*.xls)|*.xls";
      // 
      // LabelWorkerChoose
      // 
      this.LabelWorkerChoose.BackgroundStyle.Class = "";
      this.LabelWorkerChoose.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelWorkerChoose.Location = new System.Drawing.Point(175, 30);
      this.LabelWorkerChoose.Name = "LabelWorkerChoose";
      this.LabelWorkerChoose.Size = new System.Drawing.Size(176, 19);
      this.LabelWorkerChoose.TabIndex = 20;
      this.LabelWorkerChoose.Text = "Wybierz pracownika:";
      // 
      // CBoxWorkers
      // 
      this.CBoxWorkers.DisplayMember = "Text";
      this.CBoxWorkers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBoxWorkers.DropDownHeight = 150;
      this.CBoxWorkers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBoxWorkers.FormattingEnabled = true;
      this.CBoxWorkers.IntegralHeight = false;
      this.CBoxWorkers.ItemHeight = 14;
      this.CBoxWorkers.Location = new System.Drawing.Point(175, 57);
      this.CBoxWorkers.MaxDropDownItems = 25;
      this.CBoxWorkers.Name = "CBoxWorkers";
      this.CBoxWorkers.SelectedID = null;
      this.CBoxWorkers.Size = new System.Drawing.Size(176, 20);
      this.CBoxWorkers.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.CBoxWorkers.TabIndex = 21;
      // 
      // Table
      // 
      this.Table.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.Table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.Table.FullRowSelect = true;
      this.Table.GridLines = XPTable.Models.GridLines.Both;
      this.Table.Location = new System.Drawing.Point(12, 117);
      this.Table.Name = "Table";
      this.Table.NoItemsText = "";
      this.Table.Size = new System.Drawing.Size(870, 412);
      this.Table.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.Table.TabIndex = 17;
      this.Table.Text = "brwsTable1";
      this.Table.DoubleClick += new System.EventHandler(this.OnTableDblClick);
      // 
      // BevelList
      // 
      this.BevelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelList.Angle = 90;
      this.BevelList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelList.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelList.Location = new System.Drawing.Point(12, 88);
      this.BevelList.Name = "BevelList";
      this.BevelList.Size = new System.Drawing.Size(870, 23);
      this.BevelList.TabIndex = 15;
      this.BevelList.Text = "bevelLine2";
      // 
      // BevelDate
      // 
      this.BevelDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelDate.Angle = 90;
      this.BevelDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelDate.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelDate.Location = new System.Drawing.Point(12, 1);
      this.BevelDate.Name = "BevelDate";
      this.BevelDate.Size = new System.Drawing.Size(870, 23);
      this.BevelDate.TabIndex = 14;
      this.BevelDate.Text = "bevelLine1";
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 543);
      this.okCancelLogo1.LogoVisible = true;
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(894, 48);
      this.okCancelLogo1.TabIndex = 9;
      // 
      // FormUserLog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(894, 591);
      this.Controls.Add(this.CBoxWorkers);
      this.Controls.Add(this.LabelWorkerChoose);
      this.Controls.Add(this.BtnExportXLS);
      this.Controls.Add(this.BtnPrint);
      this.Controls.Add(this.Table);
      this.Controls.Add(this.BtnGet);
      this.Controls.Add(this.BevelList);
      this.Controls.Add(this.BevelDate);
      this.Controls.Add(this.LabelTo);
      this.Controls.Add(this.LabelFrom);
      this.Controls.Add(this.DateTimeTo);
      this.Controls.Add(this.DateTimeFrom);
      this.Controls.Add(this.okCancelLogo1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormUserLog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "FormUserLog";
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeTo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateTimeFrom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Table)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private Torlafen.CommonComp.BrwsTable Table;
    private System.Windows.Forms.Button BtnGet;
    private Torlafen.Kernel.BevelLine BevelList;
    private Torlafen.Kernel.BevelLine BevelDate;
    private DevComponents.DotNetBar.LabelX LabelTo;
    private DevComponents.DotNetBar.LabelX LabelFrom;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeTo;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeFrom;
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private System.Windows.Forms.Button BtnPrint;
    private System.Windows.Forms.Button BtnExportXLS;
    private System.Windows.Forms.SaveFileDialog SaveToExcelDlg;
    private DevComponents.DotNetBar.LabelX LabelWorkerChoose;
    private Torlafen.CommonComp.ComboWorkers CBoxWorkers;
  }
}
