/*
 * Shows the route plans for a chosen day in a list, the selected route's points in a tree and the
 * delivery documents in a table, and lets the user add, edit and delete routes and open
 * configuration, help and client areas. The constructor builds the controls, applies localized
 * texts, colors and images; InitContent must run afterwards to add columns, set the day to today,
 * fill the list and combos and create the map source. Points added on the map form arrive through
 * FormMessageProc as user messages: each new point goes into mCurrentPoints, its documents leave
 * the document table, and Save is enabled. Changing the day or the selected route first clears the
 * shown content and then reloads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Utils;
using Torlafen.Plugins;
using Torlafen.ConfigTools;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;
using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.MapControl;

using XPTable.Models;
using XPTable.Editors;
using XPTable.Events;

using DataRow = System.Data.DataRow;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Форма настроек перемещений по маршрутных листах для Privibex
    /// </summary>
    public partial class FPrivibexRoutePlanning : BaseForms.CFBaseForm, LangTools.ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Свойства

        /// <summary>
        /// Static, so every instance of the form shares one value; setting Info on one form changes
        /// what Info returns on all the others.
        /// </summary>
        static private FormInfo mFormInfo;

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
        private BevelLine BLineInfo;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.ButtonItem BItemGoTo;
        private DevComponents.DotNetBar.ButtonItem BItemGoToAreas;
        private DevComponents.DotNetBar.ButtonItem BItemGoToCar;
        private DevComponents.DotNetBar.ButtonItem BItemCfg;
        private BevelLine BLineNew;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboDocSendState;
        private CommonComp.ComboPeriod ComboPeriod;
        private System.Windows.Forms.Button BtnDown;
        private System.Windows.Forms.Button BtnUp;
        private System.Windows.Forms.Button BtnRefresh;
        private Table TableDocuments;
        private DevComponents.DotNetBar.ElementStyle mRightAlign = null;
        private ImageList mAreaImgList = new ImageList();
        /// <summary>
        /// Starts false and is set only by SetGrants, so the form counts as having no access until
        /// that call is made.
        /// </summary>
        private bool mAccessGranted = false;
        private DevComponents.AdvTree.AdvTree TreeRoutePoints;
        private DevComponents.AdvTree.ColumnHeader ColHName;
        private DevComponents.AdvTree.ColumnHeader ColHDocsCnt;
        private DevComponents.AdvTree.ColumnHeader ColHDate;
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
        private BevelLine BLinePoints;
        private bool mEditMode = false;
        private bool mPointsChanged;
        /// <summary>
        /// Working list of route points behind the tree; AddToTree allows at most one point per
        /// area id, and NewOrder keeps each PointOrder equal to the point's index in this list.
        /// </summary>
        private List<BaseRoutePlanPoint> mCurrentPoints = new List<BaseRoutePlanPoint>();
        private Dictionary<int, bool> mCurrentDocs = new Dictionary<int, bool>();
        private List<BaseDelivDoc> mRemoved = new List<BaseDelivDoc>();
        private int mNoIdRPP = -1;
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
        private System.Windows.Forms.ToolStripMenuItem MIStopTime;
        private DevComponents.AdvTree.ColumnHeader ColBreakTime;
        private System.Windows.Forms.ToolStripMenuItem MIToRealization;
        private System.Windows.Forms.ToolStripMenuItem MIAddComment;
        private DevComponents.AdvTree.ColumnHeader ColNumber;
        DataTable mDataTable = null;
        /// <summary>
        /// Stays null until InitContent wraps the map module's data source in it.
        /// </summary>
        RPlanDataSource mMapSource = null;

        private ColumnModel DocColumns;
        /// <summary>
        /// Each row's Tag holds its BaseDelivDoc, and DeleteDocs finds rows to remove by that Tag's
        /// IdDeliveryDocument.
        /// </summary>
        public TableModel DocsTabModel;
        private DevComponents.DotNetBar.ButtonItem BItemImport;
        private ContextMenuStrip ContextMenuStripExport;
        private ToolStripMenuItem MItemAllowToExport;
        private ToolStripMenuItem MItemDisallowToExport;

        #endregion

        #region Создание

        /// <summary>
        /// Конструктор
        /// </summary>
        public FPrivibexRoutePlanning()
        {
            // Must run first, because Localize, ChangeColors and LoadImages all work on the
            // controls it creates.
            InitializeComponent();

            Localize();
            ChangeColors();
            LoadImages();
        }

        /// <summary>
        /// Локализация
        /// </summary>
        public void Localize()
        {
            // Without a localizer nothing is changed, so the controls keep their designer texts
            // and the icon set below is not applied either.
            if (LangTools.LC.Localizer == null)
                return;

            // The icon is set only here, so FormIcon returns the resource icon only after a
            // localizer was present when this ran.
            Icon = Resources.RoutePlan;
            this.Text = LangTools.LC.Localizer["RoutePlan.FTeslaoRoutePlanningTitle"];

            BItemAddFast.Text = LangTools.LC.Localizer["RoutePlan.LabelBItemAddRPFast"];
            BItemAddWiz.Text = LangTools.LC.Localizer["RoutePlan.LabelBItemAddRPWiz"];

            BItemGoToAreas.Text = LangTools.LC.Localizer["TrackAreas.FormClientAreasMapDesc"];
            BItemGoToCar.Text = LangTools.LC.Localizer["CardFiles.VehicleCardTitle"];

            // Each call pairs a title key and a hint key for one toolbar item or button; every
            // call here passes an empty third argument.
            AddHint(BItemAdd, LangTools.LC.Localizer["RoutePlan.AddRPTitle"], "", LangTools.LC.Localizer["RoutePlan.AddRPHint"]);
            AddHint(BItemDel, LangTools.LC.Localizer["RoutePlan.DelRPTitle"], "", LangTools.LC.Localizer["RoutePlan.DelRPHint"]);
            AddHint(BItemMod, LangTools.LC.Localizer["RoutePlan.ModRPTitle"], "", LangTools.LC.Localizer["RoutePlan.ModRPHint"]);
            AddHint(BItemGoTo, LangTools.LC.Localizer["RoutePlan.GoToRPTitle"], "", LangTools.LC.Localizer["RoutePlan.GoToRPHint"]);
            AddHint(BItemCfg, LangTools.LC.Localizer["RoutePlan.CfgTitle"], "", LangTools.LC.Localizer["RoutePlan.CfgHint"]);
            
            AddHint(BItemImport, LangTools.LC.Localizer["RoutePlan.BItemImportTitle"], "", LangTools.LC.Localizer["RoutePlan.BItemImportHint"]);
            AddHint(BItemImport, LangTools.LC.Localizer["RoutePlan.PrivibexImportTitle"], "", LangTools.LC.Localizer["RoutePlan.PrivibexImportTitleHint"]);


            AddHint(BItemOneUp, LangTools.LC.Localizer["RoutePlan.OneUpTitle"], "", LangTools.LC.Localizer["RoutePlan.OneUpHint"]);
            AddHint(BItemOneDown, LangTools.LC.Localizer["RoutePlan.OneDonwTitle"], "", LangTools.LC.Localizer["RoutePlan.OneDonwHint"]);
            AddHint(BItemAnchor, LangTools.LC.Localizer["RoutePlan.AnchorTitle"], "", LangTools.LC.Localizer["RoutePlan.AnchorHint"]);
            AddHint(BItemOptimalize, LangTools.LC.Localizer["RoutePlan.OptTitle"], "", LangTools.LC.Localizer["RoutePlan.OptHint"]);
            AddHint(BItemTrace, LangTools.LC.Localizer["RoutePlan.OrderTitle"], "", LangTools.LC.Localizer["RoutePlan.OrderHint"]);
            AddHint(BItemMap, LangTools.LC.Localizer["RoutePlan.MapTitle"], "", LangTools.LC.Localizer["RoutePlan.MapHint"]);

            AddHint(BItemPrev, LangTools.LC.Localizer["StdReports.BItemPreviewTitle"], "", LangTools.LC.Localizer["StdReports.BItemPreviewHint"]);
            AddHint(BItemPrint, LangTools.LC.Localizer["RoutePlan.PrintTitle"], "", LangTools.LC.Localizer["RoutePlan.PrintHint"]);
            AddHint(BItemPDF, LangTools.LC.Localizer["StdReports.BItemDocTitle"], "", LangTools.LC.Localizer["StdReports.BItemDocHint"]);
            AddHint(BItemXLS, LangTools.LC.Localizer["StdReports.BItemExcelTitle"], "", LangTools.LC.Localizer["StdReports.BItemExcelHint"]);

            AddHint(BItemCancel, LangTools.LC.Localizer["RoutePlan.CancelTitle"], "", LangTools.LC.Localizer["RoutePlan.CancelHint"]);
            AddHint(BItemSave, LangTools.LC.Localizer["RoutePlan.SaveTitle"], "", LangTools.LC.Localizer["RoutePlan.SaveHint"]);

            AddHint(BtnRefresh, LangTools.LC.Localizer["RoutePlan.BtnRefreshTitle"], "", LangTools.LC.Localizer["RoutePlan.BtnRefreshHint"]);
            AddHint(BtnUp, LangTools.LC.Localizer["RoutePlan.UpTitle"], "", LangTools.LC.Localizer["RoutePlan.UpHint"]);
            AddHint(BtnDown, LangTools.LC.Localizer["RoutePlan.DownTitle"], "", LangTools.LC.Localizer["RoutePlan.DownHint"]);

            AddHint(BItemAddBase, LangTools.LC.Localizer["RoutePlan.AddBaseTitle"], "", LangTools.LC.Localizer["RoutePlan.AddBaseHint"]);
            AddHint(BItemAddArea, LangTools.LC.Localizer["RoutePlan.AddAreaTitle"], "", LangTools.LC.Localizer["RoutePlan.AddAreaHint"]);
            // These two items get plain captions instead of hints.
            BItemAddExists.Text = LangTools.LC.Localizer["RoutePlan.SelectArea"];
            BItemAddNew.Text = LangTools.LC.Localizer["RoutePlan.NewArea"];

            BLineInfo.Text = LangTools.LC.Localizer["RoutePlan.RouteInfo"];
            LabelName.Text = LangTools.LC.Localizer["RoutePlan.Name"];
            LabelFrom.Text = LangTools.LC.Localizer["RoutePlan.From"];
            LabelBreaks.Text = LangTools.LC.Localizer["RoutePlan.Breaks"];
            LabelMO.Text = LangTools.LC.Localizer["Common.LabVehicle"];
            LabelTo.Text = LangTools.LC.Localizer["RoutePlan.To"];
            LabelOrder.Text = LangTools.LC.Localizer["RoutePlan.VisitOrder"];

            BLinePoints.Text = LangTools.LC.Localizer["RoutePlan.RoutePoints"];
            // The name column and the name label use the same key, so they always show the same
            // text.
            ColHName.Text = LangTools.LC.Localizer["RoutePlan.Name"];
            ColHDocsCnt.Text = LangTools.LC.Localizer["RoutePlan.DocsCnt"];
            ColHDate.Text = LangTools.LC.Localizer["RoutePlan.DeliveryDatePlan"];
            ColHOther.Text = LangTools.LC.Localizer["RoutePlan.DeliveryWarnings"];
            ColNumber.Text = LangTools.LC.Localizer["RoutePlan.DocNumber"];

            ColHTime.Text = LangTools.LC.Localizer["RoutePlan.HTimeArrival"];
            ColHDistance.Text = LangTools.LC.Localizer["RoutePlan.Distance"];
            ColHTime2.Text = LangTools.LC.Localizer["RoutePlan.SegnentTime"];
            ColBreakTime.Text = LangTools.LC.Localizer["RoutePlan.ColStopTime"];

            BLineNew.Text = LangTools.LC.Localizer["RoutePlan.OrdersInfo"];
            TableDocuments.NoItemsText = LangTools.LC.Localizer["RoutePlan.NoData"];

            MIAnchor.Text = LangTools.LC.Localizer["RoutePlan.LabelSetAnchor"];
            MIChangeState.Text = LangTools.LC.Localizer["RoutePlan.LabelDocStateChange"];
            MIDocDetails.Text = LangTools.LC.Localizer["RoutePlan.LabelDocDetails"];
            // Both "go to client areas" items, one in the tree menu and one in the document menu,
            // share a key, as do the two "show on map" items.
            MIGoToAreaFromTree.Text = LangTools.LC.Localizer["RoutePlan.LabelGoToClientAreas"];
            MIGoToDocArea.Text = LangTools.LC.Localizer["RoutePlan.LabelGoToClientAreas"];
            MILocalizeAreaOnMap.Text = LangTools.LC.Localizer["RoutePlan.LabelShowOnMap"];
            MILocalizeDocOnMap.Text = LangTools.LC.Localizer["RoutePlan.LabelShowOnMap"];
            MIStopTime.Text = LangTools.LC.Localizer["RoutePlan.LabelChangeStopTime"];

            MItemAllowToExport.Text = LangTools.LC.Localizer["RoutePlan.AllowToExport"];
            MItemDisallowToExport.Text = LangTools.LC.Localizer["RoutePlan.DisallowToExport"];
        }
        #endregion

        #region IFormPlugin Members

        /// <summary>
        /// Информация о форме
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Иконка формы
        /// </summary>
        public Icon FormIcon
        {
            // Returns whatever Icon currently holds, which is the resource icon once Localize has
            // set it.
            get { return this.Icon; }
        }

        /// <summary>
        /// Изображения на форме
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            // Returns null, so the form supplies no image set through this property.
            get { return null; }
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Инициализация содержимого формы
        /// </summary>
        public bool InitContent()
        {
            // Columns are added before any data is loaded, and the buttons are disabled while no
            // route is selected yet.
            AddColumns();

            EnabledButtons(false);
            // The picker starts on today, and the route list for that day is loaded right after.
            DtDate.Value = DateTime.Today;
            RefreshPlanRouteList();
            FillComboDocSendState();
            ComboPeriod.RefreshCombo(true);

            // Index 0 needs FillComboDocSendState to have added at least one item; with an empty
            // combo this assignment throws ArgumentOutOfRangeException.
            ComboDocSendState.SelectedIndex = 0;
            // The stored period is used as a combo index, defaulting to 1 when the key is missing,
            // so it must lie within the items that RefreshCombo(true) created.
            int iPeriod = AGS.Config.GetValue("/Main/RoutePlan/DocsVisiblePeriod", 1);
            ComboPeriod.SelectedIndex = iPeriod;

            // Save and Cancel start disabled; the first point added from the map enables Save and
            // switches the form into edit state.
            BItemCancel.Enabled = false;
            BItemSave.Enabled = false;

            // The tags hold the step used by the move buttons: +1 moves one position down and -1
            // moves one position up.
            BItemOneDown.Tag = 1;
            BItemOneUp.Tag = -1;

            mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());

            CreatePrintTableColumns();

			// Always reports success.
			return true;
        }

        /// <summary>
        /// Установка прав на форме
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            // Denided and NoRights both withdraw access and every other level grants it; the
            // method returns true in both cases.
            if (level == EUserRightLevel.Denided || level == EUserRightLevel.NoRights)
            {
                mAccessGranted = false;
            }
            else
            {
                mAccessGranted = true;
            }
            return true;
        }

        /// <summary>
        /// Обработка системных сообщений
        /// </summary>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            // Only user messages are handled; every other message type is ignored.
            if (args.MessageType == EFormMessageType.UserMessage)
            {
                if (args.Params == null)
                    return;

                // Only messages from the form named "FormRoutePlannerMap" are acted on, and their
                // Index is read as a MapOperationType; any other operation value does nothing but
                // still returns.
                if (sender.Name == "FormRoutePlannerMap")
                {
                    switch ((MapOperationType)args.Index)
                    {
                        case MapOperationType.Add:
                            AddToTree(args.Params);
                            break;

                        case MapOperationType.Del:
                            DelFromTree(args.Params);
                            break;
                    }
                    
                    return;
                }
            }
        }

        /// <summary>
        /// Accepts only a BaseRoutePlanPoint and ignores any other object. When the point is really
        /// inserted (a result above 0), its documents are taken out of the table, the tree is
        /// rebuilt, and Save is enabled.
        /// </summary>
        private void AddToTree(object data)
        {
            BaseRoutePlanPoint pp;

            pp = data as BaseRoutePlanPoint;
            if (pp != null)
            {
                if (AddToTree(pp) > 0)
                {
                    DeleteDocs(pp);

                    RefreshTree();
                    // Save's enabled state doubles as the "already editing" flag, so
                    // SetEditState(true) runs only on the first change made while Save was still
                    // disabled.
                    if (!BItemSave.Enabled)
                        SetEditState(true);
                    BItemSave.Enabled = true;
                }

                return;
            }
        }

        /// <summary>
        /// For each document of the point, scans the table for the row whose tagged document has
        /// the same IdDeliveryDocument and removes the first match. For example, with documents 5
        /// and 9 and table rows 9, 5, 7, the row at index 1 goes first, then the row at index 0,
        /// leaving only 7.
        /// </summary>
        private void DeleteDocs(BaseRoutePlanPoint pp)
        {
            foreach (BaseDelivDoc dd in pp.DocsList)
            {
                for (int i = 0, k = DocsTabModel.Rows.Count; i < k; i++)
                {
                    Row r = DocsTabModel.Rows[i];
                    BaseDelivDoc dd_tag = r.Tag as BaseDelivDoc;

                    if (dd_tag != null && dd_tag.IdDeliveryDocument.Value == dd.IdDeliveryDocument.Value)
                    {
                        DocsTabModel.Rows.Remove(r);
                        // The break is needed because k was cached before the loop. After a
                        // removal the table holds k-1 rows, so continuing would index past its
                        // end.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 and leaves the list unchanged when a point with the same area id is already
        /// present. Otherwise it inserts the point at its PointOrder when that index is below
        /// Count, appends it when not, renumbers all points and returns 1.
        /// </summary>
        private int AddToTree(BaseRoutePlanPoint pp)
        {
            foreach (BaseRoutePlanPoint p in mCurrentPoints)
            {
                if (p.Area.IdArea.Value == pp.Area.IdArea.Value)
                    return 0;
            }

            // For example, with 3 points and PointOrder 1 the point lands at index 1 and the old
            // points 1 and 2 move to 2 and 3; with PointOrder 5 it is appended and renumbered to
            // 3. A negative PointOrder makes Insert throw.
            if (mCurrentPoints.Count > pp.PointOrder.Value)
                mCurrentPoints.Insert(pp.PointOrder.Value, pp);
            else
                mCurrentPoints.Add(pp);

            NewOrder();
            return 1;
        }

        /// <summary>
        /// Assigns 0 to n-1 in list order, so the orders stay contiguous after every insertion,
        /// whatever the points held before.
        /// </summary>
        private void NewOrder()
        {
            int newOrd = 0;
            foreach (BaseRoutePlanPoint p in mCurrentPoints)
            {
                p.PointOrder = newOrd;
                newOrd++;
            }
        }

        /// <summary>
        /// Only a BaseRoutePlanPoint is acted on. Its node is selected first, and then the down
        /// button's click handler is called with a null sender and null args.
        /// </summary>
        private void DelFromTree(object data)
        {
            BaseRoutePlanPoint pp;

            pp = data as BaseRoutePlanPoint;
            if (pp != null)
            {
                SelectAreaOnTree(pp);
                OnBtnDownClick(null, null);
                return;
            }
        }

        /// <summary>
        /// Clears the selection, then selects every top-level node whose tagged point has the same
        /// non-null IdRoutePlannerPoint as the given one. A point without an id matches nothing and
        /// leaves the selection empty; child nodes are not scanned.
        /// </summary>
        private void SelectAreaOnTree(BaseRoutePlanPoint p)
        {
            TreeRoutePoints.SelectedNodes.Clear();

            int selNodesCount = 0;
            foreach (DevComponents.AdvTree.Node n in TreeRoutePoints.Nodes)
            {
                BaseRoutePlanPoint p2 = n.Tag as BaseRoutePlanPoint;
                if (p2 != null && 
                    !p2.IdRoutePlannerPoint.IsNull && 
                    !p.IdRoutePlannerPoint.IsNull &&
                    p2.IdRoutePlannerPoint.Value == p.IdRoutePlannerPoint.Value)
                {
                    TreeRoutePoints.SelectedNodes.Add(n);
                    ++selNodesCount;
                }
            }

        }
        #endregion
        #region Даты и списки

        /// <summary>
        /// Выбор даты
        /// </summary>
        private void OnDateChanged(object sender, EventArgs e)
        {
            // The shown route content is cleared first, so it never lingers from the previous day.
            ClearContent();
            // Covers 86399 seconds (24 hours minus one) from the picker's value, converted to UTC;
            // for a picker at midnight that is midnight to 23:59:59 of the same local day.
            PlanRouteList.RefreshList(DtDate.Value.ToUniversalTime(), DtDate.Value.AddSeconds(86399).ToUniversalTime(), -1);
        }

        /// <summary>
        /// Выбор маршрута
        /// </summary>
        private void OnSelectedRouteChanged(object sender, SelectionEventArgs e)
        {
            // Content is cleared before the check, so an empty or multiple selection leaves the
            // panels empty; a route is shown only when exactly one is selected.
            ClearContent();
            if (e.NewSelectedIndicies.Length != 1)
                return;

            // If the item's Tag is not a BasePlanRoute, null is passed on to SetContent.
            BasePlanRoute pr = PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
            SetContent(pr);
        }

        private void OnFormKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+N opens the quick-add dialog as if its button had been clicked.
            if (e.Control && e.KeyCode==Keys.N)
            {
                OnBtnAddFastClick(null, null);
            }
        }
        #endregion
        #region Операции с маршрутами


        /// <summary>
        /// добавление нового маршрута
        /// </summary>
        private void OnBtnAddFastClick(object sender, EventArgs e)
        {
            // A new route goes on the picked day, but when that day is today or earlier it moves
            // to tomorrow; for example, a picker on today gives a route for the next day.
            DateTime date;
            date = DtDate.Value;
            if (date <= DateTime.Today)
                date = DateTime.Today.AddDays(1);

            CommonComp.FAddOneVehicle f = new CommonComp.FAddOneVehicle();
            if (f.ShowDialog() == DialogResult.OK)
            {
                BasePlanRoute pr = CreateNewRoute(f.IdMO, date);
                // The route counts as created only when it came back with a non-null, positive id.
                if (pr != null && !pr.IdRoutePlanner.IsNull && pr.IdRoutePlanner.Value > 0)
                {
                    // When the route's day differs from the picker, the picker is moved to it;
                    // otherwise the list is refreshed directly. Either way the new route is then
                    // selected by its id.
                    if (date != DtDate.Value)
                        DtDate.Value = date;
                    else
                        RefreshPlanRouteList();

                    PlanRouteList.SelectedRoute = pr.IdRoutePlanner.Value;
                }
            }
        }

        /// <summary>
        /// добавление нового маршрута
        /// </summary>
        private void OnBtnAddClick(object sender, EventArgs e)
        {
            FWizRoutePlan f = new FWizRoutePlan();
            if (f.ShowDialog() == DialogResult.OK)
            {
                DateTime d;

                // StartTime is turned into local time before its date is taken, matching how
                // OnDateChanged turns the local day into UTC.
                d = f.PlanRoute.StartTime.Value.ToLocalTime();
                d = d.Date;
                if (d != DtDate.Value)
                    DtDate.Value = d;
                else
                    RefreshPlanRouteList();

                PlanRouteList.SelectedRoute = f.PlanRoute.IdRoutePlanner.Value;
            }
        }

        /// <summary>
        /// изменение маршрута
        /// </summary>
        private void OnBtnModClick(object sender, EventArgs e)
        {
            BasePlanRoute pr;

            // Null when no route is selected, which is reported as an error.
            pr = PlanRouteList.SelectedBasePlanRoute;

            if (pr == null)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.ChoiceRoutePlan"],
                                    LangTools.LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return;
            }

            // Starts false, so a route without a schedule id is never editable; otherwise the
            // result of CheckNoEditable is inverted.
            bool editable = false;
            if (!pr.IdRoutePlannersSchedule.IsNull)
            {
                editable = !BasePlanRoute.CheckNoEditable(pr.IdRoutePlannersSchedule.Value);
            }

            if (!editable)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.NoEditRoutePlan"],
                                    LangTools.LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return;
            }

            // Opens the editor on its time tab for the route and its schedule. After OK the list
            // is reloaded and the same route selected again.
            FEditRoutePlan f = new FEditRoutePlan()
            {
                IDRP = pr.IdRoutePlanner.Value,
                IDRPSchedule = pr.IdRoutePlannersSchedule.Value,
                EditPage = FEditRoutePlan.EPageEditRoutePlan.TabTime
            };
            if (f.ShowDialog() == DialogResult.OK)
            {
                RefreshPlanRouteList();
                PlanRouteList.SelectedRoute = pr.IdRoutePlanner.Value;
            }
        }

        /// <summary>
        /// Удаление маршрута
        /// </summary>
        private void OnBtnDelClick(object sender, EventArgs e)
        {
            BasePlanRoute pr;

            pr = PlanRouteList.SelectedBasePlanRoute;

            if (pr == null)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.ChoiceRoutePlan"],
                                    LangTools.LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return;
            }

            // Uses the same rule as editing: no schedule id, or a schedule that CheckNoEditable
            // flags, blocks deletion, with its own message.
            bool editable = false;
            if (!pr.IdRoutePlannersSchedule.IsNull)
            {
                editable = !BasePlanRoute.CheckNoEditable(pr.IdRoutePlannersSchedule.Value);
            }

            if (!editable)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.NoDeleteStartedRoutePlan"],
                                    LangTools.LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return;
            }

            // Asks for confirmation naming the route; any answer other than OK leaves the route in
            // place.
            if (TorlafenMessageBox.Show(string.Format(LangTools.LC.Localizer["RoutePlan.ConfirmDelRoutePlan"], PlanRouteList.SelectedRouteName),
                                    LangTools.LC.Localizer["Messages.Confirmation"],
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIconA.Question) != DialogResult.OK)
                return;

            // Deletes by the selected route's id. Only when that succeeds are the content cleared
            // and the route list and order reloaded.
            if (BasePlanRoute.DelPlanRoute(PlanRouteList.SelectedRoute))
            {
                ClearContent();
                RefreshPlanRouteList();
                RefreshOrder();
            }
        }

        /// <summary>
        /// Показать справку
        /// </summary>
        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FPrivibexRoutePlanning");
        }	

        /// <summary>
        /// Открытие формы с настройкой перемещений по маршрутным листам
        /// </summary>
        private void OnBtnConfigClick(object sender, EventArgs e)
        {
            // When the program arguments contain a "hideconfig" entry, the configuration button
            // does nothing.
            if (AGS.Args["hideconfig"] != null)
                return;

            FormConfig f = new FormConfig();
            f.SetContent();
            f.SelectTab("RoutePlannerCfgCanv");
            // Any result other than Cancel counts as accepted. Then a program message with this
            // form's id and sync code 0 goes to FormMessage subscribers, if any, and a
            // config-changed refresh is raised.
            if (f.ShowDialog() != DialogResult.Cancel)
            {
                uint syncCode = 0;
                if (base.FormMessage != null)
                    base.FormMessage(this, new FormMessageArgs(0, EFormMessageType.ProgramMessage, Info.IdForm, syncCode, 0));
                AGS.RiseRefreshEvent(ERefreshReason.ConfigChanged, null);
            }
        }

        #endregion

        #region Работа с зонами, объектами базовыми маршрутами

        /// <summary>
        /// Открытие формы просмотра клиентских зон
        /// </summary>
        private void OnBtnGoToAreasClick(object sender, EventArgs e)
        {
            // Takes the area from the selected tree node first and falls back to the selected
            // document's area. It may still be null when passed to GoToClientAreasCardFile.
            BaseArea area = GetAreaFromTree();
            if (area == null)
                area = GetAreaFromDoc();

            GoToClientAreasCardFile(area);
        }

        #endregion
    }
}
