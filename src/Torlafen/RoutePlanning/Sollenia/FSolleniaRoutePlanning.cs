/*
 * Window for planned routes: it lists the routes of the vehicles checked in a tree within a date
 * range, shows the stops of one selected route, draws them on an embedded map, traces and
 * optimizes that route through a map data source, and prints or exports the stop list. Routes come
 * from a static cache shared by every instance. LoadCache widens it when the filter goes past the
 * cached span, and AddRoutes then filters it by vehicle and UTC start time into RoutesTable.
 * Selecting exactly one route loads its points on demand, fills PointTable and builds layer 0 of
 * the route's layer list. Optimizing adds the route layers and writes optimal indexes back into
 * the points. InitContent must run after construction, because it creates the columns, the print
 * table and the map source that the handlers use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;

using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.Maps;
using FentaTo;
using Torlafen.BaseForms;
using Torlafen.MapControl;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.MapInterface;
using DevComponents.DotNetBar;
using XPTable.Models;
namespace Torlafen.RoutePlanning.Sollenia
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  public partial class FSolleniaRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so every instance shares one form info through Info. AddColumn reads Info.IdForm to
    /// find saved column settings, so it has to be set before InitContent.
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Created in InitContent. TracePoints and OptimizeRoute send their position lists to it.
    /// RouteMap gets its own source in the constructor.
    /// </summary>
    private RPlanDataSource mMapSource;
    /// <summary>
    /// One print table, reused for every preview, print and export. Its column names are fixed in
    /// CreatePrintTableColumns.
    /// </summary>
    private DataTable mDataTable;
    /// <summary>
    /// This cache is static, so it is shared by every instance of the window and outlives them.
    /// ClearCache is the only way to reset it.
    /// </summary>
    private static List<BasePlanRoute> mRouteCache = new List<BasePlanRoute>();
    /// <summary>
    /// Bounds of the span already loaded into mRouteCache, kept in local time. Both start at today,
    /// so on the first refresh with the default filter, 'from' is not earlier and only today 00:00
    /// to 23:59:59 is loaded on the 'to' side.
    /// </summary>
    private static DateTime mCacheRangeFrom = DateTime.Today;
    private static DateTime mCacheRangeTo = DateTime.Today;
    /// <summary>
    /// True while code writes the date pickers. VehicleCheckChanged and the two filter handlers
    /// skip their refresh while it is set.
    /// </summary>
    private bool mChangeLock;
    private System.ComponentModel.IContainer components;
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private DevComponents.DotNetBar.Bar bar1;
    private DevComponents.DotNetBar.ButtonItem BtnImport;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private DevComponents.DotNetBar.PanelEx panelEx3;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter2;
    private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView MOTreeView;
    private System.Windows.Forms.DateTimePicker DtFilterTo;
    private System.Windows.Forms.Label LFilterTo;
    private System.Windows.Forms.DateTimePicker DtFilterFrom;
    private System.Windows.Forms.Label LFilterFrom;
    private DevComponents.DotNetBar.PanelEx panelEx4;
    private Torlafen.CommonComp.BrwsTable RoutesTable;
    private DevComponents.DotNetBar.PanelEx panelEx5;
    private DevComponents.DotNetBar.Bar bar2;
    private DevComponents.DotNetBar.PanelEx panelEx6;
    private DevComponents.DotNetBar.Bar bar3;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter3;
    private DevComponents.DotNetBar.ButtonItem BtnShowAreas;
    private Torlafen.CommonComp.BrwsTable PointTable;
    private Torlafen.MapControl.MapCtrl RouteMap;
    private DevComponents.DotNetBar.ButtonItem BtnOptimalize;
    private DevComponents.DotNetBar.ButtonItem BtnShowPlanned;
    private DevComponents.DotNetBar.ButtonItem BtnShowOptimized;
    private DevComponents.DotNetBar.ButtonItem BtnMap;
    private DevComponents.DotNetBar.ButtonItem BtnDelRoutes;
    private DevComponents.DotNetBar.ButtonItem BtnShowRoutesOnMap;
    private DevComponents.DotNetBar.ButtonItem BtnPrintPreview;
    private DevComponents.DotNetBar.ButtonItem BtnPrint;
    private DevComponents.DotNetBar.ButtonItem BtnExportPDF;
    private DevComponents.DotNetBar.ButtonItem BtnExportExcel;
    #region Inicjalizacja
    /// <summary>
    /// Builds the controls, gives the map its data source, then applies texts and images. Columns,
    /// map source and data are added later, in InitContent.
    /// </summary>
    public FSolleniaRoutePlanning()
    {
      InitializeComponent();
      this.RouteMap.SetMapSource(Maps.MInf.ModInfo.GetMapDataSource());
      Localize();
      LoadImages();
    }
    /// <summary>
    /// With no localizer it returns at once and the designer texts stay. Each AddHint gets a title
    /// key and a hint key, with an empty middle argument.
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer == null)
        return;

      Icon = Torlafen.ResData.Properties.Resources.RoutePlan;
      Text = LC.Localizer["RoutePlan.FSolleniaRoutePlanningTitle"];
      RoutesTable.NoItemsText = LC.Localizer["RoutePlan.NoRoutesText"];
      PointTable.NoItemsText = LC.Localizer["RoutePlan.NoPointsText"];

      LFilterFrom.Text = LC.Localizer["Common.LabelFrom"];
      LFilterTo.Text = LC.Localizer["Common.LabelTo"];

      AddHint(BtnImport, LC.Localizer["RoutePlan.ImportTitle"], "", LC.Localizer["RoutePlan.ImportHint"]);
      AddHint(BtnDelRoutes, LC.Localizer["RoutePlan.DelRoutesTitle"], "", LC.Localizer["RoutePlan.DelRoutesHint"]);
      AddHint(BtnShowRoutesOnMap, LC.Localizer["RoutePlan.ShowRoutesOnMapTitle"], "", LC.Localizer["RoutePlan.ShowRoutesOnMapHint"]);

      AddHint(BtnOptimalize, LC.Localizer["RoutePlan.OptimalizeTitle"], "", LC.Localizer["RoutePlan.OptimalizeHint"]);
      AddHint(BtnShowAreas, LC.Localizer["RoutePlan.ShowAreasTitle"], "", LC.Localizer["RoutePlan.ShowAreasHint"]);
      AddHint(BtnShowOptimized, LC.Localizer["RoutePlan.ShowOptimizedTitle"], "", LC.Localizer["RoutePlan.ShowOptimizedHint"]);
      AddHint(BtnShowPlanned, LC.Localizer["RoutePlan.ShowPlannedTitle"], "", LC.Localizer["RoutePlan.ShowPlannedHint"]);
      AddHint(BtnMap, LC.Localizer["RoutePlan.MapTitle"], "", LC.Localizer["RoutePlan.MapHint"]);

      AddHint(BtnPrint, LC.Localizer["StdReports.BItemPrintTitle"], "", LC.Localizer["StdReports.BItemPrintHint"]);
      AddHint(BtnPrintPreview, LC.Localizer["StdReports.BItemPreviewTitle"], "", LC.Localizer["StdReports.BItemPreviewHint"]);
      AddHint(BtnExportPDF, LC.Localizer["StdReports.BItemDocTitle"], "", LC.Localizer["StdReports.BItemDocHint"]);
      AddHint(BtnExportExcel, LC.Localizer["StdReports.BItemExcelTitle"], "", LC.Localizer["StdReports.BItemExcelHint"]);
    }
    /// <summary>
    /// Reads and writes the static field, so setting it on one instance changes it for all of them.
    /// </summary>
    public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
    public Icon FormIcon { get { return Icon; } }
    /// <summary>
    /// No extra images are offered, and callers get null.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages { get { return null; } }
    /// <summary>
    /// Prepares the columns, print table, map source and default filter, then loads the first
    /// routes. It returns true on every path.
    /// </summary>
    public bool InitContent()
    {
      RoutesTable.ColumnModel.HeaderHeight = 32;
      PointTable.ColumnModel.HeaderHeight = 32;
      AddColumns();
      // This must run before any print or export, because LoadPrintTable writes into mDataTable by
      // these column names.
      CreatePrintTableColumns();

      // Must exist before any route is traced or optimized, since TracePoints and OptimizeRoute
      // call it without a null check.
      mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());

      // The lock keeps the change handlers from refreshing while only one end of the range has
      // been set.
      this.mChangeLock = true;
      this.DtFilterFrom.Value = DateTime.Today;
      // 86399 seconds is 23:59:59, so the default filter covers the whole of today, inclusive.
      this.DtFilterTo.Value = DateTime.Today.AddSeconds(86399);
      this.mChangeLock = false;

      // After this subscription, each check change in the tree refreshes the routes unless
      // mChangeLock is set.
      MOTreeView.Initialize();
      MOTreeView.VehicleCheckChanged += VehicleCheckChanged;

      RouteMap.MapShowMidPoint(new LonLat(21, 50), 7);

      // Loads the cache for the default range and fills the routes table, with no route selected
      // yet.
      RefreshRoutes();
      return true;
    }
    /// <summary>
    /// Empties the shared cache and resets its range to today. The next refresh in any instance
    /// then reloads from the database whatever the filter needs.
    /// </summary>
    public static void ClearCache()
    {
      mRouteCache.Clear();
      mCacheRangeFrom = DateTime.Today;
      mCacheRangeTo = DateTime.Today;
    }
    #endregion
    #region Zdarzenia
    /// <summary>
    /// After a confirmed import, the filter is set to a week starting at the import time, with the
    /// lock held, and RefreshRoutes runs once after both ends are set.
    /// </summary>
    private void OnBtnImportClick(object sender, EventArgs e)
    {
      FImportRoutes frm = new FImportRoutes();
      if (frm.ShowDialog(this) == DialogResult.OK)
      {
        this.mChangeLock = true;
        this.DtFilterFrom.Value = frm.ImportTime;
        // The range covers seven days ending one second before the eighth. Example: an import at
        // Monday 00:00 gives Monday 00:00 to Sunday 23:59:59.
        this.DtFilterTo.Value = this.DtFilterFrom.Value.AddDays(7).AddSeconds(-1);
        this.mChangeLock = false;
        RefreshRoutes();
      }
    }
    private void VehicleCheckChanged(object sender, VehicleTreeObjectCheckedEventArgs e)
    {
      if (!mChangeLock)
        RefreshRoutes();
    }
    /// <summary>
    /// Bound to the picker's CloseUp event, so the refresh runs when the drop-down closes.
    /// </summary>
    private void OnFilterFromChanged(object sender, EventArgs e)
    {
      if (!mChangeLock)
        RefreshRoutes();
    }
    private void OnFilterToChanged(object sender, EventArgs e)
    {
      if (!mChangeLock)
        RefreshRoutes();
    }
    /// <summary>
    /// The last sort column and order are remembered, so RefreshRoutes and ShowPoints can sort
    /// again after the rows are rebuilt.
    /// </summary>
    private int RouteSortedCol = -1;
    private int PointSortedCol = -1;
    private SortOrder RouteOrder = SortOrder.None;
    private SortOrder PointOrder = SortOrder.None;
    private void OnEndRoutesSort(object sender, XPTable.Events.ColumnEventArgs e)
    {
      RouteOrder = e.Column.SortOrder;
      RouteSortedCol = e.Index;
    }
    private void OnPointsSortEnd(object sender, XPTable.Events.ColumnEventArgs e)
    {
      PointOrder = e.Column.SortOrder;
      PointSortedCol = e.Index;
    }
    private void OnMapPanelResize(object sender, EventArgs e)
    {
      RouteMap.MapRefresh();
    }
    /// <summary>
    /// Traces the planned route through the stop positions of layer 0 and draws it as layer 1. It
    /// then optimizes the same stops, draws the result as layer 2 and stores each stop's optimal
    /// index on its point. Layer 0 comes from MakeLayers in the selection handler, and the button
    /// is enabled only when exactly one route is selected.
    /// </summary>
    private void OnBtnOptimalizeclick(object sender, EventArgs e)
    {
      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      if (r == null)
        return;
      // StopProgress is sent on every exit after StartProgress, so the progress indicator is
      // always closed.
      if (ContentNotify != null)
        ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.StartProgress, this.ObjectCount));
      // Null here means fewer than two stops with an area, or a trace error that TracePoints has
      // already reported.
      RouteInformation tri = TraceRoute(r);
      if (tri == null) 
      {
        if (ContentNotify != null)
          ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.StopProgress, this.ObjectCount));
        return;
      }
      // The planned route is drawn before optimizing, so it stays on the map even when
      // optimization fails.
      SetupRouteLayer(r, 1, tri);
      // Optimization uses the same layer 0 positions as the trace, so the indexes in the result
      // refer to those map objects.
      RouteOptimized ro = OptimizeRoute(r);
      if (ro == null)
      {
        if (ContentNotify != null)
          ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.StopProgress, this.ObjectCount));
        return;
      }
      SetupRouteLayer(r, 2, ro.RouteInfo);
      // The indexes are stored on the point objects of the cached route, so RefreshRoutePoints,
      // later selections and printouts all see them.
      SetOptimalNumbers(r, ro.OptimiezedPoints);
      if (ContentNotify != null)
        ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.StopProgress, this.ObjectCount));
      RefreshRoutePoints();
      TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningRouteOk"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
      // The map shows only the layers of the optimized route, replacing whatever it showed before.
      this.RouteMap.LayersLst.Clear();
      this.RouteMap.LayersLst.AddRange(r.LayersLst);
      this.RouteMap.MapRefresh();
      // The toggle buttons' current state is applied again to the new layers.
      OnBtnChangeMapViewClick(null, null);
    }
    /// <summary>
    /// Shared click handler of the three view toggles. It is also called with null arguments
    /// whenever the map's layers change, to apply the buttons' checked state to the new layers.
    /// </summary>
    private void OnBtnChangeMapViewClick(object sender, EventArgs e)
    {
      // Layer 0 holds the areas. The other layers are looked up by the names SetupRouteLayer gives
      // them, and the count checks skip layers that do not exist yet.
      if (RouteMap.LayersLst.Count >= 1)
        RouteMap.LayersLst[0].LayerVisible = this.BtnShowAreas.Checked;
      if (RouteMap.LayersLst.Count >= 2)
        RouteMap.LayersLst.FindLayer("Planowana").LayerVisible = this.BtnShowPlanned.Checked;
      if (RouteMap.LayersLst.Count >= 3)
        RouteMap.LayersLst.FindLayer("Optymalna").LayerVisible = this.BtnShowOptimized.Checked;
      RouteMap.MapRefresh();
    }
    /// <summary>
    /// Sends the selected route's whole layer list to the map form through FormMessage, after
    /// checking that the user may open that form.
    /// </summary>
    private void OnBtnMapClick(object sender, EventArgs e)
    {
      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      if (r == null)
        return;
      if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(
          (int)EMessages.ShowControl, EFormMessageType.TransmitIdent,
          Info.IdForm, FormMessageArgs.GetId((ushort)ControlTypeNumbers.ctMap, (ushort)EMapMsgNr.ShowPositions), r.LayersLst));
    }
    /// <summary>
    /// Deletes the selected routes after a check of each one and a single confirmation. Each
    /// deleted route is removed from the shared cache, and the table is then rebuilt from the
    /// cache.
    /// </summary>
    private void OnBtnDelRoutesClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length == 0)
        return;

      foreach (Row row in RoutesTable.SelectedItems)
      {
        BasePlanRoute r = (BasePlanRoute)row.Tag;
        // Every selected route is checked before the question is asked, so nothing is deleted when
        // any one of them cannot be.
        if (BasePlanRoute.CheckNoEditable(r.IdRoutePlannersSchedule.Value))
        {
          TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.CanDeleteOneSelectedRoute"], r.Name),
            LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
          return;
        }
      }
      if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DelSelRoutesQuestion"], LC.Localizer["Messages.Question"],
        MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
        return;
      foreach (Row row in RoutesTable.SelectedItems)
      {
        BasePlanRoute r = (BasePlanRoute)row.Tag;
        // The check is repeated here. The loop stops at the first failed delete, and a route
        // leaves the cache only after its delete has succeeded.
        if (!BasePlanRoute.CheckNoEditable(r.IdRoutePlannersSchedule.Value))
        {
          if (!BasePlanRoute.DelPlanRoute(r.IdRoutePlanner.Value))
            break;
          mRouteCache.Remove(r);
        }
      }
      // The rows are rebuilt from the cache, so deleted routes drop out of the table.
      RefreshRoutes();
    }
    /// <summary>
    /// Gathers the stop layer of every selected route into a new list and sends it to the map form,
    /// so several routes can be shown together. Points and layers are loaded before the access
    /// check.
    /// </summary>
    private void OnBtnShowRotesOnMapClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length == 0)
        return;
      LayersList ll = new LayersList();
      foreach (Row row in RoutesTable.SelectedItems)
      {
        BasePlanRoute r = (BasePlanRoute)row.Tag;
        // Points are loaded on first use, and the point layer is built only for routes whose
        // points were just loaded.
        if (r.Points.Count == 0)
        {
          r.Points.AddRange(BaseRoutePlanPoint.GetPointsFromDB(r));
          MakeLayers(r);
        }
        // Only layer 0, the stop points, of each route is sent to the map.
        if (r.LayersLst.Count > 0)
          ll.Add(r.LayersLst[0]);
      }
      if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(
          (int)EMessages.ShowControl, EFormMessageType.TransmitIdent,
          Info.IdForm, FormMessageArgs.GetId((ushort)ControlTypeNumbers.ctMap, (ushort)EMapMsgNr.ShowPositions), ll));
    }
    /// <summary>
    /// The header comes from the selected route and the body from PointTable. Both belong to the
    /// same route, because the points table is filled only when one route is selected.
    /// </summary>
    private void OnBtnPreviewClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length != 1)
        return;

      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      MSRepViewHeader header = FillActiveRepHead(r);

      RepPreviewForm prev = new RepPreviewForm(LoadPrintTable(), header);
      prev.ShowDialog(this);
    }
    /// <summary>
    /// Prints directly, with the same header and table the preview uses.
    /// </summary>
    private void OnBtnPrintClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length != 1)
        return;

      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      MSRepViewHeader header = FillActiveRepHead(r);

      PrintByMSRepView prn = new PrintByMSRepView();
      prn.Print(LoadPrintTable(), header);
    }
    /// <summary>
    /// Saves the stop list of the selected route as a PDF and may then open the file, depending on
    /// configuration.
    /// </summary>
    private void OnBtnExportPDFClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length != 1)
        return;

      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;

      String path = "";
      SaveFileDialog dialog = new SaveFileDialog();

      dialog.DefaultExt = "pdf";
      // The suggested name is the route name, a space, then the local start date as abbreviated
      // day name, year, month and day.
      dialog.FileName = string.Format("{0} {1}", r.Name, r.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd"));
      dialog.Filter = "Pdf file (*.pdf)| *.pdf";
      dialog.RestoreDirectory = true;
      dialog.Title = LC.Localizer["StdReports.SaveDialogTitle"];

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        MSRepViewHeader header = FillActiveRepHead(r);
        ExportByMSRepView exp = new ExportByMSRepView();
        exp.Export(LoadPrintTable(), ExportType.PDF, dialog.FileName, header);
        path = dialog.FileName;
      }
      // The path stays empty when the dialog is cancelled, so the file is opened only after an
      // export.
      if (!String.IsNullOrEmpty(path)) //Open file (if wanted)
      {
        // The setting defaults to true, so an exported file is opened unless the configuration
        // turns this off.
        if (AGS.Config.GetValue("/Main/ShowExportedFiles", true))
          AGS.ShowExportedFile(path);
      }
    }
    /// <summary>
    /// Same flow as the PDF export but with the XLS type. The dialog is disposed here once the
    /// export is done.
    /// </summary>
    private void OnBtnExportXLSClick(object sender, EventArgs e)
    {
      if (RoutesTable.SelectedItems.Length != 1)
        return;
      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      
      String path = "";
      SaveFileDialog dialog = new SaveFileDialog();

      dialog.DefaultExt = "xls";
      dialog.FileName = string.Format("{0} {1}", r.Name, r.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd"));
      dialog.Filter = "Excel file (*.xls)| *.xls";
      dialog.RestoreDirectory = true;
      dialog.Title = LC.Localizer["StdReports.SaveDialogTitle"];

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        MSRepViewHeader header = FillActiveRepHead(r);
        ExportByMSRepView exp = new ExportByMSRepView();
        exp.Export(LoadPrintTable(), ExportType.XLS, dialog.FileName, header);
        path = dialog.FileName;
      }
      dialog.Dispose();
      dialog = null;

      if (!String.IsNullOrEmpty(path)) //Open file (if wanted)
      {
        if (AGS.Config.GetValue("/Main/ShowExportedFiles", true))
          AGS.ShowExportedFile(path);
      }
    }
    /// <summary>
    /// Portrait header with a fixed report symbol and title. The two parameter lines hold the route
    /// name and its local start date, in the same format as the export file names.
    /// </summary>
    private MSRepViewHeader FillActiveRepHead(BasePlanRoute bpr)
    {
      MSRepViewHeader head = new MSRepViewHeader();
      head.Landscape = false;

      head.RepSymbol = "PHROUTE";
      head.RepTitle = "Trasa przedstawiciela handlowego";
      head.RepParamsLine1 = bpr.Name;
      head.RepParamsLine2 = bpr.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd");
      return head;
    }
    /// <summary>
    /// The one table is cleared and refilled on each call. It follows the current row order of the
    /// points table, including its sort.
    /// </summary>
    private DataTable LoadPrintTable()
    {
      mDataTable.Rows.Clear();
      foreach (Row row in this.PointTable.TableModel.Rows)
      {
        BaseRoutePlanPoint p = (BaseRoutePlanPoint) row.Tag;
        DataRow r = mDataTable.NewRow();
        // PointOrder and OptIdx are zero-based and are printed as 1-based. A negative OptIdx means
        // the point has not been optimized, and the cell is left empty.
        r["PointNo"] = p.PointOrder.Value + 1;
        if(p.OptIdx >= 0)
          r["OptimalNumber"] = p.OptIdx + 1;
        if (p.Area != null)
        {
          r["Contractor"] = p.Area.Name;
          r["Adress"] = p.Area.Info;
        }
        if (!p.SegmentLen.IsNull)
          r["Distance"] = p.SegmentLen.Value / 1000.0f;
        if (!p.SegmentTime.IsNull)
          r["SegnentTime"] = p.SegmentTime.Value;
        mDataTable.Rows.Add(r);
      }
      return mDataTable;
    }
    /// <summary>
    /// LoadPrintTable writes to these exact names, including "Adress" and "SegnentTime", so a
    /// rename here needs the same change there.
    /// </summary>
    private void CreatePrintTableColumns()
    {
      mDataTable = new DataTable("Sollenia");
      AddColumn(mDataTable, "PointNo", Type.GetType("System.Int32"));
      AddColumn(mDataTable, "OptimalNumber", Type.GetType("System.Int32"));
      AddColumn(mDataTable, "Contractor", Type.GetType("System.String"));
      AddColumn(mDataTable, "Adress", Type.GetType("System.String"));
      AddColumn(mDataTable, "Distance", Type.GetType("System.Double"));
      AddColumn(mDataTable, "SegnentTime", Type.GetType("System.Int32"));
    }
    /// <summary>
    /// Creates a typed column, adds it to the given table and returns it to the caller.
    /// </summary>
    public DataColumn AddColumn(DataTable dt, string name, Type typ)
    {
      DataColumn c = new DataColumn(name, typ);
      dt.Columns.Add(c);
      return c;
    }
    #endregion
    #region funkcje pomocnicze
    /// <summary>
    /// Reads the checked vehicle IDs and the picker values, rebuilds the routes table through
    /// AddRoutes, then applies the last user sort again.
    /// </summary>
    private void RefreshRoutes()
    {
      // An empty or inverted range returns here and leaves the routes table as it was.
      if (this.DtFilterFrom.Value >= this.DtFilterTo.Value)
        return;
      IEnumerable<int> selectedMOs = MOTreeView.GetCheckedObjectsIDs();
      AddRoutes(selectedMOs, DtFilterFrom.Value, DtFilterTo.Value);
      if (RouteSortedCol != -1 && RouteOrder != SortOrder.None)
        RoutesTable.Sort(RouteSortedCol, RouteOrder);
    }
    private void AddRoutes(IEnumerable<int> moIDs, DateTime from, DateTime to)
    {
      // The cache range only grows when the load succeeds, so a failed load is retried on the next
      // refresh. Example: with the cache at 10–12 and a filter of 8–14, 8–10 and then 12–14 are
      // loaded, and the range becomes 8–14.
      if (from < mCacheRangeFrom && LoadCache(from, mCacheRangeFrom))
        mCacheRangeFrom = from;
      if (to > mCacheRangeTo && LoadCache(mCacheRangeTo, to))
        mCacheRangeTo = to;

      // The cache range is kept in local time, but StartTime is compared in UTC, because
      // everywhere it is shown it goes through ToLocalTime first.
      from = from.ToUniversalTime();
      to = to.ToUniversalTime();
      // The rows are cleared and refilled, so routes that no longer match the filter leave the
      // table.
      RoutesTable.TableModel.Rows.Clear();
      foreach (BasePlanRoute r in mRouteCache)
      {
        //MO
        if (!moIDs.Contains(r.IdMO.Value)) 
          continue;
        //Time
        if(r.StartTime.Value < from || r.StartTime > to)
          continue;
        // A route is kept when its vehicle is checked and its UTC start lies within both bounds,
        // inclusive. Example: with the default filter, a route starting at 23:59:59 local time
        // today is still listed.
        AddRoute(r);
      }
    }
    /// <summary>
    /// Builds one row of nine cells, one for each routes column from AddColumns. A missing value
    /// becomes an empty cell so the later cells still line up with their columns. Distances are
    /// divided by 1000, and the difference cells hold plan minus optimal.
    /// </summary>
    private void AddRoute(BasePlanRoute r)
    {
      CellStyle stl = new CellStyle();
      stl.WordWrap = false;
      stl.Padding = new CellPadding(2, 2, 2, 2);
      Row row = new Row();
      row.Editable = false;
      row.Cells.Add(new Cell(r.Name, stl));
      row.Cells.Add(new Cell(r.StartTime.Value.ToLocalTime(), stl));
      // Once the points are loaded their real count is shown. Until then the stored PointsCnt is
      // used, so filling the table needs no point query per route.
      if(r.Points.Count != 0)
        row.Cells.Add(new Cell(r.Points.Count, stl));
      else
        row.Cells.Add(new Cell(r.PointsCnt, stl));
      if (!r.PlanDistance.IsNull)
        row.Cells.Add(new Cell(r.PlanDistance.Value / 1000.0f, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      if (!r.OptimalDistance.IsNull)
        row.Cells.Add(new Cell(r.OptimalDistance.Value / 1000.0f, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      // Filled only when both distances are present. Example: plan 12000 and optimal 9500 give
      // 2.5.
      if (!r.PlanDistance.IsNull && !r.OptimalDistance.IsNull)
        row.Cells.Add(new Cell((r.PlanDistance.Value - r.OptimalDistance.Value) / 1000.0f, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      if (!r.PlanTime.IsNull)
        row.Cells.Add(new Cell(r.PlanTime.Value, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      if (!r.OptimalTime.IsNull)
        row.Cells.Add(new Cell(r.OptimalTime.Value, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      if (!r.PlanTime.IsNull && !r.OptimalTime.IsNull)
        row.Cells.Add(new Cell(r.PlanTime.Value - r.OptimalTime.Value, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      row.Tag = r;
      RoutesTable.TableModel.Rows.Add(row);
    }
    private void OnSelectedRouteChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      // The single-route buttons, points and map follow the selection only when exactly one
      // route is selected.
      bool one = RoutesTable.SelectedItems.Length == 1;
      EnableButtons(one);
      PointTable.TableModel.Rows.Clear();
      if (!one)
        return;
      BasePlanRoute r = (BasePlanRoute)RoutesTable.SelectedItems[0].Tag;
      if (r == null)
        return;
      // Points are loaded before MakeLayers because CreatePointLayer builds the stop layer from
      // r.Points.
      ShowPoints(r);
      MakeLayers(r);
      // The map then holds only this route's layers, whose visibility is set by the toggle handler
      // call that follows.
      this.RouteMap.LayersLst.Clear();
      this.RouteMap.LayersLst.AddRange(r.LayersLst);
      OnBtnChangeMapViewClick(null, null);
    }
    /// <summary>
    /// Loads the points from the database on first display and keeps them on the route object in
    /// the shared cache, so later selections reuse them.
    /// </summary>
    private void ShowPoints(BasePlanRoute r)
    {
      if (r.Points.Count == 0)
        r.Points.AddRange(BaseRoutePlanPoint.GetPointsFromDB(r));

      PointTable.TableModel.Rows.Clear();
      foreach (BaseRoutePlanPoint p in r.Points)
        AddPoint(p);
      if (PointSortedCol != -1 && PointOrder != SortOrder.None)
        PointTable.Sort(PointSortedCol, PointOrder);
    }
    /// <summary>
    /// Six cells that match the point columns: the 1-based stop number, the 1-based optimal number
    /// or null, area name and info or blanks, the segment length divided by 1000, and the segment
    /// time.
    /// </summary>
    private void AddPoint(BaseRoutePlanPoint pt)
    {
      CellStyle stl = new CellStyle();
      stl.WordWrap = false;
      stl.Padding = new CellPadding(2, 2, 2, 2);
      Row row = new Row();
      row.Editable = false;
      row.Cells.Add(new Cell(pt.PointOrder.Value + 1, stl));
      if (pt.OptIdx >= 0)
        row.Cells.Add(new Cell(pt.OptIdx + 1, stl));
      else
        row.Cells.Add(new Cell(null, stl));
      if (pt.Area != null)
      {
        row.Cells.Add(new Cell(pt.Area.Name, stl));
        row.Cells.Add(new Cell(pt.Area.Info, stl));
      }
      else
      {
        row.Cells.Add(new Cell("", stl));
        row.Cells.Add(new Cell("", stl));
      }
      if (!pt.SegmentLen.IsNull)
        row.Cells.Add(new Cell(pt.SegmentLen.Value / 1000.0f, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      if (!pt.SegmentTime.IsNull)
        row.Cells.Add(new Cell(pt.SegmentTime.Value, stl));
      else
        row.Cells.Add(new Cell("", (Image)null, stl));
      row.Tag = pt;
      PointTable.TableModel.Rows.Add(row);
    }
    /// <summary>
    /// Updates only the optimal-number cells in place instead of rebuilding the rows, so the row
    /// order and the current sort stay as they are.
    /// </summary>
    private void RefreshRoutePoints()
    {
      foreach (Row row in PointTable.TableModel.Rows)
      {
        BaseRoutePlanPoint pt = (BaseRoutePlanPoint)row.Tag;
        if (pt.OptIdx >= 0)
        {
          // Cell 1 is the optimal-number column. Text and Data are both set so that display and
          // sorting agree.
          row.Cells[1].Text = (pt.OptIdx + 1).ToString();
          row.Cells[1].Data = pt.OptIdx + 1;
        }
        else
        {
          row.Cells[1].Text = "";
          row.Cells[1].Data = null;
        }
      }
      PointTable.Invalidate();
    }
    /// <summary>
    /// The positions follow the order of the layer 0 objects, which is the planned order of the
    /// points that have an area.
    /// </summary>
    private RouteInformation TraceRoute(BasePlanRoute bpr)
    {
      List<PositionPoint> points = new List<PositionPoint>();
      // Layer 0 must already exist, with one map object per stop that has an area, in Points order.
      foreach (MapObject mObj in bpr.LayersLst[0])
        points.Add((PositionPoint)mObj.GetCenterObject());
      return TracePoints(points);
    }
    /// <summary>
    /// Calculation errors are shown to the user here, so callers only need to test for null.
    /// </summary>
    private RouteInformation TracePoints(List<PositionPoint> points)
    {
      // With fewer than two points no route can be traced, and null is returned without a message.
      if (points.Count <= 1)
        return null;
      RouteInformation tri = mMapSource.CalculateRoute(points);
      if (tri.Result != CalculateRoadResult.CalculateOk)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      return tri;
    }
    /// <summary>
    /// Sends the same layer 0 positions to the data source's optimizer. On any result other than OK
    /// it shows an error and returns null. The returned index pairs refer to positions in this
    /// list, which SetOptimalNumbers relies on.
    /// </summary>
    private RouteOptimized OptimizeRoute(BasePlanRoute bpr)
    {
      List<PositionPoint> points = new List<PositionPoint>();
      foreach (MapObject mObj in bpr.LayersLst[0])
        points.Add((PositionPoint)mObj.GetCenterObject());
      RouteOptimized or = mMapSource.OptimizeRoute(points);
      if (or.Result != OptimizeResult.OptimizeOk)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OptimizeRouteError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      return or;
    }
    /// <summary>
    /// A null from GetList counts as failure and leaves the cache and its range unchanged. An empty
    /// list counts as success, so that span is not queried again.
    /// </summary>
    private bool LoadCache(DateTime from, DateTime to)
    {
      List<BasePlanRoute> lst = BasePlanRoute.GetList(from, to);
      if (lst == null)
        return false;
      // A block that ends at or before the cached start is put at the front, so the static list
      // stays in date order whichever side it grows on.
      if (to <= mCacheRangeFrom)
        mRouteCache.InsertRange(0, lst);
      else
        mRouteCache.AddRange(lst);
      return true;
    }
    /// <summary>
    /// Only layer 0 is built here. The route layers are added later by SetupRouteLayer during
    /// optimization.
    /// </summary>
    private void MakeLayers(BasePlanRoute r)
    {
      // Layers are created only once, and an existing point layer is kept.
      if(r.LayersLst == null)
        r.LayersLst = new LayersList();
      if (r.LayersLst.Count == 0)
        r.LayersLst.Add(CreatePointLayer(r));
    }
    /// <summary>
    /// The description names the vehicle by reference name and name, followed by the date, when the
    /// vehicle cache holds it. Otherwise the description stays unset, and SetupRouteLayer copies
    /// that value to the route layers.
    /// </summary>
    private Layer CreatePointLayer(BasePlanRoute r)
    {
      Layer pl = new Layer();
      pl.LayerName = string.Format("Punkty {0} {1}", r.Name, r.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd"));
      MeasureObjectsCache cm = AGS.CacheMgr.GetCache(CardFiles.Vehicles) as MeasureObjectsCache;
      if (cm != null)
      {
        MeasureObjectObj car = cm.GetItem(r.IdMO.Value);
        if (car != null)
        {
          String carRefName = string.Format("{0}; {1}", car.RefName, car.Name);
          pl.LayerDesc = string.Format("{0}, {1}", carRefName, r.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd"));
        }
      }
      AGS.CacheMgr.RefreshCache(CardFiles.USER);
      // The counter also advances for points without an area, so a map number always equals the
      // stop's 1-based position in Points. Example: if the second of three stops has no area, the
      // objects are numbered 1 and 3.
      int i = 1;
      foreach (BaseRoutePlanPoint p in r.Points)
      {
        if (p.Area == null)
        {
          i++;
          continue;
        }
        MapObject mo = CreateMapObj(p, Color.Red, Color.FromArgb(160, Color.LightGreen), i++);
        pl.Add(mo);
      }
      return pl;
    }
    /// <summary>
    /// The two colors passed in set the centre point and the frame, while the body color is fixed.
    /// Tag2 keeps the point, so SetOptimalNumbers can reach it through the map object.
    /// </summary>
    private MapObject CreateMapObj(BaseRoutePlanPoint p, Color pt, Color frame, int nr)
    {
      // The map object comes from the point's area, so every point passed here is expected to have
      // an Area.
      MapObject mo = p.Area.GetMapObject(CacheRefreshType.OID);
      mo.Color = Color.GreenYellow;
      mo.Visible = true;
      mo.DescVisible = true;
      mo.NameVisible = true;
      mo.FrameVisible = true;
      mo.Name = p.Area.Name.Trim();
      mo.Desc = p.Area.Info.Trim();
      mo.CarDesc = "";
      // D2 pads the number to two digits. Example: stop 3 of "Shop" gives "03: Shop".
      mo.CarRefNr = string.Format("{0:D2}: {1}", nr, p.Area.Name.Trim());
      mo.Number = nr;
      mo.CenterPtColor = pt;
      mo.CenterPtVisible = true;
      mo.CenterPtDiameter = 12;
      mo.ColorFrame = frame;
      mo.Tag = EFrameTypeRoutePlan.Number;
      mo.Tag2 = p;
      mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
      return mo;
    }
    /// <summary>
    /// Builds the planned or optimized route layer from the traced geometry, reusing the layer at
    /// index lNo when it exists.
    /// </summary>
    private void SetupRouteLayer(BasePlanRoute bpr, int lNo, RouteInformation info)
    {
      // lNo 1 is the planned route and lNo 2 is the optimized one. An existing layer at that index
      // is cleared and reused. Otherwise one layer is added, plus a second when the list is still
      // too short, so that index lNo exists.
      Layer l = null;
      // Normal optimize path: with only layer 0, lNo 1 adds one layer (count 2). Then lNo 2 finds
      // count 2, which is not above 2, so it adds one more, and count 3 needs no second add.
      if (bpr.LayersLst.Count > lNo)
      {
        l = bpr.LayersLst[lNo];
        l.Clear();
      }
      else
      {
        l = new Layer();
        bpr.LayersLst.Add(l);
        if (bpr.LayersLst.Count <= lNo)
        {
          l = new Layer();
          bpr.LayersLst.Add(l);
        }
      }
      // These names must match the ones OnBtnChangeMapViewClick uses to find the layers.
      l.LayerName = lNo == 1 ? "Planowana" : "Optymalna";
      // Layer 0 must exist here. Its description is copied to the route layer and to the route
      // itself.
      l.LayerDesc = bpr.LayersLst[0].LayerDesc;
      Route r = new Route();
      r.Color = lNo == 1 ? Color.Blue : Color.Green;
      r.Visible = true;
      r.Name = string.Format("{0} {1} {2}", lNo == 1 ? "Planowana" : "Optymalna", bpr.Name, bpr.StartTime.Value.ToLocalTime().ToString("ddd, yyyy-MM-dd"));
      r.CarRefNr = r.Name;
      r.Desc = l.LayerDesc;
      r.FrameVisible = true;
      r.Tag = EFrameTypeRoutePlan.None;
      r.FrameRenderer = new RoutePlanFrameRenderer(r);
      // The route's points are the traced geometry, in the order the data source returns them.
      foreach(PositionPoint p in info.Representation)
        r.AddPoint().SetLonLat(p.Longitude, p.Latitude);
      l.Add(r);
    }
    /// <summary>
    /// Example: a pair with source 0 and destination 2 marks the first map object's point as third
    /// to visit, which is shown as 3.
    /// </summary>
    private void SetOptimalNumbers(BasePlanRoute bpr, List<OptimizedPoint> list)
    {
      // SourceEntryIndex indexes the map objects of layer 0, and each one carries its point in Tag2.
      // DestinationEntryIndex is zero-based and is shown as +1.
      foreach(OptimizedPoint op in list)
        ((BaseRoutePlanPoint)bpr.LayersLst[0][op.SourceEntryIndex].Tag2).OptIdx = op.DestinationEntryIndex;
    }
    /// <summary>
    /// Replaces the Empty16 images that InitializeComponent sets. The PDF icon comes from another
    /// resource assembly.
    /// </summary>
    private void LoadImages()
    {
      this.BtnImport.Image = Torlafen.ResData.Properties.Resources.Add16;
      this.BtnOptimalize.Image = Torlafen.ResData.Properties.Resources.OptimizeRoad16;
      this.BtnShowAreas.Image = Torlafen.ResData.Properties.Resources.AreaExist16;
      this.BtnShowOptimized.Image = Torlafen.ResData.Properties.Resources.OptimizeRoad16;
      this.BtnShowPlanned.Image = Torlafen.ResData.Properties.Resources.OptimizeRoadByOrder16;
      this.BtnMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
      this.BtnShowRoutesOnMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
      this.BtnDelRoutes.Image = Torlafen.ResData.Properties.Resources.Delete16;
      this.BtnExportExcel.Image = Torlafen.ResData.Properties.Resources.ExcelExport16;
      this.BtnExportPDF.Image = Torlafen.Reports.Properties.Resources.exportpdf16;
      this.BtnPrint.Image = Torlafen.ResData.Properties.Resources.Printer16;
      this.BtnPrintPreview.Image = Torlafen.ResData.Properties.Resources.Preview16;
    }
    /// <summary>
    /// The order of these calls must match the cell order in AddRoute and AddPoint, and the
    /// position-keyed saved settings. Without a localizer it returns early and leaves both tables
    /// without columns. Route distances use no decimals, and point distances use one.
    /// </summary>
    private void AddColumns()
    {
      if (LC.Localizer == null)
        return;
      AddColumn(RoutesTable, new TextColumn(LC.Localizer["RoutePlan.LabelSeller"], 160), XPTable.Models.ColumnAlignment.Left);
      AddColumn(RoutesTable, new DateTimeColumn(LC.Localizer["Common.LabDate"], 100), XPTable.Models.ColumnAlignment.Left, "ddd, yyyy-MM-dd");
      AddColumn(RoutesTable, new NumberColumn(LC.Localizer["RoutePlan.LabelPointCnt"], 70), XPTable.Models.ColumnAlignment.Right);
      AddColumn(RoutesTable, new NumberColumn(LC.Localizer["RoutePlan.LabelRouteDistance"], 70), XPTable.Models.ColumnAlignment.Right, "F0");
      AddColumn(RoutesTable, new NumberColumn(LC.Localizer["RoutePlan.LabelOptimalDistance"], 70), XPTable.Models.ColumnAlignment.Right, "F0");
      AddColumn(RoutesTable, new NumberColumn(LC.Localizer["RoutePlan.ColDiffDistance"], 70), XPTable.Models.ColumnAlignment.Right, "F0");
      TimeSpanColumn tsc= new TimeSpanColumn(LC.Localizer["RoutePlan.LabelRouteTime"], 80);
      AddColumn(RoutesTable, tsc, XPTable.Models.ColumnAlignment.Right);
      // The time columns show no days part and include seconds. The flags are set after AddColumn,
      // which has already applied the saved width and visibility.
      tsc.FormatWithDays = false; tsc.FormatWithSec = true;
      tsc= new TimeSpanColumn(LC.Localizer["RoutePlan.LabelOptimalTime"], 80);
      AddColumn(RoutesTable, tsc, XPTable.Models.ColumnAlignment.Right);
      tsc.FormatWithDays = false; tsc.FormatWithSec = true;
      tsc= new TimeSpanColumn(LC.Localizer["RoutePlan.LabelDiffTime"], 80);
      AddColumn(RoutesTable, tsc, XPTable.Models.ColumnAlignment.Right);
      tsc.FormatWithDays = false; tsc.FormatWithSec = true;

      AddColumn(PointTable, new NumberColumn(LC.Localizer["Common.Lp"], 50), XPTable.Models.ColumnAlignment.Left);
      AddColumn(PointTable, new NumberColumn(LC.Localizer["RoutePlan.OptimalNumber"], 50), XPTable.Models.ColumnAlignment.Left);
      AddColumn(PointTable, new TextColumn(LC.Localizer["RoutePlan.Contractor"], 160), XPTable.Models.ColumnAlignment.Left);
      AddColumn(PointTable, new TextColumn(LC.Localizer["Common.LabelAdress"], 200), XPTable.Models.ColumnAlignment.Left);
      AddColumn(PointTable, new NumberColumn(LC.Localizer["RoutePlan.Distance"], 60), XPTable.Models.ColumnAlignment.Right, "F1");
      tsc = new TimeSpanColumn(LC.Localizer["RoutePlan.SegnentTime"], 80);
      AddColumn(PointTable, tsc, XPTable.Models.ColumnAlignment.Right);
      tsc.FormatWithDays = false; tsc.FormatWithSec = true;
    }
    /// <summary>
    /// Every column is made sortable, and each user sort then feeds the EndSort handlers that
    /// record the column and order.
    /// </summary>
    private void AddColumn(BrwsTable tab, XPTable.Models.Column col, XPTable.Models.ColumnAlignment al)
    {
      col.Alignment = al;
      col.Sortable = true;
      // Saved settings are looked up by column position, so changing the order of the AddColumn
      // calls mixes up the stored widths and visibility.
      ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(Info.IdForm, tab.ColumnModel.Columns.Count);
      if (cs != null)
      {
        col.Width = cs.Width;
        col.Visible = cs.Visible;
      }
      tab.ColumnModel.Columns.Add(col);
    }
    /// <summary>
    /// Sets the display format, then lets the common overload apply alignment and saved settings.
    /// </summary>
    private void AddColumn(BrwsTable tab, XPTable.Models.Column col, XPTable.Models.ColumnAlignment al, string format)
    {
      col.Format = format;
      AddColumn(tab, col, al);
    }
    /// <summary>
    /// These buttons act on a single selected route.
    /// </summary>
    private void EnableButtons(bool enabled)
    {
      BtnOptimalize.Enabled = enabled;
      BtnShowAreas.Enabled = enabled;
      BtnShowOptimized.Enabled = enabled;
      BtnShowPlanned.Enabled = enabled;
      BtnMap.Enabled = enabled;
      BtnPrint.Enabled = enabled;
      BtnPrintPreview.Enabled = enabled;
      BtnExportExcel.Enabled = enabled;
      BtnExportPDF.Enabled = enabled;
    }
    #endregion
    #region InicjalizacjaForm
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
    /// <summary>
    /// Builds the layout: a top toolbar, an upper panel with the vehicle tree and the routes table
    /// under the date pickers, and a lower panel with the points table and its toolbar beside the
    /// map and its toolbar. It also wires the picker CloseUp, table EndSort and SelectionChanged,
    /// button click and map panel resize events. The view toggles start checked but disabled.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx6 = new DevComponents.DotNetBar.PanelEx();
      this.RouteMap = new Torlafen.MapControl.MapCtrl();
      this.bar3 = new DevComponents.DotNetBar.Bar();
      this.BtnShowAreas = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowPlanned = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowOptimized = new DevComponents.DotNetBar.ButtonItem();
      this.BtnMap = new DevComponents.DotNetBar.ButtonItem();
      this.expandableSplitter3 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.panelEx5 = new DevComponents.DotNetBar.PanelEx();
      this.PointTable = new Torlafen.CommonComp.BrwsTable(this.components);
      this.bar2 = new DevComponents.DotNetBar.Bar();
      this.BtnOptimalize = new DevComponents.DotNetBar.ButtonItem();
      this.BtnPrintPreview = new DevComponents.DotNetBar.ButtonItem();
      this.BtnPrint = new DevComponents.DotNetBar.ButtonItem();
      this.BtnExportPDF = new DevComponents.DotNetBar.ButtonItem();
      this.BtnExportExcel = new DevComponents.DotNetBar.ButtonItem();
      this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
      this.RoutesTable = new Torlafen.CommonComp.BrwsTable(this.components);
      this.LFilterFrom = new System.Windows.Forms.Label();
      this.DtFilterTo = new System.Windows.Forms.DateTimePicker();
      this.DtFilterFrom = new System.Windows.Forms.DateTimePicker();
      this.LFilterTo = new System.Windows.Forms.Label();
      this.expandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.MOTreeView = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
      this.bar1 = new DevComponents.DotNetBar.Bar();
      this.BtnImport = new DevComponents.DotNetBar.ButtonItem();
      this.BtnDelRoutes = new DevComponents.DotNetBar.ButtonItem();
      this.BtnShowRoutesOnMap = new DevComponents.DotNetBar.ButtonItem();
      this.panelEx1.SuspendLayout();
      this.panelEx3.SuspendLayout();
      this.panelEx6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bar3)).BeginInit();
      this.panelEx5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PointTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
      this.panelEx2.SuspendLayout();
      this.panelEx4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RoutesTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
      this.SuspendLayout();
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx1.Controls.Add(this.panelEx3);
      this.panelEx1.Controls.Add(this.expandableSplitter1);
      this.panelEx1.Controls.Add(this.panelEx2);
      this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx1.Location = new System.Drawing.Point(0, 25);
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Size = new System.Drawing.Size(921, 441);
      this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      this.panelEx1.TabIndex = 0;
      // 
      // panelEx3
      // 
      this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx3.Controls.Add(this.panelEx6);
      this.panelEx3.Controls.Add(this.expandableSplitter3);
      this.panelEx3.Controls.Add(this.panelEx5);
      this.panelEx3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx3.Location = new System.Drawing.Point(0, 339);
      this.panelEx3.Name = "panelEx3";
      this.panelEx3.Size = new System.Drawing.Size(921, 102);
      this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx3.Style.GradientAngle = 90;
      this.panelEx3.TabIndex = 2;
      // 
      // panelEx6
      // 
      this.panelEx6.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx6.Controls.Add(this.RouteMap);
      this.panelEx6.Controls.Add(this.bar3);
      this.panelEx6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx6.Location = new System.Drawing.Point(541, 0);
      this.panelEx6.Name = "panelEx6";
      this.panelEx6.Size = new System.Drawing.Size(380, 102);
      this.panelEx6.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx6.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx6.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx6.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx6.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx6.Style.GradientAngle = 90;
      this.panelEx6.TabIndex = 2;
      this.panelEx6.Resize += new System.EventHandler(this.OnMapPanelResize);
      // 
      // RouteMap
      // 
      this.RouteMap.AnimationPanelVisible = false;
      this.RouteMap.Cursor = System.Windows.Forms.Cursors.Default;
      this.RouteMap.Dock = System.Windows.Forms.DockStyle.Fill;
      this.RouteMap.EditedArea = null;
      this.RouteMap.EditorObj = null;
      this.RouteMap.EmptyMap = false;
      this.RouteMap.Location = new System.Drawing.Point(0, 25);
      this.RouteMap.MapCrossVisible = false;
      this.RouteMap.MapFocusOnComplete = false;
      this.RouteMap.MapScaleVisible = false;
      this.RouteMap.MapZoomBkgColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
      this.RouteMap.Name = "RouteMap";
      this.RouteMap.Size = new System.Drawing.Size(380, 77);
      this.RouteMap.TabIndex = 1;
      // 
      // bar3
      // 
      this.bar3.AntiAlias = true;
      this.bar3.Dock = System.Windows.Forms.DockStyle.Top;
      this.bar3.DockSide = DevComponents.DotNetBar.eDockSide.Document;
      this.bar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnShowAreas,
            this.BtnShowPlanned,
            this.BtnShowOptimized,
            this.BtnMap});
      this.bar3.Location = new System.Drawing.Point(0, 0);
      this.bar3.Name = "bar3";
      this.bar3.Size = new System.Drawing.Size(380, 25);
      this.bar3.Stretch = true;
      this.bar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.bar3.TabIndex = 0;
      this.bar3.TabStop = false;
      this.bar3.Text = "bar3";
      // 
      // BtnShowAreas
      // 
      this.BtnShowAreas.AutoCheckOnClick = true;
      this.BtnShowAreas.Checked = true;
      this.BtnShowAreas.Enabled = false;
      this.BtnShowAreas.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnShowAreas.Name = "BtnShowAreas";
      this.BtnShowAreas.Click += new System.EventHandler(this.OnBtnChangeMapViewClick);
      // 
      // BtnShowPlanned
      // 
      this.BtnShowPlanned.AutoCheckOnClick = true;
      this.BtnShowPlanned.Checked = true;
      this.BtnShowPlanned.Enabled = false;
      this.BtnShowPlanned.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnShowPlanned.Name = "BtnShowPlanned";
      this.BtnShowPlanned.Click += new System.EventHandler(this.OnBtnChangeMapViewClick);
      // 
      // BtnShowOptimized
      // 
      this.BtnShowOptimized.AutoCheckOnClick = true;
      this.BtnShowOptimized.Checked = true;
      this.BtnShowOptimized.Enabled = false;
      this.BtnShowOptimized.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnShowOptimized.Name = "BtnShowOptimized";
      this.BtnShowOptimized.Click += new System.EventHandler(this.OnBtnChangeMapViewClick);
      // 
      // BtnMap
      // 
      this.BtnMap.BeginGroup = true;
      this.BtnMap.Enabled = false;
      this.BtnMap.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnMap.Name = "BtnMap";
      this.BtnMap.Click += new System.EventHandler(this.OnBtnMapClick);
      // 
      // expandableSplitter3
      // 
      this.expandableSplitter3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter3.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter3.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.expandableSplitter3.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter3.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter3.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter3.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter3.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter3.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter3.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter3.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter3.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
      this.expandableSplitter3.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
      this.expandableSplitter3.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedHighlight;
      this.expandableSplitter3.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.expandableSplitter3.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter3.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter3.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter3.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter3.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter3.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter3.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter3.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter3.Location = new System.Drawing.Point(535, 0);
      this.expandableSplitter3.Name = "expandableSplitter3";
      this.expandableSplitter3.Size = new System.Drawing.Size(6, 102);
      this.expandableSplitter3.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
      this.expandableSplitter3.TabIndex = 1;
      this.expandableSplitter3.TabStop = false;
      // 
      // panelEx5
      // 
      this.panelEx5.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx5.Controls.Add(this.PointTable);
      this.panelEx5.Controls.Add(this.bar2);
      this.panelEx5.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelEx5.Location = new System.Drawing.Point(0, 0);
      this.panelEx5.Name = "panelEx5";
      this.panelEx5.Size = new System.Drawing.Size(535, 102);
      this.panelEx5.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx5.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx5.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx5.Style.GradientAngle = 90;
      this.panelEx5.TabIndex = 0;
      // 
      // PointTable
      // 
      this.PointTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.PointTable.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PointTable.FullRowSelect = true;
      this.PointTable.GridLines = XPTable.Models.GridLines.Both;
      this.PointTable.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.PointTable.Location = new System.Drawing.Point(0, 25);
      this.PointTable.Name = "PointTable";
      this.PointTable.Size = new System.Drawing.Size(535, 77);
      this.PointTable.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.PointTable.TabIndex = 1;
      this.PointTable.Text = "brwsTable1";
      this.PointTable.EndSort += new XPTable.Events.ColumnEventHandler(this.OnPointsSortEnd);
      // 
      // bar2
      // 
      this.bar2.AntiAlias = true;
      this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
      this.bar2.DockSide = DevComponents.DotNetBar.eDockSide.Left;
      this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnOptimalize,
            this.BtnPrintPreview,
            this.BtnPrint,
            this.BtnExportPDF,
            this.BtnExportExcel});
      this.bar2.Location = new System.Drawing.Point(0, 0);
      this.bar2.Name = "bar2";
      this.bar2.Size = new System.Drawing.Size(535, 25);
      this.bar2.Stretch = true;
      this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.bar2.TabIndex = 0;
      this.bar2.TabStop = false;
      this.bar2.Text = "bar2";
      // 
      // BtnOptimalize
      // 
      this.BtnOptimalize.Enabled = false;
      this.BtnOptimalize.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnOptimalize.Name = "BtnOptimalize";
      this.BtnOptimalize.Text = "Optymalizacja";
      this.BtnOptimalize.Click += new System.EventHandler(this.OnBtnOptimalizeclick);
      // 
      // BtnPrintPreview
      // 
      this.BtnPrintPreview.BeginGroup = true;
      this.BtnPrintPreview.Enabled = false;
      this.BtnPrintPreview.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnPrintPreview.Name = "BtnPrintPreview";
      this.BtnPrintPreview.Click += new System.EventHandler(this.OnBtnPreviewClick);
      // 
      // BtnPrint
      // 
      this.BtnPrint.Enabled = false;
      this.BtnPrint.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnPrint.Name = "BtnPrint";
      this.BtnPrint.Click += new System.EventHandler(this.OnBtnPrintClick);
      // 
      // BtnExportPDF
      // 
      this.BtnExportPDF.Enabled = false;
      this.BtnExportPDF.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnExportPDF.Name = "BtnExportPDF";
      this.BtnExportPDF.Click += new System.EventHandler(this.OnBtnExportPDFClick);
      // 
      // BtnExportExcel
      // 
      this.BtnExportExcel.Enabled = false;
      this.BtnExportExcel.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnExportExcel.Name = "BtnExportExcel";
      this.BtnExportExcel.Click += new System.EventHandler(this.OnBtnExportXLSClick);
      // 
      // expandableSplitter1
      // 
      this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.expandableSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
      this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
      this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
      this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedHighlight;
      this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter1.Location = new System.Drawing.Point(0, 333);
      this.expandableSplitter1.MinSize = 250;
      this.expandableSplitter1.Name = "expandableSplitter1";
      this.expandableSplitter1.Size = new System.Drawing.Size(921, 6);
      this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
      this.expandableSplitter1.TabIndex = 1;
      this.expandableSplitter1.TabStop = false;
      // 
      // panelEx2
      // 
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx2.Controls.Add(this.panelEx4);
      this.panelEx2.Controls.Add(this.expandableSplitter2);
      this.panelEx2.Controls.Add(this.MOTreeView);
      this.panelEx2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelEx2.Location = new System.Drawing.Point(0, 0);
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Size = new System.Drawing.Size(921, 333);
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      this.panelEx2.TabIndex = 0;
      // 
      // panelEx4
      // 
      this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx4.Controls.Add(this.RoutesTable);
      this.panelEx4.Controls.Add(this.LFilterFrom);
      this.panelEx4.Controls.Add(this.DtFilterTo);
      this.panelEx4.Controls.Add(this.DtFilterFrom);
      this.panelEx4.Controls.Add(this.LFilterTo);
      this.panelEx4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx4.Location = new System.Drawing.Point(260, 0);
      this.panelEx4.Name = "panelEx4";
      this.panelEx4.Size = new System.Drawing.Size(661, 333);
      this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx4.Style.GradientAngle = 90;
      this.panelEx4.TabIndex = 6;
      // 
      // RoutesTable
      // 
      this.RoutesTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.RoutesTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.RoutesTable.FullRowSelect = true;
      this.RoutesTable.GridLines = XPTable.Models.GridLines.Both;
      this.RoutesTable.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.RoutesTable.Location = new System.Drawing.Point(0, 29);
      this.RoutesTable.MultiSelect = true;
      this.RoutesTable.Name = "RoutesTable";
      this.RoutesTable.Size = new System.Drawing.Size(661, 304);
      this.RoutesTable.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.RoutesTable.TabIndex = 6;
      this.RoutesTable.EndSort += new XPTable.Events.ColumnEventHandler(this.OnEndRoutesSort);
      this.RoutesTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnSelectedRouteChanged);
      // 
      // LFilterFrom
      // 
      this.LFilterFrom.Location = new System.Drawing.Point(4, 3);
      this.LFilterFrom.Name = "LFilterFrom";
      this.LFilterFrom.Size = new System.Drawing.Size(48, 20);
      this.LFilterFrom.TabIndex = 2;
      this.LFilterFrom.Text = "-Od:";
      this.LFilterFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DtFilterTo
      // 
      this.DtFilterTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.DtFilterTo.Location = new System.Drawing.Point(216, 3);
      this.DtFilterTo.Name = "DtFilterTo";
      this.DtFilterTo.Size = new System.Drawing.Size(102, 20);
      this.DtFilterTo.TabIndex = 5;
      this.DtFilterTo.CloseUp += new System.EventHandler(this.OnFilterToChanged);
      // 
      // DtFilterFrom
      // 
      this.DtFilterFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.DtFilterFrom.Location = new System.Drawing.Point(58, 3);
      this.DtFilterFrom.Name = "DtFilterFrom";
      this.DtFilterFrom.Size = new System.Drawing.Size(102, 20);
      this.DtFilterFrom.TabIndex = 3;
      this.DtFilterFrom.CloseUp += new System.EventHandler(this.OnFilterFromChanged);
      // 
      // LFilterTo
      // 
      this.LFilterTo.Location = new System.Drawing.Point(166, 3);
      this.LFilterTo.Name = "LFilterTo";
      this.LFilterTo.Size = new System.Drawing.Size(44, 20);
      this.LFilterTo.TabIndex = 4;
      this.LFilterTo.Text = "-Do:";
      this.LFilterTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // expandableSplitter2
      // 
      this.expandableSplitter2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter2.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter2.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.expandableSplitter2.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter2.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter2.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter2.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter2.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter2.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter2.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter2.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter2.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
      this.expandableSplitter2.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
      this.expandableSplitter2.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedHighlight;
      this.expandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.expandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter2.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBackground;
      this.expandableSplitter2.Location = new System.Drawing.Point(254, 0);
      this.expandableSplitter2.MinSize = 100;
      this.expandableSplitter2.Name = "expandableSplitter2";
      this.expandableSplitter2.Size = new System.Drawing.Size(6, 333);
      this.expandableSplitter2.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
      this.expandableSplitter2.TabIndex = 1;
      this.expandableSplitter2.TabStop = false;
      // 
      // MOTreeView
      // 
      this.MOTreeView.Dock = System.Windows.Forms.DockStyle.Left;
      this.MOTreeView.Location = new System.Drawing.Point(0, 0);
      this.MOTreeView.Name = "MOTreeView";
      this.MOTreeView.Size = new System.Drawing.Size(254, 333);
      this.MOTreeView.TabIndex = 0;
      // 
      // bar1
      // 
      this.bar1.AntiAlias = true;
      this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnImport,
            this.BtnDelRoutes,
            this.BtnShowRoutesOnMap});
      this.bar1.Location = new System.Drawing.Point(0, 0);
      this.bar1.Name = "bar1";
      this.bar1.Size = new System.Drawing.Size(921, 25);
      this.bar1.Stretch = true;
      this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.bar1.TabIndex = 1;
      this.bar1.TabStop = false;
      this.bar1.Text = "bar1";
      // 
      // BtnImport
      // 
      this.BtnImport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.BtnImport.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnImport.Name = "BtnImport";
      this.BtnImport.Text = "Import";
      this.BtnImport.Click += new System.EventHandler(this.OnBtnImportClick);
      // 
      // BtnDelRoutes
      // 
      this.BtnDelRoutes.BeginGroup = true;
      this.BtnDelRoutes.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnDelRoutes.Name = "BtnDelRoutes";
      this.BtnDelRoutes.Click += new System.EventHandler(this.OnBtnDelRoutesClick);
      // 
      // BtnShowRoutesOnMap
      // 
      this.BtnShowRoutesOnMap.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
      this.BtnShowRoutesOnMap.Name = "BtnShowRoutesOnMap";
      this.BtnShowRoutesOnMap.Click += new System.EventHandler(this.OnBtnShowRotesOnMapClick);
      // 
      // FSolleniaRoutePlanning
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(921, 466);
      this.Controls.Add(this.panelEx1);
      this.Controls.Add(this.bar1);
      this.Name = "FSolleniaRoutePlanning";
      this.Text = "FSolleniaRoutePlanning";
      this.panelEx1.ResumeLayout(false);
      this.panelEx3.ResumeLayout(false);
      this.panelEx6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bar3)).EndInit();
      this.panelEx5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.PointTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
      this.panelEx2.ResumeLayout(false);
      this.panelEx4.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.RoutesTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
