/*
 * A TreeView of the organisational units, and any objects a helper adds, that the current user may
 * reach. InitializeHelper attaches an ObjectTreeViewHelper, gives it this tree and takes its image
 * list, and RefreshTree then has it rebuild the nodes. The helper must therefore be attached
 * before RefreshTree or most property and check calls. Check, count and selection queries forward
 * to the helper, which walks the nodes in preorder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// TreeView z jednostkami organizacyjnymi (i ich obiektami), do których użytkownik ma dostęp.
	/// 	- kontekstowe menu (tylko przy checkbox'ach): zaznacz wszystko, odznacz wszystko,
	/// 	  pokaż zarchiwizowane
	/// </summary>
	public class ObjectTreeView : TreeView, ILocalizable
	{
		#region Składniki
		private System.ComponentModel.IContainer components;
		private ContextMenuStrip2Displays MenuStrip;
		private ToolStripMenuItem PopMItemCheck;
		private ToolStripMenuItem PopMItemUncheck;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem PopMItemArchived;
		#endregion
		#region Pola i właściwości
		/// <summary>
		/// Null until InitializeHelper runs; only ShowArchived and OnlyArchived test for that.
		/// </summary>
		private ObjectTreeViewHelper mHelper;
		private bool mCheckChilds;
		public TreeNode previousSelectedNode;
		#endregion
		#region Konstruktory i destruktory
		public ObjectTreeView() 
			: base() 
		{
			this.InitializeComponent();
			Localize();
		}

		/// <summary>
		/// Registering with the container makes the container dispose this control along with its
		/// other components.
		/// </summary>
		public ObjectTreeView(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			Localize();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Metody
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MenuStrip = new ContextMenuStrip2Displays();
			this.PopMItemCheck = new ToolStripMenuItem();
			this.PopMItemUncheck = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.PopMItemArchived = new ToolStripMenuItem();
			this.MenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// MenuStrip
			// 
			this.MenuStrip.Items.AddRange(new ToolStripItem[] { this.PopMItemCheck, this.PopMItemUncheck, this.toolStripSeparator1, this.PopMItemArchived });
			this.MenuStrip.Name = "MenuStrip";
			this.MenuStrip.ShowCheckMargin = true;
			this.MenuStrip.ShowImageMargin = false;
			this.MenuStrip.Size = new System.Drawing.Size(181, 76);
			this.MenuStrip.Opening +=new System.ComponentModel.CancelEventHandler(MenuStrip_Opening);
			// 
			// PopMItemCheck
			// 
			this.PopMItemCheck.Name = "PopMItemCheck";
			this.PopMItemCheck.Size = new System.Drawing.Size(180, 22);
			this.PopMItemCheck.Text = "Zaznacz wszystkie";
			this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
			// 
			// PopMItemUncheck
			// 
			this.PopMItemUncheck.Name = "PopMItemUncheck";
			this.PopMItemUncheck.Size = new System.Drawing.Size(180, 22);
			this.PopMItemUncheck.Text = "Odznacz wszystkie";
			this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
			// 
			// MenuItemSeparator
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
			// 
			// PopMItemArchived
			// 
			this.PopMItemArchived.CheckOnClick = true;
			this.PopMItemArchived.Name = "PopMItemArchived";
			this.PopMItemArchived.Size = new System.Drawing.Size(180, 22);
			this.PopMItemArchived.Text = "toolStripMenuItem1";
			this.PopMItemArchived.Click +=new EventHandler(PopMItemArchived_Click);

			this.DrawMode = TreeViewDrawMode.OwnerDrawText;
			this.HideSelection = false;
			this.LineColor = System.Drawing.Color.Black;

			this.DrawNode += new DrawTreeNodeEventHandler(ObjectTreeView_DrawNode);

			this.MouseDown += new MouseEventHandler(ObjectTreeView_MouseDown);
			
			this.MenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Assigning OperatedTree hooks the helper's double-click and collapse handlers, and
		/// InitHelper then lets a subclass add its own. The image list is copied so the image
		/// indexes set by the helper resolve against the helper's images. No nodes are built here.
		/// </summary>
		public void InitializeHelper(ObjectTreeViewHelper hlp)
		{
			mHelper = hlp;
			mHelper.OperatedTree = this;
			mHelper.InitHelper();

			// propagacja list'y z obrazami
			this.ImageList = mHelper.Images;
		}

		/// <summary>
		/// Existing nodes are dropped first. InsertTree adds nothing for a NoAccess user; otherwise
		/// it builds the tree by user level and expands it.
		/// </summary>
		public void RefreshTree()
		{
			if (this.Nodes.Count > 0)
				this.Nodes.Clear();

			mHelper.InsertTree();
		}

		public void Localize()
		{
			// With no localizer, the menu keeps the texts set in InitializeComponent.
			if (LangTools.LC.Localizer != null)
			{
				PopMItemCheck.Text = LangTools.LC.Localizer["Common.CheckAll"];
				PopMItemUncheck.Text = LangTools.LC.Localizer["Common.UncheckAll"];
				PopMItemArchived.Text = LangTools.LC.Localizer["Common.ShowArchived"];
			}
		}
		#endregion

		#region PostPones
		public void Clear()
		{
			if (Nodes.Count > 0)
				Nodes.Clear();
		}
		#endregion

		#region Pola i właściwości
		[Browsable(false)]
		/// <summary>
		/// Zwraca lub ustawia wartość, informującą czy TreeView ma pokazywać 
		/// obiekty zarchiwizowane, czy nie
		/// </summary>
		public bool ShowArchived
		{
			get { return mHelper != null && mHelper.ShowArchived; }
			set
			{
				// A value set before a helper is attached is ignored; otherwise the tree is
				// rebuilt at once.
				if (mHelper != null)
				{
					mHelper.ShowArchived = value;
					RefreshTree();
				}
			}
		}
		[Browsable(false)]
		/// <summary>
		/// Zwraca lub ustawia wartość, informującą czy TreeView ma pokazywać 
		/// tylko zarchiwizowane obiekty
		/// </summary>
		public bool OnlyArchived
		{
			get { return mHelper != null && mHelper.OnlyArchived; }
			set
			{
				if (mHelper != null)
				{
					// The helper drops non-archived units only when both flags are true, so
					// turning OnlyArchived on also turns ShowArchived on. For example, false/false
					// becomes true/true, and setting OnlyArchived back to false leaves
					// ShowArchived true.
					mHelper.ShowArchived = value | (mHelper.ShowArchived);
					mHelper.OnlyArchived = value;
					RefreshTree();
				}
			}
		}
		/// <summary>
		/// Zwraca ID wybranego obiektu (z helpera).
		/// </summary>
		[Browsable(false)]
		public int SelectedObjectID
		{
			get
			{
				// -1 when no node is selected.
				return mHelper.SelectedObjectID;
			}
		}
		[Browsable(false)]
		/// <summary>
		/// Zwraca typ wybranego obiektu (z helpera)
		/// </summary>
		public CardFiles SelectedObjectType
		{
			get { return mHelper.SelectedObjectType; }
		}
		[Browsable(false)]
		/// <summary>
		/// Zwraca wybrany obiekt drzewa z helpera (=> null jeżeli nie ma żadnego)
		/// (zawiera ID, nazwę i typ wybranego obiektu).
		/// </summary>
		public BaseCacheObj SelectedObject
		{
			get
			{
				TreeObjectItem obj = mHelper.SelectedObject;
				// Unwraps the cache object carried by the selected node's TreeObjectItem.
				return (obj != null) ? obj.Item : null;
			}
		}
		/// <summary>
		/// Zwraca liczbę obiektów w TreeView (z helpera).
		/// </summary>
		public int NodesCount
		{
			// Counts every node at every depth, units and added objects alike.
			get { return mHelper.GetCount(); }
		}
		#endregion
		#region Sprawdzanie/Odznaczanie obiektów
		public void CheckObjects(List<int> items, CardFiles type)
		{
			// Clearing all checks first leaves exactly the listed ids checked; ids of zero or
			// below, or with no matching node, are skipped.
			mHelper.CheckAll(false);
			foreach (int item in items)
				if (item > 0) mHelper.CheckObjects(type, item, true);
		}

		public void SelectObject(int item, CardFiles type)
		{
			// Ids of zero or below leave the tree collapsed with the selection unchanged.
			this.CollapseAll();
			if (item > 0)
				mHelper.SelectObjects(type, item);
		}

		public void CheckExaclyWatYouWont(List<TreeObjectItem> lst, bool isChecked)
		{
			// Matches each list item by both Index and Type, and does not clear other checks
			// first.
			mHelper.CheckExaclyWhatYWont(lst, isChecked);
		}

		/// <summary>
		/// Sprawdza wszystkie obiekty podane w tablicy ID'ków
		/// </summary>
		public void CheckObjects(int[] items, CardFiles type)
		{
			mHelper.CheckAll(false);
			foreach (int item in items)
				if (item > 0) mHelper.CheckObjects(type, item, true);
		}

		public int[] CheckedObjects(CardFiles type)
		{
			// Returns an empty array on an empty tree, while the two list versions below return
			// null in that case.
			return mHelper.CheckedObjects(type);
		}

		public List<int> CheckedObjectsList(CardFiles type)
		{
			return mHelper.CheckedObjectsList(type);
		}
		public List<TreeObjectItem> CheckedObjectsLst(CardFiles type)
		{
			return mHelper.CheckedObjectsLst(type);
		}
		public void CheckAll(bool isChecked)
		{
			mHelper.CheckAll(isChecked);
		}
		#endregion

		#region Obsługa zdarzeń
		private void PopMItemUncheck_Click(object sender, EventArgs e)
		{
			CheckAll(false);
		}

		private void PopMItemCheck_Click(object sender, EventArgs e)
		{
			CheckAll(true);
		}

		private void MenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Cancels the menu whenever the tree has no checkboxes.
			e.Cancel = !CheckBoxes;
		}

		private void PopMItemArchived_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already toggled Checked before Click fires, so the new state is
			// applied and the tree rebuilt.
			this.ShowArchived = PopMItemArchived.Checked;
		}
		#endregion

		private void ObjectTreeView_Validating(object sender, CancelEventArgs e)
		{

		}

		private void ObjectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
		}

		/// <summary>
		/// Obsługa zdarzenia rysowania node'a
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ObjectTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			if (e.Node == null) return;

			bool drawSelected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;
			bool drawOutOfFocus = !e.Node.TreeView.Focused;

			// Only a selected node in an unfocused tree is painted by hand, with highlight
			// colours, so the selection stays visible; every other node is drawn by default.
			if (drawSelected && drawOutOfFocus)
			{
				// A node with no font of its own uses the tree's font.
				Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds,
					SystemColors.HighlightText, TextFormatFlags.Default);
			}
			else
				e.DrawDefault = true;
		}

		private void ObjectTreeView_MouseDown(object sender, MouseEventArgs e)
		{
			// A right button press opens the menu without changing the selected node.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
				MenuStrip.ShowContextMenu();
		}
	}
}
