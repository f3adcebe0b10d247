/*
 * Wraps a WinForms tree node together with its tree object, parent, full child list and check
 * state, so items can be hidden and shown again without losing their place. Children always holds
 * every child, while the node collection holds only the visible ones. Hide detaches a node, and
 * Show asks the parent to reinsert it before the next visible sibling. The root is built over an
 * existing node collection and has no node or parent, so it is never hidden or shown itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Torlafen.CommonComp.TreeControls
{
    class TreeItem : IDisposable
    {
        bool CheckedValue;
        CheckState ItemCheckStateValue;
        /// <summary>
        /// Receives child nodes: the collection given to the root constructor, or the item's own
        /// TreeNode.Nodes for items made by AddItem.
        /// </summary>
        TreeNodeCollection Nodes;

        public int? Id
        {
            get { return TreeObject != null ? (int?)TreeObject.Id : null; }
        }

        public ITreeObject TreeObject { get; private set; }
        public TreeItem ParentItem { get; private set; }
        public IList<TreeItem> Children { get; private set; }

        public bool IsGroupItem { get; private set; }

        public bool Checked
        {
            get { return CheckedValue; }
            set
            {
                CheckedValue = value;
                if (ObjectNode != null)
                    ObjectNode.Checked = CheckedValue;
            }
        }

        public CheckState ItemCheckState
        {
            get { return ItemCheckStateValue; }
            set
            {
                ItemCheckStateValue = value;
                if (ObjectNode != null)
                    ObjectNode.StateImageIndex = (int)ItemCheckStateValue;
            }
        }

        public bool Visible { get; private set; }

        public TreeNode ObjectNode { get; private set; }


        public TreeItem()
        {
            Children = new List<TreeItem>();
            Visible = true;
        }
        
        public TreeItem(TreeNodeCollection nodes)
            : this()
        {
            Nodes = nodes;
        }

        public void Clear()
        {
            Children.Clear();
            Nodes.Clear();
        }

        /// <summary>
        /// Creates a child with its own TreeNode whose Tag points back to the new item. The child
        /// inherits the parent's Visible flag, and its node is attached only when the parent is
        /// visible, but it always goes into Children.
        /// </summary>
        public TreeItem AddItem(ITreeObject obj, int imageIndex, Color foreColor, bool isGroupItem)
        {
            var newItem = new TreeItem();

            newItem.TreeObject = obj;
            newItem.ParentItem = this;

            newItem.ObjectNode = new TreeNode(obj.DisplayName);
            newItem.ItemCheckState = CheckState.Unchecked;

            newItem.ObjectNode.ImageIndex = imageIndex;
            newItem.ObjectNode.SelectedImageIndex = imageIndex;
            newItem.ObjectNode.ForeColor = foreColor;

            newItem.Nodes = newItem.ObjectNode.Nodes;

            newItem.ObjectNode.Tag = newItem;

            newItem.IsGroupItem = isGroupItem;
            newItem.Visible = Visible;
            if (newItem.Visible)
                Nodes.Add(newItem.ObjectNode);

            Children.Add(newItem);

            return newItem;
        }

        /// <summary>
        /// Attaches an already built item, copying its check state to the node's state image when
        /// the node is attached.
        /// </summary>
        public void AddItem(TreeItem item)
        {
            if (item.ObjectNode != null && Visible)
            {
                Nodes.Add(item.ObjectNode);
                item.ObjectNode.StateImageIndex = (int)item.ItemCheckState;
            }
            Children.Add(item);
            item.Visible = Visible;
            item.ParentItem = this;
        }

        /// <summary>
        /// Sets the state on visible descendants only; a hidden child and its whole subtree keep
        /// their state.
        /// </summary>
        public void SetCheckStateToVisibleChildren(CheckState state)
        {
            foreach (var c in Children)
            {
                if (c.Visible)
                {
                    c.Checked = (state == CheckState.Checked);
                    c.ItemCheckState = state;
                    c.SetCheckStateToVisibleChildren(state);
                }
            }
        }

        public void Hide()
        {
            if (!Visible)
                return;

            // The root has no node and therefore stays visible.
            if (ObjectNode == null)
                return;

            // Only this node is detached; its children stay under it, keep their Visible flags and
            // come back with it on Show.
            ObjectNode.Remove();
            Visible = false;
        }

        public void Show()
        {
            if (Visible)
                return;

            if (ParentItem == null)
                return;

            ParentItem.ShowItem(this);
            Visible = true;
        }

        public void ShowAll()
        {
            Show();
            foreach (var child in Children)
                child.ShowAll();
        }

        public void Remove()
        {
            if (ObjectNode != null)
                ObjectNode.Remove();

            if (ParentItem != null)
                ParentItem.Children.Remove(this);

            ParentItem = null;
        }

        /// <summary>
        /// Keeps sibling order: for children [A, B, C] with only C visible, showing A inserts A at
        /// C's node index. If no later sibling is visible, the node is appended and the parent
        /// expanded.
        /// </summary>
        void ShowItem(TreeItem child)
        {
            var childIndex = Children.IndexOf(child);

            if (childIndex < 0)
                return;

            for (int i = childIndex + 1; i < Children.Count; i++)
            {
                var nextChild = Children[i];
                if (nextChild.Visible)
                {
                    var nextNodeIndex = Nodes.IndexOf(nextChild.ObjectNode);

                    Nodes.Insert(nextNodeIndex, child.ObjectNode);
                    child.ObjectNode.StateImageIndex = (int)child.ItemCheckState;
                    return;
                }
            }

            Nodes.Add(child.ObjectNode);
            child.ObjectNode.StateImageIndex = (int)child.ItemCheckState;

            Expand();
        }

        public bool IsAllVisibleChildrenAreChecked()
        {
            return IsAllVisibleChildrenHasState(CheckState.Checked);
        }

        public bool IsAllVisibleChildrenAreUnchecked()
        {
            return IsAllVisibleChildrenHasState(CheckState.Unchecked);
        }

        /// <summary>
        /// Returns false when there is no visible child, so both public checks are false for an
        /// empty or fully hidden item.
        /// </summary>
        bool IsAllVisibleChildrenHasState(CheckState checkState)
        {
            if (Children.FirstOrDefault(x => x.Visible) != null)
                return Children.Where(x => x.Visible)
                    .All(x => x.ItemCheckState == checkState);
            else
                return false;
        }

        /// <summary>
        /// Drops references only; the node stays in its collection unless Remove was called first.
        /// </summary>
        public void Dispose()
        {
            ParentItem = null;
            ObjectNode = null;
            Children.Clear();
            Children = null;
            TreeObject = null;
        }

        public void Expand()
        {
            if (ObjectNode != null && !ObjectNode.IsExpanded)
                ObjectNode.Expand();
        }

        public void Refresh(ITreeObject obj)
        {
            TreeObject = obj;

            if (ObjectNode != null)
                ObjectNode.Text = obj.DisplayName;
        }

        /// <summary>
        /// Appends every descendant, hidden ones included, depth-first; direct children get the
        /// given level and their children one higher.
        /// </summary>
        public void SetupLevelsListOfChildren(IList<TreeObjectLevel> objectLevels, int level)
        {
            foreach (var child in Children)
            {
                objectLevels.Add(new TreeObjectLevel(child.TreeObject, level));
                child.SetupLevelsListOfChildren(objectLevels, level + 1);
            }
        }
    }
}
