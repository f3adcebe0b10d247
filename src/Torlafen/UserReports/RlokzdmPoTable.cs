/*
 * Shows an event report for one vehicle as a table next to a map, and can print or export the same
 * report once per series in a single batch run. SetContent fills the header and table from
 * ReportData and Params, then RefreshTableMap redraws the map layers for the selected series and
 * updates the buttons. Picking a series in the combo box sets mActSeriesItem, and that value
 * decides which day's route points InsertRouts draws. The batch buttons disable the controls, set
 * mWorkerMode and start BgdPrinter. DoWork dispatches on that mode, and RunWorkerCompleted resets
 * it, turns the controls back on and redraws the selected series. InitContent must run before any
 * map call, and ReportData must be set before SetContent.
 */
namespace Torlafen.UserReports
{
	#region using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using System.Collections.Generic;
	using XPTable.Models;
	using XPTable.Renderers;
	using DevComponents.DotNetBar;
	using Torlafen.Kernel;
	using Torlafen.Reports;
	using Torlafen.MapControl;
	using Torlafen.Maps;
	using static Torlafen.Maps.MInf;
	using Torlafen.CommonComp;
	using Torlafen.LangTools;
	using Torlafen.Plugins;

	#endregion

	public partial class RlokzdmPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		#region private fields
		/// <summary>
		/// Object types passed to MapShowVisibleObjects when the map is fitted to its content. The
		/// Show Routes and Show Points handlers add and remove Route and Break here, and each type
		/// is stored at most once.
		/// </summary>
		private List<MapObjType> mVisibleTypes = new List<MapObjType>(3);
		private System.ComponentModel.IContainer components;
		private RlokzdmPoParamsObj mParams;
		private RepHeader RlokzdmPoHead;
		private BrwsTableDs TableView;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private DevComponents.DotNetBar.PanelEx PanelMap;
		private RlokzdmPoDataSet mReportData;
		private MapCtrl MapCtrl1;
		/// <summary>
		/// True from ExpandedChanging until ExpandedChanged, so that PanelMap_SizeChanged skips the
		/// resizes the splitter causes.
		/// </summary>
		private bool mExpandableSplitterRefresh = false;
		private Bar ToolBar;
		private ButtonItem BItemPrev;
		private ComboBoxItem CBoxItemSeries;
		private ButtonItem BItemNext;
		private ButtonItem BItemCursor;
		private ButtonItem BItemZoomRect;
		private ButtonItem BItemShowAll;
		private ButtonItem BItemPrintAll;
		private ButtonItem BItemExcelAll;
		private ButtonItem BItemPdfAll;
		private ButtonItem BItemShowAreas;
		private ButtonItem BItemShowRouts;
		private ButtonItem BItemShowPoints;
		/// <summary>
		/// Found or created by name in InsertBreaks and InsertRouts. It stays null until the first
		/// draw, which is why ClearLayers and the show handlers check for null.
		/// </summary>
		private Layer mBreaksLayer;
		private Layer mRoutsLayer;
		private ButtonItem BItemCancelAll;
		private BackgroundWorker BgdPrinter;
		/// <summary>
		/// Set by a click handler before RunWorkerAsync and read by DoWork and ProgressChanged. It
		/// is set back to None when the worker completes.
		/// </summary>
		private EBgdWorkerMode mWorkerMode = EBgdWorkerMode.None;
		/// <summary>
		/// Returned by ImageSize and used by GetMapImg as the size of the bitmap it captures.
		/// </summary>
		private Size mDefMapSize = new Size(1122, 1358);

		/// <summary>
		/// Argument handed to the worker. The export handlers set FolderPath and the print handler
		/// sets PrinterSettings, so each mode reads only the field its own handler filled.
		/// </summary>
		private class BgdWorkerParams
		{
			public ReportElements ReportElements;
			public string FolderPath;
			public System.Drawing.Printing.PrinterSettings PrinterSettings;
		}

		private enum EBgdWorkerMode
		{
			ExportPdf,
			ExportExcel,
			Print,
			None
		}

		/// <summary>
		/// Combo box entry for one series. ToString gives the number, a period, three spaces and
		/// the local start date in yyyy-MM-dd form.
		/// </summary>
		private class SeriesItem
		{
			public int Series;
			public DateTime StartTime;

			public SeriesItem(int id, DateTime dt)
			{
				Series = id; StartTime = dt;
			}
			public override string ToString()
			{
				return string.Format("{0}.   {1}", Series,
					StartTime.ToLocalTime().ToString("yyyy-MM-dd"));
			}
		}

		private SuperTooltip Tooltips;
		/// <summary>
		/// Series currently selected, or null when none is. ShowLayers draws only when it is set,
		/// and ActSeriesInfo formats its local date.
		/// </summary>
		private SeriesItem mActSeriesItem;
		private ButtonItem BtnDigMapCfg;
		private DigitLayersPanel mDigLayerPanel;

		#endregion
		
		#region constructor
		/// <summary>
		/// Takes the header from the designer and turns every button off until data arrives. The
		/// points toggle starts checked.
		/// </summary>
		public RlokzdmPoTable()
		{
			InitializeComponent();
			this.Header = RlokzdmPoHead as IReportHeader;

			Localize();
			SetButtonImages();
			EnableButtons(false, false);
			BItemShowPoints.Checked = true;
		}

		/// <summary>
		/// Same setup as the parameterless constructor, but it passes the parent form and the
		/// MapTable content type to the base class.
		/// </summary>
		public RlokzdmPoTable(FBaseDockReport parent)
			: base(parent, ContentType.MapTable)
		{
			InitializeComponent();
			this.Header = RlokzdmPoHead as IReportHeader;

			Localize();
			SetButtonImages();
			EnableButtons(false, false);
			BItemShowPoints.Checked = true;
		}
		#endregion

		#region		public properties
		public RlokzdmPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RlokzdmPoParamsObj Params { get { return mParams; } set { mParams = value; } }

		public MapCtrl MapCtrl { get { return MapCtrl1; } set { MapCtrl1 = value; } }

		/// <summary>
		/// Hidden from the designer's property grid. The value is the fixed capture size, not the
		/// control's current size.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override Size ImageSize { get { return mDefMapSize; } }

		public string ActSeriesInfo
		{
			get
			{
				// Returns an empty string while no series is selected.
				if (mActSeriesItem != null)
				{
					return mActSeriesItem.StartTime.ToLocalTime().ToString("yyyy-MM-dd");
				}
				else
				{
					return "";
				}

			}
		}
		#endregion
		
		#region		protected methods
		/// <summary>
		/// MapCtrl1 is created in InitContent, not by the designer, so it is not in components. It
		/// is unsubscribed and disposed here on its own, whatever the value of disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (MapCtrl1 != null)
			{
				MapCtrl1.OnStartStopGenerate -= 
					new Torlafen.MapControl.StartStopDelegate(MapCtrl1_OnStartStopGenerate);
				MapCtrl1.Dispose();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}	

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.RlokzdmPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemPrev = new DevComponents.DotNetBar.ButtonItem();
            this.CBoxItemSeries = new DevComponents.DotNetBar.ComboBoxItem();
            this.BItemNext = new DevComponents.DotNetBar.ButtonItem();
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
            this.BgdPrinter = new System.ComponentModel.BackgroundWorker();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // RlokzdmPoHead
            // 
            this.RlokzdmPoHead.BackColor = System.Drawing.Color.White;
            this.RlokzdmPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RlokzdmPoHead.Location = new System.Drawing.Point(0, 0);
            this.RlokzdmPoHead.MainDescName = "Pojazd";
            this.RlokzdmPoHead.Name = "RlokzdmPoHead";
            this.RlokzdmPoHead.Size = new System.Drawing.Size(738, 79);
            this.RlokzdmPoHead.TabIndex = 5;
            // 
            // brwsTableDs1
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Left;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 105);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(374, 449);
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
            this.expandableSplitter1.Location = new System.Drawing.Point(374, 105);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 449);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 7;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanged);
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanging);
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(379, 105);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(359, 449);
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
            this.BItemPrev,
            this.CBoxItemSeries,
            this.BItemNext,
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
            this.ToolBar.Size = new System.Drawing.Size(738, 26);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.ToolBar.TabIndex = 9;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemPrev
            // 
            this.BItemPrev.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPrev.Name = "BItemPrev";
            this.BItemPrev.Text = "buttonItem1";
            this.BItemPrev.Visible = false;
            this.BItemPrev.Click += new System.EventHandler(this.BItemPrev_Click);
            // 
            // CBoxItemSeries
            // 
            this.CBoxItemSeries.ComboWidth = 150;
            this.CBoxItemSeries.DropDownHeight = 150;
            this.CBoxItemSeries.DropDownWidth = 151;
            this.CBoxItemSeries.Name = "CBoxItemSeries";
            this.CBoxItemSeries.Visible = false;
            this.CBoxItemSeries.SelectedIndexChanged += new System.EventHandler(this.CBoxItemSeries_SelectedIndexChanged);
            // 
            // BItemNext
            // 
            this.BItemNext.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemNext.Name = "BItemNext";
            this.BItemNext.Text = "buttonItem2";
            this.BItemNext.Visible = false;
            this.BItemNext.Click += new System.EventHandler(this.BItemNext_Click);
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
            this.Tooltips.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // BtnDigMapCfg
            // 
            this.BtnDigMapCfg.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BtnDigMapCfg.Name = "BtnDigMapCfg";
            this.BtnDigMapCfg.Text = "buttonItem1";
            this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
            // 
            // RlokzdmPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(738, 554);
            this.Controls.Add(this.PanelMap);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.RlokzdmPoHead);
            this.DoubleBuffered = true;
            this.Name = "RlokzdmPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds the columns, the plugin menu, the index names and, when the maps module is
		/// loaded, the map control, and then starts from an empty view.
		/// </summary>
		public override bool InitContent()
		{
			BrwsTable = TableView;
			// A taller header row leaves room for the localized column titles.
			TableView.ColumnModel.HeaderHeight = 32;
			Header = RlokzdmPoHead;
			AddColumn(new NumberColumn(LC.Localizer["UserReports.ColLp"], 33), "Lp", false);
			// № п/п.
			AddColumn(new TextColumn(LC.Localizer["UserReports.ColEventName"], 82), "EventName");
			// Название события.
			AddColumn(new UTCColumn(LC.Localizer["UserReports.ColEventStartTime"], 68), "EventStartTime").Alignment = 
				ColumnAlignment.Left;
			// Начало события.
			Column c = AddColumn(new TextColumn(LC.Localizer["UserReports.ColEventStartPoz"], 175), "EventStartPozHtml");
			c.Alignment = ColumnAlignment.Left;
			c.Renderer = new GTextRenderer(true, GTextWrapMode.Default);
			// Местоположение начала события.
			AddColumn(new TextColumn(LC.Localizer["UserReports.ColEventCoords"], 105), "EventCoords").Alignment = ColumnAlignment.Left;
			// Координаты начала события.
			AddColumn(new NumberColumn(LC.Localizer["UserReports.ColIdEvent"], 73), "IdEvent", "G"); 
			// Id сом.событий

			if (AGS.IsMapsModuleLoaded)
			{
				// The plugin entry is added only when maps are available. Its symbol is the one
				// GetParameters answers with a coordinate.
				AddItemMenu("FormClientAreasMap", true);
			}

			TableView.ContextMenuStrip = this.ContextPopMenu;

			// The second and third names match the Tag positions that GetParameters and
			// TableView_SelectionChanged read as longitude (index 1) and latitude (index 2). Keep
			// the two in step if either one changes.
			TableView.IndexNames.Add("idEvent");
			TableView.IndexNames.Add("LongitudeStart");
			TableView.IndexNames.Add("LatitudeStart");
			TableView.IndexNames.Add("EventStartTime");
			TableView.IndexNames.Add("EventStopTime");
			TableView.IndexNames.Add("EventName");

			ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();

			if (AGS.IsMapsModuleLoaded)
			{
				// The map exists only when the maps module is loaded. Otherwise MapCtrl1 stays
				// null, which PanelMap_SizeChanged and Dispose both check.
				MapCtrl1 = new MapCtrl();
				PanelMap.SuspendLayout();

				MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
				MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
				MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
				MapCtrl1.Location = new System.Drawing.Point(0, 0);
				MapCtrl1.Name = "MapCtrl1";
				MapCtrl1.Size = new System.Drawing.Size(256, 256);
				MapCtrl1.TabIndex = 1;
				MapCtrl1.MapZoomBkgColor = System.Drawing.Color.Transparent;
				MapCtrl1.MapZoomBorder = DevComponents.DotNetBar.eStyleBorderType.None;
				MapCtrl1.OnStartStopGenerate +=
					new Torlafen.MapControl.StartStopDelegate(MapCtrl1_OnStartStopGenerate);
				PanelMap.Controls.Add(this.MapCtrl1);
				PanelMap.ResumeLayout(false);
			}

			// The layer settings panel is tied to this map and this control's Name. BtnDigMapCfg
			// shows it.
			mDigLayerPanel = new DigitLayersPanel(MapCtrl1, this.Name);
			mDigLayerPanel.InitContent();

			// The settings button is shown only when AGS.ExternMDS is set.
			if (AGS.ExternMDS == null)
				BtnDigMapCfg.Visible = false;
			else
				BtnDigMapCfg.Visible = true;

			// Starts with an empty table and header and with every button off, including Cancel.
			ClearContent();
			this.InitBrwsTableColumnsHints();
			return true;
		}

		/// <summary>
		/// Called from both constructors. When LC.Localizer is null it does nothing, and the
		/// buttons keep no tooltips.
		/// </summary>
		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				Tooltips.SetSuperTooltip(BItemPrintAll, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemPrintAllTitle"], "",
						LC.Localizer["UserReports.BItemPrintAllHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemExcelAll, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemExcelAllTitle"], "",
						LC.Localizer["UserReports.BItemExcelAllHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemPdfAll, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfAllTitle"], "",
						LC.Localizer["UserReports.BItemPdfAllHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemPrev, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemPrevTitle"], "",
						LC.Localizer["UserReports.BItemPrevHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemNext, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemNextTitle"], "",
						LC.Localizer["UserReports.BItemNextHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemShowAll, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAllTitle"], "",
						LC.Localizer["UserReports.BItemShowAllHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemShowAreas, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAreasTitle"], "",
						LC.Localizer["UserReports.BItemShowAreasHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemShowPoints, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemShowPointsTitle"], "",
						LC.Localizer["UserReports.BItemShowPointsHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemShowRouts, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemShowRoutsTitle"], "",
						LC.Localizer["UserReports.BItemShowRoutsHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemCancelAll, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemCancelAllTitle"], "",
						LC.Localizer["UserReports.BItemCancelAllHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemCursor, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemCursorTitle"], "",
						LC.Localizer["UserReports.BItemCursorHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemZoomRect, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.BItemZoomRectTitle"], "",
						LC.Localizer["UserReports.BItemZoomRectHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(CBoxItemSeries, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.CBoxItemSeriesTitle"], "",
						LC.Localizer["UserReports.CBoxItemSeriesHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BtnDigMapCfg, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"], "",
						LC.Localizer["Maps.DigMapsCfgHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
			}
		}

        private void mMapFormTmp_Disposed(object sender, EventArgs e)
        {           

        }
        
		/// <summary>
		/// Empties the header and the rows inside one BeginUpdate/EndUpdate pair and turns all
		/// buttons off. It clears the objects in the map layers but keeps the layers, then repaints
		/// the map if there is one.
		/// </summary>
		public override void ClearContent()
		{
			RlokzdmPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();

			EnableButtons(false, false);
			ClearLayers();
			if (MapCtrl1 != null)
				MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// The cast throws InvalidCastException for any other parameter type. The UTC dates are
		/// shown in local time, and the rows come from mReportData, so ReportData must already be
		/// set.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			this.mParams = (RlokzdmPoParamsObj)param;
			RlokzdmPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RlokzdmPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RlokzdmPoHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			// Draws the map and sets the button states after the rows are loaded, because the
			// button state depends on how many rows there are.
			RefreshTableMap();
			SetReportTitle();
		}

		#region Plugins

		/// <summary>
		/// For the area map plugin with exactly one selected row, returns that row's coordinate.
		/// Rows whose latitude or longitude is DBNull, and every other symbol, go to the base
		/// class.
		/// </summary>
		public override object GetParameters(string symbol, Row[] rows)
		{
			if (symbol == "FormClientAreasMap" && rows.Length == 1 && rows[0].Tag != null)
			{
				System.Collections.IList vals = (System.Collections.IList)rows[0].Tag;
				if (vals[1] == DBNull.Value || vals[2] == DBNull.Value)
					return base.GetParameters(symbol, rows);
				LonLat lt = new LonLat();
				lt.Latitude = (double)vals[2];
				lt.Longitude = (double)vals[1];
				return lt;
			}
			else
				return base.GetParameters(symbol, rows);
		}
		#endregion

		/// <summary>
		/// Clearing first keeps objects from the previous series from being drawn twice.
		/// </summary>
		private void RefreshMap()
		{
			ClearLayers();
			ShowLayers();
		}

		/// <summary>
		/// Draws the selected series' day (its routes and stops) as RdPoTable does for its days, or
		/// centres the map on the default point when there is nothing to draw.
		/// </summary>
		private void ShowLayers()
		{
			if (mActSeriesItem != null && mReportData.ResultTable.Rows.Count > 0)
			{
				InsertRouts(mActSeriesItem, BItemShowRouts.Checked);
				InsertBreaks(BItemShowPoints.Checked);
				// Fits the view to the object types that are toggled on.
				MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
			}
			else
			{
				MapCtrl1.MapShowMidPoint(new LonLat(20, 52), 6);
			}
		}

		/// <summary>
		/// Only the objects are removed. The layers stay in LayersLst, so InsertRouts and
		/// InsertBreaks find them again by name.
		/// </summary>
		private void ClearLayers()
		{
			if (mBreaksLayer != null)
				mBreaksLayer.Clear();
			if (mRoutsLayer != null)
				mRoutsLayer.Clear();
		}

		/// <summary>
		/// Groups route rows into Route objects by runs of IdEvent. A new Route starts whenever
		/// IdEvent differs from the previous kept row, so the IdEvent sequence 5,5,7,5 gives three
		/// routes: 5, 7 and 5 again. The visible flag applies only when the layer is first created.
		/// After that, BItemShowRouts_Click sets LayerVisible.
		/// </summary>
		private void InsertRouts(SeriesItem si, bool visible)
		{
			mRoutsLayer = MapCtrl1.LayersLst.FindLayer("Routs");
			if (mRoutsLayer == null)
			{
				mRoutsLayer = new Layer();
				mRoutsLayer.LayerName = "Routs";
				mRoutsLayer.LayerDesc = "Routs";
				mRoutsLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mRoutsLayer);
			}

			int lastId = -1;
			Route tr = null;
			foreach (DataRow rp in mReportData.RouteTable.Rows)
			{
				// Only route points on the same calendar day as the selected series are kept. Both
				// times are compared as local dates.
				if (si.StartTime.ToLocalTime().Date != ((DateTime)rp["time"]).ToLocalTime().Date)
					continue;

				// lastId starts at -1, so the first kept row always opens a Route, and tr is set
				// before any AddPoint.
				if (lastId != (int)rp["IdEvent"])
				{
					tr = new Route();
					tr.Number = (int)rp["IdEvent"];
					lastId = tr.Number;
                    tr.DescVisible = false;
					tr.Visible = true;
					tr.Color = Color.Red;
					tr.ColorFrame = Color.FromArgb(160, tr.Color);
					tr.FrameVisible = false;
					tr.ClearPts();
					mRoutsLayer.Add(tr);
				}

				PointInfo pi = new PointInfo();
				pi.EvtTime = ((DateTime)rp["time"]).ToLocalTime();
				pi.Latitude = (double)rp["latitude"];
				pi.Longitude = (double)rp["longitude"];
				// A point whose latitude or longitude is 350 or more is dropped, but its Route is
				// still added, possibly with fewer points.
				if (pi.Latitude < 350 && pi.Longitude < 350)
				{
					tr.AddPoint(pi);
				}
			}
			mRoutsLayer.SetInfoFrames(false, false, false);
		}

		/// <summary>
		/// Adds one blue marker per result row that has all five fields set. The marker is labelled
		/// and numbered by Lp, and its description holds stopTime minus startTime as a TimeSpan,
		/// for example 01:30:00 for a 90-minute stop.
		/// </summary>
		private void InsertBreaks(bool visible)
		{
			mBreaksLayer = MapCtrl1.LayersLst.FindLayer("Breaks");
			if (mBreaksLayer == null)
			{
				mBreaksLayer = new Layer();
				mBreaksLayer.LayerName = "Breaks";
				mBreaksLayer.LayerDesc = "Breaks";
				mBreaksLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mBreaksLayer);
			}

			// dodawanie nowych zaznaczonych postojow
			foreach (DataRow dr in mReportData.ResultTable.Rows)
			{
				if (dr["LatitudeStart"].Equals(DBNull.Value) ||
					dr["LongitudeStart"].Equals(DBNull.Value) ||
					dr["EventStartTime"].Equals(DBNull.Value) ||
					(dr["EventStopTime"].Equals(DBNull.Value)) ||
					dr["Lp"].Equals(DBNull.Value)
					)
					continue;
				Points br = new Points();
                br.DescVisible = true;
				br.Visible = true;
				br.CarDesc = ((int)dr["Lp"]).ToString();
                br.Number = (int)dr["Lp"];
                br.CarRefNr=".";
                DateTime startTime = (DateTime)dr["EventStartTime"];
                DateTime stopTime = (DateTime)dr["EventStopTime"];
                br.Name = LC.Localizer["StdReports.Layover"] + startTime.ToLocalTime().ToString(" yy-MM-dd HH:mm:ss");
                br.Desc = string.Format("czas postoju: {0}", stopTime - startTime);
				br.Color = Color.Blue;
				br.ColorFrame = Color.FromArgb(160, br.Color);
				br.ClearPts();
				br.FrameRenderer = new BreakFrameRenderer(br);
				//Kolejnosc dodawania punktow jest wazna dla prawidlowego wyswietlania informacji
				PointInfo pi = new PointInfo();
				pi.Latitude = (double)dr["LatitudeStart"];
				pi.Longitude = (double)dr["LongitudeStart"];
				// A marker with an out-of-range coordinate is still added, just without a point.
				if (pi.Latitude < 350 && pi.Longitude < 350)
				{
					br.AddPoint(pi);
				}
				// Skips any marker the layer already holds, so calling this again without clearing
				// does not duplicate markers.
				if (!mBreaksLayer.FindMapObject(br))
				{
					mBreaksLayer.Add(br);
				}
			}
			mBreaksLayer.SetInfoFrames(true, false, true);
		}

		/// <summary>
		/// Leaves the vehicle part empty while mParams is null, as happens when InitContent runs
		/// before SetContent.
		/// </summary>
		private void SetReportTitle()
		{
			ReportTitle = string.Format("{0} {1}", LC.Localizer["UserReports.RLOKZDM_PO_Label"], 
				mParams == null ? "" : mParams.VehicleName);
		}
		#endregion

		#region GetRandomColor
		private Color GetRandomColor(int seed)
		{
			Random random = new Random(seed);
			int r = random.Next(0, 255);
			int g = random.Next(0, 255);
			int b = random.Next(0, 255);

			// try to avoid too bright colors
			if (r + g + b > 500)
			{
				int i = random.Next(1, 3);
				if (i == 1) r = 0;
				if (i == 2) g = 0;
				if (i == 3) b = 0;
			}
			return System.Drawing.Color.FromArgb(r, g, b);
		}
		#endregion

		#region		private memebers & handlers

		/// <summary>
		/// Replaces the placeholder images the designer sets with the real icons.
		/// </summary>
		private void SetButtonImages()
		{
			BItemCursor.Image = Torlafen.ResData.Properties.Resources.DefaultCursor16;
			BItemZoomRect.Image = Torlafen.ResData.Properties.Resources.AreaSelect16;
			BItemPrev.Image = Torlafen.ResData.Properties.Resources.ArrowLeftGreen16;
			BItemNext.Image = Torlafen.ResData.Properties.Resources.ArrowRightGreen16;
			BItemShowAll.Image = Torlafen.ResData.Properties.Resources.Zoom16;
			BItemShowAreas.Image = Torlafen.ResData.Properties.Resources.ObjectSelect16;
			BItemShowRouts.Image = Torlafen.ResData.Properties.Resources.RoadSelect16;
			BItemShowPoints.Image = Torlafen.ResData.Properties.Resources.PointSelect16;
			BItemPrintAll.Image = Torlafen.ResData.Properties.Resources.Printer16;
			BItemPdfAll.Image = Torlafen.ResData.Properties.Resources.Exportpdf16;
            BItemExcelAll.Image = Torlafen.ResData.Properties.Resources.ExcelExport16;
			BItemCancelAll.Image = Torlafen.ResData.Properties.Resources.Cancel16;
            BtnDigMapCfg.Image = Torlafen.ResData.Properties.Resources.DigitalMap16;
		}

        /// <summary>
        /// Passes the map's generation start and stop on to the parent form.
        /// </summary>
        private void MapCtrl1_OnStartStopGenerate(bool isStart)
        {
            ParentReportForm.RefreshFromChild(isStart);
        }
		
		/// <summary>
		/// Ctrl+A selects every row in the table.
		/// </summary>
		private void TableView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
				BrwsTable.SelectAllRows();
		}

		private void PanelMap_SizeChanged(object sender, EventArgs e)
		{
			// A resize caused by the splitter expanding or collapsing is skipped here.
			// ExpandedChanged refreshes the map once after the change is done. The panel is laid
			// out before InitContent makes the map (as in RdtpPoTable).
			if (AGS.IsMapsModuleLoaded && MapCtrl1 != null && !mExpandableSplitterRefresh)
				MapCtrl1.RefreshMapView();
		}

		/// <summary>
		/// The map is refreshed only after expanding. The flag is cleared either way, so later
		/// resizes refresh the map again.
		/// </summary>
		private void expandableSplitter1_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
		{
			if (AGS.IsMapsModuleLoaded && expandableSplitter1.Expanded)
				MapCtrl1.RefreshMapView();

			mExpandableSplitterRefresh = false;
		}

		private void expandableSplitter1_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
		{
			mExpandableSplitterRefresh = true;
		}

		private void GetSeries(DataTable dataTable)
		{
			CBoxItemSeries.Items.Clear();
			int lastId = -1;
			foreach (DataRow r in dataTable.Rows)
			{
				int id = (int)r["Series"];
				if (id != lastId)
				{
					DateTime dt = ((DateTime)r["StartTime"]);
					CBoxItemSeries.Items.Add(new SeriesItem(id, dt));
					lastId = id;
				}
			}
			if (CBoxItemSeries.Items.Count > 0)
				CBoxItemSeries.SelectedIndex = 0;
		}

		/// <summary>
		/// Changing SelectedIndex raises SelectedIndexChanged, which redraws the map. At index 0
		/// nothing happens.
		/// </summary>
		private void BItemPrev_Click(object sender, EventArgs e)
		{
			if (CBoxItemSeries.SelectedIndex > 0)
				CBoxItemSeries.SelectedIndex = CBoxItemSeries.SelectedIndex - 1;
		}

		/// <summary>
		/// Stops at the last item. With 4 items, index 3 is the end.
		/// </summary>
		private void BItemNext_Click(object sender, EventArgs e)
		{
			if (CBoxItemSeries.SelectedIndex < this.CBoxItemSeries.Items.Count - 1)
				CBoxItemSeries.SelectedIndex = CBoxItemSeries.SelectedIndex + 1;
		}

		/// <summary>
		/// Prints every series as its own job. The dialog defaults to portrait, and nothing starts
		/// when the dialog is cancelled or the settings are not valid.
		/// </summary>
		private void BItemPrintAll_Click(object sender, EventArgs e)
		{
			ReportElements re = ParentReportForm.GetActiveRepData(this);

			// create printer settings
			PrintDialog pd = new PrintDialog();
			pd.PrinterSettings.DefaultPageSettings.Landscape = false;
			pd.UseEXDialog = true;

			if (pd.ShowDialog() == DialogResult.OK)
			{
				if (!pd.PrinterSettings.IsValid)
				{
					TorlafenMessageBox.Show(string.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
					return;
				}

				BgdWorkerParams bgdParams = new BgdWorkerParams();
				bgdParams.PrinterSettings = pd.PrinterSettings;
				bgdParams.ReportElements = re;

                // Everything except Cancel is turned off for the whole run. mWorkerMode must be
                // set before RunWorkerAsync because DoWork reads it.
                ParentReportForm.EnableButtons(false);
				EnableButtons(false, true);
                MapCtrl1.Enabled = false;
				mWorkerMode = EBgdWorkerMode.Print;

                ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(bgdParams);
			}
		}

		/// <summary>
		/// Returns at once when the parent form has no active report data. The folder dialog is
		/// disposed whether or not the user confirms.
		/// </summary>
		private void BItemExcelAll_Click(object sender, EventArgs e)
		{
			ReportElements re = ParentReportForm.GetActiveRepData(this);

			if (re == null)
				return;

			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.RootFolder = Environment.SpecialFolder.MyComputer;
			fbd.Description = LC.Localizer["UserReports.FolderDialogDesc"];

			if (fbd.ShowDialog() == DialogResult.OK)
			{
				BgdWorkerParams bgdParams = new BgdWorkerParams();
				bgdParams.FolderPath = fbd.SelectedPath;
				bgdParams.ReportElements = re;

				ParentReportForm.EnableButtons(false);
				EnableButtons(false, true);
                MapCtrl1.Enabled = false;
				mWorkerMode = EBgdWorkerMode.ExportExcel;
				ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(bgdParams);
			}
			fbd.Dispose(); fbd = null;
		}

		/// <summary>
		/// Same flow as the Excel export, but in PDF mode.
		/// </summary>
		private void BItemPdfAll_Click(object sender, EventArgs e)
		{
			ReportElements re = ParentReportForm.GetActiveRepData(this);
			if (re == null)
				return;
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.RootFolder = Environment.SpecialFolder.MyComputer;
			fbd.Description = LC.Localizer["UserReports.FolderDialogDesc"];
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				BgdWorkerParams bgdParams = new BgdWorkerParams();
				bgdParams.FolderPath = fbd.SelectedPath;
				bgdParams.ReportElements = re;

				ParentReportForm.EnableButtons(false);
				EnableButtons(false, true);
                MapCtrl1.Enabled = false;
				mWorkerMode = EBgdWorkerMode.ExportPdf;
				ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(bgdParams);
			}
            fbd.Dispose(); fbd = null;
        }
        #region Controls images on choosen size
        /// <summary>
        /// Returns a new bitmap of ImageSize with this.Image drawn at its top-left corner. Each
        /// call makes a fresh image for the exporter or printer.
        /// </summary>
        private Image GetMapImg()
        {
            Bitmap bmp = new Bitmap(this.ImageSize.Width, this.ImageSize.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.DrawImage(this.Image, new Point(0, 0));
            return bmp;
        }
        #endregion

		private void CBoxItemSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any non-SeriesItem selection, or none at all, clears the whole view.
			mActSeriesItem = this.CBoxItemSeries.SelectedItem as SeriesItem;
			if (mActSeriesItem == null)
			{
				ClearContent();
				return;
			}
			RefreshTableMap();
		}

		/// <summary>
		/// Redraws the map, then sets the buttons. Prev and Next are set after EnableButtons so
		/// that they follow the selected position: with 4 items at index 3, Prev is on and Next is
		/// off. With no items, both are off.
		/// </summary>
		private void RefreshTableMap()
		{
			RefreshMap();

			EnableButtons(mReportData.ResultTable.Rows.Count > 0, false);
			BItemPrev.Enabled = CBoxItemSeries.SelectedIndex > 0;
			BItemNext.Enabled = CBoxItemSeries.SelectedIndex < this.CBoxItemSeries.Items.Count - 1;
		}

		private void BItemCursor_Click(object sender, EventArgs e)
		{
			// Dragging the mouse moves the map.
			MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Map;
		}

		private void BItemZoomRect_Click(object sender, EventArgs e)
		{
			// Dragging the mouse draws a rectangle to zoom into.
			MapCtrl1.MapMoveMode = MapCtrl.EMoveMouseMapMode.Zoom;
		}

		private void BItemShowAll_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
		}

		private void BItemShowAreas_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reads Checked as the state after the click. When the layer does not exist yet, only the
		/// type list changes, and InsertRouts later creates the layer from Checked.
		/// </summary>
		private void BItemShowRoutes_Click(object sender, EventArgs e)
		{
			if (BItemShowRouts.Checked)
			{
				if (!mVisibleTypes.Contains(MapObjType.Route))
					mVisibleTypes.Add(MapObjType.Route);
            }
            else
            {
            if (mVisibleTypes.Contains(MapObjType.Route))
					mVisibleTypes.Remove(MapObjType.Route);
			}

			if (mRoutsLayer != null)
				mRoutsLayer.LayerVisible = BItemShowRouts.Checked;

            MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// Same as the routes toggle, for the Break type and the breaks layer.
		/// </summary>
		private void BItemShowPoints_Click(object sender, EventArgs e)
		{
			if (BItemShowPoints.Checked)
			{
				if (!mVisibleTypes.Contains(MapObjType.Break))
					mVisibleTypes.Add(MapObjType.Break);
			}
			else
			{
				if (mVisibleTypes.Contains(MapObjType.Break))
					mVisibleTypes.Remove(MapObjType.Break);
			}

			if (mBreaksLayer != null)
				mBreaksLayer.LayerVisible = BItemShowPoints.Checked;

            MapCtrl1.MapRefresh();
		}

		private void CheckMapButtons()
		{
			BItemShowRouts.Checked = mVisibleTypes.Contains(MapObjType.Route);
			BItemShowPoints.Checked = mVisibleTypes.Contains(MapObjType.Break);
		}

		/// <summary>
		/// Cancel is set apart from the rest, so a batch run can keep only Cancel active.
		/// </summary>
		private void EnableButtons(bool enable, bool cancelEnable)
		{
			BItemShowRouts.Enabled = enable;
			BItemShowPoints.Enabled = enable;

			CBoxItemSeries.Enabled = enable;
			BItemPrev.Enabled = enable;
			BItemNext.Enabled = enable;
			BItemCursor.Enabled = enable;
			BItemZoomRect.Enabled = enable;
			BItemShowAll.Enabled = enable;
			BItemPrintAll.Enabled = enable;
			BItemExcelAll.Enabled = enable;
			BItemPdfAll.Enabled = enable;
			BItemCancelAll.Enabled = cancelEnable;
		}

		/// <summary>
		/// Asks for confirmation only while a run is busy. CancelAsync only raises
		/// CancellationPending, which the loops check between steps, so the file or print job in
		/// progress is finished.
		/// </summary>
		private void BItemCancelAll_Click(object sender, EventArgs e)
		{
			if (BgdPrinter.IsBusy)
			{
				DialogResult result = TorlafenMessageBox.Show(LC.Localizer["UserReports.CancelAll"], LC.Localizer["Messages.Question"],
					MessageBoxButtons.YesNo, MessageBoxIconA.Question);
				if (result == DialogResult.Yes)
				{
					BgdPrinter.CancelAsync();
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread. An exception thrown here reaches RunWorkerCompleted as
		/// e.Error.
		/// </summary>
		private void BgdPrinter_DoWork(object sender, DoWorkEventArgs e)
		{
			BgdWorkerParams bgdParams = (BgdWorkerParams)e.Argument;
			switch (mWorkerMode)
			{
				case EBgdWorkerMode.ExportExcel:
					ExportExcel(bgdParams.ReportElements, bgdParams.FolderPath);
					break;
				case EBgdWorkerMode.ExportPdf:
                    ExportPdf(bgdParams.ReportElements, bgdParams.FolderPath);
					break;
				case EBgdWorkerMode.Print:
					PrintReports(bgdParams.ReportElements, bgdParams.PrinterSettings);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs on the UI thread. It passes the series number and the combo box item count as the
		/// first two arguments of the localized format.
		/// </summary>
		private void BgdPrinter_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			SeriesItem si = e.UserState as SeriesItem;
			if (si == null)
				return;
			if (mWorkerMode == EBgdWorkerMode.ExportExcel || mWorkerMode == EBgdWorkerMode.ExportPdf)
			{
				ParentReportForm.ReportStatusText = string.Format(LC.Localizer["UserReports.StatusExportFormat"], si.Series, CBoxItemSeries.Items.Count);
			}
			else if (mWorkerMode == EBgdWorkerMode.Print)
			{
				ParentReportForm.ReportStatusText = string.Format(LC.Localizer["UserReports.StatusPrintFormat"], si.Series, CBoxItemSeries.Items.Count);
			}
			else
			{
				ParentReportForm.ReportStatusText = LC.Localizer["Common.Ready"];
			}
		}

		/// <summary>
		/// Sets the status to empty on cancel, to the error message on failure, or to the ready
		/// text. It then turns the controls back on and redraws the selected series, because the
		/// batch leaves the last series' layers on the map.
		/// </summary>
		private void BgdPrinter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
				ParentReportForm.ReportStatusText = "";
			else if (e.Error != null)
				ParentReportForm.ReportStatusText = e.Error.Message;
			else
				ParentReportForm.ReportStatusText = LC.Localizer["Common.Ready"];
			ParentReportForm.RefreshFromChild(false);
			mWorkerMode = EBgdWorkerMode.None;

			EnableButtons(true, false);

			ParentReportForm.EnableButtons(true);
			MapCtrl1.Enabled = true;

			RefreshTableMap();
		}

		/// <summary>
		/// Writes one PDF per series, named folder\Symbol_{yyyyMMddHHmmss generation stamp}_{series
		/// local date}.pdf. Each file holds the whole result table; only the header date and the
		/// map image change between files.
		/// </summary>
		private void ExportPdf(ReportElements re, string selectedPath)
		{
			string fileName = selectedPath;
			RepViewHeader vHead =
				new RepViewHeader(re, String.Format("{0} {1}", LC.Localizer["StdReports.Vehicle__"], mParams.VehicleName));
			ExportByMSRepView expByMSRepView = new ExportByMSRepView();

			// The first parameter line is saved once, so each file's header gets a single date
			// prefix instead of piling them up.
			string line = vHead.RepParamsLine1;

			foreach (object o in CBoxItemSeries.Items)
			{
				if (BgdPrinter.CancellationPending)
					return;
				SeriesItem si = (SeriesItem)o;
				BgdPrinter.ReportProgress(1, si);

				fileName = string.Format(@"{0}\{1}_{2}_{3}.pdf", selectedPath, mReportData.Symbol,
					mReportData.GenerationDate.ToString("yyyyMMddHHmmss"), si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"));

				if (BgdPrinter.CancellationPending)
					return;

				// Invoke blocks the worker until the UI thread has rebuilt the layers, so the
				// captured map image shows this series.
				Invoke((MethodInvoker)delegate { ClearLayers(); InsertBreaks(true); InsertRouts(si, true); });

				if (BgdPrinter.CancellationPending)
					return;

				vHead.RepParamsLine1 = string.Format("{2}: {1} - {0}", line, 
					si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"), LC.Localizer["UserReports.HeadLabelDate"]);
				expByMSRepView.Export(mReportData.ResultTable, ExportType.PDF, fileName, vHead, GetMapImg());
			}
		}

		/// <summary>
		/// Works like ExportPdf, but writes .xls files through ExportType.Excel.
		/// </summary>
		private void ExportExcel(ReportElements re, string selectedPath)
		{
			string fileName = selectedPath;
			RepViewHeader vHead =
				new RepViewHeader(re, String.Format("{0} {1}", LC.Localizer["StdReports.Vehicle__"], mParams.VehicleName));
			ExportByMSRepView expByMSRepView = new ExportByMSRepView();

			string line = vHead.RepParamsLine1;

			// This runs on the worker thread but reads the combo box items. It relies on the UI
			// staying disabled while the run lasts, which the click handlers ensure. The map
			// layers are rebuilt on the UI thread, which paints them.
			foreach (object o in CBoxItemSeries.Items)
			{
				if (BgdPrinter.CancellationPending)
					return;
				SeriesItem si = (SeriesItem)o;
				BgdPrinter.ReportProgress(1, si);

				fileName = string.Format(@"{0}\{1}_{2}_{3}.xls", selectedPath, mReportData.Symbol,
					mReportData.GenerationDate.ToString("yyyyMMddHHmmss"), si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"));

				if (BgdPrinter.CancellationPending)
					return;

				Invoke((MethodInvoker)delegate { ClearLayers(); InsertBreaks(true); InsertRouts(si, true); });

				if (BgdPrinter.CancellationPending)
					return;

				vHead.RepParamsLine1 = string.Format("{2}: {1} - {0}", line, 
					si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"), LC.Localizer["UserReports.HeadLabelDate"]);
				expByMSRepView.Export(mReportData.ResultTable, ExportType.Excel, fileName, vHead, GetMapImg());
			}
		}

		/// <summary>
		/// Sends one print job per series to the chosen printer. The header and map are built per
		/// series, as in the exports.
		/// </summary>
		private void PrintReports(ReportElements re, System.Drawing.Printing.PrinterSettings printerSettings)
		{
			RepViewHeader vHead =
				new RepViewHeader(re, String.Format("{0} {1}", LC.Localizer["StdReports.Vehicle__"], mParams.VehicleName));
			PrintByMSRepView printByMSRepView = new PrintByMSRepView();

			string line = vHead.RepParamsLine1;

			foreach (object o in CBoxItemSeries.Items)
			{
				if (BgdPrinter.CancellationPending)
					return;
				SeriesItem si = (SeriesItem)o;
				BgdPrinter.ReportProgress(1, si);

				if (BgdPrinter.CancellationPending)
					return;

				Invoke((MethodInvoker)delegate { ClearLayers(); InsertBreaks(true); InsertRouts(si, true); });

				if (BgdPrinter.CancellationPending)
					return;

				vHead.RepParamsLine1 = string.Format("{2}: {1} - {0}", line, 
					si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"), LC.Localizer["UserReports.HeadLabelDate"]);
				printByMSRepView.Print(mReportData.ResultTable, vHead, GetMapImg(), printerSettings);
			}
		}

		/// <summary>
		/// When exactly one row is selected and it has both coordinates, centres the map on it at
		/// zoom 13. With several rows selected, the map is left as it is.
		/// </summary>
		private void TableView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			Row[] rows = BrwsTable.SelectedItems;
			if (rows.Length == 1 && rows[0].Tag != null)
			{
				System.Collections.IList vals = (System.Collections.IList)rows[0].Tag;
				if (vals[1] == DBNull.Value || vals[2] == DBNull.Value)
					return;
				LonLat lt = new LonLat();
				lt.Longitude = (double)vals[1];
				lt.Latitude = (double)vals[2];
				MapCtrl1.MapShowMidPoint(lt, 13);
			}
		}

		/// <summary>
		/// Shows the layer settings panel, owned by this control's Owner, only when it is hidden.
		/// The minimize and maximize boxes are turned off first.
		/// </summary>
		private void BtnDigMapCfg_Click(object sender, EventArgs e)
		{
			mDigLayerPanel.MinimizeBox = false;
			mDigLayerPanel.MaximizeBox = false;
			if (!mDigLayerPanel.Visible)	
				mDigLayerPanel.Show(this.Owner);
		}
        #endregion
	}
}
