/*
 * Shows a dockable panel with a two-level checkbox tree of POI categories whose check states set
 * which categories the map control draws and are kept in the XML configuration. InitContent
 * rebuilds the tree from the map control's category list, tags each node with its category object
 * and restores its state from a config path keyed by panel name and category ID. Ticking a node,
 * or choosing select or deselect all from the context menu, copies the state to the category
 * objects, writes each to the config and refreshes the map. Closing only hides the panel, so the
 * same instance and its tree stay alive.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;

namespace Torlafen.Maps
{
	/// <summary>
	/// Paleta kategorii POI.
	/// </summary>
	public class POIPanel : DockContent, ILocalizable, IFormInitialize
	{		
		private MapCtrl MapCtrl1;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem zaznaczWszystkieToolStripMenuItem;
		private ToolStripMenuItem odznaczWszystkieToolStripMenuItem;
		/// <summary>
		/// Holds the "empty" image at index 0, then one image per category icon, appended in the
		/// order the nodes are built.
		/// </summary>
		private ImageList mTreeImgList = new ImageList();
		private DevComponents.DotNetBar.ButtonItem BItemNote;
		private DevComponents.DotNetBar.ButtonItem BItemPreview;
		private DevComponents.DotNetBar.ButtonItem BItemPrint;
		private DevComponents.DotNetBar.ButtonItem BItemExcel;
		private DevComponents.DotNetBar.ButtonItem BItemPdf;
		private DevComponents.DotNetBar.ButtonItem BItemGenerate;
		private DevComponents.DotNetBar.ButtonItem buttonItem1;
		private DevComponents.DotNetBar.ButtonItem buttonItem2;
		private DevComponents.DotNetBar.ButtonItem buttonItem3;
		private DevComponents.DotNetBar.ButtonItem buttonItem4;
		private DevComponents.DotNetBar.ButtonItem buttonItem5;
		private DevComponents.DotNetBar.ButtonItem buttonItem6;

		private bool mWait = false;

		private DevComponents.DotNetBar.SuperTooltip Tooltips;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView PoiTree;
        private Panel panel1;
		/// <summary>
		/// Names the config branch under /POI, so panels built with different names keep separate
		/// check states.
		/// </summary>
		private string mPanelName = "";

		/// <summary>
		/// Leaves the tree empty until InitContent fills it; InitializeComponent must run first
		/// because it creates PoiTree.
		/// </summary>
		public POIPanel(MapCtrl mapCtrl1, string panelName)
		{
			InitializeComponent();
			mPanelName = panelName;
			Localize();
			MapCtrl1 = mapCtrl1;

			mTreeImgList.Images.Add("empty", Torlafen.ResData.Properties.Resources.Empty16);
			
			PoiTree.ImageList = mTreeImgList;
		}

		#region ILocalizable Members

		/// <summary>
		/// Without a localizer the caption set in InitializeComponent stays.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["Maps.POIPanel"];
			}
		}

		#endregion

		#region IFormInitialize Members
		/// <summary>
		/// Inicjalizacja palety kategorii POI
		/// </summary>
		/// <returns></returns>
		public bool InitContent()
		{
			// With no POI data set nothing happens, not even clearing the tree; the method returns
			// true in every case.
			if (AGS.PoiDS != null)
			{
				//read categories
				PoiTree.BeginUpdate();
				PoiTree.Nodes.Clear();				
				// Without the maps module the tree is left empty and no map refresh is requested.
				if (AGS.IsMapsModuleLoaded)
				{
					foreach (POICheckCat mainCat in MapCtrl1.PoiDrawObject.Categories)
					{
						AddOneBranch(mainCat);
					}
				}
				PoiTree.EndUpdate();
				if (AGS.IsMapsModuleLoaded)
					MapCtrl1.MapRefresh(true);
			}
			return true;
		}
		#endregion


		/// <summary>
		/// Each icon is appended and the node points at the last index; with only "empty" loaded,
		/// the first icon lands at index 1.
		/// </summary>
		private TreeNode AddTreeItem(POICheckCat main)
		{
			POI.POICategory cat = main.Category;
			TreeNode currNode = new TreeNode();
			currNode.Text = cat.Name;
			if (cat.Icon != null)
			{
				mTreeImgList.Images.Add(cat.Icon);
				currNode.ImageIndex = mTreeImgList.Images.Count - 1;
				currNode.SelectedImageIndex = mTreeImgList.Images.Count - 1;
			}
			currNode.Tag = main;
			//value from cfg			
			main.Checked = currNode.Checked = GetStateFromCfg(main.Category.ID);
			// The check state is assigned while the node is still detached, so TreeView raises no
			// AfterCheck and loading neither writes to config nor refreshes the map per node.
			PoiTree.Nodes.Add(currNode);
			return currNode;
		}

		/// <summary>
		/// Same steps as AddTreeItem but attaches under the given root; AddOneBranch does not
		/// recurse, so only two levels are built.
		/// </summary>
		private TreeNode AddTreeSubItem(POICheckCat sub, TreeNode root)
		{
			POI.POICategory cat = sub.Category;
			TreeNode currNode = new TreeNode();
			currNode.Text = cat.Name;
			if (cat.Icon != null)
			{
				mTreeImgList.Images.Add(cat.Icon);
				currNode.ImageIndex = mTreeImgList.Images.Count - 1;
				currNode.SelectedImageIndex = mTreeImgList.Images.Count - 1;
			}
			currNode.Tag = sub;			
			sub.Checked = currNode.Checked = GetStateFromCfg(sub.Category.ID);
			root.Nodes.Add(currNode);
			return currNode;
		}

		private void AddOneBranch(POICheckCat mainCat)
		{
			TreeNode root = AddTreeItem(mainCat);
			foreach (POICheckCat sub in mainCat.Categories)
			{
				AddTreeSubItem(sub, root);
			}
		}

		private void CheckAllLayers(bool check)
		{
		}

		/// <summary>
		/// Cancelling the close keeps the panel, its tree and its check states for when it is shown
		/// again.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			this.Hide();
			this.Visible = false;
			e.Cancel = true;
		}

		#region Designer generated code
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
	
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(POIPanel));
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.zaznaczWszystkieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.odznaczWszystkieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.BItemNote = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPreview = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
			this.BItemExcel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPdf = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGenerate = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.PoiTree = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx1.Location = new System.Drawing.Point(174, 14);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(200, 100);
			this.panelEx1.TabIndex = 0;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zaznaczWszystkieToolStripMenuItem,
            this.odznaczWszystkieToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(165, 48);
			// 
			// zaznaczWszystkieToolStripMenuItem
			// 
			this.zaznaczWszystkieToolStripMenuItem.Name = "zaznaczWszystkieToolStripMenuItem";
			this.zaznaczWszystkieToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.zaznaczWszystkieToolStripMenuItem.Text = "Zaznacz wszystkie";
			this.zaznaczWszystkieToolStripMenuItem.Click += new System.EventHandler(this.zaznaczWszystkieToolStripMenuItem_Click);
			// 
			// odznaczWszystkieToolStripMenuItem
			// 
			this.odznaczWszystkieToolStripMenuItem.Name = "odznaczWszystkieToolStripMenuItem";
			this.odznaczWszystkieToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.odznaczWszystkieToolStripMenuItem.Text = "Odznacz wszystkie";
			this.odznaczWszystkieToolStripMenuItem.Click += new System.EventHandler(this.odznaczWszystkieToolStripMenuItem_Click);
			// 
			// BItemNote
			// 
			this.BItemNote.Name = "BItemNote";
			this.BItemNote.Text = "Note";
			// 
			// BItemPreview
			// 
			this.BItemPreview.BeginGroup = true;
			this.BItemPreview.ImageIndex = 1;
			this.BItemPreview.Name = "BItemPreview";
			this.BItemPreview.Text = "Preview";
			// 
			// BItemPrint
			// 
			this.BItemPrint.ImageIndex = 2;
			this.BItemPrint.Name = "BItemPrint";
			this.BItemPrint.Text = "Print";
			// 
			// BItemExcel
			// 
			this.BItemExcel.ImageIndex = 3;
			this.BItemExcel.Name = "BItemExcel";
			this.BItemExcel.Text = "Excel";
			// 
			// BItemPdf
			// 
			this.BItemPdf.ImageIndex = 4;
			this.BItemPdf.Name = "BItemPdf";
			this.BItemPdf.Text = "Pdf";
			// 
			// BItemGenerate
			// 
			this.BItemGenerate.BeginGroup = true;
			this.BItemGenerate.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Custom;
			this.BItemGenerate.FontBold = true;
			this.BItemGenerate.HotFontBold = true;
			this.BItemGenerate.ImageIndex = 0;
			this.BItemGenerate.Name = "BItemGenerate";
			this.BItemGenerate.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(10);
			this.BItemGenerate.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
			this.BItemGenerate.Text = "Generuj";
			// 
			// buttonItem1
			// 
			this.buttonItem1.Name = "buttonItem1";
			this.buttonItem1.Text = "Note";
			// 
			// buttonItem2
			// 
			this.buttonItem2.BeginGroup = true;
			this.buttonItem2.ImageIndex = 1;
			this.buttonItem2.Name = "buttonItem2";
			this.buttonItem2.Text = "Preview";
			// 
			// buttonItem3
			// 
			this.buttonItem3.ImageIndex = 2;
			this.buttonItem3.Name = "buttonItem3";
			this.buttonItem3.Text = "Print";
			// 
			// buttonItem4
			// 
			this.buttonItem4.ImageIndex = 3;
			this.buttonItem4.Name = "buttonItem4";
			this.buttonItem4.Text = "Excel";
			// 
			// buttonItem5
			// 
			this.buttonItem5.ImageIndex = 4;
			this.buttonItem5.Name = "buttonItem5";
			this.buttonItem5.Text = "Pdf";
			// 
			// buttonItem6
			// 
			this.buttonItem6.BeginGroup = true;
			this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Custom;
			this.buttonItem6.FontBold = true;
			this.buttonItem6.HotFontBold = true;
			this.buttonItem6.ImageIndex = 0;
			this.buttonItem6.Name = "buttonItem6";
			this.buttonItem6.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(10);
			this.buttonItem6.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
			this.buttonItem6.Text = "Generuj";
			// 
			// Tooltips
			// 
			this.Tooltips.HoverDelayMultiplier = 1;
			this.Tooltips.IgnoreFormActiveState = true;
			this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
			// 
			// PoiTree
			// 
			this.PoiTree.CheckBoxes = true;
			this.PoiTree.ContextMenuStrip = this.contextMenuStrip1;
			this.PoiTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PoiTree.Location = new System.Drawing.Point(0, 9);
			this.PoiTree.Name = "PoiTree";
			this.PoiTree.Size = new System.Drawing.Size(310, 504);
			this.PoiTree.TabIndex = 57;
			this.PoiTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.PoiTree_AfterCheck);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(310, 9);
			this.panel1.TabIndex = 54;
			// 
			// POIPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(310, 513);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.PoiTree);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "POIPanel";
			this.Text = "---POI - punkty użyteczności publicznej";
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Pobiera stan kategorii z konfiguracji
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private bool GetStateFromCfg(int id)
		{
			// A panel name of "Main" and category 7 give "/POI/Main/ID7"; SetStateToCfg builds the
			// same path, so saved values are read back here.
			string xpath = string.Format("/POI/{0}/ID{1}", mPanelName, id);
			//wartosc poczatkowa domyślna
			bool deflt = false;
			// false is supplied as the fallback value, so a category with nothing stored starts
			// unchecked.
			bool val = ((XMLDocSupport)Kernel.AGS.Config).GetValue(xpath, deflt);
			return val;
		}

		/// <summary>
		/// Zapisuje stan kategorii do konfiguracji
		/// </summary>
		/// <param name="id"></param>
		/// <param name="check"></param>
		/// <returns></returns>
		private void SetStateToCfg(int id, bool check)
		{
			string xpath = string.Format("/POI/{0}/ID{1}", mPanelName, id);
			((XMLDocSupport)Kernel.AGS.Config).PutValue(xpath, check);
		}

		/// <summary>
		/// Zaznacza wszystkie kategorie
		/// </summary>
		/// <param name="check"></param>
		private void CheckAllCategories(bool check)
		{
			// Visits root nodes and their direct children, giving each the same state in the tree,
			// its category object and the config, then refreshes the map once after the loop.
			mWait = true;
			foreach (TreeNode n in PoiTree.Nodes)
			{
				//init mainCat
				n.Checked = check;
				
				// A node without a POICheckCat tag is still ticked in the tree but skips the
				// object and config update.
				POICheckCat mainCat = n.Tag as POICheckCat;
				if (mainCat != null)
				{
					mainCat.Checked = check;
					SetStateToCfg(mainCat.Category.ID, check);
				}
				if (n.Nodes.Count > 0)
				{
					foreach (TreeNode ch in n.Nodes)
					{
						// init caegory
						ch.Checked = check;												
						// set checked
						mainCat = ch.Tag as POICheckCat;
						if (mainCat != null)
						{
							mainCat.Checked = check;
							SetStateToCfg(mainCat.Category.ID, check);
						}						
					}
				}
			}
			if (MapCtrl1 != null)
				MapCtrl1.MapRefresh(true);
			System.Threading.Thread.Sleep(10);
			mWait = false;
		}

		/// <summary>
		/// Zaznaczenie pojedynczej kategorii
		/// </summary>
		/// <param name="main"></param>
		/// <param name="check"></param>
		private void CheckOneNode(TreeNode main, bool check)
		{
			// Pushes the node's state down to its direct children only; a parent is not updated
			// when one of its children changes.
			mWait = true;
			//set parent's node
			POICheckCat mainCat = main.Tag as POICheckCat;
			if (mainCat != null)
			{
				mainCat.Checked = check;
				SetStateToCfg(mainCat.Category.ID, check);
			}
			//set all child's nodes
            foreach (TreeNode n in main.Nodes)
            {
                // Changing a child's Checked raises AfterCheck for that child, so each child also
                // passes through this method and saves its own state.
                n.Checked = check;
                mainCat = n.Tag as POICheckCat;
                if (mainCat != null)
                {
                    mainCat.Checked = check;
                    SetStateToCfg(mainCat.Category.ID, check);
                }
            }
			System.Threading.Thread.Sleep(10);
            // refresh map control
            if (MapCtrl1 != null)
                MapCtrl1.MapRefresh(true);
            mWait = false;
		}

		private void PoiTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Runs both for user clicks and for Checked changes made in code, since e.Action is
			// not examined.
			CheckOneNode(e.Node, e.Node.Checked);
		}

		private void zaznaczWszystkieToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckAllCategories(true);
		}

		private void odznaczWszystkieToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckAllCategories(false);
		}
	}
}
