/*
 * Builds a tree of organisational units from the unit cache and fills a supplied tree control with
 * it, choosing the subset by the current user's access level. InsertTree picks one of the Insert
 * methods by that level. Each adds root nodes through AddTreeItem and, except for InsertOne,
 * descends through AddAllTreeItems, which rescans the whole cache for the children of each node.
 * CheckBoxes, MainItem and ShowArchived are read while nodes are built, so they take effect only
 * on the next InsertTree. Every node carries its OrgUnitObj in Tag, which the lookup methods cast
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DataTypes;
using FentaTo;
using System.Data.SqlTypes;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Helper for Units TreeView
    /// </summary>
    class TreeUnitsHelper
    {
        /// <summary>
        /// TreeView Source
        /// </summary>
        private DevComponents.AdvTree.AdvTree mAdvTree = null;
        /// <summary>
        /// Define if nodes have CheckBoxes
        /// </summary>
        private bool mCheckBoxes;
        /// <summary>
        /// Define if tree has main node as "All units"
        /// </summary>
        private bool mMainItem;
        /// <summary>
        /// Unit TreeView ImageList
        /// </summary>
        private ImageList mUnitImages = null;
        /// <summary>
        /// Define if archived nodes should be shown
        /// </summary>
        private bool mShowArchived;

        /// <summary>
        /// Helper constructor
        /// </summary>
        public TreeUnitsHelper()
        {
            // Images go in at fixed positions 0, 1 and 2, which AddTreeItem uses as image indexes
            // for root, child and shown archived nodes.
            mUnitImages = new ImageList();
            mUnitImages.TransparentColor = Color.Transparent;
            mUnitImages.Images.Add(Properties.Resources.Home16);
            mUnitImages.Images.Add(Properties.Resources.Home216);
            mUnitImages.Images.Add(Properties.Resources.HomeGray16);
        }
        /// <summary>
        /// AdvTree
        /// </summary>
        public DevComponents.AdvTree.AdvTree AdvTree
        {
            set
            {
                // Hooks the double-click and before-collapse handlers that give checkbox trees
                // their subtree toggling; a null value only clears the field.
                mAdvTree = value;
                if (mAdvTree != null)
                {
                    mAdvTree.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(HndNodeDoubleClick);
                    mAdvTree.BeforeCollapse += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(HndBeforeCollapse);
                }
            }
            get
            { return mAdvTree; }
        }
        /// <summary>
        /// Get nodes count
        /// </summary>
        public int AllNodesCount
        {
            get
            {
                // Counts each top-level node plus all its descendants, including the main item
                // when present. For one root with two children, one of which has a child, the
                // result is 4.
                int count = 0;
                foreach (DevComponents.AdvTree.Node mnode in mAdvTree.Nodes)
                {
                    count += 1;
                    count += GetNodes(mnode);
                }
                return count;
            }
        }

        /// <summary>
        /// Get number of child nodes
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public int GetNodes(DevComponents.AdvTree.Node node)
        {
            // Counts all descendants, not just direct children, by adding one per child plus that
            // child's own recursive count; a leaf gives 0.
            int count = 0;
            foreach (DevComponents.AdvTree.Node mnode in node.Nodes)
            {
                count += 1;
                count += GetNodes(mnode);
            }
            return count;
        }

        /// <summary>
        /// Select to use CheckBoxes
        /// </summary>
        public bool CheckBoxes
        {
            get { return mCheckBoxes; }
            set { mCheckBoxes = value; }
        }
        /// <summary>
        /// Select to use the First All node
        /// </summary>
        public bool MainItem
        {
            set { mMainItem = value; }
            get { return mMainItem; }
        }
        /// <summary>
        /// Define if archived nodes should be visible
        /// </summary>
        public bool ShowArchived
        {
            get { return mShowArchived; }
            set { mShowArchived = value; }
        }
        /// <summary>
        /// Unit Images
        /// </summary>
        public ImageList UnitImages
        {
            get { return mUnitImages; }
        }

        /// <summary>
        /// Inserts tree with units
        /// </summary>
        public void InsertTree()
        {
            InsertTree(0, true);
        }
        /// <summary>
        /// Inserts tree with units
        /// </summary>
        public void InsertTree(int idUnit)
        {
            InsertTree(idUnit, false);
        }
        /// <summary>
        /// Returns without change when there is no user or the level is unknown. Nodes are appended
        /// to any the tree already holds; nothing is cleared here.
        /// </summary>
        public void InsertTree(int idUnit, bool selectFirst)
        {
            if (Glob.User == null) return;
            if (Glob.User.UserLevel == EUserRightLevel.Unknown) return;
            mAdvTree.BeginUpdate();
            // Added first, so the main item becomes node 0 ahead of the unit roots.
            if (mMainItem)
                InsertMainItem();
            // The level selects the subset: the owner unit alone, the owner's branch, the units
            // the user is defined to access, or the full tree for any other level.
            if (Glob.User.UserLevel == EUserRightLevel.OrgUnitOne)
                InsertOne(Glob.User.IdOwner);
            else if (Glob.User.UserLevel == EUserRightLevel.OrgUnitBranch)
                InsertBranch(Glob.User.IdOwner);
            else if (Glob.User.UserLevel == EUserRightLevel.OrgUnitDefined)
                InsertDefined(Glob.User);
            else
                InsertAll();
            // SelectItem, FindNodeByText and NameExist walk NextVisibleNode, which skips nodes
            // under collapsed parents, so expanding first lets them reach every node.
            mAdvTree.ExpandAll();

            if (mAdvTree.Nodes.Count > 0)
            {
                // With selectFirst the first node is selected (the main item if present) and
                // idUnit is ignored; InsertTree() takes this path, InsertTree(idUnit) selects by
                // id instead.
                if (selectFirst)
                    mAdvTree.SelectedIndex = 0;
                else if(idUnit >= 0)
                    SelectItem(idUnit);
            }
            mAdvTree.EndUpdate();
        }

        /// <summary>
        /// Selected unit item
        /// </summary>
        /// <param name="idUnit"></param>
        public DevComponents.AdvTree.Node SelectItem(SqlInt32 idUnit)
        {
            // Negative and null ids return null without touching the selection, so the main item
            // (Index -1) is never selected here.
            if ((idUnit < 0) || (idUnit.IsNull))
                return null;
            if (mAdvTree.Nodes.Count > 0)
            {
                DevComponents.AdvTree.Node node = mAdvTree.Nodes[0];
                // The first node in visible order whose unit Index matches becomes selected; a Tag
                // that is not an OrgUnitObj makes the cast throw.
                for (; node != null; node = node.NextVisibleNode)
                {
                    if (((OrgUnitObj)node.Tag).Index == idUnit)
                    {
                        mAdvTree.SelectedNode = node;
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds node containing given text
        /// </summary>
        /// <param name="name"></param>
        /// <param name="start"></param>
        public DevComponents.AdvTree.Node FindNodeByText(string name, DevComponents.AdvTree.Node start)
        {
            // Case-insensitive substring search that wraps around: first from the node after start
            // to the end, then from the top up to but excluding start. With nodes A, B, C, start B
            // and only A matching, C is checked, then A is returned; if only start matches, the
            // result is null.
            if (mAdvTree.Nodes.Count > 0 && !string.IsNullOrEmpty(name))
            {
                DevComponents.AdvTree.Node node = null;
                if (start != null)
                {
                    node = start.NextVisibleNode;
                    for (; node != null; node = node.NextVisibleNode)
                    {
                        if (node.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                            return node;
                    }
                }
                node = mAdvTree.Nodes[0];
                for (; node != null && node != start; node = node.NextVisibleNode)
                {
                    if (node.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Check wether this name exists
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool NameExist(string name)
        {
            if (mAdvTree.Nodes.Count > 0)
            {
                DevComponents.AdvTree.Node node = mAdvTree.Nodes[0];
                for (; node != null; node = node.NextVisibleNode)
                {
                    // Compares trimmed names exactly and case-sensitively over visible nodes, the
                    // main item included.
                    if ((node.Tag as OrgUnitObj).Name.Trim() == name.Trim())
                            return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if selected parent is correct - not parent of itself
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CorrectParent(DevComponents.AdvTree.Node parent, int id)
        {
            // Walks from the proposed parent up to the root; meeting id means the unit would
            // become its own ancestor. For a chain 1 > 2 > 3, placing unit 1 under node 3 visits
            // 3, 2, 1 and returns false; a null parent returns true.
            DevComponents.AdvTree.Node p = parent;
            for (; p != null; p = p.Parent)
            {
                if (((OrgUnitObj)p.Tag).Index == id)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Insert all units
        /// </summary>
        public void InsertAll()
        {
            OrgUnitCache cac = CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            if (cac == null) return;
            
            foreach (OrgUnitObj item in cac.Items)
            {
                // Only parentless units become roots. A hidden archived unit drops its whole
                // subtree, since children are reached only through their parent.
                if (!mShowArchived && item.IsArchived) continue;
                if (!item.Parent.HasValue)
                {
                    DevComponents.AdvTree.Node parent = AddTreeItem(item, null);
                    AddAllTreeItems(parent, cac);
                }
            }
        }
         /// <summary>
        /// Insert branch of units
        /// </summary>
        public void InsertBranch(int owner)
        {
            OrgUnitCache cac = CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            if (cac == null) return;
            
            foreach (OrgUnitObj item in cac.Items)
            {
                if (!mShowArchived && item.IsArchived) continue;
                // The owner unit becomes the sole root, with its accessible descendants beneath
                // it.
                if (item.Index == owner)
                {
                    DevComponents.AdvTree.Node parent = AddTreeItem(item, null);
                    AddAllTreeItems(parent, cac);
                }
            }           
        }

        /// <summary>
        /// Insert one units
        /// </summary>
        public void InsertOne(int owner)
        {
            OrgUnitCache cac = CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            if (cac == null) return;

            foreach (OrgUnitObj item in cac.Items)
            {
                if (!mShowArchived && item.IsArchived) continue;
                // Adds the owner's node alone, without children; a hidden archived owner leaves
                // nothing added.
                if (item.Index == owner)
                    AddTreeItem(item, null);                
            }
        }

        public void InsertMainItem()
        {
            // Synthetic unit with a fixed name, no parent and Index -1, kept apart from real ids.
            OrgUnitObj mainitem = new OrgUnitObj();
            mainitem.Name = "Wszystkie";
            mainitem.Archived = 0;
            mainitem.Parent = null;
            mainitem.Index = -1;
            AddTreeItem(mainitem, null);
        }

        private void InsertDefined(UserInfo user)
        {
            OrgUnitCache cac = CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
            if (cac == null) return;
            foreach (OrgUnitObj item in cac.Items)
            {
                if (!mShowArchived && item.IsArchived) continue;
                if (user.HasAccestToOwner(item.Index))
                {
                    // A unit becomes a root when it has no parent or the user cannot access its
                    // parent. With access to 5 and 7 where 7's parent is 5, only 5 is a root and 7
                    // appears beneath it; with access to 7 alone, 7 is a root.
                    if (!item.Parent.HasValue || !user.HasAccestToOwner(item.Parent.Value))
                    {
                        DevComponents.AdvTree.Node parent = AddTreeItem(item, null);
                        AddAllTreeItems(parent, cac);
                    }
                }
            }
        }

        /// <summary>
        /// Add all child'd items 
        /// </summary>
        /// <param name="root"></param>
        /// <param name="cac"></param>
        private int AddAllTreeItems(DevComponents.AdvTree.Node root, OrgUnitCache cac)
        {
            // Adds each unit whose Parent equals this node's Index, with its subtree. Each level
            // is filtered by the archive setting and by the current user's access, even under
            // InsertAll. Returns the count of direct children only.
            OrgUnitObj unit = root.Tag as OrgUnitObj;
            DevComponents.AdvTree.Node node;
            int count = 0;
            foreach (OrgUnitObj item in cac.Items)
            {
                if (!mShowArchived && item.IsArchived) continue;
                if (!Glob.User.HasAccestToOwner(item.Index))
                    continue;
                // Parent is nullable, so parentless units never match here.
                if (item.Parent == unit.Index)
                {
                    node = AddTreeItem(item, root);
                    AddAllTreeItems(node, cac);
                    count += 1;
                }
            }
            return count;
        }

        // Add to tree item
        private DevComponents.AdvTree.Node AddTreeItem(OrgUnitObj obj, DevComponents.AdvTree.Node root)
        {
            DevComponents.AdvTree.Node item = new DevComponents.AdvTree.Node();
            item.Text = obj.ToString();
            // Image 0 for roots and 1 for children, replaced by 2 with navy text when an archived
            // unit is shown.
            item.ImageIndex = (root == null) ? 0 : 1;
            if ( mShowArchived && obj.IsArchived)
            {
                item.ImageIndex = 2;
                item.Style = new DevComponents.DotNetBar.ElementStyle();
                item.Style.TextColor = Color.Navy;
            }
            item.Tag = obj;
            item.CheckBoxVisible = mCheckBoxes;

            if (root == null)
                mAdvTree.Nodes.Add(item);
            else
            {
                root.Nodes.Add(item);
                // Adding a child switches the parent to image 0, so any node with children shows
                // the root image while its leaves keep image 1.
                root.ImageIndex = 0;
            }
            return item;
        }

        private void HndNodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            if (!mCheckBoxes)
                return;

            // A left double-click on a checkbox tree sets the node and its whole subtree to the
            // opposite of the node's current state.
            CheckAllchildren(e.Node, !e.Node.Checked);
        }


        private void CheckAllchildren(DevComponents.AdvTree.Node parent, bool check)
        {
            if (parent.HasChildNodes)
            {
                foreach (DevComponents.AdvTree.Node node in parent.Nodes)
                {
                    CheckAllchildren(node, check);
                }
            }
            parent.Checked = check;
        }

        private void HndBeforeCollapse(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
        {
            if (!mCheckBoxes)
                return;

            // With checkboxes on, mouse-triggered collapses are cancelled, so the double-clicks
            // used for checking leave the tree expanded; other collapse actions still proceed.
            if (e.Action == DevComponents.AdvTree.eTreeAction.Mouse)
                e.Cancel = true;
        }
    }
}
