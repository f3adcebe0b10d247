/*
 * Keeps three-state check marks consistent in a tree of items while On is true. A change on one
 * item is pushed down into its visible descendants, and then the parents are recomputed bottom-up
 * from their children. With On false, only the changed item takes the new state and nothing else
 * is touched. Checked mirrors the state as a bool and is true only for CheckState.Checked.
 */
using System.Windows.Forms;

namespace Torlafen.CommonComp.TreeControls
{
    class ThreeStateItemAutoChecker
    {
        public bool On { get; set; }

        public ThreeStateItemAutoChecker() { }

        public void ItemCheckedChanged(TreeItem item, CheckState newState)
        {
            if (!On)
            {
                item.Checked = newState == CheckState.Checked;
                item.ItemCheckState = newState;
                return;
            }

            // Hidden children are left as they are; if any of them disagrees with the new state,
            // the item cannot fully take it and becomes Indeterminate instead.
            bool statusUpdated = UpdateChildrenState(item, newState);

            if (!statusUpdated)
            {
                item.Checked = false;
                item.ItemCheckState = CheckState.Indeterminate;
            }
            else
            {
                item.Checked = (newState == CheckState.Checked);
                item.ItemCheckState = newState;
            }

            if (item.ParentItem != null)
                UpdateState(item.ParentItem);
        }

        /// <summary>
        /// Recomputes an item's state from its children and climbs to the parent only when that
        /// state changed, so propagation stops at the first unchanged ancestor. Children [Checked,
        /// Unchecked] give Indeterminate, all Checked gives Checked, and all Unchecked gives
        /// Unchecked.
        /// </summary>
        public void UpdateState(TreeItem item)
        {
            if (!On)
                return;

            var oldState = item.ItemCheckState;

            var uncheckedCount = 0;
            var checkedCount = 0;
            var indeterminateCount = 0;

            foreach (var child in item.Children)
            {
                if (child.ItemCheckState == CheckState.Checked)
                    checkedCount++;
                else if (child.ItemCheckState == CheckState.Indeterminate)
                {
                    // One indeterminate child is enough to make the parent Indeterminate, so
                    // counting stops here.
                    indeterminateCount++;
                    break;
                }
                else
                    uncheckedCount++;
            }

            if (uncheckedCount == 0 && indeterminateCount == 0)
                item.Checked = true;
            else
                item.Checked = false;

            if (indeterminateCount > 0)
                item.ItemCheckState = CheckState.Indeterminate;
            else if (checkedCount > 0 && uncheckedCount == 0)
            {
                if (item.Checked)
                    item.ItemCheckState = CheckState.Checked;
                else
                    item.ItemCheckState = CheckState.Indeterminate;
            }
            else if (checkedCount > 0)
                item.ItemCheckState = CheckState.Indeterminate;
            else if (item.Children.Count > 0)
            {
                if (item.Checked)
                    item.ItemCheckState = CheckState.Indeterminate;
                else
                    item.ItemCheckState = CheckState.Unchecked;
            }

            if (oldState != item.ItemCheckState && item.ParentItem != null)
                UpdateState(item.ParentItem);
        }

        /// <summary>
        /// Returns false when any hidden descendant differs from newState. Visible children are
        /// updated recursively, and each is set to Indeterminate when its own subtree could not
        /// take the state.
        /// </summary>
        bool UpdateChildrenState(TreeItem item, CheckState newState)
        {
            bool allChildrenHaveTheSameState = true;

            foreach (var child in item.Children)
            {
                if (!child.Visible)
                {
                    if (child.ItemCheckState != newState)
                        allChildrenHaveTheSameState = false;
                }
                else
                {
                    if (!UpdateChildrenState(child, newState))
                    {
                        allChildrenHaveTheSameState = false;
                        child.Checked = false;
                        child.ItemCheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        child.Checked = (newState == CheckState.Checked);
                        child.ItemCheckState = newState;
                    }
                }
            }

            return allChildrenHaveTheSameState;
        }
    }
}
