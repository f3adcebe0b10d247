using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using Torlafen.ResData;

using XPTable.Models;
using XPTable.Events;
using static Torlafen.Kernel.MapTools;
using WebApiLibrary;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Formatka przeglądania planowanych tras
    /// </summary>
    public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Components and modules

		private Torlafen.Kernel.BevelLine BLineRoutes;
		private PlanRouteList PlanRouteList;
		private ExpandableSplitter expandableSplitter2;
		private PanelEx panelEx3;
		private ContextMenuStrip contextMenuStrip3;

		private System.ComponentModel.IContainer components;
		private Bar ToolBar;

        private ContextMenuStrip ContextMenuStrip2;
		private XPTable.Models.Table TableDocuments;
		private XPTable.Models.TextColumn ColIdContrF;
		private XPTable.Models.ImageColumn ColImageArea1;
		private XPTable.Models.TextColumn ColContractor;
        private XPTable.Models.TextColumn ColDest;
		private XPTable.Models.ImageColumn ColImgArea2;
		private XPTable.Models.TextColumn ColDocNr;
		private XPTable.Models.TextColumn ColBoxesCnt;
		private XPTable.Models.NumberColumn ColValue;
		private XPTable.Models.TextColumn ColDate;
		private XPTable.Models.TextColumn ColPatron;
        private XPTable.Models.TextColumn ColAdnote;
        private XPTable.Models.ColumnModel ColModel1;
        private XPTable.Models.NumberColumn ColCntArea;
        private XPTable.Models.TableModel TabModel1;
        private ToolStripMenuItem MIDocDetails;
        private ToolStripMenuItem MIChangeState;
        private ToolStripMenuItem MISetArea;
        private ToolStripMenuItem MILocalizeDocOnMap;
        private ToolStripMenuItem MIGoToAreaFromDocsLst;

		private ExpandableSplitter expandableSplitter1;
		private PanelEx panelEx1;
        private PanelEx panelEx2;
        private PanelEx panelEx6;
        private DevComponents.AdvTree.AdvTree TreeRoutePoints;
        private Torlafen.Kernel.BevelLine BLinePoints;
		private Torlafen.Kernel.BevelLine BLineInfo;

        private ContextMenuStrip ContextMenuStrip1;
        private ToolStripMenuItem MIGoToAreaFromTree;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ElementStyle elementStyle5;
        private ElementStyle elementStyle2;
        private ElementStyle elementStyle3;
        private ElementStyle elementStyle4;
        private PanelEx panelEx4;

		private Label LabelFrom;
		private Label LabelBreaks;
		private TextBox TBoxBreaks;
		private TextBox TBoxFrom;
		private Torlafen.Kernel.BevelLine BLineNew;
		private PanelEx panelEx5;

		private Torlafen.CommonComp.ComboPeriod ComboPeriod;
		private Button BtnDown;
		private Button BtnUp;
		private Button BtnRefresh;
		private Label LabelOrder;
		private TextBox TBoxOrder;
		private Label LabelTo;
		private TextBox TBoxTo;
		private ButtonItem BItemAdd;
		private ButtonItem BItemMod;
		private ButtonItem BItemDel;
		private ButtonItem BItemGoTo;
		private ButtonItem BItemGoToAreas;
		private ButtonItem BItemGoToCar;
		private ButtonItem BItemCfg;
		private ButtonItem BItemDoc;
		private ButtonItem BItemPrev;
		private ButtonItem BItemPrint;
		private ButtonItem BItemPdf;
		private ButtonItem BItemXls;
		private ButtonItem BItemFirm;
		private ButtonItem BItemAnchor;
		private ButtonItem BItemAddArea;
        private ButtonItem BItemAddArea1;
		private ButtonItem BItemAddAdressArea;
		private ButtonItem BItemOpt;
		private ButtonItem BItemOrder;
		private ButtonItem BItemMap;
		private ButtonItem BItemCancel;
		private ButtonItem BItemSave;
		private ControlContainerItem controlContainerItem1;
		private DevComponents.AdvTree.ColumnHeader ColHName;
		private DevComponents.AdvTree.ColumnHeader ColHDocsCnt;
		private DevComponents.AdvTree.ColumnHeader ColHValue;
		private DevComponents.AdvTree.ColumnHeader ColHBoxesCnt;
		private DevComponents.AdvTree.ColumnHeader ColHDate;
		private DevComponents.AdvTree.ColumnHeader ColHPatron;
		private DevComponents.AdvTree.ColumnHeader ColHOpen;
		private DevComponents.AdvTree.ColumnHeader ColHTime;
		private DevComponents.AdvTree.ColumnHeader ColHDistance;
		private DevComponents.AdvTree.ColumnHeader ColHTime2;
		private DevComponents.AdvTree.ColumnHeader ColHOther;
		private LabelItem LabelEditMode;
		private ToolStripMenuItem TStripShowMap;
		private ToolStripMenuItem MItemAllowToExport;
		private ToolStripMenuItem MItemDisallowToExport;
		private ToolStripMenuItem MIAnchor;
        private Button BtnEditCar;
        private TextBox TBoxMO;
        private Label LabelMO;
        private Label LabelName;
		private ButtonItem BItemPrev2;
		private LabelItem labelItem1;
		private ButtonItem BItemOneUp;
		private ButtonItem BItemOneDown;
		private ButtonItem BItemHelp;
		private TextBox TBoxName;
        private Timer RefreshTimer;
        private ButtonItem BItemAddFast;
        private ButtonItem BItemAddWiz;

        private DevComponents.AdvTree.Node node4;
        private DevComponents.AdvTree.Node node6;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboDocSendState;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMarsRoutePlanning));
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
			this.BItemAddFast = new DevComponents.DotNetBar.ButtonItem();
			this.BItemAddWiz = new DevComponents.DotNetBar.ButtonItem();
			this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGoTo = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGoToAreas = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGoToCar = new DevComponents.DotNetBar.ButtonItem();
			this.BItemCfg = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDoc = new DevComponents.DotNetBar.ButtonItem();
			this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
			this.BItemOneUp = new DevComponents.DotNetBar.ButtonItem();
			this.BItemOneDown = new DevComponents.DotNetBar.ButtonItem();
			this.BItemFirm = new DevComponents.DotNetBar.ButtonItem();
			this.BItemAnchor = new DevComponents.DotNetBar.ButtonItem();
			this.BItemAddArea = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddArea1 = new DevComponents.DotNetBar.ButtonItem();
			this.BItemAddAdressArea = new DevComponents.DotNetBar.ButtonItem();
			this.BItemOpt = new DevComponents.DotNetBar.ButtonItem();
			this.BItemOrder = new DevComponents.DotNetBar.ButtonItem();
			this.BItemMap = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrev = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrev2 = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPdf = new DevComponents.DotNetBar.ButtonItem();
			this.BItemXls = new DevComponents.DotNetBar.ButtonItem();
			this.BItemCancel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemSave = new DevComponents.DotNetBar.ButtonItem();
			this.LabelEditMode = new DevComponents.DotNetBar.LabelItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
			this.TableDocuments = new XPTable.Models.Table();
			this.ColModel1 = new XPTable.Models.ColumnModel();
			this.ColIdContrF = new XPTable.Models.TextColumn();
			this.ColImageArea1 = new XPTable.Models.ImageColumn();
			this.ColCntArea = new XPTable.Models.NumberColumn();
			this.ColContractor = new XPTable.Models.TextColumn();
			this.ColImgArea2 = new XPTable.Models.ImageColumn();
			this.ColDest = new XPTable.Models.TextColumn();
			this.ColDocNr = new XPTable.Models.TextColumn();
			this.ColValue = new XPTable.Models.NumberColumn();
			this.ColBoxesCnt = new XPTable.Models.TextColumn();
			this.ColDate = new XPTable.Models.TextColumn();
			this.ColPatron = new XPTable.Models.TextColumn();
			this.ColAdnote = new XPTable.Models.TextColumn();
			this.ContextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MIDocDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.MIChangeState = new System.Windows.Forms.ToolStripMenuItem();
			this.MISetArea = new System.Windows.Forms.ToolStripMenuItem();
			this.MILocalizeDocOnMap = new System.Windows.Forms.ToolStripMenuItem();
			this.MIGoToAreaFromDocsLst = new System.Windows.Forms.ToolStripMenuItem();
			this.TabModel1 = new XPTable.Models.TableModel();
			this.BLineNew = new Torlafen.Kernel.BevelLine();
			this.panelEx5 = new DevComponents.DotNetBar.PanelEx();
			this.ComboDocSendState = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.ComboPeriod = new Torlafen.CommonComp.ComboPeriod();
			this.BtnDown = new System.Windows.Forms.Button();
			this.BtnUp = new System.Windows.Forms.Button();
			this.BtnRefresh = new System.Windows.Forms.Button();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.TreeRoutePoints = new DevComponents.AdvTree.AdvTree();
			this.ColHName = new DevComponents.AdvTree.ColumnHeader();
			this.ColHDocsCnt = new DevComponents.AdvTree.ColumnHeader();
			this.ColHValue = new DevComponents.AdvTree.ColumnHeader();
			this.ColHBoxesCnt = new DevComponents.AdvTree.ColumnHeader();
			this.ColHDate = new DevComponents.AdvTree.ColumnHeader();
			this.ColHPatron = new DevComponents.AdvTree.ColumnHeader();
			this.ColHOpen = new DevComponents.AdvTree.ColumnHeader();
			this.ColHTime = new DevComponents.AdvTree.ColumnHeader();
			this.ColHDistance = new DevComponents.AdvTree.ColumnHeader();
			this.ColHTime2 = new DevComponents.AdvTree.ColumnHeader();
			this.ColHOther = new DevComponents.AdvTree.ColumnHeader();
			this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TStripShowMap = new System.Windows.Forms.ToolStripMenuItem();
			this.MIGoToAreaFromTree = new System.Windows.Forms.ToolStripMenuItem();
			this.MIAnchor = new System.Windows.Forms.ToolStripMenuItem();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.elementStyle5 = new DevComponents.DotNetBar.ElementStyle();
			this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
			this.elementStyle3 = new DevComponents.DotNetBar.ElementStyle();
			this.elementStyle4 = new DevComponents.DotNetBar.ElementStyle();
			this.BLinePoints = new Torlafen.Kernel.BevelLine();
			this.panelEx6 = new DevComponents.DotNetBar.PanelEx();
			this.BtnEditCar = new System.Windows.Forms.Button();
			this.TBoxOrder = new System.Windows.Forms.TextBox();
			this.TBoxTo = new System.Windows.Forms.TextBox();
			this.LabelOrder = new System.Windows.Forms.Label();
			this.LabelTo = new System.Windows.Forms.Label();
			this.TBoxFrom = new System.Windows.Forms.TextBox();
			this.TBoxBreaks = new System.Windows.Forms.TextBox();
			this.LabelFrom = new System.Windows.Forms.Label();
			this.LabelBreaks = new System.Windows.Forms.Label();
			this.TBoxName = new System.Windows.Forms.TextBox();
			this.TBoxMO = new System.Windows.Forms.TextBox();
			this.LabelMO = new System.Windows.Forms.Label();
			this.LabelName = new System.Windows.Forms.Label();
			this.BLineInfo = new Torlafen.Kernel.BevelLine();
			this.node4 = new DevComponents.AdvTree.Node();
			this.node6 = new DevComponents.AdvTree.Node();
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.PlanRouteList = new Torlafen.RoutePlanning.PlanRouteList();
			this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MItemAllowToExport = new System.Windows.Forms.ToolStripMenuItem();
			this.MItemDisallowToExport = new System.Windows.Forms.ToolStripMenuItem();
			this.BLineRoutes = new Torlafen.Kernel.BevelLine();
			this.expandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.panelEx2.SuspendLayout();
			this.panelEx4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TableDocuments)).BeginInit();
			this.ContextMenuStrip2.SuspendLayout();
			this.panelEx5.SuspendLayout();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TreeRoutePoints)).BeginInit();
			this.ContextMenuStrip1.SuspendLayout();
			this.panelEx6.SuspendLayout();
			this.panelEx3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PlanRouteList)).BeginInit();
			this.contextMenuStrip3.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
			this.ToolBar.AccessibleName = "DotNetBar Bar";
			this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
			this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemGoTo,
            this.BItemCfg,
            this.BItemDoc,
            this.labelItem1,
            this.BItemOneUp,
            this.BItemOneDown,
            this.BItemFirm,
            this.BItemAnchor,
            this.BItemAddArea,
            this.BItemOpt,
            this.BItemOrder,
            this.BItemMap,
            this.BItemPrev,
            this.BItemPrev2,
            this.BItemPrint,
            this.BItemPdf,
            this.BItemXls,
            this.BItemCancel,
            this.BItemSave,
            this.LabelEditMode,
            this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(1044, 25);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.ToolBar.TabIndex = 110;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// BItemAdd
			// 
			this.BItemAdd.BeginGroup = true;
			this.BItemAdd.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
			this.BItemAdd.Name = "BItemAdd";
			this.BItemAdd.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAddFast,
            this.BItemAddWiz});
			this.BItemAdd.Text = "bItemAdd";
			this.BItemAdd.Click += new System.EventHandler(this.BItemAddFast_Click);
			// 
			// BItemAddFast
			// 
			this.BItemAddFast.Name = "BItemAddFast";
			this.BItemAddFast.Text = "Szybkie dodanie planowanej trasy";
			this.BItemAddFast.Click += new System.EventHandler(this.BItemAddFast_Click);
			// 
			// BItemAddWiz
			// 
			this.BItemAddWiz.Name = "BItemAddWiz";
			this.BItemAddWiz.Text = "Dodanie planowanej trasy";
			this.BItemAddWiz.Click += new System.EventHandler(this.BItemAddWiz_Click);
			// 
			// BItemMod
			// 
			this.BItemMod.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
			this.BItemMod.Name = "BItemMod";
			this.BItemMod.Text = "buttonItem2";
			this.BItemMod.Click += new System.EventHandler(this.BItemMod_Click);
			// 
			// BItemDel
			// 
			this.BItemDel.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
			this.BItemDel.Name = "BItemDel";
			this.BItemDel.Text = "buttonItem3";
			this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
			// 
			// BItemGoTo
			// 
			this.BItemGoTo.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
			this.BItemGoTo.Name = "BItemGoTo";
			this.BItemGoTo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemGoToAreas,
            this.BItemGoToCar});
			this.BItemGoTo.Text = "Idź do";
			this.BItemGoTo.Click += new System.EventHandler(this.BItemGoToAreas_Click);
			// 
			// BItemGoToAreas
			// 
			this.BItemGoToAreas.Name = "BItemGoToAreas";
			this.BItemGoToAreas.Text = "---Kartoteka obszarów klienta";
			this.BItemGoToAreas.Click += new System.EventHandler(this.BItemGoToAreas_Click);
			// 
			// BItemGoToCar
			// 
			this.BItemGoToCar.Name = "BItemGoToCar";
			this.BItemGoToCar.Text = "---Kartoteka pojazdów";
			this.BItemGoToCar.Click += new System.EventHandler(this.BItemGoToCar_Click);
			// 
			// BItemCfg
			// 
			this.BItemCfg.Name = "BItemCfg";
			this.BItemCfg.Text = "Cfg";
			this.BItemCfg.Click += new System.EventHandler(this.BItemCfg_Click);
			// 
			// BItemDoc
			// 
			this.BItemDoc.BeginGroup = true;
			this.BItemDoc.Name = "BItemDoc";
			this.BItemDoc.Text = "Doc";
			this.BItemDoc.Click += new System.EventHandler(this.BItemDoc_Click);
			// 
			// labelItem1
			// 
			this.labelItem1.Name = "labelItem1";
			this.labelItem1.Width = 30;
			// 
			// BItemOneUp
			// 
			this.BItemOneUp.BeginGroup = true;
			this.BItemOneUp.Name = "BItemOneUp";
			this.BItemOneUp.Text = "OneUp";
			this.BItemOneUp.Click += new System.EventHandler(this.BItemOneUp_Click);
			// 
			// BItemOneDown
			// 
			this.BItemOneDown.Name = "BItemOneDown";
			this.BItemOneDown.Text = "OneDown";
			this.BItemOneDown.Click += new System.EventHandler(this.BItemOneUp_Click);
			// 
			// BItemFirm
			// 
			this.BItemFirm.BeginGroup = true;
			this.BItemFirm.Name = "BItemFirm";
			this.BItemFirm.Text = "Firma";
			this.BItemFirm.Click += new System.EventHandler(this.BItemFirm_Click);
			// 
			// BItemAnchor
			// 
			this.BItemAnchor.Name = "BItemAnchor";
			this.BItemAnchor.Text = "Anchor";
			this.BItemAnchor.Click += new System.EventHandler(this.BItemAnchor_Click);
			// 
			// BItemAddArea
			// 
			this.BItemAddArea.Name = "BItemAddArea";
            this.BItemAddArea.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAddArea1,
            this.BItemAddAdressArea});
			this.BItemAddArea.Text = "AddArea";
			this.BItemAddArea.Click += new System.EventHandler(this.BItemAddArea_Click);
            // 
            // BItemAddArea1
            // 
            this.BItemAddArea1.Name = "BItemAddArea1";
            this.BItemAddArea1.Text = "AddArea";
            this.BItemAddArea1.Click += new System.EventHandler(this.BItemAddArea_Click);
			// 
			// BItemAddAdressArea
			// 
			this.BItemAddAdressArea.Name = "BItemAddAdressArea";
			this.BItemAddAdressArea.Text = "AddAdressArea";
			this.BItemAddAdressArea.Click += new System.EventHandler(this.BItemAddAdressArea_Click);
			// 
			// BItemOpt
			// 
			this.BItemOpt.BeginGroup = true;
			this.BItemOpt.Name = "BItemOpt";
			this.BItemOpt.Text = "Opt";
			this.BItemOpt.Click += new System.EventHandler(this.BItemOpt_Click);
			// 
			// BItemOrder
			// 
			this.BItemOrder.Name = "BItemOrder";
			this.BItemOrder.Text = "Order";
			this.BItemOrder.Click += new System.EventHandler(this.BItemOrder_Click);
			// 
			// BItemMap
			// 
			this.BItemMap.BeginGroup = true;
			this.BItemMap.Name = "BItemMap";
			this.BItemMap.Text = "Map";
			this.BItemMap.Click += new System.EventHandler(this.BItemMap_Click);
			// 
			// BItemPrev
			// 
			this.BItemPrev.Name = "BItemPrev";
			this.BItemPrev.Text = "Preview";
			this.BItemPrev.Click += new System.EventHandler(this.BItemPrev_Click);
			// 
			// BItemPrev2
			// 
			this.BItemPrev2.Name = "BItemPrev2";
			this.BItemPrev2.Text = "Prev2";
			this.BItemPrev2.Click += new System.EventHandler(this.BItemPrev2_Click);
			// 
			// BItemPrint
			// 
			this.BItemPrint.Name = "BItemPrint";
			this.BItemPrint.Text = "Print";
			this.BItemPrint.Click += new System.EventHandler(this.BItemPrint_Click);
			// 
			// BItemPdf
			// 
			this.BItemPdf.Name = "BItemPdf";
			this.BItemPdf.Text = "Pdf";
			this.BItemPdf.Click += new System.EventHandler(this.BItemPdf_Click);
			// 
			// BItemXls
			// 
			this.BItemXls.Name = "BItemXls";
			this.BItemXls.Text = "Xls";
			this.BItemXls.Click += new System.EventHandler(this.BItemXls_Click);
			// 
			// BItemCancel
			// 
			this.BItemCancel.BeginGroup = true;
			this.BItemCancel.Name = "BItemCancel";
			this.BItemCancel.Text = "Cancel";
			this.BItemCancel.Click += new System.EventHandler(this.BItemCancel_Click);
			// 
			// BItemSave
			// 
			this.BItemSave.Name = "BItemSave";
			this.BItemSave.Text = "Save";
			this.BItemSave.EnabledChanged += new System.EventHandler(this.BItemSave_EnabledChanged);
			this.BItemSave.Click += new System.EventHandler(this.BItemSave_Click);
			// 
			// LabelEditMode
			// 
			this.LabelEditMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelEditMode.ForeColor = System.Drawing.Color.Blue;
			this.LabelEditMode.Name = "LabelEditMode";
			this.LabelEditMode.Text = "edit mode";
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "buttonItem4";
			this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
			// 
			// controlContainerItem1
			// 
			this.controlContainerItem1.AllowItemResize = false;
			this.controlContainerItem1.BeginGroup = true;
			this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem1.Name = "controlContainerItem1";
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx2.Controls.Add(this.expandableSplitter1);
			this.panelEx2.Controls.Add(this.panelEx4);
			this.panelEx2.Controls.Add(this.panelEx1);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx2.Location = new System.Drawing.Point(220, 25);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(824, 468);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 112;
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
			this.expandableSplitter1.Location = new System.Drawing.Point(0, 356);
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(824, 4);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
			this.expandableSplitter1.TabIndex = 0;
			this.expandableSplitter1.TabStop = false;
			// 
			// panelEx4
			// 
			this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx4.Controls.Add(this.TableDocuments);
			this.panelEx4.Controls.Add(this.BLineNew);
			this.panelEx4.Controls.Add(this.panelEx5);
			this.panelEx4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx4.Location = new System.Drawing.Point(0, 356);
			this.panelEx4.Name = "panelEx4";
			this.panelEx4.Size = new System.Drawing.Size(824, 112);
			this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx4.Style.GradientAngle = 90;
			this.panelEx4.TabIndex = 114;
			// 
			// TableDocuments
			// 
			this.TableDocuments.AlternatingRowColor = System.Drawing.Color.Empty;
			this.TableDocuments.ColumnModel = this.ColModel1;
			this.TableDocuments.ContextMenuStrip = this.ContextMenuStrip2;
			this.TableDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableDocuments.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableDocuments.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TableDocuments.FullRowSelect = true;
			this.TableDocuments.GridLines = XPTable.Models.GridLines.Both;
			this.TableDocuments.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableDocuments.Location = new System.Drawing.Point(0, 53);
			this.TableDocuments.MinimumSize = new System.Drawing.Size(100, 100);
			this.TableDocuments.MultiSelect = true;
			this.TableDocuments.Name = "TableDocuments";
			this.TableDocuments.NoItemsText = "Brak danych";
			this.TableDocuments.SelectionStyle = XPTable.Models.SelectionStyle.GridStyle;
			this.TableDocuments.Size = new System.Drawing.Size(824, 100);
			this.TableDocuments.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableDocuments.TabIndex = 182;
			this.TableDocuments.TableModel = this.TabModel1;
			this.TableDocuments.Text = "table1";
			this.TableDocuments.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.TableDocuments_CellDoubleClick);
			// 
			// ColModel1
			// 
			this.ColModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColIdContrF,
            this.ColImageArea1,
            this.ColCntArea,
            this.ColContractor,
            this.ColImgArea2,
            this.ColDest,
            this.ColDocNr,
            this.ColValue,
            this.ColBoxesCnt,
            this.ColDate,
            this.ColPatron,
            this.ColAdnote});
			this.ColIdContrF.Text = "ID";
			this.ColIdContrF.Width = 42;
			this.ColImageArea1.Width = 18;
			this.ColCntArea.Width = 18;
			this.ColContractor.Text = "Kontrahent";
			this.ColContractor.Width = 180;
			this.ColImgArea2.Width = 18;
			this.ColDest.Text = "Miejsce dostawy";
			this.ColDest.Width = 260;
			this.ColDocNr.Text = "Nr dokumentu";
			this.ColDocNr.Width = 100;
			this.ColValue.Alignment = XPTable.Models.ColumnAlignment.Right;
			this.ColValue.Text = "Kwota";
			this.ColValue.Width = 60;
			this.ColBoxesCnt.Alignment = XPTable.Models.ColumnAlignment.Right;
			this.ColBoxesCnt.Text = "Paczek";
			this.ColBoxesCnt.Width = 50;
			this.ColDate.Text = "Data";
			this.ColDate.Width = 60;
			this.ColPatron.Format = "G";
			this.ColPatron.Text = "Opiekun";
			this.ColPatron.Width = 200;
			this.ColAdnote.Text = "Uwagi";
			// 
			// ContextMenuStrip2
			// 
			this.ContextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIDocDetails,
            this.MIChangeState,
            this.MISetArea,
            this.MILocalizeDocOnMap,
            this.MIGoToAreaFromDocsLst});
			this.ContextMenuStrip2.Name = "contextMenuStrip1";
			this.ContextMenuStrip2.Size = new System.Drawing.Size(239, 114);
			// 
			// MIDocDetails
			// 
			this.MIDocDetails.Name = "MIDocDetails";
			this.MIDocDetails.Size = new System.Drawing.Size(238, 22);
			this.MIDocDetails.Text = "Szczegóły dokumentu";
			this.MIDocDetails.Click += new System.EventHandler(this.MIDocDetails_Click);
			// 
			// MIChangeState
			// 
			this.MIChangeState.Name = "MIChangeState";
			this.MIChangeState.Size = new System.Drawing.Size(238, 22);
			this.MIChangeState.Text = "Zmiana stanu dokumentu";
			this.MIChangeState.Click += new System.EventHandler(this.MIChangeState_Click);
			// 
			// MISetArea
			// 
			this.MISetArea.Name = "MISetArea";
			this.MISetArea.Size = new System.Drawing.Size(238, 22);
			this.MISetArea.Text = "Wybór obszaru dla dostawy";
			this.MISetArea.Click += new System.EventHandler(this.MISetArea_Click);
			// 
			// MILocalizeDocOnMap
			// 
			this.MILocalizeDocOnMap.Name = "MILocalizeDocOnMap";
			this.MILocalizeDocOnMap.Size = new System.Drawing.Size(238, 22);
			this.MILocalizeDocOnMap.Text = "Pokaż na mapie";
			this.MILocalizeDocOnMap.Click += new System.EventHandler(this.MILocalizeDocOnMap_Click);
			// 
			// MIGoToAreaFromDocsLst
			// 
			this.MIGoToAreaFromDocsLst.Name = "MIGoToAreaFromDocsLst";
			this.MIGoToAreaFromDocsLst.Size = new System.Drawing.Size(238, 22);
			this.MIGoToAreaFromDocsLst.Text = "Przejście do kartoteki obszarów";
			this.MIGoToAreaFromDocsLst.Click += new System.EventHandler(this.MIGoToAreaFromDocsLst_Click);
			// 
			// TabModel1
			// 
			this.TabModel1.RowHeight = 14;
			// 
			// BLineNew
			// 
			this.BLineNew.Angle = 90;
			this.BLineNew.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLineNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineNew.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineNew.Location = new System.Drawing.Point(0, 36);
			this.BLineNew.Name = "BLineNew";
			this.BLineNew.Size = new System.Drawing.Size(824, 17);
			this.BLineNew.TabIndex = 157;
			this.BLineNew.Text = "Dokumenty (faktury vat i inne)";
			// 
			// panelEx5
			// 
			this.panelEx5.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx5.Controls.Add(this.ComboDocSendState);
			this.panelEx5.Controls.Add(this.ComboPeriod);
			this.panelEx5.Controls.Add(this.BtnDown);
			this.panelEx5.Controls.Add(this.BtnUp);
			this.panelEx5.Controls.Add(this.BtnRefresh);
			this.panelEx5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx5.Location = new System.Drawing.Point(0, 0);
			this.panelEx5.Name = "panelEx5";
			this.panelEx5.Size = new System.Drawing.Size(824, 36);
			this.panelEx5.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx5.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx5.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx5.Style.GradientAngle = 90;
			this.panelEx5.TabIndex = 158;
			// 
			// ComboDocSendState
			// 
			this.ComboDocSendState.DisplayMember = "Text";
			this.ComboDocSendState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboDocSendState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboDocSendState.FormattingEnabled = true;
			this.ComboDocSendState.ItemHeight = 16;
			this.ComboDocSendState.Location = new System.Drawing.Point(6, 9);
			this.ComboDocSendState.Name = "ComboDocSendState";
			this.ComboDocSendState.Size = new System.Drawing.Size(133, 22);
			this.ComboDocSendState.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.ComboDocSendState.TabIndex = 195;
			this.ComboDocSendState.SelectedIndexChanged += new System.EventHandler(this.ComboDocSendState_SelectedIndexChanged);
			// 
			// ComboPeriod
			// 
			this.ComboPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboPeriod.DropDownHeight = 150;
			this.ComboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboPeriod.FormattingEnabled = true;
			this.ComboPeriod.IntegralHeight = false;
			this.ComboPeriod.ItemHeight = 16;
			this.ComboPeriod.Location = new System.Drawing.Point(144, 9);
			this.ComboPeriod.MaxDropDownItems = 25;
			this.ComboPeriod.Name = "ComboPeriod";
			this.ComboPeriod.SelectedPeriod = Torlafen.CommonComp.EPeriod.ALL;
			this.ComboPeriod.Size = new System.Drawing.Size(141, 22);
			this.ComboPeriod.TabIndex = 194;
			this.ComboPeriod.SelectedIndexChanged += new System.EventHandler(this.ComboPeriod_SelectedIndexChanged);
			// 
			// BtnDown
			// 
			this.BtnDown.Location = new System.Drawing.Point(448, 8);
			this.BtnDown.Name = "BtnDown";
			this.BtnDown.Size = new System.Drawing.Size(26, 24);
			this.BtnDown.TabIndex = 190;
			this.BtnDown.Tag = "1";
			this.BtnDown.UseVisualStyleBackColor = true;
			this.BtnDown.Click += new System.EventHandler(this.BtnDown_Click);
			// 
			// BtnUp
			// 
			this.BtnUp.Location = new System.Drawing.Point(418, 8);
			this.BtnUp.Name = "BtnUp";
			this.BtnUp.Size = new System.Drawing.Size(26, 24);
			this.BtnUp.TabIndex = 188;
			this.BtnUp.Tag = "1";
			this.BtnUp.UseVisualStyleBackColor = true;
			this.BtnUp.Click += new System.EventHandler(this.BtnUp_Click);
			// 
			// BtnRefresh
			// 
			this.BtnRefresh.Location = new System.Drawing.Point(362, 8);
			this.BtnRefresh.Name = "BtnRefresh";
			this.BtnRefresh.Size = new System.Drawing.Size(26, 24);
			this.BtnRefresh.TabIndex = 187;
			this.BtnRefresh.Tag = "1";
			this.BtnRefresh.UseVisualStyleBackColor = true;
			this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx1.Controls.Add(this.TreeRoutePoints);
			this.panelEx1.Controls.Add(this.BLinePoints);
			this.panelEx1.Controls.Add(this.panelEx6);
			this.panelEx1.Controls.Add(this.BLineInfo);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx1.Location = new System.Drawing.Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(824, 356);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 113;
			// 
			// TreeRoutePoints
			// 
			this.TreeRoutePoints.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.TreeRoutePoints.AllowDrop = true;
			this.TreeRoutePoints.AlternateRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
			this.TreeRoutePoints.BackColor = System.Drawing.SystemColors.Window;
			this.TreeRoutePoints.BackgroundStyle.Class = "TreeBorderKey";
			this.TreeRoutePoints.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TreeRoutePoints.Columns.Add(this.ColHName);
			this.TreeRoutePoints.Columns.Add(this.ColHDocsCnt);
			this.TreeRoutePoints.Columns.Add(this.ColHValue);
			this.TreeRoutePoints.Columns.Add(this.ColHBoxesCnt);
			this.TreeRoutePoints.Columns.Add(this.ColHDate);
			this.TreeRoutePoints.Columns.Add(this.ColHPatron);
			this.TreeRoutePoints.Columns.Add(this.ColHOpen);
			this.TreeRoutePoints.Columns.Add(this.ColHTime);
			this.TreeRoutePoints.Columns.Add(this.ColHDistance);
			this.TreeRoutePoints.Columns.Add(this.ColHTime2);
			this.TreeRoutePoints.Columns.Add(this.ColHOther);
			this.TreeRoutePoints.ContextMenuStrip = this.ContextMenuStrip1;
			this.TreeRoutePoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeRoutePoints.DragDropEnabled = false;
			this.TreeRoutePoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TreeRoutePoints.GridRowLines = true;
			this.TreeRoutePoints.Indent = 30;
			this.TreeRoutePoints.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.TreeRoutePoints.Location = new System.Drawing.Point(0, 122);
			this.TreeRoutePoints.Margin = new System.Windows.Forms.Padding(0);
			this.TreeRoutePoints.MultiSelect = true;
			this.TreeRoutePoints.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.CurrentNodeSiblings;
			this.TreeRoutePoints.Name = "TreeRoutePoints";
			this.TreeRoutePoints.NodeHorizontalSpacing = 0;
			this.TreeRoutePoints.NodesConnector = this.nodeConnector1;
			this.TreeRoutePoints.NodeSpacing = 0;
			this.TreeRoutePoints.NodeStyle = this.elementStyle1;
			this.TreeRoutePoints.NodeStyleSelected = this.elementStyle5;
			this.TreeRoutePoints.PathSeparator = ";";
			this.TreeRoutePoints.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
			this.TreeRoutePoints.Size = new System.Drawing.Size(824, 234);
			this.TreeRoutePoints.Styles.Add(this.elementStyle1);
			this.TreeRoutePoints.Styles.Add(this.elementStyle2);
			this.TreeRoutePoints.Styles.Add(this.elementStyle3);
			this.TreeRoutePoints.Styles.Add(this.elementStyle4);
			this.TreeRoutePoints.Styles.Add(this.elementStyle5);
			this.TreeRoutePoints.TabIndex = 0;
			this.TreeRoutePoints.Text = "TreeRoutePoints";
			this.TreeRoutePoints.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.TreeRoutePoints_NodeDoubleClick);
			this.TreeRoutePoints.AfterCollapse += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.TreeRoutePoints_AfterCollapse);
			this.TreeRoutePoints.AfterExpand += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.TreeRoutePoints_AfterExpand);
			// 
			// ColHName
			// 
			this.ColHName.Editable = false;
			this.ColHName.Name = "ColHName";
			this.ColHName.Text = "Nazwa";
			this.ColHName.Width.Absolute = 160;
			// 
			// ColHDocsCnt
			// 
			this.ColHDocsCnt.Editable = false;
			this.ColHDocsCnt.Name = "ColHDocsCnt";
			this.ColHDocsCnt.Text = "Dokumentów";
			this.ColHDocsCnt.Width.Absolute = 30;
			// 
			// ColHValue
			// 
			this.ColHValue.Editable = false;
			this.ColHValue.Name = "ColHValue";
			this.ColHValue.Text = "Kwota";
			this.ColHValue.Width.Absolute = 50;
			// 
			// ColHBoxesCnt
			// 
			this.ColHBoxesCnt.Editable = false;
			this.ColHBoxesCnt.Name = "ColHBoxesCnt";
			this.ColHBoxesCnt.Text = "Paczek";
			this.ColHBoxesCnt.Width.Absolute = 30;
			// 
			// ColHDate
			// 
			this.ColHDate.Editable = false;
			this.ColHDate.Name = "ColHDate";
			this.ColHDate.Text = "Data wyst.";
			this.ColHDate.Width.Absolute = 60;
			// 
			// ColHPatron
			// 
			this.ColHPatron.Editable = false;
			this.ColHPatron.Name = "ColHPatron";
			this.ColHPatron.Text = "Opiekun";
			this.ColHPatron.Width.Absolute = 120;
			// 
			// ColHOpen
			// 
			this.ColHOpen.Editable = false;
			this.ColHOpen.Name = "ColHOpen";
			this.ColHOpen.Text = "Godz. otwarcia";
			this.ColHOpen.Width.Absolute = 80;
			// 
			// ColHTime
			// 
			this.ColHTime.Editable = false;
			this.ColHTime.Name = "ColHTime";
			this.ColHTime.Text = "Godz. przybycia";
			this.ColHTime.Width.Absolute = 90;
			// 
			// ColHDistance
			// 
			this.ColHDistance.Editable = false;
			this.ColHDistance.Name = "ColHDistance";
			this.ColHDistance.Text = "Dystans";
			this.ColHDistance.Width.Absolute = 46;
			// 
			// ColHTime2
			// 
			this.ColHTime2.Editable = false;
			this.ColHTime2.Name = "ColHTime2";
			this.ColHTime2.Text = "Czas odcinka";
			this.ColHTime2.Width.Absolute = 80;
			// 
			// ColHOther
			// 
			this.ColHOther.Editable = false;
			this.ColHOther.Name = "ColHOther";
			this.ColHOther.Text = "Inne";
			this.ColHOther.Width.Absolute = 80;
			// 
			// ContextMenuStrip1
			// 
			this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TStripShowMap,
            this.MIGoToAreaFromTree,
            this.MIAnchor});
			this.ContextMenuStrip1.Name = "ContextMenuStrip1";
			this.ContextMenuStrip1.Size = new System.Drawing.Size(239, 70);
			// 
			// TStripShowMap
			// 
			this.TStripShowMap.Name = "TStripShowMap";
			this.TStripShowMap.Size = new System.Drawing.Size(238, 22);
			this.TStripShowMap.Text = "Pokaż na mapie";
			this.TStripShowMap.Click += new System.EventHandler(this.TStripShowMap_Click);
			// 
			// MIGoToAreaFromTree
			// 
			this.MIGoToAreaFromTree.Name = "MIGoToAreaFromTree";
			this.MIGoToAreaFromTree.Size = new System.Drawing.Size(238, 22);
			this.MIGoToAreaFromTree.Text = "Przejście do kartoteki obszarów";
			this.MIGoToAreaFromTree.Click += new System.EventHandler(this.MIGoToAreaFromTree_Click);
			// 
			// MIAnchor
			// 
			this.MIAnchor.Name = "MIAnchor";
			this.MIAnchor.Size = new System.Drawing.Size(238, 22);
			this.MIAnchor.Text = "Zakotwiczenie";
			this.MIAnchor.Click += new System.EventHandler(this.BItemAnchor_Click);
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
			// 
			// elementStyle1
			// 
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// elementStyle5
			// 
			this.elementStyle5.BackColor = System.Drawing.Color.Aqua;
			this.elementStyle5.Class = "";
			this.elementStyle5.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle5.Name = "elementStyle5";
			// 
			// elementStyle2
			// 
			this.elementStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(213)))));
			this.elementStyle2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(105)))));
			this.elementStyle2.BackColorGradientAngle = 90;
			this.elementStyle2.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle2.BorderBottomWidth = 1;
			this.elementStyle2.BorderColor = System.Drawing.Color.DarkGray;
			this.elementStyle2.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle2.BorderLeftWidth = 1;
			this.elementStyle2.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle2.BorderRightWidth = 1;
			this.elementStyle2.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle2.BorderTopWidth = 1;
			this.elementStyle2.Class = "";
			this.elementStyle2.CornerDiameter = 4;
			this.elementStyle2.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle2.Description = "Yellow";
			this.elementStyle2.Name = "elementStyle2";
			this.elementStyle2.PaddingBottom = 1;
			this.elementStyle2.PaddingLeft = 1;
			this.elementStyle2.PaddingRight = 1;
			this.elementStyle2.PaddingTop = 1;
			this.elementStyle2.TextColor = System.Drawing.Color.Black;
			// 
			// elementStyle3
			// 
			this.elementStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
			this.elementStyle3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(168)))), ((int)(((byte)(228)))));
			this.elementStyle3.BackColorGradientAngle = 90;
			this.elementStyle3.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle3.BorderBottomWidth = 1;
			this.elementStyle3.BorderColor = System.Drawing.Color.DarkGray;
			this.elementStyle3.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle3.BorderLeftWidth = 1;
			this.elementStyle3.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle3.BorderRightWidth = 1;
			this.elementStyle3.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.elementStyle3.BorderTopWidth = 1;
			this.elementStyle3.Class = "";
			this.elementStyle3.CornerDiameter = 4;
			this.elementStyle3.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle3.Description = "Blue";
			this.elementStyle3.Name = "elementStyle3";
			this.elementStyle3.PaddingBottom = 1;
			this.elementStyle3.PaddingLeft = 1;
			this.elementStyle3.PaddingRight = 1;
			this.elementStyle3.PaddingTop = 1;
			this.elementStyle3.TextColor = System.Drawing.Color.Black;
			// 
			// elementStyle4
			// 
			this.elementStyle4.Class = "";
			this.elementStyle4.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle4.Name = "elementStyle4";
			// 
			// BLinePoints
			// 
			this.BLinePoints.Angle = 90;
			this.BLinePoints.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLinePoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLinePoints.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLinePoints.Location = new System.Drawing.Point(0, 104);
			this.BLinePoints.Name = "BLinePoints";
			this.BLinePoints.Size = new System.Drawing.Size(824, 18);
			this.BLinePoints.TabIndex = 156;
			this.BLinePoints.Text = "Punkty zaplanowanej trasy";
			// 
			// panelEx6
			// 
			this.panelEx6.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx6.Controls.Add(this.BtnEditCar);
			this.panelEx6.Controls.Add(this.TBoxOrder);
			this.panelEx6.Controls.Add(this.TBoxTo);
			this.panelEx6.Controls.Add(this.LabelOrder);
			this.panelEx6.Controls.Add(this.LabelTo);
			this.panelEx6.Controls.Add(this.TBoxFrom);
			this.panelEx6.Controls.Add(this.TBoxBreaks);
			this.panelEx6.Controls.Add(this.LabelFrom);
			this.panelEx6.Controls.Add(this.LabelBreaks);
			this.panelEx6.Controls.Add(this.TBoxName);
			this.panelEx6.Controls.Add(this.TBoxMO);
			this.panelEx6.Controls.Add(this.LabelMO);
			this.panelEx6.Controls.Add(this.LabelName);
			this.panelEx6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx6.Location = new System.Drawing.Point(0, 18);
			this.panelEx6.Name = "panelEx6";
			this.panelEx6.Size = new System.Drawing.Size(824, 86);
			this.panelEx6.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx6.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx6.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx6.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx6.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx6.Style.GradientAngle = 90;
			this.panelEx6.TabIndex = 158;
			// 
			// BtnEditCar
			// 
			this.BtnEditCar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnEditCar.Location = new System.Drawing.Point(792, 9);
			this.BtnEditCar.Name = "BtnEditCar";
			this.BtnEditCar.Size = new System.Drawing.Size(26, 23);
			this.BtnEditCar.TabIndex = 199;
			this.BtnEditCar.Tag = "";
			this.BtnEditCar.UseVisualStyleBackColor = true;
			this.BtnEditCar.Click += new System.EventHandler(this.BtnEditCar_Click);
			// 
			// TBoxOrder
			// 
			this.TBoxOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxOrder.Location = new System.Drawing.Point(403, 56);
			this.TBoxOrder.Name = "TBoxOrder";
			this.TBoxOrder.ReadOnly = true;
			this.TBoxOrder.Size = new System.Drawing.Size(385, 20);
			this.TBoxOrder.TabIndex = 197;
			this.TBoxOrder.TabStop = false;
			// 
			// TBoxTo
			// 
			this.TBoxTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxTo.Location = new System.Drawing.Point(403, 33);
			this.TBoxTo.Name = "TBoxTo";
			this.TBoxTo.ReadOnly = true;
			this.TBoxTo.Size = new System.Drawing.Size(385, 20);
			this.TBoxTo.TabIndex = 197;
			this.TBoxTo.TabStop = false;
			// 
			// LabelOrder
			// 
			this.LabelOrder.Location = new System.Drawing.Point(287, 59);
			this.LabelOrder.Name = "LabelOrder";
			this.LabelOrder.Size = new System.Drawing.Size(113, 13);
			this.LabelOrder.TabIndex = 198;
			this.LabelOrder.Text = "Kolejność odwiedzin";
			this.LabelOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelTo
			// 
			this.LabelTo.Location = new System.Drawing.Point(287, 37);
			this.LabelTo.Name = "LabelTo";
			this.LabelTo.Size = new System.Drawing.Size(113, 13);
			this.LabelTo.TabIndex = 198;
			this.LabelTo.Text = "Do";
			this.LabelTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxFrom
			// 
			this.TBoxFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxFrom.Location = new System.Drawing.Point(96, 33);
			this.TBoxFrom.Name = "TBoxFrom";
			this.TBoxFrom.ReadOnly = true;
			this.TBoxFrom.Size = new System.Drawing.Size(181, 20);
			this.TBoxFrom.TabIndex = 195;
			this.TBoxFrom.TabStop = false;
			// 
			// TBoxBreaks
			// 
			this.TBoxBreaks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxBreaks.Location = new System.Drawing.Point(96, 56);
			this.TBoxBreaks.Name = "TBoxBreaks";
			this.TBoxBreaks.ReadOnly = true;
			this.TBoxBreaks.Size = new System.Drawing.Size(181, 20);
			this.TBoxBreaks.TabIndex = 195;
			this.TBoxBreaks.TabStop = false;
			// 
			// LabelFrom
			// 
			this.LabelFrom.Location = new System.Drawing.Point(16, 37);
			this.LabelFrom.Name = "LabelFrom";
			this.LabelFrom.Size = new System.Drawing.Size(76, 13);
			this.LabelFrom.TabIndex = 196;
			this.LabelFrom.Text = "Od";
			this.LabelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelBreaks
			// 
			this.LabelBreaks.Location = new System.Drawing.Point(16, 59);
			this.LabelBreaks.Name = "LabelBreaks";
			this.LabelBreaks.Size = new System.Drawing.Size(76, 13);
			this.LabelBreaks.TabIndex = 196;
			this.LabelBreaks.Text = "Postoje";
			this.LabelBreaks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxName
			// 
			this.TBoxName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxName.Location = new System.Drawing.Point(96, 10);
			this.TBoxName.Name = "TBoxName";
			this.TBoxName.ReadOnly = true;
			this.TBoxName.Size = new System.Drawing.Size(181, 20);
			this.TBoxName.TabIndex = 194;
			this.TBoxName.TabStop = false;
			// 
			// TBoxMO
			// 
			this.TBoxMO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxMO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBoxMO.Location = new System.Drawing.Point(403, 10);
			this.TBoxMO.Name = "TBoxMO";
			this.TBoxMO.ReadOnly = true;
			this.TBoxMO.Size = new System.Drawing.Size(385, 20);
			this.TBoxMO.TabIndex = 191;
			this.TBoxMO.TabStop = false;
			// 
			// LabelMO
			// 
			this.LabelMO.Location = new System.Drawing.Point(287, 13);
			this.LabelMO.Name = "LabelMO";
			this.LabelMO.Size = new System.Drawing.Size(113, 13);
			this.LabelMO.TabIndex = 193;
			this.LabelMO.Text = "Pojazd";
			this.LabelMO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelName
			// 
			this.LabelName.Location = new System.Drawing.Point(16, 13);
			this.LabelName.Name = "LabelName";
			this.LabelName.Size = new System.Drawing.Size(76, 13);
			this.LabelName.TabIndex = 192;
			this.LabelName.Text = "Nazwa";
			this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BLineInfo
			// 
			this.BLineInfo.Angle = 90;
			this.BLineInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLineInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineInfo.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineInfo.Location = new System.Drawing.Point(0, 0);
			this.BLineInfo.Name = "BLineInfo";
			this.BLineInfo.Size = new System.Drawing.Size(824, 18);
			this.BLineInfo.TabIndex = 157;
			this.BLineInfo.Text = "Informacje o planowanej trasie";
			// 
			// node4
			// 
			this.node4.Expanded = true;
			this.node4.Name = "node4";
			this.node4.Text = "node4";
			// 
			// node6
			// 
			this.node6.Expanded = true;
			this.node6.Name = "node6";
			this.node6.Text = "node6";
			// 
			// panelEx3
			// 
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx3.Controls.Add(this.PlanRouteList);
			this.panelEx3.Controls.Add(this.BLineRoutes);
			this.panelEx3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEx3.Location = new System.Drawing.Point(0, 25);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Size = new System.Drawing.Size(216, 468);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 113;
			// 
			// PlanRouteList
			// 
			this.PlanRouteList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.PlanRouteList.ContextMenuStrip = this.contextMenuStrip3;
			this.PlanRouteList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PlanRouteList.EnableWordWrap = true;
			this.PlanRouteList.FullRowSelect = true;
			this.PlanRouteList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PlanRouteList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.PlanRouteList.Location = new System.Drawing.Point(0, 18);
			this.PlanRouteList.Name = "PlanRouteList";
			this.PlanRouteList.SelectedRoute = -1;
			this.PlanRouteList.Size = new System.Drawing.Size(216, 450);
			this.PlanRouteList.TabIndex = 160;
			this.PlanRouteList.Text = "PlanRouteList";
			this.PlanRouteList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.PlanRouteList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.PlanRouteList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.PlanRouteList_SelectionChanged);
			// 
			// contextMenuStrip3
			// 
			this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemAllowToExport,
            this.MItemDisallowToExport});
			this.contextMenuStrip3.Name = "contextMenuStrip3";
			this.contextMenuStrip3.Size = new System.Drawing.Size(202, 48);
			// 
			// MItemAllowToExport
			// 
			this.MItemAllowToExport.Name = "MItemAllowToExport";
			this.MItemAllowToExport.Size = new System.Drawing.Size(201, 22);
			this.MItemAllowToExport.Text = "-Zezwól na eksport";
			this.MItemAllowToExport.Click += new System.EventHandler(this.OnMITemAllowToExportClick);
			// 
			// MItemDisallowToExport
			// 
			this.MItemDisallowToExport.Name = "MItemDisallowToExport";
			this.MItemDisallowToExport.Size = new System.Drawing.Size(201, 22);
			this.MItemDisallowToExport.Text = "-Nie zezwalaj na eksport";
			this.MItemDisallowToExport.Click += new System.EventHandler(this.OnMITemDissallowToExportClick);
			// 
			// BLineRoutes
			// 
			this.BLineRoutes.Angle = 90;
			this.BLineRoutes.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLineRoutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineRoutes.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineRoutes.Location = new System.Drawing.Point(0, 0);
			this.BLineRoutes.Name = "BLineRoutes";
			this.BLineRoutes.Size = new System.Drawing.Size(216, 18);
			this.BLineRoutes.TabIndex = 159;
			this.BLineRoutes.Text = "Ostatnio planowane trasy";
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
			this.expandableSplitter2.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter2.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
			this.expandableSplitter2.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
			this.expandableSplitter2.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter2.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.expandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter2.Location = new System.Drawing.Point(216, 25);
			this.expandableSplitter2.Name = "expandableSplitter2";
			this.expandableSplitter2.Size = new System.Drawing.Size(4, 468);
			this.expandableSplitter2.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
			this.expandableSplitter2.TabIndex = 115;
			this.expandableSplitter2.TabStop = false;
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 1000;
			this.RefreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerClick);
			// 
			// FMarsRoutePlanning
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1044, 493);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.expandableSplitter2);
			this.Controls.Add(this.panelEx3);
			this.Controls.Add(this.ToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FMarsRoutePlanning";
            this.Text = "FMarsRoutePlanning";
			this.Load += new System.EventHandler(this.FMarsRoutePlanning_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FMarsRoutePlanning_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FMarsRoutePlanning_KeyUp);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.panelEx2.ResumeLayout(false);
			this.panelEx4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TableDocuments)).EndInit();
			this.ContextMenuStrip2.ResumeLayout(false);
			this.panelEx5.ResumeLayout(false);
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TreeRoutePoints)).EndInit();
			this.ContextMenuStrip1.ResumeLayout(false);
			this.panelEx6.ResumeLayout(false);
			this.panelEx6.PerformLayout();
			this.panelEx3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PlanRouteList)).EndInit();
			this.contextMenuStrip3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
