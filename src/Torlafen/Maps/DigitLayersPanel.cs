/*
 * A dockable panel that lists the layers of a map control's digital objects with checkboxes and
 * lets the user show or hide each layer, saving each layer's state in the configuration under a
 * path built from the panel name and the layer ID. The constructor builds the controls, localizes
 * them, keeps the map control and sorts by ID. InitContent then fills the list from saved states.
 * Check changes go from the list to the layer, to the config and then to a map refresh. Two flags,
 * SkipItemCheckEvent and IsDisplayed, stop the ItemChecked handler from reacting to checks set by
 * code during loading and bulk changes. A close request only hides the panel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.MapControl;
using Torlafen.ExternMap;

namespace Torlafen.Maps
{
    /// <summary>
    /// Panel do zarządzania warstwami mapy cyfrowej
    /// </summary>
    public partial class DigitLayersPanel : DockContent, ILocalizable, IFormInitialize
    {        
        /// <summary>
        /// Map whose digital layers are listed; several handlers check it for null before
        /// refreshing.
        /// </summary>
        private readonly Torlafen.MapControl.MapCtrl MapCtrl1;
        /// <summary>
        /// Used as a segment of the config path, so each panel instance keeps its own set of layer
        /// states.
        /// </summary>
        private readonly string PanelName;
        /// <summary>
        /// True only while CheckAllLayers runs, so the ItemChecked handler ignores the per-item
        /// changes it makes; that method writes the config and refreshes once itself.
        /// </summary>
        private bool SkipItemCheckEvent = false;
        /// <summary>
        /// Stays false until Shown fires, so ItemChecked events raised when InitContent sets
        /// item.Checked from the config are not written back.
        /// </summary>
        private bool IsDisplayed = false;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Panel panel1;
        private CheckBox CHBMainMap;
        private BevelLine BLMapsVisibility;
        private ListView LayersLV;
        private ColumnHeader ColName;
        private ColumnHeader ColID;
        private BevelLine BLDigitLayers;
        private ColumnHeader ColCheck;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem zaznaczWszystkieToolStripMenuItem;
        private ToolStripMenuItem odznaczWszystkieToolStripMenuItem;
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
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem BICheckall;
        private DevComponents.DotNetBar.ButtonItem BIUncheck;
        private DevComponents.DotNetBar.ButtonItem BIShow;

        // ---------------------------------------------------------------------
        public DigitLayersPanel(Torlafen.MapControl.MapCtrl mapCtrl1, string panelName)
        {
            // Must run before Localize, which writes into the Text of the controls it creates.
            InitializeComponent();
            PanelName = panelName;
            Localize();
            MapCtrl1 = mapCtrl1;
            // Column 1 holds the ID; SortInt compares the integer Tag rather than the text, so IDs
            // 9 and 10 sort as 9, 10 instead of "10" before "9".
            LayersLV.ListViewItemSorter = new SortInt(1);
        }
        
        // ---------------------------------------------------------------------
        public void Localize()
        {
            // With no localizer, the designer texts remain.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Maps.DigitLayersPanel"];
                BLMapsVisibility.Text = LC.Localizer["Maps.BLMapsVisibility"];
                CHBMainMap.Text = LC.Localizer["Maps.CHBMainMap"];
                BLDigitLayers.Text = LC.Localizer["Maps.BLDigitLayers"];
                ColName.Text = LC.Localizer["Maps.ColName"];
                ColID.Text = LC.Localizer["Maps.ColID"];
                Tooltips.SetSuperTooltip(BICheckall,new DevComponents.DotNetBar.SuperTooltipInfo("","",LC.Localizer["Maps.CheckAllLayers"],null,null,DevComponents.DotNetBar.eTooltipColor.Silver));
                Tooltips.SetSuperTooltip(BIUncheck, new DevComponents.DotNetBar.SuperTooltipInfo("", "", LC.Localizer["Maps.UncheckLayers"], null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
                Tooltips.SetSuperTooltip(BIShow, new DevComponents.DotNetBar.SuperTooltipInfo("", "", LC.Localizer["Maps.ViewDigitLayers"], null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
            }
        }

        // ---------------------------------------------------------------------
        public bool InitContent()
        {
            // The list is filled only when an external map data source exists and the maps module
            // is loaded; otherwise it stays empty, yet true is still returned.
            if (AGS.ExternMDS != null && AGS.IsMapsModuleLoaded)
            {                
                LayersLV.BeginUpdate();

                foreach (MapDigLayer ml in MapCtrl1.DigitalObjects.Layers)
                {                    
                    // Visibility comes from the config, so the map shows what was saved for this
                    // panel.
                    ml.Visible = GetStateFromCfg(ml.ID);

                    // The empty first column carries the checkbox.
                    ListViewItem item = LayersLV.Items.Add(string.Empty);
                    item.UseItemStyleForSubItems = false;                    
                    // The integer ID on this sub-item's Tag is what SortInt reads.
                    item.SubItems.Add(ml.ID.ToString()).Tag = ml.ID;                    
                    item.SubItems.Add(ml.Name);
                    // Raises ItemChecked, which the handler skips because IsDisplayed is still
                    // false here.
                    item.Checked = ml.Visible;
                    // Lets the handlers get back from a list row to its layer.
                    item.Tag = ml;
                }
                
                LayersLV.EndUpdate();
                MapCtrl1.Refresh();
            }          
            return true;
        }

        // ---------------------------------------------------------------------
        private void CheckAllLayers(bool check)
        {
            // Set before the loop so every ItemChecked raised by setting Checked below returns at
            // once.
            SkipItemCheckEvent = true;
            for (int i = 0, l = LayersLV.Items.Count; i < l; i++ )
            {
                MapDigLayer mc = LayersLV.Items[i].Tag as MapDigLayer;
                // Rows whose Tag is not a MapDigLayer are left untouched.
                if (mc != null)
                {
                    mc.Visible = check;
                    SetStateToCfg(mc.ID, check);
                    LayersLV.Items[i].Checked = check;
                }
            }
            // One refresh after all rows change, not one per row.
            if (MapCtrl1 != null)
                MapCtrl1.MapRefresh();
            System.Threading.Thread.Sleep(10);
            SkipItemCheckEvent = false;
        }

        // ---------------------------------------------------------------------
        private bool GetStateFromCfg(int id)
        {
            // Path example: PanelName "Extra" and id 7 give "/DigitalMap/Extra/ID7"; this format
            // must match the one in SetStateToCfg so reads find what was written.
            string path = string.Format("/DigitalMap/{0}/ID{1}", PanelName, id);
            return AGS.Config.GetValue(path, true);
        }

        // ---------------------------------------------------------------------
        private void SetStateToCfg(int id, bool check)
        {
            // Same path format as GetStateFromCfg.
            string path = string.Format("/DigitalMap/{0}/ID{1}", PanelName, id);
            AGS.Config.PutValue(path, check);
        }


        private void LayersLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Ignores changes made by CheckAllLayers and by loading before the panel is first
            // shown.
            if (SkipItemCheckEvent || !IsDisplayed)
                return;
            MapDigLayer ml = e.Item.Tag as MapDigLayer;
            if (ml != null)
                if (ml.Visible != e.Item.Checked)
                {                    
                    ml.Visible = e.Item.Checked;
                    SetStateToCfg(ml.ID, e.Item.Checked);
                    if (MapCtrl1 != null)
                        MapCtrl1.MapRefresh();
                }
        }



        private void CheckAllLayMI_Click(object sender, EventArgs e)
        {
            CheckAllLayers(true);
        }

        private void UnCheckAllLayMI_Click(object sender, EventArgs e)
        {
            CheckAllLayers(false);
        }

        private void LayersLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The ID column sorts by integer and the others by text; setting ListViewItemSorter
            // re-sorts the list, always in ascending order, so a second click on a column does not
            // reverse it.
            if (e.Column == 1)
                LayersLV.ListViewItemSorter = new SortInt(e.Column);
            else
                LayersLV.ListViewItemSorter = new SortText(e.Column);
        }

        private void CHBMainMap_CheckedChanged(object sender, EventArgs e)
        {
            if (MapCtrl1 == null)
                return;
            // Unchecked means the main map is drawn empty, leaving only the digital layers.
            MapCtrl1.EmptyMap = !CHBMainMap.Checked;
            MapCtrl1.MapRefresh();
        }        

        private void buttonItem9_Click(object sender, EventArgs e)
        {
            if (AGS.ExternMDS == null)
                return;
            // Zooms the map to the whole region of the external map data source, from its
            // upper-left to its lower-right corner.
            RectangleD region = AGS.ExternMDS.MapRegion;
            LonLat left = new LonLat(region.LeftUperCorner.X, region.LeftUperCorner.Y);
            LonLat right = new LonLat(region.RightDownCorner.X, region.RightDownCorner.Y);
            MapCtrl1.MapShowArea(left, right);
        }

        private class SortText : IComparer
        {            
            private int col;
            public SortText()
            {                
                col = 0;
            }

            public SortText(int column)
            {                
                col = column;
            }

            public int Compare(object x, object y)
            {                
                // string.Compare is culture-sensitive, and order is ascending only.
                string str1 = ((ListViewItem) x).SubItems[col].Text;
                string str2 = ((ListViewItem) y).SubItems[col].Text;
                return string.Compare(str1, str2);
            }
        }

        private class SortInt : IComparer
        {
            private int col;
            public SortInt()
            {
                col = 0;
            }

            public SortInt(int column)
            {
                col = column;
            }

            public int Compare(object x, object y)
            {
                ListViewItem item1 = (ListViewItem)x;
                ListViewItem item2 = (ListViewItem)y;
                
                int r1 = 0;
                int r2 = 0;
                
                try
                {
                    // Only the ID sub-item carries an integer Tag; for any other column the cast
                    // throws and the items count as equal, which leaves the order unsorted.
                    r1 = (int)item1.SubItems[col].Tag;
                    r2 = (int)item2.SubItems[col].Tag;
                    
                }
                catch (Exception)
                {
                    return 0;
                }
                
                // Ascending order: 1 when the first ID is larger, -1 when it is smaller, and 0
                // otherwise.
                if (r1 > r2)
                    return 1;
                else if (r1 < r2)
                    return -1;
                else
                    if (r1 == r2)
                        return 0;
                    else
                        return 0;
            }
        }

        /// <summary>
        /// Cancelling the close keeps the instance and its filled list, so the panel can be shown
        /// again without calling InitContent.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Hide();
            Visible = false;            
            e.Cancel = true;
        }

        private void DigitLayersPanel_Shown(object sender, EventArgs e)
        {
            // From here on, user check changes are applied to the layers and saved.
            IsDisplayed = true;
        }
    }
}
