/*
 * Defines the parameter object for this report and the report view that shows an already computed
 * result table under a header. RokSpParamsObj carries the date range, the vehicle and its MOID,
 * area and tag selections and the visited filters; RokSpTable receives it in SetContent and keeps
 * it for the title and for building drill-down parameters. InitContent must run first to create
 * the columns and context menu; SetContent then reads rows from ReportData, so ReportData has to
 * be assigned before SetContent is called. The two GetParameters overrides turn a selected index
 * or table row into parameters for a follow-up report or the areas map form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using XPTable.Models;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Maps;
using FentaTo;
using Torlafen.MapControl;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  public class RokSpParamsObj : IReportParameters
  {
    private DateTime mDateStart;
    private DateTime mDateStop;
    private string mRapName;

    private int mMOID;
    private string mVehicleName;

    private List<int> mAreas;
    private Dictionary<int, List<int>> mTagsDict;

    private bool mShowVisited;
    private bool mShowNotVisited;

    /// <summary>
    /// Defaults: both dates set to the current local time, MOID -1 and an empty vehicle name, with
    /// only visited areas shown.
    /// </summary>
    public RokSpParamsObj()
    {
      mDateStart = DateTime.Now;
      mDateStop = DateTime.Now;
      mVehicleName = "";

      mMOID = -1;

      mAreas = new List<int>();
      mTagsDict = new Dictionary<int, List<int>>();
      mShowVisited = true;
      mShowNotVisited = false;
    }

    /// <summary>
    /// The area list is copied into a new list, but the new dictionary holds the same
    /// List&lt;int&gt; instances as the source, so changing a tag list through the copy also
    /// changes it in the original.
    /// </summary>
    public RokSpParamsObj(RokSpParamsObj obj)
    {
      mDateStart = obj.mDateStart;
      mDateStop = obj.mDateStop;
      mRapName = obj.mRapName;
      mVehicleName = obj.VehicleName;
      mMOID = obj.MOID;

      mAreas = new List<int>(obj.mAreas);
      mTagsDict = new Dictionary<int, List<int>>(obj.mTagsDict);
      mShowVisited = obj.mShowVisited;
      mShowNotVisited = obj.mShowNotVisited;
    }

    #region IReportParameters Members

    public DateTime DateStart
    {
      get { return mDateStart; }
      set { mDateStart = value; }
    }

    public DateTime DateStop
    {
      get { return mDateStop; }
      set { mDateStop = value; }
    }

    public string RapName
    {
      get { return mRapName; }
      set { mRapName = value; }
    }

    public string Serialize()
    {
      return "";
    }

    public ReportMainParameter GetMainParameter()
    {
      return null;
    }

    public void Deserialize(string xml)
    {

    }

    #endregion

    public int MOID
    {
      get { return mMOID; }
      set { mMOID = value; }
    }

    public string VehicleName
    {
      get { return mVehicleName; }
      set { mVehicleName = value; }
    }

    public List<int> Areas
    {
      get { return mAreas; }
      set { mAreas = value; }
    }

    public Dictionary<int, List<int>> TagsDict
    {
      get { return mTagsDict; }
      set { mTagsDict = value; }
    }

    public bool ShowVisited
    {
      get { return mShowVisited; }
      set { mShowVisited = value; }
    }

    public bool ShowNotVisited
    {
      get { return mShowNotVisited; }
      set { mShowNotVisited = value; }
    }
  }

  public partial class RokSpTable : ReportContent, ILocalizable, IFormInitialize
  {
    /// <summary>
    /// Stays null until SetContent runs; SetReportTitle allows for that.
    /// </summary>
    private RokSpParamsObj mParams;

    /// <summary>
    /// Header can only be assigned after InitializeComponent, because RokSpHead is created there;
    /// Localize then overwrites the caption the designer set.
    /// </summary>
    public RokSpTable()
    {
      InitializeComponent();

      Header = RokSpHead;

      Localize();
    }

    /// <summary>
    /// Same setup as the parameterless constructor, with the parent report and the Table content
    /// type passed to the base class.
    /// </summary>
    public RokSpTable(FBaseDockReport parent) : base(parent, ContentType.Table)
    {
      InitializeComponent();

      Header = RokSpHead;

      Localize();
    }

    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose (disposing);
    }

    #region object properites

    private RokSpDataSet mReportData;
    public RokSpDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    public RokSpParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    #endregion

    #region IReportLocalize Members

    /// <summary>
    /// When no localizer is available, the header keeps the caption from the designer.
    /// </summary>
    public override void Localize()
    {
      if (LC.Localizer != null)
      {
        RokSpHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
      }
    }
    #endregion

    #region ReportContent overrides

    /// <summary>
    /// Builds the columns with localized headers and widths; the map menu item is offered only when
    /// the maps module is loaded.
    /// </summary>
    public override bool InitContent()
    {
      BrwsTable = TableView;
      Header = RokSpHead;
      Column column;

      column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColAreaName"], 120), "AreaName");

      column = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColInAreaTime"], 150), "InAreaTime", false);
      column.Alignment = ColumnAlignment.Center;

      column = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColExitAreaTime"], 150), "ExitAreaTime", false);
      column.Alignment = ColumnAlignment.Center;

      column = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColResidenceTime"], 100), "ResidenceTime", true);
      column.Alignment = ColumnAlignment.Center;

      column = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColStayTime"], 100), "StayTime", true);
      column.Alignment = ColumnAlignment.Center;

      column = AddColumn(new NumberColumn(LC.Localizer["StdReports.ColStayCnt"], 80), "StayCnt", true);
      column.Alignment = ColumnAlignment.Center;

      column = AddColumn(new DoubleColumn(LC.Localizer["GpsReports.ColDistance"], 75), "Distance", true, "F1");
      column.Alignment = ColumnAlignment.Center;

      if (AGS.IsMapsModuleLoaded)
        AddItemMenu("FormClientAreasMap", true);
        
      BrwsTable.ContextMenuStrip = ContextPopMenu;

      // Index names are idArea, InAreaTime and ExitAreaTime, the same order in which GetParameters
      // reads a row Tag as area id, entry time and exit time.
      TableView.IndexNames.Add("idArea");
      TableView.IndexNames.Add("InAreaTime");
      TableView.IndexNames.Add("ExitAreaTime");

      // The title is set before any parameters exist, so at this point it holds only the label.
      ReportElements.SetTableStyle(BrwsTable);
      SetReportTitle();
      ClearContent();
      InitBrwsTableColumnsHints();

      return true;
    }

    /// <summary>
    /// Clears header and rows; BeginUpdate/EndUpdate keep the table from redrawing while rows are
    /// removed.
    /// </summary>
    public override void ClearContent()
    {
      RokSpHead.ClearContent();
      TableView.BeginUpdate();
      TableView.ClearRows();
      TableView.EndUpdate();
    }

    /// <summary>
    /// The cast throws if param is not a RokSpParamsObj. Rows from ReportData.ResultTable are
    /// appended to the rows already in the table, and header dates are converted to local time for
    /// display.
    /// </summary>
    public override void SetContent(IReportParameters param)
    {
      mParams = (RokSpParamsObj)param;

      RokSpHead.DateFrom = mParams.DateStart.ToLocalTime();
      RokSpHead.DateTo = mParams.DateStop.ToLocalTime();
      RokSpHead.MainName = mParams.VehicleName;

      TableView.BeginUpdate();
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();

      SetReportTitle();
    }

    /// <summary>
    /// For RSZDA_PO, index must be an IList whose first element is the MOID. The follow-up report
    /// covers the same date range with aggregation 0, and the method returns null when the measure
    /// objects cache is unavailable.
    /// </summary>
    public override IReportParameters GetParameters(string symbol, object index)
    {
      if (symbol == "RSZDA_PO")
      {
        if (!(index is IList))
          throw new ArgumentException("Parameter \"index\" is not a IList type.");

        IList pos = (IList) index;
        RszdaPoParamsObj p = new RszdaPoParamsObj();

        p.DateStart = mParams.DateStart;
        p.DateStop = mParams.DateStop;

        p.MOID = (int) pos[0];

        MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

        if (cache == null)
          return null;
        
        p.VehicleName = cache.GetItem((int) pos[0]).ToString();
        p.AggregationID = 0;

        return p;
      }
      
      return base.GetParameters(symbol, index);
    }

    /// <summary>
    /// Handles only a single selected row that has a Tag. Known entry and exit times are widened by
    /// 15 minutes on each side, e.g. entry 10:00 and exit 10:40 give a map window of 09:45 to
    /// 10:55; when either time is missing, the whole report range is used instead.
    /// </summary>
    public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
    {
      if (symbol == "FormClientAreasMap" && rows.Length == 1 && rows[0].Tag != null)
      {
        IList row = (IList)rows[0].Tag;
        AreaWithRoutes area = new AreaWithRoutes();
        if (row[1] != DBNull.Value && row[2] != DBNull.Value)
        {
          area.Start = (DateTime)row[1];
          area.Start = area.Start.AddMinutes(-15);
          area.Stop = (DateTime)row[2];
          area.Stop = area.Stop.AddMinutes(15);
        }
        else
        {
          area.Start = mParams.DateStart;
          area.Stop = mParams.DateStop;
        }
        area.MOID = mParams.MOID;
        area.Area = new BaseArea((int)row[0]);
        area.VehicleName = mParams.VehicleName;

        MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache; 
        // Without the cache the map parameters are still returned, just without the vehicle
        // reference number.
        if (cache != null)
        {
          MeasureObjectObj obj = cache.GetItem(area.MOID);
          area.VehicleRefNr = obj.RefName;
        }

        return area;
      }
      return base.GetParameters(symbol, rows);
    }

    #endregion

    #region Private helper methods

    /// <summary>
    /// The title is the localized label followed by the vehicle name, or by an empty string before
    /// any parameters are set.
    /// </summary>
    private void SetReportTitle()
    {
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.ROK_SP_Label"], mParams != null ? mParams.VehicleName : "");
    }
    #endregion Private helper methods

  }
}
