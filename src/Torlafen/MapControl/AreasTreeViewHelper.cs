/*
 * Builds and maintains a two-level WinForms tree of map areas and lets callers read back what the
 * user checked. InsertAll puts tag nodes at the root and fills them from the area cache, and it
 * keeps the same areas in mListBaseAreas. Areas without tags sit directly at the root, and an area
 * with several tags gets one node under each tag. In find mode or filtering, areas are placed flat
 * at the root. The checked nodes are turned into id lists, a tag/state dictionary, or a single map
 * layer. The add, modify and delete methods keep the tree and the list in step.
 */
namespace Torlafen.MapControl
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  using System;
  using System.Collections.Generic;
  using System.Data.SqlTypes;
  using System.Drawing;
  using System.Windows.Forms;
  using FentaTo;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using static Torlafen.Kernel.AGS;
  using Torlafen.ResData.Properties;
  
  internal class AreasTreeViewHelper : IDisposable
  {
    private enum SpecialTagKey
    {
      AreasNoTag = -1
    }

    /// <summary>
    /// Negative markers written into a tag's id list by CheckedAreasAndTags and read back by
    /// CheckExaclyWhatYWont; they work only because real area ids are never negative there.
    /// </summary>
    private enum TagState
    {
      Checked = -1,
      Expanded = -2
    }

    TreeView mAdvTree;
    /// <summary>
    /// Every area loaded by SelectListAreas, sorted by name at load time; Filter and find mode
    /// build nodes from it, and the add/modify/delete methods keep it matched to the tree.
    /// </summary>
    List<BaseArea> mListBaseAreas = new List<BaseArea>();
    bool mCheckBoxes = true;
    ImageList mUnitImages;
    /// <summary>
    /// -1 means no area is being edited; GetMapLayersLst skips the area with this id only when the
    /// value is positive.
    /// </summary>
    int mEditAreaId = -1;
    bool mShowArchived;
    bool mFindMode;
    SolidBrush mBrushWhite = new SolidBrush(Color.White);
    SolidBrush mBrushBlack = new SolidBrush(Color.Black);
    /// <summary>
    /// The 7x7 square is a border in the lower right of each 16x16 icon; the 5x5 square starts one
    /// pixel further in, so a one-pixel frame shows around the colour fill.
    /// </summary>
    Rectangle mRect1 = new Rectangle(9, 9, 7, 7);
    Rectangle mRect2 = new Rectangle(10, 10, 5, 5);

    /// <summary>
    /// Index of the synthetic archive tag node, and also the dictionary key for checked root-level
    /// areas in CheckedAreasAndTags.
    /// </summary>
    const int mArchTagId = -1;
    public const string LayerAreasName = "ClientAreas";

    public AreasTreeViewHelper()
    {
      this.mUnitImages = new ImageList();
      this.mUnitImages.TransparentColor = Color.Transparent;
      this.mUnitImages.ImageSize = new Size(16, 16);
      this.mUnitImages.ColorDepth = ColorDepth.Depth32Bit;
      // The order of these images fixes the index constants near the end of the class: 0 folder, 1
      // polygon, 2 road, 3 round.
      this.mUnitImages.Images.Add("CardFolder16", Resources.CardFolder16);
      this.mUnitImages.Images.Add("ObjectPoligon16", Resources.ObjectPoligon16);
      this.mUnitImages.Images.Add("Road16", Resources.Road16);
      this.mUnitImages.Images.Add("ObjectRound16", Resources.ObjectRound16);
    }

    public void Dispose()
    {
    }

    #region Properties
    public bool CheckBoxes
    {
      get { return mCheckBoxes; }
      set { mCheckBoxes = value; }
    }

    public TreeView AdvTree
    {
      get { return mAdvTree; }
      // Handlers are attached each time a non-null tree is assigned, so double-click and collapse
      // behaviour depend on the assigned tree.
      set
      {
        mAdvTree = value;
        if (mAdvTree != null)
        {
          mAdvTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.HndNodeDoubleClick);
          mAdvTree.BeforeCollapse += new TreeViewCancelEventHandler(this.HndBeforeCollapse);
        }
      }
    }

    public ImageList UnitImages
    {
      get { return this.mUnitImages; }
    }

    public int EditAreaId
    {
      get { return mEditAreaId; }
      set { mEditAreaId = value; }
    }

    public bool ShowArchived
    {
      get { return mShowArchived; }
      set { mShowArchived = value; }
    }

    public bool FindMode
    {
      get { return mFindMode; }
      set { mFindMode = value; }
    }
    #endregion

    #region Public methodes
    public void InsertTree()
    {
      this.mAdvTree.CheckBoxes = mCheckBoxes;

      this.mAdvTree.BeginUpdate();
      // BeginUpdate/EndUpdate stop the tree from repainting once for every node that InsertAll
      // adds.
      InsertAll();
      this.mAdvTree.EndUpdate();
    }

    private void ExpandAll()
    {
      this.mAdvTree.ExpandAll();
    }

    /// <summary>
    /// Search order follows root order: each tag node's children come before the next root node, so
    /// the first tag holding the area wins. Negative ids return null straight away.
    /// </summary>
    public TreeNode FindNode(int idArea)
    {
      if (idArea < 0)
        return null;

      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if (ba != null)
              if (ba.IdArea.Value == idArea)
                return child;
          }
          continue;
        }

        if (ba.IdArea.Value == idArea)
          return nd;
      }
      return null;
    }

    /// <summary>
    /// Only IdArea is compared by CheckArea/UncheckArea, so a temporary BaseArea holding just the
    /// id is enough; negative ids are ignored.
    /// </summary>
    public void CheckItem(SqlInt32 idUnit, bool isChecked)
    {
      if (((idUnit < 0)))
        return;
      BaseArea ba = new BaseArea(idUnit.Value);
      if (isChecked)
        CheckArea(ba);
      else
        UncheckArea(ba);
    }

    /// <summary>
    /// Reverses CheckedAreasAndTags: tag nodes look up their own Index, and root-level areas look
    /// up the list stored under mArchTagId. This only sets checks and expands nodes and never
    /// clears them, so nodes that are already checked stay checked.
    /// </summary>
    public void CheckExaclyWhatYWont(Dictionary<int, List<int>> tagsDict)
    {
      List<int> lst = null;
      if (!tagsDict.TryGetValue(mArchTagId, out lst))
        lst = new List<int>();
      List<int> tgLst = new List<int>();

      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          AreaTagsObj atg = nd.Tag as AreaTagsObj;
          if (tagsDict.TryGetValue(atg.Index, out tgLst))
          {
            // -1 in a tag's list means the tag node itself was checked, not an area with id -1.
            if (tgLst.Contains((int)TagState.Checked))
              nd.Checked = true;
            foreach (TreeNode child in nd.Nodes)
            {
              ba = child.Tag as BaseArea;
              if (ba != null)
                if (tgLst.Contains(ba.IdArea.Value))
                  child.Checked = true;
            }
            if (tgLst.Contains((int)TagState.Expanded))
              nd.Expand();
          }
          continue;
        }
        if (lst.Contains(ba.IdArea.Value))
          nd.Checked = true;
      }
    }

    public void CheckAll()
    {
      CheckAll(true);
    }

    public void UncheckAll()
    {
      CheckAll(false);
    }

    /// <summary>
    /// Only two levels exist, so setting root nodes and the children of tag nodes covers every
    /// node.
    /// </summary>
    void CheckAll(bool checkAll)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        nd.Checked = checkAll;
        if (!(nd.Tag is BaseArea))
          foreach (TreeNode child in nd.Nodes)
            child.Checked = checkAll;
      }
    }

    public bool IsCheckedItem(SqlInt32 idUnit)
    {
      if (((idUnit < 0)))
        return false;
      return false;
    }

    public int[] CheckedItems()
    {
      if (mAdvTree.Nodes.Count > 0)
        return new int[CheckedCount];
      return null;
    }

    /// <summary>
    /// An area listed under several tags has several checked nodes, so Contains keeps each id once.
    /// For example, area 12 checked under tags A and B gives [12].
    /// </summary>
    public List<int> CheckedAreasList()
    {
      List<int> areas = new List<int>();
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if ((ba == null))
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
              if (child.Checked)
                if (!ba.IdArea.IsNull)
                  if (!areas.Contains(ba.IdArea.Value))
                    areas.Add(ba.IdArea.Value);
          }
          continue;
        }

        if (nd.Checked)
          if (!ba.IdArea.IsNull)
            if (!areas.Contains(ba.IdArea.Value))
              areas.Add(ba.IdArea.Value);

      }

      return areas;
    }

    /// <summary>
    /// Unlike CheckedAreasList there is no duplicate check, so an area checked under two tags is
    /// returned twice.
    /// </summary>
    public List<BaseArea> CheckedBaseAreasList()
    {
      List<BaseArea> areas = new List<BaseArea>();
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if ((ba == null))
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
              if (child.Checked)
                if (!ba.IdArea.IsNull)
                  areas.Add(ba);
          }
          continue;
        }

        if (nd.Checked)
          if (!ba.IdArea.IsNull)
            areas.Add(ba);

      }

      return areas;
    }

    /// <summary>
    /// Example: tag node with Index 5, checked and expanded, with checked children 12 and 40, gives
    /// [5] = [12, 40, -1, -2]. A checked root area 7 gives [-1] = [7]. A tag with nothing checked
    /// and not expanded gets no entry.
    /// </summary>
    public Dictionary<int, List<int>> CheckedAreasAndTags()
    {
      Dictionary<int, List<int>> modif = new Dictionary<int, List<int>>();
      
      AreaTagsObj atg = null;
      List<int> lst = null;
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if ((ba == null))
        {
          atg = nd.Tag as AreaTagsObj;
          lst = new List<int>();
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
              if (child.Checked)
                if (!ba.IdArea.IsNull)
                  lst.Add(ba.IdArea.Value);
          }
          if (nd.Checked)
            lst.Add((int)TagState.Checked);
          if (nd.IsExpanded)
            lst.Add((int)TagState.Expanded);
          if (lst.Count > 0 || nd.Checked)
            modif.Add(atg.Index, lst);
          continue;
        }

        if (nd.Checked)
        {
          if (!ba.IdArea.IsNull)
          {
            if (modif.TryGetValue(mArchTagId, out lst))
            {
              lst.Add(ba.IdArea.Value);
            }
            else
            {
              lst = new List<int>();
              lst.Add(ba.IdArea.Value);
              modif.Add(mArchTagId, lst);
            }
          }
        }
      }

      return modif;
    }

    private int CheckedCount
    {
      get
      {
          return 0;
      }
    }

    public bool NameExist(string name)
    {
      int cnt = this.mAdvTree.Nodes.Count;
      for (int nodeIndex = 0; nodeIndex < cnt; nodeIndex++)
      {
      }
      return false;
    }

    /// <summary>
    /// Walks from parent up to the root and returns false if any node on that chain has a tag with
    /// Index equal to id. Every node on the chain must carry an AreaTagsObj, or the cast yields
    /// null and the access throws.
    /// </summary>
    public bool CorrectParent(TreeNode parent, int id)
    {
      for (; parent != null; parent = parent.Parent)
      {
        if ((parent.Tag as AreaTagsObj).Index == id)
          return false;
      }
      return true;
    }

    #endregion

    /// <summary>
    /// Returns null unless the area cache can be fetched as an AreaCache. All checked areas go into
    /// one layer named ClientAreas. Areas under a tag are drawn with that tag's colour when it has
    /// one, and root areas get no override colour.
    /// </summary>
    public LayersList GetMapLayersLst()
    {
      if (!(CacheMgr.GetCache(CardFiles.Area, CacheRefreshType.Exact) is AreaCache))
        return null;

      LayersList layLst = new LayersList();
      Layer areaLayer = new Layer();
      areaLayer.LayerName = LayerAreasName;
      layLst.Add(areaLayer);

      MapObject mapObj = null;

      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          AreaTagsObj atg = nd.Tag as AreaTagsObj;
          Color? nArgbColor = null;
          if (atg.Color.HasValue)
            nArgbColor = Color.FromArgb(atg.Color.Value);

          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
            {
              if (child.Checked)
              {
                // В режиме редактирования площадных объектов, добавляется их дубликат, Этого мы хотим избежать
                if( mEditAreaId <= 0 || mEditAreaId != ba.IdArea.Value)
                {
                  // An area under several tags yields several checked nodes; for downloaded areas
                  // the layer is searched by IdArea so the area is added only once, while other
                  // areas are added without that check.
                  if (ba.DownLoaded)
                  {
                    mapObj = ba.GetMapObject(CacheRefreshType.Full, nArgbColor);
                    if (!areaLayer.FindMapObjIdArea(mapObj.IdArea))
                      areaLayer.Add(mapObj);
                  }
                  else
                  {
                    mapObj = ba.GetMapObject(CacheRefreshType.Full, nArgbColor);
                    areaLayer.Add(mapObj);
                  }
                }
              }
            }
          }
          continue;
        }

        if (nd.Checked)
        {
          // В режиме редактирования площадных объектов, добавляется их дубликат, Этого мы хотим избежать
          if( mEditAreaId <= 0 || mEditAreaId != ba.IdArea.Value)
          {
            if (ba.DownLoaded)
            {
              mapObj = ba.GetMapObject(CacheRefreshType.Full);
              if (!areaLayer.FindMapObjIdArea(mapObj.IdArea))
                areaLayer.Add(mapObj);
            }
            else
            {
              mapObj = ba.GetMapObject(CacheRefreshType.Full);
              areaLayer.Add(mapObj);
            }
          }
        }  
      }

      return layLst;
    }

    /// <summary>
    /// Order matters: tag nodes must exist before areas are inserted, because InsertListAreasToTree
    /// looks up parents with FindTagNode. The list is cleared first so that reloading does not
    /// duplicate areas.
    /// </summary>
    public void InsertAll()
    {
      this.mListBaseAreas.Clear();

      if (!mFindMode)
        InsertTags();

      SelectListAreas();

      if (!mFindMode)
        InsertListAreasToTree();
      else
        InsertListAreasToTreeFM();
    }

    private void InsertTags()
    {
      // Archived mode shows a single synthetic tag node with Index mArchTagId instead of the real
      // tags from the cache.
      if (mShowArchived)
      {
        AreaTagsObj atgs = new AreaTagsObj();
        atgs.Name = "Obszary archiwalne";
        atgs.Index = mArchTagId;
        AddTreeItem(atgs, null);
      }
      else
      {
        AreaTagsCache cache = CacheMgr.GetCache(CardFiles.AreaTags) as AreaTagsCache;

        if (cache == null)
          return;

        foreach (AreaTagsObj ato in cache.Items)
          AddTreeItem(ato, null);
      }
    }

    private void SelectListAreas()
    {
      DateTime dt1 = DateTime.Now;
      AreaCache cache = CacheMgr.GetCache(CardFiles.Area) as AreaCache;

      if (cache == null)
        return;

      int cacheCount = 0, cacheCountReload = 0;
      BaseArea ba = null;
      foreach (AreaObj area in cache.Items)
      {
        cacheCount++;
        // Keeps only areas whose archived flag equals mShowArchived, so one load holds either
        // active or archived areas, never both.
        if (area.IsArchived == mShowArchived)
        {
          ba = new BaseArea();
          ba.IdArea = new SqlInt32(area.Index);
          ba.AreaType = (AreaTypes)area.IdAreaType;
          ba.Tolerance = area.Tolerance;
          ba.Name = area.Name;
          ba.Info = area.Info;
          if (area.AreaColor.HasValue)
            ba.AreaColor = new SqlInt32(area.AreaColor.Value);

          // Tags are loaded on demand per area, and only when the cache entry does not have them
          // yet.
          if (!area.TagsLoaded)
          {
            cacheCountReload++;
            area.GetTags();
          }

          ba.TagsList = GetSqlInt32List(area.TagsList);

          if (ba != null)
            this.mListBaseAreas.Add(ba);
        }
      }

      DateTime dt2 = DateTime.Now;
      TimeSpan loadingTime = dt2 - dt1;

      // Sorted before insertion, so nodes are added in name order under each parent.
      this.mListBaseAreas.Sort(CompareByName);

      TimeSpan sortingTime = DateTime.Now - dt2;
    }

    private static int CompareByName(BaseArea a, BaseArea b)
    {
      return a.Name.CompareTo(b.Name);
    }

    private List<SqlInt32> GetSqlInt32List(List<int> intLst)
    {
      List<SqlInt32> tmpAarrLst = new List<SqlInt32>();
      foreach (int tag in intLst)
        tmpAarrLst.Add(new SqlInt32(tag));
      return tmpAarrLst;
    }

    private void InsertListAreasToTree()
    {
      DateTime dt1 = DateTime.Now;

      int cnt = 0;
      foreach (BaseArea ba in this.mListBaseAreas)
      {
        cnt++;
        if (!mShowArchived)
        {
          // An area whose tags all lack a tag node gets no node at all, though it stays in
          // mListBaseAreas.
          if (ba.TagsList.Count == 0)
            this.AddTreeItem(ba, null, false);
          else
          {
            foreach (SqlInt32 tag in ba.TagsList)
            {
              TreeNode nd = FindTagNode(tag.Value);
              if (nd != null)
                this.AddTreeItem(ba, nd, false);
            }
          }
        }
        else
        {
          TreeNode nd = FindTagNode(mArchTagId);
          if (nd != null)
            AddTreeItem(ba, nd, false);
        }
      }

      TimeSpan inssertTime = DateTime.Now - dt1;
    }

    /// <summary>
    /// Find mode shows a flat root list; in archived mode this adds nothing.
    /// </summary>
    private void InsertListAreasToTreeFM()
    {
      foreach (BaseArea ba in this.mListBaseAreas)
      {
        if (!mShowArchived)
          this.AddTreeItem(ba, null, false);
      }
    }

    /// <summary>
    /// Adds matching areas to the root without removing existing nodes. One character matches the
    /// first letter of the lowercased name, or of the lowercased Info when the name is empty.
    /// Longer text is a substring match on the lowercased name. The text is not lowercased here, so
    /// only lowercase input can match letters. For example, "a" matches "Alpha", but "A" does not.
    /// </summary>
    public void Filter(string text)
    {
      this.mAdvTree.BeginUpdate();
      if (text.Length == 1)
      {
        char ch = text[0];
        foreach (BaseArea ba in this.mListBaseAreas)
        {
          if (!mShowArchived)
          {
            if (ba.Name.Length > 0)
            {
              if (ba.Name.ToLower()[0].Equals(ch))
                this.AddTreeItem(ba, null, false);
            }
            else if (ba.Info.Length > 0)
            {
              if (ba.Info.ToLower()[0].Equals(ch))
                this.AddTreeItem(ba, null, false);
            }
          }
        }
      }
      else
      {
        foreach (BaseArea ba in this.mListBaseAreas)
        {
          if (!mShowArchived)
          {
            if (ba.Name.ToLower().Contains(text))
              this.AddTreeItem(ba, null, false);
          }
        }
      }
      this.mAdvTree.EndUpdate();
    }

    public TreeNode FindAreaNode(BaseArea area)
    {
      return FindAreaNode(area.IdArea.Value);
    }

    public TreeNode FindAreaNode(int idArea)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if (ba != null)
              if (ba.IdArea.Value == idArea)
                return child;
          }
          continue;
        }

        if (ba.IdArea.Value == idArea)
          return nd;
      }
      return null;
    }

    /// <summary>
    /// Checks only the first matching node, and opens its tag so the check is visible; CheckAreas
    /// instead checks every copy.
    /// </summary>
    public void CheckArea(BaseArea area)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if (ba != null)
            {
              if (ba.IdArea.Value == area.IdArea.Value)
              {
                child.Checked = true;
                nd.Expand();
                return;
              }
            }
          }
          continue;
        }

        if (ba.IdArea.Value == area.IdArea.Value)
        {
          nd.Checked = true;
          return;
        }
      }
    }

    public void CheckAreas(List<int> areas)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
            {
              if (areas.Contains(ba.IdArea.Value))
              {
                child.Checked = true;
                nd.Expand();
              }
            }
          }
          continue;
        }

        if ((ba != null))
          if (areas.Contains(ba.IdArea.Value))
            nd.Checked = true;
      }
    }

    /// <summary>
    /// Clears every copy of the area, both under tags and at the root.
    /// </summary>
    public void UncheckArea(BaseArea area)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
              if (ba.IdArea.Value == area.IdArea.Value)
                child.Checked = false;
          }
          continue;
        }

        if ((ba != null))
          if (ba.IdArea.Value == area.IdArea.Value)
            nd.Checked = false;
      }
    }

    /// <summary>
    /// Mirrors the placement rules of InsertListAreasToTree, then appends to the list without
    /// re-sorting.
    /// </summary>
    public void AddAreaToTree(BaseArea area, bool isChecked)
    {
      if (area.TagsList.Count == 0 || mFindMode)
      {
        this.AddTreeItem(area, null, isChecked);
      }
      else
      {
        foreach (SqlInt32 tag in area.TagsList)
        {
          TreeNode nd = FindTagNode(tag.Value);
          if (nd != null)
            this.AddTreeItem(area, nd, isChecked);
        }
      }

      this.mListBaseAreas.Add(area);
    }

    /// <summary>
    /// Does nothing unless the archive node exists, which happens only when ShowArchived was set
    /// when tags were inserted; the area is not added to mListBaseAreas.
    /// </summary>
    public void AddArchivedAreaToArchivedTree(BaseArea area, bool isChecked)
    {
      TreeNode nd = FindTagNode(mArchTagId);
      if (nd != null)
        AddTreeItem(area, nd, isChecked);
    }

    /// <summary>
    /// Builds a separate copy with new LonLat points and copied tags. It refreshes the copy's map
    /// object, then removes the old nodes and remembers whether any was checked. The copy is
    /// reinserted with that check state, which may put it under different tags. Finally the list
    /// entry with the same id is swapped for the copy.
    /// </summary>
    public void ModAreaInTree(BaseArea area)
    {
      BaseArea tempBa = new BaseArea();
      tempBa.AreaType = area.AreaType;
      tempBa.IdArea = area.IdArea;
      tempBa.Info = area.Info;
      tempBa.Name = area.Name;
      tempBa.Tolerance = area.Tolerance;
      tempBa.DownLoaded = area.DownLoaded;
      tempBa.AreaColor = area.AreaColor;
      tempBa.PointList.Clear();
      foreach (LonLat point in area.PointList)
        tempBa.PointList.Add(new LonLat(point));

      tempBa.TagsList.Clear();
      foreach (SqlInt32 tag in area.TagsList)
        tempBa.TagsList.Add(tag);

      tempBa.GetMapObject(CacheRefreshType.Exact);

      bool isChecked = DelAreaFromTree(area);

      if (tempBa.TagsList.Count == 0 || mFindMode)
      {
        this.AddTreeItem(tempBa, null, isChecked);
      }
      else
      {
        foreach (SqlInt32 tag in tempBa.TagsList)
        {
          TreeNode nd = FindTagNode(tag.Value);
          if (nd != null)
            this.AddTreeItem(tempBa, nd, isChecked);
        }
      }

      // DelAreaFromTree(area) removes only by reference; this removes a different instance with
      // the same id that may still be in the list.
      DelArea(area.IdArea.Value);
      this.mListBaseAreas.Add(tempBa);
    }

    public void DelArea(int idArea)
    {
      // Returns right after the first removal, so the list is not enumerated after it changed.
      foreach (BaseArea ba in this.mListBaseAreas)
      {
        if (ba.IdArea.Value == idArea)
        {
          mListBaseAreas.Remove(ba);
          return;
        }
      }
    }

    /// <summary>
    /// Skipped in find mode, where there are no tag nodes. The first pass adds new tags and renames
    /// existing ones. The second pass drops tag nodes whose value GetItem rejects by throwing.
    /// </summary>
    public void RefreshTagsInTree()
    {
      if (mFindMode)
        return;

      AreaTagsCache cache = CacheMgr.GetCache(CardFiles.AreaTags) as AreaTagsCache;

      if (cache == null)
        return;

      this.mAdvTree.BeginUpdate();

      foreach (AreaTagsObj atn in cache.Items)
      {
        TreeNode tn = FindTagNode(atn.TagValue);
        if (tn == null)
          AddTreeItem(atn, null);
        else
          tn.Text = atn.TagName;
      }

      int cnt = mAdvTree.Nodes.Count;
      for (int f = 0; f < cnt; f++)
      {
        TreeNode tn = mAdvTree.Nodes[f];
        AreaTagsObj atn = tn.Tag as AreaTagsObj;
        if (atn != null)
        {
          try
          {
            cache.GetItem(atn.TagValue);
          }
          catch (Exception)
          {
            // Removing shifts later nodes down one place, so the count and index are both reduced
            // to visit the node that moved into slot f.
            this.mAdvTree.Nodes.Remove(tn);
            cnt--;
            f--;
          }
        }
      }

      this.mAdvTree.EndUpdate();
    }

    public void DelAreaFromTree(int idArea)
    {
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if ((ba != null))
              if (ba.IdArea.Value == idArea)
                nd.Nodes.Remove(child);
          }
          continue;
        }

        if ((ba != null))
          if (ba.IdArea.Value == idArea)
            mAdvTree.Nodes.Remove(nd);
      }

      // Removes only the first list entry with this id, located outside the loop so the list is
      // not changed while being enumerated.
      BaseArea found = null;
      foreach (BaseArea ba in mListBaseAreas)
      {
        if (ba.IdArea.Value == idArea)
        {
          found = ba;
          break;
        }
      }
      if (found != null)
        this.mListBaseAreas.Remove(found);
    }

    /// <summary>
    /// Returns true if any copy of the area, under a tag or at the root, was checked.
    /// </summary>
    public bool DelAreaFromTree(BaseArea area)
    {
      bool isChecked = false;
      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        BaseArea ba = nd.Tag as BaseArea;
        if (ba == null)
        {
          foreach (TreeNode child in nd.Nodes)
          {
            ba = child.Tag as BaseArea;
            if (ba != null)
            {
              if (ba.IdArea.Value == area.IdArea.Value)
              {
                if (child.Checked)
                  isChecked = true;
                nd.Nodes.Remove(child);
              }
            }
          }
          continue;
        }

        if (ba != null)
          if (ba.IdArea.Value == area.IdArea.Value)
          {
            if (nd.Checked)
              isChecked = true;
            mAdvTree.Nodes.Remove(nd);
          }
      }
      this.mListBaseAreas.Remove(area);
      return isChecked;
    }

    /// <summary>
    /// Matches on TagValue and looks only at root nodes, since tag nodes are never nested by this
    /// class.
    /// </summary>
    public TreeNode FindTagNode(int tag)
    {
      AreaTagsObj atgo = null;

      foreach (TreeNode nd in mAdvTree.Nodes)
      {
        atgo = null;
        atgo = nd.Tag as AreaTagsObj;
        if (atgo != null)
        {
          if (atgo.TagValue == tag)
            return nd;
        }
      }
      return null;
    }

    /// <summary>
    /// Tag nodes use the folder image, with a colour square added when the tag has a colour. Adding
    /// under a parent also switches the parent's icon to index 1.
    /// </summary>
    private TreeNode AddTreeItem(AreaTagsObj obj, TreeNode root)
    {
      TreeNode node = new TreeNode();
      node.Text = obj.ToString();
      node.Tag = obj;
      if (obj.Color.HasValue)
        SetExtraImgIndex(node, null, obj.Color.Value);
      else
        node.SelectedImageIndex = node.ImageIndex = GetImgIndex(null);

      if (root == null)
      {
        this.mAdvTree.Nodes.Add(node);
      }
      else
      {
        root.Nodes.Add(node);
        root.ImageIndex = SubRootImgIndex;
      }

      return node;
    }

    int GetImgIndex(BaseArea ba)
    {
      if (ba == null)
        return RootImgIndex;

      switch (ba.AreaType)
      {
        case AreaTypes.Circle:
          return RoundImgIndex;
        case AreaTypes.Road:
          return RoadImgIndex;
        case AreaTypes.Poligon:
          return PoligonImgIndex;
        default:
          return RootImgIndex;
      }
    }

    /// <summary>
    /// Colour icons are cached under a key of colour plus base index, so each colour/shape pair
    /// makes one bitmap. For example, red (-65536) on a polygon (1) gives key "-655361".
    /// </summary>
    void SetExtraImgIndex(TreeNode node, BaseArea ba, int argb)
    {
      string key = string.Format("{0}{1}", argb, GetImgIndex(ba));
      if (mUnitImages.Images.ContainsKey(key))
      {
        node.ImageIndex = node.SelectedImageIndex = mUnitImages.Images.IndexOfKey(key);
        return;
      }

      // Copies the base image so the shared base icon is left unpainted.
      Bitmap bmp = new Bitmap(mUnitImages.Images[GetImgIndex(ba)]);
      PaintColorRect(ref bmp, Color.FromArgb(argb));
      mUnitImages.Images.Add(key, bmp);
      node.ImageIndex = node.SelectedImageIndex = mUnitImages.Images.IndexOfKey(key);
    }

    /// <summary>
    /// Alpha is dropped, so the square is always opaque. Light colours get a black frame and darker
    /// ones a white frame; pure white has brightness 1.0 and gets black.
    /// </summary>
    void PaintColorRect(ref Bitmap bmp, Color c)
    {
      Color c1 = Color.FromArgb(c.R, c.G, c.B);
      float brightness = c1.GetBrightness();
      SolidBrush brush = new SolidBrush(c1);

      Graphics gr = Graphics.FromImage(bmp);

      if (brightness > 0.73)
        gr.FillRectangle(mBrushBlack, mRect1);
      else
        gr.FillRectangle(mBrushWhite, mRect1);

      gr.FillRectangle(brush, mRect2);
    }

    /// <summary>
    /// Area nodes show the plain type icon, or that icon with a colour square when AreaColor is
    /// set.
    /// </summary>
    private TreeNode AddTreeItem(BaseArea ba, TreeNode root, bool isChecked)
    {
      TreeNode node = new TreeNode();
      node.Text = ba.Name;
      node.Tag = ba;
      if (isChecked)
        node.Checked = true;

      if (ba.AreaColor.IsNull)
        node.ImageIndex = node.SelectedImageIndex = GetImgIndex(ba);
      else
        SetExtraImgIndex(node, ba, ba.AreaColor.Value);
      if (root == null)
      {
        this.mAdvTree.Nodes.Add(node);
      }
      else
      {
        root.Nodes.Add(node);
      }

      return node;
    }

    /// <summary>
    /// For a tag node ba is null, so the folder image is used as the base.
    /// </summary>
    public void RefreshIcon(TreeNode node, Color? nColor)
    {
      BaseArea ba = node.Tag as BaseArea;

      if (!nColor.HasValue)
        node.ImageIndex = node.SelectedImageIndex = GetImgIndex(ba);
      else
        SetExtraImgIndex(node, ba, nColor.Value.ToArgb());
    }

    const int RootImgIndex = 0;
    /// <summary>
    /// Same value as PoligonImgIndex, so a tag node that gets children shows the polygon image.
    /// </summary>
    const int SubRootImgIndex = 1;
    const int PoligonImgIndex = 1;
    const int RoadImgIndex = 2;
    const int RoundImgIndex = 3;

    void HndNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      if ((e.Button != MouseButtons.Left) || !mCheckBoxes)
        return;
      // Sets the clicked node and all of its descendants to the opposite of the clicked node's
      // current state.
      CheckAllchildren(e.Node, !e.Node.Checked);
    }

    void CheckAllchildren(TreeNode parent, bool check)
    {
      if (parent.Nodes != null && parent.Nodes.Count > 0)
        foreach (TreeNode child in parent.Nodes)
          CheckAllchildren(child, check);

      parent.Checked = check;
    }

    /// <summary>
    /// With checkboxes on, collapsing by mouse is cancelled; collapsing from code or the keyboard
    /// still works.
    /// </summary>
    void HndBeforeCollapse(object sender, TreeViewCancelEventArgs e)
    {
      if (!mCheckBoxes)
        return;
      if (e.Action == TreeViewAction.ByMouse)
        e.Cancel = true;
    }
  }
}
