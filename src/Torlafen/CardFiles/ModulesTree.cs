/*
 * Builds a DevComponents AdvTree laid out as a seven-column table: Name and Info, then five narrow
 * columns named View, Add, Del, Mod and Deny. The container constructor registers the tree with
 * the container, creates the components container, then builds columns and styles, and finally
 * calls Localize. The parameterless constructor runs only InitializeComponent, so that tree gets
 * no columns or styles. FillModuleList and Localize have empty bodies, so no nodes are added here
 * and header texts come only from the lookups in InitializeTable.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CardFiles;

using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
	public class ModulesTree : AdvTree, ILocalizable
	{
		/// <summary>
		/// Column headers are added in the order Name, Info, View, Add, Del, Mod, Deny, so column
		/// indexes follow that order.
		/// </summary>
		private ColumnHeader mColumnHdrName;
		private ColumnHeader mColumnHdrInfo;
		private ColumnHeader mColumnHdrView;
		private ColumnHeader mColumnHdrAdd;
		private ColumnHeader mColumnHdrDel;
		private ColumnHeader mColumnHdrMod;
		private ColumnHeader mColumnHdrDeny;
		/// <summary>
		/// Registered in Styles but not assigned to the tree or any node here.
		/// </summary>
		private ElementStyle mElementStyleGroup;
		private ElementStyle mElementStyleNode;
		private NodeConnector mNodeConnector;
		/// <summary>
		/// Created by InitializeComponent and released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Skips InitializeTable, so the column and style fields stay null and the tree has no
		/// columns.
		/// </summary>
		public ModulesTree()
		{
			InitializeComponent();
		}

		public ModulesTree(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets disposing that container dispose this tree as
			// well.
			container.Add(this);
			InitializeComponent();
			// Runs after InitializeComponent and before Localize; calling it again would add a
			// second set of columns and styles.
			InitializeTable();
			Localize();
		}

		private void InitializeTable()
		{
			// Every header and style object is created before any is attached, because the attach
			// steps below take these fields.
			this.mColumnHdrName = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrInfo = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrView = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrAdd = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrDel = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrMod = new DevComponents.AdvTree.ColumnHeader();
			this.mColumnHdrDeny = new DevComponents.AdvTree.ColumnHeader();

			this.mElementStyleGroup = new DevComponents.DotNetBar.ElementStyle();
			this.mElementStyleNode = new DevComponents.DotNetBar.ElementStyle();
			this.mNodeConnector = new DevComponents.AdvTree.NodeConnector();
			
			// 
			// ListViewModules
			// 
			this.BackgroundStyle.Class = "TreeBorderKey";
			this.Name = "ListViewModules";
			this.NodesConnector = mNodeConnector;
			this.NodeStyle = mElementStyleNode;
			// Node full paths are joined with ";" instead of the default separator.
			this.PathSeparator = ";";
			// Both styles go into the tree's Styles collection, but only mElementStyleNode is the
			// default node style.
			this.Styles.Add(mElementStyleNode);
			this.Styles.Add(mElementStyleGroup);
		
			this.Columns.Add(mColumnHdrName);
			this.Columns.Add(mColumnHdrInfo);
			this.Columns.Add(mColumnHdrView);
			this.Columns.Add(mColumnHdrAdd);
			this.Columns.Add(mColumnHdrDel);
			this.Columns.Add(mColumnHdrMod);
			this.Columns.Add(mColumnHdrDeny);

			// 
			// mColumnHdrName
			// 
			this.mColumnHdrName.Editable = false;
			this.mColumnHdrName.Name = "mColumnHdrName";
			// Header text is read once here, and because Localize is empty a later language change
			// does not update it.
			this.mColumnHdrName.Text = LC.Localizer["CardFiles.ColumnHdrName"];
			this.mColumnHdrName.Width.Absolute = 180;
			// 
			// mColumnHdrInfo
			// 
			this.mColumnHdrInfo.Editable = false;
			this.mColumnHdrInfo.Name = "mColumnHdrInfo";
			this.mColumnHdrInfo.Text = LC.Localizer["CardFiles.ColumnHdrInfo"];
			this.mColumnHdrInfo.Width.Absolute = 220;
			// 
			// mColumnHdrView
			// 
			this.mColumnHdrView.MinimumWidth = 20;
			this.mColumnHdrView.Name = "mColumnHdrView";
			this.mColumnHdrView.Text = LC.Localizer["CardFiles.ColumnHdrView"];
			this.mColumnHdrView.Width.Absolute = 30;

			// 
			// mColumnHdrAdd
			//
			this.mColumnHdrAdd.MinimumWidth = 20;
			this.mColumnHdrAdd.Name = "mColumnHdrAdd";
			this.mColumnHdrAdd.Text = LC.Localizer["CardFiles.ColumnHdrAdd"];
			this.mColumnHdrAdd.Width.Absolute = 30;
			
			// 
			// mColumnHdrDel
			// 
			this.mColumnHdrDel.MinimumWidth = 20;
			this.mColumnHdrDel.Name = "mColumnHdrDel";
			this.mColumnHdrDel.Text = LC.Localizer["CardFiles.ColumnHdrDel"];
			this.mColumnHdrDel.Width.Absolute = 30;

			// 
			// mColumnHdrMod
			// 
			this.mColumnHdrMod.MinimumWidth = 20;
			this.mColumnHdrMod.Name = "mColumnHdrMod";
			this.mColumnHdrMod.Text = LC.Localizer["CardFiles.ColumnHdrMod"];
			this.mColumnHdrMod.Width.Absolute = 30;

			// 
			// mColumnHdrDeny
			// 
			this.mColumnHdrDeny.MinimumWidth = 20;
			this.mColumnHdrDeny.Name = "mColumnHdrDeny";
			this.mColumnHdrDeny.Text = LC.Localizer["CardFiles.ColumnHdrDeny"];
			this.mColumnHdrDeny.Width.Absolute = 30;

			// 
			// mNodeConnector
			// 
			this.mNodeConnector.LineColor = System.Drawing.SystemColors.ControlText;
			// 
			// mElementStyleNode
			// 
			this.mElementStyleNode.Name = "mElementStyleNode";
			this.mElementStyleNode.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// mElementStyleGroup
			// 
			this.mElementStyleGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(213)))));
			this.mElementStyleGroup.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(216)))), ((int)(((byte)(105)))));
			this.mElementStyleGroup.BackColorGradientAngle = 90;
			this.mElementStyleGroup.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.mElementStyleGroup.BorderBottomWidth = 1;
			this.mElementStyleGroup.BorderColor = System.Drawing.Color.DarkGray;
			this.mElementStyleGroup.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.mElementStyleGroup.BorderLeftWidth = 1;
			this.mElementStyleGroup.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.mElementStyleGroup.BorderRightWidth = 1;
			this.mElementStyleGroup.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.mElementStyleGroup.BorderTopWidth = 1;
			this.mElementStyleGroup.CornerDiameter = 4;
			this.mElementStyleGroup.Description = "Yellow";
			this.mElementStyleGroup.Name = "mElementStyleGroup";
			this.mElementStyleGroup.PaddingBottom = 1;
			this.mElementStyleGroup.PaddingLeft = 1;
			this.mElementStyleGroup.PaddingRight = 1;
			this.mElementStyleGroup.PaddingTop = 1;
			this.mElementStyleGroup.TextColor = System.Drawing.Color.Black;
		}


		/// <summary>
		/// Empty body: calling it adds no nodes.
		/// </summary>
		public void FillModuleList()
		{
		}

		#region ILocalizable Members

		/// <summary>
		/// Empty body, so the container constructor's call changes nothing after InitializeTable.
		/// </summary>
		public void Localize()
		{
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
