/*
 * An AdvTree that shows units through a TreeUnitsHelper, which is created on the first RefreshTree
 * call. Until then the checkbox setting is only stored and selecting by index does nothing. The
 * selected unit is read back from the OrgUnitObj in the selected node's Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.AdvTree;
using FentaTo;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
	#region  class AdvTreeUnits
	public class AdvTreeUnits : DevComponents.AdvTree.AdvTree
	{
		#region ControlDisposeSafe

		public AdvTreeUnits() { InitializeComponent(); }

		public AdvTreeUnits(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		private TreeUnitsHelper				mHelper;
		private bool						mShowCheckBoxes;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private System.ComponentModel.IContainer components;

		#region property ShowCheckBoxes
		/// <summary>
		/// set/get ShowCheckBoxes
		/// </summary>
		[
		Description("Show / hide node CheckBoxes"),
		DefaultValue(false),
		]
		public bool ShowCheckBoxes
		{
			// Until RefreshTree creates the helper, the value is kept and applied when it is created.
			get {return mHelper != null ? mHelper.CheckBoxes : mShowCheckBoxes;}
			set {mShowCheckBoxes = value; if (mHelper != null) mHelper.CheckBoxes = value;}
		}
		#endregion

		public void RefreshTree()
		{
			if (mHelper == null) InitializeHelper();

			// The tree is emptied before the helper refills it, so each refresh rebuilds it from
			// scratch.
			if (Nodes.Count>0) Nodes.Clear(); // flushuje obsah stromu
			if (mHelper != null)
				mHelper.InsertTree(); // naplni data
		}

		public int SelectedUnit
		{
			get
			{
				// Returns -1 when nothing is selected; a selected node's Tag must hold an
				// OrgUnitObj.
				Node selectedNode = SelectedNode;
				if (selectedNode != null) 
					return ((OrgUnitObj)(selectedNode.Tag)).Index;
				return -1;
			}
			set
			{
				if (mHelper != null)
					mHelper.SelectItem(value);
			}
		}

		#region private - pomocné
		private void InitializeHelper() 
		{
			// Links the helper to this tree, applies the stored checkbox setting and uses the
			// helper's unit images for the nodes.
			mHelper = new TreeUnitsHelper();
			mHelper.AdvTree = this;
			mHelper.CheckBoxes = mShowCheckBoxes;
			ImageList = mHelper.UnitImages;
		}


		#endregion

		/// <summary> Clean up any resources being used. </summary>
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
		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.nodeConnector1.LineColor = System.Drawing.Color.DarkRed;
			// 
			// AdvTreeUnits
			// 
			this.ColorSchemeStyle = DevComponents.AdvTree.eColorSchemeStyle.Office2003;
			this.NodesConnector = this.nodeConnector1;
			this.SelectionBox = false;
			this.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.HighlightCells;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
	#endregion
}
