/*
 * Shows per-user report statistics in a table under a header that carries the date range and a
 * user caption. The constructors build the header and table and localize the header caption.
 * InitContent then hands the table to the base report, defines five columns, two drill-down menu
 * items and the row index names, and clears the view. SetContent copies the parameter dates into
 * the header and fills rows from ReportData.ResultTable, so ReportData must be assigned first.
 * GetParameters turns a selected row's index values into parameter objects for the two drill-down
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Renderers;

namespace Torlafen.Reports
{
  public class RuraUTable: ReportContent, ILocalizable, IFormInitialize
  {
    private System.ComponentModel.IContainer components;
    private RuraUParamsObj mParams;
    private RepHeader RuraUHead;
    private Torlafen.CommonComp.BrwsTableDs TableView;
    /// <summary>
    /// Result set that SetContent reads without a null check, so it must be assigned through
    /// ReportData before SetContent runs.
    /// </summary>
    private RuraUDataSet   mReportData;

// ==============================================================================
    public RuraUTable() : base()
    {
      InitializeComponent();
      // RuraUHead is null until InitializeComponent creates it, so Header can only be set after
      // that call.
      this.Header = RuraUHead;
      // Replaces the caption that InitializeComponent set with the localized user label, when a
      // localizer exists.
      Localize();
    }
// ==============================================================================
    public RuraUTable(FBaseDockReport parent) : 
      base(parent, ContentType.Table)
    {
      InitializeComponent();
      this.Header = RuraUHead;
      Localize();
    }
// ==============================================================================
    public RuraUDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }
// ==============================================================================
    public RuraUParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }
// ==============================================================================
    // Clean up any resources being used.
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
        components.Dispose();
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.RuraUHead = new Torlafen.Reports.RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // RuraUHead
      // 
      this.RuraUHead.BackColor = System.Drawing.Color.White;
      this.RuraUHead.Dock = DockStyle.Top;
      this.RuraUHead.Location = new System.Drawing.Point(0, 0);
      this.RuraUHead.MainDescName = "Użytkownik";
      this.RuraUHead.Name = "RuraUHead";
      this.RuraUHead.Size = new System.Drawing.Size(564, 79);
      this.RuraUHead.TabIndex = 5;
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
      this.TableView.Size = new System.Drawing.Size(564, 475);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // RuraUTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(564, 554);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.RuraUHead);
      this.DoubleBuffered = true;
      this.Name = "RuraUTable";
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

// ==============================================================================
    public override bool InitContent()
    {
      this.BrwsTable = TableView;
      Header = RuraUHead;
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColUserName"], 90), "UserName");
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColWorkerName"], 180), "WorkerName");
      AddColumn(new NumberColumn(LC.Localizer["StdReports.ColGenCnt"], 80), "GenCnt", true).Alignment = ColumnAlignment.Right;
      AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColAvgGenTime"], 100), "AvgGenTime").Alignment = ColumnAlignment.Right;
      AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColMaxGenTime"], 100), "MaxGenTime").Alignment = ColumnAlignment.Right;
      // These symbols must match the ones GetParameters checks, or the call falls through to the
      // base class.
      AddItemMenu("RURASZ_U", true);
      AddItemMenu("RURASZ_UR", false);
      this.TableView.ContextMenuStrip = this.ContextPopMenu;
      // The order here, an id followed by two names, matches the casts in GetParameters: element 0
      // to int and elements 1 and 2 to string.
      TableView.IndexNames.Add("idDBUser");
      TableView.IndexNames.Add("WorkerName");
      TableView.IndexNames.Add("UserName");
      ReportElements.SetTableStyle(BrwsTable);
      ReportTitle = LC.Localizer["StdReports.RURA_U_Label"];
      // Leaves the header and table empty until SetContent supplies data.
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }
// ==============================================================================
    public override void Localize()
    {
      // Guards the constructor's call, which would otherwise throw on a null localizer.
      if (LC.Localizer != null)
      {
        RuraUHead.MainDescName = LC.Localizer["Common.LabUser"];
      }
    }
#region IReportContent Members
// ==============================================================================
    public override void ClearContent()
    {
      RuraUHead.ClearContent();
      // BeginUpdate and EndUpdate wrap the row changes so the table redraws once.
      TableView.BeginUpdate();
      TableView.ClearRows();
      TableView.EndUpdate();
    }
// ==============================================================================
    public override void SetContent(IReportParameters param)
    {
      // The cast throws InvalidCastException for any other parameter type; the stored object later
      // supplies the date range to GetParameters.
      mParams = (RuraUParamsObj)param;
      // Only the header shows local time; GetParameters passes the unconverted dates on.
      RuraUHead.DateFrom = mParams.DateStart.ToLocalTime();
      RuraUHead.DateTo = mParams.DateStop.ToLocalTime();
      RuraUHead.MainName = LC.Localizer["StdReports.AllUsers"];
      TableView.BeginUpdate();
      // Rows are appended, not replaced; ClearContent is what removes earlier rows.
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
    }
// ==============================================================================
    public override IReportParameters GetParameters(string symbol, object index)
    {
      if( symbol == "RURASZ_U" )
      {
        // A null index also fails this test and throws.
        if( !(index is IList) )
          throw new System.ArgumentException("Parameter \"index\" is not a IList type.");

        RuraSzUParamsObj obj = new RuraSzUParamsObj();
        obj.DateStart = mParams.DateStart;
        obj.DateStop = mParams.DateStop;
        obj.IdDBUser = (int)(index as IList)[0];
        // Elements "A" and "B" give the caption "A (B)".
        obj.UserName = (string)(index as IList)[1] + " (" + (string)(index as IList)[2] + ")";
        return obj;
      }
      if( symbol == "RURASZ_UR" )
      {
        if( !(index is IList) )
          throw new System.ArgumentException("Parameter \"index\" is not a IList type.");

        RuraSzUrParamsObj obj = new RuraSzUrParamsObj();
        obj.DateStart = mParams.DateStart;
        obj.DateStop = mParams.DateStop;
        obj.IdDBUser = (int)(index as IList)[0];
        obj.UserName = (string)(index as IList)[1] + " (" + (string)(index as IList)[2] + ")";
        // IdForm of -1 is paired with the "all reports" caption below.
        obj.IdForm = -1;
        obj.SelReportName = LC.Localizer["StdReports.AllReports"];
        return obj;
      }
      // Any other symbol is left to the base implementation.
      return base.GetParameters(symbol, index);
    }
#endregion
  }
}
