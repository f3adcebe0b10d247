/*
 * Shows the stored activity rows of one driver card for a chosen date range, and can export them
 * to CSV. The Generate button checks the input and turns the picked days into UTC bounds.
 * GenerateReport then reads the matching rows inside a transaction, and the result is kept in
 * ReportData. The list view runs in virtual mode, so setting its size makes it pull each visible
 * row from ReportData through RetrieveVirtualItem. The export reads the same ReportData. When
 * ReportData is null after a failed query, both the list and the export do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq; 
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Shared.Communication3;
using FentaTo.Log;
using static FentaTo.Log.Logs;
using WeifenLuo.WinFormsUI.Docking;
using DevComponents.Editors.DateTimeAdv;

namespace Torlafen.Service.Tacho
{
  /// <summary>
  /// Docked window listing a driver card's activity rows for a chosen card and date range, with
  /// export of the same rows to CSV.
  /// </summary>
  public class FRMTachoDriverActivityContent : DockContent, IFormInitialize, ILocalizable
  {
    public System.Windows.Forms.Form ParentForm = null;
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private DevComponents.DotNetBar.Controls.ListViewEx lvDriverActivities;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4; 
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private DevComponents.DotNetBar.ButtonX btnGenerate;
    private DevComponents.DotNetBar.LabelX labelX3;
    private DevComponents.DotNetBar.LabelX labelX2;
    private DevComponents.DotNetBar.LabelX labelX1;
    private DevComponents.DotNetBar.Controls.TextBoxX txtCardNumber;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTo; 
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DateFrom; 
    private DevComponents.DotNetBar.ButtonX btnExportCSV;
    private ColumnHeader columnHeader6;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public FRMTachoDriverActivityContent()
    {
      InitializeComponent();
    }

    #region IFormInitialize Members

    /// <summary>
    /// Reports success without preparing anything. The list starts out empty because ReportData
    /// starts as an empty list.
    /// </summary>
    public bool InitContent()
    {
      return true;
    }
    #endregion

    #region ILocalizable Members

    public void Localize()
    { 
    }
    #endregion

    #region IContentViewer Members

    public void ClearContent()
    { 
    }
    #endregion

    #region Tacho
    /// <summary>
    /// Rows behind the virtual list. It becomes null after a failed query, so every reader checks
    /// for null.
    /// </summary>
    private List<TachoDriverActivity> ReportData = new List<TachoDriverActivity>();

    /// <summary>
    /// Checks run in order: card number, date order, then span. Each failure shows a message and
    /// returns before the list is touched, so results from an earlier run stay on screen.
    /// </summary>
    private void btnGenerate_Click(object sender, EventArgs e)
    {
      // Trimming first means text made only of spaces counts as empty.
      string cardNumber = txtCardNumber.Text.Trim();
      if (String.IsNullOrEmpty(cardNumber))
      {
        MessageBox.Show("Wprowadź numer karty kierowcy", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      // Both bounds are local midnights converted to UTC. DateTo gets one extra day so the chosen
      // end day is fully included.
      DateTime dateFromUTC = DateFrom.Value.Date.ToUniversalTime();
      DateTime dateToUTC = DateTo.Value.Date.AddDays(1).ToUniversalTime();
      // With the extra day, equal From and To dates give a one-day range. This check only fails
      // when From is after To.
      if (dateFromUTC >= dateToUTC)
      {
        MessageBox.Show("Data początkowa nie może być większa od końcowej.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      // The limit counts the end day, so 2019-06-01 to 2019-06-15 gives exactly 15 days and
      // passes. The span is measured in UTC, so a local clock change inside the range shifts it by
      // an hour.
      if (dateToUTC - dateFromUTC > TimeSpan.FromDays(15))
      {
        MessageBox.Show("Maksymalny dopuszczalny przedział czasu to 15 dni.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      // Empty the list before querying, so it stays empty if the query fails and returns null.
      lvDriverActivities.VirtualListSize = 0;
      ReportData = GenerateReport(cardNumber, dateFromUTC, dateToUTC);
      if (ReportData == null) return;
      // A result with no rows leaves the size at zero. Otherwise the list view starts asking for
      // rows 0 to Count-1.
      lvDriverActivities.VirtualListSize= ReportData.Count;
    }
    /// <summary>
    /// Returns the rows ordered by start on success, and an empty list when nothing matches. On any
    /// error it shows a message and returns null, which the caller treats as failure.
    /// </summary>
    private List<TachoDriverActivity> GenerateReport(string cardNumber, DateTime dateFrom, DateTime dateTo)
    {
      // idCard is a BIGINT, so the typed text is reduced to a number first. The raw text is still
      // what is shown.
      long cardNumberNormalized = Torlafen.Kernel.WorkerRfid.NormalizeToNumber(cardNumber);
      SqlStmt stmt = null;
      List < TachoDriverActivity > retVal = new List<TachoDriverActivity>();
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);

        stmt.InitQuery();
        stmt.Append("SELECT [start] ");
        stmt.Append("      ,[stop] ");
        stmt.Append("      ,[idMO] ");
        stmt.Append("      ,[state] ");
        stmt.Append(" FROM [dbo].[TachoCardStatus] ");
        stmt.Append("WHERE idCard = @idCard ");
        // Closed rows are returned when they overlap the range. Open rows (stop NULL) are returned
        // only when they start inside it.
        stmt.Append("  AND ((start <= @dateTo AND stop >= @dateFrom) ");
        // All the comparisons include their bounds. For an end day of 2019-06-15, @dateTo is the
        // local midnight of 2019-06-16 in UTC, so a row starting exactly at that moment is also
        // returned.
        stmt.Append("         OR (start >= @dateFrom AND start <= @dateTo AND stop IS NULL)) ");
        stmt.Append("ORDER BY start; ");
        stmt.AddParameter("@idCard", SqlDbType.BigInt);
        stmt.AddParameter("@dateFrom", SqlDbType.DateTime);
        stmt.AddParameter("@dateTo", SqlDbType.DateTime);
        stmt.PrepareQueryAndBeginTransaction();
        // Values are set by index, in the order the parameters were added above.
        stmt.SetValue(0, cardNumberNormalized);
        stmt.SetValue(1, dateFrom);
        stmt.SetValue(2, dateTo);

        stmt.Execute();

        while (stmt.Read())
        {
          TachoDriverActivity data = new TachoDriverActivity();
          data.DateFrom = stmt.GetDateTime(0);
          System.Data.SqlTypes.SqlDateTime dateTo1 = stmt.GetSqlDateTime(1);
          // A NULL stop means the activity is still open, and DateTo stays null.
          data.DateTo = !dateTo1.IsNull ? dateTo1.Value : new DateTime?();
          data.IdMo = stmt.GetInt32(2);
          // The 8-bit value is cast to the enum without a check. A value with no matching member
          // still casts, and the list then shows it as a plain number.
          data.State = (ETachoWorkState)stmt.GetInt8(3);
          data.CardNumber = cardNumber;
          retVal.Add(data);
        }

        // Close is called again in finally, so it must tolerate repeated calls.
        stmt.Close();
        stmt.Commit();

        return retVal;
      }
      catch (Exception ex)
      {
        // Whichever path runs here, the method returns null, so the list stays empty as the caller
        // left it.
        if (null != stmt)
          stmt.Close();
        // If the rollback also fails, only the rollback error is logged and shown.
        try
        { if (null != stmt) stmt.Rollback(); }
        catch (Exception ex1)
        {
          Logs.Log(Logs.LogLevel.Error, ex1);
          TorlafenMessageBox.Show(ex1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
          return null;
        }
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      finally
      {
        if (null != stmt)
          stmt.Close();
      }
    }

    /// <summary>
    /// Subitems must follow the column order: start, end, duration, vehicle, card, state.
    /// </summary>
    private void lvDriverActivities_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      // ItemIndex maps straight onto ReportData because the virtual size was set to its Count. The
      // check covers a list that was replaced or set to null in the meantime.
      if (ReportData==null || e.ItemIndex>= ReportData.Count)
        return;
      var item = ReportData[e.ItemIndex];
      e.Item = new ListViewItem(item.DateFrom.ToString(TachoDriverActivity.DateTimeFormat));
      e.Item.SubItems.Add(item.DateTo.HasValue ? item.DateTo.Value.ToString(TachoDriverActivity.DateTimeFormat) : "");
      e.Item.SubItems.Add(item.PendingTime.HasValue ? item.PendingTime.Value.ToString() : "");
      e.Item.SubItems.Add(item.IdMo.ToString());       
      e.Item.SubItems.Add(item.CardNumber);
      e.Item.SubItems.Add(item.State.ToString()); 
    }

    /// <summary>
    /// Exports the rows from the last successful Generate, not from the current card and date
    /// fields. If the last query failed, nothing happens and no dialog opens.
    /// </summary>
    private void btnExportCSV_Click(object sender, EventArgs e)
    {
      if (ReportData == null)
        return;
      SaveFileDialog sfd = new SaveFileDialog()
      {
        Filter = "Pliki CSV (*.csv)|*.csv|Wszystkie pliki (*.*)|*.*",
        FilterIndex = 1,
        CheckPathExists = true,
        Title = "Eksportuj dane do pliku CSV"
      };
      if (sfd.ShowDialog() != DialogResult.OK)
        return;
      try
      {
        // One semicolon-separated line per row, with no header row. An empty report writes an
        // empty file.
        File.WriteAllLines(sfd.FileName, ReportData.Select(x => x.ToCSVString()).ToArray());
      }
      catch (Exception ex)
      {
        // Write errors are only shown to the user, while query errors in GenerateReport are also
        // logged.
        Torlafen.Kernel.TorlafenMessageBox.Show(ex.Message, Torlafen.LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
      }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Designer generated code
    /// <summary>
    /// The columns are added as 1, 2, 6, 3, 4, 5, which puts the duration header third to match the
    /// third subitem in RetrieveVirtualItem. VirtualMode together with the RetrieveVirtualItem
    /// handler is what makes the list read from ReportData instead of holding items itself.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.btnExportCSV = new DevComponents.DotNetBar.ButtonX();
      this.btnGenerate = new DevComponents.DotNetBar.ButtonX();
      this.labelX3 = new DevComponents.DotNetBar.LabelX();
      this.labelX2 = new DevComponents.DotNetBar.LabelX();
      this.labelX1 = new DevComponents.DotNetBar.LabelX();
      this.txtCardNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.DateTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.DateFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.lvDriverActivities = new DevComponents.DotNetBar.Controls.ListViewEx();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
      this.panelEx1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DateTo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateFrom)).BeginInit();
      this.panelEx2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
      this.panelEx1.Controls.Add(this.btnExportCSV);
      this.panelEx1.Controls.Add(this.btnGenerate);
      this.panelEx1.Controls.Add(this.labelX3);
      this.panelEx1.Controls.Add(this.labelX2);
      this.panelEx1.Controls.Add(this.labelX1);
      this.panelEx1.Controls.Add(this.txtCardNumber);
      this.panelEx1.Controls.Add(this.DateTo);
      this.panelEx1.Controls.Add(this.DateFrom);
      this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelEx1.Location = new System.Drawing.Point(0, 0);
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Size = new System.Drawing.Size(1203, 57);
      this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      this.panelEx1.TabIndex = 0;
      // 
      // btnExportCSV
      // 
      this.btnExportCSV.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnExportCSV.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
      this.btnExportCSV.Location = new System.Drawing.Point(524, 22);
      this.btnExportCSV.Name = "btnExportCSV";
      this.btnExportCSV.Size = new System.Drawing.Size(113, 23);
      this.btnExportCSV.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.btnExportCSV.TabIndex = 7;
      this.btnExportCSV.Text = "Exportuj do CSV";
      this.btnExportCSV.Click += new System.EventHandler(this.btnExportCSV_Click);
      // 
      // btnGenerate
      // 
      this.btnGenerate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnGenerate.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
      this.btnGenerate.Location = new System.Drawing.Point(419, 22);
      this.btnGenerate.Name = "btnGenerate";
      this.btnGenerate.Size = new System.Drawing.Size(75, 23);
      this.btnGenerate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.btnGenerate.TabIndex = 3;
      this.btnGenerate.Text = "Generuj";
      this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
      // 
      // labelX3
      // 
      this.labelX3.BackgroundStyle.Class = "";
      this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelX3.Location = new System.Drawing.Point(305, 2);
      this.labelX3.Margin = new System.Windows.Forms.Padding(0);
      this.labelX3.Name = "labelX3";
      this.labelX3.Size = new System.Drawing.Size(84, 23);
      this.labelX3.TabIndex = 5;
      this.labelX3.Text = "Data do";
      // 
      // labelX2
      // 
      this.labelX2.BackgroundStyle.Class = "";
      this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelX2.Location = new System.Drawing.Point(191, 2);
      this.labelX2.Margin = new System.Windows.Forms.Padding(0);
      this.labelX2.Name = "labelX2";
      this.labelX2.Size = new System.Drawing.Size(120, 23);
      this.labelX2.TabIndex = 4;
      this.labelX2.Text = "Data od";
      // 
      // labelX1
      // 
      this.labelX1.BackgroundStyle.Class = "";
      this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelX1.Location = new System.Drawing.Point(12, 2);
      this.labelX1.Margin = new System.Windows.Forms.Padding(0);
      this.labelX1.Name = "labelX1";
      this.labelX1.Size = new System.Drawing.Size(155, 23);
      this.labelX1.TabIndex = 6;
      this.labelX1.Text = "Numer karty kierowcy";
      // 
      // txtCardNumber
      // 
      this.txtCardNumber.Border.Class = "TextBoxBorder";
      this.txtCardNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.txtCardNumber.Location = new System.Drawing.Point(12, 25);
      this.txtCardNumber.Margin = new System.Windows.Forms.Padding(0);
      this.txtCardNumber.Name = "txtCardNumber";
      this.txtCardNumber.Size = new System.Drawing.Size(155, 20);
      this.txtCardNumber.TabIndex = 0;
      // 
      // DateTo
      // 
      this.DateTo.AllowEmptyState = false;
      this.DateTo.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateTo.ButtonDropDown.Visible = true;
      this.DateTo.Location = new System.Drawing.Point(305, 25);
      this.DateTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DateTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DateTo.MonthCalendar.BackgroundStyle.Class = "";
      this.DateTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTo.MonthCalendar.ClearButtonVisible = true;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTo.MonthCalendar.DisplayMonth = new System.DateTime(2019, 6, 1, 0, 0, 0, 0);
      this.DateTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DateTo.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DateTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateTo.MonthCalendar.TodayButtonVisible = true;
      this.DateTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateTo.Name = "DateTo";
      this.DateTo.Size = new System.Drawing.Size(90, 20);
      this.DateTo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.DateTo.TabIndex = 2;
      // 
      // DateFrom
      // 
      this.DateFrom.AllowEmptyState = false;
      this.DateFrom.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DateFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DateFrom.ButtonDropDown.Visible = true;
      this.DateFrom.Location = new System.Drawing.Point(191, 25);
      this.DateFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DateFrom.MonthCalendar.BackgroundStyle.Class = "";
      this.DateFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DateFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateFrom.MonthCalendar.DisplayMonth = new System.DateTime(2019, 6, 1, 0, 0, 0, 0);
      this.DateFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DateFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DateFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DateFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DateFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DateFrom.Name = "DateFrom";
      this.DateFrom.Size = new System.Drawing.Size(90, 20);
      this.DateFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.DateFrom.TabIndex = 1;
      // 
      // panelEx2
      // 
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx2.Controls.Add(this.lvDriverActivities);
      this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx2.Location = new System.Drawing.Point(0, 57);
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Size = new System.Drawing.Size(1203, 576);
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      this.panelEx2.TabIndex = 1;
      this.panelEx2.Text = "panelEx2";
      // 
      // lvDriverActivities
      // 
      this.lvDriverActivities.Border.Class = "ListViewBorder";
      this.lvDriverActivities.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.lvDriverActivities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
      this.lvDriverActivities.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvDriverActivities.FullRowSelect = true;
      this.lvDriverActivities.GridLines = true;
      this.lvDriverActivities.Location = new System.Drawing.Point(0, 0);
      this.lvDriverActivities.MultiSelect = false;
      this.lvDriverActivities.Name = "lvDriverActivities";
      this.lvDriverActivities.ShowGroups = false;
      this.lvDriverActivities.Size = new System.Drawing.Size(1203, 576);
      this.lvDriverActivities.TabIndex = 0;
      this.lvDriverActivities.UseCompatibleStateImageBehavior = false;
      this.lvDriverActivities.View = System.Windows.Forms.View.Details;
      this.lvDriverActivities.VirtualMode = true;
      this.lvDriverActivities.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvDriverActivities_RetrieveVirtualItem);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Data początkowa";
      this.columnHeader1.Width = 120;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Data końcowa";
      this.columnHeader2.Width = 120;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Id pojazdu";
      this.columnHeader3.Width = 100;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Nr karty kierowcy";
      this.columnHeader4.Width = 140;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Czynność kierowcy";
      this.columnHeader5.Width = 120;
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "Czas trwania";
      this.columnHeader6.Width = 100;
      //
      // FRMTachoDriverActivityContent
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1203, 633);
      this.Controls.Add(this.panelEx2);
      this.Controls.Add(this.panelEx1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "FRMTachoDriverActivityContent";
      this.Text = "FRMTachoDriverActivityContent";
      this.panelEx1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.DateTo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DateFrom)).EndInit();
      this.panelEx2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
