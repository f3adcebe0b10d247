/*
 * Shows a per-day route report for one vehicle as a table with a map beneath it, and can export it
 * or send it to a printer in the background. InitContent builds the columns, the optional map
 * control and the digital-map panel, and SetContent then loads ResultTable rows into the table.
 * Each selection change rebuilds the map: every selected row with a day value becomes a 24-hour
 * window. Routes and breaks falling in that window are drawn in that window's colour. Export and
 * print run on BgdPrinter, which reads mWorkerMode and BgdWorkerParams and, on completion,
 * re-enables the controls and rebuilds the table and map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Renderers;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.UserReports.Properties;
using DevComponents.DotNetBar;

namespace Torlafen.UserReports
{

    /// <summary>
    /// Report content hosted by an FBaseDockReport parent. mReportData must be assigned through
    /// ReportData before SetContent or any map refresh, because both read its tables without a null
    /// check.
    /// </summary>
    public class RdPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Arguments handed to RunWorkerAsync. Only the fields the current mode needs are filled:
        /// FolderPath for the exports, PrinterSettings for printing, and ReportElements for every
        /// mode.
        /// </summary>
        private class BgdWorkerParams
        {
            public ReportElements ReportElements;
            public string FolderPath;
            public System.Drawing.Printing.PrinterSettings PrinterSettings;
        }

        /// <summary>
        /// One 24-hour window built from a selected table row, with the colour used for every route
        /// and break drawn inside it.
        /// </summary>
        class DayData
        {
            /// <summary>
            /// Palette of 32 entries. Some colours appear more than once, so two windows can get
            /// the same colour even before the index wraps.
            /// </summary>
            public System.Drawing.Color[] Colors = {Color.Blue, Color.Green, Color.Red, Color.Black, Color.Olive, Color.Magenta,
                                            Color.Indigo, Color.HotPink, Color.OliveDrab, Color.DarkSlateGray, Color.PaleVioletRed,
                                            Color.Olive, Color.OrangeRed, Color.DarkGray, Color.DeepPink, Color.Coral, Color.Peru,
                                            Color.DarkCyan, Color.DarkMagenta, Color.Firebrick, Color.Purple, Color.Cyan, Color.Brown,
                                            Color.Lime, Color.DarkSlateGray, Color.PaleVioletRed, Color.Olive, Color.OrangeRed,
                                            Color.DarkGray, Color.DarkTurquoise, Color.DarkViolet, Color.DarkOrchid};
            public DateTime Start;
            public DateTime Stop;
            public int Nr;
            public string DayName="";
            /// <summary>
            /// Nr wraps by the palette length. ShowLayers numbers windows from 1, so the first
            /// window gets Green and Blue (index 0) comes up only at Nr 32, 64 and so on; Nr 33
            /// wraps to 1 and gives Green again.
            /// </summary>
            public Color RouteColor
            {
                get
                {
                    int nr = Nr;
                    if (Nr >= Colors.Length)
                    {
                        nr = Nr % Colors.Length;
                    }
                    return Colors[nr];
                }
            }
        }

        /// <summary>
        /// A series number with its start time and vehicle, used to name export files and as the
        /// progress payload. ToString gives the number, a dot, three spaces and the local start
        /// date as yyyy-MM-dd, for example "3.   " followed by the date.
        /// </summary>
        class SeriesItem
        {
            public int Series;
            public DateTime StartTime;
            public int IDMO;
            public string MOName;
            public SeriesItem(int id, DateTime dt, int idMO, string moName)
            {
                Series = id;
                StartTime = dt;
                IDMO = idMO;
                MOName = moName;
            }

            public override string ToString()
            {
                return string.Format("{0}.   {1}",Series,StartTime.ToLocalTime().ToString("yyyy-MM-dd"));
            }
        }
        private System.ComponentModel.IContainer components;

        private RdPoParamsObj mParams;

        private Torlafen.Reports.RepHeader RdPoHead;
		private BrwsTableDs TableView;
        private ExpandableSplitter expandableSplitter1;
        private PanelEx PanelMap;
        /// <summary>
        /// Map object types passed to MapShowVisibleObjects when fitting the view. The routes and
        /// points toggle buttons add and remove entries so the fit follows what is shown.
        /// </summary>
        private List<MapObjType> mVisibleTypes = new List<MapObjType>(3);
        private RdPoDataSet mReportData;
        private MapCtrl MapCtrl1;
        /// <summary>
        /// True from ExpandedChanging to ExpandedChanged, so that PanelMap_SizeChanged does not
        /// redraw the map on every resize step while the splitter moves.
        /// </summary>
        private bool mExpandableSplitterRefresh = false;

        /// <summary>
        /// Тип действия для вспомогательного потока
        /// </summary>
        private enum EBgdWorkerMode
        {
            ExportPdf,
            ExportExcel,
            Print,
            None
        }
        /// <summary>
        /// Set on the UI thread just before RunWorkerAsync and read by BgdPrinter_DoWork on the
        /// worker thread, so it must not change while the worker is busy. It is reset to None on
        /// completion.
        /// </summary>
        private EBgdWorkerMode mWorkerMode = EBgdWorkerMode.None;
        private Bar ToolBar;
        private ButtonItem BItemCursor;
        private ButtonItem BItemZoomRect;
        private ButtonItem BItemShowAll;
        private ButtonItem BItemPrintAll;
        private ButtonItem BItemExcelAll;
        private ButtonItem BItemPdfAll;
        private ButtonItem BItemShowAreas;
        private ButtonItem BItemShowRouts;
        private ButtonItem BItemShowPoints;
        private ButtonItem BtnDigMapCfg;
        /// <summary>
        /// Layer handles looked up or created by InsertBreaks and InsertRouts. ClearLayers empties
        /// them but leaves them in the map's layer list, so later lookups by name find the same
        /// layers.
        /// </summary>
        private Torlafen.MapControl.Layer mBreaksLayer;
        private Torlafen.MapControl.Layer mRoutsLayer;
        private ButtonItem BItemCancelAll;
        /// <summary>
        /// Fixed pixel size returned by ImageSize and used for the bitmap embedded in each Excel
        /// export, whatever the on-screen map size is.
        /// </summary>
        private Size mDefMapSize = new Size(1624, 944);
        private BackgroundWorker BgdPrinter;
        private SeriesItem mActSeriesItem;
        private TreeObjectItem mActCar;
        private SuperTooltip Tooltips;
        private ContextMenuStrip ContextMenuMap;
        private ToolStripMenuItem MIShowExternalMap;
        /// <summary>
        /// Last coordinates reported by the map's mouse-move event, read by the external-map menu
        /// item. It holds a fixed default until the mouse first moves over the map.
        /// </summary>
        LonLat mLonLat = new LonLat(21.0, 51.0);

        private bool mComboFlag;

        /// <summary>
        /// панель конфигурации цифровых карт
        /// </summary>
        private Torlafen.Maps.DigitLayersPanel mDigLayerPanel;

        /// <summary>
        /// Parameterless form, used when no parent report form is supplied. It does the same setup
        /// as the other constructor.
        /// </summary>
        public RdPoTable()
        {
            InitializeComponent();

            this.Header = RdPoHead;
            Localize();

            SetButtonImages();
            EnableButtons(false,false);

        }

        /// <summary>
        /// Builds the designer controls, sets the header used by the base class, localizes the
        /// tooltips and starts with every toolbar button disabled until data arrives.
        /// </summary>
        public RdPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();

            this.Header = RdPoHead;
            Localize();

            SetButtonImages();
            EnableButtons(false, false);
        }

        public RdPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RdPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public MapCtrl MapCtrl
        {
            get { return MapCtrl1; }
            set { MapCtrl1 = value; }
        }

        /// <summary>
        /// Constant size, not the size of PanelMap, so exported images have the same dimensions
        /// regardless of how the splitter is set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Size ImageSize
        {
            get
            {
                return mDefMapSize;
            }
        }

        /// <summary>
        /// Both properties return an empty string while mActSeriesItem is null.
        /// </summary>
        public string ActSeriesInfo
        {
            get { if (mActSeriesItem != null) { return mActSeriesItem.StartTime.ToLocalTime().ToString("yyyy-MM-dd"); } else { return ""; } }
        }
        public string ActCar
        {
            get { if (mActSeriesItem != null) { return mActSeriesItem.MOName; } else { return ""; } }
        }

        /// <summary>
        /// The map control is created in InitContent rather than added to components, so it is
        /// unsubscribed and disposed here explicitly. The unsubscribe comes first so that no
        /// generate event reaches this control during teardown.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if (MapCtrl1 != null)
			{
				MapCtrl1.OnStartStopGenerate -= MapCtrl1_OnStartStopGenerate;
				MapCtrl1.Dispose();
			}
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls are added map first and header last. Windows Forms docks in reverse z-order, so
        /// the header, toolbar, table and splitter stack from the top and the map panel fills the
        /// remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RdPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemPrintAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExcelAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdfAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemCancelAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemCursor = new DevComponents.DotNetBar.ButtonItem();
            this.BItemZoomRect = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowAreas = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowRouts = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            this.BgdPrinter = new System.ComponentModel.BackgroundWorker();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.ContextMenuMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIShowExternalMap = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.ContextMenuMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // RdPoHead
            // 
            this.RdPoHead.BackColor = System.Drawing.Color.White;
            this.RdPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RdPoHead.Location = new System.Drawing.Point(0, 0);
            this.RdPoHead.MainDescName = "Pojazd";
            this.RdPoHead.Name = "RdPoHead";
            this.RdPoHead.Size = new System.Drawing.Size(744, 79);
            this.RdPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Top;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 104);
            this.TableView.MultiSelect = true;
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(744, 339);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TableView_SelectionChanged);
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.expandableSplitter1.ExpandableControl = this.TableView;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(0, 443);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(744, 5);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 7;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanged);
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanging);
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(0, 448);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(744, 106);
            this.PanelMap.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelMap.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelMap.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelMap.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelMap.Style.GradientAngle = 90;
            this.PanelMap.TabIndex = 8;
            this.PanelMap.SizeChanged += new System.EventHandler(this.PanelMap_SizeChanged);
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.AntiAlias = true;
            this.ToolBar.CanAutoHide = false;
            this.ToolBar.CanCustomize = false;
            this.ToolBar.CanUndock = false;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemPrintAll,
            this.BItemExcelAll,
            this.BItemPdfAll,
            this.BItemCancelAll,
            this.BItemCursor,
            this.BItemZoomRect,
            this.BItemShowAll,
            this.BItemShowAreas,
            this.BItemShowRouts,
            this.BItemShowPoints,
            this.BtnDigMapCfg});
            this.ToolBar.Location = new System.Drawing.Point(0, 79);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(744, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 9;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemPrintAll
            // 
            this.BItemPrintAll.BeginGroup = true;
            this.BItemPrintAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPrintAll.Name = "BItemPrintAll";
            this.BItemPrintAll.Text = "buttonItem6";
            this.BItemPrintAll.Visible = false;
            this.BItemPrintAll.Click += new System.EventHandler(this.BItemPrintAll_Click);
            // 
            // BItemExcelAll
            // 
            this.BItemExcelAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemExcelAll.Name = "BItemExcelAll";
            this.BItemExcelAll.Text = "buttonItem7";
            this.BItemExcelAll.Visible = false;
            this.BItemExcelAll.Click += new System.EventHandler(this.BItemExcelAll_Click);
            // 
            // BItemPdfAll
            // 
            this.BItemPdfAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPdfAll.Name = "BItemPdfAll";
            this.BItemPdfAll.Text = "buttonItem1";
            this.BItemPdfAll.Visible = false;
            this.BItemPdfAll.Click += new System.EventHandler(this.BItemPdfAll_Click);
            // 
            // BItemCancelAll
            // 
            this.BItemCancelAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemCancelAll.Name = "BItemCancelAll";
            this.BItemCancelAll.Text = "buttonItem1";
            this.BItemCancelAll.Visible = false;
            this.BItemCancelAll.Click += new System.EventHandler(this.BItemCancelAll_Click);
            // 
            // BItemCursor
            // 
            this.BItemCursor.AutoCheckOnClick = true;
            this.BItemCursor.BeginGroup = true;
            this.BItemCursor.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemCursor.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemCursor.Name = "BItemCursor";
            this.BItemCursor.OptionGroup = "1";
            this.BItemCursor.Text = "buttonItem3";
            this.BItemCursor.Click += new System.EventHandler(this.BItemCursor_Click);
            // 
            // BItemZoomRect
            // 
            this.BItemZoomRect.AutoCheckOnClick = true;
            this.BItemZoomRect.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemZoomRect.Name = "BItemZoomRect";
            this.BItemZoomRect.OptionGroup = "1";
            this.BItemZoomRect.Text = "buttonItem4";
            this.BItemZoomRect.Click += new System.EventHandler(this.BItemZoomRect_Click);
            // 
            // BItemShowAll
            // 
            this.BItemShowAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemShowAll.Name = "BItemShowAll";
            this.BItemShowAll.Text = "buttonItem5";
            this.BItemShowAll.Click += new System.EventHandler(this.BItemShowAll_Click);
            // 
            // BItemShowAreas
            // 
            this.BItemShowAreas.AutoCheckOnClick = true;
            this.BItemShowAreas.BeginGroup = true;
            this.BItemShowAreas.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemShowAreas.Name = "BItemShowAreas";
            this.BItemShowAreas.Text = "buttonItem1";
            this.BItemShowAreas.Visible = false;
            this.BItemShowAreas.Click += new System.EventHandler(this.BItemShowAreas_Click);
            // 
            // BItemShowRouts
            // 
            this.BItemShowRouts.AutoCheckOnClick = true;
            this.BItemShowRouts.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemShowRouts.Name = "BItemShowRouts";
            this.BItemShowRouts.Text = "buttonItem2";
            this.BItemShowRouts.Click += new System.EventHandler(this.BItemShowRoutes_Click);
            // 
            // BItemShowPoints
            // 
            this.BItemShowPoints.AutoCheckOnClick = true;
            this.BItemShowPoints.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemShowPoints.Name = "BItemShowPoints";
            this.BItemShowPoints.Text = "buttonItem6";
            this.BItemShowPoints.Click += new System.EventHandler(this.BItemShowPoints_Click);
            // 
            // BtnDigMapCfg
            // 
            this.BtnDigMapCfg.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BtnDigMapCfg.Name = "BtnDigMapCfg";
            this.BtnDigMapCfg.Text = "buttonItem1";
            this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
            // 
            // BgdPrinter
            // 
            this.BgdPrinter.WorkerReportsProgress = true;
            this.BgdPrinter.WorkerSupportsCancellation = true;
            this.BgdPrinter.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgdPrinter_DoWork);
            this.BgdPrinter.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgdPrinter_RunWorkerCompleted);
            this.BgdPrinter.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgdPrinter_ProgressChanged);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // ContextMenuMap
            // 
            this.ContextMenuMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIShowExternalMap});
            this.ContextMenuMap.Name = "ContextMenuMap";
            this.ContextMenuMap.Size = new System.Drawing.Size(211, 26);
            // 
            // MIShowExternalMap
            // 
            this.MIShowExternalMap.Name = "MIShowExternalMap";
            this.MIShowExternalMap.Size = new System.Drawing.Size(210, 22);
            this.MIShowExternalMap.Text = "Pokaż na mapie zewnętrznej";
            this.MIShowExternalMap.Click += new System.EventHandler(this.MIShowExternalMap_Click);
            // 
            // RdPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 554);
            this.Controls.Add(this.PanelMap);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.RdPoHead);
            this.DoubleBuffered = true;
            this.Name = "RdPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ContextMenuMap.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Метод инициализации виджета
        /// </summary>
        public override bool InitContent()
        {
            // Routes and breaks both start in the fit list. CheckMapButtons then checks the routes
            // button from that list but always leaves the points button unchecked.
            mVisibleTypes.Add(MapObjType.Breaks);
            mVisibleTypes.Add(MapObjType.Routs);
            CheckMapButtons();

            string accuracy = GetAccuracy();

            BrwsTable = this.TableView;

            this.Header = RdPoHead;
            // Widths are base widths times a factor, for example (int)(100*0.75) = 75 px and
            // (int)(100*0.9) = 90 px. The second argument of AddColumn is the ResultTable column
            // the cells are bound to.
            AddColumn(new TextColumn(LC.Localizer["UserReports.ColDayName"], (int)(100*0.75)), "Day", false).Alignment = ColumnAlignment.Left;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], (int)(100*0.75)), "RouteStart").Alignment = ColumnAlignment.Left;
            // The start and stop position columns hold HTML text; GTextRenderer draws it and wraps
            // by character so long addresses fit the 200 px column.
            Column tmpCol = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], (int)(200*1.0)), "RouteStartPozHtml");
            tmpCol.Alignment = ColumnAlignment.Left;
            tmpCol.Renderer = new GTextRenderer(true, GTextWrapMode.BreakByChar);
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], (int)(100 * 0.75)), "RouteStop").Alignment = ColumnAlignment.Left;
            tmpCol = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz2"], (int)(200 * 1.0)), "RouteStopPozHtml");
            tmpCol.Alignment = ColumnAlignment.Left;
            tmpCol.Renderer = new GTextRenderer(true, GTextWrapMode.BreakByChar);

            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], (int)(100*0.75)), "Distance", true, accuracy).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], (int)(100*0.75)), "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneLayoverTime"], (int)(100*0.75)), "StopTime", true).Alignment = ColumnAlignment.Right;
            // The "F1" format shows speeds and fuel values with one decimal place.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], (int)(100*0.9)), "AvgSpeed", "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], (int)(100*0.9)), "MaxSpeed", "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsedL"], (int)(100 * 0.9)), "FUsage", true, "F1").Alignment = ColumnAlignment.Left;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUseKm"], (int)(100 * 0.9)), "FUsageKM", true, "F1").Alignment = ColumnAlignment.Left;

			// The route-map and client-areas map menu items are offered only when the maps module
			// is present, because GetParameters builds their input from the map route data.
			if(AGS.IsMapsModuleLoaded)
			{
				AddItemMenu("FormReportsMap", true);
				AddItemMenu("FormClientAreasMap", false);
			}
			

			TableView.ContextMenuStrip = ContextPopMenu;

			// GetParameters and ShowLayers read row.Tag by position, and the positions they use
			// line up with this order: 3 RouteStart, 4 RouteStop, 5 AvgSpeed, 6 Distance, 7
			// NextRouteStart, 8 DayTime, 9 Day. Inserting or reordering names here shifts those
			// indexes.
			TableView.IndexNames.Add("IdEvent");
			TableView.IndexNames.Add("LatitudeStart");
			TableView.IndexNames.Add("LongitudeStart");
			TableView.IndexNames.Add("RouteStart");
			TableView.IndexNames.Add("RouteStop");
			TableView.IndexNames.Add("AvgSpeed");
            TableView.IndexNames.Add("Distance");
            TableView.IndexNames.Add("NextRouteStart");
            TableView.IndexNames.Add("DayTime");
            TableView.IndexNames.Add("Day");

			ReportElements.SetTableStyle(this.BrwsTable);
			// Rows are 45 px high so that the wrapped HTML position text has room for several
			// lines.
			TableView.TableModel.RowHeight = 45;
			SetReportTitle();

			// MapCtrl1 exists only in this branch. Every map handler except PanelMap_SizeChanged
			// uses it without a null check and relies on the maps module being loaded.
			if (AGS.IsMapsModuleLoaded)
			{
				MapCtrl1 = new MapCtrl();

				PanelMap.SuspendLayout();
				MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
				MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
				MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
				MapCtrl1.Location = new System.Drawing.Point(0, 0);
				MapCtrl1.Name = "MapCtrl1";
				MapCtrl1.Size = new System.Drawing.Size(256, 256);
				MapCtrl1.TabIndex = 1;
				MapCtrl1.MapZoomBkgColor = Color.Transparent;
				MapCtrl1.MapZoomBorder = eStyleBorderType.None;

				// OnStartStopGenerate is forwarded to the parent form, and the mouse-move handler
				// keeps mLonLat current for the context menu.
				MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
				MapCtrl1.ContextMenuStrip = ContextMenuMap;
				MapCtrl1.OnMapMouseMove += SaveCurrentCoords;

				PanelMap.Controls.Add(MapCtrl1);
				PanelMap.ResumeLayout(false);
			}

            // MapCtrl1 is still null at this point when the maps module is not loaded; the panel
            // receives it as it is.
            mDigLayerPanel = new DigitLayersPanel(MapCtrl1, this.Name);
            mDigLayerPanel.InitContent();

            // The digital-map configuration button is offered only when an external map data
            // source exists.
            if (AGS.ExternMDS == null)
            {
                BtnDigMapCfg.Visible = false;
            }
            else
            { 
                BtnDigMapCfg.Visible = true;
            }

            // Starts from an empty header and table with buttons disabled, and sets up the column
            // hints after the columns exist.
            ClearContent();
            this.InitBrwsTableColumnsHints();
			return true;
		}


		public override void Localize()
		{
			// Skips all tooltips while no localizer is available. The constructors call this
			// before InitContent has run.
			if (LC.Localizer != null)
			{
				Tooltips.SetSuperTooltip(BItemPrintAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPrintAllTitle"], "", LC.Localizer["UserReports.BItemPrintAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemExcelAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemExcelAllTitle"], "", LC.Localizer["UserReports.BItemExcelAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemPdfAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfAllTitle"], "", LC.Localizer["UserReports.BItemPdfAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAllTitle"], "", LC.Localizer["UserReports.BItemShowAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowAreas, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAreasTitle"], "", LC.Localizer["UserReports.BItemShowAreasHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowPoints, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowPointsTitle"], "", LC.Localizer["UserReports.BItemShowPointsHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowRouts, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowRoutsTitle"], "", LC.Localizer["UserReports.BItemShowRoutsHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemCancelAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemCancelAllTitle"], "", LC.Localizer["UserReports.BItemCancelAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemCursor, new SuperTooltipInfo(LC.Localizer["UserReports.BItemCursorTitle"], "", LC.Localizer["UserReports.BItemCursorHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BItemZoomRect, new SuperTooltipInfo(LC.Localizer["UserReports.BItemZoomRectTitle"], "", LC.Localizer["UserReports.BItemZoomRectHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BtnDigMapCfg, new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"], "", LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Lemon));
			}
		}

		private void mMapFormTmp_Disposed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Метод очистки контента
		/// </summary>
		public override void ClearContent()
		{
			// Resets the header and table, disables every button and empties both map layers. It
			// then redraws the map if one exists, so the previous report's routes disappear.
			RdPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
			EnableButtons(false,false);
			ClearLayers();
			if (MapCtrl1 != null) { MapCtrl1.MapRefresh(); }
		}

		public override void SetContent(IReportParameters param)
		{
			// The cast throws if a different parameters type is passed. Header dates are shown in
			// local time.
			mParams = (RdPoParamsObj)param;
			RdPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RdPoHead.MainDescName = LC.Localizer["UserReports.Vehicle"];
			RdPoHead.MainName = mParams.VehicleName;

			// Map and export buttons are enabled only when there are result rows. Rows are
			// appended to the table without clearing it first.
			EnableButtons(mReportData.ResultTable.Rows.Count > 0,false);

			TableView.BeginUpdate();
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			SetReportTitle();
			
		}

		public override object GetParameters(string symbol, Row[] rows)
		{
			// For the two map menu items, builds one OneRouteParams per selected row that has both
			// a start and a stop. Optional values stay at their defaults when the cell is DBNull.
			if (symbol == "FormReportsMap" || symbol == "FormClientAreasMap")
			{
				List<OneRouteParams> routes = new List<OneRouteParams>();
				foreach (Row row in rows)
				{
					if (row.Tag != null)
					{
						IList lst = (IList)row.Tag;
						OneRouteParams oneRoute = new OneRouteParams();
						if (lst[3] != DBNull.Value && lst[4] != DBNull.Value)
						{
							oneRoute.Start = (DateTime)lst[3];
							oneRoute.Stop = (DateTime)lst[4];

							if (lst[5] != DBNull.Value) { oneRoute.AvgSpeed = (double)lst[5]; }
							if (lst[6] != DBNull.Value) { oneRoute.Distance = (double)lst[6]; }
							if (lst[7] != DBNull.Value) { oneRoute.NextStart = (DateTime)lst[7]; }
							if (lst[9] != DBNull.Value) { oneRoute.Desc = (string)lst[9]; }
							routes.Add(oneRoute);
						}
					}
				}
                RslotPoMapData mapData = new RslotPoMapData();

                mapData.MOID = mParams.MOID;
                mapData.VehicleName = mParams.VehicleName;
                // Returns null, so no map form gets data, when the vehicle cache is not available.
                // The vehicle reference name comes from the cached item for MOID.
                var carsCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Vehicles) as MeasureObjectsCache;

                if (carsCache == null)
                    return null;

                var moo = carsCache.GetItem(mapData.MOID);
                mapData.VehicleRefNr = moo.RefName;
                mapData.RouteData = routes;

				return mapData;
			}
			else
			{
				return base.GetParameters(symbol, rows);
			}
		}

		#region -=[Maps]=- /////////////////////////////////////////////////////

        /// <summary>
        /// Clears first so that routes and breaks from the previous selection are not kept
        /// alongside the new ones.
        /// </summary>
        private void RefreshMap()
		{
			ClearLayers();
			ShowLayers();
		}

		private void ClearLayers()
		{ // Очистка слоёв
			if (mBreaksLayer != null) { mBreaksLayer.Clear(); }
			if (mRoutsLayer != null) { mRoutsLayer.Clear(); }
		}

		private void ShowLayers()
		{
            // Windows come from the selected rows only. If nothing is selected, the layers stay
            // empty and the view is fitted to no objects.
            if (mReportData.ResultTable.Rows.Count > 0)
            {
                Row[] rows = BrwsTable.SelectedItems;
                List<DayData> dayDataList = new List<DayData>();
                int cnt = 0;
                foreach (Row row in rows)
                {
                    IList indexes = (IList)row.Tag;
                    if (indexes != null && indexes[8] != DBNull.Value)
                    {
                        DateTime date = (DateTime)indexes[8];
                        var d = new DayData();
                        // Window runs from the row's local DayTime to one second before the same
                        // time next day; a DayTime of local midnight gives 00:00:00 to 23:59:59 of
                        // that day. Two selected rows of the same day produce two windows with
                        // different colours.
                        d.Start = date.ToLocalTime();
                        d.Stop = d.Start.AddDays(1).AddSeconds(-1);
                        d.DayName = d.Start.ToString("dddd dd.MM.yyyy");
                        d.Nr = ++cnt;
                        dayDataList.Add(d);
                    }
                }
                foreach (DayData dd in dayDataList)
                {
                    InsertRouts(mActSeriesItem, BItemShowRouts.Checked, dd);
                    InsertBreaks(BItemShowPoints.Checked, dd);
                }
                MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
            }
            else
            {
                // With no result rows, the map is centred on a fixed point at zoom level 6.
                MapCtrl1.MapShowMidPoint(new LonLat(20,52),6);
            }
		}

		private void InsertRouts(SeriesItem si, bool visible, DayData dd)
		{
			// Finds the Routs layer or creates it. The visible flag applies only at creation;
			// afterwards BItemShowRoutes_Click controls the layer's visibility.
			mRoutsLayer = MapCtrl1.LayersLst.FindLayer("Routs");
			if (mRoutsLayer == null)
			{
				mRoutsLayer = new Torlafen.MapControl.Layer();
				mRoutsLayer.LayerName = "Routs";
				mRoutsLayer.LayerDesc = "Routs";
				mRoutsLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mRoutsLayer);
			}
			int routeID = -1;
			Route route = null;
			// RouteTable must be ordered by time. Rows before the window are skipped, and the
			// first row after it ends the loop with break. Each change of IdEvent starts a new
			// Route, so each event's points must be contiguous.
			foreach (DataRow dr in mReportData.RouteTable.Rows)
			{
				DateTime eTime = ((DateTime)dr["time"]).ToLocalTime();
				if (eTime < dd.Start) { continue; }
				if (eTime > dd.Stop) { break; }
				if (routeID != (int)dr["IdEvent"])
				{
					route = new Route();
					route.Number = (int)dr["IdEvent"];
					routeID = route.Number;
					route.DescVisible = false;
					route.Visible = true;
					route.Color = dd.RouteColor;
					route.ColorFrame = Color.FromArgb(160, route.Color);
					route.FrameVisible = false;
					route.ClearPts();
					mRoutsLayer.Add(route);
				}
				PointInfo p = new PointInfo();
				p.EvtTime = ((DateTime)dr["time"]).ToLocalTime();
				p.Latitude = (double)dr["latitude"];
				p.Longitude = (double)dr["longitude"];
				// Points with a latitude or longitude of 350 or more are left out, while their
				// route is still added to the layer.
				if (p.Latitude < 350 && p.Longitude < 350)
				{
					route.AddPoint(p);
				}
			}
			mRoutsLayer.SetInfoFrames(false, false, false);
		}

		private void InsertBreaks(bool visible, DayData dd)
		{
			// Finds or creates the Breaks layer, in the same way as the Routs layer.
			mBreaksLayer = MapCtrl1.LayersLst.FindLayer("Breaks");
			if (mBreaksLayer == null)
			{
				mBreaksLayer = new Torlafen.MapControl.Layer();
				mBreaksLayer.LayerName = "Breaks";
				mBreaksLayer.LayerDesc = "Breaks";
				mBreaksLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mBreaksLayer);
			}
            // Marker numbers restart at 1 for each window.
            int num = 0;
			foreach (DataRow dr in mReportData.BreaksTable.Rows)
			{
				if (!DBNull.Value.Equals(dr["LatitudeStart"]) && !DBNull.Value.Equals(dr["LongitudeStart"]))
				{
					DateTime startTime = (DateTime)dr["RouteStart"];
					DateTime stopTime = (DateTime)dr["RouteStop"];
					// A break is kept when it overlaps the window. It is skipped if it stopped
					// before the window starts, or if it started more than one second after the
					// window ends, that is, after the next window begins.
					if (stopTime.ToLocalTime() < dd.Start) { continue; }
					if (startTime.ToLocalTime() > dd.Stop.AddSeconds(1)) { continue; }
					Points p = new Points();
					p.DescVisible = true;
					p.Visible = true;
					p.CarDesc = "Trasa" + startTime.ToLocalTime().ToString(" yy-MM-dd HH:mm:ss");
					p.Number = ++num;
					p.CarRefNr = "";
					p.Name = "postój" + stopTime.ToLocalTime().ToString(" yy-MM-dd HH:mm:ss");
					int layoverTime = (DBNull.Value).Equals(dr["StopTime"]) ? 0 : (int)dr["StopTime"];
					TimeSpan layoverTs = new TimeSpan(0,0, layoverTime);
					// The description shows the route duration, stop minus start, as a TimeSpan.
					p.Desc = string.Format("czas trasy: {0}", stopTime - startTime);
					p.Color = dd.RouteColor;
					p.ColorFrame = Color.FromArgb(160, p.Color);
					p.ClearPts();

					p.FrameRenderer = new BreakFrameRenderer(p);
					PointInfo pi = new PointInfo();
					pi.Latitude = (double)dr["LatitudeStart"];
					pi.Longitude = (double)dr["LongitudeStart"];
					if (pi.Latitude < 350 && pi.Longitude < 350)
					{
						p.AddPoint(pi);
					}
					// FindMapObject keeps a break that is already on the layer from being added
					// again, for example when two selected rows cover the same day.
					if(!mBreaksLayer.FindMapObject(p))
					{
						mBreaksLayer.Add(p);					
					}
				}
			}
			mBreaksLayer.SetInfoFrames(true, false, true);
		}

		private void SetReportTitle()
		{
			// The title carries the vehicle name only once parameters are set; before that it has
			// just the localized label.
			ReportTitle = string.Format("{0} {1}", LC.Localizer["UserReports.RD_PO_Label"], mParams == null ? "" : mParams.VehicleName);
		}

		/// <summary>
		/// The same seed always gives the same colour. Next(0, 255) returns 0 to 254 for each
		/// channel. A colour whose channels sum above 500, such as (250, 240, 230) with sum 720,
		/// has one randomly chosen channel set to 0.
		/// </summary>
		private Color GetRandomColor(int seed)
		{
			Random r = new Random(seed);
			int red = r.Next(0, 255);
			int green = r.Next(0, 255);
			int blue = r.Next(0, 255);
			if (red + green + blue > 500)
			{
				int nr = r.Next(1, 4);
				if (nr == 1) { red = 0; }
				if (nr == 2) { green = 0; }
				if (nr == 3) { blue = 0; }
			}
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>
		/// Replaces the placeholder image the designer gives every button.
		/// </summary>
		private void SetButtonImages()
		{
			this.BItemCursor.Image = ResData.Properties.Resources.DefaultCursor16;
			this.BItemZoomRect.Image = ResData.Properties.Resources.AreaSelect16;
			this.BItemShowAll.Image = ResData.Properties.Resources.Zoom16;
			this.BItemShowAreas.Image = ResData.Properties.Resources.ObjectSelect16;
			this.BItemShowRouts.Image = ResData.Properties.Resources.RoadSelect16;
			this.BItemShowPoints.Image = ResData.Properties.Resources.PointSelect16;
			this.BItemPrintAll.Image = ResData.Properties.Resources.Printer16;
			this.BItemPdfAll.Image = ResData.Properties.Resources.Exportpdf16;
			this.BItemExcelAll.Image = ResData.Properties.Resources.ExcelExport16;
			this.BItemCancelAll.Image = ResData.Properties.Resources.Cancel16;
            this.BtnDigMapCfg.Image = ResData.Properties.Resources.DigitalMap16;
		}

		private void MapCtrl1_OnStartStopGenerate(bool isStart)
		{
			// Lets the parent form show that map generation is running (true) or finished (false).
			ParentReportForm.RefreshFromChild(isStart);
		}

		private void TableView_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects every row in the table.
			if (e.Control && e.KeyCode == Keys.A)
			{
				BrwsTable.SelectAllRows();
			}
		}

		/// <summary>
		/// Refreshing is skipped while the splitter is expanding or collapsing. ExpandedChanged
		/// then does a single refresh at the end. The panel is laid out before InitContent makes
		/// the map (as RdtpPoTable's panel, it then has none to refresh).
		/// </summary>
		private void PanelMap_SizeChanged(object sender, EventArgs e)
		{
			if (AGS.IsMapsModuleLoaded && MapCtrl1 != null && !mExpandableSplitterRefresh) { MapCtrl1.RefreshMapView(); }
		}

		private void expandableSplitter1_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
		{
			// Redraws once, and only when the splitter ends expanded, then lets size changes
			// refresh the map again.
			if (AGS.IsMapsModuleLoaded && expandableSplitter1.Expanded) { MapCtrl1.RefreshMapView(); }
			mExpandableSplitterRefresh = false;
		}

		private void expandableSplitter1_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
		{
			// Suppresses the per-resize map refresh until ExpandedChanged runs.
			mExpandableSplitterRefresh = true;
		}

		#endregion -=[END Maps]=- //////////////////////////////////////////////

		private void GetSeries(DataTable dataTable)
		{
		}

		private void BItemPrintAll_Click(object sender, EventArgs e)
		{
			// The dialog starts in landscape. Cancelling the dialog leaves everything enabled and
			// starts nothing.
			ReportElements repData = ParentReportForm.GetActiveRepData(this);
			PrintDialog dlgPrint = new PrintDialog();
			dlgPrint.PrinterSettings.DefaultPageSettings.Landscape = true;
			dlgPrint.UseEXDialog = true;
			if (dlgPrint.ShowDialog() != DialogResult.OK) { return; }
			if (!dlgPrint.PrinterSettings.IsValid)
			{
				TorlafenMessageBox.Show(string.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
				return;
			}
			BgdWorkerParams bp = new BgdWorkerParams();
			bp.PrinterSettings = dlgPrint.PrinterSettings;
			bp.ReportElements = repData;
			// Disables the parent's buttons and this toolbar, enables only Cancel and locks the
			// map. mWorkerMode is set before RunWorkerAsync because DoWork reads it.
			ParentReportForm.EnableButtons(false);
			this.EnableButtons(false, true);
			MapCtrl1.Enabled = false;
			mWorkerMode = EBgdWorkerMode.Print;
			ParentReportForm.RefreshFromChild(true);
			BgdPrinter.RunWorkerAsync(bp);
		}

		private void BItemExcelAll_Click(object sender, EventArgs e)
		{
			// Nothing happens when the parent has no active report data. The dialog is disposed
			// whether or not a folder was chosen.
			ReportElements repData = ParentReportForm.GetActiveRepData(this);
			if (repData == null) { return; }
			System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser = new FolderBrowserDialog();
			dlgFolderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
			dlgFolderBrowser.Description = LC.Localizer["UserReports.FolderDialogDesc"];
			if (dlgFolderBrowser.ShowDialog() == DialogResult.OK)
			{
				BgdWorkerParams bp = new BgdWorkerParams();
				bp.FolderPath = dlgFolderBrowser.SelectedPath;
				bp.ReportElements = repData;
				ParentReportForm.EnableButtons(false);
				this.EnableButtons(false, true);
				MapCtrl1.Enabled = false;
				mWorkerMode = EBgdWorkerMode.ExportExcel;
				ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(bp);
			}
			dlgFolderBrowser.Dispose();
			dlgFolderBrowser = null;
		}

		private void BItemPdfAll_Click(object sender, EventArgs e)
		{
			ReportElements repData = ParentReportForm.GetActiveRepData(this);
			if (repData == null) { return; }
			System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser = new FolderBrowserDialog();
			dlgFolderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
			dlgFolderBrowser.Description = LC.Localizer["UserReports.FolderDialogDesc"];
			if (dlgFolderBrowser.ShowDialog() == DialogResult.OK)
			{
				BgdWorkerParams bp = new BgdWorkerParams();
				bp.FolderPath = dlgFolderBrowser.SelectedPath;
				bp.ReportElements = repData;
				ParentReportForm.EnableButtons(false);
				this.EnableButtons(false, true);
				MapCtrl1.Enabled = false;
				mWorkerMode = EBgdWorkerMode.ExportPdf;
				ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(bp);
			}
			dlgFolderBrowser.Dispose();
			dlgFolderBrowser = null;
		}

        private Image GetMapImg()
        {
            // Copies the inherited Image onto a new bitmap of ImageSize, anchored at the top-left
            // corner.
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(ImageSize.Width, ImageSize.Height);
            System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(img);
            gr.DrawImage(Image, new Point(0, 0));
            return img;
        }

		/// <summary>
		/// Rebuilds the table from ResultTable, redraws the map for the new selection and enables
		/// buttons only when rows exist.
		/// </summary>
		private void RefreshTableMap()
		{
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			RefreshMap();
			EnableButtons(mReportData.ResultTable.Rows.Count > 0, false);
		}

		/// <summary>
		/// The cursor and zoom-rectangle buttons share OptionGroup "1", so only one of them is
		/// checked at a time.
		/// </summary>
		private void BItemCursor_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Default;
		}

		private void BItemZoomRect_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.ZoomRect;
		}

		private void BItemShowAll_Click(object sender, EventArgs e)
		{
			// Fits the view to the object types currently in mVisibleTypes.
			MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
		}

		private void BItemShowAreas_Click(object sender, EventArgs e)
		{
		}

		private void BItemShowRoutes_Click(object sender, EventArgs e)
		{
			// Keeps Routs in mVisibleTypes exactly when the button is checked; the Contains checks
			// stop duplicate or missing entries.
			if (BItemShowRouts.Checked)
			{
				if (!(mVisibleTypes.Contains(MapObjType.Routs))) { mVisibleTypes.Add(MapObjType.Routs); }
			}
			else
			{
				if (mVisibleTypes.Contains(MapObjType.Routs)) { mVisibleTypes.Remove(MapObjType.Routs); }
			}

			if (mRoutsLayer != null) { mRoutsLayer.LayerVisible = BItemShowRouts.Checked; }
			MapCtrl1.MapRefresh();
		}

		private void BItemShowPoints_Click(object sender, EventArgs e)
		{
			// Same as the routes toggle, for the Breaks type and layer.
			if (BItemShowPoints.Checked)
			{
				if (!(mVisibleTypes.Contains(MapObjType.Breaks))) { mVisibleTypes.Add(MapObjType.Breaks); }
			}
			else
			{
				if (mVisibleTypes.Contains(MapObjType.Breaks)) { mVisibleTypes.Remove(MapObjType.Breaks); }
			}
			if (mBreaksLayer != null) { mBreaksLayer.LayerVisible = BItemShowPoints.Checked; }
			MapCtrl1.MapRefresh();
		}

		private void CheckMapButtons()
		{
			BItemShowRouts.Checked = mVisibleTypes.Contains(MapObjType.Routs);
			BItemShowPoints.Checked = false;
		}

		/// <summary>
		/// Pass (true, false) when data is loaded and idle, (false, false) when empty and (false,
		/// true) while a background job runs, so Cancel is the only toolbar action then.
		/// </summary>
		private void EnableButtons(bool enable,bool cancelEnable)
		{
			BItemShowRouts.Enabled = enable;
			BItemShowPoints.Enabled = enable;
			BItemCursor.Enabled = enable;
			BItemZoomRect.Enabled = enable;
			BItemShowAll.Enabled = enable;
			BItemPrintAll.Enabled = enable;
			BItemExcelAll.Enabled = enable;
			BItemPdfAll.Enabled = enable;
			BItemCancelAll.Enabled = cancelEnable;
		}

		private void BItemCancelAll_Click(object sender, EventArgs e)
		{
			// Asks for confirmation first. CancelAsync only sets CancellationPending; the running
			// job must poll it and return.
			if (BgdPrinter.IsBusy)
			{
				if (TorlafenMessageBox.Show(LC.Localizer["UserReports.CancelAll"],
						LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question)
						== DialogResult.Yes)
				{
					BgdPrinter.CancelAsync();
				}
			}
		}
		private void BgdPrinter_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread and dispatches on the mode set by the click handler.
			BgdWorkerParams param = (BgdWorkerParams)e.Argument;
			switch (mWorkerMode)
			{
				case EBgdWorkerMode.ExportExcel:
					ExportExcel(param.ReportElements, param.FolderPath);
					break;

				case EBgdWorkerMode.ExportPdf:
					ExportPdf(param.ReportElements, param.FolderPath);
					break;

				case EBgdWorkerMode.Print:
					PrintReports(param.ReportElements, param.PrinterSettings);
					break;

				default:
					break;
			}
		}
        private void BgdPrinter_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void BgdPrinter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. The status shows nothing after a cancel, the exception
            // message after a failure and the localized ready text otherwise.
            if (e.Cancelled)
            {
                ParentReportForm.ReportStatusText = "";
			}
			else if (e.Error != null)
			{
				ParentReportForm.ReportStatusText = e.Error.Message;
			}
			else
			{
				ParentReportForm.ReportStatusText = LC.Localizer["Common.Ready"];
			}
			// Restores the idle state and rebuilds the table and map, because an Excel export
			// clears the map layers as it runs.
			ParentReportForm.RefreshFromChild(false);
			mWorkerMode = EBgdWorkerMode.None;
			EnableButtons(true,false);
			ParentReportForm.EnableButtons(true);
			MapCtrl1.Enabled = true;
			RefreshTableMap();
		}

		private void ExportPdf(ReportElements re, string selectedPath)
		{
		}

		private void ExportExcel(ReportElements re, string selectedPath)
		{ 
			string path = selectedPath;
			// Writes one file per new Series value of the report's vehicle. A change is detected
			// by comparing with the previous row, so ResultTable rows of one series must be
			// contiguous.
			int oldSeries = -1;
            int Series = 0;
			foreach (DataRow dr in mReportData.ResultTable.Rows)
			{
				Series = (int)dr["Series"];
                int idMO = (int)dr["idMeasureObject"];
                if (Series != oldSeries && idMO == mParams.MOID)
				{
                    DateTime time = (DateTime)dr["RouteStart"];
                    SeriesItem item = new SeriesItem(Series, time, mParams.MOID, mParams.VehicleName);
                    oldSeries = Series;
                    string name = AGS.DelInvalidFileNameChars(mParams.VehicleName);
                    // File name is the chosen folder, the vehicle name with invalid file-name
                    // characters removed, an underscore and the series' local start date, for
                    // example <folder>\<name>_yyyy-MM-dd.xls.
                    path = string.Format("{0}\\{1}_{2}.xls", selectedPath, name, item.StartTime.ToLocalTime().ToString("yyyy-MM-dd"));
					// CancellationPending is checked between steps so that a cancel stops before
					// the next file is started.
					if (BgdPrinter.CancellationPending) { return; }
					BgdPrinter.ReportProgress(1, item);
					if (BgdPrinter.CancellationPending) { return; }
					ClearLayers();
					if (BgdPrinter.CancellationPending) { return; }
					RepViewHeader rh = new RepViewHeader(re, string.Format("{0} {1}", LC.Localizer["StdReports.Vehicle__"], mParams.VehicleName), true);
					ExportByMSRepView exportMS = new ExportByMSRepView();
					string tmpDesc = rh.RepParamsLine1;
					// Prefixes the header's first parameter line with the localized date label and
					// the series date.
					rh.RepParamsLine1 = string.Format("{2}: {1},         {0}", tmpDesc, item.StartTime.ToLocalTime().ToString("yyyy-MM-dd"), LC.Localizer["UserReports.HeadLabelDate"]);
                    // Each file receives the whole ResultTable together with the current map
                    // image.
                    exportMS.Export(mReportData.ResultTable, ExportType.Excel, path, rh, GetMapImg());
				}
			}
			oldSeries = -1;
		}

		private void PrintReports(ReportElements re, System.Drawing.Printing.PrinterSettings printerSettings)
		{ 
		}

        private void TableView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // While a background job runs the map is rebuilt when it completes.
            if (BgdPrinter.IsBusy) { return; }
            RefreshMap();
        }

		private void MIShowExternalMap_Click(object sender, EventArgs e)
		{
			ShowOutSideMap();
		}

		private void ShowOutSideMap()
		{
			if (mLonLat == null) { return; }
			// Coordinates above 360 are not opened.
			if (mLonLat.Latitude > 360 || mLonLat.Longitude > 360)
			{
				return;
			}

			// The en-US number format makes the coordinates use a decimal point, with five
			// decimals, whatever the user's culture is.
			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(
			String.Format(new System.Globalization.CultureInfo("en-US", false).NumberFormat, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl", mLonLat.Latitude, mLonLat.Longitude, mLonLat.ToString()));

			// UseShellExecute lets the system's default handler open the address; any failure to
			// start it is ignored.
			psi.UseShellExecute = true;
			try
			{
				System.Diagnostics.Process.Start(psi);
			}
			catch
			{ }
		}

		private void SaveCurrentCoords(object sender, LonLatEventArgs e)
		{
			// Stores a new LonLat built from the event coordinates rather than keeping the event's
			// object.
			mLonLat = new LonLat(e.LL);
		}

        /// <summary>
        /// обработчик кнопки открытия панели конфигурации цифровых карт
        /// </summary>
        private void BtnDigMapCfg_Click(object sender, EventArgs e)
        {
            // The panel is shown, owned by this form's owner, only when it is not already visible,
            // so repeated clicks do not open it twice.
            mDigLayerPanel.MinimizeBox = false;
            mDigLayerPanel.MaximizeBox = false;
            if (mDigLayerPanel.Visible == false)
            {
                mDigLayerPanel.Show(this.Owner);

            }
        }
	}
}
