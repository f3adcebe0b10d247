/*
 * Builds a WinForms TreeView of organisational units from the OrgUnit cache and keeps a dictionary
 * from each unit's Index to its node, so that callers can select, check and read units by id. The
 * AdvTree property must be set before InsertTree is called, because every method that fills or
 * reads the tree uses it. InsertTree clears the tree and the dictionary. It then picks one of the
 * Insert methods by the current user's right level. Those methods create top-level nodes through
 * AddTreeItem and fill their descendants through the recursive AddAllTreeItems, and AddTreeItem is
 * the only place that registers nodes in the dictionary. The check, name and CSV readers all work
 * from the dictionary or the finished tree, so they reflect the last build.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// klasa do obs³ugi TreeView, przeniosona ze starego programu
    /// </summary>
    [Obsolete]
    class UnitsTreeViewHelper : IDisposable
    {
        private TreeView mAdvTree;
        private bool mCheckBoxes;
        private ImageList mUnitImages;
        /// <summary>
        /// Maps OrgUnitObj.Index to its node and is filled only by AddTreeItem; Dictionary.Add
        /// throws ArgumentException if the same unit index is added twice during one build.
        /// </summary>
        private Dictionary<int, TreeNode> mNodeBuffor;
        /// <summary>
        /// When false, archived units are skipped everywhere, so an archived unit also hides its
        /// whole subtree; when true, they are shown with image 2 and navy text.
        /// </summary>
        private bool mShowArchived;

        public UnitsTreeViewHelper()
        {
            // The order of the images matters because AddTreeItem uses them by position: 0 for
            // top-level nodes and nodes with children, 1 for nodes added as children, 2 for
            // archived units.
            mUnitImages = new ImageList();
            mUnitImages.TransparentColor = Color.Transparent;
            mUnitImages.Images.Add(Properties.Resources.Home16);
            mUnitImages.Images.Add(Properties.Resources.Home216);
            mUnitImages.Images.Add(Properties.Resources.HomeGray16);

            mNodeBuffor = new Dictionary<int, TreeNode>(10);
        }

        public void Dispose()
        {
            // Only the buffer is emptied; the nodes stay in the TreeView that holds them.
            if (mNodeBuffor != null)
            {
                mNodeBuffor.Clear();
            }
        }

        public TreeView AdvTree
        {
            get { return mAdvTree; }
            set 
            { 
                // Each assignment of a non-null tree adds both handlers to that tree, and handlers
                // on a previously assigned tree stay attached.
                mAdvTree = value;
                if (mAdvTree != null)
                {
                    mAdvTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(HndNodeDoubleClick);
                    mAdvTree.BeforeCollapse += new TreeViewCancelEventHandler(HndBeforeCollapse);
                }
            }
        }

        public bool ShowArchived
        {
            get { return mShowArchived; }
            set { mShowArchived = value; }
        }

        public ImageList UnitImages { get { return mUnitImages; } }
        /// <summary>
        /// Equals the number of nodes built by the last InsertTree, because every node is
        /// registered in the buffer.
        /// </summary>
        public int OrgUnitsCount { get { return mNodeBuffor.Count; } }

        /// <summary>
        /// funckja do wstawiania nowych elementów do drzewa
        /// </summary>
        public void InsertTree()
        {
            // Returning here happens before anything is cleared, so a user without rights leaves
            // the previous tree content in place.
            if (AGS.Glob.User.UserLevel == EUserRightLevel.No_Rights) return;
            // The buffer must be cleared before rebuilding, or AddTreeItem would throw on indexes
            // left from the previous build.
            mNodeBuffor.Clear();
            mAdvTree.BeginUpdate();
            mAdvTree.Nodes.Clear();
            // User sees only their own unit, EndOfGroup their unit with all descendants, Group the
            // units granted to them, and every other level all units.
            if (AGS.Glob.User.UserLevel == EUserRightLevel.User) InsertOne(AGS.Glob.User.IdOwner);
            else if (AGS.Glob.User.UserLevel == EUserRightLevel.EndOfGroup) InsertBranch(AGS.Glob.User.IdOwner);
            else if (AGS.Glob.User.UserLevel == EUserRightLevel.Group) InsertDefined(AGS.Glob.User);
            else InsertAll();
              
            ExpandAll();
            mAdvTree.EndUpdate();
        }

        /// <summary>
        /// funkcja wywo³ujaca metode do rozszerzania wszystkich widoczncyh w drzewie vh pozycji
        /// </summary>
        private void ExpandAll()
        {
            mAdvTree.ExpandAll();
        }

        /// <summary>
        /// fnckja do ustawiania zaznaczenia na dany obiekt, w wypadku nudla nic nie ma miejsca
        /// </summary>
        /// <param name="idUnit"></param>
        public TreeNode SelectItem(SqlInt32 idUnit)
        {

            // A null or negative id, like an id that is not in the tree, returns null and leaves
            // the current selection unchanged.
            if (idUnit.IsNull || idUnit.Value < 0) return null;
            if (mNodeBuffor.ContainsKey(idUnit.Value))
            {
                TreeNode node = mNodeBuffor[(int)idUnit];
                mAdvTree.SelectedNode = node;
                return node;
            }
            return null;
        }

        /// <summary>
        /// funkcja do ustawienia 'checki' na dany obiekt, w wypadku nulla nic nie ma miejsca 
        /// </summary>
        /// <param name="idUnit"></param>
        public void CheckItem(SqlInt32 idUnit, bool isChecked)
        {
            // Null, negative and unknown ids are ignored; only the one node is changed and its
            // children keep their state.
            if (idUnit.IsNull || idUnit.Value < 0) return;
            if (mNodeBuffor.ContainsKey(idUnit.Value))
            {
                TreeNode node = mNodeBuffor[(int)idUnit];
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// funckja do zaznaczenia wszystkich w tym elementów
        /// </summary>
        /// <param name="isChecked"></param>
        public void CheckAll(bool isChecked)
        {
            // Works on every buffered node, including nodes inside collapsed branches.
            foreach (TreeNode node in mNodeBuffor.Values)
            {
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// funkcja sprawdzaj¹c czy po danym id zaznaczony jest 'checkboks'
        /// </summary>
        /// <param name="idUnit"></param>
        /// <returns></returns>
        public bool IsCheckedItem(SqlInt32 idUnit)
        {
            if (idUnit.IsNull || idUnit.Value < 0) return false;
            if (mNodeBuffor.ContainsKey(idUnit.Value))
            {
                return (mNodeBuffor[(int)idUnit].Checked);
            }
            return false;
        }

        /// <summary>
        /// odczyt tablicy id zaznaczonych elementów w drzewie
        /// </summary>
        /// <returns></returns>
        public List<Int32> CheckedItemsList()
        {
            // Returns null when the tree has no top-level nodes, otherwise a list of the Index
            // values of checked nodes, which may be empty; CheckedCount is only used as the
            // initial capacity.
            if(mAdvTree.Nodes.Count > 0)
            {
                List<Int32> isCheckedList = new List<Int32>(CheckedCount);

                foreach (TreeNode node in mNodeBuffor.Values)
                {
                    if (node.Checked) isCheckedList.Add(((OrgUnitObj)node.Tag).Index);
                }
                return isCheckedList;
            }
            return null;            
        }

        /// <summary>
        /// funkcja do czytania oddzielonych przecinkiem nazw wybranego(ych) obiektu
        /// </summary>
        /// <returns></returns>
        public string CheckedNames()
        {
            // Every checked name is followed by ", ", including the last, so checking units A and
            // B yields "A, B, "; an empty tree yields "".
            StringBuilder names = new StringBuilder();
            if (mAdvTree.Nodes.Count > 0)
            {
                foreach (TreeNode node in mNodeBuffor.Values)
                {
                    if (node.Checked)
                    {
                        names.Append(((OrgUnitObj)node.Tag).Name);
                        names.Append(", ");
                    }
                }
                return names.ToString();
            }
            return "";
        }

        /// <summary>
        /// funckja do uzyskania tablicy zaznaczonych identyfikatorów w drzewie
        /// </summary>
        /// <returns></returns>
        public Int32[] CheckedItems()
        {
            // Turns the null that CheckedItemsList returns for an empty tree into an empty array.
            return (CheckedItemsList() ?? new List<Int32>()).ToArray();
        }

        private int CheckedCount
        {
            get
            {
                Int32 rCount = 0;
                foreach (TreeNode node in mNodeBuffor.Values)
                {
                    if (node.Checked) 
                        rCount++;
                }
                return rCount;
            }
        }

        /// <summary>
        /// funkcja sprawdzaj¹ca czy dany obiekt istnieje w drzewie (jako para rodzic- dziecko)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool NameExist(string name)
        {
            if (mAdvTree.Nodes.Count > 0)
            {
                foreach (TreeNode node in mNodeBuffor.Values)
                {
                    // Names are compared after trimming and are case-sensitive, so " North "
                    // matches "North" but "north" does not.
                    if (((OrgUnitObj)node.Tag).Name.Trim() == name.Trim())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// funkcja sprawdzaj¹ca czy dla wybranego obiektu drzewa, dany parametr to jego rodzic
        /// - raczej obsz³okowo!
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CorrectParent(TreeNode parent, int id)
        {
            // Walks from the proposed parent up to the root and returns false if any of them, the
            // proposed parent included, has the given id. For A(1) with child B(2),
            // CorrectParent(B, 1) is false because placing 1 under 2 would make 1 its own
            // ancestor. A null parent returns true.
            while (parent != null)             
            {
                if ((parent.Tag as OrgUnitObj).Index == id)
                    return false;
                
                parent = parent.Parent;
            }
            return true;            
        }
        
        /// <summary>
        /// funkcja wstawiaj¹ca no drzewa wszystkie obiekty:
        /// </summary>
        public void InsertAll()
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
            if (ouc == null) return;
            
            	// Units with a null Parent become top-level nodes and bring their descendants
            	// along.
            	foreach (OrgUnitObj ouo in ouc.Items)
	            {
                    if (!mShowArchived && ouo.IsArchived) continue; //nie pokazywac archiwalnych jak nie trzeba

                    if (ouo.Parent == null)
	                {
		                TreeNode newNode = AddTreeItem(ouo, null);
		                AddAllTreeItems(newNode, ouc);
	                }
	            }
             
        }

        /// <summary>
        /// funkcja wstawiaj¹ca tylko wybrany wraz ze swoimi dzieæmi
        /// </summary>
        public void InsertBranch(int owner)
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
            if (ouc == null) return;

            foreach (OrgUnitObj ouo in ouc.Items)
            {
                if (!mShowArchived && ouo.IsArchived) continue; //nie pokazywac archiwalnych jak nie trzeba

                // Only the unit matching owner becomes a root; if it is archived and hidden, the
                // tree stays empty.
                if (ouo.Index == owner)
                {
                    TreeNode newNode = AddTreeItem(ouo, null);
                    AddAllTreeItems(newNode, ouc);
                }
            }
            
        }

        /// <summary>
        /// funkcja wstawiaj¹ca tylko wybrany obiekt
        /// </summary>
        public void InsertOne(int owner)
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
            if (ouc == null) return;

            foreach (OrgUnitObj ouo in ouc.Items)
            {
                if (!mShowArchived && ouo.IsArchived) continue; //nie pokazywac archiwalnych jak nie trzeba
                
                // Adds the unit alone; its children are not added.
                if (ouo.Index == owner)
                    AddTreeItem(ouo, null);
            }
            
        }

        /// <summary>
        /// funkcja wstawaiaj¹ca tylko obiekty zdefiniowane w 'bloczku' z ich ewentualnymi dzeæmi
        /// </summary>
        /// <param name="user"></param>
        private void InsertDefined(UserInfo user)
        {
            OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
            if (ouc == null) return;

            foreach (OrgUnitObj ouo in ouc.Items)
            {
                if (!mShowArchived && ouo.IsArchived) continue; //nie pokazywac archiwalnych jak nie trzeba

                if (user.HasAccestToOwner(ouo.Index))
                {
                    // A granted unit becomes a root only if it has no parent or its parent is not
                    // granted, so each granted block appears once at its topmost unit. With access
                    // to 5 and 7, where 7's parent is 5, only 5 is a root and 7 is added beneath
                    // it by AddAllTreeItems.
                    if ((ouo.Parent == null)||
                        (ouo.Parent != null && !user.HasAccestToOwner(ouo.Parent.Value)))
                    {
                        TreeNode newNode = AddTreeItem(ouo, null);
                        AddAllTreeItems(newNode, ouc);
                    }
                }
            }
            
        }

        /// <summary>
        /// funkcja wstawaiaj¹ca wszystkie dzieci
        /// </summary>
        /// <param name="root"></param>
        private int AddAllTreeItems(TreeNode root, OrgUnitCache bc)
        {
            // Scans every cache item for each node and adds those whose Parent equals the node's
            // Index, depth-first, so the work grows with units times nodes. The access check uses
            // the global current user for every level, including InsertAll. The return value
            // counts only direct children.
            OrgUnitObj owner = root.Tag as OrgUnitObj;
            TreeNode current;
            int count = 0;
            foreach (OrgUnitObj ouo in bc.Items)
            {
                if (!mShowArchived && ouo.IsArchived) continue; //nie pokazywac archiwalnych jak nie trzeba

                if (AGS.Glob.User.HasAccestToOwner(ouo.Index))
                {
                    if (ouo.Parent == owner.Index)
                    {
                        current = AddTreeItem(ouo, root);
                        AddAllTreeItems(current, bc);
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// funkcja do stworzenia wezla w drzewie z wybranym obiektem
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="root"></param>
        /// <returns></returns>
        private TreeNode AddTreeItem(OrgUnitObj obj, TreeNode root)
        {
            TreeNode nNode  = new TreeNode();
            nNode.Text      = obj.ToString();
            // New nodes get image 1 as children or 0 as roots, and the parent is switched to 0
            // once it gets a child.
            nNode.ImageIndex = (root == null)?0:1;
            nNode.SelectedImageIndex = nNode.ImageIndex;
            if (mShowArchived && obj.IsArchived)
            {
                nNode.ImageIndex = 2;
                nNode.SelectedImageIndex = 2;
                nNode.ForeColor = Color.Navy;
            }
            nNode.Tag = obj;
            mNodeBuffor.Add(obj.Index, nNode);
            if (root == null)
            {
                mAdvTree.Nodes.Add(nNode);
            }
            else
            {
                root.Nodes.Add(nNode);
                // This also replaces an archived parent's image 2 with 0 once a child is added.
                root.ImageIndex = 0;
                root.SelectedImageIndex = root.ImageIndex;           
            }

            return nNode;
        }

        private void HndNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Acts only on a left double-click while mCheckBoxes is true.
            if ((e.Button != MouseButtons.Left)||(!mCheckBoxes))
                return;

            // The new state is the opposite of the clicked node's state and is applied to its
            // whole subtree; double-clicking an unchecked node checks it and every descendant.
            CheckAllchildren(e.Node, !e.Node.Checked);
        }

        private void CheckAllchildren(TreeNode parent, bool check)
        {
            if (parent.Nodes != null && parent.Nodes.Count > 0)
            {
                foreach(TreeNode node in parent.Nodes)
                {
                    CheckAllchildren(node, check);
                }
            }
            // Children are set before their parent, so the parent's state is set last.
            parent.Checked = check;
        }

        public String GetTreeCSV()
        {
            // Maps row number to a one-entry map from column to unit name, where the column is the
            // node's depth (Level).
            Dictionary<int, Dictionary<int, String>> CSVString = new Dictionary<int, Dictionary<int, String>>();

            int row = 0;
            int colCount = 0;
            if (mAdvTree.Nodes.Count > 0)
                CreateDictTreeCSV(mAdvTree.Nodes, ref CSVString, ref row, ref colCount);

            if( CSVString == null ||
                CSVString.Count <= 0)
            {
                return null;
            }

            // colCount holds the deepest Level, so it is incremented to turn it into a column
            // count.
            colCount++;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < CSVString.Count; ++i)
            {
                string temp = "";
                // Every row gets colCount fields each ended by ";". For A with child B, the rows
                // are "A;;" and ";B;".
                for (int j = 0; j < colCount; ++j)
                {
                    if (CSVString.ContainsKey(i) &&
                        CSVString[i].ContainsKey(j))
                    {
                        temp += CSVString[i][j] + ";";
                    }
                    else
                    {
                        temp += ";";
                    }
                }
                sb.AppendLine(temp);
            }
            return sb.ToString();            
        }

        /// <summary>
        /// row is passed by reference so that numbering continues across the recursion in
        /// pre-order, parent before children; colCount keeps the largest Level seen.
        /// </summary>
        private void CreateDictTreeCSV(TreeNodeCollection nodes, 
                ref Dictionary<int, Dictionary<int, String>> dict, ref int row, ref int colCount)
        {
            if (nodes == null)
                return;
            if (nodes.Count <= 0)
                return;

            foreach (TreeNode tn in nodes)
            {
                if (tn.Tag != null)
                {
                    OrgUnitObj ouo = tn.Tag as OrgUnitObj;
                    if (ouo != null)
                    {
                        dict.Add(row++, new Dictionary<int, String>() { { tn.Level, ouo.Name } });

                        CreateDictTreeCSV(tn.Nodes, ref dict, ref row, ref colCount);

                        if (tn.Level > colCount)
                            colCount = tn.Level;
                    }
                }
            }
        }

        private void HndBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (!mCheckBoxes) return;
            // While checkboxes are active, collapses started by the mouse are cancelled so that
            // the tree stays expanded; collapses from code still go through.
            if (e.Action == TreeViewAction.ByMouse) e.Cancel = true;
        }
    }
}
