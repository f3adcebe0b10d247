/*
 * Shows one report as a header with the period and a table with one row per driver and vehicle:
 * route length, average speed, the length split into work and weekend parts, and the share of
 * each. The host calls InitContent to build the columns, sets ReportData, then calls SetContent
 * with a SyletecR2ParamsObj to fill the header and add rows. SetContent reads ResultTable from
 * ReportData, so ReportData must be assigned before it runs. ClearContent empties both the header
 * and the table. Localize sets only the header's label text, and the constructors call it right
 * after building the controls.
 */
#region << Using >>

using System.Windows.Forms;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.Reports;
using static Torlafen.Reports.ReportElements;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.LangTools;
using XPTable.Models;
#endregion

namespace Torlafen.UserReports
{
  public class SyletecR2Table : ReportContent, ILocalizable, IFormInitialize
  {
    #region << Components >>

    // Required designer variable.
    private System.ComponentModel.IContainer components;
    private Torlafen.Reports.RepHeader SyletecR2Head;
    private Torlafen.CommonComp.BrwsTableDs TableView;
    #endregion

    #region << Fields >>

    private SyletecR2ParamsObj mParams;
    private SyletecR2DataSet mReportData;
    #endregion

    #region << Main >>
    public SyletecR2Table()
    {
      InitializeComponent();

      // InitContent later raises this to 42, so 32 holds only until the columns are built.
      TableView.ColumnModel.HeaderHeight = 32;
      Header = SyletecR2Head;
      Localize();
    }

    public SyletecR2Table(FBaseDockReport parent)
        : base(parent, ContentType.TrimBoth)
    {
      InitializeComponent();

      TableView.ColumnModel.HeaderHeight = 32;
      Header = SyletecR2Head;
      Localize();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region << Properties >>

    public SyletecR2DataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public SyletecR2ParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.SyletecR2Head = new Torlafen.Reports.RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // SyletecR2Head
      // 
      this.SyletecR2Head.Dock = System.Windows.Forms.DockStyle.Top;
      this.SyletecR2Head.Location = new System.Drawing.Point(0, 29);
      this.SyletecR2Head.MainDescName = "Jednostka";
      this.SyletecR2Head.Name = "SyletecR2Head";
      this.SyletecR2Head.Size = new System.Drawing.Size(563, 70);
      this.SyletecR2Head.TabIndex = 5;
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
      // SyletecR2Table
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(563, 598);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.SyletecR2Head);
      this.DoubleBuffered = true;
      this.Name = "SyletecR2Table";
      this.Text = "SyletecR2Table";
      this.Controls.SetChildIndex(this.SyletecR2Head, 0);
      this.Controls.SetChildIndex(this.TableView, 0);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    #region << Methods >>

    public override bool InitContent()
    {
      BrwsTable = TableView;
      // Each column is bound to a field name of the result rows, so renaming a field in the data
      // set needs the same change here.
      AddColumn(new TextColumn(LC.Localizer["UserReports.ColDriver"], 120), "Worker");
      AddColumn(new TextColumn(LC.Localizer["UserReports.ColRefNo"], 80), "Vehicle");
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRouteLenSum"], 74), "RouteLen", false, "F2").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgSpeed"], 90), "AvgSpeed", "F2").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRLenSumWork"], 90), "RouteLenWork", false, "F2").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRLenSumWEnd"], 90), "RouteLenWEnd", false, "F2").Alignment = ColumnAlignment.Center;
      // P2 shows a fraction as a percent with two decimals, so a value of 0.25 appears as 25.00 %,
      // while the length columns use F2 and show plain numbers.
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRoutePrWork"], 90), "RoutePrWork", false, "P2").Alignment = ColumnAlignment.Center;
      AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColRoutePrWEnd"], 90), "RoutePrWEnd", false, "P2").Alignment = ColumnAlignment.Center;

      ReportElements.SetTableStyle(BrwsTable);
      TableView.ContextMenuStrip = ContextPopMenu;

      // Registers IdVehicle as an index name of the table.
      TableView.IndexNames.Add("IdVehicle");

      ReportTitle = LC.Localizer["UserReports.SYLETEC_R2_Label"];

      // The taller header gives room for the longer localized column titles.
      TableView.ColumnModel.HeaderHeight = 42;
      // Starts from an empty table so no rows from an earlier run stay visible under the new
      // columns.
      ClearContent();
      InitBrwsTableColumnsHints();

      return true; // OK
    }

    public override void Localize()
    {
      // Skips the update when no localizer exists, which lets the constructors call this safely;
      // the designer text then remains the header label.
      if (LC.Localizer != null)
      {
        SyletecR2Head.MainDescName = LC.Localizer["UserReports.HeadLabelPeriod"];
      }
    }

    public override void ClearContent()
    {
      SyletecR2Head.ClearContent();
      TableView.BeginUpdate();
      TableView.TableModel.Rows.Clear();
      TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // The cast throws InvalidCastException when any other parameter type is passed.
      mParams = (SyletecR2ParamsObj)param;
      // ToLocalTime treats a value of Unspecified kind as UTC and leaves a Local value unchanged,
      // so the stored dates are expected in UTC.
      SyletecR2Head.DateFrom = mParams.DateStart.ToLocalTime();
      SyletecR2Head.DateTo = mParams.DateStop.ToLocalTime();
      SyletecR2Head.MainDescName = LC.Localizer["UserReports.HeadLabelPeriod"];
      // Shows the period as two yyyy-MM-dd dates joined by three dashes, using the same local
      // conversion as the date fields.
      SyletecR2Head.MainName = string.Format("{0} --- {1}", mParams.DateStart.ToLocalTime().ToString("yyyy-MM-dd"),
                                              mParams.DateStop.ToLocalTime().ToString("yyyy-MM-dd"));

      // Wrapping the row insert in BeginUpdate and EndUpdate redraws the table once instead of
      // once per row.
      TableView.BeginUpdate();
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
    }
    public override IReportParameters GetParameters(string symbol, object index)
    {

      return base.GetParameters(symbol, index);
    }
    #endregion
  }
}
