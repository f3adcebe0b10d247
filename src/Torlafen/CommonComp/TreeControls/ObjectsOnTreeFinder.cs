/*
 * Filters a tree by a search phrase so that only non-group items whose display name contains it,
 * compared in lower case, stay visible, together with every group holding at least one such item
 * at any depth. A group's own name plays no part, so a matching group with no matching objects is
 * hidden. A null or empty phrase shows the whole tree again, and repeating the current phrase is
 * ignored.
 */
using System;
using System.Linq;

namespace Torlafen.CommonComp.TreeControls
{
    class ObjectsOnTreeFinder
    {
        TreeItem Root;

        public string FilterPhraze { get; private set; }

        public ObjectsOnTreeFinder(TreeItem root)
        {
            Root = root;
        }

        public void Filter(string filterPhraze)
        {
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
                ShowMatchedObjects(FilterPhraze.ToLower());
        }

        void ShowMatchedObjects(string filterPhraze)
        {
            foreach (var child in Root.Children)
            {
                if (!child.IsGroupItem)
                    ShowIfMatched(child, filterPhraze);
                else
                    FilterInGroup(child, filterPhraze);
            }
        }

        /// <summary>
        /// Returns the number of matching objects in the whole subtree; a group with one match two
        /// levels down gets 1 and is shown, while a group with 0 is hidden. Children are processed
        /// before the group itself is shown or hidden.
        /// </summary>
        int FilterInGroup(TreeItem item, string filterPhraze)
        {
            var matchedChildsCount = 0;

            foreach (var child in item.Children)
            {
                if (!child.IsGroupItem)
                {
                    if (ShowIfMatched(child, filterPhraze))
                        matchedChildsCount++;
                }
                else
                    matchedChildsCount += FilterInGroup(child, filterPhraze);
            }

            if (matchedChildsCount == 0)
                item.Hide();
            else
                item.Show();

            return matchedChildsCount;
        }

        bool ShowIfMatched(TreeItem item, string filterPhraze)
        {
            if (item.TreeObject.DisplayName.ToLower().Contains(filterPhraze))
            {
                item.Show();
                return true;
            }
            else
            {
                item.Hide();
                return false;
            }
        }
    }
}
