/*
 * Shows the RDTP_PO report for one vehicle and one series at a time: a table of routes above a map
 * of their GPS tracks and start and stop markers. SetContent fills the vehicle combo from
 * ResultTableTmp. Choosing a vehicle fills the series combo, and choosing a series starts BgdData.
 * That worker copies the series into ResultTable on a background thread and adds position texts,
 * area names and GPS points. On completion the table rows and map layers are rebuilt. Print and
 * export run on BgdPrinter, overwrite ResultTable and the layers for every vehicle and series in
 * turn, and then reload the selected series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.MapControl;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.GpsReports;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.ResData;
using Torlafen.Utils;
using static Torlafen.Maps.MInf;
using FentaTo;
using Torlafen.DataTypes;
using FentaTo.Log;
using Torlafen.Maps;
using Res = Torlafen.ResData.Properties.Resources;

namespace Torlafen.UserReports
{
	/// <summary>
	/// mReportData must be set before SetContent is called, because SetContent, the combo handlers
	/// and the background loops all read its ResultTableTmp without a null check.
	/// </summary>
	public class RdtpPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// The argument for both background workers. Exports fill FolderPath, printing fills
		/// PrinterSettings, and the data load passes an empty instance.
		/// </summary>
		private class BgdWorkerParams
		{
            public ReportElements ReportElements;
			public string FolderPath;
			public PrinterSettings PrinterSettings;
		}
		/// <summary>
		/// Tells BgdPrinter_DoWork which loop to run and BgdPrinter_ProgressChanged which status
		/// text to show. It is set on the UI thread just before RunWorkerAsync, and it goes back to
		/// None when the worker completes.
		/// </summary>
		private enum EBgdWorkerMode
		{
			ExportPdf,
			ExportPdfCar,
			ExportExcel,
			ExportExcelCar,
			Print,
			None, //brak aktywnosci
		}
		/// <summary>
		/// Object types that MapShowVisibleObjects zooms to. InitContent adds POINTS and ROUTE, and
		/// the show-route and show-point buttons add or remove them.
		/// </summary>
		private List<MapObjType> mVisibleTypes = new List<MapObjType>(3);
		private EBgdWorkerMode mWorkerMode = EBgdWorkerMode.None;
		/// <summary>
		/// ImageSize returns this size, and GetMapImg uses it for the bitmap that goes into printed
		/// and exported reports.
		/// </summary>
		private Size mDefMapSize = new Size(1624, 944);
		private RdtpPoParamsObj mParams;

        private System.ComponentModel.IContainer components;
        private Torlafen.Reports.RepHeader RdtpPoHead;

		private BrwsTableDs TableView;
		private ExpandableSplitter expandableSplitter1;

		private MapControl.MapCtrl MapCtrl1;
		private PanelEx PanelMap;
        private RdtpPoDataSet mReportData;
        /// <summary>
        /// Position of the Note column among the table columns. InitContent sets it, and
        /// AfterMenuClik uses it to write a new note into the visible cell.
        /// </summary>
        int mNoteColumnNr;
		/// <summary>
		/// True from the splitter's ExpandedChanging until its ExpandedChanged, while the map panel
		/// is being resized by the splitter.
		/// </summary>
		private bool mExpandableSplitterRefresh = false;
		/// <summary>
		/// Last map cursor position. SaveCurrentCoords updates it on mouse move, and ShowOutSideMap
		/// reads it. The starting value gives the context menu a position before the mouse has
		/// moved over the map.
		/// </summary>
		private LonLat mLonLat = new LonLat(21.0, 51.0);
		/// <summary>
		/// Grey is used for routes and break markers that are not selected. HighlightRoute marks
		/// the selected route and its start and stop markers.
		/// </summary>
		private Color OtherRoutes = Color.FromArgb(96, 96, 96);
		private Color HighlightRoute = Color.Blue;

        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemPrev;
        private DevComponents.DotNetBar.ComboBoxItem CBoxItemSeries;
        private DevComponents.DotNetBar.ButtonItem BItemNext;
        private DevComponents.DotNetBar.ButtonItem BItemCursor;
        private DevComponents.DotNetBar.ButtonItem BItemZoomRect;
        private DevComponents.DotNetBar.ButtonItem BItemShowAll;
        private DevComponents.DotNetBar.ButtonItem BItemPrintAll;
        private DevComponents.DotNetBar.ButtonItem BItemExcelAll;
        private DevComponents.DotNetBar.ButtonItem BItemPdfAll;
        private DevComponents.DotNetBar.ButtonItem BItemShowAreas;
        private DevComponents.DotNetBar.ButtonItem BItemShowRouts;
        private DevComponents.DotNetBar.ButtonItem BItemShowPoints;
        private DevComponents.DotNetBar.ButtonItem BtnDigMapCfg;
        private DevComponents.DotNetBar.ButtonItem BItemCancelAll;
        private DevComponents.DotNetBar.ComboBoxItem CBoxCars;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private System.Windows.Forms.ContextMenuStrip ContextMenuMap;
        private System.Windows.Forms.ToolStripMenuItem MIShowExternalMap;


		/// <summary>
		/// Runs the same setup as the other constructor but passes no parent form or content type
		/// to the base class.
		/// </summary>
		public RdtpPoTable()
		{
			InitializeComponent();
			MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
			Header = RdtpPoHead;
			Localize();
			SetButtonImages();
			// Every toolbar item starts disabled, including Cancel, until SetContent finds data.
			EnableButtons(false,false);
		}

		public RdtpPoTable(FBaseDockReport parent)
			:base(parent, ContentType.RDTP_PO)
		{
			InitializeComponent();
			MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
			Header = RdtpPoHead;
			Localize();
			SetButtonImages();
            EnableButtons(false, false);
		}

		public RdtpPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RdtpPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		public MapControl.MapCtrl MapCtrl
		{
            get { return MapCtrl1; }
            set { MapCtrl1 = value; }
		}
        [Browsable(false)]
		public override Size ImageSize
		{
			get { return mDefMapSize; }
		}

		/// <summary>
		/// Local date of the selected series as year-month-day, or an empty string when no series
		/// is selected.
		/// </summary>
		public string ActSeriesInfo
		{
			get
			{
				if (mActSeriesItem != null)
					return (mActSeriesItem).StartTime.ToLocalTime().ToString("yyyy-MM-dd");
				else
					return "";
			}
		}

		/// <summary>
		/// Vehicle name of the selected series, or an empty string when no series is selected.
		/// </summary>
		public string ActCar
		{
			get
			{
				if (mActSeriesItem != null)
					return (mActSeriesItem).MOName;
				else
					return "";
			}
		}

        protected override void Dispose(bool disposing)
        {
            // The generate event handler is removed and the map is disposed even when disposing is
            // false.
            if (MapCtrl1 != null)
            {
                MapCtrl1.OnStartStopGenerate -= MapCtrl1_OnStartStopGenerate;
                MapCtrl1.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.RdtpPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.MapCtrl1 = new Torlafen.MapControl.MapCtrl();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.CBoxCars = new DevComponents.DotNetBar.ComboBoxItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.BItemPrev = new DevComponents.DotNetBar.ButtonItem();
            this.CBoxItemSeries = new DevComponents.DotNetBar.ComboBoxItem();
            this.BItemNext = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPrintAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExcelAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExcelAll_CarDay = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExcelAll_Car = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdfAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdfAll_CarDay = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdfAll_Car = new DevComponents.DotNetBar.ButtonItem();
            this.BItemCancelAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemCursor = new DevComponents.DotNetBar.ButtonItem();
            this.BItemZoomRect = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowAll = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowAreas = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowRouts = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            this.BgdPrinter = new System.ComponentModel.BackgroundWorker();
            this.BgdData = new System.ComponentModel.BackgroundWorker();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.ContextMenuMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIShowExternalMap = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.PanelMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.ContextMenuMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // RdtpPoHead
            // 
            this.RdtpPoHead.BackColor = System.Drawing.Color.White;
            this.RdtpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RdtpPoHead.Location = new System.Drawing.Point(0, 0);
            this.RdtpPoHead.MainDescName = "Pojazd";
            this.RdtpPoHead.Name = "RdtpPoHead";
            this.RdtpPoHead.ReportTitle = null;
            this.RdtpPoHead.Size = new System.Drawing.Size(741, 26);
            this.RdtpPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Top;
            this.TableView.EnableToolTips = true;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 54);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(741, 321);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.ToolTipInitialDelay = 100;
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
            this.expandableSplitter1.Location = new System.Drawing.Point(0, 375);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(741, 5);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 7;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanging);
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanged);
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.PanelMap.Controls.Add(this.MapCtrl1);
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(0, 380);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(741, 174);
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
            // MapCtrl1
            // 
            this.MapCtrl1.SetMapSource(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
            this.MapCtrl1.AnimationPanelVisible = false;
            this.MapCtrl1.BackColor = System.Drawing.Color.Transparent;
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapCtrl1.EditedArea = null;
            this.MapCtrl1.EditorObj = null;
            this.MapCtrl1.EditorWindowVisibile = false;
            this.MapCtrl1.EmptyMap = false;
            this.MapCtrl1.Location = new System.Drawing.Point(1, 1);
            this.MapCtrl1.MapCrossVisible = false;
            this.MapCtrl1.MapScaleVisible = false;
            this.MapCtrl1.MapZoomBkgColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.Size = new System.Drawing.Size(739, 172);
            this.MapCtrl1.TabIndex = 0;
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
            this.labelItem2,
            this.CBoxCars,
            this.labelItem1,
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
            this.ToolBar.Location = new System.Drawing.Point(0, 26);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(741, 28);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ToolBar.TabIndex = 9;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // labelItem2
            // 
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Width = 20;
            // 
            // CBoxCars
            // 
            this.CBoxCars.ComboWidth = 150;
            this.CBoxCars.DropDownHeight = 150;
            this.CBoxCars.DropDownWidth = 151;
            this.CBoxCars.ItemHeight = 17;
            this.CBoxCars.Name = "CBoxCars";
            this.CBoxCars.SelectedIndexChanged += new System.EventHandler(this.CBoxCars_SelectedIndexChanged);
            // 
            // labelItem1
            // 
            this.labelItem1.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Width = 20;
            // 
            // BItemPrev
            // 
            this.BItemPrev.BeginGroup = true;
            this.BItemPrev.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPrev.Name = "BItemPrev";
            this.BItemPrev.Text = "buttonItem1";
            this.BItemPrev.Click += new System.EventHandler(this.BItemPrev_Click);
            // 
            // CBoxItemSeries
            // 
            this.CBoxItemSeries.ComboWidth = 150;
            this.CBoxItemSeries.DropDownHeight = 150;
            this.CBoxItemSeries.DropDownWidth = 151;
            this.CBoxItemSeries.ItemHeight = 17;
            this.CBoxItemSeries.Name = "CBoxItemSeries";
            this.CBoxItemSeries.SelectedIndexChanged += new System.EventHandler(this.CBoxItemSeries_SelectedIndexChanged);
            // 
            // BItemNext
            // 
            this.BItemNext.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemNext.Name = "BItemNext";
            this.BItemNext.Text = "buttonItem2";
            this.BItemNext.Click += new System.EventHandler(this.BItemNext_Click);
            // 
            // BItemPrintAll
            // 
            this.BItemPrintAll.BeginGroup = true;
            this.BItemPrintAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPrintAll.Name = "BItemPrintAll";
            this.BItemPrintAll.Text = "buttonItem6";
            this.BItemPrintAll.Click += new System.EventHandler(this.BItemPrintAll_Click);
            // 
            // BItemExcelAll
            // 
            this.BItemExcelAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemExcelAll.Name = "BItemExcelAll";
            this.BItemExcelAll.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemExcelAll_CarDay,
            this.BItemExcelAll_Car});
            this.BItemExcelAll.Text = "buttonItem7";
            this.BItemExcelAll.Click += new System.EventHandler(this.BItemExcelAll_Click);
            // 
            // BItemExcelAll_CarDay
            // 
            this.BItemExcelAll_CarDay.Name = "BItemExcelAll_CarDay";
            this.BItemExcelAll_CarDay.Text = "Dni i pojazdy";
            this.BItemExcelAll_CarDay.Click += new System.EventHandler(this.BItemExcelAll_Click);
            // 
            // BItemExcelAll_Car
            // 
            this.BItemExcelAll_Car.Name = "BItemExcelAll_Car";
            this.BItemExcelAll_Car.Text = "Pojazdy";
            this.BItemExcelAll_Car.Click += new System.EventHandler(this.BItemExcelAll_Car_Click);
            // 
            // BItemPdfAll
            // 
            this.BItemPdfAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPdfAll.Name = "BItemPdfAll";
            this.BItemPdfAll.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemPdfAll_CarDay,
            this.BItemPdfAll_Car});
            this.BItemPdfAll.Text = "buttonItem1";
            this.BItemPdfAll.Click += new System.EventHandler(this.BItemPdfAll_Click);
            // 
            // BItemPdfAll_CarDay
            // 
            this.BItemPdfAll_CarDay.Name = "BItemPdfAll_CarDay";
            this.BItemPdfAll_CarDay.Text = "Dni i pojazdy";
            this.BItemPdfAll_CarDay.Click += new System.EventHandler(this.BItemPdfAll_Click);
            // 
            // BItemPdfAll_Car
            // 
            this.BItemPdfAll_Car.Name = "BItemPdfAll_Car";
            this.BItemPdfAll_Car.Text = "Pojazdy";
            this.BItemPdfAll_Car.Click += new System.EventHandler(this.BItemPdfAll_Car_Click);
            // 
            // BItemCancelAll
            // 
            this.BItemCancelAll.Image = global::Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemCancelAll.Name = "BItemCancelAll";
            this.BItemCancelAll.Text = "buttonItem1";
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
            this.BgdPrinter.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgdPrinter_ProgressChanged);
            this.BgdPrinter.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgdPrinter_RunWorkerCompleted);
            // 
            // BgdData
            // 
            this.BgdData.WorkerReportsProgress = true;
            this.BgdData.WorkerSupportsCancellation = true;
            this.BgdData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgdData_DoWork);
            this.BgdData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgdData_RunWorkerCompleted);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // ContextMenuMap
            // 
            this.ContextMenuMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIShowExternalMap});
            this.ContextMenuMap.Name = "ContextMenuMap";
            this.ContextMenuMap.Size = new System.Drawing.Size(223, 26);
            // 
            // MIShowExternalMap
            // 
            this.MIShowExternalMap.Name = "MIShowExternalMap";
            this.MIShowExternalMap.Size = new System.Drawing.Size(222, 22);
            this.MIShowExternalMap.Text = "Pokaż na mapie zewnętrznej";
            this.MIShowExternalMap.Click += new System.EventHandler(this.MIShowExternalMap_Click);
            // 
            // RdtpPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 554);
            this.Controls.Add(this.PanelMap);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.RdtpPoHead);
            this.DoubleBuffered = true;
            this.Name = "RdtpPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.PanelMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ContextMenuMap.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets up the columns, the row-tag layout, the menus and the map hooks. Both map object
		/// types are enabled first, so the show buttons start checked. The method returns true in
		/// every path.
		/// </summary>
		public override bool InitContent()
		{
			// CheckMapButtons copies this list to the checked state of the route and point
			// buttons.
			mVisibleTypes.Add(MapObjType.POINTS);
			mVisibleTypes.Add(MapObjType.ROUTE);

			CheckMapButtons();
			BrwsTable = TableView;
			Header = RdtpPoHead;

			// Each AddColumn call binds a table column to the ResultTable column of the given
			// name. The order of these calls sets the column positions that mNoteColumnNr depends
			// on.
			XPTable.Models.Column c = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["UserReports.ColLp"], 30), "Lp", false);
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
			c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColWorker"], 100), "WrkName");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
			c = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 75), "RouteStart");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
            c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "RouteStartPozHtml");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
			c.Renderer = new GTextRenderer(true, GTextWrapMode.Word);
			// Kept so that BgdData_RunWorkerCompleted can check whether either position column is
			// visible when it picks the row height.
			ColRouteStartPoz = c;
			c = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 75), "RouteStop");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
            c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColRouteStopPoz2"], 200), "RouteStopPozHtml");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
			c.Renderer = new GTextRenderer(true, GTextWrapMode.Word);
			ColRouteStopPoz = c;
			// The format F1 shows one decimal place, so a distance of 12.345 is shown as 12.3. The
			// two speed columns below use the same format.
			c = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 75), "Distance", true, "F1");
			c.Alignment = XPTable.Models.ColumnAlignment.Right;
			c = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 75), "RouteTime", true);
			c.Alignment = XPTable.Models.ColumnAlignment.Right;
			c = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColOneLayoverTime"], 75), "StopTime", true);
			c.Alignment = XPTable.Models.ColumnAlignment.Right;
			c = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), "AvgSpeed", "F1");
			c.Alignment = XPTable.Models.ColumnAlignment.Right;
			c = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), "MaxSpeed", "F1");
			c.Alignment = XPTable.Models.ColumnAlignment.Right;
			c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColEventNote"], 100), "Note");
			c.Alignment = XPTable.Models.ColumnAlignment.Left;
            // The column index is taken right after the Note column is added, so that note edits
            // can update that cell. Columns added before this line shift the index.
            mNoteColumnNr = BrwsTable.ColumnCount - 1;
            c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColJPJS"], 80), "RouteType");
            c.Alignment = XPTable.Models.ColumnAlignment.Left;

            // The area map menu item exists only with the maps module. GetParameters supplies its
            // start coordinates.
            if (AGS.IsMapsModuleLoaded)
                AddItemMenu("FormClientAreasMap", true);
			// This menu item passes the symbol "note" to AfterMenuClik.
			AddItemMenu("ItemNote1", "Notatka", "note", Res.XMLView16);
			TableView.ContextMenuStrip = ContextPopMenu;

			// The order of IndexNames sets the positions in row.Tag that other code reads. IdEvent
			// is at 0, LatitudeStart at 1, LongitudeStart at 2, and Note at 8. Reordering or
			// inserting entries breaks AfterMenuClik, GetParameters and
			// TableView_SelectionChanged.
			TableView.IndexNames.Add("IdEvent");
			TableView.IndexNames.Add("LatitudeStart");
			TableView.IndexNames.Add("LongitudeStart");
			TableView.IndexNames.Add("RouteStart");
			TableView.IndexNames.Add("RouteStop");
			TableView.IndexNames.Add("AvgSpeed");
			TableView.IndexNames.Add("Distance");
            TableView.IndexNames.Add("NextRouteStart");
			TableView.IndexNames.Add("Note");

			ReportElements.SetTableStyle(BrwsTable);
            // This fixed height of 60 holds until the first load completes.
            // BgdData_RunWorkerCompleted then sets the height from MaxLines.
            TableView.TableModel.RowHeight = 60;

			ReportTitle = LC.Localizer["UserReports.RDTP_PO_Label"];
			//tu montaz mapy
            if (AGS.IsMapsModuleLoaded)
            {
                MapCtrl1.Cursor = Cursors.Default;
                MapCtrl1.MapZoomBkgColor = Color.Transparent;
                MapCtrl1.MapZoomBorder = eStyleBorderType.None;

                // Map events are hooked only when the maps module is loaded. Dispose removes the
                // OnStartStopGenerate handler again.
                MapCtrl1.OnStartStopGenerate += new Torlafen.MapControl.StartStopDelegate(MapCtrl1_OnStartStopGenerate);
                MapCtrl1.ContextMenuStrip = ContextMenuMap;
                MapCtrl1.OnMapMouseMove += new Torlafen.MapControl.LonLatDelegate(SaveCurrentCoords);
            }
            // The digital layers panel is created whether or not the maps module is loaded. Its
            // toolbar button is shown only when AGS.ExternMDS is set.
            mDigLayerPanel = new DigitLayersPanel(MapCtrl1, this.Name); mDigLayerPanel.InitContent();
            if (Kernel.AGS.ExternMDS == null)
                this.BtnDigMapCfg.Visible = false;
            else
                this.BtnDigMapCfg.Visible = true;
            // The control then starts with an empty table, empty combos and layers, and a disabled
            // toolbar.
            ClearContent();

            InitBrwsTableColumnsHints();
			return true;
		}

		/// <summary>
		/// Does nothing when LC.Localizer is null, which leaves the tooltips unset. The car-day
		/// sub-items reuse the title and hint keys of their parent buttons, and the car sub-items
		/// have their own hint keys.
		/// </summary>
		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				Tooltips.SetSuperTooltip(BItemPrintAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPrintAllTitle"], "", LC.Localizer["UserReports.BItemPrintAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemExcelAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemExcelAllTitle"], "", LC.Localizer["UserReports.BItemExcelAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemPdfAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfAllTitle"], "", LC.Localizer["UserReports.BItemPdfAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemPrev, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPrevTitle"], "", LC.Localizer["UserReports.BItemPrevHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemNext, new SuperTooltipInfo(LC.Localizer["UserReports.BItemNextTitle"], "", LC.Localizer["UserReports.BItemNextHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAllTitle"], "", LC.Localizer["UserReports.BItemShowAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowAreas, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowAreasTitle"], "", LC.Localizer["UserReports.BItemShowAreasHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowPoints, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowPointsTitle"], "", LC.Localizer["UserReports.BItemShowPointsHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemShowRouts, new SuperTooltipInfo(LC.Localizer["UserReports.BItemShowRoutsTitle"], "", LC.Localizer["UserReports.BItemShowRoutsHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemCancelAll, new SuperTooltipInfo(LC.Localizer["UserReports.BItemCancelAllTitle"], "", LC.Localizer["UserReports.BItemCancelAllHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemCursor, new SuperTooltipInfo(LC.Localizer["UserReports.BItemCursorTitle"], "", LC.Localizer["UserReports.BItemCursorHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BItemZoomRect, new SuperTooltipInfo(LC.Localizer["UserReports.BItemZoomRectTitle"], "", LC.Localizer["UserReports.BItemZoomRectHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(CBoxItemSeries, new SuperTooltipInfo(LC.Localizer["UserReports.CBoxItemSeriesTitle"], "", LC.Localizer["UserReports.CBoxItemSeriesHint"], null, null, eTooltipColor.Lemon));
				Tooltips.SetSuperTooltip(BtnDigMapCfg, new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"], "", LC.Localizer["Maps.DigMapsCfgHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BItemExcelAll_CarDay, new SuperTooltipInfo(LC.Localizer["UserReports.BItemExcelAllTitle"], "", LC.Localizer["UserReports.BItemExcelAllHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BItemPdfAll_CarDay, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfAllTitle"], "", LC.Localizer["UserReports.BItemPdfAllHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BItemExcelAll_Car, new SuperTooltipInfo(LC.Localizer["UserReports.BItemExcelAllTitle"], "", LC.Localizer["UserReports.BItemExcelAllCarHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(BItemPdfAll_Car, new SuperTooltipInfo(LC.Localizer["UserReports.BItemPdfAllTitle"], "", LC.Localizer["UserReports.BItemPdfAllCarHint"], null, null, eTooltipColor.Lemon));
			}
		}

        void mMapFormTmp_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The rows are cleared between BeginUpdate and EndUpdate, so the table redraws once.
        /// ClearLayers only empties the two layers, which stay registered on the map for the next
        /// InsertRouts and InsertBreaks.
        /// </summary>
        public override void ClearContent()
		{
			RdtpPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
			EnableButtons(false,  false);
            ClearLayers();
            CBoxItemSeries.Items.Clear();
            CBoxCars.Items.Clear();
            MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// The cast throws when param is not an RdtpPoParamsObj. mReportData must already hold
		/// ResultTableTmp, because the vehicle list and the button check both read it.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams = (RdtpPoParamsObj)param;
			// The dates are kept in UTC and are shown in local time in the header.
			RdtpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdtpPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RdtpPoHead.MainDescName = LC.Localizer["UserReports.Vehicle"];
            // When there are rows, this selects the first vehicle and so starts BgdData before the
            // next line runs. The IsBusy check then keeps the toolbar disabled until that load
            // completes.
            SetupCarsComboBox();
            // The toolbar is enabled only when there is data and no load is running.
            EnableButtons(mReportData.ResultTableTmp.Rows.Count > 0 && !BgdData.IsBusy,false);
		}
        
		/// <summary>
		/// Handles the note menu item. With one row selected, the dialog is filled with that row's
		/// note. With several rows selected, only rows whose tag holds an IdEvent are included.
		/// Nothing happens when nothing is selected or when no selected row has an IdEvent.
		/// </summary>
		public override void AfterMenuClik(object sp)
		{
			if (BrwsTable.TableModel.Selections.SelectedItems.Length < 1)
				return;
			// sp is expected to be the string symbol that was given to AddItemMenu.
			string symbol = sp as string;
			string oldNote = "";
			List<int> records = new List<int>();
			if (symbol.ToLower() == "note")
			{
				FormEventNote fen;
                if (BrwsTable.TableModel.Selections.SelectedItems.Length == 1)
                {
                    XPTable.Models.Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
                    if (row.Tag == null)
                        return;
                    // The tag list follows IndexNames, so index 0 holds IdEvent and index 8 holds
                    // Note.
                    IList list = (IList)(row.Tag);
                    if (list[0] == DBNull.Value)
                        return;
                    records.Add((int)list[0]);
                    // The old note is offered for editing only when a single row is selected. With
                    // several rows selected the dialog starts empty.
                    oldNote = list[8] != DBNull.Value ? (string)list[8] : "";
                }
                else
                {
                    foreach (XPTable.Models.Row row in BrwsTable.TableModel.Selections.SelectedItems)
                    {
                        if (row.Tag != null)
                        {
                            IList list = (IList)(row.Tag);
                            if (list[0] != DBNull.Value)
                                records.Add((int)list[0]);
                        }
                    }
                }
                if (records.Count < 1)
                    return;
                // The dialog receives the old note and the IdEvent list of the selected rows.
                fen = new FormEventNote(oldNote, records);
				if (fen.ShowDialog() == DialogResult.OK)
				{
                    // The note is written to the visible cells, to the row tags, and to
                    // ResultTable and ResultTableTmp, so that a reload or export shows it.
                    foreach (XPTable.Models.Row row in BrwsTable.TableModel.Selections.SelectedItems)
                    {
                        row.Cells[mNoteColumnNr].Text = fen.Note;
                        if (row.Tag != null)
                            ((IList)(row.Tag))[8] = fen.Note;
                    }
                    // ResultTable is walked first and ResultTableTmp second. A row whose IdEvent
                    // is null is skipped, and every other row with a listed IdEvent gets the new
                    // note in both tables.
                    foreach (DataRow row in ReportData.ResultTable.Rows.Cast<DataRow>().Concat(ReportData.ResultTableTmp.Rows.Cast<DataRow>()))
                    {
                        if (!DBNull.Value.Equals(row["IdEvent"]))
                        {
                            int rec = (int)row["IdEvent"];
                            if (records.Contains(rec))
                            {
                                row["Note"] = fen.Note;
                            }
                        }
                    }
                }
			}
		}
		/// <summary>
		/// For the area map item with exactly one selected row and both start coordinates present,
		/// the start point is built from tag indexes 1 and 2 and returned as a LonLat. Every other
		/// symbol or selection is handled by the base class.
		/// </summary>
		public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
		{
			if (symbol == "FormClientAreasMap" && rows.Length == 1&&rows[0].Tag != null
				&& ((IList)rows[0].Tag)[1] != DBNull.Value && ((IList)rows[0].Tag)[2] != DBNull.Value)
			{
				Object tg = rows[0].Tag;
				LonLat ll = new LonLat();
				ll.Latitude = (double)((IList)tg)[1];
				ll.Longitude = (double)((IList)tg)[2];
				return ll;
			}
			else
				return base.GetParameters(symbol, rows);
		}

		/// <summary>
		/// Empties both layers and rebuilds them for the selected series, then zooms the map. It
		/// runs on the UI thread after BgdData completes.
		/// </summary>
		private void RefreshMap()
		{
			
				ClearLayers();
				ShowLayers();
		}
		
        /// <summary>
        /// Either layer may be null, since a layer exists only after the first ShowLayers or export
        /// has created it.
        /// </summary>
        private void ClearLayers()
        {
            if (mBreaksLayer != null)
                mBreaksLayer.Clear();
            if (mRoutsLayer != null)
                mRoutsLayer.Clear();
        }

        /// <summary>
        /// References to the "Breaks" and "Routs" layers, set by InsertBreaks and InsertRouts. The
        /// highlight methods use them without a null check, so a layer must have been built before
        /// a row is selected.
        /// </summary>
        Torlafen.MapControl.Layer mBreaksLayer;
        Torlafen.MapControl.Layer mRoutsLayer;
		private void ShowLayers()
		{
			// With no rows, the map is centred on a fixed overview point at zoom 6 instead of
			// fitting to the objects.
			if (mReportData.ResultTable.Rows.Count > 0)
			{
				// InsertRouts reads si without a null check. This holds because CopySeries fills
				// ResultTable only from a non-null series.
				InsertRouts(mActSeriesItem, BItemShowRouts.Checked);
				InsertBreaks(BItemShowPoints.Checked);
				MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
			}
			else
				MapCtrl1.MapShowMidPoint(new LonLat(20.0, 52.0), 6);
		}
		
		/// <summary>
		/// Adds one Route per IdEvent, built from the GPS rows in RouteTable. The layer's
		/// visibility is set only when the layer is created, so later calls keep whatever state the
		/// show button gave it.
		/// </summary>
		private void InsertRouts(SeriesItem si, bool visible)
		{
			mRoutsLayer = MapCtrl1.LayersLst.FindLayer("Routs");
			if (mRoutsLayer == null)
			{
				mRoutsLayer = new Torlafen.MapControl.Layer();
				mRoutsLayer.LayerName = "Routs";
				mRoutsLayer.LayerDesc = "Routs";
				mRoutsLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mRoutsLayer);
			}
			Route routeTmp = null;
			foreach (DataRow row in ReportData.RouteTable.Rows)
			{
				// The filter keeps only GPS rows from the same local day and vehicle as the
				// series. RouteTable can hold rows from earlier loads, depending on when it was
				// last cleared.
				if (si.StartTime.ToLocalTime().Date == (((DateTime)row["time"]).ToLocalTime()).Date
					&& si.IDMO == (int)row["idMeasureObject"])
				{
					int idEvent = (int)row["IdEvent"];
					// GPS rows are loaded per route and ordered by time, so they arrive grouped by
					// IdEvent. A new Route object is started whenever IdEvent changes.
					if (routeTmp == null || routeTmp.Number != idEvent)
					{
						// This looks up the matching report row for the route in the selected
						// series. It fails if a GPS row carries an IdEvent that the series does
						// not contain.
						DataRow rec = si.RoutesData[idEvent];
						// A new route starts blue at its default width. HighlightSelectetRoute
						// recolours all routes when a table row is selected.
						routeTmp = new Route();
						routeTmp.LastPointRadial = 5;
						routeTmp.Number = idEvent;
						routeTmp.DescVisible = false;
						routeTmp.Visible = true;
						routeTmp.Color = HighlightRoute;
						routeTmp.ColorFrame = Color.FromArgb(160, routeTmp.Color);
						routeTmp.FrameVisible = false;
						// Distance, start and stop are taken from the matching report row, not
						// from the GPS points.
						routeTmp.Distance = (double)rec["Distance"];
						routeTmp.Start = (DateTime)rec["RouteStart"];
						// The route is named by its local start time, to the second.
						routeTmp.Name = routeTmp.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
						routeTmp.Stop = (DateTime)rec["RouteStop"];
						mRoutsLayer.Add(routeTmp);
					}
					PointInfo pt = new PointInfo();
					pt.EvtTime = ((DateTime)(row["time"])).ToLocalTime();
					pt.Latitude = (double)row["latitude"];
					pt.Longitude = (double)row["longitude"];
					// Coordinates of 350 or more are treated as missing and are not plotted.
					if (pt.Latitude < 350 && pt.Longitude < 350)
						routeTmp.AddPoint(pt);
				}
			}
			// The route layer shows no info frames. The break layer turns some on in InsertBreaks.
			mRoutsLayer.SetInfoFrames(false, false, false);
		}
		
		/// <summary>
		/// Highlights a route and its start and stop markers in three passes. The start pass
		/// returns the Lp number of the stop marker, or -1 when no marker carries this IdEvent.
		/// Since Lp starts at 1, -1 matches no marker, and the end pass then changes nothing.
		/// </summary>
		private Route HighlightSelectet(int routeNumber)
		{
			Route route = HighlightSelectetRoute(routeNumber);
			int numberB = HighlightStartPoint(routeNumber);
			HighlightEndPoint(numberB);
			return route;
		}

		/// <summary>
		/// Returns null when no route carries that number. The caller then only refreshes the map
		/// view instead of zooming to the route.
		/// </summary>
		private Route HighlightSelectetRoute(int routeNumber)
		{
			Route route = null;
			// Every route is drawn grey at width 2, and the selected route is drawn blue at width
			// 4 on top of the others.
			mRoutsLayer.ClearOnTop();
			foreach (MapObject mo in mRoutsLayer)
			{
				Route tmp = mo as Route;
				if (tmp != null)
				{
					tmp.Width = 2;
					tmp.Color = OtherRoutes;
					if (tmp.Number == routeNumber)
					{
						tmp.Width = 4;
						tmp.Color = HighlightRoute;
						tmp.OnTop = true;
						route = tmp;
					}
				}
			}
			return route;
		}

		private int HighlightStartPoint(int routeNumber)
		{
			// Every break point is first reset and hidden. Only the selected route's start point
			// and end point are shown afterwards.
			mBreaksLayer.ClearOnTop();
			int numberT = -1;
			foreach (MapObject mo in mBreaksLayer)
			{
				Points p = mo as Points;
				if (p != null)
				{
					p.Color = OtherRoutes;
					p.NumberExtraDesc = "";
					p.DescVisible = false;
					p.Visible = false;
					// Tag holds the route's IdEvent, which is set when the break points are built.
					if ((int)p.Tag == routeNumber)
					{
						p.Color = HighlightRoute;
						p.OnTop = true;
						p.NumberExtraDesc = StartTxt;
						// The stop marker shares a Points object with the next route's start. By
						// numbering (Lp), it is the start point of the following row. That is why
						// the selected route's end is found at Number + 1.
						numberT = p.Number + 1;
						p.DescVisible = true;
						p.Visible = true;
						p.PointDiag = 10;
					}
				}
			}
			return numberT;
		}

		/// <summary>
		/// This pass only shows the matching marker, because the start pass has already reset and
		/// hidden all the others. For example, selecting the row with Lp 4 shows marker 4 as Start
		/// and marker 5 as Stop. For the last row there is no marker Lp + 1, so only Start appears.
		/// </summary>
		private void HighlightEndPoint(int number)
		{
			foreach (MapObject mo in mBreaksLayer)
			{
				Points p = mo as Points;
				if (p != null)
				{
					if (p.Number == number)
					{
						p.Color = HighlightRoute;
						p.OnTop = true;
						p.NumberExtraDesc = StopTxt;
						p.DescVisible = true;
						p.Visible = true;
						p.PointDiag = 10;
					}
				}
			}
		}
		/// <summary>
		/// Labels added to the highlighted start and stop markers.
		/// </summary>
		private const string StartTxt = "Start";
		private const string StopTxt = "Stop";

		/// <summary>
		/// Adds one Points object per ResultTable row, placed at the route start, numbered by Lp
		/// and tagged with the IdEvent. Rows without start coordinates get no object. Every object
		/// starts hidden until its row is selected.
		/// </summary>
		private void InsertBreaks(bool visible)
		{
			mBreaksLayer = MapCtrl1.LayersLst.FindLayer("Breaks");
			if (mBreaksLayer == null)
			{
				mBreaksLayer = new Torlafen.MapControl.Layer();
				mBreaksLayer.LayerName = "Breaks";
				mBreaksLayer.LayerDesc = "Breaks";
				mBreaksLayer.LayerVisible = visible;
				MapCtrl1.LayersLst.Add(mBreaksLayer);
			}
			foreach (DataRow row in ReportData.ResultTable.Rows)
			{
				if (DBNull.Value.Equals(row["LatitudeStart"])||DBNull.Value.Equals(row["LongitudeStart"]))
					continue;
				Points newPoint = new Points();
				newPoint.DescVisible = false;
				newPoint.Visible = false;
				DateTime rStart = (DateTime)row["RouteStart"];
				DateTime rStop = (DateTime)row["RouteStop"];
				newPoint.CarDesc = "Trasa" + rStart.ToLocalTime().ToString(" yyyy-MM-dd HH:mm:ss");
				// Number must be the Lp value that CopySeries assigns, because HighlightStartPoint
				// finds the stop marker at Number + 1.
				newPoint.Number = (int)row["Lp"];
				newPoint.CarRefNr = string.Format("[ {0} ]  ", ((int)row["Lp"]).ToString());
				newPoint.Tag = (int)row["IdEvent"];
				newPoint.Name = "postój" + rStop.ToLocalTime().ToString(" yyyy-MM-dd HH:mm:ss");
				// StopTime is in seconds. A null value counts as 0.
				int stopTime = DBNull.Value.Equals(row["StopTime"]) ? 0 : (int)row["StopTime"];
				TimeSpan sTime = new TimeSpan(0, 0, stopTime);
				// The description shows the route duration as stop minus start. A route from 08:00
				// to 09:30 shows 01:30:00.
				newPoint.Desc = string.Format("czas trasy: {0}", rStop - rStart);
				newPoint.Color = OtherRoutes;
				newPoint.ColorFrame = Color.FromArgb(160, newPoint.Color);
				newPoint.ClearPts();
				newPoint.FrameRenderer = new BreakFrameRenderer(newPoint, true);
				PointInfo start = new PointInfo();
				start.Latitude = (double)row["LatitudeStart"];
				start.Longitude = (double)row["LongitudeStart"];
				// A start with a coordinate of 350 or more gives an object with no position. The
				// object is still added to the layer.
				if (start.Latitude < 350 && start.Longitude < 350)
					newPoint.AddPoint(start);
				// If an equal object is already on the layer, it is not added a second time.
				if (!mBreaksLayer.FindMapObject(newPoint))
					mBreaksLayer.Add(newPoint);
			}
            // The break layer turns on two of the three info frame options, unlike the route
            // layer.
            mBreaksLayer.SetInfoFrames(true, false, true);
		}

		/// <summary>
		/// The same seed always gives the same colour, because Random is created with that seed.
		/// Each channel comes from Next(0, 255), so it lies between 0 and 254.
		/// </summary>
		private Color GetRandomColor(int seed)
		{
			Random r = new Random(seed);
			int red = r.Next(0, 255);
			int green = r.Next(0, 255);
			int blue = r.Next(0, 255);
			// Very bright colours, with a sum above 500, get one channel dropped. Next(1, 3) only
			// returns 1 or 2, so the blue channel is never cleared.
			if (red + green + blue > 500)
			{
				int choice = r.Next(1, 3);
				if (choice == 1)
					red = 0;
				if (choice == 2)
					green = 0;
				if (choice == 3)
					blue = 0;
			}
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>
		/// Replaces the placeholder images that InitializeComponent puts on the toolbar items with
		/// the real icons.
		/// </summary>
		private void SetButtonImages()
		{
			BItemCursor.Image = Res.DefaultCursor16;
			BItemZoomRect.Image = Res.AreaSelect16;

			BItemPrev.Image = Res.ArrowLeftGreen16;
			BItemNext.Image = Res.ArrowRightGreen16;

			BItemShowAll.Image = Res.Zoom16;
			BItemShowAreas.Image = Res.ObjectSelect16;
			BItemShowRouts.Image = Res.RoadSelect16;
			BItemShowPoints.Image = Res.PointSelect16;

			BItemPrintAll.Image = Res.Printer16;
			BItemPdfAll.Image = Res.Exportpdf16;
			BItemExcelAll.Image = Res.ExcelExport16;

			BItemCancelAll.Image = Res.Cancel16;

			this.BtnDigMapCfg.Image = Res.DigitalMap16;
            this.BItemExcelAll_Car.Image = Res.ExcelExport16;
            this.BItemExcelAll_CarDay.Image = Res.ExcelExport16;
            this.BItemPdfAll_Car.Image = Res.Exportpdf16;
            this.BItemPdfAll_CarDay.Image = Res.Exportpdf16;
		}

		private void MapCtrl1_OnStartStopGenerate(bool isStart)
		{
			// The start and end of map image generation are forwarded to the parent form so that
			// it can show that it is busy.
			base.ParentReportForm.RefreshFromChild(isStart);
		}

        /// <summary>
        /// Ctrl+A selects every row, so the note item can then apply to all of them.
        /// </summary>
        void TableView_KeyDown(object sender, KeyEventArgs e)
        {
			if (e.Control && e.KeyCode == Keys.A)
				BrwsTable.SelectAllRows();
        }

		void PanelMap_SizeChanged(object sender, EventArgs e)
		{
            if (AGS.IsMapsModuleLoaded)
            {
                if (MapCtrl1 == null)
                    return;
                // While the splitter is expanding or collapsing, resize refreshes are skipped.
                // ExpandedChanged then does a single refresh and clears the flag.
                if (!mExpandableSplitterRefresh)
                    MapCtrl1.RefreshMapView();
            }
		}

		/// <summary>
		/// The map is refreshed only when the splitter ends expanded. The flag is cleared either
		/// way, so later resizes refresh the map again.
		/// </summary>
		void expandableSplitter1_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
		{
            if (AGS.IsMapsModuleLoaded)
            {
                if (expandableSplitter1.Expanded)
                {
                    MapCtrl1.RefreshMapView();
                }
            }
			mExpandableSplitterRefresh = false;
		}
		
		void expandableSplitter1_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
		{
			// Set before the panel resizes so that PanelMap_SizeChanged skips its map refresh
			// during the change.
			mExpandableSplitterRefresh = true;
		}

		/// <summary>
		/// The dataTable argument is passed on to GetCarSeries, which scans ResultTableTmp
		/// regardless of what it is given.
		/// </summary>
		private void GetSeries(DataTable dataTable)
		{
			CBoxItemSeries.Items.Clear();
			// If no vehicle is selected, the series list stays empty and the data load runs with a
			// null series, which leaves ResultTable as it was.
			mActCar = CBoxCars.SelectedItem as MeasureObjectObj;
			if (mActCar == null)
            {
                RefreshTableMap();
				return;
            }
			// A vehicle without rows gives an empty list. Nothing is then selected, and no load
			// starts.
			CBoxItemSeries.Items.AddRange(GetCarSeries(mActCar, dataTable).ToArray());
			// Selecting the first series raises SelectedIndexChanged, and that starts the data
			// load.
			if (CBoxItemSeries.Items.Count > 0)
				CBoxItemSeries.SelectedIndex = 0;
		}

		/// <summary>
		/// The vehicle list is built from ResultTableTmp, so only vehicles that have rows appear.
		/// The print and export loops later walk this same list.
		/// </summary>
		private void SetupCarsComboBox()
		{
			// The HashSet keeps each vehicle once, in the order it is first seen in the data.
			HashSet<int> mos = new HashSet<int>();
			foreach (DataRow row in mReportData.ResultTableTmp.Rows)
				mos.Add((int)row["idMeasureObject"]);
			MeasureObjectsCache moc = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.MEASURE_OBJECT) as MeasureObjectsCache;
			CBoxCars.Items.Clear();
			foreach (int mo in mos)
				CBoxCars.Items.Add(moc.GetItem(mo));
			// Selecting the first vehicle fills the series list through
			// CBoxCars_SelectedIndexChanged.
			if (CBoxCars.Items.Count > 0)
				CBoxCars.SelectedIndex = 0;
		}

		/// <summary>
		/// Changing the index raises SelectedIndexChanged, which loads the new series. The bounds
		/// checks stop at the first and the last entry.
		/// </summary>
		private void BItemPrev_Click(object sender, EventArgs e)
		{
			if (CBoxItemSeries.SelectedIndex > 0)
				CBoxItemSeries.SelectedIndex -= 1;
		}
		private void BItemNext_Click(object sender, EventArgs e)
		{
			if (CBoxItemSeries.SelectedIndex < CBoxItemSeries.Items.Count - 1)
				CBoxItemSeries.SelectedIndex += 1;
		}

		/// <summary>
		/// Prints every series of every listed vehicle on BgdPrinter. The parent must return active
		/// report data, or nothing happens.
		/// </summary>
		private void BItemPrintAll_Click(object sender, EventArgs e)
		{
			ReportElements re = base.ParentReportForm.GetActiveRepData(this);
			if (re == null)
				return;
            int count = ReportsCount();
            string cMess = string.Format(LC.Localizer["UserReports.RDTP_Print_Warning"], count);
            // Printing asks for confirmation above 10 reports. Exports ask above 30.
            if (count > 10)
                if (TorlafenMessageBox.Show(cMess, LC.Localizer["Messages.Warning"], MessageBoxButtons.YesNo, MessageBoxIconA.Warning) != DialogResult.Yes)
                    return;

			PrintDialog pDialog = new PrintDialog();
			// The print dialog opens in landscape by default.
			pDialog.PrinterSettings.DefaultPageSettings.Landscape = true;
			pDialog.UseEXDialog = true;
			if (pDialog.ShowDialog() == DialogResult.OK)
			{
                if (!pDialog.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(string.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return;
                }
				// Until BgdPrinter_RunWorkerCompleted, the parent's buttons and this toolbar stay
				// disabled except Cancel, and the map does not take input.
				BgdWorkerParams pr = new BgdWorkerParams();
				pr.PrinterSettings = pDialog.PrinterSettings;
				pr.ReportElements = re;
				base.ParentReportForm.EnableButtons(false);
				this.EnableButtons(false, true);
				MapCtrl1.Enabled = false;
				// The mode is set before RunWorkerAsync, because BgdPrinter_DoWork reads it to
				// choose the print loop.
				mWorkerMode = EBgdWorkerMode.Print;
				base.ParentReportForm.RefreshFromChild(true);
				BgdPrinter.RunWorkerAsync(pr);
			}
		}

		/// <summary>
		/// Used by both the main Excel button and its car-day sub-item. With 31 reports the user is
		/// asked first, and with 30 the export starts at once.
		/// </summary>
		private void BItemExcelAll_Click(object sender, EventArgs e)
		{
			ReportElements re = base.ParentReportForm.GetActiveRepData(this);
			if (re == null)
				return;
            int count = ReportsCount();
            string cMess = string.Format(LC.Localizer["UserReports.RDTP_Export_Warning"],count);
            if(count > 30)
                if (TorlafenMessageBox.Show(cMess, LC.Localizer["Messages.Warning"], MessageBoxButtons.YesNo, MessageBoxIconA.Warning) != DialogResult.Yes)
                    return;
            RunExport(re, EBgdWorkerMode.ExportExcel);
		}

		/// <summary>
		/// The same flow as the Excel export, writing one PDF file per vehicle and day.
		/// </summary>
		private void BItemPdfAll_Click(object sender, EventArgs e)
		{
			ReportElements re = base.ParentReportForm.GetActiveRepData(this);
			if (re == null)
				return;
            int count = ReportsCount();
            string cMess = string.Format(LC.Localizer["UserReports.RDTP_Export_Warning"], count);
           if (count > 30)
                if (TorlafenMessageBox.Show(cMess, LC.Localizer["Messages.Warning"], MessageBoxButtons.YesNo, MessageBoxIconA.Warning) != DialogResult.Yes)
                    return;

            RunExport(re, EBgdWorkerMode.ExportPdf);
		}

        /// <summary>
        /// The per-vehicle export writes one file per vehicle for the whole period.
        /// LongTimeExportMessageWarning returns true when the user declines, and the export then
        /// stops.
        /// </summary>
        private void BItemPdfAll_Car_Click(object sender, EventArgs e)
        {
            ReportElements re = base.ParentReportForm.GetActiveRepData(this);
            if (re == null)
                return;
            if (LongTimeExportMessageWarning())
                return;
            RunExport(re, EBgdWorkerMode.ExportPdfCar);
        }

        private void BItemExcelAll_Car_Click(object sender, EventArgs e)
        {
            ReportElements re = base.ParentReportForm.GetActiveRepData(this);
            if (re == null)
                return;
            if (LongTimeExportMessageWarning())
                return;
            RunExport(re, EBgdWorkerMode.ExportExcelCar);
        }

        /// <summary>
        /// BgdPrinter starts only when a folder is chosen. Cancelling the folder dialog leaves the
        /// buttons and the worker mode untouched. The dialog is disposed in both cases.
        /// </summary>
        private void RunExport(ReportElements re, EBgdWorkerMode mode)
        {
            FolderBrowserDialog fService = new FolderBrowserDialog();
            fService.RootFolder = Environment.SpecialFolder.MyComputer;
            fService.Description = LC.Localizer["UserReports.FolderDialogDesc"];
            if (fService.ShowDialog() == DialogResult.OK)
            {
                BgdWorkerParams pr = new BgdWorkerParams();
                pr.FolderPath = fService.SelectedPath;
                pr.ReportElements = re;
                base.ParentReportForm.EnableButtons(false);
                this.EnableButtons(false, true);
                MapCtrl1.Enabled = false;
                mWorkerMode = mode;
                base.ParentReportForm.RefreshFromChild(true);
                BgdPrinter.RunWorkerAsync(pr);
            }
            fService.Dispose();
            fService = null;
        }

        /// <summary>
        /// This returns the number of per-day reports that a print or export over all vehicles
        /// would produce. The callers use it to warn before long runs.
        /// </summary>
        private int ReportsCount()
        {
            // Example: vehicle 7 with rows of series 1, 1 and 2, and vehicle 9 with rows of series
            // 1, give 2 + 1 = 3 reports. The vehicles come from Params.MOList, while the loops
            // walk CBoxCars, so a listed vehicle without rows adds nothing. Params must be set.
            int count = 0;
            int cid;
            int serie = 0;
            int serie_last = -1;
            foreach (int mo in Params.MOList)
            {
                foreach (DataRow row in mReportData.ResultTableTmp.Rows)
                {
                    // Rows come grouped by series within each vehicle. A new report is counted
                    // whenever the series number changes between consecutive rows of the same
                    // vehicle. If one series were split across the table by another vehicle's
                    // rows, it would be counted twice.
                    serie = (int)row["Series"];
                    cid = (int)row["idMeasureObject"];
                    if (serie != serie_last && cid == mo)
                    {
                        count++;
                        serie_last = serie;
                    }
                }
                // The reset lets the first series of the next vehicle be counted even when its
                // number matches the last series of the previous vehicle.
                serie_last = -1;
            }
            return count;
        }

        /// <summary>
        /// Returns true when the user declines, so the caller stops. With 30 or fewer reports it
        /// returns false without asking.
        /// </summary>
        private bool LongTimeExportMessageWarning()
        {
            if (this.ReportsCount() > 30)
            {
                // The day count is truncated, so a range of 1.9 days shows as 1. The message gives
                // the number of vehicles, not ReportsCount.
                int days = (int)(Params.DateStop - Params.DateStart).TotalDays;
                string cMess = "Utworzonych zostanie <b>{0}</b> plików raportu, zakres {1} {2}."
                + "<br/>Czas utworzenia wszystkich plików może być bardzo długi."
                + "<br/><br/>Czy kontynuować ?";

                // Two vehicles over 7.5 days give the numbers 2 and 7 with the plural form. A
                // range of exactly one day takes the singular form.
                cMess = string.Format(cMess, Params.MOList.Count, days, (days == 1 ? "dzień" : "dni"));
                if (TorlafenMessageBox.Show(cMess, LC.Localizer["Messages.Warning"], MessageBoxButtons.YesNo, MessageBoxIconA.Warning) != DialogResult.Yes)
                    return true;
            }
            return false;
        }

		/// <summary>
		/// The current map image is drawn onto a new bitmap, so the returned image does not change
		/// when the map changes afterwards. The method is also called from the BgdPrinter thread.
		/// </summary>
		private Image GetMapImg()
		{
			// The bitmap is the fixed report image size of 1624x944. The map image is drawn at its
			// top-left corner.
			Bitmap statImage = new Bitmap(ImageSize.Width, ImageSize.Height);
			Graphics g = Graphics.FromImage(statImage);
			// Without a map image, a 1x1 placeholder is returned.
			if(Image == null)
				return new Bitmap(1, 1);
			g.DrawImage(Image, new Point(0, 0));
			return statImage;
		}


		/// <summary>
		/// Every change of series starts a new BgdData load. This includes Previous, Next and the
		/// automatic first pick.
		/// </summary>
		private void CBoxItemSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			mActSeriesItem = (CBoxItemSeries.SelectedItem as SeriesItem);
			RefreshTableMap();
		}
		/// <summary>
		/// Vehicle chosen in CBoxCars. GetSeries sets it again.
		/// </summary>
		private MeasureObjectObj mActCar;

		BackgroundWorker BgdPrinter;
		/// <summary>
		/// Series chosen in CBoxItemSeries. BgdData_DoWork reads it on the worker thread, and
		/// ShowLayers reads it on the UI thread.
		/// </summary>
		SeriesItem mActSeriesItem;
        DevComponents.DotNetBar.SuperTooltip Tooltips;
		/// <summary>
		/// Changing the vehicle rebuilds the series list. Selecting the first series of the new
		/// list starts the load.
		/// </summary>
		private void CBoxCars_SelectedIndexChanged(object sender, EventArgs e)
		{
			mActCar = CBoxCars.SelectedItem as MeasureObjectObj;
			GetSeries(mReportData.ResultTableTmp);
		}

		/// <summary>
		/// RunWorkerAsync throws while BgdData is still busy. The toolbar, including both combos,
		/// is disabled for the whole load, which keeps a second load from starting.
		/// </summary>
		private void RefreshTableMap()
		{
            BgdWorkerParams wp = new BgdWorkerParams();
			base.ParentReportForm.EnableButtons(false);
			this.EnableButtons(false, true);
			MapCtrl1.Enabled = false;
			base.ParentReportForm.RefreshFromChild(true);
			BgdData.RunWorkerAsync(wp);
		}

		/// <summary>
		/// This copies one vehicle-day series from ResultTableTmp into ResultTable, then fills in
		/// positions, areas and route tracks. It runs on a background thread, both from BgdData and
		/// from the print and export loops.
		/// </summary>
		private void CopySeries(SeriesItem si)
		{
            if (si == null)//Brak wybranej serii
            {
                return;
            }
            // ResultTable is refilled with only the chosen series. Lp restarts at 1, and the map
            // point numbers rely on that.
            ReportData.ResultTable.Rows.Clear();
            // Example: a series of three routes gets Lp 1, 2 and 3, wherever those rows sit in
            // ResultTableTmp.
            int cnt = 1;
			foreach (DataRow row in ReportData.ResultTableTmp.Rows)
			{
				int series = (int)row["Series"];
				int idMo = (int)row["idMeasureObject"];
				if (series == si.Series && idMo == si.IDMO)
				{
					DataRow newRow = ReportData.ResultTable.NewRow();
					newRow["Lp"] = cnt++;
					newRow["idMeasureObject"] = row["idMeasureObject"];
					// A DataTable column lookup by name ignores case when no two columns differ
					// only in case, so "idEvent" reaches the IdEvent column.
					newRow["idEvent"] = row["idEvent"];
					newRow["RouteStart"] = row["RouteStart"];
					newRow["RouteStop"] = row["RouteStop"];
					newRow["NextRouteStart"] = row["NextRouteStart"];
					newRow["RouteStartPozHtml"] = row["RouteStartPozHtml"];
					newRow["RouteStopPozHtml"] = row["RouteStopPozHtml"];
					newRow["Distance"] = row["Distance"];
					newRow["RouteTime"] = row["RouteTime"];
					newRow["AvgSpeed"] = row["AvgSpeed"];
					newRow["MaxSpeed"] = row["MaxSpeed"];
					newRow["LatitudeStart"] = row["LatitudeStart"];
					newRow["LongitudeStart"] = row["LongitudeStart"];
					newRow["LatitudeStop"] = row["LatitudeStop"];
					newRow["LongitudeStop"] = row["LongitudeStop"];
					newRow["RouteStartPoz"] = row["RouteStartPoz"];
					newRow["RouteStopPoz"] = row["RouteStopPoz"];
					newRow["RouteStartTimeDif"] = row["RouteStartTimeDif"];
					newRow["RouteStopTimeDif"] = row["RouteStopTimeDif"];
					newRow["StopTime"] = row["StopTime"];
					newRow["Series"] = row["Series"];
					newRow["WrkName"] = row["WrkName"];
					// Note is copied too, so a note that AfterMenuClik wrote into ResultTableTmp
					// survives a reload.
					newRow["Note"] = row["Note"];
                    newRow["RouteType"] = row["RouteType"];
					ReportData.ResultTable.Rows.Add(newRow);
				}				
			}
			// The order matters. Degeocoding writes the position texts, area names are then
			// appended to those texts, and finally the GPS tracks for the copied routes are
			// loaded.
			DegeoTable(mReportData.ResultTable);
			GetAreas(mReportData.ResultTable);
            GetRouteData();
            
		}

		/// <summary>
		/// Without the maps module nothing is done, and the position texts stay as copied.
		/// Otherwise the start and stop points of all rows go to one Degeocode call, and the second
		/// pass writes the results back by position.
		/// </summary>
		private void DegeoTable(DataTable tab)
		{
			if (AGS.IsMapsModuleLoaded)
			{

				List<PositionPoint> points = new List<PositionPoint>();
				foreach (DataRow row in tab.Rows)
				{
					double lat1;
                    // A missing coordinate becomes 361, which lies outside the valid range.
                    // CorectCoordinate then rejects the point, so no lookup is made for it and the
                    // row gets the "Brak GPS" text.
                    if (!DBNull.Value.Equals(row["LatitudeStart"]))
                        lat1 = (double)row["LatitudeStart"];
                    else
                        lat1 = 361;
                    double lon1;
                    if (!DBNull.Value.Equals(row["LongitudeStart"]))
                        lon1 = (double)row["LongitudeStart"];
                    else
                        lon1 = 361;
                    double lat2;
                    if (!DBNull.Value.Equals(row["LatitudeStop"]))
                        lat2 = (double)row["LatitudeStop"];
                    else
                        lat2 = 361;
                    double lon2;
                    if (!DBNull.Value.Equals(row["LongitudeStop"]))
                         lon2 = (double)row["LongitudeStop"];
                    else
                        lon2 = 361;
                    // A row adds zero, one or two points, so the list can be shorter than twice
                    // the row count.
                    if (LonLat.CorectCoordinate(lon1, lat1))
                        points.Add(new PositionPoint(lon1, lat1));
                    if (LonLat.CorectCoordinate(lon2, lat2))
                        points.Add(new PositionPoint(lon2, lat2));
				}

				UserRepsMapDS mapSouce = new UserRepsMapDS(ModInfo.GetMapDataSource());
				List<PointDescription> pd = mapSouce.Degeocode(points);
				// j walks the degeocoded descriptions in the same order the first pass added
				// points: the start point, then the stop point, and only for coordinates that pass
				// CorectCoordinate. j must advance under exactly the same conditions as that pass,
				// or each description lands on the wrong row.
				int j = 0;
				foreach (DataRow row in tab.Rows)
				{
                    double lat1;
                    if (!DBNull.Value.Equals(row["LatitudeStart"]))
                        lat1 = (double)row["LatitudeStart"];
                    else
                        lat1 = 361;
                    double lon1;
                    if (!DBNull.Value.Equals(row["LongitudeStart"]))
                        lon1 = (double)row["LongitudeStart"];
                    else
                        lon1 = 361;
                    double lat2;
                    if (!DBNull.Value.Equals(row["LatitudeStop"]))
                        lat2 = (double)row["LatitudeStop"];
                    else
                        lat2 = 361;
                    double lon2;
                    if (!DBNull.Value.Equals(row["LongitudeStop"]))
                        lon2 = (double)row["LongitudeStop"];
                    else
                        lon2 = 361;

                    // A null time difference counts as 0. The text builders receive it together
                    // with the description and the coordinates.
                    int RouteStartTimeDif=0;
                    int RouteStopTimeDif=0;
                    if (!DBNull.Value.Equals(row["RouteStartTimeDif"]))
                        RouteStartTimeDif = (int)row["RouteStartTimeDif"];
                    if (!DBNull.Value.Equals(row["RouteStopTimeDif"]))
                        RouteStopTimeDif = (int)row["RouteStopTimeDif"];


                    LonLat ll1 = new LonLat(lon1,lat1);
                    LonLat ll2 = new LonLat(lon2, lat2);
                    
					if (LonLat.CorectCoordinate(lon1, lat1))
					{
						// When Degeocode returns null, j still advances, so the rows that follow
						// stay aligned with where their points would have been. The position cells
						// keep whatever value they already had.
						if (pd != null)
						{
							PointDescription pdt=null;
							// If fewer descriptions come back than points were sent, pdt stays
							// null and the text is built from the coordinates and the time
							// difference alone.
							if(j<pd.Count)
								pdt = pd[j];
							row["RouteStartPozHtml"] = Kernel.AGS.GetDegeolocalizeHtml(pdt,RouteStartTimeDif,ll1);
							row["RouteStartPoz"] = Kernel.AGS.GetDegeolocalizeText(pdt,RouteStartTimeDif,ll1);
							if (!DBNull.Value.Equals(row["RouteStartPozHtml"]))
							{
								// Line count for the row-height calculation: each "<br/>" adds one
								// line, so "street<br/>town<br/>area" gives 2 + 1 = 3. MaxLines
								// only grows here and is never reset in this class, so the row
								// height stays at the largest count seen so far.
								int cnt = System.Text.RegularExpressions.Regex.Matches(row["RouteStartPozHtml"].ToString(), "<br/>").Count + 1;
								this.MaxLines = cnt > this.MaxLines ? cnt : this.MaxLines;
							}
						}
						j++;
					}
					else
					{
						// An invalid coordinate gets the fixed text and does not advance j,
						// because no point was sent for it.
						row["RouteStartPozHtml"] = "Brak GPS";
						row["RouteStartPoz"] = "Brak GPS";
					}

					if (LonLat.CorectCoordinate(lon2, lat2))
					{
						if (pd != null)
						{
							PointDescription pdt=null;
							if(j<pd.Count)
								pdt = pd[j];
							row["RouteStopPozHtml"] = Kernel.AGS.GetDegeolocalizeHtml(pdt,RouteStopTimeDif,ll2);
							row["RouteStopPoz"] = Kernel.AGS.GetDegeolocalizeText(pdt, RouteStopTimeDif, ll2);
							if (!DBNull.Value.Equals(row["RouteStopPozHtml"]))
							{
								int cnt = System.Text.RegularExpressions.Regex.Matches(row["RouteStopPozHtml"].ToString(), "<br/>").Count + 1;
								this.MaxLines = cnt > this.MaxLines ? cnt : this.MaxLines;
							}
						}
						j++;
					}
					else
					{
						row["RouteStopPozHtml"] = "Brak GPS";
						row["RouteStopPoz"] = "Brak GPS";
					}	
				}
			}
		}
		/// <summary>
		/// Appends the names of area stays to the start and stop position texts of each row, and
		/// returns true in every path. The vehicle check keeps another vehicle's stays off a row.
		/// </summary>
		private bool GetAreas(DataTable tab)
		{
			// The area names are added only when the configuration enables names or descriptions.
			// Otherwise the position columns keep the degeocoded text unchanged.
			bool showNames = ((XMLDocSupport)Kernel.AGS.Config).GetValue("/Reports/RSLOT_PO/ShowAreas", false);
			bool showDescs = ((XMLDocSupport)Kernel.AGS.Config).GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
			if (!showNames && !showDescs)
				return true;
            // The array holds two slots per row. Index i*2 collects the area names for the route
            // start of row i, and index i*2+1 collects them for the route stop. For example, row 3
            // uses slots 6 and 7.
            string[] sPnew = new string[tab.Rows.Count * 2];
            
			foreach (AreaStaying item in mReportData.AreaStayingList)
			{
				string aName = Kernel.Areas.JoinNames(item.name, item.desc, showNames, showDescs);

				for (int i = 0; i < tab.Rows.Count; i++)
				{
					DataRow row = tab.Rows[i];
					DateTime rStart = (DateTime)row["RouteStart"];
					DateTime rEnd = (DateTime)row["RouteStop"];
					if ((int)row["idMeasureObject"] != item.idMO)
						continue;
					// A route start or stop belongs to an area stay when its time falls in the
					// half-open interval [start, end). A time equal to item.end does not count.
					if (((DateTime)row["RouteStart"]) >= item.start && ((DateTime)row["RouteStart"]) < item.end)
					{
						// When several area stays match the same point, their names are joined
						// with "; ". An empty aName is skipped so that no empty separator appears.
						if(string.IsNullOrEmpty(sPnew[i*2]))
							sPnew[i*2] = aName;
						else if(!string.IsNullOrEmpty(aName))
							sPnew[i * 2] += "; " + aName;
					}
					if (((DateTime)row["RouteStop"]) >= item.start && ((DateTime)row["RouteStop"]) < item.end)
					{
						if (string.IsNullOrEmpty(sPnew[i * 2 + 1]))
							sPnew[i * 2 + 1] = aName;
						else if (!string.IsNullOrEmpty(aName))
							sPnew[i * 2 + 1] += "; " + aName;
					}
				}
			}
			// The names go after the degeocoded text, as a bold coloured line in the HTML column
			// and as a new line in the plain column. For example, "street<br/>town" with one area
			// becomes three lines, so MaxLines becomes at least 3.
			for (int i = 0; i < tab.Rows.Count; i++)
			{
				DataRow row = tab.Rows[i];
                if (!string.IsNullOrEmpty(sPnew[i * 2]))
				{
					row["RouteStartPozHtml"] += string.Format("<br/><font color='#0078af'><b>{0}</b></font>", sPnew[i * 2]);
                    row["RouteStartPoz"] += "\n" + sPnew[i * 2];
                    if (!DBNull.Value.Equals(row["RouteStartPozHtml"]))
                    {
                 
                        int cnt = System.Text.RegularExpressions.Regex.Matches(row["RouteStartPozHtml"].ToString(), "<br/>").Count + 1;
                        this.MaxLines = cnt > this.MaxLines ? cnt : this.MaxLines;
                    }
                }
                if (!string.IsNullOrEmpty(sPnew[i * 2 +1]))
                 {
                     row["RouteStopPozHtml"] += string.Format("<br/><font color='#0078af'><b>{0}</b></font>", sPnew[i * 2+1]);
                     row["RouteStopPoz"] += "\n" + sPnew[i * 2+1];
                     if (!DBNull.Value.Equals(row["RouteStopPozHtml"]))
                     {
                         
                         int cnt = System.Text.RegularExpressions.Regex.Matches(row["RouteStopPozHtml"].ToString(), "<br/>").Count + 1;
                         this.MaxLines = cnt > this.MaxLines ? cnt : this.MaxLines;
                     }
                }
			}
			return true;
		}

        /// <summary>
        /// Runs on a worker thread, as part of CopySeries. It loads the GPS points of each
        /// ResultTable row into RouteTable and tags every point with that row's IdEvent, so that
        /// InsertRouts can group the points into routes.
        /// </summary>
        private void GetRouteData()
        {
            // RouteTable is rebuilt from scratch for the current ResultTable.
            mReportData.RouteTable.Rows.Clear();
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();
                // The text has no placeholders. All values go in as SQL parameters. Both ends of
                // the time window are inclusive, so a point at a route's exact stop time also
                // matches a next route that starts at that same time.
                sql.Query = string.Format(
                    " SELECT idMeasureObject, time, latitude, longitude, @idEvent as IdEvent"
                    + " FROM ValuesGPS WHERE idMeasureObject = @moid AND time <= @stop"
                    + " AND time >= @start ORDER BY time;");
                sql.AddParameter("@start", SqlDbType.DateTime);
                sql.AddParameter("@stop", SqlDbType.DateTime);
                sql.AddParameter("@moid", SqlDbType.Int);
                sql.AddParameter("@idEvent", SqlDbType.Int);
                
                foreach (DataRow row in mReportData.ResultTable.Rows)
                {
                    // The query is prepared once and run once per route, with the route's own time
                    // window and IdEvent. All the results are appended into RouteTable.
                    sql.SetValue("@start", (DateTime)row["RouteStart"]);
                    sql.SetValue("@stop", (DateTime)row["RouteStop"]);
                    sql.SetValue("@moid", (int)row["idMeasureObject"]);
                    sql.SetValue("@idEvent", (System.Int32)row["IdEvent"]);

                    // Load merges rows into RouteTable. The Clear call above keeps points from a
                    // previously selected series out of the table.
                    mReportData.RouteTable.Load(sql.Execute());
                }
                sql.Close();
            }
            catch (Exception ex)
            {
                // On a read error, the error is logged and a message box is shown from the worker
                // thread. RouteTable keeps the routes loaded before the failure.
                if (sql != null)
                    sql.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (sql != null)
                    sql.Close();
            }
        }

		/// <summary>
		/// The cursor and zoom buttons share option group 1, so only one of them is checked at a
		/// time. Each one sets the mouse mode of the map.
		/// </summary>
		private void BItemCursor_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapMoveMode = MapControl.MapCtrl.EMoveMouseMapMode.Hand;
		}

		private void BItemZoomRect_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapMoveMode = MapControl.MapCtrl.EMoveMouseMapMode.ZoomRect;
		}

		/// <summary>
		/// Zooms to the types now in mVisibleTypes. With both show buttons unchecked, the list is
		/// empty.
		/// </summary>
		private void BItemShowAll_Click(object sender, EventArgs e)
		{
			MapCtrl1.MapShowVisibleObjects(mVisibleTypes.ToArray());
		}

		private void BItemShowAreas_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Checked is read as the new state of the button. The type list and the layer visibility
		/// are set to match it, and the map is redrawn.
		/// </summary>
		private void BItemShowRoutes_Click(object sender, EventArgs e)
		{
			if (BItemShowRouts.Checked)
			{
				if (!mVisibleTypes.Contains(MapObjType.ROUTE))
					mVisibleTypes.Add(MapObjType.ROUTE);
			}
			else
			{
				if (mVisibleTypes.Contains(MapObjType.ROUTE))
					mVisibleTypes.Remove(MapObjType.ROUTE);
			}
			if (mRoutsLayer != null)
				mRoutsLayer.LayerVisible = BItemShowRouts.Checked;
			MapCtrl1.MapRefresh();
		}

		private void BItemShowPoints_Click(object sender, EventArgs e)
		{
			if (BItemShowPoints.Checked)
			{
				if (!mVisibleTypes.Contains(MapObjType.POINTS))
					mVisibleTypes.Add(MapObjType.POINTS);
			}
			else
			{
				if (mVisibleTypes.Contains(MapObjType.POINTS))
					mVisibleTypes.Remove(MapObjType.POINTS);
			}
			if (mBreaksLayer != null)
				mBreaksLayer.LayerVisible = BItemShowPoints.Checked;
			MapCtrl1.MapRefresh();
		}

		private void CheckMapButtons()
		{
			BItemShowRouts.Checked = mVisibleTypes.Contains(MapObjType.ROUTE);
			BItemShowPoints.Checked = mVisibleTypes.Contains(MapObjType.POINTS);
		}

		/// <summary>
		/// cancelEnable controls only the Cancel button, and every other listed item follows
		/// enable. The digital map button is not touched here, and the export sub-items sit under
		/// their parent buttons.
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
			CBoxCars.Enabled = enable;
		}
		
		private void BItemCancelAll_Click(object sender, EventArgs e)
		{
			// Cancelling is offered only while a print or export is running.
			if (BgdPrinter.IsBusy)
				if(TorlafenMessageBox.Show(LC.Localizer["UserReports.CancelAll"],LC.Localizer["Messages.Question"],MessageBoxButtons.YesNo,MessageBoxIconA.Question) == DialogResult.Yes)
				{
					// The data worker is cancelled too, but BgdData_DoWork never checks for
					// cancellation, so that load still runs to completion.
					BgdData.CancelAsync();
					BgdPrinter.CancelAsync();
				}
		}

        /// <summary>
        /// CopySeries runs for whatever mActSeriesItem holds when the worker starts. It writes
        /// ResultTable, RouteTable and MaxLines off the UI thread.
        /// </summary>
        void BgdData_DoWork(object sender, DoWorkEventArgs e)
        {
			BgdWorkerParams pr = (BgdWorkerParams)e.Argument;
            CopySeries(this.mActSeriesItem);
        }
        /// <summary>
        /// This runs on the UI thread once CopySeries has finished. It rebuilds the table rows and
        /// redraws the map layers for the new series.
        /// </summary>
        void BgdData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler runs whether CopySeries succeeded or threw. The table is rebuilt from
            // whatever ResultTable then holds.
            base.ParentReportForm.RefreshFromChild(false);
            EnableButtons(true, false);
            base.ParentReportForm.EnableButtons(true);
			MapCtrl1.Enabled = true;
            TableView.BeginUpdate();
            TableView.ClearRows();
            // The row height is 14 pixels per text line plus 4 pixels of padding. For example,
            // MaxLines = 3 gives 46 pixels. When MaxLines is 0 the result is 4, which the check
            // below replaces with 18.
            TableView.TableModel.RowHeight = (14 * this.MaxLines) + 4;
            if (TableView.TableModel.RowHeight < 10)
                TableView.TableModel.RowHeight = 18;

            // When both position columns are hidden, the multi-line text is not shown, so a
            // single-line height is used.
            if (!ColRouteStartPoz.Visible && !ColRouteStopPoz.Visible)
                TableView.TableModel.RowHeight = 18;
            // AddRows fills each row's tag from IndexNames, which TableView_SelectionChanged and
            // AfterMenuClik read.
            TableView.AddRows(ReportData.ResultTable);
			TableView.EndUpdate();
			RefreshMap();
            // Previous and Next are enabled only when a neighbouring series exists.
            this.BItemPrev.Enabled = CBoxItemSeries.SelectedIndex > 0;
            this.BItemNext.Enabled = CBoxItemSeries.SelectedIndex < CBoxItemSeries.Items.Count - 1;
        }

		/// <summary>
		/// An exception thrown in any loop reaches BgdPrinter_RunWorkerCompleted as e.Error. When
		/// the mode is None, the worker does nothing.
		/// </summary>
		private void BgdPrinter_DoWork(object sender, DoWorkEventArgs e)
		{
			BgdWorkerParams pr = (BgdWorkerParams)e.Argument;
			switch (mWorkerMode)
			{
				case EBgdWorkerMode.ExportExcel:
					ExportExcel(pr.ReportElements, pr.FolderPath);
					break;
                case EBgdWorkerMode.ExportExcelCar:
                    this.ExportExcelCar(pr.ReportElements, pr.FolderPath);
                    break;
                case EBgdWorkerMode.ExportPdf:
					ExportPdf(pr.ReportElements, pr.FolderPath);
					break;
                case EBgdWorkerMode.ExportPdfCar:
                    this.ExportPdfCar(pr.ReportElements, pr.FolderPath);
                    break;
                case EBgdWorkerMode.Print:
					PrintReports(pr.ReportElements, pr.PrinterSettings);
					break;
			}
		}

		/// <summary>
		/// Runs on the UI thread. The status format depends on the current mode, so a report that
		/// arrives after the mode is reset shows the ready text.
		/// </summary>
		private void BgdPrinter_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
            // Progress state is either a SeriesItem or a vehicle name string. The loops in this
            // class always send the name.
            string txt = "";
            SeriesItem infs = e.UserState as SeriesItem;
            if (infs != null)
            {
                txt = string.Format("{0} dzień: {1}",infs.MOName, infs.StartTime.ToString("dd-MM-yyyy"));
            }
            else
            {
                txt = e.UserState.ToString();
            }

			if (mWorkerMode == EBgdWorkerMode.ExportExcel || mWorkerMode == EBgdWorkerMode.ExportPdf||mWorkerMode == EBgdWorkerMode.ExportExcelCar || mWorkerMode == EBgdWorkerMode.ExportPdfCar)
				base.ParentReportForm.ReportStatusText = string.Format(LC.Localizer["UserReports.StatusExportFormat"], txt);
			else if (mWorkerMode == EBgdWorkerMode.Print)
				base.ParentReportForm.ReportStatusText = string.Format(LC.Localizer["UserReports.StatusPrintFormat"], txt);
			else
				base.ParentReportForm.ReportStatusText = LC.Localizer["Common.Ready"];
		}

		/// <summary>
		/// Runs after cancel, error and success alike. Cancel clears the status text, an error
		/// shows its message, and success shows the ready text.
		/// </summary>
		private void BgdPrinter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
				Logs.Log(Logs.LogLevel.Error,e.Error);
			if (e.Cancelled)
				base.ParentReportForm.ReportStatusText = "";
			else if (e.Error != null)
				base.ParentReportForm.ReportStatusText = e.Error.Message;
			else
				base.ParentReportForm.ReportStatusText = LC.Localizer["Common.Ready"];
			
			base.ParentReportForm.RefreshFromChild(false);
			mWorkerMode = EBgdWorkerMode.None;
            EnableButtons(true, false);
            base.ParentReportForm.EnableButtons(true);
			MapCtrl1.Enabled = true;
			// After a print or export, the table and map are reloaded for the selected series. The
			// loops overwrote ResultTable and the map layers with other series.
			RefreshTableMap();
		}

		/// <summary>
		/// Consecutive rows with the same series number for this vehicle are grouped into one
		/// SeriesItem. Its start time is the RouteStart of the first row in the group. The
		/// dataTable argument is not read; the method always scans ResultTableTmp.
		/// </summary>
		private IEnumerable<SeriesItem> GetCarSeries(MeasureObjectObj car, DataTable dataTable)
		{
			// Example: rows of this vehicle with series 4, 4 and 5 give two items, and the first
			// holds two routes. The whole list is built before it is returned, so the loops can go
			// through it while CopySeries rewrites ResultTable.
			SeriesItem last = null;
			IList<SeriesItem> cars = new List<SeriesItem>();
			foreach (DataRow row in mReportData.ResultTableTmp.Rows)
			{
				if ((int)row["idMeasureObject"] == car.Index)
				{
					int series = (int)row["Series"];
					if (last == null || last.Series != series)
					{
						DateTime st = (DateTime)row["RouteStart"];
						last = new SeriesItem(series, st, car.Index, (car).Name);
						// RoutesData is keyed by IdEvent, so a duplicate IdEvent within one series
						// throws when it is added.
						last.RoutesData.Add((int)row["IdEvent"], row);
						cars.Add(last);
					}
					else
						last.RoutesData.Add((int)row["IdEvent"], row);
				}
			}
			return cars;
		}

        /// <summary>
        /// Runs on the BgdPrinter thread. For each vehicle and series it copies the series into
        /// ResultTable, rebuilds the layers on the UI thread through Invoke, and writes one file.
        /// Cancellation is checked before each vehicle, before each series, and after the layers
        /// are cleared.
        /// </summary>
        private void ExportPdf(ReportElements re, string selectedPath)
		{
            for (int j = 0; j < CBoxCars.Items.Count; j++)
            {
                if (BgdPrinter.CancellationPending)
                    return;
                MeasureObjectObj car = (CBoxCars.Items[j] as MeasureObjectObj);
                BgdPrinter.ReportProgress(1, car.Name);
                string carName = AGS.DelInvalidFileNameChars(car.Name);
                // One file is written per vehicle and per day. The file name is the cleaned
                // vehicle name plus the local date. Two series on the same local day overwrite
                // each other's file.
                foreach (SeriesItem si in GetCarSeries(car, mReportData.ResultTableTmp))
                {
                    if (BgdPrinter.CancellationPending)
                        return;
                    string fnameTmp = string.Format("{0}\\{1}_{2}.pdf", selectedPath, carName, si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"));
                    CopySeries(si);
                    // Invoke blocks until the UI thread has run the call, so the layer change has
                    // finished before the loop continues.
                    Invoke((MethodInvoker)ClearLayers);
                    if (BgdPrinter.CancellationPending)
                        return;
                    Invoke((MethodInvoker)delegate { InsertRouts(si, true); InsertBreaks(true); });

                    // The header line holds the local date and the vehicle name, built by
                    // FormatCarDayReportParameter.
                    RepViewHeader repHeader = new RepViewHeader(re, FormatCarDayReportParameter(car.Name, si.StartTime), true);
                    ExportByMSRepView repViewExp = new ExportByMSRepView();
                    // The map image is taken from the control's current Image. If none is
                    // available, GetMapImg returns a 1x1 bitmap.
                    repViewExp.Export(mReportData.ResultTable, ExportType.PDF, fnameTmp, repHeader, GetMapImg());
                }
            }
		}

		/// <summary>
		/// The same steps as ExportPdf, writing .xls files with the same vehicle-and-date file
		/// names.
		/// </summary>
		private void ExportExcel(ReportElements re, string selectedPath)
		{
            for (int j = 0; j < CBoxCars.Items.Count; j++)
            {
                if (BgdPrinter.CancellationPending)
                    return;
                MeasureObjectObj car = (CBoxCars.Items[j] as MeasureObjectObj);
                BgdPrinter.ReportProgress(1, car.Name);
                string carName = AGS.DelInvalidFileNameChars(car.Name);
                foreach (SeriesItem si in GetCarSeries(car, mReportData.ResultTableTmp))
                {
                    if (BgdPrinter.CancellationPending)
                        return;
                    string fnameTmp = string.Format("{0}\\{1}_{2}.xls", selectedPath, carName, si.StartTime.ToLocalTime().ToString("yyyy-MM-dd"));
                    CopySeries(si);
                    Invoke((MethodInvoker)ClearLayers);
                    if (BgdPrinter.CancellationPending)
                        return;
                    Invoke((MethodInvoker)delegate { InsertRouts(si, true); InsertBreaks(true); });

                    RepViewHeader repHeader = new RepViewHeader(re, FormatCarDayReportParameter(car.Name, si.StartTime), true);
                    ExportByMSRepView repViewExp = new ExportByMSRepView();
                    repViewExp.Export(mReportData.ResultTable, ExportType.EXCEL, fnameTmp, repHeader, GetMapImg());
                }
            }
		}


        private void ExportExcelCar(ReportElements re, string selectedPath)
        {
            this.ExportByCar(re, selectedPath, ExportType.EXCEL);
        }
        private void ExportPdfCar(ReportElements re, string selectedPath)
        {
            this.ExportByCar(re, selectedPath, ExportType.PDF);
        }
        /// <summary>
        /// Writes one file per vehicle for the whole period. It uses all of that vehicle's rows
        /// instead of one series, with no map image and no layer changes. ResultTable is not used
        /// here.
        /// </summary>
        private void ExportByCar(ReportElements re, string selectedPath, ExportType exportType)
        {
            string fnameTmp = selectedPath;
            // Clone copies the schema only. localData is cleared for each vehicle and then
            // refilled from ResultTableTmp with that vehicle's rows.
            DataTable localData = mReportData.ResultTableTmp.Clone();
            for (int j = 0; j < CBoxCars.Items.Count; j++)
            {
                MeasureObjectObj car = (CBoxCars.Items[j] as MeasureObjectObj);
                localData.Clear();
                foreach (DataRow row in mReportData.ResultTableTmp.Rows)
                {
                    if ((int)row["idMeasureObject"] == car.Index)
                    {
                        if (BgdPrinter.CancellationPending)
                            return;
                        // ImportRow copies the row's values, so the degeocoding and area texts
                        // below change only the local copy, not ResultTableTmp.
                        localData.ImportRow(row);
                    }
                }
                string st = "od {0} do {1} ";
                string startDate = Params.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
                string stopDate = Params.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
                st = string.Format(st, startDate, stopDate);
                string carName = AGS.DelInvalidFileNameChars(car.Name);
                string preffix = (exportType == ExportType.EXCEL ? "xls" : "pdf");
                // The file name has the form "vehicle [od dd-MM-yyyy do dd-MM-yyyy ].pdf" or
                // ".xls". It includes the trailing space of the range text.
                fnameTmp = string.Format("{0}\\{1} [{2}].{3}", selectedPath, carName, st, preffix);
                // The cleaned vehicle name goes to the progress report, while the day-based loops
                // report the raw name.
                BgdPrinter.ReportProgress(1, carName);
                // Degeocoding and area names are applied to the vehicle's whole period at once,
                // without splitting by series.
                this.DegeoTable(localData);
                if (BgdPrinter.CancellationPending)
                    return;
                this.GetAreas(localData);
                if (BgdPrinter.CancellationPending)
                    return;
                RepViewHeader repHeader = new RepViewHeader(re, string.Format("{0} {1}, {2}",LC.Localizer["StdReports.Vehicle__"],car.Name, st), true);
                ExportByMSRepView repViewExp = new ExportByMSRepView();
                repHeader.RepSymbol = "RDTP_PO_ByCar";
                repViewExp.Export(localData, exportType, fnameTmp, repHeader);
            }
        }

		/// <summary>
		/// The same steps as ExportPdf, but each series is sent to the printer chosen in the print
		/// dialog.
		/// </summary>
		private void PrintReports(ReportElements re, PrinterSettings printerSettings)
		{
            for (int j = 0; j < CBoxCars.Items.Count; j++)
            {
                if (BgdPrinter.CancellationPending)
                    return;
                MeasureObjectObj car = (CBoxCars.Items[j] as MeasureObjectObj);
                BgdPrinter.ReportProgress(1, car.Name);
                string carName = AGS.DelInvalidFileNameChars(car.Name);
                foreach (SeriesItem si in GetCarSeries(car,mReportData.ResultTableTmp))
                {
                    if (BgdPrinter.CancellationPending)
                        return;
                    CopySeries(si);
                    Invoke((MethodInvoker)ClearLayers);
                    if (BgdPrinter.CancellationPending)
                        return;
                    Invoke((MethodInvoker)delegate { InsertRouts(si, true); InsertBreaks(true); });

                    RepViewHeader repHeader = new RepViewHeader(re, FormatCarDayReportParameter(car.Name, si.StartTime), true);
                    PrintByMSRepView repViewPrint = new PrintByMSRepView();
                    repViewPrint.Print(mReportData.ResultTable, repHeader, GetMapImg(), printerSettings);
                }
            }

		}

        /// <summary>
        /// The long run of spaces separates the date part from the vehicle part of the header line.
        /// </summary>
        private string FormatCarDayReportParameter(string carName, DateTime startTime)
        {
            return string.Format("{0}: {1},         {2} {3}",
                        LC.Localizer["UserReports.HeadLabelDate"], startTime.ToLocalTime().ToString("yyyy-MM-dd"),
                        LC.Localizer["StdReports.Vehicle__"], carName);
        }


		/// <summary>
		/// Only a single selected row with both start coordinates highlights its route. Multiple
		/// selection, a row without a tag, or missing coordinates leave the map unchanged.
		/// </summary>
		void TableView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			XPTable.Models.Row[] selectedRow = base.BrwsTable.SelectedItems;
			if (selectedRow.Length == 1)
			{
				if (selectedRow[0].Tag != null)
				{
					IList lst = (IList)selectedRow[0].Tag;

					if (lst[1] == DBNull.Value || lst[2] == DBNull.Value)
						return;
					PositionPoint pp = new LonLat();
					pp.Longitude = (double)lst[2];
					pp.Latitude = (double)lst[1];
					// Tag index 0 is IdEvent, which is also the route number used by InsertRouts
					// and the marker tag set by InsertBreaks.
					int num = (int)lst[0];
					Route route = HighlightSelectet(num);
					if (route != null)
						MapCtrl1.ShowObjectOnMap(route);
					else
						MapCtrl1.RefreshMapView();
				}
			}
		}

		private void MIShowExternalMap_Click(object sender, EventArgs e)
		{
			ShowOutSideMap();
		}

		/// <summary>
		/// Opens an external map page in the default browser for the last cursor position.
		/// </summary>
		private void ShowOutSideMap()
		{
			// Coordinates above 360 mean that no valid cursor position has been saved.
			if (mLonLat == null || mLonLat.Latitude > 360 || mLonLat.Longitude > 360)
				return;
			// The coordinates are formatted with the en-US culture so that the decimal separator
			// in the URL is always a dot.
			var usCulture = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
			// The query holds the latitude and the longitude with five decimal places, followed by
			// the coordinate text in parentheses.
			System.Diagnostics.ProcessStartInfo psRd = new System.Diagnostics.ProcessStartInfo(
				string.Format(usCulture, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl",
				mLonLat.Latitude, mLonLat.Longitude, (mLonLat).ToString()));
			// The URL is opened through the shell, which passes it to the default browser. Any
			// failure to start the process is ignored.
			psRd.UseShellExecute = true;
			try
			{
				System.Diagnostics.Process.Start(psRd);
			}
			catch
			{
			}
		}

		/// <summary>
		/// A new LonLat is made from the event value on every mouse move over the map.
		/// </summary>
		private void SaveCurrentCoords(object sender, Torlafen.MapControl.LonLatEventArgs e)
		{
			mLonLat = new LonLat(e.LL);
		}

        /// <summary>
        /// The panel is shown with this control's owner as its owner. When it is already visible,
        /// nothing happens.
        /// </summary>
        private void BtnDigMapCfg_Click(object sender, EventArgs e)
        {
            mDigLayerPanel.MinimizeBox = false;
            mDigLayerPanel.MaximizeBox = false;
            if (!mDigLayerPanel.Visible)
                mDigLayerPanel.Show(this.Owner);
        }
        private DigitLayersPanel mDigLayerPanel;
        BackgroundWorker BgdData;
        /// <summary>
        /// The largest line count of any position text found by DegeoTable and GetAreas.
        /// BgdData_RunWorkerCompleted turns it into the row height.
        /// </summary>
        int MaxLines=0;
        XPTable.Models.Column ColRouteStartPoz;
        XPTable.Models.Column ColRouteStopPoz;
        private DevComponents.DotNetBar.ButtonItem BItemExcelAll_CarDay;
        private DevComponents.DotNetBar.ButtonItem BItemExcelAll_Car;
        private DevComponents.DotNetBar.ButtonItem BItemPdfAll_CarDay;
        private DevComponents.DotNetBar.ButtonItem BItemPdfAll_Car;
	}

}
