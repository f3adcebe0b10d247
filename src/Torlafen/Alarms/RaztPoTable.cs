/*
 * Shows the RAZT_PO report as a table document with a date header and per-vehicle rows of route
 * length, route time and alarm count. InitContent defines the columns and a context-menu
 * drill-down to the RAST_PO report. SetContent fills the header from the parameters and loads rows
 * from ReportData.ResultTable, so ReportData must be assigned first. GetParameters turns a
 * selected row's index values into a RastPoParamsObj for that drill-down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

using FentaTo.Log;

namespace Torlafen.Alarms
{
  #region RaztPoTable class

  public class RaztPoTable : ReportContent, ILocalizable, IFormInitialize
  {
    #region Private declarations ---------------------------------------------
    private System.ComponentModel.IContainer components = null;
    private RaztPoParamsObj mParams;   
    private Torlafen.Reports.RepHeader RaztPoHead;
    private Torlafen.CommonComp.BrwsTableDs TableView;
    private RaztPoDataSet mReportData;
    #endregion

    #region Ctors ------------------------------------------------------------

    public RaztPoTable()
      : base()
    {
      InitializeComponent();

      // TableView exists only after InitializeComponent, so the header height can only be set at
      // this point.
      TableView.ColumnModel.HeaderHeight = 32;
      Header = RaztPoHead;

      Localize();
    }

    public RaztPoTable(FBaseDockReport parent)
      : base(parent, ContentType.Table)
    {
      InitializeComponent();

      TableView.ColumnModel.HeaderHeight = 32;
      Header = RaztPoHead;

      Localize();
    }
    #endregion
    #region Dispose ----------------------------------------------------------

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Public properties ------------------------------------------------

    public RaztPoDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public RaztPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }
    #endregion

    #region Designer code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.RaztPoHead = new Torlafen.Reports.RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // RaztPoHead
      // 
      this.RaztPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RaztPoHead.Location = new System.Drawing.Point(0, 29);
      this.RaztPoHead.MainDescName = "Jednostka";
      this.RaztPoHead.Name = "RaztPoHead";
      this.RaztPoHead.Size = new System.Drawing.Size(563, 70);
      this.RaztPoHead.TabIndex = 5;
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
      this.TableView.ShowSummary = true;
      this.TableView.Size = new System.Drawing.Size(563, 499);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // RaztPoTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(563, 598);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.RaztPoHead);
      this.DoubleBuffered = true;
      this.Name = "RaztPoTable";
      this.Text = "RaztPoTable";
      this.Controls.SetChildIndex(this.RaztPoHead, 0);
      this.Controls.SetChildIndex(this.TableView, 0);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    public override bool InitContent()
    {
      BrwsTable = TableView;
      // Each column is bound to a named field of the result table. Route length is shown with one
      // decimal through the F1 format.
      AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColVehicle"], 160), "Vehicle");
      AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColRouteLen"], 80), "RouteLen", true, "F1")
        .Alignment = XPTable.Models.ColumnAlignment.Right;
      AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["AlarmMod.ColRouteTime"], 80), "RouteTime", true).Alignment =
        XPTable.Models.ColumnAlignment.Right;
      AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["AlarmMod.ColAlarmCnt"], 80), "AlarmCnt", true).Alignment =
        XPTable.Models.ColumnAlignment.Right;

      ReportElements.SetTableStyle(BrwsTable);
      // Registers the RAST_PO entry in the row context menu, and GetParameters answers requests
      // for that symbol.
      AddItemMenu(@"RAST_PO", true);
      TableView.ContextMenuStrip = ContextPopMenu;
      // The order of IndexNames decides the layout of the index list that GetParameters receives:
      // element 0 is idMeasureObject and element 1 is Vehicle.
      TableView.IndexNames.Add("idMeasureObject");
      TableView.IndexNames.Add("Vehicle");
      ReportTitle = LC.Localizer["AlarmMod.RAZT_PO_Label"];

      // The table starts empty until SetContent adds rows.
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }

    public override void Localize()
    {
      if (LC.Localizer != null)
      {
        RaztPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }

    public override void ClearContent()
    {
      RaztPoHead.ClearContent();
      // BeginUpdate and EndUpdate group the row clear into one update.
      TableView.BeginUpdate();
      TableView.TableModel.Rows.Clear();
      TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // The cast throws InvalidCastException for another parameter type.
      mParams = (RaztPoParamsObj)param;

      RaztPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RaztPoHead.DateTo = mParams.DateStop.ToLocalTime();
      RaztPoHead.MainName = mParams.OrgUnitName;
      
      TableView.BeginUpdate();
      // Rows are appended to whatever the table already holds.
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
    }

    /// <summary>
    /// For RAST_PO, the index must be an IList whose element 0 is an int ID and element 1 a string
    /// name, in the IndexNames order. Other element types throw InvalidCastException. The
    /// drill-down keeps this report's period and event logic and starts with an empty alarm list,
    /// while every other symbol is passed to the base class.
    /// </summary>
    public override IReportParameters GetParameters(string symbol, object index)
    {
      if (symbol == "RAST_PO")
      {
        if (!(index is System.Collections.IList))
        {
          throw new ArgumentException("Parameter \"index\" is not a IList type.");
        }

        RastPoParamsObj param = new RastPoParamsObj()
        {
          DateStart = mParams.DateStart,
          DateStop = mParams.DateStop,
          MOID = (int)((System.Collections.IList)index)[0],
          VehicleName = (string)((System.Collections.IList)index)[1],
          Alarms = new List<AlarmTypeObj>(),
          EventLogic = Params.EventLogic
        };

        return param;
      }
      return base.GetParameters(symbol, index);
    }
  }
  #endregion
}
