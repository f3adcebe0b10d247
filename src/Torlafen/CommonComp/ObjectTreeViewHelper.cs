using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.CommonComp.Properties;

namespace Torlafen.CommonComp
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Base helper class that provides basic TreeView functionality
	/// (general tree functions)
	/// </summary>
	public class ObjectTreeViewHelper : IDisposable
	{
		#region Pola
		protected TreeView mTree;
		protected ImageList mImages;
		protected bool mShowArchived;
		protected bool mOnlyArchived;
		#endregion

		public ObjectTreeViewHelper()
		{
			mImages = new ImageList();

			// NOTE: must be transparent
			mImages.TransparentColor = System.Drawing.Color.Transparent;
			// Base image order is fixed: 0 top-level unit, 1 child unit, 2 archived unit;
			// subclasses append from index 3.
			mImages.Images.Add(Resources.Home16);
			mImages.Images.Add(Resources.Home216);
			mImages.Images.Add(Resources.HomeGray16);
		}

		public void Dispose() //PostPones
		{
		}

		#region Metody
		#region Do przedefiniowywania w podklasach
		/// <summary>
		/// Odwołanie do TreeView, dla którego udostępniany jest helper 
		/// </summary>
		/// <remarks>
		/// Ta właściwość jest używana w kodzie ObjectTreeView (TreeView) do 
		/// inicjalizowania helper'a.
		/// </remarks>
		internal TreeView OperatedTree
		{
			get { return mTree; }
			set
			{
				// Detaches handlers from the previous tree before attaching to the new one, so
				// reassigning never doubles the handlers.
				if (mTree != null)
				{
					mTree.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(HndNodeDoubleClick);
					mTree.BeforeCollapse -= new TreeViewCancelEventHandler(HndBeforeCollapse);
				}

				mTree = value;

				if (mTree != null)
				{
					mTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(HndNodeDoubleClick);
					mTree.BeforeCollapse += new TreeViewCancelEventHandler(HndBeforeCollapse);
				}
			}
		}

		internal virtual void InitHelper()
		{
		}
		#endregion

		#region Propagowane właściwości
		internal bool ShowArchived
		{
			get { return mShowArchived; }
			set { mShowArchived = value; }
		}

		internal bool OnlyArchived
		{
			get { return mOnlyArchived; }
			set { mOnlyArchived = value; }
		}

		internal ImageList Images
		{
			get { return mImages; }
		}
		#endregion

		internal void InsertTree()
		{
			// Users with NoAccess get an empty tree; BeginUpdate is not called in that case.
			if (AGS.Glob.User.UserLevel  == EUserRightLevel.NoAccess)
				return;

			mTree.BeginUpdate();

			// The user's right level picks one insert strategy; any level not listed builds the
			// whole tree.
			if (AGS.Glob.User.UserLevel == EUserRightLevel.OwnerOnly)
				// wstaw/przemiel tylko jeden obiekt
				InsertOne(AGS.Glob.User.IdOwner, true);
			else if (AGS.Glob.User.UserLevel == EUserRightLevel.OwnerAndSub)
				// czytaj od gałęzi, wewnątrz
				InsertBranch(AGS.Glob.User.IdOwner);
			else if (AGS.Glob.User.UserLevel == EUserRightLevel.OwnerDefined)
				// czytaj gałęzie, do których użytkownik ma dostęp
				InsertDefined(AGS.Glob.User);
			else
				// przetwarzaj całe drzewo
				InsertAll();

			// Every rebuild leaves all branches expanded.
			ExpandAll();
			mTree.EndUpdate();
		}

		/// <summary>
		/// Zwraca zaznaczony w TreeView obiekt
		/// </summary>
		public TreeObjectItem SelectedObject
		{
			get 
			{ 
				if (mTree.SelectedNode != null)
					return mTree.SelectedNode.Tag as TreeObjectItem;
				else
					return null;
			}
		}

		/// <summary>
		/// Określa ID wybranego w TreeView obiektu; jeżeli nie ma wybranego obiektu,
		/// jest zwracana wartość ujemna.
		/// </summary>
		/// <returns></returns>
		public int SelectedObjectID
		{
			get
			{
				TreeObjectItem obj = SelectedObject;
				// -1 means nothing is selected.
				return (obj != null) ? obj.Index : -1;
			}
		}

		/// <summary>
		/// Określa typ wybranego obiektu z drzewa modułu
		/// ("zakres" type'a, tzn. np. OBJECTS, ODDZIALY, SLUPKI, etc).
		/// </summary>
		/// <returns></returns>
		public CardFiles SelectedObjectType
		{
			get 
			{ 
				TreeObjectItem obj = SelectedObject;
				return (obj != null) ? obj.Type : CardFiles.NONE;
			}
		}
		/// <summary>
		/// Pre-order walk: first child, else next sibling, else climb to the nearest ancestor with
		/// a next sibling; it ends when the climb passes the root. The same walk is used by the
		/// methods below. Every node's Tag must be a TreeObjectItem.
		/// </summary>
		public TreeObjectItem SelectObjects(CardFiles type, int idObject)
		{
			// Negative ids are never looked up; the first node matching type and id is selected.
			if (idObject < 0)
				return null;

			if (mTree.Nodes.Count > 0)
			{
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (obj.Type == type)
						if (obj.Index == idObject)
						{
							mTree.SelectedNode = node;
							return obj;
						}						

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Zwraca liczbę obiektów w zaincjalizowanym TreeView.
		/// </summary>
		/// <returns></returns>
		public int GetCount()
		{
			int count = 0;
			if (mTree.Nodes.Count > 0)
			{
				TreeNode node = mTree.Nodes[0];
				while (node != null)
				{
					count++;
					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}
			}

			return count;
		}
		#endregion
		#region Sprawdzanie/odznaczanie obiektów
		/// <summary>
		/// Only the first matching node is changed; duplicates later in the walk are left alone.
		/// </summary>
		public void CheckObjects(CardFiles type, int idObject, bool isChecked)
		{
			if (idObject < 0)
				return;

			if (mTree.Nodes.Count > 0)
			{
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (obj.Type == type)
						if (obj.Index == idObject)
						{
							node.Checked = isChecked;
							return;
						}						

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}
			}
		}

		/// <summary>
		/// A full walk per list item, so cost is list length times node count. The break exits the
		/// walk for that item only, and the next item is processed.
		/// </summary>
		public void CheckExaclyWhatYWont(List<TreeObjectItem> lst, bool isChecked)
		{
			int id = 0;
			foreach (TreeObjectItem item in lst)
			{
				id = item.Index;

				if (mTree.Nodes.Count > 0)
				{
					TreeObjectItem obj;
					TreeNode node = mTree.Nodes[0];

					while (node != null)
					{
						obj = node.Tag as TreeObjectItem;
						if (obj.Index == id)
							if (obj.Type == item.Type)
							{
								node.Checked = isChecked;
								break;
							}

						if (node.Nodes.Count > 0)
							// pole dla dzieci
							node = node.Nodes[0];
						else
						{
							// inaczej dla rodzenstwa / o rodzica
							TreeNode nextBrotherOrParentNode = node.NextNode;
							while (nextBrotherOrParentNode == null)
							{
								node = node.Parent;
								if (node == null)
									break;	// przerwij wewn¹trz
								nextBrotherOrParentNode = node.NextNode;
							}

							// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
							node = nextBrotherOrParentNode;
						}
					}
				}
			}
		}
		/// <summary>
		/// Setting Checked raises AfterCheck for every node, so subclass handlers also run during
		/// this walk.
		/// </summary>
		public void CheckAll(bool isChecked)
		{
			if (mTree.Nodes.Count > 0)
			{
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					node.Checked = isChecked;

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}
			}
		}

		public bool IsCheckedObjects(CardFiles type, int idObject)
		{
			if (idObject < 0)
				return false;

			if (mTree.Nodes.Count > 0)
			{
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (obj.Type == type)
						if (obj.Index == idObject)
							return node.Checked;

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Returns null, not an empty list, when the tree has no nodes; CheckedObjects turns that
		/// into an empty array.
		/// </summary>
		public List<int> CheckedObjectsList(CardFiles type)
		{
			if (mTree.Nodes.Count > 0)
			{
				List<int> lst = new List<int>();
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (node.Checked && obj.Type == type)
						lst.Add(obj.Index);

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}

				return lst;
			}

			return null;
		}

		public List<TreeObjectItem> CheckedObjectsList()
		{
			if (mTree.Nodes.Count > 0)
			{
				List<TreeObjectItem> lst = new List<TreeObjectItem>();
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (node.Checked)
						lst.Add(obj);

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}

				return lst;
			}

			return null;
		}

		public List<TreeObjectItem> CheckedObjectsLst(CardFiles type)
		{
			if (mTree.Nodes.Count > 0)
			{
				List<TreeObjectItem> lst = new List<TreeObjectItem>();
				TreeObjectItem obj;
				TreeNode node = mTree.Nodes[0];

				while (node != null)
				{
					obj = node.Tag as TreeObjectItem;
					if (node.Checked && obj.Type == type)
						lst.Add(obj);

					if (node.Nodes.Count > 0)
						// pole dla dzieci
						node = node.Nodes[0];
					else
					{
						// inaczej dla rodzenstwa / o rodzica
						TreeNode nextBrotherOrParentNode = node.NextNode;
						while (nextBrotherOrParentNode == null)
						{
							node = node.Parent;
							if (node == null)
								break;	// przerwij wewn¹trz
							nextBrotherOrParentNode = node.NextNode;
						}

						// ew. póki rodzic jest albo dopóki nie jest ustawione the next node
						node = nextBrotherOrParentNode;
					}
				}

				return lst;
			}

			return null;
		}

		public int[] CheckedObjects(CardFiles type)
		{
			List<int> lst = CheckedObjectsList(type);
			return (lst != null) ? lst.ToArray() : new int[0];
		}
		#endregion

		#region Metody pomocnicze
		/// <summary>
		/// A null root adds the node at the top level.
		/// </summary>
		protected TreeNode AddTreeItem(TreeObjectItem obj, TreeNode root, int imgIndex, bool archived)
		{
			TreeNode newNode = new TreeNode();
			newNode.Text = obj.Name;
			newNode.ImageIndex = imgIndex;
			newNode.SelectedImageIndex = imgIndex;
			if (archived)
				newNode.ForeColor = System.Drawing.Color.Navy;
			newNode.Tag = obj;

			if (root == null)
				mTree.Nodes.Add(newNode);
			else
				root.Nodes.Add(newNode);
			
			return newNode;
		}

		protected virtual void AddOtherObjects(TreeNode parent, int idOwner)
		{
		}
		#endregion
		#region Metody dzia³aj¹ce na drzewie => TreeView
		/// <summary>
		/// Starts from units with no parent that the user can reach; their children are added by
		/// AddAllTreeItems.
		/// </summary>
		private void InsertAll()
		{
			OrgUnitCache bc = (AGS.CacheMgr.GetCache(CardFiles.ORGAN) as OrgUnitCache);
			if (bc == null) return;
			
			foreach (OrgUnitObj obj in bc.Items)
			{
				// je¶li obiekt nie ma ¿adnego obiektu nadrzêdnego oraz do obiektu jest dostêp...
				if (!obj.Parent.HasValue && AGS.Glob.User.HasAccestToOwner(obj.Index))
				{
					// ... i obiekt nie jest zarchiwizowany
					if (!mShowArchived && obj.IsArchived)
						continue;

					// ... i jest wymagany tylko zarchiwizowany obiekt
					if (mShowArchived && mOnlyArchived && !obj.IsArchived)
						continue;

					// ... to wstaw węzeł
					TreeNode newNode = InsertOwner(obj, null);

					// rekurencja
					AddAllTreeItems(newNode, bc);

					// dodaj inne obiekty należące do niniejszego obiektu
					AddOtherObjects(newNode, obj.Index);
				}
			}
		}

		/// <summary>
		/// The owner's branch: children come from AddAllTreeItems, objects from AddOtherObjects. If
		/// the owner is filtered out, nothing is shown.
		/// </summary>
		private void InsertBranch(int owner)
		{
			OrgUnitCache bc = (AGS.CacheMgr.GetCache(CardFiles.ORGAN) as OrgUnitCache);
			if (bc == null) return;

			TreeNode newNode = InsertOne(owner, false);
			if (newNode != null)
			{
				// idŸ z rekurencja
				AddAllTreeItems(newNode, bc);
				AddOtherObjects(newNode, owner);
			}
		}

		/// <summary>
		/// Returns null when the cache, the unit or the archive filter excludes the owner.
		/// </summary>
		private TreeNode InsertOne(int owner, bool insOther)
		{
			OrgUnitCache bc = (AGS.CacheMgr.GetCache(CardFiles.ORGAN) as OrgUnitCache);
			if (bc == null)
				return null;

			OrgUnitObj foundOrgan = bc.TryGetItem(owner);	// insert 'owner'
			if (foundOrgan == null)
				return null;
			if (!mShowArchived && foundOrgan.IsArchived)
				return null;
			if (mShowArchived && mOnlyArchived && !foundOrgan.IsArchived)
				return null;

			TreeNode newNode = InsertOwner(foundOrgan, null);
			if (insOther)
				AddOtherObjects(newNode, owner);

			return newNode;
		}

		/// <summary>
		/// A unit becomes a top node when it has no parent or its parent is not accessible, so each
		/// accessible subtree appears once under its highest reachable unit.
		/// </summary>
		private void InsertDefined(UserInfo user)
		{
			OrgUnitCache bc = (AGS.CacheMgr.GetCache(CardFiles.ORGAN) as OrgUnitCache);
			if (bc == null) return;

			// wyciagaj te tylko do których mamy dostep
			foreach (OrgUnitObj item in bc.Items)
			{
				// jeżeli nie mamy dostępu to przejdź do następnego
				if (!user.HasAccestToOwner(item.Index))
					continue;

				// if "Show Archived" flag is false - skip archived orgen
				if (!mShowArchived && item.IsArchived)
					continue;

				// if "Only Archived" flag is true and orgen isn't archived - skip it
				if (mShowArchived && mOnlyArchived && !item.IsArchived)
					continue;

				// jeżeli obiekt nie ma rodzica albo ojciec jest poza gałęzią 'user.IdOwner' to go dodajemy
				if (!item.Parent.HasValue || (item.Parent.HasValue && !user.HasAccestToOwner(item.Parent.Value)))
				{
					TreeNode newNode = InsertOwner(item, null);
					AddAllTreeItems(newNode, bc);
					AddOtherObjects(newNode, item.Index);
				}
			}
		}

		/// <summary>
		/// Scans the whole cache at each level and recurses per child, so the cost grows with units
		/// times tree depth.
		/// </summary>
		private void AddAllTreeItems(TreeNode root, OrgUnitCache bc)
		{
			TreeObjectItem obj = root.Tag as TreeObjectItem;
			TreeNode newNode;

			// create children of the orgNode method parameter
			foreach (OrgUnitObj org in bc.Items)
			{
				if (AGS.Glob.User.HasAccestToOwner(org.Index))
				{
					// if "Show Archived" flag is false - skip archived orgen
					if (!mShowArchived && org.IsArchived)
						continue;

					// if "Only Archived" flag is true and orgen isn't archived - skip it
					if (mShowArchived && mOnlyArchived && !org.IsArchived)
						continue;

					// A nullable compare: units without a parent never match here.
					if (org.Parent == obj.Index)
					{
						// insert a node in the tree with childrens
						newNode = InsertOwner(org, root);
						AddAllTreeItems(newNode, bc);
						AddOtherObjects(newNode, org.Index);
					}
				}
			}
		}

		private TreeNode InsertOwner(OrgUnitObj obj, TreeNode root)
		{
			// Image: 1 child unit, 0 top-level unit, 2 archived, with archived taking precedence.
			// A parent gets image 0 once it has a child.
			int imgIndex = 1;
			if (obj.Parent == null) imgIndex = 0;
			if (obj.IsArchived) imgIndex = 2;
			if (root != null)
			{
				root.ImageIndex = 0;		// root's an object so, normal image
				root.SelectedImageIndex = 0;
			}
			TreeObjectItem child = new TreeObjectItem(obj, CardFiles.ORGAN);
			return AddTreeItem(child, root, imgIndex, obj.IsArchived);
		}

		/// <summary>
		/// Rozwija całe drzewo
		/// </summary>
		private void ExpandAll()
		{
			mTree.ExpandAll();
		}

		/// <summary>
		/// (Sprawdza) we wszystkie node'y dzieci
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="check"></param>
		private void CheckAllchildren(TreeNode parent, bool check)
		{
			if (parent.Nodes != null && parent.Nodes.Count > 0)
			{
				foreach (TreeNode nd in parent.Nodes)
				{
					// Children are set before the parent, so the parent's AfterCheck handlers run
					// last.
					CheckAllchildren(nd, check);
				}
			}

			parent.Checked = check;
		}
		#endregion

		#region Obsługa zdarzeń
		/// <summary>
		/// Zaznaczenie/odznaczenie node'a wraz z dziećmi po podwójnym kliknięciu
		/// (tylko gdy drzewo ma checkbox'y)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HndNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Works only for the left button on trees with check boxes; the new state is the
			// inverse of the clicked node.
			if (e.Button != MouseButtons.Left || !mTree.CheckBoxes) return;
			
			CheckAllchildren(e.Node, !e.Node.Checked);
		}

		/// <summary>
		/// Przy klikaniu +/- nie zamykaj gałęzi, gdy drzewo nie ma checkbox'ów
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HndBeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// Trees without check boxes cannot be collapsed by mouse; collapsing from code is
			// still allowed.
			if (mTree.CheckBoxes) return;
			if (e.Action == TreeViewAction.ByMouse)
				e.Cancel = true;
		}
		#endregion
	}
}
