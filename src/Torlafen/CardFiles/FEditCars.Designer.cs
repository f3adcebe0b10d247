namespace Torlafen.CardFiles
{
  partial class FEditCars
  {
    private System.ComponentModel.IContainer components;
    private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
    private DevComponents.DotNetBar.TabControl tabControl1;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
    private DevComponents.DotNetBar.TabItem TabIdName;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
    private DevComponents.DotNetBar.TabItem TabTags;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
    private DevComponents.DotNetBar.TabItem TabInfo;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
    private DevComponents.DotNetBar.TabItem TabFuel;
    private Torlafen.CommonComp.TagListView TagListVehType;
    private DevComponents.DotNetBar.ButtonX ButtonTags;
    private System.Windows.Forms.Label LabelTagList;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
    private DevComponents.DotNetBar.TabItem TabOperator;
    private Torlafen.CommonComp.TagListView TagListOperators;
    private System.Windows.Forms.Label LabelOperatorList;
    private VehicleNameCanv NameCanv;
    private VehicleInfoCanv InfoCanv;
    private DevComponents.DotNetBar.ItemPanel PanelMenu;
    private DevComponents.DotNetBar.ButtonItem BItemIdName;
    private DevComponents.DotNetBar.ButtonItem BItemTags;
    private DevComponents.DotNetBar.ButtonItem BItemInfo;
    private DevComponents.DotNetBar.ButtonItem BItemFuel;
    private DevComponents.DotNetBar.ButtonItem BItemOperator;
    private Torlafen.CardFiles.Canvas.VehicleFuelCanv FuelCanv;
    private System.Windows.Forms.TextBox TBoxCarAdmin;
    private System.Windows.Forms.Label LabelCarAdmin;
    private DevComponents.DotNetBar.ButtonX BtnCarAdmin;
    private DevComponents.DotNetBar.ButtonX BtnCarAdminClear;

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
      this.tabControl1 = new DevComponents.DotNetBar.TabControl();
      this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
      this.BtnCarAdmin = new DevComponents.DotNetBar.ButtonX();
      this.TBoxCarAdmin = new System.Windows.Forms.TextBox();
      this.LabelCarAdmin = new System.Windows.Forms.Label();
      this.TagListOperators = new Torlafen.CommonComp.TagListView();
      this.LabelOperatorList = new System.Windows.Forms.Label();
      this.TabOperator = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
      this.NameCanv = new VehicleNameCanv();
      this.TabIdName = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
      this.FuelCanv = new Torlafen.CardFiles.Canvas.VehicleFuelCanv();
      this.TabFuel = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
      this.InfoCanv = new VehicleInfoCanv();
      this.TabInfo = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
      this.TagListVehType = new Torlafen.CommonComp.TagListView();
      this.ButtonTags = new DevComponents.DotNetBar.ButtonX();
      this.LabelTagList = new System.Windows.Forms.Label();
      this.TabTags = new DevComponents.DotNetBar.TabItem(this.components);
      this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
      this.BItemIdName = new DevComponents.DotNetBar.ButtonItem();
      this.BItemTags = new DevComponents.DotNetBar.ButtonItem();
      this.BItemInfo = new DevComponents.DotNetBar.ButtonItem();
      this.BItemFuel = new DevComponents.DotNetBar.ButtonItem();
      this.BItemOperator = new DevComponents.DotNetBar.ButtonItem();
      this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
      this.BtnCarAdminClear = new DevComponents.DotNetBar.ButtonX();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabControlPanel5.SuspendLayout();
      this.tabControlPanel1.SuspendLayout();
      this.tabControlPanel4.SuspendLayout();
      this.tabControlPanel3.SuspendLayout();
      this.tabControlPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.CanReorderTabs = true;
      this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
      this.tabControl1.Controls.Add(this.tabControlPanel5);
      this.tabControl1.Controls.Add(this.tabControlPanel1);
      this.tabControl1.Controls.Add(this.tabControlPanel4);
      this.tabControl1.Controls.Add(this.tabControlPanel3);
      this.tabControl1.Controls.Add(this.tabControlPanel2);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(155, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.tabControl1.SelectedTabIndex = 3;
      this.tabControl1.Size = new System.Drawing.Size(579, 297);
      this.tabControl1.TabIndex = 1;
      this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
      this.tabControl1.Tabs.Add(this.TabIdName);
      this.tabControl1.Tabs.Add(this.TabTags);
      this.tabControl1.Tabs.Add(this.TabInfo);
      this.tabControl1.Tabs.Add(this.TabFuel);
      this.tabControl1.Tabs.Add(this.TabOperator);
      this.tabControl1.TabsVisible = false;
      this.tabControl1.Text = "tabControl1";
      // 
      // tabControlPanel5
      // 
      this.tabControlPanel5.Controls.Add(this.BtnCarAdminClear);
      this.tabControlPanel5.Controls.Add(this.BtnCarAdmin);
      this.tabControlPanel5.Controls.Add(this.TBoxCarAdmin);
      this.tabControlPanel5.Controls.Add(this.LabelCarAdmin);
      this.tabControlPanel5.Controls.Add(this.TagListOperators);
      this.tabControlPanel5.Controls.Add(this.LabelOperatorList);
      this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel5.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel5.Name = "tabControlPanel5";
      this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel5.Size = new System.Drawing.Size(579, 271);
      this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel5.Style.GradientAngle = -90;
      this.tabControlPanel5.TabIndex = 5;
      this.tabControlPanel5.TabItem = this.TabOperator;
      // 
      // BtnCarAdmin
      // 
      this.BtnCarAdmin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BtnCarAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnCarAdmin.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.BtnCarAdmin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BtnCarAdmin.Location = new System.Drawing.Point(517, 247);
      this.BtnCarAdmin.Name = "BtnCarAdmin";
      this.BtnCarAdmin.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
      this.BtnCarAdmin.Size = new System.Drawing.Size(20, 20);
      this.BtnCarAdmin.TabIndex = 197;
      this.BtnCarAdmin.Text = "...";
      this.BtnCarAdmin.Click += new System.EventHandler(this.BtnCarAdmin_Click);
      // 
      // TBoxCarAdmin
      // 
      this.TBoxCarAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxCarAdmin.BackColor = System.Drawing.SystemColors.Window;
      this.TBoxCarAdmin.Location = new System.Drawing.Point(125, 247);
      this.TBoxCarAdmin.Name = "TBoxCarAdmin";
      this.TBoxCarAdmin.ReadOnly = true;
      this.TBoxCarAdmin.Size = new System.Drawing.Size(386, 20);
      this.TBoxCarAdmin.TabIndex = 196;
      this.TBoxCarAdmin.TabStop = false;
      // 
      // LabelCarAdmin
      // 
      this.LabelCarAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelCarAdmin.Location = new System.Drawing.Point(21, 245);
      this.LabelCarAdmin.Name = "LabelCarAdmin";
      this.LabelCarAdmin.Size = new System.Drawing.Size(96, 23);
      this.LabelCarAdmin.TabIndex = 195;
      this.LabelCarAdmin.Text = "Opiekun pojazdu";
      this.LabelCarAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TagListOperators
      // 
      this.TagListOperators.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TagListOperators.Location = new System.Drawing.Point(22, 30);
      this.TagListOperators.Name = "TagListOperators";
      this.TagListOperators.Size = new System.Drawing.Size(541, 212);
      this.TagListOperators.TabIndex = 6;
      // 
      // LabelOperatorList
      // 
      this.LabelOperatorList.AutoSize = true;
      this.LabelOperatorList.Location = new System.Drawing.Point(19, 14);
      this.LabelOperatorList.Name = "LabelOperatorList";
      this.LabelOperatorList.Size = new System.Drawing.Size(184, 13);
      this.LabelOperatorList.TabIndex = 5;
      this.LabelOperatorList.Text = "Lista kierowców/ operatorów pojazdu";
      // 
      // TabOperator
      // 
      this.TabOperator.AttachedControl = this.tabControlPanel5;
      this.TabOperator.BackColor = System.Drawing.SystemColors.Control;
      this.TabOperator.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabOperator.Name = "TabOperator";
      this.TabOperator.Text = "Kierowcy";
      // 
      // tabControlPanel1
      // 
      this.tabControlPanel1.Controls.Add(this.NameCanv);
      this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel1.Name = "tabControlPanel1";
      this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel1.Size = new System.Drawing.Size(579, 271);
      this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel1.Style.GradientAngle = -90;
      this.tabControlPanel1.TabIndex = 1;
      this.tabControlPanel1.TabItem = this.TabIdName;
      // 
      // NameCanv
      // 
      this.NameCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.NameCanv.Location = new System.Drawing.Point(1, 1);
      this.NameCanv.Name = "NameCanv";
      this.NameCanv.Size = new System.Drawing.Size(577, 269);
      this.NameCanv.TabIndex = 0;
      // 
      // TabIdName
      // 
      this.TabIdName.AttachedControl = this.tabControlPanel1;
      this.TabIdName.BackColor = System.Drawing.SystemColors.Control;
      this.TabIdName.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabIdName.Name = "TabIdName";
      this.TabIdName.Text = "Identyfikacja";
      // 
      // tabControlPanel4
      // 
      this.tabControlPanel4.Controls.Add(this.FuelCanv);
      this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel4.Name = "tabControlPanel4";
      this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel4.Size = new System.Drawing.Size(579, 271);
      this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel4.Style.GradientAngle = -90;
      this.tabControlPanel4.TabIndex = 4;
      this.tabControlPanel4.TabItem = this.TabFuel;
      // 
      // FuelCanv
      // 
      this.FuelCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.FuelCanv.FuelCalc = default(Torlafen.DataTypes.EFuelCalc);
      this.FuelCanv.FuelType = Torlafen.Kernel.EFuelType.None;
      this.FuelCanv.Location = new System.Drawing.Point(1, 1);
      this.FuelCanv.Name = "FuelCanv";
      this.FuelCanv.Size = new System.Drawing.Size(577, 269);
      this.FuelCanv.TabIndex = 0;
      // 
      // TabFuel
      // 
      this.TabFuel.AttachedControl = this.tabControlPanel4;
      this.TabFuel.BackColor = System.Drawing.SystemColors.Control;
      this.TabFuel.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabFuel.Name = "TabFuel";
      this.TabFuel.Text = "Paliwo";
      // 
      // tabControlPanel3
      // 
      this.tabControlPanel3.Controls.Add(this.InfoCanv);
      this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel3.Name = "tabControlPanel3";
      this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel3.Size = new System.Drawing.Size(579, 271);
      this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel3.Style.GradientAngle = -90;
      this.tabControlPanel3.TabIndex = 3;
      this.tabControlPanel3.TabItem = this.TabInfo;
      // 
      // InfoCanv
      // 
      this.InfoCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.InfoCanv.Location = new System.Drawing.Point(1, 1);
      this.InfoCanv.Name = "InfoCanv";
      this.InfoCanv.Size = new System.Drawing.Size(577, 269);
      this.InfoCanv.TabIndex = 0;
      // 
      // TabInfo
      // 
      this.TabInfo.AttachedControl = this.tabControlPanel3;
      this.TabInfo.BackColor = System.Drawing.SystemColors.Control;
      this.TabInfo.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabInfo.Name = "TabInfo";
      this.TabInfo.Text = "Informacje";
      // 
      // tabControlPanel2
      // 
      this.tabControlPanel2.Controls.Add(this.TagListVehType);
      this.tabControlPanel2.Controls.Add(this.ButtonTags);
      this.tabControlPanel2.Controls.Add(this.LabelTagList);
      this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel2.Name = "tabControlPanel2";
      this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel2.Size = new System.Drawing.Size(579, 271);
      this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel2.Style.GradientAngle = -90;
      this.tabControlPanel2.TabIndex = 2;
      this.tabControlPanel2.TabItem = this.TabTags;
      // 
      // TagListVehType
      // 
      this.TagListVehType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TagListVehType.Location = new System.Drawing.Point(24, 30);
      this.TagListVehType.Name = "TagListVehType";
      this.TagListVehType.Size = new System.Drawing.Size(520, 215);
      this.TagListVehType.TabIndex = 5;
      // 
      // ButtonTags
      // 
      this.ButtonTags.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.ButtonTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonTags.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.ButtonTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ButtonTags.Location = new System.Drawing.Point(544, 225);
      this.ButtonTags.Name = "ButtonTags";
      this.ButtonTags.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
      this.ButtonTags.Size = new System.Drawing.Size(20, 20);
      this.ButtonTags.TabIndex = 4;
      this.ButtonTags.Text = "...";
      this.ButtonTags.Click += new System.EventHandler(this.ButtonTags_Click);
      // 
      // LabelTagList
      // 
      this.LabelTagList.AutoSize = true;
      this.LabelTagList.Location = new System.Drawing.Point(21, 14);
      this.LabelTagList.Name = "LabelTagList";
      this.LabelTagList.Size = new System.Drawing.Size(153, 13);
      this.LabelTagList.TabIndex = 3;
      this.LabelTagList.Text = "Lista typów / słów kluczowych";
      // 
      // TabTags
      // 
      this.TabTags.AttachedControl = this.tabControlPanel2;
      this.TabTags.BackColor = System.Drawing.SystemColors.Control;
      this.TabTags.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabTags.Name = "TabTags";
      this.TabTags.Text = "Kategorie";
      // 
      // PanelMenu
      // 
      this.PanelMenu.AutoScroll = true;
      this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
      this.PanelMenu.BackgroundStyle.BackgroundImage = Torlafen.CardFiles.Properties.Resources.tlo_kartoteka_sam;
      this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
      this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.PanelMenu.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderLeftWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderRightWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderTopWidth = 1;
      this.PanelMenu.BackgroundStyle.Class = "";
      this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PanelMenu.BackgroundStyle.PaddingBottom = 1;
      this.PanelMenu.BackgroundStyle.PaddingLeft = 1;
      this.PanelMenu.BackgroundStyle.PaddingRight = 1;
      this.PanelMenu.BackgroundStyle.PaddingTop = 1;
      this.PanelMenu.ContainerControlProcessDialogKey = true;
      this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
      this.PanelMenu.FadeEffect = false;
      this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemIdName,
            this.BItemTags,
            this.BItemInfo,
            this.BItemFuel,
            this.BItemOperator});
      this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
      this.PanelMenu.LicenseKey = "DOTNETBAR-LICENSE-KEY";
      this.PanelMenu.Location = new System.Drawing.Point(0, 0);
      this.PanelMenu.Name = "PanelMenu";
      this.PanelMenu.Size = new System.Drawing.Size(155, 297);
      this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.PanelMenu.TabIndex = 9;
      this.PanelMenu.Text = "itemPanel1";
      // 
      // BItemIdName
      // 
      this.BItemIdName.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
      this.BItemIdName.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemIdName.Name = "BItemIdName";
      this.BItemIdName.OptionGroup = "Menu";
      this.BItemIdName.Text = "Identyfikacja";
      this.BItemIdName.Click += new System.EventHandler(this.BItem_Click);
      // 
      // BItemTags
      // 
      this.BItemTags.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
      this.BItemTags.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemTags.Name = "BItemTags";
      this.BItemTags.OptionGroup = "Menu";
      this.BItemTags.Text = "Kategorie";
      this.BItemTags.Click += new System.EventHandler(this.BItem_Click);
      // 
      // BItemInfo
      // 
      this.BItemInfo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
      this.BItemInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemInfo.Name = "BItemInfo";
      this.BItemInfo.OptionGroup = "Menu";
      this.BItemInfo.Text = "Informacje";
      this.BItemInfo.Click += new System.EventHandler(this.BItem_Click);
      // 
      // BItemFuel
      // 
      this.BItemFuel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
      this.BItemFuel.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemFuel.Name = "BItemFuel";
      this.BItemFuel.OptionGroup = "Menu";
      this.BItemFuel.Text = "Paliwo";
      this.BItemFuel.Click += new System.EventHandler(this.BItem_Click);
      // 
      // BItemOperator
      // 
      this.BItemOperator.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
      this.BItemOperator.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemOperator.Name = "BItemOperator";
      this.BItemOperator.OptionGroup = "Menu";
      this.BItemOperator.Text = "Kierowcy";
      this.BItemOperator.Click += new System.EventHandler(this.BItem_Click);
      // 
      // saveCancelLogo1
      // 
      this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.saveCancelLogo1.Location = new System.Drawing.Point(0, 297);
      this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.saveCancelLogo1.Name = "saveCancelLogo1";
      this.saveCancelLogo1.Size = new System.Drawing.Size(734, 48);
      this.saveCancelLogo1.TabIndex = 0;
      this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
      this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
      // 
      // BtnCarAdminClear
      // 
      this.BtnCarAdminClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BtnCarAdminClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnCarAdminClear.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.BtnCarAdminClear.Enabled = false;
      this.BtnCarAdminClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BtnCarAdminClear.Location = new System.Drawing.Point(543, 247);
      this.BtnCarAdminClear.Name = "BtnCarAdminClear";
      this.BtnCarAdminClear.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
      this.BtnCarAdminClear.Size = new System.Drawing.Size(20, 20);
      this.BtnCarAdminClear.TabIndex = 202;
      this.BtnCarAdminClear.Click += new System.EventHandler(this.OnBtnCarAdminClear);
      // 
      // FEditCars
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(734, 345);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.PanelMenu);
      this.Controls.Add(this.saveCancelLogo1);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditCars";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FEditCars";
      this.Load += new System.EventHandler(this.FEditCars_Load);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabControlPanel5.ResumeLayout(false);
      this.tabControlPanel5.PerformLayout();
      this.tabControlPanel1.ResumeLayout(false);
      this.tabControlPanel4.ResumeLayout(false);
      this.tabControlPanel3.ResumeLayout(false);
      this.tabControlPanel2.ResumeLayout(false);
      this.tabControlPanel2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
