/*
 * Hosts a map control for reports inside a docking panel, with a toolbar above it and a status bar
 * below. InitContent builds the map content window and its side panels, and subscribes this form
 * to the map control's events. FormMessageProc takes context messages from other forms and hands
 * their payload to the layers panel, which draws it. The map control's events drive the status
 * bar: generation start locks the toolbar and starts a timer-driven fake progress, generation stop
 * unlocks it, and OnPrevNext stores the view-history position that BarBtnsEnable later restores.
 * Toolbar mode buttons carry their mode in Tag, which is set on Load.
 */
namespace Torlafen.Maps
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.ComponentModel;
	using DevComponents.DotNetBar;
	using Torlafen.Plugins;
	using Torlafen.Kernel;
	using Torlafen.BaseForms;
	using Torlafen.MapControl;
	using Torlafen.LangTools;
	using Torlafen.CommonComp;

	public partial class FormReportsMap : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// View-history position (Idx, Cnt) last reported by OnPrevNext. BarBtnsEnable reads it
		/// after generation to rebuild the Prev and Next state.
		/// </summary>
		PrevNext mPrevNext = new PrevNext();
		private static FormInfo mFormInfo;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MINIMIZE = 0xF020;
		private const int SC_MAXIMIZE = 0xF030;
		private DevComponents.DotNetBar.ButtonItem BtnDefault;
		/// <summary>
		/// Shared cursor position. ShowLonLat overwrites it on each map mouse move, and
		/// DisplayCursorCoords formats it into the status bar.
		/// </summary>
		LonLat CursorCoords = new LonLat(20.92, 52.24);
		private DevComponents.DotNetBar.ButtonItem BtnHand;
		private DevComponents.DotNetBar.ButtonItem BtnZoomArea;
		private DevComponents.DotNetBar.ButtonItem BtnZoomMinus;
		private DevComponents.DotNetBar.ButtonItem BtnZoomPlus;
		private DevComponents.DotNetBar.LabelItem labelItem1;
		private DevComponents.DotNetBar.ButtonItem BtnPrew;
		private DevComponents.DotNetBar.ButtonItem BtnNext;
		private DevComponents.DotNetBar.ButtonItem BtnRefresh;
		private DevComponents.DotNetBar.LabelItem labelItem2;
		private DevComponents.DotNetBar.ButtonItem BtnShowAllObj;
		private DevComponents.DotNetBar.ButtonItem BtnShowAreaObj;
		private DevComponents.DotNetBar.ButtonItem BtnShowRoutes;
		private DevComponents.DotNetBar.ButtonItem BtnShowPoints;
		private DevComponents.DotNetBar.ButtonItem BtnAllCountry;
		private DevComponents.DotNetBar.LabelItem labelItem3;
		private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolygon;
		private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolyline;
		private DevComponents.DotNetBar.ButtonItem BtnAreaEditorCircle;
		/// <summary>
		/// Holds the time, status and coordinate labels and the progress bar that the generation,
		/// progress and mouse-move handlers write to.
		/// </summary>
		private MapStatusBar MapStatusBar1;
		private DevComponents.DotNetBar.ButtonItem BtnCache;
		private SuperTooltip Tooltips;
		/// <summary>
		/// BarBtnsEnable loops over this bar's Items, so any item added to it is locked while the
		/// map generates.
		/// </summary>
		internal Bar bar2;
		/// <summary>
		/// Ticks every 1500 ms (set in the designer). It is enabled on generation start and
		/// disabled on stop, at the 90 cap, and on closing.
		/// </summary>
		private System.Windows.Forms.Timer Timer1;
		/// <summary>
		/// Set on generation start and stop; their difference is shown as the elapsed time.
		/// </summary>
		DateTime mStartGenerate;
		DateTime mStopGenerate;
		/// <summary>
		/// Docking host for the content window and every panel that InitContent creates.
		/// </summary>
		protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel = null;
		
		/// <summary>
		/// The content window and side panels stay null until InitContent runs.
		/// </summary>
		FormMapContent mContent = null;
		FormLayersPanel mLayerPanel = null;
		DigitLayersPanel mDigLayerPanel = null;
		POIPanel mPOIPanel = null;
		
		MapRepProperties mPropertiesPanel = null;
		int cnt = 0;
		int cnt1 = 0;
		/// <summary>
		/// Taken from mContent in InitContent. Only the Resize handler checks it for null; the
		/// other handlers assume InitContent has run.
		/// </summary>
		MapCtrl MapCtrl1 = null;
		/// <summary>
		/// True between ResizeBegin and ResizeEnd. New content from FormMessageProc also clears it.
		/// </summary>
		bool mHandResizeBegin = false;

		private System.ComponentModel.IContainer components = null; 
		/// <summary>
		/// The designer builds the toolbar with placeholder images and tooltips, and
		/// SetButtonImages and Localize then overwrite them.
		/// </summary>
		public FormReportsMap()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// At design time the resource images and localized texts are skipped, so the designer
			// shows the placeholders.
			if (this.DesignMode) return;
			// Replaces the designer's placeholder images.
			SetButtonImages();
			Localize();			
		}

		/// <summary>
		/// Overwrites the title and every toolbar tooltip from the localizer. BtnFind and
		/// BtnMeasure get a tooltip only here, because the designer sets none for them. BtnZoomArea
		/// reuses the zoom-plus title key with its own hint.
		/// </summary>
		public void Localize()
		{
			// Without a localizer, the designer's placeholder title and tooltips remain.
			if (LC.Localizer != null) 
			{
				this.Text = LC.Localizer["Maps.FormReportsMapTitle"];
				Tooltips.SetSuperTooltip(BtnDefault, new SuperTooltipInfo(LC.Localizer["Maps.BtnDefaultTitle"], "", LC.Localizer["Maps.BtnDefaultHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnHand, new SuperTooltipInfo(LC.Localizer["Maps.BtnHandTitle"], "", LC.Localizer["Maps.BtnHandHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnZoomArea, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"], "", LC.Localizer["Maps.BtnZoomAreaHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnZoomMinus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomMinusTitle"], "", LC.Localizer["Maps.BtnZoomMinusHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnZoomPlus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"], "", LC.Localizer["Maps.BtnZoomPlusHint"],null, null, eTooltipColor.Lemon));

				// History, refresh and show-objects buttons share the ViewTitle heading and differ
				// only in their hint.
				Tooltips.SetSuperTooltip(BtnPrew, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnPrewHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnNext, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnNextHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnRefresh, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnRefreshHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnShowAllObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnShowAllObjHint"],null, null, eTooltipColor.Lemon));

				Tooltips.SetSuperTooltip(BtnShowAreaObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnShowAreaObjHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnShowRoutes, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnShowRoutesHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnShowPoints, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnShowPointsHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnAllCountry, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], "", LC.Localizer["Maps.BtnAllCountryHint"],null, null, eTooltipColor.Lemon));

				// The area-editor buttons share EditorTitle. The designer keeps them hidden, but
				// they still receive tooltips.
				Tooltips.SetSuperTooltip(BtnAreaEditorPolygon, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], "", LC.Localizer["Maps.BtnAreaEditorPolygonHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnAreaEditorPolyline, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], "", LC.Localizer["Maps.BtnAreaEditorPolylineHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnAreaEditorCircle, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], "", LC.Localizer["Maps.BtnAreaEditorCircleHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnCache, new SuperTooltipInfo(LC.Localizer["Maps.BtnCacheTitle"], "", LC.Localizer["Maps.BtnCacheHint"],null, null, eTooltipColor.Lemon));

				// Report-output buttons: preview, print and the two exports.
				Tooltips.SetSuperTooltip(BtnPreview, new SuperTooltipInfo(LC.Localizer["Maps.BtnPreviewTitle"], "", LC.Localizer["Maps.BtnPreviewHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnPrint, new SuperTooltipInfo(LC.Localizer["Maps.BtnPrintTitle"], "", LC.Localizer["Maps.BtnPrintHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnExportPdf, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"], "", LC.Localizer["Maps.BtnExportPdfHint"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnExportBmp, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"], "", LC.Localizer["Maps.BtnExportBmpHint"],null, null, eTooltipColor.Lemon));
				
				Tooltips.SetSuperTooltip(BtnFind, new SuperTooltipInfo(LC.Localizer["Maps.FindTitle"], "", LC.Localizer["Maps.BtnFindLocalization"],null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnMeasure, new SuperTooltipInfo(LC.Localizer["Maps.MeasureDistanceTitle"], "", LC.Localizer["Maps.MeasureDistanceHint"],null, null, eTooltipColor.Lemon));
			}
		}

		#region IFormPlugin interface
		public FormInfo Info
		{
			set
			{
				// The backing field is static, so every instance of this form shares one FormInfo.
				mFormInfo = value;
			}
			get
			{
				return mFormInfo;
			}
		}
		/// <summary>
		/// Returns the form's own icon, which SetButtonImages replaces with the globe resource.
		/// </summary>
		public System.Drawing.Icon FormIcon
		{
			get{return this.Icon;}
		}
		/// <summary>
		/// No per-state images are supplied; this always returns null.
		/// </summary>
		public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get{return null;}
		}
		#endregion
		#region IFormInitialize interface

		/// <summary>
		/// Always returns true. Each call builds a new content window and new panels, and rebinds
		/// MapCtrl1 to the new map control.
		/// </summary>
		public bool InitContent()
		{
			mContent = new FormMapContent();
			// The map control comes from the content window. It must be taken before the panels
			// below are built, because each of them receives it.
			MapCtrl1 = mContent.MapCtrl1;
			//Subsceribe map ctrl events to our methods
			MapCtrl1.OnMapMouseMove += new LonLatDelegate(ShowLonLat);
			MapCtrl1.OnMapEditorAcceptPts += new AreaEditorDelegate(SaveAreaToDB);
			MapCtrl1.OnProgressGenerate += new ProgressGenerate(MapCtrl1_OnProgressGenerate);
			MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
			MapCtrl1.OnPrevNext += new PrevNextDelegate(MapCtrl1_OnPrevNext);

			// Turned on before the content is shown, so the first display includes the scale.
			MapCtrl1.MapScaleVisible = true;
			mContent.Show(DocPanel);

			// The properties panel must exist before the POI panel, because the POI panel docks
			// into its PanelPane.
			mPropertiesPanel = new MapRepProperties(MapCtrl1);
			mPropertiesPanel.InitContent();
			mPropertiesPanel.Show(DocPanel);


			mDigLayerPanel = new DigitLayersPanel(MapCtrl1, this.Name);
			mDigLayerPanel.InitContent();
			mDigLayerPanel.Show(DocPanel);
			// The panel is shown first so it joins DocPanel, then hidden when AGS.ExternMDS is
			// null.
			if (AGS.ExternMDS == null) mDigLayerPanel.Hide(); else mDigLayerPanel.Show(DocPanel);
			

			mPOIPanel = new POIPanel(MapCtrl1, this.Name);
			mPOIPanel.InitContent();
			mPOIPanel.Show(DocPanel);
			// Puts the POI panel as a tab in the properties panel's pane, at index 1.
			mPOIPanel.DockTo(mPropertiesPanel.PanelPane, DockStyle.Fill, 1);
			
			// Same show-then-hide rule, keyed on AGS.PoiDS.
			if (AGS.PoiDS == null) mPOIPanel.Hide(); else mPOIPanel.Show(DocPanel);

			// Created last. FormMessageProc, BtnFind_Click and FormReportsMap_Shown all use it.
			mLayerPanel = new FormLayersPanel(MapCtrl1);
			mLayerPanel.Show(DocPanel);

			return true;
		}

		/// <summary>
		/// Shows the clicked object's name and IdMO in an "info" message box.
		/// </summary>
		private void MapCtrl1_OnMapObjectClik(object sender, MapObject e, MouseEventArgs m)
		{
			TorlafenMessageBox.Show(e.Name + "  " + e.IdMO.ToString(), "info");

		}
		#endregion

		#region IFormInterface
		public override bool SetGrants(DataTypes.EUserRightLevel level)
		{
			// Every rights level is accepted.
			return true;
		}

		#endregion

		#region ISlaveForm interface

		/// <summary>
		/// Messages of any type other than ContextMessage are ignored.
		/// </summary>
		public override void FormMessageProc(System.Windows.Forms.Form sender, FormMessageArgs args)
		{
			if (args.MessageType == EFormMessageType.ContextMessage)
			{
				Type tp = args.Params.GetType();
				// The payload is matched by the simple name of its runtime type, not by the type
				// itself, so renaming one of these data classes stops it from being drawn here.
				// The blocks are separate ifs, but a given object matches only one name.
				if (tp.Name == "RslotPoMapData")
				{
					// A type from another namespace with the same simple name fails this cast, so
					// the method returns without drawing.
					RslotPoMapData mapData = args.Params as RslotPoMapData;
					if (mapData == null) return;
					// This payload is the only one that passes a FrameImage to SetParams.
					mLayerPanel.SetParams(mapData.MOID, mapData.RouteData, mapData.VehicleName, mapData.VehicleRefNr, mapData.FrameImage);
					// Cleared so that Resize events after new content refresh the map again
					// instead of waiting for a ResizeEnd.
					mHandResizeBegin = false;
					// Each branch sends StartGenerate before drawing and EndGenerate after it,
					// both with index 0.
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					// The sending form's lower-cased name picks the layout. "rstzzpo" is tested
					// before the "raspo"/"rastpo" pair, and any other sender gets the default
					// layers.
					if (sender.Name.ToLower().Contains("rstzzpo")) mLayerPanel.ShowLayers(true, false);
					else if (sender.Name.ToLower().Contains("raspo") || sender.Name.ToLower().Contains("rastpo")) mLayerPanel.ShowLayers(true, true);
					else mLayerPanel.ShowLayers();
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}
				if (tp.Name == "RslotPoMapDataList")
				{
					// Same pattern for a list of the same records: cast, then a null check that
					// returns.
					RslotPoMapDataList mapData = args.Params as RslotPoMapDataList;
					if (mapData == null) return;
					// An empty list draws nothing. Otherwise the first entry supplies the ids for
					// the whole list.
					if (mapData.Count == 0) return;
					mLayerPanel.SetParams(mapData[0].MOID, mapData[0].VehicleName, mapData[0].VehicleRefNr);
					mHandResizeBegin = false;
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					// Senders named with "rztzzpo" get event markers; all others get routes.
					if (sender.Name.ToLower().Contains("rztzzpo")) mLayerPanel.ShowLayersCarsEvents(mapData); else mLayerPanel.ShowLayersCarsRoutes(mapData);
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}

				if (tp.Name == "RslotNMapData")
				{
					RslotNMapData mapData = args.Params as RslotNMapData;
					if (mapData == null) return;
					// The trailer payload supplies TrailerID, TrailerName and TrailerRFID in the
					// slots the vehicle payloads use, and passes null for the image.
					mLayerPanel.SetParams(mapData.TrailerID, mapData.RouteData, mapData.TrailerName, mapData.TrailerRFID, null);
					mHandResizeBegin = false;
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					mLayerPanel.ShowLayers();
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}

				if (tp.Name == "RslpoPoMapData")
				{
					RslpoPoMapData mapData = args.Params as RslpoPoMapData;
					if (mapData == null) return;
					// The three-argument SetParams is used here, so no route data is set before
					// the layers are drawn.
					mLayerPanel.SetParams(mapData.MOID, mapData.VehicleName, mapData.VehicleRefNr);
					mHandResizeBegin = false;
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					// This test is case-sensitive against the mixed-case "RlokzdPo", unlike the
					// other sender tests.
					if (sender.Name.Contains("RlokzdPo"))mLayerPanel.ShowLayersLokZda(mapData);
					else if (sender.Name.ToLower().Contains("rspgpspo"))
					{
						mLayerPanel.ShowLayersPersonal(mapData);
					}
					else
					{
						mLayerPanel.ShowLayers(mapData);
					}
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}

				// The drawing is done by the ShowLayers overload that takes the payload itself.
				if (tp.Name == "RsltPoMapData")
				{
					RsltPoMapData mapData = args.Params as RsltPoMapData;
					if (mapData == null) return;
					mLayerPanel.SetParams(mapData.MOID, mapData.VehicleName, mapData.VehicleRefNr);
					mHandResizeBegin = false;
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					mLayerPanel.ShowLayers(mapData);
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}

				
				// Point payloads are drawn by ShowLayersAspPoint, with the same StartGenerate and
				// EndGenerate notifications around the call.
				if (tp.Name == "AspPoMapData")
				{
					AspPoMapData mapData = args.Params as AspPoMapData;
					if (mapData == null) return;
					mLayerPanel.SetParams(mapData.MOID, mapData.VehicleName, mapData.VehicleRefNr);
					mHandResizeBegin = false;
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartGenerate));
					mLayerPanel.ShowLayersAspPoint(mapData);
					if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.EndGenerate));
				}
			}
		}
		#endregion

		/// <summary>
		/// Called from FormReportsMap_Load, so the tags exist before the user can click a toolbar
		/// button. The circle editor button maps to the EditorElipse mode.
		/// </summary>
		private void LoadTagsToBtns()
		{
			// Stored as int because BtnsToolBar_Click unboxes Tag back to EMoveMouseMapMode.
			BtnDefault.Tag = (int)MapCtrl.EMoveMouseMapMode.Default;
			BtnHand.Tag = (int)MapCtrl.EMoveMouseMapMode.Hand;
			BtnCache.Tag = (int)MapCtrl.EMoveMouseMapMode.Cache;
			BtnZoomArea.Tag = (int)MapCtrl.EMoveMouseMapMode.ZoomArea;
			BtnAreaEditorPolygon.Tag = (int)MapCtrl.EMoveMouseMapMode.EditorPolygon;
			BtnZoomMinus.Tag = (int)MapCtrl.EMoveMouseMapMode.ZoomMinus;
			BtnZoomPlus.Tag = (int)MapCtrl.EMoveMouseMapMode.ZoomPlus;
			BtnAreaEditorPolygon.Tag = (int)MapCtrl.EMoveMouseMapMode.EditorPolygon;
			BtnAreaEditorPolyline.Tag = (int)MapCtrl.EMoveMouseMapMode.EditorPolyline;
			BtnAreaEditorCircle.Tag = (int)MapCtrl.EMoveMouseMapMode.EditorElipse;
			BtnMeasure.Tag = (int)MapCtrl.EMoveMouseMapMode.Measure;
		}

		/// <summary>
		/// Wired to OnMapMouseMove in InitContent, so it runs on every pointer move over the map.
		/// </summary>
		private void ShowLonLat(object sender, LonLatEventArgs e)
		{
			// CursorCoords is updated in place. Until the first mouse move it holds its initial
			// value.
			CursorCoords.SetLonLat(e.LL);
			DisplayCursorCoords();
		}

		/// <summary>
		/// Raised by the map control when its view history changes.
		/// </summary>
		private void MapCtrl1_OnPrevNext(int idx, int cnt)
		{
			mPrevNext.Idx = idx;
			mPrevNext.Cnt = cnt;
			// idx is zero-based among cnt views. idx 2 of cnt 3 disables Next and enables Prev;
			// idx 0 of cnt 1 disables both. The values are kept for BarBtnsEnable.
			if (idx + 1 < cnt) BtnNext.Enabled = true;
			else BtnNext.Enabled = false;
			if (idx > 0) BtnPrew.Enabled = true;
			else BtnPrew.Enabled = false;
		}

		/// <summary>
		/// isStart true comes before generation and false after it. Both branches reset the
		/// progress bar and notify the host with ActIndex.
		/// </summary>
		private void MapCtrl1_OnStartStopGenerate(bool isStart)
		{
			if (isStart)
			{
				mStartGenerate = DateTime.Now;
				// Clears the previous run's elapsed time while a new run is in progress.
				MapStatusBar1.LabelTime.Text = "";
				// All toolbar items stay locked while the map generates.
				BarBtnsEnable(false);
				// Reset to 0 so Timer1_Tick climbs from the bottom and MapCtrl1_OnProgressGenerate
				// accepts any real value.
				MapStatusBar1.ProgressBar.Value = 0;
				MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.WaitForData"];
				// The host gets ActIndex here, while FormMessageProc sends index 0.
				if(ContentNotify != null) ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartGenerate));
				Timer1.Enabled = true;
			}
			else
			{
				mStopGenerate = DateTime.Now;
				// Elapsed time is cut to whole seconds; for example, 2.9 s shows as 00:00:02.
				TimeSpan t = TimeSpan.FromSeconds((long)(mStopGenerate - mStartGenerate).TotalSeconds);
				MapStatusBar1.LabelTime.Text = t.ToString();
				BarBtnsEnable(true);
				// Reset at the end, so after a run the bar shows empty and the time label shows
				// the duration.
				MapStatusBar1.ProgressBar.Value = 0;
				MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.DataReady"];
				if(ContentNotify != null)ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndGenerate));
				Timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Disabling covers every item on bar2, including the help button and the hidden editor
		/// buttons.
		/// </summary>
		private void BarBtnsEnable(bool enable)
		{
			// Enabling every item would also enable Prev and Next, so their state is rebuilt from
			// the stored history position.
			foreach (DevComponents.DotNetBar.BaseItem b in bar2.Items) b.Enabled = enable;
			if (enable) 
			{
				if (mPrevNext.Idx + 1 < mPrevNext.Cnt) BtnNext.Enabled = true;
				else BtnNext.Enabled = false;
				if (mPrevNext.Idx > 0) BtnPrew.Enabled = true;
				else BtnPrew.Enabled = false;
			}
		}

		/// <summary>
		/// Wired to OnMapEditorAcceptPts. It builds a text from the accepted area's points and
		/// shows it in a message box; an empty point list shows an empty message.
		/// </summary>
		private void SaveAreaToDB(object sender, AreaEditorEventArgs e)
		{
			string s = "";
			// Each accepted point goes on its own line of the message text.
			foreach (LonLat ll in e.Area.PointList)
			{
				s += "\n" + ll.ToString();
			}
			TorlafenMessageBox.Show(s);
		}

		/// <summary>
		/// The coordinate type is set to Decimal right before the test, so the decimal format
		/// strings are the ones applied.
		/// </summary>
		private void DisplayCursorCoords()
		{
			MapCtrl1.MapCoordsType = MapCtrl.ECoordsType.Decimal;
			if (MapCtrl1.MapCoordsType == MapCtrl.ECoordsType.Decimal)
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

		/// <summary>
		/// Shared click handler for the mode buttons. If the sender is not a BaseItem, the mode
		/// falls back to Default.
		/// </summary>
		private void BtnsToolBar_Click(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.BaseItem b = sender as DevComponents.DotNetBar.BaseItem;
			MapCtrl.EMoveMouseMapMode mode = MapCtrl.EMoveMouseMapMode.Default;
			if(b != null)
			{
				// Tag holds the mode as a boxed int set by LoadTagsToBtns on Load, so every button
				// wired to this handler needs a Tag before it is clicked.
				mode = (MapCtrl.EMoveMouseMapMode)b.Tag;
				// Measure is recognised by its Name, so renaming the button removes the toggle
				// behaviour.
				if(b.Name == "BtnMeasure")
				{
					// A second click on Measure while measuring switches it off and returns the
					// map to Default mode.
					if(MapCtrl1.MapMoveMode == MapCtrl.EMoveMouseMapMode.Measure )
					{
						ButtonItem bt = b as ButtonItem;
						bt.Checked = false;
						MapCtrl1.MapMoveMode = mode = MapCtrl.EMoveMouseMapMode.Default;
						MapCtrl1.MapRefresh();
					}
					else
					{
						// Starting a measurement drops any edited area and installs a new
						// PolyLineMeasure, so the previous measured line is not carried over.
						MapCtrl1.EditedArea = null;
						MapCtrl1.EditorObj = new PolyLineMeasure(); //reference to newly created object
					}
				
				}
			}
			// This also runs in the toggle-off case, where mode is already Default.
			MapCtrl1.MapMoveMode = mode;
		}

		private void BtnAllCountry_Click(object sender, System.EventArgs e)
		{
			// The box spans longitude 14 to 24 and latitude 49 to 55.
			LonLat ll1 = new LonLat(14, 55);
			LonLat ll2 = new LonLat(24, 49);
			MapCtrl1.MapShowArea(ll1, ll2);
		}

		/// <summary>
		/// These four handlers differ only in the set of MapObjType values passed to
		/// MapShowVisibleObjects: all three types, or a single one.
		/// </summary>
		private void BtnShowAllObj_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area, MapObjType.Rout, MapObjType.Points });
		}

		private void BtnShowAreaObj_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area });
		}

		private void BtnShowRoutes_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Rout });
		}

		private void BtnShowPoints_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Points });
		}

		
		private void LoadDefaultCachePath()
		{
		}

		/// <summary>
		/// Runs before the form is first shown, so the mode tags are in place before any click.
		/// </summary>
		private void FormReportsMap_Load(object sender, System.EventArgs e)
		{
			LoadTagsToBtns();
		}

		/// <summary>
		/// Wired to OnProgressGenerate. The map control's percentage writes straight to the bar.
		/// </summary>
		void MapCtrl1_OnProgressGenerate(int percent)
		{
			// Lower percentages are dropped, so real progress never pulls the bar back below what
			// the timer already showed.
			if (MapStatusBar1.ProgressBar.Value > percent) return;
			MapStatusBar1.ProgressBar.Value = percent;
		}

		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			// Progress is faked while waiting for data: +4 per 1500 ms tick. Starting from 0, the
			// bar reaches 88 after 22 ticks (about 33 s). The timer stops there and leaves the
			// rest to real progress or to the stop event.
			int value = MapStatusBar1.ProgressBar.Value + 4;
			if (value > 90)
			{
				Timer1.Enabled = false;
			}
			else MapStatusBar1.ProgressBar.Value = value;
		}

		#region resize handle methods
		/// <summary>
		/// Called once when the user finishes dragging the frame. It redraws the map and lets later
		/// non-drag resizes refresh immediately.
		/// </summary>
		private void FormReportsMap_ResizeEnd(object sender, System.EventArgs e)
		{
			MapCtrl1.RefreshMapView();
			mHandResizeBegin = false;
		}

		private void FormReportsMap_ResizeBegin(object sender, System.EventArgs e)
		{
			// Set while the user drags the frame, so Resize skips the intermediate redraws and
			// ResizeEnd refreshes once.
			mHandResizeBegin = true;
		}
		private void FormReportsMap_Shown(object sender, EventArgs e)
		{
			// Needs InitContent to have run, since mLayerPanel is created there. With the default
			// view, the map centers on longitude 20, latitude 52 at zoom 6.
			if (mLayerPanel.DefaultView)
			{
				MapCtrl1.MapShowMidPoint(new LonLat(20, 52), 6);
			}
		}
		private void FormReportsMap_Resize(object sender, System.EventArgs e)
		{
			// Resizes not started by dragging, such as maximize or restore, refresh at once.
			// MapCtrl1 stays null until InitContent, and Resize can come first.
			if (!mHandResizeBegin)
			{
				if(MapCtrl1 != null)MapCtrl1.RefreshMapView();
			}
		}

		#endregion

		/// <summary>
		/// Prev and Next only ask the map control to move in its history. The button state is set
		/// in MapCtrl1_OnPrevNext, not here.
		/// </summary>
		private void BtnPrew_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.PrevMapView();
		}

		private void BtnNext_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.NextMapView();
		}

		private void BtnRefresh_Click(object sender, System.EventArgs e)
		{
			MapCtrl1.RefreshMapView();
		}
		/// <summary>
		/// Prints the current map bitmap under the header built by FillHead.
		/// </summary>
		private void BtnPrint_Click(object sender, EventArgs e)
		{
			MSRepViewHeader head = FillHead();
			PrintByMSRepView pint = new PrintByMSRepView();
			pint.Print(head, MapCtrl1.MapBitmap);
		}
		/// <summary>
		/// Exports the current map bitmap to PDF under the FillHead header. Nothing is written if
		/// the dialog is cancelled.
		/// </summary>
		private void BtnExportPdf_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog fd = new System.Windows.Forms.SaveFileDialog();
			fd.DefaultExt = "pdf";
			// The default name is the localized title plus a yyyyMMdd_HHmmss stamp.
			fd.FileName = string.Format("{0}_{1}", LC.Localizer["Maps.FormReportsMapTitle"], DateTime.Now.ToString("yyyyMMdd_HHmmss"));
			// PDF is the only filter offered.
			fd.Filter = "Pdf file (*.pdf)| *.pdf";
			fd.RestoreDirectory = true;
			fd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
			if (fd.ShowDialog() == DialogResult.OK)
			{
				MSRepViewHeader head = FillHead();
				ExportByMSRepView expor = new ExportByMSRepView();
				expor.Export(ExportType.Pdf, fd.FileName, head, MapCtrl1.MapBitmap);
			}
			// The dialog is disposed whether or not the user confirmed.
			fd.Dispose();
			fd = null;

		}

		/// <summary>
		/// Opens a modal preview of the same header and bitmap that Print uses.
		/// </summary>
		private void BtnPreview_Click(object sender, EventArgs e)
		{
			MSRepViewHeader head = FillHead();
			RepPreviewForm frm = new RepPreviewForm(head, MapCtrl1.MapBitmap);
			if (frm!=null) frm.ShowDialog();

		}

		/// <summary>
		/// Saves the current map bitmap in the format that GetImageformat chooses from the file
		/// extension.
		/// </summary>
		private void BtnExportBmp_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog fd = new System.Windows.Forms.SaveFileDialog();
			fd.DefaultExt = "jpg";
			fd.FileName = string.Format("{0}_{1}", LC.Localizer["Maps.FormReportsMapTitle"], DateTime.Now.ToString("yyyyMMdd_HHmmss"));
			// Four filter entries; the save format still follows the extension in the typed name.
			fd.Filter = "Bitmap file (*.bmp)| *.bmp|JPG file (*.jpg)| *.jpg|PNG file (*.png)| *.png|GIF file (*.gif)| *.gif";
			fd.RestoreDirectory = true;
			fd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
			if (fd.ShowDialog() == DialogResult.OK)
			{
				// The typed extension decides the format, not the chosen filter entry.
				string ext = Path.GetExtension(fd.FileName);
				MapCtrl1.MapBitmap.Save(fd.FileName, GetImageformat(ext));
			}
			fd.Dispose();
			fd = null;
		}

		/// <summary>
		/// Opens the search dialog. Nothing changes on the map unless it returns OK.
		/// </summary>
		private void BtnFind_Click(object sender, EventArgs e)
		{
			FormFindAddress frm = new FormFindAddress();
			DialogResult res = frm.ShowDialog();
			if (res == DialogResult.OK)
			{
				// A coordinate search shows the cross, centers at zoom 12 and adds a point labeled
				// with the coordinates. An address search warns when ShowGeocodeOne returns 0.
				if (frm.ByLonLat)
				{
					MapCtrl1.MapCrossVisible = true;
					MapCtrl1.MapShowMidPoint(frm.LL, 12);
					// The new point's label is the coordinates, formatted by the pattern string.
					MapCtrl1.MapAddPointToLayer(frm.LL.ToString("{X} {k}; {x} {K}"), frm.LL);
					
				}
				else
				{
					// ShowGeocodeOne is given the dialog's PTL, and a return of 0 triggers the
					// warning below.
					int free = MapCtrl1.ShowGeocodeOne(frm.PTL, true);
					if (free == 0)
						TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				}
				// Runs after either kind of search, once the dialog returns OK.
				mLayerPanel.RefreshLayers();
			}
		}

		private System.Drawing.Imaging.ImageFormat GetImageformat(string ext)
		{
			// The match is case-sensitive: ".PNG" or any unknown extension saves JPEG data under
			// the given name.
			switch (ext)
			{
				case ".gif":
					return System.Drawing.Imaging.ImageFormat.Gif;
				case ".jpg":
					return System.Drawing.Imaging.ImageFormat.Jpeg;
				case ".bmp":
					return System.Drawing.Imaging.ImageFormat.Bmp;
				case ".png":
					return System.Drawing.Imaging.ImageFormat.Png;
				default:
					return System.Drawing.Imaging.ImageFormat.Jpeg;
			}
		}

		

		/// <summary>
		/// Builds the report header shared by print, PDF export and preview, from the user's header
		/// config, the localizer and the current user.
		/// </summary>
		private MSRepViewHeader FillHead()
		{
			MSRepViewHeader head = new MSRepViewHeader();


			// A null config takes the blank-logo branch instead of failing.
			ReportHeaderConfig headerConfig = AGS.Glob.User.GetUserHdrConfig();
			if (headerConfig != null)
			{
				head.ImageLogo = headerConfig.Logo;
				// An empty header line becomes a single space. With no config at all, the lines
				// stay empty and a blank 20x20 bitmap is used as the logo instead of null.
				head.FirmLine1 = headerConfig.FormatedLine1.Length > 0 ? headerConfig.FormatedLine1 : " ";
				head.FirmLine2 = headerConfig.FormatedLine2.Length > 0 ? headerConfig.FormatedLine2 : " ";
				head.FirmLine3 = headerConfig.FormatedLine3.Length > 0 ? headerConfig.FormatedLine3 : " ";
			}
			else
			{
				head.ImageLogo = new Bitmap(20, 20);
				head.FirmLine1 = "";
				head.FirmLine2 = "";
				head.FirmLine3 = "";
			}

			// Both the generation time and the period below use this single timestamp.
			head.RepGenDateTime = DateTime.Now;
			head.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];
			string name = AGS.Glob.User.Name+" "+AGS.Glob.User.LastName;
			// First and last name are joined by a space. When both are empty the result is " "
			// (length 1), so the login is used instead.
			if (name.Length < 2) name = AGS.Glob.User.Login;
			head.RepGenUser = name;
			head.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];
			// The header carries the running application's product version.
			head.GaltavanAplVer = Application.ProductVersion;
			// The map print has no period, so start and stop both take the generation time.
			head.RepStart = head.RepGenDateTime;
			head.RepStop = head.RepGenDateTime;
			head.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
			head.RepTitle = LC.Localizer["Maps.MapPrint"];
			head.RepSymbol = LC.Localizer["Maps.MapsCfgName"];
			return head;
		}

		/// <summary>
		/// Opens the help entry for the "FormReportsMap" key with this form as owner.
		/// </summary>
		private void BtnInfo_Click(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FormReportsMap");
		}

		/// <summary>
		/// Replaces the designer's DocumentNew16 placeholders. The editor buttons and BtnMeasure
		/// have no designer image and get their only one here.
		/// </summary>
		private void SetButtonImages()
		{
			this.Icon = Torlafen.Maps.Properties.Resources.Globe16;
			BtnInfo.Image = Torlafen.ResData.Properties.Resources.TbInfo16;
			BtnDefault.Image = Torlafen.ResData.Properties.Resources.DefaultCursor16;
			BtnHand.Image = Torlafen.ResData.Properties.Resources.Hand16;
			BtnZoomArea.Image = Torlafen.ResData.Properties.Resources.AreaSelect16;
			BtnZoomPlus.Image = Torlafen.ResData.Properties.Resources.ZoomIn216;
			BtnZoomMinus.Image = Torlafen.ResData.Properties.Resources.ZoomOut216;
			BtnPrew.Image = Torlafen.ResData.Properties.Resources.ArrowLeftGreen16;
			BtnNext.Image = Torlafen.ResData.Properties.Resources.ArrowRightGreen16;
			BtnRefresh.Image = Torlafen.ResData.Properties.Resources.Refresh16;
			BtnShowAllObj.Image = Torlafen.ResData.Properties.Resources.Zoom16;
			BtnShowAreaObj.Image = Torlafen.ResData.Properties.Resources.ObjectSelect16;
			BtnShowRoutes.Image = Torlafen.ResData.Properties.Resources.RoadSelect16;
			BtnShowPoints.Image = Torlafen.ResData.Properties.Resources.PointSelect16;
			BtnAllCountry.Image = Torlafen.ResData.Properties.Resources.PolandSelect16;
			BtnPreview.Image = Torlafen.ResData.Properties.Resources.Preview16;
			BtnPrint.Image = Torlafen.ResData.Properties.Resources.Printer16;
			BtnExportPdf.Image = Torlafen.ResData.Properties.Resources.Exportpdf16;
			BtnExportBmp.Image = Torlafen.ResData.Properties.Resources.Exportimg16;
			BtnAreaEditorPolygon.Image = Torlafen.ResData.Properties.Resources.AddObjectPoligon16;
			BtnAreaEditorPolyline.Image = Torlafen.ResData.Properties.Resources.AddRoad16;
			BtnAreaEditorCircle.Image = Torlafen.ResData.Properties.Resources.AddObjectRound16;
			BtnFind.Image = Torlafen.ResData.Properties.Resources.Find16;
			BtnMeasure.Image = Torlafen.ResData.Properties.Resources.Distance16;
		}

		/// <summary>
		/// Closing does not wait for a generation in progress; it only stops the fake-progress
		/// timer.
		/// </summary>
		private void FormReportsMap_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stopped so no tick touches the status bar once the form starts closing.
			Timer1.Stop();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here; Timer1 was created inside it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-created toolbar items. They are listed here because Localize, SetButtonImages
		/// and the click handlers refer to them.
		/// </summary>
		private DevComponents.DotNetBar.ButtonItem BtnPrint;
		private DevComponents.DotNetBar.ButtonItem BtnPreview;
		private DevComponents.DotNetBar.ButtonItem BtnExportPdf;
		private DevComponents.DotNetBar.ButtonItem BtnExportBmp;
		private DevComponents.DotNetBar.ButtonItem BtnInfo;
		private DevComponents.DotNetBar.ButtonItem BtnFind;
		private DevComponents.DotNetBar.ButtonItem BtnMeasure;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReportsMap));
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.BtnDefault = new DevComponents.DotNetBar.ButtonItem();
            this.BtnHand = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomArea = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomMinus = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomPlus = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.BtnPrew = new DevComponents.DotNetBar.ButtonItem();
            this.BtnNext = new DevComponents.DotNetBar.ButtonItem();
            this.BtnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.BtnShowAllObj = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowAreaObj = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowRoutes = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAllCountry = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.BtnPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BtnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.BtnExportPdf = new DevComponents.DotNetBar.ButtonItem();
            this.BtnExportBmp = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFind = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorPolygon = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorPolyline = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorCircle = new DevComponents.DotNetBar.ButtonItem();
            this.BtnCache = new DevComponents.DotNetBar.ButtonItem();
            this.BtnMeasure = new DevComponents.DotNetBar.ButtonItem();
            this.BtnInfo = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.MapStatusBar1 = new MapStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "bar2 (bar2)";
            this.bar2.AccessibleName = "bar2";
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnDefault,
            this.BtnHand,
            this.BtnZoomArea,
            this.BtnZoomMinus,
            this.BtnZoomPlus,
            this.labelItem1,
            this.BtnPrew,
            this.BtnNext,
            this.BtnRefresh,
            this.labelItem2,
            this.BtnShowAllObj,
            this.BtnShowAreaObj,
            this.BtnShowRoutes,
            this.BtnShowPoints,
            this.BtnAllCountry,
            this.labelItem3,
            this.BtnPreview,
            this.BtnPrint,
            this.BtnExportPdf,
            this.BtnExportBmp,
            this.BtnFind,
            this.BtnAreaEditorPolygon,
            this.BtnAreaEditorPolyline,
            this.BtnAreaEditorCircle,
            this.BtnCache,
            this.BtnMeasure,
            this.BtnInfo});
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Size = new System.Drawing.Size(898, 25);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar2.TabIndex = 1;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // BtnDefault
            // 
            this.BtnDefault.AutoCheckOnClick = true;
            this.BtnDefault.BeginGroup = true;
            this.BtnDefault.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnDefault.ImagePaddingVertical = 3;
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnDefault, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnDefault.Text = "BtnDefault";
            this.BtnDefault.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnHand
            // 
            this.BtnHand.AutoCheckOnClick = true;
            this.BtnHand.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnHand.ImagePaddingVertical = 3;
            this.BtnHand.Name = "BtnHand";
            this.BtnHand.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnHand, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnHand.Text = "ButtonHand";
            this.BtnHand.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomArea
            // 
            this.BtnZoomArea.AutoCheckOnClick = true;
            this.BtnZoomArea.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnZoomArea.ImagePaddingVertical = 3;
            this.BtnZoomArea.Name = "BtnZoomArea";
            this.BtnZoomArea.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomArea, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnZoomArea.Text = "BtnZoomArea";
            this.BtnZoomArea.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomMinus
            // 
            this.BtnZoomMinus.AutoCheckOnClick = true;
            this.BtnZoomMinus.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnZoomMinus.ImagePaddingVertical = 3;
            this.BtnZoomMinus.Name = "BtnZoomMinus";
            this.BtnZoomMinus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomMinus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnZoomMinus.Text = "BtnZoomMinus";
            this.BtnZoomMinus.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomPlus
            // 
            this.BtnZoomPlus.AutoCheckOnClick = true;
            this.BtnZoomPlus.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnZoomPlus.ImagePaddingVertical = 3;
            this.BtnZoomPlus.Name = "BtnZoomPlus";
            this.BtnZoomPlus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomPlus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnZoomPlus.Text = "BtnZoomPlus";
            this.BtnZoomPlus.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Width = 1;
            // 
            // BtnPrew
            // 
            this.BtnPrew.BeginGroup = true;
            this.BtnPrew.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnPrew.Name = "BtnPrew";
            this.Tooltips.SetSuperTooltip(this.BtnPrew, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnPrew.Text = "BtnPrev";
            this.BtnPrew.Click += new System.EventHandler(this.BtnPrew_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnNext.Name = "BtnNext";
            this.Tooltips.SetSuperTooltip(this.BtnNext, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnNext.Text = "BtnNext";
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnRefresh.Name = "BtnRefresh";
            this.Tooltips.SetSuperTooltip(this.BtnRefresh, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnRefresh.Text = "BtnRefresh";
            this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // labelItem2
            // 
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Width = 1;
            // 
            // BtnShowAllObj
            // 
            this.BtnShowAllObj.BeginGroup = true;
            this.BtnShowAllObj.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnShowAllObj.Name = "BtnShowAllObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAllObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnShowAllObj.Text = "BtnShowAllObj";
            this.BtnShowAllObj.Click += new System.EventHandler(this.BtnShowAllObj_Click);
            // 
            // BtnShowAreaObj
            // 
            this.BtnShowAreaObj.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnShowAreaObj.Name = "BtnShowAreaObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAreaObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnShowAreaObj.Text = "BtnShowAreaObj";
            this.BtnShowAreaObj.Click += new System.EventHandler(this.BtnShowAreaObj_Click);
            // 
            // BtnShowRoutes
            // 
            this.BtnShowRoutes.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnShowRoutes.Name = "BtnShowRoutes";
            this.Tooltips.SetSuperTooltip(this.BtnShowRoutes, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnShowRoutes.Text = "BtnShowRoutes";
            this.BtnShowRoutes.Click += new System.EventHandler(this.BtnShowRoutes_Click);
            // 
            // BtnShowPoints
            // 
            this.BtnShowPoints.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnShowPoints.Name = "BtnShowPoints";
            this.Tooltips.SetSuperTooltip(this.BtnShowPoints, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnShowPoints.Text = "BtnShowPoints";
            this.BtnShowPoints.Click += new System.EventHandler(this.BtnShowPoints_Click);
            // 
            // BtnAllCountry
            // 
            this.BtnAllCountry.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnAllCountry.Name = "BtnAllCountry";
            this.Tooltips.SetSuperTooltip(this.BtnAllCountry, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnAllCountry.Text = "BtnAllCountry";
            this.BtnAllCountry.Click += new System.EventHandler(this.BtnAllCountry_Click);
            // 
            // labelItem3
            // 
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Width = 1;
            // 
            // BtnPreview
            // 
            this.BtnPreview.BeginGroup = true;
            this.BtnPreview.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnPreview.Name = "BtnPreview";
            this.Tooltips.SetSuperTooltip(this.BtnPreview, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnPreview.Text = "BtnPreview";
            this.BtnPreview.Click += new System.EventHandler(this.BtnPreview_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnPrint.Name = "BtnPrint";
            this.Tooltips.SetSuperTooltip(this.BtnPrint, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnPrint.Text = "BtnPrint";
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnExportPdf
            // 
            this.BtnExportPdf.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnExportPdf.Name = "BtnExportPdf";
            this.Tooltips.SetSuperTooltip(this.BtnExportPdf, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnExportPdf.Text = "BtnExportPdf";
            this.BtnExportPdf.Click += new System.EventHandler(this.BtnExportPdf_Click);
            // 
            // BtnExportBmp
            // 
            this.BtnExportBmp.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnExportBmp.Name = "BtnExportBmp";
            this.Tooltips.SetSuperTooltip(this.BtnExportBmp, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnExportBmp.Text = "BtnExportBmp";
            this.BtnExportBmp.Click += new System.EventHandler(this.BtnExportBmp_Click);
            // 
            // BtnFind
            // 
            this.BtnFind.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Text = "BtnFind";
            this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // BtnAreaEditorPolygon
            // 
            this.BtnAreaEditorPolygon.AutoCheckOnClick = true;
            this.BtnAreaEditorPolygon.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolygon.Name = "BtnAreaEditorPolygon";
            this.BtnAreaEditorPolygon.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolygon, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnAreaEditorPolygon.Text = "BtnAreaEditor";
            this.BtnAreaEditorPolygon.Visible = false;
            this.BtnAreaEditorPolygon.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorPolyline
            // 
            this.BtnAreaEditorPolyline.AutoCheckOnClick = true;
            this.BtnAreaEditorPolyline.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolyline.Name = "BtnAreaEditorPolyline";
            this.BtnAreaEditorPolyline.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolyline, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnAreaEditorPolyline.Text = "BtnAreaEditor2";
            this.BtnAreaEditorPolyline.Visible = false;
            this.BtnAreaEditorPolyline.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorCircle
            // 
            this.BtnAreaEditorCircle.AutoCheckOnClick = true;
            this.BtnAreaEditorCircle.ImagePaddingVertical = 3;
            this.BtnAreaEditorCircle.Name = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorCircle, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnAreaEditorCircle.Text = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.Visible = false;
            this.BtnAreaEditorCircle.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnCache
            // 
            this.BtnCache.Name = "BtnCache";
            this.Tooltips.SetSuperTooltip(this.BtnCache, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.XPBalloon));
            this.BtnCache.Text = "Cache";
            this.BtnCache.Visible = false;
            // 
            // BtnMeasure
            // 
            this.BtnMeasure.AutoCheckOnClick = true;
            this.BtnMeasure.Name = "BtnMeasure";
            this.BtnMeasure.Text = "BtnMeasure";
            this.BtnMeasure.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnInfo
            // 
            this.BtnInfo.Image = global::Torlafen.Maps.Properties.Resources.DocumentNew16;
            this.BtnInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BtnInfo.Name = "BtnInfo";
            this.BtnInfo.Text = "buttonItem1";
            this.BtnInfo.Click += new System.EventHandler(this.BtnInfo_Click);
            // 
            // Tooltips
            // 
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
            // 
            // Timer1
            // 
            this.Timer1.Interval = 1500;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 250D;
            this.DocPanel.DockRightPortion = 250D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.DocPanel.Location = new System.Drawing.Point(0, 25);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(898, 655);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DocPanel.Skin = dockPanelSkin1;
            this.DocPanel.TabIndex = 25;
            // 
            // MapStatusBar1
            // 
            this.MapStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MapStatusBar1.Location = new System.Drawing.Point(0, 680);
            this.MapStatusBar1.Name = "MapStatusBar1";
            this.MapStatusBar1.Size = new System.Drawing.Size(898, 25);
            this.MapStatusBar1.TabIndex = 2;
            // 
            // FormReportsMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 705);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.MapStatusBar1);
            this.Controls.Add(this.bar2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormReportsMap";
            this.Text = "FormReportsMap";
            this.Load += new System.EventHandler(this.FormReportsMap_Load);
            this.ResizeBegin += new System.EventHandler(this.FormReportsMap_ResizeBegin);
            this.Shown += new System.EventHandler(this.FormReportsMap_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormReportsMap_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.FormReportsMap_ResizeEnd);
            this.Resize += new System.EventHandler(this.FormReportsMap_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
