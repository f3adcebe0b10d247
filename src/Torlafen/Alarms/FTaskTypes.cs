/*
 * Lists alarm task types from the TaskTypes cache in a table, loads the selected row's TaskType
 * into the property grid for editing, and adds, saves or deletes types through BaseTaskTypeSave,
 * BaseTaskTypeEdit and BaseTaskTypeDel objects. Each row's Tag holds the TaskType the grid edits,
 * so unsaved edits live in that object. mChanged marks such edits: grid changes set it, and a
 * successful save, a discard or a delete clears it. Selection changes and OK check it and ask
 * whether to save. InitContent must run after construction, because it builds the columns and the
 * icon that row building relies on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.LangTools;
using XPTable.Models;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CardFiles;
using FentaTo;


namespace Torlafen.Alarms
{
    public partial class FTaskTypes : Form, ILocalizable, IFormInitialize  
    {
        /// <summary>
        /// True while the grid has edited the selected TaskType and that edit has not been saved or
        /// discarded.
        /// </summary>
        private bool mChanged;

        public FTaskTypes()
        {
            InitializeComponent();
            // Runs after InitializeComponent so localized texts replace the designer texts; with
            // no localizer the designer texts stay.
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["AlarmMod.FTaskTypesTitle"];
                BLineTaskTypes.Text   = LC.Localizer["AlarmMod.BLineTaskTypes"];
                BLineProp.Text        = LC.Localizer["AlarmMod.BLineProp"];
                BtnAdd.Text           = LC.Localizer["AlarmMod.BtnAddTask"];
                BtnDel.Text           = LC.Localizer["AlarmMod.BtnDelTask"];
                BtnSave.Text          = LC.Localizer["AlarmMod.BtnSave"];
            }
        }

        // metoda do IFormInitilize
        // Nadanie w³aœciwoœci formatki
        public bool InitContent()
        { 
            
           // Column 0 holds the icon and column 1 the name; every Row built in this class follows
           // this order, and SaveMod writes the name back to Cells[1].
           BrwsTable.AddColumn(new ImageColumn("", 24));           
           BrwsTable.AddColumn(new TextColumn(LC.Localizer["AlarmMod.TTNameCol"], 380));
            
           BrwsTable.TableModel.RowHeight = 24;
           // Must come before FillTaskTypesList, which reads Images[0] for every row.
           GroupIcoList.Images.Add(Properties.Resources.BlueFlag16);             
           
           FillTaskTypesList();
           BtnSave.Enabled = false;
           BtnDel.Enabled = false;
           return true;
        }

        // Zape³nieni listy typów alarmów
        private void FillTaskTypesList()
        {
            // If the cache is not a TaskTypeCache, the table is left as it was.
            TaskTypeCache lTaskTypes = AGS.CacheMgr.GetCache(DataTypes.CardFiles.TaskTypes, CacheRefreshType.Refresh) as TaskTypeCache;
            
            if (lTaskTypes == null)
                return;

            BrwsTable.BeginUpdate();
            // Clearing first keeps a repeated fill from duplicating rows.
            BrwsTable.TableModel.Clear();

            foreach (TaskTypeObj taskObj in lTaskTypes.Items)
            {
                TaskType lTaskType = new TaskType(taskObj);
                Row lRow = new Row(new Cell[]
                                   {
                                     new Cell("", GroupIcoList.Images[0]),
                                     new Cell(lTaskType.Name)  
                                   });

                lRow.Editable = false;
                // The grid edits this object itself, so the row keeps any pending changes until
                // they are saved or rebuilt from the cache.
                lRow.Tag = lTaskType;
                BrwsTable.AddRow(lRow);
            }
            BrwsTable.EndUpdate();   
        }

        // Zmiana zaznaczenia w BrwsTable
        private void BrwsTable_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // je¿eli stan nie siê nie zmieni³ 
            if (e.NewSelectedIndicies.Length == e.OldSelectedIndicies.Length && e.NewSelectedIndicies[0] == e.OldSelectedIndicies[0])
                return;
            if (BrwsTable.SelectedItems.Length == 0)
                return;

            Row lRow;
            if (mChanged)
            {
                DialogResult lRes = TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ATTaskTypeChanged"], LC.Localizer["Messages.Warning"],
                                                        MessageBoxButtons.YesNoCancel, MessageBoxIconA.Warning);
                // At this point the grid still holds the old row's TaskType, so SaveMod saves the
                // old row and updates its name cell.
                if (lRes == DialogResult.Yes)
                    SaveMod(e.OldSelectedIndicies[0]);
                else
                {
                    if (lRes == DialogResult.Cancel)
                    {
                        // SelectCell raises SelectionChanged again; clearing the flag keeps that
                        // nested call from asking again and lets it reload the old row into the
                        // grid, then the flag is set back so the edits stay pending.
                        mChanged = false;
                        BrwsTable.TableModel.Selections.SelectCell(e.OldSelectedIndicies[0], 1);
                        mChanged = true;
                        return;
                    }
                    // "No" discards the edits: the grid edited the old row's tag, so that tag is made
                    // again from the cache, the flag is cleared, and the grid is reloaded from the
                    // new row's tag below.
                    lRow = BrwsTable.TableModel.Rows[e.OldSelectedIndicies[0]];
                    lRow.Tag = new TaskType((AGS.CacheMgr.GetCache(DataTypes.CardFiles.TaskTypes) as TaskTypeCache)[((TaskType)lRow.Tag).IdTaskType]);
                    mChanged = false;
                    BtnSave.Enabled = false;
                }
            }

            lRow = BrwsTable.SelectedItems[0];
            if (lRow == null)
            {
                PropertyGrid.SelectedObject = null;
                BtnDel.Enabled = false;
                return;
            }
            PropertyGrid.SelectedObject = lRow.Tag;
            // Delete is enabled only when the row's Tag is a TaskType.
            BtnDel.Enabled = (lRow.Tag is TaskType);
        }

        // Zapis nowego obiektu
        private TaskType SaveNewTaskType()
        {
            // The new type is stored at once with the values TaskType gives it by default; the
            // user then edits it like any other row.
            TaskType lTaskType = new TaskType();

            BaseTaskTypeSave lTaskTypeSave = new BaseTaskTypeSave();
            lTaskTypeSave.Name = lTaskType.Name;
            // A Period of zero or less leaves the save object's Period as it is; a Period of 3
            // becomes 3 * 86400 = 259200.
            if (lTaskType.Period > 0)
                lTaskTypeSave.Period = lTaskType.Period * 86400L;
            lTaskTypeSave.RemindBefore = lTaskType.RemindBefore * 86400;

            // On a failed save no row is added and null is returned.
            if (!lTaskTypeSave.Save())
                return null;

            lTaskType.IdTaskType = (int) lTaskTypeSave.IdTaskType;

            Row lRow = new Row(new Cell[]
                                   {
                                     new Cell("" ,GroupIcoList.Images[0]),
                                     new Cell(lTaskType.Name)
                                   });
            lRow.Editable = false;
            lRow.Tag = lTaskType;
            BrwsTable.AddRow(lRow);
            // Selecting the name cell raises SelectionChanged, which loads the new TaskType into
            // the grid.
            BrwsTable.TableModel.Selections.SelectCell(lRow.Index, 1);
            return lTaskType;
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            SaveNewTaskType();
            BtnSave.Enabled = true;
        }

        // Zapis zmian w istniej¹cym obiekcie
        private void SaveMod(int rowId)
        {
            // The object saved is the one in the grid; rowId only chooses which row's name cell is
            // updated, so callers pass the row that object came from.
            TaskType lTaskType = PropertyGrid.SelectedObject as TaskType;

            if (lTaskType == null)
                return;

            BaseTaskTypeEdit lTaskTypeEdit = new BaseTaskTypeEdit();

            lTaskTypeEdit.IdTaskType = lTaskType.IdTaskType;
            lTaskTypeEdit.Name = lTaskType.Name;
            if (lTaskType.Period > 0)
                lTaskTypeEdit.Period = lTaskType.Period * 86400L;
            lTaskTypeEdit.RemindBefore = lTaskType.RemindBefore * 86400;

            // When the save fails, mChanged and the Save button stay set, so the edits remain
            // pending.
            if (lTaskTypeEdit.Save())
            {
                BrwsTable.TableModel.Rows[rowId].Cells[1].Text = lTaskType.Name;
                mChanged = false;
                BtnSave.Enabled = false;
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            SaveMod(BrwsTable.SelectedItems[0].Index);
        }

        private void BtnDel_Click(object sender, EventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ATDelTaskTypeConf"] , LC.Localizer["Messages.Warning"],
                MessageBoxButtons.YesNo, MessageBoxIconA.Warning) == DialogResult.No)
                return;

            // The id comes from the grid's object and the row removed is the first selected one;
            // both refer to the same type because a selection change loads that row into the grid.
            BaseTaskTypeDel lDel = new BaseTaskTypeDel(((TaskType)PropertyGrid.SelectedObject).IdTaskType);
            if (lDel.Save())
            {
                mChanged = false;
                BtnSave.Enabled = false;
                BtnDel.Enabled = false;
                PropertyGrid.SelectedObject = null;
                BrwsTable.TableModel.Rows.Remove(BrwsTable.SelectedItems[0]);
            }
        }

        private void PropertyGrid_PropertyValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            mChanged = true;
            BtnSave.Enabled=true;
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // Asks only when edits are pending and exactly one row is selected; otherwise this
            // handler leaves DialogResult alone.
            if (mChanged && BrwsTable.SelectedItems.Length == 1)
            {
                DialogResult lRes = TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ATTaskTypeChanged"], LC.Localizer["Messages.Warning"],
                                        MessageBoxButtons.YesNoCancel, MessageBoxIconA.Warning);
                // Yes saves and leaves DialogResult as it is, Cancel sets it to None, and No sets
                // it to OK without saving.
                if (lRes == DialogResult.Yes)
                    SaveMod(BrwsTable.SelectedItems[0].Index);
                else
                    if (lRes == DialogResult.Cancel)
                        DialogResult = DialogResult.None;     
                    else
                        DialogResult = DialogResult.OK;   
            }
        }
    }
}
