namespace Torlafen.RoutePlanning.Privibex
{
  partial class FPrivibexEditRecord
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

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.DtpReceptDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.LReceptDateAnnotation = new System.Windows.Forms.Label();
      this.StateImgList = new System.Windows.Forms.ImageList(this.components);
      this.LNumberZIO = new System.Windows.Forms.Label();
      this.TBoxNumberZIO = new System.Windows.Forms.TextBox();
      this.LPlaceZSEE = new System.Windows.Forms.Label();
      this.TBoxPlaceZSEE = new System.Windows.Forms.TextBox();
      this.TBoxReceiptDate = new System.Windows.Forms.TextBox();
      this.TBoxPhone = new System.Windows.Forms.TextBox();
      this.LReceiptDate = new System.Windows.Forms.Label();
      this.LPhone = new System.Windows.Forms.Label();
      this.TBoxOperatorRole = new System.Windows.Forms.TextBox();
      this.LCreatDate = new System.Windows.Forms.Label();
      this.LOperatorRole = new System.Windows.Forms.Label();
      this.DtpCreatDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.BtnDelIng = new System.Windows.Forms.Button();
      this.BtnAddIng = new System.Windows.Forms.Button();
      this.LOrderType = new System.Windows.Forms.Label();
      this.TBoxOrderAnnotation = new System.Windows.Forms.TextBox();
      this.LOrderAnnotation = new System.Windows.Forms.Label();
      this.AtIngridients = new DevComponents.AdvTree.AdvTree();
      this.ColTypNameZIO = new DevComponents.AdvTree.ColumnHeader();
      this.ColCount = new DevComponents.AdvTree.ColumnHeader();
      this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
      this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.LCrossAddress = new System.Windows.Forms.Label();
      this.MapView = new Torlafen.MapControl.MapCtrl();
      this.TBoxAddrAnnotation = new System.Windows.Forms.TextBox();
      this.LAddrAnnotation = new System.Windows.Forms.Label();
      this.BtnLocalize = new DevComponents.DotNetBar.ButtonX();
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
      this.AddrInp = new AddressInput();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DtpReceptDate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DtpCreatDate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.AtIngridients)).BeginInit();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.DtpReceptDate);
      this.groupBox1.Controls.Add(this.LReceptDateAnnotation);
      this.groupBox1.Controls.Add(this.LNumberZIO);
      this.groupBox1.Controls.Add(this.TBoxNumberZIO);
      this.groupBox1.Controls.Add(this.LPlaceZSEE);
      this.groupBox1.Controls.Add(this.TBoxPlaceZSEE);
      this.groupBox1.Controls.Add(this.TBoxReceiptDate);
      this.groupBox1.Controls.Add(this.TBoxPhone);
      this.groupBox1.Controls.Add(this.LReceiptDate);
      this.groupBox1.Controls.Add(this.LPhone);
      this.groupBox1.Controls.Add(this.TBoxOperatorRole);
      this.groupBox1.Controls.Add(this.LCreatDate);
      this.groupBox1.Controls.Add(this.LOperatorRole);
      this.groupBox1.Controls.Add(this.DtpCreatDate);
      this.groupBox1.Controls.Add(this.BtnDelIng);
      this.groupBox1.Controls.Add(this.BtnAddIng);
      this.groupBox1.Controls.Add(this.LOrderType);
      this.groupBox1.Controls.Add(this.TBoxOrderAnnotation);
      this.groupBox1.Controls.Add(this.LOrderAnnotation);
      this.groupBox1.Controls.Add(this.AtIngridients);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(827, 205);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Dane zlecenia";
      // 
      // DtpReceptDate
      // 
      this.DtpReceptDate.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DtpReceptDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpReceptDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DtpReceptDate.ButtonDropDown.Visible = true;
      this.DtpReceptDate.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
      this.DtpReceptDate.Location = new System.Drawing.Point(128, 124);
      this.DtpReceptDate.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DtpReceptDate.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DtpReceptDate.MonthCalendar.BackgroundStyle.Class = "";
      this.DtpReceptDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpReceptDate.MonthCalendar.ClearButtonVisible = true;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DtpReceptDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpReceptDate.MonthCalendar.DisplayMonth = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
      this.DtpReceptDate.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DtpReceptDate.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DtpReceptDate.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DtpReceptDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DtpReceptDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DtpReceptDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DtpReceptDate.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DtpReceptDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpReceptDate.MonthCalendar.TodayButtonVisible = true;
      this.DtpReceptDate.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DtpReceptDate.Name = "DtpReceptDate";
      this.DtpReceptDate.Size = new System.Drawing.Size(137, 20);
      this.DtpReceptDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.DtpReceptDate.TabIndex = 56;
      this.DtpReceptDate.WatermarkEnabled = false;
      // 
      // LReceptDateAnnotation
      // 
      this.LReceptDateAnnotation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LReceptDateAnnotation.ImageList = this.StateImgList;
      this.LReceptDateAnnotation.Location = new System.Drawing.Point(8, 151);
      this.LReceptDateAnnotation.Name = "LReceptDateAnnotation";
      this.LReceptDateAnnotation.Size = new System.Drawing.Size(113, 20);
      this.LReceptDateAnnotation.TabIndex = 55;
      this.LReceptDateAnnotation.Text = "-Uwagi daty odbioru";
      this.LReceptDateAnnotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // StateImgList
      // 
      this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
      this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // LNumberZIO
      // 
      this.LNumberZIO.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LNumberZIO.ImageList = this.StateImgList;
      this.LNumberZIO.Location = new System.Drawing.Point(8, 70);
      this.LNumberZIO.Name = "LNumberZIO";
      this.LNumberZIO.Size = new System.Drawing.Size(113, 20);
      this.LNumberZIO.TabIndex = 43;
      this.LNumberZIO.Text = "-Numer ZIO";
      this.LNumberZIO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxNumberZIO
      // 
      this.TBoxNumberZIO.Location = new System.Drawing.Point(128, 70);
      this.TBoxNumberZIO.MaxLength = 60;
      this.TBoxNumberZIO.Name = "TBoxNumberZIO";
      this.TBoxNumberZIO.Size = new System.Drawing.Size(100, 20);
      this.TBoxNumberZIO.TabIndex = 44;
      // 
      // LPlaceZSEE
      // 
      this.LPlaceZSEE.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LPlaceZSEE.ImageList = this.StateImgList;
      this.LPlaceZSEE.Location = new System.Drawing.Point(8, 16);
      this.LPlaceZSEE.Name = "LPlaceZSEE";
      this.LPlaceZSEE.Size = new System.Drawing.Size(113, 20);
      this.LPlaceZSEE.TabIndex = 45;
      this.LPlaceZSEE.Text = "-Miejsce wytworzenia ZSEE ";
      this.LPlaceZSEE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxPlaceZSEE
      // 
      this.TBoxPlaceZSEE.Location = new System.Drawing.Point(128, 16);
      this.TBoxPlaceZSEE.MaxLength = 50;
      this.TBoxPlaceZSEE.Name = "TBoxPlaceZSEE";
      this.TBoxPlaceZSEE.Size = new System.Drawing.Size(198, 20);
      this.TBoxPlaceZSEE.TabIndex = 46;
      // 
      // TBoxReceiptDate
      // 
      this.TBoxReceiptDate.Location = new System.Drawing.Point(128, 151);
      this.TBoxReceiptDate.MaxLength = 256;
      this.TBoxReceiptDate.Name = "TBoxReceiptDate";
      this.TBoxReceiptDate.Size = new System.Drawing.Size(198, 20);
      this.TBoxReceiptDate.TabIndex = 54;
      // 
      // TBoxPhone
      // 
      this.TBoxPhone.Location = new System.Drawing.Point(128, 43);
      this.TBoxPhone.MaxLength = 15;
      this.TBoxPhone.Name = "TBoxPhone";
      this.TBoxPhone.Size = new System.Drawing.Size(100, 20);
      this.TBoxPhone.TabIndex = 47;
      // 
      // LReceiptDate
      // 
      this.LReceiptDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LReceiptDate.ImageList = this.StateImgList;
      this.LReceiptDate.Location = new System.Drawing.Point(8, 124);
      this.LReceiptDate.Name = "LReceiptDate";
      this.LReceiptDate.Size = new System.Drawing.Size(113, 20);
      this.LReceiptDate.TabIndex = 53;
      this.LReceiptDate.Text = "-Data odbioru";
      this.LReceiptDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LPhone
      // 
      this.LPhone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LPhone.ImageList = this.StateImgList;
      this.LPhone.Location = new System.Drawing.Point(8, 43);
      this.LPhone.Name = "LPhone";
      this.LPhone.Size = new System.Drawing.Size(113, 20);
      this.LPhone.TabIndex = 48;
      this.LPhone.Text = "-Telefon";
      this.LPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxOperatorRole
      // 
      this.TBoxOperatorRole.Location = new System.Drawing.Point(128, 178);
      this.TBoxOperatorRole.MaxLength = 50;
      this.TBoxOperatorRole.Name = "TBoxOperatorRole";
      this.TBoxOperatorRole.Size = new System.Drawing.Size(198, 20);
      this.TBoxOperatorRole.TabIndex = 52;
      // 
      // LCreatDate
      // 
      this.LCreatDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LCreatDate.ImageList = this.StateImgList;
      this.LCreatDate.Location = new System.Drawing.Point(8, 97);
      this.LCreatDate.Name = "LCreatDate";
      this.LCreatDate.Size = new System.Drawing.Size(113, 20);
      this.LCreatDate.TabIndex = 49;
      this.LCreatDate.Text = "-Data utworzenia";
      this.LCreatDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LOperatorRole
      // 
      this.LOperatorRole.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LOperatorRole.ImageList = this.StateImgList;
      this.LOperatorRole.Location = new System.Drawing.Point(8, 178);
      this.LOperatorRole.Name = "LOperatorRole";
      this.LOperatorRole.Size = new System.Drawing.Size(113, 20);
      this.LOperatorRole.TabIndex = 51;
      this.LOperatorRole.Text = "-Rola operatora";
      this.LOperatorRole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DtpCreatDate
      // 
      this.DtpCreatDate.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DtpCreatDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpCreatDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DtpCreatDate.ButtonDropDown.Visible = true;
      this.DtpCreatDate.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
      this.DtpCreatDate.Location = new System.Drawing.Point(128, 97);
      this.DtpCreatDate.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DtpCreatDate.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DtpCreatDate.MonthCalendar.BackgroundStyle.Class = "";
      this.DtpCreatDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpCreatDate.MonthCalendar.ClearButtonVisible = true;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DtpCreatDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpCreatDate.MonthCalendar.DisplayMonth = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
      this.DtpCreatDate.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DtpCreatDate.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DtpCreatDate.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DtpCreatDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DtpCreatDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DtpCreatDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DtpCreatDate.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DtpCreatDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DtpCreatDate.MonthCalendar.TodayButtonVisible = true;
      this.DtpCreatDate.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DtpCreatDate.Name = "DtpCreatDate";
      this.DtpCreatDate.Size = new System.Drawing.Size(137, 20);
      this.DtpCreatDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.DtpCreatDate.TabIndex = 50;
      this.DtpCreatDate.WatermarkEnabled = false;
      // 
      // BtnDelIng
      // 
      this.BtnDelIng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnDelIng.Location = new System.Drawing.Point(409, 135);
      this.BtnDelIng.Name = "BtnDelIng";
      this.BtnDelIng.Size = new System.Drawing.Size(24, 24);
      this.BtnDelIng.TabIndex = 42;
      this.BtnDelIng.UseVisualStyleBackColor = true;
      this.BtnDelIng.Click += new System.EventHandler(this.BtnDelIng_Click);
      // 
      // BtnAddIng
      // 
      this.BtnAddIng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnAddIng.Location = new System.Drawing.Point(409, 105);
      this.BtnAddIng.Name = "BtnAddIng";
      this.BtnAddIng.Size = new System.Drawing.Size(24, 24);
      this.BtnAddIng.TabIndex = 41;
      this.BtnAddIng.UseVisualStyleBackColor = true;
      this.BtnAddIng.Click += new System.EventHandler(this.BtnAddIng_Click);
      // 
      // LOrderType
      // 
      this.LOrderType.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LOrderType.ImageList = this.StateImgList;
      this.LOrderType.Location = new System.Drawing.Point(329, 74);
      this.LOrderType.Name = "LOrderType";
      this.LOrderType.Size = new System.Drawing.Size(104, 20);
      this.LOrderType.TabIndex = 39;
      this.LOrderType.Text = "-Rodzaje zleceń";
      this.LOrderType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxOrderAnnotation
      // 
      this.TBoxOrderAnnotation.Location = new System.Drawing.Point(439, 16);
      this.TBoxOrderAnnotation.MaxLength = 1024;
      this.TBoxOrderAnnotation.Multiline = true;
      this.TBoxOrderAnnotation.Name = "TBoxOrderAnnotation";
      this.TBoxOrderAnnotation.Size = new System.Drawing.Size(382, 52);
      this.TBoxOrderAnnotation.TabIndex = 37;
      // 
      // LOrderAnnotation
      // 
      this.LOrderAnnotation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LOrderAnnotation.ImageList = this.StateImgList;
      this.LOrderAnnotation.Location = new System.Drawing.Point(329, 16);
      this.LOrderAnnotation.Name = "LOrderAnnotation";
      this.LOrderAnnotation.Size = new System.Drawing.Size(104, 20);
      this.LOrderAnnotation.TabIndex = 36;
      this.LOrderAnnotation.Text = "-Uwagi do zlecenia";
      this.LOrderAnnotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // AtIngridients
      // 
      this.AtIngridients.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
      this.AtIngridients.AllowDrop = true;
      this.AtIngridients.BackColor = System.Drawing.SystemColors.Window;
      this.AtIngridients.BackgroundStyle.Class = "TreeBorderKey";
      this.AtIngridients.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.AtIngridients.CellEdit = true;
      this.AtIngridients.Columns.Add(this.ColTypNameZIO);
      this.AtIngridients.Columns.Add(this.ColCount);
      this.AtIngridients.GridRowLines = true;
      this.AtIngridients.LicenseKey = "<DOTNETBAR_LICENSE_KEY>";
      this.AtIngridients.Location = new System.Drawing.Point(439, 76);
      this.AtIngridients.Name = "AtIngridients";
      this.AtIngridients.NodesConnector = this.nodeConnector1;
      this.AtIngridients.NodeStyle = this.elementStyle1;
      this.AtIngridients.PathSeparator = ";";
      this.AtIngridients.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.HighlightCells;
      this.AtIngridients.Size = new System.Drawing.Size(382, 122);
      this.AtIngridients.Styles.Add(this.elementStyle1);
      this.AtIngridients.TabIndex = 38;
      this.AtIngridients.Text = "advTree1";
      // 
      // ColTypNameZIO
      // 
      this.ColTypNameZIO.Editable = false;
      this.ColTypNameZIO.Name = "ColTypNameZIO";
      this.ColTypNameZIO.Text = "-Rodzaj elektrośmieci";
      this.ColTypNameZIO.Width.Absolute = 300;
      // 
      // ColCount
      // 
      this.ColCount.Editable = false;
      this.ColCount.Name = "ColCount";
      this.ColCount.Text = "-Ilość";
      this.ColCount.Width.Absolute = 50;
      // 
      // nodeConnector1
      // 
      this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
      // 
      // elementStyle1
      // 
      this.elementStyle1.Class = "";
      this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.elementStyle1.Name = "elementStyle1";
      this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
      // 
      // groupBox3
      // 
      this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox3.Controls.Add(this.AddrInp);
      this.groupBox3.Controls.Add(this.LCrossAddress);
      this.groupBox3.Controls.Add(this.MapView);
      this.groupBox3.Controls.Add(this.TBoxAddrAnnotation);
      this.groupBox3.Controls.Add(this.LAddrAnnotation);
      this.groupBox3.Controls.Add(this.BtnLocalize);
      this.groupBox3.Location = new System.Drawing.Point(12, 223);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(827, 384);
      this.groupBox3.TabIndex = 2;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Dane adresowe";
      // 
      // LCrossAddress
      // 
      this.LCrossAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LCrossAddress.Location = new System.Drawing.Point(332, 359);
      this.LCrossAddress.Name = "LCrossAddress";
      this.LCrossAddress.Size = new System.Drawing.Size(489, 19);
      this.LCrossAddress.TabIndex = 16;
      this.LCrossAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // MapView
      // 
      this.MapView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.MapView.AnimationPanelVisible = false;
      this.MapView.BackColor = System.Drawing.Color.Transparent;
      this.MapView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.MapView.Cursor = System.Windows.Forms.Cursors.Default;
      this.MapView.EditedArea = null;
      this.MapView.EditorObj = null;
      this.MapView.EmptyMap = false;
      this.MapView.Location = new System.Drawing.Point(332, 11);
      this.MapView.MapCrossVisible = false;
      this.MapView.MapFocusOnComplete = false;
      this.MapView.MapScaleVisible = false;
      this.MapView.MapSliderVisible = false;
      this.MapView.MapZoomBkgColor = System.Drawing.Color.FromArgb(59, 100, 149, 237);
      this.MapView.Name = "MapView";
      this.MapView.Size = new System.Drawing.Size(489, 345);
      this.MapView.TabIndex = 14;
      this.MapView.OnMapDoubleClick += new Torlafen.MapControl.DoubleClickDelegate(this.OnMapDoubleClick);
      // 
      // TBoxAddrAnnotation
      // 
      this.TBoxAddrAnnotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.TBoxAddrAnnotation.Location = new System.Drawing.Point(7, 296);
      this.TBoxAddrAnnotation.MaxLength = 1024;
      this.TBoxAddrAnnotation.Multiline = true;
      this.TBoxAddrAnnotation.Name = "TBoxAddrAnnotation";
      this.TBoxAddrAnnotation.Size = new System.Drawing.Size(320, 82);
      this.TBoxAddrAnnotation.TabIndex = 31;
      // 
      // LAddrAnnotation
      // 
      this.LAddrAnnotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LAddrAnnotation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LAddrAnnotation.ImageList = this.StateImgList;
      this.LAddrAnnotation.Location = new System.Drawing.Point(8, 273);
      this.LAddrAnnotation.Name = "LAddrAnnotation";
      this.LAddrAnnotation.Size = new System.Drawing.Size(104, 20);
      this.LAddrAnnotation.TabIndex = 30;
      this.LAddrAnnotation.Text = "-Uwagi do adresu";
      this.LAddrAnnotation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // BtnLocalize
      // 
      this.BtnLocalize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BtnLocalize.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.BtnLocalize.Location = new System.Drawing.Point(111, 220);
      this.BtnLocalize.Name = "BtnLocalize";
      this.BtnLocalize.Size = new System.Drawing.Size(100, 23);
      this.BtnLocalize.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.BtnLocalize.TabIndex = 32;
      this.BtnLocalize.Text = "-Lokalizuj";
      this.BtnLocalize.Click += new System.EventHandler(this.OnBtnLocalizeClick);
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 613);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(851, 48);
      this.okCancelLogo1.TabIndex = 3;
      this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkClick);
      // 
      // superTabItem1
      // 
      this.superTabItem1.GlobalItem = false;
      this.superTabItem1.Name = "superTabItem1";
      this.superTabItem1.TabStripItem = null;
      this.superTabItem1.Text = "superTabItem1";
      // 
      // AddrInp
      // 
      this.AddrInp.City = "";
      this.AddrInp.CityState = EAddressStat.Unknow;
      this.AddrInp.District = "";
      this.AddrInp.DistrictState = EAddressStat.Unknow;
      this.AddrInp.FlatNumber = "";
      this.AddrInp.FlatNumberState = EAddressStat.Unknow;
      this.AddrInp.Location = new System.Drawing.Point(11, 34);
      this.AddrInp.Name = "AddrInp";
      this.AddrInp.PostCode = "";
      this.AddrInp.PostCodeState = EAddressStat.Unknow;
      this.AddrInp.Size = new System.Drawing.Size(312, 180);
      this.AddrInp.Street = "";
      this.AddrInp.StreetNumber = "";
      this.AddrInp.StreetNumberState = EAddressStat.Unknow;
      this.AddrInp.StreetState = EAddressStat.Unknow;
      this.AddrInp.TabIndex = 36;
      // 
      // FPrivibexEditRecord
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(851, 661);
      this.Controls.Add(this.okCancelLogo1);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FPrivibexEditRecord";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "-Edycja zlecenia";
      this.Load += new System.EventHandler(this.OnFormLoad);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DtpReceptDate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DtpCreatDate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.AtIngridients)).EndInit();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox3;
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private Torlafen.MapControl.MapCtrl MapView;
    private System.Windows.Forms.ImageList StateImgList;
    private System.Windows.Forms.Label LCrossAddress;
    private System.Windows.Forms.TextBox TBoxAddrAnnotation;
    private System.Windows.Forms.Label LAddrAnnotation;
    private System.Windows.Forms.TextBox TBoxOrderAnnotation;
    private System.Windows.Forms.Label LOrderAnnotation;
    private DevComponents.DotNetBar.ButtonX BtnLocalize;
    private DevComponents.AdvTree.AdvTree AtIngridients;
    private DevComponents.AdvTree.ColumnHeader ColTypNameZIO;
    private DevComponents.AdvTree.ColumnHeader ColCount;
    private DevComponents.AdvTree.NodeConnector nodeConnector1;
    private DevComponents.DotNetBar.ElementStyle elementStyle1;
    private System.Windows.Forms.Label LOrderType;
    private DevComponents.DotNetBar.SuperTabItem superTabItem1;
    private System.Windows.Forms.Button BtnDelIng;
    private System.Windows.Forms.Button BtnAddIng;
    private AddressInput AddrInp;
    private System.Windows.Forms.Label LNumberZIO;
    private System.Windows.Forms.TextBox TBoxNumberZIO;
    private System.Windows.Forms.Label LPlaceZSEE;
    private System.Windows.Forms.TextBox TBoxPlaceZSEE;
    private System.Windows.Forms.TextBox TBoxReceiptDate;
    private System.Windows.Forms.TextBox TBoxPhone;
    private System.Windows.Forms.Label LReceiptDate;
    private System.Windows.Forms.Label LPhone;
    private System.Windows.Forms.TextBox TBoxOperatorRole;
    private System.Windows.Forms.Label LCreatDate;
    private System.Windows.Forms.Label LOperatorRole;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DtpCreatDate;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DtpReceptDate;
    private System.Windows.Forms.Label LReceptDateAnnotation;
  }
}
