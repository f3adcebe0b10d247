/*
 * Docked panel for the map status window, with three expandable sections: vehicle groups in a
 * table, vehicles by organisational unit in a tree, and defined areas in a tree. Group and vehicle
 * checks are passed to SGP with EStatusForms.MapStatus and only set StatusMap.WindowNeedRefresh.
 * Area checks redraw the areas view directly, timed by mTreeMode and mCheckCounter across the
 * AfterCheck, NodeMouseClick and NodeMouseDoubleClick handlers. The constructor must supply the
 * map control before InitContent loads the lists. Later card file changes reach the areas tree one
 * record at a time through RefreshAreasTreeView.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.MapControl;
using Torlafen.CommonComp.TreeControls;
using DevComponents.DotNetBar;
using Torlafen.Status.Tools;
using XPTable.Events;
using Torlafen.LangTools;
using Torlafen.ResData;
using Torlafen.Reports;
using XPTable.Models;

namespace Torlafen.Status
{
    //IWW3@STATUS Status mapowy - Panel obsługi
    public class StatusMapProperties : DockContent, Torlafen.Plugins.IFormInitialize, Torlafen.LangTools.ILocalizable
    {
        #region Components
        /// <summary>
        /// Created in InitializeComponent and passed to the areas tree, the context menu and the
        /// group list, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AreaTags mAreaTags;
        private PanelEx panelEx1;
        private PanelEx BackPanel;
        private ExpandablePanel ExpPanelAreas;
        private ExpandablePanel ExpPanelGroups;
        private ExpandablePanel ExpPanelOrgUnits;
        private GroupListView ListViewGroup;
        private AreasTreeView AreasTreeView;
        /// <summary>
        /// Context menu of AreasTreeView, holding the change-colour and delete-colour items.
        /// </summary>
        private ContextMenuStrip MenuStrip;
        private ToolStripMenuItem MIChColor;
        private ToolStripMenuItem MIDelColor;

        /// <summary>
        /// While set, cell check events raised by filling the group list are ignored, so no group
        /// selection is written back during InitContent.
        /// </summary>
        private bool mInitializeMode;
        /// <summary>
        /// Its Checked state is passed to every two-argument RefreshAreasView call and to the map's
        /// frame layer.
        /// </summary>
        private CheckBox ChBAreasFrames;
        /// <summary>
        /// Vehicle tree whose VehicleCheckChanged is subscribed in InitContent, not in the designer
        /// code.
        /// </summary>
        private FilteredVehiclesTreeView MOTree;
        /// <summary>
        /// Idle until a check happens. AfterCheck records the direction, and the matching
        /// NodeMouseClick applies it to the map and returns to Idle.
        /// </summary>
        private CheckTreeMode mTreeMode = CheckTreeMode.Idle;
        /// <summary>
        /// Only meaningful in Mass mode. It holds how many AfterCheck events are still expected
        /// before the single map refresh.
        /// </summary>
        private int mCheckCounter = -1;
        #endregion


        public StatusMapProperties(Torlafen.MapControl.MapCtrl map)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to the controls created there.
            Localize();

            // Only the areas tree gets the map. The group and vehicle handlers signal StatusMap
            // instead of touching it.
            AreasTreeView.MapControl = map;
        }

        /// <summary>
        /// Standard dispose pattern. Only the designer container is released explicitly here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ILocalizable Members

        /// <summary>
        /// When LC.Localizer is null, the designer's default texts stay in place. The org-units
        /// panel title is not set here.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StatusMod.StatusMapProperties"];
                ExpPanelAreas.TitleText = LC.Localizer["StatusMod.ExpPanelAreas"];
                ExpPanelGroups.TitleText = LC.Localizer["StatusMod.ExpPanelGroups"];
                MIChColor.Text = LC.Localizer["TrackAreas.MIChColor"];
                MIDelColor.Text = LC.Localizer["TrackAreas.MIDelColor"];
                ChBAreasFrames.Text = LC.Localizer["TrackAreas.AreasFrames"];
            }
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Always returns true. Area tags, groups and vehicles load first, and the areas tree is
        /// filled last.
        /// </summary>
        public virtual bool InitContent()
        {
            // Raised on until the group list and vehicle tree are loaded. The vehicle check
            // handler is not guarded by this flag.
            mInitializeMode = true;
            mAreaTags = new AreaTags();
            mAreaTags.Refresh();

            //Odczyt grup pojazdów
            ListViewGroup.RefreshGroups(EStatusForms.MapStatus);

            // Archived vehicles are hidden before Initialize and StartRefresh run.
            MOTree.UserCanDisplayArchivedItems = false;
            MOTree.VehicleCheckChanged += new EventHandler<Torlafen.CommonComp.TreeControls.VehicleTreeObjectCheckedEventArgs>(VehicleCheckChanged);
            MOTree.Initialize();
            MOTree.StartRefresh();

            mInitializeMode = false;

            // The flag is already lowered here, but it only guards the group table, so it has no
            // effect on area tree events.
            AreasTreeView.RefreshTree();

            // The menu icons are taken from ResData resources at load time, not from the
            // designer's resource file.
            MIChColor.Image = ResData.Properties.Resources.Color16;
            MIDelColor.Image = ResData.Properties.Resources.ColorDel16;

            return true;
        }

        /// <summary>
        /// Nothing to release, so it is left empty.
        /// </summary>
        public void ClearContent()
        {
        }

        #endregion

        /// <summary>
        /// Only the group table is reloaded. The vehicle tree and the areas tree keep their state.
        /// </summary>
        public void RefreshContent()
        {
            RefreshListViewGroup();
        }

        /// <summary>
        /// Unlike InitContent, mInitializeMode is not raised here, so any CellCheckChanged raised
        /// by the reload goes on to SGP.CheckGroup.
        /// </summary>
        public void RefreshListViewGroup()
        {
            //Odczyt grup pojazdów
            ListViewGroup.RefreshGroups(EStatusForms.MapStatus);
        }

        /// <summary>
        /// Aktualizacja drzeva obszarów w oknie właściwości ekranu mapy
        /// </summary>
        /// <param name="mode">Rodzaj zmiany w cardfile</param>
        /// <param name="areaIndex">Dotknięty obiekt w cardfile</param>
        public void RefreshAreasTreeView(DataTypes.ModTypes mode, int areaIndex)
        {
            // Areas shown now live only in the tree that matches ShowArchived. Append, Modify and
            // Unarchive add or update areas in the active tree. Archive adds to the archived tree.
            // A record that leaves the tree on display is deleted from it.
            switch (mode)
            {
                case DataTypes.ModTypes.Append:
                    if (!AreasTreeView.ShowArchived)
                    {
                        // A full-refresh Area cache is requested. If the result is not an
                        // AreaCache, the add is skipped but the view is still refreshed below.
                        AreaCache aCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Area, FentaTo.CacheRefreshType.Full) as AreaCache;
                        if (aCache != null)
                        {
                            AreaObj cacheObj = aCache.GetItem(areaIndex);
                            BaseArea baseArea = new BaseArea();
                            baseArea.BaseAreaFromCacheObj(cacheObj);
                            // Append, Modify and Unarchive reload tags before touching the active
                            // tree. Archive does not do this for the archived tree.
                            AreasTreeView.RefreshTagsInTree();
                            AreasTreeView.AddAreaToTree(baseArea, false);
                        }
                    }
                    break;
                case DataTypes.ModTypes.Delete:
                    // When the archived tree is on display, a deleted record is not removed from
                    // it, but the view is still refreshed.
                    if (!AreasTreeView.ShowArchived)
                    {
                        AreasTreeView.DelAreaFromTree(areaIndex);
                    }
                    break;
                case DataTypes.ModTypes.Modify:
                    if (!AreasTreeView.ShowArchived)
                    {
                        AreaCache aCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Area, FentaTo.CacheRefreshType.Full) as AreaCache;
                        if (aCache == null)
                        {
                            // Unlike the other branches, a missing cache here returns before the
                            // closing RefreshAreasView.
                            return;
                        }
                        AreaObj cacheObj = aCache.GetItem(areaIndex);
                        BaseArea baseArea = new BaseArea();
                        baseArea.BaseAreaFromCacheObj(cacheObj);
                        AreasTreeView.RefreshTagsInTree();
                        AreasTreeView.ModAreaInTree(baseArea);
                    }
                    break;
                case DataTypes.ModTypes.Archive:
                    if (AreasTreeView.ShowArchived)
                    {
                        AreaCache aCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Area, FentaTo.CacheRefreshType.Full) as AreaCache;
                        if (aCache != null)
                        {
                            AreaObj cacheObj = aCache.GetItem(areaIndex);
                            BaseArea baseArea = new BaseArea();
                            baseArea.BaseAreaFromCacheObj(cacheObj);
                            AreasTreeView.AddArchivedAreaToArchivedTree(baseArea, false);
                        }
                    }
                    else
                    {
                        // An area archived while the active tree is shown drops out of that tree.
                        AreasTreeView.DelAreaFromTree(areaIndex);
                    }
                    break;
                case DataTypes.ModTypes.Unarchive:
                    if (AreasTreeView.ShowArchived)
                    {
                        AreasTreeView.DelAreaFromTree(areaIndex);
                    }
                    else
                    {
                        AreaCache aCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Area, FentaTo.CacheRefreshType.Full) as AreaCache;
                        if (aCache != null)
                        {
                            AreaObj cacheObj = aCache.GetItem(areaIndex);
                            BaseArea baseArea = new BaseArea();
                            baseArea.BaseAreaFromCacheObj(cacheObj);
                            AreasTreeView.RefreshTagsInTree();
                            AreasTreeView.AddAreaToTree(baseArea, false);
                        }
                    }
                    break;
            }

            // Runs for every mode, including ones that changed nothing in the tree.
            AreasTreeView.RefreshAreasView(false);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusMapProperties));
            panelEx1 = new DevComponents.DotNetBar.PanelEx();
            BackPanel = new DevComponents.DotNetBar.PanelEx();
            ExpPanelAreas = new DevComponents.DotNetBar.ExpandablePanel();
            AreasTreeView = new Torlafen.MapControl.AreasTreeView(components);
            MenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            MIChColor = new System.Windows.Forms.ToolStripMenuItem();
            MIDelColor = new System.Windows.Forms.ToolStripMenuItem();
            ChBAreasFrames = new System.Windows.Forms.CheckBox();
            ExpPanelOrgUnits = new DevComponents.DotNetBar.ExpandablePanel();
            MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            ExpPanelGroups = new DevComponents.DotNetBar.ExpandablePanel();
            ListViewGroup = new Torlafen.Status.Tools.GroupListView(components);
            panelEx1.SuspendLayout();
            BackPanel.SuspendLayout();
            ExpPanelAreas.SuspendLayout();
            MenuStrip.SuspendLayout();
            ExpPanelOrgUnits.SuspendLayout();
            ExpPanelGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ListViewGroup)).BeginInit();
            SuspendLayout();
            // 
            // panelEx1
            // 
            panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            panelEx1.Controls.Add(BackPanel);
            panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            panelEx1.Location = new System.Drawing.Point(0, 0);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new System.Drawing.Size(262, 494);
            panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.TabIndex = 0;
            // 
            // BackPanel
            // 
            BackPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
            BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BackPanel.Controls.Add(ExpPanelAreas);
            BackPanel.Controls.Add(ExpPanelOrgUnits);
            BackPanel.Controls.Add(ExpPanelGroups);
            BackPanel.Location = new System.Drawing.Point(2, 2);
            BackPanel.Name = "BackPanel";
            BackPanel.Size = new System.Drawing.Size(258, 490);
            BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;
            BackPanel.TabIndex = 2;
            // 
            // ExpPanelAreas
            // 
            ExpPanelAreas.CanvasColor = System.Drawing.SystemColors.Control;
            ExpPanelAreas.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ExpPanelAreas.Controls.Add(AreasTreeView);
            ExpPanelAreas.Controls.Add(ChBAreasFrames);
            ExpPanelAreas.Dock = System.Windows.Forms.DockStyle.Fill;
            ExpPanelAreas.Location = new System.Drawing.Point(0, 500);
            ExpPanelAreas.Name = "ExpPanelAreas";
            ExpPanelAreas.Size = new System.Drawing.Size(258, 0);
            ExpPanelAreas.Style.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelAreas.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelAreas.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelAreas.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            ExpPanelAreas.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            ExpPanelAreas.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            ExpPanelAreas.Style.GradientAngle = 90;
            ExpPanelAreas.TabIndex = 63;
            ExpPanelAreas.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelAreas.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelAreas.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelAreas.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            ExpPanelAreas.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            ExpPanelAreas.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            ExpPanelAreas.TitleStyle.GradientAngle = 90;
            ExpPanelAreas.TitleText = "Obszary zdefiniowane";
            // 
            // AreasTreeView
            // 
            AreasTreeView.ContextMenuStrip = MenuStrip;
            AreasTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            AreasTreeView.FindMode = false;
            AreasTreeView.Location = new System.Drawing.Point(0, 47);
            AreasTreeView.MapControl = null;
            AreasTreeView.Name = "AreasTreeView";
            AreasTreeView.SelectedArea = null;
            AreasTreeView.SelectedAreaId = 0;
            AreasTreeView.SelectedTagId = 0;
            AreasTreeView.Size = new System.Drawing.Size(258, 0);
            AreasTreeView.TabIndex = 1;
            AreasTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(AreasTreeView_AfterCheck);
            AreasTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(AreasTreeView_NodeMouseClick);
            AreasTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(AreasTreeView_NodeMouseDoubleClick);
            // 
            // MenuStrip
            // 
            MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            MIChColor,
            MIDelColor});
            MenuStrip.Name = "MenuStrip";
            MenuStrip.Size = new System.Drawing.Size(157, 48);
            // 
            // MIChColor
            // 
            MIChColor.Name = "MIChColor";
            MIChColor.Size = new System.Drawing.Size(156, 22);
            MIChColor.Text = "--- Zmień kolor";
            MIChColor.Click += new System.EventHandler(MIChColor_Click);
            // 
            // MIDelColor
            // 
            MIDelColor.Name = "MIDelColor";
            MIDelColor.Size = new System.Drawing.Size(156, 22);
            MIDelColor.Text = "---Usuń kolor";
            MIDelColor.Click += new System.EventHandler(MIDelColor_Click);
            // 
            // ChBAreasFrames
            // 
            ChBAreasFrames.Dock = System.Windows.Forms.DockStyle.Top;
            ChBAreasFrames.Location = new System.Drawing.Point(0, 26);
            ChBAreasFrames.Name = "ChBAreasFrames";
            ChBAreasFrames.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            ChBAreasFrames.Size = new System.Drawing.Size(258, 21);
            ChBAreasFrames.TabIndex = 2;
            ChBAreasFrames.Text = "Ramki obszarów";
            ChBAreasFrames.UseVisualStyleBackColor = true;
            ChBAreasFrames.CheckedChanged += new System.EventHandler(ChBAreasFrames_CheckedChanged);
            // 
            // ExpPanelOrgUnits
            // 
            ExpPanelOrgUnits.CanvasColor = System.Drawing.SystemColors.Control;
            ExpPanelOrgUnits.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ExpPanelOrgUnits.Controls.Add(MOTree);
            ExpPanelOrgUnits.Dock = System.Windows.Forms.DockStyle.Top;
            ExpPanelOrgUnits.Location = new System.Drawing.Point(0, 250);
            ExpPanelOrgUnits.Name = "ExpPanelOrgUnits";
            ExpPanelOrgUnits.Size = new System.Drawing.Size(258, 250);
            ExpPanelOrgUnits.Style.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelOrgUnits.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelOrgUnits.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelOrgUnits.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            ExpPanelOrgUnits.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            ExpPanelOrgUnits.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            ExpPanelOrgUnits.Style.GradientAngle = 90;
            ExpPanelOrgUnits.TabIndex = 2;
            ExpPanelOrgUnits.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelOrgUnits.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelOrgUnits.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelOrgUnits.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            ExpPanelOrgUnits.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            ExpPanelOrgUnits.TitleStyle.GradientAngle = 90;
            ExpPanelOrgUnits.TitleText = "Jednostki organizacyjne";
            // 
            // MOTree
            // 
            MOTree.Dock = System.Windows.Forms.DockStyle.Fill;
            MOTree.Location = new System.Drawing.Point(0, 26);
            MOTree.Name = "MOTree";
            MOTree.Size = new System.Drawing.Size(258, 224);
            MOTree.TabIndex = 1;
            // 
            // ExpPanelGroups
            // 
            ExpPanelGroups.CanvasColor = System.Drawing.SystemColors.Control;
            ExpPanelGroups.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ExpPanelGroups.Controls.Add(ListViewGroup);
            ExpPanelGroups.Dock = System.Windows.Forms.DockStyle.Top;
            ExpPanelGroups.Location = new System.Drawing.Point(0, 0);
            ExpPanelGroups.Name = "ExpPanelGroups";
            ExpPanelGroups.Size = new System.Drawing.Size(258, 250);
            ExpPanelGroups.Style.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelGroups.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelGroups.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelGroups.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            ExpPanelGroups.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            ExpPanelGroups.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            ExpPanelGroups.Style.GradientAngle = 90;
            ExpPanelGroups.TabIndex = 62;
            ExpPanelGroups.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            ExpPanelGroups.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            ExpPanelGroups.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            ExpPanelGroups.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            ExpPanelGroups.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            ExpPanelGroups.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            ExpPanelGroups.TitleStyle.GradientAngle = 90;
            ExpPanelGroups.TitleText = "Grupy pojazdów";
            // 
            // ListViewGroup
            // 
            ListViewGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            ListViewGroup.FullRowSelect = true;
            ListViewGroup.GridLines = XPTable.Models.GridLines.Both;
            ListViewGroup.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
            ListViewGroup.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            ListViewGroup.HideSelection = true;
            ListViewGroup.Location = new System.Drawing.Point(0, 26);
            ListViewGroup.Name = "ListViewGroup";
            ListViewGroup.NoItemsText = "";
            ListViewGroup.Size = new System.Drawing.Size(258, 224);
            ListViewGroup.TabIndex = 1;
            ListViewGroup.Text = "groupListView1";
            ListViewGroup.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            ListViewGroup.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            ListViewGroup.CellCheckChanged += new CellCheckBoxEventHandler(ListViewGroup_CellCheckChanged);
            // 
            // StatusMapProperties
            // 
            base.AutoHidePortion = 270D;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            base.ClientSize = new System.Drawing.Size(262, 494);
            base.CloseButton = false;
            base.CloseButtonVisible = false;
            base.Controls.Add(panelEx1);
            base.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            base.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            base.Name = "StatusMapProperties";
            base.ShowInTaskbar = false;
            Text = "StatusMapProperties";
            panelEx1.ResumeLayout(false);
            BackPanel.ResumeLayout(false);
            ExpPanelAreas.ResumeLayout(false);
            MenuStrip.ResumeLayout(false);
            ExpPanelOrgUnits.ResumeLayout(false);
            ExpPanelGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(ListViewGroup)).EndInit();
            ResumeLayout(false);

        }
        #endregion


        #region EventHandlers
       
        /// <summary>
        /// Fires once per checkbox cell change. e.Row indexes TableModel.Rows directly.
        /// </summary>
        private void ListViewGroup_CellCheckChanged(object sender, CellCheckBoxEventArgs e)
        {
            if (mInitializeMode)
                return;

            // Each row's Tag holds the StGroup it shows. The map is only flagged for refresh here,
            // not redrawn.
            SGP.CheckGroup(ListViewGroup.TableModel.Rows[e.Row].Tag as StGroup, e.Cell.Checked, EStatusForms.MapStatus);
            StatusMap.WindowNeedRefresh = true;
        }

        /// <summary>
        /// ChangeColor's bool result decides whether anything is redrawn. Here the first argument
        /// is false, where the check handlers pass true.
        /// </summary>
        private void MIChColor_Click(object sender, EventArgs e)
        {
            if (AreasTreeView.ChangeColor())
            {
                // The areas view is redrawn only when ChangeColor reports a change.
                AreasTreeView.RefreshAreasView(false, ChBAreasFrames.Checked);
            }
        }

        /// <summary>
        /// Same flow as MIChColor_Click, using DeleteColor.
        /// </summary>
        private void MIDelColor_Click(object sender, EventArgs e)
        {
            if (AreasTreeView.DeleteColor())
            {
                AreasTreeView.RefreshAreasView(false, ChBAreasFrames.Checked);
            }
        }

        /// <summary>
        /// Trace for a tag node with two areas and mode Idle. The child loop runs first, and the
        /// first child's nested AfterCheck sets Checking. The second child and the tag itself then
        /// see Checking and change nothing. NodeMouseClick then redraws once.
        /// </summary>
        private void AreasTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a tag node pushes its state to its direct children. Each assignment raises
            // AfterCheck again for that child.
            if (e.Node.Tag is AreaTagsObj)
            {
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                }
            }

            // In Mass mode the counter counts down once per AfterCheck. The map is redrawn once,
            // at zero, rather than once per node.
            if (mTreeMode == CheckTreeMode.Mass)
            {
                // Trace after a double-click on a tag with 3 areas, counter 4. The nested child
                // AfterChecks count 3, 2, 1, and the tag's own pass reaches 0 and redraws.
                mCheckCounter--;
                if (mCheckCounter == 0)
                {
                    AreasTreeView.RefreshAreasView(true, ChBAreasFrames.Checked);
                    mTreeMode = CheckTreeMode.Idle;
                }
            }

            else if (mTreeMode == CheckTreeMode.Idle)
            {
                // The map is not redrawn here. The direction is kept until the node click that
                // caused the check arrives.
                mTreeMode = (e.Node.Checked) ? CheckTreeMode.Checking : CheckTreeMode.Unchecking;
            }
        }

        /// <summary>
        /// In Idle or Mass mode the click does nothing, so a plain selection click never redraws.
        /// </summary>
        private void AreasTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (mTreeMode == CheckTreeMode.Checking)
            {
                AreasTreeView.RefreshAreasView(true, ChBAreasFrames.Checked);
                mTreeMode = CheckTreeMode.Idle;
            }

            else if (mTreeMode == CheckTreeMode.Unchecking)
            {
                // Only area nodes carry a BaseArea. Tag nodes skip UncheckArea but still trigger
                // the redraw.
                BaseArea baseArea = e.Node.Tag as BaseArea;
                // UncheckArea runs before the redraw so the view no longer includes the area.
                if (baseArea != null)
                    AreasTreeView.UncheckArea(baseArea);
                AreasTreeView.RefreshAreasView(true, ChBAreasFrames.Checked);
                mTreeMode = CheckTreeMode.Idle;
            }
        }

        /// <summary>
        /// The count is read before any resulting AfterCheck arrives and covers direct children
        /// only.
        /// </summary>
        private void AreasTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // One AfterCheck is expected for the node itself and one for each direct child. For
            // example, a tag node with 3 areas sets 4, and the redraw happens when the fourth
            // arrives.
            mCheckCounter = e.Node.Nodes.Count + 1;
            mTreeMode = CheckTreeMode.Mass;
        }

        /// <summary>
        /// Unlike the group and vehicle handlers, this redraws the map at once instead of setting
        /// StatusMap.WindowNeedRefresh.
        /// </summary>
        private void ChBAreasFrames_CheckedChanged(object sender, EventArgs e)
        {
            // Depends on MapControl, which the constructor sets from its argument.
            AreasTreeView.MapControl.LayersLst.SetAreasFrames(ChBAreasFrames.Checked);
            AreasTreeView.MapControl.MapRefresh();
        }

        #endregion

        /// <summary>
        /// Single-vehicle counterpart of ListViewGroup_CellCheckChanged, keyed by the vehicle's Id
        /// instead of a StGroup.
        /// </summary>
        private void VehicleCheckChanged(object sender, VehicleTreeObjectCheckedEventArgs e)
        {
            // The vehicle's Id is recorded for the map status, and the map is flagged for refresh.
            SGP.CheckMO(e.Vehicle.Id,e.Checked, EStatusForms.MapStatus);
            StatusMap.WindowNeedRefresh = true;
        }
    }
}
