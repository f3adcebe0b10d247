/*
 * A settings panel for the deal limit report: the user checks vehicles in a tree and sets two swap
 * options, and the panel turns these into a DealLimitParamsObj. InitContent loads the swap choices
 * from config and sets the default dates. SetContent, or the Parameters setter, pushes a stored
 * object into the controls. Reading Parameters runs CheckData, which writes the controls back into
 * the one object held in mReportParams. The CheckedChanged handler keeps the second option enabled
 * only while swapping is checked.
 */
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
  /// <summary>
  /// Settings panel for the deal limit report. It copies its controls into a DealLimitParamsObj and
  /// fills them back from one.
  /// </summary>
  public class DealLimitParams : ReportParams, ILocalizable, IFormInitialize
  {
    private const string cfgPath = "/UserReports/DEALLIMIT";
    private IContainer components;
    private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;
    private DevComponents.DotNetBar.ExplorerBar explorerBar1;
    private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItem2;
    private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItem1;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
    private Panel panel1;
    private CheckBox CheckSwapVehicles;
    private CheckBox CheckOnlyTheSameVehicleType;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem6;
    /// <summary>
    /// This one instance is filled by CheckData and handed out by Parameters. The Parameters setter
    /// replaces it with the caller's object, or with null.
    /// </summary>
    private DealLimitParamsObj mReportParams = new DealLimitParamsObj();

    public DealLimitParams()
    {
      // Localize writes the checkbox texts, so the controls must already exist; if the order were
      // reversed it would throw on a null control.
      this.InitializeComponent();
      this.Localize();
      this.DoubleBuffered = true;
    }

    public void Localize()
    {
      // With no localizer, the default texts set in InitializeComponent stay.
      if (LC.Localizer == null)
        return;
      this.CheckSwapVehicles.Text = LC.Localizer["UserReports.CheckSwapVehicles"];
      this.CheckOnlyTheSameVehicleType.Text = LC.Localizer["UserReports.CheckOnlyTheSameVehicleType"];
    }

    public override bool InitContent()
    {
      // The date strip is collapsed and hidden, so the dates cannot be edited on this panel.
      this.BackPanelDt.Height = 0;
      this.DtRangeCanv.Visible = false;
      this.InitColors();
      // The vehicle cache is refreshed before the tree is initialized.
      AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.cfVEHICLES);
      this.MOTree.Initialize();
      // The stored swap choices are read here. The vehicle list and dates are not restored from
      // these keys.
      this.CheckSwapVehicles.Checked = AGS.Config.GetValue("/UserReports/DEALLIMIT/SwapVehicles", true);
      this.CheckOnlyTheSameVehicleType.Checked = AGS.Config.GetValue("/UserReports/DEALLIMIT/OnlyTheSameVehicleType", true);
      this.SetDefaultDates("DEALLIMIT", EReportDefDates.DateDefPrevDay, EPeriods.pYesterday);
      // Setting Checked to the value it already has raises no CheckedChanged, so the Enabled state
      // is synced here as well.
      this.CheckOnlyTheSameVehicleType.Enabled = this.CheckSwapVehicles.Checked;
      return true;
    }

    /// <summary>
    /// Copies the controls into mReportParams. It returns false after a warning when no vehicle is
    /// checked. The dates and MOList have already been overwritten by then.
    /// </summary>
    private bool CheckData()
    {
      // The Parameters setter can store null, so the object is rebuilt before use.
      if (this.mReportParams == null)
        this.mReportParams = new DealLimitParamsObj();
      this.mReportParams.DateStart = this.DtRange.StartUTC;
      this.mReportParams.DateStop = this.DtRange.StopUTC;
      // A fresh list of checked IDs replaces the previous MOList on every call.
      this.mReportParams.MOList = this.MOTree.GetCheckedObjectsIDs().ToList<int>();
      if (this.mReportParams.MOList.Count < 1)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      this.mReportParams.SwapVehicles = this.CheckSwapVehicles.Checked;
      // This is stored even while the box is disabled because swapping is off.
      this.mReportParams.SwapOnlySameType = this.CheckOnlyTheSameVehicleType.Checked;
      return true;
    }

    public override void SetContent(IReportParameters par)
    {
      if (par == null)
        return;
      base.SetContent(par);
      // par must be a DealLimitParamsObj; any other type gives null here, and the next line
      // throws.
      DealLimitParamsObj parameters = par as DealLimitParamsObj;
      // Changing this box raises CheckedChanged, which refreshes whether the next box is enabled.
      this.CheckSwapVehicles.Checked = parameters.SwapVehicles;
      // This is set even when the box has just been disabled, so the stored choice is kept.
      this.CheckOnlyTheSameVehicleType.Checked = parameters.SwapOnlySameType;
      this.MOTree.CheckObjects((IEnumerable<int>) parameters.MOList);
    }

    [Browsable(false)]
    public override IReportParameters Parameters
    {
      get
      {
        // Every read validates again and may show a warning dialog. It returns null in the
        // designer or when no vehicle is checked.
        return !this.DesignMode && this.CheckData() ? (IReportParameters) this.mReportParams : (IReportParameters) null;
      }
      set
      {
        // The caller's object is kept, not copied, so later reads of Parameters write into that
        // same instance.
        this.mReportParams = (DealLimitParamsObj) value;
        // With null, mReportParams becomes null and SetContent returns at once, so the controls
        // keep their current values.
        this.SetContent(value);
      }
    }

    /// <summary>
    /// Handler for both groups. Expanding one collapses the rest, and clicks that collapse a group
    /// are ignored.
    /// </summary>
    private void explorerBarGroupItem1_Click(object sender, EventArgs e)
    {
      DevComponents.DotNetBar.ExplorerBarGroupItem exGr = sender as DevComponents.DotNetBar.ExplorerBarGroupItem;
      // A click that leaves the group collapsed stops here, so collapsing never changes the other
      // group.
      if (exGr == null || !exGr.Expanded)
        return;
      foreach (DevComponents.DotNetBar.ExplorerBarGroupItem group in (System.Collections.CollectionBase) this.explorerBar1.Groups)
      {
        // Groups are matched by Name, so each group needs a distinct Name. For example, expanding
        // the vehicles group collapses the swap group.
        if (group.Name.Equals(exGr.Name))
          group.Expanded = true;
        else
          group.Expanded = false;
      }
    }

    /// <summary>
    /// This runs from InitContent, after InitializeComponent, so it overrides the title colours set
    /// in the designer with system colours.
    /// </summary>
    private void InitColors()
    {
      // Theme awareness is turned off so the colours below are kept. The expand button takes its
      // colours from the title style.
      this.explorerBar1.ThemeAware = false;
      // The bar's background gradient copies the colours of the date panel's style.
      this.explorerBar1.BackStyle.BackColor = this.BackPanelDt.Style.BackColor1.Color;
      this.explorerBar1.BackStyle.BackColor2 = this.BackPanelDt.Style.BackColor2.Color;
      foreach (DevComponents.DotNetBar.ExplorerBarGroupItem group in (System.Collections.CollectionBase) this.explorerBar1.Groups)
      {
        group.TitleStyle.TextColor = System.Drawing.Color.Black;
        group.TitleHotStyle.TextColor = System.Drawing.Color.Brown;
        group.TitleStyle.BackColor = SystemColors.ActiveBorder;
        group.TitleStyle.BackColor2 = SystemColors.ActiveBorder;
        group.TitleHotStyle.BackColor = SystemColors.ActiveCaption;
        group.TitleHotStyle.BackColor2 = SystemColors.ActiveCaption;
        group.ExpandBackColor = group.TitleStyle.BackColor2;
        group.ExpandHotBackColor = group.TitleStyle.BackColor;
        group.ExpandHotForeColor = group.TitleStyle.TextColor;
      }
    }

    private void CheckSwapVehicles_CheckedChanged(object sender, EventArgs e)
    {
      // Same-type limiting only applies when swapping is on.
      this.CheckOnlyTheSameVehicleType.Enabled = this.CheckSwapVehicles.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The layout has two groups in one explorer bar: the swap checkboxes sit in panel1 inside one
    /// group, and the vehicle tree is stretched inside the other. Both checkboxes start checked,
    /// which matches the second box starting enabled. Both groups' clicks go to one handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
      this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
      this.panel1 = new Panel();
      this.CheckSwapVehicles = new CheckBox();
      this.CheckOnlyTheSameVehicleType = new CheckBox();
      this.explorerBarGroupItem2 = new DevComponents.DotNetBar.ExplorerBarGroupItem();
      this.controlContainerItem6 = new DevComponents.DotNetBar.ControlContainerItem();
      this.explorerBarGroupItem1 = new DevComponents.DotNetBar.ExplorerBarGroupItem();
      this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
      this.BackPanelDt.SuspendLayout();
      this.BackPanel.SuspendLayout();
      this.explorerBar1.BeginInit();
      this.explorerBar1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      this.BackPanelDt.Size = new System.Drawing.Size(380, 42);
      this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.BackPanelDt.Style.GradientAngle = 90;
      this.BackPanel.CanvasColor = System.Drawing.Color.Transparent;
      this.BackPanel.Controls.Add((Control) this.explorerBar1);
      this.BackPanel.Location = new System.Drawing.Point(0, 42);
      this.BackPanel.Size = new System.Drawing.Size(380, 837);
      this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.BackPanel.Style.GradientAngle = 90;
      this.DtRangeCanv.PeriodCombo = EPeriods.pNone;
      this.DtRangeCanv.ShowTime = false;
      this.DtRangeCanv.Size = new System.Drawing.Size(380, 42);
      this.MOTree.DefaultChecked = true;
      this.MOTree.GroupsFilterWatermarkText = "";
      this.MOTree.Location = new System.Drawing.Point(10, 121);
      this.MOTree.Name = "MOTree";
      this.MOTree.ObjectsFilterWatermarkText = "";
      this.MOTree.ShowArchived = false;
      this.MOTree.ShowArchivedLocalizeText = "ShowArchived";
      this.MOTree.Size = new System.Drawing.Size(360, 678);
      this.MOTree.TabIndex = 49;
      this.MOTree.UserCanDisplayArchivedItems = true;
      this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.explorerBar1.AnimationEnabled = false;
      this.explorerBar1.AnimationTime = 1000;
      this.explorerBar1.BackColor = SystemColors.Control;
      this.explorerBar1.BackStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground2;
      this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
      this.explorerBar1.BackStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground;
      this.explorerBar1.BackStyle.Class = "";
      this.explorerBar1.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBar1.Controls.Add((Control) this.panel1);
      this.explorerBar1.Controls.Add((Control) this.MOTree);
      this.explorerBar1.Cursor = Cursors.Default;
      this.explorerBar1.Dock = DockStyle.Fill;
      this.explorerBar1.GroupImages = (ImageList) null;
      this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[2]
      {
        (DevComponents.DotNetBar.BaseItem) this.explorerBarGroupItem2,
        (DevComponents.DotNetBar.BaseItem) this.explorerBarGroupItem1
      });
      this.explorerBar1.GroupSpacing = 5;
      this.explorerBar1.Images = (ImageList) null;
      this.explorerBar1.Location = new System.Drawing.Point(0, 0);
      this.explorerBar1.Name = "explorerBar1";
      this.explorerBar1.Size = new System.Drawing.Size(380, 837);
      this.explorerBar1.StockStyle = DevComponents.DotNetBar.eExplorerBarStockStyle.BlueSpecial;
      this.explorerBar1.TabIndex = 0;
      this.explorerBar1.Text = "explorerBar1";
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.BackColor = SystemColors.Control;
      this.panel1.Controls.Add((Control) this.CheckSwapVehicles);
      this.panel1.Controls.Add((Control) this.CheckOnlyTheSameVehicleType);
      this.panel1.Location = new System.Drawing.Point(10, 29);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(360, 59);
      this.panel1.TabIndex = 2;
      this.CheckSwapVehicles.AutoSize = true;
      this.CheckSwapVehicles.Checked = true;
      this.CheckSwapVehicles.CheckState = CheckState.Checked;
      this.CheckSwapVehicles.Location = new System.Drawing.Point(3, 5);
      this.CheckSwapVehicles.Name = "CheckSwapVehicles";
      this.CheckSwapVehicles.Size = new System.Drawing.Size(100, 17);
      this.CheckSwapVehicles.TabIndex = 5;
      this.CheckSwapVehicles.Text = "Zamień pojazdy";
      this.CheckSwapVehicles.UseVisualStyleBackColor = true;
      this.CheckSwapVehicles.CheckedChanged += new EventHandler(this.CheckSwapVehicles_CheckedChanged);
      this.CheckOnlyTheSameVehicleType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.CheckOnlyTheSameVehicleType.Checked = true;
      this.CheckOnlyTheSameVehicleType.CheckState = CheckState.Checked;
      this.CheckOnlyTheSameVehicleType.Location = new System.Drawing.Point(3, 22);
      this.CheckOnlyTheSameVehicleType.Name = "CheckOnlyTheSameVehicleType";
      this.CheckOnlyTheSameVehicleType.Size = new System.Drawing.Size(320, 33);
      this.CheckOnlyTheSameVehicleType.TabIndex = 4;
      this.CheckOnlyTheSameVehicleType.Text = "Zamiana kierowców tylko między pojazdami tego samego typu";
      this.CheckOnlyTheSameVehicleType.UseVisualStyleBackColor = true;
      this.explorerBarGroupItem2.BackStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 236);
      this.explorerBarGroupItem2.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderBottomWidth = 1;
      this.explorerBarGroupItem2.BackStyle.BorderColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderLeftWidth = 1;
      this.explorerBarGroupItem2.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderRightWidth = 1;
      this.explorerBarGroupItem2.BackStyle.Class = "";
      this.explorerBarGroupItem2.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem2.Cursor = Cursors.Default;
      this.explorerBarGroupItem2.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
      this.explorerBarGroupItem2.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
      this.explorerBarGroupItem2.Expanded = true;
      this.explorerBarGroupItem2.ExpandForeColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
      this.explorerBarGroupItem2.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
      this.explorerBarGroupItem2.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
      this.explorerBarGroupItem2.Name = "explorerBarGroupItem2";
      this.explorerBarGroupItem2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[1]
      {
        (DevComponents.DotNetBar.BaseItem) this.controlContainerItem6
      });
      this.explorerBarGroupItem2.Text = "Zamiana pojazdów";
      this.explorerBarGroupItem2.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem2.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem2.TitleHotStyle.Class = "";
      this.explorerBarGroupItem2.TitleHotStyle.CornerDiameter = 3;
      this.explorerBarGroupItem2.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
      this.explorerBarGroupItem2.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem2.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem2.TitleStyle.Class = "";
      this.explorerBarGroupItem2.TitleStyle.CornerDiameter = 3;
      this.explorerBarGroupItem2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem2.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleStyle.TextColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.XPSpecialGroup = true;
      this.explorerBarGroupItem2.Click += new EventHandler(this.explorerBarGroupItem1_Click);
      this.controlContainerItem6.AllowItemResize = true;
      this.controlContainerItem6.Control = (Control) this.panel1;
      this.controlContainerItem6.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
      this.controlContainerItem6.Name = "controlContainerItem6";
      this.explorerBarGroupItem1.BackStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 236);
      this.explorerBarGroupItem1.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderBottomWidth = 1;
      this.explorerBarGroupItem1.BackStyle.BorderColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderLeftWidth = 1;
      this.explorerBarGroupItem1.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderRightWidth = 1;
      this.explorerBarGroupItem1.BackStyle.Class = "";
      this.explorerBarGroupItem1.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem1.Cursor = Cursors.Default;
      this.explorerBarGroupItem1.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
      this.explorerBarGroupItem1.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
      this.explorerBarGroupItem1.Expanded = true;
      this.explorerBarGroupItem1.ExpandForeColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
      this.explorerBarGroupItem1.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
      this.explorerBarGroupItem1.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
      this.explorerBarGroupItem1.Name = "explorerBarGroupItem1";
      this.explorerBarGroupItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[1]
      {
        (DevComponents.DotNetBar.BaseItem) this.controlContainerItem1
      });
      this.explorerBarGroupItem1.Text = "Pojazdy";
      this.explorerBarGroupItem1.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem1.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem1.TitleHotStyle.Class = "";
      this.explorerBarGroupItem1.TitleHotStyle.CornerDiameter = 3;
      this.explorerBarGroupItem1.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
      this.explorerBarGroupItem1.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem1.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem1.TitleStyle.Class = "";
      this.explorerBarGroupItem1.TitleStyle.CornerDiameter = 3;
      this.explorerBarGroupItem1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.explorerBarGroupItem1.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleStyle.TextColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.XPSpecialGroup = true;
      this.explorerBarGroupItem1.Click += new EventHandler(this.explorerBarGroupItem1_Click);
      this.controlContainerItem1.AllowItemResize = true;
      this.controlContainerItem1.Control = (Control) this.MOTree;
      this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
      this.controlContainerItem1.Name = "controlContainerItem1";
      this.controlContainerItem1.Stretch = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(380, 879);
      this.Name = "DealLimitParams";
      this.Text = "RztuPolParams";
      this.BackPanelDt.ResumeLayout(false);
      this.BackPanel.ResumeLayout(false);
      this.explorerBar1.EndInit();
      this.explorerBar1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
