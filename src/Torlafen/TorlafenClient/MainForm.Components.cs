/*
 * Builds the main window's control tree in code. InitializeComponent creates the menu bar, status
 * bar, navigation pane, splitter, docking area and edge dock sites, attaches their handlers and
 * adds them to the form between SuspendLayout and ResumeLayout. Small factory helpers give each
 * repeated element its name and shared settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// The main window's controls (declared in MainForm.cs) and their events, wired to the
    /// handlers of the other parts by name: the main menu (fixed items; module forms are added by
    /// LoadModules/InsertFromList), the navigation pane with one item panel a form group, the
    /// docking area and the status bar.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// MainDockPanel is added to Controls first and the dock sites last, so the edge-docked
        /// controls claim their edges before the Fill-docked dock panel takes the space left over.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            StyleManagerMain = new DevComponents.DotNetBar.StyleManager(components);
            StyleManagerLannobex = new DevComponents.DotNetBar.StyleManager(components);
            DotNetBarMgr = new DotNetBarManager();
            Tooltips = new SuperTooltip(components);
            TooltipsLink = new SuperTooltip(components);
            NavImageList16x16 = new ImageList(components);
            SMSImageList = new ImageList(components);
            SplashBgnWorker = new BackgroundWorker();
            RefreshTimer = new System.Windows.Forms.Timer(components);
            PayMsgTimer = new System.Windows.Forms.Timer(components);
            elementStyle4 = new ElementStyle();

            SuspendLayout();

            // ---- main menu ----
            BMainMenu = new Bar();
            BMnuSystem = Item("BMnuSystem", "System");
            BMnuLogin = Item("BMnuLogin", "Login", MnuLogin_Click);
            BMnuLogout = Item("BMnuLogout", "Logout", MnuLogoff_Click);
            BMnuPassChange = Item("BMnuPassChange", "Password", MnuPassChange_Click);
            BMnuConfig = Item("BMnuConfig", "Config", MnuConfig_Click);
            BMnuConfig.BeginGroup = true;
            BMnuExit = Item("BMnuExit", "Exit", MnuExit_Click);
            BMnuExit.BeginGroup = true;
            BMnuSystem.SubItems.AddRange(new BaseItem[] { BMnuLogin, BMnuLogout, BMnuPassChange, BMnuConfig, BMnuExit });

            // Card files hold two fixed submenus (the dictionaries); module forms follow them.
            BMnuCardfiles = Item("BMnuCardfiles", "Cardfiles");
            BMnuDictionaries = Item("BMnuDictionaries", "Dictionaries");
            BMnuAppointments = Item("BMnuAppointments", "Appointments", MnuItemAppointments_Click);
            BMnuAggregValues = Item("BMnuAggregValues", "AggregValues", MnuItemAggregationValuess_Click);
            BMnuParamSubtypes = Item("BMnuParamSubtypes", "ParamSubtypes", MnuItemParamSubtypes_Click);
            BMnuTradeMarks = Item("BMnuTradeMarks", "TradeMarks", MnuItemTradeMarks_Click);
            BMenuVehicleTypes = Item("BMenuVehicleTypes", "VehicleTypes", MenuItemVehicleTypes_Click);
            BMenuModels = Item("BMenuModels", "Models", MenuItemModels_Click);
            BMenuStates = Item("BMenuStates", "States", MenuItemStates_Click);
            BMnuCountries = Item("BMnuCountries", "Countries", MenuItemCountries_Click);
            BMnuAreaTags = Item("BMnuAreaTags", "AreaTags", BMnuAreaTags_Click);
            BMnuVehEquip = Item("BMnuVehEquip", "VehEquip", BMnuVehEquip_Click);
            BMnuExpensTags = Item("BMnuExpensTags", "ExpensTags", BMnuExpensTags_Click);
            BMnuRouteTarget = Item("BMnuRouteTarget", "RouteTarget", BMnuRouteTarget_Click);
            BMnuTachoCompanyCards = Item("BMnuTachoCompanyCards", "TachoCompanyCards", BMnuTachoCompanyCards_Click);
            BMnuDictionaries.SubItems.AddRange(new BaseItem[] { BMnuAppointments, BMnuAggregValues, BMnuParamSubtypes,
                BMnuTradeMarks, BMenuVehicleTypes, BMenuModels, BMenuStates, BMnuCountries, BMnuAreaTags, BMnuVehEquip,
                BMnuExpensTags, BMnuRouteTarget, BMnuTachoCompanyCards });
            BMenuCarsDictionaries = Item("BMenuCarsDictionaries", "CarsDictionaries");
            BMnuCarOwner = Item("BMnuCarOwner", "CarOwner", BMnuCarOwner_Click);
            BItemCarGroup = Item("BItemCarGroup", "CarGroup", BItemCarGroup_Click);
            BItemCarSubType = Item("BItemCarSubType", "CarSubType", BItemCarSubType_Click);
            BItemCarSubSubType = Item("BItemCarSubSubType", "CarSubSubType", BItemCarSubSubType_Click);
            BItemCarBody = Item("BItemCarBody", "CarBody", BItemCarBody_Click);
            BItemDriveType = Item("BItemDriveType", "DriveType", BItemDriveType_Click);
            BItemEuroNorm = Item("BItemEuroNorm", "EuroNorm", BItemEuroNorm_Click);
            BItemRentFrom = Item("BItemRentFrom", "RentFrom", BItemRentFrom_Click);
            BItemRentTo = Item("BItemRentTo", "RentTo", BItemRentTo_Click);
            BItemMPK = Item("BItemMPK", "MPK", BItemMPK_Click);
            BItemAditionalDevices = Item("BItemAditionalDevices", "AditionalDevices", BItemAditionalDevices_Click);
            BItemFKAccount = Item("BItemFKAccount", "FKAccount", BItemFKAccount_Click);
            BItemEnvironmentalProtection = Item("BItemEnvironmentalProtection", "EnvironmentalProtection", BItemEnvironmentalProtection_Click);
            BMenuCarsDictionaries.SubItems.AddRange(new BaseItem[] { BMnuCarOwner, BItemCarGroup, BItemCarSubType,
                BItemCarSubSubType, BItemCarBody, BItemDriveType, BItemEuroNorm, BItemRentFrom, BItemRentTo, BItemMPK,
                BItemAditionalDevices, BItemFKAccount, BItemEnvironmentalProtection });
            BMnuCardfiles.SubItems.AddRange(new BaseItem[] { BMnuDictionaries, BMenuCarsDictionaries });
            BMnuData = Item("BMnuData", "Data");
            BMnuFuelList = Item("BMnuFuelList", "FuelList");

            // Reports: generate / cancel for the active report window, then all reports; the
            // user's chosen reports are added after them.
            BMnuReports = Item("BMnuReports", "Reports");
            BMnuReportsF5 = Item("BMnuReportsF5", "Generate", BMnuReportsF5_Click);
            BMnuReportsF5.Shortcuts.Add(eShortcut.F5);
            BMnuReportsCancel = Item("BMnuReportsCancel", "Cancel", BMnuReportsCancel_Click);
            BMnuReportsAll = Item("BMnuReportsAll", "AllReports");
            BMnuReportsAll.BeginGroup = true;
            BMnuReports.SubItems.AddRange(new BaseItem[] { BMnuReportsF5, BMnuReportsCancel, BMnuReportsAll });

            BMnuAnalysis = Item("BMnuAnalysis", "Analysis");
            BMnuMaps = Item("BMnuMaps", "Maps");
            // Status holds one fixed, hidden item; the menu shows once a module form joins it.
            BMnuStatus = Item("BMnuStatus", "Status");
            BStatusUnvisible = Item("BStatusUnvisible", "");
            BStatusUnvisible.Visible = false;
            BMnuStatus.SubItems.Add(BStatusUnvisible);
            BMnuService = Item("BMnuService", "Service");
            BMnuTacho = Item("BMnuTacho", "Tacho");
            BMnuRoadCards = Item("BMnuRoadCards", "RoadCards");
            BMnuPlugins = Item("BMnuPlugins", "Plugins");
            BMnuTools = Item("BMnuTools", "Tools");

            BMnuHelp = Item("BMnuHelp", "Help");
            BMnuHelpIndex = Item("BMnuHelpIndex", "HelpIndex", BMnuHelpIndex_Click);
            BMnuHistory = Item("BMnuHistory", "History", MnuHistory_Click);
            BMnuUpdateCheck = Item("BMnuUpdateCheck", "UpdateCheck", OnMenuUpdateClick);
            BMnuModuleList = Item("BMnuModuleList", "ModuleList", MenuItemModuleList_Click);
            MI_RemoteHelp = Item("MI_RemoteHelp", "RemoteHelp", MI_RemoteHelp_Click);
            BMnuAbout = Item("BMnuAbout", "About", MnuAbout_Click);
            BMnuAbout.BeginGroup = true;
            BMnuHelp.SubItems.AddRange(new BaseItem[] { BMnuHelpIndex, BMnuHistory, BMnuUpdateCheck, BMnuModuleList, MI_RemoteHelp, BMnuAbout });

            // Buttons at the right end of the menu bar.
            UpdateBtn = Item("UpdateBtn", "", OnMenuUpdateClick);
            UpdateBtn.Visible = false;
            BItemNewSMS2 = Item("BItemNewSMS2", "", OnBtnNewSMSClick);
            BItemNewSMS2.Enabled = false;
            BItemSendError2 = Item("BItemSendError2", "", BItemSendError_Click);
            BItemTeamViewer2 = Item("BItemTeamViewer2", "", MI_RemoteHelp_Click);
            BItemContact2 = Item("BItemContact2", "", MI_Contact_Click);
            BItemFacebook2 = Item("BItemFacebook2", "", MI_Facebook_Click);
            foreach (ButtonItem b in new[] { UpdateBtn, BItemNewSMS2, BItemSendError2, BItemTeamViewer2, BItemContact2, BItemFacebook2 })
                b.ItemAlignment = eItemAlignment.Far;

            BMainMenu.Name = "BMainMenu";
            BMainMenu.Dock = DockStyle.Fill;
            BMainMenu.Items.AddRange(new BaseItem[] { BMnuSystem, BMnuCardfiles, BMnuReports, BMnuAnalysis, BMnuMaps,
                BMnuStatus, BMnuService, BMnuTacho, BMnuRoadCards, BMnuPlugins, BMnuTools, BMnuHelp,
                BItemFacebook2, BItemContact2, BItemTeamViewer2, BItemSendError2, BItemNewSMS2, UpdateBtn });
            BMainMenu.Click += BMainMenu_Click;

            // ---- status bar ----
            StatusBarMain = new Bar();
            MainStatusLabel = new LabelItem("MainStatusLabel", "");
            MainStatusLabel.Stretch = true;
            LemniscateProgress = new Torlafen.CommonComp.LemniscateIndicator();
            LemniscateProgress.Name = "LemniscateProgress";
            LemniscateProgress.Size = new Size(40, 18);
            LemniscateContainer = new ControlContainerItem("LemniscateContainer");
            LemniscateContainer.Control = LemniscateProgress;
            labelItem1 = new LabelItem("labelItem1", "");
            SrvConnInfo = new LabelItem("SrvConnInfo", "");
            labelItem2 = new LabelItem("labelItem2", "");
            StatusLabIndex = new LabelItem("StatusLabIndex", "#00000");
            labelItem3 = new LabelItem("labelItem3", "");
            StatusLabObjCount = new LabelItem("StatusLabObjCount", "0000");
            labelItem4 = new LabelItem("labelItem4", "");
            SrvTimeStatusLabel = new LabelItem("SrvTimeStatusLabel", "");
            labelItem5 = new LabelItem("labelItem5", "");
            controlContainerItem1 = new ControlContainerItem("controlContainerItem1");
            LogoAnimContainer = new ControlContainerItem("LogoAnimContainer");
            StatusBarMain.Name = "StatusBarMain";
            StatusBarMain.Dock = DockStyle.Fill;
            StatusBarMain.Items.AddRange(new BaseItem[] { MainStatusLabel, LemniscateContainer, labelItem1, SrvConnInfo,
                labelItem2, StatusLabIndex, labelItem3, StatusLabObjCount, labelItem4, SrvTimeStatusLabel, labelItem5,
                controlContainerItem1, LogoAnimContainer });
            StatusBarMain.Resize += StatusBarMain_Resize;

            // ---- navigation pane: one panel a form group, its button in NavItem* ----
            NavigPanel = new NavigationPane();
            NavigPanel.Name = "NavigPanel";
            NavigPanel.Dock = DockStyle.Left;
            NavigPanel.Width = 190;
            NavigPanel.Resize += NavigPanel_Resize;

            NavItemCard = NavItem("NavItemCard");
            NavItemRep = NavItem("NavItemRep");
            NavItemRep.Click += NavItemRep_Click;
            NavItemAn = NavItem("NavItemAn");
            NavItemMap = NavItem("NavItemMap");
            NavItemPlugin = NavItem("NavItemPlugin");
            NavItemStatus = NavItem("NavItemStatus");
            NavItemService = NavItem("NavItemService");
            NavItemTacho = NavItem("NavItemTacho");
            NavItemRoadCards = NavItem("NavItemRoadCards");
            NavItemETollBalance = NavItem("NavItemETollBalance");

            PanelCardfiles = NavItemPanel("PanelCardfiles");
            PanelReports = NavItemPanel("PanelReports");
            PanelPlugins = NavItemPanel("PanelPlugins");
            PanelAnalysis = NavItemPanel("PanelAnalysis");
            PanelMaps = NavItemPanel("PanelMaps");
            PanelStatus = NavItemPanel("PanelStatus");
            PanelService = NavItemPanel("PanelService");
            PanelTacho = NavItemPanel("PanelTacho");
            PanelRoadCards = NavItemPanel("PanelRoadCards");

            NavPanelCard = NavPanel("NavPanelCard", PanelCardfiles);
            NavPanelRep = NavPanel("NavPanelRep", PanelReports);
            NavPanelAn = NavPanel("NavPanelAn", PanelAnalysis);
            NavPanelMap = NavPanel("NavPanelMap", PanelMaps);
            NavPanelPlug = NavPanel("NavPanelPlug", PanelPlugins);
            NavPanelStat = NavPanel("NavPanelStat", PanelStatus);
            NavPanelServ = NavPanel("NavPanelServ", PanelService);
            navigationPanePanel2 = NavPanel("navigationPanePanel2", PanelTacho);
            navigationPanePanel3 = NavPanel("navigationPanePanel3", PanelRoadCards);
            NavPanelETollBalance = NavPanel("NavPanelETollBalance", null);
            NavPanelETollBalance.Resize += OnNavPanelETollBalanceResize;
            navigationPanePanel1 = NavPanel("navigationPanePanel1", null);

            // The report panel has the search box above its items and the favourites menu.
            SearchReports = new Torlafen.CommonComp.SearchControl();
            SearchReports.Name = "SearchReports";
            SearchReports.Dock = DockStyle.Top;
            NavPanelRep.Controls.Add(SearchReports);
            PanelReports.BringToFront();
            NavigPanelPopMenu = new ContextMenuStrip(components);
            BMnuShowHideAll = new ToolStripMenuItem();
            BMnuShowHideAll.Name = "BMnuShowHideAll";
            BMnuShowHideAll.Click += BMnuShowHideAll_Click;
            BMnuAddDelFavorit = new ToolStripMenuItem();
            BMnuAddDelFavorit.Name = "BMnuAddDelFavorit";
            BMnuAddDelFavorit.Click += BMnuAddDelFavorit_Click;
            NavigPanelPopMenu.Items.AddRange(new ToolStripItem[] { BMnuShowHideAll, BMnuAddDelFavorit });
            NavigPanelPopMenu.Opening += NavigPanelPopMenu_Opening;
            PanelReports.ContextMenuStrip = NavigPanelPopMenu;

            NavigPanel.Controls.AddRange(new Control[] { navigationPanePanel1, NavPanelETollBalance, navigationPanePanel3,
                navigationPanePanel2, NavPanelServ, NavPanelStat, NavPanelPlug, NavPanelMap, NavPanelAn, NavPanelCard, NavPanelRep });

            ExpandSplitterV = new ExpandableSplitter();
            ExpandSplitterV.Name = "ExpandSplitterV";
            ExpandSplitterV.Dock = DockStyle.Left;
            ExpandSplitterV.ExpandableControl = NavigPanel;

            // ---- docking area ----
            MainDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            MainDockPanel.Name = "MainDockPanel";
            MainDockPanel.Dock = DockStyle.Fill;
            MainDockPanel.ActiveContentChanged += MainDockPanel_ActiveContentChanged;
            MainDockPanel.ActiveDocumentChanged += MainDockPanel_ActiveDocumentChanged;
            MainDockPanel.ContentAdded += MainDockPanel_ContentAdded;
            MainDockPanel.ContentRemoved += MainDockPanel_ContentRemoved;
            MainDockPanel.DockChanged += MainDockPanel_DockChanged;

            // Dock sites of the form's edges; the menu bar sits in the top one, the status bar in
            // the bottom one.
            dockSite1 = Site("dockSite1", DockStyle.Left, 0);
            dockSite2 = Site("dockSite2", DockStyle.Right, 0);
            dockSite3 = Site("dockSite3", DockStyle.Top, 0);
            dockSite4 = Site("dockSite4", DockStyle.Bottom, 0);
            dockSite5 = Site("dockSite5", DockStyle.Left, 0);
            dockSite6 = Site("dockSite6", DockStyle.Right, 0);
            dockSite7 = Site("dockSite7", DockStyle.Top, 25);
            dockSite8 = Site("dockSite8", DockStyle.Bottom, 25);
            dockSite7.Controls.Add(BMainMenu);
            dockSite8.Controls.Add(StatusBarMain);

            RefreshTimer.Interval = 1000;
            RefreshTimer.Tick += RefreshTimer_Tick;
            PayMsgTimer.Interval = 60000;
            PayMsgTimer.Tick += PayMsgTimer_Tick;
            NavImageList16x16.ColorDepth = ColorDepth.Depth32Bit;
            NavImageList16x16.ImageSize = new Size(16, 16);
            SMSImageList.ColorDepth = ColorDepth.Depth32Bit;
            SMSImageList.ImageSize = new Size(16, 16);

            // ---- the form ----
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1016, 734);
            Controls.Add(MainDockPanel);
            Controls.Add(ExpandSplitterV);
            Controls.Add(NavigPanel);
            Controls.Add(dockSite1);
            Controls.Add(dockSite2);
            Controls.Add(dockSite3);
            Controls.Add(dockSite4);
            Controls.Add(dockSite5);
            Controls.Add(dockSite6);
            Controls.Add(dockSite7);
            Controls.Add(dockSite8);
            KeyPreview = true;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Activated += MainForm_Activated;
            FormClosing += MainForm_FormClosing;
            FormClosed += MainForm_FormClosed;
            Load += MainForm_Load;
            Shown += MainForm_Shown;
            Resize += MainForm_Resize;
            ResizeBegin += MainForm_ResizeBegin;
            ResizeEnd += MainForm_ResizeEnd;
            ResumeLayout(false);
        }

        /// <summary>
        /// With a null click the item gets no handler, as for submenu headers such as System or
        /// Reports.
        /// </summary>
        private static ButtonItem Item(string name, string text, EventHandler click = null)
        {
            ButtonItem item = new ButtonItem(name, text);
            if (click != null)
                item.Click += click;
            return item;
        }

        /// <summary>A button of the navigation pane; a click tells NavigPanel_ItemClick which one.</summary>
        private ButtonItem NavItem(string name)
        {
            ButtonItem item = new ButtonItem(name, "");
            item.ButtonStyle = eButtonStyle.ImageAndText;
            // All navigation buttons share the option group "navBar", so they form one exclusive
            // group.
            item.OptionGroup = "navBar";
            item.Click += NavigPanel_ItemClick;
            return item;
        }

        private static ItemPanel NavItemPanel(string name)
        {
            ItemPanel panel = new ItemPanel();
            panel.Name = name;
            panel.Dock = DockStyle.Fill;
            panel.LayoutOrientation = eOrientation.Vertical;
            panel.AutoScroll = true;
            return panel;
        }

        private static NavigationPanePanel NavPanel(string name, ItemPanel items)
        {
            NavigationPanePanel panel = new NavigationPanePanel();
            panel.Name = name;
            panel.Dock = DockStyle.Fill;
            // A null items argument leaves the panel empty, as for NavPanelETollBalance and
            // navigationPanePanel1.
            if (items != null)
                panel.Controls.Add(items);
            return panel;
        }

        private static DevComponents.DotNetBar.DockSite Site(string name, DockStyle dock, int size)
        {
            DevComponents.DotNetBar.DockSite site = new DevComponents.DotNetBar.DockSite();
            site.Name = name;
            site.Dock = dock;
            // Size sets Height for Top and Bottom sites and Width otherwise, so Site("dockSite7",
            // DockStyle.Top, 25) gives a band 25 pixels high for the menu bar.
            if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                site.Height = size;
            else
                site.Width = size;
            return site;
        }

        /// <summary>
        /// After a change of language Localize has given the fixed items their new texts; the
        /// menu bar, status bar and navigation pane are laid out again for them.
        /// </summary>
        private void RefreshMenuAndToolbars()
        {
            // Each bar is laid out again before it is repainted.
            BMainMenu.PerformLayout();
            BMainMenu.Invalidate();
            StatusBarMain.PerformLayout();
            StatusBarMain.Invalidate();
            NavigPanel.RecalcLayout();
        }
    }
}
