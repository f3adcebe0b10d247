namespace Torlafen.UserReports
{
    partial class PpwokPoTable
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PpwokPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PanelMap = new DevComponents.DotNetBar.PanelEx();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemMapPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPrintMap = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPdfMap = new DevComponents.DotNetBar.ButtonItem();
            this.BItemFind = new DevComponents.DotNetBar.ButtonItem();
            this.BItemNewArea = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShowAll = new DevComponents.DotNetBar.ButtonItem();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.MapContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemShowOnOtherMap = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.MapContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // PpwokPoHead
            // 
            this.PpwokPoHead.BackColor = System.Drawing.Color.White;
            this.PpwokPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.PpwokPoHead.Location = new System.Drawing.Point(0, 0);
            this.PpwokPoHead.MainDescName = "Miejscowość";
            this.PpwokPoHead.Name = "PpwokPoHead";
            this.PpwokPoHead.Size = new System.Drawing.Size(732, 79);
            this.PpwokPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Left;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 104);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(374, 450);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TableView_SelectionChanged);
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandableControl = this.TableView;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(374, 104);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 450);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 7;
            this.expandableSplitter1.TabStop = false;
            this.expandableSplitter1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanged);
            this.expandableSplitter1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandableSplitter1_ExpandedChanging);
            // 
            // PanelMap
            // 
            this.PanelMap.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMap.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMap.Location = new System.Drawing.Point(379, 104);
            this.PanelMap.Name = "PanelMap";
            this.PanelMap.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMap.Size = new System.Drawing.Size(353, 450);
            this.PanelMap.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelMap.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.PanelMap.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PanelMap.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelMap.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelMap.Style.GradientAngle = 90;
            this.PanelMap.TabIndex = 8;
            this.PanelMap.SizeChanged += new System.EventHandler(this.PanelMap_SizeChanged);
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.AntiAlias = true;
            this.ToolBar.CanAutoHide = false;
            this.ToolBar.CanCustomize = false;
            this.ToolBar.CanUndock = false;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemMapPreview,
            this.BItemPrintMap,
            this.BItemPdfMap,
            this.BItemFind,
            this.BItemNewArea,
            this.BItemShowAll,
            this.BtnDigMapCfg});
            this.ToolBar.Location = new System.Drawing.Point(0, 79);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(732, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 9;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemMapPreview
            // 
            this.BItemMapPreview.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemMapPreview.Name = "BItemMapPreview";
            this.BItemMapPreview.Text = "buttonItem1";
            this.BItemMapPreview.Click += new System.EventHandler(this.OnBtnMapPreviewClick);
            // 
            // BItemPrintMap
            // 
            this.BItemPrintMap.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPrintMap.Name = "BItemPrintMap";
            this.BItemPrintMap.Text = "buttonItem6";
            this.BItemPrintMap.Click += new System.EventHandler(this.OnBtnPrintMapClick);
            // 
            // BItemPdfMap
            // 
            this.BItemPdfMap.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemPdfMap.Name = "BItemPdfMap";
            this.BItemPdfMap.Text = "buttonItem1";
            this.BItemPdfMap.Click += new System.EventHandler(this.OnBtnPdfMapClick);
            // 
            // BItemFind
            // 
            this.BItemFind.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemFind.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemFind.Name = "BItemFind";
            this.BItemFind.Text = "buttonItem3";
            this.BItemFind.Click += new System.EventHandler(this.BItemFind_Click);
            // 
            // BItemNewArea
            // 
            this.BItemNewArea.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemNewArea.Name = "BItemNewArea";
            this.BItemNewArea.Text = "buttonItem4";
            this.BItemNewArea.Click += new System.EventHandler(this.BItemNewArea_Click);
            // 
            // BItemShowAll
            // 
            this.BItemShowAll.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BItemShowAll.Name = "BItemShowAll";
            this.BItemShowAll.Text = "buttonItem5";
            this.BItemShowAll.Click += new System.EventHandler(this.BItemShowAll_Click);
            // 
            // BtnDigMapCfg
            // 
            this.BtnDigMapCfg.BeginGroup = true;
            this.BtnDigMapCfg.Image = Torlafen.UserReports.Properties.Resources.Report16;
            this.BtnDigMapCfg.Name = "BtnDigMapCfg";
            this.BtnDigMapCfg.Text = "buttonItem1";
            this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // MapContextMenu
            // 
            this.MapContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemShowOnOtherMap});
            this.MapContextMenu.Name = "MapContextMenu";
            this.MapContextMenu.Size = new System.Drawing.Size(171, 48);
            // 
            // MItemShowOnOtherMap
            // 
            this.MItemShowOnOtherMap.Name = "MItemShowOnOtherMap";
            this.MItemShowOnOtherMap.Size = new System.Drawing.Size(170, 22);
            this.MItemShowOnOtherMap.Text = "Mapa zewnetrzna";
            this.MItemShowOnOtherMap.Click += new System.EventHandler(this.OnMItemShowOnMapClick);
            // 
            // PpwokPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 554);
            this.Controls.Add(this.PanelMap);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.PpwokPoHead);
            this.DoubleBuffered = true;
            this.Name = "PpwokPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.MapContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Torlafen.Reports.RepHeader PpwokPoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx PanelMap;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemFind;
        private DevComponents.DotNetBar.ButtonItem BItemNewArea;
        private DevComponents.DotNetBar.ButtonItem BItemShowAll;
        private DevComponents.DotNetBar.ButtonItem BItemPrintMap;
        private DevComponents.DotNetBar.ButtonItem BItemPdfMap;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.ButtonItem BtnDigMapCfg;
        private DevComponents.DotNetBar.ButtonItem BItemMapPreview;
        private System.Windows.Forms.ContextMenuStrip MapContextMenu;
        private System.Windows.Forms.ToolStripMenuItem MItemShowOnOtherMap;
    }
}
