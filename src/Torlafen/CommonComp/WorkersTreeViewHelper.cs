using System;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.ResData;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Adds the workers from the workers cache under their organisational unit nodes in the object
    /// tree.
    /// </summary>
    [Obsolete()]
	public class WorkersTreeViewHelper : ObjectTreeViewHelper
	{
		private CheckTreeMode mTreeMode = CheckTreeMode.Nothing;

		/// <summary>
		/// Menaged workers tree
		/// </summary>
		public WorkersTreeViewHelper() :
			base()
		{
            this.mImages.Images.Add(Torlafen.ResData.Properties.Resources.Workers16);
			// The cache is refreshed here so that AddOtherObjects reads current data.
			AGS.CacheMgr.RefreshCache(CardFiles.Workers);
		}

		#region Overridden: ObjectTreeViewHelper
		/// <summary>
		/// Create subtree of workers
		/// </summary>
		/// <param name="parent">Tree node parent</param>
		/// <param name="idOwner">Organizational unit's id</param>
		protected override void AddOtherObjects(TreeNode parent, int idOwner)
		{
			WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			if (cache == null) return;
			foreach (WorkerCacheObj w in cache.Items)
			{
				if (w.IdOwner == idOwner)
				{
					// Active workers are shown unless mOnlyArchived is set, and archived workers
					// only when mShowArchived is set. With both flags set, only archived workers
					// appear.
					if (!w.IsArchived || mShowArchived) //jesli jest aktywna lub jest archiwalna i wyswietlamy archiwalne
						if (w.IsArchived || !mOnlyArchived) //jesli jest archiwalna lub nie wyswietlamy tylko archiwalnych
							AddWorkerObject(w, parent);
				}
			}
		}

		/// <summary>
		/// Speciall helper's initialization
		/// </summary>
		internal override void InitHelper()
		{
			if (mTree != null)
			{
				mTree.AfterCheck += new TreeViewEventHandler(ObjectTreeView_AfterCheck);
                mTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(ObjectTreeView_NodeMouseClick);
				mTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ObjectTreeView_NodeMouseDoubleClick);
			}
		}
		#endregion

		#region TreeView events
		/// <summary>
		/// AfterCheck handler
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Events args</param>
		private void ObjectTreeView_AfterCheck(Object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag is TreeObjectItem)
			{
				// zmianiam w dol
				foreach (TreeNode chnode in e.Node.Nodes)
				{
					TreeObjectItem toi = chnode.Tag as TreeObjectItem;
					if (chnode != null && toi.Type == CardFiles.Workers)
						chnode.Checked = e.Node.Checked;
				}
			}

			// Check mode
			if (mTreeMode == CheckTreeMode.Nothing)
				mTreeMode = (e.Node.Checked) ? CheckTreeMode.Checked : CheckTreeMode.Unchecked;
		}
     
		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Events args</param>
        private void ObjectTreeView_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
		{
			if (mTreeMode == CheckTreeMode.Checked)
				mTreeMode = CheckTreeMode.Nothing;

			if (mTreeMode == CheckTreeMode.Unchecked)
				mTreeMode = CheckTreeMode.Nothing;

			if (mTreeMode == CheckTreeMode.Nothing)
				return;
		}

        private void ObjectTreeView_NodeMouseDoubleClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
        }
		#endregion

		#region Utilities
		/// <summary>
		/// Add ot tree node with worker (based on cache object)
		/// </summary>
		/// <param name="wo">Worker cache item</param>
		/// <param name="parent">Tree node parent</param>
		private void AddWorkerObject(WorkerCacheObj wo, TreeNode parent)
		{
			int image = 3;

			TreeObjectItem item = new TreeObjectItem(wo, CardFiles.Workers);
			AddTreeItem(item, parent, image, wo.IsArchived);
		}
		#endregion

		private enum CheckTreeMode
		{
			Checked = 0,
			Unchecked = 1,
			Nothing = 3,
			RefreshCnts = 4
		}
	}


}
