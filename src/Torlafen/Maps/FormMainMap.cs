/*
 * Main map window of the Maps module: it hosts the map control MapCtrl1, a toolbar that switches
 * the control's mouse mode or view, and a status bar that shows cursor coordinates, progress and
 * elapsed time. At Load the form subscribes to the control's events, which then drive most
 * updates. Map generation runs as a start/stop pair: start disables the toolbar, resets the
 * progress bar and starts Timer1; stop restores all three. Shared state is the remembered
 * prev/next history position, the generation start time and a flag that tells manual resizes from
 * programmatic ones. InitContent, called from the plugin host, creates the two configuration
 * panels that the config buttons later show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.MapControl;
using Torlafen.Maps.Properties;
using DataT = Torlafen.DataTypes;
using DevComponents.DotNetBar;
using MInf = Torlafen.Maps.ModuleInfo;
namespace Torlafen.Maps
{
  public partial class FormMainMap : CFBaseForm, LangTools.ILocalizable, Plugins.IFormPlugin, Plugins.IFormInitialize
  {
    /// <summary>
    /// Static, so every FormMainMap instance reads and writes the same FormInfo through the Info
    /// property.
    /// </summary>
    static Plugins.FormInfo mFormInfo;

    /// <summary>
    /// Single instance updated in place on each mouse move and then formatted into the status bar.
    /// </summary>
    private LonLat CursorCoords = new LonLat(20.92, 52.24);
    private bool mNoRefresh = false;
    /// <summary>
    /// True while the user is dragging the border, and also from construction until Shown, so
    /// Resize does not refresh the map then.
    /// </summary>
    private bool mHandResizeBegin = true;
    /// <summary>
    /// Last history position reported by the map control, kept so BarBtnsEnable can restore the
    /// arrow buttons after generation.
    /// </summary>
    private PrevNext mPrevNext = new PrevNext();

    /// <summary>
    /// Both panels stay null until InitContent runs; the config button handlers use them without a
    /// null check.
    /// </summary>
    private DigitLayersPanel mDigLayerPanel = null;
    private POIPanel mPOIPanel=null;
    /// <summary>
    /// Start and stop times of the current map generation, used for the elapsed time in the status
    /// bar.
    /// </summary>
    private DateTime mStartGenerate;
    private DateTime mStopGenerate;
    const int WM_SYSCOMMAND = 0x0112;
    const int SC_MINIMIZE = 0xF020;
    const int SC_MAXIMIZE = 0xF030;

    public FormMainMap()
    {
      
      InitializeComponent();
      // The map source is set before the DesignMode check, so the designer gets it too; images and
      // text are loaded only at run time.
      MapCtrl1.SetMapSource(MInf.ModInfo.GetMapDataSource());
      if (DesignMode)
        return;
      SetButtonImages();
      Localize();
    }

    public void Localize()
    {
      // With no localizer the title and tooltips keep their designer values.
      if (LangTools.LC.Localizer != null)
      {
        this.Text =LangTools.LC.Localizer["Maps.FormMainMapTitle"];

        // Each tooltip takes a localized title and a localized hint body; the toolbar groups
        // (view, editor) share one title key per group.
        this.Tooltips.SetSuperTooltip(this.BtnDefault, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.BtnDefaultTitle"], "", LangTools.LC.Localizer["Maps.BtnDefaultHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnHand, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.BtnHandTitle"], "", LangTools.LC.Localizer["Maps.BtnHandHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnZoomArea, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.BtnZoomPlusTitle"], "", LangTools.LC.Localizer["Maps.BtnZoomAreaHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnZoomMinus, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.BtnZoomMinusTitle"], "", LangTools.LC.Localizer["Maps.BtnZoomMinusHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnZoomPlus, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.BtnZoomPlusTitle"], "", LangTools.LC.Localizer["Maps.BtnZoomPlusHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnPrew, new SuperTooltipInfo(
                LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnPrewHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnNext, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnNextHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnRefresh, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnRefreshHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnShowAllObj, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnShowAllObjHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnShowAreaObj, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnShowAreaObjHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnShowRoutes, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnShowRoutesHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnShowPoints, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnShowPointsHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnAllCountry, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.ViewTitle"], "", LangTools.LC.Localizer["Maps.BtnAllCountryHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolygon, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.EditorTitle"], "", LangTools.LC.Localizer["Maps.BtnAreaEditorPolygonHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolyline, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.EditorTitle"], "", LangTools.LC.Localizer["Maps.BtnAreaEditorPolylineHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnAreaEditorCircle, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.EditorTitle"], "", LangTools.LC.Localizer["Maps.BtnAreaEditorCircleHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnCache, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.BtnCacheTitle"], "", LangTools.LC.Localizer["Maps.BtnCacheHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnMeasure, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.MeasureDistanceTitle"], "", LangTools.LC.Localizer["Maps.MeasureDistanceHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnDigMapCfg, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.DigMapsCfgTitle"], "", LangTools.LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Gray));
        this.Tooltips.SetSuperTooltip(this.BtnPoiCfg, new SuperTooltipInfo(
        LangTools.LC.Localizer["Maps.PoiCfgTitle"], "", LangTools.LC.Localizer["Maps.PoiCfgHint"], null, null, eTooltipColor.Gray));

      }
    }
    #region Plugins.IFormPlugin Members

    /// <summary>
    /// Setting this on any instance replaces the value for all instances, since the backing field
    /// is static.
    /// </summary>
    public Plugins.FormInfo Info
    {
      get
      {
        return mFormInfo;
      }
      set
      {
        mFormInfo = value;
      }
    }

    public Icon FormIcon
    {
      get 
      {
        return base.Icon;
      }
    }

    public Dictionary<Plugins.EFormImage, Image> FormImages
    {
      get
      {
        return null;
      }
    }
    #endregion

    /// <summary>
    /// Each panel is bound to MapCtrl1 and this form's Name; its config button is visible only when
    /// the matching AGS data source (ExternMDS or PoiDS) is non-null. Returns true in every case.
    /// </summary>
    public bool InitContent()
    {
      mDigLayerPanel = new DigitLayersPanel(this.MapCtrl1, this.Name);
      mDigLayerPanel.InitContent();
      if (AGS.ExternMDS == null)
        BtnDigMapCfg.Visible = false;
      else
        BtnDigMapCfg.Visible = true;

      mPOIPanel = new POIPanel(this.MapCtrl1, this.Name);
      mPOIPanel.InitContent();
      if (AGS.PoiDS == null)
        BtnPoiCfg.Visible = false;
      else
        BtnPoiCfg.Visible = true;
      return true;
    }

    /// <summary>
    /// Each mode button stores its MapCtrl mode as a boxed Int32; BtnsToolBar_Click unboxes the Tag
    /// straight back to the enum.
    /// </summary>
    private void LoadTagsToBtns()
    {
      this.BtnDefault.Tag = (Int32)MapCtrl.EMoveMouseMapMode.Default;
      this.BtnHand.Tag = (Int32)MapCtrl.EMoveMouseMapMode.Hand;
      this.BtnCache.Tag = (Int32)MapCtrl.EMoveMouseMapMode.SetCache;
      this.BtnZoomArea.Tag = (Int32)MapCtrl.EMoveMouseMapMode.ZoomArea;
      this.BtnAreaEditorPolygon.Tag = (Int32)MapCtrl.EMoveMouseMapMode.AreaPolygon;
      this.BtnZoomMinus.Tag = (Int32)MapCtrl.EMoveMouseMapMode.ZoomMinus;
      this.BtnZoomPlus.Tag = (Int32)MapCtrl.EMoveMouseMapMode.ZoomPlus;
      this.BtnAreaEditorPolygon.Tag = (Int32)MapCtrl.EMoveMouseMapMode.AreaPolygon;
      this.BtnAreaEditorPolyline.Tag = (Int32)MapCtrl.EMoveMouseMapMode.AreaPolyLine;
      this.BtnAreaEditorCircle.Tag = (Int32)MapCtrl.EMoveMouseMapMode.AreaCircle;
      this.BtnMeasure.Tag = (Int32)MapCtrl.EMoveMouseMapMode.MeasureDistance;
    }

    /// <summary>
    /// Handler for MapCtrl1.OnMapMouseMove, subscribed in Load.
    /// </summary>
    private void ShowLonLat(object sender, LonLatEventArgs e)
    {
      CursorCoords.SetLonLat(e.LL);
      DisplayCursorCoords();
    }
    /// <summary>
    /// idx is the zero-based position in a history of cnt views. With idx 0 and cnt 3, Next is
    /// enabled and Prev is disabled; with idx 2 and cnt 3, Next is disabled and Prev is enabled.
    /// </summary>
    private void MapCtrl1_OnPrevNext(int idx, int cnt)
    {
      mPrevNext.Idx = idx;
      mPrevNext.Cnt = cnt;
      if (idx + 1 < cnt)
        this.BtnNext.Enabled = true;
      else
        this.BtnNext.Enabled = false;

      if (idx > 0)
        this.BtnPrew.Enabled = true;
      else
        this.BtnPrew.Enabled = false;
    }
    /// <summary>
    /// Host notifications go through ContentNotify with ActIndex, so the host shows or hides its
    /// own progress in step with this form.
    /// </summary>
    private void MapCtrl1_OnStartStopGenerate(bool isStart)
    {

      if (isStart)
      {
        mStartGenerate = System.DateTime.Now;

        MapStatusBar1.LabelTime.Text = "";
        this.BarBtnsEnable(false);
        MapStatusBar1.ProgressBar.Value = 0;
        this.MapStatusBar1.LabelStatus.Text = LangTools.LC.Localizer["Maps.WaitForData"];
        if (ContentNotify != null)
          ContentNotify(this, new Plugins.ContentNotifyArgs(ActIndex, Plugins.EContentNotifyType.ProgressVisible));
        Timer1.Enabled = true;
      }
      else
      {
        mStopGenerate = System.DateTime.Now;
        // Truncates to whole seconds before formatting: 83.7 s becomes 83 s and shows as 00:01:23.
        TimeSpan ts0 = TimeSpan.FromSeconds((long)(mStopGenerate - mStartGenerate).TotalSeconds);
        MapStatusBar1.LabelTime.Text = ts0.ToString();
        this.BarBtnsEnable(true);
        MapStatusBar1.ProgressBar.Value = 0;
        this.MapStatusBar1.LabelStatus.Text = LangTools.LC.Localizer["Maps.DataReady"];
        if (ContentNotify != null)
          ContentNotify(this, new Plugins.ContentNotifyArgs(ActIndex, Plugins.EContentNotifyType.ProgressInvisible));
        Timer1.Enabled = false;
      }
    }
    /// <summary>
    /// The loop enables or disables every item in bar2 alike. When enabling, the prev/next rule is
    /// applied again, so the arrows are not enabled where the history has no step in that
    /// direction.
    /// </summary>
    private void BarBtnsEnable(bool enable)
    {
      foreach (DevComponents.DotNetBar.BaseItem bti in bar2.Items)
        bti.Enabled = enable;
      if (enable)
      {
        if (mPrevNext.Idx + 1 < mPrevNext.Cnt)
          this.BtnNext.Enabled = true;
        else
          this.BtnNext.Enabled = false;

        if (mPrevNext.Idx > 0)
          this.BtnPrew.Enabled = true;
        else
          this.BtnPrew.Enabled = false;
      }
    }

    /// <summary>
    /// Handler for OnMapEditorAcceptPts: builds a text with one line per accepted point, each after
    /// a newline, and shows it in a message box.
    /// </summary>
    private void SaveAreaToDB(object sender, AreaEditorEventArgs e)
    {
      String str = "";
      foreach (var p in e.Area.PointList)
      {
        str += "\n"+p.ToString();
      }
      TorlafenMessageBox.Show(str);
    }

    private void DisplayCursorCoords()
    {
      // The type is set to Degree just before the test, so only the first branch runs here.
      MapCtrl1.MapCoordsType = MapCtrl.ECoordsType.Degree;
      if (MapCtrl1.MapCoordsType == MapCtrl.ECoordsType.Degree)
      {

        MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{x}6 {k}");
        MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{X}6 {K}");
      }
      else
      {
        MapStatusBar1.LabelLon.Text = CursorCoords.FromatString("{d}{o}  {m}'  {s}\" {k}");
        MapStatusBar1.LabelLat.Text = CursorCoords.FromatString("{D}{o}  {M}'  {S}\" {K}");
      }
    }
    #region Layers
    private void LoadLayers()
    {
    }

    private void ShowLayersInLV()
    {
    }
    #endregion

    /// <summary>
    /// A sender that is not a BaseItem leaves mode at the enum's zero value. The measure button
    /// toggles: if measuring is already active it is unchecked, the mode goes back to Default and
    /// the map is redrawn; otherwise any edited area is cleared and a new PolyLineMeasure editor is
    /// set before the mode from the Tag is applied.
    /// </summary>
    private void BtnsToolBar_Click(object sender, EventArgs e)
    {
      BaseItem bti = sender as BaseItem;
      MapCtrl.EMoveMouseMapMode mode=0;
      if (bti != null)
      {
        mode = (MapCtrl.EMoveMouseMapMode)bti.Tag;
        if (bti.Name == "BtnMeasure")
        {
          if (MapCtrl1.MapMoveMode == MapCtrl.EMoveMouseMapMode.MeasureDistance)
          {
            ButtonItem bi = bti as ButtonItem;
            bi.Checked = false;
            MapCtrl1.MapMoveMode = mode = MapCtrl.EMoveMouseMapMode.Default;
            MapCtrl1.MapRefresh();
          }
          else
          {
            MapCtrl1.EditedArea = null;
            MapCtrl1.EditorObj = new PolyLineMeasure();
          }
        }
      }
      // Runs on every path, so the mode chosen above (Tag value, Default or zero) is what the
      // control keeps.
      MapCtrl1.MapMoveMode = mode;
    }

    private void BtnAllCountry_Click(object sender, EventArgs e)
    {
      
      // Upper-left corner (lon 14, lat 55) and lower-right corner (lon 24, lat 49) of a fixed area
      // passed to MapShowArea.
      LonLat lu = new LonLat(14, 55.0);
      LonLat rl = new LonLat(24, 49.0);
      MapCtrl1.MapShowArea(lu, rl);
    }

    private void BtnShowAllObj_Click(object sender, EventArgs e)
    {
      // Each Show button passes the object types that MapShowVisibleObjects should bring into
      // view; this one passes all three.
      MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area, MapObjType.Rout, MapObjType.Points });
    }

    private void BtnShowAreaObj_Click(object sender, EventArgs e)
    {
      MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area });
    }

    private void BtnShowRoutes_Click(object sender, EventArgs e)
    {
      MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Rout });
    }

    private void BtnShowPoints_Click(object sender, EventArgs e)
    {
      MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Points });
    }
    private void LoadDefaultCachePath()
    {
    }

    /// <summary>
    /// Tags are loaded before any toolbar click can happen, so BtnsToolBar_Click can unbox them.
    /// The control events are wired here and not in the constructor.
    /// </summary>
    private void FormMainMap_Load(object sender, EventArgs e)
    {

      LoadLayers();
      LoadTagsToBtns();

      MapCtrl1.OnMapMouseMove += new LonLatDelegate(ShowLonLat);
      MapCtrl1.OnMapEditorAcceptPts += new AreaEditorDelegate(SaveAreaToDB);
      MapCtrl1.OnProgressGenerate += new ProgressGenerate(MapCtrl1_OnProgressGenerate);
      MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
      MapCtrl1.OnPrevNext += new PrevNextDelegate(MapCtrl1_OnPrevNext);
      
      MapCtrl1.MapScaleVisible = true;
    }

    private void FormMainMap_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Stops the progress timer so it no longer ticks against the status bar while the form
      // closes.
      Timer1.Stop();
    }

    /// <summary>
    /// Real progress only moves the bar forward; a value below the current one (for example one the
    /// timer set) is ignored.
    /// </summary>
    private void MapCtrl1_OnProgressGenerate(int percent)
    {
      if (MapStatusBar1.ProgressBar.Value > percent)
        return;
      this.MapStatusBar1.ProgressBar.Value = percent;
    }

    /// <summary>
    /// Simulated progress while data is awaited: starting from 0, each tick adds 4 (4, 8 … 88); the
    /// next step would be 92, which is over 90, so the timer turns itself off with the bar at 88.
    /// </summary>
    private void Timer1_Tick(object sender, EventArgs e)
    {
     
      int val=MapStatusBar1.ProgressBar.Value + 4;
      if(val > 90)
      {
        Timer1.Enabled = false;
      }else
        MapStatusBar1.ProgressBar.Value = val;
    }

    /// <summary>
    /// A manual drag ends with one refresh here, not one per Resize event.
    /// </summary>
    private void FormMainMap_ResizeEnd(object sender, EventArgs e)
    {
      this.MapCtrl1.RefreshMapView();
      mHandResizeBegin = false;
    }

    private void FormMainMap_ResizeBegin(object sender, EventArgs e)
    {
      mHandResizeBegin = true;
    }

    /// <summary>
    /// Clearing the flag only after the first show keeps startup layout resizes from refreshing the
    /// map. The initial view is centred at lon 20, lat 52, with 6 passed as the second argument of
    /// MapShowMidPoint.
    /// </summary>
    private void FormMainMap_Shown(object sender, EventArgs e)
    {
      mHandResizeBegin = false;
      this.ShowLayersInLV();
      MapCtrl1.MapShowMidPoint(new LonLat(20,52), 6);
    }

    /// <summary>
    /// Resize events with no ResizeBegin before them refresh at once.
    /// </summary>
    private void FormMainMap_Resize(object sender, EventArgs e)
    {
      if (!mHandResizeBegin)
      {
        // only when form is resized programmatically
        MapCtrl1.RefreshMapView();
      }
    }

    private void BtnPrew_Click(object sender, EventArgs e)
    {
      MapCtrl1.PrevMapView();
    }

    private void BtnNext_Click(object sender, EventArgs e)
    {
      MapCtrl1.NextMapView();
    }

    private void BtnRefresh_Click(object sender, EventArgs e)
    {
      MapCtrl1.RefreshMapView();
    }

    private void BtnInfo_Click(object sender, System.EventArgs e)
    {
      AGS.ShowHelp(this, "FormMainMap");
    }


    /// <summary>
    /// The form icon comes from this module's resources; the button images come from the shared
    /// ResData resources.
    /// </summary>
    private void SetButtonImages()
    {
      this.Icon = Resources.Globe16;
      this.BtnInfo.Image = ResData.Properties.Resources.TbInfo16;
      this.BtnDefault.Image = ResData.Properties.Resources.DefaultCursor16;
      BtnHand.Image = ResData.Properties.Resources.Hand16;
      BtnZoomArea.Image = ResData.Properties.Resources.AreaSelect16;
      BtnZoomPlus.Image = ResData.Properties.Resources.ZoomIn216;
      BtnZoomMinus.Image = ResData.Properties.Resources.ZoomOut216;
      BtnPrew.Image = ResData.Properties.Resources.ArrowLeftGreen16;
      BtnNext.Image = ResData.Properties.Resources.ArrowRightGreen16;
      BtnRefresh.Image = ResData.Properties.Resources.Refresh16;
      BtnShowAllObj.Image = ResData.Properties.Resources.Zoom16;
      BtnShowAreaObj.Image = ResData.Properties.Resources.ObjectSelect16;
      BtnShowRoutes.Image = ResData.Properties.Resources.RoadSelect16;
      BtnShowPoints.Image = ResData.Properties.Resources.PointSelect16;
      BtnAllCountry.Image = ResData.Properties.Resources.PolandSelect16;
      BtnAreaEditorPolygon.Image = ResData.Properties.Resources.AddObjectPoligon16;
      BtnAreaEditorPolyline.Image = ResData.Properties.Resources.AddRoad16;
      BtnAreaEditorCircle.Image = ResData.Properties.Resources.AddObjectRound16;
      BtnMeasure.Image = ResData.Properties.Resources.Distance16;
      this.BtnDigMapCfg.Image = ResData.Properties.Resources.DigitalMap16;
      this.BtnPoiCfg.Image = ResData.Properties.Resources.poi16;
    }

    /// <summary>
    /// Accepts every right level and changes no controls.
    /// </summary>
    public override bool SetGrants(DataT.EUserRightLevel level)
    {
      return true;
    }

    /// <summary>
    /// Reuses the panel created in InitContent; it is shown owned by this form's Owner, and only
    /// when not already visible, so repeated clicks do not show it again.
    /// </summary>
    private void BtnDigMapCfg_Click(object sender, EventArgs e)
    {
      mDigLayerPanel.MinimizeBox = false;
      mDigLayerPanel.MaximizeBox = false;
      if (!mDigLayerPanel.Visible)
        mDigLayerPanel.Show(this.Owner);
    }

    /// <summary>
    /// Same pattern as BtnDigMapCfg_Click, for the POI panel.
    /// </summary>
    private void BtnPoiCfg_Click(object sender, EventArgs e)
    {
      mPOIPanel.MinimizeBox = false;
      mPOIPanel.MaximizeBox = false;
      if (!mPOIPanel.Visible)
        mPOIPanel.Show(this.Owner);
    }
    
  }
}
