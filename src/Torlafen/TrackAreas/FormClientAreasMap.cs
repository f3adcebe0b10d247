/*
 * Shows client areas on a map next to a tree of areas grouped by tags, with a detail panel and
 * toolbar modes to draw, edit, delete and archive areas. InitContent must run before map-dependent
 * handlers: it takes MapCtrl1 from the docked FormAreasMap and hooks its events. Tree selection
 * fills the detail panel through SetContent, and check changes redraw the map through
 * RefreshAreasView. A drawn or edited shape reaches the map's accept event, then ShowDetAreaForm,
 * then AreaFormShow or AreaSave, and finally SaveArea, which posts a card-file message, updates
 * the tree and ends editor mode. RefreshContent replays other clients' card-file messages, and
 * FormMessageProc handles StartForm1 payloads. Button states come from mAccessGranted, set by
 * SetGrants, and from AreasTree.ShowArchived.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using ProgressODoom;
using DevComponents.DotNetBar;
using System.Runtime.InteropServices;

namespace Torlafen.TrackAreas
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FormClientAreasMap : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// ShowLonLat overwrites this instance with SetLonLat before every DisplayCursorCoords
        /// call, so the starting value is replaced before it is ever formatted for the status bar.
        /// </summary>
        private LonLat CursorCoords = new LonLat(20.92, 52.24);
        private static FormInfo mFormInfo;
        /// <summary>
        /// Set when map generation starts and when it stops. Their difference, cut to whole
        /// seconds, is the time shown in the status bar.
        /// </summary>
        private DateTime mStartGenerate, mStopGenerate;
        /// <summary>
        /// Holds the last view-history index and count reported by OnPrevNext, so that
        /// BarBtnsEnable can restore Prev/Next after it has re-enabled the whole toolbar.
        /// </summary>
        private Maps.PrevNext mPrevNext = new Maps.PrevNext();
        /// <summary>
        /// True between ResizeBegin and ResizeEnd, while the user drags the border. FormMessageProc
        /// also clears it before loading route layers, so later Resize events redraw at once.
        /// </summary>
        private bool mHandResizeBegin;
        /// <summary>
        /// Docked child form that owns the map control. It is created in InitContent and shown
        /// inside DocPanel.
        /// </summary>
        private Maps.FormAreasMap mContent;
        /// <summary>
        /// Built on MapCtrl1 in InitContent. FormMessageProc gives it vehicle and route parameters
        /// and asks it to build the map layers.
        /// </summary>
        private Maps.FormLayersPanel mLayerPanel;
        /// <summary>
        /// Null until InitContent takes it from mContent. Apart from the Resize handler, the
        /// handlers that use it assume InitContent has already run.
        /// </summary>
        private MapCtrl MapCtrl1;
        private FormAreasTree mAreasTreePanel;
        private FormAreaInfo mAreaInfoPanel;
        /// <summary>
        /// mAccessGranted is set only by SetGrants; false means read-only, and every enable routine
        /// ANDs it in. mShowMidPt starts true and is cleared by any StartForm1 payload.
        /// </summary>
        private bool mAccessGranted, mShowMidPt = true;
        /// <summary>
        /// Holds the layer returned by the layer panel's ShowLayers or ShowLayersArea.
        /// </summary>
        private Layer mLayerFromRep;
        private CustomCommonDialog.CustomColorDialog mFormColor;
        /// <summary>
        /// Always created and initialised in InitContent, whether or not an external map source
        /// exists. BtnDigMapCfg_Click shows it.
        /// </summary>
        private Maps.DigitLayersPanel mDigLayerPanel;
        /// <summary>
        /// Stays null when AGS.PoiDS is null. In that case BtnPoiCfg is hidden.
        /// </summary>
        private Maps.POIPanel mPOIPanel;
        /// <summary>
        /// Read by ShowOutSideMap. Until the mouse first moves over the map, that method uses this
        /// starting point.
        /// </summary>
        private LonLat mLonLat = new LonLat(21d, 51d);
        /// <summary>
        /// Windows WM_SYSCOMMAND message id, with its minimize and maximize command codes below.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        //--- AreaEditor --------------------------------------
        private CheckTreeMode mTreeMode = CheckTreeMode.Standard;
        /// <summary>
        /// Countdown for the AutoComplete check mode. It is only decremented while mTreeMode is
        /// AutoComplete, so the starting -1 is never consumed in Standard mode.
        /// </summary>
        private int mCheckCounter = -1;
        /// <summary>
        /// Properties returned by the area wizard, waiting for the user to draw the shape. While it
        /// is non-null, ShowDetAreaForm sends the drawn points to AreaSave instead of the
        /// properties dialog. AreaSave and EndEditorMode clear it.
        /// </summary>
        private BaseArea mWizArea;

        /// <summary>
        /// Container for the timer and the two context menus. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonItem BtnDefault;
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
        private Torlafen.Maps.MapStatusBar MapStatusBar1;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        /// <summary>
        /// BarBtnsEnable enables or disables every item in this bar in one loop, separators
        /// included.
        /// </summary>
        internal DevComponents.DotNetBar.Bar bar2;
        /// <summary>
        /// Drives the progress bar while the map generates. Its 1500 ms interval is set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer Timer1;
        /// <summary>
        /// Hosts mContent. Its ContextMenuStrip starts as CMenuStripMap, is removed by EditArea and
        /// is put back by EndEditorMode.
        /// </summary>
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        private DevComponents.DotNetBar.ButtonItem BtnPrint;
        private DevComponents.DotNetBar.ButtonItem BtnPreview;
        private DevComponents.DotNetBar.ButtonItem BtnExportPdf;
        private DevComponents.DotNetBar.ButtonItem BtnExportBmp;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private Torlafen.MapControl.AreasTreeView AreasTree;
        /// <summary>
        /// Hidden in the designer. FillAreasTags fills it from the tag cache, and
        /// BtnTagsWindow_Click reads its checked names.
        /// </summary>
        private Torlafen.CommonComp.TagListView TagsAreasView;
        private Torlafen.Kernel.BevelLine BLineMain;
        private System.Windows.Forms.TextBox TBoxName;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.Label LabelTolerance;
        private System.Windows.Forms.Label LabelType;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.TextBox TBoxTags;
        private Torlafen.Kernel.BevelLine BLineTags;
        private System.Windows.Forms.TextBox TBoxType;
        private System.Windows.Forms.TextBox TBoxTolerance;
        private System.Windows.Forms.TextBox TBoxDesc;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonItem BtnAreaEdit;
        private DevComponents.DotNetBar.ButtonItem BtnAreaDel;
        private DevComponents.DotNetBar.ButtonItem BtnTagsWindow;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox FrameChB;
        private System.Windows.Forms.CheckBox DescChB;
        private Torlafen.Kernel.BevelLine BLShowFrames;
        private DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter1;
        private Torlafen.Kernel.BevelLine BLAreasTree;
        private System.Windows.Forms.Button BtnEditArea2;
        private System.Windows.Forms.Button BtnEditArea1;
        private Torlafen.Kernel.BevelLine BLineMap;
        /// <summary>
        /// Context menu of the areas tree. MenuStripEnabled enables or disables its items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem MItemCheck;
        private System.Windows.Forms.ToolStripMenuItem MItemUncheck;
        private System.Windows.Forms.ToolStripMenuItem MIAddPolygon;
        private System.Windows.Forms.ToolStripMenuItem MIAddPolyline;
        private System.Windows.Forms.ToolStripMenuItem MIAddCircle;
        private System.Windows.Forms.ToolStripMenuItem MIAddTag;
        private System.Windows.Forms.ToolStripMenuItem MIEditArea;
        private System.Windows.Forms.ToolStripMenuItem MIDelArea;
        private DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter2;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.ButtonItem BtnFind;
        private DevComponents.DotNetBar.ButtonItem BtnShowArchived;
        private DevComponents.DotNetBar.ButtonItem BtnAreaToArch;
        private System.Windows.Forms.ToolStripMenuItem MIChColor;
        private System.Windows.Forms.ToolStripMenuItem MIDelColor;
        /// <summary>
        /// Context menu of the map area, attached to DocPanel. MenuStripEnabled enables or disables
        /// it as a whole.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip CMenuStripMap;
        private System.Windows.Forms.ToolStripMenuItem MIEditArea1;
        private System.Windows.Forms.ToolStripMenuItem MIDelArea1;
        private DevComponents.DotNetBar.ButtonItem BtnMeasure;
        private DevComponents.DotNetBar.ButtonItem BtnDigMapCfg;
        private DevComponents.DotNetBar.ButtonItem BtnPoiCfg;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        /// <summary>
        /// Search box under the tree. Each text change filters or rebuilds the tree through
        /// TBFindArea_TextChanged.
        /// </summary>
        private DevComponents.DotNetBar.Controls.TextBoxX TBFindArea;
        private DevComponents.DotNetBar.ButtonX BFindArea;
        private DevComponents.DotNetBar.ButtonItem BtnAreaCreator;
        private DevComponents.DotNetBar.ButtonItem BtnWizArea;
        private System.Windows.Forms.ToolStripMenuItem MIOutsideMap;

        /// <summary>
        /// The checkbox handlers are hooked up only after the saved values are loaded. Setting
        /// Checked earlier would run FrameChB_CheckedChanged, which writes the config and uses
        /// MapCtrl1, and MapCtrl1 is null until InitContent.
        /// </summary>
        public FormClientAreasMap()
        {
            // Must run first, because every following call touches controls it creates.
            InitializeComponent();
            // In the designer only the generated layout runs.
            if (this.DesignMode) return;
            // Styling, images and texts are applied to the freshly built controls before any data
            // is loaded.
            ChangeColors();
            SetBtnImages();
            Localize();
            // mAccessGranted is still false here, so every edit control starts disabled until
            // SetGrants and a selection enable it.
            EnableButtons(false);
            // Overrides the designer's Checked = true on FrameChB with the stored value. When no
            // value is stored, both boxes start unchecked.
            FrameChB.Checked = AGS.Config.GetValue("/Maps/CAMap_FrameChB", false);
            DescChB.Checked = AGS.Config.GetValue("/Maps/CAMap_DescOn", false);
            FrameChB.CheckedChanged += new EventHandler(FrameChB_CheckedChanged);
            DescChB.CheckedChanged += new EventHandler(FrameChB_CheckedChanged);
        }

        #region ILocalizable Members
        /// <summary>
        /// Without a localizer the designer's placeholder texts and tooltips stay in place.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                // The same title string is the file-name prefix proposed by both export dialogs.
                this.Text = LC.Localizer["Maps.FormClientAreasMapTitle"];
                // Every tooltip uses the magenta colour with an empty second text. Only the title
                // and hint keys differ from button to button.
                Tooltips.SetSuperTooltip(BtnDefault, new SuperTooltipInfo(LC.Localizer["Maps.BtnDefaultTitle"], ""
                    , LC.Localizer["Maps.BtnDefaultHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnHand, new SuperTooltipInfo(LC.Localizer["Maps.BtnHandTitle"], ""
                    , LC.Localizer["Maps.BtnHandHint"], null, null, eTooltipColor.Magenta));
                // The zoom-area button reuses the zoom-in title key and has its own hint.
                Tooltips.SetSuperTooltip(BtnZoomArea, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"], ""
                    , LC.Localizer["Maps.BtnZoomAreaHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnZoomMinus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomMinusTitle"], ""
                    , LC.Localizer["Maps.BtnZoomMinusHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnZoomPlus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"], ""
                    , LC.Localizer["Maps.BtnZoomPlusHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnPrew, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnPrewHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnNext, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnNextHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnRefresh, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnRefreshHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnShowAllObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnShowAllObjHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnShowAreaObj, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnShowAreaObjHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnShowRoutes, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnShowRoutesHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnShowPoints, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnShowPointsHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAllCountry, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"], ""
                    , LC.Localizer["Maps.BtnAllCountryHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaEditorPolygon, new SuperTooltipInfo(LC.Localizer["Maps.AddTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditorPolygonHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaEditorPolyline, new SuperTooltipInfo(LC.Localizer["Maps.AddTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditorPolylineHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaEditorCircle, new SuperTooltipInfo(LC.Localizer["Maps.AddTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditorCircleHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnPreview, new SuperTooltipInfo(LC.Localizer["Maps.BtnPreviewTitle"], ""
                    , LC.Localizer["Maps.BtnPreviewHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnPrint, new SuperTooltipInfo(LC.Localizer["Maps.BtnPrintTitle"], ""
                    , LC.Localizer["Maps.BtnPrintHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnExportPdf, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"], ""
                    , LC.Localizer["Maps.BtnExportPdfHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnExportBmp, new SuperTooltipInfo(LC.Localizer["Maps.BtnExportTitle"], ""
                    , LC.Localizer["Maps.BtnExportBmpHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaEdit, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaDel, new SuperTooltipInfo(LC.Localizer["Maps.BtnAreaDelTitle"], ""
                    , LC.Localizer["Maps.BtnAreaDelHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnTagsWindow, new SuperTooltipInfo(LC.Localizer["Maps.AddModDelTitle"], ""
                    , LC.Localizer["Maps.BtnTagsWindowHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnEditArea1, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnEditArea2, new SuperTooltipInfo(LC.Localizer["Maps.EditorTitle"], ""
                    , LC.Localizer["Maps.BtnAreaEditHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnFind, new SuperTooltipInfo(LC.Localizer["Maps.FindTitle"], ""
                    , LC.Localizer["Maps.BtnFindLocalization"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnShowArchived, new SuperTooltipInfo(LC.Localizer["Maps.ArchivTitle"], ""
                    , LC.Localizer["Maps.ArchivHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaToArch, new SuperTooltipInfo(LC.Localizer["Maps.ArchivingTitle"], ""
                    , LC.Localizer["Maps.ArchivingHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnMeasure, new SuperTooltipInfo(LC.Localizer["Maps.MeasureDistanceTitle"], ""
                    , LC.Localizer["Maps.MeasureDistanceHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnDigMapCfg, new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"], ""
                    , LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnPoiCfg, new SuperTooltipInfo(LC.Localizer["Maps.PoiCfgTitle"], ""
                    , LC.Localizer["Maps.PoiCfgHint"], null, null, eTooltipColor.Magenta));
                // The clear-search button gets a hint only, with no title.
                Tooltips.SetSuperTooltip(BFindArea, new SuperTooltipInfo(""
                    , "", LC.Localizer["StdReports.FindAreasClear"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnWizArea, new SuperTooltipInfo(LC.Localizer["Maps.AddAreaTitle"], ""
                    , LC.Localizer["Maps.AddAreaWizDesc"], null, null, eTooltipColor.Magenta));
                Tooltips.SetSuperTooltip(BtnAreaCreator, new SuperTooltipInfo(LC.Localizer["Maps.AddAreaTitle"], ""
                    , LC.Localizer["Maps.AddAreaWizDesc"], null, null, eTooltipColor.Magenta));
                
                // Section captions and field labels of the detail panel follow; they replace the
                // designer's placeholder texts.
                BLineTags.Text = LC.Localizer["TrackAreas.BLineTags"];
                BLineMain.Text = LC.Localizer["TrackAreas.BLineMain"];
                BLShowFrames.Text = LC.Localizer["Maps.ShowFrames"];
                BLAreasTree.Text = LC.Localizer["TrackAreas.BLAreasTree"];
                BLineMap.Text = LC.Localizer["TrackAreas.BLineMap"];
                LabelName.Text = LC.Localizer["TrackAreas.LabelName"];
                LabelType.Text = LC.Localizer["TrackAreas.LabelType"];
                LabelTolerance.Text = LC.Localizer["TrackAreas.LabelTolerance"];
                LabelDesc.Text = LC.Localizer["TrackAreas.LabelDesc"];
                MItemCheck.Text = LC.Localizer["Common.CheckAll"];
                MItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
                // The three add items share one caption key. The shape each one starts comes from
                // the Tag set in LoadTagsToBtns.
                MIAddPolygon.Text = LC.Localizer["TrackAreas.MIAddArea"];
                MIAddPolyline.Text = LC.Localizer["TrackAreas.MIAddArea"];
                MIAddCircle.Text = LC.Localizer["TrackAreas.MIAddArea"];
                MIAddTag.Text = LC.Localizer["TrackAreas.MIAddTag"];
                MIEditArea.Text = LC.Localizer["TrackAreas.MIEditArea"];
                MIEditArea1.Text = LC.Localizer["TrackAreas.MIEditArea"];
                MIDelArea.Text = LC.Localizer["TrackAreas.MIDelArea"];
                MIDelArea1.Text = LC.Localizer["TrackAreas.MIDelArea"];
                MIChColor.Text = LC.Localizer["TrackAreas.MIChColor"];
                MIDelColor.Text = LC.Localizer["TrackAreas.MIDelColor"];
                FrameChB.Text = LC.Localizer["TrackAreas.Frame"];
                DescChB.Text = LC.Localizer["TrackAreas.Desc"];
                // Caption of the map context-menu item that opens the cursor position in an
                // external web map.
                MIOutsideMap.Text = LC.Localizer["StatusMod.ShowOnExtMap"];
            }
        }
        #endregion

        #region IFormPlugin Members
        /// <summary>
        /// mFormInfo is static, so every instance of this form shares one FormInfo.
        /// </summary>
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        /// <summary>
        /// Returns the icon that SetBtnImages assigns in the constructor.
        /// </summary>
        public Icon FormIcon { get { return this.Icon; } }
        /// <summary>
        /// The form supplies no extra images, so callers receive null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages { get { return null; } }
        #endregion

        #region IFormInitialize Members
        //---------------------------------------------
        public bool InitContent()
        {
            // MapCtrl1 belongs to the docked mContent form. Its events are hooked up before the
            // content is shown in DocPanel.
            mContent = new Maps.FormAreasMap();
            
            // Images for the tree and map context-menu items.
            MItemCheck.Image = Torlafen.ResData.Properties.Resources.CheckAll16;
            MItemUncheck.Image = Torlafen.ResData.Properties.Resources.UnCheckAll16;
            MIAddPolygon.Image = Torlafen.ResData.Properties.Resources.AddObjectPoligon;
            MIAddPolyline.Image = Torlafen.ResData.Properties.Resources.AddRoad16;
            MIAddCircle.Image = Torlafen.ResData.Properties.Resources.AddObjectRound16;
            MIAddTag.Image = Torlafen.ResData.Properties.Resources.DocumentAdd;
            MIEditArea.Image = Torlafen.ResData.Properties.Resources.TbMod16;
            MIEditArea1.Image = Torlafen.ResData.Properties.Resources.TbMod16;
            MIDelArea.Image = Torlafen.ResData.Properties.Resources.DeleteAll16;
            MIDelArea1.Image = Torlafen.ResData.Properties.Resources.DeleteAll16;
            MIChColor.Image = Torlafen.ResData.Properties.Resources.Color16;
            MIDelColor.Image = Torlafen.ResData.Properties.Resources.ColorDel16;
            BFindArea.Image = Torlafen.ResData.Properties.Resources.Delete16;
            MIOutsideMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
            
           
            // From here on MapCtrl1 is non-null, which the handlers hooked below depend on.
            MapCtrl1 = mContent.MapCtrl1;
            // The tree draws the checked areas on this map (RefreshAreasView).
            AreasTree.MapControl = MapCtrl1;
            // Mouse movement over the map feeds ShowLonLat, which updates the status-bar
            // coordinates and mLonLat.
            MapCtrl1.OnMapMouseMove += new LonLatDelegate(ShowLonLat);
            // When the user accepts the points of a drawn or edited shape, ShowDetAreaForm decides
            // how it is saved.
            MapCtrl1.OnMapEditorAcceptPts += new AreaEditorDelegate(ShowDetAreaForm);
            // The map ending its edit mode runs the same cleanup as a finished save.
            MapCtrl1.OnMapEndEditMode += new EndEditModeDelegate(EndEditorMode);
            // Progress and start/stop notifications drive the status bar, the fallback timer and
            // toolbar locking.
            MapCtrl1.OnProgressGenerate += new ProgressGenerate(MapCtrl1_OnProgressGenerate);
            MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
            // The map reports its view-history position, which sets the Prev and Next buttons.
            MapCtrl1.OnPrevNext += new PrevNextDelegate(MapCtrl1_OnPrevNext);
            // Clicks on map objects select the matching tree node.
            MapCtrl1.OnMapObjectClik += new MapObjectDelegate(MapCtrl1_OnMapObjectClik);
            MapCtrl1.MapScaleVisible = true;
            // The content form is docked into DocPanel once all its map events are hooked.
            mContent.Show(DocPanel);
            mLayerPanel = new Maps.FormLayersPanel(MapCtrl1);
            // The form name is passed to the digital-map panel together with the map control.
            mDigLayerPanel = new Maps.DigitLayersPanel(MapCtrl1, this.Name);
            mDigLayerPanel.InitContent();
            // The digital-map panel is still created and initialised; only its button depends on
            // an external map source being present.
            if (AGS.ExternMDS == null)
                BtnDigMapCfg.Visible = false;
            else
                BtnDigMapCfg.Visible = true;

            // The POI panel exists only when a POI source is present. Its button is hidden
            // otherwise, so PoiCfg_Click cannot reach a null mPOIPanel.
            if (AGS.PoiDS != null)
            {
                mPOIPanel = new Maps.POIPanel(MapCtrl1, this.Name);
                mPOIPanel.InitContent();
                BtnPoiCfg.Visible = true;
            }
            else
                BtnPoiCfg.Visible = false;

            // The tree and tag list are filled last, once the map they refer to is ready.
            AreasTree.RefreshTree();
            FillAreasTags(null);
            // Always reports success; the steps above have no failure path of their own.
            return true;
        }

        /// <summary>
        /// A click on a map area selects its tree node. Other map objects, and areas with no node
        /// in the current tree, are ignored.
        /// </summary>
        private void MapCtrl1_OnMapObjectClik(object sender, MapObject e, MouseEventArgs m)
        {
            // Only area objects and circle areas map to tree nodes by IdArea.
            if (!(e is AreaObject || e is CircleArea)) return;
            MapObject obj = e;
            TreeNode node = AreasTree.FindNode(obj.IdArea);
            if (node == null) return;
            // Setting SelectedNode raises AfterSelect, which fills the detail panel and updates
            // the buttons.
            AreasTree.SelectedNode = node;
        }

        private void SetBtnImages()
        {
            // Replaces the designer's placeholder icon. FormIcon returns this value.
            this.Icon = Torlafen.TrackAreas.Properties.Resources.MapAreas16;

            //Toolbar1
            BItemHelp.Image = Torlafen.ResData.Properties.Resources.TbInfo16;
            // Each toolbar item's designer placeholder image is replaced with its real one.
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
            BtnMeasure.Image = Torlafen.ResData.Properties.Resources.Distance16;
            //----------------------------------------------------------------------------------------------
            BtnAreaEdit.Image = Torlafen.ResData.Properties.Resources.Edit16;
            BtnAreaDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
            BtnTagsWindow.Image = Torlafen.ResData.Properties.Resources.TagsAreasAdd16;
            BtnFind.Image = Torlafen.ResData.Properties.Resources.Find16;
            BtnShowArchived.Image = Torlafen.ResData.Properties.Resources.Archive16;
            // The archive toggle shows a separate image while it is pressed.
            BtnShowArchived.PressedImage = Torlafen.ResData.Properties.Resources.ViewArchive16;
            BtnAreaToArch.Image = Torlafen.ResData.Properties.Resources.ToArchive16;
            BtnDigMapCfg.Image = Torlafen.ResData.Properties.Resources.DigitalMap16;
            BtnPoiCfg.Image = Torlafen.ResData.Properties.Resources.poi16;
            BtnAreaCreator.Image = Torlafen.ResData.Properties.Resources.Add16;
            BtnWizArea.Image = Torlafen.ResData.Properties.Resources.Add16;
        }
        #endregion
        #region IGPContentPlugin Members
        /// <summary>
        /// refresh global content
        /// </summary>
        /// <param name="reason">refresh reason</param>
        /// <param name="param">refresh plugin param</param>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            // The base class handles the message first, whatever the reason.
            base.RefreshContent(reason, param);
            // Tab changes and log-off need no tree update.
            if (reason == ERefreshReason.TabChanged) { return; }
            if (reason == ERefreshReason.LogOff) { return; }
            if (reason == ERefreshReason.CardFileChanged)
            {
                // Messages that carry this application's own token are skipped. SaveArea,
                // BtnAreaDel_Click and BtnAreaToArch_Click update the tree themselves before
                // posting with AGS.ApplicationToken, so handling them here would apply the change
                // twice.
                if (param.Token != AGS.ApplicationToken && param.CardFile == CardFiles.Areas)
                {
                    if (param.ModType == ModTypes.Add)
                    {
                        // While the archived view is shown, the tree holds only archived areas, so
                        // adds, deletes and edits of active areas are not reflected in it.
                        if (AreasTree.ShowArchived) return;
                        // CacheRefreshType.Refresh is requested so that the item for param.Index
                        // reflects the change that was just announced.
                        AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Refresh) as AreaCache;
                        if (cache == null) return;
                        // param.Index is the area id. The cache item is turned into a BaseArea,
                        // the type the tree works with.
                        AreaObj AOLocal = cache.GetItem(param.Index);
                        BaseArea ba = new BaseArea();
                        ba.BaseAreaFromCacheObj(AOLocal);
                        // Tag nodes are refreshed before the area is added, so the tree's tag
                        // groups match the current cache.
                        AreasTree.RefreshTagsInTree();
                        AreasTree.AddAreaToTree(ba, false);
                    }
                    else if (param.ModType == ModTypes.Del)
                    {
                        if (AreasTree.ShowArchived) return;
                        // In the active view a remote deletion removes the node by id.
                        AreasTree.DelAreaFromTree(param.Index);
                        // If another client deleted the area being edited here, the user is told
                        // and editor mode ends, because there is nothing left to save into.
                        if (MapCtrl1.EditedArea != null && MapCtrl1.EditedArea.IdArea.Value == param.Index)
                        {
                            TorlafenMessageBox.Show(LC.Localizer["TrackAreas.EditedAreaNotExists"]
                                , LC.Localizer["TrackAreas.Information"], MessageBoxButtons.OK, MessageBoxIconA.Info);
                            EndEditorMode(null, -1);
                        }
                    }
                    else if (param.ModType == ModTypes.Mod)
                    {
                        if (AreasTree.ShowArchived) return;
                        // A change made elsewhere to the area being edited only produces a notice.
                        // Editing continues and the tree entry is refreshed underneath it.
                        if (MapCtrl1.EditedArea != null && MapCtrl1.EditedArea.IdArea.Value == param.Index)
                        {
                            TorlafenMessageBox.Show(LC.Localizer["TrackAreas.EditedAreaChanging"]
                                , LC.Localizer["TrackAreas.Information"], MessageBoxButtons.OK, MessageBoxIconA.Info);
                        }
                        // The refreshed cache supplies the new values, and ModAreaInTree replaces
                        // the node's data.
                        AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Refresh) as AreaCache;
                        if (cache == null) return;
                        AreaObj AOLocal = cache.GetItem(param.Index);
                        BaseArea ba = new BaseArea();
                        ba.BaseAreaFromCacheObj(AOLocal);
                        AreasTree.RefreshTagsInTree();
                        AreasTree.ModAreaInTree(ba);
                    }
                    else if (param.ModType == ModTypes.Archive)
                    {
                        // The cache item is read before the view is checked, because the archived
                        // branch needs the full area while the active branch only removes by id.
                        AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Refresh) as AreaCache;
                        if (cache == null) return;
                        AreaObj AOLocal = cache.GetItem(param.Index);
                        BaseArea ba = new BaseArea();
                        ba.BaseAreaFromCacheObj(AOLocal);
                        // Archiving moves an area between views: it joins the archived tree when
                        // that view is shown, and otherwise leaves the active tree.
                        if (AreasTree.ShowArchived)
                            AreasTree.AddArchivedAreaToArchivedTree(ba, false);
                        else
                        {
                            // In the active view an archived area leaves the tree. If it was being
                            // edited here, editing ends as for a deletion.
                            AreasTree.DelAreaFromTree(param.Index);
                            if (MapCtrl1.EditedArea != null && MapCtrl1.EditedArea.IdArea.Value == param.Index)
                            {
                                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.EditedAreaNotExists"]
                                    , LC.Localizer["TrackAreas.Information"], MessageBoxButtons.OK, MessageBoxIconA.Info);
                                EndEditorMode(null, -1);
                            }
                        }
                    }
                    else if (param.ModType == ModTypes.RestoreArchived)
                    {
                        // Restoring is the inverse of archiving: the area leaves the archived
                        // tree, or joins the active tree when that view is shown.
                        if (AreasTree.ShowArchived)
                            AreasTree.DelAreaFromTree(param.Index);
                        else
                        {
                            AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Refresh) as AreaCache;
                            if (cache == null) return;
                            AreaObj AOLocal = cache.GetItem(param.Index);
                            BaseArea ba = new BaseArea();
                            ba.BaseAreaFromCacheObj(AOLocal);
                            AreasTree.RefreshTagsInTree();
                            AreasTree.AddAreaToTree(ba, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// process global messages from plugins
        /// </summary>
        /// <param name="sender">the pluging (form) sends message</param>
        /// <param name="args">message arguments</param>
        //---------------------------------------------
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            // Only StartForm1 is handled. The payload type selects the action: routes in an area,
            // route data, an area to show, a point to start a circle at, or an id that opens the
            // area wizard.
            if (args.MessageType == EFormMessageType.StartForm1)
            {
                // A message without a payload is ignored, and mShowMidPt stays true.
                if (args.Params == null) return;
                // The runtime type of the payload selects the branch below.
                Type oT = args.Params.GetType();
                // Any StartForm1 payload stops FormClientAreasMap_Shown from moving the map to its
                // default point, so the view set by this message is kept.
                mShowMidPt = false;
                // The payload is matched by type name and then cast with as; a failed cast returns
                // without doing anything.
                if (oT.Name.Contains("AreaWithRoutes"))
                {
                    Maps.AreaWithRoutes awr = args.Params as Maps.AreaWithRoutes;
                    if (awr == null) return;
                    // On an SQL error GetOrpList returns null after showing a message, and that
                    // value is handed on to the layer panel.
                    List<OneRouteParams> lOrp = GetOrpList(awr);
                    mLayerPanel.SetParams(awr.MOID, lOrp, awr.VehicleName, awr.VehicleRefNr, true);
                    // The flag is cleared so that a Resize during or after the layer load redraws
                    // immediately.
                    mHandResizeBegin = false;
                    // BeforeRefresh and RefreshCompleted bracket the layer load so that listeners
                    // see a single refresh.
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.BeforeRefresh));
                    // Builds the area and route layers and keeps the resulting layer.
                    mLayerFromRep = mLayerPanel.ShowLayersArea();
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.RefreshCompleted));
                    // The new layers take the current frame and description checkbox settings.
                    MapCtrl1.LayersLst.SetInfoFrames(true, DescChB.Checked, FrameChB.Checked, true);
                    // The tree is reset to collapsed and unchecked so that only the areas in the
                    // payload end up checked.
                    AreasTree.CollapseAll();
                    AreasTree.UncheckAll();
                    // A null AreasList checks just awr.Area. An empty list leaves every area
                    // unchecked.
                    if (awr.AreasList == null)
                        AreasTree.CheckArea(awr.Area);
                    else
                        if (awr.AreasList.Count > 0)
                            AreasTree.CheckAreas(awr.AreasList);
                    // The CheckArea calls above pass through AreasTree_AfterCheck and leave the
                    // mode at OneChecked. The mode is reset here so that the next tree click does
                    // not redraw again.
                    mTreeMode = CheckTreeMode.Standard;
                    // Selecting the area also fills the detail panel through AfterSelect.
                    AreasTree.SelectedArea = awr.Area;
                    // Redraws the checked areas with centring requested, then moves the keyboard
                    // focus to the tree.
                    RefreshAreasView(true);
                    AreasTree.Select();
                    AreasTree.Focus();
                }
                else if (oT.Name.Contains("RslotPoMapData")) 
                {
                    Maps.RslotPoMapData rpmd = args.Params as Maps.RslotPoMapData;
                    if (rpmd == null) return;
                    // Route data comes ready-made in the payload, so no database query is needed
                    // here, and the tree is left untouched.
                    mLayerPanel.SetParams(rpmd.MOID, rpmd.RouteData, rpmd.VehicleName, rpmd.VehicleRefNr, rpmd.FrameImage);
                    mHandResizeBegin = false;
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.BeforeRefresh));
                    // ShowLayers is used here instead of the area variant, because no area is
                    // involved.
                    mLayerFromRep = mLayerPanel.ShowLayers();
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.RefreshCompleted));
                }
                else if (args.Params is BaseArea)
                {
                    // Same reset-check-select sequence as the route branch, for a single area
                    // without routes.
                    AreasTree.CollapseAll();
                    AreasTree.UncheckAll();
                    AreasTree.CheckArea((BaseArea)args.Params);
                    mTreeMode = CheckTreeMode.Standard;
                    AreasTree.SelectedArea = (BaseArea)args.Params;
                    RefreshAreasView(true);
                    AreasTree.Select();
                    AreasTree.Focus();
                }
                else if (args.Params is LonLat)
                {
                    // A point payload centres the map at zoom 16 and prepares a circle editor at
                    // that spot.
                    MapCtrl1.MapShowMidPoint((LonLat)args.Params, 16);
                    // The circle editor object is created before the mode switch, as in
                    // BtnsToolBar_Click.
                    MapCtrl1.EditorObj = GetEditorObj(MapCtrl.EMoveMouseMapMode.AreaEditorCircle);
                    RefreshAreasView(false);
                    // The circle editor mode can only be entered once the map bitmap exists. If it
                    // is not generated yet, StartWaiting polls for it and switches the mode when
                    // it appears.
                    if (MapCtrl1.MapBitmap == null)
                    {
                        StartWaiting();
                    }
                    else
                    {
                        // The bitmap already exists, so the mode switch is done at once instead of
                        // through StartWaiting.
                        MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
                        if (MapCtrl1.EditorMode)
                            AreasTree.Enabled = false;
                        else
                        {
                            AreasTree.Enabled = true;
                            AreasTree.EditAreaId = -1;
                            RefreshAreasView(false);
                        }
                    }
                }
                else if (args.Params is int?)
                {
                    // Only the presence of an id matters here. The map is centred on a fixed point
                    // at zoom 14 and the area wizard opens.
                    int? id = args.Params as int?;
                    // A null int? is ignored. Any value opens the wizard; the value itself is not
                    // used.
                    if (id == null) return;
                    // Fixed centre point at zoom 14, used only by this branch.
                    LonLat ll1 = new LonLat(21.12, 51.48);
                    MapCtrl1.MapShowMidPoint(ll1, 14);
                    // The wizard handler is called directly. It does not read its arguments, so
                    // this and null are enough.
                    BtnAreaCreator_Click(this, null);
                }
            }
        }
        #endregion

        /// <summary>
        /// Each call creates its own worker. bw_RunWorkerCompleted unhooks and disposes it, and it
        /// runs on the UI thread because the worker is started from there.
        /// </summary>
        private void StartWaiting()
        {
            // Nothing cancels the worker from outside; only bw_DoWork sets Cancel, on timeout.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The mode switch repeats the non-waiting branch of FormMessageProc, so both paths
            // leave the tree in the same state.
            if (!e.Cancelled)
            {
                MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
                if (MapCtrl1.EditorMode)
                    AreasTree.Enabled = false;
                else
                {
                    AreasTree.Enabled = true;
                    AreasTree.EditAreaId = -1;
                    RefreshAreasView(false);
                }
            }
            // The sender is the worker created by StartWaiting. Unhooking and disposing it here
            // leaves no handlers behind after each wait.
            BackgroundWorker bw = sender as BackgroundWorker;
            if (bw != null)
            {
                bw.DoWork -= new DoWorkEventHandler(bw_DoWork);
                bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.Dispose();
            }
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The wait is at most 100 × 50 ms = 5 s at lowest priority. If the bitmap never
            // appears, Cancel is set and the completion handler skips the mode switch.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            // i is declared outside the loop so that the timeout test after it can read the final
            // count. Example: a bitmap after 3 sleeps leaves i at 97, so Cancel stays false.
            int i;
            for (i = 100; MapCtrl1.MapBitmap == null && i > 0; i--)
                System.Threading.Thread.Sleep(50);
            if (i <= 0)
                e.Cancel = true;
        }
        
        /// <summary>
        /// Runs on Load. BtnsToolBar_Click unboxes Tag to a map mode, so any item wired to that
        /// handler needs its Tag set here.
        /// </summary>
        private void LoadTagsToBtns()
        {
            // The five navigation tools tag themselves with their map modes.
            BtnDefault.Tag = MapCtrl.EMoveMouseMapMode.Default;
            BtnHand.Tag = MapCtrl.EMoveMouseMapMode.Hand;
            BtnZoomArea.Tag = MapCtrl.EMoveMouseMapMode.ZoomArea;
            BtnZoomMinus.Tag = MapCtrl.EMoveMouseMapMode.ZoomOut;
            BtnZoomPlus.Tag = MapCtrl.EMoveMouseMapMode.ZoomIn;
            //--------------------------------------------------------
            BtnAreaEditorPolygon.Tag = MIAddPolygon.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorPolygon;
            BtnAreaEditorPolyline.Tag = MIAddPolyline.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorPolyLine;
            BtnAreaEditorCircle.Tag = MIAddCircle.Tag = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
            // Measure has no menu item. Its second-click toggle is handled by name in
            // BtnsToolBar_Click.
            BtnMeasure.Tag = MapCtrl.EMoveMouseMapMode.MeasureDistance;
            BtnAreaEdit.Tag = MIEditArea.Tag = MIEditArea1.Tag = MapCtrl.EMoveMouseMapMode.AreaEdit;
            // The delete items are tagged like edit, but they are wired to BtnAreaDel_Click, which
            // does not read Tag.
            BtnAreaDel.Tag = MIDelArea.Tag = MIDelArea1.Tag = MapCtrl.EMoveMouseMapMode.AreaEdit;
        }

        /// <summary>
        /// mLonLat keeps the last cursor position for the "show on external map" item of the map
        /// context menu.
        /// </summary>
        private void ShowLonLat(object sender, LonLatEventArgs e)
        {
            // The status-bar coordinates are refreshed on every mouse move.
            CursorCoords.SetLonLat(e.LL);
            DisplayCursorCoords();
            // A new instance is built from the event's point for the external-map item.
            mLonLat = new LonLat(e.LL);
        }

        /// <summary>
        /// idx is the zero-based position in a view history of cnt entries. Example: idx 2, cnt 3
        /// disables Next and enables Prev. The pair is kept for BarBtnsEnable.
        /// </summary>
        private void MapCtrl1_OnPrevNext(int idx, int cnt)
        {
            mPrevNext.Idx = idx;
            mPrevNext.Cnt = cnt;
            // Example: idx 0, cnt 1 (a single view) disables both Next and Prev.
            if ((idx + 1) >= cnt)
                BtnNext.Enabled = false;
            else
                BtnNext.Enabled = true;
            if (idx <= 0)
                BtnPrew.Enabled = false;
            else
                BtnPrew.Enabled = true;
        }

        private void MapCtrl1_OnStartStopGenerate(bool isStart)
        {
            if (isStart)
            {
                // Generation start: the timing begins and the previous elapsed time is cleared.
                mStartGenerate = DateTime.Now;
                MapStatusBar1.LabelTime.Text = "";
                // The toolbar is locked for the whole generation and unlocked again when isStart
                // is false.
                BarBtnsEnable(false);
                // The bar restarts at 0. Timer1 and OnProgressGenerate then push it forward.
                MapStatusBar1.ProgressBar.Value = 0;
                MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.WaitForData"];
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.BeforeRefresh));
                // The timer moves the bar even when the map reports no progress.
                Timer1.Enabled = true;
            }
            else
            {
                mStopGenerate = DateTime.Now;
                // Elapsed time is cut to whole seconds before display. Example: 12.7 s shows as
                // 00:00:12.
                TimeSpan ts = TimeSpan.FromSeconds((long)(mStopGenerate - mStartGenerate).TotalSeconds);
                // TimeSpan.ToString prints whole seconds as hh:mm:ss.
                MapStatusBar1.LabelTime.Text = ts.ToString();
                BarBtnsEnable(true);
                MapStatusBar1.ProgressBar.Value = 0;
                MapStatusBar1.LabelStatus.Text = LC.Localizer["Maps.DataReady"];                
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.RefreshCompleted));
                // The timer stops with generation, even if it has not reached its own 90 cap.
                Timer1.Enabled = false;
            }
        }

        /// <summary>
        /// A blanket enable would also switch on Prev/Next, so their state is restored from
        /// mPrevNext. DisableArchived must come last so that the archived view stays read-only.
        /// </summary>
        private void BarBtnsEnable(bool enable)
        {
            // Every toolbar item changes in one sweep; the exceptions follow when enabling.
            foreach (BaseItem item in bar2.Items)
                item.Enabled = enable;
            if (enable)
            {
                // The same rule as MapCtrl1_OnPrevNext, applied to the stored index and count.
                if ((mPrevNext.Idx + 1) >= mPrevNext.Cnt)
                    BtnNext.Enabled = false;
                else
                    BtnNext.Enabled = true;
                if (mPrevNext.Idx <= 0)
                    BtnPrew.Enabled = false;
                else
                    BtnPrew.Enabled = true;
                // Read-only users keep the add, edit, delete, archive and tag items locked.
                if (!mAccessGranted)
                {
                    BtnAreaDel.Enabled = false;
                    BtnAreaEdit.Enabled = false;
                    BtnAreaEditorCircle.Enabled = false;
                    BtnAreaEditorPolygon.Enabled = false;
                    BtnAreaEditorPolyline.Enabled = false;
                    BtnTagsWindow.Enabled = false;
                    BtnAreaToArch.Enabled = false;
                    BtnWizArea.Enabled = false;
                    BtnAreaCreator.Enabled = false;
                }
            }
            // Runs after the rights block, so archived mode wins over both enable and rights.
            if (AreasTree.ShowArchived)
                DisableArchived();
        }

        /// <summary>
        /// Save returns the new id or SqlStmt.NullInt. The tree is updated and other clients
        /// notified only on success, but editor mode ends either way.
        /// </summary>
        private void SaveArea(AreaEditorEventArgs e)
        {
            if (e.ModType == ModTypes.Add)
            {   // Neuer Bereich
                // A new area is saved first, so that its id exists for the message and the tree.
                int id = e.Area.Save();
                if (id != SqlStmt.NullInt)
                {
                    // The message carries this application's token, so this form's own
                    // RefreshContent skips it.
                    AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Areas, ModTypes.Add, id, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                    // The tree receives a clone, so later changes to e.Area do not reach the tree
                    // node.
                    BaseArea ba = e.Area.CloneObject();
                    AreasTree.RefreshTagsInTree();
                    AreasTree.AddAreaToTree(ba);
                }
            }
            else
            {
                // Edits go through Mod. The message, the tree update and the panel refresh follow
                // without checking a result.
                e.Area.Mod();
                AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Areas, ModTypes.Mod, e.Area.IdArea.Value, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                BaseArea ba = e.Area.CloneObject();
                AreasTree.RefreshTagsInTree();
                AreasTree.ModAreaInTree(ba);
                // The detail panel shows the saved values at once, without waiting for a new
                // selection.
                SetContent(ba);
            }
            // Runs on both the add and modify paths, also when Save returned no id.
            EndEditorMode(null, -1);
        }

        /// <summary>
        /// Also restores the map context menu that EditArea removes for the duration of an edit.
        /// mWizArea is cleared so that the next accepted shape opens the properties dialog again.
        /// </summary>
        private void EndEditorMode(object sender, int idArea)
        {
            // Clearing the wizard area here means a later shape opens the properties dialog again.
            mWizArea = null;
            // The toolbar shows default mode checked, matching the mode set on the map next.
            BtnDefault.Checked = true;
            MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
            // No area is marked as edited in the tree any more, and the redraw shows it normally.
            AreasTree.EditAreaId = -1;
            RefreshAreasView(false);
            // EditArea, BtnsToolBar_Click and BtnAreaCreator_Click lock the tree; this unlocks it.
            AreasTree.Enabled = true;
            if (DocPanel.ContextMenuStrip == null)
                DocPanel.ContextMenuStrip = CMenuStripMap;
        }

        /// <summary>
        /// Shapes started from the area wizard already have their properties and are saved
        /// directly. All others go through the properties dialog.
        /// </summary>
        private void ShowDetAreaForm(object sender, AreaEditorEventArgs e)
        {
            // Both routes read the current map mode to know whether a new or an existing shape was
            // drawn.
            if (mWizArea == null)
                AreaFormShow(MapCtrl1.MapMoveMode, e.Area);
            else
                AreaSave(MapCtrl1.MapMoveMode, e.Area);
        }


        private void DisplayCursorCoords()
        {
            // The type is set to Decimal just before the test, so the decimal format strings are
            // the ones applied.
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

        private void LoadLayers()
        {
        }

        /// <summary>
        /// The sender is either a DotNetBar toolbar item or a tree context-menu item; both carry
        /// the map mode in Tag. A second click on Measure while measuring switches back to the
        /// default mode.
        /// </summary>
        private void BtnsToolBar_Click(object sender, EventArgs e)
        {
            MapCtrl.EMoveMouseMapMode id;
            // DotNetBar items arrive as BaseItem; the tree menu items fail this cast and go to the
            // else branch.
            BaseItem item = sender as BaseItem;
            if (item != null)
            {
                // Unboxing a missing Tag would throw. Every item wired here gets a Tag in
                // LoadTagsToBtns.
                id = (MapCtrl.EMoveMouseMapMode)item.Tag;
                if (item.Name == "BtnMeasure" && MapCtrl1.MapMoveMode == MapCtrl.EMoveMouseMapMode.MeasureDistance)
                {
                    (item as ButtonItem).Checked = false;
                    // Both the map mode and the local id go back to default, so the rest of the
                    // method runs as for a default click.
                    MapCtrl1.MapMoveMode = id = MapCtrl.EMoveMouseMapMode.Default;
                    MapCtrl1.MapRefresh();
                }
            }
            else
            {
                // Tree context-menu items carry their mode the same way.
                id = (MapCtrl.EMoveMouseMapMode)((ToolStripMenuItem)sender).Tag;
            }
            // Drawing and measuring always start from a fresh editor object with no edited area,
            // so a previous edit cannot leak into a new shape.
            if (id == MapCtrl.EMoveMouseMapMode.AreaEditorCircle || id == MapCtrl.EMoveMouseMapMode.AreaEditorPolygon ||
                        id == MapCtrl.EMoveMouseMapMode.AreaEditorPolyLine || id == MapCtrl.EMoveMouseMapMode.MeasureDistance)
            {
                // The tree marks no area as edited, the map drops its edited area, and a new
                // editor of the right geometry is attached before the mode changes.
                AreasTree.EditAreaId = -1;
                MapCtrl1.EditedArea = null;
                MapCtrl1.EditorObj = GetEditorObj(id);
                RefreshAreasView(false);
            }
            // The mode is set after the editor object, so the map already has its editor when it
            // enters the mode.
            MapCtrl1.MapMoveMode = id;
            // The tree stays locked while the map is in an editor mode, so the selection cannot
            // change under an edit.
            if (MapCtrl1.EditorMode)
                AreasTree.Enabled = false;
            else
            {
                // Outside editor modes the tree is usable again, and any edited-area marking is
                // cleared.
                AreasTree.Enabled = true;
                AreasTree.EditAreaId = -1;
                RefreshAreasView(false);
            }
        }

        /// <summary>
        /// The "new shape" and "edit shape" modes of one geometry share an editor class. Every
        /// other mode yields null.
        /// </summary>
        private IAreaEditor GetEditorObj(MapCtrl.EMoveMouseMapMode mode)
        {
            // Each call returns a new editor instance, so no points carry over between shapes.
            IAreaEditor res;
            switch (mode)
            {
                case MapCtrl.EMoveMouseMapMode.AreaEditorCircle:
                case MapCtrl.EMoveMouseMapMode.AreaEdit_Circle:
                    res = new CircleEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.AreaEditorPolygon:
                case MapCtrl.EMoveMouseMapMode.AreaEdit_Polygon:
                    res = new PolygonEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.AreaEditorPolyLine:
                case MapCtrl.EMoveMouseMapMode.AreaEdit_PolyLine:
                    res = new PolyLineEditor();
                    break;
                case MapCtrl.EMoveMouseMapMode.MeasureDistance:
                    res = new PolyLineMeasure();
                    break;
                default:
                    res = null;
                    break;
            }

            return res;
        }

        /// <summary>
        /// How the next check changes in the areas tree redraw the map (see AreasTree_AfterCheck).
        /// </summary>
        private enum CheckTreeMode
        {
            /// <summary>
            /// No pending tree action; the next check change starts single-check handling.
            /// </summary>
            Standard,
            /// <summary>
            /// A double-click burst is being counted down in mCheckCounter.
            /// </summary>
            AutoComplete,
            /// <summary>
            /// A single node was checked; the next NodeMouseClick redraws the map.
            /// </summary>
            OneChecked,
            /// <summary>
            /// A single node was unchecked; the next NodeMouseClick calls UncheckArea and redraws.
            /// </summary>
            Unchecked
        }

        private void RefreshAreasView(bool centerView)
        {
            // centerView is passed on unchanged to the tree, which draws the checked areas on its
            // map.
            AreasTree.RefreshAreasView(centerView);
        }

        private void BtnShowAllObj_Click(object sender, EventArgs e)
        {
            // Fits the view to all visible areas, routes and points.
            MapCtrl1.MapShowVisibleObjects(new MapObjType[] { MapObjType.Area, MapObjType.Rout, MapObjType.Points });
        }

        private void BtnShowAreaObj_Click(object sender, EventArgs e)
        {
            // Fits the view to the visible areas only.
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

        private void BtnAllCountry_Click(object sender, EventArgs e)
        {
            // Fixed corner pair for the whole-country view.
            LonLat ll1 = new LonLat(14, 55),
                    ll2 = new LonLat(24, 49);

            MapCtrl1.MapShowArea(ll1, ll2);
        }

        private void LoadDefaultCachePath()
        {
        }

        private void FormClientAreasMap_Load(object sender, EventArgs e)
        {
            // LoadLayers does nothing; LoadTagsToBtns gives the toolbar and menu items their modes
            // before the first click.
            LoadLayers();
            LoadTagsToBtns();
        }

        /// <summary>
        /// The bar never moves backwards: Timer1 may already have pushed it beyond the percentage
        /// the map reports.
        /// </summary>
        private void MapCtrl1_OnProgressGenerate(int percent)
        {
            // Example: with the bar at 40 from the timer, a reported 30 is ignored and a reported
            // 55 is applied.
            if (MapStatusBar1.ProgressBar.Value > percent)
                return;
            MapStatusBar1.ProgressBar.Value = percent;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            // The bar advances 4 points per tick (1500 ms interval) and stops before passing 90,
            // so it never looks finished while generation runs. From 0 it reaches 88 after 22
            // ticks, about 33 s, and then the timer turns itself off.
            int val = MapStatusBar1.ProgressBar.Value + 4;
            if (val > 90)
            {
                Timer1.Enabled = false;
                return;
            }
            MapStatusBar1.ProgressBar.Value = val;
        }

        private void FormClientAreasMap_ResizeEnd(object sender, EventArgs e)
        {
            // The single redraw for a border drag happens here, once the drag ends.
            this.MapCtrl1.RefreshMapView();
            mHandResizeBegin = false;
        }

        private void FormClientAreasMap_ResizeBegin(object sender, EventArgs e)
        {
            mHandResizeBegin = true;
        }

        private void FormClientAreasMap_Shown(object sender, EventArgs e)
        {
            // This runs only when no StartForm1 message has already positioned the map.
            if (mShowMidPt)
                MapCtrl1.MapShowMidPoint(new LonLat(20, 52), 6);
        }

        /// <summary>
        /// While the user drags the border, Resize events are skipped and a single redraw happens
        /// at ResizeEnd. Other size changes redraw at once. MapCtrl1 can be null before
        /// InitContent.
        /// </summary>
        private void FormClientAreasMap_Resize(object sender, EventArgs e)
        {
            if (mHandResizeBegin || this.MapCtrl1 == null) return;
            this.MapCtrl1.RefreshMapView();
        }

        private void BtnPrew_Click(object sender, EventArgs e)
        {
            // Moves back in the map's view history. The map then reports the new position through
            // OnPrevNext.
            MapCtrl1.PrevMapView();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            MapCtrl1.NextMapView();
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            // The tree redraws the checked areas first, then the map view is regenerated.
            RefreshAreasView(false);
            MapCtrl1.RefreshMapView();
        }

        private void BtnPrint_Click(object sender, EventArgs e)
        {
            // The printed page is the report header plus the current map bitmap.
            Torlafen.CommonComp.MSRepViewHeader mRepVH = FillHead();
            Torlafen.CommonComp.PrintByMSRepView Print = new Torlafen.CommonComp.PrintByMSRepView();
            Print.Print(mRepVH, MapCtrl1.MapBitmap);
        }

        private void BtnExportPdf_Click(object sender, EventArgs e)
        {
            // The dialog is created, used and disposed within this click.
            SaveFileDialog Save = new SaveFileDialog();
            Save.DefaultExt = "pdf";
            // A time stamp in the yyyyMMdd_HHmmss format is appended so that repeated exports
            // propose different names.
            Save.FileName = (LC.Localizer["Maps.FormClientAreasMapTitle"] + "_"
                     + DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            // Only PDF is offered. The chosen name is passed to the exporter together with the
            // header and the map bitmap.
            Save.Filter = "Pdf file (*.pdf)| *.pdf";
            Save.RestoreDirectory = true;
            Save.Title = LC.Localizer["StdReports.SaveDialogTitle"];
            if (Save.ShowDialog() == DialogResult.OK)
            {
                Torlafen.CommonComp.MSRepViewHeader mRepVH = FillHead();
                Torlafen.CommonComp.ExportByMSRepView Export = new Torlafen.CommonComp.ExportByMSRepView();
                Export.Export(Torlafen.CommonComp.ExportType.PDF, Save.FileName, mRepVH, MapCtrl1.MapBitmap);
            }
            Save.Dispose();
            Save = null;
        }

        private void BtnPreview_Click(object sender, EventArgs e)
        {
            // The preview uses the same header and bitmap as printing, shown modally.
            Torlafen.CommonComp.MSRepViewHeader mRepVH = FillHead();
            Torlafen.CommonComp.RepPreviewForm preview = 
                new Torlafen.CommonComp.RepPreviewForm(mRepVH, MapCtrl1.MapBitmap);
        if (! (preview == null))    
            preview.ShowDialog();
        }

        private void BtnExportBmp_Click(object sender, EventArgs e)
        {
            // The proposed extension is jpg, while the first filter entry is bmp.
            SaveFileDialog Save = new SaveFileDialog();
            Save.DefaultExt = "jpg";
            Save.FileName = (LC.Localizer["Maps.FormClientAreasMapTitle"] + "_"
                     + DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            Save.Filter = "Bitmap file (*.bmp)| *.bmp|JPG file (*.jpg)| *.jpg|PNG file (*.png)| *.png|GIF file (*.gif)| *.gif";
            Save.RestoreDirectory = true;
            Save.Title = LC.Localizer["StdClientAreas.SaveDialogTitle"];
            if (Save.ShowDialog() == DialogResult.OK)
            {
                // GetExtension returns the dot and the case as typed, which is what GetImageformat
                // compares against.
                string ext = System.IO.Path.GetExtension(Save.FileName);
                // The current map bitmap is written straight to the file in the chosen format.
                MapCtrl1.MapBitmap.Save(Save.FileName, GetImageformat(ext));
            }
            Save.Dispose();
            Save = null;
        }

        /// <summary>
        /// The match is case-sensitive and unknown extensions fall back to JPEG. Example: ".PNG" is
        /// saved as JPEG.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetImageformat(string ext)
        {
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
        /// A configured but empty line becomes a single space. With no header config the lines are
        /// empty and the logo is a blank 20×20 bitmap.
        /// </summary>
        private Torlafen.CommonComp.MSRepViewHeader FillHead()
        {
            Torlafen.CommonComp.MSRepViewHeader head = new Torlafen.CommonComp.MSRepViewHeader();
            // The header's logo and three lines come from the user's header configuration, if one
            // exists.
            ReportHeaderConfig hdrCfg = AGS.Glob.User.GetUserHdrConfig();
            if (hdrCfg != null)
            {
                head.ImageLogo = hdrCfg.Logo;
                // Example: an empty FormatedLine1 yields " ", so the line is still present in the
                // header.
                head.FirmLine1 = hdrCfg.FormatedLine1.Length > 0 ? hdrCfg.FormatedLine1 : " ";
                head.FirmLine2 = hdrCfg.FormatedLine2.Length > 0 ? hdrCfg.FormatedLine2 : " ";
                head.FirmLine3 = hdrCfg.FormatedLine3.Length > 0 ? hdrCfg.FormatedLine3 : " ";
            }
            else
            {
                head.ImageLogo = new Bitmap(20, 20);
                head.FirmLine1 = "";
                head.FirmLine2 = "";
                head.FirmLine3 = "";
            }
            // Generation time is taken once and reused for the period fields below.
            head.RepGenDateTime = DateTime.Now;
            head.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];

            // Example: Name "A" and LastName "" give "A " of length 2, which is kept instead of
            // the login.
            string userName = AGS.Glob.User.Name + " " + AGS.Glob.User.LastName;
            // Name and LastName both empty give " " (length 1), so the login is used instead.
            if (userName.Length < 2)
                userName = AGS.Glob.User.Login;
            head.RepGenUser = userName;
            head.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];
            // The header carries the running application's product version.
            head.GaltavanAplVer = Application.ProductVersion;
            // A map print covers no period, so start and stop are both the generation time.
            head.RepStart = head.RepGenDateTime;
            head.RepStop = head.RepGenDateTime;
            head.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
            head.RepTitle = LC.Localizer["Maps.MapPrint"]; 
            head.RepSymbol = LC.Localizer["Maps.MapsCfgName"];
            return head;
        }

        /// <summary>
        /// Both splitters share these handlers; either one changes the space left for the map.
        /// </summary>
        private void ExpandableSplitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // A moved splitter changes the map's space, so the view is regenerated.
            MapCtrl1.RefreshMapView();
        }

        private void ExpandableSplitter1_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            MapCtrl1.RefreshMapView();
        }

        /// <summary>
        /// buf lists tag names to pre-check, matched exactly against TagName. A null buf leaves
        /// every tag unchecked.
        /// </summary>
        private void FillAreasTags(string[] buf)
        {
            // Updates are suspended while the list is cleared and refilled.
            TagsAreasView.BeginUpdate();
            TagsAreasView.Clear();
            AreaTagsCache cache = AGS.CacheMgr.GetCache(CardFiles.AreaTags) as AreaTagsCache;
            if (cache == null) return;
            // Example: buf {"A"} with tags A and B adds A checked and B unchecked.
            foreach (AreaTagsObj at in cache.Items)
            {
                if (buf != null)
                    TagsAreasView.Add(at, (Array.IndexOf<string>(buf, at.TagName) >= 0));
                else
                    TagsAreasView.Add(at, false);
            }
            TagsAreasView.EndUpdate();
        }

        /// <summary>
        /// ActIndex becomes the area id or the tag index and is reported between BeforeRefresh and
        /// RefreshCompleted. Edit buttons follow rights only outside the archived view.
        /// </summary>
        private void AreasTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A null node is ignored, and no notification is sent.
            if (e.Node == null) return;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.BeforeRefresh));
            // Menus start disabled. For an area node, SetContent re-enables them through
            // EnableButtons(true); for a tag node they stay as MenuStripEnabled(false) leaves
            // them.
            MenuStripEnabled(false);
            BaseArea ba = e.Node.Tag as BaseArea;
            if (ba != null)
            {
                // The area id becomes the form's active index for the notifications.
                ActIndex = ba.IdArea.Value;
                SetContent(ba);
                if (!AreasTree.ShowArchived)
                {
                    BtnEditArea1.Enabled = mAccessGranted;
                    BtnEditArea2.Enabled = mAccessGranted;
                }
            }
            else
            {
                AreaTagsObj at = null;
                at = e.Node.Tag as AreaTagsObj;
                if (at != null)
                    ActIndex = at.Index;
                // Tag nodes have no properties to edit, so both detail-panel edit buttons are off.
                BtnEditArea1.Enabled = false;
                BtnEditArea2.Enabled = false;
            }
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.RefreshCompleted));
        }

        private void ClearContent()
        {
            // Clears the read-only fields and disables the selection-dependent buttons.
            TBoxName.Text = "";
            TBoxDesc.Text = "";
            TBoxTolerance.Text = "";
            TBoxTags.Text = "";
            EnableButtons(false);
        }

        private void SetContent(BaseArea ba)
        {
            TBoxName.Text = ba.Name;
            TBoxDesc.Text = ba.Info;
            // Tolerance is shown with one decimal and a unit. Example: 25 shows as "25.0 m", with
            // the current culture's decimal separator.
            TBoxTolerance.Text = string.Format("{0:F1} m", ba.Tolerance);
            // The type text comes from the area-type dictionary, keyed by the area's type.
            TBoxType.Text = AreaTypesDict.Dict[ba.AreaType];
            AreaTagsCache Cache = AGS.CacheMgr.GetCache(CardFiles.AreaTags) as AreaTagsCache;
            if (Cache == null) return;
            StringBuilder sb = new StringBuilder();
            // Tag names are joined with ", " after each one. Example: tags A and B show as "A, B,
            // ".
            foreach (SqlInt32 i in ba.TagsList)
            {
                // Each tag id is looked up in the tag cache for its display name.
                sb.AppendFormat("{0}, ", Cache.GetItem(i.Value).TagName);
            }
            TBoxTags.Text = sb.ToString();
            EnableButtons(true);
        }

        /// <summary>
        /// The add-shape buttons depend only on rights, not on the selection. The archived view
        /// overrides everything at the end.
        /// </summary>
        private void EnableButtons(bool enable)
        {
            // Example: rights granted and nothing selected (enable false) leaves delete and edit
            // off but the three add-shape buttons on.
            BtnAreaDel.Enabled = enable && mAccessGranted;
            BtnAreaEdit.Enabled = enable && mAccessGranted;
            BtnAreaEditorCircle.Enabled = mAccessGranted;
            BtnAreaEditorPolygon.Enabled = mAccessGranted;
            BtnAreaEditorPolyline.Enabled = mAccessGranted;
            BtnEditArea1.Enabled = enable && mAccessGranted;
            BtnEditArea2.Enabled = enable && mAccessGranted;
            BtnTagsWindow.Enabled = enable && mAccessGranted;
            MenuStripEnabled(enable);
            if (AreasTree.ShowArchived)
                DisableArchived();
        }

        private void MenuStripEnabled(bool enable)
        {
            // First pass: every item follows both the selection and the rights.
            MItemCheck.Enabled = enable && mAccessGranted;
            MItemUncheck.Enabled = enable && mAccessGranted;
            MIAddPolygon.Enabled = enable && mAccessGranted;
            MIAddPolyline.Enabled = enable && mAccessGranted;
            MIAddCircle.Enabled = enable && mAccessGranted;
            MIAddTag.Enabled = enable && mAccessGranted;
            MIEditArea.Enabled = enable && mAccessGranted;
            MIDelArea.Enabled = enable && mAccessGranted;
            MIChColor.Enabled = enable && mAccessGranted;
            MIDelColor.Enabled = enable && mAccessGranted;
            CMenuStripMap.Enabled = enable && mAccessGranted;
            // Outside the archived view, items that do not need a selected area follow rights
            // alone. Only edit and delete, plus the map context menu, follow enable.
            if (!AreasTree.ShowArchived)
            {
                // Example: rights granted, enable false, active view leaves check, add, tag and
                // colour items on, and edit, delete and the map menu off.
                MItemCheck.Enabled = mAccessGranted;
                MItemUncheck.Enabled = mAccessGranted;
                MIAddPolygon.Enabled = mAccessGranted;
                MIAddPolyline.Enabled = mAccessGranted;
                MIAddCircle.Enabled = mAccessGranted;
                MIAddTag.Enabled = mAccessGranted;
                MIChColor.Enabled = mAccessGranted;
                MIDelColor.Enabled = mAccessGranted;
            }
        }

        /// <summary>
        /// Archived areas are read-only here; the only action left for them is restoring through
        /// BtnAreaToArch.
        /// </summary>
        private void DisableArchived()
        {
            // Every edit path, including both detail-panel buttons and the tag dictionary, is
            // switched off.
            BtnAreaDel.Enabled = false;
            BtnAreaEdit.Enabled = false;
            BtnAreaEditorCircle.Enabled = false;
            BtnAreaEditorPolygon.Enabled = false;
            BtnAreaEditorPolyline.Enabled = false;
            BtnEditArea1.Enabled = false;
            BtnEditArea2.Enabled = false;
            BtnTagsWindow.Enabled = false;
            // In the archived view this turns off every tree menu item and the map menu, whatever
            // the rights.
            MenuStripEnabled(false);
        }

        /// <summary>
        /// Both checkboxes share this handler. Descriptions are shown only inside frames, so
        /// DescChB is disabled while frames are off. Both values are saved on every change.
        /// </summary>
        private void FrameChB_CheckedChanged(object sender, EventArgs e)
        {
            // The description checkbox is usable only while frames are on.
            DescChB.Enabled = FrameChB.Checked;
            AGS.Config.PutValue("/Maps/CAMap_FrameChB", FrameChB.Checked);
            AGS.Config.PutValue("/Maps/CAMap_DescOn", DescChB.Checked);
            // The new frame and description settings are applied to the map layers and the map is
            // redrawn.
            MapCtrl1.LayersLst.SetInfoFrames(true, DescChB.Checked, FrameChB.Checked, true);
            MapCtrl1.MapRefresh();
        }

        private void AreasTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a tag node checks or unchecks all its children. Each child change raises
            // AfterCheck again, which is what the AutoComplete countdown relies on.
            if ((e.Node.Tag as AreaTagsObj) != null)
            {
                // Setting Checked on each child raises AfterCheck for that child inside this call,
                // before the outer event finishes.
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    tn.Checked = e.Node.Checked;
                }
            }
            // After a double-click the next mCheckCounter AfterCheck events are counted, and the
            // map is redrawn only once, when the count reaches zero. Each check in that burst
            // would otherwise redraw it. Example: a tag with 3 areas sets the counter to 4 (the
            // tag plus 3 children), so the fourth event triggers the redraw.
            if (mTreeMode == CheckTreeMode.AutoComplete)
            {
                mCheckCounter--;
                if (mCheckCounter == 0)
                {
                    RefreshAreasView(true);
                    mTreeMode = CheckTreeMode.Standard;
                }
            }
            else if (mTreeMode == CheckTreeMode.Standard)
                mTreeMode = e.Node.Checked ? CheckTreeMode.OneChecked : CheckTreeMode.Unchecked;
        }

        private void AreasTree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void AreasTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // These branches run only after AfterCheck has moved the mode out of Standard. A click
            // that changed no check mark leaves the mode unchanged and does not redraw.
            if (mTreeMode == CheckTreeMode.OneChecked)
            {
                RefreshAreasView(true);
                mTreeMode = CheckTreeMode.Standard;
            }
            // On an uncheck the area is also passed to UncheckArea before the redraw. The mode
            // always ends up back in Standard.
            if (mTreeMode == CheckTreeMode.Unchecked)
            {
                // Tag nodes are not BaseArea, so for them only the redraw happens.
                BaseArea ba = e.Node.Tag as BaseArea;
                if (ba != null)
                    AreasTree.UncheckArea(ba);
                RefreshAreasView(true);
                mTreeMode = CheckTreeMode.Standard;
            }
        }

        private void AreasTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The count is the children plus the node itself: one AfterCheck for the tag and one
            // for each child.
            mCheckCounter = e.Node.Nodes.Count + 1;
            mTreeMode = CheckTreeMode.AutoComplete;
        }

        /// <summary>
        /// Browse and Analyze are read-only levels; every other level may edit.
        /// </summary>
        public override bool SetGrants(DataTypes.EUserRightLevel level)
        {
            // Browse and Analyze users get read-only mode; the value is read by the enable
            // routines when they next run.
            if (level == DataTypes.EUserRightLevel.Browse || 
                level == DataTypes.EUserRightLevel.Analyze)         
                mAccessGranted = false;
            else
                mAccessGranted = true;
            // Always accepts the level given.
            return true;
        }

        private void BtnAreaEdit_Click(object sender, EventArgs e)
        {
            // Toolbar and menu edit: points can be moved before the properties dialog opens.
            EditArea(false);
        }

        private void BtnEditArea1_Click(object sender, EventArgs e)
        {
            // Both detail-panel buttons call this handler and edit properties only.
            EditArea(true);
        }

        /// <summary>
        /// noPts true (the detail-panel buttons) edits only the properties and keeps the points.
        /// false (toolbar and menus) lets the user move points on the map first.
        /// </summary>
        private void EditArea(bool noPts)
        {
            // Without a selected area the user is told, and the map and toolbar go back to default
            // mode.
            BaseArea ba = AreasTree.SelectedArea;
            if (ba == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.AreaChoice"]
                    , LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
                BtnDefault.Checked = true;
                AreasTree.EditAreaId = -1;
                return;
            }
            // The tree stays locked until EndEditorMode, so the selection cannot move during the
            // edit.
            AreasTree.Enabled = false;
            // The map context menu is removed while editing and put back by EndEditorMode.
            DocPanel.ContextMenuStrip = null;
            MapCtrl.EMoveMouseMapMode mode = MapCtrl.EMoveMouseMapMode.Default;
            // The area type picks the matching edit mode. An unknown type falls back to default,
            // for which GetEditorObj gives null.
            switch (ba.AreaType)
            {
                case AreaTypes.Circle:
                    mode = MapCtrl.EMoveMouseMapMode.AreaEdit_Circle;
                    break;
                case AreaTypes.Polygon:
                    mode = MapCtrl.EMoveMouseMapMode.AreaEdit_Polygon;
                    break;
                case AreaTypes.Polyline:
                    mode = MapCtrl.EMoveMouseMapMode.AreaEdit_PolyLine;
                    break;
                default:
                    mode = MapCtrl.EMoveMouseMapMode.Default;
                    break;
            }
            // Marks this area id as being edited for the tree's drawing.
            AreasTree.EditAreaId = ba.IdArea.Value;
            // MapCtrl1 gets ba.CloneObject(), not ba itself. The tree's entry changes only through
            // ModAreaInTree after a save.
            MapCtrl1.EditedArea = ba.CloneObject();
            MapCtrl1.EditorObj = GetEditorObj(mode);
            if (noPts)
            {
                // The flag goes on the clone that the map edits, and AreaFormShow reads it if the
                // dialog is cancelled.
                MapCtrl1.EditedArea.NoPtsEdit = true;
                MapCtrl1.MapMoveMode = mode;
                // The dialog opens straight away with the existing points; no map interaction
                // happens.
                AreaFormShow(mode, MapCtrl1.EditedArea);
                return;
            }
            else
                MapCtrl1.EditedArea.NoPtsEdit = false;
            // For a point edit the tree redraws before the map enters the edit mode.
            RefreshAreasView(false);
            MapCtrl1.MapMoveMode = mode;
        }

        /// <summary>
        /// Wizard path: properties come from mWizArea, the shape type from the drawn area and the
        /// points from the editor. It is always saved as a new area. Requires mWizArea to be set,
        /// which ShowDetAreaForm checks.
        /// </summary>
        private void AreaSave(MapCtrl.EMoveMouseMapMode mode, BaseArea editedArea)
        {
            AreaEditorEventArgs args = new AreaEditorEventArgs();
            args.Area = mWizArea;
            // The wizard chose the type, but the drawn area's type is what gets saved.
            args.Area.AreaType = editedArea.AreaType;
            // Cleared before saving. EndEditorMode, called at the end of SaveArea, clears it
            // again.
            mWizArea = null;
            args.ModType = ModTypes.Add;
            // The points come from the map's current editor, not from editedArea.
            args.Area.PointList = MapCtrl1.EditorObj.GetPoints();
            MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
            SaveArea(args);
        }

        private void AreaFormShow(MapCtrl.EMoveMouseMapMode mode, BaseArea editedArea)
        {
            AreaEditorEventArgs args = new AreaEditorEventArgs();
            // The dialog receives the map mode and the edited area so that it can tell a new shape
            // from an existing one.
            FAddArea frmAdd = new FAddArea(mode, editedArea);
            frmAdd.InitContent();
            if (frmAdd.ShowDialog() == DialogResult.OK)
            {
                args.Area = frmAdd.Area;
                // The dialog's ModType decides whether SaveArea adds or modifies.
                args.ModType = frmAdd.ModType;
                // The points are taken from the editor after the dialog, so point edits made on
                // the map are kept.
                args.Area.PointList = MapCtrl1.EditorObj.GetPoints();
                MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
                SaveArea(args);
            }
            else
            {
                // A cancelled properties-only edit ends editor mode. After a point edit the map
                // stays in editor mode so that the user can keep working.
                if (editedArea.NoPtsEdit)
                {
                    MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
                    // IdArea is cast to int for the id argument.
                    int id = editedArea == null ? -1 : (int)editedArea.IdArea;
                    EndEditorMode(null, id);
                }
            }
        }

        private void BtnAreaDel_Click(object sender, EventArgs e)
        {
            // Every selected area is handled, not just the one shown in the detail panel.
            List<BaseArea> baL = AreasTree.SelectedAreaList;
            if (baL == null || baL.Count <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.AreaChoice"]
                    , LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // Nothing is deleted unless the user confirms with OK.
            if (TorlafenMessageBox.Show(LC.Localizer["TrackAreas.ConfirmDelArea"], LC.Localizer["Maps.BtnAreaDelTitle"],
                        MessageBoxButtons.OKCancel, MessageBoxIconA.Warning) != DialogResult.OK)
                return;
            // Deletion continues past a failure. Each area that succeeds is announced and removed
            // from the tree, but the panel is cleared and the confirmation shown only if all of
            // them succeeded.
            bool sucess = true;
            foreach (BaseArea ba in baL)
            {
                if (ba == null) continue;
                if (!ba.Delete(sucess)) sucess = false;
                else
                {
                    AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Areas, ModTypes.Del, ba.IdArea.Value, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                    // Each deleted area leaves the tree at once, before the next one is processed.
                    AreasTree.DelAreaFromTree(ba);
                }
            }
            if (sucess)
            {
                ClearContent();
                this.EndEditorMode(null, -1);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DelCheckedAreasCorrect"]
                    , LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OK, MessageBoxIconA.Information);
            }
        }

        private void BtnTagsWindow_Click(object sender, EventArgs e)
        {
            // Checked tag names are remembered before the dictionary dialog and reapplied
            // afterwards. Names that no longer exist simply come back unchecked.
            string[] names = TagsAreasView.CheckedTags();
            // The dictionary dialog is set up with localized titles and normal character casing.
            TagsAreasHelper helper = new TagsAreasHelper();
            helper.DictionaryTitle = LC.Localizer["TrackAreas.DictTagsAreas"];
            helper.ListTitle = LC.Localizer["TrackAreas.DictTagsAreasList"];
            helper.Column1Value = LC.Localizer["Common.Value"];
            helper.CharacterCasing = CharacterCasing.Normal;
            Torlafen.BaseForms.FormDict frm = new Torlafen.BaseForms.FormDict();
            frm.InitializeHelper(helper);
            // Modal; the tag list and tree are rebuilt only after it closes.
            frm.ShowDialog();
            FillAreasTags(names);
            // Tag nodes in the tree are refreshed so that renamed or new tags show up.
            AreasTree.RefreshTagsInTree();
        }

        private void BtnFind_Click(object sender, EventArgs e)
        {
            // The search dialog chooses between coordinate input and an address search.
            Maps.FormFindAddress frm = new Maps.FormFindAddress();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A coordinate search shows the cross at zoom 12. An address search reports when
                // the geocoder returns nothing.
                if (frm.ByLonLat)
                {
                    MapCtrl1.MapCrossVisible = true;
                    MapCtrl1.MapShowMidPoint(frm.LL, 12);
                    return;
                }
                // A zero result from ShowGeocodeOne produces the "no location found" notice.
                if (MapCtrl1.ShowGeocodeOne(frm.PTL) == 0)
                    TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"]
                                , MessageBoxButtons.OK, MessageBoxIconA.Info);
            }
        }

        private void ChangeColors()
        {
            // The read-only detail fields share one background colour from the application
            // constants.
            TBoxName.BackColor = AGS.Const.TextBoxBgColor;
            TBoxType.BackColor = AGS.Const.TextBoxBgColor;
            TBoxDesc.BackColor = AGS.Const.TextBoxBgColor;
            TBoxTolerance.BackColor = AGS.Const.TextBoxBgColor;
            TBoxTags.BackColor = AGS.Const.TextBoxBgColor;
        }

        private void BItemHelp_Click(object sender, EventArgs e)
        {
            // Opens the help topic keyed by this form's name.
            AGS.ShowHelp(this, "FormClientAreasMap");
        }

        private List<OneRouteParams> GetOrpList(Maps.AreaWithRoutes awr)
        {
            // Declared outside the try so that the catch and finally blocks can close it.
            SqlStmt stmt = null;
            List<OneRouteParams> lOne = new List<OneRouteParams>();
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Selects events that overlap the period at all, including ones that only partly
                // fall inside. Example: for 10:00–12:00, an event from 9:30 to 10:15 is included.
                stmt.Append(" SELECT ei.start AS RouteStart, ei.stop AS RouteStop, ei.distance AS Distance ");
                stmt.Append(" FROM EventConditions eic, Events ei                                          ");
                stmt.Append(" WHERE eic.idAggregateValue = @idWorkAgg                                      ");
                stmt.Append(" AND ei.idEventCOndition = eic.idEventCondition                               ");
                stmt.Append(" AND ei.idMeasureObject = @idMeasureObject                                    ");
                stmt.Append(" AND ei.start < @stop                                                         ");
                stmt.Append(" AND ei.stop > @start                                                         ");
                // Start and stop bound the period; the measure object is the vehicle from the
                // payload.
                stmt.AddParameter("@start", SqlDbType.DateTime, awr.Start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, awr.Stop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, awr.MOID);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                // Rows are read in the order the query returns them, and NextStart links each row
                // to the following one.
                stmt.Execute();
                OneRouteParams oneRoute = null;
                while (stmt.Read())
                {
                    // Each route's NextStart is the start of the row read after it. The last
                    // route's NextStart is never set.
                    if (oneRoute != null) oneRoute.NextStart = stmt.GetDateTime(0);
                    oneRoute = new OneRouteParams();
                    oneRoute.Start = stmt.GetDateTime(0);
                    oneRoute.Stop = stmt.GetDateTime(1);
                    // The third column is read as a double with 0d as the second argument.
                    oneRoute.Distance = stmt.GetDouble(2, 0d);
                    lOne.Add(oneRoute);
                }
                stmt.Close();
            }
            catch (SqlException sqlE)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlE);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlE.Message
                        , LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // On an SQL error the user is told and null is returned instead of a list.
                return null;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            // Returns the routes read, or an empty list when no row matched.
            return lOne;
        }

        private void BtnShowArchived_Click(object sender, EventArgs e)
        {
            // Toggles between the active and archived trees. In the archived view the archive
            // button shows the restore image and restores instead of archiving.
            AreasTree.ShowArchived = !AreasTree.ShowArchived;
            // Buttons are set for the new view before the tree is rebuilt for it.
            EnableButtons(!AreasTree.ShowArchived);
            // Rebuilds the tree with archived or active areas, according to the new flag.
            AreasTree.RefreshTree();
            if (AreasTree.ShowArchived)
                BtnAreaToArch.Image = Torlafen.ResData.Properties.Resources.FromArchive16;
            else
                BtnAreaToArch.Image = Torlafen.ResData.Properties.Resources.ToArchive16;
        }

        private void BtnAreaToArch_Click(object sender, EventArgs e)
        {
            List<BaseArea> baL = AreasTree.SelectedAreaList;
            if (baL == null || baL.Count <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.AreaChoice"]
                    , LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // One button serves both directions, depending on the current view. Only areas that
            // succeed are announced and removed from the tree; failures stay listed.
            if (AreasTree.ShowArchived)
            {
                if (TorlafenMessageBox.Show(LC.Localizer["TrackAreas.AreaRestore"], LC.Localizer["Messages.Question"],
                         MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    foreach (BaseArea ba in baL)
                    {
                        // false restores the area; the archive branch below passes true.
                        if (ba.ArchiveRestoreArea(false, false))
                        {
                            AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Areas, ModTypes.RestoreArchived, ba.IdArea.Value, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                            AreasTree.DelAreaFromTree(ba);
                        }
                    }
                    // The panel is cleared and editor mode ends after the loop, whether or not
                    // every area succeeded.
                    ClearContent();
                    this.EndEditorMode(null, -1);
                }
            }
            else
            {
                if (TorlafenMessageBox.Show(LC.Localizer["TrackAreas.MoveAreaToArchive"], LC.Localizer["Messages.Question"],
                         MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    foreach (BaseArea ba in baL)
                    {
                        if (ba.ArchiveRestoreArea(true, false))
                        {
                            AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Areas, ModTypes.Archive, ba.IdArea.Value, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                            AreasTree.DelAreaFromTree(ba);
                        }
                    }
                    ClearContent();
                    this.EndEditorMode(null, -1);
                }
            }
        }

        private void MIChColor_Click(object sender, EventArgs e)
        {
            // The map redraws only when the tree reports that the colour changed.
            if (AreasTree.ChangeColor())
                RefreshAreasView(false);
        }

        private void MIDelColor_Click(object sender, EventArgs e)
        {
            if (AreasTree.DeleteColor())
                RefreshAreasView(false);
        }

        private void CMenuStripMap_Opening(object sender, CancelEventArgs e)
        {
            // The map context menu does not open while distances are being measured.
            if (MapCtrl1.MapMoveMode == MapCtrl.EMoveMouseMapMode.MeasureDistance)
                e.Cancel = true;
        }

        private void BtnDigMapCfg_Click(object sender, EventArgs e)
        {
            // The panel is shown without minimize and maximize boxes.
            mDigLayerPanel.MinimizeBox = false;
            mDigLayerPanel.MaximizeBox = false;
            // The panel is shown with this form's owner as its owner. A click while it is already
            // visible does nothing.
            if (!mDigLayerPanel.Visible)
                mDigLayerPanel.Show(this.Owner);
        }

        private void PoiCfg_Click(object sender, EventArgs e)
        {
            // Same show rule as the digital-map panel. The button that reaches this is visible
            // only when mPOIPanel was created.
            mPOIPanel.MinimizeBox = false;
            mPOIPanel.MaximizeBox = false;
            if (!mPOIPanel.Visible)
                mPOIPanel.Show(this.Owner);
        }

        private void BFindArea_Click(object sender, EventArgs e)
        {
            // Focus returns to the search box before any clearing.
            TBFindArea.Focus();
            // With no filter active and no text, there is nothing to clear. Otherwise clearing the
            // text raises TBFindArea_TextChanged, which rebuilds the full tree.
            if (!AreasTree.FindMode && TBFindArea.Text.Length == 0) return;
            AreasTree.FindMode = false;
            TBFindArea.Text = "";
        }

        private void TBFindArea_TextChanged(object sender, EventArgs e)
        {
            if (TBFindArea.Text.Length > 0)
            {
                AreasTree.FindMode = true;
                // Checked area ids are read before filtering or rebuilding and applied again
                // afterwards, so that typing in the search box keeps the map selection.
                List<int> ListId = AreasTree.CheckedAreasList();
                // The filter text is lower-cased before it reaches the tree.
                AreasTree.Filter(TBFindArea.Text.ToLower());
                AreasTree.CheckAreas(ListId.ToArray());
            }
            else
            {
                AreasTree.FindMode = false;
                List<int> ListId = AreasTree.CheckedAreasList();
                // With an empty box the tree is rebuilt in full and the earlier checks are
                // reapplied.
                AreasTree.RefreshTree();
                AreasTree.CheckAreas(ListId.ToArray());
            }
        }

        private void BtnAreaCreator_Click(object sender, EventArgs e)
        {
            // The wizard gets the map control and is initialised before it is shown.
            FWizArea frm = new FWizArea(MapCtrl1);
            frm.InitContent();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The wizard's area keeps its properties until the shape is drawn and
                // ShowDetAreaForm routes it to AreaSave.
                mWizArea = frm.Area;
                // Circle is used when the wizard returns none of the three shape types. Setting
                // mWizArea makes ShowDetAreaForm save the drawn shape directly.
                MapCtrl.EMoveMouseMapMode mode = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
                switch (frm.Area.AreaType)
                {
                    case AreaTypes.Circle:
                        mode = MapCtrl.EMoveMouseMapMode.AreaEditorCircle;
                        break;
                    case AreaTypes.Polygon:
                        mode = MapCtrl.EMoveMouseMapMode.AreaEditorPolygon;
                        break;
                    case AreaTypes.Polyline:
                        mode = MapCtrl.EMoveMouseMapMode.AreaEditorPolyLine;
                        break;
                }

                // Same fresh-editor setup as BtnsToolBar_Click for the chosen shape.
                AreasTree.EditAreaId = -1;
                MapCtrl1.EditedArea = null;
                MapCtrl1.EditorObj = GetEditorObj(mode);
                RefreshAreasView(false);
                MapCtrl1.MapMoveMode = mode;
                // The tree locks only when the map actually entered an editor mode.
                if (MapCtrl1.EditorMode)
                    AreasTree.Enabled = false;
            }
        }

        private void MItemCheck_Click(object sender, EventArgs e)
        {
            // Checks every area and redraws with centring requested.
            AreasTree.CheckAll();
            RefreshAreasView(true);
        }

        private void MItemUncheck_Click(object sender, EventArgs e)
        {
            // Unchecks every area and redraws, so nothing is drawn.
            AreasTree.UncheckAll();
            RefreshAreasView(true);
        }

        private void MIOutsideMap_Click(object sender, EventArgs e)
        {
            ShowOutSideMap();
        }

        private void ShowOutSideMap()
        {
            // Positions beyond 360 are rejected. The en-US number format makes the decimal
            // separator a point, with five decimals.
            if (mLonLat == null || mLonLat.Latitude > 360 || mLonLat.Longitude > 360)
                return;
            // Builds a Google Maps query: latitude, then longitude, each with five decimals,
            // followed by the position's own text in parentheses.
            ProcessStartInfo sInfo = new ProcessStartInfo(
                String.Format(new System.Globalization.CultureInfo(@"en-US", false).NumberFormat,
                "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl",
                mLonLat.Latitude, mLonLat.Longitude, mLonLat.ToString()));
            // The shell opens the default handler, and a failure to start it is ignored.
            sInfo.UseShellExecute = true;
            try
            {
                // Opens the query with the shell's default handler for it.
                Process.Start(sInfo);
            }
            catch { return; }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else goes through the base
            // Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated. The placeholder images, texts and tooltips set here are replaced at
        /// run time by SetBtnImages and Localize.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormClientAreasMap));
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
            this.BtnAreaEditorPolygon = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorPolyline = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorCircle = new DevComponents.DotNetBar.ButtonItem();
            this.BtnWizArea = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEdit = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaDel = new DevComponents.DotNetBar.ButtonItem();
            this.BtnTagsWindow = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowArchived = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaToArch = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFind = new DevComponents.DotNetBar.ButtonItem();
            this.BtnMeasure = new DevComponents.DotNetBar.ButtonItem();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            this.BtnPoiCfg = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaCreator = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.CMenuStripMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIEditArea1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIDelArea1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.MIAddPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.MIAddPolyline = new System.Windows.Forms.ToolStripMenuItem();
            this.MIAddCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.MIAddTag = new System.Windows.Forms.ToolStripMenuItem();
            this.MIEditArea = new System.Windows.Forms.ToolStripMenuItem();
            this.MIDelArea = new System.Windows.Forms.ToolStripMenuItem();
            this.MIChColor = new System.Windows.Forms.ToolStripMenuItem();
            this.MIDelColor = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
            this.TBFindArea = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFindArea = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BLAreasTree = new Torlafen.Kernel.BevelLine();
            this.BLShowFrames = new Torlafen.Kernel.BevelLine();
            this.FrameChB = new System.Windows.Forms.CheckBox();
            this.DescChB = new System.Windows.Forms.CheckBox();
            this.TagsAreasView = new Torlafen.CommonComp.TagListView();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.BtnEditArea2 = new System.Windows.Forms.Button();
            this.BtnEditArea1 = new System.Windows.Forms.Button();
            this.TBoxTags = new System.Windows.Forms.TextBox();
            this.TBoxType = new System.Windows.Forms.TextBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.TBoxTolerance = new System.Windows.Forms.TextBox();
            this.BLineMain = new Torlafen.Kernel.BevelLine();
            this.TBoxDesc = new System.Windows.Forms.TextBox();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.BLineMap = new Torlafen.Kernel.BevelLine();
            this.BLineTags = new Torlafen.Kernel.BevelLine();
            this.LabelType = new System.Windows.Forms.Label();
            this.LabelTolerance = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.ExpandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.ExpandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.AreasTree = new Torlafen.MapControl.AreasTreeView(this.components);
            this.MapStatusBar1 = new Torlafen.Maps.MapStatusBar();
            this.MIOutsideMap = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.CMenuStripMap.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx3.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.panelEx4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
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
            this.BtnAreaEditorPolygon,
            this.BtnAreaEditorPolyline,
            this.BtnAreaEditorCircle,
            this.BtnWizArea,
            this.BtnAreaEdit,
            this.BtnAreaDel,
            this.BtnTagsWindow,
            this.BtnShowArchived,
            this.BtnAreaToArch,
            this.BtnFind,
            this.BtnMeasure,
            this.BtnDigMapCfg,
            this.BtnPoiCfg,
            this.BtnAreaCreator,
            this.BItemHelp});
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Size = new System.Drawing.Size(898, 25);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar2.TabIndex = 1;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // BtnDefault
            // 
            this.BtnDefault.AutoCheckOnClick = true;
            this.BtnDefault.BeginGroup = true;
            this.BtnDefault.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnDefault.ImagePaddingVertical = 3;
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnDefault, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnDefault.Text = "BtnDefault";
            this.BtnDefault.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnHand
            // 
            this.BtnHand.AutoCheckOnClick = true;
            this.BtnHand.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnHand.ImagePaddingVertical = 3;
            this.BtnHand.Name = "BtnHand";
            this.BtnHand.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnHand, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnHand.Text = "ButtonHand";
            this.BtnHand.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomArea
            // 
            this.BtnZoomArea.AutoCheckOnClick = true;
            this.BtnZoomArea.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnZoomArea.ImagePaddingVertical = 3;
            this.BtnZoomArea.Name = "BtnZoomArea";
            this.BtnZoomArea.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomArea, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnZoomArea.Text = "BtnZoomArea";
            this.BtnZoomArea.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomMinus
            // 
            this.BtnZoomMinus.AutoCheckOnClick = true;
            this.BtnZoomMinus.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnZoomMinus.ImagePaddingVertical = 3;
            this.BtnZoomMinus.Name = "BtnZoomMinus";
            this.BtnZoomMinus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomMinus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnZoomMinus.Text = "BtnZoomMinus";
            this.BtnZoomMinus.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomPlus
            // 
            this.BtnZoomPlus.AutoCheckOnClick = true;
            this.BtnZoomPlus.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnZoomPlus.ImagePaddingVertical = 3;
            this.BtnZoomPlus.Name = "BtnZoomPlus";
            this.BtnZoomPlus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomPlus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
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
            this.BtnPrew.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnPrew.Name = "BtnPrew";
            this.Tooltips.SetSuperTooltip(this.BtnPrew, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnPrew.Text = "BtnPrev";
            this.BtnPrew.Click += new System.EventHandler(this.BtnPrew_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnNext.Name = "BtnNext";
            this.Tooltips.SetSuperTooltip(this.BtnNext, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnNext.Text = "BtnNext";
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnRefresh.Name = "BtnRefresh";
            this.Tooltips.SetSuperTooltip(this.BtnRefresh, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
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
            this.BtnShowAllObj.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnShowAllObj.Name = "BtnShowAllObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAllObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnShowAllObj.Text = "BtnShowAllObj";
            this.BtnShowAllObj.Click += new System.EventHandler(this.BtnShowAllObj_Click);
            // 
            // BtnShowAreaObj
            // 
            this.BtnShowAreaObj.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnShowAreaObj.Name = "BtnShowAreaObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAreaObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnShowAreaObj.Text = "BtnShowAreaObj";
            this.BtnShowAreaObj.Click += new System.EventHandler(this.BtnShowAreaObj_Click);
            // 
            // BtnShowRoutes
            // 
            this.BtnShowRoutes.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnShowRoutes.Name = "BtnShowRoutes";
            this.Tooltips.SetSuperTooltip(this.BtnShowRoutes, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnShowRoutes.Text = "BtnShowRoutes";
            this.BtnShowRoutes.Visible = false;
            this.BtnShowRoutes.Click += new System.EventHandler(this.BtnShowRoutes_Click);
            // 
            // BtnShowPoints
            // 
            this.BtnShowPoints.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnShowPoints.Name = "BtnShowPoints";
            this.Tooltips.SetSuperTooltip(this.BtnShowPoints, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnShowPoints.Text = "BtnShowPoints";
            this.BtnShowPoints.Visible = false;
            this.BtnShowPoints.Click += new System.EventHandler(this.BtnShowPoints_Click);
            // 
            // BtnAllCountry
            // 
            this.BtnAllCountry.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAllCountry.Name = "BtnAllCountry";
            this.Tooltips.SetSuperTooltip(this.BtnAllCountry, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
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
            this.BtnPreview.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnPreview.Name = "BtnPreview";
            this.Tooltips.SetSuperTooltip(this.BtnPreview, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnPreview.Text = "BtnPreview";
            this.BtnPreview.Click += new System.EventHandler(this.BtnPreview_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnPrint.Name = "BtnPrint";
            this.Tooltips.SetSuperTooltip(this.BtnPrint, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnPrint.Text = "BtnPrint";
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnExportPdf
            // 
            this.BtnExportPdf.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnExportPdf.Name = "BtnExportPdf";
            this.Tooltips.SetSuperTooltip(this.BtnExportPdf, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnExportPdf.Text = "BtnExportPdf";
            this.BtnExportPdf.Click += new System.EventHandler(this.BtnExportPdf_Click);
            // 
            // BtnExportBmp
            // 
            this.BtnExportBmp.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnExportBmp.Name = "BtnExportBmp";
            this.Tooltips.SetSuperTooltip(this.BtnExportBmp, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnExportBmp.Text = "BtnExportBmp";
            this.BtnExportBmp.Click += new System.EventHandler(this.BtnExportBmp_Click);
            // 
            // BtnAreaEditorPolygon
            // 
            this.BtnAreaEditorPolygon.AutoCheckOnClick = true;
            this.BtnAreaEditorPolygon.BeginGroup = true;
            this.BtnAreaEditorPolygon.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaEditorPolygon.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolygon.Name = "BtnAreaEditorPolygon";
            this.BtnAreaEditorPolygon.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolygon, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnAreaEditorPolygon.Text = "BtnAreaEditor";
            this.BtnAreaEditorPolygon.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorPolyline
            // 
            this.BtnAreaEditorPolyline.AutoCheckOnClick = true;
            this.BtnAreaEditorPolyline.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaEditorPolyline.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolyline.Name = "BtnAreaEditorPolyline";
            this.BtnAreaEditorPolyline.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolyline, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnAreaEditorPolyline.Text = "BtnAreaEditor2";
            this.BtnAreaEditorPolyline.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorCircle
            // 
            this.BtnAreaEditorCircle.AutoCheckOnClick = true;
            this.BtnAreaEditorCircle.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaEditorCircle.ImagePaddingVertical = 3;
            this.BtnAreaEditorCircle.Name = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorCircle, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.BtnAreaEditorCircle.Text = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnWizArea
            // 
            this.BtnWizArea.BeginGroup = true;
            this.BtnWizArea.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnWizArea.Name = "BtnWizArea";
            this.BtnWizArea.Text = "AreaWiz2";
            this.BtnWizArea.Click += new System.EventHandler(this.BtnAreaCreator_Click);
            // 
            // BtnAreaEdit
            // 
            this.BtnAreaEdit.AutoCheckOnClick = true;
            this.BtnAreaEdit.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaEdit.Name = "BtnAreaEdit";
            this.BtnAreaEdit.OptionGroup = "0";
            this.BtnAreaEdit.Text = "EditArea";
            this.BtnAreaEdit.Click += new System.EventHandler(this.BtnAreaEdit_Click);
            // 
            // BtnAreaDel
            // 
            this.BtnAreaDel.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaDel.Name = "BtnAreaDel";
            this.BtnAreaDel.Text = "DelArea";
            this.BtnAreaDel.Click += new System.EventHandler(this.BtnAreaDel_Click);
            // 
            // BtnTagsWindow
            // 
            this.BtnTagsWindow.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnTagsWindow.Name = "BtnTagsWindow";
            this.BtnTagsWindow.Text = "TagsWindow";
            this.BtnTagsWindow.Click += new System.EventHandler(this.BtnTagsWindow_Click);
            // 
            // BtnShowArchived
            // 
            this.BtnShowArchived.AutoCheckOnClick = true;
            this.BtnShowArchived.BeginGroup = true;
            this.BtnShowArchived.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnShowArchived.Name = "BtnShowArchived";
            this.BtnShowArchived.Text = "BtnShowArchived";
            this.BtnShowArchived.Click += new System.EventHandler(this.BtnShowArchived_Click);
            // 
            // BtnAreaToArch
            // 
            this.BtnAreaToArch.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaToArch.Name = "BtnAreaToArch";
            this.BtnAreaToArch.Text = "BtnAreaToArch";
            this.BtnAreaToArch.Click += new System.EventHandler(this.BtnAreaToArch_Click);
            // 
            // BtnFind
            // 
            this.BtnFind.BeginGroup = true;
            this.BtnFind.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Text = "BtnFind";
            this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // BtnMeasure
            // 
            this.BtnMeasure.AutoCheckOnClick = true;
            this.BtnMeasure.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnMeasure.Name = "BtnMeasure";
            this.BtnMeasure.OptionGroup = "0";
            this.BtnMeasure.Text = "BtnMeasure";
            this.BtnMeasure.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnDigMapCfg
            // 
            this.BtnDigMapCfg.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnDigMapCfg.Name = "BtnDigMapCfg";
            this.BtnDigMapCfg.Text = "BtnDigMapCfg";
            this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
            // 
            // BtnPoiCfg
            // 
            this.BtnPoiCfg.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnPoiCfg.Name = "BtnPoiCfg";
            this.BtnPoiCfg.Text = "buttonItem1";
            this.BtnPoiCfg.Click += new System.EventHandler(this.PoiCfg_Click);
            // 
            // BtnAreaCreator
            // 
            this.BtnAreaCreator.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BtnAreaCreator.Name = "BtnAreaCreator";
            this.BtnAreaCreator.Text = "AreaWiz";
            this.BtnAreaCreator.Click += new System.EventHandler(this.BtnAreaCreator_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = Torlafen.TrackAreas.Properties.Resources.Document16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "BItemHelp";
            this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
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
            this.DocPanel.ContextMenuStrip = this.CMenuStripMap;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 250D;
            this.DocPanel.DockRightPortion = 250D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.DocPanel.Location = new System.Drawing.Point(240, 178);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(658, 502);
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
            // CMenuStripMap
            // 
            this.CMenuStripMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIEditArea1,
            this.MIDelArea1,
            this.MIOutsideMap});
            this.CMenuStripMap.Name = "CMenuStripMap";
            this.CMenuStripMap.Size = new System.Drawing.Size(226, 92);
            this.CMenuStripMap.Opening += new System.ComponentModel.CancelEventHandler(this.CMenuStripMap_Opening);
            // 
            // MIEditArea1
            // 
            this.MIEditArea1.Name = "MIEditArea1";
            this.MIEditArea1.Size = new System.Drawing.Size(225, 22);
            this.MIEditArea1.Text = "--- Edytuj obszar";
            this.MIEditArea1.Click += new System.EventHandler(this.BtnAreaEdit_Click);
            // 
            // MIDelArea1
            // 
            this.MIDelArea1.Name = "MIDelArea1";
            this.MIDelArea1.Size = new System.Drawing.Size(225, 22);
            this.MIDelArea1.Text = "--- Usuń obszar";
            this.MIDelArea1.Click += new System.EventHandler(this.BtnAreaDel_Click);
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.Controls.Add(this.panelEx3);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx2.Location = new System.Drawing.Point(0, 25);
            this.panelEx2.MinimumSize = new System.Drawing.Size(5, 0);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(235, 655);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 116;
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx3.Controls.Add(this.AreasTree);
            this.panelEx3.Controls.Add(this.panelEx4);
            this.panelEx3.Controls.Add(this.panel1);
            this.panelEx3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx3.Location = new System.Drawing.Point(0, 0);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(235, 655);
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx3.Style.GradientAngle = 90;
            this.panelEx3.TabIndex = 193;
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemCheck,
            this.MItemUncheck,
            this.MIAddPolygon,
            this.MIAddPolyline,
            this.MIAddCircle,
            this.MIAddTag,
            this.MIEditArea,
            this.MIDelArea,
            this.MIChColor,
            this.MIDelColor});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(177, 224);
            // 
            // MItemCheck
            // 
            this.MItemCheck.Name = "MItemCheck";
            this.MItemCheck.Size = new System.Drawing.Size(176, 22);
            this.MItemCheck.Text = "---Zaznacz wszystkie";
            this.MItemCheck.Click += new System.EventHandler(this.MItemCheck_Click);
            // 
            // MItemUncheck
            // 
            this.MItemUncheck.Name = "MItemUncheck";
            this.MItemUncheck.Size = new System.Drawing.Size(176, 22);
            this.MItemUncheck.Text = "---Odznacz wszystkie";
            this.MItemUncheck.Click += new System.EventHandler(this.MItemUncheck_Click);
            // 
            // MIAddPolygon
            // 
            this.MIAddPolygon.Name = "MIAddPolygon";
            this.MIAddPolygon.Size = new System.Drawing.Size(176, 22);
            this.MIAddPolygon.Text = "--- Dodaj obszar";
            this.MIAddPolygon.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // MIAddPolyline
            // 
            this.MIAddPolyline.Name = "MIAddPolyline";
            this.MIAddPolyline.Size = new System.Drawing.Size(176, 22);
            this.MIAddPolyline.Text = "--- Dodaj obszar";
            this.MIAddPolyline.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // MIAddCircle
            // 
            this.MIAddCircle.Name = "MIAddCircle";
            this.MIAddCircle.Size = new System.Drawing.Size(176, 22);
            this.MIAddCircle.Text = "--- Dodaj obszar";
            this.MIAddCircle.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // MIAddTag
            // 
            this.MIAddTag.Name = "MIAddTag";
            this.MIAddTag.Size = new System.Drawing.Size(176, 22);
            this.MIAddTag.Text = "--- Dodaj kategorię";
            this.MIAddTag.Click += new System.EventHandler(this.BtnTagsWindow_Click);
            // 
            // MIEditArea
            // 
            this.MIEditArea.Name = "MIEditArea";
            this.MIEditArea.Size = new System.Drawing.Size(176, 22);
            this.MIEditArea.Text = "--- Edytuj obszar";
            this.MIEditArea.Click += new System.EventHandler(this.BtnAreaEdit_Click);
            // 
            // MIDelArea
            // 
            this.MIDelArea.Name = "MIDelArea";
            this.MIDelArea.Size = new System.Drawing.Size(176, 22);
            this.MIDelArea.Text = "--- Usuń obszar";
            this.MIDelArea.Click += new System.EventHandler(this.BtnAreaDel_Click);
            // 
            // MIChColor
            // 
            this.MIChColor.Name = "MIChColor";
            this.MIChColor.Size = new System.Drawing.Size(176, 22);
            this.MIChColor.Text = "--- Zmień kolor";
            this.MIChColor.Click += new System.EventHandler(this.MIChColor_Click);
            // 
            // MIDelColor
            // 
            this.MIDelColor.Name = "MIDelColor";
            this.MIDelColor.Size = new System.Drawing.Size(176, 22);
            this.MIDelColor.Text = "---Usuń kolor";
            this.MIDelColor.Click += new System.EventHandler(this.MIDelColor_Click);
            // 
            // panelEx4
            // 
            this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx4.Controls.Add(this.TBFindArea);
            this.panelEx4.Controls.Add(this.BFindArea);
            this.panelEx4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx4.Location = new System.Drawing.Point(0, 620);
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Size = new System.Drawing.Size(235, 35);
            this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx4.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx4.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx4.Style.GradientAngle = 90;
            this.panelEx4.TabIndex = 55;
            // 
            // TBFindArea
            // 
            this.TBFindArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TBFindArea.Border.Class = "TextBoxBorder";
            this.TBFindArea.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFindArea.Location = new System.Drawing.Point(7, 8);
            this.TBFindArea.Name = "TBFindArea";
            this.TBFindArea.Size = new System.Drawing.Size(158, 20);
            this.TBFindArea.TabIndex = 66;
            this.TBFindArea.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFindArea.WatermarkText = "Szukaj obszaru";
            this.TBFindArea.TextChanged += new System.EventHandler(this.TBFindArea_TextChanged);
            // 
            // BFindArea
            // 
            this.BFindArea.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BFindArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BFindArea.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BFindArea.FocusCuesEnabled = false;
            this.BFindArea.Location = new System.Drawing.Point(174, 7);
            this.BFindArea.Name = "BFindArea";
            this.BFindArea.Size = new System.Drawing.Size(22, 22);
            this.BFindArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFindArea.TabIndex = 65;
            this.BFindArea.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFindArea.Click += new System.EventHandler(this.BFindArea_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BLAreasTree);
            this.panel1.Controls.Add(this.BLShowFrames);
            this.panel1.Controls.Add(this.FrameChB);
            this.panel1.Controls.Add(this.DescChB);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(235, 60);
            this.panel1.TabIndex = 54;
            // 
            // BLAreasTree
            // 
            this.BLAreasTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLAreasTree.Angle = 90;
            this.BLAreasTree.BackColor = System.Drawing.Color.Transparent;
            this.BLAreasTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLAreasTree.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLAreasTree.Location = new System.Drawing.Point(6, 40);
            this.BLAreasTree.Name = "BLAreasTree";
            this.BLAreasTree.Size = new System.Drawing.Size(223, 22);
            this.BLAreasTree.TabIndex = 54;
            this.BLAreasTree.Text = "---Obszary";
            // 
            // BLShowFrames
            // 
            this.BLShowFrames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLShowFrames.Angle = 90;
            this.BLShowFrames.BackColor = System.Drawing.Color.Transparent;
            this.BLShowFrames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLShowFrames.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLShowFrames.Location = new System.Drawing.Point(3, -1);
            this.BLShowFrames.Name = "BLShowFrames";
            this.BLShowFrames.Size = new System.Drawing.Size(223, 22);
            this.BLShowFrames.TabIndex = 53;
            this.BLShowFrames.Text = "---Widoczność ramek";
            // 
            // FrameChB
            // 
            this.FrameChB.AutoSize = true;
            this.FrameChB.Checked = true;
            this.FrameChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FrameChB.Location = new System.Drawing.Point(13, 22);
            this.FrameChB.Name = "FrameChB";
            this.FrameChB.Size = new System.Drawing.Size(60, 17);
            this.FrameChB.TabIndex = 2;
            this.FrameChB.Text = "Ramka";
            this.FrameChB.UseVisualStyleBackColor = true;
            // 
            // DescChB
            // 
            this.DescChB.AutoSize = true;
            this.DescChB.Location = new System.Drawing.Point(105, 22);
            this.DescChB.Name = "DescChB";
            this.DescChB.Size = new System.Drawing.Size(93, 17);
            this.DescChB.TabIndex = 1;
            this.DescChB.Text = "Opis obiektów";
            this.DescChB.UseVisualStyleBackColor = true;
            // 
            // TagsAreasView
            // 
            this.TagsAreasView.Location = new System.Drawing.Point(253, 216);
            this.TagsAreasView.Name = "TagsAreasView";
            this.TagsAreasView.Size = new System.Drawing.Size(314, 203);
            this.TagsAreasView.TabIndex = 8;
            this.TagsAreasView.TopLabelVisible = false;
            this.TagsAreasView.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.BtnEditArea2);
            this.panelEx1.Controls.Add(this.BtnEditArea1);
            this.panelEx1.Controls.Add(this.TBoxTags);
            this.panelEx1.Controls.Add(this.TBoxType);
            this.panelEx1.Controls.Add(this.LabelName);
            this.panelEx1.Controls.Add(this.TBoxTolerance);
            this.panelEx1.Controls.Add(this.BLineMain);
            this.panelEx1.Controls.Add(this.TBoxDesc);
            this.panelEx1.Controls.Add(this.TBoxName);
            this.panelEx1.Controls.Add(this.BLineMap);
            this.panelEx1.Controls.Add(this.BLineTags);
            this.panelEx1.Controls.Add(this.LabelType);
            this.panelEx1.Controls.Add(this.LabelTolerance);
            this.panelEx1.Controls.Add(this.LabelDesc);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(240, 25);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(658, 153);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.Raised;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Gray;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx1.Style.BorderWidth = 3;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 192;
            // 
            // BtnEditArea2
            // 
            this.BtnEditArea2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditArea2.Enabled = false;
            this.BtnEditArea2.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditArea2.Image")));
            this.BtnEditArea2.Location = new System.Drawing.Point(622, 100);
            this.BtnEditArea2.Name = "BtnEditArea2";
            this.BtnEditArea2.Size = new System.Drawing.Size(26, 23);
            this.BtnEditArea2.TabIndex = 192;
            this.BtnEditArea2.Tag = "1";
            this.BtnEditArea2.UseVisualStyleBackColor = true;
            this.BtnEditArea2.Click += new System.EventHandler(this.BtnEditArea1_Click);
            // 
            // BtnEditArea1
            // 
            this.BtnEditArea1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditArea1.Enabled = false;
            this.BtnEditArea1.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditArea1.Image")));
            this.BtnEditArea1.Location = new System.Drawing.Point(622, 24);
            this.BtnEditArea1.Name = "BtnEditArea1";
            this.BtnEditArea1.Size = new System.Drawing.Size(26, 23);
            this.BtnEditArea1.TabIndex = 192;
            this.BtnEditArea1.Tag = "1";
            this.BtnEditArea1.UseVisualStyleBackColor = true;
            this.BtnEditArea1.Click += new System.EventHandler(this.BtnEditArea1_Click);
            // 
            // TBoxTags
            // 
            this.TBoxTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxTags.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxTags.Location = new System.Drawing.Point(12, 101);
            this.TBoxTags.Multiline = true;
            this.TBoxTags.Name = "TBoxTags";
            this.TBoxTags.ReadOnly = true;
            this.TBoxTags.Size = new System.Drawing.Size(602, 47);
            this.TBoxTags.TabIndex = 187;
            this.TBoxTags.TabStop = false;
            // 
            // TBoxType
            // 
            this.TBoxType.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxType.Location = new System.Drawing.Point(63, 50);
            this.TBoxType.MaxLength = 50;
            this.TBoxType.Name = "TBoxType";
            this.TBoxType.ReadOnly = true;
            this.TBoxType.Size = new System.Drawing.Size(205, 20);
            this.TBoxType.TabIndex = 191;
            this.TBoxType.TabStop = false;
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(3, 24);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(57, 23);
            this.LabelName.TabIndex = 156;
            this.LabelName.Text = "---Nazwa";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxTolerance
            // 
            this.TBoxTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxTolerance.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxTolerance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxTolerance.Location = new System.Drawing.Point(344, 50);
            this.TBoxTolerance.MaxLength = 50;
            this.TBoxTolerance.Name = "TBoxTolerance";
            this.TBoxTolerance.ReadOnly = true;
            this.TBoxTolerance.Size = new System.Drawing.Size(270, 20);
            this.TBoxTolerance.TabIndex = 190;
            this.TBoxTolerance.TabStop = false;
            // 
            // BLineMain
            // 
            this.BLineMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineMain.Angle = 90;
            this.BLineMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineMain.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineMain.Location = new System.Drawing.Point(13, 3);
            this.BLineMain.Name = "BLineMain";
            this.BLineMain.Size = new System.Drawing.Size(634, 18);
            this.BLineMain.TabIndex = 148;
            this.BLineMain.Text = "---Dane obszaru";
            // 
            // TBoxDesc
            // 
            this.TBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDesc.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxDesc.Location = new System.Drawing.Point(344, 25);
            this.TBoxDesc.MaxLength = 50;
            this.TBoxDesc.Name = "TBoxDesc";
            this.TBoxDesc.ReadOnly = true;
            this.TBoxDesc.Size = new System.Drawing.Size(270, 20);
            this.TBoxDesc.TabIndex = 189;
            this.TBoxDesc.TabStop = false;
            // 
            // TBoxName
            // 
            this.TBoxName.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxName.Location = new System.Drawing.Point(63, 25);
            this.TBoxName.MaxLength = 50;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.ReadOnly = true;
            this.TBoxName.Size = new System.Drawing.Size(205, 20);
            this.TBoxName.TabIndex = 155;
            this.TBoxName.TabStop = false;
            // 
            // BLineMap
            // 
            this.BLineMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineMap.Angle = 90;
            this.BLineMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineMap.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineMap.Location = new System.Drawing.Point(12, 151);
            this.BLineMap.Name = "BLineMap";
            this.BLineMap.Size = new System.Drawing.Size(635, 18);
            this.BLineMap.TabIndex = 188;
            this.BLineMap.Text = "---Mapa";
            this.BLineMap.Visible = false;
            // 
            // BLineTags
            // 
            this.BLineTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineTags.Angle = 90;
            this.BLineTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineTags.Location = new System.Drawing.Point(12, 80);
            this.BLineTags.Name = "BLineTags";
            this.BLineTags.Size = new System.Drawing.Size(635, 18);
            this.BLineTags.TabIndex = 188;
            this.BLineTags.Text = "---Tagi obszaru";
            // 
            // LabelType
            // 
            this.LabelType.Location = new System.Drawing.Point(3, 48);
            this.LabelType.Name = "LabelType";
            this.LabelType.Size = new System.Drawing.Size(57, 23);
            this.LabelType.TabIndex = 181;
            this.LabelType.Text = "---Typ";
            this.LabelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelTolerance
            // 
            this.LabelTolerance.Location = new System.Drawing.Point(271, 48);
            this.LabelTolerance.Name = "LabelTolerance";
            this.LabelTolerance.Size = new System.Drawing.Size(69, 21);
            this.LabelTolerance.TabIndex = 182;
            this.LabelTolerance.Text = "--Tolerancja";
            this.LabelTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDesc
            // 
            this.LabelDesc.Location = new System.Drawing.Point(271, 24);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(69, 21);
            this.LabelDesc.TabIndex = 185;
            this.LabelDesc.Text = "---Opis";
            this.LabelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpandableSplitter1
            // 
            this.ExpandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandableSplitter1.ExpandableControl = this.panelEx2;
            this.ExpandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.ExpandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.ExpandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ExpandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ExpandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter1.Location = new System.Drawing.Point(235, 25);
            this.ExpandableSplitter1.Name = "ExpandableSplitter1";
            this.ExpandableSplitter1.Size = new System.Drawing.Size(5, 655);
            this.ExpandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ExpandableSplitter1.TabIndex = 117;
            this.ExpandableSplitter1.TabStop = false;
            this.ExpandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.ExpandableSplitter1_ExpandedChanged);
            this.ExpandableSplitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ExpandableSplitter1_SplitterMoved);
            // 
            // ExpandableSplitter2
            // 
            this.ExpandableSplitter2.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter2.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandableSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExpandableSplitter2.ExpandableControl = this.panelEx1;
            this.ExpandableSplitter2.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter2.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter2.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter2.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter2.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.ExpandableSplitter2.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.ExpandableSplitter2.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ExpandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ExpandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ExpandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.ExpandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.ExpandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.Location = new System.Drawing.Point(240, 178);
            this.ExpandableSplitter2.Name = "ExpandableSplitter2";
            this.ExpandableSplitter2.Size = new System.Drawing.Size(658, 5);
            this.ExpandableSplitter2.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ExpandableSplitter2.TabIndex = 193;
            this.ExpandableSplitter2.TabStop = false;
            this.ExpandableSplitter2.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.ExpandableSplitter1_ExpandedChanged);
            this.ExpandableSplitter2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ExpandableSplitter1_SplitterMoved);
            // 
            // AreasTree
            // 
            this.AreasTree.ContextMenuStrip = this.MenuStrip;
            this.AreasTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AreasTree.FindMode = false;
            this.AreasTree.HideSelection = false;
            this.AreasTree.Location = new System.Drawing.Point(0, 60);
            this.AreasTree.MapControl = null;
            this.AreasTree.Name = "AreasTree";
            this.AreasTree.SelectedArea = null;
            this.AreasTree.SelectedAreaId = 0;
            this.AreasTree.SelectedTagId = 0;
            this.AreasTree.Size = new System.Drawing.Size(235, 560);
            this.AreasTree.TabIndex = 7;
            this.AreasTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AreasTree_NodeMouseDoubleClick);
            this.AreasTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.AreasTree_AfterCheck);
            this.AreasTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AreasTree_AfterSelect);
            this.AreasTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AreasTree_NodeMouseClick);
            this.AreasTree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.AreasTree_BeforeCheck);
            // 
            // MapStatusBar1
            // 
            this.MapStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MapStatusBar1.Location = new System.Drawing.Point(0, 680);
            this.MapStatusBar1.Name = "MapStatusBar1";
            this.MapStatusBar1.Size = new System.Drawing.Size(898, 25);
            this.MapStatusBar1.TabIndex = 2;
            // 
            // MIOutsideMap
            // 
            this.MIOutsideMap.Name = "MIOutsideMap";
            this.MIOutsideMap.Size = new System.Drawing.Size(225, 22);
            this.MIOutsideMap.Text = "--- Pokaż na mapie zewnętrznej";
            this.MIOutsideMap.Click += new System.EventHandler(this.MIOutsideMap_Click);
            // 
            // FormClientAreasMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 705);
            this.Controls.Add(this.ExpandableSplitter2);
            this.Controls.Add(this.TagsAreasView);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.ExpandableSplitter1);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.bar2);
            this.Controls.Add(this.MapStatusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormClientAreasMap";
            this.Text = "FormClientAreasMap";
            this.Load += new System.EventHandler(this.FormClientAreasMap_Load);
            this.ResizeBegin += new System.EventHandler(this.FormClientAreasMap_ResizeBegin);
            this.Shown += new System.EventHandler(this.FormClientAreasMap_Shown);
            this.ResizeEnd += new System.EventHandler(this.FormClientAreasMap_ResizeEnd);
            this.Resize += new System.EventHandler(this.FormClientAreasMap_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.CMenuStripMap.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx3.ResumeLayout(false);
            this.MenuStrip.ResumeLayout(false);
            this.panelEx4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }
        //*************************************************************
    }

}
