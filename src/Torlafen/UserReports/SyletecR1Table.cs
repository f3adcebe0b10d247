/*
 * Shows one day of report results as a header with the date and a grid whose nine columns map to
 * fields of the SyletecR1DataSet result table. The owner sets ReportData, calls InitContent to
 * build the columns and the drill-down menu, and then calls SetContent with a SyletecR1ParamsObj
 * to fill the header and append the rows. GetParameters turns a row's index values into a
 * SyletecR3ParamsObj for the SYLETEC_R3 drill-down. It reuses the date range that SetContent
 * stores, so SetContent must run first.
 */
namespace Torlafen.UserReports
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.DBTools;
  using Torlafen.Reports;
  using Torlafen.CommonComp;
  using Torlafen.Plugins;
  using FentaTo.Log;
  using System.Data.SqlClient;
  using XPTable.Events;
  using XPTable.Models;
  using XPTable.Sorting;

  /// <summary>
  /// Report table view for a single day of driver and vehicle activity. It shows one row per entry
  /// of the result table of SyletecR1DataSet.
  /// </summary>
  public class SyletecR1Table : Torlafen.Reports.ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
  {
    /// <summary>
    /// Supplied by the owner through ReportData; SetContent reads its ResultTable, so it must be
    /// set before that call.
    /// </summary>
    private SyletecR1DataSet mReportData;

    /// <summary>
    /// Stored by SetContent; GetParameters reads its dates, so it stays null until SetContent has
    /// run.
    /// </summary>
    private SyletecR1ParamsObj mParams;
    private RepHeader SyletecR1Head;
    private BrwsTableDs TableView;
    private IContainer components;

    public SyletecR1Table()
    {
      InitializeComponent();
      // InitContent later raises this height to 42.
      TableView.ColumnModel.HeaderHeight = 32;
      Header = SyletecR1Head;
      Localize(); 
    }

    public SyletecR1Table(FBaseDockReport parent) : base(parent, ContentType.Table)
    {
      InitializeComponent();
      TableView.ColumnModel.HeaderHeight = 32;
      Header = SyletecR1Head;
      Localize(); 
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    public SyletecR1DataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public SyletecR1ParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.SyletecR1Head = new Torlafen.Reports.RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // SyletecR1Head
      // 
      this.SyletecR1Head.Dock = System.Windows.Forms.DockStyle.Top;
      this.SyletecR1Head.Location = new System.Drawing.Point(0, 29);
      this.SyletecR1Head.MainDescName = "Jednostka";
      this.SyletecR1Head.Name = "SyletecR1Head";
      this.SyletecR1Head.Size = new System.Drawing.Size(563, 70);
      this.SyletecR1Head.TabIndex = 5;
      // 
      // TableView
      // 
      this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.TableView.BackSummary = System.Drawing.Color.Yellow;
      this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.ForeSummary = System.Drawing.Color.Maroon;
      this.TableView.FullRowSelect = true;
      this.TableView.GridLines = XPTable.Models.GridLines.Both;
      this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.Location = new System.Drawing.Point(0, 99);
      this.TableView.Name = "TableView";
      this.TableView.NoItemsText = "";
      this.TableView.ShowSummary = false;
      this.TableView.Size = new System.Drawing.Size(563, 499);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // SyletecR1Table
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(563, 598);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.SyletecR1Head);
      this.DoubleBuffered = true;
      this.Name = "SyletecR1Table";
      this.Text = "SyletecR1Table";
      this.Controls.SetChildIndex(this.SyletecR1Head, 0);
      this.Controls.SetChildIndex(this.TableView, 0);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }

    public override bool InitContent()
    {
      BrwsTable = TableView;

      // The string after each column is the result-table field shown in it. The start and stop
      // columns format times as HH:mm:ss, and the two double columns use two decimals (F2).
      AddColumn(new TextColumn(LC.Localizer["UserReports.ColDriver"], 120), "Worker");
      AddColumn(new TextColumn(LC.Localizer["UserReports.ColRefNo"], 80), "Vehicle");
      AddColumn(new UTCColumn(LC.Localizer["UserReports.ColStartTime1"], 90), "StartTime", false, "HH:mm:ss").Alignment = ColumnAlignment.Center;
      AddColumn(new UTCColumn(LC.Localizer["UserReports.ColStopTime1"], 90), "StopTime", false, "HH:mm:ss").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRouteLenSum"], 90), "RouteLen", false, "F2").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgSpeed"], 90), "AvgSpeed", "F2").Alignment = ColumnAlignment.Center;
      AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColWorkTimeSum"], 90), "WorkTime", false).Alignment = ColumnAlignment.Center;
      AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColBreakTimeSum"], 90), "BreakTime", false).Alignment = ColumnAlignment.Center;
      AddColumn(new NumberColumn(LC.Localizer["UserReports.ColStopsCnt"], 90), "StopsCnt", false).Alignment = ColumnAlignment.Center;
      ReportElements.SetTableStyle(BrwsTable);
      // Adds the SYLETEC_R3 item to the popup menu; GetParameters answers this symbol.
      AddItemMenu("SYLETEC_R3", true);
      TableView.ContextMenuStrip = this.ContextPopMenu;
      // The IndexNames order sets the list that GetParameters receives for "SYLETEC_R3". Item 0 is
      // cast to int, and items 1 and 2 are cast to string, so reordering these lines breaks that
      // drill-down.
      TableView.IndexNames.Add("IdVehicle");
      TableView.IndexNames.Add("Worker");
      TableView.IndexNames.Add("Vehicle");

      ReportTitle = LC.Localizer["UserReports.SYLETEC_R1_Label"];
      this.TableView.ColumnModel.HeaderHeight = 42;

      // Starts the view empty: the header and all grid rows are cleared before any data is shown.
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }

    public override void Localize()
    {
      // Skips relabelling while no localizer is set, since both constructors call this method.
      if (LC.Localizer != null)
      {
        SyletecR1Head.MainDescName = LC.Localizer["UserReports.HeadLabelDate"];
      }
    }

    public override void ClearContent()
    {
       SyletecR1Head.ClearContent();
       TableView.BeginUpdate();
       TableView.TableModel.Rows.Clear();
       TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // Throws InvalidCastException if another parameter type is passed. Dates are converted with
      // ToLocalTime for display, and MainName shows the start date followed by three spaces and
      // the full weekday name.
      mParams = (SyletecR1ParamsObj)param;
      SyletecR1Head.DateFrom = mParams.DateStart.ToLocalTime();
      SyletecR1Head.DateTo = mParams.DateStop.ToLocalTime();
      SyletecR1Head.MainDescName = LC.Localizer["UserReports.HeadLabelDate"];
      SyletecR1Head.MainName = mParams.DateStart.ToLocalTime().ToString("yyyy-MM-dd   dddd");
      TableView.BeginUpdate();
      // Rows are appended here; this method removes no existing rows, which only ClearContent
      // does.
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
    }

    public override IReportParameters GetParameters(string symbol, object index)
    {
      if (symbol == "SYLETEC_R3")
      {
        // The index must be a list ordered like the IndexNames in InitContent; a wrong element
        // type throws InvalidCastException at the casts below.
        if (!(index is System.Collections.IList))
        {
          throw new ArgumentException("Parameter \"index\" is not a IList type.");
        }
        SyletecR3ParamsObj lParam = new SyletecR3ParamsObj();
        lParam.DateStart = mParams.DateStart;
        lParam.DateStop = mParams.DateStop;
        lParam.MOID = (int)((System.Collections.IList)index)[0];
        lParam.DriverName = (string)((System.Collections.IList)index)[1];
        lParam.VehicleName = (string)((System.Collections.IList)index)[2];
        return lParam;
      }
      else
        return base.GetParameters(symbol, index);
    }
  }
}
