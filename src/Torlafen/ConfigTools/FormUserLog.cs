/*
 * Shows a report of user logins for a date range, in one of two modes: one row per user with
 * totals when idWorker is -1, or one row per session for a single worker. InitContent must run
 * first. It builds the table columns, sets the default dates, selects "all" workers, builds the
 * print schema and attaches the button-cell handler. SetContent reads a BaseUserLog, fills the
 * grid with data rows plus a sum footer, and enables print and export. FillPrintTable rebuilds the
 * same figures into mPrintTable for printing or Excel export. Double-clicking an aggregated row,
 * or pressing its button, reloads the same period for that one user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.ResData;

namespace Torlafen.ConfigTools {
  /// <summary>
  /// Przeglądarka raportu logowań użytkowników
  /// </summary>
  public partial class FormUserLog : Form, IFormPlugin, ILocalizable, IFormInitialize, IContentNotify {
    private FormInfo mFormInfo = null; //informacje o formularzu
    /// <summary>
    /// Report currently shown; null when nothing is loaded or the last read failed, and the print,
    /// export and drill-down handlers return early in that case. Each SetContent disposes and
    /// replaces it.
    /// </summary>
    private BaseUserLog mCurrentLogs = null;  //aktualnie pokazywany raport
    /// <summary>
    /// Built once by CreatePrintTableColumns during Initialize; FillPrintTable clears and refills
    /// this same instance on every print or export.
    /// </summary>
    private DataTable mPrintTable = null; //tabela do wydruku

    /// <summary>
    /// Informacje o formularzu
    /// </summary>
    public FormInfo Info {
      get {
        return mFormInfo;
      }
      set {
        mFormInfo = value;
      }
    }
    /// <summary>
    /// Ikona obsłgująca formularz
    /// </summary>
    public System.Drawing.Icon FormIcon {
      get {
        return this.Icon;
      }
    }
    /// <summary>
    /// Obrazy na formularzu.
    /// Metoda służy wewnętrznie.
    /// </summary>
    public Dictionary<EFormImage, System.Drawing.Image> FormImages {
      get {
        // No form images are supplied.
        return null;
      }
    }
    /// <summary>
    /// Konstruktor
    /// </summary>
    public FormUserLog() {
      // InitializeComponent must come first because Localize writes into the controls it creates.
      InitializeComponent();
      this.Localize();
    }
    /// <summary>
    /// Lokalizacja formularza
    /// </summary>
    public void Localize() {
      // Without a localizer the designer texts stay in place.
      if (LC.Localizer != null) {
        this.Text = LC.Localizer["ConfigTools.UserLogTitle"];
        LabelFrom.Text = LC.Localizer["Common.LabelFrom"];
        LabelTo.Text = LC.Localizer["Common.LabelTo"];
        BevelDate.Text = LC.Localizer["ConfigTools.UserLogBevelDate"];
        BevelList.Text = LC.Localizer["ConfigTools.UserLogBevelList"];
        BtnGet.Text = LC.Localizer["Common.Button_Search"];
        BtnPrint.Text = LC.Localizer["Common.Button_Print"];
        BtnPrint.Image = Properties.Resources.Printer16;
        BtnExportXLS.Text = LC.Localizer["Common.Button_Export"];
        BtnExportXLS.Image = Properties.Resources.ExcelExport16;
        SaveToExcelDlg.Title = LC.Localizer["ConfigTools.SaveDialogTitle"];
      }
    }
    /// <summary>
    /// Inicjalizacja formularza. Powinno zostać przeprowadzone przed
    /// pierwszym użyciem kontrolki.
    /// </summary>
    public bool InitContent() {
      // Columns, default dates and the print schema are built here, and drill-down through the row
      // button only works after this handler is attached.
      this.Initialize();
      Table.TableModel.RowHeight = 20;
      Table.CellButtonClicked += new XPTable.Events.CellButtonEventHandler(Table_CellButtonClicked);
      return true;
    }
    /// <summary>
    /// Jakie akcje były robione
    /// </summary>
    public event ContentNotifyHandler OnContentNotify;
    /// <summary>
    /// Indeks aktualnie wybranego elementu (-1, jeśli nie ma)
    /// </summary>
    public int ActIndex {
      get {
        // The form exposes no selected index; the setter is unsupported.
        return -1;
      }
      set {
        throw new NotSupportedException();
      }
    }
    /// <summary>
    /// Stan aktualnie wybranego elementu
    /// </summary>
    public ContentNotifyArgs ActState {
      get {
        throw new NotSupportedException();
      }
    }
    /// <summary>
    /// Wypełnienie przeglądarki
    /// </summary>
    /// <param name="start">Data początkowa raportu</param>
    /// <param name="stop">Data końcowa raportu</param>
    /// <param name="idWorker">Id pracownika, którego dotyczy raport (-1 - wszyscy)</param>
    public void SetContent(DateTime start, DateTime stop, int idWorker) {
      // Listeners get Starting before the read and Done after it, on both the success and the
      // failure path.
      if (OnContentNotify != null) {
        OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Starting));
      }
      // The previous report is disposed before a new one replaces it.
      if (mCurrentLogs != null) { //wyczyszczenie tabeli
        mCurrentLogs.Dispose();
      }
      mCurrentLogs = new BaseUserLog();
      if (mCurrentLogs.ReadData(start, stop, idWorker)) {
        TimeSpan sum = TimeSpan.Zero;
        int logCnt = 0;
        this.Table.TableModel.Clear();
        foreach (DataRow row in mCurrentLogs.DataTable.Rows) {
          string stop1 = "";
          string time = "";
          string appVer = "";
          int idUser = 0;
          // Defaults to 1 so each single-session row shows a count of 1; aggregated rows overwrite
          // it with loginCnt.
          int cnt = 1;
          // Single-worker mode with a logout: duration is logout minus login, e.g. 08:00:00 to
          // 17:30:15 gives 09:30:15. Casting TotalHours to long lets hours pass 24, e.g. 26:05:00.
          // Sessions without a logout keep stop, time and version empty and add nothing to sum or
          // logCnt.
          if (!DBNull.Value.Equals(row["logout"]) && (idWorker > 0)) {
            stop1 = row["Logout"].ToString();
            DateTime start1 = (DateTime)row["login"];
            TimeSpan dur = (DateTime)row["logout"] - start1;
            time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)dur.TotalHours, dur.Minutes, dur.Seconds);
            if (!DBNull.Value.Equals(row["bradeZaVersion"])) {
              appVer = (string)row["bradeZaVersion"];
            }
            sum += dur;
            logCnt++;
          } else if (idWorker == -1) {
            stop1 = row["logout"].ToString();
            logCnt += cnt = (int)row["loginCnt"];
            TimeSpan dur = TimeSpan.FromSeconds((int)row["LoginTime"]);
            time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)dur.TotalHours, dur.Minutes, dur.Seconds);
            appVer = GetAppVersionFromVersions(row);
            sum += dur;
            idUser = (int)row["idUser"];
          }
          // Cell order must match the columns added in Initialize. App type stays empty in
          // aggregated mode, and only aggregated rows get the "..." button cell.
          var cells = new List<XPTable.Models.Cell>();
          cells.Add(new XPTable.Models.Cell(row["worker"]));
          cells.Add(new XPTable.Models.Cell(row["ownerName"].ToString()));
          cells.Add(new XPTable.Models.Cell(cnt.ToString()));
          cells.Add(new XPTable.Models.Cell(row["login"].ToString()));
          cells.Add(new XPTable.Models.Cell(stop1));
          cells.Add(new XPTable.Models.Cell(time));
          cells.Add(new XPTable.Models.Cell(appVer));
          cells.Add(new XPTable.Models.Cell((idWorker == -1) ? "" : GetAppTypeStringFromValue((byte)row["appType"])));
          if (idWorker == -1) {
            cells.Add(new XPTable.Models.Cell("..."));
          }
          XPTable.Models.Row r = new XPTable.Models.Row(cells.ToArray());
          // Only aggregated rows get the user id as Tag. The drill-down handlers act only on an
          // int Tag, so session rows and the footer are ignored.
          if (idUser > 0) {
            r.Tag = idUser;
          }
          r.Editable = false;
          Table.AddRow(r);
        }
        // The footer is added only when data rows exist. It fills the first six columns with the
        // label, the total count and the summed time, and it has no Tag.
        if (mCurrentLogs.DataTable.Rows.Count > 0) {
          string time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)sum.TotalHours, sum.Minutes, sum.Seconds);
          XPTable.Models.Row footer = new XPTable.Models.Row(new XPTable.Models.Cell[] {
             new XPTable.Models.Cell(LC.Localizer["StdReports.RepSumLabel"]),
             new XPTable.Models.Cell(""),
             new XPTable.Models.Cell(logCnt),
             new XPTable.Models.Cell(""),
             new XPTable.Models.Cell(""),
             new XPTable.Models.Cell(time)
          });
          Table.AddRow(footer);
        }
        // Printing and export are enabled after any successful read, even one that returned no
        // rows.
        BtnExportXLS.Enabled = true;
        BtnPrint.Enabled = true;
      } else {
        // On a failed read the report is dropped so the handlers guarded by mCurrentLogs do
        // nothing.
        BtnExportXLS.Enabled = false;
        BtnPrint.Enabled = false;
        mCurrentLogs.Dispose();
        mCurrentLogs = null;
      }
      if (OnContentNotify != null) {
        OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Done));
      }
    }
    /// <summary>
    /// More than one distinct version gives a count text, e.g. 3 gives "ilość wersji: 3". Exactly
    /// one non-null version gives that version; zero or a null version gives an empty string.
    /// </summary>
    private string GetAppVersionFromVersions(DataRow row) {
      string appVer = "";
      int cnt = (int)row["DiffrentVersionsCount"];
      if (cnt > 1) {
        appVer = string.Format("ilość wersji: {0}", cnt);
      } 
      if (cnt == 1
          && !DBNull.Value.Equals(row["TopOneVersion"])) {
        appVer = (string)row["TopOneVersion"];
      }
      return appVer;
    }
    /// <summary>
    /// Inicjalizacja tabeli i innych elementów
    /// </summary>
    private void Initialize() {
      // Nine columns, widths in pixels; SetContent builds its cells in this same order.
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LogUser"], 140));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LogOrgUnit"], 135));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LogCnt"], 80));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LoginDate"], 130));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LogoutDate"], 130));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LoginTime"], 100));
      Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.AppVersion"], 100));
      Table.AddColumn(new XPTable.Models.TextColumn("Typ aplikacji", 100));
      Table.AddColumn(new XPTable.Models.ButtonColumn("", 24));
      
      // Default range is the whole previous month. In any day of March, To is first set to 1 March
      // 00:00:00 and From becomes 1 February. To is then moved back one second to the last second
      // of February.
      DateTime now = DateTime.Now;
      DateTimeTo.Value = new DateTime(now.Date.Year, now.Date.Month, 1);
      DateTime prev = DateTimeTo.Value.AddMonths(-1);
      // From must be derived before To loses its second; otherwise AddMonths would start from the
      // previous month's last day.
      DateTimeFrom.Value = prev.Date;
      DateTimeTo.Value = DateTimeTo.Value.AddSeconds(-1.0);
      CBoxWorkers.RefreshCombo(true, false);
      //-1 - tryb wszyscy
      CBoxWorkers.SelectedID = -1;
      CreatePrintTableColumns();
    }
    /// <summary>
    /// Wypełnienie nagłówka dla raportu
    /// </summary>
    public MSRepViewHeader FillPrintHeader() {
      // Returns null when no report is loaded; both print handlers check this before calling.
      if (mCurrentLogs == null) { return null;  }
      MSRepViewHeader head = new MSRepViewHeader();
      head.FillMembers();
      head.Landscape = false;
      head.RepSymbol = "UserLog"; //symbol raportu w DocExport
      // The period comes from the loaded report, not from the date pickers, so a drill-down report
      // prints its own period.
      head.RepParamsLine1 = string.Format("Okres raportu {0} - {1}", mCurrentLogs.Start.ToString(), mCurrentLogs.Stop.ToString());
      head.RepParamsLine2 = "";
      return head;
    }
    /// <summary>
    /// Utworzenie schematu tabeli do wydruku
    /// </summary>
    private void CreatePrintTableColumns() {
      // Six string columns only, so printed and exported output leaves out app version and app
      // type.
      mPrintTable = new DataTable("PrintTable");
      AddColumn(mPrintTable, "LogUser", Type.GetType("System.String"));
      AddColumn(mPrintTable, "LogOrgUnit", Type.GetType("System.String"));
      AddColumn(mPrintTable, "LogCnt", Type.GetType("System.String"));
      AddColumn(mPrintTable, "LoginDate", Type.GetType("System.String"));
      AddColumn(mPrintTable, "LogoutDate", Type.GetType("System.String"));
      AddColumn(mPrintTable, "LoginTime", Type.GetType("System.String"));
    }
    /// <summary>
    /// Dodanie pojedynczej kolumny
    /// </summary>
    public DataColumn AddColumn(DataTable dt, string name, Type typ) {
      DataColumn col = new DataColumn(name, typ);
      dt.Columns.Add(col);
      return col;
    }
    /// <summary>
    /// Wypełnienie tabeli do wydruku danymi
    /// </summary>
    /// <returns>Wypełniona tabela do wydruku</returns>
    private DataTable FillPrintTable() {
      // Cleared first so repeated prints or exports do not pile up rows.
      mPrintTable.Rows.Clear();

      TimeSpan sum = TimeSpan.Zero;
      int logCnt = 0;
      foreach (DataRow row in mCurrentLogs.DataTable.Rows) {
        string stop = "";
        string time = "";
        int cnt = 1;
        // Same branching as SetContent, but the mode comes from the worker the report was read
        // for, not from the combo box. Totals are recomputed here separately.
        if (!DBNull.Value.Equals(row["logout"]) && mCurrentLogs.IdWorker > 0) {
          stop = row["logout"].ToString();
          DateTime start = (DateTime)row["login"];
          TimeSpan dur = (DateTime)row["logout"] - start;
          time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)dur.TotalHours, dur.Minutes, dur.Seconds);
          sum += dur;
          logCnt++;
        } else if (mCurrentLogs.IdWorker == -1) {
          stop = row["logout"].ToString();
          logCnt += cnt = (int)row["loginCnt"];
          TimeSpan dur = TimeSpan.FromSeconds((int)row["LoginTime"]);
          time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)dur.TotalHours, dur.Minutes, dur.Seconds);
          sum += dur;
        }
        DataRow row1 = mPrintTable.NewRow();
        row1["LogUser"] = row["worker"];
        row1["LoginDate"] = row["login"].ToString();
        row1["LogoutDate"] = stop;
        row1["LoginTime"] = time;
        row1["LogOrgUnit"] = row["ownerName"].ToString();
        row1["LogCnt"] = cnt.ToString();
        mPrintTable.Rows.Add(row1);
      }
      // Sum footer with the same rule as the on-screen table: only when data rows exist.
      if (mCurrentLogs.DataTable.Rows.Count > 0) {
        string time = string.Format("{0:D02}:{1:D02}:{2:D02}", (long)sum.TotalHours, sum.Minutes, sum.Seconds);
        DataRow footerRow = mPrintTable.NewRow();
        footerRow["LogUser"] = LC.Localizer["StdReports.RepSumLabel"];
        footerRow["LoginDate"] = "";
        footerRow["LogoutDate"] = "";
        footerRow["LoginTime"] = time;
        footerRow["LogOrgUnit"] = "";
        footerRow["LogCnt"] = logCnt.ToString();
        mPrintTable.Rows.Add(footerRow);
      }
      return mPrintTable;
    }

    private string GetAppTypeStringFromValue(int value) {
      // Unmapped codes give an empty label.
      switch (value) {
        case 3: { return "Mobilna"; }
        case 4: { return "Web"; }
        case 1: { return "Desktop"; }
        default: { return ""; }
      }
    }
    /* **************** HANDLERY *************** */

    private void OnBtnGetClick(object sender, EventArgs e) {
      // A reversed range shows an error and reads nothing.
      if (DateTimeFrom.Value > DateTimeTo.Value) {
        TorlafenMessageBox.Show(LC.Localizer["ConfigTools.UserLogDatesFail"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      WorkerCacheObj worker = CBoxWorkers.SelectedWorker;
      // Without a selected worker nothing is read.
      if (worker == null) {
        TorlafenMessageBox.Show(LC.Localizer["ConfigTools.WorkerFail"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      SetContent(DateTimeFrom.Value, DateTimeTo.Value, worker.Index);
    }
    private void OnBtnPrintClick(object sender, EventArgs e) {
      if (mCurrentLogs == null) { return; }
      MSRepViewHeader head = FillPrintHeader();
      PrintByMSRepView printer = new PrintByMSRepView();
      // The print table is refilled from the current report on every print.
      printer.Print(FillPrintTable(), head);
    }
    private void OnBtnExportClick(object sender, EventArgs e) {
      if (mCurrentLogs == null) { return; }
      // Export runs only after the save dialog is confirmed, into the file chosen there.
      if (SaveToExcelDlg.ShowDialog() == DialogResult.OK) {
        MSRepViewHeader head = FillPrintHeader();
        ExportByMSRepView export = new ExportByMSRepView();
        export.Export(FillPrintTable(), ExportType.Excel, SaveToExcelDlg.FileName, head);
      }
    }
    //pokazuje zalogowania danego użytkownika
    private void OnTableDblClick(object sender, EventArgs e) {
      if (mCurrentLogs == null) { return; }
      // Requires exactly one selected row.
      if (Table.SelectedItems.Length != 1) { return; }
      XPTable.Models.Row row = Table.SelectedItems[0];
      // Reloads the same period for the user stored on an aggregated row.
      if (row.Tag != null && row.Tag is int) {
        int idUser = (int)row.Tag;
        //Zalogowania pojedynczego użytkownika
        SetContent(mCurrentLogs.Start, mCurrentLogs.Stop, idUser);
      }
    }

    /// <summary>
    /// Row button counterpart of the double-click drill-down; the clicked cell's row supplies the
    /// user id.
    /// </summary>
    void Table_CellButtonClicked(object sender, XPTable.Events.CellButtonEventArgs e) {
      if (mCurrentLogs == null) { return; }
      XPTable.Models.Row row = e.Cell.Row;
      if (row.Tag != null && row.Tag is int) {
        int idUser = (int)row.Tag;
        //Zalogowania pojedynczego użytkownika
        SetContent(mCurrentLogs.Start, mCurrentLogs.Stop, idUser);
      }
    }
  }
}
