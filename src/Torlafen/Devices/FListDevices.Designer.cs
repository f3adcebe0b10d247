namespace Torlafen.Devices
{
    partial class FListDevices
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FListDevices));
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.DevicesList = new Torlafen.CommonComp.DeviceList();
            this.ContextMenuStripGoTo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StripMenuMO = new System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuCar = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.BtnAddBluetoothSensor = new System.Windows.Forms.Button();
            this.BtnActivePhone = new System.Windows.Forms.Button();
            this.BtnDevActive = new System.Windows.Forms.Button();
            this.TBoxActivePhone = new System.Windows.Forms.TextBox();
            this.TBoxPhone = new System.Windows.Forms.TextBox();
            this.LabelActivePhone = new System.Windows.Forms.Label();
            this.TBoxDevStatus = new System.Windows.Forms.TextBox();
            this.LabelPhone = new System.Windows.Forms.Label();
            this.LabelDevStatus = new System.Windows.Forms.Label();
            this.BtnDelSensor = new System.Windows.Forms.Button();
            this.BtnEditSensor = new System.Windows.Forms.Button();
            this.BtnCalibSensor = new System.Windows.Forms.Button();
            this.BtnAddSensor = new System.Windows.Forms.Button();
            this.TabXP_Sensors = new XPTable.Models.Table();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.ColImg_Type = new XPTable.Models.ImageColumn();
            this.ColText_Name = new XPTable.Models.TextColumn();
            this.ColText_TypeInEx = new XPTable.Models.TextColumn();
            this.ColText_Type = new XPTable.Models.TextColumn();
            this.ColText_Input = new XPTable.Models.TextColumn();
            this.ColText_Pos = new XPTable.Models.TextColumn();
            this.ColText_Len = new XPTable.Models.TextColumn();
            this.ColText_NegIn = new XPTable.Models.TextColumn();
            this.ColText_NegOut = new XPTable.Models.TextColumn();
            this.ColText_ID = new XPTable.Models.TextColumn();
            this.ColText_Calibs = new XPTable.Models.TextColumn();
            this.ColText_Sensors = new XPTable.Models.TextColumn();
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CMItemCalibSen = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemDeleteAllCalibrations = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemAddSen = new System.Windows.Forms.ToolStripMenuItem();
            this.AddBluetoothSensorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemEditSen = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemDelSen = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemSwimFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemTempFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemRFIDFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemRCS_Sonda = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemFuelCAN = new System.Windows.Forms.ToolStripMenuItem();
            this.CMItemViewXML = new System.Windows.Forms.ToolStripMenuItem();
            this.CMIParams = new System.Windows.Forms.ToolStripMenuItem();
            this.CMICalibration = new System.Windows.Forms.ToolStripMenuItem();
            this.CMIConnInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.BLineDevInter = new Torlafen.Kernel.BevelLine();
            this.BLineID = new Torlafen.Kernel.BevelLine();
            this.TBoxSerialNR = new System.Windows.Forms.TextBox();
            this.TBoxDevType = new System.Windows.Forms.TextBox();
            this.LabelSerialNr = new System.Windows.Forms.Label();
            this.LabelDevType = new System.Windows.Forms.Label();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDelSoft = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDelExtra = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoTo = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoToMO = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoToCar = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDevExch = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
            this.panelEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DevicesList)).BeginInit();
            this.ContextMenuStripGoTo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_Sensors)).BeginInit();
            this.ContextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Controls.Add(this.DevicesList);
            this.panelEx2.Controls.Add(this.panel1);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx2.Location = new System.Drawing.Point(0, 25);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(234, 575);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 114;
            // 
            // DevicesList
            // 
            this.DevicesList.AlternatingRowColor = System.Drawing.Color.FromArgb(225, 238, 255);
            this.DevicesList.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.DevicesList.ContextMenuStrip = this.ContextMenuStripGoTo;
            this.DevicesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DevicesList.EnableWordWrap = true;
            this.DevicesList.FullRowSelect = true;
            this.DevicesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DevicesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.DevicesList.Location = new System.Drawing.Point(0, 0);
            this.DevicesList.Name = "DevicesList";
            this.DevicesList.SelectedActive = false;
            this.DevicesList.SelectedDevice = -1;
            this.DevicesList.ShowArchived = false;
            this.DevicesList.Size = new System.Drawing.Size(234, 547);
            this.DevicesList.TabIndex = 0;
            this.DevicesList.Text = "DeviceList";
            this.DevicesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.DevicesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DevicesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.DevicesList_SelectionChanged);
            // 
            // ContextMenuStripGoTo
            // 
            this.ContextMenuStripGoTo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuMO,
            this.StripMenuCar});
            this.ContextMenuStripGoTo.Name = "ContextMenuStripGoTo";
            this.ContextMenuStripGoTo.Size = new System.Drawing.Size(286, 48);
            // 
            // StripMenuMO
            // 
            this.StripMenuMO.Name = "StripMenuMO";
            this.StripMenuMO.Size = new System.Drawing.Size(285, 22);
            this.StripMenuMO.Text = "---Kartoteka obiektów monitorowanych";
            this.StripMenuMO.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // StripMenuCar
            // 
            this.StripMenuCar.Name = "StripMenuCar";
            this.StripMenuCar.Size = new System.Drawing.Size(285, 22);
            this.StripMenuCar.Text = "---Kartoteka pojazdów";
            this.StripMenuCar.Click += new System.EventHandler(this.StripMenuCar_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 547);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 28);
            this.panel1.TabIndex = 6;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(180, 20);
            this.TBoxFilter.TabIndex = 1;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Szukaj:";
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
            this.expandableSplitter1.Location = new System.Drawing.Point(234, 25);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 575);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 115;
            this.expandableSplitter1.TabStop = false;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.BtnAddBluetoothSensor);
            this.panelEx1.Controls.Add(this.BtnActivePhone);
            this.panelEx1.Controls.Add(this.BtnDevActive);
            this.panelEx1.Controls.Add(this.TBoxActivePhone);
            this.panelEx1.Controls.Add(this.TBoxPhone);
            this.panelEx1.Controls.Add(this.LabelActivePhone);
            this.panelEx1.Controls.Add(this.TBoxDevStatus);
            this.panelEx1.Controls.Add(this.LabelPhone);
            this.panelEx1.Controls.Add(this.LabelDevStatus);
            this.panelEx1.Controls.Add(this.BtnDelSensor);
            this.panelEx1.Controls.Add(this.BtnEditSensor);
            this.panelEx1.Controls.Add(this.BtnCalibSensor);
            this.panelEx1.Controls.Add(this.BtnAddSensor);
            this.panelEx1.Controls.Add(this.TabXP_Sensors);
            this.panelEx1.Controls.Add(this.BLineDevInter);
            this.panelEx1.Controls.Add(this.BLineID);
            this.panelEx1.Controls.Add(this.TBoxSerialNR);
            this.panelEx1.Controls.Add(this.TBoxDevType);
            this.panelEx1.Controls.Add(this.LabelSerialNr);
            this.panelEx1.Controls.Add(this.LabelDevType);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(239, 25);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(737, 575);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 116;
            // 
            // BtnAddBluetoothSensor
            // 
            this.BtnAddBluetoothSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddBluetoothSensor.Enabled = false;
            this.BtnAddBluetoothSensor.Image = global::Torlafen.Devices.Properties.Resources.PlusBlue;
            this.BtnAddBluetoothSensor.Location = new System.Drawing.Point(628, 541);
            this.BtnAddBluetoothSensor.Name = "BtnAddBluetoothSensor";
            this.BtnAddBluetoothSensor.Size = new System.Drawing.Size(28, 26);
            this.BtnAddBluetoothSensor.TabIndex = 186;
            this.BtnAddBluetoothSensor.Tag = "1";
            this.BtnAddBluetoothSensor.UseVisualStyleBackColor = true;
            this.BtnAddBluetoothSensor.Click += new System.EventHandler(this.BtnAddBluetoothSensor_Click);
            // 
            // BtnActivePhone
            // 
            this.BtnActivePhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnActivePhone.Enabled = false;
            this.BtnActivePhone.Image = global::Torlafen.Devices.Properties.Resources.Active16;
            this.BtnActivePhone.Location = new System.Drawing.Point(688, 85);
            this.BtnActivePhone.Name = "BtnActivePhone";
            this.BtnActivePhone.Size = new System.Drawing.Size(26, 23);
            this.BtnActivePhone.TabIndex = 185;
            this.BtnActivePhone.Tag = "1";
            this.BtnActivePhone.UseVisualStyleBackColor = true;
            this.BtnActivePhone.Click += new System.EventHandler(this.BtnActivePhone_Click);
            // 
            // BtnDevActive
            // 
            this.BtnDevActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDevActive.Enabled = false;
            this.BtnDevActive.Image = global::Torlafen.Devices.Properties.Resources.Active16;
            this.BtnDevActive.Location = new System.Drawing.Point(688, 58);
            this.BtnDevActive.Name = "BtnDevActive";
            this.BtnDevActive.Size = new System.Drawing.Size(26, 23);
            this.BtnDevActive.TabIndex = 185;
            this.BtnDevActive.Tag = "1";
            this.BtnDevActive.UseVisualStyleBackColor = true;
            this.BtnDevActive.Click += new System.EventHandler(this.BtnDevActive_Click);
            // 
            // TBoxActivePhone
            // 
            this.TBoxActivePhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxActivePhone.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxActivePhone.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxActivePhone.Location = new System.Drawing.Point(392, 87);
            this.TBoxActivePhone.MaxLength = 30;
            this.TBoxActivePhone.Name = "TBoxActivePhone";
            this.TBoxActivePhone.ReadOnly = true;
            this.TBoxActivePhone.Size = new System.Drawing.Size(291, 20);
            this.TBoxActivePhone.TabIndex = 183;
            this.TBoxActivePhone.TabStop = false;
            // 
            // TBoxPhone
            // 
            this.TBoxPhone.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxPhone.Location = new System.Drawing.Point(113, 87);
            this.TBoxPhone.MaxLength = 15;
            this.TBoxPhone.Name = "TBoxPhone";
            this.TBoxPhone.ReadOnly = true;
            this.TBoxPhone.Size = new System.Drawing.Size(177, 20);
            this.TBoxPhone.TabIndex = 183;
            this.TBoxPhone.TabStop = false;
            // 
            // LabelActivePhone
            // 
            this.LabelActivePhone.Location = new System.Drawing.Point(298, 86);
            this.LabelActivePhone.Name = "LabelActivePhone";
            this.LabelActivePhone.Size = new System.Drawing.Size(88, 23);
            this.LabelActivePhone.TabIndex = 184;
            this.LabelActivePhone.Text = "Reset SMS";
            this.LabelActivePhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxDevStatus
            // 
            this.TBoxDevStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDevStatus.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxDevStatus.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxDevStatus.Location = new System.Drawing.Point(392, 60);
            this.TBoxDevStatus.MaxLength = 30;
            this.TBoxDevStatus.Name = "TBoxDevStatus";
            this.TBoxDevStatus.ReadOnly = true;
            this.TBoxDevStatus.Size = new System.Drawing.Size(291, 20);
            this.TBoxDevStatus.TabIndex = 183;
            this.TBoxDevStatus.TabStop = false;
            // 
            // LabelPhone
            // 
            this.LabelPhone.Location = new System.Drawing.Point(-5, 86);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(116, 23);
            this.LabelPhone.TabIndex = 184;
            this.LabelPhone.Text = "Nr tel. karty SIM";
            this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDevStatus
            // 
            this.LabelDevStatus.Location = new System.Drawing.Point(295, 58);
            this.LabelDevStatus.Name = "LabelDevStatus";
            this.LabelDevStatus.Size = new System.Drawing.Size(91, 23);
            this.LabelDevStatus.TabIndex = 184;
            this.LabelDevStatus.Text = "Status urzadzenia";
            this.LabelDevStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnDelSensor
            // 
            this.BtnDelSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelSensor.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelSensor.Image")));
            this.BtnDelSensor.Location = new System.Drawing.Point(696, 541);
            this.BtnDelSensor.Name = "BtnDelSensor";
            this.BtnDelSensor.Size = new System.Drawing.Size(28, 26);
            this.BtnDelSensor.TabIndex = 182;
            this.BtnDelSensor.Tag = "1";
            this.BtnDelSensor.UseVisualStyleBackColor = true;
            this.BtnDelSensor.Click += new System.EventHandler(this.CMItemDelSen_Click);
            // 
            // BtnEditSensor
            // 
            this.BtnEditSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditSensor.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditSensor.Image")));
            this.BtnEditSensor.Location = new System.Drawing.Point(662, 541);
            this.BtnEditSensor.Name = "BtnEditSensor";
            this.BtnEditSensor.Size = new System.Drawing.Size(28, 26);
            this.BtnEditSensor.TabIndex = 182;
            this.BtnEditSensor.Tag = "1";
            this.BtnEditSensor.UseVisualStyleBackColor = true;
            this.BtnEditSensor.Click += new System.EventHandler(this.CMItemEditSen_Click);
            // 
            // BtnCalibSensor
            // 
            this.BtnCalibSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCalibSensor.Image = global::Torlafen.Devices.Properties.Resources.Digital16;
            this.BtnCalibSensor.Location = new System.Drawing.Point(560, 541);
            this.BtnCalibSensor.Name = "BtnCalibSensor";
            this.BtnCalibSensor.Size = new System.Drawing.Size(28, 26);
            this.BtnCalibSensor.TabIndex = 181;
            this.BtnCalibSensor.Tag = "1";
            this.BtnCalibSensor.UseVisualStyleBackColor = true;
            this.BtnCalibSensor.Click += new System.EventHandler(this.CMItemCalibSen_Click);
            // 
            // BtnAddSensor
            // 
            this.BtnAddSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddSensor.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddSensor.Image")));
            this.BtnAddSensor.Location = new System.Drawing.Point(594, 541);
            this.BtnAddSensor.Name = "BtnAddSensor";
            this.BtnAddSensor.Size = new System.Drawing.Size(28, 26);
            this.BtnAddSensor.TabIndex = 181;
            this.BtnAddSensor.Tag = "1";
            this.BtnAddSensor.UseVisualStyleBackColor = true;
            this.BtnAddSensor.Click += new System.EventHandler(this.CMItemAddSen_Click);
            // 
            // TabXP_Sensors
            // 
            this.TabXP_Sensors.AlternatingRowColor = System.Drawing.Color.Empty;
            this.TabXP_Sensors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabXP_Sensors.ColumnModel = this.columnModel1;
            this.TabXP_Sensors.ContextMenuStrip = this.ContextMenuStrip1;
            this.TabXP_Sensors.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TabXP_Sensors.FullRowSelect = true;
            this.TabXP_Sensors.GridLines = XPTable.Models.GridLines.Both;
            this.TabXP_Sensors.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabXP_Sensors.Location = new System.Drawing.Point(11, 131);
            this.TabXP_Sensors.MinimumSize = new System.Drawing.Size(100, 100);
            this.TabXP_Sensors.Name = "TabXP_Sensors";
            this.TabXP_Sensors.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.TabXP_Sensors.Size = new System.Drawing.Size(714, 404);
            this.TabXP_Sensors.TabIndex = 180;
            this.TabXP_Sensors.TableModel = this.tableModel1;
            this.TabXP_Sensors.Text = "table1";
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColImg_Type,
            this.ColText_Name,
            this.ColText_TypeInEx,
            this.ColText_Type,
            this.ColText_Input,
            this.ColText_Pos,
            this.ColText_Len,
            this.ColText_NegIn,
            this.ColText_NegOut,
            this.ColText_ID,
            this.ColText_Calibs,
            this.ColText_Sensors});
            this.columnModel1.HeaderHeight = 36;
            // 
            // ColImg_Type
            // 
            this.ColImg_Type.IsHidden = false;
            this.ColImg_Type.Width = 36;
            // 
            // ColText_Name
            // 
            this.ColText_Name.IsHidden = false;
            this.ColText_Name.Text = "Nazwa czujnika";
            this.ColText_Name.Width = 120;
            // 
            // ColText_TypeInEx
            // 
            this.ColText_TypeInEx.IsHidden = false;
            this.ColText_TypeInEx.Text = "Rodzaj czujnika";
            this.ColText_TypeInEx.Width = 72;
            // 
            // ColText_Type
            // 
            this.ColText_Type.IsHidden = false;
            this.ColText_Type.Text = "Typ czujnika";
            this.ColText_Type.Width = 120;
            // 
            // ColText_Input
            // 
            this.ColText_Input.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_Input.IsHidden = false;
            this.ColText_Input.Text = "Wejście";
            this.ColText_Input.Width = 50;
            // 
            // ColText_Pos
            // 
            this.ColText_Pos.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_Pos.IsHidden = false;
            this.ColText_Pos.Text = "Pozycja";
            this.ColText_Pos.Width = 50;
            // 
            // ColText_Len
            // 
            this.ColText_Len.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_Len.IsHidden = false;
            this.ColText_Len.Text = "Rozmiar";
            this.ColText_Len.Width = 50;
            // 
            // ColText_NegIn
            // 
            this.ColText_NegIn.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_NegIn.IsHidden = false;
            this.ColText_NegIn.Text = "Negacja wejścia";
            this.ColText_NegIn.Width = 50;
            // 
            // ColText_NegOut
            // 
            this.ColText_NegOut.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_NegOut.IsHidden = false;
            this.ColText_NegOut.Name = "";
            this.ColText_NegOut.Text = "Negacja wyjścia";
            this.ColText_NegOut.Width = 50;
            // 
            // ColText_ID
            // 
            this.ColText_ID.IsHidden = false;
            this.ColText_ID.Text = "ID";
            this.ColText_ID.Width = 31;
            // 
            // ColText_Calibs
            // 
            this.ColText_Calibs.IsHidden = false;
            this.ColText_Calibs.Text = "Kalibracje";
            this.ColText_Calibs.Width = 300;
            // 
            // ColText_Sensors
            // 
            this.ColText_Sensors.IsHidden = false;
            this.ColText_Sensors.Text = "Czuj. skład.";
            this.ColText_Sensors.Width = 150;
            // 
            // ContextMenuStrip1
            // 
            this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMItemCalibSen,
            this.CMItemDeleteAllCalibrations,
            this.CMItemAddSen,
            this.AddBluetoothSensorMenuItem,
            this.CMItemEditSen,
            this.CMItemDelSen,
            this.CMItemSwimFilter,
            this.CMItemTempFilter,
            this.CMItemRFIDFilter,
            this.CMItemRCS_Sonda,
            this.CMItemFuelCAN,
            this.CMItemViewXML});
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.Size = new System.Drawing.Size(246, 290);
            this.ContextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // CMItemCalibSen
            // 
            this.CMItemCalibSen.Image = global::Torlafen.Devices.Properties.Resources.Digital16;
            this.CMItemCalibSen.Name = "CMItemCalibSen";
            this.CMItemCalibSen.Size = new System.Drawing.Size(245, 22);
            this.CMItemCalibSen.Text = "Kalibruj czujnik";
            this.CMItemCalibSen.Click += new System.EventHandler(this.CMItemCalibSen_Click);
            // 
            // CMItemDeleteAllCalibrations
            // 
            this.CMItemDeleteAllCalibrations.Image = ((System.Drawing.Image)(resources.GetObject("CMItemDeleteAllCalibrations.Image")));
            this.CMItemDeleteAllCalibrations.Name = "CMItemDeleteAllCalibrations";
            this.CMItemDeleteAllCalibrations.Size = new System.Drawing.Size(245, 22);
            this.CMItemDeleteAllCalibrations.Text = "Usuń wszystkie kalibracje";
            this.CMItemDeleteAllCalibrations.Click += new System.EventHandler(this.CMItemDeleteAllCalibrations_Click);
            // 
            // CMItemAddSen
            // 
            this.CMItemAddSen.Image = ((System.Drawing.Image)(resources.GetObject("CMItemAddSen.Image")));
            this.CMItemAddSen.Name = "CMItemAddSen";
            this.CMItemAddSen.Size = new System.Drawing.Size(245, 22);
            this.CMItemAddSen.Text = "Dodaj czujnik";
            this.CMItemAddSen.Click += new System.EventHandler(this.CMItemAddSen_Click);
            // 
            // AddBluetoothSensorMenuItem
            // 
            this.AddBluetoothSensorMenuItem.Image = global::Torlafen.Devices.Properties.Resources.PlusBlue;
            this.AddBluetoothSensorMenuItem.Name = "AddBluetoothSensorMenuItem";
            this.AddBluetoothSensorMenuItem.Size = new System.Drawing.Size(245, 22);
            this.AddBluetoothSensorMenuItem.Text = "Dodaj czujnik bluetooth";
            this.AddBluetoothSensorMenuItem.Click += new System.EventHandler(this.BtnAddBluetoothSensor_Click);
            // 
            // CMItemEditSen
            // 
            this.CMItemEditSen.Image = ((System.Drawing.Image)(resources.GetObject("CMItemEditSen.Image")));
            this.CMItemEditSen.Name = "CMItemEditSen";
            this.CMItemEditSen.Size = new System.Drawing.Size(245, 22);
            this.CMItemEditSen.Text = "Edytuj czujnik";
            this.CMItemEditSen.Click += new System.EventHandler(this.CMItemEditSen_Click);
            // 
            // CMItemDelSen
            // 
            this.CMItemDelSen.Image = ((System.Drawing.Image)(resources.GetObject("CMItemDelSen.Image")));
            this.CMItemDelSen.Name = "CMItemDelSen";
            this.CMItemDelSen.Size = new System.Drawing.Size(245, 22);
            this.CMItemDelSen.Text = "Usuń czujnik";
            this.CMItemDelSen.Click += new System.EventHandler(this.CMItemDelSen_Click);
            // 
            // CMItemSwimFilter
            // 
            this.CMItemSwimFilter.Image = global::Torlafen.Devices.Properties.Resources.filtr16;
            this.CMItemSwimFilter.Name = "CMItemSwimFilter";
            this.CMItemSwimFilter.Size = new System.Drawing.Size(245, 22);
            this.CMItemSwimFilter.Text = "Ustawienia pływaka";
            this.CMItemSwimFilter.Visible = false;
            this.CMItemSwimFilter.Click += new System.EventHandler(this.CMItemSwimFilter_Click);
            // 
            // CMItemTempFilter
            // 
            this.CMItemTempFilter.Image = global::Torlafen.Devices.Properties.Resources.filtr16;
            this.CMItemTempFilter.Name = "CMItemTempFilter";
            this.CMItemTempFilter.Size = new System.Drawing.Size(245, 22);
            this.CMItemTempFilter.Text = "Ustawienia czujnika temperatury";
            this.CMItemTempFilter.Click += new System.EventHandler(this.CMitemTempFilterClick);
            // 
            // CMItemRFIDFilter
            // 
            this.CMItemRFIDFilter.Image = global::Torlafen.Devices.Properties.Resources.filtr16;
            this.CMItemRFIDFilter.Name = "CMItemRFIDFilter";
            this.CMItemRFIDFilter.Size = new System.Drawing.Size(245, 22);
            this.CMItemRFIDFilter.Text = "Ustawienia czujnika";
            this.CMItemRFIDFilter.Click += new System.EventHandler(this.CMItemRFIDFilterClick);
            // 
            // CMItemRCS_Sonda
            // 
            this.CMItemRCS_Sonda.Image = global::Torlafen.Devices.Properties.Resources.filtr16;
            this.CMItemRCS_Sonda.Name = "CMItemRCS_Sonda";
            this.CMItemRCS_Sonda.Size = new System.Drawing.Size(245, 22);
            this.CMItemRCS_Sonda.Text = "Ustawienia sondy RCS";
            this.CMItemRCS_Sonda.Click += new System.EventHandler(this.CMItemRCS_Sonda_Click);
            // 
            // CMItemFuelCAN
            // 
            this.CMItemFuelCAN.Image = global::Torlafen.Devices.Properties.Resources.filtr16;
            this.CMItemFuelCAN.Name = "CMItemFuelCAN";
            this.CMItemFuelCAN.Size = new System.Drawing.Size(245, 22);
            this.CMItemFuelCAN.Text = "Ustawienia Paliwa CAN";
            this.CMItemFuelCAN.Click += new System.EventHandler(this.CMItemFuelCAN_Click);
            // 
            // CMItemViewXML
            // 
            this.CMItemViewXML.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMIParams,
            this.CMICalibration,
            this.CMIConnInfo});
            this.CMItemViewXML.Image = global::Torlafen.Devices.Properties.Resources.XMLView16;
            this.CMItemViewXML.Name = "CMItemViewXML";
            this.CMItemViewXML.Size = new System.Drawing.Size(245, 22);
            this.CMItemViewXML.Text = "Podgląd XML";
            // 
            // CMIParams
            // 
            this.CMIParams.Name = "CMIParams";
            this.CMIParams.Size = new System.Drawing.Size(206, 22);
            this.CMIParams.Text = "SensorConfig-params";
            this.CMIParams.Click += new System.EventHandler(this.CMIParams_Click);
            // 
            // CMICalibration
            // 
            this.CMICalibration.Name = "CMICalibration";
            this.CMICalibration.Size = new System.Drawing.Size(206, 22);
            this.CMICalibration.Text = "SensorConfig-calibration";
            this.CMICalibration.Click += new System.EventHandler(this.CMICalibration_Click);
            // 
            // CMIConnInfo
            // 
            this.CMIConnInfo.Name = "CMIConnInfo";
            this.CMIConnInfo.Size = new System.Drawing.Size(206, 22);
            this.CMIConnInfo.Text = "SensorDeviceR-connInfo";
            this.CMIConnInfo.Click += new System.EventHandler(this.CMIConnInfo_Click);
            // 
            // tableModel1
            // 
            this.tableModel1.RowHeight = 36;
            // 
            // BLineDevInter
            // 
            this.BLineDevInter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineDevInter.Angle = 90;
            this.BLineDevInter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineDevInter.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineDevInter.Location = new System.Drawing.Point(11, 109);
            this.BLineDevInter.Name = "BLineDevInter";
            this.BLineDevInter.Size = new System.Drawing.Size(713, 18);
            this.BLineDevInter.TabIndex = 179;
            this.BLineDevInter.Text = "Czujniki";
            // 
            // BLineID
            // 
            this.BLineID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineID.Angle = 90;
            this.BLineID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineID.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineID.Location = new System.Drawing.Point(11, 9);
            this.BLineID.Name = "BLineID";
            this.BLineID.Size = new System.Drawing.Size(713, 18);
            this.BLineID.TabIndex = 178;
            this.BLineID.Text = "Dane identyfikacyjne";
            // 
            // TBoxSerialNR
            // 
            this.TBoxSerialNR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxSerialNR.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxSerialNR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxSerialNR.Location = new System.Drawing.Point(113, 33);
            this.TBoxSerialNR.MaxLength = 50;
            this.TBoxSerialNR.Name = "TBoxSerialNR";
            this.TBoxSerialNR.ReadOnly = true;
            this.TBoxSerialNR.Size = new System.Drawing.Size(601, 20);
            this.TBoxSerialNR.TabIndex = 175;
            this.TBoxSerialNR.TabStop = false;
            // 
            // TBoxDevType
            // 
            this.TBoxDevType.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxDevType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxDevType.Location = new System.Drawing.Point(113, 60);
            this.TBoxDevType.MaxLength = 30;
            this.TBoxDevType.Name = "TBoxDevType";
            this.TBoxDevType.ReadOnly = true;
            this.TBoxDevType.Size = new System.Drawing.Size(177, 20);
            this.TBoxDevType.TabIndex = 174;
            this.TBoxDevType.TabStop = false;
            // 
            // LabelSerialNr
            // 
            this.LabelSerialNr.Location = new System.Drawing.Point(-5, 31);
            this.LabelSerialNr.Name = "LabelSerialNr";
            this.LabelSerialNr.Size = new System.Drawing.Size(116, 23);
            this.LabelSerialNr.TabIndex = 177;
            this.LabelSerialNr.Text = "Numer seryjny";
            this.LabelSerialNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDevType
            // 
            this.LabelDevType.Location = new System.Drawing.Point(-5, 58);
            this.LabelDevType.Name = "LabelDevType";
            this.LabelDevType.Size = new System.Drawing.Size(116, 23);
            this.LabelDevType.TabIndex = 176;
            this.LabelDevType.Text = "Typ urządzenia";
            this.LabelDevType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelDevType.DoubleClick += new System.EventHandler(this.LabelDevType_DoubleClick);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.BeginGroup = true;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            this.ToolBar.AccessibleName = "DotNetBar Bar";
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemGoTo,
            this.BItemDevExch,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(976, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 117;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("BItemAdd.Image")));
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "bItemAdd";
            this.BItemAdd.Click += new System.EventHandler(this.BItemAdd_Click);
            // 
            // BItemMod
            // 
            this.BItemMod.Image = ((System.Drawing.Image)(resources.GetObject("BItemMod.Image")));
            this.BItemMod.Name = "BItemMod";
            this.BItemMod.Text = "buttonItem2";
            this.BItemMod.Click += new System.EventHandler(this.BItemMod_Click);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = ((System.Drawing.Image)(resources.GetObject("BItemDel.Image")));
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemDelSoft,
            this.BItemDelExtra});
            this.BItemDel.Text = "buttonItem3";
            this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
            // 
            // BItemDelSoft
            // 
            this.BItemDelSoft.Name = "BItemDelSoft";
            this.BItemDelSoft.Text = "Usuń bezpiecznie";
            this.BItemDelSoft.Click += new System.EventHandler(this.BItemDel_Click);
            // 
            // BItemDelExtra
            // 
            this.BItemDelExtra.Name = "BItemDelExtra";
            this.BItemDelExtra.Text = "Usuń szybko";
            this.BItemDelExtra.Click += new System.EventHandler(this.BItemDelExtra_Click);
            // 
            // BItemGoTo
            // 
            this.BItemGoTo.Image = ((System.Drawing.Image)(resources.GetObject("BItemGoTo.Image")));
            this.BItemGoTo.Name = "BItemGoTo";
            this.BItemGoTo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemGoToMO,
            this.BItemGoToCar});
            this.BItemGoTo.Text = "Idź do";
            this.BItemGoTo.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToMO
            // 
            this.BItemGoToMO.Name = "BItemGoToMO";
            this.BItemGoToMO.Text = "---Kartoteka obiektów monitorowanych";
            this.BItemGoToMO.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToCar
            // 
            this.BItemGoToCar.Name = "BItemGoToCar";
            this.BItemGoToCar.Text = "---Kartoteka pojazdów";
            this.BItemGoToCar.Click += new System.EventHandler(this.StripMenuCar_Click);
            // 
            // BItemDevExch
            // 
            this.BItemDevExch.Image = global::Torlafen.Devices.Properties.Resources.Empty16;
            this.BItemDevExch.Name = "BItemDevExch";
            this.BItemDevExch.Text = "BItemDevExch";
            this.BItemDevExch.Click += new System.EventHandler(this.BItemDevExch_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem4";
            this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = false;
            this.controlContainerItem2.BeginGroup = true;
            this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            // 
            // FListDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(976, 600);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.ToolBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FListDevices";
            this.Text = "FListDevices";
            this.panelEx2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DevicesList)).EndInit();
            this.ContextMenuStripGoTo.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_Sensors)).EndInit();
            this.ContextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Torlafen.CommonComp.DeviceList DevicesList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBoxFilter;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemAdd;
        private DevComponents.DotNetBar.ButtonItem BItemMod;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
        private System.Windows.Forms.TextBox TBoxSerialNR;
        private System.Windows.Forms.TextBox TBoxDevType;
        private System.Windows.Forms.Label LabelSerialNr;
        private System.Windows.Forms.Label LabelDevType;
        private Torlafen.Kernel.BevelLine BLineDevInter;
        private Torlafen.Kernel.BevelLine BLineID;
        private XPTable.Models.Table TabXP_Sensors;
        private XPTable.Models.ColumnModel columnModel1;
        private XPTable.Models.TableModel tableModel1;
        private XPTable.Models.ImageColumn ColImg_Type;
        private XPTable.Models.TextColumn ColText_Name;
        private XPTable.Models.TextColumn ColText_TypeInEx;
        private XPTable.Models.TextColumn ColText_Type;
        private XPTable.Models.TextColumn ColText_Input;
        private XPTable.Models.TextColumn ColText_Pos;
        private XPTable.Models.TextColumn ColText_Len;
        private XPTable.Models.TextColumn ColText_NegIn;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem CMItemAddSen;
        private System.Windows.Forms.Button BtnEditSensor;
        private System.Windows.Forms.Button BtnAddSensor;
        private System.Windows.Forms.ToolStripMenuItem CMItemEditSen;
        private System.Windows.Forms.ToolStripMenuItem CMItemCalibSen;
        private System.Windows.Forms.Button BtnDelSensor;
        private System.Windows.Forms.Button BtnCalibSensor;
        private System.Windows.Forms.ToolStripMenuItem CMItemDelSen;
        private System.Windows.Forms.Button BtnDevActive;
        private System.Windows.Forms.TextBox TBoxDevStatus;
        private System.Windows.Forms.Label LabelDevStatus;
        private XPTable.Models.TextColumn ColText_ID;
        private DevComponents.DotNetBar.ButtonItem BItemGoTo;
        private XPTable.Models.TextColumn ColText_Calibs;
        private XPTable.Models.TextColumn ColText_Sensors;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStripGoTo;
        private System.Windows.Forms.ToolStripMenuItem StripMenuMO;
        private System.Windows.Forms.ToolStripMenuItem StripMenuCar;
        private DevComponents.DotNetBar.ButtonItem BItemGoToMO;
        private DevComponents.DotNetBar.ButtonItem BItemGoToCar;
        private DevComponents.DotNetBar.ButtonItem BItemDevExch;
        private System.Windows.Forms.ToolStripMenuItem CMItemSwimFilter;
        private DevComponents.DotNetBar.ButtonItem BItemDelSoft;
        private DevComponents.DotNetBar.ButtonItem BItemDelExtra;
        private System.Windows.Forms.Button BtnActivePhone;
        private System.Windows.Forms.TextBox TBoxActivePhone;
        private System.Windows.Forms.TextBox TBoxPhone;
        private System.Windows.Forms.Label LabelActivePhone;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.ToolStripMenuItem CMItemViewXML;
        private System.Windows.Forms.ToolStripMenuItem CMIParams;
        private System.Windows.Forms.ToolStripMenuItem CMICalibration;
        private System.Windows.Forms.ToolStripMenuItem CMIConnInfo;
        private System.Windows.Forms.ToolStripMenuItem CMItemTempFilter;
        private System.Windows.Forms.ToolStripMenuItem CMItemRFIDFilter;
        private System.Windows.Forms.ToolStripMenuItem CMItemRCS_Sonda;
        private System.Windows.Forms.ToolStripMenuItem CMItemFuelCAN;
        private System.Windows.Forms.Button BtnAddBluetoothSensor;
        private System.Windows.Forms.ToolStripMenuItem AddBluetoothSensorMenuItem;
        private XPTable.Models.TextColumn ColText_NegOut;
        private System.Windows.Forms.ToolStripMenuItem CMItemDeleteAllCalibrations;
    }
}
