/*
 * Runs a route-planning form where the user picks a day, sees that day's route plans, and for the
 * selected plan views its details, its route points (a tree) and the delivery orders (a table)
 * filtered by send state and time period. The constructor only builds and localizes the controls.
 * InitContent must run before use because it creates the table columns, the map data source and
 * the first list and order loads. Choosing a date reloads the plan list, and choosing one plan
 * clears and refills the detail panels. Toolbar actions open add, edit or config dialogs, then
 * reload the list and reselect the affected plan by id. The enabled state of the move buttons
 * depends on BItemMod.Enabled or mEditMode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using XPTable;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Events;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System.Linq;

using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.TrackAreas;
using Torlafen.Utils;

#pragma warning disable 1591

namespace Torlafen.RoutePlanning.Sollelio
{
	public partial class FQuariraRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every instance of the form shares one FormInfo, and setting Info on any
		/// instance changes it for all of them.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.Windows.Forms.ImageList mAreaImgList = new System.Windows.Forms.ImageList();
		private Dictionary<int, bool> mCurrentDocs = new Dictionary<int, bool>();
		private List<BaseRoutePlanPoint> mCurrentPoints;
		private List<BaseDelivDoc> mRemoved = new List<BaseDelivDoc>();
		private ElementStyle mRightAlign;
		private bool mPointsChanged = false;
		/// <summary>
		/// Created in InitContent from the map module's data source, so it stays null until
		/// InitContent has run.
		/// </summary>
		private RPlanDataSource mMapSource;
		private DataTable mDataTable;

		#region Элементы формы

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Bar ToolBar;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private PlanRouteList PlanRouteList;
		private System.Windows.Forms.DateTimePicker DtDate;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter2;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private DevComponents.DotNetBar.PanelEx panelEx4;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private DevComponents.DotNetBar.ButtonItem BItemAdd;
		private DevComponents.DotNetBar.ButtonItem BItemAddFast;
		private DevComponents.DotNetBar.ButtonItem BItemAddWiz;
		private DevComponents.DotNetBar.ButtonItem BItemMod;
		private DevComponents.DotNetBar.ButtonItem BItemDel;
		private DevComponents.DotNetBar.PanelEx panelEx6;
		private System.Windows.Forms.TextBox TBoxOrder;
		private System.Windows.Forms.TextBox TBoxTo;
		private System.Windows.Forms.Label LabelOrder;
		private System.Windows.Forms.Label LabelTo;
		private System.Windows.Forms.TextBox TBoxFrom;
		private System.Windows.Forms.TextBox TBoxBreaks;
		private System.Windows.Forms.Label LabelFrom;
		private System.Windows.Forms.Label LabelBreaks;
		private System.Windows.Forms.TextBox TBoxName;
		private System.Windows.Forms.TextBox TBoxMO;
		private System.Windows.Forms.Label LabelMO;
		private System.Windows.Forms.Label LabelName;
		private Torlafen.Kernel.BevelLine BLineInfo;
		private DevComponents.DotNetBar.ButtonItem BItemHelp;
		private DevComponents.DotNetBar.ButtonItem BItemGoTo;
		private DevComponents.DotNetBar.ButtonItem BItemGoToAreas;
		private DevComponents.DotNetBar.ButtonItem BItemGoToCar;
		private DevComponents.DotNetBar.ButtonItem BItemCfg;
		private Torlafen.Kernel.BevelLine BLineNew;
		private DevComponents.DotNetBar.PanelEx panelEx5;
		private DevComponents.DotNetBar.Controls.ComboBoxEx ComboDocSendState;
		private Torlafen.CommonComp.ComboPeriod ComboPeriod;
		private System.Windows.Forms.Button BtnDown;
		private System.Windows.Forms.Button BtnUp;
		private System.Windows.Forms.Button BtnRefresh;
		private XPTable.Models.Table TableDocuments;
		private XPTable.Models.ColumnModel DocColumns;
		public XPTable.Models.TableModel DocsTabModel;
		private DevComponents.AdvTree.AdvTree TreeRoutePoints;
		private DevComponents.AdvTree.ColumnHeader ColHName;
		private DevComponents.AdvTree.ColumnHeader ColHDocsCnt;
		private DevComponents.AdvTree.ColumnHeader ColHValue;
		private DevComponents.AdvTree.ColumnHeader ColHFuelType;
		private DevComponents.AdvTree.ColumnHeader ColHDate;
		private DevComponents.AdvTree.ColumnHeader ColHFuelCount;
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
		private DevComponents.DotNetBar.LabelItem LSep1;
		private DevComponents.DotNetBar.ButtonItem BItemOneUp;
		private DevComponents.DotNetBar.ButtonItem BItemOneDown;
		private DevComponents.DotNetBar.ButtonItem BItemAnchor;
		private DevComponents.DotNetBar.ButtonItem BItemSave;
		private DevComponents.DotNetBar.ButtonItem BItemCancel;
		private DevComponents.DotNetBar.ButtonItem BItemOptimalize;
		private DevComponents.DotNetBar.ButtonItem BItemTrace;
		private DevComponents.DotNetBar.ButtonItem BItemMap;
		private DevComponents.DotNetBar.ButtonItem BItemPrev;
		private DevComponents.DotNetBar.ButtonItem BItemPrint;
		private DevComponents.DotNetBar.ButtonItem BItemPDF;
		private DevComponents.DotNetBar.ButtonItem BItemXLS;
		private System.Windows.Forms.ContextMenuStrip DocsMenu;
		private System.Windows.Forms.ToolStripMenuItem MIDocDetails;
		private System.Windows.Forms.ToolStripMenuItem MIChangeState;
		private System.Windows.Forms.ToolStripMenuItem MISetArea;
		private System.Windows.Forms.ToolStripMenuItem MILocalizeDocOnMap;
		private System.Windows.Forms.ToolStripMenuItem MIGoToDocArea;
		private System.Windows.Forms.ContextMenuStrip TreePointsMenu;
		private System.Windows.Forms.ToolStripMenuItem MILocalizeAreaOnMap;
		private System.Windows.Forms.ToolStripMenuItem MIGoToAreaFromTree;
		private System.Windows.Forms.ToolStripMenuItem MIAnchor;
		private DevComponents.DotNetBar.ButtonItem BItemAddBase;
		private DevComponents.DotNetBar.ButtonItem BItemAddArea;
		private DevComponents.DotNetBar.ButtonItem BItemAddExists;
		private DevComponents.DotNetBar.ButtonItem BItemAddNew;
		private System.Windows.Forms.ToolStripMenuItem MIFuelTankPoint;
		private System.Windows.Forms.ToolStripMenuItem MIStopTime;
		private DevComponents.AdvTree.ColumnHeader ColBreakTime;
		private System.Windows.Forms.ToolStripMenuItem MIToRealization;
		private System.Windows.Forms.ToolStripMenuItem MIAddComment;

		#endregion

		#region Конструктор и инициализация формы

		/// <summary>
		/// InitializeComponent has to run first, because Localize, ChangeColors and LoadImages all
		/// write to controls that it creates.
		/// </summary>
		public FQuariraRoutePlanning()
		{
			InitializeComponent();
			Localize();
			ChangeColors();
			LoadImages();
		}

		#region ILocalizable Members
		public void Localize()
		{
			// With no localizer the form keeps the designer texts and icon, and none of the hints
			// or labels below are set.
			if(LC.Localizer == null)
				return;
			this.Icon = Resources.RoutePlan;
			this.Text = LC.Localizer["RoutePlan.FPetroRoutePlanningTitle"];
			this.BItemAddFast.Text = LC.Localizer["RoutePlan.LabelBItemAddRPFast"];
			this.BItemAddWiz.Text = LC.Localizer["RoutePlan.LabelBItemAddRPWiz"];
			this.BItemGoToAreas.Text = LC.Localizer["TrackAreas.FormClientAreasMapDesc"];
			this.BItemGoToCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];
			// Each hint passes a title, an empty middle text and a body text, all taken from
			// localizer keys.
			this.AddHint(this.BItemAdd, LC.Localizer["RoutePlan.AddRPTitle"], "", LC.Localizer["RoutePlan.AddRPHint"]);
			this.AddHint(this.BItemDel, LC.Localizer["RoutePlan.DelRPTitle"], "", LC.Localizer["RoutePlan.DelRPHint"]);

			this.AddHint(this.BItemMod, LC.Localizer["RoutePlan.ModRPTitle"], "", LC.Localizer["RoutePlan.ModRPHint"]);
			this.AddHint(this.BItemGoTo, LC.Localizer["RoutePlan.GoToRPTitle"], "", LC.Localizer["RoutePlan.GoToRPHint"]);
			this.AddHint(this.BItemCfg, LC.Localizer["RoutePlan.CfgTitle"], "", LC.Localizer["RoutePlan.CfgHint"]);
			this.AddHint(BItemOneUp, LC.Localizer["RoutePlan.OneUpTitle"], "", LC.Localizer["RoutePlan.OneUpHint"]);
			this.AddHint(BItemOneDown, LC.Localizer["RoutePlan.OneDonwTitle"], "", LC.Localizer["RoutePlan.OneDonwHint"]);
			this.AddHint(BItemAnchor, LC.Localizer["RoutePlan.AnchorTitle"], "", LC.Localizer["RoutePlan.AnchorHint"]);
			this.AddHint(BItemOptimalize, LC.Localizer["RoutePlan.OptTitle"], "", LC.Localizer["RoutePlan.OptHint"]);
			this.AddHint(BItemTrace, LC.Localizer["RoutePlan.OrderTitle"], "", LC.Localizer["RoutePlan.OrderHint"]);
			this.AddHint(BItemMap, LC.Localizer["RoutePlan.MapTitle"], "", LC.Localizer["RoutePlan.MapHint"]);
			this.AddHint(BItemPrev, LC.Localizer["StdReports.BItemPreviewTitle"], "", LC.Localizer["StdReports.BItemPreviewHint"]);
			this.AddHint(BItemPrint, LC.Localizer["RoutePlan.PrintTitle"], "", LC.Localizer["RoutePlan.PrintHint"]);
			this.AddHint(BItemPDF, LC.Localizer["StdReports.BItemDocTitle"], "", LC.Localizer["StdReports.BItemDocHint"]);
			this.AddHint(BItemXLS, LC.Localizer["StdReports.BItemExcelTitle"], "", LC.Localizer["StdReports.BItemExcelHint"]);
			this.AddHint(BItemCancel, LC.Localizer["RoutePlan.CancelTitle"], "", LC.Localizer["RoutePlan.CancelHint"]);
			this.AddHint(BItemSave, LC.Localizer["RoutePlan.SaveTitle"], "", LC.Localizer["RoutePlan.SaveHint"]);

			this.AddHint(this.BtnRefresh, LC.Localizer["RoutePlan.BtnRefreshTitle"], "", LC.Localizer["RoutePlan.BtnRefreshHint"]);
			this.AddHint(this.BtnUp, LC.Localizer["RoutePlan.UpTitle"], "", LC.Localizer["RoutePlan.UpHint"]);
			this.AddHint(this.BtnDown, LC.Localizer["RoutePlan.DownTitle"], "", LC.Localizer["RoutePlan.DownHint"]);

			this.AddHint(BItemAddBase, LC.Localizer["RoutePlan.AddBaseTitle"], "", LC.Localizer["RoutePlan.AddBaseHint"]);
			this.AddHint(BItemAddArea, LC.Localizer["RoutePlan.AddAreaTitle"], "", LC.Localizer["RoutePlan.AddAreaHint"]);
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
			this.ColHName.Text = LC.Localizer["RoutePlan.Name"];
			this.ColHDocsCnt.Text = LC.Localizer["RoutePlan.DocsCnt"];
			this.ColHValue.Text = LC.Localizer["RoutePlan.Value"];
			this.ColHFuelType.Text = LC.Localizer["RoutePlan.FuelType"];
			this.ColHFuelCount.Text = LC.Localizer["RoutePlan.FuelCount"];
			this.ColHDate.Text = LC.Localizer["RoutePlan.DeliveryDate"];
			this.ColHOther.Text = LC.Localizer["RoutePlan.Other"];
			this.ColHTime.Text = LC.Localizer["RoutePlan.HTimeArrival"];
			this.ColHDistance.Text = LC.Localizer["RoutePlan.Distance"];
			this.ColHTime2.Text = LC.Localizer["RoutePlan.SegnentTime"];
			this.ColBreakTime.Text = LC.Localizer["RoutePlan.ColStopTime"];

			this.BLineNew.Text = LC.Localizer["RoutePlan.OrdersInfo"];

			this.TableDocuments.NoItemsText = LC.Localizer["RoutePlan.NoData"];

			this.MIAnchor.Text = LC.Localizer["RoutePlan.LabelSetAnchor"];
			this.MIChangeState.Text = LC.Localizer["RoutePlan.LabelDocStateChange"];
			this.MIDocDetails.Text = LC.Localizer["RoutePlan.LabelDocDetails"];
			this.MIGoToAreaFromTree.Text = LC.Localizer["RoutePlan.LabelGoToClientAreas"];
			this.MIGoToDocArea.Text = LC.Localizer["RoutePlan.LabelGoToClientAreas"];
			this.MILocalizeAreaOnMap.Text = LC.Localizer["RoutePlan.LabelShowOnMap"];
			this.MILocalizeDocOnMap.Text = LC.Localizer["RoutePlan.LabelShowOnMap"];

			this.MIFuelTankPoint.Text = LC.Localizer["RoutePlan.LabelSetFuelTankPoint"];
			this.MIStopTime.Text = LC.Localizer["RoutePlan.LabelChangeStopTime"];

		}

		#endregion

		#endregion

		#region Члены IFormPlugin

		public FormInfo Info
		{
			set { mFormInfo = value; }
			get { return mFormInfo; }
		}
		public Icon FormIcon
		{
			get { return this.Icon; }
		}
		public Dictionary<EFormImage, Image> FormImages
		{
			// No extra images are supplied, so callers get null instead of an empty dictionary.
			get { return null; }
		}

		#endregion

		#region IFormInitialize

		/// <summary>
		/// Order matters here. Columns are built before any data loads, buttons start disabled
		/// until a route is selected, and the route list is refreshed before the order filters are
		/// set. Always returns true.
		/// </summary>
		public bool InitContent()
		{
			this.AddColumns();
			EnabledButtons(false);
			DtDate.Value = DateTime.Today;
			this.RefreshPlanRouteList();
			this.FillComboDocSendState();
			this.ComboPeriod.RefreshCombo(true);
			// Selecting the first send state can reset the period combo through
			// OnOrderFilterChange, so the stored period is set after this line.
			this.ComboDocSendState.SelectedIndex = 0;

			// The stored period index falls back to 1 when the profile has no value for this key.
			int nindex = AGS.Config.GetValue("/Main/RoutePlan/DocsVisiblePeriod", 1);
			this.ComboPeriod.SelectedIndex = nindex;

			// Save and Cancel stay disabled until there are unsaved point changes to act on.
			this.BItemCancel.Enabled = false;
			this.BItemSave.Enabled = false;

			// The tags hold a signed step for the move buttons: +1 on the down button and -1 on
			// the up button.
			this.BItemOneDown.Tag = 1;
			this.BItemOneUp.Tag = -1;

			// подготовка источников данных для карт
			mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());

			CreatePrintTableColumns();

			return true;
		}

		#endregion

		#region SetGrants

		/// <summary>
		/// Denied and View both block editing, any other level allows it, and the method always
		/// reports success.
		/// </summary>
		public override bool SetGrants(EUserRightLevel level)
		{
			if(level == EUserRightLevel.Denied || level == EUserRightLevel.View)
				mAccessGranted = false;
			else
				mAccessGranted = true;
			return true;
		}

		#endregion

		#region Обработчики событий

		/// <summary>
		/// Set only by SetGrants in this code. mEditMode, together with BItemMod.Enabled, decides
		/// whether the move buttons may be enabled.
		/// </summary>
		bool mAccessGranted;
		bool mEditMode;

		private void OnDateChanged(object sender, EventArgs e)
		{
			this.ClearContent();
			DateTime dt = DtDate.Value;
			// The day runs from the picker value to 86399 seconds later (24·3600−1), for example
			// 00:00:00 to 23:59:59 local time. Both ends are converted to UTC before querying, and
			// the last argument is passed as -1.
			this.PlanRouteList.RefreshList(dt.ToUniversalTime(), dt.AddSeconds(86399).ToUniversalTime(), -1);
		}

		private void OnSelectedRouteChanged(object sender, SelectionEventArgs e)
		{
			this.ClearContent();
			// If the selection is empty or holds several routes, the panels stay cleared, so only
			// a single selected route is ever shown in detail.
			if(e.NewSelectedIndicies.Length != 1)
				return;
			BasePlanRoute pr = PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
			this.SetContent(pr);
		}


		#region работа с формой

		private void OnFormKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+N starts the same quick add as the toolbar button, passing null sender and
			// args, which that handler does not read.
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.N)
			{
				this.OnBtnAddFastClick(null, null);
			}
		}

		private void OnBtnAddFastClick(object sender, EventArgs e)
		{
			DateTime dt = this.DtDate.Value;

			// Routes are never quick-created for today or an earlier day. If the picker shows
			// today, the new route gets tomorrow's date instead.
			if (dt <= DateTime.Today)
				dt = DateTime.Today.AddDays(1);

			CommonComp.FAddOneVehicle fm = new FAddOneVehicle();
			if (fm.ShowDialog() == DialogResult.OK)
			{
				BasePlanRoute pr = this.CreateNewRoute(fm.IdMO, dt);
				// A null route or a missing or non-positive id means creation failed, and nothing
				// is refreshed or selected.
				if (pr == null || pr.IdRoutePlanner.IsNull || pr.IdRoutePlanner.Value <= 0)
					return;
				// Assigning a different date reloads the list through the date-change handler.
				// When the date is unchanged, the list has to be refreshed explicitly so that the
				// new route is there to select.
				if (dt != DtDate.Value)
				{
					DtDate.Value = dt;
				}
				else
				{
					this.RefreshPlanRouteList();
				}
				this.PlanRouteList.SelectedRoute = pr.IdRoutePlanner.Value;
			}
		}

		private void OnBtnAddClick(object sender, EventArgs e)
		{
			FWizRoutePlan fr = new FWizRoutePlan();
			if (fr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The wizard's start time is converted to local time before taking its date part,
				// so the picker gets the local calendar day of the route.
				DateTime dt = fr.PlanRoute.StartTime.Value.ToLocalTime().Date;

				if (dt != DtDate.Value)
				{
					DtDate.Value = dt;
				}
				else
				{
					this.RefreshPlanRouteList();
				}
				// The route is selected by id after the list reload, because reloading rebuilds
				// the list items.
				this.PlanRouteList.SelectedRoute = fr.PlanRoute.IdRoutePlanner.Value;
			}
		}

		private void OnBtnModClick(object sender, EventArgs e)
		{
			BasePlanRoute pr = this.PlanRouteList.SelectedBasePlanRoute;
			if(pr == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"],  LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			bool AllowEdit = false;
			// Editing is allowed only when the plan has a schedule id and CheckNoEditable returns
			// false for it. A null schedule id refuses editing.
			if (!pr.IdRoutePlannersSchedule.IsNull)
				AllowEdit = !BasePlanRoute.CheckNoEditable(pr.IdRoutePlannersSchedule.Value);

			if (!AllowEdit)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"],  LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FEditRoutePlan frm = new FEditRoutePlan();
			frm.IDRP = pr.IdRoutePlanner.Value;
			frm.IDRPSchedule = pr.IdRoutePlannersSchedule.Value;
			// The edit dialog opens on its time tab for this action.
			frm.EditPage = FEditRoutePlan.EPageEditRoutePlan.TabTime;
			// редактиование маршрута
			if (frm.ShowDialog() == DialogResult.OK)
			{
				this.RefreshPlanRouteList();
				// The list is rebuilt on refresh, so the same route is reselected by its planner
				// id to keep the detail panels showing it.
				this.PlanRouteList.SelectedRoute = pr.IdRoutePlanner.Value;
			}
		}

		private void OnBtnDelClick(object sender, EventArgs e)
		{
			BasePlanRoute pr = this.PlanRouteList.SelectedBasePlanRoute;
			if(pr == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"],  LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			bool AllowEdit = false;
			// Deletion uses the same editability check as modification, but shows its own message
			// for plans that cannot be changed.
			if (!pr.IdRoutePlannersSchedule.IsNull)
				AllowEdit = !BasePlanRoute.CheckNoEditable(pr.IdRoutePlannersSchedule.Value);

			if (!AllowEdit)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoDeleteStartedRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			// The confirmation text is formatted with the selected route's name, and any answer
			// except OK cancels the delete.
			if(TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.ConfirmDelRoutePlan"],
				this.PlanRouteList.SelectedRouteName),
				LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != System.Windows.Forms.DialogResult.OK)
				return;

			// The delete uses the list's selected route id. Only a successful delete clears the
			// panels and reloads both the plan list and the order table.
			if(BasePlanRoute.DelPlanRoute(this.PlanRouteList.SelectedRoute))
			{
				this.ClearContent();
				this.RefreshPlanRouteList();
				this.RefreshOrder();
			}
		}


		private void OnBtnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FQuariraRoutePlanning");
		}

		private void OnBtnConfigClick(object sender, EventArgs e)
		{
			// Passing the hideconfig startup argument turns this button into a no-op.
			if (AGS.Args["hideconfig"] != null)
				return;
			Torlafen.ConfigTools.FormConfig dlg = new Torlafen.ConfigTools.FormConfig();
			dlg.SetContent();
			dlg.SelectTab("RoutePlannerCfgCanv");
			// Any result except Cancel counts as a change. The bubble message goes out with id 0,
			// followed by a global refresh with reason DocStateChanged.
			if(dlg.ShowDialog() != DialogResult.Cancel)
			{
				uint id = 0;
				if (this.FormMessage != null)
				{
					FormMessage(this, new FormMessageArgs(0, EFormMessageType.BubbleMessage, this.Info.IdForm, id, 0));
				}
				AGS.RiseRefreshEvent(ERefreshReason.DocStateChanged, null);

			}
		}


		#endregion

		#region Переход на другие формы

		private void OnBtnGoToAreasClick(object sender, EventArgs e)
		{
			// An area selected in the point tree takes priority. Only when none is found is the
			// area of the selected document used, and that can still be null.
			BaseArea a = this.GetAreaFromTree();
			if (a == null)
				a = GetAreaFromDoc();
			this.GoToClientAreasCardFile(a);
		}

		private void OnBtnGoToVehicleClick(object sender, EventArgs e)
		{
			Torlafen.Kernel.MsgSelectCar msgSelectCar = new Torlafen.Kernel.MsgSelectCar();
			int idCar = -1;
			// Владельца стараемся определить закодировать в сообщении
			msgSelectCar.Owner = -1;
			BasePlanRoute pr = this.PlanRouteList.SelectedBasePlanRoute;
			if (pr != null)
			{
				// idCar stays -1 when no route is selected, and that value is still sent in the
				// message.
				idCar = pr.IdMO.Value;
				MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.CarFile) as MeasureObjectsCache;
				if (mCache != null)
				{
					MeasureObjectObj carObj = mCache.GetItem(idCar);
					if (carObj != null)
						msgSelectCar.Owner = carObj.IdOwner;

				}
			}
			// If the vehicle form is not registered the click does nothing. If the user lacks
			// access to it, an error is shown instead.
			FormInfo fi = AGS.GetFormByName("FCardCars");
			if (fi == null)
				return;
			// проверка привилегий
			if (!AGS.Glob.User.HasAccessToForm(fi))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			// The message target id is packed by FormMessageArgs.GetId from a fixed code and the
			// vehicle form's id. Nothing is sent when no listener is attached.
			if (FormMessage != null)
				FormMessage(this, new FormMessageArgs(idCar, EFormMessageType.DrawAttention,
					Info.IdForm, FormMessageArgs.GetId((ushort)1500, (ushort)fi.IdForm), msgSelectCar));
		}



		#endregion

		#region события планирования документов

		private void OnOrderFilterChange(object sender, EventArgs e)
		{
			// Ignores the event while no state is selected, because the cast below needs a
			// selected item.
			if (this.ComboDocSendState.SelectedIndex == -1)
				return;
			DDSendStatesItem item = ((DDSendStatesItem)this.ComboDocSendState.SelectedItem);
			// The period list is rebuilt one way for the Preparing state and the other way for
			// every other state. It is then reset to its first entry, which can trigger a reload
			// of the orders.
			if (item.State == DeliveryDocSendStates.Preparing)
				ComboPeriod.RefreshCombo(true);
			else
				ComboPeriod.RefreshCombo(false);
			ComboPeriod.SelectedIndex = 0;
		}

		private void OnTimePeriodChange(object sender, EventArgs e)
		{
			// Orders reload only when both a period and a send state are selected. This avoids
			// loading while the combos are being rebuilt.
			if (ComboPeriod.SelectedIndex == -1 || ComboDocSendState.SelectedIndex == -1)
				return;
			this.RefreshOrder();
		}

		#region Обработка событий таблицы заказов

		private void OnBtnRefreshClick(object sender, EventArgs e)
		{
			RefreshOrder();
		}

		private void OnDocTableColumnPropChanged(object sender, ColumnEventArgs e)
		{
			// Only width and selectable changes are saved to the profile, keyed by this form's id
			// and the column index. Other column events are ignored.
			if (e.EventType == ColumnEventType.WidthChanged || e.EventType == ColumnEventType.SelectableChanged)
			{
				// Запомнить настройки столбцов в профиль
				AGS.TableColSettings.ChangeColumnProperties(this.Info.IdForm, e.Index, e.Column.Visible, e.Column.Width);
			}
		}

		private void OnDocumentsSelectionChanged(object sender, SelectionEventArgs e)
		{
			// Moving documents into the route needs at least one selected document, and either
			// BItemMod enabled or edit mode on.
			if (this.TableDocuments.SelectedItems.Length == 0)
				this.BtnUp.Enabled = false;
			else
				this.BtnUp.Enabled = this.BItemMod.Enabled || this.mEditMode;
		}

		#endregion Обработка событий таблицы заказов

		#region Обработка события выбора строки в дереве пунктов маршрута

		private void OnPointSelectionChanged(object sender, System.EventArgs e)
		{
			// With no points selected, every point-moving action is disabled.
			if (this.TreeRoutePoints.SelectedNodes.Count == 0)
			{
				this.BtnDown.Enabled = false;
				this.BItemOneUp.Enabled = false;
				this.BItemOneDown.Enabled = false;
				this.BItemAnchor.Enabled = false;
				return;
			}

			// Removing points and anchoring work on a multi-selection. Single-step moves up or
			// down need exactly one selected node.
			this.BtnDown.Enabled = this.BItemMod.Enabled || this.mEditMode;

			this.BItemOneUp.Enabled = (this.BItemMod.Enabled || this.mEditMode) && this.TreeRoutePoints.SelectedNodes.Count == 1;
			this.BItemOneDown.Enabled = (this.BItemMod.Enabled || this.mEditMode) && this.TreeRoutePoints.SelectedNodes.Count == 1;

			this.BItemAnchor.Enabled = this.BItemMod.Enabled || this.mEditMode;
		}

		#endregion Обработка события выбора строки в дереве пунктов маршрута
		#endregion события планирования документов

		#endregion
	}


#pragma warning restore 1591
}
