namespace Torlafen.Devices
{
	partial class FWizSensorGosafePersonal
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.WizardSensor = new DevComponents.DotNetBar.Wizard();
			this.WizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNextInfo = new System.Windows.Forms.Label();
			this.WizPageSenPlace = new DevComponents.DotNetBar.WizardPage();
			this.RBComSens = new System.Windows.Forms.RadioButton();
			this.RBExtSens = new System.Windows.Forms.RadioButton();
			this.RBIntSens = new System.Windows.Forms.RadioButton();
			this.WizPageSenType = new DevComponents.DotNetBar.WizardPage();
			this.TextBoxSenNazwa = new System.Windows.Forms.TextBox();
			this.CBoxSensorType = new Torlafen.CommonComp.ComboSensorsTypes(this.components);
			this.LabelSenName = new System.Windows.Forms.Label();
			this.LabelSensorType = new System.Windows.Forms.Label();
			this.WizPageEntriesBinary = new DevComponents.DotNetBar.WizardPage();
			this.CheckNegOut = new System.Windows.Forms.CheckBox();
			this.CheckNegIn = new System.Windows.Forms.CheckBox();
			this.LabelEntriesBinary = new System.Windows.Forms.Label();
			this.EntriesBinary = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
			this.WizPageEntriesAnalog = new DevComponents.DotNetBar.WizardPage();
			this.CheckNegAnalogOut = new System.Windows.Forms.CheckBox();
			this.LabelEntriesAnalog = new System.Windows.Forms.Label();
			this.EntriesAnalog = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
			this.WizPageCompSensors = new DevComponents.DotNetBar.WizardPage();
			this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
			this.SensorsList = new Torlafen.Devices.DevSensorsList();
			this.node1 = new DevComponents.AdvTree.Node();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
			this.WizardSensor.SuspendLayout();
			this.WizardPageWelcome.SuspendLayout();
			this.WizPageSenPlace.SuspendLayout();
			this.WizPageSenType.SuspendLayout();
			this.WizPageEntriesBinary.SuspendLayout();
			this.WizPageEntriesAnalog.SuspendLayout();
			this.WizPageCompSensors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardSensor
			// 
			this.WizardSensor.Cursor = System.Windows.Forms.Cursors.Default;
			this.WizardSensor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardSensor.FinishButtonAlwaysVisible = true;
			this.WizardSensor.FinishButtonTabIndex = 3;
			this.WizardSensor.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.WizardSensor.FooterStyle.BackColorGradientAngle = 90;
			this.WizardSensor.FooterStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.LogoTTsm32_10;
			this.WizardSensor.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardSensor.FooterStyle.BorderBottomWidth = 1;
			this.WizardSensor.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardSensor.FooterStyle.BorderLeftWidth = 1;
			this.WizardSensor.FooterStyle.BorderRightWidth = 1;
			this.WizardSensor.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardSensor.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.WizardSensor.FooterStyle.BorderTopWidth = 1;
			this.WizardSensor.FooterStyle.Class = "";
			this.WizardSensor.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardSensor.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardSensor.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardSensor.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.None;
			this.WizardSensor.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WizardSensor.HeaderImage = global::Torlafen.Devices.Properties.Resources.kreator_czujniki1;
			this.WizardSensor.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.WizardSensor.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardSensor.HeaderStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.WizDes01;
			this.WizardSensor.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
			this.WizardSensor.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardSensor.HeaderStyle.BorderBottomWidth = 1;
			this.WizardSensor.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardSensor.HeaderStyle.BorderLeftWidth = 1;
			this.WizardSensor.HeaderStyle.BorderRightWidth = 1;
			this.WizardSensor.HeaderStyle.BorderTopWidth = 1;
			this.WizardSensor.HeaderStyle.Class = "";
			this.WizardSensor.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardSensor.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardSensor.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardSensor.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.WizardSensor.Location = new System.Drawing.Point(0, 0);
			this.WizardSensor.Name = "WizardSensor";
			this.WizardSensor.Size = new System.Drawing.Size(556, 349);
			this.WizardSensor.TabIndex = 0;
			this.WizardSensor.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
			this.WizardPageWelcome,
			this.WizPageSenPlace,
			this.WizPageSenType,
			this.WizPageEntriesBinary,
			this.WizPageEntriesAnalog,
			this.WizPageCompSensors});
			this.WizardSensor.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_CancelButtonClick);
			this.WizardSensor.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_NextButtonClick);
			this.WizardSensor.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardSensor_WizardPageChanging);
			this.WizardSensor.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_FinishButtonClick);
			this.WizardSensor.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_HelpButtonClick);
			// 
			// WizardPageWelcome
			// 
			this.WizardPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
			this.WizardPageWelcome.Controls.Add(this.LabelDesc);
			this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
			this.WizardPageWelcome.InteriorPage = false;
			this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
			this.WizardPageWelcome.Name = "WizardPageWelcome";
			this.WizardPageWelcome.Size = new System.Drawing.Size(556, 303);
			this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Style.BackgroundImage = global::Torlafen.Devices.Properties.Resources.kreator_czujniki;
			this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardPageWelcome.Style.Class = "";
			this.WizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.StyleMouseDown.Class = "";
			this.WizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.StyleMouseOver.Class = "";
			this.WizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.TabIndex = 7;
			// 
			// LabelWelcome
			// 
			this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(332, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			// 
			// LabelDesc
			// 
			this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(210, 100);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(331, 171);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
			// 
			// LabelNextInfo
			// 
			this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(210, 280);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			// 
			// WizPageSenPlace
			// 
			this.WizPageSenPlace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageSenPlace.AntiAlias = false;
			this.WizPageSenPlace.Controls.Add(this.RBComSens);
			this.WizPageSenPlace.Controls.Add(this.RBExtSens);
			this.WizPageSenPlace.Controls.Add(this.RBIntSens);
			this.WizPageSenPlace.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizPageSenPlace.Location = new System.Drawing.Point(7, 72);
			this.WizPageSenPlace.Name = "WizPageSenPlace";
			this.WizPageSenPlace.PageDescription = "< Wizard step description >";
			this.WizPageSenPlace.PageTitle = "< Wizard step title >";
			this.WizPageSenPlace.Size = new System.Drawing.Size(542, 219);
			this.WizPageSenPlace.Style.Class = "";
			this.WizPageSenPlace.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenPlace.StyleMouseDown.Class = "";
			this.WizPageSenPlace.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenPlace.StyleMouseOver.Class = "";
			this.WizPageSenPlace.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenPlace.TabIndex = 8;
			// 
			// RBComSens
			// 
			this.RBComSens.AutoSize = true;
			this.RBComSens.Location = new System.Drawing.Point(102, 79);
			this.RBComSens.Name = "RBComSens";
			this.RBComSens.Size = new System.Drawing.Size(108, 17);
			this.RBComSens.TabIndex = 7;
			this.RBComSens.Text = "---Czujnik złozony";
			this.RBComSens.UseVisualStyleBackColor = true;
			// 
			// RBExtSens
			// 
			this.RBExtSens.AutoSize = true;
			this.RBExtSens.Location = new System.Drawing.Point(102, 56);
			this.RBExtSens.Name = "RBExtSens";
			this.RBExtSens.Size = new System.Drawing.Size(124, 17);
			this.RBExtSens.TabIndex = 5;
			this.RBExtSens.Text = "---Czujnik zewnętrzny";
			this.RBExtSens.UseVisualStyleBackColor = true;
			// 
			// RBIntSens
			// 
			this.RBIntSens.AutoSize = true;
			this.RBIntSens.Checked = true;
			this.RBIntSens.Location = new System.Drawing.Point(102, 33);
			this.RBIntSens.Name = "RBIntSens";
			this.RBIntSens.Size = new System.Drawing.Size(127, 17);
			this.RBIntSens.TabIndex = 5;
			this.RBIntSens.TabStop = true;
			this.RBIntSens.Text = "---Czujnik wewnętrzny";
			this.RBIntSens.UseVisualStyleBackColor = true;
			// 
			// WizPageSenType
			// 
			this.WizPageSenType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageSenType.AntiAlias = false;
			this.WizPageSenType.Controls.Add(this.TextBoxSenNazwa);
			this.WizPageSenType.Controls.Add(this.CBoxSensorType);
			this.WizPageSenType.Controls.Add(this.LabelSenName);
			this.WizPageSenType.Controls.Add(this.LabelSensorType);
			this.WizPageSenType.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizPageSenType.Location = new System.Drawing.Point(7, 72);
			this.WizPageSenType.Name = "WizPageSenType";
			this.WizPageSenType.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizPageSenType.PageDescription = "< Wizard step description >";
			this.WizPageSenType.PageTitle = "< Wizard step title >";
			this.WizPageSenType.Size = new System.Drawing.Size(542, 219);
			this.WizPageSenType.Style.Class = "";
			this.WizPageSenType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenType.StyleMouseDown.Class = "";
			this.WizPageSenType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenType.StyleMouseOver.Class = "";
			this.WizPageSenType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageSenType.TabIndex = 9;
			// 
			// TextBoxSenNazwa
			// 
			this.TextBoxSenNazwa.Location = new System.Drawing.Point(105, 122);
			this.TextBoxSenNazwa.MaxLength = 50;
			this.TextBoxSenNazwa.Name = "TextBoxSenNazwa";
			this.TextBoxSenNazwa.Size = new System.Drawing.Size(183, 20);
			this.TextBoxSenNazwa.TabIndex = 5;
			// 
			// CBoxSensorType
			// 
			this.CBoxSensorType.DisplayMember = "Text";
			this.CBoxSensorType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxSensorType.FormattingEnabled = true;
			this.CBoxSensorType.ItemHeight = 18;
			this.CBoxSensorType.Location = new System.Drawing.Point(105, 52);
			this.CBoxSensorType.MaxDropDownItems = 14;
			this.CBoxSensorType.Name = "CBoxSensorType";
			this.CBoxSensorType.Size = new System.Drawing.Size(183, 24);
			this.CBoxSensorType.TabIndex = 4;
			this.CBoxSensorType.SelectedIndexChanged += new System.EventHandler(this.CBoxSensorType_SelectedIndexChanged);
			// 
			// LabelSenName
			// 
			this.LabelSenName.AutoSize = true;
			this.LabelSenName.Location = new System.Drawing.Point(102, 105);
			this.LabelSenName.Name = "LabelSenName";
			this.LabelSenName.Size = new System.Drawing.Size(158, 13);
			this.LabelSenName.TabIndex = 3;
			this.LabelSenName.Text = "LabelSenName Nazwa czujnika";
			// 
			// LabelSensorType
			// 
			this.LabelSensorType.AutoSize = true;
			this.LabelSensorType.Location = new System.Drawing.Point(102, 33);
			this.LabelSensorType.Name = "LabelSensorType";
			this.LabelSensorType.Size = new System.Drawing.Size(131, 13);
			this.LabelSensorType.TabIndex = 3;
			this.LabelSensorType.Text = "Wybierz typ czujnika aaaa";
			// 
			// WizPageEntriesBinary
			// 
			this.WizPageEntriesBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageEntriesBinary.AntiAlias = false;
			this.WizPageEntriesBinary.Controls.Add(this.CheckNegOut);
			this.WizPageEntriesBinary.Controls.Add(this.CheckNegIn);
			this.WizPageEntriesBinary.Controls.Add(this.LabelEntriesBinary);
			this.WizPageEntriesBinary.Controls.Add(this.EntriesBinary);
			this.WizPageEntriesBinary.Location = new System.Drawing.Point(7, 72);
			this.WizPageEntriesBinary.Name = "WizPageEntriesBinary";
			this.WizPageEntriesBinary.PageDescription = "< Wizard step description >";
			this.WizPageEntriesBinary.PageTitle = "< Wizard step title >";
			this.WizPageEntriesBinary.Size = new System.Drawing.Size(542, 219);
			this.WizPageEntriesBinary.Style.Class = "";
			this.WizPageEntriesBinary.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesBinary.StyleMouseDown.Class = "";
			this.WizPageEntriesBinary.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesBinary.StyleMouseOver.Class = "";
			this.WizPageEntriesBinary.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesBinary.TabIndex = 10;
			// 
			// CheckNegOut
			// 
			this.CheckNegOut.AutoSize = true;
			this.CheckNegOut.Location = new System.Drawing.Point(111, 148);
			this.CheckNegOut.Name = "CheckNegOut";
			this.CheckNegOut.Size = new System.Drawing.Size(94, 17);
			this.CheckNegOut.TabIndex = 5;
			this.CheckNegOut.Text = "CheckNegOut";
			this.CheckNegOut.UseVisualStyleBackColor = true;
			this.CheckNegOut.Visible = false;
			// 
			// CheckNegIn
			// 
			this.CheckNegIn.AutoSize = true;
			this.CheckNegIn.Location = new System.Drawing.Point(111, 125);
			this.CheckNegIn.Name = "CheckNegIn";
			this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
			this.CheckNegIn.TabIndex = 5;
			this.CheckNegIn.Text = "CheckNegIn";
			this.CheckNegIn.UseVisualStyleBackColor = true;
			// 
			// LabelEntriesBinary
			// 
			this.LabelEntriesBinary.AutoSize = true;
			this.LabelEntriesBinary.Location = new System.Drawing.Point(102, 33);
			this.LabelEntriesBinary.Name = "LabelEntriesBinary";
			this.LabelEntriesBinary.Size = new System.Drawing.Size(174, 13);
			this.LabelEntriesBinary.TabIndex = 4;
			this.LabelEntriesBinary.Text = "---Wybierz numer wejścia binarnego";
			// 
			// EntriesBinary
			// 
			this.EntriesBinary.Count = 7;
			this.EntriesBinary.Location = new System.Drawing.Point(83, 49);
			this.EntriesBinary.Name = "EntriesBinary";
			this.EntriesBinary.Size = new System.Drawing.Size(355, 41);
			this.EntriesBinary.TabIndex = 0;
			// 
			// WizPageEntriesAnalog
			// 
			this.WizPageEntriesAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageEntriesAnalog.AntiAlias = false;
			this.WizPageEntriesAnalog.Controls.Add(this.CheckNegAnalogOut);
			this.WizPageEntriesAnalog.Controls.Add(this.LabelEntriesAnalog);
			this.WizPageEntriesAnalog.Controls.Add(this.EntriesAnalog);
			this.WizPageEntriesAnalog.Location = new System.Drawing.Point(7, 72);
			this.WizPageEntriesAnalog.Name = "WizPageEntriesAnalog";
			this.WizPageEntriesAnalog.PageDescription = "< Wizard step description >";
			this.WizPageEntriesAnalog.PageTitle = "< Wizard step title >";
			this.WizPageEntriesAnalog.Size = new System.Drawing.Size(542, 219);
			this.WizPageEntriesAnalog.Style.Class = "";
			this.WizPageEntriesAnalog.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesAnalog.StyleMouseDown.Class = "";
			this.WizPageEntriesAnalog.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesAnalog.StyleMouseOver.Class = "";
			this.WizPageEntriesAnalog.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageEntriesAnalog.TabIndex = 11;
			// 
			// CheckNegAnalogOut
			// 
			this.CheckNegAnalogOut.AutoSize = true;
			this.CheckNegAnalogOut.Location = new System.Drawing.Point(105, 127);
			this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
			this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
			this.CheckNegAnalogOut.TabIndex = 9;
			this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
			this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
			// 
			// LabelEntriesAnalog
			// 
			this.LabelEntriesAnalog.AutoSize = true;
			this.LabelEntriesAnalog.Location = new System.Drawing.Point(102, 36);
			this.LabelEntriesAnalog.Name = "LabelEntriesAnalog";
			this.LabelEntriesAnalog.Size = new System.Drawing.Size(191, 13);
			this.LabelEntriesAnalog.TabIndex = 7;
			this.LabelEntriesAnalog.Text = "---Wybierz numer wejścia analogowego";
			// 
			// EntriesAnalog
			// 
			this.EntriesAnalog.Count = 5;
			this.EntriesAnalog.Location = new System.Drawing.Point(83, 52);
			this.EntriesAnalog.Name = "EntriesAnalog";
			this.EntriesAnalog.Size = new System.Drawing.Size(321, 41);
			this.EntriesAnalog.TabIndex = 6;
			// 
			// WizPageCompSensors
			// 
			this.WizPageCompSensors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageCompSensors.AntiAlias = false;
			this.WizPageCompSensors.Controls.Add(this.comboBinaryAction1);
			this.WizPageCompSensors.Controls.Add(this.BtnAddSensor);
			this.WizPageCompSensors.Controls.Add(this.SensorsList);
			this.WizPageCompSensors.Location = new System.Drawing.Point(7, 72);
			this.WizPageCompSensors.Name = "WizPageCompSensors";
			this.WizPageCompSensors.PageDescription = "< Wizard step description >";
			this.WizPageCompSensors.PageTitle = "< Wizard step title >";
			this.WizPageCompSensors.Size = new System.Drawing.Size(542, 219);
			this.WizPageCompSensors.Style.Class = "";
			this.WizPageCompSensors.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.StyleMouseDown.Class = "";
			this.WizPageCompSensors.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.StyleMouseOver.Class = "";
			this.WizPageCompSensors.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.TabIndex = 12;
			// 
			// BtnAddSensor
			// 
			this.BtnAddSensor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAddSensor.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnAddSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BtnAddSensor.Location = new System.Drawing.Point(419, 149);
			this.BtnAddSensor.Name = "BtnAddSensor";
			this.BtnAddSensor.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
			this.BtnAddSensor.Size = new System.Drawing.Size(20, 20);
			this.BtnAddSensor.TabIndex = 57;
			this.BtnAddSensor.Text = "...";
			this.BtnAddSensor.Click += new System.EventHandler(this.BtnAddSensor_Click);
			// 
			// SensorsList
			// 
			this.SensorsList.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.SensorsList.AllowDrop = true;
			this.SensorsList.BackColor = System.Drawing.SystemColors.Window;
			this.SensorsList.BackgroundStyle.Class = "TreeBorderKey";
			this.SensorsList.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.SensorsList.DragDropEnabled = false;
			this.SensorsList.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.SensorsList.Location = new System.Drawing.Point(104, 12);
			this.SensorsList.Name = "SensorsList";
			this.SensorsList.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
			this.node1});
			this.SensorsList.NodesConnector = this.nodeConnector1;
			this.SensorsList.NodeStyle = this.elementStyle1;
			this.SensorsList.PathSeparator = ";";
			this.SensorsList.Size = new System.Drawing.Size(309, 157);
			this.SensorsList.Styles.Add(this.elementStyle1);
			this.SensorsList.TabIndex = 56;
			this.SensorsList.Text = "devSensorsList1";
			// 
			// node1
			// 
			this.node1.Expanded = true;
			this.node1.Name = "node1";
			this.node1.Text = "node1";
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
			// comboBinaryAction1
			// 
			this.comboBinaryAction1.DisplayMember = "Text";
			this.comboBinaryAction1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBinaryAction1.DropDownHeight = 150;
			this.comboBinaryAction1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBinaryAction1.FormattingEnabled = true;
			this.comboBinaryAction1.IntegralHeight = false;
			this.comboBinaryAction1.ItemHeight = 14;
			this.comboBinaryAction1.Location = new System.Drawing.Point(105, 189);
			this.comboBinaryAction1.MaxDropDownItems = 25;
			this.comboBinaryAction1.Name = "comboBinaryAction1";
			this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
			this.comboBinaryAction1.Sorted = true;
			this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.comboBinaryAction1.TabIndex = 58;
			// 
			// FWizSensorGosafePersonal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 349);
			this.Controls.Add(this.WizardSensor);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizSensorGosafePersonal";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FWizDevice";
			this.WizardSensor.ResumeLayout(false);
			this.WizardPageWelcome.ResumeLayout(false);
			this.WizPageSenPlace.ResumeLayout(false);
			this.WizPageSenPlace.PerformLayout();
			this.WizPageSenType.ResumeLayout(false);
			this.WizPageSenType.PerformLayout();
			this.WizPageEntriesBinary.ResumeLayout(false);
			this.WizPageEntriesBinary.PerformLayout();
			this.WizPageEntriesAnalog.ResumeLayout(false);
			this.WizPageEntriesAnalog.PerformLayout();
			this.WizPageCompSensors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SensorsList)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.Wizard WizardSensor;
		private DevComponents.DotNetBar.WizardPage WizardPageWelcome;
		private System.Windows.Forms.Label LabelWelcome;
		private System.Windows.Forms.Label LabelDesc;
		private System.Windows.Forms.Label LabelNextInfo;
		private DevComponents.DotNetBar.WizardPage WizPageSenPlace;
		private DevComponents.DotNetBar.WizardPage WizPageSenType;
		private Torlafen.CommonComp.ComboSensorsTypes CBoxSensorType;
		private System.Windows.Forms.Label LabelSensorType;
		private System.Windows.Forms.RadioButton RBExtSens;
		private System.Windows.Forms.RadioButton RBIntSens;
		private DevComponents.DotNetBar.WizardPage WizPageEntriesBinary;
		private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesBinary;
		private System.Windows.Forms.Label LabelEntriesBinary;
		private System.Windows.Forms.Label LabelSenName;
		private System.Windows.Forms.TextBox TextBoxSenNazwa;
		private DevComponents.DotNetBar.WizardPage WizPageEntriesAnalog;
		private System.Windows.Forms.CheckBox CheckNegOut;
		private System.Windows.Forms.CheckBox CheckNegIn;
		private System.Windows.Forms.Label LabelEntriesAnalog;
		private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesAnalog;
		private DevComponents.DotNetBar.WizardPage WizPageCompSensors;
		private DevComponents.DotNetBar.ButtonX BtnAddSensor;
		private DevSensorsList SensorsList;
		private DevComponents.AdvTree.Node node1;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private System.Windows.Forms.RadioButton RBComSens;
		private System.Windows.Forms.CheckBox CheckNegAnalogOut;
		private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;
	}
}
