/*
 * This is the main window of the client. The constructor builds the designer controls and then, in
 * a fixed order, loads the skin and localizes the texts, advancing the splash screen after each,
 * before it wires handlers and sets up the update, power and mail services. The menus and
 * navigation panels are filled from the FormInfo lists of every module plugin, skipping forms the
 * user may not open and greying those the client lacks permission for. RunForm opens forms named
 * in the startup arguments and can start report generation for them. On Windows 11, entering or
 * leaving sleep logs the user off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;


using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.Analisys;
using Torlafen.Status;
using Torlafen.RoutePlanning;
using Torlafen.Service;
using Torlafen.Maps;
using DevComponents.DotNetBar;
using Torlafen.LangTools;
using System.Net.Mail;
using Torlafen.Utils;
using Torlafen.CardFiles.ETollBalance;
using Torlafen.Utils.GlobalConfiguration.Connections;
using Torlafen.TorlafenClient.Update;
using Action = System.Action;
using GlobalConfiguration = Torlafen.Utils.GlobalConfiguration;

namespace Torlafen.TorlafenClient
{
	using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
	public partial class MainForm : Form, ILocalizable, IContentNotify
	{
		public event ContentNotifyHandler OnContentNotify;
        private readonly FentaTo.Timeout UpdateCheckTimeout = new FentaTo.Timeout(12.06, FentaTo.Timeout.ETimeUnit.Hours, false);

        private bool mLayoutCalled = false;
        private bool mInvoked;

        private Image mBackLogo;
        
        /// <summary>
        /// Created in the constructor from the lemniscate progress indicator and the main status
        /// label, so it can only be built after InitializeComponent has created those controls.
        /// </summary>
        private MainForm.BackgroundWorkWatcher mAnimateIconHelper;

        private bool mCrashAlertMsgShowed;

        private bool mNavPanelCfg = false;

        private bool mCheckDegeocodeBlock;
        private const string TeamViewerExeName = "TeamViewerQS.exe";
        #region KM

        private MalfunctionMsg mMsg = new MalfunctionMsg();
        private DateTime mNexSMSCheck = DateTime.Now;
        private BackgroundWorker SMSCheckerWorker = new BackgroundWorker();
        private ButtonItem mItemUnderMenu = null;
        private int mNewSMS = -1;

        #endregion       
        
        #region UserInput checker constants and enums
        /// <summary>
        /// Win32 call that fills a LASTINPUTINFO with the tick count of the last user input; the
        /// structure's size field must be set before the call, and with SetLastError false a
        /// failure leaves no error code for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = false)]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);
        #endregion
        private FormsNavigation mFormHistory;

        private UpdateProcess UpdateProcess;
        private GlobalConfiguration.Connections.UpdateProtocol CurrentProtocol;

        private SystemMsg mPaymentMsg;

        private IContainer components;
        private ButtonItem NavItemETollBalance;
        private NavigationPanePanel NavPanelETollBalance;
        private NavigationPane NavigPanel;
        private NavigationPanePanel NavPanelCard;
        private ButtonItem NavItemCard;
        private NavigationPanePanel NavPanelRep;
        private ButtonItem NavItemRep;
        private ExpandableSplitter ExpandSplitterV;
        private NavigationPanePanel NavPanelAn;
        private ButtonItem NavItemAn;
        private NavigationPanePanel NavPanelMap;
        private ButtonItem NavItemMap;
        public ImageList NavImageList16x16;
        private BackgroundWorker SplashBgnWorker;
        private NavigationPanePanel NavPanelPlug;
        private ButtonItem NavItemPlugin;
        private Bar StatusBarMain;
        private LabelItem labelItem1;
        private LabelItem MainStatusLabel;
        private ItemPanel PanelCardfiles;
        private ItemPanel PanelReports;
        private ItemPanel PanelPlugins;
        private ItemPanel PanelAnalysis;
        private ElementStyle elementStyle4;
        private ItemPanel PanelMaps;
        private Bar BMainMenu;
        private ButtonItem BMnuSystem;
        private ButtonItem BMnuLogin;
        private ButtonItem BMnuLogout;
        private ButtonItem BMnuPassChange;
        private ButtonItem BMnuConfig;
        private ButtonItem BMnuExit;
        private ButtonItem BMnuCardfiles;
        private ButtonItem BMnuDictionaries;
        private ButtonItem BMnuAppointments;
        private ButtonItem BMnuTradeMarks;
        private ButtonItem BMenuVehicleTypes;
        private ButtonItem BMenuModels;
        private ButtonItem BMenuStates;
        private ButtonItem BMnuCountries;
        private ButtonItem BMnuModuleList;
        private ButtonItem BMnuTools;
        private ButtonItem BMnuHelp;
        private ButtonItem BMnuAbout;
        private DockSite dockSite2;
        private DockSite dockSite1;
        private DockSite dockSite3;
        private DockSite dockSite4;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private DockSite dockSite8;
        private DotNetBarManager DotNetBarMgr;
        private ControlContainerItem LogoAnimContainer;
        private SuperTooltip Tooltips;
        private SuperTooltip TooltipsLink;
        private ButtonItem BMnuReports;
        private ButtonItem BMnuAnalysis;
        private ButtonItem BMnuMaps;
        private ButtonItem BMnuPlugins;
        private ButtonItem BMnuData;
        private ButtonItem BMnuFuelList;
        private ButtonItem BMnuHelpIndex;
        private WeifenLuo.WinFormsUI.Docking.DockPanel MainDockPanel;
        private LabelItem SrvTimeStatusLabel;
        private LabelItem StatusLabIndex;
        private LabelItem StatusLabObjCount;
        private Torlafen.CommonComp.LemniscateIndicator LemniscateProgress;
        private ControlContainerItem LemniscateContainer;
        private ButtonItem BMnuAggregValues;
        private ButtonItem BMnuReportsAll;
        private ContextMenuStrip NavigPanelPopMenu;
        private ToolStripMenuItem BMnuShowHideAll;
        private ToolStripMenuItem BMnuAddDelFavorit;
        private NavigationPanePanel NavPanelStat;
        private ItemPanel PanelStatus;
        private ButtonItem NavItemStatus;
        private ButtonItem BMnuStatus;
        private NavigationPanePanel NavPanelServ;
        private ButtonItem NavItemService;
        private ButtonItem BMnuService;
        private ItemPanel PanelService;
        private ButtonItem BMnuAreaTags;
        private ButtonItem BMnuReportsF5;
        private ButtonItem BMnuReportsCancel;
        private DevComponents.DotNetBar.StyleManager StyleManagerMain;
        private ButtonItem BMnuVehEquip;
        private ButtonItem BStatusUnvisible;
        private System.Windows.Forms.Timer RefreshTimer;
        private LabelItem SrvConnInfo;
        private ButtonItem MI_RemoteHelp;
        private ButtonItem BMnuUpdateCheck;
        private System.Windows.Forms.Timer PayMsgTimer;
        private ButtonItem BMnuHistory;
        private ButtonItem BMnuParamSubtypes;
        private ImageList SMSImageList;
        private NavigationPanePanel navigationPanePanel1;
        private DevComponents.DotNetBar.StyleManager StyleManagerLannobex;
        private ButtonItem BMnuExpensTags;
        private ButtonItem BItemSendError2;
        private ButtonItem BItemTeamViewer2;
        private ButtonItem BItemFacebook2;
        private ButtonItem BItemContact2;
        private ButtonItem BItemNewSMS2;
        private LabelItem labelItem3;
        private LabelItem labelItem2;
        private LabelItem labelItem4;
        private ControlContainerItem controlContainerItem1;
        private NavigationPanePanel navigationPanePanel2;
        private ItemPanel PanelTacho;
        private ButtonItem NavItemTacho;
        private ButtonItem BMnuTacho;
        private ButtonItem BMenuCarsDictionaries;
        private ButtonItem BMnuCarOwner;
        private ButtonItem BItemCarGroup;
        private ButtonItem BItemCarSubType;
        private ButtonItem BItemCarBody;
        private ButtonItem BItemDriveType;
        private ButtonItem BItemEuroNorm;
        private ButtonItem BItemRentFrom;
        private ButtonItem BItemRentTo;
        private ButtonItem BItemMPK;
        private ButtonItem BItemAditionalDevices;
        private ButtonItem BItemFKAccount;
        private ButtonItem BItemEnvironmentalProtection;
        private ButtonItem BItemCarSubSubType;
        private ButtonItem BMnuTachoCompanyCards;
        private ButtonItem BMnuRouteTarget;
        private Torlafen.CommonComp.SearchControl SearchReports;
        private NavigationPanePanel navigationPanePanel3;
        private ButtonItem NavItemRoadCards;
        private ItemPanel PanelRoadCards;
        private ButtonItem BMnuRoadCards;
        private ButtonItem UpdateBtn;
        private LabelItem labelItem5;

        /// <summary>
        /// Construction order matters: every step after InitializeComponent touches
        /// designer-created controls, and each of the two SplashScreen.IncStep calls moves the
        /// splash screen one step after a finished stage.
        /// </summary>
        public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set right after the controls exist, so message boxes raised later in construction
			// already have this form as their owner.
			TorlafenMessageBox.MsgOwner = this;
            
            // The skin is applied before Localize so that both steps run before the splash screen
            // advances for each of them.
            LoadSkin();
            SplashScreen.IncStep(1);
            
            Localize();
            SplashScreen.IncStep(1);
                        
            mAnimateIconHelper = new BackgroundWorkWatcher(this, LemniscateProgress, MainStatusLabel);
            // Subscribed once here; the handlers stay attached for the life of the form.
            MainDockPanel.ClosingAllTabs += MainDockPanel_ClosingAllTabs;
            SearchReports.FilterTextChanged += new EventHandler<EventArgs>(SearchReports_FilterTextChanged);
            mFormHistory = new FormsNavigation();

            mPaymentMsg = new SystemMsg(this);
            // PowerModeChanged is a static event, so the form stays referenced by it for as long
            // as the handler is attached; the handler acts only on Windows 11.
            Microsoft.Win32.SystemEvents.PowerModeChanged += OnPowerModeChanged;
            // The protocol is read first so that CurrentProtocol is already set when
            // InitUpdateProcess runs.
            CurrentProtocol = GetLastUsedUpdateProtocol();
            InitUpdateProcess();
            HideTeamViewer();
            Kernel.MailSender.Init(AGS.Config.SMTPServer);
        }
        /// <summary>
        /// Windows 11 still reports major version 10 and is told apart by build 22000 or higher;
        /// for example 10.0.19045 gives false and 10.0.22631 gives true. Because both tests must
        /// pass, a major version above 10 also needs a build of at least 22000.
        /// </summary>
        private static bool IsWindows11()
        {
            return AGS.OperationSystemVersion.Major >= 10 && AGS.OperationSystemVersion.Build >= 22000;
        }

        /// <summary>
        /// Both a suspend and a resume log the user off, so a session never continues across sleep;
        /// other modes such as StatusChange are ignored, and on systems older than Windows 11
        /// nothing happens at all.
        /// </summary>
        private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (IsWindows11())
            {
                if (e.Mode == Microsoft.Win32.PowerModes.Suspend)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, "Przejście w stan uśpienia. Wylogowanie z aplikacji");
                    Logoff();
                }
                else if (e.Mode == Microsoft.Win32.PowerModes.Resume)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, "Wybudzenie ze stanu uśpienia. Wylogowanie z aplikacji");
                    Logoff();
                }
            }
        }
        #region public

        /// <summary>
        /// Returns without change when no localizer is set, leaving the designer's texts in place;
        /// otherwise every navigation item, menu item and status bar tooltip is reassigned from its
        /// resource key, so calling it again after a language change refreshes them all.
        /// </summary>
        public void Localize()
		{
			if (LC.Localizer == null)
				return;

            NavItemCard.Text = LC.Localizer["TorlafenClient.NavItemCards"];
            NavItemAn.Text = LC.Localizer["TorlafenClient.NavItemAnalys"];
            NavItemMap.Text = LC.Localizer["TorlafenClient.NavItemMaps"];
            NavItemPlugin.Text = LC.Localizer["TorlafenClient.NavItemPlugin"];
            NavItemStatus.Text = LC.Localizer["TorlafenClient.NavItemStatus"];
            NavItemETollBalance.Text = LC.Localizer["TorlafenClient.ETollBalance"];
            NavItemService.Text = LC.Localizer["TorlafenClient.NavItemService"];
            NavItemTacho.Text = LC.Localizer["TorlafenClient.NavItemTacho"];
            NavItemRoadCards.Text = LC.Localizer["TorlafenClient.NavItemRoadCards"];
            BMnuLogin.Text = LC.Localizer["TorlafenClient.MnuLogin"];
            BMnuPassChange.Text = LC.Localizer["TorlafenClient.MnuPassCh"];
            BMnuExit.Text = LC.Localizer["TorlafenClient.MnuExit"];
            BMnuSystem.Text = LC.Localizer["TorlafenClient.MnuSystem"];
            BMnuLogout.Text = LC.Localizer["TorlafenClient.MnuLogoff"];
            BMnuConfig.Text = LC.Localizer["TorlafenClient.MnuConfig"];
            NavItemRep.Text = LC.Localizer["TorlafenClient.NavItemReps"];
            BMnuCardfiles.Text = LC.Localizer["TorlafenClient.BMnuCardfiles"];
            BMnuDictionaries.Text = LC.Localizer["TorlafenClient.BMnuDictionaries"];
            BMnuAppointments.Text = LC.Localizer["TorlafenClient.BMnuAppointments"];
            BMnuAggregValues.Text = LC.Localizer["TorlafenClient.BMnuAggregValues"];
            BMnuTradeMarks.Text = LC.Localizer["TorlafenClient.BMnuTradeMarks"];
            BMenuVehicleTypes.Text = LC.Localizer["TorlafenClient.BMenuVehicleTypes"];
            BMenuModels.Text = LC.Localizer["TorlafenClient.BMenuModels"];
            BMenuStates.Text = LC.Localizer["TorlafenClient.BMenuStates"];
            BMnuCountries.Text = LC.Localizer["TorlafenClient.BMnuCountries"];
            BMnuModuleList.Text = LC.Localizer["TorlafenClient.BMnuModuleList"];
            BMnuTools.Text = LC.Localizer["TorlafenClient.BMnuTools"];
            BMnuHelp.Text = LC.Localizer["TorlafenClient.BMnuHelp"];
            BMnuAbout.Text = LC.Localizer["TorlafenClient.BMnuAbout"];
            BMnuReports.Text = LC.Localizer["TorlafenClient.BMnuReports"];
            BMnuReportsAll.Text = LC.Localizer["TorlafenClient.BMnuAllReports"];
            BMnuAnalysis.Text = LC.Localizer["TorlafenClient.BMnuAnalysis"];
            BMnuMaps.Text = LC.Localizer["TorlafenClient.BMnuMaps"];
            BMnuPlugins.Text = LC.Localizer["TorlafenClient.BMnuPlugins"];
            BMnuData.Text = LC.Localizer["TorlafenClient.BMnuData"];
            BMnuStatus.Text = LC.Localizer["TorlafenClient.BMnuStatus"];
            BMnuService.Text = LC.Localizer["TorlafenClient.BMnuService"];
            BMnuFuelList.Text = LC.Localizer["TorlafenClient.BMnuFuelList"];
            BMnuHelpIndex.Text = LC.Localizer["TorlafenClient.BMnuHelpIndex"];
            BMnuAreaTags.Text = LC.Localizer["TorlafenClient.BMnuAreaTags"];
            BMnuVehEquip.Text = LC.Localizer["TorlafenClient.BMnuVehEquip"];

            BMnuUpdateCheck.Text = LC.Localizer["TorlafenClient.BMnuUpdateCheck"];
            BMnuHistory.Text = LC.Localizer["TorlafenClient.BMnuHistory"];
            MI_RemoteHelp.Text = LC.Localizer["TorlafenClient.BMnuRemoteHelp"];
            
            // The generate and cancel report items reuse keys shared with other modules instead of
            // keys of their own.
            BMnuReportsF5.Text = LC.Localizer["StdReports.BItemGenerateTitle"];
            BMnuReportsCancel.Text = LC.Localizer["Common.Button_Cancel"];

            Tooltips.SetSuperTooltip(StatusLabIndex, new SuperTooltipInfo(LC.Localizer["TorlafenClient.SLabIndexTitle"], "", LC.Localizer["TorlafenClient.SLabIndexHint"], null, null, eTooltipColor.System));

            Tooltips.SetSuperTooltip(StatusLabObjCount, new SuperTooltipInfo(LC.Localizer["TorlafenClient.SLabObjCountTitle"], "", LC.Localizer["TorlafenClient.SLabObjCountHint"], null, null, eTooltipColor.System));

            // The server time tooltip is given an empty title and only a body text.
            Tooltips.SetSuperTooltip(SrvTimeStatusLabel, new SuperTooltipInfo("", "", LC.Localizer["TorlafenClient.SLabSrvTimeHint"], null, null, eTooltipColor.System));
		}
        /// <summary>
        /// Obsługa lokalizacji
        /// </summary>
        private void NavigPanel_LocalizeString(object sender, LocalizeEventArgs e)
        {
            // When there is no localizer or the language is English (compared case-insensitively),
            // the event is left unhandled and the navigation pane keeps its built-in texts; the
            // same holds for any key not matched below.
            if (LC.Localizer == null || LC.Localizer.Language.ToLower() == "english")
                return;

            if (e.Key == LocalizationKeys.NavBarOptions)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarOptions"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarShowFewerButtons)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarShowFewerButtons"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarShowMoreButtons)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarShowMoreButtons"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogCancel)
            {
                // The dialog's Cancel and OK buttons take the shared common button texts rather
                // than navigation-pane-specific keys.
                e.LocalizedValue = LC.Localizer["Common.Button_Cancel"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogListLabel)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarDialogListLabel"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogMoveDown)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarDialogMoveDown"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogOK)
            {
                e.LocalizedValue = LC.Localizer["Common.Button_OK"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogMoveUp)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarDialogMoveUp"];
                e.Handled = true;
            }
            else if (e.Key == LocalizationKeys.NavBarDialogTitle)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.NavBarDialogTitle"];
                e.Handled = true;
            }

            else if (e.Key == LocalizationKeys.CustomizeItemAddRemove)
            {
                e.LocalizedValue = LC.Localizer["TorlafenClient.CustomizeItemAddRemove"];
                e.Handled = true;
            }
        }
		#endregion
        #region private

        /// <summary>
        /// Returns 0 for a skipped form, otherwise the index from SubItems.Add. Forms named
        /// FormNoPermission or ETollBalanceCardsList and forms the user has no permission for are
        /// never added; a form the user may open but the client lacks permission for is still
        /// added, drawn in DimGray.
        /// </summary>
        private int InsertMenuItem(ButtonItem menu, FormInfo inf, EventHandler hdr)
		{
            if (inf.UniqName == "FormNoPermission" || inf.UniqName == "ETollBalanceCardsList") return 0;

            if (!inf.UserHasPermissionToForm) return 0;

			ButtonItem item = new ButtonItem();
			item.Name = inf.UniqName;
			item.Text = inf.MenuItemName;
			item.Click += hdr;
			// The FormInfo is kept in Tag so the shared click handler can tell which form to open.
			item.Tag = inf;
            item.Image = inf.Image;
            if (!inf.ClientHasPermission) item.ForeColor = System.Drawing.Color.DimGray;
            return menu.SubItems.Add(item);
		}

		/// <summary>
		/// Like InsertMenuItem, but only ETollBalanceCardsList is skipped by name, unpermitted
		/// client forms get the lighter LightGray, and the text can have a search fragment
		/// emphasised through GetMarkedName.
		/// </summary>
		private int InsertPanelItem(ItemPanel panel, FormInfo inf, EventHandler hdr,string textToMark = "")
		{
            if (inf.UniqName == "ETollBalanceCardsList") return 0;

            if (!inf.UserHasPermissionToForm) return 0;

            ButtonItem item = new ButtonItem();
			item.ButtonStyle = eButtonStyle.ImageAndText;
            item.ColorTable = eButtonColor.Office2007WithBackground;
            item.Image = inf.Image;
            item.ImagePaddingHorizontal = 12;
            item.ImagePaddingVertical = 10;
            item.Name = inf.UniqName;
			
            if (!inf.ClientHasPermission) item.ForeColor = Color.LightGray;

            // An empty textToMark, the default, leaves the name unchanged.
            item.Text = GetMarkedName(inf.MenuItemName, textToMark);
            item.Click += hdr;
            item.Tag = inf;
			return panel.Items.Add(item);
		}

        /// <summary>
        /// Wraps the first occurrence of textToMark in bold tags, keeping the item's own casing
        /// because every piece is cut from itemName. Only itemName is lower-cased, so textToMark
        /// must already be lower case to match. For "Fuel report": "fuel" gives
        /// "&lt;b&gt;Fuel&lt;/b&gt; report", "rep" (index 5, below 11 - 3 = 8) gives "Fuel
        /// &lt;b&gt;rep&lt;/b&gt;ort", and "port" (index 7, not below 7) takes the last branch and
        /// gives "Fuel re&lt;b&gt;port&lt;/b&gt;".
        /// </summary>
        private string GetMarkedName(string itemName,string textToMark)
        {
            if (String.IsNullOrEmpty(textToMark) || itemName.ToLower().IndexOf(textToMark) < 0)
                return itemName;

            int i = itemName.ToLower().IndexOf(textToMark);
            if ( i == 0)
                return String.Format("<b>{0}</b>{1}", itemName.Substring(0, textToMark.Length), itemName.Substring(textToMark.Length));
            else if (i < itemName.Length - textToMark.Length)
                return String.Format("{0}<b>{1}</b>{2}", itemName.Substring(0,i), itemName.Substring(i,textToMark.Length),itemName.Substring(i+textToMark.Length));
            else
                return String.Format("{0}<b>{1}</b>", itemName.Substring(0, i), itemName.Substring(i));
        }
        /// <summary>
        /// Fills menus and panels in this order: login-dependent items, the forms of each loaded
        /// module, the report panel, the status line and the e-toll balance list. Only then is the
        /// status engine switched on or off from the /Status/StartReciveOnLoad setting, which
        /// defaults to true when absent.
        /// </summary>
        private void InitMenuAndPanel()
		{
            LoginItems(true);

            foreach (IModulePlugin p in AGS.Glob.ModuleList.Values)
            {
                // Each module's forms are inserted in the order the module list yields them.
                InsertFromList(p.Forms);
            }
            
            RefreshReportPanel();

            InitStatusLine();

            LoadETollBalanceCardsList();
			AGS.StatusEngineOn = AGS.Config.GetValue("/Status/StartReciveOnLoad", true);

        }

        /// <summary>
        /// Only for users allowed to open ETollBalanceCardsList, the form both insert methods skip;
        /// instead of a menu entry it is embedded as a control filling the navigation pane panel.
        /// </summary>
        private void LoadETollBalanceCardsList()
        {
            if (AGS.Glob.User.AccessToForm("ETollBalanceCardsList"))
            {
                ETollBalanceCardsList balanceList = new ETollBalanceCardsList();
                NavPanelETollBalance.Controls.Add(balanceList);
                balanceList.Parent = NavPanelETollBalance;
                balanceList.Anchor =
                    AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                balanceList.AutoScroll = true;
                balanceList.AutoSize = true;
                balanceList.AutoSizeMode = AutoSizeMode.GrowOnly;
                balanceList.Dock = DockStyle.Fill;
                // Initialize runs after the control is parented and docked, and the resize handler
                // is then called directly with null arguments so the panel is sized at once rather
                // than on the next resize.
                balanceList.Initialize();
                OnNavPanelETollBalanceResize(this, null);
            }
        }


        /// <summary>
        /// Opens the forms listed in the "form" startup argument, a comma-separated list of form
        /// unique names. A missing or empty argument does nothing; names are trimmed and compared
        /// case-insensitively, so " FuelList ,Map" matches a form named "fuellist".
        /// </summary>
        private void RunForm()
		{
			if (AGS.Args["form"] == null)
				return;

			string forms = AGS.Args["form"];
			
			if (String.IsNullOrEmpty(forms))
				return;

			string[] frms = forms.Split(new Char[] {','});

			if (frms == null || frms.Length == 0)
				return;

            // TryParse leaves false when the argument is missing or is not "true"/"false", so
            // automatic generation is off unless explicitly requested.
            bool bFormAutoGenerate = false;
            if (AGS.Args["formAutoGenerate"] != null) {
                Boolean.TryParse(AGS.Args["formAutoGenerate"], out bFormAutoGenerate);
            }
            
			foreach (IModulePlugin mp in AGS.Glob.ModuleList.Values)
			{
				if (mp.Forms == null || mp.Forms.Count == 0)
					continue;
				foreach (FormInfo fi in mp.Forms)
				{
					// For each form the list of requested names is scanned, and the scan stops at
					// the first match, so a name repeated in the argument still opens that form
					// only once.
					foreach (string frm in frms)
					{
						if (frm.Trim().ToLower() == fi.UniqName.Trim().ToLower())
						{
							// The third argument is passed as true, and the module is looked up by
							// the form's IdModule.
							RunFromFormInfo(fi, AGS.Glob.ModuleList[fi.IdModule], true);
                            if (!bFormAutoGenerate) break;
                            // With automatic generation on, the report generate handler is run
                            // straight after each opened form, as if its menu item had been
                            // clicked, with a null event argument.
                            BMnuReportsF5_Click(this, null);
                            break;
                        }
                    }
                }
			}
		}

		
        #endregion

	}
}
