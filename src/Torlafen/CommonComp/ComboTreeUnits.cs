/*
 * Wraps a DevComponents ComboTree as a picker for organisational units, and hands tree building,
 * lookup and name checks to a TreeUnitsHelper that shares this control's AdvTree. The helper is
 * created in every constructor right after InitializeComponent, so the property setters, selection
 * and refresh calls all go through it. A refresh clears the nodes and has the helper insert them
 * again. Once the helper reports more than cUnitsThreshold nodes, a search box is added to the top
 * of the drop-down, and typing in it moves the tree selection to matching nodes.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using Torlafen.Kernel;
using System.Drawing.Drawing2D;
using System.Drawing;
using Torlafen.DBTools;
using System.Data.SqlTypes;

namespace Torlafen.CommonComp
{
	public class ComboTreeUnits :  DevComponents.DotNetBar.Controls.ComboTree
	{
		// data members
		TreeUnitsHelper mHelper;
		DevComponents.DotNetBar.TextBoxItem BItem;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Node count above which a refresh adds the search box on its own; with 21 or more nodes
		/// the box appears, with exactly 20 it does not.
		/// </summary>
		const int cUnitsThreshold = 20;
		
		#region properties
		[System.ComponentModel.Description("Show / hide Main Item called All ")]
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowMainItem
		{
			get 
			{
				// Before the helper exists the option reads as off, and the setter below ignores
				// values.
				if (mHelper == null) return false;
				return mHelper.MainItem;
			}
			set 
			{
				if (mHelper != null) mHelper.MainItem = value;
			}
		}
		[System.ComponentModel.Description("Show / hide node CheckBoxes")]
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowCheckBoxes
		{
			get
			{
				if (mHelper == null) return false;
				return mHelper.CheckBoxes;
			}
			set 
			{
				if (mHelper != null) mHelper.CheckBoxes = value;
			}
		}
		[System.ComponentModel.Description("Show / hide archived units")]
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowArchived
		{
			get
			{
				if (mHelper == null) return false;
				return mHelper.ShowArchived;
			}
			set 
			{
				if (mHelper != null) mHelper.ShowArchived = value;
			}
		}
		public int SelectedUnitId
		{
			get
			{
				// Returns SqlStmt.NullInt, not -1, when nothing is selected or the selected node's
				// Tag is not an OrgUnitObj.
				if (SelectedNode ==null) return SqlStmt.NullInt;
				OrgUnitObj item = SelectedNode.Tag as OrgUnitObj;
				if (item == null) return SqlStmt.NullInt;
				return item.Index;
			}
			set
			{
				SelectItem(value);
			}
		}
		public OrgUnitObj SelectedUnit
		{
			get
			{
				if (SelectedNode == null) return null;
				OrgUnitObj item = SelectedNode.Tag as OrgUnitObj;
				if (item == null)	return null;
				return item;
			}
			set
			{
				// A null unit becomes id -1 and goes through SelectItem.
				if (value == null) 
					SelectItem(-1);
				else
					SelectItem(value.Index);
			}
		}
		public string SelectedUnitName
		{
			get
			{
				if (SelectedNode == null) return "";
				OrgUnitObj item = SelectedNode.Tag as OrgUnitObj;
				if (item == null)	return "";
				return item.Name;
			}
		}
		[System.ComponentModel.Description("Show / hide find TextBox")]	
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowFindTextBox
		{
			get
			{
				return BItem != null;
			}
			set
			{
				if (value == true)
				{
					// Only one search box is created; setting true again while it exists does
					// nothing.
					if (BItem == null)
					{
						AddFindTextBox();
					}
				}
				else
				{
					if (BItem != null) 
					{
						// The box is removed from the drop-down before it is disposed. The field
						// is then cleared so the getter reports false and a later true builds a
						// fresh box.
						DropDownItems.Remove(BItem);
						BItem.Dispose();
						BItem = null;
					}
				}
			}
		}

		#endregion

		#region public methods
		public Node SelectItem(SqlInt32 idParent)
		{
			Node node = mHelper.SelectItem(idParent);
			if (node != null)
			{
				this.SelectedNode = node;
			}
			else
			{
				// When the helper finds no node for the id, the selection is cleared instead of
				// keeping the previous node.
				this.SelectedIndex = -1;
			}
			return node;
		}

		public bool NameExist(string name)
		{
			return mHelper.NameExist(name);
		}

		public bool CorrectParent(Node parent, int id)
		{
			return mHelper.CorrectParent(parent, id);
		}

		public void RefreshTree()
		{
			((System.Collections.CollectionBase)Nodes).Clear();
			if (mHelper != null)
			{
				mHelper.InsertTree();
			}
			// A refresh can add the search box but never removes it, so a shrinking tree keeps its
			// box.
			if (mHelper.AllNodesCount > cUnitsThreshold && BItem == null) AddFindTextBox();
		}

		public void RefreshTree(int idUnit)
		{
			((System.Collections.CollectionBase)Nodes).Clear();
			if (mHelper != null)
			{
				mHelper.InsertTree(idUnit);
			}
			if (mHelper.AllNodesCount > cUnitsThreshold && BItem == null) AddFindTextBox();
		}

		public void ClearTree()
		{
			((System.Collections.CollectionBase)Nodes).Clear();
		}

		#endregion

		#region initialization
		public ComboTreeUnits()
		{
			this.InitializeComponent();
			InitializeHelper();
		}

		// container ctor
		public ComboTreeUnits(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			this.InitializeComponent();
			InitializeHelper();
		}

		void InitializeHelper()
		{
			this.mHelper = new TreeUnitsHelper();
			this.mHelper.AdvTree = this.AdvTree;
			// The helper is given the same AdvTree, so the connector style set through it draws
			// this control's tree lines.
			this.mHelper.AdvTree.NodesConnector = new NodeConnector(1, eNodeConnectorType.Line);
			this.mHelper.AdvTree.NodesConnector.DashStyle = DashStyle.Dot;
			// Node images come from the helper's UnitImages list.
			this.ImageList = mHelper.UnitImages;
		}

		void AddFindTextBox()
		{
			this.BItem = new DevComponents.DotNetBar.TextBoxItem();
			this.BItem.AutoCollapseOnClick = false;
			this.BItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Near;
			this.BItem.AlwaysShowCaption = false;
			this.BItem.ShowSubItems = false;
			this.BItem.Stretch = true;
			this.BItem.FocusHighlightEnabled = false;
			this.BItem.TextChanged += new EventHandler(BItem_TextChanged);
			this.BItem.KeyDown += new System.Windows.Forms.KeyEventHandler(BItem_KeyDown);
			// Index 0 puts the search box above the tree in the drop-down.
			this.DropDownItems.Insert(0, BItem);
		}

		void BItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				// Enter starts the search from the currently selected node, while typing starts it
				// from null.
				this.AdvTree.SelectedNode = mHelper.FindNodeByText(BItem.Text, this.AdvTree.SelectedNode);
			}
		}

		void BItem_TextChanged(object sender, EventArgs e)
		{
			this.AdvTree.SelectedNode = mHelper.FindNodeByText(BItem.Text, null);
		}

		#endregion

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ImageIndex = 0;
			this.ResumeLayout(false);
			this.AdvTree.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Rectangle;
			
		}
	}
}
