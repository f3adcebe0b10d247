namespace Torlafen.Service
{
  #region usings

  #endregion usings

  public partial class FFuelAggStatus
  {
    #region fields
    private System.ComponentModel.IContainer components;
    private DevComponents.DotNetBar.Bar ToolBar;
    private DevComponents.DotNetBar.ButtonItem BItemRefresh;
    private DevComponents.DotNetBar.ButtonItem BItemHelp;
    private FuelStatusBar StatusBar;
    protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
    protected DevComponents.DotNetBar.SuperTooltip Tooltips;
    private DevComponents.DotNetBar.ButtonItem BItemRecalc;
    private DevComponents.DotNetBar.ButtonItem BItemDel;
    private DevComponents.DotNetBar.ButtonItem BItemArchived;
    private DevComponents.DotNetBar.TextBoxItem TBoxFilter;
    #endregion

    #region private methods
    /// <summary>
    /// Освобождение.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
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
      this.ToolBar = new DevComponents.DotNetBar.Bar();
      this.BItemRefresh = new DevComponents.DotNetBar.ButtonItem();
      this.BItemRecalc = new DevComponents.DotNetBar.ButtonItem();
      this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
      this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
      this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
      this.StatusBar = new Torlafen.Service.FuelStatusBar();
      this.BItemArchived = new DevComponents.DotNetBar.ButtonItem();
      this.TBoxFilter = new DevComponents.DotNetBar.TextBoxItem();
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.SuspendLayout();
      // 
      // ToolBar
      // 
      this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.ToolBar.AntiAlias = true;
      this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
      this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemRefresh,
            this.BItemRecalc,
            this.BItemDel,
            this.BItemArchived,
            this.TBoxFilter,
            this.BItemHelp});
      this.ToolBar.Location = new System.Drawing.Point(0, 0);
      this.ToolBar.Name = "ToolBar";
      this.ToolBar.RoundCorners = false;
      this.ToolBar.Size = new System.Drawing.Size(718, 25);
      this.ToolBar.Stretch = true;
      this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.ToolBar.TabIndex = 1;
      this.ToolBar.TabStop = false;
      this.ToolBar.Text = "bar1";
      // 
      // BItemRefresh
      // 
      this.BItemRefresh.GlobalName = "StatusBItemRefresh";
      this.BItemRefresh.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemRefresh.Name = "BItemRefresh";
      this.BItemRefresh.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
      this.BItemRefresh.Click += new System.EventHandler(this.OnBtnRefreshClick);
      // 
      // BItemRecalc
      // 
      this.BItemRecalc.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemRecalc.Name = "BItemRecalc";
      this.BItemRecalc.Click += new System.EventHandler(this.OnRecalcClick);
      // 
      // BItemDel
      // 
      this.BItemDel.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemDel.Name = "BItemDel";
      this.BItemDel.Click += new System.EventHandler(this.OnBtnDelClick);
      // 
      // BItemHelp
      // 
      this.BItemHelp.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.BItemHelp.Name = "BItemHelp";
      this.BItemHelp.Click += new System.EventHandler(this.OnBtnHelpClick);
      // 
      // DocPanel
      // 
      this.DocPanel.ActiveAutoHideContent = null;
      this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
      this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
      this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
      this.DocPanel.DockLeftPortion = 270;
      this.DocPanel.DockRightPortion = 270;
      this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
      this.DocPanel.Location = new System.Drawing.Point(0, 25);
      this.DocPanel.Name = "DocPanel";
      this.DocPanel.ShowDocumentIcon = true;
      this.DocPanel.Size = new System.Drawing.Size(718, 463);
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
      this.DocPanel.TabIndex = 4;
      // 
      // Tooltips
      // 
      this.Tooltips.HoverDelayMultiplier = 1;
      this.Tooltips.IgnoreFormActiveState = true;
      this.Tooltips.LicenseKey = "YOUR-LICENSE-KEY";
      this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
      // 
      // StatusBar
      // 
      this.StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.StatusBar.Location = new System.Drawing.Point(0, 488);
      this.StatusBar.MinimumSize = new System.Drawing.Size(100, 25);
      this.StatusBar.Name = "StatusBar";
      this.StatusBar.Size = new System.Drawing.Size(718, 25);
      this.StatusBar.TabIndex = 2;
      // 
      // BItemArchived
      // 
      this.BItemArchived.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemArchived.Name = "BItemArchived";
      this.BItemArchived.Text = "buttonItem1";
      this.BItemArchived.Click += new System.EventHandler(this.OnBtnArchivedClick);
      // 
      // TBoxFilter
      // 
      this.TBoxFilter.BeginGroup = true;
      this.TBoxFilter.Name = "TBoxFilter";
      this.TBoxFilter.TextBoxWidth = 96;
      this.TBoxFilter.WatermarkColor = System.Drawing.SystemColors.GrayText;
      this.TBoxFilter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
      // 
      // FFuelAggStatus
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(718, 513);
      this.Controls.Add(this.DocPanel);
      this.Controls.Add(this.StatusBar);
      this.Controls.Add(this.ToolBar);
      this.Name = "FFuelAggStatus";
      this.Text = "FFuelAggStatus";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion private methods
  }
}
