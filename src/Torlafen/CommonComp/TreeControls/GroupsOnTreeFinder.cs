/*
 * Filters a tree of items by a search phrase, keeping visible only group items whose display name
 * contains the phrase, or that hold such a group deeper down. Both sides are lowered first, so the
 * match ignores case. Filter stores the phrase and runs ApplyFilter, which either restores the
 * whole tree or walks the root's children. Non-group items directly under the root are hidden
 * while a phrase is set, and non-group items inside a group are shown only when that group's own
 * name matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.CommonComp.TreeControls
{
    class GroupsOnTreeFinder
    {
        TreeItem Root;

        public string FilterPhraze { get; private set; }

        public GroupsOnTreeFinder(TreeItem root)
        {
            Root = root;
        }

        public void Filter(string filterPhraze)
        {
            // Repeating the current phrase does nothing; call ApplyFilter directly to re-run the
            // filter after the tree changes.
            if (String.Equals(filterPhraze, FilterPhraze))
                return;

            FilterPhraze = filterPhraze;
            ApplyFilter();
        }

        public void ApplyFilter()
        {
            if (String.IsNullOrEmpty(FilterPhraze))
                Root.ShowAll();
            else
                ShowMatchedGroups(FilterPhraze.ToLower());
        }

        void ShowMatchedGroups(string filterPhraze)
        {
            foreach (var child in Root.Children)
            {
                if (child.IsGroupItem)
                    ShowIfMatchedOrChildMatched(child, filterPhraze);
                else
                    child.Hide();
            }
        }

        /// <summary>
        /// Returns true when the item or any descendant group matched, with subgroups filtered
        /// first so the count reflects their results; for phrase "north", a group "Sales" holding a
        /// matching group "North" stays visible, but its own objects are hidden because "sales"
        /// does not contain "north".
        /// </summary>
        bool ShowIfMatchedOrChildMatched(TreeItem item, string filterPhraze)
        {
            var matchedChildsCount = 0;

            foreach (var child in item.Children)
                if (child.IsGroupItem && ShowIfMatchedOrChildMatched(child, filterPhraze))
                    matchedChildsCount++;

            if (matchedChildsCount == 0)
            {
                if (item.TreeObject.DisplayName.ToLower().Contains(filterPhraze))
                {
                    item.Show();
                    ShowObjects(item.Children);
                    return true;
                }
                else
                {
                    item.Hide();
                    return false;
                }
            }
            else
            {
                item.Show();
                if (!item.TreeObject.DisplayName.ToLower().Contains(filterPhraze))
                    HideObjects(item.Children);
                else
                    ShowObjects(item.Children);

                return true;
            }
        }

        void ShowObjects(IList<TreeItem> items)
        {
            foreach (var item in items)
            {
                if (!item.IsGroupItem)
                    item.Show();
            }
        }

        void HideObjects(IList<TreeItem> items)
        {
            foreach (var item in items)
            {
                if (!item.IsGroupItem)
                    item.Hide();
            }
        }
    }
}
