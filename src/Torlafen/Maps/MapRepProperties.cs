/*
 * A dockable map panel with a checkable tree of areas bound to a map control, plus a frames
 * checkbox above it. The constructor builds the controls, applies localized texts and then binds
 * the map. InitContent fills the tree and sets the menu icons. Checking a node copies its state to
 * the node's children and asks the tree to redraw the areas. The context menu changes or removes a
 * color and redraws only when the tree reports a change. The frames checkbox writes straight to
 * the map's layer list and refreshes the whole map.
 */
using System;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.Maps
{
    /// <summary>
    /// Panel of a reports map (FormReportsMap, 003's AspmPoTable): the tree of defined areas;
    /// checked areas are drawn on the map, with or without their frames.
    /// </summary>
    public class MapRepProperties : DockContent, IFormInitialize, ILocalizable
    {
        private AreasTreeView AreasTreeView;
        private CheckBox ChBAreasFrames;
        private ContextMenuStrip MenuStrip;
        private ToolStripMenuItem MIChColor;
        private ToolStripMenuItem MIDelColor;

        public MapRepProperties(MapCtrl map)
        {
            InitializeComponent();
            Localize();
            // Bound after InitializeComponent so the tree exists; ChBAreasFrames_CheckedChanged
            // reaches the map only through this property, so it must be set before the checkbox is
            // toggled.
            AreasTreeView.MapControl = map;
        }

        #region ILocalizable Members

        public void Localize()
        {
            // Without a localizer the designer texts from InitializeComponent stay.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Maps.MapRepProperties"];
                MIChColor.Text = LC.Localizer["TrackAreas.MIChColor"];
                MIDelColor.Text = LC.Localizer["TrackAreas.MIDelColor"];
                ChBAreasFrames.Text = LC.Localizer["TrackAreas.AreasFrames"];
            }
        }

        #endregion

        #region IFormInitialize Members

        public bool InitContent()
        {
            AreasTreeView.RefreshTree();
            MIChColor.Image = ResData.Properties.Resources.Color16;
            MIDelColor.Image = ResData.Properties.Resources.ColorDel16;
            return true;
        }

        #endregion

        private void InitializeComponent()
        {
            AreasTreeView = new AreasTreeView();
            MenuStrip = new ContextMenuStrip();
            MIChColor = new ToolStripMenuItem();
            MIDelColor = new ToolStripMenuItem();
            ChBAreasFrames = new CheckBox();
            SuspendLayout();
            AreasTreeView.CheckBoxes = true;
            AreasTreeView.ContextMenuStrip = MenuStrip;
            AreasTreeView.Dock = DockStyle.Fill;
            AreasTreeView.Name = "AreasTreeView";
            AreasTreeView.AfterCheck += new TreeViewEventHandler(AreasTreeView_AfterCheck);
            MenuStrip.Items.AddRange(new ToolStripItem[] { MIChColor, MIDelColor });
            MIChColor.Name = "MIChColor";
            MIChColor.Text = "--- Zmień kolor";
            MIChColor.Click += new EventHandler(MIChColor_Click);
            MIDelColor.Name = "MIDelColor";
            MIDelColor.Text = "--- Usuń kolor";
            MIDelColor.Click += new EventHandler(MIDelColor_Click);
            ChBAreasFrames.Dock = DockStyle.Top;
            ChBAreasFrames.Name = "ChBAreasFrames";
            ChBAreasFrames.Text = "Ramki obszarów";
            ChBAreasFrames.CheckedChanged += new EventHandler(ChBAreasFrames_CheckedChanged);
            Controls.Add(AreasTreeView);
            Controls.Add(ChBAreasFrames);
            ClientSize = new System.Drawing.Size(262, 494);
            CloseButton = false;
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            Name = "MapRepProperties";
            Text = "MapRepProperties";
            ResumeLayout(false);
        }

        private void AreasTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a tag node checks its areas; the map is redrawn once, for the node the user
            // clicked.
            if (e.Action == TreeViewAction.Unknown)
                return;
            // Only direct children are set: because the nested events return early, grandchildren
            // are not reached.
            foreach (TreeNode node in e.Node.Nodes)
                node.Checked = e.Node.Checked;
            // The clicked node's new state and the current frames choice are passed together.
            AreasTreeView.RefreshAreasView(e.Node.Checked, ChBAreasFrames.Checked);
        }

        private void MIChColor_Click(object sender, EventArgs e)
        {
            // Redraws only when the tree reports a change; false is passed here, unlike
            // AfterCheck, which passes the node's state.
            if (AreasTreeView.ChangeColor())
                AreasTreeView.RefreshAreasView(false, ChBAreasFrames.Checked);
        }

        private void MIDelColor_Click(object sender, EventArgs e)
        {
            if (AreasTreeView.DeleteColor())
                AreasTreeView.RefreshAreasView(false, ChBAreasFrames.Checked);
        }

        private void ChBAreasFrames_CheckedChanged(object sender, EventArgs e)
        {
            // Frames are set on the map's layer list, not through the tree, so every area layer
            // follows the checkbox.
            AreasTreeView.MapControl.LayersLst.SetAreasFrames(ChBAreasFrames.Checked);
            AreasTreeView.MapControl.MapRefresh();
        }
    }
}
