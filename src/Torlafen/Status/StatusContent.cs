/*
 * Shows the live vehicle status list as a dockable window: a table with one row per monitored
 * object, filled from the shared status engine and linked to companion map, parameter, dashboard,
 * route and tachograph panes. A 500 ms timer rebuilds the filtered, sorted object list and
 * rewrites the table rows under the status lock. A one-second timer advances tachograph times
 * locally between server updates. Selecting a row pushes the object ID to the companion panes. A
 * context menu, double-click and Ctrl+digit shortcuts open other forms for the selection or run
 * local actions such as copying coordinates or sending an SMS. InitContent must run after
 * construction to build the menu and start the timers.
 */
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.ResData;
using Torlafen.Status.Properties;
using Torlafen.Utils;
using BradeZaWebApi.Application.Shared.Vehicles;
using BradeZaWebApi.Presentation.Http.Vehicles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Log;
using WeifenLuo.WinFormsUI.Docking;
using WebApiLibrary.Common;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;
using ETollStatus = Torlafen.DataTypes.ETollStatus;

namespace Torlafen.Status
{
    /// <summary>
    /// Zawartość okna "Stan"
    /// </summary>
    public class StatusContent : DockContent, ILocalizable, IFormInitialize
    {
        #region Private

        /// <summary>
        /// Container that owns the context menu and both timers, so disposing it in Dispose
        /// releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Network type string compared with each object's NetworkType. A match paints the network
        /// type cell red, and it is the only case in which the roaming risk lookup is made.
        /// </summary>
        private const string OutdatedNetworkType = "2G";
        private ToolStripItem mDefaultMenuItem; // nie moge dostac sie bezposrednio do zadnego z tych elementow
        private ToolStripItem mRoutesItem;      // dlatego robie taki myk (dzieki temu np. podczas logowania są dostepne
        private ToolStripItem mAnalyzeItem;     // te elementy)
        private ToolStripItem mFCardMObjectsItem;
        private ToolStripItem mFListDevicesItem;
        private ToolStripItem mFCardCarsItem;
        private ToolStripItem mFSyncCounterItem;
        /// <summary>
        /// Hosting plugin form. It is the owner of every dialog opened here and the receiver of
        /// FormMessage commands, and its IsActive flag decides whether a refresh tick rebuilds the
        /// table.
        /// </summary>
        private CFBaseForm mParentForm;
        /// <summary>
        /// Column and row models bound to BrwsTable in InitializeComponent. RefreshTable writes
        /// cells by position, so the column order built by AddColumns must match the cell indices
        /// used there.
        /// </summary>
        private XPTable.Models.ColumnModel TableColumns;
        private XPTable.Models.TableModel TableRows;
        private XPTable.Models.Table BrwsTable;
        /// <summary>
        /// Companion panes assigned from outside through the internal setters;
        /// SetStatusTabsCarSelection writes the selected object ID into each of them.
        /// </summary>
        private ObjectParams mParamsForm;
        private StatusMiniMap mMiniMap;
        private StatusDashboard mDashboardForm;
        private StatusRoutePlan mRoutePlanForm;
        private StatusTacho mTachoForm;
        /// <summary>
        /// One menu shared by all rows. Each item carries a FormInfo in its Tag to open a form, an
        /// int code to run a local action, or nothing for a submenu header.
        /// </summary>
        protected System.Windows.Forms.ContextMenuStrip ContextPopMenu;
        /// <summary>
        /// Ticks every 500 ms once InitContent starts it; each tick decides whether the object list
        /// and table must be rebuilt.
        /// </summary>
        private System.Windows.Forms.Timer RefreshTimer;
        /// <summary>
        /// Working copy of the objects to display. It is rebuilt from the status engine on each
        /// refresh, sorted, then copied into the table rows in the same order.
        /// </summary>
        private List<MOInfo> MOSortedList;
        /// <summary>
        /// Together with SortOrd this holds the column clicked last and its direction;
        /// BrwsTable_BeginSort updates both and SortMOList applies them.
        /// </summary>
        private int SortColumnNr;
        private SortOrder SortOrd;
        /// <summary>
        /// Time of the last real rebuild. InitContent resets it to MinValue, so the first tick
        /// already counts as overdue for the one-minute forced refresh.
        /// </summary>
        private DateTime LastRefreshTime;
        /// <summary>
        /// Default style for text and object cells: word wrap with 2 pixel padding on every side.
        /// </summary>
        private XPTable.Models.CellStyle CellStyle1 = new XPTable.Models.CellStyle();
        /// <summary>
        /// Styles for the network type column: red for the outdated type, blue for any other value.
        /// They are assigned both when rows are created and when rows are reused.
        /// </summary>
        private XPTable.Models.CellStyle NetworkType2gStyle = new XPTable.Models.CellStyle();
        private XPTable.Models.CellStyle NetworkTypeNon2gStyle = new XPTable.Models.CellStyle();

        /// <summary>
        /// Connection status icons in 32 and 16 pixel sizes. GetStatusImage picks the set by
        /// mDoubleWidth and falls back to the blank bitmaps for unknown states.
        /// </summary>
        private Image Linkok32 = Status.Properties.Resources.linkok32;
        private Image Linkworse32 = Status.Properties.Resources.linkworse32;
        private Image Linkbad32 = Status.Properties.Resources.linkbad32;
        private Image ImgEmpty32 = new System.Drawing.Bitmap(32, 32);
        private Image Linkok16 = Status.Properties.Resources.linkok16;
        private Image Linkworse16 = Status.Properties.Resources.linkworse16;
        private Image Linkbad16 = Status.Properties.Resources.linkbad16;
        private Image ImgEmpty12 = new System.Drawing.Bitmap(12, 12);
        /// <summary>
        /// Tachograph state icons chosen by GetTachoStatusImage from the work state of the first
        /// slot.
        /// </summary>
        private Image tachoDrive = Torlafen.ResData.Properties.Resources.tacho1;
        private Image tachoWork = Torlafen.ResData.Properties.Resources.tacho2;
        private Image tachoRest = Torlafen.ResData.Properties.Resources.tacho3;
        private Image tachoReady = Torlafen.ResData.Properties.Resources.tachoReady;
        /// <summary>
        /// Icons for the four SentGeo states, chosen by GetSentgeoStatusImage.
        /// </summary>
        private Image SentgeoStatusWaiting = Torlafen.ResData.Properties.Resources.SentgeoStatus_wait16;
        private Image SentgeoStatusActive = Torlafen.ResData.Properties.Resources.SentgeoStatus_green16;
        private Image SentgeoStatusInactive = Torlafen.ResData.Properties.Resources.SentgeoStatus_grey16;
        private Image SentgeoStatusError = Torlafen.ResData.Properties.Resources.SentgeoStatus_red16;

        /// <summary>
        /// E-toll state icons chosen by GetEtollStatusImage for column 2.
        /// </summary>
        private Image etollImageActive = Torlafen.Status.Properties.Resources.etollActive;
        private Image etollImageDisabled = Torlafen.Status.Properties.Resources.etollDisabled;
        private Image etollImageNoData = Torlafen.Status.Properties.Resources.etollNoData;
        private Image etollImageNotRegistered = Torlafen.Status.Properties.Resources.etollNotRegistered;
        private Image etollDelayed = Torlafen.Status.Properties.Resources.etollDelayed;
        /// <summary>
        /// Ignition icons. The 32 pixel pair is used when mDoubleWidth is set, the 16 pixel pair
        /// otherwise.
        /// </summary>
        private Image IgnitionOn = Torlafen.Status.Properties.Resources.IgnitionOn;
        private Image Parking32 = Torlafen.Status.Properties.Resources.Parking32;
        private Image Ignitionon16 = Torlafen.Status.Properties.Resources.ignitionon16;
        private Image Parking16 = Torlafen.Status.Properties.Resources.Parking16;
        /// <summary>
        /// Search text set through FilterText; filtering applies only once it has two or more
        /// characters.
        /// </summary>
        private string mFilterText = "";
        /// <summary>
        /// True while an SMS dialog from this window is open, so an incoming reply does not open a
        /// second dialog over it.
        /// </summary>
        private bool mUserSMSVisible = false;
        /// <summary>
        /// When set, the description column and the filter use the driver instead of the reference
        /// name, and the secondary text is shown in navy instead of brown.
        /// </summary>
        private bool mViewDrivers;
        /// <summary>
        /// When set, the device serial number is appended in brackets to the description and is
        /// also matched by the filter.
        /// </summary>
        private bool mViewSN;
        /// <summary>
        /// Chooses the 32 pixel status and ignition icons instead of the small ones.
        /// </summary>
        private bool mDoubleWidth;
        private StatusMapDS MapDataSource = null;
        /// <summary>
        /// Ticks every second. It is started only when the tachograph status is visible at
        /// InitContent, and it advances first-slot tachograph times locally.
        /// </summary>
        private System.Windows.Forms.Timer TachoTimer;

        /// <summary>
        /// Static, so every StatusContent instance shares it. Any code can set it to force a
        /// rebuild on the next refresh tick, and RefreshTimer_Tick clears it after rebuilding.
        /// </summary>
        public static bool WindowNeedRefresh;

        #endregion

        #region Public interface

        /// <summary>
        /// Konstruktor standardowy
        /// </summary>
        /// <param name="pform"></param>
        public StatusContent(CFBaseForm pform)
        {
            // The parent must be assigned before AddColumns, which reads its form ID through
            // IFormPlugin.
            mParentForm = pform;
            InitializeComponent();

            // Read before any row is built, because every description is formatted from this
            // setting.
            mViewDrivers = AGS.Config.GetValue("/Main/ShowDriver", false);

            CellStyle1.WordWrap = true;
            CellStyle1.Padding = new CellPadding(2, 2, 2, 2);
            
            NetworkType2gStyle.Padding = new CellPadding(2, 2, 2, 2);
            NetworkType2gStyle.ForeColor = Color.Red;

            NetworkTypeNon2gStyle.Padding = new CellPadding(2, 2, 2, 2);
            NetworkTypeNon2gStyle.ForeColor = Color.Blue;

            // The default for showing serial numbers comes from the license base name and module
            // list. The configuration value at /Status/ShowDevSNNum overrides that default.
            string basename = AGS.LicenseKey.BaseName;
            string modules = AGS.LicenseKey.GetString("/Data/Modules");
            bool showSN = basename == "Torlafen_AllBases" || modules.IndexOf("Service") > 0;

            mViewSN = AGS.Config.GetValue("/Status/ShowDevSNNum", showSN);
            mDoubleWidth = false;
            Icon = Status.Properties.Resources.StatusTabIco;

            MOSortedList = new List<MOInfo>();
            SortColumnNr = -1; // -1: bez sortowania
            SortOrd = SortOrder.Ascending;
            TableColumns.HeaderHeight = 32;
            TableRows.RowHeight = 28;
            Localize();

            // Without a localizer the constructor stops here, leaving the table with no columns
            // and the default header renderer.
            if (LC.Localizer == null)
                return;

            BrwsTable.HeaderRenderer = new TachoHeaderRenderer();

            // Columns must exist before the first refresh, because RefreshTable addresses row
            // cells by index up to 24.
            AddColumns();
        }

        /// <summary>
        /// Zwykły desctruktor
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Both timers are stopped first, whether or not disposing is true.
            RefreshTimer.Stop();
            TachoTimer.Stop();
            if (disposing && components != null)
                components.Dispose();
  
            base.Dispose(disposing);
        }

        /// <summary>
        /// Okno rodzica
        /// </summary>
        [Browsable(false)]
        public DockContent ParentDock
        {
            get { return mParentForm; }
            // The setter casts back to CFBaseForm, so only a CFBaseForm can be stored as parent.
            private set { mParentForm = (CFBaseForm)value; }
        }

        /// <summary>
        /// Okno parametrów
        /// </summary>
        [Browsable(false)]
        public ObjectParams ParamsForm
        {
            get { return mParamsForm; }
            internal set { mParamsForm = value; }
        }

        /// <summary>
        /// Okno mapy
        /// </summary>
        [Browsable(false)]
        public StatusMiniMap MiniMap
        {
            get { return mMiniMap; }
            internal set { mMiniMap = value; }
        }

        /// <summary>
        /// Okno wyznaczania tras
        /// </summary>
        [Browsable(false)]
        public StatusRoutePlan RoutePlan
        {
            get { return mRoutePlanForm; }
            internal set { mRoutePlanForm = value; }
        }

        /// <summary>
        /// Okno z podglądem
        /// </summary>
        [Browsable(false)]
        public StatusDashboard DashboardForm
        {
            get { return mDashboardForm; }
            internal set { mDashboardForm = value; }
        }

        /// <summary>
        /// Okno z danymi tachografu
        /// </summary>
        [Browsable(false)]
        public StatusTacho TachoForm
        {
            get { return mTachoForm; }
            internal set { mTachoForm = value; }
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds the table bound to its column and row models, the context menu and the two
        /// timers, and wires their handlers. It also sets single-click editing, full-row selection
        /// and tooltips that show after 100 ms and hide after 8 s.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BrwsTable = new XPTable.Models.Table();
            this.TableColumns = new XPTable.Models.ColumnModel();
            this.TableRows = new XPTable.Models.TableModel();
            this.ContextPopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.TachoTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.ColumnModel = this.TableColumns;
            this.BrwsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BrwsTable.EditStartAction = XPTable.Editors.EditStartAction.SingleClick;
            this.BrwsTable.EnableToolTips = true;
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.Location = new System.Drawing.Point(0, 0);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(781, 569);
            this.BrwsTable.TabIndex = 1;
            this.BrwsTable.TableModel = this.TableRows;
            this.BrwsTable.Text = "table1";
            this.BrwsTable.ToolTipAutoPopDelay = 8000;
            this.BrwsTable.ToolTipInitialDelay = 100;
            this.BrwsTable.UnfocusedSelectionBackColor = this.BrwsTable.SelectionBackColor;
            this.BrwsTable.UnfocusedSelectionForeColor = this.BrwsTable.SelectionForeColor;
            this.BrwsTable.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.BrwsTable_CellMouseDown);
            this.BrwsTable.CellMouseMove += new XPTable.Events.CellMouseEventHandler(this.BrwsTable_CellMouseMove);
            this.BrwsTable.ColumnPropertyChanged += new XPTable.Events.ColumnEventHandler(this.BrwsTable_ColumnPropertyChanged);
            this.BrwsTable.BeginSort += new XPTable.Events.ColumnEventHandler(this.BrwsTable_BeginSort);
            this.BrwsTable.EndSort += new XPTable.Events.ColumnEventHandler(this.BrwsTable_EndSort);
            this.BrwsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.BrwsTable_SelectionChanged);
            // 
            // TableRows
            // 
            this.TableRows.RowHeight = 28;
            // 
            // ContextPopMenu
            // 
            this.ContextPopMenu.Name = "ContextMenu";
            this.ContextPopMenu.Size = new System.Drawing.Size(61, 4);
            this.ContextPopMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 500;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // TachoTimer
            // 
            this.TachoTimer.Interval = 1000;
            this.TachoTimer.Tick += new System.EventHandler(TachoTimer_Tick);
            // 
            // StatusContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 569);
            this.Controls.Add(this.BrwsTable);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "StatusContent";
            this.Text = "StatusContent";
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Empty hook called from the constructor; derived classes can override it to translate
        /// captions.
        /// </summary>
        public virtual void Localize()
        {
        }

        /// <summary>
        /// Start elementów zawartości okna
        /// </summary>
        public virtual bool InitContent()
        {
            // The routes form is requested as default. If it exists it becomes mDefaultMenuItem,
            // drawn in bold and opened on double-click. The analysis form is added as a regular
            // item.
            mRoutesItem = AddItemMenu("RSLOT_PO", true);
            mAnalyzeItem = AddItemMenu("ASP_PO", false);
            ToolStripMenuItem MyRepMenu = AddItemMenu("Moje raporty", Torlafen.ResData.Properties.Resources.Star16);
            // With no personal reports, the submenu only shows a warning when clicked. Otherwise
            // each report in AllReports whose unique name is in MyReports gets an entry, in
            // AllReports order.
            if (AGS.Reports.MyReports.Count == 0)
                MyRepMenu.Click += new EventHandler(item_ClickEmpty);
            else
                foreach (FormInfo info in AGS.Reports.AllReports.Values)
                {
                    if (AGS.Reports.MyReports.Contains(info.UniqName))
                    {
                        AddItemMenu(MyRepMenu, info.UniqName, false, true);
                    }
                }

            // Counts the card forms the user may open. The folder submenu is created only when at
            // least one is accessible, so no empty submenu appears.
            int cardFolderCounter = 0;
            cardFolderCounter += AccesToForm("FCardMObjects");
            cardFolderCounter += AccesToForm("FListDevices");
            cardFolderCounter += AccesToForm("FCardCars");
            cardFolderCounter += AccesToForm("FSyncCounter");
            cardFolderCounter += AccesToForm("FVehicleFleet");

            if (cardFolderCounter > 0)
            {
                ToolStripMenuItem cardFolderItem = AddItemMenu("Kartoteki", Torlafen.ResData.Properties.Resources.CardFolder16);

                if (AccesToForm("FCardMObjects") > 0)
                {
                    // These items are kept in fields so the Ctrl+3 to Ctrl+6 shortcuts can reach
                    // them; the fleet form gets no field and no shortcut.
                    mFCardMObjectsItem = AddItemMenu(cardFolderItem, "FCardMObjects", false, false);
                }

                if (AccesToForm("FListDevices") > 0)
                {
                    mFListDevicesItem = AddItemMenu(cardFolderItem, "FListDevices", false, false);
                }

                if (AccesToForm("FCardCars") > 0)
                {
                    mFCardCarsItem = AddItemMenu(cardFolderItem, "FCardCars", false, false);
                }

                if (AccesToForm("FSyncCounter") > 0)
                {
                    mFSyncCounterItem = AddItemMenu(cardFolderItem, "FSyncCounter", false, false);
                }

                if (AccesToForm("FVehicleFleet") > 0)
                {
                    AddItemMenu(cardFolderItem, "FVehicleFleet", false, false);
                }
            }

            // Local actions carry int codes in their Tag: 4 external map, 100 copy RFID, 150 SMS,
            // 151 notice and 153 copy coordinates. StatusItem_Click dispatches on these same
            // numbers.
            AddItemMenu(4, LC.Localizer["StatusMod.ShowOnExtMap"], Torlafen.ResData.Properties.Resources.GoToMap16, false);
            AddItemMenu(100, LC.Localizer["StatusMod.CopyRFID"], Torlafen.CommonComp.Properties.Resources.RFID16, false);
            AddItemMenu(150, LC.Localizer["StatusMod.SendSMS"], Torlafen.ResData.Properties.Resources.SMS16, false);
            AddItemMenu(151, LC.Localizer["StatusMod.AddNotice"], Torlafen.ResData.Properties.Resources.HintEOnOff16, false);
            AddItemMenu(153, LC.Localizer["StatusMod.CopyLocation"], ResData.Properties.Resources.MapAreas16, false);
            BrwsTable.ContextMenuStrip = ContextPopMenu;
            BrwsTable.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(CellDoubleClick);
            BrwsTable.CellKeyDown += new CellKeyEventHandler(CellKeyDown);

            // Forces an immediate rebuild: the flag is set and the last refresh time reset. The
            // tick handler is then called directly, so the table fills at once instead of after
            // the first 500 ms.
            WindowNeedRefresh = true;
            LastRefreshTime = DateTime.MinValue;
            RefreshTimer.Start();
            RefreshTimer_Tick(this, EventArgs.Empty);


            // Tachograph times advance only if the tachograph status is visible at this point.
            if(AGS.TachoStatusIsVisible)
                TachoTimer.Start();
                

            return true;
        }

        /// <summary>
        /// Ctrl+1 to Ctrl+6 open routes, analysis and the four stored card forms through their menu
        /// items. A shortcut does nothing when its item was not created because the form is missing
        /// or not accessible.
        /// </summary>
        private void CellKeyDown(object sender, CellKeyEventArgs e)
        {
            if(e.Control)
                switch (e.KeyCode)
                {
                    case Keys.D1:
                        ShowForm(mRoutesItem);
                        break;
                    case Keys.D2:
                        ShowForm(mAnalyzeItem);
                        break;
                    case Keys.D3:
                        ShowForm(mFCardMObjectsItem);
                        break;
                    case Keys.D4:
                        ShowForm(mFListDevicesItem);
                        break;
                    case Keys.D5:
                        ShowForm(mFCardCarsItem);
                        break;
                    case Keys.D6:
                        ShowForm(mFSyncCounterItem);
                        break;
                }
        }

        /// <summary>
        /// Opens the form stored in a menu item's Tag for the current selection. It does nothing
        /// for a missing item, an item without FormInfo, or a form the user cannot access.
        /// </summary>
        private void ShowForm(ToolStripItem item)
        {
            if (item == null)
                return;

            FormInfo info = (FormInfo)item.Tag;

            if (info == null)
                return;

            if (AGS.Glob.User.HasAccessToForm(info))
            {
                OpenForm((FormInfo)item.Tag);
            }
        }

        /// <summary>
        /// Returns 1 or 0 so the results can be summed; for example, access to two of the five card
        /// forms gives a counter of 2. A form that does not exist counts as 0.
        /// </summary>
        private int AccesToForm(string formName)
        {
            FormInfo info = AGS.GetFormByName(formName);

            if (info == null)
                return 0;

            if (AGS.Glob.User.HasAccessToForm(info))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Attached only when there are no personal reports, so clicking the submenu explains why
        /// it is empty instead of doing nothing.
        /// </summary>
        private void item_ClickEmpty(object sender, EventArgs e)
        {
            TorlafenMessageBox.Show(LC.Localizer["StatusMod.MyRepsEmpty"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        }

        /// <summary>
        /// Shows the fuel, RFID and rotation columns only if at least one non-archived parameter of
        /// that type exists. Without a parameter cache, the settings are left as they were.
        /// </summary>
        private static void DetermineColumnsVisibility(ColumnsVisibilitySettings settings)
        {
            ParametersCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameters) as ParametersCache;
            if (cache == null)
                return;

            IEnumerable<ParameterObj> activeParams = cache.Items.Where(p => !p.IsArchived);

            settings.IsFuelColumnVisible = activeParams.Any(p => p.ParamType == ParamTypes.Fuel);
            settings.IsRFIDColumnVisible = activeParams.Any(p => p.ParamType == ParamTypes.RFID);
            settings.IsRotationColumnVisible = activeParams.Any(p => p.ParamType == ParamTypes.Rotation);
        }

        /// <summary>
        /// Column layout is delegated to StatusContentTableManager, keyed by this form's ID.
        /// BrwsTable_ColumnPropertyChanged later saves width and visibility under the same ID.
        /// </summary>
        private void AddColumns()
        {
            StatusContentTableSettings settings = new StatusContentTableSettings
            {
                IdForm = ((IFormPlugin)mParentForm).Info.IdForm,
                ColumnModel = TableColumns
            };

            DetermineColumnsVisibility(settings.Visibility);
            new StatusContentTableManager(settings).CreateColumns();
        }

        private void BrwsTable_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Placeholder inserted into the paragraph tag of the description markup; it is empty
            // here, so the tag is a plain paragraph.
            string wraphtmp = "";
            // When exactly one row was selected before, its description and location are redrawn
            // in the unselected style, with brown or navy secondary text and the normal location
            // markup.
            if (e.OldSelectedIndicies.Length == 1)
            {
                Row row = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                MOInfo oldMoi = e.TableModel.Rows[e.OldSelectedIndicies[0]].Tag as MOInfo;

                string foreColor = "brown";
                string whole = mViewSN ? string.Format("{0} [{1}]", oldMoi.RefName, oldMoi.DeviceSN) : oldMoi.RefName;

                if (mViewDrivers == true)
                {
                    whole = mViewSN ? string.Format("{0} [{1}]", oldMoi.Driver, oldMoi.DeviceSN) : oldMoi.Driver;
                    foreColor = "navy";
                }

                row.Cells[4].Text = string.Format("<p{3}><font size='8'><b>{0}</b> <font color='{2}'> {1}</font></font></p>", GMarkupLabel.Normalize(oldMoi.Name), GMarkupLabel.Normalize(whole), foreColor, wraphtmp);
                row.Cells[7].Text = oldMoi.LocationHtml;
            }

            // An empty new selection clears the vehicle in every companion pane.
            if (e.NewSelectedIndicies.Length == 0)
            {
                SetStatusTabsCarSelection(null);
                return;
            }

            // A row without an MOInfo also clears the panes; only a row holding an object is
            // redrawn in the selected style.
            MOInfo moInfo = e.TableModel.Rows[e.NewSelectedIndicies[0]].Tag as MOInfo;
            if (moInfo == null)
            {
                SetStatusTabsCarSelection(null);
            }
            else
            {
                SetStatusTabsCarSelection(moInfo);

                string whole2 = mViewSN ? string.Format("{0} [{1}]", moInfo.RefName, moInfo.DeviceSN) : moInfo.RefName;

                if (mViewDrivers == true)
                {
                    whole2 = mViewSN ? string.Format("{0} [{1}]", moInfo.Driver, moInfo.DeviceSN) : moInfo.Driver;
                }

                // Builds an HTML hex colour from the system highlight text colour, so white gives
                // #FFFFFF. The description then stays readable on the selection background.
                string forecolor = String.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);

                Row newRow = e.TableModel.Rows[e.NewSelectedIndicies[0]];
                newRow.Cells[4].Text = string.Format("<p{3}><font color='{2}' size='8'><b>{0}</b> {1}</font></p>", GMarkupLabel.Normalize(moInfo.Name), GMarkupLabel.Normalize(whole2), forecolor, wraphtmp);
                newRow.Cells[7].Text = moInfo.SelectedLocationHtml;
            }

            // Activates this window after the panes have been updated.
            Activate();
        }

        /// <summary>
        /// Double-click on a row holding an object opens the default form, which is normally
        /// routes; rows without a Tag are ignored.
        /// </summary>
        private void CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            if (e.Cell.Row.Tag == null)
                return;

            ShowForm(mDefaultMenuItem);
        }

        private void BrwsTable_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            // On right-click, a row that is already selected keeps the current, possibly
            // multi-row, selection for the context menu. An unselected row is selected first, so
            // the menu acts on the row under the cursor.
            if (e.Button == MouseButtons.Right)
            {
                foreach (Row selRow in BrwsTable.TableModel.Selections.SelectedItems)
                {
                    if (selRow.Index == e.Row)
                        return;
                }

                BrwsTable.TableModel.Selections.SelectCell(e.Row, e.Column);
            }
        }

        /// <summary>
        /// Hovering focuses the table, so keyboard input such as the Ctrl shortcuts reaches it
        /// without a prior click.
        /// </summary>
        private void BrwsTable_CellMouseMove(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            if (!BrwsTable.Focused)
                BrwsTable.Focus();
        }

        /// <summary>
        /// Sets the direction before the table sorts: a new column starts ascending, and repeated
        /// clicks on the same column alternate. Clicking column 9 three times gives ascending,
        /// descending, ascending; then clicking column 5 gives ascending again.
        /// </summary>
        private void BrwsTable_BeginSort(object sender, ColumnEventArgs e)
        {
            if (SortColumnNr != e.Index)
                SortOrd = SortOrder.Ascending;
            else if (SortOrd == SortOrder.Ascending)
                SortOrd = SortOrder.Descending;
            else
                SortOrd = SortOrder.Ascending;

            SortColumnNr = e.Index;
        }

        /// <summary>
        /// The table's own row order is replaced by sorting the object list and rewriting the rows,
        /// under the same lock the refresh timer uses.
        /// </summary>
        private void BrwsTable_EndSort(object sender, ColumnEventArgs e)
        {
            lock (StatusWorker.StatusLocker)
            {
                SortMOList();
                RefreshTable();
            }
        }

        private void BrwsTable_ColumnPropertyChanged(object sender, XPTable.Events.ColumnEventArgs e)
        {
            // Only width and visibility changes are saved, by column index, for this form's ID;
            // other column changes are not stored.
            if (e.EventType == ColumnEventType.WidthChanged ||
                e.EventType == ColumnEventType.VisibleChanged)
            {
                AGS.TableColSettings.ChangeColumnProperties(((IFormPlugin)mParentForm).Info.IdForm,
                    e.Index, e.Column.Visible, e.Column.Width);
            }
        }

        /// <summary>
        /// Shorthand for the overload below with the report flag set.
        /// </summary>
        public ToolStripItem AddItemMenu(string form, bool isDefault)
        {
            return AddItemMenu(form, isDefault, true);
        }

        /// <summary>
        /// Adds a top-level item for a named form, tagged with its FormInfo, and returns null when
        /// no such form exists. Only the first item requested as default becomes bold and the
        /// default; later default requests get the regular font.
        /// </summary>
        public ToolStripItem AddItemMenu(string form, bool isDefault, bool isReportForm)
        {
            FormInfo info = AGS.GetFormByName(form);
            if (info == null)
                return null;

            ToolStripItem item = ContextPopMenu.Items.Add(info.MenuItemName, info.Image);
            item.Name = info.UniqName;
            item.Tag = info;
            item.Click += new EventHandler(StatusItem_Click);

            if (isDefault && mDefaultMenuItem == null)
            {
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                mDefaultMenuItem = item;
            }
            else
            {
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            }


            return item;
        }

        /// <summary>
        /// Adds a top-level local action whose Tag is the int code dispatched by StatusItem_Click.
        /// The text is also used as the item name, and the same first-default-wins rule applies.
        /// </summary>
        public void AddItemMenu(int id, string name, Image img, bool isDefault)
        {
            System.Windows.Forms.ToolStripItem item = img != null ? ContextPopMenu.Items.Add(name, img) : ContextPopMenu.Items.Add(name);
            item.Name = name;
            item.Tag = id;
            item.Click += new System.EventHandler(StatusItem_Click);

            if (isDefault && mDefaultMenuItem == null)
            {
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                mDefaultMenuItem = item;
            }
            else
            {
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            }
        }

        /// <summary>
        /// Creates a submenu header with no Tag and no click handler; ContextMenu_Opening skips it
        /// because its Tag is null.
        /// </summary>
        public ToolStripMenuItem AddItemMenu(string name, Image img)
        {
            ToolStripMenuItem newItem = new ToolStripMenuItem();
            newItem.Text = name;
            newItem.Image = img;
            newItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));

            ContextPopMenu.Items.Add(newItem);

            return newItem;
        }

        /// <summary>
        /// Adds a form item under a submenu. Unlike the top-level overloads, it sets no Name and
        /// never becomes the default item.
        /// </summary>
        public ToolStripItem AddItemMenu(ToolStripMenuItem parent, string form, bool isDefault, bool isReportForm)
        {
            FormInfo info = AGS.GetFormByName(form);
            if (info == null)
                return null;

            ToolStripMenuItem item = new ToolStripMenuItem(info.MenuItemName, info.Image);
            item.Tag = info;
            item.Click += new EventHandler(StatusItem_Click);
            item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            parent.DropDownItems.Add(item);

            return item;
        }

        /// <summary>
        /// Returns the object of the first selected row, or null when nothing is selected or the
        /// row has no MOInfo. Local actions therefore act on one object even when several rows are
        /// selected.
        /// </summary>
        private MOInfo GetSelectedMO()
        {
            Row[] rows = BrwsTable.TableModel.Selections.SelectedItems;
            if (rows.Length == 0)
                return null;

            return rows[0].Tag as MOInfo;
        }

        private void StartExternalMap() // 4
        {
            MOInfo moInfo = GetSelectedMO();
            if (moInfo == null)
                return;

            // A latitude or longitude above 360 is taken as no valid position, so no map is
            // opened.
            if (moInfo.Location == null || moInfo.Location.Location.Latitude > 360 || moInfo.Location.Location.Longitude > 360)
                return;

            // The en-US number format forces a dot as decimal separator, and f5 gives five
            // decimals, so 52.2297 becomes 52.22970 in any user culture. Parentheses in the name
            // become braces because the name itself is placed inside encoded parentheses in the
            // query.
            string address = string.Format(new CultureInfo("en-US", false).NumberFormat,
                "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl", moInfo.Location.Location.Latitude, moInfo.Location.Location.Longitude,
                moInfo.Name.Replace('(', '{').Replace(')', '}'));
            // UseShellExecute lets the system open the address with its default handler; any
            // failure to start it is ignored.
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(address);
            startInfo.UseShellExecute = true;
            try
            {
                System.Diagnostics.Process.Start(startInfo);
            }
            catch { }
        }

        private void CopyRFIDToClipboard() // 100
        {
            MOInfo moInfo = GetSelectedMO();
            if (moInfo == null || moInfo.RFIDValue == 0) // rfid będzie 0 jeśli nie ma danych
                return;

            // Copied as the plain decimal string of the value.
            Clipboard.SetText(moInfo.RFIDValue.ToString());
        }

        private void SendSMSToDriver() // 150
        {
            // Blocked for the demo accounts, which get a notice instead.
            if (ShowInfoInCaseOfDemoDatabase())
                return;

            MOInfo moInfo = GetSelectedMO();
            if (moInfo == null)
                return;

            // The flag stays set while the modal dialog is open, so OnUserSMSReply does not show a
            // reply dialog on top of it.
            mUserSMSVisible = true;
            FSMS fSMS = new FSMS();
            fSMS.InitContent(moInfo.ID, moInfo.RFIDValue);
            fSMS.ShowDialog(mParentForm);
            mUserSMSVisible = false;
        }

        /// <summary>
        /// True only for two fixed demo logins.
        /// </summary>
        private static bool IsDemoDatabase =>
            AGS.Glob.User.Login == "test_account_a" || AGS.Glob.User.Login == "test_account_b";

        /// <summary>
        /// Returns true after showing the locked-function message, so callers can simply return.
        /// </summary>
        private static bool ShowInfoInCaseOfDemoDatabase()
        {
            if(IsDemoDatabase)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.DemoFunctionLocked"], LC.Localizer["TorlafenClient.AppTitle"]);
                return true;
            }

            return false;
        }

        private void SetNotification() // 151
        {
            if (ShowInfoInCaseOfDemoDatabase())
                return;

            MOInfo moInfo = GetSelectedMO();
            if (moInfo == null)
                return;

            // Opens the notice dialog for the selected object's ID and name, modal to the parent
            // form.
            FNotice fNotice = new FNotice();
            fNotice.InitContent(moInfo.ID, moInfo.Name);
            fNotice.ShowDialog(mParentForm);
        }

        private void CopyVehicleCoordinatesToClipboard() // 153
        {
            if (ShowInfoInCaseOfDemoDatabase())
                return;

            MOInfo moInfo = GetSelectedMO();
            if (moInfo == null || moInfo.Location == null || moInfo.Location.Location == null)
                return;

            PositionPoint point = moInfo.Location.Location;
            // Latitude and longitude are separated by a space, with five decimals each, and
            // formatted in the current culture.
            Clipboard.SetText(string.Format("{0:F5} {1:F5}", point.Latitude, point.Longitude));
        }

        private void StatusItem_Click(object sender, EventArgs e)
        {
            // Dispatches on the Tag type: any non-int Tag is taken as a FormInfo and opens that
            // form, an int runs the matching local action, and an unknown code does nothing.
            object tag = ((ToolStripItem)sender).Tag;
            if (!(tag is int))
            {
                OpenForm((FormInfo)tag);
                return;
            }

            int code = (int)tag;
            switch (code)
            {
                case 4:
                    StartExternalMap();
                    break;

                case 100:
                    CopyRFIDToClipboard();
                    break;

                case 150:
                    SendSMSToDriver();
                    break;

                case 151:
                    SetNotification();
                    break;

                case 153:
                    CopyVehicleCoordinatesToClipboard();
                    break;
            }
        }

        private void OpenForm(CFBaseForm parent, uint parentFormId, FormInfo inf, Row[] selectedRows)
        {
            // Sends a CommandStart message to the parent carrying the sender's form ID and the
            // target's ID. Nothing happens without selected rows or when the parent has no
            // FormMessage handler, and a missing privilege shows an error instead.
            if (selectedRows == null || selectedRows.Length == 0)
                return;

            Row row = selectedRows[0];

            if (parent.FormMessage != null)
            {
                if (!AGS.Glob.User.HasAccessToForm(inf))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }

                // Tabular and chart forms get parameters for the object of the first selected row
                // only; every other form type gets parameters built from all selected rows.
                if (inf.FormType == EFormType.Tabular || inf.FormType == EFormType.Chart)
                    parent.FormMessage(this, new FormMessageArgs(0, EFormMessageType.CommandStart, (ushort)parentFormId, inf.IdForm,
                       StatusParametersHelper.GetParameters(inf.UniqName, row.Tag)));
                else
                    parent.FormMessage(this, new FormMessageArgs(0, EFormMessageType.CommandStart, (ushort)parentFormId, inf.IdForm,
                        StatusParametersHelper.GetParameters(inf.UniqName, selectedRows)));
            }
        }

        /// <summary>
        /// The table's current selection, read at the moment a form is opened.
        /// </summary>
        private XPTable.Models.Row[] SelectedRows => 
            BrwsTable == null ? throw new ArgumentNullException(nameof(BrwsTable)) : BrwsTable.TableModel.Selections.SelectedItems;

        private void OpenForm(FormInfo inf)
        {
            // The sender form ID comes from the containing ParentForm cast to IFormPlugin, while
            // the message goes to mParentForm.
            OpenForm(mParentForm, ((IFormPlugin) this.ParentForm).Info.IdForm, inf, SelectedRows);
        }

        private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu stays closed unless a row holding an object is selected; item states are
            // still updated below even when the opening is cancelled.
            e.Cancel = !OpenMenu();
            int selectedItemsCount = BrwsTable == null ? throw new ArgumentNullException(nameof(BrwsTable)) : BrwsTable.TableModel.Selections.SelectedItems.Length;

            // Local actions (int tags) and submenu headers (null tags) are left unchanged. Form
            // items are disabled without access, and tabular forms need exactly one selected row:
            // with three rows selected, only non-tabular forms stay enabled.
            foreach (ToolStripItem item in ContextPopMenu.Items)
            {
                if (item.Tag is int)
                    continue;

                FormInfo info = (FormInfo)item.Tag;

                if (info == null)
                    continue;

                if (!AGS.Glob.User.HasAccessToForm(info))
                {
                    item.Enabled = false;
                    continue;
                }

                item.Enabled = info.FormType != EFormType.Tabular 
                               || (info.FormType == EFormType.Tabular && selectedItemsCount == 1);
            }
        }

        /// <summary>
        /// True only when the menu has items, the table has rows, and the first selected row
        /// carries an object.
        /// </summary>
        private bool OpenMenu()
        {
            if (BrwsTable == null) throw new ArgumentNullException(nameof(BrwsTable));

            if ((ContextPopMenu.Items.Count <= 0) || (TableRows.Rows.Count <= 0) || (TableRows.Selections.SelectedItems.Length < 1)) return false;
            
            return TableRows.Selections.SelectedItems[0].Tag != null;
        }

        private void RefreshList()
        {
            // Rebuilds the object list from the vehicle IDs of every status group shown on the
            // table.
            RefreshMOSortedList(VehiclesToRefresh);
        }

        /// <summary>
        /// Union of vehicle IDs over the status groups marked for this table; a vehicle in two
        /// groups appears once in the set.
        /// </summary>
        private HashSet<int> VehiclesToRefresh =>
            SGP.StatusGroups.Values
                .Where(group => group.ShowOnTableStatusForm())
                .SelectMany(group => group.VehiclesId.Values)
                .ToHashSet();

        /// <summary>
        /// The group keyed -1, when shown on the table, lifts the ID restriction, so every object
        /// of the engine qualifies.
        /// </summary>
        private bool ShowAll => 
            SGP.StatusGroups.TryGetValue(-1, out StGroup group) && group.ShowOnTableStatusForm();

        /// <summary>
        /// Keeps the objects that belong to a shown group (or all of them when ShowAll holds), are
        /// themselves flagged for the table and match the filter. It then sorts them by the current
        /// column.
        /// </summary>
        private void RefreshMOSortedList(HashSet<int> vehiclesToRefresh)
        {
            MOSortedList.Clear();
            
            var marked = SGP.StatusEngine.MOList.Values
                .Where(moi => ShowAll || vehiclesToRefresh.Contains(moi.ID))
                .Where(moi => moi.ShowOnTableStatusForm())
                .Where(moi => MatchesFilter(moi));

            MOSortedList.AddRange(marked);

            SortMOList();
        }

        /// <summary>
        /// A one-character search still shows everything; from two characters on the filter
        /// applies.
        /// </summary>
        private bool IsFilteringEnabled =>
            mFilterText.Length >= 2;

        /// <summary>
        /// An object passes if its name, its displayed driver or reference name, or, when serial
        /// numbers are shown, its serial contains the search text.
        /// </summary>
        private bool MatchesFilter(MOInfo moi) => 
            !IsFilteringEnabled || MatchName(moi) || MatchDriverName(moi) || MatchSerialNumber(moi);
        
        private bool MatchName(MOInfo moi) =>
            moi.Name.ContainsText(mFilterText);

        private bool MatchDriverName(MOInfo moi) =>
            (mViewDrivers ? moi.Driver : moi.RefName).ContainsText(mFilterText);

        /// <summary>
        /// Serials are matched only when they are displayed, and a null serial never matches.
        /// </summary>
        private bool MatchSerialNumber(MOInfo moi) =>
            mViewSN && moi.DeviceSN != null && moi.DeviceSN.ContainsText(mFilterText);

        private void SortMOList()
        {
            // Sorts the list in place by the column and order set in BrwsTable_BeginSort.
            StatusContentSortHelper.Sort(MOSortedList, SortColumnNr, SortOrd);
        }

        private void RefreshTable()
        {
            string wraphtmp = "";

            // zapamiętywanie wybranego wiersza
            MOInfo previouslySelectedMoInfo = null;
            // Remembers the selected object, so afterwards the selection can be moved to a row
            // with the same name.
            if (TableRows.Selections.SelectedItems.Length != 0)
                previouslySelectedMoInfo = (MOInfo)TableRows.Selections.SelectedItems[0].Tag;


            // *** mechanizm kopiowania i ewentualnych modyfikacji MOSortedList do TableRows *** //
            int counter = 0;
            // Rows are reused rather than recreated: the first loop overwrites existing rows, the
            // second appends new ones, and the last removes the surplus. For example, 5 rows and 3
            // objects give 3 rewritten and 2 removed; 2 rows and 4 objects give 2 rewritten and 2
            // appended.
            int rowstablecounter = 0;
            // BeginUpdate and EndUpdate wrap all changes, so the table is repainted once at the
            // end.
            BrwsTable.BeginUpdate();

            // Modyfikacja od odpowiedniej wcześniej stworzonych wierszy:
            while (rowstablecounter < TableRows.Rows.Count && counter < MOSortedList.Count)
            {
                MOInfo moi = MOSortedList[counter++];
                Row row = TableRows.Rows[rowstablecounter];
                // A reused row whose new object has the remembered ID keeps the selected style in
                // the highlight text colour; every other row gets the normal style.
                if (previouslySelectedMoInfo != null && previouslySelectedMoInfo.ID == moi.ID)
                {
                    string wholename = mViewSN ? string.Format("{0} [{1}]", moi.RefName, moi.DeviceSN) : moi.RefName;

                    if (mViewDrivers == true)
                    {
                        wholename = mViewSN ? string.Format("{0} [{1}]", moi.Driver, moi.DeviceSN) : moi.Driver;
                    }

                    string forecolor = String.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);
                    row.Cells[4].Text = string.Format("<p{3}><font color='{2}' size='8'><b> {0}</b> {1}</font></p>", GMarkupLabel.Normalize(moi.Name), GMarkupLabel.Normalize(wholename), forecolor, wraphtmp);
                    row.Cells[7].Text = moi.SelectedLocationHtml;
                }
                else
                {
                    string foreColor = "brown";
                    string whole = mViewSN ? string.Format("{0} [{1}]", moi.RefName, moi.DeviceSN) : moi.RefName;

                    if (mViewDrivers)
                    {
                        whole = mViewSN ? string.Format("{0} [{1}]", moi.Driver, moi.DeviceSN) : moi.Driver;
                        foreColor = "navy";
                    }

                    row.Cells[4].Text = string.Format("<p{3}><font size='8'><b> {0}</b> <font color='{2}'> {1}</font></font></p>", GMarkupLabel.Normalize(moi.Name), GMarkupLabel.Normalize(whole), foreColor, wraphtmp);
                    row.Cells[7].Text = moi.LocationHtml;
                }

                // These indices must match the column order and the order in which the append loop
                // adds cells: 0 status, 1 SentGeo, 2 e-toll, 3 network type, 4 description, 5
                // owner, 6 last parameter time, 7 location, 8 ignition, 9 to 18 measurements, 19
                // tachograph state, 20 to 24 first-slot driver and daily times.
                row.Cells[0].Image = GetStatusImage(moi);
                row.Cells[0].ImageSizeMode = ImageSizeMode.CenterImage;
                row.Cells[1].Image = GetSentgeoStatusImage(moi);
                row.Cells[1].ImageSizeMode = ImageSizeMode.CenterImage;
                row.Cells[1].ToolTipText = GetSentgeoHint(moi);

                // Without an e-toll state the cell gets no image and an empty tooltip.
                row.Cells[2].Image = moi.ETollState == null ?
                    null : GetEtollStatusImage(moi.ETollState.State);
                row.Cells[2].ImageSizeMode = ImageSizeMode.CenterImage;
                row.Cells[2].ToolTipText = moi.ETollState == null ? "" : moi.ETollState.GetHint();

                row.Cells[5].Text = moi.OwnerName;
                row.Cells[6].Data = GetMaxParamTime(moi);
                row.Cells[8].Image = GetIgnitionImage(moi);
                row.Cells[8].ImageSizeMode = ImageSizeMode.CenterImage;
                row.Cells[9].Text = moi.SpeedString;
                row.Cells[10].Text = moi.RotationString;
                row.Cells[11].Text = moi.FuelString;
                row.Cells[12].Data = GetBinaryParamList(moi);
                row.Cells[13].Text = moi.RFIDHtml;

                row.Cells[14].Text = moi.VoltageString;
                row.Cells[15].Text = moi.SatelitesString;
                row.Cells[16].Text = moi.GSMLevelString;
                row.Cells[17].Text = moi.CounterStateString;

                row.Cells[18].Text = moi.TempetatureString;

                row.Cells[19].Image = GetTachoStatusImage(moi);
                row.Cells[19].ImageSizeMode = ImageSizeMode.CenterImage;
                // Tachograph cells are empty when there is no tachograph data or no first slot.
                row.Cells[20].Text = moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DriverName;
                row.Cells[21].Text = moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Drive;
                row.Cells[22].Text = moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Work;
                row.Cells[23].Text = moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Ready;
                row.Cells[24].Text = moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Rest;

                row.Cells[3].Text = moi.NetworkType;

                // The style is reassigned on reuse, because the row may now show an object with
                // another network type.
                row.Cells[3].CellStyle = moi.NetworkType == OutdatedNetworkType ? NetworkType2gStyle : NetworkTypeNon2gStyle;

                // The Tag links the row to its object; selection, context menu and form parameters
                // all read it.
                row.Tag = moi;
                rowstablecounter++;
            }

            // Modyfikacja od dodanych wyżej wierszy zwykłych
            while (counter < MOSortedList.Count)
            {
                MOInfo moi = MOSortedList[counter++];
                // New rows must receive cells in exactly the column order, because the reuse loop
                // addresses them by index on later refreshes.
                Row row = AddRow();

                AddImageCell(row, GetStatusImage(moi));
                AddImageCellSentGeo(row, moi);
                AddImageCellEtoll(row, moi);
                AddNetworkTypeTextCell(row, moi.NetworkType);
                // New rows always get the unselected description style.
                AddTextCell(row, GetMoDescription(moi, wraphtmp));
                AddTextCell(row, moi.OwnerName);
                AddObjectCell(row, GetMaxParamTime(moi));
                AddTextCell(row, moi.LocationHtml);
                AddImageCell(row, GetIgnitionImage(moi));
                AddTextCell(row, moi.SpeedString);
                AddTextCell(row, moi.RotationString);
                AddTextCell(row, moi.FuelString);
                AddBinaryCell(row, moi.BinaryParamList);
                AddTextCell(row, moi.RFIDHtml);

                AddTextCell(row, moi.VoltageString);
                AddTextCell(row, moi.SatelitesString);
                AddTextCell(row, moi.GSMLevelString);
                AddTextCell(row, moi.CounterStateString);

                AddTextCell(row, moi.TempetatureString);

                AddImageCell(row, GetTachoStatusImage(moi));
                AddTextCell(row, moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DriverName);
                AddTextCell(row, moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Drive);
                AddTextCell(row, moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Work);
                AddTextCell(row, moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Ready);
                AddTextCell(row, moi.TachoData?.Slot1 == null ? "" : moi.TachoData.Slot1.DayTime_Rest);

                row.Tag = moi;
                rowstablecounter++;
            }

            // Usunięcie dodatkowych, nie potrzebnych wierszy:
            while (TableRows.Rows.Count > rowstablecounter)
                TableRows.Rows.RemoveAt(TableRows.Rows.Count - 1);

            // After surplus rows are removed, the table's own selection may point at another
            // object or at none.
            MOInfo selectedMoInfo = null;
            if (TableRows.Selections.SelectedItems.Length != 0)
                selectedMoInfo = (MOInfo)TableRows.Selections.SelectedItems[0].Tag;

            // Ustawienie zaznaczenia - albo na najnowszym pojeździe o takiej samej nazwie, albo na żadnym.
            if (previouslySelectedMoInfo != null && previouslySelectedMoInfo != selectedMoInfo)
            {
                // UWAGA !!: klient może mieć więcej niż jeden pojazd o takiej samej nazwie, ale innym ID
                // działanie prawidłowe: 
                // - po kliknięciu na wiersze wyższe lub poniżej info o czasie się aktualizuje
                // - gdy tabela się odświeży, to zaznacz się jednak wiersz o takiej samej nazwie (ale innym ID) i info o czasie się uaktualni
                // - gdy info o czasie są zgodne, a tabela się uaktualni to zaznaczony wiersz i info o czasie mają te same ID

                bool exist = false;
                // Scanning stops at the first row with the same name. When no row matches, only
                // the companion panes are cleared; the table selection itself is left as it is.
                foreach (Row row in TableRows.Rows)
                {
                    MOInfo moi = (MOInfo)row.Tag;
                    if (previouslySelectedMoInfo.Name == moi.Name)
                    {
                        exist = true;
                        TableRows.Selections.SelectCells(row.Index, 0, row.Index, row.Cells.Count - 1);
                        break;
                    }
                }
                if (!exist)
                    SetStatusTabsCarSelection(null);
            }

            // *** ----------------------------- *** //

            BrwsTable.EndUpdate();
        }

        /// <summary>
        /// Ustawianie zaznaczonego pojazdu we wszystkich okienkach-zakładkach (kafelkach)
        /// </summary>
        /// <param name="moInfo"></param>
        private void SetStatusTabsCarSelection(MOInfo moInfo)
        {
            // -1 means no vehicle in every pane.
            int id = moInfo != null ? moInfo.ID : -1;
            MiniMap.SelectedIndex = id;
            // The outdated-device warning is shown only for a vehicle on the outdated network type
            // that the roaming lookup reports at risk.
            MiniMap.ShowDeviceOutdatedWarning = moInfo != null && IsVehicleAtRoamingRiskAbroad(moInfo);

            // MiniMap, ParamsForm and DashboardForm are used without a null check, so they must be
            // assigned before the first selection change; RoutePlan and TachoForm are optional.
            ParamsForm.SelectedIndex = id;
            DashboardForm.SelectedMOIndex = id;
            if (RoutePlan != null)
                RoutePlan.SelectedIndex = id;
            if (TachoForm != null)
                TachoForm.SelectedIndex = id;
        }

        private static DateTime? GetMaxParamTime(MOInfo moi)
        {
            // DateTime.MinValue means no parameter time and becomes null, so the cell holds no
            // date.
            return moi.MaxParamTime > DateTime.MinValue ? (DateTime?)moi.MaxParamTime : null;
        }

        /// <summary>
        /// Zwraca sformatowany tekst w html'u, wyświetlaniem numeru rejestracyjnego oraz obiektu 
        /// wraz z kolorowaniem tekstu.
        /// Gwarantuje brak tzw markupbomb tzn. sytuacji gdy w tekście znajdują się konstrukcje xml/html
        /// </summary>
        /// <param name="moi"></param>
        private string GetMoDescription(MOInfo moi, string wrap)
        {
            // Used for newly added rows. Both the name and the description go through HtmlString
            // before being placed into the markup.
            string foreColor = mViewDrivers ? "navy" : "brown";
            return string.Format("<p{3}><font size='8'><b> {0}</b><font color='{2}'> {1}</font></font></p>", HtmlString(moi.Name), HtmlString(GetMoDescription(moi)), foreColor, wrap);
        }

        private string GetMoDescription(MOInfo moi)
        {
            // Returns the driver or reference name, plus " [serial]" when serial numbers are
            // shown. For example, reference WX123 and serial 4455 give "WX123 [4455]".
            string source_name = mViewDrivers ? moi.Driver : moi.RefName;
            if (!mViewSN)
                return source_name;

            return string.Format("{0} [{1}]", source_name, moi.DeviceSN);
        }

        /// <summary>
        /// Konwertuje tekst na taki, któy można bezpiecznie wyświetlić używając lapki (naprwawia markupbomby)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string HtmlString(string str)
        {
            return GMarkupLabel.Normalize(str);
        }

        /// <summary>
        /// Tworzy nowy wiersz oraz dodaje go do kolekcji wierszy
        /// </summary>
        /// <returns>Tworzony wiersz</returns>
        private Row AddRow()
        {
            // The new row is centred, appended at the end and has no cells; callers add them in
            // column order.
            Row row = new Row();
            row.Alignment = RowAlignment.Center;
            TableRows.Rows.Add(row);
            return row;
        }

        private void AddImageCell(Row row, Image img)
        {
            // Image-only cell with empty text and a centred image.
            Cell cell = new Cell("", img);
            cell.ImageSizeMode = ImageSizeMode.CenterImage;
            row.Cells.Add(cell);
        }

        private void AddImageCellSentGeo(Row row, MOInfo moi)
        {
            // Gives new rows the same image and tooltip that GetSentgeoStatusImage and
            // GetSentgeoHint give reused rows. No status means no image and an empty tooltip.
            Image image = null;
            string hint = "";
            if (moi.SentgeoStatus != null)
            {
                SentGeoStatus state = moi.SentgeoStatus.State;
                image = GetSentgeoStatusImage(state);
                hint = moi.SentgeoStatus.GetHint(state);
            }

            var cell = new Cell("", image);
            cell.ImageSizeMode = ImageSizeMode.CenterImage;
            cell.ToolTipText = hint;

            row.Cells.Add(cell);
        }

        private void AddImageCellEtoll(Row row, MOInfo info)
        {
            // Mirrors the e-toll handling of the reuse loop: no state means no image and an empty
            // tooltip.
            Image image = null;
            string hint = "";
            if (info.ETollState != null)
            {
                image = GetEtollStatusImage(info.ETollState.State);
                hint = info.ETollState.GetHint();
            }

            var cell = new Cell("", image);
            cell.ImageSizeMode = ImageSizeMode.CenterImage;
            cell.ToolTipText = hint;

            row.Cells.Add(cell);
        }

        private void AddBinaryCell(Row row, IDictionary<int, ParameterBinary> dict)
        {
            // The cell holds the list of BinaryParInfo as its data rather than text.
            Cell cell = new Cell("", GetBinaryParamList(dict));
            row.Cells.Add(cell);
        }

        private Cell CreateTextCell(string text)
        {
            // Text and object cells share CellStyle1, so both wrap and use the same padding.
            return new Cell(text, CellStyle1);
        }

        private Cell CreateObjectCell(object obj)
        {
            return new Cell(obj, CellStyle1);
        }

        private void AddObjectCell(Row row, object obj)
        {
            row.Cells.Add(CreateObjectCell(obj));
        }

        private void AddTextCell(Row row, string text)
        {
            row.Cells.Add(CreateTextCell(text));
        }

        /// <summary>
        /// Zwraca int określający stan MO zgodnie z kolejnością obrazków na imglist'cie stateimages
        /// </summary>
        /// <param name="moi"></param>
        internal static int GetStatusValue(MOInfo moi)
        {
            return moi.GetMSValue();
        }

        private void AddNetworkTypeTextCell(Row row, string text)
        {
            // Same style choice as the reuse loop; a null row is ignored.
            row?.Cells.Add(new Cell(text, text == OutdatedNetworkType ? NetworkType2gStyle : NetworkTypeNon2gStyle));
        }

        private Image GetTachoStatusImage(MOInfo moi)
        {
            // Only the first slot's state is shown; missing data or slot gives no image.
            if (moi.TachoData == null)
                return null;

            if (moi.TachoData.Slot1 == null)
                return null;

            return GetTachoStatusImage(moi.TachoData.Slot1.State);
        }

        private Image GetTachoStatusImage(Shared.Communication3.ETachoWorkState state)
        {
            // States other than the four listed give no image.
            switch (state)
            {
                case Shared.Communication3.ETachoWorkState.Rest:
                    return tachoRest;
                case Shared.Communication3.ETachoWorkState.Ready:
                    return tachoReady;
                case Shared.Communication3.ETachoWorkState.Work:
                    return tachoWork;
                case Shared.Communication3.ETachoWorkState.Drive:
                    return tachoDrive;
                default:
                    return null;
            }
        }

        private Image GetSentgeoStatusImage(MOInfo moi)
        {
            // No SentGeo status gives no image.
            if (moi.SentgeoStatus == null)
                return null;

            SentGeoStatus state = moi.SentgeoStatus.State;
            return GetSentgeoStatusImage(state);
        }

        private Image GetSentgeoStatusImage(SentGeoStatus state)
        {
            // Unknown states give no image.
            switch (state)
            {
                case SentGeoStatus.Active:
                    return SentgeoStatusActive;
                case SentGeoStatus.Error:
                    return SentgeoStatusError;
                case SentGeoStatus.Inactive:
                    return SentgeoStatusInactive;
                case SentGeoStatus.Waiting:
                    return SentgeoStatusWaiting;
                default:
                    return null;
            }
        }

        private Image GetEtollStatusImage(ETollStatus state)
        {
            // Maps the five e-toll states to their icons.
            switch (state)
            {
                case ETollStatus.Disabled:
                    return etollImageDisabled;
                case ETollStatus.Active:
                    return etollImageActive;
                case ETollStatus.NoData:
                    return etollImageNoData;
                case ETollStatus.Delayed:
                    return etollDelayed;
                case ETollStatus.NotRegistered:
                    return etollImageNotRegistered;
                default:
                    return SentgeoStatusActive;
            }
        }

        private string GetSentgeoHint(MOInfo moi)
        {
            // No SentGeo status gives an empty hint.
            if (moi.SentgeoStatus == null)
                return "";

            SentGeoStatus state = moi.SentgeoStatus.State;
            return moi.SentgeoStatus.GetHint(state);
        }

        /// <summary>
        /// Zwraca obrazek oznaczający stan MO
        /// </summary>
        /// <param name="moi"></param>
        private Image GetStatusImage(MOInfo moi)
        {
            // Values 0, 1 and 2 select the ok, worse and bad link icons; any other value gives the
            // blank bitmap of the current size.
            if (mDoubleWidth)
            {
                switch (StatusContent.GetStatusValue(moi))
                {
                    case 0:
                        return Linkok32;
                    case 1:
                        return Linkworse32;
                    case 2:
                        return Linkbad32;
                    default:
                        return ImgEmpty32;
                }
            }
            else
            {
                switch (StatusContent.GetStatusValue(moi))
                {
                    case 0:
                        return Linkok16;
                    case 1:
                        return Linkworse16;
                    case 2:
                        return Linkbad16;
                    default:
                        return ImgEmpty12;
                }
            }
        }

        /// <summary>
        /// Zwraca int określający stan Ignition zgodnie z kolejnością obrazków na imglist'cie stateimages
        /// </summary>
        /// <param name="moi"></param>
        internal static int GetIgnitionValue(MOInfo moi)
        {
            // Unknown ignition gives 2, on gives 0 and off gives 1; GetIgnitionImage turns 2 into
            // the blank image.
            if (!moi.IgnitionOn.HasValue)
                return 2;
            if (moi.IgnitionOn.Value)
                return 0;
            return 1;
        }

        /// <summary>
        /// Zwraca obrazek oznaczający stan Ignition danego MO
        /// </summary>
        private Image GetIgnitionImage(MOInfo moi)
        {
            if (mDoubleWidth)
            {
                switch (StatusContent.GetIgnitionValue(moi))
                {
                    case 0:
                        return IgnitionOn;
                    case 1:
                        return Parking32;
                    default:
                        return ImgEmpty32;
                }
            }
            else
            {
                switch (StatusContent.GetIgnitionValue(moi))
                {
                    case 0:
                        return Ignitionon16;
                    case 1:
                        return Parking16;
                    default:
                        return ImgEmpty12;
                }
            }
        }

        /// <summary>
        /// Name and on/off state of one binary parameter, built fresh on each refresh;
        /// GetStateImage picks the on or off icon from it.
        /// </summary>
        public class BinaryParInfo
        {
            public string Name;
            public bool IsOn;

            public BinaryParInfo(string name, bool isOn)
            {
                Name = name;
                IsOn = isOn;
            }

            public System.Drawing.Image GetStateImage()
            {
                return IsOn ? Status.Properties.Resources.BinaryOn : Status.Properties.Resources.BinaryOff;
            }
        }

        private static IList<BinaryParInfo> GetBinaryParamList(MOInfo moi)
        {
            return GetBinaryParamList(moi.BinaryParamList);
        }

        /// <summary>
        /// Produces one entry per dictionary value, in the dictionary's enumeration order.
        /// </summary>
        private static IList<BinaryParInfo> GetBinaryParamList(IDictionary<int, ParameterBinary> dictionary)
        {
            return dictionary.Values.Select(pb => new BinaryParInfo(pb.Name, pb.Value)).ToList();
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // While the parent form is inactive nothing is rebuilt; the flag stays set, so the
            // first tick after activation rebuilds.
            if (!mParentForm.IsActive)
            {
                WindowNeedRefresh = true;
                return;
            }

            // Czasem okno potrafi się zawiesić i nie odświeżyć żadnej frakcji danych. Dlatego przyjmuję,
            // że co minutę zawsze strona jest odświeżana.
            if (DateTime.Now - LastRefreshTime > TimeSpan.FromSeconds(60))
                WindowNeedRefresh = true;

            // Either the engine's flag or the window flag triggers a rebuild. Both are cleared and
            // the time is noted first; then the list and table are rebuilt under the status lock.
            if (SGP.StatusEngine.TableStatusNeedRefresh || WindowNeedRefresh)
            {
                SGP.StatusEngine.TableStatusNeedRefresh = false;
                WindowNeedRefresh = false;
                LastRefreshTime = DateTime.Now;
                lock (StatusWorker.StatusLocker)
                {
                    RefreshList();
                    RefreshTable();
                }
            }
        }

        private void TachoTimer_Tick(object sender, EventArgs e)
        {
            // For each object with first-slot data, if more than 90 seconds have passed since
            // RecTime, the elapsed seconds are added to the slot's times and RecTime moves to now.
            // For example, RecTime 95 s ago adds 95 s and requests a redraw, while 60 s ago
            // changes nothing.
            lock (StatusWorker.StatusLocker)
            {
                foreach (MOInfo moi in SGP.StatusEngine.MOList.Values)
                {
                    if (moi.TachoData == null)
                        continue;
                    if (moi.TachoData.Slot1 == null)
                        continue;
                    // Uses the server's UTC clock as the current time.
                    DateTime now = AGS.CliConn.ServerTimeUtc;
                    double diff = (now - moi.TachoData.RecTime).TotalSeconds;
                    if (diff > 90)
                    {
                        moi.TachoData.RecTime = now;
                        moi.TachoData.Slot1.IncreaseTimesAddSeconds(diff);
                        WindowNeedRefresh = true;
                    }
                }
            }
        }

        /// <summary>
        /// Delegate used to post an SMS reply onto the UI thread.
        /// </summary>
        private delegate void SMSReplyDelegate(int idUser, string number, string msg);

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself through BeginInvoke,
        /// but only for the logged-in user's ID; on the UI thread it shows the reply unless an SMS
        /// dialog is already open.
        /// </summary>
        private void OnUserSMSReply(int idUser, string number, string msg)
        {
            if (InvokeRequired)
            {
                if (AGS.Glob.User.IdUser == idUser)
                {
                    BeginInvoke(new SMSReplyDelegate(OnUserSMSReply), new object[] { idUser, number, msg });
                }
                return;
            }

            if (!mUserSMSVisible)
            {
                ShowSMSMessage(number, msg);
            }
        }

        /// <summary>
        /// Shows the reply; OK opens a new SMS dialog with the sender's number. The flag stays set
        /// across both dialogs.
        /// </summary>
        private void ShowSMSMessage(string number, string msg)
        {
            mUserSMSVisible = true;
            FSMSReply fSMSReply = new FSMSReply();
            fSMSReply.InitContent(number, msg);
            if (fSMSReply.ShowDialog(mParentForm) == DialogResult.OK)
            {
                FSMS fSMS = new FSMS();
                fSMS.InitContent(number);
                fSMS.ShowDialog(mParentForm);
            }
            mUserSMSVisible = false;
        }

        /// <summary>
        /// Setting a different text only flags a rebuild, which the next refresh tick applies;
        /// setting the same text does nothing.
        /// </summary>
        public string FilterText
        {
            get { return mFilterText; }

            set
            {
                if (value == mFilterText) 
                    return;  

                mFilterText = value;
                WindowNeedRefresh = true;
            }
        }

        /// <summary>
        /// Returns true only for a vehicle on the outdated network type whose roaming info,
        /// requested from the web API by its ID, reports the roaming risk category. The call waits
        /// for the response, and any exception is logged and gives false.
        /// </summary>
        private bool IsVehicleAtRoamingRiskAbroad(MOInfo moInfo)
        {
            if (moInfo == null)
                return false;

            if (moInfo.NetworkType != OutdatedNetworkType)
                return false;

            try
            {
                var client = BradeZaApi.Instance;
                string url = $"GetVehicleRoamingInfo/{moInfo.ID}";

                GetVehicleRoamingInfoResponse response = client
                    .SendRequest<GetVehicleRoamingInfoResponse>(new object(), url, HttpMethod.Get)
                    .Result;
                VehicleRoamingRiskCategory? category = response.RiskCategory;

                return category == VehicleRoamingRiskCategory.RoamingRisk;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }
        }
        #endregion
    }
}
