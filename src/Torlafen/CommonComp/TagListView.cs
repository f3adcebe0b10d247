using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// A list of tags (ITagListItem: name and value) with a check box each, under an optional
    /// label. The Fill methods load it from the dictionaries (vehicle tags/types, subtypes,
    /// additional devices, expense tags and types); the checked values and names are read back.
    /// </summary>
    public class TagListView : UserControl
    {
        public delegate void ItemCheckedHandler(object sender, ItemCheckedEventArgs e);

        private readonly Label mTopLabel;
        private readonly ListView mList;

        public TagListView()
        {
            mList = new ListView();
            mList.CheckBoxes = true;
            mList.View = View.List;
            mList.Dock = DockStyle.Fill;
            mList.Sorting = SortOrder.Ascending;
            mList.ItemChecked += (s, e) => { if (ItemChecked != null) ItemChecked(this, e); };
            mTopLabel = new Label();
            mTopLabel.Dock = DockStyle.Top;
            mTopLabel.Height = 16;
            Controls.Add(mList);
            Controls.Add(mTopLabel);
        }

        /// <summary>Raised when an item is checked or unchecked.</summary>
        public event ItemCheckedHandler ItemChecked;

        /// <summary>Whether the label above the list is shown.</summary>
        public bool TopLabelVisible
        {
            get { return mTopLabel.Visible; }
            set { mTopLabel.Visible = value; }
        }

        public int CheckedCount
        {
            get { return mList.CheckedItems.Count; }
        }

        #region Items
        public void BeginUpdate()
        {
            mList.BeginUpdate();
        }

        public void EndUpdate()
        {
            mList.EndUpdate();
        }

        public void Clear()
        {
            mList.Items.Clear();
        }

        public void Add(ITagListItem item, bool check)
        {
            ListViewItem lvi = new ListViewItem(item.TagName);
            lvi.Tag = item;
            lvi.Checked = check;
            mList.Items.Add(lvi);
        }

        private void Fill(IEnumerable<ITagListItem> items, string[] checkedNames)
        {
            BeginUpdate();
            Clear();
            if (items != null)
                foreach (ITagListItem item in items)
                    Add(item, checkedNames != null && Array.IndexOf(checkedNames, item.TagName) >= 0);
            EndUpdate();
        }

        private static IEnumerable<ITagListItem> CacheItems(CardFiles cardFile)
        {
            object cache = AGS.CacheMgr.GetCache(cardFile);
            if (cache is VehicleTypeCache) return ((VehicleTypeCache)cache).Items.Cast<ITagListItem>();
            if (cache is DictVehicleSubTypeCache) return ((DictVehicleSubTypeCache)cache).Items.Cast<ITagListItem>();
            if (cache is DictAditionalDevicesCache) return ((DictAditionalDevicesCache)cache).Items.Cast<ITagListItem>();
            if (cache is ExpenseTagsCache) return ((ExpenseTagsCache)cache).Items.Cast<ITagListItem>();
            if (cache is AppointmentsCache) return ((AppointmentsCache)cache).Items.Cast<ITagListItem>();
            return null;
        }

        /// <summary>Vehicle tags (the vehicle types); the names given start checked.</summary>
        public void FillVehicleTags(string[] checkedNames)
        {
            Fill(CacheItems(CardFiles.VehicleTypes), checkedNames);
        }

        public void FillVehicleTags()
        {
            FillVehicleTags(null);
        }

        public void FillVehicleTypes()
        {
            FillVehicleTags(null);
        }

        public void FillVehicleSubTypes(string[] checkedNames)
        {
            Fill(CacheItems(CardFiles.DictVehicleSubTypes), checkedNames);
        }

        /// <summary>Profession tags (the workers' appointments); the names given start checked.</summary>
        public void FillProffesionTags(string[] checkedNames)
        {
            Fill(CacheItems(CardFiles.Appointments), checkedNames);
        }

        public void FillAdditionalDevices()
        {
            Fill(CacheItems(CardFiles.DictAditionalDevices), null);
        }

        public void FillExpenseTags()
        {
            Fill(CacheItems(CardFiles.ExpenseTags), null);
        }

        public void FillExpenseTypes()
        {
            Fill(ExpenseTypesDict.Dict.Select(t => (ITagListItem)new ObjectItem((int)t.Key, t.Value)), null);
        }
        #endregion

        #region Checks
        public void CheckAll(bool check)
        {
            foreach (ListViewItem lvi in mList.Items)
                lvi.Checked = check;
        }

        public void UnCheckAll()
        {
            CheckAll(false);
        }

        public void CheckItem(int value, bool check)
        {
            foreach (ListViewItem lvi in mList.Items)
                if (((ITagListItem)lvi.Tag).TagValue == value)
                    lvi.Checked = check;
        }

        public void CheckItems(int[] values)
        {
            foreach (ListViewItem lvi in mList.Items)
                lvi.Checked = Array.IndexOf(values, ((ITagListItem)lvi.Tag).TagValue) >= 0;
        }

        /// <summary>Checks the items whose name contains the text; returns how many there are.</summary>
        public int CheckSubTypes(string name)
        {
            int count = 0;
            foreach (ListViewItem lvi in mList.Items)
            {
                if (lvi.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    lvi.Checked = true;
                    count++;
                }
            }
            return count;
        }

        /// <summary>Values of the checked items.</summary>
        public List<int> CheckedItemsLst()
        {
            return mList.CheckedItems.Cast<ListViewItem>().Select(l => ((ITagListItem)l.Tag).TagValue).ToList();
        }

        /// <summary>Values of the checked items, as the vehicle's id arrays hold them.</summary>
        public int[] CheckedItems()
        {
            return CheckedItemsLst().ToArray();
        }

        /// <summary>Checks the items whose values are among the first count values read from the
        /// database; the others are unchecked.</summary>
        public void CheckItemsFromDB(int[] values, int count)
        {
            if (values == null)
                values = new int[0];
            CheckItems(values.Take(Math.Min(count, values.Length)).ToArray());
        }

        /// <summary>Names of the checked items.</summary>
        public string[] CheckedTags()
        {
            return mList.CheckedItems.Cast<ListViewItem>().Select(l => l.Text).ToArray();
        }

        /// <summary>Names of the checked items, joined by ", ".</summary>
        public string CheckedTags2()
        {
            return string.Join(", ", CheckedTags());
        }

        /// <summary>Names of all the items, joined by ", ".</summary>
        public string AllTags2()
        {
            return string.Join(", ", mList.Items.Cast<ListViewItem>().Select(l => l.Text).ToArray());
        }

        /// <summary>Every item's value and whether it is checked.</summary>
        public Dictionary<int, bool> GetAllItems()
        {
            Dictionary<int, bool> all = new Dictionary<int, bool>();
            foreach (ListViewItem lvi in mList.Items)
                all[((ITagListItem)lvi.Tag).TagValue] = lvi.Checked;
            return all;
        }
        #endregion
    }
}
