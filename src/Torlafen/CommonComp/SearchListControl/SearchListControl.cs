/*
 * Shows a list with a search box. SetItems stores the full item list, and each change of the
 * search text rebuilds the shown rows from it, keeping only names that contain the text regardless
 * of case. Each row's Tag holds its item so SelectedItem can return it. The single column is
 * resized on load and on resize to fill the list's width.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace Torlafen.CommonComp.SearchListControl
{
    public partial class SearchListControl : UserControl
    {
        #region public properties

        [System.ComponentModel.Browsable(true)]
        public string WatermarkSearchText
        {
            get { return SearchTextControl.WatermarkSearchText; }
            set { SearchTextControl.WatermarkSearchText = value; }
        }

        /// <summary>
        /// Null when no row, or more than one row, is selected.
        /// </summary>
        public ISearchListItem SelectedItem
        {
            get
            {
                if (ItemsListView.SelectedItems.Count != 1)
                {
                    return null;
                }
                return (ISearchListItem) ItemsListView.SelectedItems[0].Tag;
            }
        }

        #endregion

        #region constructor

        public SearchListControl()
        {
            InitializeComponent();
        }

        #endregion

        #region public methods

        public void SetItems(IEnumerable<ISearchListItem> items)
        {
            Items.Clear();
            Items.AddRange(items);
            DisplayItems();
        }


        #endregion

        #region private fields

        /// <summary>
        /// Full, unfiltered list; the list view shows only the items matching the search text.
        /// </summary>
        private List<ISearchListItem> Items = new List<ISearchListItem>();

        #endregion

        #region private methods

        private void SearchListControl_Load(object sender, EventArgs e)
        {
            RecalcColumnSize();
        }

        private void SearchListControl_Resize(object sender, EventArgs e)
        {
            RecalcColumnSize();
        }

        private void SearchTextControl_FilterTextChanged(object sender, EventArgs e)
        {
            DisplayItems();
        }

        private void DisplayItems()
        {
            // EndUpdate sits in finally so the list view resumes painting even if adding rows
            // throws.
            try
            {
            ItemsListView.BeginUpdate();
            ItemsListView.Items.Clear();
            foreach (var item in Items)
            {
                if (IsMatchToFilter(item.ItemName))
                {
                    ItemsListView.Items.Add(item.ItemName).Tag = item;
                }
            }
            }
            finally
            {
            ItemsListView.EndUpdate();
        }
        }

        private bool IsMatchToFilter(string text)
        {
            // Both sides are lower-cased, so matching ignores case; an empty search text matches
            // every item.
            return text.ToLower().Contains(SearchTextControl.SearchText.ToLower());
        }

        private void RecalcColumnSize()
        {
            // Leaves room for a vertical scrollbar plus 4 px. For example, a 300 px list with a 17
            // px scrollbar gives a 279 px column.
            ItemNameColumn.Width = ItemsListView.Width - SystemInformation.VerticalScrollBarWidth - 4;
        }

        #endregion
    }
}
