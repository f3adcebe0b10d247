/*
 * A WinForms tree of areas and their tags that hands almost all node building, filtering, checking
 * and lookup to an AreasTreeViewHelper, and then pushes the helper's map layers into a linked
 * MapCtrl. InitializeHelper, or RefreshTree on first use, creates the helper. Most members use
 * mHelper without a null check, so one of those two must run first. MapControl must be set before
 * RefreshAreasView. The colour members treat the selected node's Tag as either a BaseArea or an
 * AreaTagsObj. They save the new colour through BaseArea, update the node icon, and report whether
 * the map needs redrawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using System.Data.SqlTypes;

using Torlafen.Kernel;

using CustomCommonDialog;

namespace Torlafen.MapControl
{
    public class AreasTreeView : TreeView
    {
        #region "Init"
        private System.ComponentModel.IContainer components;

        public AreasTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the control to the given container means it is disposed together with the
        /// container's other components.
        /// </summary>
        public AreasTreeView(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Only the connecting-line colour is set here; all content comes later from the helper.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            LineColor = Color.Black;

            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stays null until InitializeHelper runs; the constructors never create it.
        /// </summary>
        private AreasTreeViewHelper mHelper;
        #endregion

        #region "Utils"
        public void RefreshAreasView(bool centerView)
        {
            RefreshAreasView(centerView, true);
        }

        /// <summary>
        /// Removes any existing "ClientAreas" layer, appends every layer the helper builds, and
        /// then applies the frame visibility to the whole list before redrawing.
        /// </summary>
        public void RefreshAreasView(bool centerView, bool visibleFrames)
        {
            Layer l = mMapCtrl1.LayersLst.FindLayer("ClientAreas");
            if (l != null)
            {
                mMapCtrl1.LayersLst.Remove(l);
            }

            // The count is taken after the ClientAreas layer is removed, so first is true only
            // when no other layer is present; only then is the view fitted to the areas.
            bool first = true;
            if (mMapCtrl1.LayersLst.Count > 0)
                first = false;

            mMapCtrl1.LayersLst.AddRange(GetMapLayersLst());
            mMapCtrl1.LayersLst.SetAreasFrames(visibleFrames);

            if (centerView)
            {
                // Sums objects over all layers; with nothing to show, fitting the view is skipped
                // and the map is just redrawn.
                int Count = 0;
                foreach (Layer item in mMapCtrl1.LayersLst)
                    Count += item.Count;
                if (Count == 0)
                {
                    mMapCtrl1.MapRefresh();
                    return;
                }

                if (first)
                {
                    // Only Area objects decide the visible extent when fitting the view on first
                    // load.
                    MapObjType[] ShowTypes = { MapObjType.Area };
                    mMapCtrl1.MapShowVisibleObjects(ShowTypes);
                }
                else
                {
                    mMapCtrl1.MapRefresh();
                }
            }
            else
                mMapCtrl1.MapRefresh();
        }

        /// <summary>
        /// Each call creates a new helper and replaces the previous one; the helper gets a
        /// back-reference to this tree, and its image list becomes the tree's icons.
        /// </summary>
        public void InitializeHelper()
        {
            mHelper = new AreasTreeViewHelper();
            mHelper.AdvTree = this;
            this.ImageList = mHelper.UnitImages;
        }

        /// <summary>
        /// Creates the helper on first use, then empties the tree before the helper inserts the
        /// nodes.
        /// </summary>
        public void RefreshTree()
        {
            if (mHelper == null)
            {
                InitializeHelper();
            }

            if (this.Nodes.Count > 0)
            {
                this.Nodes.Clear();
            }

            if (mHelper != null)
            {
                mHelper.InsertTree();
            }

        }

        /// <summary>
        /// Unlike RefreshTree, this does not create the helper; without one, the tree is only
        /// emptied.
        /// </summary>
        public void Filter(String text)
        {
            if (this.Nodes.Count > 0)
            {
                this.Nodes.Clear();
            }

            if (mHelper != null)
            {
                mHelper.Filter(text);
            }

        }

        public LayersList GetMapLayersLst()
        {
            return mHelper.GetMapLayersLst();
        }

        /// <summary>
        /// Adds the area with its node checked by default.
        /// </summary>
        public void AddAreaToTree(BaseArea area)
        {
            mHelper.AddAreaToTree(area,true);
        }

        public void AddAreaToTree(BaseArea area, bool isChecked)
        { 
            mHelper.AddAreaToTree(area,isChecked);
        }

        public void AddArchivedAreaToArchivedTree(BaseArea area, bool isChecked)
        {
            mHelper.AddArchivedAreaToArchivedTree(area, isChecked);
        }

        public void ModAreaInTree(BaseArea area)
        {
            mHelper.ModAreaInTree(area);
        }

        public void RefreshTagsInTree()
        {
            mHelper.RefreshTagsInTree();
        }

        public void RefreshIcon(TreeNode node, Color? nColor)
        {
            mHelper.RefreshIcon(node, nColor);
        }

        public void UncheckArea(BaseArea area)
        {
            mHelper.UncheckArea(area);
        }

        public void CheckArea(BaseArea area)
        {
            mHelper.CheckArea(area);
        }

        public void CheckAreas(List<int> list)
        {
            mHelper.CheckAreas(list); 
        }

        public void UncheckAll()
        {
            mHelper.UncheckAll();
        }

        public void CheckAll()
        {
            mHelper.CheckAll();
        }


        #region "Del"
        public void DelAreaFromTree(BaseArea area)
        {
            mHelper.DelAreaFromTree(area);
        }

        public void DelAreaFromTree(int idArea)
        {
            mHelper.DelAreaFromTree(idArea);
        }
        #endregion
        #endregion

        #region "Find"
        public TreeNode FindNode(int idArea)
        {
            return mHelper.FindNode(idArea);
        }
        #endregion

        #region "Color"
        /// <summary>
        /// Picks the colour the dialog opens with: an area's stored ARGB value, or translucent
        /// green (alpha 70) when it has none. A tag's stored colour, or translucent red (alpha 70)
        /// when it has none, and also for any other node. For example, an area whose AreaColor is
        /// null opens as green at alpha 70.
        /// </summary>
        public Color GetInitColor()
        {
            BaseArea area;
            area = this.SelectedArea;

            if (area != null)
            {
                if (area.AreaColor.IsNull)
                {
                    return Color.FromArgb(70, Color.Green);
                }
                else
                {
                    return Color.FromArgb(area.AreaColor.Value);
                }
            }
            else
            {
                AreaTagsObj tag = null;
                tag = SelectedNode.Tag as AreaTagsObj;
                if (tag != null)
                {
                    if (tag.Color != null)
                    {
                        return Color.FromArgb((int)tag.Color);
                    }
                    else
                    {
                        return Color.FromArgb(70, Color.Red);
                    }
                }
                else
                {
                    return Color.FromArgb(70, Color.Red);
                }
            }
        }

        /// <summary>
        /// Returns true only when a colour was saved and the map view is affected. For an area
        /// node, the node itself must be checked; for a tag node, at least one direct child must be
        /// checked.
        /// </summary>
        public bool ChangeColor()
        {
            bool res = false;
            TreeNode node = this.SelectedNode;
            if (node != null)
            {
                // The dialog is built once, owned by this control's window handle, and reused for
                // later calls.
                if (mFormColor == null)
                {
                    mFormColor = new CustomCommonDialog.CustomColorDialog(this.Handle);
                }

                mFormColor.InitColor = GetInitColor();
                // Starts the dialog at the current transparency, e.g. 70 for the default colours.
                mFormColor.InitAlphaValue = (int)mFormColor.InitColor.A;

                if (mFormColor.Show())
                {
                    Color c = mFormColor.SelectedColor;
                    BaseArea area = SelectedArea;

                    if (area != null)
                    {
                        // The in-memory colour and the icon change only after ModAreaColor reports
                        // success, so a failed save leaves the tree as it was.
                        if (area.ModAreaColor(c))
                        {
                            area.AreaColor = c.ToArgb();
                            RefreshIcon(node, c);
                            if (node.Checked)
                            {
                                res = true;
                            }
                        }
                    }
                    else
                    {
                        AreaTagsObj tag = null;
                        tag = node.Tag as AreaTagsObj;
                        if (tag != null)
                        {
                            // Tag colours are saved by the tag's Index through a static BaseArea
                            // call, because no area object is selected here.
                            if (BaseArea.ModAreaTagColor(c, tag.Index))
                            {
                                tag.Color = c.ToArgb();
                                RefreshIcon(node, c);

                                bool checkCh = false;
                                // Any single checked child is enough; the loop keeps scanning but
                                // the result cannot change back.
                                foreach (TreeNode item in node.Nodes)
                                {
                                    if (item.Checked)
                                    {
                                        checkCh = true;
                                    }
                                }

                                if (checkCh)
                                {
                                    res = true;
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Works like ChangeColor but stores null. Afterwards GetInitColor falls back to the
        /// default green or red for that node.
        /// </summary>
        public bool DeleteColor()
        {
            bool res = false;
            TreeNode node = this.SelectedNode;
            if (node != null)
            {
                BaseArea area = SelectedArea;

                if (area != null)
                {
                    if (area.ModAreaColor(null))
                    {
                        area.AreaColor = SqlInt32.Null;
                        RefreshIcon(node, null);
                        if (node.Checked)
                        {
                            res = true;
                        }
                    }
                }
                else
                {
                    AreaTagsObj tag = null;
                    tag = SelectedNode.Tag as AreaTagsObj;
                    if (tag != null)
                    {
                        if (BaseArea.ModAreaTagColor(null, tag.Index))
                        {
                            tag.Color = null;
                            RefreshIcon(node, null);

                            bool checkCh = false;
                            foreach (TreeNode item in node.Nodes)
                            {
                                if (item.Checked)
                                {
                                    checkCh = true;
                                }
                            }

                            if (checkCh)
                            {
                                res = true;
                            }
                        }
                    }
                }
            }
            return res;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Target of RefreshAreasView; it is dereferenced there without a check.
        /// </summary>
        private MapCtrl mMapCtrl1;
        public MapCtrl MapControl
        {
            set
            {
                mMapCtrl1 = value;
            }
            get
            {
                return mMapCtrl1;
            }
        }

        /// <summary>
        /// Before the helper exists, the setter is ignored and the getter reports false;
        /// DefaultValue only affects designer serialization.
        /// </summary>
        [System.ComponentModel.Description("Show / hide node CheckBoxes.")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowCheckBoxes 
        { 
            set 
            { 
                if (mHelper != null)
                {
                    mHelper.CheckBoxes = value;
                }            
            } 
            get 
            { 
                if (mHelper != null)
                {
                    return mHelper.CheckBoxes;
                }
                else
                {
                    return false;
                }
            } 
        }

        /// <summary>
        /// In design mode the helper is skipped, and -1 is returned to match the declared default;
        /// at run time the helper must already exist.
        /// </summary>
        [System.ComponentModel.Description("Edited area.")]
        [System.ComponentModel.DefaultValue(-1)]
        public int EditAreaId
        {
            set
            {
                if (this.DesignMode)
                    return;
                
                mHelper.EditAreaId = value;
            }
            get
            {
                if (this.DesignMode)
                    return -1;

                return mHelper.EditAreaId;
            }

        }

        [System.ComponentModel.Description("Show / hide archived areas. ")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowArchived
        {
            set
            {
                if (mHelper != null)
                {
                    mHelper.ShowArchived = value;
                }                
            }
            get
            {
                if (mHelper != null)
                {
                    return mHelper.ShowArchived;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool FindMode
        {
            get
            {
                if (mHelper != null)
                {
                    return mHelper.FindMode;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (mHelper != null)
                {
                    mHelper.FindMode = value;
                }
            }
        }

        /// <summary>
        /// The getter yields null for tag nodes as well as for no selection. The setter selects
        /// whatever FindAreaNode returns.
        /// </summary>
        public BaseArea SelectedArea
        {
            get
            {
                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    return node.Tag as BaseArea;
                }
                return null;
            }
            set
            {
                if (mHelper != null)
                {
                    SelectedNode = mHelper.FindAreaNode(value);
                }
            }
        }

        public List<BaseArea> SelectedAreaList
        {
            get
            {
                return mHelper.CheckedBaseAreasList();
            }
        }

        /// <summary>
        /// 0 means "no area": either nothing is selected or the selected node carries a tag.
        /// </summary>
        public int SelectedAreaId
        {
            get
            {
                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    BaseArea area = node.Tag as BaseArea;
                    if (area != null)
                    {
                        return (int)area.IdArea;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (mHelper != null)
                {
                    SelectedNode = mHelper.FindAreaNode(value);
                }
            }
        }

        /// <summary>
        /// 0 means either nothing is selected or the selected node is not a tag node.
        /// </summary>
        public int SelectedTagId
        {
            get
            {
                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    AreaTagsObj t = node.Tag as AreaTagsObj;
                    if (t != null)
                    {
                        return t.Index;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (mHelper != null)
                {
                    SelectedNode = mHelper.FindTagNode(value);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public AreaTagsObj SelectedAreaTag
        {
            get
            {
                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    return node.Tag as AreaTagsObj;
                }
                return null;
            }
        }

        /// <summary>
        /// Ids of 0 or below are skipped, e.g. {3, 0, -1, 7} checks only 3 and 7; the
        /// List&lt;int&gt; overload passes its list straight to the helper.
        /// </summary>
        public void CheckAreas(int[] items)
        {
            foreach (int item in items)
            {
                if (item > 0)
                {
                    mHelper.CheckItem(item, true);
                }
            }
        }

        public void CheckExaclyWhatYWont(Dictionary<int, List<int>> tagsDict)
        {
            mHelper.CheckExaclyWhatYWont(tagsDict);
        }

        public int[] CheckedItems()
        {
            return mHelper.CheckedItems();
        }

        public List<int> CheckedAreasList()
        {
            return mHelper.CheckedAreasList();
        }

        public Dictionary<int, List<int>> CheckedAreasAndTags()
        { 
            return mHelper.CheckedAreasAndTags();
        }
        #endregion

        #region " Menu "
        private void PopMItemUncheck_Click(object sender, System.EventArgs e)
        {
            mHelper.UncheckAll();
        }

        private void PopMItemCheck_Click(object sender, System.EventArgs e)
        {
            mHelper.CheckAll();
        }

        /// <summary>
        /// Reads the base TreeView.CheckBoxes, not ShowCheckBoxes, and stops the context menu from
        /// opening while the tree shows no checkboxes.
        /// </summary>
        private void MenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !CheckBoxes;
        }

        /// <summary>
        /// Created lazily by ChangeColor and kept for the life of the control.
        /// </summary>
        private CustomColorDialog mFormColor;
        #endregion
    }
}
