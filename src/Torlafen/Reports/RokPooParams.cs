/*
 * Provides the parameter panel for a report. It collects a date range, a report type (vehicles or
 * workers), the ticked vehicles or workers, the ticked areas and two visited flags into a
 * RokPooParamsObj. InitContent prepares the trees and default dates. Reading Parameters runs
 * CheckData, which fills and validates mReportParams and hands back that object or null. Setting
 * Parameters stores an object and pushes it back into the controls through SetContent. The area
 * tree handlers share mTreeMode and mCheckCounter to decide when a user untick must also run
 * UncheckArea, and the search box filters that tree while keeping its ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp.TreeControls;
using Torlafen.MapControl;

namespace Torlafen.Reports
{
    public class RokPooParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Localize runs after InitializeComponent because it writes the text of a group item that
        /// only exists once the designer code has built it.
        /// </summary>
        public RokPooParams()
        {
            InitializeComponent();
            // Localizer
            Localize();
            // Double buffering is the standard WinForms way to cut flicker when the panel
            // repaints, as it does after group visibility changes.
            this.DoubleBuffered = true;    
        }

        public void Localize()
        {
            // Without a localizer the text from the designer stays.
            if (LC.Localizer != null)
            {
                // Only the vehicles group title is localized here, so every other caption keeps
                // its designer text in all languages.
                explorerBarGroupItemCars.Text = LC.Localizer["TorlafenClient.Cars"];
            }
        }

        #region ReportParams Members

        /// <summary>
        /// Always returns true. InitColors runs first and overwrites the per-group title colours
        /// that the designer set, so those designer colours never reach the screen.
        /// </summary>
        public override bool InitContent()
        {
            InitColors();
            Kernel.AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Vehicle);
            MOTree.Initialize();
            WorkersTree.Initialize();

            // The tree must be filled before CheckAll, so every area starts ticked.
            AreasTree1.RefreshTree();
            AreasTree1.CheckAll();
            // The button next to the search box shows a delete icon because clicking it clears the
            // search text.
            BFindArea.Image = Torlafen.ResData.Properties.Resources.Delete16;
            // The date range defaults to a full month, stored under the key "ROK_POO".
            SetDefaultDates("ROK_POO", Kernel.EReportDefDates.Month, EPeriods.FullMonth);
            return true;
        }

        /// <summary>
        /// Fills mReportParams from the controls and stops at the first failed rule, after showing
        /// its message. Dates and areas are already written by then, even if it returns false. The
        /// two visited flags are written only when every rule passes.
        /// </summary>
        private bool CheckData()
        {
            // mReportParams is null after the Parameters setter received null, so a fresh object
            // is created before any field is written.
            if (mReportParams == null)
                mReportParams = new RokPooParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // AreaList and TagsDict are both read from the same tree state, so they always
            // describe one selection.
            mReportParams.AreaList = AreasTree1.CheckedAreasList();
            mReportParams.TagsDict = AreasTree1.CheckedAreasAndTags();

            // If neither radio button is ticked, ReportType keeps its previous value.
            if (radioButtonCars.Checked)
                mReportParams.ReportType = RokPooReportType.Vehicles;
            if (radioButtonWorkers.Checked)
                mReportParams.ReportType = RokPooReportType.Workers;

            // Only the list for the chosen type is refreshed. The other list keeps whatever it
            // held before.
            if (mReportParams.ReportType == RokPooReportType.Vehicles)
            {
                // Setting the vehicle list also replaces the previous selection, so a run with
                // fewer ticks never keeps stale IDs.
                mReportParams.VehiclesList = MOTree.GetCheckedObjectsIDs().ToList();
                if (mReportParams.VehiclesList.Count < 1)
                {
                    Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                    return false;
                }
            }
            if (mReportParams.ReportType == RokPooReportType.Workers)
            {
                mReportParams.WorkersList = WorkersTree.GetCheckedObjectsIDs().ToList();
                if (mReportParams.WorkersList.Count < 1)
                {
                    Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedWorker"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                    return false;
                }
            }

            // The area check comes after the vehicle or worker check. If nothing is ticked
            // anywhere, the user sees only the vehicles or workers message, and the area message
            // appears on the next attempt.
            if (mReportParams.AreaList.Count < 1)
            {
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["UserReports.BItemAreaTitle"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                return false;
            }
            // At least one of visited or not visited must be ticked, or the report has nothing to
            // show.
            if (!CHBShowNotVisited.Checked && !CHBShowVisited.Checked)
            {
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["StdReports.NotCheckedVisitedorNotVisited"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                return false;
            }

            // The visited checkboxes sit on panelEx1, which the designer hides. Unless SetContent
            // changed them, they keep their designer defaults: visited ticked and not visited
            // unticked.
            mReportParams.ShowVisited = CHBShowVisited.Checked;
            mReportParams.ShowNotVisited = CHBShowNotVisited.Checked;
            return true;
        }

        public override void SetContent(Kernel.IReportParameters par)
        {
            // Null is ignored before the base class sees it, so the controls keep their current
            // state.
            if (par == null) return;
            base.SetContent(par);
            // SetContent expects a RokPooParamsObj. Any other type gives null here, and the next
            // line throws a NullReferenceException.
            RokPooParamsObj par1 = (par as RokPooParamsObj);
            // Setting Checked raises CheckedChanged, so this also switches which tree group is
            // visible. A ReportType that is neither value leaves both buttons unticked.
            radioButtonCars.Checked = par1.ReportType == RokPooReportType.Vehicles;
            radioButtonWorkers.Checked = par1.ReportType == RokPooReportType.Workers;
            // Both trees receive their saved lists whatever the type, so switching the radio
            // button later shows the earlier selection in the other tree.
            MOTree.CheckObjects(par1.VehiclesList);
            WorkersTree.CheckObjects(par1.WorkersList);
            AreasTree1.CheckAreas(par1.AreaList);
            CHBShowVisited.Checked = par1.ShowVisited;
            CHBShowNotVisited.Checked = par1.ShowNotVisited;
        }

        /// <summary>
        /// Browsable(false) keeps the property out of the designer's property grid, which would
        /// otherwise read it and trigger validation.
        /// </summary>
        [Browsable(false)]
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get
            {
                // Each read runs the full validation and may show a message box. It returns null
                // when the choices fail and always returns null in design mode.
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    else
                        return null;
                }
                return null;
            }
            set
            {
                // The cast throws for any other parameter type. A null value is stored as is, and
                // CheckData creates a new object on the next read.
                mReportParams = (RokPooParamsObj)value;
                // A null value reaches SetContent, which returns at once, so the controls keep
                // their current state.
                SetContent( value);
            }
        }
        #endregion

        #region PrivateContent
            /// <summary>
            /// Raises OnShowHideColumnsBTChanged only when a handler is attached, because invoking
            /// a null delegate throws.
            /// </summary>
            private void ShowHideColumns(bool show)
            {
                if (OnShowHideColumnsBTChanged != null)
                    OnShowHideColumnsBTChanged(show);
            }        

            /// <summary>
            /// ThemeAware is turned off so the theme cannot replace the colours set here.
            /// </summary>
            private void InitColors()
            {
                //// Zawsze niebieski wyglad
                explorerBar1.ThemeAware = false;
                //// Przypisany kolor na takicj samych zasadach jak w innych raportach
                explorerBar1.BackStyle.BackColor = BackPanelDt.Style.BackColor1.Color;
                // Both gradient ends come from BackPanelDt, so the group bar matches the date
                // panel above it.
                explorerBar1.BackStyle.BackColor2 = BackPanelDt.Style.BackColor2.Color;

                // The same title colours go to every group. The workers group is blue in the
                // designer and the others green, but after this loop they all look alike.
                foreach (DevComponents.DotNetBar.ExplorerBarGroupItem p in explorerBar1.Groups)
                {
                    p.TitleStyle.TextColor = System.Drawing.Color.Black;
                    p.TitleHotStyle.TextColor = System.Drawing.Color.Brown;

                    p.TitleStyle.BackColor = System.Drawing.SystemColors.ActiveBorder;
                    p.TitleStyle.BackColor2 = System.Drawing.SystemColors.ActiveBorder;
                    p.TitleHotStyle.BackColor = System.Drawing.SystemColors.ActiveCaption;
                    p.TitleHotStyle.BackColor2 = System.Drawing.SystemColors.ActiveCaption;

                    // The expand button colours follow the title colours set just above.
                    p.ExpandBackColor = p.TitleStyle.BackColor2;
                    p.ExpandHotBackColor = p.TitleStyle.BackColor;
                    p.ExpandHotForeColor = p.TitleStyle.TextColor;
                }
            }
        #endregion

        #region TreeControlsEvents

        /// <summary>
        /// Context menu item on the area tree. It ticks every area without touching mTreeMode.
        /// </summary>
        private void MItemCheck_Click(object sender, EventArgs e)
        {
            AreasTree1.CheckAll();
        }

        private void MItemUncheck_Click(object sender, EventArgs e)
        {
            AreasTree1.UncheckAll();
        }

        /// <summary>
        /// Reads the mode left by AfterCheck for the node just clicked and clears it back to None,
        /// so each mouse click consumes at most one pending action.
        /// </summary>
        private void AreasTree1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A tick needs nothing more, so NoMethod just drops back to None.
            if (mTreeMode == CheckTreeMode.NoMethod)
                mTreeMode = CheckTreeMode.None;

            // After an untick the node's area also goes through UncheckArea. Nodes whose tag is
            // not a BaseArea are skipped, but the mode is still reset.
            if (mTreeMode == CheckTreeMode.Uncheck)
            {
                BaseArea area = e.Node.Tag as BaseArea;
                if (area != null)
                    AreasTree1.UncheckArea(area);
                mTreeMode = CheckTreeMode.None;
            }
        }

        /// <summary>
        /// For example, a group node with 2 children sets the counter to 3. Each following
        /// user-driven AfterCheck counts down, and at zero MultiCheck ends.
        /// </summary>
        private void AreasTree1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //// Jezeli to grupa to rozprujemy to jako multiCheck
            mCheckCounter = e.Node.Nodes.Count + 1;
            mTreeMode = CheckTreeMode.MultiCheck;
        }

        /// <summary>
        /// Changes made from code arrive with TreeViewAction.Unknown, including the child ticks set
        /// just below, so they return here and never touch the mode or the counter.
        /// </summary>
        private void AreasTree1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            //// Mozna ponownie zaznaczyc na przyklad grupe ale juz nic nie odkhaczamy
            if (e.Action == TreeViewAction.Unknown)
                return;               

            // A tag-group node passes its new state to its direct children only.
            if (e.Node.Tag is Torlafen.Kernel.AreaTagsObj)
            {
                List<int> l = new List<int>();
                // Setting Checked from code raises AfterCheck again with TreeViewAction.Unknown,
                // which returns at the top. Grandchildren are therefore not reached.
                foreach (TreeNode n in e.Node.Nodes)
                    n.Checked = e.Node.Checked;
            }

            // A double-click set the counter to the child count plus one, e.g. 3 children give 4.
            // Each user check counts down, and at zero the mode falls back to None without taking
            // the usual step below.
            if (mTreeMode == CheckTreeMode.MultiCheck)
            {
                mCheckCounter--;
                if (mCheckCounter == 0)
                {
                    mTreeMode = CheckTreeMode.None;
                    return;
                }
            }

            //// Rodzaj akcji
            if (mTreeMode == CheckTreeMode.None)
                mTreeMode = e.Node.Checked ? CheckTreeMode.NoMethod : CheckTreeMode.Uncheck;
        }

        #endregion

        #region OtherControlsEvents

        /// <summary>
        /// Handles the vehicles and areas groups. The report type group uses
        /// explorerBarGroupItem1_Click, which does the same, and the workers group has no click
        /// handler.
        /// </summary>
        private void OnExplorerBarGroupItemClick(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ExplorerBarGroupItem group = sender as DevComponents.DotNetBar.ExplorerBarGroupItem;
            // This works like an accordion. Collapsing a group changes nothing, while expanding
            // one collapses all the others, matched by name.
            if (group == null || !group.Expanded)
                return;
            foreach (DevComponents.DotNetBar.ExplorerBarGroupItem item in explorerBar1.Groups)
                item.Expanded = item.Name.Equals(group.Name);
        }

        /// <summary>
        /// The search text is lowercased before Filter is called, so the match does not depend on
        /// the case typed.
        /// </summary>
        private void TBFindArea_TextChanged(object sender, EventArgs e)
        {
            // Filter and RefreshTree both rebuild the nodes, so the ticked IDs are saved first and
            // ticked again afterwards. Without this, every search would lose the selection.
            if (TBFindArea.Text.Length > 0)
            {
                AreasTree1.FindMode = true;
                List<int> ls2 = AreasTree1.CheckedAreasList();
                AreasTree1.Filter(TBFindArea.Text.ToLower());
                AreasTree1.CheckAreas(ls2.ToArray());
            }
            else
            {
                AreasTree1.FindMode = false;
                List<int> ls1 = AreasTree1.CheckedAreasList();
                AreasTree1.RefreshTree();
                AreasTree1.CheckAreas(ls1.ToArray());
            }
        }

        /// <summary>
        /// Resetting the text, rather than calling RefreshTree here, keeps the restore-ticks logic
        /// in one place.
        /// </summary>
        private void BFindArea_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which brings back the full tree.
            TBFindArea.Text = "";
        }

        /// <summary>
        /// Wired to the report type group. It expands only the clicked group, matched by name, and
        /// collapses the rest, and it does nothing when the clicked group ends up collapsed.
        /// </summary>
        private void explorerBarGroupItem1_Click(object sender, EventArgs e)
        {

            DevComponents.DotNetBar.ExplorerBarGroupItem gr = sender as DevComponents.DotNetBar.ExplorerBarGroupItem;
            if (gr == null) return;

            if (!gr.Expanded) return;
            foreach (DevComponents.DotNetBar.ExplorerBarGroupItem item in explorerBar1.Groups)
                if (item.Name.Equals(gr.Name))
                    item.Expanded = true;
                else
                    item.Expanded = false;
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and it runs for the one being unticked as
            // well. Reading the Cars state gives the same result both times, so exactly one of the
            // two tree groups is visible.
            bool val = radioButtonCars.Checked;

            explorerBarGroupItemCars.Visible = val;
            explorerBarGroupItemWorkers.Visible = !val;
            // The bar is refreshed so it lays out and repaints with the changed group visibility.
            explorerBar1.Refresh();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created context menu and area tree, so disposing it
            // releases them with the panel.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
            this.MOTree = new FilteredVehiclesTreeView();
            this.WorkersTree = new FilteredWorkersTreeView();
            this.panelReportType = new System.Windows.Forms.Panel();
            this.radioButtonWorkers = new System.Windows.Forms.RadioButton();
            this.radioButtonCars = new System.Windows.Forms.RadioButton();
            this.panelEx5 = new DevComponents.DotNetBar.PanelEx();
            this.AreasTree1 = new Torlafen.MapControl.AreasTreeView(this.components);
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.CHBShowVisited = new System.Windows.Forms.CheckBox();
            this.CHBShowNotVisited = new System.Windows.Forms.CheckBox();
            this.TBFindArea = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFindArea = new DevComponents.DotNetBar.ButtonX();
            this.explorerBarGroupItemReportType = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItemReportType = new DevComponents.DotNetBar.ControlContainerItem();
            this.explorerBarGroupItemCars = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItemCars = new DevComponents.DotNetBar.ControlContainerItem();
            this.explorerBarGroupItemAreas = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItemAreas = new DevComponents.DotNetBar.ControlContainerItem();
            this.explorerBarGroupItemWorkers = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItemWorkers = new DevComponents.DotNetBar.ControlContainerItem();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
            this.explorerBar1.SuspendLayout();
            this.MOTree.SuspendLayout();
            this.panelEx5.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(330, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.explorerBar1);
            this.BackPanel.Size = new System.Drawing.Size(330, 635);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(330, 130);
            // 
            // explorerBar1
            // 
            this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.explorerBar1.AnimationEnabled = false;
            this.explorerBar1.AnimationTime = 1000;
            this.explorerBar1.BackColor = System.Drawing.SystemColors.Control;
            this.explorerBar1.BackStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground2;
            this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
            this.explorerBar1.BackStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground;
            this.explorerBar1.BackStyle.Class = "";
            this.explorerBar1.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBar1.Controls.Add(this.panelReportType);
            this.explorerBar1.Controls.Add(this.MOTree);
            this.explorerBar1.Controls.Add(this.panelEx5);
            this.explorerBar1.Controls.Add(this.WorkersTree);
            this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerBar1.GroupImages = null;
            this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.explorerBarGroupItemReportType,
            this.explorerBarGroupItemCars,
            this.explorerBarGroupItemWorkers,
            this.explorerBarGroupItemAreas});
            this.explorerBar1.GroupSpacing = 5;
            this.explorerBar1.Images = null;
            this.explorerBar1.Location = new System.Drawing.Point(0, 0);
            this.explorerBar1.Name = "explorerBar1";
            this.explorerBar1.Size = new System.Drawing.Size(330, 635);
            this.explorerBar1.StockStyle = DevComponents.DotNetBar.eExplorerBarStockStyle.Blue;
            this.explorerBar1.TabIndex = 2;
            this.explorerBar1.Text = "explorerBar1";
            // 
            // panelReportType
            // 
            this.panelReportType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelReportType.BackColor = System.Drawing.Color.Transparent;
            this.panelReportType.Controls.Add(this.radioButtonWorkers);
            this.panelReportType.Controls.Add(this.radioButtonCars);
            this.panelReportType.Location = new System.Drawing.Point(10, 29);
            this.panelReportType.Name = "panelReportType";
            this.panelReportType.Size = new System.Drawing.Size(350, 50);
            // 
            // radioButtonWorkers
            // 
            this.radioButtonWorkers.AutoSize = true;
            this.radioButtonWorkers.Location = new System.Drawing.Point(2, 24);
            this.radioButtonWorkers.Name = "radioButtonWorkers";
            this.radioButtonWorkers.Size = new System.Drawing.Size(95, 17);
            this.radioButtonWorkers.TabIndex = 7;
            this.radioButtonWorkers.Text = "Dla kierowców";
            this.radioButtonWorkers.UseVisualStyleBackColor = true;
            this.radioButtonWorkers.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButtonCars
            // 
            this.radioButtonCars.AutoSize = true;
            this.radioButtonCars.Checked = true;
            this.radioButtonCars.Location = new System.Drawing.Point(2, 3);
            this.radioButtonCars.Name = "radioButtonCars";
            this.radioButtonCars.Size = new System.Drawing.Size(89, 17);
            this.radioButtonCars.TabIndex = 6;
            this.radioButtonCars.TabStop = true;
            this.radioButtonCars.Text = "Dla pojazdów";
            this.radioButtonCars.UseVisualStyleBackColor = true;
            this.radioButtonCars.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // MOTree
            // 
            this.MOTree.Location = new System.Drawing.Point(10, 29);
            this.MOTree.Margin = new System.Windows.Forms.Padding(4);
            this.MOTree.Name = "MOTree";
            this.MOTree.Size = new System.Drawing.Size(310, 400);
            this.MOTree.TabIndex = 49;
            // 
            // WorkersTree
            // 
            this.WorkersTree.Location = new System.Drawing.Point(10, 113);
            this.WorkersTree.Margin = new System.Windows.Forms.Padding(4);
            this.WorkersTree.Name = "WorkersTree";
            this.WorkersTree.Size = new System.Drawing.Size(310, 400);
            // 
            // panelEx5
            // 
            this.panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx5.Controls.Add(this.AreasTree1);
            this.panelEx5.Controls.Add(this.panelEx1);
            this.panelEx5.Controls.Add(this.TBFindArea);
            this.panelEx5.Controls.Add(this.BFindArea);
            this.panelEx5.Location = new System.Drawing.Point(10, 57);
            this.panelEx5.Name = "panelEx5";
            this.panelEx5.Size = new System.Drawing.Size(310, 500);
            this.panelEx5.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx5.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx5.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx5.Style.GradientAngle = 90;
            this.panelEx5.TabIndex = 78;
            // 
            // AreasTree1
            // 
            this.AreasTree1.ContextMenuStrip = this.MenuStrip;
            this.AreasTree1.Dock = System.Windows.Forms.DockStyle.Top;
            this.AreasTree1.FindMode = false;
            this.AreasTree1.Location = new System.Drawing.Point(0, 34);
            this.AreasTree1.MapControl = null;
            this.AreasTree1.Name = "AreasTree1";
            this.AreasTree1.SelectedArea = null;
            this.AreasTree1.SelectedAreaId = 0;
            this.AreasTree1.SelectedTagId = 0;
            this.AreasTree1.Size = new System.Drawing.Size(310, 460);
            this.AreasTree1.TabIndex = 54;
            this.AreasTree1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.AreasTree1_AfterCheck);
            this.AreasTree1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AreasTree1_NodeMouseClick);
            this.AreasTree1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AreasTree1_NodeMouseDoubleClick);
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemCheck,
            this.MItemUncheck});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(172, 48);
            // 
            // MItemCheck
            // 
            this.MItemCheck.Name = "MItemCheck";
            this.MItemCheck.Size = new System.Drawing.Size(171, 22);
            this.MItemCheck.Text = "Zaznacz wszystkie";
            this.MItemCheck.Click += new System.EventHandler(this.MItemCheck_Click);
            // 
            // MItemUncheck
            // 
            this.MItemUncheck.Name = "MItemUncheck";
            this.MItemUncheck.Size = new System.Drawing.Size(171, 22);
            this.MItemUncheck.Text = "Odznacz wszystkie";
            this.MItemUncheck.Click += new System.EventHandler(this.MItemUncheck_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.CHBShowVisited);
            this.panelEx1.Controls.Add(this.CHBShowNotVisited);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(310, 34);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 65;
            this.panelEx1.Visible = false;
            // 
            // CHBShowVisited
            // 
            this.CHBShowVisited.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CHBShowVisited.AutoSize = true;
            this.CHBShowVisited.Checked = true;
            this.CHBShowVisited.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHBShowVisited.Location = new System.Drawing.Point(12, 9);
            this.CHBShowVisited.Name = "CHBShowVisited";
            this.CHBShowVisited.Size = new System.Drawing.Size(85, 17);
            this.CHBShowVisited.TabIndex = 55;
            this.CHBShowVisited.Text = "Odwiedzone";
            this.CHBShowVisited.UseVisualStyleBackColor = true;
            // 
            // CHBShowNotVisited
            // 
            this.CHBShowNotVisited.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CHBShowNotVisited.AutoSize = true;
            this.CHBShowNotVisited.Location = new System.Drawing.Point(112, 9);
            this.CHBShowNotVisited.Name = "CHBShowNotVisited";
            this.CHBShowNotVisited.Size = new System.Drawing.Size(99, 17);
            this.CHBShowNotVisited.TabIndex = 56;
            this.CHBShowNotVisited.Text = "Nieodwiedzone";
            this.CHBShowNotVisited.UseVisualStyleBackColor = true;
            // 
            // TBFindArea
            // 
            this.TBFindArea.Border.Class = "TextBoxBorder";
            this.TBFindArea.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFindArea.Location = new System.Drawing.Point(12, 476);
            this.TBFindArea.Name = "TBFindArea";
            this.TBFindArea.Size = new System.Drawing.Size(158, 20);
            this.TBFindArea.TabIndex = 64;
            this.TBFindArea.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFindArea.WatermarkText = "Szukaj obszaru";
            this.TBFindArea.TextChanged += new System.EventHandler(this.TBFindArea_TextChanged);
            // 
            // BFindArea
            // 
            this.BFindArea.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BFindArea.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BFindArea.FocusCuesEnabled = false;
            this.BFindArea.Location = new System.Drawing.Point(179, 475);
            this.BFindArea.Name = "BFindArea";
            this.BFindArea.Size = new System.Drawing.Size(22, 22);
            this.BFindArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFindArea.TabIndex = 63;
            this.BFindArea.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFindArea.Click += new System.EventHandler(this.BFindArea_Click);
            // 
            // explorerBarGroupItemReportType
            // 
            this.explorerBarGroupItemReportType.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.explorerBarGroupItemReportType.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemReportType.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItemReportType.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItemReportType.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemReportType.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItemReportType.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemReportType.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItemReportType.BackStyle.Class = "";
            this.explorerBarGroupItemReportType.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemReportType.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItemReportType.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
            this.explorerBarGroupItemReportType.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
            this.explorerBarGroupItemReportType.ExpandForeColor = System.Drawing.Color.White;
            this.explorerBarGroupItemReportType.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
            this.explorerBarGroupItemReportType.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
            this.explorerBarGroupItemReportType.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
            this.explorerBarGroupItemReportType.Name = "explorerBarGroupItemReportType";
            this.explorerBarGroupItemReportType.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItemReportType});
            this.explorerBarGroupItemReportType.Text = "Rodzaj raportu";
            this.explorerBarGroupItemReportType.Expanded = true;
            this.explorerBarGroupItemReportType.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemReportType.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemReportType.TitleHotStyle.Class = "";
            this.explorerBarGroupItemReportType.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItemReportType.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemReportType.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemReportType.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemReportType.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.explorerBarGroupItemReportType.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemReportType.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemReportType.TitleStyle.Class = "";
            this.explorerBarGroupItemReportType.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItemReportType.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemReportType.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemReportType.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemReportType.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItemReportType.XPSpecialGroup = true;
            this.explorerBarGroupItemReportType.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
            // 
            // controlContainerItemReportType
            // 
            this.controlContainerItemReportType.AllowItemResize = true;
            this.controlContainerItemReportType.Control = this.panelReportType;
            this.controlContainerItemReportType.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItemReportType.Name = "controlContainerItemReportType";
            // 
            // explorerBarGroupItemCars
            // 
            this.explorerBarGroupItemCars.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.explorerBarGroupItemCars.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemCars.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItemCars.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItemCars.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemCars.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItemCars.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemCars.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItemCars.BackStyle.Class = "";
            this.explorerBarGroupItemCars.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemCars.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItemCars.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
            this.explorerBarGroupItemCars.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
            this.explorerBarGroupItemCars.Expanded = true;
            this.explorerBarGroupItemCars.ExpandForeColor = System.Drawing.Color.White;
            this.explorerBarGroupItemCars.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
            this.explorerBarGroupItemCars.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
            this.explorerBarGroupItemCars.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
            this.explorerBarGroupItemCars.Name = "explorerBarGroupItemCars";
            this.explorerBarGroupItemCars.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItemCars});
            this.explorerBarGroupItemCars.Text = "Pojazdy";
            this.explorerBarGroupItemCars.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemCars.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemCars.TitleHotStyle.Class = "";
            this.explorerBarGroupItemCars.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItemCars.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemCars.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemCars.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemCars.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.explorerBarGroupItemCars.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemCars.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemCars.TitleStyle.Class = "";
            this.explorerBarGroupItemCars.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItemCars.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemCars.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemCars.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemCars.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItemCars.XPSpecialGroup = true;
            this.explorerBarGroupItemCars.Click += new System.EventHandler(this.OnExplorerBarGroupItemClick);
            // 
            // controlContainerItemCars
            // 
            this.controlContainerItemCars.AllowItemResize = true;
            this.controlContainerItemCars.Control = this.MOTree;
            this.controlContainerItemCars.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItemCars.Name = "controlContainerItemCars";
            this.controlContainerItemCars.Stretch = true;
            // 
            // explorerBarGroupItemAreas
            // 
            this.explorerBarGroupItemAreas.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.explorerBarGroupItemAreas.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemAreas.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItemAreas.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItemAreas.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemAreas.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItemAreas.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemAreas.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItemAreas.BackStyle.Class = "";
            this.explorerBarGroupItemAreas.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemAreas.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItemAreas.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
            this.explorerBarGroupItemAreas.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
            this.explorerBarGroupItemAreas.ExpandForeColor = System.Drawing.Color.White;
            this.explorerBarGroupItemAreas.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
            this.explorerBarGroupItemAreas.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
            this.explorerBarGroupItemAreas.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
            this.explorerBarGroupItemAreas.Name = "explorerBarGroupItemAreas";
            this.explorerBarGroupItemAreas.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItemAreas});
            this.explorerBarGroupItemAreas.Text = "Obszary";
            this.explorerBarGroupItemAreas.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemAreas.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemAreas.TitleHotStyle.Class = "";
            this.explorerBarGroupItemAreas.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItemAreas.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemAreas.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemAreas.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemAreas.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.explorerBarGroupItemAreas.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
            this.explorerBarGroupItemAreas.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.explorerBarGroupItemAreas.TitleStyle.Class = "";
            this.explorerBarGroupItemAreas.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItemAreas.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemAreas.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemAreas.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemAreas.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItemAreas.XPSpecialGroup = true;
            this.explorerBarGroupItemAreas.Click += new System.EventHandler(this.OnExplorerBarGroupItemClick);
            // 
            // controlContainerItemAreas
            // 
            this.controlContainerItemAreas.AllowItemResize = true;
            this.controlContainerItemAreas.Control = this.panelEx5;
            this.controlContainerItemAreas.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItemAreas.Name = "controlContainerItemAreas";
            // 
            // explorerBarGroupItemWorkers
            // 
            this.explorerBarGroupItemWorkers.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.explorerBarGroupItemWorkers.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemWorkers.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItemWorkers.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItemWorkers.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemWorkers.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItemWorkers.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItemWorkers.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItemWorkers.BackStyle.Class = "";
            this.explorerBarGroupItemWorkers.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemWorkers.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItemWorkers.Name = "explorerBarGroupItemWorkers";
            this.explorerBarGroupItemWorkers.StockStyle = DevComponents.DotNetBar.eExplorerBarStockStyle.Blue;
            this.explorerBarGroupItemWorkers.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItemWorkers});
            this.explorerBarGroupItemWorkers.Text = "Pracownicy";
            this.explorerBarGroupItemWorkers.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(181)))));
            this.explorerBarGroupItemWorkers.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(93)))), ((int)(((byte)(206)))));
            this.explorerBarGroupItemWorkers.TitleHotStyle.Class = "";
            this.explorerBarGroupItemWorkers.Expanded = true;
            this.explorerBarGroupItemWorkers.Visible = false;
            this.explorerBarGroupItemWorkers.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItemWorkers.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemWorkers.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemWorkers.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemWorkers.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
            this.explorerBarGroupItemWorkers.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(181)))));
            this.explorerBarGroupItemWorkers.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(93)))), ((int)(((byte)(206)))));
            this.explorerBarGroupItemWorkers.TitleStyle.Class = "";
            this.explorerBarGroupItemWorkers.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItemWorkers.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItemWorkers.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemWorkers.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItemWorkers.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItemWorkers.XPSpecialGroup = true;
            // 
            // controlContainerItemWorkers
            // 
            this.controlContainerItemWorkers.AllowItemResize = true;
            this.controlContainerItemWorkers.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItemWorkers.Name = "controlContainerItemWorkers";
            this.controlContainerItemWorkers.Control = this.WorkersTree;
            this.controlContainerItemWorkers.Stretch = true;
            // 
            // RokPooParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 765);
            this.Name = "RokPooParams";
            this.Text = "RokPooParams";
            this.Controls.SetChildIndex(this.BackPanelDt, 0);
            this.Controls.SetChildIndex(this.BackPanel, 0);
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
            this.explorerBar1.ResumeLayout(false);
            this.MOTree.ResumeLayout(false);
            this.panelEx5.ResumeLayout(false);
            this.MenuStrip.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ExplorerBar explorerBar1;
        /// <summary>
        /// Vehicle tree shown in the vehicles group. Its ticked IDs become VehiclesList.
        /// </summary>
        private FilteredVehiclesTreeView MOTree;
        /// <summary>
        /// Worker tree shown in the workers group, which the designer hides until the workers radio
        /// button is ticked.
        /// </summary>
        private FilteredWorkersTreeView WorkersTree;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemCars;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItemCars;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemWorkers;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItemWorkers;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemAreas;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItemAreas;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemReportType;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItemReportType;
        private System.Windows.Forms.Panel panelReportType;
        private System.Windows.Forms.RadioButton radioButtonWorkers;
        private System.Windows.Forms.RadioButton radioButtonCars;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        /// <summary>
        /// Area tree whose ticks feed AreaList and TagsDict. Its check and click events drive
        /// mTreeMode.
        /// </summary>
        private Torlafen.MapControl.AreasTreeView AreasTree1;
        /// <summary>
        /// Hidden in the designer, so the user never sees the visited checkboxes it holds.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.CheckBox CHBShowVisited;
        private System.Windows.Forms.CheckBox CHBShowNotVisited;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFindArea;
        private DevComponents.DotNetBar.ButtonX BFindArea;
        private System.Windows.Forms.ContextMenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem MItemCheck;
        private System.Windows.Forms.ToolStripMenuItem MItemUncheck;
        #endregion

        /// <summary>
        /// Raised only through ShowHideColumns, and only when a subscriber exists.
        /// </summary>
        public event ColBetweenTanksDelegate OnShowHideColumnsBTChanged;

        /// <summary>
        /// The Parameters getter returns this same instance after every successful check, so
        /// callers holding an earlier result see later changes to it.
        /// </summary>
        private RokPooParamsObj mReportParams = new RokPooParamsObj();
        //// Variables for TreeClass
        private CheckTreeMode mTreeMode = CheckTreeMode.None;
        /// <summary>
        /// -1 means no double-click count is running. The counter is only set when a double-click
        /// starts MultiCheck.
        /// </summary>
        private int mCheckCounter = -1;
    }
}
