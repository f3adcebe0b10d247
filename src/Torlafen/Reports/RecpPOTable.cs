/*
 * Shows the report result as a table under a header. InitContent defines the columns, the context
 * menu and the row index. SetContent fills the header and the rows from the parameters and from
 * ReportData, which must be set beforehand. GetParameters turns a selected row's index values into
 * parameter objects for two drill-down reports, RSCP_KPO and RZMP_PO, and passes any other symbol
 * to the base class. SetReportTitle builds the title from the localized label and the selection
 * text.
 */
namespace Torlafen.Reports
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Torlafen.CommonComp;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.Plugins;
  using XPTable.Models;


  /// <summary>
  /// Table content of the report, with one row per vehicle from the EntryTable of ReportData.
  /// </summary>
  public class RecpPoTable : ReportContent, ILocalizable, IFormInitialize
  {
    private IContainer components;

    private RecpPoParamsObj mParams;
    private RepHeader RecpPoHead;
    private BrwsTableDs TableView;

    private RecpPoDataSet mReportData;

    public RecpPoTable()
    {
      InitializeComponent();

      // Unlike the other constructor, this one passes no parent or ContentType.Table to the base
      // class.
      Header = RecpPoHead;

      Localize();
    }

    public RecpPoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
    {
      InitializeComponent();
      Header = RecpPoHead;
      Localize();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// SetContent reads its EntryTable, and nothing in this class assigns it, so a caller must set
    /// it first.
    /// </summary>
    public RecpPoDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public RecpPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      RecpPoHead = new RepHeader();
      TableView = new BrwsTableDs(components);
      ((ISupportInitialize)(TableView)).BeginInit();
      SuspendLayout();
      // 
      // RecpPoHead
      // 
      RecpPoHead.BackColor = System.Drawing.Color.White;
      RecpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      RecpPoHead.Location = new System.Drawing.Point(0, 0);
      RecpPoHead.MainDescName = "Jednostka";
      RecpPoHead.Name = "RecpPoHead";
      RecpPoHead.Size = new System.Drawing.Size(563, 79);
      RecpPoHead.TabIndex = 5;
      // 
      // TableView
      // 
      TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      TableView.BackSummary = System.Drawing.Color.Beige;
      TableView.Dock = System.Windows.Forms.DockStyle.Fill;
      TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,
        System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
      TableView.FullRowSelect = true;
      TableView.GridLines = XPTable.Models.GridLines.Both;
      TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
        System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      TableView.IndexCol = -1;
      TableView.IndexNameCol = null;
      TableView.Location = new System.Drawing.Point(0, 79);
      TableView.Name = "TableView";
      TableView.NoItemsText = "";
      TableView.ShowSummary = true;
      TableView.Size = new System.Drawing.Size(563, 519);
      TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      TableView.TabIndex = 6;
      TableView.Text = "brwsTableDs1";
      // 
      // RecpPoTable
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(563, 598);
      Controls.Add(TableView);
      Controls.Add(RecpPoHead);
      DoubleBuffered = true;
      Name = "RecpPoTable";
      Text = "RecpPoTable";
      ((ISupportInitialize)(TableView)).EndInit();
      ResumeLayout(false);
    }

    #region IReportContent Members

    public override bool InitContent()
    {
      BrwsTable = TableView;
      Header = RecpPoHead;
      // The second argument names the EntryTable field bound to the column; MoName is also used as
      // a row index below.
      Column col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 180), "MoName");
      col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 120), "RouteTime", true);
      col.Alignment = ColumnAlignment.Right;
      col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 120), "WorkTime", true);
      col.Alignment = ColumnAlignment.Right;
      col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeEff"], 120), "WorkTimeEff", true);
      col.Alignment = ColumnAlignment.Right;
      col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColEffWork"], 80), "Effective", true, "P0");
      col.Alignment = ColumnAlignment.Right;
      // The expression is postfix: WorkTimeEff divided by WorkTime. For example, 6 h effective out
      // of 8 h work gives 0.75, which P0 shows as 75%.
      TableView.ColumnAlgorithm(col, "WorkTimeEff WorkTime /");
      col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeParam"], 120), "WorkTimeParam", true);
      col.Alignment = ColumnAlignment.Right;

      // These symbols must match the ones tested in GetParameters, or the menu item falls through
      // to the base implementation.
      AddItemMenu("RSCP_KPO", true);
      AddItemMenu("RZMP_PO", false);
      // The menu filled by AddItemMenu becomes the table's context menu, so its items appear on
      // the table.
      TableView.ContextMenuStrip = ContextPopMenu;

      // The order matters: GetParameters casts index[0] to the vehicle id and index[1] to its
      // name.
      TableView.IndexNames.Add("idMeasureObject");
      TableView.IndexNames.Add("MoName");

      ReportElements.SetTableStyle(BrwsTable);
      SetReportTitle();
      // ClearContent runs after the title is set, so the table starts with its columns but no
      // rows, and the header stays blank until SetContent.
      ClearContent();
      InitBrwsTableColumnsHints();

      return true;
    }

    public override void Localize()
    {
      if (LC.Localizer != null)
      {
        RecpPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }

    public override void ClearContent()
    {
      // mParams is not reset here, so the title and the drill-downs keep the last selection.
      RecpPoHead.ClearContent();
      TableView.BeginUpdate();
      TableView.ClearRows();
      TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // Throws if param is another type. ReportData must be assigned before this call, because its
      // EntryTable is read below.
      mParams = (RecpPoParamsObj)param;
      // Dates are kept in UTC and converted only for display in the header.
      RecpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RecpPoHead.DateTo = mParams.DateStop.ToLocalTime();
      RecpPoHead.MainName = mParams.SelParams;

      TableView.BeginUpdate();
      TableView.AddRows(mReportData.EntryTable);
      TableView.EndUpdate();
      // Called after mParams is set so the title includes the selection text.
      SetReportTitle();
    }

    public override IReportParameters GetParameters(string symbol, object index)
    {
      // The list is expected to hold the row's idMeasureObject and MoName values, in the
      // IndexNames order set in InitContent; any other type throws.
      IList idxLst = index as IList;
      if (idxLst == null)
      {
        throw new ArgumentException("Parameter \"index\" is not a IList type.");
      }

      if (symbol == "RSCP_KPO")
      {
        // The drill-down keeps the same UTC period as this report, and AggValue is fixed at 2.
        var rscpKpoParams = new RscpKpoParamsObj
        {
            DateStart = mParams.DateStart, 
            DateStop = mParams.DateStop, 
            MOID = (int) idxLst[0],
            VehicleName = (string) idxLst[1], 
            AggValue = 2
        };
        return rscpKpoParams;
      }
      if (symbol == "RZMP_PO")
      {
        var rzmpPoParams = new RzmpPoParamsObj
        {
          DateStart = mParams.DateStart, 
          DateStop = mParams.DateStop,
          MOID = (int) idxLst[0], 
          VehicleName = (string) idxLst[1]
        };

        // A missing cache or an unknown vehicle returns null, because IdOwner cannot be filled.
        var measureObjectsCache = AGS.CacheMgr.GetCache((DataTypes.CardFiles)
          DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
        if (measureObjectsCache == null)
        {
          return null;
        }

        MeasureObjectObj mo = measureObjectsCache.TryGetItem(rzmpPoParams.MOID);
        if (mo == null)
        {
          return null;
        }
        rzmpPoParams.IdOwner = mo.IdOwner;
        // ShiftNr is fixed at 0, while IdOwner is taken from the cached vehicle record.
        rzmpPoParams.ShiftNr = 0;
        return rzmpPoParams;
      }

      // Any other symbol, including null, goes to the base implementation.
      return base.GetParameters(symbol, index);
    }

    #endregion

    private void SetReportTitle() {
      // mParams is null until SetContent runs, for example when InitContent sets the title.
      ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.RECP_PO_Label"],
        mParams != null ? mParams.SelParams : "");
    }
  }
}
