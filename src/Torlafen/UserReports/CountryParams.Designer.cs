namespace Torlafen.UserReports
{
	partial class CountryParams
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
			this.MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
			this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.RadioButtonRaportWorkers = new System.Windows.Forms.RadioButton();
			this.ChBSummaryType = new System.Windows.Forms.CheckBox();
			this.BLineVehicle = new Torlafen.Kernel.BevelLine();
			this.RadioButtonRaportCars = new System.Windows.Forms.RadioButton();
			this.ChBDetailsType = new System.Windows.Forms.CheckBox();
			this.panel8 = new System.Windows.Forms.Panel();
			this.WorkersTree = new Torlafen.CommonComp.TreeControls.FilteredWorkersTreeView();
			this.Tags = new Torlafen.CommonComp.VehicleTagsCanv();
			this.panelProfessions = new System.Windows.Forms.Panel();
			this.TagsProfessions = new Torlafen.CommonComp.ProffesionTagsCanv();
			this.explorerBarGroupItemRepType = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.controlContainerItem6 = new DevComponents.DotNetBar.ControlContainerItem();
			this.explorerBarGroupItemCars = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.explorerBarGroupItemWorkers = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
			this.explorerBarGroupItemCarsTags = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.controlContainerItem5 = new DevComponents.DotNetBar.ControlContainerItem();
			this.explorerBarGroupItemProfessionTags = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
			this.BackPanelDt.SuspendLayout();
			this.BackPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
			this.explorerBar1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel8.SuspendLayout();
			this.WorkersTree.SuspendLayout();
			this.panelProfessions.SuspendLayout();
			this.SuspendLayout();
			// 
			// BackPanelDt
			// 
			this.BackPanelDt.Size = new System.Drawing.Size(375, 130);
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
			this.BackPanel.Size = new System.Drawing.Size(375, 689);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			// 
			// DtRangeCanv
			// 
			this.DtRangeCanv.PeriodCombo = Torlafen.Reports.EPeriods.prMonth;
			this.DtRangeCanv.ShowTime = false;
			this.DtRangeCanv.Size = new System.Drawing.Size(375, 130);
			// 
			// MOTree
			// 
			this.MOTree.Location = new System.Drawing.Point(10, 161);
			this.MOTree.Name = "MOTree";
			this.MOTree.Size = new System.Drawing.Size(338, 400);
			this.MOTree.TabIndex = 49;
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
			this.explorerBar1.Controls.Add(this.panel1);
			this.explorerBar1.Controls.Add(this.MOTree);
			this.explorerBar1.Controls.Add(this.panel8);
			this.explorerBar1.Controls.Add(this.Tags);
			this.explorerBar1.Controls.Add(this.panelProfessions);
			this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorerBar1.GroupImages = null;
			this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.explorerBarGroupItemRepType,
            this.explorerBarGroupItemCars,
            this.explorerBarGroupItemWorkers,
            this.explorerBarGroupItemCarsTags,
            this.explorerBarGroupItemProfessionTags});
			this.explorerBar1.GroupSpacing = 5;
			this.explorerBar1.Images = null;
			this.explorerBar1.Location = new System.Drawing.Point(0, 0);
			this.explorerBar1.Name = "explorerBar1";
			this.explorerBar1.Size = new System.Drawing.Size(375, 689);
			this.explorerBar1.StockStyle = DevComponents.DotNetBar.eExplorerBarStockStyle.Blue;
			this.explorerBar1.TabIndex = 0;
			this.explorerBar1.Text = "explorerBar1";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.RadioButtonRaportWorkers);
			this.panel1.Controls.Add(this.ChBSummaryType);
			this.panel1.Controls.Add(this.BLineVehicle);
			this.panel1.Controls.Add(this.RadioButtonRaportCars);
			this.panel1.Controls.Add(this.ChBDetailsType);
			this.panel1.Location = new System.Drawing.Point(10, 29);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(338, 99);
			this.panel1.TabIndex = 2;
			// 
			// RadioButtonRaportWorkers
			// 
			this.RadioButtonRaportWorkers.AutoSize = true;
			this.RadioButtonRaportWorkers.Location = new System.Drawing.Point(3, 25);
			this.RadioButtonRaportWorkers.Name = "RadioButtonRaportWorkers";
			this.RadioButtonRaportWorkers.Size = new System.Drawing.Size(140, 17);
			this.RadioButtonRaportWorkers.TabIndex = 6;
			this.RadioButtonRaportWorkers.Text = "Raport dla pracowników";
			this.RadioButtonRaportWorkers.UseVisualStyleBackColor = true;
			this.RadioButtonRaportWorkers.CheckedChanged += new System.EventHandler(this.RaportType_CheckedChanged);
			// 
			// ChBSummaryType
			// 
			this.ChBSummaryType.AutoSize = true;
			this.ChBSummaryType.Checked = true;
			this.ChBSummaryType.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBSummaryType.Location = new System.Drawing.Point(3, 52);
			this.ChBSummaryType.Name = "ChBSummaryType";
			this.ChBSummaryType.Size = new System.Drawing.Size(131, 17);
			this.ChBSummaryType.TabIndex = 5;
			this.ChBSummaryType.Text = "Zbiorczy dla pojazdów";
			this.ChBSummaryType.UseVisualStyleBackColor = true;
			// 
			// BLineVehicle
			// 
			this.BLineVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineVehicle.Angle = 90;
			this.BLineVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineVehicle.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineVehicle.Location = new System.Drawing.Point(4, 38);
			this.BLineVehicle.Name = "BLineVehicle";
			this.BLineVehicle.Size = new System.Drawing.Size(422, 18);
			this.BLineVehicle.TabIndex = 172;
			// 
			// RadioButtonRaportCars
			// 
			this.RadioButtonRaportCars.AutoSize = true;
			this.RadioButtonRaportCars.Checked = true;
			this.RadioButtonRaportCars.Location = new System.Drawing.Point(3, 6);
			this.RadioButtonRaportCars.Name = "RadioButtonRaportCars";
			this.RadioButtonRaportCars.Size = new System.Drawing.Size(122, 17);
			this.RadioButtonRaportCars.TabIndex = 6;
			this.RadioButtonRaportCars.TabStop = true;
			this.RadioButtonRaportCars.Text = "Raport dla pojazdów";
			this.RadioButtonRaportCars.UseVisualStyleBackColor = true;
			this.RadioButtonRaportCars.CheckedChanged += new System.EventHandler(this.RaportType_CheckedChanged);
			// 
			// ChBDetailsType
			// 
			this.ChBDetailsType.AutoSize = true;
			this.ChBDetailsType.Checked = true;
			this.ChBDetailsType.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBDetailsType.Location = new System.Drawing.Point(3, 71);
			this.ChBDetailsType.Name = "ChBDetailsType";
			this.ChBDetailsType.Size = new System.Drawing.Size(124, 17);
			this.ChBDetailsType.TabIndex = 4;
			this.ChBDetailsType.Text = "Szczegóły pojazdów";
			this.ChBDetailsType.UseVisualStyleBackColor = true;
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.WorkersTree);
			this.panel8.Location = new System.Drawing.Point(10, 594);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(338, 400);
			this.panel8.TabIndex = 59;
			// 
			// WorkersTree
			// 
			this.WorkersTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WorkersTree.Location = new System.Drawing.Point(0, 0);
			this.WorkersTree.Name = "WorkersTree";
			this.WorkersTree.Size = new System.Drawing.Size(338, 400);
			this.WorkersTree.TabIndex = 1;
			// 
			// Tags
			// 
			this.Tags.CheckedAll = false;
			this.Tags.IsRadioTagsVisible = false;
			this.Tags.Location = new System.Drawing.Point(10, 217);
			this.Tags.Name = "Tags";
			this.Tags.Size = new System.Drawing.Size(355, 207);
			this.Tags.TabIndex = 50;
			this.Tags.TagsInter = false;
			this.Tags.TagsSumm = true;
			// 
			// panelProfessions
			// 
			this.panelProfessions.Controls.Add(this.TagsProfessions);
			this.panelProfessions.Location = new System.Drawing.Point(10, 245);
			this.panelProfessions.Name = "panelProfessions";
			this.panelProfessions.Size = new System.Drawing.Size(355, 206);
			this.panelProfessions.TabIndex = 60;
			// 
			// TagsProfessions
			// 
			this.TagsProfessions.CheckedAll = false;
			this.TagsProfessions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TagsProfessions.Location = new System.Drawing.Point(0, 0);
			this.TagsProfessions.Name = "TagsProfessions";
			this.TagsProfessions.Size = new System.Drawing.Size(355, 206);
			this.TagsProfessions.TabIndex = 51;
			this.TagsProfessions.TagsInter = false;
			this.TagsProfessions.TagsSumm = true;
			// 
			// explorerBarGroupItemRepType
			// 
			this.explorerBarGroupItemRepType.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
			this.explorerBarGroupItemRepType.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemRepType.BackStyle.BorderBottomWidth = 1;
			this.explorerBarGroupItemRepType.BackStyle.BorderColor = System.Drawing.Color.White;
			this.explorerBarGroupItemRepType.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemRepType.BackStyle.BorderLeftWidth = 1;
			this.explorerBarGroupItemRepType.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemRepType.BackStyle.BorderRightWidth = 1;
			this.explorerBarGroupItemRepType.BackStyle.Class = "";
			this.explorerBarGroupItemRepType.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemRepType.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerBarGroupItemRepType.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
			this.explorerBarGroupItemRepType.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
			this.explorerBarGroupItemRepType.Expanded = true;
			this.explorerBarGroupItemRepType.ExpandForeColor = System.Drawing.Color.White;
			this.explorerBarGroupItemRepType.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
			this.explorerBarGroupItemRepType.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
			this.explorerBarGroupItemRepType.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
			this.explorerBarGroupItemRepType.Name = "explorerBarGroupItemRepType";
			this.explorerBarGroupItemRepType.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem6});
			this.explorerBarGroupItemRepType.Text = "Rodzaj raportu";
			this.explorerBarGroupItemRepType.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemRepType.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemRepType.TitleHotStyle.Class = "";
			this.explorerBarGroupItemRepType.TitleHotStyle.CornerDiameter = 3;
			this.explorerBarGroupItemRepType.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemRepType.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemRepType.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemRepType.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.explorerBarGroupItemRepType.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemRepType.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemRepType.TitleStyle.Class = "";
			this.explorerBarGroupItemRepType.TitleStyle.CornerDiameter = 3;
			this.explorerBarGroupItemRepType.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemRepType.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemRepType.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemRepType.TitleStyle.TextColor = System.Drawing.Color.White;
			this.explorerBarGroupItemRepType.XPSpecialGroup = true;
			this.explorerBarGroupItemRepType.Click += new System.EventHandler(this.explorerBarGroupItem_Click);
			// 
			// controlContainerItem6
			// 
			this.controlContainerItem6.AllowItemResize = true;
			this.controlContainerItem6.Control = this.panel1;
			this.controlContainerItem6.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem6.Name = "controlContainerItem6";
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
            this.controlContainerItem1});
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
			this.explorerBarGroupItemCars.Click += new System.EventHandler(this.explorerBarGroupItem_Click);
			// 
			// controlContainerItem1
			// 
			this.controlContainerItem1.AllowItemResize = true;
			this.controlContainerItem1.Control = this.MOTree;
			this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem1.Name = "controlContainerItem1";
			this.controlContainerItem1.Stretch = true;
			// 
			// explorerBarGroupItemWorkers
			// 
			this.explorerBarGroupItemWorkers.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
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
			this.explorerBarGroupItemWorkers.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
			this.explorerBarGroupItemWorkers.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
			this.explorerBarGroupItemWorkers.Expanded = true;
			this.explorerBarGroupItemWorkers.ExpandForeColor = System.Drawing.Color.White;
			this.explorerBarGroupItemWorkers.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
			this.explorerBarGroupItemWorkers.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
			this.explorerBarGroupItemWorkers.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
			this.explorerBarGroupItemWorkers.Name = "explorerBarGroupItemWorkers";
			this.explorerBarGroupItemWorkers.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem2});
			this.explorerBarGroupItemWorkers.Text = "Pracownicy";
			this.explorerBarGroupItemWorkers.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemWorkers.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemWorkers.TitleHotStyle.Class = "";
			this.explorerBarGroupItemWorkers.TitleHotStyle.CornerDiameter = 3;
			this.explorerBarGroupItemWorkers.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemWorkers.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemWorkers.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemWorkers.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.explorerBarGroupItemWorkers.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemWorkers.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemWorkers.TitleStyle.Class = "";
			this.explorerBarGroupItemWorkers.TitleStyle.CornerDiameter = 3;
			this.explorerBarGroupItemWorkers.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemWorkers.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemWorkers.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemWorkers.TitleStyle.TextColor = System.Drawing.Color.White;
			this.explorerBarGroupItemWorkers.Visible = false;
			this.explorerBarGroupItemWorkers.XPSpecialGroup = true;
			this.explorerBarGroupItemWorkers.Click += new System.EventHandler(this.explorerBarGroupItem_Click);
			// 
			// controlContainerItem2
			// 
			this.controlContainerItem2.AllowItemResize = true;
			this.controlContainerItem2.Control = this.panel8;
			this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem2.Name = "controlContainerItem2";
			this.controlContainerItem2.Stretch = true;
			// 
			// explorerBarGroupItemCarsTags
			// 
			this.explorerBarGroupItemCarsTags.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
			this.explorerBarGroupItemCarsTags.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderBottomWidth = 1;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderColor = System.Drawing.Color.White;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderLeftWidth = 1;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemCarsTags.BackStyle.BorderRightWidth = 1;
			this.explorerBarGroupItemCarsTags.BackStyle.Class = "";
			this.explorerBarGroupItemCarsTags.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemCarsTags.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerBarGroupItemCarsTags.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
			this.explorerBarGroupItemCarsTags.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
			this.explorerBarGroupItemCarsTags.ExpandForeColor = System.Drawing.Color.White;
			this.explorerBarGroupItemCarsTags.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
			this.explorerBarGroupItemCarsTags.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
			this.explorerBarGroupItemCarsTags.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
			this.explorerBarGroupItemCarsTags.Name = "explorerBarGroupItemCarsTags";
			this.explorerBarGroupItemCarsTags.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem5});
			this.explorerBarGroupItemCarsTags.Text = "Tagi pojazdów";
			this.explorerBarGroupItemCarsTags.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemCarsTags.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemCarsTags.TitleHotStyle.Class = "";
			this.explorerBarGroupItemCarsTags.TitleHotStyle.CornerDiameter = 3;
			this.explorerBarGroupItemCarsTags.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemCarsTags.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemCarsTags.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemCarsTags.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.explorerBarGroupItemCarsTags.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemCarsTags.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemCarsTags.TitleStyle.Class = "";
			this.explorerBarGroupItemCarsTags.TitleStyle.CornerDiameter = 3;
			this.explorerBarGroupItemCarsTags.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemCarsTags.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemCarsTags.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemCarsTags.TitleStyle.TextColor = System.Drawing.Color.White;
			this.explorerBarGroupItemCarsTags.XPSpecialGroup = true;
			this.explorerBarGroupItemCarsTags.Click += new System.EventHandler(this.explorerBarGroupItem_Click);
			// 
			// controlContainerItem5
			// 
			this.controlContainerItem5.AllowItemResize = true;
			this.controlContainerItem5.Control = this.Tags;
			this.controlContainerItem5.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem5.Name = "controlContainerItem5";
			this.controlContainerItem5.Stretch = true;
			// 
			// explorerBarGroupItemProfessionTags
			// 
			this.explorerBarGroupItemProfessionTags.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderBottomWidth = 1;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderColor = System.Drawing.Color.White;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderLeftWidth = 1;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBarGroupItemProfessionTags.BackStyle.BorderRightWidth = 1;
			this.explorerBarGroupItemProfessionTags.BackStyle.Class = "";
			this.explorerBarGroupItemProfessionTags.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemProfessionTags.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerBarGroupItemProfessionTags.ExpandBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(163)))), ((int)(((byte)(79)))));
			this.explorerBarGroupItemProfessionTags.ExpandBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(156)))));
			this.explorerBarGroupItemProfessionTags.ExpandForeColor = System.Drawing.Color.White;
			this.explorerBarGroupItemProfessionTags.ExpandHotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(164)))), ((int)(((byte)(80)))));
			this.explorerBarGroupItemProfessionTags.ExpandHotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(202)))), ((int)(((byte)(139)))));
			this.explorerBarGroupItemProfessionTags.ExpandHotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(237)))), ((int)(((byte)(190)))));
			this.explorerBarGroupItemProfessionTags.Name = "explorerBarGroupItemProfessionTags";
			this.explorerBarGroupItemProfessionTags.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem3});
			this.explorerBarGroupItemProfessionTags.Text = "Stanowiska";
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.Class = "";
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.CornerDiameter = 3;
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemProfessionTags.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
			this.explorerBarGroupItemProfessionTags.TitleStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(140)))), ((int)(((byte)(64)))));
			this.explorerBarGroupItemProfessionTags.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
			this.explorerBarGroupItemProfessionTags.TitleStyle.Class = "";
			this.explorerBarGroupItemProfessionTags.TitleStyle.CornerDiameter = 3;
			this.explorerBarGroupItemProfessionTags.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.explorerBarGroupItemProfessionTags.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemProfessionTags.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this.explorerBarGroupItemProfessionTags.TitleStyle.TextColor = System.Drawing.Color.White;
			this.explorerBarGroupItemProfessionTags.Visible = false;
			this.explorerBarGroupItemProfessionTags.XPSpecialGroup = true;
			this.explorerBarGroupItemProfessionTags.Click += new System.EventHandler(this.explorerBarGroupItem_Click);
			// 
			// controlContainerItem3
			// 
			this.controlContainerItem3.AllowItemResize = true;
			this.controlContainerItem3.Control = this.panelProfessions;
			this.controlContainerItem3.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem3.Name = "controlContainerItem3";
			// 
			// CountryParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(375, 819);
			this.Name = "CountryParams";
			this.Text = "CountryParams";
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
			this.explorerBar1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel8.ResumeLayout(false);
			this.WorkersTree.ResumeLayout(false);
			this.panelProfessions.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;
		private DevComponents.DotNetBar.ExplorerBar explorerBar1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemRepType;
		private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemCarsTags;
		private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemCars;
		private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemWorkers;
		private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItemProfessionTags;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem5;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem6;
		private Torlafen.CommonComp.VehicleTagsCanv Tags;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox ChBSummaryType;
		private System.Windows.Forms.CheckBox ChBDetailsType;
		private System.Windows.Forms.Panel panel8;
		private Torlafen.CommonComp.TreeControls.FilteredWorkersTreeView WorkersTree;
		private System.Windows.Forms.RadioButton RadioButtonRaportCars;
		private System.Windows.Forms.RadioButton RadioButtonRaportWorkers;
		private Torlafen.Kernel.BevelLine BLineVehicle;
		private System.Windows.Forms.Panel panelProfessions;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem3;
		private Torlafen.CommonComp.ProffesionTagsCanv TagsProfessions;
	}
}
