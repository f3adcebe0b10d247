namespace Torlafen.RoutePlanning
{
    partial class FormRoutePlannerMap
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRoutePlannerMap));
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.BtnDefault = new DevComponents.DotNetBar.ButtonItem();
            this.BtnHand = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomArea = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomMinus = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomPlus = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.BtnPrew = new DevComponents.DotNetBar.ButtonItem();
            this.BtnNext = new DevComponents.DotNetBar.ButtonItem();
            this.BtnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.BtnShowAllObj = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowAreaObj = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowRoutes = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowPoints = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAllCountry = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.BtnPreview = new DevComponents.DotNetBar.ButtonItem();
            this.BtnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.BtnExportPdf = new DevComponents.DotNetBar.ButtonItem();
            this.BtnExportBmp = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFind = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorPolygon = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorPolyline = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAreaEditorCircle = new DevComponents.DotNetBar.ButtonItem();
            this.BtnCache = new DevComponents.DotNetBar.ButtonItem();
            this.BtnMeasure = new DevComponents.DotNetBar.ButtonItem();
            this.BtnInfo = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.MapStatusBar1 = new Torlafen.Maps.MapStatusBar();
            this.BtnDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "bar2 (bar2)";
            this.bar2.AccessibleName = "bar2";
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnDefault,
            this.BtnHand,
            this.BtnZoomArea,
            this.BtnZoomMinus,
            this.BtnZoomPlus,
            this.labelItem1,
            this.BtnPrew,
            this.BtnNext,
            this.BtnRefresh,
            this.labelItem2,
            this.BtnShowAllObj,
            this.BtnShowAreaObj,
            this.BtnShowRoutes,
            this.BtnShowPoints,
            this.BtnAllCountry,
            this.labelItem3,
            this.BtnPreview,
            this.BtnPrint,
            this.BtnExportPdf,
            this.BtnExportBmp,
            this.BtnFind,
            this.BtnAreaEditorPolygon,
            this.BtnAreaEditorPolyline,
            this.BtnAreaEditorCircle,
            this.BtnCache,
            this.BtnMeasure,
            this.BtnDigMapCfg,
            this.BtnInfo});
            this.bar2.Location = new System.Drawing.Point(0, 0);
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Size = new System.Drawing.Size(898, 25);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar2.TabIndex = 1;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // BtnDefault
            // 
            this.BtnDefault.AutoCheckOnClick = true;
            this.BtnDefault.BeginGroup = true;
            this.BtnDefault.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnDefault.ImagePaddingVertical = 3;
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnDefault, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnDefault.Text = "BtnDefault";
            this.BtnDefault.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnHand
            // 
            this.BtnHand.AutoCheckOnClick = true;
            this.BtnHand.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnHand.ImagePaddingVertical = 3;
            this.BtnHand.Name = "BtnHand";
            this.BtnHand.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnHand, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnHand.Text = "ButtonHand";
            this.BtnHand.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomArea
            // 
            this.BtnZoomArea.AutoCheckOnClick = true;
            this.BtnZoomArea.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnZoomArea.ImagePaddingVertical = 3;
            this.BtnZoomArea.Name = "BtnZoomArea";
            this.BtnZoomArea.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomArea, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnZoomArea.Text = "BtnZoomArea";
            this.BtnZoomArea.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomMinus
            // 
            this.BtnZoomMinus.AutoCheckOnClick = true;
            this.BtnZoomMinus.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnZoomMinus.ImagePaddingVertical = 3;
            this.BtnZoomMinus.Name = "BtnZoomMinus";
            this.BtnZoomMinus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomMinus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnZoomMinus.Text = "BtnZoomMinus";
            this.BtnZoomMinus.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnZoomPlus
            // 
            this.BtnZoomPlus.AutoCheckOnClick = true;
            this.BtnZoomPlus.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnZoomPlus.ImagePaddingVertical = 3;
            this.BtnZoomPlus.Name = "BtnZoomPlus";
            this.BtnZoomPlus.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnZoomPlus, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnZoomPlus.Text = "BtnZoomPlus";
            this.BtnZoomPlus.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Width = 1;
            // 
            // BtnPrew
            // 
            this.BtnPrew.BeginGroup = true;
            this.BtnPrew.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnPrew.Name = "BtnPrew";
            this.Tooltips.SetSuperTooltip(this.BtnPrew, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnPrew.Text = "BtnPrev";
            this.BtnPrew.Click += new System.EventHandler(this.BtnPrew_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnNext.Name = "BtnNext";
            this.Tooltips.SetSuperTooltip(this.BtnNext, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnNext.Text = "BtnNext";
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnRefresh.Name = "BtnRefresh";
            this.Tooltips.SetSuperTooltip(this.BtnRefresh, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnRefresh.Text = "BtnRefresh";
            this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // labelItem2
            // 
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Width = 1;
            // 
            // BtnShowAllObj
            // 
            this.BtnShowAllObj.BeginGroup = true;
            this.BtnShowAllObj.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnShowAllObj.Name = "BtnShowAllObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAllObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnShowAllObj.Text = "BtnShowAllObj";
            this.BtnShowAllObj.Click += new System.EventHandler(this.BtnShowAllObj_Click);
            // 
            // BtnShowAreaObj
            // 
            this.BtnShowAreaObj.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnShowAreaObj.Name = "BtnShowAreaObj";
            this.Tooltips.SetSuperTooltip(this.BtnShowAreaObj, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnShowAreaObj.Text = "BtnShowAreaObj";
            this.BtnShowAreaObj.Click += new System.EventHandler(this.BtnShowAreaObj_Click);
            // 
            // BtnShowRoutes
            // 
            this.BtnShowRoutes.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnShowRoutes.Name = "BtnShowRoutes";
            this.Tooltips.SetSuperTooltip(this.BtnShowRoutes, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnShowRoutes.Text = "BtnShowRoutes";
            this.BtnShowRoutes.Click += new System.EventHandler(this.BtnShowRoutes_Click);
            // 
            // BtnShowPoints
            // 
            this.BtnShowPoints.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnShowPoints.Name = "BtnShowPoints";
            this.Tooltips.SetSuperTooltip(this.BtnShowPoints, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnShowPoints.Text = "BtnShowPoints";
            this.BtnShowPoints.Click += new System.EventHandler(this.BtnShowPoints_Click);
            // 
            // BtnAllCountry
            // 
            this.BtnAllCountry.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnAllCountry.Name = "BtnAllCountry";
            this.Tooltips.SetSuperTooltip(this.BtnAllCountry, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnAllCountry.Text = "BtnAllCountry";
            this.BtnAllCountry.Click += new System.EventHandler(this.BtnAllCountry_Click);
            // 
            // labelItem3
            // 
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Width = 1;
            // 
            // BtnPreview
            // 
            this.BtnPreview.BeginGroup = true;
            this.BtnPreview.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnPreview.Name = "BtnPreview";
            this.Tooltips.SetSuperTooltip(this.BtnPreview, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnPreview.Text = "BtnPreview";
            this.BtnPreview.Click += new System.EventHandler(this.BtnPreview_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnPrint.Name = "BtnPrint";
            this.Tooltips.SetSuperTooltip(this.BtnPrint, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnPrint.Text = "BtnPrint";
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnExportPdf
            // 
            this.BtnExportPdf.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnExportPdf.Name = "BtnExportPdf";
            this.Tooltips.SetSuperTooltip(this.BtnExportPdf, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnExportPdf.Text = "BtnExportPdf";
            this.BtnExportPdf.Click += new System.EventHandler(this.BtnExportPdf_Click);
            // 
            // BtnExportBmp
            // 
            this.BtnExportBmp.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnExportBmp.Name = "BtnExportBmp";
            this.Tooltips.SetSuperTooltip(this.BtnExportBmp, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnExportBmp.Text = "BtnExportBmp";
            this.BtnExportBmp.Click += new System.EventHandler(this.BtnExportBmp_Click);
            // 
            // BtnFind
            // 
            this.BtnFind.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Text = "BtnFind";
            this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // BtnAreaEditorPolygon
            // 
            this.BtnAreaEditorPolygon.AutoCheckOnClick = true;
            this.BtnAreaEditorPolygon.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolygon.Name = "BtnAreaEditorPolygon";
            this.BtnAreaEditorPolygon.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolygon, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnAreaEditorPolygon.Text = "BtnAreaEditor";
            this.BtnAreaEditorPolygon.Visible = false;
            this.BtnAreaEditorPolygon.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorPolyline
            // 
            this.BtnAreaEditorPolyline.AutoCheckOnClick = true;
            this.BtnAreaEditorPolyline.ImagePaddingVertical = 3;
            this.BtnAreaEditorPolyline.Name = "BtnAreaEditorPolyline";
            this.BtnAreaEditorPolyline.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorPolyline, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnAreaEditorPolyline.Text = "BtnAreaEditor2";
            this.BtnAreaEditorPolyline.Visible = false;
            this.BtnAreaEditorPolyline.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnAreaEditorCircle
            // 
            this.BtnAreaEditorCircle.AutoCheckOnClick = true;
            this.BtnAreaEditorCircle.ImagePaddingVertical = 3;
            this.BtnAreaEditorCircle.Name = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.OptionGroup = "0";
            this.Tooltips.SetSuperTooltip(this.BtnAreaEditorCircle, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnAreaEditorCircle.Text = "BtnAreaEditorCircle";
            this.BtnAreaEditorCircle.Visible = false;
            this.BtnAreaEditorCircle.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnCache
            // 
            this.BtnCache.Name = "BtnCache";
            this.Tooltips.SetSuperTooltip(this.BtnCache, new DevComponents.DotNetBar.SuperTooltipInfo("1", "", "1", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnCache.Text = "Cache";
            this.BtnCache.Visible = false;
            // 
            // BtnMeasure
            // 
            this.BtnMeasure.AutoCheckOnClick = true;
            this.BtnMeasure.Name = "BtnMeasure";
            this.BtnMeasure.Text = "BtnMeasure";
            this.BtnMeasure.Click += new System.EventHandler(this.BtnsToolBar_Click);
            // 
            // BtnInfo
            // 
            this.BtnInfo.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BtnInfo.Name = "BtnInfo";
            this.BtnInfo.Text = "buttonItem1";
            this.BtnInfo.Click += new System.EventHandler(this.BtnInfo_Click);
            // 
            // Tooltips
            // 
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
            // 
            // Timer1
            // 
            this.Timer1.Interval = 1500;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 250D;
            this.DocPanel.DockRightPortion = 250D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.DocPanel.Location = new System.Drawing.Point(0, 25);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(898, 655);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DocPanel.Skin = dockPanelSkin1;
            this.DocPanel.TabIndex = 25;
            // 
            // MapStatusBar1
            // 
            this.MapStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MapStatusBar1.Location = new System.Drawing.Point(0, 680);
            this.MapStatusBar1.Name = "MapStatusBar1";
            this.MapStatusBar1.Size = new System.Drawing.Size(898, 25);
            this.MapStatusBar1.TabIndex = 2;
            // 
            // BtnDigMapCfg
            // 
            this.BtnDigMapCfg.Image = global::Torlafen.RoutePlanning.Properties.Resources.Empty16;
            this.BtnDigMapCfg.Name = "BtnDigMapCfg";
            this.BtnDigMapCfg.Text = "BtnDigMapCfg";
            this.BtnDigMapCfg.Click += new System.EventHandler(this.BtnDigMapCfg_Click);
            // 
            // FormRoutePlannerMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 705);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.MapStatusBar1);
            this.Controls.Add(this.bar2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormRoutePlannerMap";
            this.Text = "FormRoutePlannerMap";
            this.Load += new System.EventHandler(this.FormRoutePlannerMap_Load);
            this.ResizeBegin += new System.EventHandler(this.FormRoutePlannerMap_ResizeBegin);
            this.Shown += new System.EventHandler(this.FormRoutePlannerMap_Shown);
            this.ResizeEnd += new System.EventHandler(this.FormRoutePlannerMap_ResizeEnd);
            this.Resize += new System.EventHandler(this.FormRoutePlannerMap_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonItem BtnDefault;
        private DevComponents.DotNetBar.ButtonItem BtnHand;
        private DevComponents.DotNetBar.ButtonItem BtnZoomArea;
        private DevComponents.DotNetBar.ButtonItem BtnZoomMinus;
        private DevComponents.DotNetBar.ButtonItem BtnZoomPlus;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ButtonItem BtnPrew;
        private DevComponents.DotNetBar.ButtonItem BtnNext;
        private DevComponents.DotNetBar.ButtonItem BtnRefresh;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.ButtonItem BtnShowAllObj;
        private DevComponents.DotNetBar.ButtonItem BtnShowAreaObj;
        private DevComponents.DotNetBar.ButtonItem BtnShowRoutes;
        private DevComponents.DotNetBar.ButtonItem BtnShowPoints;
        private DevComponents.DotNetBar.ButtonItem BtnAllCountry;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolygon;
        private DevComponents.DotNetBar.ButtonItem BtnAreaEditorPolyline;
        private DevComponents.DotNetBar.ButtonItem BtnAreaEditorCircle;
        private Torlafen.Maps.MapStatusBar MapStatusBar1;
        private DevComponents.DotNetBar.ButtonItem BtnCache;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        internal DevComponents.DotNetBar.Bar bar2;
        private System.Windows.Forms.Timer Timer1;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        private DevComponents.DotNetBar.ButtonItem BtnPrint;
        private DevComponents.DotNetBar.ButtonItem BtnPreview;
        private DevComponents.DotNetBar.ButtonItem BtnExportPdf;
        private DevComponents.DotNetBar.ButtonItem BtnExportBmp;
        private DevComponents.DotNetBar.ButtonItem BtnInfo;
        private DevComponents.DotNetBar.ButtonItem BtnFind;
        private DevComponents.DotNetBar.ButtonItem BtnMeasure;
        private DevComponents.DotNetBar.ButtonItem BtnDigMapCfg;
    }
}
