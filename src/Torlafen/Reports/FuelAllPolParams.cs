/*
 * A parameter panel for the fuel summary, whose explorer bar holds three groups: report options,
 * the vehicle tree and vehicle tags. InitContent sets colors, refreshes the car cache, initializes
 * the controls, loads the stored shifts flag, hooks the shifts checkbox and sets the default
 * dates. The Parameters getter runs CheckData, which writes the form into mReportParams, validates
 * it and persists the shifts flag, then returns that object or null. The setter stores the given
 * object and loads it through SetContent. Toggling shifts enables the shift number and raises
 * OnUseShiftsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
  /// <summary>
  /// Parameter panel of the fuel summary of vehicles (FUELALL_POL): the period, the vehicles and
  /// their tags, the aggregation taken as work time, and the shifts (all or one number); switching
  /// the shifts raises OnUseShiftsChanged, by which the window shows or hides the shift column.
  /// </summary>
  public class FuelAllPolParams : Torlafen.Reports.ReportParams, ILocalizable, IFormInitialize
  {
    #region vars

    /// <summary>
    /// The setter replaces this object and CheckData refills it, so the getter returns the same
    /// instance every time.
    /// </summary>
    private Torlafen.Reports.FuelAllPolParamsObj mReportParams = new FuelAllPolParamsObj();

    #endregion

    #region designer fields

    private System.ComponentModel.IContainer components;
    private FilteredVehiclesTreeView MOTree;
    private ExplorerBar explorerBar1;
    private ExplorerBarGroupItem explorerBarGroupItem3;
    private ExplorerBarGroupItem explorerBarGroupItem2;
    private ExplorerBarGroupItem explorerBarGroupItem1;
    private ControlContainerItem controlContainerItem1;
    private ControlContainerItem controlContainerItem5;
    private VehicleTagsCanv Tags;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox ChBSummaryType;
    private System.Windows.Forms.CheckBox ChBDailyType;
    private ControlContainerItem controlContainerItem6;
    private ComboAggregationValues CBAggreg;
    private System.Windows.Forms.NumericUpDown NUDShiftNr;

    #endregion

    #region constructors

    public FuelAllPolParams() : base()
    {
      InitializeComponent();
      Localize();
      DoubleBuffered = true;
    }

    #endregion

    #region ILocalizable Members

    public void Localize()
    {
      TorlafenLocalizer l = LC.Localizer;
    }

    #endregion

    #region IReport members

    /// <summary>
    /// wczytanie par. na formularz
    /// </summary>
    /// <param name="par"></param>
    public override void SetContent(IReportParameters par)
    {
      if (par == null)
        return;
      // The base class loads the date range before the vehicle and tag choices.
      base.SetContent(par); // inicjacja daty od-do

      // par must be a FuelAllPolParamsObj; with any other type pRP is null and the next line
      // throws.
      FuelAllPolParamsObj pRP = par as FuelAllPolParamsObj;

      Tags.CheckedAll = pRP.AllCars;
      // After InitContent has hooked the handler, this raises OnUseShiftsChanged and updates
      // NUDShiftNr.Enabled when the value changes.
      ChBSummaryType.Checked = pRP.UseShifts;
      // The control allows 0 to 10; a value outside that range throws ArgumentOutOfRangeException.
      NUDShiftNr.Value = pRP.ShiftNr;
      ChBDailyType.Checked = pRP.WithDays;
      CBAggreg.SelectedID = pRP.AggValue;

      MOTree.CheckObjects(pRP.MOList);
  
    }

    /// <summary>
    /// pobranie i kontrola parametrów z formularza
    /// </summary>
    [Browsable(false)]
    public override IReportParameters Parameters
    {
      get
      {
        // Returns null in the designer so no validation or message boxes run there.
        if (DesignMode) return null;

        // Null tells the caller the choices are incomplete; a warning has already been shown.
        if (!CheckData())
          return null;

        return mReportParams;
      }
      set
      {
        // Keeps the caller's object; CheckData later writes the form values into this same
        // instance, which the getter returns.
        mReportParams = (FuelAllPolParamsObj)value;
        // With null, SetContent returns at once and CheckData later creates a fresh object.
        this.SetContent((IReportParameters)value);
      }
    }

    #endregion

    private void explorerBarGroupItem1_Click(object sender, EventArgs e)
    {
      var item = sender as ExplorerBarGroupItem;
      if(item == null) return;

      // All three groups share this handler. Collapsing a group changes nothing else, while
      // expanding one collapses the others, so only one group is open at a time.
      if (!item.Expanded)
        return;

      foreach (ExplorerBarGroupItem it in explorerBar1.Groups)
      {
        // The clicked group is found by name.
        if (it.Name.Equals(item.Name)) it.Expanded = true;
        else it.Expanded = false;
      }

    }

    private void InitColors()
    {
      // ustawienie kolorów formatki
      explorerBar1.ThemeAware = false;
      // Runtime colors replace the designer ones. The bar's background follows the date panel.
      explorerBar1.BackStyle.BackColor = this.BackPanelDt.Style.BackColor1.Color;
      explorerBar1.BackStyle.BackColor2 = this.BackPanelDt.Style.BackColor2.Color;

      foreach (ExplorerBarGroupItem item in explorerBar1.Groups)
      {
        item.TitleStyle.TextColor = System.Drawing.Color.Black;
        item.TitleHotStyle.TextColor = System.Drawing.Color.Brown;

        item.TitleStyle.BackColor = System.Drawing.SystemColors.ActiveBorder;
        item.TitleStyle.BackColor2 = System.Drawing.SystemColors.ActiveBorder;

        item.TitleHotStyle.BackColor = System.Drawing.SystemColors.ActiveCaption;
        item.TitleHotStyle.BackColor2 = System.Drawing.SystemColors.ActiveCaption;

        // The expand colors follow the title colors set just above.
        item.ExpandBackColor = item.TitleStyle.BackColor2;
        item.ExpandHotBackColor = item.TitleStyle.BackColor;
        item.ExpandHotForeColor = item.TitleStyle.TextColor;
      }
    }

    #region IFormInit Members

    public override bool InitContent()
    {
      InitColors();

      // The car data cache is refreshed before the vehicle tree is initialized.
      AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.CarData);
      MOTree.Initialize();
      DtRange.ShowTime = false;
      Tags.InitControl();

      CBAggreg.RefreshCombo(false);
      CBAggreg.SelectedID = 1;
      // FuelAllPolTable reads the same key for its shift column.
      ChBSummaryType.Checked = AGS.Config.GetValue("/Reports/FuelAllPol/UseShifts", false);
      // Hooked after the stored value is set, so that initial value raises no OnUseShiftsChanged.
      ChBSummaryType.CheckedChanged += new EventHandler(ChBUseShifts_CheckedChanged);

      SetDefaultDates("FUELALL_POL");
      return true;
    }
    #endregion

    /// <summary>Raised when the shifts are switched on or off.</summary>
    public event UseShiftsDelegate OnUseShiftsChanged;

    private void ChBUseShifts_CheckedChanged(object sender, EventArgs e)
    {
      // The shift number can be edited only while shifts are on.
      NUDShiftNr.Enabled = ChBSummaryType.Checked;
      if (OnUseShiftsChanged != null)
        OnUseShiftsChanged(this, ChBSummaryType.Checked);
    }

    #region utils
    /// <summary>
    /// Copies the form into mReportParams and checks it. Fields written before a failing check stay
    /// overwritten.
    /// </summary>
    private bool CheckData()
    {
      // Null can come from the setter; a fresh object is created then.
      if (mReportParams == null)
        mReportParams = new FuelAllPolParamsObj();

      // The dates are taken in UTC.
      mReportParams.DateStart = DtRange.StartUTC;
      mReportParams.DateStop = DtRange.StopUTC;

      mReportParams.MOList = MOTree.GetCheckedObjectsIDs().ToList();
      if (mReportParams.MOList == null)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }

      // An empty vehicle selection is rejected.
      if (mReportParams.MOList.Count < 1)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }

      // AllCars comes from the tag control's "check all" state.
      mReportParams.AllCars = Tags.CheckedAll;
      mReportParams.TagsList = Tags.SelectedTagsList;
      mReportParams.TagsNames = Tags.SelectedTagsNames;

      // A tag filter with no tags picked is rejected unless all cars are chosen.
      if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }

      // With no aggregation chosen, a warning is shown and the form is rejected.
      if (!CBAggreg.SelectedID.HasValue)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedAgg"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      mReportParams.AggValue = CBAggreg.SelectedID.Value;
      mReportParams.UseShifts = ChBSummaryType.Checked;
      // 0 takes every shift.
      mReportParams.ShiftNr = (int)NUDShiftNr.Value;
      mReportParams.WithDays = ChBDailyType.Checked;
      // The flag is saved only after every check passes, so a rejected form leaves the stored
      // value unchanged.
      AGS.Config.PutValue("/Reports/FuelAllPol/UseShifts", mReportParams.UseShifts);

      return true;
    }

    #endregion

    #region designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.MOTree = new FilteredVehiclesTreeView();
      this.explorerBar1 = new ExplorerBar();
      this.panel1 = new System.Windows.Forms.Panel();
      this.ChBSummaryType = new System.Windows.Forms.CheckBox();
      this.ChBDailyType = new System.Windows.Forms.CheckBox();
      this.CBAggreg = new ComboAggregationValues();
      this.NUDShiftNr = new System.Windows.Forms.NumericUpDown();
      this.Tags = new VehicleTagsCanv();
      this.explorerBarGroupItem2 = new ExplorerBarGroupItem();
      this.controlContainerItem6 = new ControlContainerItem();
      this.explorerBarGroupItem1 = new ExplorerBarGroupItem();
      this.controlContainerItem1 = new ControlContainerItem();
      this.explorerBarGroupItem3 = new ExplorerBarGroupItem();
      this.controlContainerItem5 = new ControlContainerItem();
      this.BackPanelDt.SuspendLayout();
      this.BackPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
      this.explorerBar1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // BackPanelDt
      // 
      this.BackPanelDt.Size = new System.Drawing.Size(306, 130);
      this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanelDt.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
      this.BackPanelDt.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
      this.BackPanelDt.Style.GradientAngle = 90;
      // 
      // BackPanel
      // 
      this.BackPanel.Controls.Add(this.explorerBar1);
      this.BackPanel.Size = new System.Drawing.Size(306, 593);
      this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
      this.BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
      this.BackPanel.Style.GradientAngle = 90;
      // 
      // DtRangeCanv
      // 
      this.DtRangeCanv.PeriodCombo = EPeriods.FullWeek;
      this.DtRangeCanv.ShowTime = false;
      this.DtRangeCanv.Size = new System.Drawing.Size(306, 130);
      // 
      // MOTree
      // 
      this.MOTree.Location = new System.Drawing.Point(10, 107);
      this.MOTree.Name = "MOTree";
      this.MOTree.Size = new System.Drawing.Size(286, 400);
      this.MOTree.TabIndex = 49;
      // 
      // explorerBar1
      // 
      this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.explorerBar1.AnimationEnabled = false;
      this.explorerBar1.AnimationTime = 1000;
      this.explorerBar1.BackColor = System.Drawing.SystemColors.Control;
      this.explorerBar1.BackStyle.BackColor2SchemePart = eColorSchemePart.ExplorerBarBackground2;
      this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
      this.explorerBar1.BackStyle.BackColorSchemePart = eColorSchemePart.ExplorerBarBackground;
      this.explorerBar1.BackStyle.Class = "";
      this.explorerBar1.BackStyle.CornerType = eCornerType.Square;
      this.explorerBar1.Controls.Add(this.panel1);
      this.explorerBar1.Controls.Add(this.MOTree);
      this.explorerBar1.Controls.Add(this.Tags);
      this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
      this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.explorerBar1.GroupImages = null;
      this.explorerBar1.Groups.AddRange(new BaseItem[] {
            this.explorerBarGroupItem2,
            this.explorerBarGroupItem1,
            this.explorerBarGroupItem3});
      this.explorerBar1.GroupSpacing = 5;
      this.explorerBar1.Images = null;
      this.explorerBar1.Location = new System.Drawing.Point(0, 0);
      this.explorerBar1.Name = "explorerBar1";
      this.explorerBar1.Size = new System.Drawing.Size(306, 593);
      this.explorerBar1.StockStyle = eExplorerBarStockStyle.BlueSpecial;
      this.explorerBar1.TabIndex = 0;
      this.explorerBar1.Text = "explorerBar1";
      // 
      // panel1
      // 
      this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.panel1.BackColor = System.Drawing.Color.Transparent;
      this.panel1.Controls.Add(this.ChBSummaryType);
      this.panel1.Controls.Add(this.ChBDailyType);
      this.panel1.Controls.Add(this.CBAggreg);
      this.panel1.Controls.Add(this.NUDShiftNr);
      this.CBAggreg.Location = new System.Drawing.Point(3, 46);
      this.CBAggreg.Name = "CBAggreg";
      this.CBAggreg.Size = new System.Drawing.Size(270, 22);
      this.CBAggreg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.NUDShiftNr.Location = new System.Drawing.Point(160, 3);
      this.NUDShiftNr.Name = "NUDShiftNr";
      this.NUDShiftNr.Size = new System.Drawing.Size(50, 20);
      this.NUDShiftNr.Maximum = 10;
      this.NUDShiftNr.Enabled = false;
      this.panel1.Location = new System.Drawing.Point(10, 29);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(286, 72);
      this.panel1.TabIndex = 2;
      // 
      // ChBSummaryType
      // 
      this.ChBSummaryType.AutoSize = true;
      this.ChBSummaryType.Location = new System.Drawing.Point(3, 5);
      this.ChBSummaryType.Name = "ChBSummaryType";
      this.ChBSummaryType.Size = new System.Drawing.Size(131, 17);
      this.ChBSummaryType.TabIndex = 5;
      this.ChBSummaryType.Text = "Zmiany";
      this.ChBSummaryType.UseVisualStyleBackColor = true;
      // 
      // ChBDailyType
      // 
      this.ChBDailyType.AutoSize = true;
      this.ChBDailyType.Location = new System.Drawing.Point(3, 24);
      this.ChBDailyType.Name = "ChBDailyType";
      this.ChBDailyType.Size = new System.Drawing.Size(124, 17);
      this.ChBDailyType.TabIndex = 4;
      this.ChBDailyType.Text = "Czas z dniami";
      this.ChBDailyType.UseVisualStyleBackColor = true;
      // 
      // Tags
      // 
      this.Tags.CheckedAll = false;
      this.Tags.Location = new System.Drawing.Point(10, 57);
      this.Tags.Name = "Tags";
      this.Tags.Size = new System.Drawing.Size(360, 204);
      this.Tags.TabIndex = 50;
      this.Tags.TagsInter = false;
      this.Tags.TagsSumm = true;
      // 
      // explorerBarGroupItem2
      // 
      this.explorerBarGroupItem2.BackStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 236);
      this.explorerBarGroupItem2.BackStyle.BorderBottom = eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderBottomWidth = 1;
      this.explorerBarGroupItem2.BackStyle.BorderColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.BackStyle.BorderLeft = eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderLeftWidth = 1;
      this.explorerBarGroupItem2.BackStyle.BorderRight = eStyleBorderType.Solid;
      this.explorerBarGroupItem2.BackStyle.BorderRightWidth = 1;
      this.explorerBarGroupItem2.BackStyle.Class = "";
      this.explorerBarGroupItem2.BackStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem2.Cursor = System.Windows.Forms.Cursors.Default;
      this.explorerBarGroupItem2.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
      this.explorerBarGroupItem2.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
      this.explorerBarGroupItem2.Expanded = true;
      this.explorerBarGroupItem2.ExpandForeColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
      this.explorerBarGroupItem2.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
      this.explorerBarGroupItem2.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
      this.explorerBarGroupItem2.Name = "explorerBarGroupItem2";
      this.explorerBarGroupItem2.SubItems.AddRange(new BaseItem[] {
            this.controlContainerItem6});
      this.explorerBarGroupItem2.Text = "Rodzaj raportu";
      this.explorerBarGroupItem2.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem2.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem2.TitleHotStyle.Class = "";
      this.explorerBarGroupItem2.TitleHotStyle.CornerDiameter = 3;
      this.explorerBarGroupItem2.TitleHotStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
      this.explorerBarGroupItem2.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem2.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem2.TitleStyle.Class = "";
      this.explorerBarGroupItem2.TitleStyle.CornerDiameter = 3;
      this.explorerBarGroupItem2.TitleStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem2.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem2.TitleStyle.TextColor = System.Drawing.Color.White;
      this.explorerBarGroupItem2.XPSpecialGroup = true;
      this.explorerBarGroupItem2.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
      // 
      // controlContainerItem6
      // 
      this.controlContainerItem6.AllowItemResize = true;
      this.controlContainerItem6.Control = this.panel1;
      this.controlContainerItem6.MenuVisibility = eMenuVisibility.VisibleAlways;
      this.controlContainerItem6.Name = "controlContainerItem6";
      // 
      // explorerBarGroupItem1
      // 
      this.explorerBarGroupItem1.BackStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 236);
      this.explorerBarGroupItem1.BackStyle.BorderBottom = eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderBottomWidth = 1;
      this.explorerBarGroupItem1.BackStyle.BorderColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.BackStyle.BorderLeft = eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderLeftWidth = 1;
      this.explorerBarGroupItem1.BackStyle.BorderRight = eStyleBorderType.Solid;
      this.explorerBarGroupItem1.BackStyle.BorderRightWidth = 1;
      this.explorerBarGroupItem1.BackStyle.Class = "";
      this.explorerBarGroupItem1.BackStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem1.Cursor = System.Windows.Forms.Cursors.Default;
      this.explorerBarGroupItem1.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
      this.explorerBarGroupItem1.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
      this.explorerBarGroupItem1.Expanded = true;
      this.explorerBarGroupItem1.ExpandForeColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
      this.explorerBarGroupItem1.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
      this.explorerBarGroupItem1.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
      this.explorerBarGroupItem1.Name = "explorerBarGroupItem1";
      this.explorerBarGroupItem1.SubItems.AddRange(new BaseItem[] {
            this.controlContainerItem1});
      this.explorerBarGroupItem1.Text = "Pojazdy";
      this.explorerBarGroupItem1.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem1.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem1.TitleHotStyle.Class = "";
      this.explorerBarGroupItem1.TitleHotStyle.CornerDiameter = 3;
      this.explorerBarGroupItem1.TitleHotStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
      this.explorerBarGroupItem1.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem1.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem1.TitleStyle.Class = "";
      this.explorerBarGroupItem1.TitleStyle.CornerDiameter = 3;
      this.explorerBarGroupItem1.TitleStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem1.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem1.TitleStyle.TextColor = System.Drawing.Color.White;
      this.explorerBarGroupItem1.XPSpecialGroup = true;
      this.explorerBarGroupItem1.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
      // 
      // controlContainerItem1
      // 
      this.controlContainerItem1.AllowItemResize = true;
      this.controlContainerItem1.Control = this.MOTree;
      this.controlContainerItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
      this.controlContainerItem1.Name = "controlContainerItem1";
      this.controlContainerItem1.Stretch = true;
      // 
      // explorerBarGroupItem3
      // 
      this.explorerBarGroupItem3.BackStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 236);
      this.explorerBarGroupItem3.BackStyle.BorderBottom = eStyleBorderType.Solid;
      this.explorerBarGroupItem3.BackStyle.BorderBottomWidth = 1;
      this.explorerBarGroupItem3.BackStyle.BorderColor = System.Drawing.Color.White;
      this.explorerBarGroupItem3.BackStyle.BorderLeft = eStyleBorderType.Solid;
      this.explorerBarGroupItem3.BackStyle.BorderLeftWidth = 1;
      this.explorerBarGroupItem3.BackStyle.BorderRight = eStyleBorderType.Solid;
      this.explorerBarGroupItem3.BackStyle.BorderRightWidth = 1;
      this.explorerBarGroupItem3.BackStyle.Class = "";
      this.explorerBarGroupItem3.BackStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem3.Cursor = System.Windows.Forms.Cursors.Default;
      this.explorerBarGroupItem3.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
      this.explorerBarGroupItem3.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
      this.explorerBarGroupItem3.ExpandForeColor = System.Drawing.Color.White;
      this.explorerBarGroupItem3.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
      this.explorerBarGroupItem3.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
      this.explorerBarGroupItem3.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
      this.explorerBarGroupItem3.Name = "explorerBarGroupItem3";
      this.explorerBarGroupItem3.SubItems.AddRange(new BaseItem[] {
            this.controlContainerItem5});
      this.explorerBarGroupItem3.Text = "Tagi pojazdów";
      this.explorerBarGroupItem3.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem3.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem3.TitleHotStyle.Class = "";
      this.explorerBarGroupItem3.TitleHotStyle.CornerDiameter = 3;
      this.explorerBarGroupItem3.TitleHotStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem3.TitleHotStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem3.TitleHotStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem3.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
      this.explorerBarGroupItem3.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
      this.explorerBarGroupItem3.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
      this.explorerBarGroupItem3.TitleStyle.Class = "";
      this.explorerBarGroupItem3.TitleStyle.CornerDiameter = 3;
      this.explorerBarGroupItem3.TitleStyle.CornerType = eCornerType.Square;
      this.explorerBarGroupItem3.TitleStyle.CornerTypeTopLeft = eCornerType.Rounded;
      this.explorerBarGroupItem3.TitleStyle.CornerTypeTopRight = eCornerType.Rounded;
      this.explorerBarGroupItem3.TitleStyle.TextColor = System.Drawing.Color.White;
      this.explorerBarGroupItem3.XPSpecialGroup = true;
      this.explorerBarGroupItem3.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
      // 
      // controlContainerItem5
      // 
      this.controlContainerItem5.AllowItemResize = true;
      this.controlContainerItem5.Control = this.Tags;
      this.controlContainerItem5.MenuVisibility = eMenuVisibility.VisibleAlways;
      this.controlContainerItem5.Name = "controlContainerItem5";
      this.controlContainerItem5.Stretch = true;
      // 
      // FuelAllPolParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(306, 723);
      this.Name = "FuelAllPolParams";
      this.Text = "FuelAllPolParams";
      this.BackPanelDt.ResumeLayout(false);
      this.BackPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
      this.explorerBar1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
