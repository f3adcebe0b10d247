/*
 * A window for planning routes on a chosen day: it lists vehicles, the routes planned for the date
 * in DtDate, the points of the selected route and a table of orders. InitContent must run before
 * the window is used; it builds the columns, sets the date to tomorrow, loads the route list and
 * combos, creates the map data source and only then sets mInit, which lets date changes reload
 * cars and routes. Choosing one route fills the detail panels through SetContent. The add, modify
 * and delete buttons check the date, vehicle or route editability first, then refresh the list and
 * reselect the affected route. Selection in the orders table and in the points tree turns
 * navigation buttons on or off from BItemMod.Enabled and mEditMode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.MapControl;
using Torlafen.ConfigTools;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;
using Torlafen.Plugins;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.ResData.Properties;

namespace Torlafen.RoutePlanning.Lorranex
{
    /// <summary>
    /// Okno planowania tras dla klientów Lorranexa
    /// </summary>
    public partial class FLorranexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private Bar ToolBar;
        private PanelEx panelEx3;
        private PlanRouteList PlanRouteList;
        private DateTimePicker DtDate;
        private ExpandableSplitter expandableSplitter2;
        private PanelEx panelEx1;
        private PanelEx panelEx2;
        private PanelEx panelEx4;
        private ExpandableSplitter expandableSplitter1;
        private ButtonItem BItemAdd;
        private ButtonItem BItemAddFast;
        private ButtonItem BItemAddWiz;
        private ButtonItem BItemMod;
        private ButtonItem BItemDel;
        private PanelEx panelEx6;
        private TextBox TBoxOrder;
        private TextBox TBoxTo;
        private Label LabelOrder;
        private Label LabelTo;
        private TextBox TBoxFrom;
        private TextBox TBoxBreaks;
        private Label LabelFrom;
        private Label LabelBreaks;
        private TextBox TBoxName;
        private TextBox TBoxMO;
        private Label LabelMO;
        private Label LabelName;
        private Torlafen.Kernel.BevelLine BLineInfo;
        private ButtonItem BItemHelp;
        private ButtonItem BItemGoTo;
        private ButtonItem BItemGoToAreas;
        private ButtonItem BItemGoToCar;
        private ButtonItem BItemCfg;
        private Torlafen.Kernel.BevelLine BLineNew;
        private PanelEx panelEx5;
        private ComboBoxEx ComboPlace;
        private Button BtnDown;
        private Button BtnUp;
        private Button BtnRefresh;
        private XPTable.Models.Table TableDocuments;
        private XPTable.Models.ColumnModel DocColumns;
        public XPTable.Models.TableModel DocsTabModel;
        private DevComponents.AdvTree.AdvTree TreeRoutePoints;
		private DevComponents.AdvTree.ColumnHeader ColHName;
		private DevComponents.AdvTree.ColumnHeader ColHOp20;
		private DevComponents.AdvTree.ColumnHeader ColHOp24;
		private DevComponents.AdvTree.ColumnHeader ColHTime;
		private DevComponents.AdvTree.ColumnHeader ColHDistance;
		private DevComponents.AdvTree.ColumnHeader ColHTime2;
		private DevComponents.AdvTree.ColumnHeader ColHOther;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private DevComponents.DotNetBar.ElementStyle elementStyle5;
		private DevComponents.DotNetBar.ElementStyle elementStyle2;
		private DevComponents.DotNetBar.ElementStyle elementStyle3;
		private DevComponents.DotNetBar.ElementStyle elementStyle4;
		private Torlafen.Kernel.BevelLine BLinePoints;
		private LabelItem LSep1;
		private ButtonItem BItemOneUp;
		private ButtonItem BItemOneDown;
        private ButtonItem BItemAnchor;
		private ButtonItem BItemSave;
		private ButtonItem BItemCancel;
        private ButtonItem BItemOptimalize;
        private ButtonItem BItemTrace;
        private ButtonItem BItemMap;
        private ButtonItem BItemPrev;
        private ButtonItem BItemPrint;
        private ButtonItem BItemPDF;
        private ButtonItem BItemXLS;
		private ContextMenuStrip DocsMenu;
		private ToolStripMenuItem MIDocDetails;
		private ToolStripMenuItem MIChangeState;
		private ToolStripMenuItem MISetArea;
		private ToolStripMenuItem MILocalizeDocOnMap;
		private ToolStripMenuItem MIGoToDocArea;
		private ContextMenuStrip TreePointsMenu;
		private ToolStripMenuItem MILocalizeAreaOnMap;
		private ToolStripMenuItem MIGoToAreaFromTree;
        private ToolStripMenuItem MIAnchor;
        private ButtonItem BItemAddBase;
        private ButtonItem BItemAddArea;
        private ButtonItem BItemAddExists;
		private ButtonItem BItemAddNew;
		/// <summary>
		/// Static, so one FormInfo is shared by every instance of this window; the Info property
		/// reads and writes it.
		/// </summary>
		private static FormInfo mFormInfo;
        private ImageList mAreaImgList = new ImageList();
        /// <summary>
        /// Set by SetGrants: false for the NoAccess and ReadSelect levels, true for every other
        /// level.
        /// </summary>
        private bool mAccessGranted;
        /// <summary>
        /// Along with BItemMod.Enabled, this decides whether BtnUp, BtnDown and the point move and
        /// anchor buttons can be turned on when something is selected.
        /// </summary>
        private bool mEditMode;
        private List<BaseRoutePlanPoint> mCurrentPoints;
        private ElementStyle mRightAlign;
        private bool mPointsChanged;
        private RPlanDataSource mMapSource;
        private System.Collections.Generic.Dictionary<int, bool> mCurrentContractors = new System.Collections.Generic.Dictionary<int, bool>();
        private ToolStripMenuItem MIStopTime;
        private DevComponents.AdvTree.ColumnHeader ColBreakTime;
        private DataTable mDataTable;
        private ComboBoxEx ComboDay;
        private ComboBoxEx ComboTeam;
        /// <summary>
        /// Stays false while InitContent runs, so OnDateChanged ignores date changes made during
        /// setup.
        /// </summary>
        private bool mInit;
        private Dictionary<string, List<string>> mPlaceTemsDict;
        private Dictionary<string, List<string>> mPlaceDaysDict;
        private Splitter splitter1;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private Panel panel4;
        private MObjectList ObjectList;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        private DevComponents.DotNetBar.ButtonX BFind;
        private ComboTreeUnits CBTreeUnits;
        private BevelLine BevelLCar;
        private BevelLine BLinePlan;
        private CheckBox CHBErrLocalize;
        private ButtonItem BItemAutoPlan; //< przycisk aktywujący automatyzację planowania
        private DevComponents.DotNetBar.LabelItem labelSeparator;
        private ButtonX BtnExportPlan;
        private SaveFileDialog SaveFileExportPlan;

        /// <summary>
        /// InitializeComponent must run first, because Localize, ChangeColors and LoadImages all
        /// work on the controls it creates.
        /// </summary>
        public FLorranexRoutePlanning()
        {
            InitializeComponent();
            this.Localize();
            this.ChangeColors();
            this.LoadImages();
        }

		public void Localize() 
        {
			// If no localizer is loaded, the whole method is skipped and the designer texts, icon
			// and title stay as they are.
			if ((LC.Localizer != null)) 
            {
                this.Icon = Resources.RoutePlan;
				this.Text = LC.Localizer["RoutePlan.FLorranexRoutePlanningTitle"];
                
                this.BItemAddFast.Text = LC.Localizer["RoutePlan.LabelBItemAddRPFast"];
                this.BItemAddWiz.Text = LC.Localizer["RoutePlan.LabelBItemAddRPWiz"];
                this.BItemGoToAreas.Text = LC.Localizer["TrackAreas.FormClientAreasMapDesc"];
                this.BItemGoToCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];

                // This hint is given as literal text, not as a localizer key, so it reads the same
                // in every language.
                this.AddHint(this.BItemAutoPlan, "Automatyczne planowanie", "", "Planuje trasy dla wielu pojazdów na wybrany dzień");
				this.AddHint(this.BItemAdd, LC.Localizer["RoutePlan.AddRPTitle"], "", LC.Localizer["RoutePlan.AddRPHint"]);
				this.AddHint(this.BItemDel, LC.Localizer["RoutePlan.DelRPTitle"], "", LC.Localizer["RoutePlan.DelRPHint"]);
				this.AddHint(this.BItemMod, LC.Localizer["RoutePlan.ModRPTitle"], "", LC.Localizer["RoutePlan.ModRPHint"]);
				this.AddHint(this.BItemGoTo, LC.Localizer["RoutePlan.GoToRPTitle"], "", LC.Localizer["RoutePlan.GoToRPHint"]);
				this.AddHint(this.BItemCfg, LC.Localizer["RoutePlan.CfgTitle"], "", LC.Localizer["RoutePlan.CfgHint"]);
				
                this.AddHint(this.BItemOneUp, LC.Localizer["RoutePlan.OneUpTitle"], "", LC.Localizer["RoutePlan.OneUpHint"]);
				this.AddHint(this.BItemOneDown, LC.Localizer["RoutePlan.OneDonwTitle"], "", LC.Localizer["RoutePlan.OneDonwHint"]);
				this.AddHint(this.BItemAnchor, LC.Localizer["RoutePlan.AnchorTitle"], "", LC.Localizer["RoutePlan.AnchorHint"]);
				this.AddHint(this.BItemOptimalize, LC.Localizer["RoutePlan.OptTitle"], "", LC.Localizer["RoutePlan.OptHint"]);
				this.AddHint(this.BItemTrace, LC.Localizer["RoutePlan.OrderTitle"], "", LC.Localizer["RoutePlan.OrderHint"]);
				this.AddHint(this.BItemMap, LC.Localizer["RoutePlan.MapTitle"], "", LC.Localizer["RoutePlan.MapHint"]);
                this.AddHint(this.BItemPrev, LC.Localizer["StdReports.BItemPreviewTitle"], "", LC.Localizer["StdReports.BItemPreviewHint"]);
				this.AddHint(this.BItemPrint, LC.Localizer["RoutePlan.PrintTitle"], "", LC.Localizer["RoutePlan.PrintHint"]);
                this.AddHint(this.BItemPDF, LC.Localizer["StdReports.BItemDocTitle"], "", LC.Localizer["StdReports.BItemDocHint"]);
                this.AddHint(this.BItemXLS, LC.Localizer["StdReports.BItemExcelTitle"], "", LC.Localizer["StdReports.BItemExcelHint"]);
				this.AddHint(this.BItemCancel, LC.Localizer["RoutePlan.CancelTitle"], "", LC.Localizer["RoutePlan.CancelHint"]);
				this.AddHint(this.BItemSave, LC.Localizer["RoutePlan.SaveTitle"], "", LC.Localizer["RoutePlan.SaveHint"]);

				this.AddHint(this.BtnRefresh, LC.Localizer["RoutePlan.BtnRefreshTitle"], "", LC.Localizer["RoutePlan.BtnRefreshHint"]);
				this.AddHint(this.BtnUp, LC.Localizer["RoutePlan.UpTitle"], "", LC.Localizer["RoutePlan.UpHint"]);
				this.AddHint(this.BtnDown, LC.Localizer["RoutePlan.DownTitle"], "", LC.Localizer["RoutePlan.DownHint"]);
                this.AddHint(this.BItemAddBase, LC.Localizer["RoutePlan.AddBaseTitle"], "", LC.Localizer["RoutePlan.AddBaseHint"]);
                this.AddHint(this.BItemAddArea, LC.Localizer["RoutePlan.AddAreaTitle"], "", LC.Localizer["RoutePlan.AddAreaHint"]);
                this.AddHint(this.BFind, LC.Localizer["RoutePlan.BFindTitle"], "", LC.Localizer["RoutePlan.BFindHint"]);
                this.AddHint(this.BtnExportPlan, LC.Localizer["RoutePlan.BtnExportPlanTitle"], "", LC.Localizer["RoutePlan.BtnExportPlanHint"]);

                this.BItemAddExists.Text = LC.Localizer["RoutePlan.SelectArea"];
                this.BItemAddNew.Text = LC.Localizer["RoutePlan.NewArea"];

                this.BLineInfo.Text = LC.Localizer["RoutePlan.RouteInfo"];
				this.LabelName.Text = LC.Localizer["RoutePlan.Name"];
				this.LabelFrom.Text = LC.Localizer["RoutePlan.From"];
				this.LabelBreaks.Text = LC.Localizer["RoutePlan.Breaks"];
				this.LabelMO.Text = LC.Localizer["Common.LabVehicle"];
				this.LabelTo.Text = LC.Localizer["RoutePlan.To"];
				this.LabelOrder.Text = LC.Localizer["RoutePlan.VisitOrder"];
				this.BLinePoints.Text = LC.Localizer["RoutePlan.RoutePoints"];
				this.BLineNew.Text = LC.Localizer["RoutePlan.OrdersInfo"];
				
                this.TableDocuments.NoItemsText = LC.Localizer["RoutePlan.NoData"];
				
                this.MIAnchor.Text = LC.Localizer["RoutePlan.LabelSetAnchor"];
                this.MIChangeState.Text = LC.Localizer["RoutePlan.LabelDocStateChange"];
                this.MIDocDetails.Text = LC.Localizer["RoutePlan.LabelDocDetails"];
				this.MIGoToAreaFromTree.Text = LC.Localizer["RoutePlan.LabelGoToClientAreas"];
				this.MIGoToDocArea.Text = LC.Localizer["RoutePlan.LabelGoToClientAreas"];
				this.MILocalizeAreaOnMap.Text = LC.Localizer["RoutePlan.LabelShowOnMap"];
				this.MILocalizeDocOnMap.Text = LC.Localizer["RoutePlan.LabelShowOnMap"];
                this.MIStopTime.Text = LC.Localizer["RoutePlan.LabelChangeStopTime"];
			}
		}

		#region IFormPlugin Members

		/// <summary>
		/// Because the backing field is static, setting Info on one instance changes it for all of
		/// them.
		/// </summary>
		public FormInfo Info
		{
			get { return mFormInfo;	}
			set	{ mFormInfo = value; }
		}

		public Icon FormIcon
		{
			get { return this.Icon; }
		}

		/// <summary>
		/// Dodatkowe obrazki dla okna
		/// </summary>
		public System.Collections.Generic.Dictionary<Torlafen.Plugins.EFormImage, System.Drawing.Image> FormImages
		{
			// Always null, so the window supplies no extra images beyond FormIcon.
			get { return null; }
		}

		#region IFormInitialize Members

		/// <summary>
		/// Inicjalizacja zawartości okna
		/// </summary>
		public bool InitContent()
		{
            // Cleared first so that setting DtDate below does not reload cars and routes before
            // the columns, combos and map source exist.
            mInit = false;

            this.ObjectList.RedMode = MObjectList.RedIconEnum.ListRed;
			// Columns must exist before RefreshPlanRouteList fills rows into the tables.
			this.AddColumns();
			this.EnabledButtons( false );
			// planujemy trasy na jutro
            DtDate.Value = System.DateTime.Today.AddDays(1);
			
            // Runs after the date is set, so the list shows the routes for tomorrow.
            this.RefreshPlanRouteList();

            this.FillCombo();

            CBTreeUnits.RefreshTree();
			
			this.BItemCancel.Enabled = false;
			this.BItemSave.Enabled = false;
			this.BItemOneDown.Tag = 1;
			this.BItemOneUp.Tag = -1;
            // The map data source is wrapped once here and kept in mMapSource for the rest of the
            // window's life.
            mMapSource = new RPlanDataSource(ModInfo.GetMapDataSource());
            // utworzenie tabeli do wydruków
            this.CreatePrintTableColumns();

            // From here on, date changes reload cars and routes. The method always reports
            // success.
            mInit = true;
            return true;
		}

		public override bool SetGrants( EUserRightLevel level)
		{
			// Read-only selection counts as no access. Every other level grants it. The result is
			// always true, whatever the level.
			if (level == EUserRightLevel.NoAccess || level == EUserRightLevel.ReadSelect)
				mAccessGranted = false;
			else
				mAccessGranted = true;
			return true;
		}

		#endregion


        #endregion

        #region Procedury obsługi zdarzeń

        
        private void OnDateChanged( object sender, EventArgs e )
        {
            // Skips every date change that arrives before InitContent has finished.
            if (!mInit)
                return;

            this.RefreshCarsAndRoutes();
        }

		/// <summary>
		/// Zmieniono zaznaczone elementy na liście tras
		/// </summary>
		private void OnSelectedRouteChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
            // Cleared before the count check, so selecting no routes or several routes leaves the
            // detail panels empty.
            ClearContent();

			if (e.NewSelectedIndicies.Length != 1)
				return;

            // The 'as' cast gives null when the row's Tag is not a BasePlanRoute, and that null is
            // passed on to SetContent.
            BasePlanRoute route = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
            SetContent( route );
		}

		private void OnFormKeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+N works as a shortcut for quick add; the handler is called with null sender and
			// args, and it does not use either.
			if (e.Control && e.KeyCode == Keys.N)
			{
				this.OnBtnAddFastClick(null, null );
			}
		}

		private void OnBtnAddFastClick( object sender, EventArgs e )
		{
			DateTime date = DtDate.Value;
			// Today is rejected as well as the past, so only a day after today gets through; the
			// check compares the full DtDate value, time of day included, with today's midnight.
			if (date <= DateTime.Today)
			{
				TorlafenMessageBox.Show("Nie można planować trasy wstecz. Wybierz dzień z przyszłości.", LC.Localizer["Messages.Error"], 
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			// A vehicle id of 0 or below means no vehicle is selected, and the user gets the error
			// message below.
			if (this.ObjectList.SelectedVehicle > 0)
			{
                BasePlanRoute route = this.CreateNewRoute(this.ObjectList.SelectedVehicle, date );
                // A null route, a null id or an id of 0 or less is taken as a failed creation, and
                // the method returns without a message.
                if (route == null || route.IdRoutePlanner.IsNull || route.IdRoutePlanner.Value <= 0)
					return;
                // The list is reloaded before selecting, because the new route id must already be
                // in the list for SelectedRoute to find it.
                this.RefreshPlanRouteList();
                this.AddCarPlannedIco(ObjectList.SelectedVehicle);
				this.PlanRouteList.SelectedRoute = route.IdRoutePlanner.Value;
			}
			else
			{
				TorlafenMessageBox.Show("Zaznacz pojazd", LC.Localizer["Messages.Error"], 
					MessageBoxButtons.OK, MessageBoxIconA.Error);
			}
		}

		private void OnBtnAddClick(object sender, EventArgs e)
		{
			FWizRoutePlan wiz = new FWizRoutePlan();
			if (wiz.ShowDialog() == DialogResult.OK)
			{
				DateTime date;
				// The wizard's start time is turned into local time before its date part is taken.
				// Near midnight, the local day can differ from the stored one.
				DateTime startTime = wiz.PlanRoute.StartTime.Value;
				startTime = startTime.ToLocalTime();
				date = startTime.Date;
				// When the wizard's day differs from the shown day, the picker is moved to it.
				// Otherwise the date stays the same, so the route list and contractors are
				// reloaded here.
				if (date != DtDate.Value)
					DtDate.Value = date;
				else
				{
					this.RefreshPlanRouteList();
                    this.ContractorsRefresh();
				}
                // Selects the newly created route in whichever list is now shown.
                this.PlanRouteList.SelectedRoute = wiz.PlanRoute.IdRoutePlanner.Value;
			}
		}

		private void OnBtnModClick(object sender, EventArgs e)
		{
            BasePlanRoute route = this.PlanRouteList.SelectedBasePlanRoute;
			if (route == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			bool edit = false;
			// A route without a schedule id is never treated as editable. CheckNoEditable returns
			// true for locked schedules, so its result is negated.
			if (!route.IdRoutePlannersSchedule.IsNull)
			{
				edit = !BasePlanRoute.CheckNoEditable(route.IdRoutePlannersSchedule.Value);
			}
			if (!edit)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			FEditRoutePlan frm = new FEditRoutePlan();
			// The editor gets both the route and schedule ids and opens on the time tab.
			frm.IDRP = route.IdRoutePlanner.Value;
			frm.IDRPSchedule = route.IdRoutePlannersSchedule.Value;
			frm.EditPage = FEditRoutePlan.EPageEditRoutePlan.TabTime;
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// The list is reloaded only when the editor returns OK, and the edited route is
				// then selected again.
				this.RefreshPlanRouteList();
                this.PlanRouteList.SelectedRoute = route.IdRoutePlanner.Value;
			}
		}

		private void OnBtnDelClick(object sender, EventArgs e)
		{
            BasePlanRoute route = this.PlanRouteList.SelectedBasePlanRoute;
			if (route == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			// Uses the same editability rule as modify: no schedule id, or a schedule reported as
			// not editable, blocks deletion.
			bool edit = false;
			if (!route.IdRoutePlannersSchedule.IsNull)
			{
				edit = !BasePlanRoute.CheckNoEditable(route.IdRoutePlannersSchedule.Value);
			}
			if (!edit)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoDeleteStartedRoutePlan"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
  
			// The confirmation text puts the selected route's name into the localized format
			// string. Cancel leaves the route untouched.
			if (TorlafenMessageBox.Show( string.Format(LC.Localizer["RoutePlan.ConfirmDelRoutePlan"], 
                this.PlanRouteList.SelectedRouteName), LC.Localizer["Messages.Confirmation"],
                     MessageBoxButtons.OKCancel, MessageBoxIconA.Question ) == DialogResult.OK )
			{
                // Cars and routes are reloaded only when the deletion reports success, so the
                // vehicle list and the route list stay in step.
                if ( BasePlanRoute.DelPlanRoute(this.PlanRouteList.SelectedRoute) )
                {
                    this.RefreshCarsAndRoutes();
                }
			}

		}

		private void OnBtnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FLorranexRoutePlanning");
		}

		/// <summary>
		/// Otwarcie okna konfiguracji planowania tras
		/// </summary>
		private void OnBtnConfigClick(object sender, EventArgs e)
		{
			// If the hideconfig start argument is present, the config button does nothing.
			if (AGS.Args["hideconfig"] != null)
				return;

			FormConfig form = new FormConfig();
			form.SetContent();
			form.SelectTab("RoutePlannerCfgCanv");
			// Any result other than Cancel counts as accepted, and observers are then told about
			// the config change.
			if (form.ShowDialog() != DialogResult.Cancel)
			{
				uint userid = 0;
				
				if ( FormMessage != null )
					FormMessage(this, new FormMessageArgs(0, EFormMessageType.Config, Info.IdForm, userid, 0));
				AGS.RiseRefreshEvent(ERefreshReason.ConfigChange, null);
            }
		}

		private void OnBtnGoToAreasClick(object sender, EventArgs e)
		{
            // The area of the selected tree point is preferred; the selected order's area is the
            // fallback, and null is passed on when neither gives one.
            BaseArea area = GetAreaFromTree();
            if (area == null)
                area = GetAreaFromDoc();
            this.GoToClientAreasCardFile(area);
		}

		private void OnBtnGoToVehicleClick(object sender, EventArgs e)
		{
			MsgSelectCar args = new MsgSelectCar();
			// With no route selected, the vehicle id and the owner both stay -1 when passed to the
			// vehicle card.
			int idVehicle = -1;
			args.Owner = -1;
            BasePlanRoute route = this.PlanRouteList.SelectedBasePlanRoute;
			if (route != null)
			{
				idVehicle = route.IdMO.Value;
				// The owner is looked up in the vehicle cache. If the cache or the vehicle is
				// missing, Owner keeps -1.
				MeasureObjectsCache cache = AGS.CacheMgr.GetCache( DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
				if (cache != null)
				{
					MeasureObjectObj car = cache.GetItem(idVehicle);
					if (car != null)
						args.Owner = car.IdOwner;
				}
			}
			// If the vehicle card form is not registered, the method quietly returns. Without
			// access to it, the user gets an error message.
			FormInfo info = AGS.GetFormByName("FCardCars");
			if (info == null)
				return;

			if (!AGS.Glob.User.HasAccessToForm(info))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			// The target is sent as one id built by FormMessageArgs.GetId from the planner group
			// and the vehicle card form id; the vehicle id and owner go with it.
			if (FormMessage != null)
				FormMessage(this, new FormMessageArgs(idVehicle, EFormMessageType.ID, Info.IdForm, FormMessageArgs.GetId((ushort)Ids.FPlanerGroup, (ushort)info.IdForm), args));
		}

		#region Zdarzenia wywołane na liście dokumentów

		private void OnBtnRefreshClick(object sender, EventArgs e)
		{
			RefreshOrder();
		}

        private void OnDocTableColumnPropChanged(object sender, XPTable.Events.ColumnEventArgs e)
        {
            // Only width and visibility changes are stored per form id and column index. Other
            // column events are ignored.
            if (e.EventType == XPTable.Events.ColumnEventType.WidthChanged
                  || e.EventType == XPTable.Events.ColumnEventType.VisibilityChanged)
            {
                AGS.TableColSettings.ChangeColumnProperties(Info.IdForm, e.Index, e.Column.Visible, e.Column.Width);
            }
        }

		private void OnDocumentsSelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			// With no order selected, BtnUp is turned off and no contractor is reported.
			if (this.TableDocuments.SelectedItems.Length == 0)
			{
				this.BtnUp.Enabled = false;
				return;
			}
            // BtnUp needs a selected order and either modify rights on the route or edit mode.
            this.BtnUp.Enabled = BItemMod.Enabled || mEditMode;
            
            // informacja do kontaktu o zaznaczonym kliencie
			int idx = this.TableDocuments.SelectedIndicies[0];
            // Every row of the orders table is expected to carry a LorranexContractor in its Tag;
            // another tag type throws here.
            LorranexContractor contractor = (LorranexContractor)this.TableDocuments.TableModel.Rows[idx].Tag;
            // Only the first selected row is used. Its contractor id becomes ActIndex and is sent
            // to ContentNotify listeners together with ObjectCount.
            ActIndex = contractor.IdContractor.Value;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(
                    ActIndex, EContentNotifyType.Contractors, ObjectCount ));
		}

		#endregion

		#region Zdarzenia wywołane dla drzewka z punktami

		/// <summary>
		/// Aktualizacja kontrolek nawigacyjnych oraz przycisków
		/// </summary>
		private void OnPointSelectionChanged(object sender, EventArgs e)
		{
			// SelectedNodes is cast to CollectionBase to read its count; an empty selection turns
			// all four point buttons off.
			if (((System.Collections.CollectionBase)this.TreeRoutePoints.SelectedNodes).Count == 0)
			{
				this.BtnDown.Enabled = false;
				this.BItemOneUp.Enabled = false;
				this.BItemOneDown.Enabled = false;
				this.BItemAnchor.Enabled = false;
			}
			else
			{
				// Moving down and anchoring work on any number of selected points, but the
				// one-step up and down moves need exactly one selected node.
				this.BtnDown.Enabled = BItemMod.Enabled || mEditMode;
				this.BItemOneUp.Enabled = (BItemMod.Enabled || mEditMode) && 
					((System.Collections.CollectionBase)this.TreeRoutePoints.SelectedNodes).Count == 1;
				this.BItemOneDown.Enabled = (BItemMod.Enabled || mEditMode) && 
					((System.Collections.CollectionBase)this.TreeRoutePoints.SelectedNodes).Count == 1;
				this.BItemAnchor.Enabled = BItemMod.Enabled || mEditMode;
			}
		}

		#endregion
		#endregion

    }
}
