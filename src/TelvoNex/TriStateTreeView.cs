/*
 * Turns a WinForms TreeView into a three-state checkbox tree. It draws its own check images into
 * StateImageList and keeps each node's StateImageIndex in step with its Checked flag. When the
 * user toggles a node, by clicking the state image or pressing Space, Checked flips. OnAfterCheck
 * then pushes the new state down to every descendant and works out each ancestor again as checked,
 * unchecked or indeterminate. Nodes whose StateImageIndex is still -1 get a state when the control
 * is created or when their parent expands. All these paths share IgnoreClickAction, so the Checked
 * changes they make themselves do not re-enter OnAfterCheck.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace TelvoNex
{
    public class TriStateTreeView : TreeView
    {
        /// <summary>
        /// Re-entrancy guard. It is true while this control itself assigns Checked, so the
        /// AfterCheck events those assignments raise are returned from at once.
        /// </summary>
        private bool IgnoreClickAction;

        public TriStateTreeView()
        {
            StateImageList = new ImageList();

            // Enum.GetValues returns Unchecked (0), Checked (1) and Indeterminate (2) in ascending
            // order. Each image therefore lands at the index equal to its CheckState value, which
            // lets StateImageIndex be set straight from a cast CheckState.
            foreach (CheckState checkState in Enum.GetValues(typeof(CheckState)))
            {
                switch (checkState)
                {
                    case CheckState.Checked:
                        StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.CheckedNormal));
                        break;

                    case CheckState.Indeterminate:
                        StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.MixedNormal));
                        break;

                    case CheckState.Unchecked:
                        StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.UncheckedNormal));
                        break;
                }
            }
        }

        private Image RenderCheckStateImage(CheckBoxState checkBoxState)
        {
            // The bitmap is 16x16, and the check box is drawn one pixel down from the top edge in
            // the current visual style.
            Bitmap bitmap = new Bitmap(16, 16);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new Point(0, 1), checkBoxState);
            }

            return bitmap;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The state images are drawn by this control, so the built-in checkboxes are switched off.
            // Initialising the nodes raises "after check" events, which have to be ignored.
            CheckBoxes = false;
            IgnoreClickAction = true;
            // Only nodes still at -1 become Unchecked; a node that already has a state keeps it,
            // and its subtree is not visited.
            UpdateChildState(Nodes, (int)CheckState.Unchecked, false, true);
            IgnoreClickAction = false;           
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            if (IgnoreClickAction)
            {
                return;
            }

            IgnoreClickAction = true;

            // Checked maps to image 1 and unchecked to image 0; Indeterminate is never set here
            // and is only worked out for parents.
            e.Node.StateImageIndex = (e.Node.Checked ? (int)CheckState.Checked : (int)CheckState.Unchecked);
            UpdateChildState(e.Node.Nodes, e.Node.StateImageIndex, e.Node.Checked, false); // recursively change every child to the same state
            UpdateParentState(e.Node.Parent); // if all child nodes are the same, the parent gets the same value too

            IgnoreClickAction = false;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e) // subnodes received an update
        {
            base.OnAfterExpand(e);
            IgnoreClickAction = true;
            // Children added with no state yet take the expanded node's image index and Checked
            // flag, so under an indeterminate parent they show as indeterminate too.
            UpdateChildState(e.Node.Nodes, e.Node.StateImageIndex, e.Node.Checked, true);
            IgnoreClickAction = false;
        }

        // if changeUninitialisedNodesOnly==true, only changes nodes whose StateImageIndex is -1.
        protected void UpdateChildState(TreeNodeCollection nodes, int stateImageIndex, bool checkState, bool changeUninitialisedNodesOnly)
        {
            foreach (TreeNode node in nodes)
            {
                // With the filter on, a node that already has a state is skipped together with all
                // of its descendants.
                if (!changeUninitialisedNodesOnly || node.StateImageIndex == -1)
                {
                    node.StateImageIndex = stateImageIndex;
                    node.Checked = checkState;

                    if (node.Nodes.Count > 0)
                    {
                        UpdateChildState(node.Nodes, stateImageIndex, checkState, changeUninitialisedNodesOnly);
                    }
                }
            }
        }

        protected void UpdateParentState(TreeNode parent) // OnAfterCheck: updated state by node>parent
        {
            if (parent == null) return;

            int oldStateImageIndex = parent.StateImageIndex;
            int uncheckedCount = 0, checkedCount = 0, indeterminateCount = 0;

            // For example, children at 1, 1, 0 give checkedCount 2 and uncheckedCount 1, so the
            // parent becomes unchecked with the Indeterminate image. Children at 1, 1 give a
            // checked parent with image 1.
            foreach (TreeNode node in parent.Nodes)
            {
                if (node.StateImageIndex == (int)CheckState.Checked)
                {
                    checkedCount++;
                }
                else if (node.StateImageIndex == (int)CheckState.Indeterminate)
                {
                    indeterminateCount++;
                    // One indeterminate child already makes the parent indeterminate, so the
                    // remaining children are not counted.
                    break;
                }
                else
                {
                    uncheckedCount++;
                }
            }

            if (uncheckedCount == 0 && indeterminateCount == 0)
            {
                // Assigning Checked raises AfterCheck; when this method is called from
                // OnAfterCheck the guard is set, so the event does not recurse.
                parent.Checked = true;
            }
            else
            {
                parent.Checked = false; // at least one child is not checked, so this node cannot be "CheckState.Checked"
            }

            if (indeterminateCount > 0)
            {
                parent.StateImageIndex = (int)CheckState.Indeterminate;
            }
            else if (checkedCount > 0 && uncheckedCount == 0) // all child nodes are checked
            {
                if (parent.Checked)
                {
                    parent.StateImageIndex = (int)CheckState.Checked;
                }
                else
                {
                    parent.StateImageIndex = (int)CheckState.Indeterminate;
                }
            }
            else if (checkedCount > 0) // some child nodes are checked, some are not
            {
                parent.StateImageIndex = (int)CheckState.Indeterminate;
            }
            else if (parent.Checked)
            {
                parent.StateImageIndex = (int)CheckState.Indeterminate;
            }
            else
            {
                parent.StateImageIndex = (int)CheckState.Unchecked;
            }

            // propagate upwards only if the state changed
            if (oldStateImageIndex != parent.StateImageIndex && parent.Parent != null)
            {
                // The comparison uses the image index, so an ancestor is revisited only when this
                // node's displayed state changed, which ends the upward walk early.
                UpdateParentState(parent.Parent);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Since CheckBoxes is off, the tree does not toggle on Space by itself. Flipping
            // Checked here raises AfterCheck, and OnAfterCheck then updates the images of the
            // node, its subtree and its ancestors.
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                // update the checked state of the currently selected node
                SelectedNode.Checked = !SelectedNode.Checked;
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            // toggle the check state only when the state image was clicked

            TreeViewHitTestInfo hitTestPoint = HitTest(e.X, e.Y);

            // HitTest maps the click point to the part of the node under it, so clicks on the
            // label, indent or expand button leave the check state unchanged.
            if (hitTestPoint == null || hitTestPoint.Location != TreeViewHitTestLocations.StateImage)
            {
                return;
            }

            // An indeterminate node has Checked false, so clicking it checks it and, through
            // OnAfterCheck, all of its descendants.
            e.Node.Checked = !e.Node.Checked;
        }
    }
}
