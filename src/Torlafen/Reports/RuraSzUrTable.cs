/*
 * Shows one user's runs of one selected report as a table. Columns cover report name, symbol,
 * generation start and time, and the covered period's start, stop and length. `InitContent`
 * defines the columns against data column names and leaves the table empty. `SetContent` fills the
 * header with the dates, the user and the report name, then adds the rows of
 * `ReportData.ResultTable`. The window title is taken from the header text, so it reflects the
 * user and report only after `SetContent`.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;

namespace Torlafen.Reports
{
  public class RuraSzUrTable : ReportContent, ILocalizable, IFormInitialize
  {
    private System.ComponentModel.IContainer components;
    private RuraSzUrParamsObj mParams;
    private RepHeader RuraSzUrHead;
    private CommonComp.BrwsTableDs TableView;

    private RuraSzUrDataSet mReportData;

    public RuraSzUrTable()
    {
      InitializeComponent();
      Header = RuraSzUrHead;
      Localize();
    }

    public RuraSzUrTable(FBaseDockReport parent)
      : base(parent, ContentType.Table)
    {
      InitializeComponent();
      Header = RuraSzUrHead;
      Localize();
    }


    /// <summary>
    /// Клас RuraSzUrDataSet, ссылка на заполненный набор отчетных данных
    /// </summary>
    public RuraSzUrDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public RuraSzUrParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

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
      this.components = new System.ComponentModel.Container();
      this.RuraSzUrHead = new Torlafen.Reports.RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // RuraSzUrHead
      // 
      this.RuraSzUrHead.BackColor = System.Drawing.Color.White;
      this.RuraSzUrHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RuraSzUrHead.Location = new System.Drawing.Point(0, 0);
      this.RuraSzUrHead.MainDescName = "Użytkownik";
      this.RuraSzUrHead.Name = "RuraSzUrHead";
      this.RuraSzUrHead.Size = new System.Drawing.Size(565, 79);
      this.RuraSzUrHead.TabIndex = 5;
      // 
      // TableView
      // 
      this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.TableView.BackSummary = System.Drawing.Color.Beige;
      this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
      this.TableView.FullRowSelect = true;
      this.TableView.GridLines = XPTable.Models.GridLines.Both;
      this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.IndexCol = -1;
      this.TableView.IndexNameCol = null;
      this.TableView.Location = new System.Drawing.Point(0, 79);
      this.TableView.Name = "TableView";
      this.TableView.NoItemsText = "";
      this.TableView.ShowSummary = true;
      this.TableView.Size = new System.Drawing.Size(565, 475);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // RuraSzUrTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(565, 554);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.RuraSzUrHead);
      this.DoubleBuffered = true;
      this.Name = "RuraSzUrTable";
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }

    #region IReportContent Members

    /// <summary>
    /// Функция инициализации содержимого
    /// </summary>
    /// <returns></returns>
    public override bool InitContent()
    {
      // `Header` is set again here, next to `BrwsTable`, for the base class's table handling.
      BrwsTable = TableView;
      Header = RuraSzUrHead;

      // Each column's second argument is its width, and the string after the column names a column
      // that must exist in `RuraSzUrDataSet.ResultTable`.
      AddColumn(new TextColumn(LC.Localizer["Common.ReportName"], 170), "RepName");
      AddColumn(new TextColumn(LC.Localizer["StdReports.RepSymbolLabel"], 80), "RepSymbol");
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColGenStart"], 120), "GenStart", false).Alignment = ColumnAlignment.Center;
      AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColGenTime"], 80), "GenTime", false).Alignment = ColumnAlignment.Center;
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColPeriodStart"], 120), "PeriodStart", false).Alignment = ColumnAlignment.Center;
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColPeriodStop"], 120), "PeriodStop", false).Alignment = ColumnAlignment.Center;
      AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColPeriod"], 100), "Period", false).Alignment = ColumnAlignment.Center;

      TableView.ContextMenuStrip = ContextPopMenu;

      TableView.IndexNames.Add("IdForm");
      ReportElements.SetTableStyle(BrwsTable);
      SetReportTitle();
      // Leaves an empty header and table until `SetContent` supplies data.
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }

    /// <summary>
    /// Загрузка локальных строк ресурса
    /// </summary>
    public override void Localize()
    {
      if (LC.Localizer == null) return;
      RuraSzUrHead.MainDescName = LC.Localizer["Common.LabUser"];
    }

    /// <summary>
    /// Функция очистки содержимого отчета
    /// </summary>
    public override void ClearContent()
    {
      RuraSzUrHead.ClearContent();
      TableView.BeginUpdate();
      TableView.ClearRows();
      TableView.EndUpdate();
    }

    /// <summary>
    /// Заполнение отчета готовыми данными
    /// </summary>
    /// <param name="param">Указатель на параметры отчета</param>
    public override void SetContent(IReportParameters param)
    {
      // Unlike the chart view, this does not check for null: a null or wrongly typed argument
      // throws here.
      mParams = (RuraSzUrParamsObj) param;

      RuraSzUrHead.DateFrom = mParams.DateStart.ToLocalTime();
      RuraSzUrHead.DateTo = mParams.DateStop.ToLocalTime();
      // For example, with user `ABC` and report `X`, this gives "ABC   Raport: X", which
      // `SetReportTitle` then appends to the label.
      RuraSzUrHead.MainName = String.Format("{0}   Raport: {1}", 
        mParams.UserName, mParams.SelReportName);

      TableView.BeginUpdate();
      // `ReportData` must be assigned before this call, and its `ResultTable` already filled.
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
      SetReportTitle();
    }

    public override IReportParameters GetParameters(string symbol, object index)
    {
      return base.GetParameters(symbol, index);
    }
    #endregion
    private void SetReportTitle()
    {
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RURASZ_UR_Label"], RuraSzUrHead.MainName);
    }
  }
}
