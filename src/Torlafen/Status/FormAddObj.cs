/*
 * Lets the user pick an organisational unit and a status group, then move measure objects between
 * the unit's list on the left and the group's member list on the right. InitContent fills the
 * group combo, and SetContent sets the title and refreshes the unit tree. Each change to the unit
 * or the group refills both lists from the MeasureObjects cache. Moves edit mActGroup.VehiclesId,
 * save it through SGP.ModGroup, and then rebuild both lists, so neither list holds state of its
 * own beyond what the cache and the group say.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;

namespace Torlafen.Status
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FormAddObj : Form, ILocalizable, Plugins.IFormInitialize
    {
        #region Variables and properties
        /// <summary>
        /// Group whose members are shown on the right; null when the combo has no groups, which
        /// makes MoveToGroup and RemoveFromGroup do nothing.
        /// </summary>
        StGroup mActGroup;
        /// <summary>
        /// Unit id last passed to FillVehicleList; it is 0 until the unit tree reports a selection,
        /// and moves reuse it to rebuild the left list.
        /// </summary>
        int mActUnit;
        #endregion

        public FormAddObj()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Must run after InitContent if the right list should show the chosen group, because it
        /// only refills that list when the combo already has a selected item.
        /// </summary>
        internal void SetContent(EStatusForms eSF)
        {
            if (LC.Localizer != null)
            {
                // MapStatus and TableStatus get their own titles; any other value falls back to
                // the general title that Localize also sets.
                switch (eSF)
                {
                    case EStatusForms.MapStatus:
                        Text = LC.Localizer["StatusMod.FAObjTitleMapStatus"];
                        break;
                    case EStatusForms.TableStatus:
                        Text = LC.Localizer["StatusMod.FAObjTitleTableStatus"];
                        break;
                    default:
                        Text = LC.Localizer["StatusMod.FormAddObjTitleAll"];
                        break;
                }
            }
            CBTreeUnits.RefreshTree();
            if (CBoxGroup.SelectedItem != null)
            {
                var sg = CBoxGroup.SelectedItem as StGroup;
                FillGroupObj(sg);
            }
        }
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StatusMod.FormAddObjTitleAll"];
                BLineObjects.Text = LC.Localizer["StatusMod.FAOBLineObjects"];
                CBoxGroup.WatermarkText = LC.Localizer["StatusMod.FAOCBoxGroup"];
                BevelSelected.Text = LC.Localizer["StatusMod.FAOBLineSelected"];
                PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
                PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
                saveCancelLogo1.SetCancelLabel(LC.Localizer["Common.Button_OK"]);
            }
        }

        /// <summary>
        /// Supplies translated captions for colour picker keys; for the English language or a
        /// missing localizer it leaves every key untouched. Each matched key sets Handled and
        /// returns at once, and keys not listed here pass through unchanged.
        /// </summary>
        private void Colors_LocalizeString(object sender, LocalizeEventArgs e)
        {
            if ((LC.Localizer == null) || (LC.Localizer.Language.ToLower() == "english"))
                return;

            if (e.Key == LocalizationKeys.ColorPickerCaption)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerCaption"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogBlueLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogBlueLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogCancelButton)
            {
                e.LocalizedValue = LC.Localizer["Common.Button_Cancel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogColorModelLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogColorModelLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogCurrentColorLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogCurrentColorLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogCustomColorsLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogCustomColorsLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogGreenLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogGreenLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogNewColorLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogNewColorLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogOKButton)
            {
                e.LocalizedValue = LC.Localizer["Common.Button_OK"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogRedLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogRedLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogRgbLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogRgbLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerDialogStandardColorsLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogStandardColorsLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerMoreColorsMenuItem)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerMoreColorsMenuItem"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerStandardColorsLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerStandardColorsLabel"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerTabCustom)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerTabCustom"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerTabStandard)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerTabStandard"];
                e.Handled = true;
                return;
            }
            if (e.Key == LocalizationKeys.ColorPickerThemeColorsLabel)
            {
                e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerThemeColorsLabel"];
                e.Handled = true;
                return;
            }
        }

        #region Interface IFormInitialize members
        /// <summary>
        /// Hides the save button, so the dialog closes only through the button labelled OK in
        /// Localize; changes are already saved by each move. Always returns true.
        /// </summary>
        public bool InitContent()
        {
            saveCancelLogo1.ButtonSaveVisible = false;
            FillGroups();
            return true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the group combo and tries to keep the group that was selected, matched by
        /// IdGroup rather than by index, since the items are recreated. For example, if group 7 was
        /// selected and now lands at index 2, index 2 is selected again; if it no longer exists,
        /// index 0 is used.
        /// </summary>
        void FillGroups()
        {
            int currentIndex = -1;
            int selectedIndex = 0;
            if (CBoxGroup.Items.Count > 0)
            {
                if (CBoxGroup.SelectedItem != null && CBoxGroup.SelectedItem is StGroup)
                {
                    currentIndex = ((StGroup) CBoxGroup.SelectedItem).IdGroup;
                }
                CBoxGroup.Items.Clear();
            }

            foreach (var g in SGP.StatusGroups.Values)
            {
                // Groups with a negative IdGroup are never offered in the combo.
                if (g.IdGroup >= 0)
                {
                    var i = CBoxGroup.Items.Add(g);
                    if (currentIndex == g.IdGroup)
                    {
                        selectedIndex = i;
                    }
                }
            }

            if (CBoxGroup.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which refills both lists for the
                // chosen group.
                CBoxGroup.SelectedIndex = selectedIndex;
                mActGroup = (StGroup)CBoxGroup.SelectedItem;
            }
            else
            {
                // With no groups, nothing would clear the right list through the combo event, so
                // it is emptied here.
                ListViewSelected.Items.Clear();
                mActGroup = null;
            }
        }

        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            FillVehicleList(CBTreeUnits.SelectedUnitId);
        }

        /// <summary>
        /// Left list: objects of the given unit that are not archived and not already in the active
        /// group. With no active group, every unarchived object of the unit is shown.
        /// </summary>
        void FillVehicleList(int unit)
        {
            mActUnit = unit;
            // Asks for a refreshed cache, so objects added elsewhere show up; FillGroupObj and
            // RemoveFromGroup read the cache without forcing a refresh.
            var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.Refresh) as MeasureObjectsCache;
            if (cache == null)
                return;

            ListViewObjects.BeginUpdate();
            ListViewObjects.Items.Clear();

            foreach (var v in cache.Items)
            {
                if (v.IdOwner == unit && v.IsArchived == false)
                {
                    if (mActGroup == null || mActGroup.VehiclesId.ContainsKey(v.Index) == false)
                    {
                        var item = ListViewObjects.Items.Add(string.Format("{0} ({1})", v.Name, v.RefName));
                        // The tag holds the object index; MoveToGroup and RemoveFromGroup cast it
                        // back to int, so every item added to either list needs an int tag.
                        item.Tag = v.Index;
                        item.Checked = false;
                    }
                }
            }

            ListViewObjects.EndUpdate();
        }

        /// <summary>
        /// Right list: members of the group that still exist in the cache and are not archived. Ids
        /// absent from the cache stay in the group but are not shown.
        /// </summary>
        private void FillGroupObj(StGroup sg)
        {
            mActGroup = sg;
            var vhcCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (vhcCache == null)
            {
                return;
            }

            ListViewSelected.BeginUpdate();
            ListViewSelected.Items.Clear();
            if (mActGroup != null)
            {
                MeasureObjectObj v;
                ListViewItem item;
                foreach (var vhcId in mActGroup.VehiclesId.Values)
                {
                    v = vhcCache.TryGetItem(vhcId);
                    if (v != null && !v.IsArchived)
                    {
                        item = ListViewSelected.Items.Add(string.Format("{0} ({1})", v.Name, v.RefName));
                        // Members whose owner the user may not access are shown in gray;
                        // RemoveFromGroup skips them.
                        if (!AGS.Glob.User.HasAccestToOwner(v.IdOwner))
                            item.ForeColor = System.Drawing.Color.Gray;
                        item.Tag = v.Index;
                    }
                }
            }
            ListViewSelected.EndUpdate();
        }

        #endregion

        /// <summary>
        /// Sets Checked on every item of the left list, even though the menu is attached to the
        /// right list. The move buttons work on selection, not on check state.
        /// </summary>
        private void PopMItemCheck_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ListViewObjects.Items.Count; i++)
            {
                ListViewObjects.Items[i].Checked = true;
            }
        }

        private void PopMItemUncheck_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ListViewObjects.Items.Count; i++)
            {
                ListViewObjects.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Opens the group editor modally and rebuilds the combo only when that editor reports an
        /// edit, so the current selection survives a plain close.
        /// </summary>
        private void BtnDelGroup_Click(object sender, EventArgs e)
        {
            var fg = new FormGroups();
            fg.InitContent();
            fg.ShowDialog();
            if (fg.Edited)
            {
                FillGroups();
            }
        }

        private void BtnAddOne_Click(object sender, EventArgs e)
        {
            // Both a selected object and a selected group are required; without them nothing
            // moves.
            if ((ListViewObjects.SelectedItems.Count < 1) || (CBoxGroup.SelectedIndex < 0))
                return;

            MoveToGroup(ListViewObjects.SelectedItems);
        }

        private void BtnAddAll_Click(object sender, EventArgs e)
        {
            if ((ListViewObjects.Items.Count < 1) || (CBoxGroup.SelectedIndex < 0))
                return;

            MoveToGroup(ListViewObjects.Items);
        }

        /// <summary>
        /// Adds each item's object index to the active group, skipping ids that are already members
        /// so that Add cannot fail on a duplicate key. The group is saved once after the loop, and
        /// then both lists are rebuilt, which takes the moved objects off the left and shows them
        /// on the right.
        /// </summary>
        private void MoveToGroup(System.Collections.IList items)
        {
            if (mActGroup == null)
                return;

            int vhcId;
            foreach (var item in items)
            {
                vhcId = (int)((ListViewItem)item).Tag;
                if (!mActGroup.VehiclesId.ContainsKey(vhcId))
                {
                    mActGroup.VehiclesId.Add(vhcId, vhcId);
                }
            }
            SGP.ModGroup(mActGroup);

            FillVehicleList(mActUnit);
            FillGroupObj(mActGroup);
        }

        /// <summary>
        /// Removes an object from the group only if the user may access its owner, or if the object
        /// is gone from the cache, so stale ids can still be cleared. Gray items stay in the group.
        /// The group is still saved and both lists are rebuilt, even when nothing was removed.
        /// </summary>
        private void RemoveFromGroup(System.Collections.IList items)
        {
            if (mActGroup == null)
                return;


            var vhcCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (vhcCache == null)
            {
                return;
            }

            foreach (var item in items)
            {
                int vhcId = (int)((ListViewItem) item).Tag;
                MeasureObjectObj v = vhcCache.TryGetItem(vhcId);
                if (v == null || AGS.Glob.User.HasAccestToOwner(v.IdOwner))
                {
                    if (mActGroup.VehiclesId.ContainsKey(vhcId))
                    {
                        mActGroup.VehiclesId.Remove(vhcId);
                    }
                }
            }
            SGP.ModGroup(mActGroup);

            FillVehicleList(mActUnit);
            FillGroupObj(mActGroup);
        }

        /// <summary>
        /// Removes every listed member the user has access to, not only the selected ones.
        /// </summary>
        private void BtnRemAll_Click(object sender, EventArgs e)
        {
            if (ListViewSelected.Items.Count < 1)
                return;

            RemoveFromGroup(ListViewSelected.Items);
        }

        private void BtnRemOne_Click(object sender, EventArgs e)
        {
            if (ListViewSelected.SelectedItems.Count < 1)
                return;

            RemoveFromGroup(ListViewSelected.SelectedItems);
        }

        /// <summary>
        /// Right list first, because FillVehicleList leaves out members of mActGroup, and it is
        /// FillGroupObj that sets that field to the new group.
        /// </summary>
        private void CBoxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sg = CBoxGroup.SelectedItem as StGroup;
            FillGroupObj(sg);
            FillVehicleList(mActUnit);
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FormAddObj");
        }
    }
}
