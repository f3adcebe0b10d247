/*
 * Runs a card-file screen for alarm definitions. It reads every alarm definition into an in-memory
 * list. It fills a table from that list, filtered by permission, alarm type, the archived toggle
 * and search text. For the selected row it shows the alarm's objects tree and its receiver list.
 * Add, edit, delete, archive and receiver changes go through service save objects. Local data,
 * rows and tags change only when a save returns true, and each such change then posts an AlarmDef
 * card-file message carrying ActIndex. Search builds vehicle and worker match sets once per fill,
 * records which categories matched, and offers those categories back in the find control so the
 * user can narrow the search.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Alarms.Properties;
using Torlafen.BaseForms;
using Torlafen.CardFiles;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Shared.Communication3;
using FentaTo.Communication;
using WebApiLibrary.Permissions;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// Alarm definitions screen. It lists the alarms the user may see, filtered by alarm type, by
    /// the archived toggle and by search text, and shows the selected alarm's vehicles and
    /// receivers. Every successful save posts an AlarmDef card-file message so other clients can
    /// refresh.
    /// </summary>
    public class FAlarms : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// The full result of the last read, including alarms without permission and archived ones.
        /// The table shows only a filtered subset. Add appends to it and delete removes from it, so
        /// it follows local changes until the next LoadAlarms replaces it.
        /// </summary>
        private List<Alarms> mAlarmList = new List<Alarms>();
        /// <summary>
        /// Starts false, so every edit button stays disabled until SetGrants raises it and
        /// EnableButtons runs again.
        /// </summary>
        private bool mAccessGranted;
        /// <summary>
        /// Static, so every FAlarms instance reads and writes the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// False shows only non-archived alarms and applies the text filter. True shows only
        /// archived alarms and ignores the text.
        /// </summary>
        private bool mShowArchived;

        #region Dostępy

        /// <summary>
        /// Holds the categories that matched at least one alarm in the latest fill.
        /// FillFindKeysUnderFindControl turns them into find-control choices.
        /// </summary>
        private HashSet<AlarmFinderKeyType> FindKeys = new HashSet<AlarmFinderKeyType>();
        /// <summary>
        /// Minimum trimmed search length before any filtering happens. Shorter non-empty text is
        /// ignored.
        /// </summary>
        const int FilterCharsCount = 3;
        /// <summary>
        /// Holds the vehicles whose name contains FilterText. It is rebuilt at the start of each
        /// fill and is empty when there is no filter text or no cache.
        /// </summary>
        HashSet<MeasureObjectObj> VehiclesContainsText = new HashSet<MeasureObjectObj>();
        /// <summary>
        /// Holds the worker Index values whose text contains FilterText. They are compared against
        /// receiver IdUser.
        /// </summary>
        HashSet<int> ReciversContainsText = new HashSet<int>();

        /// <summary>
        /// Sets which category FilterAlarm searches. It is reset to All on every text change and
        /// changed only by picking an entry in the find combo.
        /// </summary>
        AlarmFinderKeyType AlarmFinderKey = AlarmFinderKeyType.All;

        #endregion

        #region Cache
        /// <summary>
        /// These stay null until the end of InitContent. The Prepare methods and vehicle matching
        /// cope with that by returning early or matching nothing.
        /// </summary>
        MeasureObjectsCache MeasureObjectsCache;
        OrgUnitCache OrgUnitCache;
        WorkersCache WorkersCache;
        #endregion

        /// <summary>
        /// Tekst po 3 znaku do filtrowania
        /// </summary>
        string FilterText = "";

        /// <summary>
        /// InitializeComponent must run first, because the later calls set images, visibility and
        /// texts on controls it creates. The find handlers are attached last.
        /// </summary>
        public FAlarms()
        {
            InitializeComponent();

            ChangeColors();
            ChangeVisibility();
            Localize();
            // Typing in the find box rebuilds the filter and may refill the table.
            FindMainNew.TBox_Find.TextChanged += FindMain_TextChanged;
            FindMainNew.CBox_Columns.SelectedIndexChanged += FindMain_ComboSelectedIndexChanged;
        }

        /// <summary>
        /// Runs only when a localizer exists. Otherwise the designer texts remain. Each hint is
        /// given a title, an empty middle text and a body text.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Icon = Resources.CardFilesAlarm16Ico;
                Text = LC.Localizer["AlarmMod.FAlarmsMObjTitle"];

                BtnItemAdd.Text = LC.Localizer["AlarmMod.BtnAddAlarmTitle"];

                CBoxAlarmTypeFilter.WatermarkText = LC.Localizer["AlarmMod.ChooseAlarmTypeFilter"];

                AddHint(BtnItemAdd, LC.Localizer["AlarmMod.BtnAddAlarmTitle"],
                    "", LC.Localizer["AlarmMod.BtnAddAlarmHint"]);

                AddHint(BtnItemMod, LC.Localizer["AlarmMod.BtnModAlarmTitle"],
                    "", LC.Localizer["AlarmMod.BtnModAlarmHint"]);

                AddHint(BtnItemDel, LC.Localizer["AlarmMod.BtnDelAlarmTitle"],
                    "", LC.Localizer["AlarmMod.BtnDelAlarmHint"]);

                AddHint(BtnItemArchive, LC.Localizer["CardFiles.ArchiveTitle"],
                    "", LC.Localizer["AlarmMod.BtnArchiveHint"]);

                AddHint(BtnItemArchived, LC.Localizer["CardFiles.ArchivedTitle"],
                    "", LC.Localizer["CardFiles.ShowArchivedHint"]);

                AddHint(BtnItemAlarmTypes, LC.Localizer["AlarmMod.BItemAlarmTypesTitle"],
                    "", LC.Localizer["AlarmMod.BItemAlarmTypesHint"]);

                AddHint(BtnItemHelp, LC.Localizer["CardFiles.HelpTitle"],
                    "", LC.Localizer["CardFiles.HelpHint"]);

                AddHint(BItemWorkers, LC.Localizer["CardFiles.GoToTitle"],
                    "", LC.Localizer["CardFiles.GoToWorkerHint"]);

                AddHint(BtnItemAddReceiver, LC.Localizer["AlarmMod.BtnAddUserTitle"],
                    "", LC.Localizer["AlarmMod.BtnAddUserHint"]);

                AddHint(BtnItemModReceiver, LC.Localizer["AlarmMod.BtnModUserTitle"],
                    "", LC.Localizer["AlarmMod.BtnModUserHint"]);

                AddHint(BtnItemDelReceiver, LC.Localizer["AlarmMod.BtnDelUserTitle"],
                   "", LC.Localizer["AlarmMod.BtnDelUserHint"]);

                // Column headers and the empty-receiver text replace the designer defaults.
                ColAlarm.Text = LC.Localizer["AlarmMod.CardFiles_ColAlarm"];
                ColObjects.Text = LC.Localizer["AlarmMod.CardFiles_ColObjects"];
                ColParams.Text = LC.Localizer["AlarmMod.CardFiles_ColParams"];
                ColTimeOptions.Text = LC.Localizer["AlarmMod.CardFiles_ColTimeOptions"];
                ReceiverList.NoItemsText = LC.Localizer["AlarmMod.ReceiverList_NoItemsText"];
            }
        }

        /// <summary>
        /// Backed by the static field, so the value is shared across instances.
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// Returns null, meaning this form supplies no extra images.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public ContentNotifyArgs ActState
        {
            get { return null; }
        }

        /// <summary>
        /// Sets up the screen in a fixed order. The save handler is attached before the tree is
        /// initialised, then types load before alarms so the type combo exists when the fill reads
        /// it. Always returns true.
        /// </summary>
        public bool InitContent()
        {
            AlarmObjectsTree.SaveObjects += OnAlarmSaveObjects;
            LoadAlarmTypes();
            LoadAlarms();
            FillAlarms();
            // EnableButtons(false) follows because nothing is selected yet, so only Add can be
            // enabled, and only when access is granted and the archived view is off.
            AlarmObjectsTree.InitContent(false);
            EnableButtons(false);

            FindMainNew.SetFocus();

            // The caches are fetched after the first FillAlarms. That fill runs with them still
            // null, and FilterText is still empty then, so the Prepare methods return early.
            MeasureObjectsCache = AGS.CacheMgr.GetCache(CardFiles.Vehicles) as MeasureObjectsCache;
            OrgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            WorkersCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;

            return true;
        }

        /// <summary>
        /// Replaces the Empty16 placeholder images that InitializeComponent assigns with the real
        /// button images.
        /// </summary>
        private void ChangeColors()
        {
            BtnItemAlarmTypes.Image = Resources.DocumentEdit;
            BtnItemAdd.Image = ResData.Properties.Resources.Add16;
            BtnItemMod.Image = ResData.Properties.Resources.Edit16;
            BtnItemDel.Image = ResData.Properties.Resources.Delete16;
            BtnItemArchive.Image = ResData.Properties.Resources.ToArchive16;
            BtnItemArchived.Image = ResData.Properties.Resources.Archive16;
            BtnItemAddReceiver.Image = Resources.UserAdd;
            BtnItemModReceiver.Image = Resources.UserMod;
            BtnItemDelReceiver.Image = Resources.UserDel;
            BtnItemHelp.Image = ResData.Properties.Resources.Info16;
            BItemWorkers.Image = Resources.GoTo;
        }

        /// <summary>
        /// Hides the alarm types button without the Alerts permission. The click handler checks the
        /// same permission again.
        /// </summary>
        private void ChangeVisibility()
        {
            BtnItemAlarmTypes.Visible = BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.Alerts);
        }

        /// <summary>
        /// Only stores the access flag and does not refresh the buttons itself. Always returns
        /// true.
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            // None and Visible give read-only access. Every edit button also depends on
            // mAccessGranted.
            if (level == EUserRightLevel.None || level == EUserRightLevel.Visible)
                mAccessGranted = false;
            else
                mAccessGranted = true;

            return true;
        }

        /// <summary>
        /// The enabled argument means exactly one alarm is selected. For example, with access
        /// granted, the archived view on and an alarm selected, only Archive is enabled. With
        /// access granted, the archived view off and nothing selected, only Add is enabled.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            // Add does not need a selection but is blocked in the archived view. Archive stays
            // available there so archived alarms can be restored.
            BtnItemAdd.Enabled = mAccessGranted && (!mShowArchived);
            BtnItemMod.Enabled = enabled && mAccessGranted && (!mShowArchived);
            BtnItemDel.Enabled = enabled && mAccessGranted && (!mShowArchived);
            BtnItemArchive.Enabled = enabled && mAccessGranted;
            BtnItemAddReceiver.Enabled = enabled && mAccessGranted && (!mShowArchived);
            // Modify and delete receiver also need exactly one receiver row selected. Add receiver
            // needs none.
            BtnItemModReceiver.Enabled = enabled && mAccessGranted && (!mShowArchived) && ReceiverList.SelectedItems.Length == 1;
            BtnItemDelReceiver.Enabled = enabled && mAccessGranted && (!mShowArchived) && ReceiverList.SelectedItems.Length == 1;
        }

        /// <summary>
        /// Rebuilds the type filter combo from the alarm type cache. With no cache, the combo ends
        /// up holding only the "All" item.
        /// </summary>
        private void LoadAlarmTypes()
        {
            CBoxAlarmTypeFilter.Items.Clear();
            AlarmTypeCache cache = AGS.CacheMgr.GetCache(CardFiles.AlarmTypes) as AlarmTypeCache;

            if (cache != null)
            {
                foreach (AlarmTypeObj item in cache.Items)
                {
                    CBoxAlarmTypeFilter.Items.Add(item);
                }
            }

            // Built with default fields apart from the localized name. Inserted after the loop so
            // it sits first whether or not the cache supplied any types.
            AlarmTypeObj o = new AlarmTypeObj();
            o.Name = LC.Localizer["Common.All"];
            CBoxAlarmTypeFilter.Items.Insert(0, o);
        }

        /// <summary>
        /// Replaces the whole list, dropping any local additions or edits. FillAlarms stops early
        /// if the result is null.
        /// </summary>
        private void LoadAlarms()
        {
            BaseAlarmDefinitionRead baseAlarm = new BaseAlarmDefinitionRead();
            mAlarmList = baseAlarm.ReadAlarms();
        }

        /// <summary>
        /// Loads the receiver list and objects tree for one alarm, bracketed by loading and loaded
        /// notifications. The loaded notification carries the current ObjectCount.
        /// </summary>
        public void SetContent(Alarms alarm)
        {
            // A null alarm leaves the current content unchanged.
            if (alarm == null)
                return;

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentLoading, ObjectCount));
            bool editEnabled = true;
            // The objects tree is editable only for fresh alarms in the Standard type group. The
            // buttons are still enabled by EnableButtons.
            if (alarm.Archived != EArchived.Fresh || alarm.TypeGroup != ETypeGroup.Standard)
                editEnabled = false;

            // ActIndex is the id that every later card-file message from this screen carries.
            ActIndex = alarm.IdAlarmDef;
            ReceiverList.RefreshList(alarm.Receivers);
            AlarmObjectsTree.SetContent(alarm.AlarmObjects, editEnabled);
            EnableButtons(true);

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentLoaded, ObjectCount));
        }

        /// <summary>
        /// Resets the detail panes and the selection-dependent buttons, then notifies that content
        /// was cleared without a count.
        /// </summary>
        private void ClearContent()
        {
            ActIndex = -1;
            ReceiverList.ClearList();
            AlarmObjectsTree.ClearContent();
            EnableButtons(false);

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentCleared));
        }

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);
        }

        /// <summary>
        /// Rebuilds the table from mAlarmList. For example, with five alarms where one lacks
        /// permission and one is archived, the archived view off and no search text, three rows are
        /// inserted and ObjectCount becomes 3.
        /// </summary>
        private void FillAlarms()
        {
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.FillStart));
            int alarmCount = 0;

            // FindKeys is rebuilt during the fill, because FilterAlarm adds a key for each
            // category that matched. It must be cleared first, and FillFindKeysUnderFindControl
            // must run after the fill.
            FindKeys.Clear();
            // The match sets are built once here so that FilterAlarm only does lookups for each
            // alarm.
            PrepareVehiclesContainsTekst();
            PrepareReciversContainsTekst();

            // A non-null selection is cast directly to AlarmTypeObj. The combo is filled only with
            // AlarmTypeObj items by LoadAlarmTypes.
            AlarmTypeObj alarmTypeToShow = null;
            if (CBoxAlarmTypeFilter.SelectedItem != null)
                alarmTypeToShow = (AlarmTypeObj)CBoxAlarmTypeFilter.SelectedItem;

            // BeginUpdate batches the clear and inserts into one repaint.
            AlarmList.BeginUpdate();
            AlarmList.TableModel.Clear();
            // EndUpdate must run even on this early exit to balance BeginUpdate.
            if (mAlarmList == null)
            {
                AlarmList.EndUpdate();
                return;
            }
            foreach (Alarms alarm in mAlarmList)
            {
                // Alarms the user has no permission for are skipped and are not counted in
                // ObjectCount.
                if(!alarm.HavePermission())
                    continue;

                // No selection, or the item at index 0, means all types. LoadAlarmTypes inserts an
                // "All" item at position 0 that is built without setting a type.
                if (alarmTypeToShow == null || alarmTypeToShow.Index == 0 || alarm.IdAlarmType == alarmTypeToShow.Index)
                {
                    if (alarm.Archived == EArchived.Archived)
                    {
                        if (mShowArchived)
                        {
                            InsertAlarm(alarm);
                            alarmCount++;
                        }
                    }
                    else
                    {
                        // The text filter applies only to non-archived alarms. With the archived
                        // view on, every archived alarm of the chosen type is shown whatever the
                        // search text.
                        if (!mShowArchived && !FilterAlarm(alarm))
                        {
                            InsertAlarm(alarm);
                            alarmCount++;
                        }
                    }
                }
            }
            AlarmList.EndUpdate();

            // ObjectCount counts inserted rows only, not the whole list.
            ObjectCount = alarmCount;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentLoaded, ObjectCount));
        }

        /// <summary>
        /// Appends one row with the alarm's name, objects, params and time options in black text.
        /// InsertAlarm adds to TableRows, the model assigned to AlarmList, so the row appears in
        /// the table. Row.Tag keeps the Alarms object that the handlers read back.
        /// </summary>
        private void InsertAlarm(Alarms alarm)
        {
            CellStyle styleRow = new CellStyle();
            styleRow.ForeColor = Color.Black;

            Row row = new Row();
            // Each cell holds the same text as both value and display text. ModAlarm later updates
            // only the text of columns 1 to 3.
            row.Cells.AddRange(new Cell[] { new Cell(alarm.Name, alarm.Name, styleRow), new Cell(alarm.GetObjects(), alarm.GetObjects(), styleRow),
                                            new Cell(alarm.ParamsToString(), alarm.ParamsToString(), styleRow), new Cell(alarm.TimeOptionsToString(), alarm.TimeOptionsToString(), styleRow) });

            row.Tag = alarm;
            TableRows.Rows.Add(row);
        }

        /// <summary>
        /// Refreshes the text of the objects, params and time options columns. The name column is
        /// left as it was.
        /// </summary>
        private void ModAlarm(Row row, Alarms sa)
        {
            row.Cells[1].Text = sa.GetObjects();
            row.Cells[2].Text = sa.ParamsToString();
            row.Cells[3].Text = sa.TimeOptionsToString();
        }

        /// <summary>
        /// Opens help under the "FAlarmsMObj" topic.
        /// </summary>
        private void BtnItemHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FAlarmsMObj");
        }

        /// <summary>
        /// Runs the add wizard. Nothing changes locally and no message is posted unless the user
        /// confirms and the save succeeds. The new row is appended at the end without checking the
        /// type or text filter, which apply again at the next fill.
        /// </summary>
        private void OnBtnItemAddClick(object sender, EventArgs e)
        {
            using (FWizAddAlarm FAdd = new FWizAddAlarm())
            {
                FAdd.InitContent();
                if (FAdd.ShowDialog() == DialogResult.OK)
                {
                    BaseAlarmDefinitionSave saSave = new BaseAlarmDefinitionSave();
                    saSave.IdAlarmType = FAdd.Result.IdAlarmType;
                    saSave.Params = FAdd.Result.ParamsToXml();
                    saSave.AlarmObjects = FAdd.Result.AlarmObjects;
                    if (saSave.Save())
                    {
                        // The server-assigned id is read from the save object after a successful
                        // save and copied into the wizard's result.
                        FAdd.Result.IdAlarmDef = saSave.IdAlarmDef.Value;
                        mAlarmList.Add(FAdd.Result);
                        InsertAlarm(FAdd.Result);

                        // The message carries the current ActIndex, which is the previously
                        // selected alarm, not the new IdAlarmDef.
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Add, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                    }
                }
            }
        }

        /// <summary>
        /// Requires exactly one selected row holding an Alarms tag.
        /// </summary>
        private void OnBtnItemModClick(object sender, EventArgs e)
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;

            Row row = AlarmList.SelectedItems[0];
            Alarms alarm = row.Tag as Alarms;
            if (alarm == null)
                return;

            using (FEditAlarm FEdit = new FEditAlarm())
            {
                FEdit.InitContent();
                FEdit.SetContent(alarm);

                // The edit object is built from the dialog result, not from the original alarm, so
                // the dialog's changes are what get saved.
                if (FEdit.ShowDialog() == DialogResult.OK)
                {
                    BaseAlarmDefinitionEdit edit = new BaseAlarmDefinitionEdit();
                    edit.IdAlarmDef = FEdit.Result.IdAlarmDef;
                    edit.IdAlarmType = FEdit.Result.IdAlarmType;
                    edit.Params = FEdit.Result.ParamsToXml();
                    edit.AlarmObjects = FEdit.Result.AlarmObjects;
                    if (edit.Save(true))
                    {
                        // The row tag is replaced with the dialog's result object, so later
                        // selections read the edited copy.
                        alarm = FEdit.Result;
                        row.Tag = alarm;
                        ModAlarm(row, alarm);
                        // Editability of the tree is recomputed with the same rule SetContent
                        // uses.
                        AlarmObjectsTree.SetContent(alarm.AlarmObjects, alarm.Archived == EArchived.Fresh && alarm.TypeGroup == ETypeGroup.Standard);

                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Mod, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                    }
                }
            }
        }

        /// <summary>
        /// Handles the objects tree's SaveObjects event. It returns true only when the server save
        /// succeeds. It returns false when the selection is not exactly one row, when the tag is
        /// not an Alarms, or when the save fails.
        /// </summary>
        private bool OnAlarmSaveObjects()
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return false;

            Row row = AlarmList.SelectedItems[0];
            Alarms alarm = row.Tag as Alarms;
            if (alarm == null)
                return false;

            BaseAlarmDefinitionEdit edit = new BaseAlarmDefinitionEdit();
            edit.IdAlarmDef = alarm.IdAlarmDef;
            edit.IdAlarmType = alarm.IdAlarmType;
            edit.Params = alarm.ParamsToXml();
            // The objects come from the tree's current state. Every other field is copied from the
            // stored alarm.
            edit.AlarmObjects = AlarmObjectsTree.CurrentObjects;
            if (edit.Save(true))
            {
                // The list is refilled in place, so the same list object stays referenced by the
                // alarm.
                alarm.AlarmObjects.Clear();
                alarm.AlarmObjects.AddRange(edit.AlarmObjects);
                ModAlarm(row, alarm);

                // Saving only the vehicles sends ModTypes.Seldom1 rather than Mod. Type, params
                // and id are resent unchanged from the stored alarm.
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Seldom1, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));

                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes the selected alarm after a Yes answer, falling back to archiving if the delete
        /// save fails.
        /// </summary>
        private void OnBtnItemDelClick(object sender, EventArgs e)
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;

            DialogResult dRes = TorlafenMessageBox.Show(LC.Localizer["AlarmMod.QDelAlarm"], LC.Localizer["Messages.Question"],
                                MessageBoxButtons.YesNo, MessageBoxIconA.Question);
            if (dRes == DialogResult.Yes)
            {
                // The row and alarm are read only after the question, from the selection at that
                // moment.
                Row row = AlarmList.SelectedItems[0];
                Alarms alarm = row.Tag as Alarms;

                BaseAlarmDefinitionDel saDel = new BaseAlarmDefinitionDel(alarm.IdAlarmDef);
                // When the delete is refused, the alarm is archived instead. Del is enabled only
                // outside the archived view, so this always moves a fresh alarm to Archived.
                if (saDel.Save() == false)
                {
                    ArchiveAlarm(alarm, row);
                    return;
                }
                // The alarm is removed from the in-memory list and from the table only when the
                // delete succeeded.
                mAlarmList.Remove(alarm);
                // Selections are cleared before the row is removed. ClearContent then resets
                // ActIndex to -1, and that value is what the message below carries.
                AlarmList.TableModel.Selections.Clear();
                AlarmList.TableModel.Rows.Remove(row);
                ClearContent();

                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Del, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            }
        }

        /// <summary>
        /// Archives a fresh alarm, or restores an archived one in the archived view, through
        /// ArchiveAlarm.
        /// </summary>
        private void OnBtnItemArchiveClick(object sender, EventArgs e)
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;

            Row row = AlarmList.SelectedItems[0];
            Alarms alarm = row.Tag as Alarms;
            ArchiveAlarm(alarm, row);
        }

        /// <summary>
        /// Sends the new archive state for one alarm and removes its row. Nothing local changes if
        /// the save fails, and no message is posted then.
        /// </summary>
        private void ArchiveAlarm(Alarms sa, Row row)
        {
            // This toggles the state: Fresh becomes Archived, and anything else becomes Fresh.
            // Either way the row leaves the current view, because each view shows only one state.
            EArchived newValue = EArchived.Fresh;
            if (sa.Archived == EArchived.Fresh)
                newValue = EArchived.Archived;

            // Only the id and the state byte are sent. Type, params and objects are not part of
            // this save.
            BaseAlarmDefinitionEdit edit = new BaseAlarmDefinitionEdit();
            edit.IdAlarmDef = sa.IdAlarmDef;

            // The archive state goes to the server as a byte. Local state and the row change only
            // after the save succeeds.
            if (!edit.Save((byte)newValue))
                return;

            // Clearing selections first and then calling ClearContent leaves ActIndex at -1 for
            // the message below.
            sa.Archived = newValue;
            AlarmList.TableModel.Selections.Clear();
            AlarmList.TableModel.Rows.Remove(row);
            ClearContent();

            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Mod, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
        }

        /// <summary>
        /// Switches between the archived and non-archived views.
        /// </summary>
        private void OnBtnItemArchivedClick(object sender, EventArgs e)
        {
            mShowArchived = !mShowArchived;
            // Toggling the archived view reloads from the source, so any in-memory changes are
            // replaced.
            ClearContent();
            LoadAlarms();
            FillAlarms();
            // EnableButtons runs after the flag flips, so Add picks up the new view state.
            EnableButtons(false);
        }

        /// <summary>
        /// Opens the alarm types editor only with the Alerts permission. It runs modally and is
        /// disposed right after it closes.
        /// </summary>
        private void OnBtnItemAlarmTypesClick(object sender, EventArgs e)
        {
            if (BradeZaPermissions.Instance.TryIsPermitted(ClientPermission.Alerts))
            {
                FAlarmTypes frm = new FAlarmTypes();
                frm.InitContent();
                frm.ShowDialog();
                frm.Dispose();

                // Types are reloaded after the dialog closes, since it may have changed them.
                // Clearing the combo here loses the current type selection.
                LoadAlarmTypes();
            }
        }

        /// <summary>
        /// Shows details only for exactly one selected row. Zero or several selected rows clear the
        /// panes.
        /// </summary>
        private void OnAlarmSelectionChanged(object sender, SelectionEventArgs e)
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
            {
                ClearContent();
                return;
            }

            Row row = AlarmList.SelectedItems[0];
            Alarms sa = row.Tag as Alarms;
            SetContent(sa);
        }

        /// <summary>
        /// Adds a receiver to the selected alarm after the receiver dialog returns OK and the save
        /// succeeds.
        /// </summary>
        private void OnBtnItemAddReceiverClick(object sender, EventArgs e)
        {
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;

            Row rowAlarm = AlarmList.SelectedItems[0];
            Alarms sa = rowAlarm.Tag as Alarms;

            FGetReceiver frm = new FGetReceiver();
            frm.InitContent();
            // -1 opens the receiver dialog for a new receiver. The current receivers are passed in
            // alongside it.
            frm.SetContent(-1, ReceiverList.Receivers);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The save takes the alarm id, the chosen user and the message type narrowed to a
                // byte.
                BaseAlarmReceiverSave baSave = new BaseAlarmReceiverSave();
                baSave.IdAlarmDef = sa.IdAlarmDef;
                baSave.IdUser = frm.Result;
                baSave.MsgType = (byte)frm.MsgType;

                if (baSave.Save())
                {
                    AlarmReceiver ar = new AlarmReceiver();
                    // The ids and message type are taken from the save object after the save, not
                    // from the dialog.
                    ar.IdUser = baSave.IdUser.Value;
                    ar.IdReceiver = baSave.IdReceiver.Value;
                    // -1 fills fields this screen does not know for a newly added receiver.
                    ar.IdMeasureObject = -1;
                    ar.IdOwner = -1;
                    ar.MsgType = (AlarmMsgType)baSave.MsgType.Value;
                    
                    
                    // Updating both the control and the alarm's Receivers list keeps them
                    // matching, so reselecting the alarm shows the new receiver.
                    ReceiverList.AddReceiver(ar);
                    sa.Receivers.Add(ar);

                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Mod, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                }
            }
        }

        private void OnBTnItemModReceiver(object sender, EventArgs e)
        {
            // These guards repeat the button enable rules because the handler can be reached
            // without the button state being current.
            if(mShowArchived)
                return;
            if (ReceiverList.SelectedReceiverId == -1)
                return;
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;
            // The receiver row comes from the receiver list's own selection, not from
            // SelectedReceiverId.
            Row rowReceiver = ReceiverList.SelectedItems[0];
            AlarmReceiver ar = rowReceiver.Tag as AlarmReceiver;

            FGetReceiver frm = new FGetReceiver();
            frm.InitContent();
            // The dialog opens preset with the receiver's current user and message type.
            frm.SetContent(ar.IdUser, ar.MsgType);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Only the receiver id and message type are sent, so this edit changes the message
                // type and not the user.
                BaseAlarmReceiverSave baSave = new BaseAlarmReceiverSave();
                baSave.IdReceiver = ar.IdReceiver;
                baSave.MsgType = (byte)frm.MsgType;

                if (baSave.Modify())
                {
                    // The receiver object is updated in place, so the alarm's Receivers list sees
                    // the change too.
                    ar.MsgType = frm.MsgType;
                    ReceiverList.RefreshItem(rowReceiver);

                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Mod, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                }
            }
        }

        /// <summary>
        /// Deletes the selected receiver after a Yes answer and a successful save.
        /// </summary>
        private void OnBtnItemDelReceiverClick(object sender, EventArgs e)
        {
            if (mShowArchived)
                return;
            if (ReceiverList.SelectedReceiverId == -1)
                return;
            if (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1)
                return;

            DialogResult dRes = TorlafenMessageBox.Show(LC.Localizer["AlarmMod.QDelReceiver"], LC.Localizer["Messages.Question"],
                                MessageBoxButtons.YesNo, MessageBoxIconA.Question);
            if (dRes == DialogResult.Yes)
            {
                BaseAlarmReceiverDel baDel = new BaseAlarmReceiverDel(ReceiverList.SelectedReceiverId);

                if (baDel.Save())
                {
                    // The receiver object is captured before Remove so it can still be removed
                    // from the alarm's Receivers list afterwards.
                    AlarmReceiver ar = ReceiverList.SelectedItems[0].Tag as AlarmReceiver;
                    ReceiverList.Remove(ReceiverList.SelectedReceiverId);
                    (AlarmList.SelectedItems[0].Tag as Alarms).Receivers.Remove(ar);

                    // The button state is recomputed after removal because the receiver selection
                    // is now gone.
                    EnableButtons(true);

                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AlarmDef, ModTypes.Mod, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
                }
            }
        }

        /// <summary>
        /// Receiver selection changes only refresh the button states. The detail panes are left as
        /// they are.
        /// </summary>
        private void OnSelectedReceiverChcanged(object sender, SelectionEventArgs e)
        {
            // Receiver buttons follow the alarm selection. EnableButtons also requires exactly one
            // selected receiver for modify and delete.
            bool en = (AlarmList.SelectedItems.Length == 0 || AlarmList.SelectedItems.Length > 1) ? false : true;
            EnableButtons(en);
        }

        /// <summary>
        /// Asks the host to navigate to a worker card, using FPersonals access as the gate.
        /// </summary>
        private void OnBtnGoToWorkersClick(object sender, EventArgs e)
        {
            // With no receiver selected, worker 0 and the current user's owner are sent. A
            // selected receiver whose worker is in the cache uses that worker's owner.
            int idWorker = 0;
            int idOwner = AGS.Glob.User.IdOwner;
            if (ReceiverList.SelectedReceiverId != -1)
            {
                AlarmReceiver ar = ReceiverList.SelectedItems[0].Tag as AlarmReceiver;
                if (ar != null)
                {
                    idWorker = ar.IdUser;
                    // The workers cache is fetched here rather than taken from the WorkersCache
                    // field, so this works even before InitContent has set the field.
                    WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
                    if (cache != null)
                    {
                        WorkerCacheObj worker = cache.TryGetItem(idWorker);
                        if (worker != null)
                            idOwner = worker.IdOwner;
                    }
                }
            }

            if (FormMessage != null)
            {
                // Navigation needs form access to FPersonals, checked only when a FormMessage
                // handler is attached.
                if (!AGS.Glob.User.AccessToForm("FPersonals"))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // Sends the worker id and owner with this form's IdForm. Nothing is sent when no
                // FormMessage handler is attached.
                FormMessage(this, new FormMessageArgs(idWorker, EFormMessageType.UserDefinedMsg1, Info.IdForm, FormMessageArgs.GetId(1500, 1503), idOwner));
            }
        }

        /// <summary>
        /// Changing the type filter reloads from the source and refills, clearing the current
        /// selection.
        /// </summary>
        private void OnAlarmTypeChange(object sender, EventArgs e)
        {
            ClearContent();
            LoadAlarms();
            FillAlarms();
            EnableButtons(false);
        }

        /// <summary>
        /// Narrows the search to the category picked in the find combo and refills the table.
        /// </summary>
        private void FindMain_ComboSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbox = sender as ComboBox;
            if (cbox==null)
                return;

            ColumnItem cItem = cbox.SelectedItem as ColumnItem;
            if (cItem == null)
                return;

            if (cItem.ColumnIndex < 0)
                return;

            // The combo's ColumnIndex is the AlarmFinderKeyType value set in
            // FillFindKeysUnderFindControl. Negative indexes are ignored.
            AlarmFinderKey = (AlarmFinderKeyType)cItem.ColumnIndex;
            // The find combo entries are not rebuilt here, so they keep offering the categories
            // found by the last text change.
            FillAlarms();
        }

        /// <summary>
        /// Applies the trimmed search text. Each call starts again from the All category.
        /// </summary>
        private void FindMain_TextChanged(object sender, EventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (tbx == null)
                return;

            AlarmFinderKey = AlarmFinderKeyType.All;
            FilterText = tbx.Text.Trim();
            // Text of one or two characters leaves FilterText empty and returns without refilling,
            // so the list keeps its last contents until a third character is typed. AlarmFinderKey
            // has already been reset to All at this point.
            if (FilterText.Length < FilterCharsCount && FilterText.Length > 0)
            {
                FilterText = "";
                return;
            }
 
            // Reached with length 0 or with at least FilterCharsCount characters. An empty box
            // clears the filter, and the fill below then shows every alarm again.
            if (FilterText.Length < FilterCharsCount)
                FilterText = "";

            // The fill rebuilds FindKeys as a side effect of FilterAlarm. The All entry is added
            // afterwards, so it is never searched as a key of its own.
            FillAlarms();

            // All is offered as a choice only when matches came from more than one category. For
            // example, matches by name and by vehicle give three entries; matches by name only
            // give one.
            if (FindKeys.Count > 1)
                FindKeys.Add(AlarmFinderKeyType.All);

            FillFindKeysUnderFindControl();
        }

        /// <summary>
        /// Builds one find-combo entry per key in FindKeys. The header text combines the search
        /// text with the category label from AlarmFinderKeyTypesDict.
        /// </summary>
        private void FillFindKeysUnderFindControl()
        {
            List<ColumnItem> items = new List<ColumnItem>();
            foreach (AlarmFinderKeyType key in FindKeys)
            {
                ColumnItem cItem = new ColumnItem();
                cItem.ColumnHeaderText = string.Format("{0}     Szukaj {1}", FilterText,
                    AlarmFinderKeyTypesDict.Dict[key]);

                // The item index stores the key so that selecting it restores the filter category.
                cItem.ColumnIndex = (int)key;

                items.Add(cItem);
            }
            // SetColumns receives the full new list of entries. With no matches, FindKeys is empty
            // and an empty list is passed.
            FindMainNew.SetColumns(items);
        }

        /// <summary>
        /// Returns false when there is no filter text, so nothing is hidden without a search.
        /// </summary>
        bool FilterAlarm(Alarms alarm)
        {

            if (string.IsNullOrEmpty(FilterText))
                return false;

            // A category is searched only when AlarmFinderKey is that category or All.
            bool filteredByAlarm = AlarmFinderKey == AlarmFinderKeyType.Alarm || AlarmFinderKey == AlarmFinderKeyType.All ? FindAlarmByAlarmName(alarm) : false;
            // All three categories are evaluated before any key is added, so one alarm can record
            // up to three categories in FindKeys.
            bool filteredByVehicle = AlarmFinderKey == AlarmFinderKeyType.Vehicle || AlarmFinderKey == AlarmFinderKeyType.All ? FindAlarmByVehicles(alarm) : false;
            bool filteredByReceiver = AlarmFinderKey == AlarmFinderKeyType.Person || AlarmFinderKey == AlarmFinderKeyType.All ? FindAlarmByPersons(alarm) : false;

            if (filteredByAlarm)
                FindKeys.Add(AlarmFinderKeyType.Alarm);
            if (filteredByVehicle)
                FindKeys.Add(AlarmFinderKeyType.Vehicle);
            if (filteredByReceiver)
                FindKeys.Add(AlarmFinderKeyType.Person);

            // The return value is true when the alarm should be hidden, which is when no selected
            // category matched.
            if (!filteredByAlarm && !filteredByVehicle && !filteredByReceiver)
                return true;

            return false;
        }

        /// <summary>
        /// Collects the cached vehicles whose Name contains the filter text.
        /// </summary>
        void PrepareVehiclesContainsTekst()
        {
            VehiclesContainsText.Clear();
            if (string.IsNullOrEmpty(FilterText))
                return;
            if (MeasureObjectsCache == null)
                return;

            // For example, a filter of "abc" matches the names "ABC-1" and "xAbcx" but not "ab c".
            foreach (MeasureObjectObj obj in MeasureObjectsCache.Items)
            {
                // Matching is a case-insensitive substring match. The set is built once per fill
                // rather than once per alarm.
                if (obj.Name.IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    VehiclesContainsText.Add(obj);
                }
            }
        }

        /// <summary>
        /// Collects the workers whose ToString text contains the filter text.
        /// </summary>
        void PrepareReciversContainsTekst()
        {
            ReciversContainsText.Clear();
            if (string.IsNullOrEmpty(FilterText))
                return;
            if (WorkersCache == null)
                return;

            foreach (WorkerCacheObj obj in WorkersCache.Items)
            {
                // Workers are matched on their ToString text, and the set stores worker indexes
                // for comparison with receiver IdUser.
                if (obj.ToString().IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    ReciversContainsText.Add(obj.Index);
                }
            }
        }

        /// <summary>
        /// Does a case-insensitive substring test on the alarm name.
        /// </summary>
        bool FindAlarmByAlarmName(Alarms alarm)
        {
            if (alarm.Name.IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) == -1)
                return false;

            return true;
        }

        /// <summary>
        /// Reports whether any vehicle from the prepared match set is assigned to the alarm. With
        /// no filter text or no vehicle cache the set is empty and this returns false.
        /// </summary>
        bool FindAlarmByVehicles(Alarms alarm)
        {
            // Vehicle assignment is resolved through AlarmRelation with the org unit cache, so a
            // vehicle may match through its org unit.
            AlarmRelation ar = new AlarmRelation(alarm);
            foreach (MeasureObjectObj obj in VehiclesContainsText)
            {
                if(ar.IsVehicleAssigned(obj, OrgUnitCache))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reports whether any receiver's IdUser is in the prepared worker set. An alarm with no
        /// receivers never matches.
        /// </summary>
        bool FindAlarmByPersons(Alarms alarm)
        {
            foreach (AlarmReceiver ar in alarm.Receivers)
            {
                // Any one matching receiver is enough.
                if (ReciversContainsText.Contains(ar.IdUser))
                    return true;
            }

            return false;
        }

        #region Designer

        /// <summary>
        /// Owns the components created with the container, such as ReceiverList. Dispose releases
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Bar bar1;
        private ButtonItem BtnItemAdd;
        private ButtonItem BtnItemMod;
        private ButtonItem BtnItemDel;
        private ButtonItem BtnItemArchive;
        private ButtonItem BtnItemArchived;
        private ButtonItem BtnItemAlarmTypes;
        private ButtonItem BtnItemHelp;
        /// <summary>
        /// Public, unlike the other controls, so it can be reached from outside the form.
        /// </summary>
        public PanelEx BackPanel;
        private Table AlarmList;
        private TextColumn ColAlarm;
        private TextColumn ColParams;
        private ColumnModel TableColumns;
        /// <summary>
        /// The model InsertAlarm adds rows to. InitializeComponent assigns it as
        /// AlarmList.TableModel.
        /// </summary>
        private TableModel TableRows;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// Shows the selected alarm's receivers. SelectedReceiverId starts at -1, which the
        /// receiver handlers treat as nothing selected.
        /// </summary>
        private ReceiverListEx ReceiverList;
        private Bar bar2;
        private ButtonItem BtnItemAddReceiver;
        private ButtonItem BtnItemDelReceiver;
        private TextColumn ColObjects;
        /// <summary>
        /// Shows and edits the selected alarm's objects, and raises SaveObjects, which
        /// OnAlarmSaveObjects handles.
        /// </summary>
        private AlarmObjects AlarmObjectsTree;
        private TextColumn ColTimeOptions;
        private ButtonItem BItemWorkers;
        private ComboBoxItem CBoxAlarmTypeFilter;
        private ButtonItem BtnItemModReceiver;
        /// <summary>
        /// The search control inside the toolbar. Its text box and column combo drive the text
        /// filter.
        /// </summary>
        private FindSpecial FindMainNew;
        private ControlContainerItem controlContainerItem2;
        private LabelItem labelItem1;

        /// <summary>
        /// Disposes the component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A top toolbar holds the alarm buttons, the type combo and the find
        /// control. Below it, a horizontal split puts the alarm table above a vertical split of the
        /// objects tree and the receiver pane. The receiver pane has its own toolbar. Button images
        /// start as placeholders and the designer texts stay unless Localize replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bar1 = new Bar();
            BtnItemAdd = new ButtonItem();
            BtnItemMod = new ButtonItem();
            BtnItemDel = new ButtonItem();
            BtnItemArchive = new ButtonItem();
            BtnItemArchived = new ButtonItem();
            BtnItemAlarmTypes = new ButtonItem();
            CBoxAlarmTypeFilter = new ComboBoxItem();
            labelItem1 = new LabelItem();
            controlContainerItem2 = new ControlContainerItem();
            FindMainNew = new FindSpecial();
            BtnItemHelp = new ButtonItem();
            BackPanel = new PanelEx();
            splitContainer1 = new SplitContainer();
            AlarmList = new Table();
            TableColumns = new ColumnModel();
            ColAlarm = new TextColumn();
            ColObjects = new TextColumn();
            ColParams = new TextColumn();
            ColTimeOptions = new TextColumn();
            TableRows = new TableModel();
            splitContainer2 = new SplitContainer();
            AlarmObjectsTree = new AlarmObjects();
            ReceiverList = new ReceiverListEx(components);
            bar2 = new Bar();
            BtnItemAddReceiver = new ButtonItem();
            BtnItemModReceiver = new ButtonItem();
            BtnItemDelReceiver = new ButtonItem();
            BItemWorkers = new ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(bar1)).BeginInit();
            bar1.SuspendLayout();
            BackPanel.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(AlarmList)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ReceiverList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bar2)).BeginInit();
            SuspendLayout();
            // 
            // bar1
            // 
            bar1.AntiAlias = true;
            bar1.Controls.Add(FindMainNew);
            bar1.Dock = DockStyle.Top;
            bar1.Items.AddRange(new BaseItem[] {
                BtnItemAdd,
                BtnItemMod,
                BtnItemDel,
                BtnItemArchive,
                BtnItemArchived,
                BtnItemAlarmTypes,
                CBoxAlarmTypeFilter,
                labelItem1,
                controlContainerItem2,
                BtnItemHelp});
            bar1.Location = new Point(0, 0);
            bar1.Name = "bar1";
            bar1.Size = new Size(990, 28);
            bar1.Stretch = true;
            bar1.Style = eDotNetBarStyle.StyleManagerControlled;
            bar1.TabIndex = 0;
            bar1.TabStop = false;
            bar1.Text = "bar1";
            // 
            // BtnItemAdd
            // 
            BtnItemAdd.ButtonStyle = eButtonStyle.ImageAndText;
            BtnItemAdd.Image = Resources.Empty16;
            BtnItemAdd.Name = "BtnItemAdd";
            BtnItemAdd.Click += OnBtnItemAddClick;
            // 
            // BtnItemMod
            // 
            BtnItemMod.Image = Resources.Empty16;
            BtnItemMod.Name = "BtnItemMod";
            BtnItemMod.Click += OnBtnItemModClick;
            // 
            // BtnItemDel
            // 
            BtnItemDel.Image = Resources.Empty16;
            BtnItemDel.Name = "BtnItemDel";
            BtnItemDel.Click += OnBtnItemDelClick;
            // 
            // BtnItemArchive
            // 
            BtnItemArchive.BeginGroup = true;
            BtnItemArchive.Image = Resources.Empty16;
            BtnItemArchive.Name = "BtnItemArchive";
            BtnItemArchive.Click += OnBtnItemArchiveClick;
            // 
            // BtnItemArchived
            // 
            BtnItemArchived.Image = Resources.Empty16;
            BtnItemArchived.Name = "BtnItemArchived";
            BtnItemArchived.Click += OnBtnItemArchivedClick;
            // 
            // BtnItemAlarmTypes
            // 
            BtnItemAlarmTypes.BeginGroup = true;
            BtnItemAlarmTypes.Image = Resources.Empty16;
            BtnItemAlarmTypes.Name = "BtnItemAlarmTypes";
            BtnItemAlarmTypes.Click += OnBtnItemAlarmTypesClick;
            // 
            // CBoxAlarmTypeFilter
            // 
            CBoxAlarmTypeFilter.BeginGroup = true;
            CBoxAlarmTypeFilter.ComboWidth = 200;
            CBoxAlarmTypeFilter.DropDownHeight = 106;
            CBoxAlarmTypeFilter.ItemHeight = 17;
            CBoxAlarmTypeFilter.Name = "CBoxAlarmTypeFilter";
            CBoxAlarmTypeFilter.SelectedIndexChanged += OnAlarmTypeChange;
            // 
            // labelItem1
            // 
            labelItem1.Name = "labelItem1";
            labelItem1.Width = 70;
            // 
            // controlContainerItem2
            // 
            controlContainerItem2.AllowItemResize = false;
            controlContainerItem2.Control = FindMainNew;
            controlContainerItem2.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem2.Name = "controlContainerItem2";
            // 
            // FindMainNew
            // 
            FindMainNew.Location = new Point(431, 3);
            FindMainNew.Name = "FindMainNew";
            FindMainNew.Size = new Size(160, 20);
            FindMainNew.TabIndex = 2;
            // 
            // BtnItemHelp
            // 
            BtnItemHelp.Image = Resources.Empty16;
            BtnItemHelp.ItemAlignment = eItemAlignment.Far;
            BtnItemHelp.Name = "BtnItemHelp";
            BtnItemHelp.Click += BtnItemHelpClick;
            // 
            // BackPanel
            // 
            BackPanel.CanvasColor = SystemColors.Control;
            BackPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            BackPanel.Controls.Add(splitContainer1);
            BackPanel.Dock = DockStyle.Fill;
            BackPanel.Location = new Point(0, 28);
            BackPanel.Name = "BackPanel";
            BackPanel.Size = new Size(990, 471);
            BackPanel.Style.Alignment = StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;
            BackPanel.TabIndex = 1;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(AlarmList);
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new Size(990, 471);
            splitContainer1.SplitterDistance = 230;
            splitContainer1.TabIndex = 227;
            // 
            // AlarmList
            // 
            AlarmList.AlternatingRowColor = Color.WhiteSmoke;
            AlarmList.ColumnModel = TableColumns;
            AlarmList.Dock = DockStyle.Fill;
            AlarmList.EnableToolTips = true;
            AlarmList.FullRowSelect = true;
            AlarmList.GridLines = GridLines.Both;
            AlarmList.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            AlarmList.Location = new Point(0, 0);
            AlarmList.Name = "AlarmList";
            AlarmList.NoItemsText = "";
            AlarmList.Size = new Size(990, 230);
            AlarmList.TabIndex = 226;
            AlarmList.TableModel = TableRows;
            AlarmList.Text = "table1";
            AlarmList.UnfocusedSelectionBackColor = SystemColors.Highlight;
            AlarmList.UnfocusedSelectionForeColor = SystemColors.HighlightText;
            AlarmList.SelectionChanged += OnAlarmSelectionChanged;
            // 
            // TableColumns
            // 
            TableColumns.Columns.AddRange(new Column[] {
                ColAlarm,
                ColObjects,
                ColParams,
                ColTimeOptions});
            TableColumns.HeaderHeight = 30;
            // 
            // ColAlarm
            // 
            ColAlarm.Editable = false;
            ColAlarm.IsHidden = false;
            ColAlarm.Text = "Alarm";
            ColAlarm.Width = 300;
            // 
            // ColObjects
            // 
            ColObjects.Editable = false;
            ColObjects.IsHidden = false;
            ColObjects.Text = "Obiekty";
            ColObjects.Width = 150;
            // 
            // ColParams
            // 
            ColParams.Editable = false;
            ColParams.IsHidden = false;
            ColParams.Text = "Parametry";
            ColParams.Width = 300;
            // 
            // ColTimeOptions
            // 
            ColTimeOptions.Editable = false;
            ColTimeOptions.IsHidden = false;
            ColTimeOptions.Text = "Opcje generowania";
            ColTimeOptions.Width = 250;
            // 
            // TableRows
            // 
            TableRows.RowHeight = 38;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(AlarmObjectsTree);
            splitContainer2.Panel2.Controls.Add(ReceiverList);
            splitContainer2.Panel2.Controls.Add(bar2);
            splitContainer2.Size = new Size(990, 237);
            splitContainer2.SplitterDistance = 759;
            splitContainer2.TabIndex = 0;
            // 
            // AlarmObjectsTree
            // 
            AlarmObjectsTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            AlarmObjectsTree.Location = new Point(0, 0);
            AlarmObjectsTree.Name = "AlarmObjectsTree";
            AlarmObjectsTree.Size = new Size(757, 237);
            AlarmObjectsTree.TabIndex = 0;
            // 
            // ReceiverList
            // 
            ReceiverList.AlternatingRowColor = Color.FromArgb(244, 244, 244);
            ReceiverList.Dock = DockStyle.Fill;
            ReceiverList.EnableWordWrap = true;
            ReceiverList.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            ReceiverList.FullRowSelect = true;
            ReceiverList.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            ReceiverList.HeaderStyle = ColumnHeaderStyle.None;
            ReceiverList.Location = new Point(0, 25);
            ReceiverList.Name = "ReceiverList";
            ReceiverList.NoItemsText = "Dodaj odbiorcę alarmu";
            ReceiverList.SelectedReceiverId = -1;
            ReceiverList.Size = new Size(227, 212);
            ReceiverList.TabIndex = 238;
            ReceiverList.Text = "receiverList1";
            ReceiverList.UnfocusedSelectionBackColor = SystemColors.Highlight;
            ReceiverList.UnfocusedSelectionForeColor = SystemColors.HighlightText;
            ReceiverList.SelectionChanged += OnSelectedReceiverChcanged;
            // 
            // bar2
            // 
            bar2.AntiAlias = true;
            bar2.Dock = DockStyle.Top;
            bar2.Items.AddRange(new BaseItem[] {
                BtnItemAddReceiver,
                BtnItemModReceiver,
                BtnItemDelReceiver,
                BItemWorkers});
            bar2.Location = new Point(0, 0);
            bar2.Name = "bar2";
            bar2.Size = new Size(227, 25);
            bar2.Stretch = true;
            bar2.Style = eDotNetBarStyle.StyleManagerControlled;
            bar2.TabIndex = 239;
            bar2.TabStop = false;
            bar2.Text = "bar2";
            // 
            // BtnItemAddReceiver
            // 
            BtnItemAddReceiver.Image = Resources.Empty16;
            BtnItemAddReceiver.Name = "BtnItemAddReceiver";
            BtnItemAddReceiver.Click += OnBtnItemAddReceiverClick;
            // 
            // BtnItemModReceiver
            // 
            BtnItemModReceiver.Image = Resources.Empty16;
            BtnItemModReceiver.Name = "BtnItemModReceiver";
            BtnItemModReceiver.Text = "buttonItem1";
            BtnItemModReceiver.Click += OnBTnItemModReceiver;
            // 
            // BtnItemDelReceiver
            // 
            BtnItemDelReceiver.Image = Resources.Empty16;
            BtnItemDelReceiver.Name = "BtnItemDelReceiver";
            BtnItemDelReceiver.Click += OnBtnItemDelReceiverClick;
            // 
            // BItemWorkers
            // 
            BItemWorkers.BeginGroup = true;
            BItemWorkers.Image = Resources.Empty16;
            BItemWorkers.Name = "BItemWorkers";
            BItemWorkers.Click += OnBtnGoToWorkersClick;
            // 
            // FAlarms
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(990, 499);
            Controls.Add(BackPanel);
            Controls.Add(bar1);
            Name = "FAlarms";
            Text = "FAlarms";
            ((System.ComponentModel.ISupportInitialize)(bar1)).EndInit();
            bar1.ResumeLayout(false);
            BackPanel.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(AlarmList)).EndInit();
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ReceiverList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bar2)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
