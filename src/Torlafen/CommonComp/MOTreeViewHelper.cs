/*
 * Adds measure-object leaves to the organisational-unit tree. Each object from the measure-object
 * cache goes under the unit whose id matches its IdOwner, after passing the archived filters.
 * Checking a unit node pushes the same check state to its measure-object children. A small mode
 * value records the first check change, and the next node click resets it.
 */
using System;
using System.Windows.Forms;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	[Obsolete()]
	public class MOTreeViewHelper : ObjectTreeViewHelper
	{
		enum CheckTreeMode
		{
			Checked = 0,
			Unchecked = 1,
			Nothing = 3,
			RefreshCnts = 4
		}

		CheckTreeMode mTreeMode = CheckTreeMode.Nothing;

		public MOTreeViewHelper()
			: base()
		{
			// The base constructor already adds three images (indexes 0 to 2), so this one lands
			// at index 3, the index AddMeasureObject passes.
			mImages.Images.Add(ResData.Properties.Resources.Car);

			// Without a cache manager the constructor stops here and the measure-object cache is
			// not refreshed.
			if (AGS.CacheMgr == null) return;
			AGS.CacheMgr.RefreshCache(CardFiles.MEASOBJECTS);
		}

		protected override void AddOtherObjects(TreeNode parent, int idOwner)
		{
			MeasureObjectsCache mc = AGS.CacheMgr.GetCache(CardFiles.MEASOBJECTS, CacheRefreshType.ToUpdate) as MeasureObjectsCache;
			if (mc == null) return;
			foreach (MeasureObjectObj mo in mc.Items)
			{
				if (mo.IdOwner == idOwner)
				{
					// Archived objects appear only when ShowArchived is on; with OnlyArchived on,
					// non-archived ones are dropped as well.
					if (mo.IsArchived && !mShowArchived)
						continue;
					if (!mo.IsArchived && mOnlyArchived) 
						continue;
					AddMeasureObject(mo, parent);
				}
			}
		}

		internal override void InitHelper()
		{
			if (mTree != null)
			{
				mTree.AfterCheck += new TreeViewEventHandler(ObjectTreeView_AfterCheck);
				mTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(ObjectTreeView_NodeMouseClick);
				mTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ObjectTreeView_NodeMouseDoubleClick);
			}
		}

		void ObjectTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag is TreeObjectItem)
			{
				foreach (TreeNode nd in e.Node.Nodes)
				{
					TreeObjectItem item = nd.Tag as TreeObjectItem;
					// Only direct children holding measure objects are changed; each such
					// assignment raises AfterCheck again for that child.
					if (nd != null && item.Type == CardFiles.MEASOBJECTS)
						nd.Checked = e.Node.Checked;
				}
			}
			if (mTreeMode == CheckTreeMode.Nothing)
			{
				// Only the first check change after a reset is recorded; later ones leave the mode
				// as it is until a node click sets it back to Nothing.
				mTreeMode = (e.Node.Checked) ? CheckTreeMode.Checked : CheckTreeMode.Unchecked;
			}
		}

		void ObjectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (mTreeMode == CheckTreeMode.Checked)
				mTreeMode = CheckTreeMode.Nothing;

			if (mTreeMode == CheckTreeMode.Unchecked)
				mTreeMode = CheckTreeMode.Nothing;

			if (mTreeMode == CheckTreeMode.Nothing) return;
		}

		void ObjectTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
		}

		protected void AddMeasureObject(MeasureObjectObj mo, TreeNode parent)
		{
			int imgIndex = 3;
			TreeObjectItem child = new TreeObjectItem(mo, CardFiles.MEASOBJECTS);
			AddTreeItem(child, parent, imgIndex, mo.IsArchived);
		}

	}
} // namespace Torlafen.CommonComp
