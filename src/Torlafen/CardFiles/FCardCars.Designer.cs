  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

namespace Torlafen.CardFiles
{
    public partial class FCardCars : Torlafen.BaseForms.CFBaseForm, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCardCars));
            BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            BItemMod = new DevComponents.DotNetBar.ButtonItem();
            BItemDel = new DevComponents.DotNetBar.ButtonItem();
            BItemArchive = new DevComponents.DotNetBar.ButtonItem();
            BItemTemplate = new DevComponents.DotNetBar.ButtonItem();
            BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            BItemArchived = new DevComponents.DotNetBar.ButtonItem();
            BItemGoTo = new DevComponents.DotNetBar.ButtonItem();
            BItemGoToMO = new DevComponents.DotNetBar.ButtonItem();
            BItemGoToDev = new DevComponents.DotNetBar.ButtonItem();
            BIEksport = new DevComponents.DotNetBar.ButtonItem();
            BIExcel = new DevComponents.DotNetBar.ButtonItem();
            BICsv = new DevComponents.DotNetBar.ButtonItem();
            BItemKmRate = new DevComponents.DotNetBar.ButtonItem();
            BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            panelEx1 = new DevComponents.DotNetBar.PanelEx();
            VehiclesList = new Torlafen.CommonComp.MObjectList();
            ContextMenuStripGoTo = new System.Windows.Forms.ContextMenuStrip(this.components);
            StripMenuMO = new System.Windows.Forms.ToolStripMenuItem();
            StripMenuDev = new System.Windows.Forms.ToolStripMenuItem();
            StripMenuFVehicleFleet = new System.Windows.Forms.ToolStripMenuItem();
            panel1 = new System.Windows.Forms.Panel();
            TBoxFilter = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            panelEx2 = new DevComponents.DotNetBar.PanelEx();
            TBoxEngineCapacity = new System.Windows.Forms.TextBox();
            LabelEngineCapacity = new System.Windows.Forms.Label();
            TBoxEPPStop = new System.Windows.Forms.TextBox();
            LabelEPPTo = new System.Windows.Forms.Label();
            TBoxEPPStart = new System.Windows.Forms.TextBox();
            LabelEPPFrom = new System.Windows.Forms.Label();
            TBoxMaxSpeed = new System.Windows.Forms.TextBox();
            LabelMaxSpeed = new System.Windows.Forms.Label();
            TBoxCarAdmin = new System.Windows.Forms.TextBox();
            TBoxEngineSpeedMax = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            TBoxIdleSpeed = new System.Windows.Forms.TextBox();
            LabelEngineSpeedMax = new System.Windows.Forms.Label();
            LabelIdleSpeed = new System.Windows.Forms.Label();
            TBoxFuelCard = new System.Windows.Forms.TextBox();
            LabelFuelCardShort = new System.Windows.Forms.Label();
            TBoxInsurance = new System.Windows.Forms.TextBox();
            LabInsurance = new System.Windows.Forms.Label();
            TBoxWarrantyCard = new System.Windows.Forms.TextBox();
            LabelWarrantyCard = new System.Windows.Forms.Label();
            TBoxVin = new System.Windows.Forms.TextBox();
            LabelVin = new System.Windows.Forms.Label();
            TBoxEngineNr = new System.Windows.Forms.TextBox();
            LabelEngineNr = new System.Windows.Forms.Label();
            TBoxCombustion = new System.Windows.Forms.TextBox();
            LabelCombustion = new System.Windows.Forms.Label();
            TextBoxMarka = new System.Windows.Forms.TextBox();
            TBoxFuelAlg = new System.Windows.Forms.TextBox();
            TBoxFuelCalc = new System.Windows.Forms.TextBox();
            TBoxFuel = new System.Windows.Forms.TextBox();
            BtnEditTags = new System.Windows.Forms.Button();
            BtnEditOperators = new System.Windows.Forms.Button();
            BtnEditFuel = new System.Windows.Forms.Button();
            BtnEditInfo = new System.Windows.Forms.Button();
            TBoxTags = new System.Windows.Forms.TextBox();
            BLineTags = new Torlafen.Kernel.BevelLine();
            BLineOperator = new Torlafen.Kernel.BevelLine();
            TBoxOperators = new System.Windows.Forms.TextBox();
            TBoxModel = new System.Windows.Forms.TextBox();
            TBoxOrgUnit = new System.Windows.Forms.TextBox();
            BLineFuel = new Torlafen.Kernel.BevelLine();
            BLineVehicle = new Torlafen.Kernel.BevelLine();
            BtnEditId = new System.Windows.Forms.Button();
            LabelFuelCalc = new System.Windows.Forms.Label();
            LabelFuelAlg = new System.Windows.Forms.Label();
            LabelFuel = new System.Windows.Forms.Label();
            TBoxNoTanks = new System.Windows.Forms.TextBox();
            LabelNoTanks = new System.Windows.Forms.Label();
            TBoxRegNr = new System.Windows.Forms.TextBox();
            TBoxInfo = new System.Windows.Forms.TextBox();
            TBoxProdYear = new System.Windows.Forms.TextBox();
            TBoxRegCard = new System.Windows.Forms.TextBox();
            LabelRegNr = new System.Windows.Forms.Label();
            LabelInfo = new System.Windows.Forms.Label();
            LabelProdYear = new System.Windows.Forms.Label();
            LabelRegCard = new System.Windows.Forms.Label();
            LabelModel = new System.Windows.Forms.Label();
            LabelTradeMark = new System.Windows.Forms.Label();
            LabelUnit = new System.Windows.Forms.Label();
            TBoxName = new System.Windows.Forms.TextBox();
            TBoxNrEw = new System.Windows.Forms.TextBox();
            LabelUniqName = new System.Windows.Forms.Label();
            LabelNrEw = new System.Windows.Forms.Label();
            BLineID = new Torlafen.Kernel.BevelLine();
            TabControl1 = new DevComponents.DotNetBar.SuperTabControl();
            superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            panelEx6 = new DevComponents.DotNetBar.PanelEx();
            Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            NewContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            FindStripMI = new System.Windows.Forms.ToolStripMenuItem();
            MO_StripMI = new System.Windows.Forms.ToolStripMenuItem();
            Dev_StripMI = new System.Windows.Forms.ToolStripMenuItem();
            CarOld_StripMI = new System.Windows.Forms.ToolStripMenuItem();
            FVehicleFleet_StripMI = new System.Windows.Forms.ToolStripMenuItem();
            FSyncCounter_StripMI = new System.Windows.Forms.ToolStripMenuItem();
            panelEx5 = new DevComponents.DotNetBar.PanelEx();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            FindInCol = new Torlafen.CommonComp.FindInColumn();
            bar1 = new DevComponents.DotNetBar.Bar();
            FindMainNew = new FindSpecial();
            BINewAdd = new DevComponents.DotNetBar.ButtonItem();
            BINewAddWiz = new DevComponents.DotNetBar.ButtonItem();
            BINewImport = new DevComponents.DotNetBar.ButtonItem();
            BINewExport = new DevComponents.DotNetBar.ButtonItem();
            BINewExportXLS = new DevComponents.DotNetBar.ButtonItem();
            BINewExportCSV = new DevComponents.DotNetBar.ButtonItem();
            buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            LabelSep1 = new DevComponents.DotNetBar.LabelItem();
            LabelSep2 = new DevComponents.DotNetBar.LabelItem();
            labelItem2 = new DevComponents.DotNetBar.LabelItem();
            BINewMod = new DevComponents.DotNetBar.ButtonItem();
            BINewGoToArchive = new DevComponents.DotNetBar.ButtonItem();
            BINewDel = new DevComponents.DotNetBar.ButtonItem();
            LabelSep3 = new DevComponents.DotNetBar.LabelItem();
            LabelSep4 = new DevComponents.DotNetBar.LabelItem();
            BINewArchive = new DevComponents.DotNetBar.ButtonItem();
            BItemShowEmptyFields = new DevComponents.DotNetBar.ButtonItem();
            BItem_Go = new DevComponents.DotNetBar.ButtonItem();
            MOItem_Go = new DevComponents.DotNetBar.ButtonItem();
            DevItem_Go = new DevComponents.DotNetBar.ButtonItem();
            CarOldItem_Go = new DevComponents.DotNetBar.ButtonItem();
            LabelFind = new DevComponents.DotNetBar.LabelItem();
            controlContainerItem5 = new DevComponents.DotNetBar.ControlContainerItem();
            BISearchInChanges = new DevComponents.DotNetBar.ButtonItem();
            textBoxItem1 = new DevComponents.DotNetBar.TextBoxItem();
            btnSelectColumns = new DevComponents.DotNetBar.ButtonItem();
            LabelSep5 = new DevComponents.DotNetBar.LabelItem();
            BICarsViewTab = new DevComponents.DotNetBar.ButtonItem();
            BICarsViewCar = new DevComponents.DotNetBar.ButtonItem();
            BItemHelp2 = new DevComponents.DotNetBar.ButtonItem();
            TabItemNew = new DevComponents.DotNetBar.SuperTabItem();
            superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            ToolNewBar = new DevComponents.DotNetBar.Bar();
            BICarsViewTab2 = new DevComponents.DotNetBar.ButtonItem();
            BICarsViewCar2 = new DevComponents.DotNetBar.ButtonItem();
            panelEx3 = new DevComponents.DotNetBar.PanelEx();
            panelEx4 = new DevComponents.DotNetBar.PanelEx();
            TabItemOld = new DevComponents.DotNetBar.SuperTabItem();
            labelItem15 = new DevComponents.DotNetBar.LabelItem();
            controlContainerItem6 = new DevComponents.DotNetBar.ControlContainerItem();
            controlContainerItem4 = new DevComponents.DotNetBar.ControlContainerItem();
            controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
            comboItem1 = new DevComponents.Editors.ComboItem();
            comboItem2 = new DevComponents.Editors.ComboItem();
            comboItem3 = new DevComponents.Editors.ComboItem();
            labelItem9 = new DevComponents.DotNetBar.LabelItem();
            btnDay = new DevComponents.DotNetBar.ButtonItem();
            labelItem3 = new DevComponents.DotNetBar.LabelItem();
            btnWeek = new DevComponents.DotNetBar.ButtonItem();
            labelItem12 = new DevComponents.DotNetBar.LabelItem();
            btnMonth = new DevComponents.DotNetBar.ButtonItem();
            labelItem13 = new DevComponents.DotNetBar.LabelItem();
            btnYear = new DevComponents.DotNetBar.ButtonItem();
            labelItem14 = new DevComponents.DotNetBar.LabelItem();
            btnTimeLine = new DevComponents.DotNetBar.ButtonItem();
            labelItem1 = new DevComponents.DotNetBar.LabelItem();
            LabelItemSelCar = new DevComponents.DotNetBar.LabelItem();
            buttonItem15 = new DevComponents.DotNetBar.ButtonItem();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
            C_UniqName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Vin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_GlobalID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdMark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_ProdYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_RegistrationCard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_RegistrationNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_RegistrationCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdFuel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FuelTank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FuelCalc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Combustion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_EngineNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FuelCard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_WarrantyCard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_MaxSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdleEngSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_MaxEngSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_EngineCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_InsuranceNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VehicleStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VehicleStatusDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_SideNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdCarOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdVehicleGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdVehicleType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdVehicleSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdVehicleSubSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdCarBody = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FirsRegistryDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_EnginePower = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_DMC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdDriveType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Fuel1Capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Fuel1Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Fuel2Capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Fuel2Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_BuyDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_SellDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_CRUNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_WarrantyDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_WarrantyDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_SeatsNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_SATNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_ControlingNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdMPK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_OwnTransport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_PrivilegedCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_KeyCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_ViaTOLL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdVatType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdEuroNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_PrivateUse = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdRentFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdRentTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VehicleGPS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_GPSInstallationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdFuelLevelMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdFuelUsageMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdDistanceMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_UDTNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_IdRoadCardType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_BusinessCardNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FuelPrecision = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_HaveTacho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_SentGeoActive = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_CarAdmin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Operators = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_CarArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_DateLeasingStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_LeasingPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_LeasingDistanceLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_LeasingPaymentPer1km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_LeasingBackPaymentPer1km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnBusinessNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnDevicePin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnRegisterSentGeo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnRegisterEtoll = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnSendToEtoll = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_EnvironmentalProtection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_FkAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VatStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VatOdometerStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VatStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_VatOdometerStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_OwnTransportNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_AdditionalDevices = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Equipment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            C_Info = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnDeviceSerialNr = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.ContextMenuStripGoTo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl1)).BeginInit();
            this.TabControl1.SuspendLayout();
            this.superTabControlPanel2.SuspendLayout();
            this.panelEx6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.NewContextMenuStrip1.SuspendLayout();
            this.panelEx5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.bar1.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolNewBar)).BeginInit();
            this.panelEx3.SuspendLayout();
            this.panelEx4.SuspendLayout();
            this.SuspendLayout();
            // 
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "bItemAdd";
            this.BItemAdd.Click += new System.EventHandler(this.LogoButtons_ClickAdd);
            // 
            // BItemMod
            // 
            this.BItemMod.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemMod.Name = "BItemMod";
            this.BItemMod.Text = "buttonItem2";
            this.BItemMod.Click += new System.EventHandler(this.LogoButtons_ClickMod);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Text = "buttonItem3";
            this.BItemDel.Click += new System.EventHandler(this.LogoButtons_ClickDel);
            // 
            // BItemArchive
            // 
            this.BItemArchive.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemArchive.Name = "BItemArchive";
            this.BItemArchive.Text = "buttonItem1";
            this.BItemArchive.Click += new System.EventHandler(this.BItemArchive_Click);
            // 
            // BItemTemplate
            // 
            this.BItemTemplate.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemTemplate.Name = "BItemTemplate";
            this.BItemTemplate.Text = "BItemTemplate";
            this.BItemTemplate.Click += new System.EventHandler(this.BItemTemplate_Click);
            // 
            // BItemSearch
            // 
            this.BItemSearch.BeginGroup = true;
            this.BItemSearch.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "buttonItem1";
            this.BItemSearch.Click += new System.EventHandler(this.BItemSearch_Click);
            // 
            // BItemArchived
            // 
            this.BItemArchived.AutoCheckOnClick = true;
            this.BItemArchived.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemArchived.Name = "BItemArchived";
            this.BItemArchived.PressedImage = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemArchived.Text = "buttonItem2";
            this.BItemArchived.Click += new System.EventHandler(this.BItemArchived_Click);
            // 
            // BItemGoTo
            // 
            this.BItemGoTo.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemGoTo.Name = "BItemGoTo";
            this.BItemGoTo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemGoToMO,
            this.BItemGoToDev});
            this.BItemGoTo.Text = "BItemGoTo";
            this.BItemGoTo.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToMO
            // 
            this.BItemGoToMO.Name = "BItemGoToMO";
            this.BItemGoToMO.Text = "---Kartoteka obiektów monitorowanych";
            this.BItemGoToMO.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToDev
            // 
            this.BItemGoToDev.Name = "BItemGoToDev";
            this.BItemGoToDev.Text = "---Kartoteka urządzeń";
            this.BItemGoToDev.Click += new System.EventHandler(this.StripMenuDev_Click);
            // 
            // BIEksport
            // 
            this.BIEksport.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BIEksport.Name = "BIEksport";
            this.BIEksport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIExcel,
            this.BICsv});
            this.BIEksport.Click += new System.EventHandler(this.BIExcel_Click);
            // 
            // BIExcel
            // 
            this.BIExcel.Name = "BIExcel";
            this.BIExcel.Text = "Eksport do excela";
            this.BIExcel.Click += new System.EventHandler(this.BIExcel_Click);
            // 
            // BICsv
            // 
            this.BICsv.Name = "BICsv";
            this.BICsv.Text = "Export do pliku csv";
            this.BICsv.Click += new System.EventHandler(this.BICsv_Click);
            // 
            // BItemKmRate
            // 
            this.BItemKmRate.BeginGroup = true;
            this.BItemKmRate.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemKmRate.Name = "BItemKmRate";
            this.BItemKmRate.Text = "buttonItem1";
            this.BItemKmRate.Click += new System.EventHandler(this.BItemKmRate_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem4";
            this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(3, 1);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(220, 22);
            this.CBTreeUnits.TabIndex = 10002;
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.AdvTreeJO_AfterNodeSelect);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.VehiclesList);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 25);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(226, 550);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 109;
            // 
            // VehiclesList
            // 
            this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(225, 238, 255);
            this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.VehiclesList.ContextMenuStrip = this.ContextMenuStripGoTo;
            this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VehiclesList.EnableWordWrap = true;
            this.VehiclesList.FullRowSelect = true;
            this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.VehiclesList.Location = new System.Drawing.Point(0, 0);
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.OnlyEPP = false;
            this.VehiclesList.RedCarsList = null;
            this.VehiclesList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.Dodatkowa;
            this.VehiclesList.SelectedVehicle = -1;
            this.VehiclesList.SelectionForeColor = System.Drawing.Color.Black;
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.ShowCarerMO = false;
            this.VehiclesList.Size = new System.Drawing.Size(226, 522);
            this.VehiclesList.TabIndex = 6;
            this.VehiclesList.Text = "mObjectList1";
            this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.VehiclesList_SelectionChanged);
            // 
            // ContextMenuStripGoTo
            // 
            this.ContextMenuStripGoTo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuMO,
            this.StripMenuDev,
            this.StripMenuFVehicleFleet});
            this.ContextMenuStripGoTo.Name = "ContextMenuStripGoTo";
            this.ContextMenuStripGoTo.Size = new System.Drawing.Size(286, 70);
            // 
            // StripMenuMO
            // 
            this.StripMenuMO.Name = "StripMenuMO";
            this.StripMenuMO.Size = new System.Drawing.Size(285, 22);
            this.StripMenuMO.Text = "---Kartoteka obiektów monitorowanych";
            this.StripMenuMO.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // StripMenuDev
            // 
            this.StripMenuDev.Name = "StripMenuDev";
            this.StripMenuDev.Size = new System.Drawing.Size(285, 22);
            this.StripMenuDev.Text = "---Kartoteka urządzeń";
            this.StripMenuDev.Click += new System.EventHandler(this.StripMenuDev_Click);
            // 
            // StripMenuFVehicleFleet
            // 
            this.StripMenuFVehicleFleet.Name = "StripMenuFVehicleFleet";
            this.StripMenuFVehicleFleet.Size = new System.Drawing.Size(285, 22);
            this.StripMenuFVehicleFleet.Text = "---Protokół przekazania";
            this.StripMenuFVehicleFleet.Click += new System.EventHandler(this.StripMenuFVehicleFleet_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 522);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 28);
            this.panel1.TabIndex = 5;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(169, 20);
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
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Controls.Add(this.TBoxEngineCapacity);
            this.panelEx2.Controls.Add(this.LabelEngineCapacity);
            this.panelEx2.Controls.Add(this.TBoxEPPStop);
            this.panelEx2.Controls.Add(this.LabelEPPTo);
            this.panelEx2.Controls.Add(this.TBoxEPPStart);
            this.panelEx2.Controls.Add(this.LabelEPPFrom);
            this.panelEx2.Controls.Add(this.TBoxMaxSpeed);
            this.panelEx2.Controls.Add(this.LabelMaxSpeed);
            this.panelEx2.Controls.Add(this.TBoxCarAdmin);
            this.panelEx2.Controls.Add(this.TBoxEngineSpeedMax);
            this.panelEx2.Controls.Add(this.label2);
            this.panelEx2.Controls.Add(this.TBoxIdleSpeed);
            this.panelEx2.Controls.Add(this.LabelEngineSpeedMax);
            this.panelEx2.Controls.Add(this.LabelIdleSpeed);
            this.panelEx2.Controls.Add(this.TBoxFuelCard);
            this.panelEx2.Controls.Add(this.LabelFuelCardShort);
            this.panelEx2.Controls.Add(this.TBoxInsurance);
            this.panelEx2.Controls.Add(this.LabInsurance);
            this.panelEx2.Controls.Add(this.TBoxWarrantyCard);
            this.panelEx2.Controls.Add(this.LabelWarrantyCard);
            this.panelEx2.Controls.Add(this.TBoxVin);
            this.panelEx2.Controls.Add(this.LabelVin);
            this.panelEx2.Controls.Add(this.TBoxEngineNr);
            this.panelEx2.Controls.Add(this.LabelEngineNr);
            this.panelEx2.Controls.Add(this.TBoxCombustion);
            this.panelEx2.Controls.Add(this.LabelCombustion);
            this.panelEx2.Controls.Add(this.TextBoxMarka);
            this.panelEx2.Controls.Add(this.TBoxFuelAlg);
            this.panelEx2.Controls.Add(this.TBoxFuelCalc);
            this.panelEx2.Controls.Add(this.TBoxFuel);
            this.panelEx2.Controls.Add(this.BtnEditTags);
            this.panelEx2.Controls.Add(this.BtnEditOperators);
            this.panelEx2.Controls.Add(this.BtnEditFuel);
            this.panelEx2.Controls.Add(this.BtnEditInfo);
            this.panelEx2.Controls.Add(this.TBoxTags);
            this.panelEx2.Controls.Add(this.BLineTags);
            this.panelEx2.Controls.Add(this.BLineOperator);
            this.panelEx2.Controls.Add(this.TBoxOperators);
            this.panelEx2.Controls.Add(this.TBoxModel);
            this.panelEx2.Controls.Add(this.TBoxOrgUnit);
            this.panelEx2.Controls.Add(this.BLineFuel);
            this.panelEx2.Controls.Add(this.BLineVehicle);
            this.panelEx2.Controls.Add(this.BtnEditId);
            this.panelEx2.Controls.Add(this.LabelFuelCalc);
            this.panelEx2.Controls.Add(this.LabelFuelAlg);
            this.panelEx2.Controls.Add(this.LabelFuel);
            this.panelEx2.Controls.Add(this.TBoxNoTanks);
            this.panelEx2.Controls.Add(this.LabelNoTanks);
            this.panelEx2.Controls.Add(this.TBoxRegNr);
            this.panelEx2.Controls.Add(this.TBoxInfo);
            this.panelEx2.Controls.Add(this.TBoxProdYear);
            this.panelEx2.Controls.Add(this.TBoxRegCard);
            this.panelEx2.Controls.Add(this.LabelRegNr);
            this.panelEx2.Controls.Add(this.LabelInfo);
            this.panelEx2.Controls.Add(this.LabelProdYear);
            this.panelEx2.Controls.Add(this.LabelRegCard);
            this.panelEx2.Controls.Add(this.LabelModel);
            this.panelEx2.Controls.Add(this.LabelTradeMark);
            this.panelEx2.Controls.Add(this.LabelUnit);
            this.panelEx2.Controls.Add(this.TBoxName);
            this.panelEx2.Controls.Add(this.TBoxNrEw);
            this.panelEx2.Controls.Add(this.LabelUniqName);
            this.panelEx2.Controls.Add(this.LabelNrEw);
            this.panelEx2.Controls.Add(this.BLineID);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(226, 25);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(941, 550);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 111;
            // 
            // TBoxEngineCapacity
            // 
            this.TBoxEngineCapacity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxEngineCapacity.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxEngineCapacity.Location = new System.Drawing.Point(394, 437);
            this.TBoxEngineCapacity.Name = "TBoxEngineCapacity";
            this.TBoxEngineCapacity.ReadOnly = true;
            this.TBoxEngineCapacity.Size = new System.Drawing.Size(499, 20);
            this.TBoxEngineCapacity.TabIndex = 202;
            this.TBoxEngineCapacity.TabStop = false;
            // 
            // LabelEngineCapacity
            // 
            this.LabelEngineCapacity.Location = new System.Drawing.Point(305, 434);
            this.LabelEngineCapacity.Name = "LabelEngineCapacity";
            this.LabelEngineCapacity.Size = new System.Drawing.Size(84, 23);
            this.LabelEngineCapacity.TabIndex = 201;
            this.LabelEngineCapacity.Text = "Poj. silnika";
            this.LabelEngineCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxEPPStop
            // 
            this.TBoxEPPStop.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxEPPStop.Location = new System.Drawing.Point(160, 271);
            this.TBoxEPPStop.Name = "TBoxEPPStop";
            this.TBoxEPPStop.ReadOnly = true;
            this.TBoxEPPStop.Size = new System.Drawing.Size(139, 20);
            this.TBoxEPPStop.TabIndex = 199;
            this.TBoxEPPStop.TabStop = false;
            // 
            // LabelEPPTo
            // 
            this.LabelEPPTo.Location = new System.Drawing.Point(34, 269);
            this.LabelEPPTo.Name = "LabelEPPTo";
            this.LabelEPPTo.Size = new System.Drawing.Size(120, 23);
            this.LabelEPPTo.TabIndex = 200;
            this.LabelEPPTo.Text = "Data zakończenia EPP";
            this.LabelEPPTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxEPPStart
            // 
            this.TBoxEPPStart.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxEPPStart.Location = new System.Drawing.Point(160, 245);
            this.TBoxEPPStart.Name = "TBoxEPPStart";
            this.TBoxEPPStart.ReadOnly = true;
            this.TBoxEPPStart.Size = new System.Drawing.Size(139, 20);
            this.TBoxEPPStart.TabIndex = 197;
            this.TBoxEPPStart.TabStop = false;
            // 
            // LabelEPPFrom
            // 
            this.LabelEPPFrom.Location = new System.Drawing.Point(34, 243);
            this.LabelEPPFrom.Name = "LabelEPPFrom";
            this.LabelEPPFrom.Size = new System.Drawing.Size(120, 23);
            this.LabelEPPFrom.TabIndex = 198;
            this.LabelEPPFrom.Text = "Data rozpoczęcia EPP";
            this.LabelEPPFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxMaxSpeed
            // 
            this.TBoxMaxSpeed.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxMaxSpeed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxMaxSpeed.Location = new System.Drawing.Point(394, 410);
            this.TBoxMaxSpeed.Name = "TBoxMaxSpeed";
            this.TBoxMaxSpeed.ReadOnly = true;
            this.TBoxMaxSpeed.Size = new System.Drawing.Size(499, 20);
            this.TBoxMaxSpeed.TabIndex = 196;
            this.TBoxMaxSpeed.TabStop = false;
            // 
            // LabelMaxSpeed
            // 
            this.LabelMaxSpeed.Location = new System.Drawing.Point(305, 407);
            this.LabelMaxSpeed.Name = "LabelMaxSpeed";
            this.LabelMaxSpeed.Size = new System.Drawing.Size(84, 23);
            this.LabelMaxSpeed.TabIndex = 195;
            this.LabelMaxSpeed.Text = "Prękość maks.";
            this.LabelMaxSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCarAdmin
            // 
            this.TBoxCarAdmin.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxCarAdmin.Location = new System.Drawing.Point(102, 478);
            this.TBoxCarAdmin.Name = "TBoxCarAdmin";
            this.TBoxCarAdmin.ReadOnly = true;
            this.TBoxCarAdmin.Size = new System.Drawing.Size(142, 20);
            this.TBoxCarAdmin.TabIndex = 194;
            this.TBoxCarAdmin.TabStop = false;
            // 
            // TBoxEngineSpeedMax
            // 
            this.TBoxEngineSpeedMax.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxEngineSpeedMax.Location = new System.Drawing.Point(160, 436);
            this.TBoxEngineSpeedMax.Name = "TBoxEngineSpeedMax";
            this.TBoxEngineSpeedMax.ReadOnly = true;
            this.TBoxEngineSpeedMax.Size = new System.Drawing.Size(139, 20);
            this.TBoxEngineSpeedMax.TabIndex = 194;
            this.TBoxEngineSpeedMax.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 476);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 23);
            this.label2.TabIndex = 193;
            this.label2.Text = "Opiekun pojazdu";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxIdleSpeed
            // 
            this.TBoxIdleSpeed.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxIdleSpeed.Location = new System.Drawing.Point(160, 410);
            this.TBoxIdleSpeed.Name = "TBoxIdleSpeed";
            this.TBoxIdleSpeed.ReadOnly = true;
            this.TBoxIdleSpeed.Size = new System.Drawing.Size(139, 20);
            this.TBoxIdleSpeed.TabIndex = 194;
            this.TBoxIdleSpeed.TabStop = false;
            // 
            // LabelEngineSpeedMax
            // 
            this.LabelEngineSpeedMax.Location = new System.Drawing.Point(43, 434);
            this.LabelEngineSpeedMax.Name = "LabelEngineSpeedMax";
            this.LabelEngineSpeedMax.Size = new System.Drawing.Size(111, 23);
            this.LabelEngineSpeedMax.TabIndex = 193;
            this.LabelEngineSpeedMax.Text = "Obroty max.";
            this.LabelEngineSpeedMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelIdleSpeed
            // 
            this.LabelIdleSpeed.Location = new System.Drawing.Point(43, 408);
            this.LabelIdleSpeed.Name = "LabelIdleSpeed";
            this.LabelIdleSpeed.Size = new System.Drawing.Size(111, 23);
            this.LabelIdleSpeed.TabIndex = 193;
            this.LabelIdleSpeed.Text = "Obroty biegu jałow.";
            this.LabelIdleSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxFuelCard
            // 
            this.TBoxFuelCard.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxFuelCard.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxFuelCard.Location = new System.Drawing.Point(395, 384);
            this.TBoxFuelCard.Name = "TBoxFuelCard";
            this.TBoxFuelCard.ReadOnly = true;
            this.TBoxFuelCard.Size = new System.Drawing.Size(499, 20);
            this.TBoxFuelCard.TabIndex = 192;
            this.TBoxFuelCard.TabStop = false;
            // 
            // LabelFuelCardShort
            // 
            this.LabelFuelCardShort.Location = new System.Drawing.Point(305, 381);
            this.LabelFuelCardShort.Name = "LabelFuelCardShort";
            this.LabelFuelCardShort.Size = new System.Drawing.Size(84, 23);
            this.LabelFuelCardShort.TabIndex = 191;
            this.LabelFuelCardShort.Text = "Nr karty paliw.";
            this.LabelFuelCardShort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxInsurance
            // 
            this.TBoxInsurance.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxInsurance.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxInsurance.Location = new System.Drawing.Point(395, 245);
            this.TBoxInsurance.Name = "TBoxInsurance";
            this.TBoxInsurance.ReadOnly = true;
            this.TBoxInsurance.Size = new System.Drawing.Size(499, 20);
            this.TBoxInsurance.TabIndex = 189;
            this.TBoxInsurance.TabStop = false;
            // 
            // LabInsurance
            // 
            this.LabInsurance.Location = new System.Drawing.Point(308, 245);
            this.LabInsurance.Name = "LabInsurance";
            this.LabInsurance.Size = new System.Drawing.Size(81, 23);
            this.LabInsurance.TabIndex = 190;
            this.LabInsurance.Text = "Nr polisy";
            this.LabInsurance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxWarrantyCard
            // 
            this.TBoxWarrantyCard.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxWarrantyCard.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxWarrantyCard.Location = new System.Drawing.Point(395, 221);
            this.TBoxWarrantyCard.Name = "TBoxWarrantyCard";
            this.TBoxWarrantyCard.ReadOnly = true;
            this.TBoxWarrantyCard.Size = new System.Drawing.Size(499, 20);
            this.TBoxWarrantyCard.TabIndex = 189;
            this.TBoxWarrantyCard.TabStop = false;
            // 
            // LabelWarrantyCard
            // 
            this.LabelWarrantyCard.Location = new System.Drawing.Point(308, 221);
            this.LabelWarrantyCard.Name = "LabelWarrantyCard";
            this.LabelWarrantyCard.Size = new System.Drawing.Size(81, 23);
            this.LabelWarrantyCard.TabIndex = 190;
            this.LabelWarrantyCard.Text = "Nr gwarancji";
            this.LabelWarrantyCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxVin
            // 
            this.TBoxVin.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxVin.Location = new System.Drawing.Point(160, 220);
            this.TBoxVin.Name = "TBoxVin";
            this.TBoxVin.ReadOnly = true;
            this.TBoxVin.Size = new System.Drawing.Size(139, 20);
            this.TBoxVin.TabIndex = 187;
            this.TBoxVin.TabStop = false;
            // 
            // LabelVin
            // 
            this.LabelVin.Location = new System.Drawing.Point(34, 218);
            this.LabelVin.Name = "LabelVin";
            this.LabelVin.Size = new System.Drawing.Size(120, 23);
            this.LabelVin.TabIndex = 188;
            this.LabelVin.Text = "VIN";
            this.LabelVin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxEngineNr
            // 
            this.TBoxEngineNr.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxEngineNr.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxEngineNr.Location = new System.Drawing.Point(395, 195);
            this.TBoxEngineNr.Name = "TBoxEngineNr";
            this.TBoxEngineNr.ReadOnly = true;
            this.TBoxEngineNr.Size = new System.Drawing.Size(499, 20);
            this.TBoxEngineNr.TabIndex = 185;
            this.TBoxEngineNr.TabStop = false;
            // 
            // LabelEngineNr
            // 
            this.LabelEngineNr.Location = new System.Drawing.Point(308, 195);
            this.LabelEngineNr.Name = "LabelEngineNr";
            this.LabelEngineNr.Size = new System.Drawing.Size(81, 23);
            this.LabelEngineNr.TabIndex = 186;
            this.LabelEngineNr.Text = "Nr silnika";
            this.LabelEngineNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCombustion
            // 
            this.TBoxCombustion.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxCombustion.Location = new System.Drawing.Point(160, 384);
            this.TBoxCombustion.Name = "TBoxCombustion";
            this.TBoxCombustion.ReadOnly = true;
            this.TBoxCombustion.Size = new System.Drawing.Size(139, 20);
            this.TBoxCombustion.TabIndex = 184;
            this.TBoxCombustion.TabStop = false;
            // 
            // LabelCombustion
            // 
            this.LabelCombustion.Location = new System.Drawing.Point(43, 382);
            this.LabelCombustion.Name = "LabelCombustion";
            this.LabelCombustion.Size = new System.Drawing.Size(111, 23);
            this.LabelCombustion.TabIndex = 183;
            this.LabelCombustion.Text = "Norma spalania";
            this.LabelCombustion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxMarka
            // 
            this.TextBoxMarka.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TextBoxMarka.Location = new System.Drawing.Point(160, 142);
            this.TextBoxMarka.Name = "TextBoxMarka";
            this.TextBoxMarka.ReadOnly = true;
            this.TextBoxMarka.Size = new System.Drawing.Size(139, 20);
            this.TextBoxMarka.TabIndex = 182;
            this.TextBoxMarka.TabStop = false;
            // 
            // TBoxFuelAlg
            // 
            this.TBoxFuelAlg.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxFuelAlg.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxFuelAlg.Location = new System.Drawing.Point(395, 358);
            this.TBoxFuelAlg.Name = "TBoxFuelAlg";
            this.TBoxFuelAlg.ReadOnly = true;
            this.TBoxFuelAlg.Size = new System.Drawing.Size(499, 20);
            this.TBoxFuelAlg.TabIndex = 181;
            this.TBoxFuelAlg.TabStop = false;
            // 
            // TBoxFuelCalc
            // 
            this.TBoxFuelCalc.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxFuelCalc.Location = new System.Drawing.Point(160, 358);
            this.TBoxFuelCalc.Name = "TBoxFuelCalc";
            this.TBoxFuelCalc.ReadOnly = true;
            this.TBoxFuelCalc.Size = new System.Drawing.Size(139, 20);
            this.TBoxFuelCalc.TabIndex = 180;
            this.TBoxFuelCalc.TabStop = false;
            // 
            // TBoxFuel
            // 
            this.TBoxFuel.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxFuel.Location = new System.Drawing.Point(160, 332);
            this.TBoxFuel.Name = "TBoxFuel";
            this.TBoxFuel.ReadOnly = true;
            this.TBoxFuel.Size = new System.Drawing.Size(139, 20);
            this.TBoxFuel.TabIndex = 179;
            this.TBoxFuel.TabStop = false;
            // 
            // BtnEditTags
            // 
            this.BtnEditTags.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditTags.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEditTags.Location = new System.Drawing.Point(899, 476);
            this.BtnEditTags.Name = "BtnEditTags";
            this.BtnEditTags.Size = new System.Drawing.Size(26, 23);
            this.BtnEditTags.TabIndex = 150;
            this.BtnEditTags.Tag = "1";
            this.BtnEditTags.UseVisualStyleBackColor = true;
            this.BtnEditTags.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // BtnEditOperators
            // 
            this.BtnEditOperators.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEditOperators.Location = new System.Drawing.Point(250, 476);
            this.BtnEditOperators.Name = "BtnEditOperators";
            this.BtnEditOperators.Size = new System.Drawing.Size(26, 23);
            this.BtnEditOperators.TabIndex = 149;
            this.BtnEditOperators.Tag = "1";
            this.BtnEditOperators.UseVisualStyleBackColor = true;
            this.BtnEditOperators.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // BtnEditFuel
            // 
            this.BtnEditFuel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditFuel.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEditFuel.Location = new System.Drawing.Point(899, 331);
            this.BtnEditFuel.Name = "BtnEditFuel";
            this.BtnEditFuel.Size = new System.Drawing.Size(26, 23);
            this.BtnEditFuel.TabIndex = 148;
            this.BtnEditFuel.Tag = "1";
            this.BtnEditFuel.UseVisualStyleBackColor = true;
            this.BtnEditFuel.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // BtnEditInfo
            // 
            this.BtnEditInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditInfo.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEditInfo.Location = new System.Drawing.Point(899, 143);
            this.BtnEditInfo.Name = "BtnEditInfo";
            this.BtnEditInfo.Size = new System.Drawing.Size(26, 23);
            this.BtnEditInfo.TabIndex = 146;
            this.BtnEditInfo.Tag = "1";
            this.BtnEditInfo.UseVisualStyleBackColor = true;
            this.BtnEditInfo.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // TBoxTags
            // 
            this.TBoxTags.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.TBoxTags.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxTags.Location = new System.Drawing.Point(282, 476);
            this.TBoxTags.Multiline = true;
            this.TBoxTags.Name = "TBoxTags";
            this.TBoxTags.ReadOnly = true;
            this.TBoxTags.Size = new System.Drawing.Size(611, 281);
            this.TBoxTags.TabIndex = 178;
            this.TBoxTags.TabStop = false;
            // 
            // BLineTags
            // 
            this.BLineTags.Angle = 90;
            this.BLineTags.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.BLineTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineTags.Location = new System.Drawing.Point(282, 457);
            this.BLineTags.Name = "BLineTags";
            this.BLineTags.Size = new System.Drawing.Size(643, 18);
            this.BLineTags.TabIndex = 177;
            this.BLineTags.Text = "Tagi";
            // 
            // BLineOperator
            // 
            this.BLineOperator.Angle = 90;
            this.BLineOperator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineOperator.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineOperator.Location = new System.Drawing.Point(10, 457);
            this.BLineOperator.Name = "BLineOperator";
            this.BLineOperator.Size = new System.Drawing.Size(266, 18);
            this.BLineOperator.TabIndex = 176;
            this.BLineOperator.Text = "Operatorzy";
            // 
            // TBoxOperators
            // 
            this.TBoxOperators.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)));
            this.TBoxOperators.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxOperators.Location = new System.Drawing.Point(14, 504);
            this.TBoxOperators.Multiline = true;
            this.TBoxOperators.Name = "TBoxOperators";
            this.TBoxOperators.ReadOnly = true;
            this.TBoxOperators.Size = new System.Drawing.Size(230, 281);
            this.TBoxOperators.TabIndex = 175;
            this.TBoxOperators.TabStop = false;
            // 
            // TBoxModel
            // 
            this.TBoxModel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxModel.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxModel.Location = new System.Drawing.Point(395, 142);
            this.TBoxModel.Name = "TBoxModel";
            this.TBoxModel.ReadOnly = true;
            this.TBoxModel.Size = new System.Drawing.Size(499, 20);
            this.TBoxModel.TabIndex = 174;
            this.TBoxModel.TabStop = false;
            // 
            // TBoxOrgUnit
            // 
            this.TBoxOrgUnit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxOrgUnit.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxOrgUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxOrgUnit.Location = new System.Drawing.Point(160, 85);
            this.TBoxOrgUnit.MaxLength = 50;
            this.TBoxOrgUnit.Name = "TBoxOrgUnit";
            this.TBoxOrgUnit.ReadOnly = true;
            this.TBoxOrgUnit.Size = new System.Drawing.Size(733, 20);
            this.TBoxOrgUnit.TabIndex = 173;
            this.TBoxOrgUnit.TabStop = false;
            // 
            // BLineFuel
            // 
            this.BLineFuel.Angle = 90;
            this.BLineFuel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.BLineFuel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineFuel.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineFuel.Location = new System.Drawing.Point(10, 303);
            this.BLineFuel.Name = "BLineFuel";
            this.BLineFuel.Size = new System.Drawing.Size(915, 18);
            this.BLineFuel.TabIndex = 172;
            this.BLineFuel.Text = "Informacje o paliwie";
            // 
            // BLineVehicle
            // 
            this.BLineVehicle.Angle = 90;
            this.BLineVehicle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.BLineVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineVehicle.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineVehicle.Location = new System.Drawing.Point(10, 113);
            this.BLineVehicle.Name = "BLineVehicle";
            this.BLineVehicle.Size = new System.Drawing.Size(915, 18);
            this.BLineVehicle.TabIndex = 171;
            this.BLineVehicle.Text = "Dane pojazdu";
            // 
            // BtnEditId
            // 
            this.BtnEditId.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditId.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEditId.Location = new System.Drawing.Point(899, 33);
            this.BtnEditId.Name = "BtnEditId";
            this.BtnEditId.Size = new System.Drawing.Size(26, 23);
            this.BtnEditId.TabIndex = 145;
            this.BtnEditId.Tag = "1";
            this.BtnEditId.UseVisualStyleBackColor = true;
            this.BtnEditId.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // LabelFuelCalc
            // 
            this.LabelFuelCalc.Location = new System.Drawing.Point(43, 355);
            this.LabelFuelCalc.Name = "LabelFuelCalc";
            this.LabelFuelCalc.Size = new System.Drawing.Size(111, 23);
            this.LabelFuelCalc.TabIndex = 170;
            this.LabelFuelCalc.Text = "Rozliczanie paliwa";
            this.LabelFuelCalc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFuelAlg
            // 
            this.LabelFuelAlg.Location = new System.Drawing.Point(305, 355);
            this.LabelFuelAlg.Name = "LabelFuelAlg";
            this.LabelFuelAlg.Size = new System.Drawing.Size(84, 23);
            this.LabelFuelAlg.TabIndex = 169;
            this.LabelFuelAlg.Text = "Algorytm";
            this.LabelFuelAlg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFuel
            // 
            this.LabelFuel.Location = new System.Drawing.Point(43, 329);
            this.LabelFuel.Name = "LabelFuel";
            this.LabelFuel.Size = new System.Drawing.Size(111, 23);
            this.LabelFuel.TabIndex = 168;
            this.LabelFuel.Text = "Rodzaj paliwa";
            this.LabelFuel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxNoTanks
            // 
            this.TBoxNoTanks.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxNoTanks.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxNoTanks.Location = new System.Drawing.Point(395, 332);
            this.TBoxNoTanks.Name = "TBoxNoTanks";
            this.TBoxNoTanks.ReadOnly = true;
            this.TBoxNoTanks.Size = new System.Drawing.Size(499, 20);
            this.TBoxNoTanks.TabIndex = 166;
            this.TBoxNoTanks.TabStop = false;
            // 
            // LabelNoTanks
            // 
            this.LabelNoTanks.Location = new System.Drawing.Point(308, 329);
            this.LabelNoTanks.Name = "LabelNoTanks";
            this.LabelNoTanks.Size = new System.Drawing.Size(81, 23);
            this.LabelNoTanks.TabIndex = 167;
            this.LabelNoTanks.Text = "Liczba";
            this.LabelNoTanks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxRegNr
            // 
            this.TBoxRegNr.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxRegNr.Location = new System.Drawing.Point(160, 194);
            this.TBoxRegNr.Name = "TBoxRegNr";
            this.TBoxRegNr.ReadOnly = true;
            this.TBoxRegNr.Size = new System.Drawing.Size(139, 20);
            this.TBoxRegNr.TabIndex = 159;
            this.TBoxRegNr.TabStop = false;
            // 
            // TBoxInfo
            // 
            this.TBoxInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxInfo.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxInfo.Location = new System.Drawing.Point(395, 271);
            this.TBoxInfo.Multiline = true;
            this.TBoxInfo.Name = "TBoxInfo";
            this.TBoxInfo.ReadOnly = true;
            this.TBoxInfo.Size = new System.Drawing.Size(499, 20);
            this.TBoxInfo.TabIndex = 160;
            this.TBoxInfo.TabStop = false;
            // 
            // TBoxProdYear
            // 
            this.TBoxProdYear.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxProdYear.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxProdYear.Location = new System.Drawing.Point(395, 168);
            this.TBoxProdYear.Name = "TBoxProdYear";
            this.TBoxProdYear.ReadOnly = true;
            this.TBoxProdYear.Size = new System.Drawing.Size(499, 20);
            this.TBoxProdYear.TabIndex = 157;
            this.TBoxProdYear.TabStop = false;
            // 
            // TBoxRegCard
            // 
            this.TBoxRegCard.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxRegCard.Location = new System.Drawing.Point(160, 168);
            this.TBoxRegCard.Name = "TBoxRegCard";
            this.TBoxRegCard.ReadOnly = true;
            this.TBoxRegCard.Size = new System.Drawing.Size(139, 20);
            this.TBoxRegCard.TabIndex = 156;
            this.TBoxRegCard.TabStop = false;
            // 
            // LabelRegNr
            // 
            this.LabelRegNr.Location = new System.Drawing.Point(34, 192);
            this.LabelRegNr.Name = "LabelRegNr";
            this.LabelRegNr.Size = new System.Drawing.Size(120, 23);
            this.LabelRegNr.TabIndex = 165;
            this.LabelRegNr.Text = "Numer rejestracyjny";
            this.LabelRegNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new System.Drawing.Point(308, 269);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(81, 23);
            this.LabelInfo.TabIndex = 164;
            this.LabelInfo.Text = "Opis / uwagi";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelProdYear
            // 
            this.LabelProdYear.Location = new System.Drawing.Point(308, 168);
            this.LabelProdYear.Name = "LabelProdYear";
            this.LabelProdYear.Size = new System.Drawing.Size(81, 23);
            this.LabelProdYear.TabIndex = 163;
            this.LabelProdYear.Text = "Rok produkcji";
            this.LabelProdYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelRegCard
            // 
            this.LabelRegCard.Location = new System.Drawing.Point(31, 166);
            this.LabelRegCard.Name = "LabelRegCard";
            this.LabelRegCard.Size = new System.Drawing.Size(123, 23);
            this.LabelRegCard.TabIndex = 162;
            this.LabelRegCard.Text = "Dowód rejestracyjny";
            this.LabelRegCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelModel
            // 
            this.LabelModel.Location = new System.Drawing.Point(311, 142);
            this.LabelModel.Name = "LabelModel";
            this.LabelModel.Size = new System.Drawing.Size(78, 23);
            this.LabelModel.TabIndex = 161;
            this.LabelModel.Text = "Model";
            this.LabelModel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelTradeMark
            // 
            this.LabelTradeMark.Location = new System.Drawing.Point(28, 140);
            this.LabelTradeMark.Name = "LabelTradeMark";
            this.LabelTradeMark.Size = new System.Drawing.Size(126, 23);
            this.LabelTradeMark.TabIndex = 158;
            this.LabelTradeMark.Text = "Producent / Marka";
            this.LabelTradeMark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelUnit
            // 
            this.LabelUnit.Location = new System.Drawing.Point(22, 83);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(132, 23);
            this.LabelUnit.TabIndex = 155;
            this.LabelUnit.Text = "Jednostka organizacyjna";
            this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxName
            // 
            this.TBoxName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxName.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxName.Location = new System.Drawing.Point(160, 33);
            this.TBoxName.MaxLength = 50;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.ReadOnly = true;
            this.TBoxName.Size = new System.Drawing.Size(733, 20);
            this.TBoxName.TabIndex = 152;
            this.TBoxName.TabStop = false;
            // 
            // TBoxNrEw
            // 
            this.TBoxNrEw.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.TBoxNrEw.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBoxNrEw.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxNrEw.Location = new System.Drawing.Point(160, 59);
            this.TBoxNrEw.MaxLength = 30;
            this.TBoxNrEw.Name = "TBoxNrEw";
            this.TBoxNrEw.ReadOnly = true;
            this.TBoxNrEw.Size = new System.Drawing.Size(733, 20);
            this.TBoxNrEw.TabIndex = 151;
            this.TBoxNrEw.TabStop = false;
            // 
            // LabelUniqName
            // 
            this.LabelUniqName.Location = new System.Drawing.Point(19, 31);
            this.LabelUniqName.Name = "LabelUniqName";
            this.LabelUniqName.Size = new System.Drawing.Size(135, 23);
            this.LabelUniqName.TabIndex = 154;
            this.LabelUniqName.Text = "Unikalna nazwa";
            this.LabelUniqName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNrEw
            // 
            this.LabelNrEw.Location = new System.Drawing.Point(19, 57);
            this.LabelNrEw.Name = "LabelNrEw";
            this.LabelNrEw.Size = new System.Drawing.Size(135, 23);
            this.LabelNrEw.TabIndex = 153;
            this.LabelNrEw.Text = "Numer ewidencyjny";
            this.LabelNrEw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BLineID
            // 
            this.BLineID.Angle = 90;
            this.BLineID.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.BLineID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineID.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineID.Location = new System.Drawing.Point(10, 7);
            this.BLineID.Name = "BLineID";
            this.BLineID.Size = new System.Drawing.Size(915, 18);
            this.BLineID.TabIndex = 147;
            this.BLineID.Text = "Dane identyfikacyjne";
            // 
            // TabControl1
            // 
            this.TabControl1.AntiAlias = true;
            this.TabControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.TabControl1.ControlBox.CloseBox.Name = "";
            this.TabControl1.ControlBox.MenuBox.Name = "";
            this.TabControl1.ControlBox.Name = "";
            this.TabControl1.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.TabControl1.ControlBox.MenuBox,
            this.TabControl1.ControlBox.CloseBox});
            this.TabControl1.Controls.Add(this.superTabControlPanel2);
            this.TabControl1.Controls.Add(this.superTabControlPanel1);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabControl1.HorizontalText = false;
            this.TabControl1.Location = new System.Drawing.Point(0, 0);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.ReorderTabsEnabled = false;
            this.TabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.TabControl1.SelectedTabIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(1167, 575);
            this.TabControl1.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Top;
            this.TabControl1.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabControl1.TabHorizontalSpacing = 4;
            this.TabControl1.TabIndex = 114;
            this.TabControl1.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.TabItemNew,
            this.labelItem15,
            this.TabItemOld});
            this.TabControl1.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.Office2010BackstageBlue;
            this.TabControl1.TabsVisible = false;
            this.TabControl1.TabVerticalSpacing = 12;
            this.TabControl1.Text = "superTabControl1";
            this.TabControl1.TextAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.TabControl1.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.TabControl1_SelectedTabChanged);
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Controls.Add(this.panelEx6);
            this.superTabControlPanel2.Controls.Add(this.panelEx5);
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(1167, 575);
            this.superTabControlPanel2.TabIndex = 0;
            this.superTabControlPanel2.TabItem = this.TabItemNew;
            // 
            // panelEx6
            // 
            this.panelEx6.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx6.Controls.Add(this.Grid);
            this.panelEx6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx6.Location = new System.Drawing.Point(0, 48);
            this.panelEx6.Name = "panelEx6";
            this.panelEx6.Size = new System.Drawing.Size(1167, 527);
            this.panelEx6.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx6.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx6.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx6.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx6.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx6.Style.GradientAngle = 90;
            this.panelEx6.TabIndex = 1;
            this.panelEx6.Text = "panelEx6";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.Grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.ColumnHeadersHeight = 30;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_UniqName,
            this.C_Vin,
            this.C_GlobalID,
            this.C_IdMark,
            this.C_IdModel,
            this.C_IdOwner,
            this.C_ProdYear,
            this.C_RegistrationCard,
            this.C_RegistrationNr,
            this.C_RegistrationCountry,
            this.C_IdFuel,
            this.C_FuelTank,
            this.C_FuelCalc,
            this.C_Combustion,
            this.C_EngineNr,
            this.C_FuelCard,
            this.C_WarrantyCard,
            this.C_MaxSpeed,
            this.C_IdleEngSpeed,
            this.C_MaxEngSpeed,
            this.C_EngineCapacity,
            this.C_InsuranceNr,
            this.C_VehicleStatus,
            this.C_VehicleStatusDesc,
            this.C_SideNo,
            this.C_IdCarOwner,
            this.C_IdVehicleGroup,
            this.C_IdVehicleType,
            this.C_IdVehicleSubType,
            this.C_IdVehicleSubSubType,
            this.C_IdCarBody,
            this.C_FirsRegistryDate,
            this.C_EnvironmentalProtection,
            this.C_EnginePower,
            this.C_DMC,
            this.C_Capacity,
            this.C_Equipment,
            this.C_IdDriveType,
            this.C_Fuel1Capacity,
            this.C_Fuel1Name,
            this.C_Fuel2Capacity,
            this.C_Fuel2Name,
            this.C_BuyDate,
            this.C_SellDate,
            this.C_CRUNumber,
            this.C_WarrantyDate,
            this.C_WarrantyDistance,
            this.C_SeatsNo,
            this.C_SATNumber,
            this.C_ControlingNumber,
            this.C_IdMPK,
            this.C_OwnTransport,
            this.C_OwnTransportNumber,
            this.C_PrivilegedCar,
            this.C_KeyCar,
            this.C_ViaTOLL,
            this.C_IdVatType,
            this.C_IdEuroNorm,
            this.C_PrivateUse,
            this.C_IdRentFrom,
            this.C_IdRentTo,
            this.C_VehicleGPS,
            this.C_GPSInstallationDate,
            this.C_IdFuelLevelMeasureType,
            this.C_IdFuelUsageMeasureType,
            this.C_IdDistanceMeasureType,
            this.C_UDTNumber,
            this.C_IdRoadCardType,
            this.C_FkAccount,
            this.C_AdditionalDevices,
            this.C_BusinessCardNumber,
            this.C_FuelPrecision,
            this.C_HaveTacho,
            this.C_SentGeoActive,
            this.C_CarAdmin,
            this.C_Operators,
            this.C_CarArea,
            this.C_VatStart,
            this.C_VatOdometerStart,
            this.C_VatStop,
            this.C_VatOdometerStop,
            this.C_DateLeasingStart,
            this.C_LeasingPeriod,
            this.C_LeasingDistanceLimit,
            this.C_LeasingPaymentPer1km,
            this.C_LeasingBackPaymentPer1km,
            this.ColumnBusinessNumber,
            this.ColumnDevicePin,
            this.ColumnRegisterSentGeo,
            this.ColumnRegisterEtoll,
            this.ColumnSendToEtoll,
            this.C_Info,
            this.ColumnDeviceSerialNr});
            this.Grid.ContextMenuStrip = this.NewContextMenuStrip1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 50;
            this.Grid.RowTemplate.Height = 25;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.Size = new System.Drawing.Size(1167, 527);
            this.Grid.TabIndex = 0;
            this.Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellClick);
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseClick);
            this.Grid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseDown);
            this.Grid.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseMove);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Grid_ColumnDisplayIndexChanged);
            this.Grid.SelectionChanged += new System.EventHandler(this.Grid_SelectionChanged);
            this.Grid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            // 
            // NewContextMenuStrip1
            // 
            this.NewContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FindStripMI,
            this.MO_StripMI,
            this.Dev_StripMI,
            this.CarOld_StripMI,
            this.FVehicleFleet_StripMI,
            this.FSyncCounter_StripMI});
            this.NewContextMenuStrip1.Name = "NewContextMenuStrip1";
            this.NewContextMenuStrip1.Size = new System.Drawing.Size(286, 136);
            // 
            // FindStripMI
            // 
            this.FindStripMI.Name = "FindStripMI";
            this.FindStripMI.Size = new System.Drawing.Size(285, 22);
            this.FindStripMI.Text = "Szukaj w kolumnie";
            this.FindStripMI.Click += new System.EventHandler(this.FindMI_Click);
            // 
            // MO_StripMI
            // 
            this.MO_StripMI.Name = "MO_StripMI";
            this.MO_StripMI.Size = new System.Drawing.Size(285, 22);
            this.MO_StripMI.Text = "---Kartoteka obiektów monitorowanych";
            this.MO_StripMI.Click += new System.EventHandler(this.MOItem_Go_Click);
            // 
            // Dev_StripMI
            // 
            this.Dev_StripMI.Name = "Dev_StripMI";
            this.Dev_StripMI.Size = new System.Drawing.Size(285, 22);
            this.Dev_StripMI.Text = "---Kartoteka urządzeń pomiarowych";
            this.Dev_StripMI.Click += new System.EventHandler(this.DevItem_Go_Click);
            // 
            // CarOld_StripMI
            // 
            this.CarOld_StripMI.Name = "CarOld_StripMI";
            this.CarOld_StripMI.Size = new System.Drawing.Size(285, 22);
            this.CarOld_StripMI.Text = "---Kartoteka pojazdów - widok pojazdu";
            this.CarOld_StripMI.Click += new System.EventHandler(this.CarOldItem_Go_Click);
            // 
            // FVehicleFleet_StripMI
            // 
            this.FVehicleFleet_StripMI.Name = "FVehicleFleet_StripMI";
            this.FVehicleFleet_StripMI.Size = new System.Drawing.Size(285, 22);
            this.FVehicleFleet_StripMI.Text = "---Zarządzanie pojazdami";
            this.FVehicleFleet_StripMI.Click += new System.EventHandler(this.FVehicleFleet_Go_Click);
            // 
            // FSyncCounter_StripMI
            // 
            this.FSyncCounter_StripMI.Name = "FSyncCounter_StripMI";
            this.FSyncCounter_StripMI.Size = new System.Drawing.Size(285, 22);
            this.FSyncCounter_StripMI.Text = "---Synchronizacja stanu licznika";
            this.FSyncCounter_StripMI.Click += new System.EventHandler(this.FSyncCounter_Go_Click);
            // 
            // panelEx5
            // 
            this.panelEx5.CanvasColor = System.Drawing.Color.Blue;
            this.panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx5.Controls.Add(this.pictureBox1);
            this.panelEx5.Controls.Add(this.FindInCol);
            this.panelEx5.Controls.Add(this.bar1);
            this.panelEx5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx5.Location = new System.Drawing.Point(0, 0);
            this.panelEx5.Name = "panelEx5";
            this.panelEx5.Size = new System.Drawing.Size(1167, 48);
            this.panelEx5.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx5.Style.BackColor1.Color = System.Drawing.Color.FromArgb(235, 235, 235);
            this.panelEx5.Style.BackColor2.Color = System.Drawing.Color.FromArgb(235, 235, 235);
            this.panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx5.Style.GradientAngle = 90;
            this.panelEx5.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(1092, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(59, 14);
            this.pictureBox1.TabIndex = 111;
            this.pictureBox1.TabStop = false;
            // 
            // FindInCol
            // 
            this.FindInCol.Location = new System.Drawing.Point(109, 28);
            this.FindInCol.Name = "FindInCol";
            this.FindInCol.Size = new System.Drawing.Size(111, 18);
            this.FindInCol.TabIndex = 1;
            this.FindInCol.OnFilterTextChange += new Torlafen.CommonComp.FindInColumn.FilterTextChangeDelegate(this.FindInCol_OnFilterTextChange);
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar1.Controls.Add(this.FindMainNew);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BINewAdd,
            this.BINewImport,
            this.BINewExport,
            this.buttonItem1,
            this.LabelSep1,
            this.LabelSep2,
            this.BINewMod,
            this.BINewGoToArchive,
            this.BINewDel,
            this.LabelSep3,
            this.LabelSep4,
            this.BINewArchive,
            this.BItemShowEmptyFields,
            this.BItem_Go,
            this.LabelFind,
            this.controlContainerItem5,
            this.BISearchInChanges,
            this.textBoxItem1,
            this.btnSelectColumns,
            this.LabelSep5,
            this.BICarsViewTab,
            this.BICarsViewCar,
            this.BItemHelp2});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(1167, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 109;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // FindMainNew
            // 
            this.FindMainNew.Location = new System.Drawing.Point(542, 2);
            this.FindMainNew.Name = "FindMainNew";
            this.FindMainNew.Size = new System.Drawing.Size(160, 20);
            this.FindMainNew.TabIndex = 1;
            // 
            // BINewAdd
            // 
            this.BINewAdd.BeginGroup = true;
            this.BINewAdd.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewAdd.Name = "BINewAdd";
            this.BINewAdd.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BINewAddWiz});
            this.BINewAdd.Text = "bItemAdd";
            this.BINewAdd.Click += new System.EventHandler(this.BINewAdd_Click);
            // 
            // BINewAddWiz
            // 
            this.BINewAddWiz.Name = "BINewAddWiz";
            this.BINewAddWiz.Text = "Dodaj pojazd z urządzeniem";
            this.BINewAddWiz.Click += new System.EventHandler(this.LogoButtons_ClickAdd);
            // 
            // BINewImport
            // 
            this.BINewImport.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewImport.Name = "BINewImport";
            this.BINewImport.Text = "BItemTemplate";
            this.BINewImport.Click += new System.EventHandler(this.BINewImport_Click);
            // 
            // BINewExport
            // 
            this.BINewExport.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewExport.Name = "BINewExport";
            this.BINewExport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BINewExportXLS,
            this.BINewExportCSV});
            this.BINewExport.Click += new System.EventHandler(this.BINewExportXLS_Click);
            // 
            // BINewExportXLS
            // 
            this.BINewExportXLS.Name = "BINewExportXLS";
            this.BINewExportXLS.Text = "Eksport do excela";
            this.BINewExportXLS.Click += new System.EventHandler(this.BINewExportXLS_Click);
            // 
            // BINewExportCSV
            // 
            this.BINewExportCSV.Name = "BINewExportCSV";
            this.BINewExportCSV.Text = "Export do pliku csv";
            this.BINewExportCSV.Click += new System.EventHandler(this.BINewExportCSV_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Visible = false;
            this.buttonItem1.Text = "buttonItem1";
            // 
            // LabelSep1
            // 
            this.LabelSep1.Name = "LabelSep1";
            this.LabelSep1.Width = 10;
            // 
            // LabelSep2
            // 
            this.LabelSep2.BeginGroup = true;
            this.LabelSep2.Name = "LabelSep2";
            this.LabelSep2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem2});
            this.LabelSep2.Width = 10;
            // 
            // labelItem2
            // 
            this.labelItem2.BeginGroup = true;
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Width = 10;
            // 
            // BINewMod
            // 
            this.BINewMod.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewMod.Name = "BINewMod";
            this.BINewMod.Text = "buttonItem2";
            this.BINewMod.Click += new System.EventHandler(this.BINewMod_Click);
            // 
            // BINewGoToArchive
            // 
            this.BINewGoToArchive.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewGoToArchive.Name = "BINewGoToArchive";
            this.BINewGoToArchive.Text = "buttonItem1";
            this.BINewGoToArchive.Click += new System.EventHandler(this.BINewGoToArchive_Click);
            // 
            // BINewDel
            // 
            this.BINewDel.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewDel.Name = "BINewDel";
            this.BINewDel.Text = "buttonItem3";
            this.BINewDel.Click += new System.EventHandler(this.BINewDel_Click);
            // 
            // LabelSep3
            // 
            this.LabelSep3.Name = "LabelSep3";
            this.LabelSep3.Width = 10;
            // 
            // LabelSep4
            // 
            this.LabelSep4.BeginGroup = true;
            this.LabelSep4.Name = "LabelSep4";
            this.LabelSep4.Width = 10;
            // 
            // BINewArchive
            // 
            this.BINewArchive.AutoCheckOnClick = true;
            this.BINewArchive.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BINewArchive.Name = "BINewArchive";
            this.BINewArchive.Text = "buttonItem1";
            this.BINewArchive.Click += new System.EventHandler(this.BINewArchive_Click);
            // 
            // BItemShowEmptyFields
            // 
            this.BItemShowEmptyFields.AutoCheckOnClick = true;
            this.BItemShowEmptyFields.Name = "BItemShowEmptyFields";
            this.BItemShowEmptyFields.Text = "Pokaż tylko nieuzupełnione";
            this.BItemShowEmptyFields.Click += new System.EventHandler(this.BItemShowEmptyFields_Click);
            // 
            // BItem_Go
            // 
            this.BItem_Go.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItem_Go.Name = "BItem_Go";
            this.BItem_Go.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.MOItem_Go,
            this.DevItem_Go,
            this.CarOldItem_Go});
            this.BItem_Go.Text = "BItemGoTo";
            this.BItem_Go.Click += new System.EventHandler(this.MOItem_Go_Click);
            // 
            // MOItem_Go
            // 
            this.MOItem_Go.Name = "MOItem_Go";
            this.MOItem_Go.Text = "---Kartoteka obiektów monitorowanych";
            this.MOItem_Go.Click += new System.EventHandler(this.MOItem_Go_Click);
            // 
            // DevItem_Go
            // 
            this.DevItem_Go.Name = "DevItem_Go";
            this.DevItem_Go.Text = "--- Kartoteka urządzeń pomiarowych";
            this.DevItem_Go.Click += new System.EventHandler(this.DevItem_Go_Click);
            // 
            // CarOldItem_Go
            // 
            this.CarOldItem_Go.Name = "CarOldItem_Go";
            this.CarOldItem_Go.Text = "---Kartoteka pojazdów - widok pojazdu";
            this.CarOldItem_Go.Click += new System.EventHandler(this.CarOldItem_Go_Click);
            // 
            // LabelFind
            // 
            this.LabelFind.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
            this.LabelFind.Name = "LabelFind";
            this.LabelFind.TextAlignment = System.Drawing.StringAlignment.Far;
            this.LabelFind.Width = 80;
            // 
            // controlContainerItem5
            // 
            this.controlContainerItem5.AllowItemResize = false;
            this.controlContainerItem5.Control = this.FindMainNew;
            this.controlContainerItem5.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem5.Name = "controlContainerItem5";
            // 
            // BISearchInChanges
            // 
            this.BISearchInChanges.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BISearchInChanges.ImagePaddingHorizontal = 16;
            this.BISearchInChanges.Name = "BISearchInChanges";
            this.BISearchInChanges.Tooltip = "Szukaj w historii zmian";
            this.BISearchInChanges.Click += new System.EventHandler(this.BISearchInChanges_Click);
            // 
            // textBoxItem1
            // 
            this.textBoxItem1.ButtonCustom.Visible = true;
            this.textBoxItem1.MaxLength = 100;
            this.textBoxItem1.Name = "textBoxItem1";
            this.textBoxItem1.TextBoxWidth = 150;
            this.textBoxItem1.Visible = false;
            this.textBoxItem1.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textBoxItem1.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.textBoxItem1.WatermarkText = "Szukaj";
            this.textBoxItem1.TextChanged += new System.EventHandler(this.textBoxItem1_TextChanged);
            // 
            // btnSelectColumns
            // 
            this.btnSelectColumns.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSelectColumns.Image = global::Torlafen.CardFiles.Properties.Resources.Column16;
            this.btnSelectColumns.ImagePaddingHorizontal = 12;
            this.btnSelectColumns.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnSelectColumns.Name = "btnSelectColumns";
            this.btnSelectColumns.Text = "Columns";
            this.btnSelectColumns.Click += new System.EventHandler(this.btnSelectColumns_Click);
            // 
            // LabelSep5
            // 
            this.LabelSep5.Name = "LabelSep5";
            this.LabelSep5.Width = 20;
            // 
            // BICarsViewTab
            // 
            this.BICarsViewTab.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BICarsViewTab.Name = "BICarsViewTab";
            this.BICarsViewTab.Text = "Item1";
            this.BICarsViewTab.Click += new System.EventHandler(this.BICarsViewTab_Click);
            // 
            // BICarsViewCar
            // 
            this.BICarsViewCar.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BICarsViewCar.Name = "BICarsViewCar";
            this.BICarsViewCar.Text = "Item2";
            this.BICarsViewCar.Click += new System.EventHandler(this.BICarsViewCar_Click);
            // 
            // BItemHelp2
            // 
            this.BItemHelp2.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemHelp2.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp2.Name = "BItemHelp2";
            this.BItemHelp2.Text = "buttonItem4";
            // 
            // TabItemNew
            // 
            this.TabItemNew.AttachedControl = this.superTabControlPanel2;
            this.TabItemNew.GlobalItem = false;
            this.TabItemNew.Name = "TabItemNew";
            this.TabItemNew.Text = "-   Nowy widok   -";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.expandableSplitter1);
            this.superTabControlPanel1.Controls.Add(this.panelEx2);
            this.superTabControlPanel1.Controls.Add(this.ToolNewBar);
            this.superTabControlPanel1.Controls.Add(this.panelEx3);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(1167, 575);
            this.superTabControlPanel1.TabIndex = 1;
            this.superTabControlPanel1.TabItem = this.TabItemOld;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(150, 116, 156);
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(150, 116, 156);
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(38, 27, 77);
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(38, 27, 77);
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(229, 218, 240);
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(248, 171, 61);
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(254, 208, 92);
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(150, 116, 156);
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(38, 27, 77);
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(150, 116, 156);
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(229, 218, 240);
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(226, 25);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 550);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 10007;
            this.expandableSplitter1.TabStop = false;
            // 
            // ToolNewBar
            // 
            this.ToolNewBar.AccessibleDescription = "DotNetBar Bar (ToolNewBar)";
            this.ToolNewBar.AccessibleName = "DotNetBar Bar";
            this.ToolNewBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolNewBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolNewBar.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this.ToolNewBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
            this.ToolNewBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemArchive,
            this.BItemTemplate,
            this.BItemSearch,
            this.BItemArchived,
            this.BItemGoTo,
            this.BIEksport,
            this.BItemKmRate,
            this.BICarsViewTab2,
            this.BICarsViewCar2,
            this.BItemHelp});
            this.ToolNewBar.Location = new System.Drawing.Point(226, 0);
            this.ToolNewBar.Name = "ToolNewBar";
            this.ToolNewBar.RoundCorners = false;
            this.ToolNewBar.Size = new System.Drawing.Size(941, 25);
            this.ToolNewBar.Stretch = true;
            this.ToolNewBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolNewBar.TabIndex = 108;
            this.ToolNewBar.TabStop = false;
            this.ToolNewBar.Text = "bar1";
            // 
            // BICarsViewTab2
            // 
            this.BICarsViewTab2.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BICarsViewTab2.Name = "BICarsViewTab2";
            this.BICarsViewTab2.Text = "Item1";
            this.BICarsViewTab2.Click += new System.EventHandler(this.BICarsViewTab_Click);
            // 
            // BICarsViewCar2
            // 
            this.BICarsViewCar2.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BICarsViewCar2.Name = "BICarsViewCar2";
            this.BICarsViewCar2.Text = "Item2";
            this.BICarsViewCar2.Click += new System.EventHandler(this.BICarsViewCar_Click);
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx3.Controls.Add(this.panelEx1);
            this.panelEx3.Controls.Add(this.panelEx4);
            this.panelEx3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx3.Location = new System.Drawing.Point(0, 0);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(226, 575);
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx3.Style.GradientAngle = 90;
            this.panelEx3.TabIndex = 112;
            this.panelEx3.Text = "panelEx3";
            // 
            // panelEx4
            // 
            this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx4.Controls.Add(this.CBTreeUnits);
            this.panelEx4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx4.Location = new System.Drawing.Point(0, 0);
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Size = new System.Drawing.Size(226, 25);
            this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx4.Style.GradientAngle = 90;
            this.panelEx4.TabIndex = 10003;
            this.panelEx4.Text = "panelEx4";
            // 
            // TabItemOld
            // 
            this.TabItemOld.AttachedControl = this.superTabControlPanel1;
            this.TabItemOld.GlobalItem = false;
            this.TabItemOld.Name = "TabItemOld";
            this.TabItemOld.Text = "-   Stary widok   -";
            // 
            // labelItem15
            // 
            this.labelItem15.Name = "labelItem15";
            this.labelItem15.Width = 10;
            // 
            // controlContainerItem6
            // 
            this.controlContainerItem6.AllowItemResize = false;
            this.controlContainerItem6.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem6.Name = "controlContainerItem6";
            // 
            // controlContainerItem4
            // 
            this.controlContainerItem4.AllowItemResize = false;
            this.controlContainerItem4.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem4.Name = "controlContainerItem4";
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // controlContainerItem3
            // 
            this.controlContainerItem3.AllowItemResize = false;
            this.controlContainerItem3.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem3.Name = "controlContainerItem3";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "comboItem1";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "comboItem2";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "comboItem3";
            // 
            // labelItem9
            // 
            this.labelItem9.Name = "labelItem9";
            this.labelItem9.Width = 10;
            // 
            // btnDay
            // 
            this.btnDay.FontItalic = true;
            this.btnDay.Name = "btnDay";
            this.btnDay.OptionGroup = "View";
            this.btnDay.Text = "Dzień";
            // 
            // labelItem3
            // 
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Width = 20;
            // 
            // btnWeek
            // 
            this.btnWeek.FontItalic = true;
            this.btnWeek.Name = "btnWeek";
            this.btnWeek.OptionGroup = "View";
            this.btnWeek.Text = "Tydzień  ";
            // 
            // labelItem12
            // 
            this.labelItem12.Name = "labelItem12";
            this.labelItem12.Width = 20;
            // 
            // btnMonth
            // 
            this.btnMonth.FontItalic = true;
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.OptionGroup = "View";
            this.btnMonth.Text = "Miesiąc  ";
            // 
            // labelItem13
            // 
            this.labelItem13.Name = "labelItem13";
            this.labelItem13.Width = 20;
            // 
            // btnYear
            // 
            this.btnYear.FontItalic = true;
            this.btnYear.Name = "btnYear";
            this.btnYear.OptionGroup = "View";
            this.btnYear.Text = "Rok  ";
            // 
            // labelItem14
            // 
            this.labelItem14.Name = "labelItem14";
            this.labelItem14.Width = 20;
            // 
            // btnTimeLine
            // 
            this.btnTimeLine.FontItalic = true;
            this.btnTimeLine.Name = "btnTimeLine";
            this.btnTimeLine.OptionGroup = "View";
            this.btnTimeLine.Text = "Linia czasu  ";
            this.btnTimeLine.Visible = false;
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Width = 40;
            // 
            // LabelItemSelCar
            // 
            this.LabelItemSelCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelItemSelCar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelItemSelCar.Name = "LabelItemSelCar";
            this.LabelItemSelCar.PaddingLeft = 5;
            this.LabelItemSelCar.PaddingRight = 5;
            this.LabelItemSelCar.SingleLineColor = System.Drawing.Color.Red;
            // 
            // buttonItem15
            // 
            this.buttonItem15.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.buttonItem15.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.buttonItem15.Name = "buttonItem15";
            this.buttonItem15.Text = "buttonItem4";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.Filter = "Pliki Excela xls(*.xls)|*.xls|Pliki tekstowe csv (*.csv)|*.csv";
            this.saveFileDialog1.Title = "Zapisz jako";
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = false;
            this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            // 
            // C_UniqName
            // 
            this.C_UniqName.HeaderText = "Unikalna nazwa";
            this.C_UniqName.Name = "C_UniqName";
            this.C_UniqName.ReadOnly = true;
            // 
            // C_Vin
            // 
            this.C_Vin.HeaderText = "Nr VIN";
            this.C_Vin.Name = "C_Vin";
            this.C_Vin.ReadOnly = true;
            // 
            // C_GlobalID
            // 
            this.C_GlobalID.HeaderText = "Numer ewidencyjny";
            this.C_GlobalID.Name = "C_GlobalID";
            this.C_GlobalID.ReadOnly = true;
            // 
            // C_IdMark
            // 
            this.C_IdMark.HeaderText = "Marka";
            this.C_IdMark.Name = "C_IdMark";
            this.C_IdMark.ReadOnly = true;
            // 
            // C_IdModel
            // 
            this.C_IdModel.HeaderText = "Model";
            this.C_IdModel.Name = "C_IdModel";
            this.C_IdModel.ReadOnly = true;
            // 
            // C_IdOwner
            // 
            this.C_IdOwner.HeaderText = "Jednostka organizacyjna";
            this.C_IdOwner.Name = "C_IdOwner";
            this.C_IdOwner.ReadOnly = true;
            // 
            // C_ProdYear
            // 
            this.C_ProdYear.HeaderText = "Rok produkcji";
            this.C_ProdYear.Name = "C_ProdYear";
            this.C_ProdYear.ReadOnly = true;
            // 
            // C_RegistrationCard
            // 
            this.C_RegistrationCard.HeaderText = "Dowód rejestracyjny";
            this.C_RegistrationCard.Name = "C_RegistrationCard";
            this.C_RegistrationCard.ReadOnly = true;
            // 
            // C_RegistrationNr
            // 
            this.C_RegistrationNr.HeaderText = "Numer rejestracyjny";
            this.C_RegistrationNr.Name = "C_RegistrationNr";
            this.C_RegistrationNr.ReadOnly = true;
            // 
            // C_RegistrationCountry
            // 
            this.C_RegistrationCountry.HeaderText = "Kraj rejestracji";
            this.C_RegistrationCountry.Name = "C_RegistrationCountry";
            this.C_RegistrationCountry.ReadOnly = true;
            // 
            // C_IdFuel
            // 
            this.C_IdFuel.HeaderText = "Rodzaj paliwa";
            this.C_IdFuel.Name = "C_IdFuel";
            this.C_IdFuel.ReadOnly = true;
            // 
            // C_FuelTank
            // 
            this.C_FuelTank.HeaderText = "Liczba zbiorników paliwa";
            this.C_FuelTank.Name = "C_FuelTank";
            this.C_FuelTank.ReadOnly = true;
            // 
            // C_FuelCalc
            // 
            this.C_FuelCalc.HeaderText = "Sposób rozliczania paliwa";
            this.C_FuelCalc.Name = "C_FuelCalc";
            this.C_FuelCalc.ReadOnly = true;
            // 
            // C_Combustion
            // 
            this.C_Combustion.HeaderText = "Norma spalania";
            this.C_Combustion.Name = "C_Combustion";
            this.C_Combustion.ReadOnly = true;
            // 
            // C_EngineNr
            // 
            this.C_EngineNr.HeaderText = "Nr silnika";
            this.C_EngineNr.Name = "C_EngineNr";
            this.C_EngineNr.ReadOnly = true;
            // 
            // C_FuelCard
            // 
            this.C_FuelCard.HeaderText = "Nr karty paliwowej";
            this.C_FuelCard.Name = "C_FuelCard";
            this.C_FuelCard.ReadOnly = true;
            // 
            // C_WarrantyCard
            // 
            this.C_WarrantyCard.HeaderText = "Nr karty gwarancyjnej";
            this.C_WarrantyCard.Name = "C_WarrantyCard";
            this.C_WarrantyCard.ReadOnly = true;
            // 
            // C_MaxSpeed
            // 
            this.C_MaxSpeed.HeaderText = "Prędkość max.";
            this.C_MaxSpeed.Name = "C_MaxSpeed";
            this.C_MaxSpeed.ReadOnly = true;
            // 
            // C_IdleEngSpeed
            // 
            this.C_IdleEngSpeed.HeaderText = "Obroty biegu jałowego";
            this.C_IdleEngSpeed.Name = "C_IdleEngSpeed";
            this.C_IdleEngSpeed.ReadOnly = true;
            // 
            // C_MaxEngSpeed
            // 
            this.C_MaxEngSpeed.HeaderText = "Maksymalne obroty ";
            this.C_MaxEngSpeed.Name = "C_MaxEngSpeed";
            this.C_MaxEngSpeed.ReadOnly = true;
            // 
            // C_EngineCapacity
            // 
            this.C_EngineCapacity.HeaderText = "Pojemność silnika";
            this.C_EngineCapacity.Name = "C_EngineCapacity";
            this.C_EngineCapacity.ReadOnly = true;
            // 
            // C_InsuranceNr
            // 
            this.C_InsuranceNr.HeaderText = "Numer polisy ubezpieczeniowej";
            this.C_InsuranceNr.Name = "C_InsuranceNr";
            this.C_InsuranceNr.ReadOnly = true;
            // 
            // C_VehicleStatus
            // 
            this.C_VehicleStatus.HeaderText = "Status pojazdu";
            this.C_VehicleStatus.Name = "C_VehicleStatus";
            this.C_VehicleStatus.ReadOnly = true;
            // 
            // C_VehicleStatusDesc
            // 
            this.C_VehicleStatusDesc.HeaderText = "Opis statusu pojazdu";
            this.C_VehicleStatusDesc.Name = "C_VehicleStatusDesc";
            this.C_VehicleStatusDesc.ReadOnly = true;
            // 
            // C_SideNo
            // 
            this.C_SideNo.HeaderText = "Numer boczny pojazdu";
            this.C_SideNo.Name = "C_SideNo";
            this.C_SideNo.ReadOnly = true;
            // 
            // C_IdCarOwner
            // 
            this.C_IdCarOwner.HeaderText = "Właściciel pojazdu";
            this.C_IdCarOwner.Name = "C_IdCarOwner";
            this.C_IdCarOwner.ReadOnly = true;
            // 
            // C_IdVehicleGroup
            // 
            this.C_IdVehicleGroup.HeaderText = "Grupa pojazdu";
            this.C_IdVehicleGroup.Name = "C_IdVehicleGroup";
            this.C_IdVehicleGroup.ReadOnly = true;
            // 
            // C_IdVehicleType
            // 
            this.C_IdVehicleType.HeaderText = "Typ pojazdu";
            this.C_IdVehicleType.Name = "C_IdVehicleType";
            this.C_IdVehicleType.ReadOnly = true;
            // 
            // C_IdVehicleSubType
            // 
            this.C_IdVehicleSubType.HeaderText = "Podtyp pojazdu";
            this.C_IdVehicleSubType.Name = "C_IdVehicleSubType";
            this.C_IdVehicleSubType.ReadOnly = true;
            // 
            // C_IdVehicleSubSubType
            // 
            this.C_IdVehicleSubSubType.HeaderText = "Rodzaj podtypu";
            this.C_IdVehicleSubSubType.Name = "C_IdVehicleSubSubType";
            this.C_IdVehicleSubSubType.ReadOnly = true;
            // 
            // C_IdCarBody
            // 
            this.C_IdCarBody.HeaderText = "Nadwozie";
            this.C_IdCarBody.Name = "C_IdCarBody";
            this.C_IdCarBody.ReadOnly = true;
            // 
            // C_FirsRegistryDate
            // 
            this.C_FirsRegistryDate.HeaderText = "Data pierwszej rejestracji";
            this.C_FirsRegistryDate.Name = "C_FirsRegistryDate";
            this.C_FirsRegistryDate.ReadOnly = true;
            // 
            // C_EnginePower
            // 
            this.C_EnginePower.HeaderText = "Moc silnika";
            this.C_EnginePower.Name = "C_EnginePower";
            this.C_EnginePower.ReadOnly = true;
            // 
            // C_DMC
            // 
            this.C_DMC.HeaderText = "Dopuszczalna masa całkowita";
            this.C_DMC.Name = "C_DMC";
            this.C_DMC.ReadOnly = true;
            // 
            // C_Capacity
            // 
            this.C_Capacity.HeaderText = "Ładowność";
            this.C_Capacity.Name = "C_Capacity";
            this.C_Capacity.ReadOnly = true;
            // 
            // C_IdDriveType
            // 
            this.C_IdDriveType.HeaderText = "Rodzaj napędu";
            this.C_IdDriveType.Name = "C_IdDriveType";
            this.C_IdDriveType.ReadOnly = true;
            // 
            // C_Fuel1Capacity
            // 
            this.C_Fuel1Capacity.HeaderText = "Pojemność baku 1";
            this.C_Fuel1Capacity.Name = "C_Fuel1Capacity";
            this.C_Fuel1Capacity.ReadOnly = true;
            // 
            // C_Fuel1Name
            // 
            this.C_Fuel1Name.HeaderText = "Nazwa baku 1";
            this.C_Fuel1Name.Name = "C_Fuel1Name";
            this.C_Fuel1Name.ReadOnly = true;
            // 
            // C_Fuel2Capacity
            // 
            this.C_Fuel2Capacity.HeaderText = "Pojemność baku 2";
            this.C_Fuel2Capacity.Name = "C_Fuel2Capacity";
            this.C_Fuel2Capacity.ReadOnly = true;
            // 
            // C_Fuel2Name
            // 
            this.C_Fuel2Name.HeaderText = "Nazwa baku 2";
            this.C_Fuel2Name.Name = "C_Fuel2Name";
            this.C_Fuel2Name.ReadOnly = true;
            // 
            // C_BuyDate
            // 
            this.C_BuyDate.HeaderText = "Data zakupu pojazdu";
            this.C_BuyDate.Name = "C_BuyDate";
            this.C_BuyDate.ReadOnly = true;
            // 
            // C_SellDate
            // 
            this.C_SellDate.HeaderText = "Data sprzedaży pojazdu";
            this.C_SellDate.Name = "C_SellDate";
            this.C_SellDate.ReadOnly = true;
            // 
            // C_CRUNumber
            // 
            this.C_CRUNumber.HeaderText = "Numer umowy CRU";
            this.C_CRUNumber.Name = "C_CRUNumber";
            this.C_CRUNumber.ReadOnly = true;
            // 
            // C_WarrantyDate
            // 
            this.C_WarrantyDate.HeaderText = "Data zakończenia gwarancji";
            this.C_WarrantyDate.Name = "C_WarrantyDate";
            this.C_WarrantyDate.ReadOnly = true;
            // 
            // C_WarrantyDistance
            // 
            this.C_WarrantyDistance.HeaderText = "Limit kilometrów na gwarancji";
            this.C_WarrantyDistance.Name = "C_WarrantyDistance";
            this.C_WarrantyDistance.ReadOnly = true;
            // 
            // C_SeatsNo
            // 
            this.C_SeatsNo.HeaderText = "Ilość miejsc";
            this.C_SeatsNo.Name = "C_SeatsNo";
            this.C_SeatsNo.ReadOnly = true;
            // 
            // C_SATNumber
            // 
            this.C_SATNumber.HeaderText = "Numer SAT";
            this.C_SATNumber.Name = "C_SATNumber";
            this.C_SATNumber.ReadOnly = true;
            // 
            // C_ControlingNumber
            // 
            this.C_ControlingNumber.HeaderText = "Numer kontrolingowy";
            this.C_ControlingNumber.Name = "C_ControlingNumber";
            this.C_ControlingNumber.ReadOnly = true;
            // 
            // C_IdMPK
            // 
            this.C_IdMPK.HeaderText = "Konto MPK";
            this.C_IdMPK.Name = "C_IdMPK";
            this.C_IdMPK.ReadOnly = true;
            // 
            // C_OwnTransport
            // 
            this.C_OwnTransport.HeaderText = "Przewóz własny";
            this.C_OwnTransport.Name = "C_OwnTransport";
            this.C_OwnTransport.ReadOnly = true;
            // 
            // C_PrivilegedCar
            // 
            this.C_PrivilegedCar.HeaderText = "Pojazd uprzywilejowany";
            this.C_PrivilegedCar.Name = "C_PrivilegedCar";
            this.C_PrivilegedCar.ReadOnly = true;
            // 
            // C_KeyCar
            // 
            this.C_KeyCar.HeaderText = "Pojazd kluczykowy";
            this.C_KeyCar.Name = "C_KeyCar";
            this.C_KeyCar.ReadOnly = true;
            // 
            // C_ViaTOLL
            // 
            this.C_ViaTOLL.HeaderText = "viaTOLL";
            this.C_ViaTOLL.Name = "C_ViaTOLL";
            this.C_ViaTOLL.ReadOnly = true;
            // 
            // C_IdVatType
            // 
            this.C_IdVatType.HeaderText = "Zmiana typu podatku";
            this.C_IdVatType.Name = "C_IdVatType";
            this.C_IdVatType.ReadOnly = true;
            // 
            // C_IdEuroNorm
            // 
            this.C_IdEuroNorm.HeaderText = "Norma EURO";
            this.C_IdEuroNorm.Name = "C_IdEuroNorm";
            this.C_IdEuroNorm.ReadOnly = true;
            // 
            // C_PrivateUse
            // 
            this.C_PrivateUse.HeaderText = "Pojazd służbowy na użytek prywatny";
            this.C_PrivateUse.Name = "C_PrivateUse";
            this.C_PrivateUse.ReadOnly = true;
            // 
            // C_IdRentFrom
            // 
            this.C_IdRentFrom.HeaderText = "Pojazd wynajmowany od";
            this.C_IdRentFrom.Name = "C_IdRentFrom";
            this.C_IdRentFrom.ReadOnly = true;
            // 
            // C_IdRentTo
            // 
            this.C_IdRentTo.HeaderText = "Pojazd wynajmowany do";
            this.C_IdRentTo.Name = "C_IdRentTo";
            this.C_IdRentTo.ReadOnly = true;
            // 
            // C_VehicleGPS
            // 
            this.C_VehicleGPS.HeaderText = "Pojazd opomiarowany GPS";
            this.C_VehicleGPS.Name = "C_VehicleGPS";
            this.C_VehicleGPS.ReadOnly = true;
            // 
            // C_GPSInstallationDate
            // 
            this.C_GPSInstallationDate.HeaderText = "Data montażu GPS";
            this.C_GPSInstallationDate.Name = "C_GPSInstallationDate";
            this.C_GPSInstallationDate.ReadOnly = true;
            // 
            // C_IdFuelLevelMeasureType
            // 
            this.C_IdFuelLevelMeasureType.HeaderText = "Sposób pomiaru poziomu paliwa";
            this.C_IdFuelLevelMeasureType.Name = "C_IdFuelLevelMeasureType";
            this.C_IdFuelLevelMeasureType.ReadOnly = true;
            // 
            // C_IdFuelUsageMeasureType
            // 
            this.C_IdFuelUsageMeasureType.HeaderText = "Sposób pomiaru zużycia paliwa";
            this.C_IdFuelUsageMeasureType.Name = "C_IdFuelUsageMeasureType";
            this.C_IdFuelUsageMeasureType.ReadOnly = true;
            // 
            // C_IdDistanceMeasureType
            // 
            this.C_IdDistanceMeasureType.HeaderText = "Sposób rozliczania dystansu";
            this.C_IdDistanceMeasureType.Name = "C_IdDistanceMeasureType";
            this.C_IdDistanceMeasureType.ReadOnly = true;
            // 
            // C_UDTNumber
            // 
            this.C_UDTNumber.HeaderText = "Numer UDT";
            this.C_UDTNumber.Name = "C_UDTNumber";
            this.C_UDTNumber.ReadOnly = true;
            // 
            // C_IdRoadCardType
            // 
            this.C_IdRoadCardType.HeaderText = "Rodzaj karty drogowej";
            this.C_IdRoadCardType.Name = "C_IdRoadCardType";
            this.C_IdRoadCardType.ReadOnly = true;
            // 
            // C_BusinessCardNumber
            // 
            this.C_BusinessCardNumber.HeaderText = "Number karty przedsiębiorstwa";
            this.C_BusinessCardNumber.Name = "C_BusinessCardNumber";
            this.C_BusinessCardNumber.ReadOnly = true;
            // 
            // C_FuelPrecision
            // 
            this.C_FuelPrecision.HeaderText = "Błąd pomiaru paliwa";
            this.C_FuelPrecision.Name = "C_FuelPrecision";
            this.C_FuelPrecision.ReadOnly = true;
            // 
            // C_HaveTacho
            // 
            this.C_HaveTacho.HeaderText = "Tachograf";
            this.C_HaveTacho.Name = "C_HaveTacho";
            this.C_HaveTacho.ReadOnly = true;
            // 
            // C_SentGeoActive
            // 
            this.C_SentGeoActive.HeaderText = "Wysyłanie do SentGeo";
            this.C_SentGeoActive.Name = "C_SentGeoActive";
            this.C_SentGeoActive.ReadOnly = true;
            this.C_SentGeoActive.Width = 50;
            // 
            // C_CarAdmin
            // 
            this.C_CarAdmin.HeaderText = "Opiekun";
            this.C_CarAdmin.Name = "C_CarAdmin";
            this.C_CarAdmin.ReadOnly = true;
            // 
            // C_Operators
            // 
            this.C_Operators.HeaderText = "Lista kierowców";
            this.C_Operators.Name = "C_Operators";
            this.C_Operators.ReadOnly = true;
            // 
            // C_CarArea
            // 
            this.C_CarArea.HeaderText = "Obszar dla pojazdu";
            this.C_CarArea.Name = "C_CarArea";
            this.C_CarArea.ReadOnly = true;
            // 
            // C_DateLeasingStart
            // 
            this.C_DateLeasingStart.HeaderText = "Data rozpoczęcia umowy leasingowej";
            this.C_DateLeasingStart.Name = "C_DateLeasingStart";
            this.C_DateLeasingStart.ReadOnly = true;
            // 
            // C_LeasingPeriod
            // 
            this.C_LeasingPeriod.HeaderText = "Czas trwania umowy leasingowej";
            this.C_LeasingPeriod.Name = "C_LeasingPeriod";
            this.C_LeasingPeriod.ReadOnly = true;
            // 
            // C_LeasingDistanceLimit
            // 
            this.C_LeasingDistanceLimit.HeaderText = "Limit kilometrów w umowie leasingowej";
            this.C_LeasingDistanceLimit.Name = "C_LeasingDistanceLimit";
            this.C_LeasingDistanceLimit.ReadOnly = true;
            // 
            // C_LeasingPaymentPer1km
            // 
            this.C_LeasingPaymentPer1km.HeaderText = "Leasing - dopłta za nadprzebieg";
            this.C_LeasingPaymentPer1km.Name = "C_LeasingPaymentPer1km";
            this.C_LeasingPaymentPer1km.ReadOnly = true;
            // 
            // C_LeasingBackPaymentPer1km
            // 
            this.C_LeasingBackPaymentPer1km.HeaderText = "Leasing - zwrot za niedobieg";
            this.C_LeasingBackPaymentPer1km.Name = "C_LeasingBackPaymentPer1km";
            this.C_LeasingBackPaymentPer1km.ReadOnly = true;
            // 
            // ColumnBusinessNumber
            // 
            this.ColumnBusinessNumber.HeaderText = "Nr biznesowy";
            this.ColumnBusinessNumber.Name = "ColumnBusinessNumber";
            this.ColumnBusinessNumber.ReadOnly = true;
            // 
            // ColumnDevicePin
            // 
            this.ColumnDevicePin.HeaderText = "PIN urządzenia";
            this.ColumnDevicePin.Name = "ColumnDevicePin";
            this.ColumnDevicePin.ReadOnly = true;
            // 
            // ColumnRegisterSentGeo
            // 
            this.ColumnRegisterSentGeo.HeaderText = "Rejestracja SentGeo";
            this.ColumnRegisterSentGeo.Name = "ColumnRegisterSentGeo";
            this.ColumnRegisterSentGeo.ReadOnly = true;
            // 
            // ColumnRegisterEtoll
            // 
            this.ColumnRegisterEtoll.HeaderText = "Rejestracja eToll";
            this.ColumnRegisterEtoll.Name = "ColumnRegisterEtoll";
            this.ColumnRegisterEtoll.ReadOnly = true;
            // 
            // ColumnSendToEtoll
            // 
            this.ColumnSendToEtoll.HeaderText = "Wysyłanie do eToll";
            this.ColumnSendToEtoll.Name = "ColumnSendToEtoll";
            this.ColumnSendToEtoll.ReadOnly = true;
            // 
            // C_EnvironmentalProtection
            // 
            this.C_EnvironmentalProtection.HeaderText = "Ochrona środowiska";
            this.C_EnvironmentalProtection.Name = "EnvironmentalProtection";
            this.C_EnvironmentalProtection.ReadOnly = true;
            // 
            // C_FkAccount
            // 
            this.C_FkAccount.HeaderText = "Konto FK";
            this.C_FkAccount.Name = "FkAccount";
            this.C_FkAccount.ReadOnly = true;
            // 
            // C_VatStart
            // 
            this.C_VatStart.HeaderText = "Początek rozliczenia VAT";
            this.C_VatStart.Name = "VatStart";
            this.C_VatStart.ReadOnly = true;
            // 
            // C_VatOdometerStart
            // 
            this.C_VatOdometerStart.HeaderText = "Licznik - początek rozliczenia VAT";
            this.C_VatOdometerStart.Name = "VatOdometerStart";
            this.C_VatOdometerStart.ReadOnly = true;
            // 
            // C_VatStop
            // 
            this.C_VatStop.HeaderText = "Koniec rozliczenia VAT";
            this.C_VatStop.Name = "VatStop";
            this.C_VatStop.ReadOnly = true;
            // 
            // C_VatOdometerStop
            // 
            this.C_VatOdometerStop.HeaderText = "Licznik - koniec rozliczenia VAT";
            this.C_VatOdometerStop.Name = "VatOdometerStop";
            this.C_VatOdometerStop.ReadOnly = true;
            // 
            // C_OwnTransportNumber
            // 
            this.C_OwnTransportNumber.HeaderText = "Przewóz własny numer";
            this.C_OwnTransportNumber.Name = "OwnTransportNumber";
            this.C_OwnTransportNumber.ReadOnly = true;
            // 
            // C_AdditionalDevices
            // 
            this.C_AdditionalDevices.HeaderText = "Urządzenia dodatkowe";
            this.C_AdditionalDevices.Name = "AdditionalDevices";
            this.C_AdditionalDevices.ReadOnly = true;
            // 
            // C_Equipment
            // 
            this.C_Equipment.HeaderText = "Wyposażenie";
            this.C_Equipment.Name = "Equipment";
            this.C_Equipment.ReadOnly = true;
            // 
            // C_Info
            // 
            this.C_Info.HeaderText = "Informacje, uwagi";
            this.C_Info.Name = "Info";
            this.C_Info.ReadOnly = true;
            // 
            // ColumnDeviceSerialNr
            // 
            this.ColumnDeviceSerialNr.HeaderText = "Numer seryjny urządzenia";
            this.ColumnDeviceSerialNr.Name = "ColumnDeviceSerialNr";
            this.ColumnDeviceSerialNr.ReadOnly = true;
            // 
            // FCardCars
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1167, 575);
            this.Controls.Add(this.TabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FCardCars";
            this.Text = "FCardCars";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FCardCars_FormClosing);
            this.Shown += new System.EventHandler(this.FCardCars_Shown);
            this.Resize += new System.EventHandler(this.FCardCars_Resize);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.ContextMenuStripGoTo.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl1)).EndInit();
            this.TabControl1.ResumeLayout(false);
            this.superTabControlPanel2.ResumeLayout(false);
            this.panelEx6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.NewContextMenuStrip1.ResumeLayout(false);
            this.panelEx5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.bar1.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolNewBar)).EndInit();
            this.panelEx3.ResumeLayout(false);
            this.panelEx4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
