/*
 * Shows two ITreeObjectsCollection sources in one TreeView: groups nested by parent id, with
 * objects under their group or at the root when they have no parent. SetData builds the whole tree
 * and subscribes to the collections' add, update and remove events. Those events then change
 * single items, moving work to the UI thread with BeginInvoke when needed. GroupsItems and
 * ObjectsItems map ids to the items now on the tree and must stay in step with it. Check states
 * pass through ThreeStateItemAutoChecker, with IgnoreClickAction stopping re-entrant propagation
 * from AfterCheck. The group and object filters are exclusive: starting one clears the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Torlafen.CommonComp.TreeControls
{
    public partial class GroupedObjectTreeView : UserControl
    {
        /// <summary>
        /// Keys for IndexesOfIcons, which holds the image index of each kind of item in
        /// ObjectsIcons.
        /// </summary>
        private enum ItemsIcons
        {
            ActiveGroup,
            ArchivedGroup,
            ActiveObject,
            ArchivedObject
        }

        /// <summary>
        /// True while check states are being propagated, so AfterCheck events raised by that
        /// propagation only report the change and do not propagate again.
        /// </summary>
        private bool IgnoreClickAction;
        /// <summary>
        /// Wraps TreeControl.Nodes; its children are the top-level items, and the finders and check
        /// helpers start from it.
        /// </summary>
        private TreeItem Root;
        /// <summary>
        /// Id to item for each group that was actually added; hidden archived groups and groups
        /// under a hidden parent have no entry.
        /// </summary>
        private Dictionary<int, TreeItem> GroupsItems = new Dictionary<int, TreeItem>();
        /// <summary>
        /// Id to item for each object on the tree; hidden archived objects and objects whose parent
        /// group is not on the tree have no entry.
        /// </summary>
        private Dictionary<int, TreeItem> ObjectsItems = new Dictionary<int, TreeItem>();
        /// <summary>
        /// Filled by PrepareIcons; a value of -1 means the collection gave no image for that kind.
        /// </summary>
        private Dictionary<ItemsIcons, int> IndexesOfIcons = new Dictionary<ItemsIcons, int>();
        /// <summary>
        /// Null until the first SetData; the event handlers and the ShowArchived rebuild read these
        /// fields.
        /// </summary>
        private ITreeObjectsCollection Groups;
        private ITreeObjectsCollection Objects;
        private GroupsOnTreeFinder GroupsFinder;
        private ObjectsOnTreeFinder ObjectFinder;

        /// <summary>
        /// Used for archived groups, and for archived objects that sit under a group.
        /// </summary>
        private Color ArchivedForeColor = Color.Gray;
        /// <summary>
        /// Used for every object placed directly under the root, active or archived.
        /// </summary>
        private Color SpecialObjectsForeColor = Color.Red;
        private ThreeStateItemAutoChecker ItemAutoChecker = new ThreeStateItemAutoChecker();

        /// <summary>
        /// InitializeComponent must run first, because Root wraps TreeControl.Nodes, which it
        /// creates.
        /// </summary>
        public GroupedObjectTreeView()
        {
            InitializeComponent();
            Root = new TreeItem(this.TreeControl.Nodes);
            GroupsFinder = new GroupsOnTreeFinder(Root);
            ObjectFinder = new ObjectsOnTreeFinder(Root);
            UserCanDisplayArchivedItems = true;
        }

        /// <summary>
        /// Counts the dictionary entries, so it includes only items built on the tree, not every
        /// entry in the collections. The finders only receive Root, so filtering does not change
        /// this count.
        /// </summary>
        public int ItemsCount
        {
            get { return this.GroupsItems.Count + this.ObjectsItems.Count; }
        }

        /// <summary>
        /// Stored on the menu item. Setting a different value raises CheckedChanged, which rebuilds
        /// the tree once data has been set.
        /// </summary>
        public bool ShowArchived
        {
            get
            {
                return ShowArchivedMenuItem.Checked;
            }
            set
            {
                ShowArchivedMenuItem.Checked = value;
            }
        }

        /// <summary>
        /// Only controls whether a right click opens the popup menu. The constructor sets it to
        /// true.
        /// </summary>
        public bool UserCanDisplayArchivedItems
        {
            get;
            set;
        }

        /// <summary>
        /// Read by SetupTree, to check or clear every item, and when items are added, to copy a
        /// checked parent's state.
        /// </summary>
        public bool DefaultChecked
        {
            get;
            set;
        }

        /// <summary>
        /// event for checked changed on individual Item
        /// </summary>
        public event EventHandler<TreeObjectCheckedEventArgs> ItemCheckChanged;

        /// <summary>
        /// event for checked changed on individual Item and children items
        /// </summary>
        public event EventHandler<EventArgs> ItemAndChildrenCheckChanged;

        /// <summary>
        /// event for double clicked on individual Item
        /// </summary>
        public event EventHandler<TreeObjectEventArgs> ItemDoubleClicked;

        /// <summary>
        /// event for selected on individual Item
        /// </summary>
        public event EventHandler<TreeObjectEventArgs> ItemSelected;

        /// <summary>
        /// event for added to collection on individual Item
        /// </summary>
        public event EventHandler<TreeObjectEventArgs> ItemAdded;

        /// <summary>
        /// event for updated in collection on individual Item
        /// </summary>
        public event EventHandler<TreeObjectEventArgs> ItemUpdated;

        /// <summary>
        /// event for removed from collection on individual Item
        /// </summary>
        public event EventHandler<TreeObjectEventArgs> ItemRemoved;

        /// <summary>
        /// show selected tree object (group or object) or null when nothing is selected
        /// </summary>
        public ITreeObject SelectedTreeObject
        {
            // Each node's Tag is expected to hold its TreeItem.
            get
            {
                if (this.TreeControl.SelectedNode == null)
                    return null;
                else
                    return ((TreeItem)this.TreeControl.SelectedNode.Tag).TreeObject;
            }
        }

        /// <summary>
        /// show if group is selected otherwise  object is selected
        /// </summary>
        public bool IsGroupSelected
        {
            get
            {
                if (this.TreeControl.SelectedNode == null)
                    return false;
                else
                    return ((TreeItem)this.TreeControl.SelectedNode.Tag).IsGroupItem;
            }
        }

        /// <summary>
        /// Text for ShowArchivedLocalized
        /// </summary>
        public string ShowArchivedLocalizedText
        {
            get { return this.ShowArchivedMenuItem.Text; }
            set { this.ShowArchivedMenuItem.Text = value; }
        }

        /// <summary>
        /// Set data to browsse
        /// </summary>
        /// <param name="groups"></param>
        /// <param name="objects"></param>
        public void SetData(ITreeObjectsCollection groups, ITreeObjectsCollection objects)
        {
            // RemoveHandlers must run before Groups and Objects are overwritten, so it
            // unsubscribes from the old collections. AddHandlers subscribes through those fields,
            // so it must come after they are set. The tree is built from the new arguments, and
            // PrepareIcons must run before SetupTree because it fills IndexesOfIcons.
            RemoveHandlers();
            PrepareIcons(groups, objects);
            SetupTree(groups, objects);
            Groups = groups;
            Objects = objects;
            AddHandlers();
        }

        /// <summary>
        /// Filter groups
        /// </summary>
        /// <param name="filterPhraze"></param>
        public void FilterGroups(string filterPhraze)
        {
            // Any active object filter is cleared first, so only one filter phrase is ever set.
            // The try/finally makes EndUpdate run even if filtering throws, so the control does
            // not stay frozen.
            try
            {
                this.TreeControl.BeginUpdate();
                if (!string.IsNullOrEmpty(ObjectFinder.FilterPhraze))
                    ObjectFinder.Filter(string.Empty);
                GroupsFinder.Filter(filterPhraze);
            }
            finally
            {
                this.TreeControl.EndUpdate();
            }
        }

        /// <summary>
        /// Filter objects
        /// </summary>
        /// <param name="filterPhraze"></param>
        public void FilterObjects(string filterPhraze)
        {
            // Mirror of FilterGroups: a group filter is cleared before the object phrase is
            // applied.
            try
            {
                this.TreeControl.BeginUpdate();
                if (!string.IsNullOrEmpty(GroupsFinder.FilterPhraze))
                    GroupsFinder.Filter(string.Empty);
                this.ObjectFinder.Filter(filterPhraze);
            }
            finally
            {
                this.TreeControl.EndUpdate();
            }
        }

        /// <summary>
        /// Re-runs the active filter after the tree has changed, so new or moved items obey it. The
        /// group filter is checked first, but FilterGroups and FilterObjects never leave both
        /// phrases set.
        /// </summary>
        private void ApplyFilters()
        {
            if (!string.IsNullOrEmpty(GroupsFinder.FilterPhraze))
            {
                GroupsFinder.ApplyFilter();
                return;
            }
            if (!string.IsNullOrEmpty(ObjectFinder.FilterPhraze))
                ObjectFinder.ApplyFilter();
        }

        /// <summary>
        /// Check groups on tree control
        /// </summary>
        /// <param name="groupsIDs">List of groups</param>
        public void CheckGroups(IEnumerable<int> groupsIDs)
        {
            // Clearing all items first makes the result match the given ids, plus whatever the
            // auto-checker passes on. Unknown or hidden ids are skipped, and duplicates just set
            // Checked again.
            ChangeCheckStateForAllItems(false);
            foreach (int id in groupsIDs)
            {
                TreeItem item;
                if (GroupsItems.TryGetValue(id, out item))
                    item.Checked = true;
            }
        }

        /// <summary>
        /// Check objects on tree control
        /// </summary>
        /// <param name="objectsIDs">List of objects</param>
        public void CheckObjects(IEnumerable<int> objectsIDs)
        {
            ChangeCheckStateForAllItems(false);
            foreach (int id in objectsIDs)
            {
                TreeItem item;
                if (ObjectsItems.TryGetValue(id, out item))
                    item.Checked = true;
            }
        }

        /// <summary>
        /// Return list of items checked as groups
        /// </summary>
        /// <returns>List of groups</returns>
        public IEnumerable<ITreeObject> GetCheckedGroups()
        {
            // Indeterminate groups count as checked here, while GetCheckedObjects uses Checked. A
            // group with some checked children is therefore returned.
            List<ITreeObject> items = new List<ITreeObject>(GroupsItems.Count);
            foreach (TreeItem item in GroupsItems.Values)
            {
                if (item.ItemCheckState != CheckState.Unchecked)
                    items.Add(item.TreeObject);
            }
            return items;
        }

        /// <summary>
        /// Return list of items checked as objects
        /// </summary>
        /// <returns>List of objects</returns>
        public IEnumerable<ITreeObject> GetCheckedObjects()
        {
            List<ITreeObject> items = new List<ITreeObject>(ObjectsItems.Count);
            foreach (TreeItem item in ObjectsItems.Values)
            {
                if (item.Checked)
                    items.Add(item.TreeObject);
            }
            return items;
        }

        /// <summary>
        /// Return IDs of items checked as groups
        /// </summary>
        /// <returns>List of groups</returns>
        public IEnumerable<int> GetCheckedGroupsIDs()
        {
            // The list is built when this method is called; Select then maps it lazily to ids.
            return GetCheckedGroups().Select(x => x.Id);
        }

        /// <summary>
        /// Return IDs of items checked as objects
        /// </summary>
        /// <returns>List of objects</returns>
        public IEnumerable<int> GetCheckedObjectsIDs()
        {
            return GetCheckedObjects().Select(x => x.Id);
        }

        /// <summary>
        /// Selecte object with n ID
        /// </summary>
        /// <param name="objectId">objectID</param>
        /// <returns>true if precede</returns>
        public bool SelectObject(int objectId)
        {
            // Returns false for ids not on the tree, such as hidden archived objects, objects
            // without a shown parent, or unknown ids. Selecting a node raises AfterSelect and
            // therefore ItemSelected.
            TreeItem item;
            if (ObjectsItems.TryGetValue(objectId, out item))
            {
                this.TreeControl.SelectedNode = item.ObjectNode;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Select group with ID
        /// </summary>
        /// <param name="groupId">groupID</param>
        /// <returns>true if precede</returns>
        public bool SelectGroup(int groupId)
        {
            TreeItem item;
            if (GroupsItems.TryGetValue(groupId, out item))
            {
                this.TreeControl.SelectedNode = item.ObjectNode;
                return true;
            }
            return false;
        }

        public void CheckAllVisibleItems()
        {
            Root.SetCheckStateToVisibleChildren(CheckState.Checked);
        }

         public void UncheckAllVisibleItems()
        {
            Root.SetCheckStateToVisibleChildren(CheckState.Unchecked);
        }

         /// <summary>
         /// Return list of levels of tree 
         /// </summary>
         /// <returns>List of levels </returns>
         public IEnumerable<TreeObjectLevel> GetObjectLevels()
         {
             // Root is level 0; TreeItem fills the list recursively from there.
             IList<TreeObjectLevel> levels = new List<TreeObjectLevel>();
             Root.SetupLevelsListOfChildren(levels, 0);
             return levels;
         }

         /// <summary>
         /// Метода для настройки отображения условных чек-боксов. Чтоб например можно было выбирать только группы
         /// </summary>
         /// <param name="autoCheckOn">Автоматическое обновление значений галочек - верхние родительские узлы проставляются всегда</param>
         public void SetVisibleCheckBoxes(bool autoCheckOn)
         {
             // The state image list is created only on the first call; later calls only switch the
             // auto-checker.
             if (TreeControl.StateImageList == null)
                 PrepareStateImageList();
             ItemAutoChecker.On = autoCheckOn;
         }

         #region logic

         /// <summary>
         /// Enum.GetValues returns CheckState values in numeric order (Unchecked 0, Checked 1,
         /// Indeterminate 2). Each image's index therefore equals the value of the CheckState it
         /// draws.
         /// </summary>
         private void PrepareStateImageList()
         {
             TreeControl.StateImageList = new ImageList();
             foreach (CheckState state in Enum.GetValues(typeof(CheckState)))
             {
                 switch (state)
                 {
                     case CheckState.Checked:
                         TreeControl.StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.CheckedNormal));
                         break;
                     case CheckState.Indeterminate:
                         TreeControl.StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.MixedNormal));
                         break;
                     case CheckState.Unchecked:
                         TreeControl.StateImageList.Images.Add(RenderCheckStateImage(CheckBoxState.UncheckedNormal));
                         break;
                 }
             }
         }

         /// <summary>
         /// Draws a 16x16 check box with the visual-style renderer, one pixel down. The Graphics is
         /// disposed here; the bitmap goes to the caller's image list.
         /// </summary>
         private Image RenderCheckStateImage(CheckBoxState checkBoxState)
         {
             Bitmap bitmap = new Bitmap(16, 16);
             using (Graphics graphic = Graphics.FromImage(bitmap))
             {
                 CheckBoxRenderer.DrawCheckBox(graphic, new Point(0, 1), checkBoxState);
             }
             return bitmap;
         }

        /// <summary>
        /// The image list is cleared and refilled, so indexes are worked out again on each SetData.
        /// Example: with no archived group image, ActiveGroup is 0, ArchivedGroup is -1,
        /// ActiveObject is 1 and ArchivedObject is 2.
        /// </summary>
        private void PrepareIcons(ITreeObjectsCollection groups, ITreeObjectsCollection objects)
        {
            ObjectsIcons.Images.Clear();
            AddIcon(ItemsIcons.ActiveGroup, groups.ActiveObjectIcon);
            AddIcon(ItemsIcons.ArchivedGroup, groups.ArchivedObjectIcon);
            AddIcon(ItemsIcons.ActiveObject, objects.ActiveObjectIcon);
            AddIcon(ItemsIcons.ArchivedObject, objects.ArchivedObjectIcon);
        }

        /// <summary>
        /// The index is the list count after adding, less one: the position of the image just
        /// added.
        /// </summary>
        private void AddIcon(ItemsIcons iconType, Image image)
        {
            if (image != null)
            {
                ObjectsIcons.Images.Add(image);
                IndexesOfIcons[iconType] = ObjectsIcons.Images.Count - 1;
            }
            else
                IndexesOfIcons[iconType] = -1;
        }

        /// <summary>
        /// Turns the auto-checker on for the loop, so the value set on each top-level item is
        /// passed on as the auto-checker does. It then restores the caller's setting.
        /// </summary>
        private void ChangeCheckStateForAllItems(bool check)
        {
            bool autoCheck = ItemAutoChecker.On;
            ItemAutoChecker.On = true;
            foreach (TreeItem item in Root.Children)
            {
                item.Checked = check;
            }
            ItemAutoChecker.On = autoCheck;
        }
        #endregion 

        #region event handlers

        /// <summary>
        /// ItemCheckChanged is raised for every check change, including changes made by
        /// propagation, before the guard returns. Only the outermost change propagates and raises
        /// ItemAndChildrenCheckChanged. For an Indeterminate item the target comes from its visible
        /// children: all checked gives Unchecked, all unchecked gives Checked, and a mix follows
        /// the node's Checked value.
        /// </summary>
        private void TreeControl_AfterNodeCheck(object sender, TreeViewEventArgs e)
        {
            TreeItem treeItem = (TreeItem)e.Node.Tag;
            OnTreeObjectCheckedChanged(treeItem.TreeObject, treeItem.Checked, treeItem.IsGroupItem); // event
            if (IgnoreClickAction)
                return;
            IgnoreClickAction = true;
            CheckState state = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
            if (treeItem.ItemCheckState == CheckState.Indeterminate)
            {
                if (treeItem.IsAllVisibleChildrenAreChecked())
                    state = CheckState.Unchecked;
                else if (treeItem.IsAllVisibleChildrenAreUnchecked())
                    state = CheckState.Checked;
            }
            ItemAutoChecker.ItemCheckedChanged(treeItem, state);
            OnTreeObjectAndHisChildrenCheckChanged(); // event
            IgnoreClickAction = false;
        }

        /// <summary>
        /// raise event
        /// </summary>
        protected void OnTreeObjectAndHisChildrenCheckChanged()
        {
            var handler = this.ItemAndChildrenCheckChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// raise event
        /// </summary>
        protected void OnTreeObjectCheckedChanged(ITreeObject treeObject, bool checkState, bool isGroup)
        {
            var handler = this.ItemCheckChanged;
            if (handler != null)
                handler(this, new TreeObjectCheckedEventArgs(treeObject, checkState, isGroup));
        }

        /// <summary>
        /// Space toggles the selected item's check, the same as clicking its state image.
        /// </summary>
        private void TreeControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && TreeControl.SelectedNode != null)
            {
                TreeItem treeItem = (TreeItem)TreeControl.SelectedNode.Tag;
                treeItem.Checked = !treeItem.Checked;
            }

        }

        /// <summary>
        /// Only clicks on the state image (the drawn check box) toggle the check. Clicks on the
        /// label or icon leave it unchanged.
        /// </summary>
        private void TreeControl_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var info = TreeControl.HitTest(e.X, e.Y);
            if (info == null || info.Location != TreeViewHitTestLocations.StateImage)
                return;
            TreeItem treeItem = (TreeItem)e.Node.Tag;
            treeItem.Checked = !treeItem.Checked;
        }

        /// <summary>
        /// Dictionaries and Root are cleared first, so the same ids can be added again without
        /// Dictionary.Add throwing. Groups are added before parented objects because AddObject
        /// finds parents through GroupsItems. Check states are then reset from DefaultChecked, so
        /// earlier checks are lost. The view scrolls to Root's first child.
        /// </summary>
        private void SetupTree(ITreeObjectsCollection groups, ITreeObjectsCollection objects)
        {
            try
            {
                GroupsItems.Clear();
                ObjectsItems.Clear();
                TreeControl.BeginUpdate();
                Root.Clear();
                AddSpecialObjects(objects.Objects);
                AddGroups(groups.Objects);
                AddObjects(objects.Objects);
                TreeControl.ExpandAll();
                if (DefaultChecked)
                    ChangeCheckStateForAllItems(true);
                else
                    ChangeCheckStateForAllItems(false);
                if (Root.Children.Any())
                    Root.Children.First().ObjectNode.EnsureVisible();
            }
            finally
            {
                TreeControl.EndUpdate();
            }
        }

        /// <summary>
        /// Only objects without a parent, sorted by DisplayName. AddObjects skips these, so no id
        /// is added twice.
        /// </summary>
        private void AddSpecialObjects(IEnumerable<ITreeObject> objects)
        {
            foreach (ITreeObject obj in objects.Where(x => x.PatentId == null).OrderBy(x => x.DisplayName))
            {
                if (obj.Archived && !ShowArchived)
                    continue;
                var item = Root.AddItem(obj, obj.Archived ? IndexesOfIcons[ItemsIcons.ArchivedObject] : IndexesOfIcons[ItemsIcons.ActiveObject], SpecialObjectsForeColor, false);
                ObjectsItems.Add(obj.Id, item);
            }
        }

        /// <summary>
        /// A group goes to the root if it has no parent or its parent id is not in the collection
        /// at all. Example: groups 1 (no parent), 2 (parent 1) and 3 (parent 9) give 1 and 3 at the
        /// root and 2 under 1. The id set includes archived groups, so a group whose parent is a
        /// hidden archived group is not shown.
        /// </summary>
        private void AddGroups(IEnumerable<ITreeObject> groups)
        {
            HashSet<int> groupsIds = new HashSet<int>();  //test group ids
            foreach (ITreeObject group in groups)
                groupsIds.Add(group.Id);
            //add groups from root
            foreach (ITreeObject group in groups.Where(x => x.PatentId == null || !groupsIds.Contains(x.PatentId.Value)).OrderBy(x => x.DisplayName))
            {                                                  
                AddGroup(Root, group, groups);
            }           
        }

        /// <summary>
        /// Scans the whole collection for each parent, so building costs about n squared
        /// comparisons for n groups.
        /// </summary>
        private void AddGroups(TreeItem parent, IEnumerable<ITreeObject> groups)
        {
            foreach (ITreeObject group in groups.Where(x => x.PatentId == parent.Id).OrderBy(x => x.DisplayName))
            {
                AddGroup(parent, group, groups);
            }
        }

        /// <summary>
        /// Returns null when the group is hidden as archived or already has an item. In that case
        /// its subgroups are not visited from here. The ContainsKey check keeps one item per id, so
        /// Dictionary.Add does not throw and a repeated id does not recurse again.
        /// </summary>
        private TreeItem AddGroup(TreeItem parent, ITreeObject group, IEnumerable<ITreeObject> groups)
        {
            if (group.Archived && !ShowArchived)
                return null;
            if (GroupsItems.ContainsKey(group.Id))  //for syncro recursion error
                return null;
            var item = parent.AddItem(group,
                                      group.Archived ? IndexesOfIcons[ItemsIcons.ArchivedGroup] : IndexesOfIcons[ItemsIcons.ActiveGroup],
                                      group.Archived ? ArchivedForeColor : this.TreeControl.ForeColor, true);
            GroupsItems.Add(item.Id.Value, item);
            AddGroups(item, groups); //add recursive all groups on this node
            return item;
        }

        /// <summary>
        /// Objects without a parent were added by AddSpecialObjects, so only parented ones are
        /// handled here.
        /// </summary>
        private void AddObjects(IEnumerable<ITreeObject> objects)
        {
            foreach (ITreeObject obj in objects.Where(x => x.PatentId != null).OrderBy(x => x.DisplayName))
            {
                AddObject(obj);
            }
            
        }

        private TreeItem AddObject(ITreeObject obj)
        {
            if (obj.Archived && !ShowArchived)
                return null;
            // Objects whose parent group is not on the tree are not shown and get no entry in
            // ObjectsItems. An object with no parent goes to the root, as AddSpecialObjects puts it.
            TreeItem parent = obj.PatentId == null ? Root : null;
            if (parent != null || GroupsItems.TryGetValue(obj.PatentId.Value, out parent))
            {
                // Color priority: root placement gives red, then archived gives gray, else the
                // control's ForeColor.
                var item = parent.AddItem(obj, obj.Archived ? IndexesOfIcons[ItemsIcons.ArchivedObject] : IndexesOfIcons[ItemsIcons.ActiveObject],
                                                parent == Root ? SpecialObjectsForeColor : obj.Archived ? ArchivedForeColor : this.TreeControl.ForeColor, false);
                ObjectsItems.Add(obj.Id, item);
                return item;
            }
            else
                return null;
        }

        #endregion event handler   

        #region archived object

        /// <summary>
        /// ShowContextMenu belongs to ContextMenuStrip2Displays and is only called when archived
        /// items may be shown.
        /// </summary>
        private void TreeControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && UserCanDisplayArchivedItems)
                PopupMenu.ShowContextMenu();
        }

        /// <summary>
        /// Rebuilds the whole tree to add or drop archived items, then re-applies the active filter
        /// to the new items. Check states are reset by SetupTree.
        /// </summary>
        private void ShowArchivedMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (Groups == null || Objects == null)
                return;
            SetupTree(Groups, Objects);
            ApplyFilters();
        }

        #endregion

        #region events from grids

        /// <summary>
        /// Must be paired with RemoveHandlers before each new subscription, or handlers would be
        /// attached twice.
        /// </summary>
        private void AddHandlers()
        {
            Groups.ObjectAdded += GroupAdded;
            Groups.ObjectRemoved += GroupRemoved;
            Groups.ObjectUpdated += GroupUpdated;
            Objects.ObjectAdded += ObjectAdded;
            Objects.ObjectRemoved += ObjectRemoved;
            Objects.ObjectUpdated += ObjectUpdated;
        }

        /// <summary>
        /// Null checks cover the first SetData, when no collections have been stored yet.
        /// </summary>
        private void RemoveHandlers()
        {
            if (Groups != null)
            {
                Groups.ObjectAdded -= GroupAdded;
                Groups.ObjectRemoved -= GroupRemoved;
                Groups.ObjectUpdated -= GroupUpdated;
            }
            if (Objects != null)
            {
                Objects.ObjectAdded -= ObjectAdded;
                Objects.ObjectRemoved -= ObjectRemoved;
                Objects.ObjectUpdated -= ObjectUpdated;
            }
        }

        /// <summary>
        /// Ids already on the tree are ignored. Otherwise the work is posted to the UI thread when
        /// the event comes from another thread.
        /// </summary>
        private void ObjectAdded(object sender, TreeObjectCollectionEventArgs e)
        {
            if (ObjectsItems.ContainsKey(e.Id))
                return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnAddObject), e.Id);
                return;
            }
            OnAddObject(e.Id);
        }

        /// <summary>
        /// The object is looked up by id in the current collection. If AddObject places nothing
        /// (hidden archived, or parent not on the tree), no event is raised. A new item copies a
        /// checked parent's state only when DefaultChecked is set.
        /// </summary>
        protected virtual void OnAddObject(int idObject)
        {
            ITreeObject obj = Objects.Objects.FirstOrDefault(x => x.Id == idObject);
            if (obj != null)
            {
                var itm = AddObject(obj);
                if (itm != null)
                {
                    if (DefaultChecked && itm.ParentItem.Checked)
                        itm.Checked = true;
                    itm.ParentItem.Expand();
                    ApplyFilters();
                    var handler = ItemAdded;
                    if (handler != null)
                        handler(this, new TreeObjectEventArgs(obj, false));
                }
            }
        }

        private void ObjectUpdated(object sender, TreeObjectCollectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnUpdateObject), e.Id);
                return;
            }
            OnUpdateObject(e.Id);
        }

        /// <summary>
        /// Cases: hidden archived means the item is removed. A changed parent means a move when the
        /// new parent is on the tree or is the root, and removal otherwise. An id not on the tree
        /// is treated as an add, for example an object moved into a shown group.
        /// </summary>
        private void OnUpdateObject(int idObject)
        {
            ITreeObject obj = Objects.Objects.FirstOrDefault(x => x.Id == idObject);
            if (obj == null)
                return;
            //update tree item
            if (ObjectsItems.ContainsKey(idObject))
            {
                TreeItem item = ObjectsItems[idObject];
                if (obj.Archived && !ShowArchived)
                {
                    OnRemoveObject(idObject); // remove item from tree
                    return;
                }
                // Both ids are nullable. A parent item with a null Id, as the root has here,
                // matches an object with no PatentId.
                if (item.ParentItem.Id != obj.PatentId)
                {
                    bool selected = item.ObjectNode.IsSelected;
                    // An object left with no parent goes to the root, where the setup puts such objects.
                    TreeItem newParent = obj.PatentId == null ? Root : null;
                    if (newParent != null || GroupsItems.TryGetValue(obj.PatentId.Value, out newParent)) //change parent group
                    {
                        // Selection is cleared before the node is detached and restored
                        // afterwards, so the move does not leave a removed node selected.
                        if (selected)   //for avoiding of recursion del node errors
                            TreeControl.SelectedNode = null; 
                        var oldParent = item.ParentItem;
                        item.Remove();
                        newParent.AddItem(item);
                        newParent.Expand();
                        // Both old and new parents get recomputed check states, with the guard set
                        // so the resulting AfterCheck events do not propagate again.
                        this.IgnoreClickAction = true;
                        ItemAutoChecker.UpdateState(oldParent);
                        ItemAutoChecker.UpdateState(newParent);
                        this.IgnoreClickAction = false;   
                        if (selected)
                            TreeControl.SelectedNode = item.ObjectNode;
                    }
                    else  // new group in archived, object is in item
                    {    
                        OnRemoveObject(idObject); // remove item from tree
                        return;
                    }
                }
                item.Refresh(obj);
                ApplyFilters();
                var handler = ItemUpdated;
                if (handler != null)
                    handler(this, new TreeObjectEventArgs(obj, false));
            }
            else   // item is added to tree list
                OnAddObject(idObject); 
        }

        /// <summary>
        /// No id check here; OnRemoveObject does nothing for ids not on the tree.
        /// </summary>
        private void ObjectRemoved(object sender, TreeObjectCollectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnRemoveObject), e.Id);
                return;
            }
            OnRemoveObject(e.Id);
        }

        /// <summary>
        /// ItemRemoved carries the TreeObject stored in the item, because the collection may no
        /// longer hold it.
        /// </summary>
        protected virtual void OnRemoveObject(int idObject)
        {
            TreeItem item;
            if (ObjectsItems.TryGetValue(idObject, out item))
            {
                RemoveItem(item);
                ObjectsItems.Remove(idObject);
                var handler = ItemRemoved;
                if (handler != null)
                    handler(this, new TreeObjectEventArgs(item.TreeObject, false));
            }
        }

        private void GroupAdded(object sender, TreeObjectCollectionEventArgs e) // reakce na dodani zaznamu do kolekci groups, v pripade zmena prvku v gridu
        {
            // Same pattern as ObjectAdded: known ids are skipped and calls off the UI thread are
            // posted with BeginInvoke.
            if (GroupsItems.ContainsKey(e.Id))
                return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnAddGroup), e.Id);
                return;
            }
            OnAddGroup(e.Id);
        }

        /// <summary>
        /// The parent is the group's item if it is on the tree, otherwise the root. AddGroup also
        /// adds the group's existing subgroups from Groups.Objects.
        /// </summary>
        protected virtual void OnAddGroup(int idGroup)
        {
            ITreeObject group = Groups.Objects.FirstOrDefault(x => x.Id == idGroup);
            if (group != null)
            {
                TreeItem parent = Root;
                if (group.PatentId != null)
                    if (GroupsItems.ContainsKey(group.PatentId.Value))
                        parent = GroupsItems[group.PatentId.Value];
                var itm = AddGroup(parent, group, Groups.Objects);
                if (itm != null)
                {
                    if (DefaultChecked && itm.ParentItem.Checked)
                        itm.Checked = true;
                    itm.ParentItem.Expand();
                    ApplyFilters();
                    var handler = ItemAdded; //raise
                    if (handler != null)
                        handler(this, new TreeObjectEventArgs(group, true));
                }
            }
        }

        private void GroupUpdated(object sender, TreeObjectCollectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnUpdateGroup), e.Id);
                return;
            }
            OnUpdateGroup(e.Id);
        }

        /// <summary>
        /// Same cases as OnUpdateObject, applied to groups and GroupsItems.
        /// </summary>
        protected virtual void OnUpdateGroup(int idGroup)
        {
            ITreeObject group = Groups.Objects.FirstOrDefault(x => x.Id == idGroup);
            if (group == null)
                return;
            //update tree item
            if (GroupsItems.ContainsKey(idGroup))
            {
                TreeItem item = GroupsItems[idGroup];
                if (group.Archived && !ShowArchived)
                {
                    OnRemoveGroup(idGroup); // remove item from tree
                    return;
                }
                // The group is moved when its parent group is on the tree, or to the root when it
                // has no parent. A root group whose parent is not in the collection stays there.
                // Otherwise it is removed.
                bool keptAtRoot = group.PatentId != null && item.ParentItem.Id == null && !Groups.Objects.Any(x => x.Id == group.PatentId.Value);
                // Example: group 4 has PatentId 9, sits at the root and no group 9 exists.
                // keptAtRoot is then true and nothing moves, matching the orphan rule AddGroups
                // uses.
                if (item.ParentItem.Id != group.PatentId && !keptAtRoot)
                {
                    bool selected = item.ObjectNode.IsSelected; 
                    TreeItem newParent = group.PatentId == null ? Root : null;
                    if (newParent != null || GroupsItems.TryGetValue(group.PatentId.Value, out newParent)) //change parent group
                    {
                        if (selected)    //for avoiding of recursion del node errors
                            TreeControl.SelectedNode = null;
                        var oldParent = item.ParentItem;
                        item.Remove();   // remove group on node 
                        newParent.AddItem(item);
                        newParent.Expand();
                        this.IgnoreClickAction = true;
                        ItemAutoChecker.UpdateState(oldParent);
                        ItemAutoChecker.UpdateState(newParent);
                        this.IgnoreClickAction = false;
                        if (selected)
                            TreeControl.SelectedNode = item.ObjectNode;
                    }
                    else  // new group in archived, group is in item
                    {
                        OnRemoveGroup(idGroup); // remove item from tree
                        return;
                    }
                }
                item.Refresh(group);
                ApplyFilters();
                var handler = ItemUpdated;
                if (handler != null)
                    handler(this, new TreeObjectEventArgs(group, true));
            }
            else
                OnAddGroup(idGroup);
        }

        private void GroupRemoved(object sender, TreeObjectCollectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RefreshDelegate(OnRemoveGroup), e.Id);
                return;
            }
            OnRemoveGroup(e.Id);
        }

        /// <summary>
        /// Entries of all descendant groups and objects are removed from the dictionaries before
        /// the node goes. ToList takes a copy so the dictionary is not changed while being
        /// enumerated. ItemRemoved is raised only for this group, not for its descendants.
        /// </summary>
        protected virtual void OnRemoveGroup(int idObject)
        {
            TreeItem item;
            if (GroupsItems.TryGetValue(idObject, out item))
            {
                foreach (int id in GroupsItems.Where(x => IsDescendantOf(x.Value, item)).Select(x => x.Key).ToList())
                    GroupsItems.Remove(id);
                foreach (int id in ObjectsItems.Where(x => IsDescendantOf(x.Value, item)).Select(x => x.Key).ToList())
                    ObjectsItems.Remove(id);
                RemoveItem(item);
                GroupsItems.Remove(idObject);
                var handler = ItemRemoved;
                if (handler != null)
                    handler(this, new TreeObjectEventArgs(item.TreeObject, true));
            }
        }

        /// <summary>
        /// Signature shared by the On* handlers, so they can be posted through BeginInvoke with the
        /// id.
        /// </summary>
        private delegate void RefreshDelegate(int idObject);

        /// <summary>
        /// Walks up ParentItem links until null. The item itself does not count as its own
        /// descendant.
        /// </summary>
        private bool IsDescendantOf(TreeItem item, TreeItem ancestor)
        {
            // The items are walked, not their nodes, as a filtered-out item has no node in the tree.
            for (TreeItem parent = item.ParentItem; parent != null; parent = parent.ParentItem)
            {
                if (parent == ancestor)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The parent is read before the item is detached and disposed, so the parent's check state
        /// can be recomputed afterwards under the propagation guard.
        /// </summary>
        private void RemoveItem(TreeItem item)
        {
            var parent = item.ParentItem;
            item.Remove();
            item.Dispose();
            if (parent != null)
            {
                this.IgnoreClickAction = true;
                ItemAutoChecker.UpdateState(parent);
                this.IgnoreClickAction = false;
            }
        }

        #endregion events from grids

        #region double click

        /// <summary>
        /// Raised for any node, group or object, with its TreeItem taken from the Tag.
        /// </summary>
        private void TreeControl_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeItem treeItem = (TreeItem)e.Node.Tag;
            OnTreeObjectDoubleClick(treeItem.TreeObject, treeItem.IsGroupItem);
        }

        protected virtual void OnTreeObjectDoubleClick(ITreeObject treeObject, bool isGroupItem)
        {
            var handler = this.ItemDoubleClicked;
            if (handler != null)
                handler(this, new TreeObjectEventArgs(treeObject, isGroupItem));
        }

        #endregion

        #region selected

        /// <summary>
        /// A null node is reported as a null selection, so handlers also hear when nothing is
        /// selected.
        /// </summary>
        private void TreeControl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                TreeItem treeItem = (TreeItem)e.Node.Tag;
                OnTreeObjectSelected(treeItem.TreeObject, treeItem.IsGroupItem);
            }
            else
                OnTreeObjectSelected(null, false);
        }

        protected virtual void OnTreeObjectSelected(ITreeObject treeObject, bool isGroupItem)
        {
            var handler = ItemSelected;
            if (handler != null)
                handler(this, new TreeObjectEventArgs(treeObject, isGroupItem));
        }
        #endregion
    }


}
