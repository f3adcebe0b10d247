using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.Organizer
{
	/// <summary>
	/// Klasa s³u¿¹ca do zarz¹dzania zawartoœci¹ struktury organizacyjnej w oknie TreeView.
	/// </summary>
	/// <remarks>
	/// Klasa ³¹czy w sobie interfejs kontrolki TreeView i mechanizm buforowania drzewa struktury. Z u¿yciem klasy
	/// zawieraj¹cej tê kontrolkê powinny korzystaæ okna nie wymagaj¹ce od u¿ytkownika wyboru elementu struktury
	/// w formie drzewa.
	/// </remarks>
	internal class EntityTreeViewHelper : IDisposable
	{
		#region 1. Fields

		private TreeView					mAdvTree;
		private Boolean						mCheckBoxes;
		private ImageList					mEntityImages;
		private Dictionary<Int64, TreeNode>	mNodeBuffor;
		private List<Entity>				mEntityCache;
		private Boolean						mInsertMObjects;
		private Boolean						mInsertWorkers;
		private Boolean						mInsertSuperRoot = true;			// Czy pocz¹tek drzewa bêdzie g³ównym korzeniem. 

		#endregion
		
		#region 2. Constructors

		/// <summary>
		/// Konstruktor obiektu.
		/// </summary>
		public EntityTreeViewHelper()
		{
			// Order matters: AddTreeItem picks the image as (Int32)EntityType plus 5 for archived
			// entries, so reordering or inserting images changes every node's icon.
			mEntityImages = new ImageList();
			mEntityImages.TransparentColor = Color.Transparent;
			mEntityImages.Images.Add(Properties.Resources.Unknown16);
			mEntityImages.Images.Add(Properties.Resources.OrgUnit16);
			mEntityImages.Images.Add(Properties.Resources.Worker16);
			mEntityImages.Images.Add(Properties.Resources.MObject16);
			mEntityImages.Images.Add(Properties.Resources.Factory16);
			mEntityImages.Images.Add(Properties.Resources.UnknownArch16);
			mEntityImages.Images.Add(Properties.Resources.OrgUnitArch16);
			mEntityImages.Images.Add(Properties.Resources.WorkerArch16);
			mEntityImages.Images.Add(Properties.Resources.MObjectArch16);
			mEntityImages.Images.Add(Properties.Resources.FactoryArch16);
			// Keyed by Entity.LongId; AddTreeItem uses Add, so the same LongId added twice throws.
			mNodeBuffor		= new Dictionary<Int64, TreeNode>(50);
			mEntityCache	= new List<Entity>(50);
		}

		/// <summary>
		/// Zwolnienie zasobów.
		/// </summary>
		public void Dispose()
		{
			if (mNodeBuffor != null) { mNodeBuffor.Clear(); }
			if (mEntityCache != null) { mEntityCache.Clear(); }
		}

		#endregion

		#region 3. Properties

		/// <summary>
		/// Okno TreeView, którego zawartoœæ bêdzie utrzymywana przez obiekt obs³ugi struktury organizacyjnej.
		/// </summary>
		public TreeView AdvTree
		{
			get { return mAdvTree; }
			set
			{
				mAdvTree = value;
				if (mAdvTree != null)
				{
					// Handlers are attached to whichever tree is assigned; the double-click and
					// collapse handlers act only when mCheckBoxes is true.
					mAdvTree.NodeMouseDoubleClick	+= HndNodeDoubleClick;
					mAdvTree.BeforeCollapse			+= HndBeforeCollapse;
				}
			}
		}

		/// <summary>
		/// Iloœæ elementów w drzewie.
		/// </summary>
		public Int32 ItemsCount
		{
			get { return mNodeBuffor.Count; }
		}

		/// <summary>
		/// lista obrazków u¿ywanych przez drzewo.
		/// </summary>
		public ImageList EntityImages
		{
			get { return mEntityImages; }
		}

		#endregion

		#region 3. Methods

		/// <summary>
		/// Wype³nia okno zawartoœci¹ obs³ugiwanego drzewa.
		/// </summary>
		public void InsertTree()
		{
			InsertTree(false, false);
		}

		/// <summary>
		/// Wype³nia okno zawartoœci¹ obs³ugiwanego drzewa.
		/// </summary>
		public void InsertTree(Boolean insMObj, Boolean insWkr)
		{
			// Limited users get no tree at all, and the current contents and buffer are left as
			// they are.
			if (AGS.Glob.User.UserLevel == EUserRightLevel.LimitedUser) { return; }
			// The buffer must be emptied before rebuilding, otherwise AddTreeItem hits duplicate
			// keys.
			mNodeBuffor.Clear();
			// Must be set before the Insert* calls, because RefreshCache reads these flags to
			// decide which UNION parts to query.
			mInsertMObjects = insMObj;
			mInsertWorkers	= insWkr;
			// Repainting is suspended while nodes are added; EndUpdate below must run for the
			// control to redraw.
			mAdvTree.BeginUpdate();
			if (AGS.Glob.User.UserLevel == EUserRightLevel.IndividualUser)
			{
				InsertOne(AGS.Glob.User.IdOwner);
			}
			else if (AGS.Glob.User.UserLevel == EUserRightLevel.SelectedOU ||
					 AGS.Glob.User.UserLevel == EUserRightLevel.SelectedOUWithChildren)
			{
				InsertBranch(AGS.Glob.User.IdOwner);
			}
			else
			{
				InsertAll();
			}
			ExpandAll();
			mAdvTree.EndUpdate();
		}

		/// <summary>
		/// Rozwija ca³e drzewo.
		/// </summary>
		private void ExpandAll()
		{
			mAdvTree.ExpandAll();
		}

		/// <summary>
		/// Wyszukuje element w drzewie, którego opis jest sk³adany na podstawie przekazanego obiektu i¿
		/// zaznacza go jako aktualny.
		/// </summary>
		/// <param name="entity">Obiekt, którego cechy s¹ poszukiwane w obs³ugiwanym drzewie.</param>
		public TreeNode SelectItem(Entity entity)
		{
			if (entity == null) { return null; }
			if (mNodeBuffor.ContainsKey(entity.LongId))
			{
				TreeNode node = mNodeBuffor[entity.LongId];
				mAdvTree.SelectedNode = node;
				return node;
			}
			return null;
		}

		/// <summary>
		/// Wyszukuje element w drzewie, którego opis jest sk³adany na podstawie przekazanego obiektu i¿
		/// zaznacza go jako aktualny.
		/// </summary>
		/// <param name="longId">Identyfikator jednostki struktury organizacyjnej.</param>
		public TreeNode SelectItem(Int64 longId)
		{
			// Negative identifiers are never looked up and give null.
			if (longId < 0) { return null; }
			if (mNodeBuffor.ContainsKey(longId))
			{
				TreeNode node = mNodeBuffor[longId];
				mAdvTree.SelectedNode = node;
				return node;
			}
			return null;
		}

		/// <summary>
		/// Zaznacza element drzewa jako zaznaczony do operacji wykonywanych na zaznaczonych elementach.
		/// </summary>
		/// <param name="entity">Obiekt, którego node zostanie zaznaczony</param>
		/// <param name="isChecked">true, je¿eli element ma byæ zaznaczony.</param>
		public void CheckItem(Entity entity, Boolean isChecked)
		{
			if (entity == null) { return; }
			if (mNodeBuffor.ContainsKey(entity.LongId))
			{
				mNodeBuffor[entity.LongId].Checked = isChecked;
			}
		}

		/// <summary>
		/// Zaznacza element drzewa jako zaznaczony do operacji wykonywanych na zaznaczonych elementach.
		/// </summary>
		/// <param name="longId">Identyfikator jednostki struktury organizacyjnej.</param>
		/// <param name="isChecked">true, je¿eli element ma byæ zaznaczony.</param>
		public void CheckItem(Int64 longId, Boolean isChecked)
		{
			if (longId < 0) { return; }
			if (mNodeBuffor.ContainsKey(longId))
			{
				mNodeBuffor[longId].Checked = isChecked;
			}
		}

		/// <summary>
		/// Zaznacza wszystkie elementy drzewa jako zaznaczone do operacji wykonywanych na zaznaczonych elementach.
		/// </summary>
		/// <param name="isChecked">true, je¿eli elementy maj¹ byæ zaznaczone.</param>
		public void CheckAll(Boolean isChecked)
		{
			foreach (TreeNode node in mNodeBuffor.Values) { node.Checked = isChecked; }
		}

		/// <summary>
		/// Znajduje node obiektu w drzewie i zaznacz/odznacza go.
		/// </summary>
		private Boolean CheckItemRoot(TreeNode parent, Entity entity, Boolean isChecked)
		{
			// Depth-first search over siblings via NextNode that stops at the first match; every
			// node's Tag must be an Entity.
			if (parent.Nodes.Count > 0)
			{
				for (TreeNode tn = parent.Nodes[0]; tn != null; tn = tn.NextNode)
				{
					if ((tn.Tag as Entity).LongId == entity.LongId)
					{
						tn.Checked = isChecked;
						return true;
					}
					else if (tn.Nodes != null)
					{
						if (CheckItemRoot(tn, entity, isChecked)) { return true; }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sprawdza, czy zadany element drzewa zosta³ zaznaczony.
		/// </summary>
		/// <param name="entity">Obiekt, którego node ma zostaæ znaleziony</param>
		public Boolean IsCheckedItem(Entity entity)
		{
			if (entity == null) { return false; }
			return (mNodeBuffor.ContainsKey(entity.LongId)) ? mNodeBuffor[entity.LongId].Checked : false;
		}

		/// <summary>
		/// Odœwie¿a cache danych.
		/// </summary>
		public void RefreshCache()
		{
			// Cleared first, so a failed query leaves the cache empty rather than stale.
			mEntityCache.Clear();
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.InitQuery();
				// Column order is read by index below: 0 id, 1 parent, 2 name, 3 entity type (1
				// unit, 2 worker, 3 machine), 4 archived flag.
				sql.Append("SELECT idOwner AS idScheduleEntity, idOwnerParent AS idOwner, name, 1 AS entityType, b.archived ");
				sql.Append("FROM ScheduleEntities a JOIN Owners b ON b.idOwner = a.idScheduleEntity ");
				sql.Append("WHERE a.entityType = 1 ");
				if (mInsertMObjects)
				{
					sql.Append("UNION ALL ");
					sql.Append("SELECT idMeasureObject AS idScheduleEntity, idOwner, name, 3 AS entityType, b.archived ");
					sql.Append("FROM ScheduleEntities a JOIN MeasureObjects b ON b.idMeasureObject = a.idScheduleEntity ");
					sql.Append("WHERE a.entityType = 3 ");
				}
				if (mInsertWorkers)
				{
					sql.Append("UNION ALL ");
					sql.Append("SELECT b.idUser AS idScheduleEntity, idOwner, (RTRIM(c.lastName) + ' ' + RTRIM(c.name)) AS name, 2 AS entityType, b.archived ");
					sql.Append("FROM ScheduleEntities a JOIN Workers b ON b.idUser = a.idScheduleEntity ");
					sql.Append("JOIN Persons c ON c.idUser = b.idUser ");
					sql.Append("WHERE a.entityType = 2; ");
				}
				sql.PrepareQuery();
				sql.Execute();
				while (sql.Read())
				{
					// A null parent becomes SqlStmt.NullInt; InsertAll treats entries with a
					// negative IdOwner as roots.
					Entity entity	= new Entity(sql.GetInt32(0), (EntityTypes)sql.GetInt32(3), sql.GetInt32(1, SqlStmt.NullInt), sql.GetString(2).Trim(),
												 sql.GetInt8(4, 0));
					mEntityCache.Add(entity);
				}
				sql.Close();
			}
			catch (SqlException e)
			{
				// Close may run here and again in finally, so SqlStmt.Close is called more than
				// once on error.
				if (sql != null)
					sql.Close();
				Logs.Log(Logs.LogLevel.FatalError, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
			}
			finally
			{
				if (sql != null) { sql.Close(); }
			}
		}

		/// <summary>
		/// Informuje, czy na g³ównej pozycji listy drzewa ma byæ superkorzeñ.
		/// </summary>
		public Boolean InsertSuperRoot
		{
			get { return mInsertSuperRoot; }
			set { mInsertSuperRoot = value; }
		}

		/// <summary>
		/// Zwraca tablicê z zawartoœci¹ zaznaczeñ w formie tablicy identyfikatorów.
		/// </summary>
		public Int64[] CheckedItems()
		{
			if (mAdvTree.Nodes.Count > 0)
			{
				// Sized by a separate pass over the buffer. The result is null when the tree has
				// no nodes, and an empty array when nothing is checked.
				Int64[] arr = new Int64[CheckedCount];
				Int32 counter = 0;
				foreach (TreeNode node in mNodeBuffor.Values)
				{
					if (node.Checked) { arr[counter++] = ((Entity)node.Tag).LongId; }
				}
				return arr;
			}
			return null;
		}

		/// <summary>
		/// Zwraca liczbê zaznaczonych elementów.
		/// </summary>
		private Int32 CheckedCount
		{
			get
			{
				Int32 checkedCount = 0;
				foreach (TreeNode node in mNodeBuffor.Values)
				{
					if (node.Checked) { checkedCount++; }
				}
				return checkedCount;
			}
		}
		#endregion

		#region 5. Private methods

		/// <summary>
		/// Wype³nia drzewo ca³¹ struktur¹ m.in. do wyboru przez administratora.
		/// </summary>
		public void InsertAll()
		{
			RefreshCache();
			TreeNode superRoot = null;
			foreach (Entity entity in mEntityCache)
			{
				// Each entity with a negative owner starts its own top-level branch. With the
				// super root enabled, all branches share one super root entry.
				if (entity.IdOwner < 0)
				{
					TreeNode root;
					if (mInsertSuperRoot)
					{
						// The super root has fixed id 1 and is never stored in mEntityCache.
						if (superRoot == null) { superRoot = AddTreeItem(new Entity(1, EntityTypes.SuperRoot, SqlStmt.NullInt, LC.Localizer["Organizer.AllCompany"], 0), null); }
						root = AddTreeItem(entity, superRoot);
					}
					else
					{
						root = AddTreeItem(entity, null);
					}
					AddAllTreeItems(root);
				}
			}
		}

		/// <summary>
		/// Wype³nia drzewo ga³êzi¹ wskazan¹ przez przekazanego w³aœciciela.
		/// </summary>
		/// <param name="owner">Identyfikator w³aœciciela, którego ga³¹Ÿ ma pozostaæ w strukturze.</param>
		public void InsertBranch(Int32 owner)
		{
			RefreshCache();
			foreach (Entity entity in mEntityCache)
			{
				// Matches only org units, so a worker or machine with the same IdEntity never
				// becomes the branch root.
				if (entity.IdEntity == owner && entity.EntityType == EntityTypes.OrgUnit)
				{
					TreeNode root;
					if (mInsertSuperRoot)
					{
						root = AddTreeItem(new Entity(1, EntityTypes.SuperRoot, SqlStmt.NullInt, LC.Localizer["Organizer.AllCompany"], 0), null);
						root = AddTreeItem(entity, root);
					}
					else
					{
						root = AddTreeItem(entity, null);
					}
					AddAllTreeItems(root);
				}
			}
		}

		/// <summary>
		/// Wype³nia drzewo gat³êzi¹ wskazan¹ przez przekazanego w³aœciciela z pominiêciem struktury jego dzieci.
		/// </summary>
		/// <param name="owner">Identyfikator w³aœciciela, którego ga³¹Ÿ ma pozostaæ w strukturze.</param>
		public void InsertOne(Int32 owner)
		{
			RefreshCache();
			foreach (Entity entity in mEntityCache)
			{
				// Same lookup as InsertBranch, but without AddAllTreeItems, so only the unit
				// itself is shown.
				if (entity.IdEntity == owner && entity.EntityType == EntityTypes.OrgUnit)
				{
					TreeNode root;
					if (mInsertSuperRoot)
					{
						root = AddTreeItem(new Entity(1, EntityTypes.SuperRoot, SqlStmt.NullInt, LC.Localizer["Organizer.AllCompany"], 0), null);
						root = AddTreeItem(entity, root);
					}
					else
					{
						root = AddTreeItem(entity, null);
					}
				}
			}
		}

		/// <summary>
		/// Rekurencyjnie buduje w drzewie struktury zale¿noœci hierarchicznych, korzystaj¹c z tablicy obiektów.
		/// </summary>
		/// <param name="root">Element konstruowanej struktury.</param>
		private Int32 AddAllTreeItems(TreeNode root)
		{
			Entity itemSrc = root.Tag as Entity;
			TreeNode child;
			Int32 childCount = 0;
			foreach (Entity entity in mEntityCache)
			{
				// Only org units get children. The self-check keeps an entity owning itself from
				// recursing forever; recursion depth equals hierarchy depth.
				if ((entity.LongId != itemSrc.LongId) && (entity.IdOwner == itemSrc.IdEntity) && (itemSrc.EntityType == EntityTypes.OrgUnit))
				{
					child = AddTreeItem(entity, root);
					AddAllTreeItems(child);
					childCount++;
				}
			}
			return childCount;
		}

		/// <summary>
		/// Dodaje nowy element do struktury obiektów wewn¹trz formatki.
		/// </summary>
		/// <param name="obj">Nowo dodawany obiekt.</param>
		/// <param name="root">Element struktury, do którego bêdzie doda³ przekazany obiekt jako dziecko.</param>
		private TreeNode AddTreeItem(Entity obj, TreeNode root)
		{
			TreeNode dodany = new TreeNode();
			dodany.Text				= obj.ToString();
			// For example, a non-archived entity of type 2 uses image 2, and an archived one uses
			// image 7.
			dodany.ImageIndex		= (Int32)obj.EntityType + ((obj.IsArchived) ? 5 : 0);
			dodany.SelectedImageIndex	= dodany.ImageIndex;
			dodany.Tag				= obj;
			mNodeBuffor.Add(obj.LongId, dodany);
			if (obj.IsArchived) { dodany.ForeColor = Color.Navy; }
			if (root == null)
			{ mAdvTree.Nodes.Add(dodany); }
			else
			{ root.Nodes.Add(dodany); }
			return dodany;
		}

		/// <summary>
		/// Obs³uga podwójnego klikniêcia w wêze³, zaznaczaj¹ca/odznaczaj¹ca go wraz z dzieæmi.
		/// </summary>
		/// <param name="sender">Okno które zg³asza zdarzenie.</param>
		/// <param name="e">Argumenty wzywaj¹cego zdarzenia.</param>
		private void HndNodeDoubleClick(Object sender, TreeNodeMouseClickEventArgs e)
		{
			// Toggles only on the left button in checkbox mode; the new state is the opposite of
			// the clicked node's state.
			if (e.Button != MouseButtons.Left || !mCheckBoxes) { return; }
			CheckAllchildren(e.Node, !e.Node.Checked);
		}

		/// <summary>
		/// W³¹cza/wy³¹cza checboxa wêz³a i jego dzieci, jeœli takie su¹.
		/// </summary>
		/// <param name="parent">Obiekt na którym wykonano operacjê.</param>
		/// <param name="check">Flaga ustawienia/skasowania checka.</param>
		private void CheckAllchildren(TreeNode parent, Boolean check)
		{
			// Children are set before the parent, so the whole subtree gets the same value.
			if (parent.Nodes != null && parent.Nodes.Count > 0)
			{
				foreach (TreeNode node in parent.Nodes)
				{
					CheckAllchildren(node, check);
				}
			}
			parent.Checked = check;
		}

		/// <summary>
		/// Uniemo¿liwienie zwijanie drzewa, jeœli w³¹czony jest tryb zaznaczanych wszystkich wêz³ów.
		/// </summary>
		private void HndBeforeCollapse(Object sender, TreeViewCancelEventArgs e)
		{
			if (!mCheckBoxes) { return; }
			// Only mouse-driven collapses are cancelled; collapsing from code still works.
			if (e.Action == TreeViewAction.ByMouse) { e.Cancel = true; }
		}
		#endregion
	}
}
