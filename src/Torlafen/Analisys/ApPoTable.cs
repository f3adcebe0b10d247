/*
 * Shows a vehicle's report events as a filterable list beside a map, with a detail table for the
 * selected event. SetContent needs ReportData already assigned: it fills the header, builds the
 * list rows from the event list and, when the maps module is loaded, draws every event on named
 * map layers. The toolbar buttons then rebuild the list from the same event list and show or hide
 * layers. Selecting one row fills the detail table, highlights the event on the map and enables
 * map preview, print and PDF export, which render the current map bitmap under a header built from
 * the event and user settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using static Torlafen.Maps.MInf;
using Torlafen.Maps;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.ResData.Properties;
using Torlafen.Utils;
using Torlafen.Maps.Properties;
using FentaTo;
using Torlafen.MapControl;
using Torlafen.ResData;
using Torlafen.Plugins;

#pragma warning disable 1591

namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for ApPoTable.
	/// </summary>
	public partial class ApPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Report parameters set by SetContent; until then it is null and the title shows no
		/// vehicle name.
		/// </summary>
		private ApPoParamsObj mParams;
		/// <summary>
		/// Full event set of the report; SetContent, the filter buttons and the areas view all read
		/// its Events list, so it must be assigned before SetContent runs.
		/// </summary>
		private ApPoDataSet mReportData;

		private RepHeader ApPoHead;
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.PanelEx PanelMap;
		private DevComponents.DotNetBar.PanelEx PanelEvents;
		private XPTable.Models.ColumnModel ColumnModelObj;
		private XPTable.Models.TableModel TableModelObj;
		private XPTable.Models.ImageColumn EventImageCol;
		private XPTable.Models.TextColumn EventDescCol;
		private XPTable.Models.TextColumn DescNameCol;
		private XPTable.Models.TextColumn DescValueCol;
		private XPTable.Models.Table EventTable;
		private System.Windows.Forms.ImageList ImageListEvents;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private XPTable.Models.Table DescTable;
		private XPTable.Models.TableModel DescTableModel;
		private XPTable.Models.ColumnModel DescColumnModel;
		private DevComponents.DotNetBar.Bar bar1;
		private DevComponents.DotNetBar.ButtonItem BItemRoutes;
		private DevComponents.DotNetBar.ButtonItem BItemStops;
		private DevComponents.DotNetBar.ButtonItem BItemFuel;
		private DevComponents.DotNetBar.ButtonItem BItemAlerts;
		private DevComponents.DotNetBar.ButtonItem BItemAreas;
		private DevComponents.DotNetBar.ButtonItem BItemAreasView;
		private DevComponents.DotNetBar.ButtonItem BItemOtherEvents;
		protected DevComponents.DotNetBar.SuperTooltip Tooltips;
		private DevComponents.DotNetBar.Bar PrintMapBar;
		private DevComponents.DotNetBar.ButtonItem BItemMapPreview;
		private DevComponents.DotNetBar.ButtonItem BItemPrintMap;
		private DevComponents.DotNetBar.ButtonItem BItemExportMapToPDF;
		private DevComponents.DotNetBar.ButtonItem BItemSearch;
		private System.Windows.Forms.ContextMenuStrip MapContextMenu;
		private System.Windows.Forms.ToolStripMenuItem MItemShowOnOtherMap;
		/// <summary>
		/// Created only in InitContent and only when the maps module is loaded, so it stays null
		/// otherwise; methods that draw check for null first.
		/// </summary>
		private MapCtrl MapCtrl1;

		/// <summary>
		/// Both constructors make the header the base class's Header and apply the current language
		/// before InitContent runs.
		/// </summary>
		public ApPoTable() 
		{
			InitializeComponent();
			Header = ApPoHead;
			Localize();
		}
		public ApPoTable(FBaseDockReport parent) : base(parent, ContentType.TableMap)
		{
			InitializeComponent();
			Header = ApPoHead;
      Localize();
		}

		#region Properties

			/// <summary>
			/// Assigned from outside; this class only reads its Events list.
			/// </summary>
			public ApPoDataSet ReportData
			{
				get { return mReportData; }
				set { mReportData = value; }
			}

			public ApPoParamsObj Params
			{
				get { return this.mParams; }
				set { this.mParams = value;}
			}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The generate handler is removed before the map is disposed so the map cannot call
			// back into this form during or after its disposal.
			if(MapCtrl1 != null)
			{
				MapCtrl1.OnStartStopGenerate -= new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
				MapCtrl1.Dispose();
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.EventTable = new XPTable.Models.Table();
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.EventImageCol = new XPTable.Models.ImageColumn();
            this.EventDescCol = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.DescValueCol = new XPTable.Models.TextColumn();
            this.DescNameCol = new XPTable.Models.TextColumn();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.PanelEvents = new DevComponents.DotNetBar.PanelEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.BItemRoutes = new DevComponents.DotNetBar.ButtonItem();
            this.BItemStops = new DevComponents.DotNetBar.ButtonItem();
            this.BItemFuel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAlerts = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAreas = new DevComponents.DotNetBar.ButtonItem();
            this.BItemOtherEvents = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAreasView = new DevComponents.DotNetBar.ButtonItem();
            this.DescTable = new XPTable.Models.Table();
            this.DescColumnModel = new XPTable.Models.ColumnModel();
            this.DescTableModel = new XPTable.Models.TableModel();
            this.ApPoHead = new Torlafen.Reports.RepHeader();
            this.ImageListEvents = new System.Windows.Forms.ImageList(this.components);
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.PrintMapBar = new DevComponents.DotNetBar.Bar();
            this.BItemMapPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPrintMap = new DevComponents.DotNetBar.ButtonItem();
            this.BItemExportMapToPDF = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            this.MapContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemShowOnOtherMap = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.EventTable)).BeginInit();
            this.PanelEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PrintMapBar)).BeginInit();
            this.MapContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // EventTable
            // 
            this.EventTable.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.EventTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EventTable.ColumnModel = this.ColumnModelObj;
            this.EventTable.EnableWordWrap = true;
            this.EventTable.FullRowSelect = true;
            this.EventTable.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.EventTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.EventTable.Location = new System.Drawing.Point(0, 27);
            this.EventTable.MinimumSize = new System.Drawing.Size(200, 0);
            this.EventTable.Name = "EventTable";
            this.EventTable.Size = new System.Drawing.Size(326, 254);
            this.EventTable.TabIndex = 1;
            this.EventTable.TableModel = this.TableModelObj;
            this.EventTable.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.EventTable.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.EventTable.SelectionChanged += OnSelectionChanged;

            this.EventTable.Resize += new System.EventHandler(OnEventTableResize);
            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.EventImageCol,
            this.EventDescCol});
            this.EventImageCol.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.EventImageCol.DrawText = false;
            this.EventImageCol.Width = 20;
            this.EventDescCol.Editable = false;
            this.EventDescCol.Width = 175;
            this.TableModelObj.RowHeight = 48;

            this.DescValueCol.Editable = false;
            this.DescValueCol.Sortable = false;
            this.DescValueCol.Width = 145;
            this.DescNameCol.Editable = false;
            this.DescNameCol.Sortable = false;
            // 
            // PanelMap
            // 

            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(332, 48);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(489, 506);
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
            // PanelEvents
            // 
            this.PanelEvents.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelEvents.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.PanelEvents.Controls.Add(this.bar1);
            this.PanelEvents.Controls.Add(this.DescTable);
            this.PanelEvents.Controls.Add(this.EventTable);
            this.PanelEvents.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelEvents.Location = new System.Drawing.Point(0, 26);
            this.PanelEvents.MinimumSize = new System.Drawing.Size(210, 0);
            this.PanelEvents.Name = "PanelEvents";
            this.PanelEvents.Padding = new System.Windows.Forms.Padding(1);
            this.PanelEvents.Size = new System.Drawing.Size(327, 528);
            this.PanelEvents.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelEvents.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelEvents.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelEvents.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelEvents.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelEvents.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelEvents.Style.GradientAngle = 90;
            this.PanelEvents.TabIndex = 10;
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemRoutes,
            this.BItemStops,
            this.BItemFuel,
            this.BItemAlerts,
            this.BItemAreas,
            this.BItemOtherEvents,
            this.BItemAreasView});
            this.bar1.Location = new System.Drawing.Point(1, 1);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(325, 22);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 3;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // BItemRoutes
            // 
            this.BItemRoutes.AutoCheckOnClick = true;
            this.BItemRoutes.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemRoutes.Name = "BItemRoutes";
            this.BItemRoutes.Text = "buttonItem1";
            this.BItemRoutes.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemStops
            // 
            this.BItemStops.AutoCheckOnClick = true;
            this.BItemStops.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemStops.Name = "BItemStops";
            this.BItemStops.Text = "buttonItem2";
            this.BItemStops.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemFuel
            // 
            this.BItemFuel.AutoCheckOnClick = true;
            this.BItemFuel.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemFuel.Name = "BItemFuel";
            this.BItemFuel.Text = "buttonItem3";
            this.BItemFuel.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemAlerts
            // 
            this.BItemAlerts.AutoCheckOnClick = true;
            this.BItemAlerts.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemAlerts.Name = "BItemAlerts";
            this.BItemAlerts.Text = "buttonItem4";
            this.BItemAlerts.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemAreas
            // 
            this.BItemAreas.AutoCheckOnClick = true;
            this.BItemAreas.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemAreas.Name = "BItemAreas";
            this.BItemAreas.Text = "buttonItem1";
            this.BItemAreas.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemOtherEvents
            // 
            this.BItemOtherEvents.AutoCheckOnClick = true;
            this.BItemOtherEvents.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemOtherEvents.Name = "BItemOtherEvents";
            this.BItemOtherEvents.Text = "buttonItem1";
            this.BItemOtherEvents.Click += new System.EventHandler(this.OnBItemFilterClick);
            // 
            // BItemAreasView
            // 
            this.BItemAreasView.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemAreasView.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemAreasView.Name = "BItemAreasView";
            this.BItemAreasView.Text = "buttonItem1";
            this.BItemAreasView.Click += new System.EventHandler(this.OnBItemAreavViewClick);
            // 
            // DescTable
            // 
            this.DescTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.DescTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescTable.ColumnModel = this.DescColumnModel;
            this.DescTable.EnableWordWrap = true;
            this.DescTable.FullRowSelect = true;
            this.DescTable.GridColor = System.Drawing.SystemColors.ControlDark;
            this.DescTable.GridLines = XPTable.Models.GridLines.Both;
            this.DescTable.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DescTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.DescTable.Location = new System.Drawing.Point(1, 287);
            this.DescTable.MinimumSize = new System.Drawing.Size(200, 0);
            this.DescTable.Name = "DescTable";
            this.DescTable.NoItemsText = "";
            this.DescTable.Size = new System.Drawing.Size(326, 240);
            this.DescTable.TabIndex = 2;
            this.DescTable.TableModel = this.DescTableModel;
            this.DescTable.Text = "desctable";
            this.DescTable.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.DescTable.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DescTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(OnDescSelectionChanged);

            this.DescTable.Resize += new System.EventHandler(OnDescTableResize);
            this.DescColumnModel.Columns.AddRange(new XPTable.Models.Column[] { this.DescNameCol, this.DescValueCol });
            this.DescTableModel.RowHeight = 48;
            // 
            // ApPoHead
            // 
            this.ApPoHead.BackColor = System.Drawing.Color.White;
            this.ApPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.ApPoHead.Location = new System.Drawing.Point(0, 0);
            this.ApPoHead.MainDescName = "Pojazd";
            this.ApPoHead.Name = "ApPoHead";
            this.ApPoHead.Size = new System.Drawing.Size(821, 26);
            this.ApPoHead.TabIndex = 5;
            // 
            // imageListEvents
            // 
            this.ImageListEvents.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageListEvents.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageListEvents.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandableControl = this.PanelEvents;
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
            this.expandableSplitter1.Location = new System.Drawing.Point(327, 26);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 528);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 11;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnSplitterExpandedChanging);
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnSplitterExpandedChanged);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // PrintMapBar
            // 
            this.PrintMapBar.AntiAlias = true;
            this.PrintMapBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.PrintMapBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemMapPreview,
            this.BItemPrintMap,
            this.BItemExportMapToPDF,
            this.BItemSearch});
            this.PrintMapBar.Location = new System.Drawing.Point(332, 26);
            this.PrintMapBar.Name = "PrintMapBar";
            this.PrintMapBar.Size = new System.Drawing.Size(489, 22);
            this.PrintMapBar.Stretch = true;
            this.PrintMapBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.PrintMapBar.TabIndex = 12;
            this.PrintMapBar.TabStop = false;
            this.PrintMapBar.Text = "bar2";
            // 
            // BItemMapPreview
            // 
            this.BItemMapPreview.Enabled = false;
            this.BItemMapPreview.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemMapPreview.Name = "BItemMapPreview";
            this.BItemMapPreview.Text = "buttonItem1";
            this.BItemMapPreview.Click += new System.EventHandler(this.OnBItemMapPreviewCLick);
            // 
            // BItemPrintMap
            // 
            this.BItemPrintMap.Enabled = false;
            this.BItemPrintMap.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemPrintMap.Name = "BItemPrintMap";
            this.BItemPrintMap.Text = "buttonItem2";
            this.BItemPrintMap.Click += new System.EventHandler(this.OnBItemProntMapClick);
            // 
            // BItemExportMapToPDF
            // 
            this.BItemExportMapToPDF.Enabled = false;
            this.BItemExportMapToPDF.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemExportMapToPDF.Name = "BItemExportMapToPDF";
            this.BItemExportMapToPDF.Text = "buttonItem3";
            this.BItemExportMapToPDF.Click += new System.EventHandler(this.OnBItemExportMapToPDFClick);
            // 
            // BItemSearch
            // 
            this.BItemSearch.Image = global::Torlafen.Analisys.Properties.Resources.gumka;
            this.BItemSearch.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "buttonItem1";
            this.BItemSearch.Click += new System.EventHandler(this.OnBItemSearchClick);
            // 
            // MapContextMenu
            // 
            this.MapContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemShowOnOtherMap});
            this.MapContextMenu.Name = "MapContextMenu";
            this.MapContextMenu.Size = new System.Drawing.Size(167, 26);
            // 
            // MItemShowOnOtherMap
            // 
            this.MItemShowOnOtherMap.Name = "MItemShowOnOtherMap";
            this.MItemShowOnOtherMap.Size = new System.Drawing.Size(166, 22);
            this.MItemShowOnOtherMap.Text = "Mapa zewnetrzna";
            this.MItemShowOnOtherMap.Click += new System.EventHandler(this.OnMItemShowOnMapClick);
            // 
            // ApPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 554);
            this.Controls.Add(this.PanelMap);
            this.Controls.Add(this.PrintMapBar);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.PanelEvents);
            this.Controls.Add(this.ApPoHead);
            this.DoubleBuffered = true;
            this.Name = "ApPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.EventTable)).EndInit();
            this.PanelEvents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DescTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PrintMapBar)).EndInit();
            this.MapContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		#region IFormInitialize Members
		/// <summary>
		/// Ids of the areas already drawn on the "Areas" layer; AddAreaToLayer checks it so an area
		/// visited by several enter or leave events is drawn once.
		/// </summary>
		private List<int> mVisibleAreas = new List<int>();
		/// <summary>
		/// The order of steps matters: event icons, button states, tags and tooltips are set first,
		/// then the map and its layers when the maps module is present, and ClearContent last so
		/// the view starts empty.
		/// </summary>
		public override bool InitContent()
		{
			Header = ApPoHead;
			EventDescCol.Renderer = new GTextRenderer(GTextWrapMode.Letter);
			// SetupList picks a row icon with ImageListEvents.Images[(int)ev.Type], so the order
			// of these additions must follow the numeric order of the EventType values.
			ImageListEvents.Images.Add(Reports.Properties.Resources.ReportGPS16); 
			ImageListEvents.Images.Add(ResData.Properties.Resources.Parking); 
			ImageListEvents.Images.Add(ResData.Properties.Resources.FuelBlue16); 
			ImageListEvents.Images.Add(Reports.Properties.Resources.ReportFuel16);
			ImageListEvents.Images.Add(ResData.Properties.Resources.AreaExist16); 
			ImageListEvents.Images.Add(ResData.Properties.Resources.AreaNotExist16); 
			ImageListEvents.Images.Add(ResData.Properties.Resources.RedFlag16); 
			ImageListEvents.Images.Add(Reports.Properties.Resources.ReportEvent16);

			BItemAlerts.Image = ResData.Properties.Resources.RedFlag16;
			BItemAreas.Image = ResData.Properties.Resources.AreaExist16;
			BItemFuel.Image = Reports.Properties.Resources.ReportFuel16;
			BItemRoutes.Image = Reports.Properties.Resources.ReportGPS16;
			BItemStops.Image = ResData.Properties.Resources.Parking;
			BItemOtherEvents.Image = Reports.Properties.Resources.ReportEvent16;
			BItemAreasView.Image = Maps.Properties.Resources.eye;
			BItemMapPreview.Image = Reports.Properties.Resources.Preview16;
		    BItemPrintMap.Image = Reports.Properties.Resources.Printer16;
			BItemExportMapToPDF.Image = Reports.Properties.Resources.exportpdf16;
			BItemSearch.Image = ResData.Properties.Resources.Find16;

		    // Each filter starts from a stored setting and is shown when the setting is absent
		    // (default true).
		    BItemAlerts.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowAlerts", true);
		    BItemAreas.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowAreas", true);
		    BItemFuel.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowFuel", true);
		    BItemRoutes.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowRoutes", true);
		    BItemStops.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowStops", true);
		    BItemOtherEvents.Checked = AGS.Config.GetValue("/Reports/AP_PO/ShowEvents", true);
		    // OnBItemFilterClick casts a clicked button's Tag back to EventType to decide which
		    // layers to switch, so each filter button needs one of these tags.
		    BItemAlerts.Tag = EventType.Alarm;
		    BItemAreas.Tag = EventType.AreaEnter;
		    BItemFuel.Tag = EventType.FuelTank;
		    BItemRoutes.Tag = EventType.Route;
		    BItemStops.Tag = EventType.Stop;
		    BItemOtherEvents.Tag = EventType.Event;
		    Tooltips.SetSuperTooltip(BItemAlerts, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideAlertsTitle"], "", LC.Localizer["Analisys.ShowHideAlertsHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemAreas, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideAreasTitle"], "", LC.Localizer["Analisys.ShowHideAreasHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemFuel, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideFuelTitle"], "", LC.Localizer["Analisys.ShowHideFuelHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemOtherEvents, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideOtherTitle"], "", LC.Localizer["Analisys.ShowHideOtherHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemAreasView, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideAreasViewTitle"], "", LC.Localizer["Analisys.ShowHideAreasViewHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemRoutes, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideRoutesTitle"], "", LC.Localizer["Analisys.ShowHideRoutesHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemStops, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ShowHideStopsTitle"], "", LC.Localizer["Analisys.ShowHideStopsHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemMapPreview, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.PreviewMapTitle"], "", LC.Localizer["Analisys.PreviewMapHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemPrintMap, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.PrintMapTitle"], "", LC.Localizer["Analisys.PrintMapHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemExportMapToPDF, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.ExportMapPDFTitle"], "", LC.Localizer["Analisys.ExportMapPDFHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
		    Tooltips.SetSuperTooltip(BItemSearch, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Analisys.SearchLocationTitle"], "", LC.Localizer["Analisys.SearchLocationHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));

			// Without the maps module no map control or layers exist; the list and detail table
			// still work.
			if(AGS.IsMapsModuleLoaded)
			{
				MapCtrl1 = new MapCtrl();
				MapCtrl1.SetMapSource(ModInfo.GetMapDataSource());
				MapCtrl1.Cursor = Cursors.Default;
				MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
				MapCtrl1.Location = new Point(0, 0);
				MapCtrl1.Name = "MapCtrl1";
				MapCtrl1.Size = new Size(256, 256);
				MapCtrl1.TabIndex = 1;
				MapCtrl1.MapZoomBkgColor = Color.Transparent;
				MapCtrl1.MapZoomBorder = DevComponents.DotNetBar.eStyleBorderType.None;
				MapCtrl1.MapFocusOnComplete = false;
				MapCtrl1.MapScaleVisible = true;
				// Map generation start and stop are forwarded to the parent report form through
				// MapCtrl1_OnStartStopGenerate.
				MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
				MapCtrl1.ContextMenuStrip = MapContextMenu;
				// Keeps the last cursor position, which the context menu item later opens on an
				// external map.
				MapCtrl1.OnMapMouseMove += OnMapMouseMove;

				PanelMap.SuspendLayout();
				PanelMap.Controls.Add(MapCtrl1);
				PanelMap.ResumeLayout(false);

				MItemShowOnOtherMap.Image = ResData.Properties.Resources.GoToMap16;
				CreateLayers();
			}

			SetReportTitle();
			ClearContent();

			return true;
		}

		/// <summary>
		/// Adds seven empty layers; the drawing, filter and area methods later find them with
		/// FindLayer by these exact names, so a renamed layer here must also be renamed there.
		/// </summary>
		private void CreateLayers()
		{
			Layer layer = new Layer();
			layer.LayerName = "Areas";
			layer.LayerDesc = "Areas";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
	        
			layer = new Layer();
			layer.LayerName = "BkgEvents";
			layer.LayerDesc = "BkgEvents";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
	        
			layer = new Layer();
			layer.LayerName = "BkgAlarms";
			layer.LayerDesc = "BkgAlarms";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);

			layer = new Layer();
			layer.LayerName = "Routes";
			layer.LayerDesc = "Routes";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
	        
			layer = new Layer();
			layer.LayerName = "Fuel";
			layer.LayerDesc = "Fuel";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
	        
			layer = new Layer();
			layer.LayerName = "Events";
			layer.LayerDesc = "Events";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
	        
			layer = new Layer();
			layer.LayerName = "Alarms";
			layer.LayerDesc = "Alarms";
			layer.LayerVisible = true;
			MapCtrl1.LayersLst.Add(layer);
		}

		/// <summary>
		/// Does nothing while no localizer is available.
		/// </summary>
		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				ApPoHead.MainDescName =  LC.Localizer["Common.LabVehicle"];
				EventTable.NoItemsText = LC.Localizer["Common.NoItemsText"]; 
				DescTable.NoItemsText = ""; 
				MItemShowOnOtherMap.Text = LC.Localizer["StatusMod.ShowOnExtMap"]; 
			}
		}
		/// <summary>
		/// Empties the header, both tables and every map layer, forgets the drawn areas and
		/// disables the map output buttons, which a single selected row enables again.
		/// </summary>
		public override void ClearContent()
		{
			ApPoHead.ClearContent();

            EventTable.BeginUpdate();
			EventTable.TableModel.Clear();
            EventTable.EndUpdate();
	        
            DescTable.BeginUpdate();
			DescTable.TableModel.Clear();
            DescTable.EndUpdate();

			// Column widths are recalculated after the rows are gone, so the description column no
			// longer leaves room for a scrollbar.
			RecalcDescColumnSize();
			RecalcEventColumnSize();

			// Without the maps module there is no map and no layer to clear.
			if (MapCtrl1 != null)
			{
				foreach (Layer layer in MapCtrl1.LayersLst)
					layer.Clear();
				MapCtrl1.MapRefresh();
			}
		    
			mVisibleAreas.Clear();
			BItemAreasView.Checked = false;
			BItemExportMapToPDF.Enabled = false;
			BItemMapPreview.Enabled = false;
			BItemPrintMap.Enabled = false;
		}

		/// <summary>
		/// The cast throws InvalidCastException if a different parameter type is passed. Start and
		/// stop are shown in local time.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams = (ApPoParamsObj) param;
			ApPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			ApPoHead.DateTo = mParams.DateStop.ToLocalTime();
			ApPoHead.MainName = mParams.VehicleName;
	        
			// Reads mReportData, so ReportData must already be set; the buttons enabled below only
			// affect later clicks, as the list has just been built with the current checked
			// states.
			ShowResult(mReportData.Events);
			BItemAreasView.Enabled = mParams.WithAreas;
			BItemAreas.Enabled = mParams.WithAreas;
			BItemFuel.Enabled = mParams.WithFuel;
			BItemAlerts.Enabled = mParams.WithAlarms;
			SetReportTitle();
		}

		/// <summary>
		/// Returns the events of the rows now in the list, that is those that pass the filter
		/// buttons, in row order; each row's Tag holds its event.
		/// </summary>
		internal List<VehicleEvent> GetVisibleEvents()
        {
            List<VehicleEvent> result = new List<VehicleEvent>();
            foreach (XPTable.Models.Row row in EventTable.TableModel.Rows)
            {
                VehicleEvent ev = (VehicleEvent)row.Tag;
                result.Add(ev);
            }


            return result;
        }
		/// <summary>
		/// Builds the rows first so the column size can account for a scrollbar, then draws the
		/// full list on the map whatever the filters say.
		/// </summary>
		private void ShowResult(List<VehicleEvent> list)
		{
			SetupList(list);
			RecalcEventColumnSize();
			CreateLayers(list);
		}
		/// <summary>
		/// Draws every event of the report on its layer; the filter buttons then only show or hide
		/// layers. Areas are drawn on demand (areas view or a selected enter/leave event), and
		/// stops as the parking marks of the routes. Without the maps module nothing is drawn.
		/// </summary>
		private void CreateLayers(List<VehicleEvent> list)
		{
			if (MapCtrl1 == null)
				return;
			foreach(VehicleEvent ev in list)
			{
				// Each case casts to the class matching the type; an event whose runtime class
				// does not match its Type raises InvalidCastException. Area, stop and unknown
				// types draw nothing here.
				switch(ev.Type)
				{
					case EventType.Event:
						AddOtherEventToLayer((OtherEvent)ev);
						break;
					case EventType.Route:
						AddRouteToLayer((RouteEvent)ev);
						break;
					case EventType.FuelTank:
					case EventType.FuelLost:
						AddFuelToLayer((FuelEvent)ev);
						break;
					case EventType.Alarm:
						AddAlarmToLayer((AlarmEvent)ev);
						break;
				}
			}
			MapCtrl1.MapRefresh();
		}
		/// <summary>
		/// Adds rows in list order; an event is skipped when its button is unchecked, and a type
		/// without a case here is always listed.
		/// </summary>
		private void SetupList(List<VehicleEvent> list)
		{
			foreach(VehicleEvent ev in list)
			{
				switch(ev.Type)
				{
					case EventType.Alarm:
						if (!BItemAlerts.Checked) continue;
						break;
					case EventType.AreaEnter:
					case EventType.AreaLeave:
						if (!BItemAreas.Checked) continue;
						break;
					case EventType.FuelTank:
					case EventType.FuelLost:
						if (!BItemFuel.Checked) continue;
						break;
					case EventType.Route:
						if (!BItemRoutes.Checked) continue;
						break;
					case EventType.Stop:
						if (!BItemStops.Checked) continue;
						break;
					case EventType.Event:
						if (!BItemOtherEvents.Checked) continue;
						break;
				}
				XPTable.Models.Row row = new XPTable.Models.Row();
				row.Cells.AddRange(new XPTable.Models.Cell[] {
					new XPTable.Models.Cell("", ImageListEvents.Images[(int)ev.Type]),
						new XPTable.Models.Cell(ev.EventText)});
				// The row Tag keeps the event so selection, filtering and map clicks can get back
				// to it.
				row.Tag = ev;
				row.Editable = false;
				EventTable.TableModel.Rows.Add(row);
			}
		}
		/// <summary>
		/// Draws a green point at the start location; events without a start location draw nothing
		/// and keep no map object.
		/// </summary>
		private void AddOtherEventToLayer(OtherEvent oe)
		{
			if (oe.LocStart == null) return;
			Layer layer = MapCtrl1.LayersLst.FindLayer("Events");
			Points points = new Points();
			points.DescVisible = false; 
			points.Visible = true; 
			points.Color = Color.Green;
			points.ColorFrame = Color.FromArgb(160, points.Color);
			points.FrameVisible = false;
			points.Tag = oe;
			PointInfo pInfo = new PointInfo();
			pInfo.EvtTime = oe.Start.ToLocalTime();
			pInfo.Latitude = oe.LocStart.Latitude;
			pInfo.Longitude = oe.LocStart.Longitude;
			pInfo.Icon = Reports.Properties.Resources.ReportEvent16;
			pInfo.Desc = String.Format("<font color='#0078af'><u><b>Zdarzenie</b></u></font><br/><br/>{0}<br/>Czas: {1}<br/>", 
				oe.EventName, oe.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
				
			points.AddPoint(pInfo);
			layer.Add(points);
			oe.MapObject = points;
			
			// With at least two route points the span is also drawn as a wide translucent polyline
			// on "BkgEvents", and MapObject is then replaced by that polyline so showing the event
			// fits the whole span.
			if(oe.RoutePoints.Count < 2) return;
			layer = MapCtrl1.LayersLst.FindLayer("BkgEvents");
			PolyLineArea poi = new PolyLineArea();
			poi.Name = oe.EventName;
			poi.IdArea = -1;
			poi.RouteWidth = 30;
			poi.Visible = true; 
			poi.Color = Color.FromArgb(150, Color.GreenYellow); 
			poi.FillColor = poi.Color;
			poi.Tag = oe;
			foreach (LocPoint lp in oe.RoutePoints)
			{
				poi.LonLatList.Add(new LonLat(lp.Longitude, lp.Latitude));
			}
			poi.DescVisible = false;
			poi.NameVisible = false;
			poi.FrameVisible = false;
			poi.TooltipVisible = true;
			poi.FrameRenderer = new AreaFrameRenderer(poi);
			poi.CarRefNr = oe.EventName;
			layer.Add(poi);

			oe.MapObject = poi;
		}
		/// <summary>
		/// Builds the route object and adds it to the "Routes" layer before its points are
		/// appended; route points are converted to local time.
		/// </summary>
		private void AddRouteToLayer(RouteEvent r)
		{
			Layer layer = MapCtrl1.LayersLst.FindLayer("Routes");
			Route route = new Route();
			route.Number = r.RouteNumber;
			route.Name = String.Format("Trasa nr {0}", route.Number);   
			route.DescVisible = true; 
			route.Desc = " "; 
			route.Visible = true; 
			route.Start = r.Start;
			route.Stop = r.Stop;
			route.NextStart = r.NextRoute; 
			route.ParkingVisible = true; 
			route.Color = r.RouteColor;
			route.ColorFrame = Color.FromArgb(160, route.Color);
			route.FrameVisible = false;
			route.Tag = r;
			layer.Add(route);
		    
			foreach (LocPoint point in r.RoutePoints)
			{
				PointInfo pInfo = new PointInfo();
				pInfo.EvtTime = point.Time.ToLocalTime();
				pInfo.Latitude = point.Latitude;
				pInfo.Longitude = point.Longitude;
				// A speed that is present is truncated to whole units, e.g. 57.9 becomes 57.
				if(point.Speed != null)
					pInfo.Speed = (int)point.Speed.Value;
				route.AddPoint(pInfo);
			}
			r.MapObject = route;
		}

        /// <summary>
        /// Fuel events without a location are not drawn. A FuelTank event gets a blue point, any
        /// other fuel event a yellow one.
        /// </summary>
        private void AddFuelToLayer(FuelEvent f)
        {
            if (f.Location == null) return;
            Layer layer = MapCtrl1.LayersLst.FindLayer("Fuel");
            Points points = new Points();
            points.DescVisible = false; 
            points.Visible = true;
            points.Color = f.Type == EventType.FuelTank ? Color.Blue : Color.Yellow;
            points.ColorFrame = Color.FromArgb(160, points.Color);
            points.FrameVisible = false;
			points.Tag = f;
            PointInfo pInfo = new PointInfo();
			pInfo.EvtTime = f.Start.ToLocalTime();
            pInfo.Latitude = f.Location.Latitude;
            pInfo.Longitude = f.Location.Longitude;
            pInfo.Icon = ResData.Properties.Resources.Fuel24;
			 if (f.Type == EventType.FuelTank)
			 {
				 // The litre value is shown with one decimal, e.g. 45.27 becomes "45.3".
				 pInfo.Desc = String.Format("<font color='#0078af'><u><b>TANKOWANIE</b></u></font><br/><br/>Wartość: <b>{0:F1}</b> l<br/>Czas: {1}<br/>", 
					 f.Value, f.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
			 }
			 else
			 {
			 	pInfo.Desc = String.Format("<font color='#0078af'><u><b>UBYTEK</b></u></font><br/><br/>Wartość: <b>{0:F1}</b> l<br/>Czas: {1}<br/>", 
					 f.Value, f.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
			 }
            points.AddPoint(pInfo);
            layer.Add(points);
            f.MapObject = points;
        }
        
        /// <summary>
        /// Alarms without a start location are not drawn. Like other events, an alarm with two or
        /// more route points also gets a wide polyline, here on "BkgAlarms", which then becomes its
        /// MapObject.
        /// </summary>
        private void AddAlarmToLayer(AlarmEvent a)
        {
			if (a.LocStart == null) return;
            Layer layer = MapCtrl1.LayersLst.FindLayer("Alarms");
            Points points = new Points();
            points.DescVisible = false; 
            points.Visible = true;
            points.Color = Color.Yellow;
            points.ColorFrame = Color.FromArgb(160, points.Color);
            points.FrameVisible = false;
			points.Tag = a;
			PointInfo pInfo = new PointInfo();
            pInfo.EvtTime = a.Start.ToLocalTime();
            pInfo.Latitude = a.LocStart.Latitude;
			pInfo.Longitude = a.LocStart.Longitude;
            pInfo.Icon = ResData.Properties.Resources.RedFlag16;
			pInfo.Desc = String.Format("<font color='#0078af'><u><b>ALARM</b></u></font><br/><br/>{0}<br/>Czas: {1}<br/>", 
				a.AlarmName, a.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
				
            points.AddPoint(pInfo);
            layer.Add(points);
            a.MapObject = points;
			
			if(a.RoutePoints.Count < 2) return;
			layer = MapCtrl1.LayersLst.FindLayer("BkgAlarms");
			PolyLineArea poi = new PolyLineArea();
			poi.Name = a.AlarmName;
			poi.IdArea = -1;
			poi.RouteWidth = 30;
			poi.Visible = true; 
			poi.Color = Color.FromArgb(150, Color.Violet); 
			poi.FillColor = poi.Color;
			foreach (LocPoint lp in a.RoutePoints)
			{
				poi.LonLatList.Add(new LonLat(lp.Longitude, lp.Latitude));
			}
			poi.DescVisible = false;
			poi.NameVisible = false;
			poi.FrameVisible = false;
			poi.TooltipVisible = true;
			poi.CarRefNr = a.AlarmName;
			poi.FrameRenderer = new AreaFrameRenderer(poi);
			poi.Tag = a;
			layer.Add(poi);

			a.MapObject = poi;
        }

		/// <summary>
		/// Takes the area id from the enter or leave event and returns at once if that area is
		/// already drawn, if the area cache is missing or if the id is unknown.
		/// </summary>
		private void AddAreaToLayer(VehicleEvent ev)
		{
			int areaId = ev.Type == EventType.AreaEnter 
				? ((EnterArea)ev).AreaId 
				: ((LeaveArea)ev).AreaId;
			if(mVisibleAreas.Contains(areaId)) return;

			Layer layer = MapCtrl1.LayersLst.FindLayer("Areas");
			Kernel.AreaCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, CacheRefreshType.FullRefresh) as Kernel.AreaCache;
			if(cache == null) return;

			Kernel.AreaObj item = cache.GetItem(areaId);
			if (item == null) return;
			// Area points are loaded on demand when the cached area has none yet.
			if (item.Points.Count == 0)
				item.GetPoints();

			BaseArea area = new BaseArea();
			area.Name = item.Name;
			area.AreaType = (AreaTypes)item.IdAreaType;
			area.IdArea = item.Index;
			area.Tolerance = item.Tolerance;

			foreach(Torlafen.Kernel.AreaObj.AreaPointObj point in item.Points)
				area.PointList.Add(new LonLat(point.Longitude, point.Latitude));
			area.DownLoaded = true;
			MapObject mo = (area.GetMapObject(CacheRefreshType.FullRefresh));
			mo.FrameRenderer = new AreaFrameRenderer(mo);
			mo.Tag = ev;
			layer.Add(mo);
			ev.MapObject = mo;
			// The id is recorded only after the area is really added, so a failed lookup can be
			// retried on a later selection.
			mVisibleAreas.Add(areaId);
		}
		/// <summary>
		/// Adds one name and value row per description entry of the event; rows are appended, so
		/// callers clear the table first.
		/// </summary>
		private void SetupDesc(VehicleEvent ev)
		{
			foreach(EventDesc desc in ev.DescValues)
			{
				XPTable.Models.Row row = new XPTable.Models.Row();
				row.Cells.AddRange(new XPTable.Models.Cell[] {
				  new XPTable.Models.Cell(desc.DescName),
				  new XPTable.Models.Cell(desc.DescValue)});
				row.Tag = desc;
				row.Editable = false;
				DescTable.TableModel.Rows.Add(row);
			}
			RecalcDescColumnSize();
		}
		private void ClearDesc()
		{
			DescTable.BeginUpdate();
			DescTable.TableModel.Clear();
			DescTable.EndUpdate();

			RecalcDescColumnSize();
		}
		/// <summary>
		/// Stops are centred at zoom 17 on their location, area events at zoom 14 on theirs, other
		/// events are fitted by their map object; with no map nothing happens.
		/// </summary>
		private void ShowObjectOnMap(VehicleEvent ev)
		{
			if (MapCtrl1 == null)
				return;
			if(ev is StopEvent)
			{
				StopEvent ste = ev as StopEvent;
				if(ste.Location != null)
					MapCtrl1.MapShowMidPoint(new LonLat(ste.Location.Longitude, 
						ste.Location.Latitude), 17);							
			}
			else if(ev.Type == EventType.AreaEnter || ev.Type == EventType.AreaLeave)
			{
				// With the areas view off, only the area of the selected event is shown: the layer
				// and the id list are cleared before it is drawn. With the view on, all areas stay
				// as drawn.
				if(!BItemAreasView.Checked)
				{
					mVisibleAreas.Clear();
					Layer layer = MapCtrl1.LayersLst.FindLayer("Areas");
					layer.Clear();
					AddAreaToLayer(ev);
				}
				LocPoint location = ev.Type == EventType.AreaEnter 
					? ((EnterArea)ev).Location 
					: ((LeaveArea)ev).Location;
				if(location != null)
					MapCtrl1.MapShowMidPoint(new LonLat(location.Longitude, location.Latitude), 14);														
				else
					MapCtrl1.ShowObjectOnMap(ev.MapObject);
			}
			else
			{
				if(ev.MapObject != null)
					MapCtrl1.ShowObjectOnMap(ev.MapObject);							
			}
		}

		/// <summary>
		/// Combines the localized report label with the vehicle name, or with an empty string
		/// before parameters exist.
		/// </summary>
		private void SetReportTitle()
		{
			ReportTitle = String.Format("{0} {1}", LC.Localizer["Analisys.AP_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}
		#endregion
		#region MapCtrl handling
		/// <summary>
		/// isStart is true when map generation begins and false when it ends; the parent form
		/// handles it.
		/// </summary>
		private void MapCtrl1_OnStartStopGenerate(bool isStart)
		{
			ParentReportForm.RefreshFromChild(isStart);
		}
        /// <summary>
        /// Finds the list row whose event has the same hash code as the clicked object's Tag, then
        /// replaces the selection with that whole row, which triggers OnSelectionChanged.
        /// </summary>
        private void MapCtrl1_OnMapObjectClik(object sender, MapObject mo, MouseEventArgs e)
        {
            if (mo == null || mo.Tag == null) return;

			foreach(XPTable.Models.Row row in EventTable.TableModel.Rows)
			{
				if (((VehicleEvent)row.Tag).GetHashCode() == mo.Tag.GetHashCode())
				{
					EventTable.TableModel.Selections.Clear();
					EventTable.TableModel.Selections.SelectCells(row.Index, 0, row.Index, row.Cells.Count - 1);
					break;
				}
			}
        }
		/// <summary>
		/// Last map position under the cursor; it stays null until the mouse has moved over the
		/// map.
		/// </summary>
		private LonLat mLastLonLat = null;
		private void OnMapMouseMove(object sender, LonLatEventArgs e)
		{
			mLastLonLat = e.LL;
		}
		/// <summary>
		/// Nothing opens until the cursor has moved over the map. The coordinates go into the
		/// address with five decimals, e.g. 52.123456 becomes 52.12346.
		/// </summary>
		private void OnMItemShowOnMapClick(object sender, EventArgs e)
		{
			if(mLastLonLat == null) return;
			// The en-US number format keeps a dot as decimal separator whatever the user's culture
			// is.
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(
				string.Format(new CultureInfo("en-US", false).NumberFormat,
				"http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl", 
				mLastLonLat.Latitude, 
				mLastLonLat.Longitude, 
				mLastLonLat.ToString()));
			startInfo.UseShellExecute = true;
			// Failures to start the shell handler are swallowed, so a missing browser only means
			// nothing opens.
			try
			{
				System.Diagnostics.Process.Start(startInfo);
			}
			catch{}
		}
		#endregion
		/// <summary>
		/// Set while the splitter is expanding or collapsing so the panel's resize events skip
		/// refreshing the map; OnSplitterExpandedChanged refreshes once and clears it.
		/// </summary>
		private bool mExpandableSplitterRefresh = false;

        private void PanelMap_SizeChanged(object sender, EventArgs e)
        {
            // Mono's auto-scaling resizes the panel in the constructor, before InitContent made the map.
            if (AGS.IsMapsModuleLoaded && MapCtrl1 != null && !mExpandableSplitterRefresh) MapCtrl1.RefreshMapView();
        }

        private void OnSplitterExpandedChanged(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            if (AGS.IsMapsModuleLoaded) MapCtrl1.RefreshMapView();
            mExpandableSplitterRefresh = false;
        }

        private void OnSplitterExpandedChanging(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            mExpandableSplitterRefresh = true;
        }

        #region Events

        /// <summary>
        /// Works only with single selections: the row leaving selection gets back its normal text,
        /// and a route its own colour without the on-top flag, and the detail table is cleared.
        /// </summary>
        private void OnSelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            if (e.OldSelectedIndicies.Length == 1)
            {
                XPTable.Models.Row row = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                VehicleEvent vev = row.Tag as VehicleEvent;
                row.Cells[1].Text = vev.EventText;
                if (vev.Type == EventType.Route && vev.MapObject != null)
                {
                    vev.MapObject.Color = ((RouteEvent)vev).RouteColor;
                    vev.MapObject.OnTop = false;
                }
                ClearDesc();
            }
            // The newly selected row shows its selection text and fills the detail table; a route
            // is drawn red, on top and 3 wide before the map moves to it.
            if (e.NewSelectedIndicies.Length == 1)
            {
                XPTable.Models.Row row = e.TableModel.Rows[e.NewSelectedIndicies[0]];
                VehicleEvent vev = row.Tag as VehicleEvent;
                row.Cells[1].Text = vev.SelEventText;
                SetupDesc(vev);
                if (vev.Type == EventType.Route && vev.MapObject != null)
                {
                    vev.MapObject.Color = Color.Red;
                    vev.MapObject.OnTop = true;
					((Route)vev.MapObject).Width = 3;
                }
				ShowObjectOnMap(vev);
                BItemExportMapToPDF.Enabled = true;
                BItemMapPreview.Enabled = true;
                BItemPrintMap.Enabled = true;
            }
            else
            {
                BItemExportMapToPDF.Enabled = false;
                BItemMapPreview.Enabled = false;
                BItemPrintMap.Enabled = false;
            }
        }

        private void OnDescSelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            if (e.OldSelectedIndicies.Length == 1)
            {
                XPTable.Models.Row row = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                EventDesc evd = row.Tag as EventDesc;
            }
            if (e.NewSelectedIndicies.Length == 1)
            {
                XPTable.Models.Row row = e.TableModel.Rows[e.NewSelectedIndicies[0]];
                EventDesc evd = row.Tag as EventDesc;
            }
        }
		/// <summary>
		/// Both resize handlers keep the text columns filling the table width.
		/// </summary>
		private void OnEventTableResize(object sender, EventArgs e)
		{
			RecalcEventColumnSize();
		}
		private void OnDescTableResize(object sender, EventArgs e)
		{
			RecalcDescColumnSize();
		}
		/// <summary>
		/// The selected event is remembered before the list is rebuilt from the full event set with
		/// all buttons' current states, and selected again afterwards if its row still exists.
		/// </summary>
		private void OnBItemFilterClick(object sender, EventArgs e)
		{
		    VehicleEvent selEvt = null;
		    if (EventTable.SelectedItems.Length == 1)
				selEvt = EventTable.SelectedItems[0].Tag as VehicleEvent;
            EventTable.TableModel.Selections.Clear();
            EventTable.TableModel.Rows.Clear();
			DescTable.TableModel.Selections.Clear();
			DescTable.TableModel.Clear();
			SetupList(mReportData.Events);
			RecalcDescColumnSize();
			RecalcEventColumnSize();
			// Without the maps module only the list is filtered.
			if (MapCtrl1 == null)
			{
				SelectEvent(selEvt);
				return;
			}

			// Only the clicked button's layers change; routes have no case, so their button only
			// filters the list.
			DevComponents.DotNetBar.ButtonItem item = sender as DevComponents.DotNetBar.ButtonItem;
			EventType et = (EventType)item.Tag;
		    switch (et)
			{
				// Stops have no layer of their own; their button shows or hides the parking marks
				// of every route.
				case EventType.Stop:
					Layer layer = MapCtrl1.LayersLst.FindLayer("Routes");
					if(layer != null)
					{
						foreach(MapObject mo in layer)
						{
							((Route)mo).ParkingVisible = item.Checked;
						}
					}
					break;
				case EventType.Alarm:
					HideLayer("Alarms", item.Checked);
					HideLayer("BkgAlarms", item.Checked);
					break;
				case EventType.AreaEnter:
					HideLayer("Areas", item.Checked);
					break;
				case EventType.Event:
					HideLayer("Events", item.Checked);
					HideLayer("BkgEvents", item.Checked);
					break;
				case EventType.FuelTank:
					HideLayer("Fuel", item.Checked);
					break;
			}
			SelectEvent(selEvt);
		    MapCtrl1.RefreshMapView();
		}

		/// <summary>
		/// The second argument is the new visibility, so a checked button shows the layer. An
		/// unknown layer name is ignored.
		/// </summary>
		private void HideLayer(string name, bool visible)
		{
			Layer layer = MapCtrl1.LayersLst.FindLayer(name);
            if(layer != null)
                layer.LayerVisible = visible;
        }

		/// <summary>
		/// This button has no automatic check, so it toggles here: when checked it clears the areas
		/// and unchecks; otherwise it draws the area of every enter or leave event once and checks.
		/// </summary>
		private void OnBItemAreavViewClick(object sender, EventArgs e)
		{
			Layer layer = MapCtrl1.LayersLst.FindLayer("Areas");
			layer.Clear();
			mVisibleAreas.Clear();

			if(BItemAreasView.Checked)
			{
				MapCtrl1.RefreshMapView();
				BItemAreasView.Checked = false;
				return;
			}
			foreach(VehicleEvent ev in mReportData.Events)
			{
				switch(ev.Type)
				{
					case EventType.AreaEnter:
					case EventType.AreaLeave:
						AddAreaToLayer(ev);
						break;
				}                
			}
			MapCtrl1.RefreshMapView();
			BItemAreasView.Checked = true;
		}
		/// <summary>
		/// Matches rows by hash code and selects only the first matching row; a null event selects
		/// nothing.
		/// </summary>
		private void SelectEvent(VehicleEvent sel)
		{
			if (sel == null) return;

			foreach (XPTable.Models.Row row in EventTable.TableModel.Rows)
			{
				if (((VehicleEvent)row.Tag).GetHashCode() == sel.GetHashCode())
				{
					EventTable.TableModel.Selections.SelectCells(row.Index, 0, row.Index, row.Cells.Count - 1);
					break;
				}
			}
			
		}

		/// <summary>
		/// The text column takes the table width minus the icon column and 4 pixels, at least 170.
		/// E.g. a width of 326 gives 326 - 20 - 4 = 302.
		/// </summary>
		private void RecalcEventColumnSize()
		{
			if (EventDescCol != null)
			{
				EventDescCol.Width = Math.Max(EventTable.ClientSize.Width - EventImageCol.Width - 4, 170);
				// Integer division counts whole rows that fit: a height of 254 with rows 48 high
				// gives 5, so with 6 or more rows the scrollbar width is taken off.
				if(EventTable.ClientSize.Height / EventTable.TableModel.RowHeight < EventTable.TableModel.Rows.Count) 
					EventDescCol.Width -= SystemInformation.VerticalScrollBarWidth;
			}
		}

		private void RecalcDescColumnSize()
		{
			if (DescValueCol != null)
			{
				// Same rule as the event table with a minimum of 145, e.g. a width of 326 and a
				// name column of 100 give 222.
				DescValueCol.Width = Math.Max(DescTable.ClientSize.Width - DescNameCol.Width - 4, 145);
				if(DescTable.ClientSize.Height / DescTable.TableModel.RowHeight < DescTable.TableModel.Rows.Count) 
					DescValueCol.Width -= SystemInformation.VerticalScrollBarWidth;
			}
		}

		#region Buttons
	    /// <summary>
	    /// Preview, print and PDF export all use the map bitmap as currently drawn, which after
	    /// selection is centred on the selected event.
	    /// </summary>
	    private void OnBItemMapPreviewCLick(object sender, EventArgs e)
	    {
			if(EventTable.SelectedItems.Length != 1) return;
			VehicleEvent ev = EventTable.SelectedItems[0].Tag as VehicleEvent;
			RepPreviewForm frm = new RepPreviewForm(FillHead(ev), MapCtrl1.MapBitmap);
			if(frm != null) frm.ShowDialog();
	    }

	    private void OnBItemProntMapClick(object sender, EventArgs e)
	    {
			if(EventTable.SelectedItems.Length != 1) return;
			VehicleEvent ev = EventTable.SelectedItems[0].Tag as VehicleEvent;
			MSRepViewHeader head = FillHead(ev);
			PrintByMSRepView prt = new PrintByMSRepView();
			prt.Print(head, MapCtrl1.MapBitmap);
	    }

	    private void OnBItemExportMapToPDFClick(object sender, EventArgs e)
		{
			if(EventTable.SelectedItems.Length != 1) return;
			VehicleEvent ev = EventTable.SelectedItems[0].Tag as VehicleEvent;
			string fileName = "";
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.DefaultExt = "pdf";
			// The default name is the localized report label with characters invalid in file names
			// removed, followed by the current time as yyyyMMdd_HHmmss.
			sfd.FileName = string.Format("{0}_{1}",
				AGS.DelInvalidFileNameChars(LC.Localizer["Analisys.AP_PO_Label"]), 
				DateTime.Now.ToString("yyyyMMdd_HHmmss"));
			sfd.Filter = "Pdf file (*.pdf)| *.pdf";
			sfd.RestoreDirectory = true;
			sfd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				MSRepViewHeader head = FillHead(ev);
				ExportByMSRepView exp = new ExportByMSRepView();
				exp.Export(ExportType.PDF, sfd.FileName, head, MapCtrl1.MapBitmap);
				fileName = sfd.FileName;
			}
			sfd.Dispose();
			sfd = null;
			// The exported file is opened only when a file was saved and the setting allows it
			// (default true).
			if (!string.IsNullOrEmpty(fileName) && AGS.Config.GetValue("/Main/ShowExportedFiles", true)) AGS.ShowExportedFile(fileName);
		}

	    /// <summary>
	    /// Builds the print header from the user's header settings, the current user and the
	    /// selected event's period, times and name, in landscape.
	    /// </summary>
	    private MSRepViewHeader FillHead(VehicleEvent ve)
	    {
	        MSRepViewHeader head = new MSRepViewHeader();
	        ReportHeaderConfig userCfg = AGS.Glob.User.GetUserHdrConfig();

            if (userCfg != null)
			{
				head.ImageLogo = userCfg.Logo;
				// Empty firm lines become a single space.
				head.FirmLine1 = userCfg.FormatedLine1.Length > 0 ? userCfg.FormatedLine1 : " ";
				head.FirmLine2 = userCfg.FormatedLine2.Length > 0 ? userCfg.FormatedLine2 : " ";
				head.FirmLine3 = userCfg.FormatedLine3.Length > 0 ? userCfg.FormatedLine3 : " ";
			}
			else
			{
				// Without user header settings a blank 20 by 20 logo and empty firm lines are
				// used.
				head.ImageLogo = new Bitmap(20, 20);
				head.FirmLine1 = "";
				head.FirmLine2 = "";
				head.FirmLine3 = "";

			}
	        
			head.RepGenDateTime = DateTime.Now;
			head.RepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];
			string user = String.Format("{0} {1}", AGS.Glob.User.Name, AGS.Glob.User.LastName);
			// When first and last name are both empty the joined text is one space long, so the
			// login is used instead.
			if(user.Length < 2)
				user = AGS.Glob.User.Login;
			head.RepGenUser = user;
			head.RepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];
			head.GaltavanAplVer = Application.ProductVersion;
			head.RepStart = ve.Start;
			head.RepStop = ve.Stop;
			head.RepParamsLine1 = ve.GetTimesInfo();
			head.RepParamsLine2 = ve.GetOtherInformations();
			head.RepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";
			head.RepTitle = ve.GetName();
			head.RepSymbol = "";
	        head.Landscape = true;

	        return head;
	    }

	    /// <summary>
	    /// Coordinates entered directly are centred at zoom 14 with the cross shown; an address is
	    /// geocoded and a result of 0 shows a warning.
	    /// </summary>
	    private void OnBItemSearchClick(object sender, EventArgs e)
	    {
            FormFindAddress frm = new FormFindAddress();
            if(frm.ShowDialog() == DialogResult.OK)
            {
                if(frm.ByLonLat)
                {
                    MapCtrl1.MapCrossVisible = true;
                    MapCtrl1.MapShowMidPoint(frm.LL, 14);							
                }
                else
                {
                    if(MapCtrl1.ShowGeocodeOne(frm.PTL) == 0)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    }
                }
            }
	    }
        #endregion
		#endregion
	}
}
