/*
 * Builds the parameter panel for a cost report, where the user picks vehicles in a tree, expense
 * types in a tag list and a date range. InitContent fills the controls and sets defaults. Each
 * read of Parameters runs CheckData, which copies the current selection into the shared
 * mReportParams object and either returns it or rejects it with a warning. Setting Parameters
 * stores the object and restores the tree and list checks from it. The three collapsible groups
 * behave as an accordion, and text typed in the filter box is passed on through the
 * OnFilterChanged event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using static Torlafen.Kernel.AGS;
using System.Drawing;
using System.Linq;
using DevComponents.DotNetBar;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Handlers receive the panel as source and the filter text after trimming.
    /// </summary>
    public delegate void FilterChangedDelegate(object source, string filter);

    public class CostPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private FilteredVehiclesTreeView MOTree;
        private TagListView TagListView;
        private ExplorerBar explorerBar1;
        private ExplorerBarGroupItem explorerBarGroupItem3;
        private ExplorerBarGroupItem explorerBarGroupItem2;
        private ExplorerBarGroupItem explorerBarGroupItem1;
        private PanelEx panelEx1;
        private ControlContainerItem controlContainerItem1;
        private PanelEx panelEx3;
        private ControlContainerItem controlContainerItem3;
        private ControlContainerItem controlContainerItem4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Raised on each edit of the filter box, and only when at least one handler is attached.
        /// </summary>
        public event FilterChangedDelegate OnFilterChanged;

        /// <summary>
        /// The Parameters getter returns this same instance instead of a new one, so an object a
        /// caller got earlier is overwritten by the next successful or failed CheckData.
        /// </summary>
        private CostPoParamsObj mReportParams = new CostPoParamsObj();

        #region Constructors...
        public CostPoParams()
        {
            InitializeComponent();
            Localize();

            DoubleBuffered = true;
        }

        #endregion

        #region Methods...
        private void FillLViewVehicle(int unit)
        {
        }

        public void Localize()
        {
            var localizer = LC.Localizer;
        }

        /// <summary>
        /// Always returns true. Every expense type starts checked, so a fresh panel passes the
        /// expense-type check in CheckData until the user clears them all. InitColors runs here
        /// instead of in the constructor, so the designer colors show until InitContent is called.
        /// </summary>
        public override bool InitContent()
        {
            InitColors();
            CacheMgr.RefreshCache(DataTypes.CardFiles.RAPORTSCALCUS);
            MOTree.Initialize();
            TagListView.FillExpenseTypes();
            TagListView.CheckAll(true);
            SetDefaultDates("COST_PO", EReportDefDates.Tomorow, EPeriods.FullDay);
            return true;
        }
        /// <summary>
        /// Reads the date range, the checked vehicles and the checked expense types. Returns false
        /// and shows a warning when no vehicle or no expense type is checked.
        /// </summary>
        private bool CheckData()
        {
            if (null == mReportParams)
                mReportParams = new CostPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            // The stop day's time is dropped, so any stop time becomes 23:59:59 local on that day,
            // then converted to UTC. For example, 14:30 on the stop day becomes 23:59:59 of that
            // day. The new DateTime has unspecified kind, so ToUniversalTime treats it as local.
            mReportParams.DateStop = new DateTime(DtRange.StopDateTime.Year, DtRange.StopDateTime.Month, DtRange.StopDateTime.Day)
                .AddDays(1).AddSeconds(-1).ToUniversalTime();

            // The dates and vehicle list are written into mReportParams before validation, so they
            // stay changed even when this method returns false.
            mReportParams.MOList = MOTree.GetCheckedObjectsIDs().ToList();

            // The vehicles are checked first, so when both lists are empty only the vehicle
            // warning appears.
            if (mReportParams.MOList.Count < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            if (TagListView.CheckedCount < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Analisys.NotSelectedExpenseType"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Expense types are stored only after both checks pass.
            mReportParams.ExpenseTypesList = TagListView.CheckedItemsLst();

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;

            base.SetContent(par);

            CostPoParamsObj repPar = par as CostPoParamsObj;

            // Only a CostPoParamsObj restores the vehicle tree and the expense types. The base
            // always gets any non-null value.
            if (repPar == null)
                return;

            //wypełnij pozycje drzewa
            MOTree.CheckObjects(repPar.MOList);
            // When the list is null, the tag list keeps whatever checks it already had.
            if (repPar.ExpenseTypesList != null)
                TagListView.CheckItems(repPar.ExpenseTypesList.ToArray());
        }
        #endregion

        #region ReportParams Members

        /// <summary>
        /// Hidden from the property grid, so the designer never lists this property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer this returns null, so no validation or message box runs.
                if (DesignMode)
                    return null;

                // Every read re-validates and may show a warning. Null means the selection was
                // rejected.
                if (CheckData())
                    return mReportParams;
                else
                    return null;
            }
            set
            {
                // A value that is not a CostPoParamsObj throws here. Null is stored, and CheckData
                // later replaces it with a new object.
                mReportParams = (CostPoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion
        /// <summary>
        /// All three groups share this handler. Expanding one collapses the rest, and collapsing
        /// changes nothing else.
        /// </summary>
        private void explorerBarGroupItem1_Click(object sender, EventArgs e)
        {
            // Any sender that is not a group item is ignored.
            ExplorerBarGroupItem ri = sender as ExplorerBarGroupItem;
            if(ri == null)
                return;

            // This branch handles a click that collapsed the group, so the other groups stay as
            // they are.
            if(!ri.Expanded)
                return;

            foreach(ExplorerBarGroupItem item in explorerBar1.Groups)
            {
                // Groups are matched by Name, so each group needs a distinct name for only one of
                // them to stay open.
                if(item.Name.Equals(ri.Name))
                    item.Expanded = true;
                else
                    item.Expanded = false;
            }
        }

        private void InitColors()
        {
            explorerBar1.ThemeAware = false;
            // The bar takes its gradient from the date panel, so both panels show the same
            // background.
            explorerBar1.BackStyle.BackColor = BackPanelDt.Style.BackColor1.Color;
            explorerBar1.BackStyle.BackColor2 = BackPanelDt.Style.BackColor2.Color;
            foreach(ExplorerBarGroupItem item in explorerBar1.Groups)
            {
                item.TitleStyle.TextColor = Color.Black;
                item.TitleHotStyle.TextColor = Color.Brown;
                item.TitleStyle.BackColor = SystemColors.ActiveBorder;
                item.TitleStyle.BackColor2 = SystemColors.ActiveBorder;
                item.TitleHotStyle.BackColor = SystemColors.ActiveCaption;
                item.TitleHotStyle.BackColor2 = SystemColors.ActiveCaption;
                // These copy the title colors set just above, so they must stay after them.
                item.ExpandBackColor = item.TitleStyle.BackColor2;
                item.ExpandHotBackColor = item.TitleStyle.BackColor;
                item.ExpandHotForeColor = item.TitleStyle.TextColor;
            }
        }

        private void FilterChanged(string txt)
        {
            // With no handler attached, the filter text is dropped.
            if(OnFilterChanged != null)
                OnFilterChanged(this, txt);
        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The event fires on every edit, and whitespace-only text becomes an empty filter.
            FilterChanged(textBox1.Text.Trim());
        }

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call, never when called from
        /// a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The first group holds the vehicle tree inside panelEx1, the second holds the tag list
        /// and the third holds the filter label and text box. Only the first group starts expanded,
        /// and the Click events of all three groups use the same handler. The date picker is set to
        /// show no time, which fits CheckData ignoring the stop time.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            MOTree = new FilteredVehiclesTreeView();
            TagListView = new TagListView();
            explorerBar1 = new ExplorerBar();
            panelEx1 = new PanelEx();
            panelEx3 = new PanelEx();
            label1 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            explorerBarGroupItem1 = new ExplorerBarGroupItem();
            controlContainerItem1 = new ControlContainerItem();
            explorerBarGroupItem2 = new ExplorerBarGroupItem();
            controlContainerItem4 = new ControlContainerItem();
            explorerBarGroupItem3 = new ExplorerBarGroupItem();
            controlContainerItem3 = new ControlContainerItem();
            BackPanelDt.SuspendLayout();
            BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)explorerBar1).BeginInit();
            explorerBar1.SuspendLayout();
            panelEx1.SuspendLayout();
            panelEx3.SuspendLayout();
            SuspendLayout();

            // BackPanelDt
            BackPanelDt.Size = new Size(308, 130);
            BackPanelDt.Style.Alignment = StringAlignment.Center;
            BackPanelDt.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanelDt.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            BackPanelDt.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            BackPanelDt.Style.GradientAngle = 90;

            // BackPanel
            BackPanel.Controls.Add(explorerBar1);
            BackPanel.Size = new Size(308, 615);
            BackPanel.Style.Alignment = StringAlignment.Center;
            BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            BackPanel.Style.GradientAngle = 90;

            // DtRangeCanv
            DtRangeCanv.PeriodCombo = EPeriods.FullMonth;
            DtRangeCanv.ShowTime = false;
            DtRangeCanv.Size = new Size(308, 108);

            // MOTree
            MOTree.Dock = DockStyle.Fill;
            MOTree.Location = new Point(0, 0);
            MOTree.Name = "MOTree";
            MOTree.Size = new Size(288, 400);
            MOTree.TabIndex = 49;

            // TagListView
            TagListView.Location = new Point(10, 57);
            TagListView.MaximumSize = new Size(0, 300);
            TagListView.MinimumSize = new Size(100, 0);
            TagListView.Name = "TagListView";
            TagListView.Size = new Size(100, 125);
            TagListView.TabIndex = 72;
            TagListView.TopLabelVisible = false;

            // explorerBar1
            explorerBar1.AccessibleRole = AccessibleRole.ToolBar;
            explorerBar1.AnimationEnabled = false;
            explorerBar1.AnimationTime = 1000;
            explorerBar1.BackColor = SystemColors.Control;
            explorerBar1.BackStyle.BackColor2SchemePart = eColorSchemePart.ExplorerBarBackground2;
            explorerBar1.BackStyle.BackColorGradientAngle = 90;
            explorerBar1.BackStyle.BackColorSchemePart = eColorSchemePart.ExplorerBarBackground;
            explorerBar1.BackStyle.Class = "";
            explorerBar1.BackStyle.CornerType = eCornerType.Square;
            explorerBar1.Controls.Add(panelEx1);
            explorerBar1.Controls.Add(TagListView);
            explorerBar1.Controls.Add(panelEx3);
            explorerBar1.Cursor = Cursors.Default;
            explorerBar1.Dock = DockStyle.Fill;
            explorerBar1.GroupImages = null;
            explorerBar1.Groups.AddRange(new BaseItem[] { explorerBarGroupItem1, explorerBarGroupItem2, explorerBarGroupItem3 });
            explorerBar1.GroupSpacing = 5;
            explorerBar1.Images = null;
            explorerBar1.Location = new Point(0, 0);
            explorerBar1.Name = "explorerBar1";
            explorerBar1.Size = new Size(308, 615);
            explorerBar1.StockStyle = eExplorerBarStockStyle.BlueSpecial;
            explorerBar1.TabIndex = 0;
            explorerBar1.Text = "explorerBar1";

            // panelEx1
            panelEx1.CanvasColor = SystemColors.Control;
            panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            panelEx1.Controls.Add(MOTree);
            panelEx1.Location = new Point(10, 29);
            panelEx1.MaximumSize = new Size(0, 1000);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new Size(288, 400);
            panelEx1.Style.Alignment = StringAlignment.Center;
            panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            panelEx1.Style.Border = eBorderType.SingleLine;
            panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.TabIndex = 77;
            panelEx1.Text = "panelEx1";

            // panelEx3
            panelEx3.CanvasColor = Color.Transparent;
            panelEx3.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            panelEx3.Controls.Add(label1);
            panelEx3.Controls.Add(textBox1);
            panelEx3.Location = new Point(10, 85);
            panelEx3.Name = "panelEx3";
            panelEx3.Size = new Size(288, 27);
            panelEx3.Style.Alignment = StringAlignment.Center;
            panelEx3.Style.BackColor1.Color = Color.Transparent;
            panelEx3.Style.BackColor2.Color = Color.Transparent;
            panelEx3.Style.Border = eBorderType.SingleLine;
            panelEx3.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            panelEx3.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            panelEx3.Style.GradientAngle = 90;
            panelEx3.TabIndex = 77;

            // label1
            label1.AutoSize = true;
            label1.Location = new Point(8, 7);
            label1.Name = "label1";
            label1.Size = new Size(31, 13);
            label1.TabIndex = 77;
            label1.Text = "Filtruj";

            // textBox1
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(45, 3);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(221, 20);
            textBox1.TabIndex = 76;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);

            // explorerBarGroupItem1
            explorerBarGroupItem1.BackStyle.BackColor = Color.FromArgb(246, 246, 236);
            explorerBarGroupItem1.BackStyle.BorderBottom = eStyleBorderType.Solid;
            explorerBarGroupItem1.BackStyle.BorderBottomWidth = 1;
            explorerBarGroupItem1.BackStyle.BorderColor = Color.White;
            explorerBarGroupItem1.BackStyle.BorderLeft = eStyleBorderType.Solid;
            explorerBarGroupItem1.BackStyle.BorderLeftWidth = 1;
            explorerBarGroupItem1.BackStyle.BorderRight = eStyleBorderType.Solid;
            explorerBarGroupItem1.BackStyle.BorderRightWidth = 1;
            explorerBarGroupItem1.BackStyle.Class = "";
            explorerBarGroupItem1.BackStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem1.Cursor = Cursors.Default;
            explorerBarGroupItem1.ExpandBackColor = Color.FromArgb(129, 163, 79);
            explorerBarGroupItem1.ExpandBorderColor = Color.FromArgb(191, 205, 156);
            explorerBarGroupItem1.Expanded = true;
            explorerBarGroupItem1.ExpandForeColor = Color.White;
            explorerBarGroupItem1.ExpandHotBackColor = Color.FromArgb(130, 164, 80);
            explorerBarGroupItem1.ExpandHotBorderColor = Color.FromArgb(182, 202, 139);
            explorerBarGroupItem1.ExpandHotForeColor = Color.FromArgb(221, 237, 190);
            explorerBarGroupItem1.Name = "explorerBarGroupItem1";
            explorerBarGroupItem1.SubItems.AddRange(new BaseItem[] { controlContainerItem1 });
            explorerBarGroupItem1.Text = "Pojazdy";
            explorerBarGroupItem1.TitleHotStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem1.TitleHotStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem1.TitleHotStyle.Class = "";
            explorerBarGroupItem1.TitleHotStyle.CornerDiameter = 3;
            explorerBarGroupItem1.TitleHotStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem1.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem1.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem1.TitleHotStyle.TextColor = Color.FromArgb(224, 231, 184);
            explorerBarGroupItem1.TitleStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem1.TitleStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem1.TitleStyle.Class = "";
            explorerBarGroupItem1.TitleStyle.CornerDiameter = 3;
            explorerBarGroupItem1.TitleStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem1.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem1.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem1.TitleStyle.TextColor = Color.White;
            explorerBarGroupItem1.XPSpecialGroup = true;
            explorerBarGroupItem1.Click += new EventHandler(explorerBarGroupItem1_Click);

            // controlContainerItem1
            controlContainerItem1.AllowItemResize = true;
            controlContainerItem1.Control = panelEx1;
            controlContainerItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem1.Name = "controlContainerItem1";
            controlContainerItem1.Stretch = true;

            // explorerBarGroupItem2
            explorerBarGroupItem2.BackStyle.BackColor = Color.FromArgb(246, 246, 236);
            explorerBarGroupItem2.BackStyle.BorderBottom = eStyleBorderType.Solid;
            explorerBarGroupItem2.BackStyle.BorderBottomWidth = 1;
            explorerBarGroupItem2.BackStyle.BorderColor = Color.White;
            explorerBarGroupItem2.BackStyle.BorderLeft = eStyleBorderType.Solid;
            explorerBarGroupItem2.BackStyle.BorderLeftWidth = 1;
            explorerBarGroupItem2.BackStyle.BorderRight = eStyleBorderType.Solid;
            explorerBarGroupItem2.BackStyle.BorderRightWidth = 1;
            explorerBarGroupItem2.BackStyle.Class = "";
            explorerBarGroupItem2.BackStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem2.Cursor = Cursors.Default;
            explorerBarGroupItem2.ExpandBackColor = Color.FromArgb(129, 163, 79);
            explorerBarGroupItem2.ExpandBorderColor = Color.FromArgb(191, 205, 156);
            explorerBarGroupItem2.ExpandForeColor = Color.White;
            explorerBarGroupItem2.ExpandHotBackColor = Color.FromArgb(130, 164, 80);
            explorerBarGroupItem2.ExpandHotBorderColor = Color.FromArgb(182, 202, 139);
            explorerBarGroupItem2.ExpandHotForeColor = Color.FromArgb(221, 237, 190);
            explorerBarGroupItem2.Name = "explorerBarGroupItem2";
            explorerBarGroupItem2.SubItems.AddRange(new BaseItem[] { controlContainerItem4 });
            explorerBarGroupItem2.Text = "Typy wydatków";
            explorerBarGroupItem2.TitleHotStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem2.TitleHotStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem2.TitleHotStyle.Class = "";
            explorerBarGroupItem2.TitleHotStyle.CornerDiameter = 3;
            explorerBarGroupItem2.TitleHotStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem2.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem2.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem2.TitleHotStyle.TextColor = Color.FromArgb(224, 231, 184);
            explorerBarGroupItem2.TitleStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem2.TitleStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem2.TitleStyle.Class = "";
            explorerBarGroupItem2.TitleStyle.CornerDiameter = 3;
            explorerBarGroupItem2.TitleStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem2.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem2.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem2.TitleStyle.TextColor = Color.White;
            explorerBarGroupItem2.XPSpecialGroup = true;
            explorerBarGroupItem2.Click += new EventHandler(explorerBarGroupItem1_Click);

            // controlContainerItem4
            controlContainerItem4.AllowItemResize = true;
            controlContainerItem4.Control = TagListView;
            controlContainerItem4.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem4.Name = "controlContainerItem4";
            controlContainerItem4.Stretch = true;

            // explorerBarGroupItem3
            explorerBarGroupItem3.BackStyle.BackColor = Color.FromArgb(246, 246, 236);
            explorerBarGroupItem3.BackStyle.BorderBottom = eStyleBorderType.Solid;
            explorerBarGroupItem3.BackStyle.BorderBottomWidth = 1;
            explorerBarGroupItem3.BackStyle.BorderColor = Color.White;
            explorerBarGroupItem3.BackStyle.BorderLeft = eStyleBorderType.Solid;
            explorerBarGroupItem3.BackStyle.BorderLeftWidth = 1;
            explorerBarGroupItem3.BackStyle.BorderRight = eStyleBorderType.Solid;
            explorerBarGroupItem3.BackStyle.BorderRightWidth = 1;
            explorerBarGroupItem3.BackStyle.Class = "";
            explorerBarGroupItem3.BackStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem3.Cursor = Cursors.Default;
            explorerBarGroupItem3.ExpandBackColor = Color.FromArgb(129, 163, 79);
            explorerBarGroupItem3.ExpandBorderColor = Color.FromArgb(191, 205, 156);
            explorerBarGroupItem3.ExpandForeColor = Color.White;
            explorerBarGroupItem3.ExpandHotBackColor = Color.FromArgb(130, 164, 80);
            explorerBarGroupItem3.ExpandHotBorderColor = Color.FromArgb(182, 202, 139);
            explorerBarGroupItem3.ExpandHotForeColor = Color.FromArgb(221, 237, 190);
            explorerBarGroupItem3.Name = "explorerBarGroupItem3";
            explorerBarGroupItem3.SubItems.AddRange(new BaseItem[] { controlContainerItem3 });
            explorerBarGroupItem3.Text = "Wyszukiwanie";
            explorerBarGroupItem3.TitleHotStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem3.TitleHotStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem3.TitleHotStyle.Class = "";
            explorerBarGroupItem3.TitleHotStyle.CornerDiameter = 3;
            explorerBarGroupItem3.TitleHotStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem3.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem3.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem3.TitleHotStyle.TextColor = Color.FromArgb(224, 231, 184);
            explorerBarGroupItem3.TitleStyle.BackColor = Color.FromArgb(119, 140, 64);
            explorerBarGroupItem3.TitleStyle.BackColor2 = Color.FromArgb(150, 168, 103);
            explorerBarGroupItem3.TitleStyle.Class = "";
            explorerBarGroupItem3.TitleStyle.CornerDiameter = 3;
            explorerBarGroupItem3.TitleStyle.CornerType = eCornerType.Square;
            explorerBarGroupItem3.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
            explorerBarGroupItem3.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
            explorerBarGroupItem3.TitleStyle.TextColor = Color.White;
            explorerBarGroupItem3.XPSpecialGroup = true;
            explorerBarGroupItem3.Click += new EventHandler(explorerBarGroupItem1_Click);

            // controlContainerItem3
            controlContainerItem3.AllowItemResize = true;
            controlContainerItem3.Control = panelEx3;
            controlContainerItem3.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem3.Name = "controlContainerItem3";
            controlContainerItem3.Stretch = true;

            // CostPoParams
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(308, 723);
            Name = "CostPoParams";
            Text = "CostPoParams";
            BackPanelDt.ResumeLayout(false);
            BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)explorerBar1).EndInit();
            explorerBar1.ResumeLayout(false);
            panelEx1.ResumeLayout(false);
            panelEx3.ResumeLayout(false);
            panelEx3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
