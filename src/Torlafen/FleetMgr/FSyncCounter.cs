/*
 * Shows and maintains the counter readings of one vehicle. The unit tree picks an org unit, and
 * that fills the vehicle list. Picking a vehicle, or receiving an FMG_Command message carrying
 * MsgSelectMO, calls SetContent. SetContent reads the vehicle's readings into mList, sorts them by
 * the remembered column and order, and redraws the list view. Add, edit and delete open FEditSync
 * or delete the selected reading, and every success reloads through SetContent so the rows and
 * mIdMO stay in step. EnableButtons runs again after each change of vehicle, rows or selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Counter readings (FMSyncCounter) of the vehicle chosen in an org unit: list sorted by a
    /// clicked column, add and edit through FEditSync, delete. Opened from the card files with an
    /// FMG_Command message that carries MsgSelectMO.
    /// </summary>
    public class FSyncCounter : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private ToolStrip ToolBar;
        private ToolStripButton BItemAdd;
        private ToolStripButton BItemEdit;
        private ToolStripButton BItemDel;
        private Panel PanelUnits;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.CommonComp.MObjectList VehiclesList;
        private Splitter Splitter1;
        private ListView LvCounters;

        private FormInfo mFormInfo;
        private OrgUnitObj mActUnit;
        /// <summary>-1 while no vehicle is chosen.</summary>
        private int mIdMO = -1;
        /// <summary>
        /// Readings of vehicle mIdMO in the current sort order; each list view row keeps the
        /// reading it shows in its Tag, and edit and delete read it back from there.
        /// </summary>
        private List<BaseSyncCounter> mList = new List<BaseSyncCounter>();
        /// <summary>
        /// Holds a column Name, which is also the sort key; the form starts sorted by read date,
        /// oldest first.
        /// </summary>
        private string mSortColumn = SynchCounterSortHelper.ColText_ReadDate;
        private SortOrder mSortOrder = SortOrder.Ascending;

        /// <summary>
        /// InitializeComponent has to run first because Localize and EnableButtons touch the
        /// controls it creates; with no vehicle chosen yet, EnableButtons leaves all three buttons
        /// disabled.
        /// </summary>
        public FSyncCounter()
        {
            InitializeComponent();
            Localize();
            EnableButtons();
        }

        #region ILocalizable
        public void Localize()
        {
            // Without a localizer the designer texts stay. Columns are looked up by the key given
            // in Columns.Add, so their position in the view does not matter.
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["FleetMgr.SyncCounterTitle"];
            BItemAdd.Text = LC.Localizer["FleetMgr.AddSyncCounter"];
            BItemEdit.Text = LC.Localizer["FleetMgr.EditSyncCounter"];
            BItemDel.Text = LC.Localizer["Common.Button_Delete"];
            LvCounters.Columns[SynchCounterSortHelper.ColText_ReadDate].Text = LC.Localizer["FleetMgr.ReadDate"];
            LvCounters.Columns[SynchCounterSortHelper.ColText_Counter].Text = LC.Localizer["FleetMgr.CounterState"];
            LvCounters.Columns[SynchCounterSortHelper.ColText_User].Text = LC.Localizer["Common.User"];
            LvCounters.Columns[SynchCounterSortHelper.ColText_WriteDate].Text = LC.Localizer["FleetMgr.WriteDate"];
            LvCounters.Columns[SynchCounterSortHelper.ColText_SynType].Text = LC.Localizer["FleetMgr.SyncType"];
        }
        #endregion

        #region IFormPlugin
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        #endregion

        #region IFormInitialize
        public bool InitContent()
        {
            // The tree is refreshed before SelectedUnit is read, so the unit comes from the
            // current tree; the readings list stays empty until a vehicle is chosen.
            CBTreeUnits.RefreshTree();
            mActUnit = CBTreeUnits.SelectedUnit;
            FillVehicles();
            return true;
        }

        /// <summary>
        /// Reads the readings of vehicle id and shows them; a failed read keeps the list.
        /// </summary>
        public void SetContent(int id)
        {
            // A negative id means no vehicle and is ignored, so the vehicle already shown stays.
            if (id < 0)
                return;
            List<BaseSyncCounter> list = BaseSyncCounter.GetList(id);
            if (list == null)
                return;
            // mIdMO changes only after a successful read, so Add always targets the vehicle whose
            // readings are on screen.
            mIdMO = id;
            ActIndex = id;
            mList = list;
            // Re-sorting with the remembered column and order keeps the user's sort through the
            // reloads that follow add, edit and delete.
            mList.Sort(mSortColumn, mSortOrder);
            FillList();
            EnableButtons();
        }
        #endregion

        /// <summary>
        /// FMG_Command with MsgSelectMO (from the card files or a report) selects the owner unit and
        /// the vehicle; the message index wins over MsgSelectMO.Idx when it is positive.
        /// </summary>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            if (args.MessageType != EFormMessageType.FMG_Command)
                return;
            MsgSelectMO request = args.Params as MsgSelectMO;
            if (request == null)
                return;
            // A positive owner selects that unit and refills the vehicle list before a vehicle is
            // picked from it.
            if (request.Owner > 0)
            {
                CBTreeUnits.SelectedUnitId = request.Owner;
                mActUnit = CBTreeUnits.SelectedUnit;
                FillVehicles();
            }
            // Example: an Index of 15 gives vehicle 15, while an Index that is null, not an int,
            // or 0 falls back to request.Idx.
            int idx = args.Index is int && (int)args.Index > 0 ? (int)args.Index : request.Idx;
            VehiclesList.SelectedVehicle = idx;
            // The readings are loaded directly rather than left to the vehicle list's selection
            // event.
            SetContent(idx);
        }

        #region Events
        private void OnUnitSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            mActUnit = CBTreeUnits.SelectedUnit;
            FillVehicles();
        }

        private void OnVehicleSelect(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // A selection change that leaves nothing selected keeps the readings already shown.
            if (e.NewSelectedIndicies.Length == 0)
                return;
            SetContent(VehiclesList.SelectedVehicle);
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The column's Name is the key it was given in Columns.Add, and SynchCounterSortHelper
            // sorts by that same key.
            string name = LvCounters.Columns[e.Column].Name;
            // A second click on the same column turns the order round.
            if (name == mSortColumn)
                mSortOrder = mSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
                mSortOrder = SortOrder.Ascending;
            // Example: with the list sorted by read date ascending, a click on the counter column
            // sorts by counter ascending, and a second click there sorts descending.
            mSortColumn = name;
            mList.Sort(mSortColumn, mSortOrder);
            FillList();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void OnBtnAddClick(object sender, EventArgs e)
        {
            // Without a chosen vehicle there is nothing to attach a reading to.
            if (mIdMO < 0)
                return;
            // Opens the dialog for a new reading of vehicle mIdMO; only OK reloads the list, and
            // using disposes the dialog either way.
            using (FEditSync f = new FEditSync(mIdMO))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                    SetContent(mIdMO);
            }
        }

        private void OnBtnEditClick(object sender, EventArgs e)
        {
            // This handler is also wired to DoubleClick, so the guard covers a double-click made
            // with no row selected.
            if (LvCounters.SelectedItems.Count != 1)
                return;
            // The reading is read again by its id rather than edited from the row object; if that
            // read fails, no dialog opens.
            BaseSyncCounterRead sync = new BaseSyncCounterRead();
            if (!sync.Read(((BaseSyncCounter)LvCounters.SelectedItems[0].Tag).IdSyncCounter.Value))
                return;
            using (FEditSync f = new FEditSync(sync))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                    SetContent(mIdMO);
            }
        }

        private void OnBtnDelClick(object sender, EventArgs e)
        {
            if (LvCounters.SelectedItems.Count != 1)
                return;
            // Deleting needs an explicit Yes; any other answer leaves the reading in place.
            if (TorlafenMessageBox.Show(LC.Localizer["Messages.DeleteConfirm"], LC.Localizer["Messages.Warning"],
                MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;
            // The list reloads only when the delete succeeds; otherwise it stays as it was.
            if (((BaseSyncCounter)LvCounters.SelectedItems[0].Tag).DelSyncCounter())
                SetContent(mIdMO);
        }
        #endregion

        #region Helpers
        private void FillVehicles()
        {
            // With no unit the vehicle list is emptied; the readings already shown are left as
            // they are.
            if (mActUnit == null)
            {
                VehiclesList.ClearList();
                return;
            }
            VehiclesList.RefreshList(mActUnit.Index, MOTypes.Both);
        }

        private void FillList()
        {
            // Without the users cache the user column stays empty.
            UserCache users = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Users) as UserCache;
            // BeginUpdate and EndUpdate keep the view from redrawing after each added row.
            LvCounters.BeginUpdate();
            LvCounters.Items.Clear();
            foreach (BaseSyncCounter s in mList)
            {
                // The first cell is left empty for the image column, so the subitems below line up
                // with the named columns.
                ListViewItem li = new ListViewItem("");
                // ToLocalTime treats a time that is not marked Local as UTC.
                li.SubItems.Add(s.ReadTime.IsNull ? "" : s.ReadTime.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                // F1 keeps one decimal in the current culture; for example, 12345.67 shows as
                // 12345.7, or as 12345,7 where the culture uses a comma.
                li.SubItems.Add(s.Counter.IsNull ? "" : s.Counter.Value.ToString("F1"));
                UserCacheObj user = users != null && !s.IdUser.IsNull ? users.TryGetItem(s.IdUser.Value) : null;
                li.SubItems.Add(user != null ? user.UserName : "");
                li.SubItems.Add(s.WriteTime.IsNull ? "" : s.WriteTime.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                string type = "";
                if (!s.IdSyncType.IsNull)
                    SCTypesDict.Dict.TryGetValue((SyncCounterTypes)s.IdSyncType.Value, out type);
                // TryGetValue leaves type null when the sync type is not in the dictionary, and
                // the ?? then keeps the cell empty.
                li.SubItems.Add(type ?? "");
                li.Tag = s;
                LvCounters.Items.Add(li);
            }
            LvCounters.EndUpdate();
            // Clearing the items drops the selection, so Edit and Delete stay off until a row is
            // chosen again.
            EnableButtons();
        }

        private void EnableButtons()
        {
            // Add needs a vehicle; Edit and Delete need exactly one selected row.
            BItemAdd.Enabled = mIdMO >= 0;
            BItemEdit.Enabled = BItemDel.Enabled = LvCounters.SelectedItems.Count == 1;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added list first and toolbar last. WinForms docks the last-added control
        /// first, so the toolbar takes the top, the unit panel and the splitter take the left, and
        /// the readings list fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolBar = new ToolStrip();
            this.BItemAdd = new ToolStripButton();
            this.BItemEdit = new ToolStripButton();
            this.BItemDel = new ToolStripButton();
            this.PanelUnits = new Panel();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.VehiclesList = new Torlafen.CommonComp.MObjectList();
            this.Splitter1 = new Splitter();
            this.LvCounters = new ListView();
            this.SuspendLayout();
            // ToolBar
            this.ToolBar.Items.AddRange(new ToolStripItem[] { this.BItemAdd, this.BItemEdit, this.BItemDel });
            this.ToolBar.Name = "ToolBar";
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "Dodaj";
            this.BItemAdd.Image = ResData.Properties.Resources.Add16;
            this.BItemAdd.Click += new EventHandler(this.OnBtnAddClick);
            this.BItemEdit.Name = "BItemEdit";
            this.BItemEdit.Text = "Edytuj";
            this.BItemEdit.Image = ResData.Properties.Resources.Edit16;
            this.BItemEdit.Click += new EventHandler(this.OnBtnEditClick);
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Text = "Usuń";
            this.BItemDel.Image = ResData.Properties.Resources.Delete16;
            this.BItemDel.Click += new EventHandler(this.OnBtnDelClick);
            // PanelUnits
            this.PanelUnits.Controls.Add(this.VehiclesList);
            this.PanelUnits.Controls.Add(this.CBTreeUnits);
            this.PanelUnits.Dock = DockStyle.Left;
            this.PanelUnits.Name = "PanelUnits";
            this.PanelUnits.Width = 260;
            // CBTreeUnits
            this.CBTreeUnits.Dock = DockStyle.Top;
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.OnUnitSelect);
            // VehiclesList
            this.VehiclesList.Dock = DockStyle.Fill;
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnVehicleSelect);
            // Splitter1
            this.Splitter1.Dock = DockStyle.Left;
            this.Splitter1.Name = "Splitter1";
            // LvCounters
            this.LvCounters.Dock = DockStyle.Fill;
            this.LvCounters.FullRowSelect = true;
            this.LvCounters.HideSelection = false;
            this.LvCounters.MultiSelect = false;
            this.LvCounters.Name = "LvCounters";
            this.LvCounters.View = View.Details;
            // Column names are the keys SynchCounterSortHelper sorts by.
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColImg, "", 24);
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColText_ReadDate, "Data odczytu", 130);
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColText_Counter, "Stan licznika", 100);
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColText_User, "Użytkownik", 120);
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColText_WriteDate, "Data zapisu", 130);
            this.LvCounters.Columns.Add(SynchCounterSortHelper.ColText_SynType, "Rodzaj", 120);
            this.LvCounters.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
            this.LvCounters.SelectedIndexChanged += new EventHandler(this.OnSelectionChanged);
            this.LvCounters.DoubleClick += new EventHandler(this.OnBtnEditClick);
            // FSyncCounter
            this.ClientSize = new Size(900, 500);
            this.Controls.Add(this.LvCounters);
            this.Controls.Add(this.Splitter1);
            this.Controls.Add(this.PanelUnits);
            this.Controls.Add(this.ToolBar);
            this.Name = "FSyncCounter";
            this.Text = "FSyncCounter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
