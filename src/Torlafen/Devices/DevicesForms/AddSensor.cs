/*
 * Runs a multi-page wizard that creates one sensor for a given device and saves it. The
 * constructor stores the device, its inputs and the sensor types that have predefined connections.
 * InitContent then ties each page content to its page through Tag and initializes it, and the
 * handlers read those Tags back. The type page's selection drives both the Next and Finish button
 * states and the routing in WizardPageChanging, which sends Next to the continuous pressure,
 * compound or device input page. On Finish the shown page is checked, CollectDataAndSave builds
 * and saves a BaseSensorSave, and only a positive save result closes the form with OK.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using Torlafen.LangTools;
using Torlafen.Plugins;
using System.Collections.Generic;
using FentaTo;

namespace Torlafen.Devices.DevicesForms
{
	/// <summary>
	/// The wizard for the simple sensor adding
	/// </summary>
	internal class AddSensor : Form, IWizSensor, IFormInitialize, ILocalizable
	{
		/// <summary>
		/// Both collections are stored by reference. The keys of predefinedInputs decide which
		/// types can finish straight from the type page.
		/// </summary>
		public AddSensor(BaseDevices device,
			IEnumerable<SensorInputInfo> deviceInputs,
			IDictionary<SensorTypes, SensorConnectionInfo> predefinedInputs)
		{
			// Fields are set before InitializeComponent and Localize, because Localize reads
			// Device.SerialNR.
			Device = device;
			DeviceInputs = deviceInputs;
			PredefinedInputs = predefinedInputs;
			InitializeComponent();
			Localize();
		}
		#region fields
		private readonly BaseDevices Device;
		/// <summary>
		/// Passed on to the device input page in InitContent. It is not read anywhere else.
		/// </summary>
		private readonly IEnumerable<SensorInputInfo> DeviceInputs;
		/// <summary>
		/// Maps a sensor type to a ready connection. When a type is found here, this connection is
		/// the one saved, unless continuous pressure overrides it.
		/// </summary>
		private readonly IDictionary<SensorTypes, SensorConnectionInfo> PredefinedInputs;
		#endregion

		#region IFormInitialize Members
		/// <summary>
		/// Must run before the dialog is used, because the Finish and page-changing handlers rely
		/// on the Tags set here. It returns true on every path.
		/// </summary>
		public bool InitContent()
		{
			// predefined connections
			SensorTypePageContent.SensorTypeChanged += SensorTypeChanged;
			SensorTypePageContent.Initialize();
			// Each Tag links a page to its content, which the page-changing and finish handlers
			// read back.
			SesnsorTypePage.Tag = SensorTypePageContent;
			// Compound
			CompoundSensorPageContent.Device = Device;
			CompoundSensorPageContent.Initialize();
			CompoundSensorPage.Tag = CompoundSensorPageContent;
			// Conti
			ContiPressurePageContent.Device = Device;
			ContiPressurePageContent.Initialize();
			ContiPressurePage.Tag = ContiPressurePageContent;
			// Device input page
			DeviceInputPageContent.Device = Device;
			// Device and Inputs are both assigned before Initialize, so the page content has them
			// when it initializes.
			DeviceInputPageContent.Inputs = DeviceInputs;
			DeviceInputPageContent.Initialize();
			DeviceInputPage.Tag = DeviceInputPageContent;
			return true;
		}
		private void SensorTypeChanged(object sender, EventArgs e)
		{ // can we wait for next step or can we finish here
			// The type page's buttons are set, also for the type chosen by Initialize while the
			// welcome page shows. A type without a predefined connection forces Next on and Finish
			// off, so its input is chosen on a later page; a predefined type forces Finish on.
			if (!PredefinedInputs.ContainsKey(SensorTypePageContent.SensorType))
			{
				SesnsorTypePage.NextButtonEnabled = eWizardButtonState.True;
				SesnsorTypePage.FinishButtonEnabled = eWizardButtonState.False;
			}
			else
			{
				// Auto leaves the Next state to the wizard's own rule, while Finish stays usable
				// for the predefined type.
				SesnsorTypePage.NextButtonEnabled = eWizardButtonState.Auto;
				SesnsorTypePage.FinishButtonEnabled = eWizardButtonState.True;
			}
		}
		#endregion

		#region ILocalizable Members
		public void Localize()
		{
			// Without a localizer the designer texts stay in place.
			if (LC.Localizer == null)
                return;
            // The window title and the welcome description both take Device.SerialNR as their
            // format argument.
            Text = string.Format(LC.Localizer["Devices.FWizSensor"], Device.SerialNR);
            this.Wizard.BackButtonText = LC.Localizer["Common.BackButtonText"];
            this.Wizard.NextButtonText = LC.Localizer["Common.NextButtonText"];
            // The Finish button is labelled with the save text, because finishing saves the
            // sensor.
            this.Wizard.FinishButtonText = LC.Localizer["Common.Button_Save"];
            this.Wizard.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
            this.Wizard.HelpButtonText = LC.Localizer["Common.Button_Help"];
			LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
            LabelDesc.Text = string.Format(LC.Localizer["Devices.SensorWizDesc"], Device.SerialNR);
            LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
            SesnsorTypePage.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
            SesnsorTypePage.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
            DeviceInputPage.PageDescription = LC.Localizer["Devices.WizSenDevInDescNew"];
            DeviceInputPage.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
			CompoundSensorPage.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
			CompoundSensorPage.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
			ContiPressurePage.PageDescription = LC.Localizer["Devices.WizPContiPressureDesc"];
			ContiPressurePage.PageTitle = LC.Localizer["Devices.WizPContiPressureTile"];
		}
		#endregion

		#region IWizSensor Members
		DialogResult IWizSensor.ShowDialog()
		{
			// The explicit implementations forward to Form.ShowDialog, so callers holding only
			// IWizSensor get a modal dialog.
			return ShowDialog();
		}
		DialogResult IWizSensor.ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner);
		}
		#endregion

		#region Event handler methods
		private void Wizard_CancelButtonClick(object sender, CancelEventArgs e)
		{
			// e.Cancel is left untouched on both answers, so only a Yes answer closes the form.
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"],
				LC.Localizer["CardFiles.msgTitleCancelWizard"],
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Closes only on Yes; DialogResult stays unset, so callers do not see OK.
				Close();
			}
		}
		private void Wizard_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only the shown page is validated here. Pages left earlier with Next were already
			// checked in WizardPageChanging.
			WizardPage page = Wizard.SelectedPage;
			if (page == null) return;
			if (!((IWizardPageContent)page.Tag).Check())
				return;
			// If the save returns zero or less, the wizard stays open with all entered data.
			if (CollectDataAndSave())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		private void Wizard_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// The help topic key is fixed for every page of this wizard.
			AGS.ShowHelp(this, "FWizSensor");
		}

		/// <summary>
		/// The wizard page changing
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
		{ // check current page not next(it could have not been created)
			// Only forward moves validate; Back leaves the current page without checks.
			if (e.PageChangeSource == eWizardPageChangeSource.NextButton)
			{
				// InfoPage never gets a Tag, so this is null there and PageContentReady lets it
				// pass.
				IWizardPageContent pageObj = (IWizardPageContent)e.OldPage.Tag;
				// A failed Check cancels the move, so the user stays on the page that reported the
				// error.
				if (!PageContentReady(pageObj)) // PageContent will present error standard
				{
					e.Cancel = true;
					return;
				}
				// Only the type page reroutes. For every other page, e.NewPage is left as the
				// wizard chose it.
				if (pageObj is SensorTypePageContent) // select the device input page
				{
					var tp = pageObj as SensorTypePageContent;
					var st = tp.SensorType;
					// Checked before the compound list, so a continuous pressure choice never
					// reaches the compound page.
					if (tp.IsContiPressune)
					{
						// Example: a continuous pressure choice lands here with Next forced on and
						// Finish set to Auto, even when the type is predefined.
						e.NewPage = ContiPressurePage;
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
					}
					else if (CompoundSensors.Items.Contains(st))
					{ // do we need to build the page
						// The compound page needs the type before it is shown.
						CompoundSensorPageContent.SensorType = st;
						// The compound page's button states are left as they are on this route.
						e.NewPage = CompoundSensorPage;
					}
					else
					{ // otherwise go to device connection page						 
						// Types that are neither continuous pressure nor compound come here on
						// Next, predefined types included.
						e.NewPage = DeviceInputPage;
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
					}
				}				
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// A page without content counts as ready.
		/// </summary>
		private bool PageContentReady(IWizardPageContent content)
		{
			// The || short-circuits, so Check is never called on a null content.
			return (content == null) || (content.Check());
		}
		/// <summary>
		/// Collects the data and save.
		/// </summary>
		/// <returns></returns>
		private bool CollectDataAndSave()
		{
			// The three flags are read from the type page at save time, so they reflect its
			// current selection, not the path taken through the pages.
			var isCompound = CompoundSensors.Items.Contains(SensorTypePageContent.SensorType);
			var isPredefined = PredefinedInputs.ContainsKey(SensorTypePageContent.SensorType);
			var isConti = SensorTypePageContent.IsContiPressune;
			SensorConnectionInfo ci;
			// A predefined connection wins over the compound branch when a type is in both sets.
			if (isPredefined) // create connection info from the predefined values
			{
				// Example: for a predefined, non-continuous type, this stored connection is saved
				// even if the user opened the device input page and picked an input there.
				ci = PredefinedInputs[SensorTypePageContent.SensorType];
			}
			else if (!isCompound)
			{ // create connection info from the user selected data
				// The input picked on the device input page, used for types that are neither
				// predefined nor compound.
				ci = DeviceInputPageContent.ConnectionInfo;
			}
			else
			{ // compound page connection
				// A compound sensor has no device input of its own, so its connection carries
				// input index -1.
				ci = new SensorConnectionInfo() {DeviceInIndex = -1};
			}
			// Continuous pressure overrides every connection chosen above, including a predefined
			// one.
			if (isConti)
			{
				ci = ContiPressurePageContent.GetConnectionInfo();
			}

			// now build BaseSensorSave
			BaseSensorSave baseSave = new BaseSensorSave();
			// The enum value is stored as a plain int type id.
			baseSave.TypeGlobalID = (int) SensorTypePageContent.SensorType;
			baseSave.PlaceName = SensorTypePageContent.SensorName;
			baseSave.Kind = isCompound ? Kinds.Compound : Kinds.Internal;
			// Set after the compound test so that continuous pressure always wins over Kinds.CSens
			// or Kinds.Sensor.
			if (isConti)
			{ // conti pressure
				baseSave.Kind = Kinds.ContiPressure;
			}
			// New sensors are always saved as active.
			baseSave.IsActive = true;
			// Whichever branch chose the connection, it is stored as XML text in ConnInfo.
			baseSave.ConnInfo = XmlSerializationSupport.Instance.SerializeToXml(ci, true, true);
			if (isCompound)
			{
				// Copies the ingredients so later edits on the page do not change the saved list.
				baseSave.CompoundSensors = new List<BaseSensor>(CompoundSensorPageContent.Ingredients);
				// Only the Compos type stores the chosen binary operation as params; other
				// compound types save no params.
				if ((int) SensorTypePageContent.SensorType == (int) SensorTypes.Compos) // binary sensor
				{
					// The chosen operation is passed as its int enum value to build the params
					// XML.
					int binOp = (int) CompoundSensorPageContent.BinaryOperation;
					XmlSensorParams sp = new XmlSensorParams();
					baseSave.Params = sp.GetParamsXmlCBS(binOp);
				}
			}
			// A result above zero counts as success; otherwise the dialog stays open.
			int res = baseSave.Save(Device.IdDevice.Value);
			return res > 0;
		}

		#endregion

		#region Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The form's only child control, docked to fill. It hosts all five pages and raises the
		/// four wizard events handled above.
		/// </summary>
		private DevComponents.DotNetBar.Wizard Wizard;
		private DevComponents.DotNetBar.WizardPage InfoPage;
		private DevComponents.DotNetBar.WizardPage SesnsorTypePage;
		private DevComponents.DotNetBar.WizardPage ContiPressurePage;
		private DevComponents.DotNetBar.WizardPage DeviceInputPage;
		private DevComponents.DotNetBar.WizardPage CompoundSensorPage;
		private System.Windows.Forms.Label LabelWelcome;
		private System.Windows.Forms.Label LabelDesc;
		private System.Windows.Forms.Label LabelNextInfo;
		/// <summary>
		/// The content controls are created in InitializeComponent but only wired to the device and
		/// initialized in InitContent.
		/// </summary>
		private SensorTypePageContent SensorTypePageContent;
		private ContiPressureItekV2PageContent ContiPressurePageContent;
		private CompoundSensorPageContent CompoundSensorPageContent;
		private DeviceInputPageContent DeviceInputPageContent;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds the pages in the order Info, type, continuous pressure, device input, compound. The
		/// wizard follows this order whenever a handler leaves NewPage unchanged. It also hooks up
		/// the Finish, Cancel, Help and page-changing handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.Wizard = new DevComponents.DotNetBar.Wizard();
			this.InfoPage = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNextInfo = new System.Windows.Forms.Label();
			this.SesnsorTypePage = new DevComponents.DotNetBar.WizardPage();
			this.ContiPressurePage = new DevComponents.DotNetBar.WizardPage();
			this.DeviceInputPage = new DevComponents.DotNetBar.WizardPage();
			this.CompoundSensorPage = new DevComponents.DotNetBar.WizardPage();
			this.SensorTypePageContent = new SensorTypePageContent();
			this.ContiPressurePageContent = new ContiPressureItekV2PageContent();
			this.CompoundSensorPageContent = new CompoundSensorPageContent();
			this.DeviceInputPageContent = new DeviceInputPageContent();
			this.Wizard.SuspendLayout();
			this.InfoPage.SuspendLayout();
			this.SesnsorTypePage.SuspendLayout();
			this.ContiPressurePage.SuspendLayout();
			this.DeviceInputPage.SuspendLayout();
			this.CompoundSensorPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// Wizard
			// 
			this.Wizard.Cursor = System.Windows.Forms.Cursors.Default;
			this.Wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Wizard.FinishButtonAlwaysVisible = true;
			this.Wizard.FinishButtonTabIndex = 3;
			this.Wizard.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.Wizard.FooterStyle.BackColorGradientAngle = 90;
			this.Wizard.FooterStyle.BackgroundImage = Properties.Resources.LogoTTsm32_10;
			this.Wizard.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.Wizard.FooterStyle.BorderBottomWidth = 1;
			this.Wizard.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.Wizard.FooterStyle.BorderLeftWidth = 1;
			this.Wizard.FooterStyle.BorderRightWidth = 1;
			this.Wizard.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.Wizard.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.Wizard.FooterStyle.BorderTopWidth = 1;
			this.Wizard.FooterStyle.Class = "";
			this.Wizard.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.Wizard.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.Wizard.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.Wizard.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Cancel;
			this.Wizard.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Wizard.HeaderImage = Properties.Resources.kreator_czujniki1;
			this.Wizard.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.Wizard.HeaderStyle.BackColorGradientAngle = 90;
			this.Wizard.HeaderStyle.BackgroundImage = Properties.Resources.WizDes01;
			this.Wizard.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
			this.Wizard.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.Wizard.HeaderStyle.BorderBottomWidth = 1;
			this.Wizard.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.Wizard.HeaderStyle.BorderLeftWidth = 1;
			this.Wizard.HeaderStyle.BorderRightWidth = 1;
			this.Wizard.HeaderStyle.BorderTopWidth = 1;
			this.Wizard.HeaderStyle.Class = "";
			this.Wizard.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.Wizard.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.Wizard.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.Wizard.LicenseKey = "<DOTNETBAR_LICENSE_KEY>";
			this.Wizard.Location = new System.Drawing.Point(0, 0);
			this.Wizard.Name = "WizardSensor";
			this.Wizard.Size = new System.Drawing.Size(900, 545);
			this.Wizard.TabIndex = 0;
			this.Wizard.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
				this.InfoPage,
				this.SesnsorTypePage,
				this.ContiPressurePage,
				this.DeviceInputPage,
				this.CompoundSensorPage});
			this.Wizard.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.Wizard_FinishButtonClick);
			this.Wizard.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.Wizard_CancelButtonClick);
			this.Wizard.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.Wizard_HelpButtonClick);
			this.Wizard.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardPageChanging);
			// 
			// InfoPage
			// 
			this.InfoPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.InfoPage.BackColor = System.Drawing.Color.White;
			this.InfoPage.Controls.Add(this.LabelWelcome);
			this.InfoPage.Controls.Add(this.LabelDesc);
			this.InfoPage.Controls.Add(this.LabelNextInfo);
			this.InfoPage.InteriorPage = false;
			this.InfoPage.Location = new System.Drawing.Point(0, 0);
			this.InfoPage.Name = "WizardPageWelcome";
			this.InfoPage.Size = new System.Drawing.Size(900, 499);
			this.InfoPage.Style.BackColor = System.Drawing.Color.White;
			this.InfoPage.Style.BackgroundImage = Properties.Resources.kreator_czujniki;
			this.InfoPage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.InfoPage.Style.Class = "";
			this.InfoPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InfoPage.StyleMouseDown.Class = "";
			this.InfoPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InfoPage.StyleMouseOver.Class = "";
			this.InfoPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InfoPage.TabIndex = 7;
			// 
			// LabelWelcome
			// 
			this.LabelWelcome.AutoSize = true;
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(212, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(346, 26);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the add sensor wizard";
			// 
			// LabelDesc
			// 
			this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(212, 70);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(678, 100);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "Description";
			// 
			// LabelNextInfo
			// 
			this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNextInfo.AutoSize = true;
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(212, 474);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			// 
			// SesnsorTypePage
			// 
			this.SesnsorTypePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SesnsorTypePage.BackColor = System.Drawing.SystemColors.Control;
			this.SesnsorTypePage.Location = new System.Drawing.Point(0, 0);
			this.SesnsorTypePage.Controls.Add(this.SensorTypePageContent);
			this.SesnsorTypePage.Name = "SesnsorTypePage";
			this.SesnsorTypePage.Size = new System.Drawing.Size(900, 499);
			this.SesnsorTypePage.Style.Class = "";
			this.SesnsorTypePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.SesnsorTypePage.StyleMouseDown.Class = "";
			this.SesnsorTypePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.SesnsorTypePage.StyleMouseOver.Class = "";
			this.SesnsorTypePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.SesnsorTypePage.TabIndex = 0;
			// 
			// ContiPressurePage
			// 
			this.ContiPressurePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ContiPressurePage.BackColor = System.Drawing.SystemColors.Control;
			this.ContiPressurePage.Location = new System.Drawing.Point(0, 0);
			this.ContiPressurePage.Controls.Add(this.ContiPressurePageContent);
			this.ContiPressurePage.Name = "ContiPressurePage";
			this.ContiPressurePage.Size = new System.Drawing.Size(900, 499);
			this.ContiPressurePage.Style.Class = "";
			this.ContiPressurePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ContiPressurePage.StyleMouseDown.Class = "";
			this.ContiPressurePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ContiPressurePage.StyleMouseOver.Class = "";
			this.ContiPressurePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ContiPressurePage.TabIndex = 0;
			// 
			// SensorTypePageContent
			// 
			this.SensorTypePageContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SensorTypePageContent.Location = new System.Drawing.Point(0, 60);
			this.SensorTypePageContent.Name = "SensorTypePageContent";
			this.SensorTypePageContent.Size = new System.Drawing.Size(900, 439);
			this.SensorTypePageContent.TabIndex = 0;
			// 
			// ContiPressurePageContent
			// 
			this.ContiPressurePageContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ContiPressurePageContent.Location = new System.Drawing.Point(0, 60);
			this.ContiPressurePageContent.Name = "ContiPressurePageContent";
			this.ContiPressurePageContent.Size = new System.Drawing.Size(900, 439);
			this.ContiPressurePageContent.TabIndex = 0;
			// 
			// DeviceInputPageContent
			// 
			this.DeviceInputPageContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DeviceInputPageContent.Location = new System.Drawing.Point(0, 60);
			this.DeviceInputPageContent.Name = "DeviceInputPageContent";
			this.DeviceInputPageContent.Size = new System.Drawing.Size(900, 439);
			this.DeviceInputPageContent.TabIndex = 0;
			// 
			// DeviceInputPage
			// 
			this.DeviceInputPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DeviceInputPage.BackColor = System.Drawing.SystemColors.Control;
			this.DeviceInputPage.Controls.Add(this.DeviceInputPageContent);
			this.DeviceInputPage.Size = new System.Drawing.Size(900, 499);
			this.DeviceInputPage.Location = new System.Drawing.Point(0, 0);
			this.DeviceInputPage.Name = "DeviceInputPage";
			this.DeviceInputPage.Style.Class = "";
			this.DeviceInputPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DeviceInputPage.StyleMouseDown.Class = "";
			this.DeviceInputPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DeviceInputPage.StyleMouseOver.Class = "";
			this.DeviceInputPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DeviceInputPage.TabIndex = 0;
			// 
			// CompoundSensorPageContent
			// 
			this.CompoundSensorPageContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CompoundSensorPageContent.Location = new System.Drawing.Point(0, 60);
			this.CompoundSensorPageContent.Name = "CompoundSensorPageContent";
			this.CompoundSensorPageContent.Size = new System.Drawing.Size(900, 439);
			this.CompoundSensorPageContent.TabIndex = 0;
			// 
			// CompoundSensorPage
			// 
			this.CompoundSensorPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CompoundSensorPage.BackColor = System.Drawing.SystemColors.Control;
			this.CompoundSensorPage.Controls.Add(this.CompoundSensorPageContent);
			this.CompoundSensorPage.Size = new System.Drawing.Size(900, 499);
			this.CompoundSensorPage.Location = new System.Drawing.Point(0, 0);
			this.CompoundSensorPage.Name = "CompoundSensorPage";
			this.CompoundSensorPage.Style.Class = "";
			this.CompoundSensorPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CompoundSensorPage.StyleMouseDown.Class = "";
			this.CompoundSensorPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CompoundSensorPage.StyleMouseOver.Class = "";
			this.CompoundSensorPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CompoundSensorPage.TabIndex = 0;
			// 
			// AddSensor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 645);
			this.Controls.Add(this.Wizard);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSensor";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AddSensor";
			this.Wizard.ResumeLayout(false);
			this.Wizard.PerformLayout();
			this.InfoPage.ResumeLayout(false);
			this.InfoPage.PerformLayout();
			this.SesnsorTypePage.ResumeLayout(false);
			this.SesnsorTypePage.PerformLayout();
			this.ContiPressurePage.ResumeLayout(false);
			this.ContiPressurePage.PerformLayout();
			this.DeviceInputPage.ResumeLayout(false);
			this.DeviceInputPage.PerformLayout();
			this.CompoundSensorPage.ResumeLayout(false);
			this.CompoundSensorPage.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
