namespace Torlafen.Service
{
  partial class FuelAggregParams
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuelAggregParams));
      this.ToolBar = new DevComponents.DotNetBar.Bar();
      this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
      this.BItemAddNew = new DevComponents.DotNetBar.ButtonItem();
      this.BItemAddCopy = new DevComponents.DotNetBar.ButtonItem();
      this.BItemEdit = new DevComponents.DotNetBar.ButtonItem();
      this.BItemRecalc = new DevComponents.DotNetBar.ButtonItem();
      this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
      this.BItemSendParams = new DevComponents.DotNetBar.ButtonItem();
      this.BItemGetParams = new DevComponents.DotNetBar.ButtonItem();
      this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
      this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.VehiclesList = new Torlafen.CommonComp.MObjectList();
      this.panel1 = new System.Windows.Forms.Panel();
      this.TBoxFilter = new System.Windows.Forms.TextBox();
      this.LabelSearch = new System.Windows.Forms.Label();
      this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.TBoxAggValue = new System.Windows.Forms.TextBox();
      this.LabelAggForAgg = new System.Windows.Forms.Label();
      this.TBoxAvgDataPoints = new System.Windows.Forms.TextBox();
      this.LabelAvgDataPoints = new System.Windows.Forms.Label();
      this.ChBoxAvgData = new System.Windows.Forms.CheckBox();
      this.BtnEditGradeSummary = new System.Windows.Forms.Button();
      this.doNotRemove = new System.Windows.Forms.Label();
      this.LabelWorkTimeUnit = new System.Windows.Forms.Label();
      this.LabelWorkTime = new System.Windows.Forms.Label();
      this.TBoxWorkTime = new System.Windows.Forms.TextBox();
      this.BtnEditAggreg = new System.Windows.Forms.Button();
      this.TBoxAggregEnd = new System.Windows.Forms.TextBox();
      this.LabelAggregEnd = new System.Windows.Forms.Label();
      this.TBoxMovePriority = new System.Windows.Forms.TextBox();
      this.LabelMovePriority = new System.Windows.Forms.Label();
      this.TBoxGradeMatrix = new System.Windows.Forms.TextBox();
      this.LabelGradeMatrix = new System.Windows.Forms.Label();
      this.LabelValueErrorALRUnit = new System.Windows.Forms.Label();
      this.TBoxValueErrorALR = new System.Windows.Forms.TextBox();
      this.LabelValueErrorALR = new System.Windows.Forms.Label();
      this.LabelValueErrorUnit = new System.Windows.Forms.Label();
      this.TBoxValueError = new System.Windows.Forms.TextBox();
      this.LabelValueError = new System.Windows.Forms.Label();
      this.LabelTimeAccuracyUnit = new System.Windows.Forms.Label();
      this.TBoxTimeAccuracy = new System.Windows.Forms.TextBox();
      this.LabelTimeAccuracy = new System.Windows.Forms.Label();
      this.LabelSpeedDisturbedUnit = new System.Windows.Forms.Label();
      this.TBoxSpeedDisturbed = new System.Windows.Forms.TextBox();
      this.LabelSpeedDisturbed = new System.Windows.Forms.Label();
      this.LabelMaxValueErrorUnit = new System.Windows.Forms.Label();
      this.TBoxMaxValueError = new System.Windows.Forms.TextBox();
      this.LabelMaxValueError = new System.Windows.Forms.Label();
      this.LabelAcceptLinesRateUnit = new System.Windows.Forms.Label();
      this.TBoxAcceptLinesRate = new System.Windows.Forms.TextBox();
      this.LabelAcceptLinesRate = new System.Windows.Forms.Label();
      this.BtnEditGradeParams = new System.Windows.Forms.Button();
      this.BLineGradeParams = new Torlafen.Kernel.BevelLine();
      this.TBoxWorkFilterValue = new System.Windows.Forms.TextBox();
      this.TBoxVoltageFilterValue = new System.Windows.Forms.TextBox();
      this.TBoxMoveFilterValue = new System.Windows.Forms.TextBox();
      this.TBoxBreakCount = new System.Windows.Forms.TextBox();
      this.LabelBreakCount = new System.Windows.Forms.Label();
      this.LabelCommonValueUnit = new System.Windows.Forms.Label();
      this.TBoxCommonValue = new System.Windows.Forms.TextBox();
      this.LabelCommonValue = new System.Windows.Forms.Label();
      this.LabelBorderRangeUnit = new System.Windows.Forms.Label();
      this.TBoxBorderRange = new System.Windows.Forms.TextBox();
      this.LabelBorderRange = new System.Windows.Forms.Label();
      this.BtnEditAdvParams = new System.Windows.Forms.Button();
      this.LabelWorkFilterUnit = new System.Windows.Forms.Label();
      this.TBoxWorkFilter = new System.Windows.Forms.TextBox();
      this.LabelWorkFilter = new System.Windows.Forms.Label();
      this.LabelVoltageFilterUnit = new System.Windows.Forms.Label();
      this.TBoxVoltageFilter = new System.Windows.Forms.TextBox();
      this.LabelVoltageFilter = new System.Windows.Forms.Label();
      this.LabelMoveFilterUnit = new System.Windows.Forms.Label();
      this.TBoxMoveFilter = new System.Windows.Forms.TextBox();
      this.LabelMoveFilter = new System.Windows.Forms.Label();
      this.BtnEditFilters = new System.Windows.Forms.Button();
      this.BLineFilters = new Torlafen.Kernel.BevelLine();
      this.LabelCavityMinSpeedUnit = new System.Windows.Forms.Label();
      this.TBoxCavityMinSpeed = new System.Windows.Forms.TextBox();
      this.LabelCavityMinSpeed = new System.Windows.Forms.Label();
      this.LabelAvgPerUnit = new System.Windows.Forms.Label();
      this.TBoxAvgPerSeconds = new System.Windows.Forms.TextBox();
      this.LabelAvgPerSeconds = new System.Windows.Forms.Label();
      this.ChBoxAvgPeripheral = new System.Windows.Forms.CheckBox();
      this.LabelMaxChangeSpeedUnit = new System.Windows.Forms.Label();
      this.LabelMinChangeSpeedUnit = new System.Windows.Forms.Label();
      this.TBoxMinChangeSpeed = new System.Windows.Forms.TextBox();
      this.LabelMinChangeSpeed = new System.Windows.Forms.Label();
      this.TBoxMaxChangeSpeed = new System.Windows.Forms.TextBox();
      this.LabelMaxChangeSpeed = new System.Windows.Forms.Label();
      this.TBoxLevelSize = new System.Windows.Forms.TextBox();
      this.LabelLevelSize = new System.Windows.Forms.Label();
      this.TBoxLevelAccuracy = new System.Windows.Forms.TextBox();
      this.LabelLevelAccuracy = new System.Windows.Forms.Label();
      this.LabelThresholdUnit = new System.Windows.Forms.Label();
      this.TBoxChangeThreshold = new System.Windows.Forms.TextBox();
      this.LabelChangeThreshold = new System.Windows.Forms.Label();
      this.TBoxChangePoints = new System.Windows.Forms.TextBox();
      this.LabelChangePoints = new System.Windows.Forms.Label();
      this.LabelCapacityUnit = new System.Windows.Forms.Label();
      this.LabelIntervalUnit = new System.Windows.Forms.Label();
      this.BLineVechicle = new Torlafen.Kernel.BevelLine();
      this.ChBoxAggregActive = new System.Windows.Forms.CheckBox();
      this.CBoxAggregations = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      this.LabelAggregStart = new System.Windows.Forms.Label();
      this.CBoxFuelParameters = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      this.LabelFuelParameter = new System.Windows.Forms.Label();
      this.BtnEditMainParams = new System.Windows.Forms.Button();
      this.ChBoxAuto = new System.Windows.Forms.CheckBox();
      this.TBoxMeasInterval = new System.Windows.Forms.TextBox();
      this.LabelMeasInterval = new System.Windows.Forms.Label();
      this.BtnEditVechicle = new System.Windows.Forms.Button();
      this.TBoxCapacity = new System.Windows.Forms.TextBox();
      this.LabelCapacity = new System.Windows.Forms.Label();
      this.BLineAdvancedParams = new Torlafen.Kernel.BevelLine();
      this.BLineMainParams = new Torlafen.Kernel.BevelLine();
      this.BLineFuelAggregation = new Torlafen.Kernel.BevelLine();
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.ToolBar.SuspendLayout();
      this.panelEx1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
      this.panel1.SuspendLayout();
      this.panelEx2.SuspendLayout();
      this.SuspendLayout();
      // 
      // ToolBar
      // 
      this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.ToolBar.AntiAlias = true;
      this.ToolBar.Controls.Add(this.CBTreeUnits);
      this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
      this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.BItemAddNew,
            this.BItemAddCopy,
            this.BItemEdit,
            this.BItemRecalc,
            this.BItemDel,
            this.BItemSendParams,
            this.BItemGetParams,
            this.BItemHelp});
      this.ToolBar.Location = new System.Drawing.Point(0, 0);
      this.ToolBar.Name = "ToolBar";
      this.ToolBar.RoundCorners = false;
      this.ToolBar.Size = new System.Drawing.Size(935, 27);
      this.ToolBar.Stretch = true;
      this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.ToolBar.TabIndex = 0;
      this.ToolBar.TabStop = false;
      this.ToolBar.Text = "bar1";
      // 
      // CBTreeUnits
      // 
      this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
      this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
      this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.CBTreeUnits.ButtonDropDown.Visible = true;
      this.CBTreeUnits.ImageIndex = 0;
      this.CBTreeUnits.LicenseKey = "DOTNETBAR-LICENSE-KEY";
      this.CBTreeUnits.Location = new System.Drawing.Point(3, 2);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnit = null;
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.ShowFindTextBox = true;
      this.CBTreeUnits.Size = new System.Drawing.Size(220, 22);
      this.CBTreeUnits.TabIndex = 10003;
      this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
      this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
      this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.OnOrgUnitChanged);
      // 
      // controlContainerItem1
      // 
      this.controlContainerItem1.AllowItemResize = false;
      this.controlContainerItem1.Control = this.CBTreeUnits;
      this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
      this.controlContainerItem1.Name = "controlContainerItem1";
      // 
      // BItemAddNew
      // 
      this.BItemAddNew.BeginGroup = true;
      this.BItemAddNew.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemAddNew.Name = "BItemAddNew";
      this.BItemAddNew.Click += new System.EventHandler(this.OnBtnAddNewClick);
      // 
      // BItemAddCopy
      // 
      this.BItemAddCopy.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemAddCopy.Name = "BItemAddCopy";
      this.BItemAddCopy.Click += new System.EventHandler(this.OnBtnAddCopyClick);
      // 
      // BItemEdit
      // 
      this.BItemEdit.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemEdit.Name = "BItemEdit";
      this.BItemEdit.Click += new System.EventHandler(this.OnBtnEditClick);
      // 
      // BItemRecalc
      // 
      this.BItemRecalc.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemRecalc.Name = "BItemRecalc";
      this.BItemRecalc.Click += new System.EventHandler(this.OnBtnRecalcClick);
      // 
      // BItemDel
      // 
      this.BItemDel.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemDel.Name = "BItemDel";
      this.BItemDel.Click += new System.EventHandler(this.OnBtnDelClick);
      // 
      // BItemSendParams
      // 
      this.BItemSendParams.BeginGroup = true;
      this.BItemSendParams.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemSendParams.Name = "BItemSendParams";
      this.BItemSendParams.Text = "Wyślij parametry";
      this.BItemSendParams.Click += new System.EventHandler(this.OnBtnSendParamsClick);
      // 
      // BItemGetParams
      // 
      this.BItemGetParams.Image = Torlafen.Service.Properties.Resources.FStatus16;
      this.BItemGetParams.Name = "BItemGetParams";
      this.BItemGetParams.Text = "Pobierz parametry";
      this.BItemGetParams.Click += new System.EventHandler(this.OnBtnGetParamsClick);
      // 
      // BItemHelp
      // 
      this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
      this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.BItemHelp.Name = "BItemHelp";
      this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
      // 
      // Tooltips
      // 
      this.Tooltips.HoverDelayMultiplier = 1;
      this.Tooltips.IgnoreFormActiveState = true;
      this.Tooltips.LicenseKey = "DOTNETBAR-LICENSE-KEY";
      this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx1.Controls.Add(this.VehiclesList);
      this.panelEx1.Controls.Add(this.panel1);
      this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelEx1.Location = new System.Drawing.Point(0, 27);
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Size = new System.Drawing.Size(229, 763);
      this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      this.panelEx1.TabIndex = 110;
      // 
      // VehiclesList
      // 
      this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(225, 238, 255);
      this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.VehiclesList.EnableWordWrap = true;
      this.VehiclesList.FullRowSelect = true;
      this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.VehiclesList.Location = new System.Drawing.Point(0, 0);
      this.VehiclesList.Name = "VehiclesList";
      this.VehiclesList.OnlyEPP = false;
      this.VehiclesList.SelectedVehicle = -1;
      this.VehiclesList.SelectionForeColor = System.Drawing.Color.Black;
      this.VehiclesList.ShowArchived = false;
      this.VehiclesList.ShowCarerMO = false;
      this.VehiclesList.Size = new System.Drawing.Size(229, 735);
      this.VehiclesList.TabIndex = 6;
      this.VehiclesList.Text = "mObjectList1";
      this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
      this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnVechicleChanged);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.TBoxFilter);
      this.panel1.Controls.Add(this.LabelSearch);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 735);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(229, 28);
      this.panel1.TabIndex = 5;
      // 
      // TBoxFilter
      // 
      this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
      this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
      this.TBoxFilter.Name = "TBoxFilter";
      this.TBoxFilter.Size = new System.Drawing.Size(175, 20);
      this.TBoxFilter.TabIndex = 1;
      this.TBoxFilter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
      // 
      // LabelSearch
      // 
      this.LabelSearch.AutoSize = true;
      this.LabelSearch.Location = new System.Drawing.Point(5, 7);
      this.LabelSearch.Name = "LabelSearch";
      this.LabelSearch.Size = new System.Drawing.Size(42, 13);
      this.LabelSearch.TabIndex = 0;
      this.LabelSearch.Text = "Szukaj:";
      // 
      // expandableSplitter1
      // 
      this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
      this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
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
      this.expandableSplitter1.Location = new System.Drawing.Point(229, 27);
      this.expandableSplitter1.Name = "expandableSplitter1";
      this.expandableSplitter1.Size = new System.Drawing.Size(5, 763);
      this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
      this.expandableSplitter1.TabIndex = 111;
      this.expandableSplitter1.TabStop = false;
      // 
      // panelEx2
      // 
      this.panelEx2.AutoScroll = true;
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx2.Controls.Add(this.TBoxAggValue);
      this.panelEx2.Controls.Add(this.LabelAggForAgg);
      this.panelEx2.Controls.Add(this.TBoxAvgDataPoints);
      this.panelEx2.Controls.Add(this.LabelAvgDataPoints);
      this.panelEx2.Controls.Add(this.ChBoxAvgData);
      this.panelEx2.Controls.Add(this.BtnEditGradeSummary);
      this.panelEx2.Controls.Add(this.doNotRemove);
      this.panelEx2.Controls.Add(this.LabelWorkTimeUnit);
      this.panelEx2.Controls.Add(this.LabelWorkTime);
      this.panelEx2.Controls.Add(this.TBoxWorkTime);
      this.panelEx2.Controls.Add(this.BtnEditAggreg);
      this.panelEx2.Controls.Add(this.TBoxAggregEnd);
      this.panelEx2.Controls.Add(this.LabelAggregEnd);
      this.panelEx2.Controls.Add(this.TBoxMovePriority);
      this.panelEx2.Controls.Add(this.LabelMovePriority);
      this.panelEx2.Controls.Add(this.TBoxGradeMatrix);
      this.panelEx2.Controls.Add(this.LabelGradeMatrix);
      this.panelEx2.Controls.Add(this.LabelValueErrorALRUnit);
      this.panelEx2.Controls.Add(this.TBoxValueErrorALR);
      this.panelEx2.Controls.Add(this.LabelValueErrorALR);
      this.panelEx2.Controls.Add(this.LabelValueErrorUnit);
      this.panelEx2.Controls.Add(this.TBoxValueError);
      this.panelEx2.Controls.Add(this.LabelValueError);
      this.panelEx2.Controls.Add(this.LabelTimeAccuracyUnit);
      this.panelEx2.Controls.Add(this.TBoxTimeAccuracy);
      this.panelEx2.Controls.Add(this.LabelTimeAccuracy);
      this.panelEx2.Controls.Add(this.LabelSpeedDisturbedUnit);
      this.panelEx2.Controls.Add(this.TBoxSpeedDisturbed);
      this.panelEx2.Controls.Add(this.LabelSpeedDisturbed);
      this.panelEx2.Controls.Add(this.LabelMaxValueErrorUnit);
      this.panelEx2.Controls.Add(this.TBoxMaxValueError);
      this.panelEx2.Controls.Add(this.LabelMaxValueError);
      this.panelEx2.Controls.Add(this.LabelAcceptLinesRateUnit);
      this.panelEx2.Controls.Add(this.TBoxAcceptLinesRate);
      this.panelEx2.Controls.Add(this.LabelAcceptLinesRate);
      this.panelEx2.Controls.Add(this.BtnEditGradeParams);
      this.panelEx2.Controls.Add(this.BLineGradeParams);
      this.panelEx2.Controls.Add(this.TBoxWorkFilterValue);
      this.panelEx2.Controls.Add(this.TBoxVoltageFilterValue);
      this.panelEx2.Controls.Add(this.TBoxMoveFilterValue);
      this.panelEx2.Controls.Add(this.TBoxBreakCount);
      this.panelEx2.Controls.Add(this.LabelBreakCount);
      this.panelEx2.Controls.Add(this.LabelCommonValueUnit);
      this.panelEx2.Controls.Add(this.TBoxCommonValue);
      this.panelEx2.Controls.Add(this.LabelCommonValue);
      this.panelEx2.Controls.Add(this.LabelBorderRangeUnit);
      this.panelEx2.Controls.Add(this.TBoxBorderRange);
      this.panelEx2.Controls.Add(this.LabelBorderRange);
      this.panelEx2.Controls.Add(this.BtnEditAdvParams);
      this.panelEx2.Controls.Add(this.LabelWorkFilterUnit);
      this.panelEx2.Controls.Add(this.TBoxWorkFilter);
      this.panelEx2.Controls.Add(this.LabelWorkFilter);
      this.panelEx2.Controls.Add(this.LabelVoltageFilterUnit);
      this.panelEx2.Controls.Add(this.TBoxVoltageFilter);
      this.panelEx2.Controls.Add(this.LabelVoltageFilter);
      this.panelEx2.Controls.Add(this.LabelMoveFilterUnit);
      this.panelEx2.Controls.Add(this.TBoxMoveFilter);
      this.panelEx2.Controls.Add(this.LabelMoveFilter);
      this.panelEx2.Controls.Add(this.BtnEditFilters);
      this.panelEx2.Controls.Add(this.BLineFilters);
      this.panelEx2.Controls.Add(this.LabelCavityMinSpeedUnit);
      this.panelEx2.Controls.Add(this.TBoxCavityMinSpeed);
      this.panelEx2.Controls.Add(this.LabelCavityMinSpeed);
      this.panelEx2.Controls.Add(this.LabelAvgPerUnit);
      this.panelEx2.Controls.Add(this.TBoxAvgPerSeconds);
      this.panelEx2.Controls.Add(this.LabelAvgPerSeconds);
      this.panelEx2.Controls.Add(this.ChBoxAvgPeripheral);
      this.panelEx2.Controls.Add(this.LabelMaxChangeSpeedUnit);
      this.panelEx2.Controls.Add(this.LabelMinChangeSpeedUnit);
      this.panelEx2.Controls.Add(this.TBoxMinChangeSpeed);
      this.panelEx2.Controls.Add(this.LabelMinChangeSpeed);
      this.panelEx2.Controls.Add(this.TBoxMaxChangeSpeed);
      this.panelEx2.Controls.Add(this.LabelMaxChangeSpeed);
      this.panelEx2.Controls.Add(this.TBoxLevelSize);
      this.panelEx2.Controls.Add(this.LabelLevelSize);
      this.panelEx2.Controls.Add(this.TBoxLevelAccuracy);
      this.panelEx2.Controls.Add(this.LabelLevelAccuracy);
      this.panelEx2.Controls.Add(this.LabelThresholdUnit);
      this.panelEx2.Controls.Add(this.TBoxChangeThreshold);
      this.panelEx2.Controls.Add(this.LabelChangeThreshold);
      this.panelEx2.Controls.Add(this.TBoxChangePoints);
      this.panelEx2.Controls.Add(this.LabelChangePoints);
      this.panelEx2.Controls.Add(this.LabelCapacityUnit);
      this.panelEx2.Controls.Add(this.LabelIntervalUnit);
      this.panelEx2.Controls.Add(this.BLineVechicle);
      this.panelEx2.Controls.Add(this.ChBoxAggregActive);
      this.panelEx2.Controls.Add(this.CBoxAggregations);
      this.panelEx2.Controls.Add(this.LabelAggregStart);
      this.panelEx2.Controls.Add(this.CBoxFuelParameters);
      this.panelEx2.Controls.Add(this.LabelFuelParameter);
      this.panelEx2.Controls.Add(this.BtnEditMainParams);
      this.panelEx2.Controls.Add(this.ChBoxAuto);
      this.panelEx2.Controls.Add(this.TBoxMeasInterval);
      this.panelEx2.Controls.Add(this.LabelMeasInterval);
      this.panelEx2.Controls.Add(this.BtnEditVechicle);
      this.panelEx2.Controls.Add(this.TBoxCapacity);
      this.panelEx2.Controls.Add(this.LabelCapacity);
      this.panelEx2.Controls.Add(this.BLineAdvancedParams);
      this.panelEx2.Controls.Add(this.BLineMainParams);
      this.panelEx2.Controls.Add(this.BLineFuelAggregation);
      this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx2.Location = new System.Drawing.Point(234, 27);
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Size = new System.Drawing.Size(701, 763);
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      this.panelEx2.TabIndex = 112;
      // 
      // TBoxAggValue
      // 
      this.TBoxAggValue.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxAggValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxAggValue.Location = new System.Drawing.Point(170, 88);
      this.TBoxAggValue.MaxLength = 50;
      this.TBoxAggValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxAggValue.Name = "TBoxAggValue";
      this.TBoxAggValue.ReadOnly = true;
      this.TBoxAggValue.Size = new System.Drawing.Size(160, 20);
      this.TBoxAggValue.TabIndex = 260;
      this.TBoxAggValue.TabStop = false;
      // 
      // LabelAggForAgg
      // 
      this.LabelAggForAgg.Location = new System.Drawing.Point(21, 85);
      this.LabelAggForAgg.Name = "LabelAggForAgg";
      this.LabelAggForAgg.Size = new System.Drawing.Size(143, 23);
      this.LabelAggForAgg.TabIndex = 259;
      this.LabelAggForAgg.Text = "Rozliczanie paliwa dla";
      this.LabelAggForAgg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxAvgDataPoints
      // 
      this.TBoxAvgDataPoints.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxAvgDataPoints.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxAvgDataPoints.Location = new System.Drawing.Point(506, 346);
      this.TBoxAvgDataPoints.MaxLength = 50;
      this.TBoxAvgDataPoints.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxAvgDataPoints.Name = "TBoxAvgDataPoints";
      this.TBoxAvgDataPoints.ReadOnly = true;
      this.TBoxAvgDataPoints.Size = new System.Drawing.Size(93, 20);
      this.TBoxAvgDataPoints.TabIndex = 249;
      this.TBoxAvgDataPoints.TabStop = false;
      this.TBoxAvgDataPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelAvgDataPoints
      // 
      this.LabelAvgDataPoints.Location = new System.Drawing.Point(358, 344);
      this.LabelAvgDataPoints.Name = "LabelAvgDataPoints";
      this.LabelAvgDataPoints.Size = new System.Drawing.Size(142, 23);
      this.LabelAvgDataPoints.TabIndex = 250;
      this.LabelAvgDataPoints.Text = "Ilość punktów danych";
      this.LabelAvgDataPoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ChBoxAvgData
      // 
      this.ChBoxAvgData.AutoSize = true;
      this.ChBoxAvgData.Enabled = false;
      this.ChBoxAvgData.Location = new System.Drawing.Point(170, 348);
      this.ChBoxAvgData.Name = "ChBoxAvgData";
      this.ChBoxAvgData.Size = new System.Drawing.Size(120, 17);
      this.ChBoxAvgData.TabIndex = 248;
      this.ChBoxAvgData.Text = "Uśrednianie danych";
      this.ChBoxAvgData.UseVisualStyleBackColor = true;
      // 
      // BtnEditGradeSummary
      // 
      this.BtnEditGradeSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditGradeSummary.Location = new System.Drawing.Point(663, 622);
      this.BtnEditGradeSummary.Name = "BtnEditGradeSummary";
      this.BtnEditGradeSummary.Size = new System.Drawing.Size(26, 23);
      this.BtnEditGradeSummary.TabIndex = 247;
      this.BtnEditGradeSummary.Tag = "";
      this.BtnEditGradeSummary.UseVisualStyleBackColor = true;
      this.BtnEditGradeSummary.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // doNotRemove
      // 
      this.doNotRemove.AutoSize = true;
      this.doNotRemove.Location = new System.Drawing.Point(325, 750);
      this.doNotRemove.Name = "doNotRemove";
      this.doNotRemove.Size = new System.Drawing.Size(34, 13);
      this.doNotRemove.TabIndex = 246;
      this.doNotRemove.Text = "         ";
      // 
      // LabelWorkTimeUnit
      // 
      this.LabelWorkTimeUnit.Location = new System.Drawing.Point(274, 444);
      this.LabelWorkTimeUnit.Name = "LabelWorkTimeUnit";
      this.LabelWorkTimeUnit.Size = new System.Drawing.Size(43, 23);
      this.LabelWorkTimeUnit.TabIndex = 245;
      this.LabelWorkTimeUnit.Text = "[%]";
      this.LabelWorkTimeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelWorkTime
      // 
      this.LabelWorkTime.Location = new System.Drawing.Point(21, 444);
      this.LabelWorkTime.Name = "LabelWorkTime";
      this.LabelWorkTime.Size = new System.Drawing.Size(143, 23);
      this.LabelWorkTime.TabIndex = 244;
      this.LabelWorkTime.Text = "Próg filtra pracy";
      this.LabelWorkTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxWorkTime
      // 
      this.TBoxWorkTime.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxWorkTime.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxWorkTime.Location = new System.Drawing.Point(170, 446);
      this.TBoxWorkTime.MaxLength = 50;
      this.TBoxWorkTime.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxWorkTime.Name = "TBoxWorkTime";
      this.TBoxWorkTime.ReadOnly = true;
      this.TBoxWorkTime.Size = new System.Drawing.Size(98, 20);
      this.TBoxWorkTime.TabIndex = 243;
      this.TBoxWorkTime.TabStop = false;
      this.TBoxWorkTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // BtnEditAggreg
      // 
      this.BtnEditAggreg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditAggreg.Location = new System.Drawing.Point(663, 30);
      this.BtnEditAggreg.Name = "BtnEditAggreg";
      this.BtnEditAggreg.Size = new System.Drawing.Size(26, 23);
      this.BtnEditAggreg.TabIndex = 242;
      this.BtnEditAggreg.Tag = "";
      this.BtnEditAggreg.UseVisualStyleBackColor = true;
      this.BtnEditAggreg.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // TBoxAggregEnd
      // 
      this.TBoxAggregEnd.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxAggregEnd.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxAggregEnd.Location = new System.Drawing.Point(506, 60);
      this.TBoxAggregEnd.MaxLength = 50;
      this.TBoxAggregEnd.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxAggregEnd.Name = "TBoxAggregEnd";
      this.TBoxAggregEnd.ReadOnly = true;
      this.TBoxAggregEnd.Size = new System.Drawing.Size(142, 20);
      this.TBoxAggregEnd.TabIndex = 240;
      this.TBoxAggregEnd.TabStop = false;
      this.TBoxAggregEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelAggregEnd
      // 
      this.LabelAggregEnd.Location = new System.Drawing.Point(392, 58);
      this.LabelAggregEnd.Name = "LabelAggregEnd";
      this.LabelAggregEnd.Size = new System.Drawing.Size(108, 23);
      this.LabelAggregEnd.TabIndex = 241;
      this.LabelAggregEnd.Text = "Koniec agregacji";
      this.LabelAggregEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxMovePriority
      // 
      this.TBoxMovePriority.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMovePriority.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMovePriority.Location = new System.Drawing.Point(504, 598);
      this.TBoxMovePriority.MaxLength = 50;
      this.TBoxMovePriority.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMovePriority.Name = "TBoxMovePriority";
      this.TBoxMovePriority.ReadOnly = true;
      this.TBoxMovePriority.Size = new System.Drawing.Size(144, 20);
      this.TBoxMovePriority.TabIndex = 238;
      this.TBoxMovePriority.TabStop = false;
      // 
      // LabelMovePriority
      // 
      this.LabelMovePriority.Location = new System.Drawing.Point(355, 596);
      this.LabelMovePriority.Name = "LabelMovePriority";
      this.LabelMovePriority.Size = new System.Drawing.Size(143, 23);
      this.LabelMovePriority.TabIndex = 239;
      this.LabelMovePriority.Text = "Priorytet ruchu";
      this.LabelMovePriority.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxGradeMatrix
      // 
      this.TBoxGradeMatrix.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxGradeMatrix.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxGradeMatrix.Location = new System.Drawing.Point(504, 624);
      this.TBoxGradeMatrix.MaxLength = 50;
      this.TBoxGradeMatrix.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxGradeMatrix.Name = "TBoxGradeMatrix";
      this.TBoxGradeMatrix.ReadOnly = true;
      this.TBoxGradeMatrix.Size = new System.Drawing.Size(143, 20);
      this.TBoxGradeMatrix.TabIndex = 236;
      this.TBoxGradeMatrix.TabStop = false;
      // 
      // LabelGradeMatrix
      // 
      this.LabelGradeMatrix.Location = new System.Drawing.Point(355, 622);
      this.LabelGradeMatrix.Name = "LabelGradeMatrix";
      this.LabelGradeMatrix.Size = new System.Drawing.Size(143, 23);
      this.LabelGradeMatrix.TabIndex = 237;
      this.LabelGradeMatrix.Text = "Macierz decyzyjności";
      this.LabelGradeMatrix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelValueErrorALRUnit
      // 
      this.LabelValueErrorALRUnit.Location = new System.Drawing.Point(274, 727);
      this.LabelValueErrorALRUnit.Name = "LabelValueErrorALRUnit";
      this.LabelValueErrorALRUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelValueErrorALRUnit.TabIndex = 235;
      this.LabelValueErrorALRUnit.Text = "[%]";
      this.LabelValueErrorALRUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxValueErrorALR
      // 
      this.TBoxValueErrorALR.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxValueErrorALR.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxValueErrorALR.Location = new System.Drawing.Point(170, 729);
      this.TBoxValueErrorALR.MaxLength = 50;
      this.TBoxValueErrorALR.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxValueErrorALR.Name = "TBoxValueErrorALR";
      this.TBoxValueErrorALR.ReadOnly = true;
      this.TBoxValueErrorALR.Size = new System.Drawing.Size(98, 20);
      this.TBoxValueErrorALR.TabIndex = 233;
      this.TBoxValueErrorALR.TabStop = false;
      this.TBoxValueErrorALR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelValueErrorALR
      // 
      this.LabelValueErrorALR.Location = new System.Drawing.Point(6, 727);
      this.LabelValueErrorALR.Name = "LabelValueErrorALR";
      this.LabelValueErrorALR.Size = new System.Drawing.Size(158, 23);
      this.LabelValueErrorALR.TabIndex = 234;
      this.LabelValueErrorALR.Text = "Wsp. ALR dla błędu wartości";
      this.LabelValueErrorALR.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelValueErrorUnit
      // 
      this.LabelValueErrorUnit.Location = new System.Drawing.Point(274, 648);
      this.LabelValueErrorUnit.Name = "LabelValueErrorUnit";
      this.LabelValueErrorUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelValueErrorUnit.TabIndex = 232;
      this.LabelValueErrorUnit.Text = "[%]";
      this.LabelValueErrorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxValueError
      // 
      this.TBoxValueError.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxValueError.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxValueError.Location = new System.Drawing.Point(170, 650);
      this.TBoxValueError.MaxLength = 50;
      this.TBoxValueError.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxValueError.Name = "TBoxValueError";
      this.TBoxValueError.ReadOnly = true;
      this.TBoxValueError.Size = new System.Drawing.Size(98, 20);
      this.TBoxValueError.TabIndex = 230;
      this.TBoxValueError.TabStop = false;
      this.TBoxValueError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelValueError
      // 
      this.LabelValueError.Location = new System.Drawing.Point(21, 648);
      this.LabelValueError.Name = "LabelValueError";
      this.LabelValueError.Size = new System.Drawing.Size(143, 23);
      this.LabelValueError.TabIndex = 231;
      this.LabelValueError.Text = "Błąd wartości wg poziomów";
      this.LabelValueError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelTimeAccuracyUnit
      // 
      this.LabelTimeAccuracyUnit.Location = new System.Drawing.Point(274, 701);
      this.LabelTimeAccuracyUnit.Name = "LabelTimeAccuracyUnit";
      this.LabelTimeAccuracyUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelTimeAccuracyUnit.TabIndex = 229;
      this.LabelTimeAccuracyUnit.Text = "[%]";
      this.LabelTimeAccuracyUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxTimeAccuracy
      // 
      this.TBoxTimeAccuracy.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxTimeAccuracy.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxTimeAccuracy.Location = new System.Drawing.Point(170, 703);
      this.TBoxTimeAccuracy.MaxLength = 50;
      this.TBoxTimeAccuracy.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxTimeAccuracy.Name = "TBoxTimeAccuracy";
      this.TBoxTimeAccuracy.ReadOnly = true;
      this.TBoxTimeAccuracy.Size = new System.Drawing.Size(98, 20);
      this.TBoxTimeAccuracy.TabIndex = 227;
      this.TBoxTimeAccuracy.TabStop = false;
      this.TBoxTimeAccuracy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelTimeAccuracy
      // 
      this.LabelTimeAccuracy.Location = new System.Drawing.Point(21, 701);
      this.LabelTimeAccuracy.Name = "LabelTimeAccuracy";
      this.LabelTimeAccuracy.Size = new System.Drawing.Size(143, 23);
      this.LabelTimeAccuracy.TabIndex = 228;
      this.LabelTimeAccuracy.Text = "Dokładność czasu zmiany";
      this.LabelTimeAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelSpeedDisturbedUnit
      // 
      this.LabelSpeedDisturbedUnit.Location = new System.Drawing.Point(274, 622);
      this.LabelSpeedDisturbedUnit.Name = "LabelSpeedDisturbedUnit";
      this.LabelSpeedDisturbedUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelSpeedDisturbedUnit.TabIndex = 226;
      this.LabelSpeedDisturbedUnit.Text = "[%]";
      this.LabelSpeedDisturbedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxSpeedDisturbed
      // 
      this.TBoxSpeedDisturbed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxSpeedDisturbed.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxSpeedDisturbed.Location = new System.Drawing.Point(170, 624);
      this.TBoxSpeedDisturbed.MaxLength = 50;
      this.TBoxSpeedDisturbed.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxSpeedDisturbed.Name = "TBoxSpeedDisturbed";
      this.TBoxSpeedDisturbed.ReadOnly = true;
      this.TBoxSpeedDisturbed.Size = new System.Drawing.Size(98, 20);
      this.TBoxSpeedDisturbed.TabIndex = 224;
      this.TBoxSpeedDisturbed.TabStop = false;
      this.TBoxSpeedDisturbed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelSpeedDisturbed
      // 
      this.LabelSpeedDisturbed.Location = new System.Drawing.Point(21, 622);
      this.LabelSpeedDisturbed.Name = "LabelSpeedDisturbed";
      this.LabelSpeedDisturbed.Size = new System.Drawing.Size(143, 23);
      this.LabelSpeedDisturbed.TabIndex = 225;
      this.LabelSpeedDisturbed.Text = "Maks. błąd zakłóceń";
      this.LabelSpeedDisturbed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelMaxValueErrorUnit
      // 
      this.LabelMaxValueErrorUnit.Location = new System.Drawing.Point(274, 675);
      this.LabelMaxValueErrorUnit.Name = "LabelMaxValueErrorUnit";
      this.LabelMaxValueErrorUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelMaxValueErrorUnit.TabIndex = 223;
      this.LabelMaxValueErrorUnit.Text = "[%]";
      this.LabelMaxValueErrorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxMaxValueError
      // 
      this.TBoxMaxValueError.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMaxValueError.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMaxValueError.Location = new System.Drawing.Point(170, 677);
      this.TBoxMaxValueError.MaxLength = 50;
      this.TBoxMaxValueError.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMaxValueError.Name = "TBoxMaxValueError";
      this.TBoxMaxValueError.ReadOnly = true;
      this.TBoxMaxValueError.Size = new System.Drawing.Size(98, 20);
      this.TBoxMaxValueError.TabIndex = 221;
      this.TBoxMaxValueError.TabStop = false;
      this.TBoxMaxValueError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelMaxValueError
      // 
      this.LabelMaxValueError.Location = new System.Drawing.Point(21, 675);
      this.LabelMaxValueError.Name = "LabelMaxValueError";
      this.LabelMaxValueError.Size = new System.Drawing.Size(143, 23);
      this.LabelMaxValueError.TabIndex = 222;
      this.LabelMaxValueError.Text = "Maks. błąd wartości";
      this.LabelMaxValueError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelAcceptLinesRateUnit
      // 
      this.LabelAcceptLinesRateUnit.Location = new System.Drawing.Point(274, 596);
      this.LabelAcceptLinesRateUnit.Name = "LabelAcceptLinesRateUnit";
      this.LabelAcceptLinesRateUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelAcceptLinesRateUnit.TabIndex = 220;
      this.LabelAcceptLinesRateUnit.Text = "[%]";
      this.LabelAcceptLinesRateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxAcceptLinesRate
      // 
      this.TBoxAcceptLinesRate.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxAcceptLinesRate.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxAcceptLinesRate.Location = new System.Drawing.Point(170, 598);
      this.TBoxAcceptLinesRate.MaxLength = 50;
      this.TBoxAcceptLinesRate.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxAcceptLinesRate.Name = "TBoxAcceptLinesRate";
      this.TBoxAcceptLinesRate.ReadOnly = true;
      this.TBoxAcceptLinesRate.Size = new System.Drawing.Size(98, 20);
      this.TBoxAcceptLinesRate.TabIndex = 218;
      this.TBoxAcceptLinesRate.TabStop = false;
      this.TBoxAcceptLinesRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelAcceptLinesRate
      // 
      this.LabelAcceptLinesRate.Location = new System.Drawing.Point(21, 596);
      this.LabelAcceptLinesRate.Name = "LabelAcceptLinesRate";
      this.LabelAcceptLinesRate.Size = new System.Drawing.Size(143, 23);
      this.LabelAcceptLinesRate.TabIndex = 219;
      this.LabelAcceptLinesRate.Text = "Współczynnik akceptacji";
      this.LabelAcceptLinesRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnEditGradeParams
      // 
      this.BtnEditGradeParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditGradeParams.Location = new System.Drawing.Point(663, 596);
      this.BtnEditGradeParams.Name = "BtnEditGradeParams";
      this.BtnEditGradeParams.Size = new System.Drawing.Size(26, 23);
      this.BtnEditGradeParams.TabIndex = 217;
      this.BtnEditGradeParams.Tag = "";
      this.BtnEditGradeParams.UseVisualStyleBackColor = true;
      this.BtnEditGradeParams.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // BLineGradeParams
      // 
      this.BLineGradeParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineGradeParams.Angle = 90;
      this.BLineGradeParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineGradeParams.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineGradeParams.Location = new System.Drawing.Point(6, 575);
      this.BLineGradeParams.Name = "BLineGradeParams";
      this.BLineGradeParams.Size = new System.Drawing.Size(683, 18);
      this.BLineGradeParams.TabIndex = 216;
      this.BLineGradeParams.Text = "Ocena zmiany paliwa";
      // 
      // TBoxWorkFilterValue
      // 
      this.TBoxWorkFilterValue.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxWorkFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxWorkFilterValue.Location = new System.Drawing.Point(277, 420);
      this.TBoxWorkFilterValue.MaxLength = 50;
      this.TBoxWorkFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxWorkFilterValue.Name = "TBoxWorkFilterValue";
      this.TBoxWorkFilterValue.ReadOnly = true;
      this.TBoxWorkFilterValue.Size = new System.Drawing.Size(82, 20);
      this.TBoxWorkFilterValue.TabIndex = 215;
      this.TBoxWorkFilterValue.TabStop = false;
      this.TBoxWorkFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // TBoxVoltageFilterValue
      // 
      this.TBoxVoltageFilterValue.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxVoltageFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxVoltageFilterValue.Location = new System.Drawing.Point(277, 471);
      this.TBoxVoltageFilterValue.MaxLength = 50;
      this.TBoxVoltageFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxVoltageFilterValue.Name = "TBoxVoltageFilterValue";
      this.TBoxVoltageFilterValue.ReadOnly = true;
      this.TBoxVoltageFilterValue.Size = new System.Drawing.Size(82, 20);
      this.TBoxVoltageFilterValue.TabIndex = 214;
      this.TBoxVoltageFilterValue.TabStop = false;
      this.TBoxVoltageFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // TBoxMoveFilterValue
      // 
      this.TBoxMoveFilterValue.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMoveFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMoveFilterValue.Location = new System.Drawing.Point(277, 394);
      this.TBoxMoveFilterValue.MaxLength = 50;
      this.TBoxMoveFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMoveFilterValue.Name = "TBoxMoveFilterValue";
      this.TBoxMoveFilterValue.ReadOnly = true;
      this.TBoxMoveFilterValue.Size = new System.Drawing.Size(82, 20);
      this.TBoxMoveFilterValue.TabIndex = 213;
      this.TBoxMoveFilterValue.TabStop = false;
      this.TBoxMoveFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // TBoxBreakCount
      // 
      this.TBoxBreakCount.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxBreakCount.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxBreakCount.Location = new System.Drawing.Point(170, 549);
      this.TBoxBreakCount.MaxLength = 50;
      this.TBoxBreakCount.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxBreakCount.Name = "TBoxBreakCount";
      this.TBoxBreakCount.ReadOnly = true;
      this.TBoxBreakCount.Size = new System.Drawing.Size(98, 20);
      this.TBoxBreakCount.TabIndex = 211;
      this.TBoxBreakCount.TabStop = false;
      this.TBoxBreakCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelBreakCount
      // 
      this.LabelBreakCount.Location = new System.Drawing.Point(21, 547);
      this.LabelBreakCount.Name = "LabelBreakCount";
      this.LabelBreakCount.Size = new System.Drawing.Size(143, 23);
      this.LabelBreakCount.TabIndex = 212;
      this.LabelBreakCount.Text = "Maks. przerwa (krzywe)";
      this.LabelBreakCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelCommonValueUnit
      // 
      this.LabelCommonValueUnit.Location = new System.Drawing.Point(605, 521);
      this.LabelCommonValueUnit.Name = "LabelCommonValueUnit";
      this.LabelCommonValueUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelCommonValueUnit.TabIndex = 210;
      this.LabelCommonValueUnit.Text = "[%]";
      this.LabelCommonValueUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxCommonValue
      // 
      this.TBoxCommonValue.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxCommonValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxCommonValue.Location = new System.Drawing.Point(504, 524);
      this.TBoxCommonValue.MaxLength = 50;
      this.TBoxCommonValue.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxCommonValue.Name = "TBoxCommonValue";
      this.TBoxCommonValue.ReadOnly = true;
      this.TBoxCommonValue.Size = new System.Drawing.Size(95, 20);
      this.TBoxCommonValue.TabIndex = 208;
      this.TBoxCommonValue.TabStop = false;
      this.TBoxCommonValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelCommonValue
      // 
      this.LabelCommonValue.Location = new System.Drawing.Point(355, 522);
      this.LabelCommonValue.Name = "LabelCommonValue";
      this.LabelCommonValue.Size = new System.Drawing.Size(143, 23);
      this.LabelCommonValue.TabIndex = 209;
      this.LabelCommonValue.Text = "Maks. część wspólna";
      this.LabelCommonValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelBorderRangeUnit
      // 
      this.LabelBorderRangeUnit.Location = new System.Drawing.Point(274, 521);
      this.LabelBorderRangeUnit.Name = "LabelBorderRangeUnit";
      this.LabelBorderRangeUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelBorderRangeUnit.TabIndex = 207;
      this.LabelBorderRangeUnit.Text = "[%]";
      this.LabelBorderRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxBorderRange
      // 
      this.TBoxBorderRange.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxBorderRange.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxBorderRange.Location = new System.Drawing.Point(170, 523);
      this.TBoxBorderRange.MaxLength = 50;
      this.TBoxBorderRange.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxBorderRange.Name = "TBoxBorderRange";
      this.TBoxBorderRange.ReadOnly = true;
      this.TBoxBorderRange.Size = new System.Drawing.Size(98, 20);
      this.TBoxBorderRange.TabIndex = 205;
      this.TBoxBorderRange.TabStop = false;
      this.TBoxBorderRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelBorderRange
      // 
      this.LabelBorderRange.Location = new System.Drawing.Point(21, 521);
      this.LabelBorderRange.Name = "LabelBorderRange";
      this.LabelBorderRange.Size = new System.Drawing.Size(143, 23);
      this.LabelBorderRange.TabIndex = 206;
      this.LabelBorderRange.Text = "Maks. odchyłka od poziomu";
      this.LabelBorderRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnEditAdvParams
      // 
      this.BtnEditAdvParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditAdvParams.Location = new System.Drawing.Point(663, 520);
      this.BtnEditAdvParams.Name = "BtnEditAdvParams";
      this.BtnEditAdvParams.Size = new System.Drawing.Size(26, 23);
      this.BtnEditAdvParams.TabIndex = 204;
      this.BtnEditAdvParams.Tag = "";
      this.BtnEditAdvParams.UseVisualStyleBackColor = true;
      this.BtnEditAdvParams.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // LabelWorkFilterUnit
      // 
      this.LabelWorkFilterUnit.Location = new System.Drawing.Point(365, 418);
      this.LabelWorkFilterUnit.Name = "LabelWorkFilterUnit";
      this.LabelWorkFilterUnit.Size = new System.Drawing.Size(58, 23);
      this.LabelWorkFilterUnit.TabIndex = 203;
      this.LabelWorkFilterUnit.Text = "-";
      this.LabelWorkFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxWorkFilter
      // 
      this.TBoxWorkFilter.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxWorkFilter.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxWorkFilter.Location = new System.Drawing.Point(170, 420);
      this.TBoxWorkFilter.MaxLength = 50;
      this.TBoxWorkFilter.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxWorkFilter.Name = "TBoxWorkFilter";
      this.TBoxWorkFilter.ReadOnly = true;
      this.TBoxWorkFilter.Size = new System.Drawing.Size(98, 20);
      this.TBoxWorkFilter.TabIndex = 201;
      this.TBoxWorkFilter.TabStop = false;
      // 
      // LabelWorkFilter
      // 
      this.LabelWorkFilter.Location = new System.Drawing.Point(21, 418);
      this.LabelWorkFilter.Name = "LabelWorkFilter";
      this.LabelWorkFilter.Size = new System.Drawing.Size(143, 23);
      this.LabelWorkFilter.TabIndex = 202;
      this.LabelWorkFilter.Text = "Filtr pracy";
      this.LabelWorkFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelVoltageFilterUnit
      // 
      this.LabelVoltageFilterUnit.Location = new System.Drawing.Point(365, 469);
      this.LabelVoltageFilterUnit.Name = "LabelVoltageFilterUnit";
      this.LabelVoltageFilterUnit.Size = new System.Drawing.Size(43, 23);
      this.LabelVoltageFilterUnit.TabIndex = 200;
      this.LabelVoltageFilterUnit.Text = "[V]";
      this.LabelVoltageFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxVoltageFilter
      // 
      this.TBoxVoltageFilter.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxVoltageFilter.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxVoltageFilter.Location = new System.Drawing.Point(170, 471);
      this.TBoxVoltageFilter.MaxLength = 50;
      this.TBoxVoltageFilter.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxVoltageFilter.Name = "TBoxVoltageFilter";
      this.TBoxVoltageFilter.ReadOnly = true;
      this.TBoxVoltageFilter.Size = new System.Drawing.Size(98, 20);
      this.TBoxVoltageFilter.TabIndex = 198;
      this.TBoxVoltageFilter.TabStop = false;
      // 
      // LabelVoltageFilter
      // 
      this.LabelVoltageFilter.Location = new System.Drawing.Point(21, 469);
      this.LabelVoltageFilter.Name = "LabelVoltageFilter";
      this.LabelVoltageFilter.Size = new System.Drawing.Size(143, 23);
      this.LabelVoltageFilter.TabIndex = 199;
      this.LabelVoltageFilter.Text = "Filtr zasilania";
      this.LabelVoltageFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelMoveFilterUnit
      // 
      this.LabelMoveFilterUnit.Location = new System.Drawing.Point(365, 392);
      this.LabelMoveFilterUnit.Name = "LabelMoveFilterUnit";
      this.LabelMoveFilterUnit.Size = new System.Drawing.Size(58, 23);
      this.LabelMoveFilterUnit.TabIndex = 197;
      this.LabelMoveFilterUnit.Text = "-";
      this.LabelMoveFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxMoveFilter
      // 
      this.TBoxMoveFilter.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMoveFilter.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMoveFilter.Location = new System.Drawing.Point(170, 394);
      this.TBoxMoveFilter.MaxLength = 50;
      this.TBoxMoveFilter.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMoveFilter.Name = "TBoxMoveFilter";
      this.TBoxMoveFilter.ReadOnly = true;
      this.TBoxMoveFilter.Size = new System.Drawing.Size(98, 20);
      this.TBoxMoveFilter.TabIndex = 195;
      this.TBoxMoveFilter.TabStop = false;
      // 
      // LabelMoveFilter
      // 
      this.LabelMoveFilter.Location = new System.Drawing.Point(21, 392);
      this.LabelMoveFilter.Name = "LabelMoveFilter";
      this.LabelMoveFilter.Size = new System.Drawing.Size(143, 23);
      this.LabelMoveFilter.TabIndex = 196;
      this.LabelMoveFilter.Text = "Filtr ruchu";
      this.LabelMoveFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnEditFilters
      // 
      this.BtnEditFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditFilters.Location = new System.Drawing.Point(663, 390);
      this.BtnEditFilters.Name = "BtnEditFilters";
      this.BtnEditFilters.Size = new System.Drawing.Size(26, 23);
      this.BtnEditFilters.TabIndex = 194;
      this.BtnEditFilters.Tag = "";
      this.BtnEditFilters.UseVisualStyleBackColor = true;
      this.BtnEditFilters.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // BLineFilters
      // 
      this.BLineFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineFilters.Angle = 90;
      this.BLineFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineFilters.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineFilters.Location = new System.Drawing.Point(6, 371);
      this.BLineFilters.Name = "BLineFilters";
      this.BLineFilters.Size = new System.Drawing.Size(683, 18);
      this.BLineFilters.TabIndex = 193;
      this.BLineFilters.Text = "Filtry";
      // 
      // LabelCavityMinSpeedUnit
      // 
      this.LabelCavityMinSpeedUnit.Location = new System.Drawing.Point(605, 317);
      this.LabelCavityMinSpeedUnit.Name = "LabelCavityMinSpeedUnit";
      this.LabelCavityMinSpeedUnit.Size = new System.Drawing.Size(43, 23);
      this.LabelCavityMinSpeedUnit.TabIndex = 192;
      this.LabelCavityMinSpeedUnit.Text = "[l/min]";
      this.LabelCavityMinSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxCavityMinSpeed
      // 
      this.TBoxCavityMinSpeed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxCavityMinSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxCavityMinSpeed.Location = new System.Drawing.Point(506, 319);
      this.TBoxCavityMinSpeed.MaxLength = 50;
      this.TBoxCavityMinSpeed.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxCavityMinSpeed.Name = "TBoxCavityMinSpeed";
      this.TBoxCavityMinSpeed.ReadOnly = true;
      this.TBoxCavityMinSpeed.Size = new System.Drawing.Size(93, 20);
      this.TBoxCavityMinSpeed.TabIndex = 190;
      this.TBoxCavityMinSpeed.TabStop = false;
      this.TBoxCavityMinSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelCavityMinSpeed
      // 
      this.LabelCavityMinSpeed.Location = new System.Drawing.Point(210, 317);
      this.LabelCavityMinSpeed.Name = "LabelCavityMinSpeed";
      this.LabelCavityMinSpeed.Size = new System.Drawing.Size(288, 23);
      this.LabelCavityMinSpeed.TabIndex = 191;
      this.LabelCavityMinSpeed.Text = "Minimalna prędkość ubytku na postoju";
      this.LabelCavityMinSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelAvgPerUnit
      // 
      this.LabelAvgPerUnit.Location = new System.Drawing.Point(605, 291);
      this.LabelAvgPerUnit.Name = "LabelAvgPerUnit";
      this.LabelAvgPerUnit.Size = new System.Drawing.Size(43, 23);
      this.LabelAvgPerUnit.TabIndex = 189;
      this.LabelAvgPerUnit.Text = "[s]";
      this.LabelAvgPerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxAvgPerSeconds
      // 
      this.TBoxAvgPerSeconds.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxAvgPerSeconds.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxAvgPerSeconds.Location = new System.Drawing.Point(506, 293);
      this.TBoxAvgPerSeconds.MaxLength = 50;
      this.TBoxAvgPerSeconds.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxAvgPerSeconds.Name = "TBoxAvgPerSeconds";
      this.TBoxAvgPerSeconds.ReadOnly = true;
      this.TBoxAvgPerSeconds.Size = new System.Drawing.Size(93, 20);
      this.TBoxAvgPerSeconds.TabIndex = 187;
      this.TBoxAvgPerSeconds.TabStop = false;
      this.TBoxAvgPerSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelAvgPerSeconds
      // 
      this.LabelAvgPerSeconds.Location = new System.Drawing.Point(367, 291);
      this.LabelAvgPerSeconds.Name = "LabelAvgPerSeconds";
      this.LabelAvgPerSeconds.Size = new System.Drawing.Size(133, 23);
      this.LabelAvgPerSeconds.TabIndex = 188;
      this.LabelAvgPerSeconds.Text = "Czas uśredniania";
      this.LabelAvgPerSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ChBoxAvgPeripheral
      // 
      this.ChBoxAvgPeripheral.AutoSize = true;
      this.ChBoxAvgPeripheral.Enabled = false;
      this.ChBoxAvgPeripheral.Location = new System.Drawing.Point(170, 295);
      this.ChBoxAvgPeripheral.Name = "ChBoxAvgPeripheral";
      this.ChBoxAvgPeripheral.Size = new System.Drawing.Size(82, 17);
      this.ChBoxAvgPeripheral.TabIndex = 186;
      this.ChBoxAvgPeripheral.Text = "Uśrednianie";
      this.ChBoxAvgPeripheral.UseVisualStyleBackColor = true;
      // 
      // LabelMaxChangeSpeedUnit
      // 
      this.LabelMaxChangeSpeedUnit.Location = new System.Drawing.Point(605, 263);
      this.LabelMaxChangeSpeedUnit.Name = "LabelMaxChangeSpeedUnit";
      this.LabelMaxChangeSpeedUnit.Size = new System.Drawing.Size(43, 23);
      this.LabelMaxChangeSpeedUnit.TabIndex = 185;
      this.LabelMaxChangeSpeedUnit.Text = "[l/min]";
      this.LabelMaxChangeSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelMinChangeSpeedUnit
      // 
      this.LabelMinChangeSpeedUnit.Location = new System.Drawing.Point(274, 263);
      this.LabelMinChangeSpeedUnit.Name = "LabelMinChangeSpeedUnit";
      this.LabelMinChangeSpeedUnit.Size = new System.Drawing.Size(40, 23);
      this.LabelMinChangeSpeedUnit.TabIndex = 184;
      this.LabelMinChangeSpeedUnit.Text = "[l/min]";
      this.LabelMinChangeSpeedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxMinChangeSpeed
      // 
      this.TBoxMinChangeSpeed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMinChangeSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMinChangeSpeed.Location = new System.Drawing.Point(170, 266);
      this.TBoxMinChangeSpeed.MaxLength = 50;
      this.TBoxMinChangeSpeed.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMinChangeSpeed.Name = "TBoxMinChangeSpeed";
      this.TBoxMinChangeSpeed.ReadOnly = true;
      this.TBoxMinChangeSpeed.Size = new System.Drawing.Size(98, 20);
      this.TBoxMinChangeSpeed.TabIndex = 182;
      this.TBoxMinChangeSpeed.TabStop = false;
      this.TBoxMinChangeSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelMinChangeSpeed
      // 
      this.LabelMinChangeSpeed.Location = new System.Drawing.Point(21, 264);
      this.LabelMinChangeSpeed.Name = "LabelMinChangeSpeed";
      this.LabelMinChangeSpeed.Size = new System.Drawing.Size(143, 23);
      this.LabelMinChangeSpeed.TabIndex = 183;
      this.LabelMinChangeSpeed.Text = "Minimalna prędkość";
      this.LabelMinChangeSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxMaxChangeSpeed
      // 
      this.TBoxMaxChangeSpeed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMaxChangeSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMaxChangeSpeed.Location = new System.Drawing.Point(506, 266);
      this.TBoxMaxChangeSpeed.MaxLength = 50;
      this.TBoxMaxChangeSpeed.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMaxChangeSpeed.Name = "TBoxMaxChangeSpeed";
      this.TBoxMaxChangeSpeed.ReadOnly = true;
      this.TBoxMaxChangeSpeed.Size = new System.Drawing.Size(93, 20);
      this.TBoxMaxChangeSpeed.TabIndex = 180;
      this.TBoxMaxChangeSpeed.TabStop = false;
      this.TBoxMaxChangeSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelMaxChangeSpeed
      // 
      this.LabelMaxChangeSpeed.Location = new System.Drawing.Point(367, 264);
      this.LabelMaxChangeSpeed.Name = "LabelMaxChangeSpeed";
      this.LabelMaxChangeSpeed.Size = new System.Drawing.Size(133, 23);
      this.LabelMaxChangeSpeed.TabIndex = 181;
      this.LabelMaxChangeSpeed.Text = "Maksymalna prędkość";
      this.LabelMaxChangeSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxLevelSize
      // 
      this.TBoxLevelSize.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxLevelSize.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxLevelSize.Location = new System.Drawing.Point(170, 240);
      this.TBoxLevelSize.MaxLength = 50;
      this.TBoxLevelSize.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxLevelSize.Name = "TBoxLevelSize";
      this.TBoxLevelSize.ReadOnly = true;
      this.TBoxLevelSize.Size = new System.Drawing.Size(98, 20);
      this.TBoxLevelSize.TabIndex = 178;
      this.TBoxLevelSize.TabStop = false;
      this.TBoxLevelSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelLevelSize
      // 
      this.LabelLevelSize.Location = new System.Drawing.Point(21, 238);
      this.LabelLevelSize.Name = "LabelLevelSize";
      this.LabelLevelSize.Size = new System.Drawing.Size(143, 23);
      this.LabelLevelSize.TabIndex = 179;
      this.LabelLevelSize.Text = "Punktów na poziom";
      this.LabelLevelSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxLevelAccuracy
      // 
      this.TBoxLevelAccuracy.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxLevelAccuracy.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxLevelAccuracy.Location = new System.Drawing.Point(506, 240);
      this.TBoxLevelAccuracy.MaxLength = 50;
      this.TBoxLevelAccuracy.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxLevelAccuracy.Name = "TBoxLevelAccuracy";
      this.TBoxLevelAccuracy.ReadOnly = true;
      this.TBoxLevelAccuracy.Size = new System.Drawing.Size(93, 20);
      this.TBoxLevelAccuracy.TabIndex = 176;
      this.TBoxLevelAccuracy.TabStop = false;
      this.TBoxLevelAccuracy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelLevelAccuracy
      // 
      this.LabelLevelAccuracy.Location = new System.Drawing.Point(367, 238);
      this.LabelLevelAccuracy.Name = "LabelLevelAccuracy";
      this.LabelLevelAccuracy.Size = new System.Drawing.Size(133, 23);
      this.LabelLevelAccuracy.TabIndex = 177;
      this.LabelLevelAccuracy.Text = "Błąd poziomu";
      this.LabelLevelAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelThresholdUnit
      // 
      this.LabelThresholdUnit.Location = new System.Drawing.Point(274, 212);
      this.LabelThresholdUnit.Name = "LabelThresholdUnit";
      this.LabelThresholdUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelThresholdUnit.TabIndex = 175;
      this.LabelThresholdUnit.Text = "[l]";
      this.LabelThresholdUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TBoxChangeThreshold
      // 
      this.TBoxChangeThreshold.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxChangeThreshold.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxChangeThreshold.Location = new System.Drawing.Point(170, 214);
      this.TBoxChangeThreshold.MaxLength = 50;
      this.TBoxChangeThreshold.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxChangeThreshold.Name = "TBoxChangeThreshold";
      this.TBoxChangeThreshold.ReadOnly = true;
      this.TBoxChangeThreshold.Size = new System.Drawing.Size(98, 20);
      this.TBoxChangeThreshold.TabIndex = 173;
      this.TBoxChangeThreshold.TabStop = false;
      this.TBoxChangeThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelChangeThreshold
      // 
      this.LabelChangeThreshold.Location = new System.Drawing.Point(21, 212);
      this.LabelChangeThreshold.Name = "LabelChangeThreshold";
      this.LabelChangeThreshold.Size = new System.Drawing.Size(143, 23);
      this.LabelChangeThreshold.TabIndex = 174;
      this.LabelChangeThreshold.Text = "Próg wykrywania";
      this.LabelChangeThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxChangePoints
      // 
      this.TBoxChangePoints.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxChangePoints.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxChangePoints.Location = new System.Drawing.Point(506, 214);
      this.TBoxChangePoints.MaxLength = 50;
      this.TBoxChangePoints.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxChangePoints.Name = "TBoxChangePoints";
      this.TBoxChangePoints.ReadOnly = true;
      this.TBoxChangePoints.Size = new System.Drawing.Size(93, 20);
      this.TBoxChangePoints.TabIndex = 171;
      this.TBoxChangePoints.TabStop = false;
      this.TBoxChangePoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelChangePoints
      // 
      this.LabelChangePoints.Location = new System.Drawing.Point(367, 212);
      this.LabelChangePoints.Name = "LabelChangePoints";
      this.LabelChangePoints.Size = new System.Drawing.Size(133, 23);
      this.LabelChangePoints.TabIndex = 172;
      this.LabelChangePoints.Text = "Minimalna ilość punktów";
      this.LabelChangePoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelCapacityUnit
      // 
      this.LabelCapacityUnit.Location = new System.Drawing.Point(605, 137);
      this.LabelCapacityUnit.Name = "LabelCapacityUnit";
      this.LabelCapacityUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelCapacityUnit.TabIndex = 170;
      this.LabelCapacityUnit.Text = "[l]";
      this.LabelCapacityUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelIntervalUnit
      // 
      this.LabelIntervalUnit.Location = new System.Drawing.Point(274, 137);
      this.LabelIntervalUnit.Name = "LabelIntervalUnit";
      this.LabelIntervalUnit.Size = new System.Drawing.Size(23, 23);
      this.LabelIntervalUnit.TabIndex = 169;
      this.LabelIntervalUnit.Text = "[s]";
      this.LabelIntervalUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // BLineVechicle
      // 
      this.BLineVechicle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineVechicle.Angle = 90;
      this.BLineVechicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineVechicle.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineVechicle.Location = new System.Drawing.Point(6, 113);
      this.BLineVechicle.Name = "BLineVechicle";
      this.BLineVechicle.Size = new System.Drawing.Size(683, 18);
      this.BLineVechicle.TabIndex = 168;
      this.BLineVechicle.Text = "Informacje o pojeździe";
      // 
      // ChBoxAggregActive
      // 
      this.ChBoxAggregActive.AutoSize = true;
      this.ChBoxAggregActive.Enabled = false;
      this.ChBoxAggregActive.Location = new System.Drawing.Point(506, 86);
      this.ChBoxAggregActive.Name = "ChBoxAggregActive";
      this.ChBoxAggregActive.Size = new System.Drawing.Size(117, 17);
      this.ChBoxAggregActive.TabIndex = 167;
      this.ChBoxAggregActive.Text = "Agregacja aktywna";
      this.ChBoxAggregActive.UseVisualStyleBackColor = true;
      // 
      // CBoxAggregations
      // 
      this.CBoxAggregations.DisplayMember = "Text";
      this.CBoxAggregations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBoxAggregations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBoxAggregations.FormattingEnabled = true;
      this.CBoxAggregations.ItemHeight = 14;
      this.CBoxAggregations.Location = new System.Drawing.Point(170, 61);
      this.CBoxAggregations.Name = "CBoxAggregations";
      this.CBoxAggregations.Size = new System.Drawing.Size(160, 20);
      this.CBoxAggregations.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.CBoxAggregations.TabIndex = 166;
      this.CBoxAggregations.SelectedIndexChanged += new System.EventHandler(this.OnAggregationChanged);
      // 
      // LabelAggregStart
      // 
      this.LabelAggregStart.Location = new System.Drawing.Point(21, 58);
      this.LabelAggregStart.Name = "LabelAggregStart";
      this.LabelAggregStart.Size = new System.Drawing.Size(143, 23);
      this.LabelAggregStart.TabIndex = 165;
      this.LabelAggregStart.Text = "Data agregacji";
      this.LabelAggregStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // CBoxFuelParameters
      // 
      this.CBoxFuelParameters.DisplayMember = "Text";
      this.CBoxFuelParameters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBoxFuelParameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBoxFuelParameters.FormattingEnabled = true;
      this.CBoxFuelParameters.ItemHeight = 14;
      this.CBoxFuelParameters.Location = new System.Drawing.Point(170, 35);
      this.CBoxFuelParameters.Name = "CBoxFuelParameters";
      this.CBoxFuelParameters.Size = new System.Drawing.Size(160, 20);
      this.CBoxFuelParameters.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.CBoxFuelParameters.TabIndex = 163;
      this.CBoxFuelParameters.SelectedIndexChanged += new System.EventHandler(this.OnParamsChanged);
      // 
      // LabelFuelParameter
      // 
      this.LabelFuelParameter.Location = new System.Drawing.Point(21, 32);
      this.LabelFuelParameter.Name = "LabelFuelParameter";
      this.LabelFuelParameter.Size = new System.Drawing.Size(143, 23);
      this.LabelFuelParameter.TabIndex = 162;
      this.LabelFuelParameter.Text = "Parametr paliwa";
      this.LabelFuelParameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnEditMainParams
      // 
      this.BtnEditMainParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditMainParams.Location = new System.Drawing.Point(663, 187);
      this.BtnEditMainParams.Name = "BtnEditMainParams";
      this.BtnEditMainParams.Size = new System.Drawing.Size(26, 23);
      this.BtnEditMainParams.TabIndex = 161;
      this.BtnEditMainParams.Tag = "";
      this.BtnEditMainParams.UseVisualStyleBackColor = true;
      this.BtnEditMainParams.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // ChBoxAuto
      // 
      this.ChBoxAuto.AutoSize = true;
      this.ChBoxAuto.Enabled = false;
      this.ChBoxAuto.Location = new System.Drawing.Point(170, 193);
      this.ChBoxAuto.Name = "ChBoxAuto";
      this.ChBoxAuto.Size = new System.Drawing.Size(147, 17);
      this.ChBoxAuto.TabIndex = 160;
      this.ChBoxAuto.Text = "Ustawienia automatyczne";
      this.ChBoxAuto.UseVisualStyleBackColor = true;
      // 
      // TBoxMeasInterval
      // 
      this.TBoxMeasInterval.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxMeasInterval.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxMeasInterval.Location = new System.Drawing.Point(170, 140);
      this.TBoxMeasInterval.MaxLength = 50;
      this.TBoxMeasInterval.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxMeasInterval.Name = "TBoxMeasInterval";
      this.TBoxMeasInterval.ReadOnly = true;
      this.TBoxMeasInterval.Size = new System.Drawing.Size(98, 20);
      this.TBoxMeasInterval.TabIndex = 158;
      this.TBoxMeasInterval.TabStop = false;
      this.TBoxMeasInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelMeasInterval
      // 
      this.LabelMeasInterval.Location = new System.Drawing.Point(21, 138);
      this.LabelMeasInterval.Name = "LabelMeasInterval";
      this.LabelMeasInterval.Size = new System.Drawing.Size(143, 23);
      this.LabelMeasInterval.TabIndex = 159;
      this.LabelMeasInterval.Text = "Interwał pomiarowy";
      this.LabelMeasInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BtnEditVechicle
      // 
      this.BtnEditVechicle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnEditVechicle.Location = new System.Drawing.Point(663, 137);
      this.BtnEditVechicle.Name = "BtnEditVechicle";
      this.BtnEditVechicle.Size = new System.Drawing.Size(26, 23);
      this.BtnEditVechicle.TabIndex = 155;
      this.BtnEditVechicle.Tag = "";
      this.BtnEditVechicle.UseVisualStyleBackColor = true;
      this.BtnEditVechicle.Click += new System.EventHandler(this.OnBtnEditSectionClick);
      // 
      // TBoxCapacity
      // 
      this.TBoxCapacity.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
      this.TBoxCapacity.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxCapacity.Location = new System.Drawing.Point(506, 140);
      this.TBoxCapacity.MaxLength = 50;
      this.TBoxCapacity.MinimumSize = new System.Drawing.Size(50, 4);
      this.TBoxCapacity.Name = "TBoxCapacity";
      this.TBoxCapacity.ReadOnly = true;
      this.TBoxCapacity.Size = new System.Drawing.Size(93, 20);
      this.TBoxCapacity.TabIndex = 156;
      this.TBoxCapacity.TabStop = false;
      this.TBoxCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelCapacity
      // 
      this.LabelCapacity.Location = new System.Drawing.Point(365, 137);
      this.LabelCapacity.Name = "LabelCapacity";
      this.LabelCapacity.Size = new System.Drawing.Size(133, 23);
      this.LabelCapacity.TabIndex = 157;
      this.LabelCapacity.Text = "Pojemność zbiornika";
      this.LabelCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BLineAdvancedParams
      // 
      this.BLineAdvancedParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineAdvancedParams.Angle = 90;
      this.BLineAdvancedParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineAdvancedParams.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineAdvancedParams.Location = new System.Drawing.Point(6, 496);
      this.BLineAdvancedParams.Name = "BLineAdvancedParams";
      this.BLineAdvancedParams.Size = new System.Drawing.Size(683, 18);
      this.BLineAdvancedParams.TabIndex = 150;
      this.BLineAdvancedParams.Text = "Zaawansowane parametry filtrowania";
      // 
      // BLineMainParams
      // 
      this.BLineMainParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineMainParams.Angle = 90;
      this.BLineMainParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineMainParams.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineMainParams.Location = new System.Drawing.Point(6, 168);
      this.BLineMainParams.Name = "BLineMainParams";
      this.BLineMainParams.Size = new System.Drawing.Size(683, 18);
      this.BLineMainParams.TabIndex = 149;
      this.BLineMainParams.Text = "Parametry podstawowe";
      // 
      // BLineFuelAggregation
      // 
      this.BLineFuelAggregation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineFuelAggregation.Angle = 90;
      this.BLineFuelAggregation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
      this.BLineFuelAggregation.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineFuelAggregation.Location = new System.Drawing.Point(6, 6);
      this.BLineFuelAggregation.Name = "BLineFuelAggregation";
      this.BLineFuelAggregation.Size = new System.Drawing.Size(683, 18);
      this.BLineFuelAggregation.TabIndex = 148;
      this.BLineFuelAggregation.Text = "Agregacje paliwa";
      // 
      // FuelAggregParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(935, 790);
      this.Controls.Add(this.panelEx2);
      this.Controls.Add(this.expandableSplitter1);
      this.Controls.Add(this.panelEx1);
      this.Controls.Add(this.ToolBar);
      this.Name = "FuelAggregParams";
      this.Text = "FormService";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ToolBar.ResumeLayout(false);
      this.panelEx1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panelEx2.ResumeLayout(false);
      this.panelEx2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private DevComponents.DotNetBar.Bar ToolBar;
    private DevComponents.DotNetBar.ButtonItem BItemHelp;
    protected DevComponents.DotNetBar.SuperTooltip Tooltips;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
    private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private Torlafen.CommonComp.MObjectList VehiclesList;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox TBoxFilter;
    private System.Windows.Forms.Label LabelSearch;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private Torlafen.Kernel.BevelLine BLineFuelAggregation;
    private Torlafen.Kernel.BevelLine BLineMainParams;
    private Torlafen.Kernel.BevelLine BLineAdvancedParams;
    private System.Windows.Forms.Button BtnEditVechicle;
    private System.Windows.Forms.TextBox TBoxCapacity;
    private System.Windows.Forms.Label LabelCapacity;
    private System.Windows.Forms.TextBox TBoxMeasInterval;
    private System.Windows.Forms.Label LabelMeasInterval;
    private System.Windows.Forms.Button BtnEditMainParams;
    private System.Windows.Forms.CheckBox ChBoxAuto;
    private System.Windows.Forms.Label LabelFuelParameter;
    private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxFuelParameters;
    private System.Windows.Forms.Label LabelAggregStart;
    private Torlafen.Kernel.BevelLine BLineVechicle;
    private System.Windows.Forms.CheckBox ChBoxAggregActive;
    private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxAggregations;
    private System.Windows.Forms.Label LabelCapacityUnit;
    private System.Windows.Forms.Label LabelIntervalUnit;
    private System.Windows.Forms.Label LabelThresholdUnit;
    private System.Windows.Forms.TextBox TBoxChangeThreshold;
    private System.Windows.Forms.Label LabelChangeThreshold;
    private System.Windows.Forms.TextBox TBoxChangePoints;
    private System.Windows.Forms.Label LabelChangePoints;
    private System.Windows.Forms.TextBox TBoxLevelSize;
    private System.Windows.Forms.Label LabelLevelSize;
    private System.Windows.Forms.TextBox TBoxLevelAccuracy;
    private System.Windows.Forms.Label LabelLevelAccuracy;
    private System.Windows.Forms.Label LabelMaxChangeSpeedUnit;
    private System.Windows.Forms.Label LabelMinChangeSpeedUnit;
    private System.Windows.Forms.TextBox TBoxMinChangeSpeed;
    private System.Windows.Forms.Label LabelMinChangeSpeed;
    private System.Windows.Forms.TextBox TBoxMaxChangeSpeed;
    private System.Windows.Forms.Label LabelMaxChangeSpeed;
    private System.Windows.Forms.Label LabelAvgPerUnit;
    private System.Windows.Forms.TextBox TBoxAvgPerSeconds;
    private System.Windows.Forms.Label LabelAvgPerSeconds;
    private System.Windows.Forms.CheckBox ChBoxAvgPeripheral;
    private Torlafen.Kernel.BevelLine BLineFilters;
    private System.Windows.Forms.Label LabelCavityMinSpeedUnit;
    private System.Windows.Forms.TextBox TBoxCavityMinSpeed;
    private System.Windows.Forms.Label LabelCavityMinSpeed;
    private System.Windows.Forms.Button BtnEditFilters;
    private System.Windows.Forms.Label LabelWorkFilterUnit;
    private System.Windows.Forms.TextBox TBoxWorkFilter;
    private System.Windows.Forms.Label LabelWorkFilter;
    private System.Windows.Forms.Label LabelVoltageFilterUnit;
    private System.Windows.Forms.TextBox TBoxVoltageFilter;
    private System.Windows.Forms.Label LabelVoltageFilter;
    private System.Windows.Forms.Label LabelMoveFilterUnit;
    private System.Windows.Forms.TextBox TBoxMoveFilter;
    private System.Windows.Forms.Label LabelMoveFilter;
    private System.Windows.Forms.TextBox TBoxBorderRange;
    private System.Windows.Forms.Label LabelBorderRange;
    private System.Windows.Forms.Button BtnEditAdvParams;
    private System.Windows.Forms.TextBox TBoxBreakCount;
    private System.Windows.Forms.Label LabelBreakCount;
    private System.Windows.Forms.Label LabelCommonValueUnit;
    private System.Windows.Forms.TextBox TBoxCommonValue;
    private System.Windows.Forms.Label LabelCommonValue;
    private System.Windows.Forms.Label LabelBorderRangeUnit;
    private System.Windows.Forms.TextBox TBoxWorkFilterValue;
    private System.Windows.Forms.TextBox TBoxVoltageFilterValue;
    private System.Windows.Forms.TextBox TBoxMoveFilterValue;
    private System.Windows.Forms.Label LabelValueErrorUnit;
    private System.Windows.Forms.TextBox TBoxValueError;
    private System.Windows.Forms.Label LabelValueError;
    private System.Windows.Forms.Label LabelTimeAccuracyUnit;
    private System.Windows.Forms.TextBox TBoxTimeAccuracy;
    private System.Windows.Forms.Label LabelTimeAccuracy;
    private System.Windows.Forms.Label LabelSpeedDisturbedUnit;
    private System.Windows.Forms.TextBox TBoxSpeedDisturbed;
    private System.Windows.Forms.Label LabelSpeedDisturbed;
    private System.Windows.Forms.Label LabelMaxValueErrorUnit;
    private System.Windows.Forms.TextBox TBoxMaxValueError;
    private System.Windows.Forms.Label LabelMaxValueError;
    private System.Windows.Forms.Label LabelAcceptLinesRateUnit;
    private System.Windows.Forms.TextBox TBoxAcceptLinesRate;
    private System.Windows.Forms.Label LabelAcceptLinesRate;
    private System.Windows.Forms.Button BtnEditGradeParams;
    private Torlafen.Kernel.BevelLine BLineGradeParams;
    private System.Windows.Forms.Label LabelValueErrorALRUnit;
    private System.Windows.Forms.TextBox TBoxValueErrorALR;
    private System.Windows.Forms.Label LabelValueErrorALR;
    private System.Windows.Forms.TextBox TBoxGradeMatrix;
    private System.Windows.Forms.Label LabelGradeMatrix;
    private System.Windows.Forms.TextBox TBoxMovePriority;
    private System.Windows.Forms.Label LabelMovePriority;
    private DevComponents.DotNetBar.ButtonItem BItemAddNew;
    private DevComponents.DotNetBar.ButtonItem BItemAddCopy;
    private DevComponents.DotNetBar.ButtonItem BItemEdit;
    private DevComponents.DotNetBar.ButtonItem BItemRecalc;
    private DevComponents.DotNetBar.ButtonItem BItemDel;
    private System.Windows.Forms.TextBox TBoxAggregEnd;
    private System.Windows.Forms.Label LabelAggregEnd;
    private System.Windows.Forms.Button BtnEditAggreg;
    private System.Windows.Forms.Label LabelWorkTimeUnit;
    private System.Windows.Forms.Label LabelWorkTime;
    private System.Windows.Forms.TextBox TBoxWorkTime;
    private System.Windows.Forms.Label doNotRemove;
    private System.Windows.Forms.Button BtnEditGradeSummary;
    private DevComponents.DotNetBar.ButtonItem BItemSendParams;
    private DevComponents.DotNetBar.ButtonItem BItemGetParams;
    private System.Windows.Forms.TextBox TBoxAvgDataPoints;
    private System.Windows.Forms.Label LabelAvgDataPoints;
    private System.Windows.Forms.CheckBox ChBoxAvgData;
    private System.Windows.Forms.Label LabelAggForAgg;
    private System.Windows.Forms.TextBox TBoxAggValue;
  }
}
