/*
 * Shows and edits the weekly shift plan of the entity picked in a tree on the left, in a seven-row
 * grid with one row per weekday and one column per shift. The constructor builds the empty grid,
 * takes shift column headers from the schedule task cache and sets images and texts. Picking a
 * tree node runs SetContent, which clears the grid, reads that entity's shifts and writes each
 * into its weekday row and shift column. Add opens a wizard, Modify renames the three shifts in
 * the database, and Delete removes all shifts of the selected entity. The toolbar buttons depend
 * on the grants from SetGrants and on whether the shown entity is archived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using FentaTo.Log;
using XPTable.Models;

namespace Torlafen.Organizer
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Form for editing the weekly shift plans of entities. Part of a standard Torlafen plug-in.
    /// </summary>
    public class FormNewShift : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Description of the form (metadata).
        /// </summary>
        private static FormInfo mFormInfo;

        /// <summary>
        /// User grants for the form. Set by a call to SetGrants method.
        /// </summary>
        bool mAccessGranted;

        /// <summary>
        /// Archive flag of the entity shown in the grid. When it is set, all editing buttons stay
        /// disabled whatever the grants are.
        /// </summary>
        bool mIsArchived;

        /// <summary>
        /// Member of the Windows Forms constructor.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private EntityTreeView entityTreeView1;
        private PanelEx panelEx1;
        private Torlafen.Kernel.BevelLine BLine1;
        private Bar ToolBar;
        private ControlContainerItem controlContainerItem1;
        private ButtonItem BItemAdd;
        private ButtonItem BItemMod;
        private ButtonItem BItemDel;
        private ButtonItem BItemSearch;
        private ButtonItem BItemHelp;
        private ExpandableSplitter expandableSplitter1;
        /// <summary>
        /// Grid with one row per weekday. Column 0 holds the day name and columns 1 to 3 hold the
        /// shift times.
        /// </summary>
        private XPTable.Models.Table TabXP_Shifts;
        private ColumnModel columnModel1;
        private TextColumn ColWeekDay;
        private TextColumn ColShift1;
        private TextColumn ColShift2;
        private TextColumn ColShift3;
        private TableModel tableModel1;

        //---------------------------------------------------------
        public FormNewShift()
        {
            // EnableButtons runs here before SetGrants has been called, so mAccessGranted is still
            // false and every editing button starts disabled.
            InitializeComponent();
            EnableButtons(false);
            InitTable();
            InitShCols();
            SetImages();
            Localize();
        }

        /// <summary>
        /// Initializes the plug-in.
        /// </summary>
        /// 
        /// <returns>True if the plug-in has been successfully initialized,
        /// otherwise false.</returns>
        public bool InitContent()
        {
            // Reloads the entity tree and reports the new item count to the main window through
            // ContentNotify.
            entityTreeView1.RefreshTree(false, false);
            base.ObjectCount = entityTreeView1.ItemsCount;

            //notify main window about new content
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.ClearContent, base.ObjectCount));
            }
            return true;
        }

        #region Init
        //--------------------------------------------------
        private void InitTable()
        {
            // Rows are added Monday first and Sunday last. SetCell relies on this order when it
            // turns a weekday number into a row index.
            tableModel1.Clear();
            RowInit(WeekDays.Dict[1]);
            RowInit(WeekDays.Dict[2]);
            RowInit(WeekDays.Dict[3]);
            RowInit(WeekDays.Dict[4]);
            RowInit(WeekDays.Dict[5]);
            RowInit(WeekDays.Dict[6]);
            RowInit(WeekDays.Dict[0]);
        }

        //--------------------------------------------------
        public bool InitShCols()
        {
            // Only tasks of the shift type with order number 1, 2 or 3 rename a column, and a
            // later task with the same number overwrites an earlier one. If the cache is missing,
            // the method returns false and the headers keep their designer text.
            ScheduleTaskCache sc = AGS.CacheMgr.GetCache(CardFiles.CfScheduleTasks, FentaTo.CacheRefreshType.Auto) as ScheduleTaskCache;
            if (sc == null) return false;
            foreach (ScheduleTaskObj obj in sc.Items)
            {
                if (obj.TaskType != (int)ScheduleTaskType.Shift) continue;
                if (obj.OrderNumber == 1) ColShift1.Text = obj.Name;
                if (obj.OrderNumber == 2) ColShift2.Text = obj.Name;
                if (obj.OrderNumber == 3) ColShift3.Text = obj.Name;
            }
            return true;
        }

        //------------------------------------------
        private void RowInit(string day)
        {
            Row r = new Row();
            r.Cells.AddRange(new Cell[] { new Cell(day), new
          Cell(""), new Cell(""), new Cell("") });
            // Rows are read-only, so shifts are changed only through the toolbar actions.
            r.Editable = false;
            tableModel1.Rows.Add(r);
        }

        //------------------------------------------
        private void SetImages()
        {
            BItemAdd.Image = Torlafen.ResData.Properties.Resources.Add16;
            BItemMod.Image = Torlafen.ResData.Properties.Resources.Edit16;
            BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
            BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;
        }
        #endregion
        #region IFormPlugin Members
        /// <summary>
        /// Gets or sets the description structure for the plug-in.
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Gets an icon of the plugin for the purpose of drawing
        /// on the Explorer bar and on the form.
        /// </summary>
        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Gets a dictionary of images that the form uses. The key is an image
        /// ID from the verious maks. The value is the Image itself.
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get
            {
                // Returns null, so the form supplies no image dictionary of its own.
                return null;
            }
        }

        /// <summary>
        /// Translate and load all resources dependent on the language loaded.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer texts stay in place.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Organizer.FormShiftTitle"];
                base.AddHint(BItemAdd, LC.Localizer["Organizer.AddTitle"], "", LC.Localizer["Organizer.AddShiftsHint"]);
                base.AddHint(BItemDel, LC.Localizer["Organizer.DelTitle"], "", LC.Localizer["Organizer.DelShiftsrHint"]);
                base.AddHint(BItemMod, LC.Localizer["Organizer.ModTitle"], "", LC.Localizer["Organizer.ModShiftsHint"]);
                BLine1.Text = LC.Localizer["Organizer.ShiftPlan"];
                ColWeekDay.Text = LC.Localizer["Organizer.DayOfWeek"];
            }
        }

        #endregion

        #region Client methods
        //------------------------------------------
        public void SetContent(Entity en)
        {
            ClearTable();
            BaseShiftsRead sh = new BaseShiftsRead();
            // If reading fails, the grid is left cleared, but the archive flag and the buttons are
            // still updated below.
            if (sh.ReadShifts(en.IdEntity, en.EntityType))
            {
                foreach (BaseShiftData obj in sh.Shifts.Values)
                    SetCell(obj);
            }
            mIsArchived = en.IsArchived;
            EnableButtons(true);
        }

        //------------------------------------------
        public void SetCell(BaseShiftData shift)
        {
            // Maps the weekday number onto the row order from InitTable. For example, day 1
            // (Monday) gives row 0, and day 0 (Sunday) gives -1 and then 6, the last row. The
            // shift order number selects cell 1, 2 or 3, because cell 0 is the day name.
            int nr = shift.DayOfWeek.Value - 1;
            if (nr < 0) nr += 7;
            int snr = shift.OrderNumber.Value;
            Row r = tableModel1.Rows[nr];
            Cell c = r.Cells[snr];
            string text = "{0} - {1}";
            // Start and stop times are turned to local time and shown in the short time format of
            // the current culture, for example "08:00 - 16:00".
            c.Text = String.Format(text, shift.StartHour.Value.ToLocalTime().ToShortTimeString(), shift.StopHour.Value.ToLocalTime().ToShortTimeString());
            r.Tag = shift;
        }

        /// <summary>
        /// Blanks the three shift cells of each of the seven rows and keeps the day names. It
        /// relies on InitTable having created exactly seven rows.
        /// </summary>
        public void ClearTable()
        {
            for (int k = 0; k < 7; k++)
            {
                Row r = tableModel1.Rows[k];
                r.Cells[1].Text = "";
                r.Cells[2].Text = "";
                r.Cells[3].Text = "";
            }
        }


        /// <summary>
        /// Removes content from internal structures.
        /// </summary>
        public void ClearContent()
        {
            entityTreeView1.RefreshTree(false, false);

            base.ObjectCount = entityTreeView1.ItemsCount;

            //notify main window about new content
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.ClearContent, base.ObjectCount));
            }
            mIsArchived = false;
            EnableButtons(false);
        }

        //---------------------------------
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);

            // Data import and data modification reasons are ignored here. Otherwise the tree is
            // rebuilt only when the change came from another application token or concerns the
            // schedules card file.
            if (reason != ERefreshReason.DataImport && reason != ERefreshReason.DataModified)
            {
                if (param.Token != AGS.ApplicationToken || param.CardFile == CardFiles.CfSchedules)
                {
                    // The selection is saved before the rebuild and restored after it, so the user
                    // keeps the same entity.
                    Entity tmpEn = entityTreeView1.SelectedEntity;
                    entityTreeView1.RefreshTree(false, false);
                    base.ObjectCount = entityTreeView1.ItemsCount;
                    entityTreeView1.SelectedEntity = tmpEn;
                    if (ContentNotify != null)
                    {
                        ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.ClearContent, base.ObjectCount));
                    }
                }
            }
        }

        #endregion        

        //---------------------------------
        private void EnableButtons(bool enabled)
        {
            // Add depends only on grants and the archive flag, while Delete and Modify also need
            // an entity to be loaded (enabled). SetGrants does not call this method, so a change
            // in grants shows up at the next SetContent or ClearContent.
            BItemAdd.Enabled = mAccessGranted && !mIsArchived;
            BItemDel.Enabled = enabled && mAccessGranted && !mIsArchived;
            BItemMod.Enabled = enabled && mAccessGranted && !mIsArchived;
        }

        #region Events routines
        //---------------------------------
        private void BItemAdd_Click(object sender, EventArgs e)
        {
            FWizShift win = new FWizShift();
            win.InitContent();
            // The wizard starts with the currently selected entity as owner. On OK, the tree
            // selection and the grid both switch to the entity the wizard ended on.
            win.SetOwner(entityTreeView1.SelectedEntity);
            if (win.ShowDialog() == DialogResult.OK)
            {
                entityTreeView1.SelectedEntity = win.ActEntity;
                SetContent(win.ActEntity);
            }
        }

        //---------------------------------
        private void BItemMod_Click(object sender, EventArgs e)
        {
            FEditShiftsNames win = new FEditShiftsNames();
            if (win.ShowDialog() == DialogResult.OK)
            {
                ModShiftsNames(win.Sh1Name, win.Sh2Name, win.Sh3Name);
                InitShCols();
            }
        }

        /// <summary>
        /// Renames the three shift types through a stored procedure inside a transaction and
        /// returns false on an SQL error. Only SqlException is caught, so any other exception
        /// reaches the caller.
        /// </summary>
        public bool ModShiftsNames(string name1, string name2, string name3)
        {
            // Empty names are replaced by defaults that match the designer column headers. Each
            // NChar parameter is then sized to its name's length.
            if (name1.Length < 1) name1 = "Zmiana 1";
            if (name2.Length < 1) name2 = "Zmiana 2";
            if (name3.Length < 1) name3 = "Zmiana 3";

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.Query = "EXEC modShiftsNames @Sh1Name, @Sh2Name, @Sh3Name";
                stmt.AddParameter("@Sh1Name", SqlDbType.NChar, name1.Length, name1);
                stmt.AddParameter("@Sh2Name", SqlDbType.NChar, name2.Length, name2);
                stmt.AddParameter("@Sh3Name", SqlDbType.NChar, name3.Length, name3);

                stmt.PrepareQueryAndBeginTransaction();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                // On an SQL error the statement is closed and the error is logged and shown. A
                // rollback is then tried, and a failure in that rollback is also logged and shown.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlex);

                string msg = LC.Localizer["Messages.DbSaveError"] + sqlex.Message;
                TorlafenMessageBox.Show(msg, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception exp)
                {
                    Logs.Log(Logs.LogLevel.Error, exp);
                    TorlafenMessageBox.Show(exp.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            return true;
        }

        //---------------------------------
        private void BItemDel_Click(object sender, EventArgs e)
        {
            // Confirmation is asked before the selection is checked. With no selected entity,
            // nothing is deleted even after the user answers yes.
            if (TorlafenMessageBox.Show(LC.Localizer["Organizer.QDelActShifts"], LC.Localizer["Messages.Question"],
                                     MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes) return;

            Entity owner = entityTreeView1.SelectedEntity;
            if (owner == null) return;
            BaseShifts shifts = new BaseShifts();
            shifts.IdScheduleEntity = owner.IdEntity;
            shifts.EntityType = (short)owner.EntityType;
            // All shifts of the owner, identified by entity id and type, are deleted, and the grid
            // is reloaded only when the deletion reports success.
            if (shifts.DeleteShifts())
                SetContent(owner);
        }

        //---------------------------------
        private void BItemSearch_Click(object sender, EventArgs e)
        {
        }

        //---------------------------------
        private void BItemHelp_Click(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FormNewShift");
        }

        //---------------------------------
        #endregion

        private void entityTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes whose Tag is not an Entity are ignored.
            if (!(e.Node.Tag is Entity tmpEntity)) return;
            // The SelectedItem notice still carries the previous ActIndex. The TotalCount notice
            // below is sent after ActIndex has been set to the new entity's id.
            if (ContentNotify != null) ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.SelectedItem, base.ObjectCount));
            SetContent(tmpEntity);
            base.ActIndex = tmpEntity.IdEntity;
            if (ContentNotify != null) ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.TotalCount, base.ObjectCount));
        }

        //---------------------------------
        /// <summary>Sets the grants for the specific user rights.
        /// For the editing of the shifts in schedules user has to have
        /// enough rights only for the schedule.</summary>
        /// ///
        /// <param name="level">Access level granted for the operator. 
        /// It may be unrestricted, restricted or no rights at all.</param>
        /// 
        /// <returns>True if the rights of the operator
        /// are sufficient to start the plugin.</returns>
        public override bool SetGrants(EUserRightLevel level)
        {
            // None and view-only levels block editing. The method still returns true, so the form
            // opens read-only instead of being refused.
            if (level == EUserRightLevel.UrlNone || level == EUserRightLevel.UrlView)
                mAccessGranted = false;
            else
                mAccessGranted = true;
            return true;
        }

        //---------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewShift));
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.BLine1 = new Torlafen.Kernel.BevelLine();
            this.TabXP_Shifts = new XPTable.Models.Table();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.ColWeekDay = new XPTable.Models.TextColumn();
            this.ColShift1 = new XPTable.Models.TextColumn();
            this.ColShift2 = new XPTable.Models.TextColumn();
            this.ColShift3 = new XPTable.Models.TextColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.entityTreeView1 = new Torlafen.Organizer.EntityTreeView(this.components);
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_Shifts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.AutoScroll = true;
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.BLine1);
            this.panelEx1.Controls.Add(this.TabXP_Shifts);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(230, 25);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(518, 639);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 2;
            // 
            // BLine1
            // 
            this.BLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLine1.Angle = 90;
            this.BLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLine1.Location = new System.Drawing.Point(6, 6);
            this.BLine1.Name = "BLine1";
            this.BLine1.Size = new System.Drawing.Size(500, 22);
            this.BLine1.TabIndex = 2;
            this.BLine1.Text = "Plan pracy zmianowej";
            // 
            // TabXP_Shifts
            // 
            this.TabXP_Shifts.AlternatingRowColor = System.Drawing.Color.Empty;
            this.TabXP_Shifts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabXP_Shifts.ColumnModel = this.columnModel1;
            this.TabXP_Shifts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TabXP_Shifts.FullRowSelect = true;
            this.TabXP_Shifts.GridLines = XPTable.Models.GridLines.Both;
            this.TabXP_Shifts.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabXP_Shifts.Location = new System.Drawing.Point(29, 34);
            this.TabXP_Shifts.MinimumSize = new System.Drawing.Size(100, 100);
            this.TabXP_Shifts.Name = "TabXP_Shifts";
            this.TabXP_Shifts.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.TabXP_Shifts.Size = new System.Drawing.Size(465, 264);
            this.TabXP_Shifts.TabIndex = 181;
            this.TabXP_Shifts.TableModel = this.tableModel1;
            this.TabXP_Shifts.Text = "table1";
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColWeekDay,
            this.ColShift1,
            this.ColShift2,
            this.ColShift3});
            this.columnModel1.HeaderHeight = 36;
            // 
            // ColWeekDay
            // 
            this.ColWeekDay.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColWeekDay.Text = "Dzień tygodnia";
            this.ColWeekDay.Width = 100;
            // 
            // ColShift1
            // 
            this.ColShift1.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColShift1.Text = "Zmiana 1";
            this.ColShift1.Width = 100;
            // 
            // ColShift2
            // 
            this.ColShift2.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColShift2.Text = "Zmiana 2";
            this.ColShift2.Width = 100;
            // 
            // ColShift3
            // 
            this.ColShift3.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColShift3.Text = "Zmiana 3";
            this.ColShift3.Width = 100;
            // 
            // tableModel1
            // 
            this.tableModel1.RowHeight = 28;
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            this.ToolBar.AccessibleName = "DotNetBar Bar";
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.StyleManagerControlled;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemSearch,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(748, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 109;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "bItemAdd";
            this.BItemAdd.Click += new System.EventHandler(this.BItemAdd_Click);
            // 
            // BItemMod
            // 
            this.BItemMod.Enabled = false;
            this.BItemMod.Name = "BItemMod";
            this.BItemMod.Text = "BItemMod";
            this.BItemMod.Click += new System.EventHandler(this.BItemMod_Click);
            // 
            // BItemDel
            // 
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Text = "BItemDel";
            this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
            // 
            // BItemSearch
            // 
            this.BItemSearch.BeginGroup = true;
            this.BItemSearch.Enabled = false;
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "BItemSearch";
            this.BItemSearch.Visible = false;
            this.BItemSearch.Click += new System.EventHandler(this.BItemSearch_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "BItemHelp";
            this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.BeginGroup = true;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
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
            this.expandableSplitter1.Location = new System.Drawing.Point(230, 25);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 639);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 110;
            this.expandableSplitter1.TabStop = false;
            // 
            // entityTreeView1
            // 
            this.entityTreeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.entityTreeView1.FullRowSelect = true;
            this.entityTreeView1.HideSelection = false;
            this.entityTreeView1.Location = new System.Drawing.Point(0, 25);
            this.entityTreeView1.Name = "entityTreeView1";
            this.entityTreeView1.SelectedEntity = null;
            this.entityTreeView1.SelectedLongId = ((long)(-1));
            this.entityTreeView1.Size = new System.Drawing.Size(230, 639);
            this.entityTreeView1.TabIndex = 1;
            this.entityTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.entityTreeView1_AfterSelect);
            // 
            // FormNewShift
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(748, 664);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.entityTreeView1);
            this.Controls.Add(this.ToolBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormNewShift";
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_Shifts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
