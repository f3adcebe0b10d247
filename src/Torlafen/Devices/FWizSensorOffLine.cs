/*
 * A wizard form that adds one sensor to a device while it is offline. The constructor stores the
 * device, builds the four wizard pages and localizes them. Leaving the placement page rebuilds
 * mSenTypesList for the chosen kind and loads it into the type combo. Leaving the type page greys
 * out inputs that extension sensors already use. Finish gathers the choices into a BaseSensorSave
 * through CheckData, saves it, notifies other clients and closes with OK. The device's SensorsList
 * is the shared state behind the limits, the offered types and the busy inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Devices.DevicesForms;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using DevComponents.DotNetBar;
using Shared.Communication3;

namespace Torlafen.Devices
{
	public class FWizSensorOffLine : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
	{
		/// <summary>
		/// Device being extended; its SensorsList drives every limit and type filter here, and its
		/// IdDevice is used on save.
		/// </summary>
		private readonly BaseDevices mDevice;
		/// <summary>
		/// Types offered on the type page, rebuilt on each Next from the placement page and handed
		/// to the combo.
		/// </summary>
		private readonly List<SensorTypes> mSenTypesList = new List<SensorTypes>();

		/// <summary>
		/// devInfo must not be null: Localize, called here, reads its serial number.
		/// </summary>
		public FWizSensorOffLine(BaseDevices devInfo)
		{
			mDevice = devInfo;

			InitializeComponent();
			Localize();
		}


		/// <summary>
		/// Returns 0 when there is no device, so the limit checks then pass.
		/// </summary>
		private int IntSenCount
		{
			get
			{
				if (mDevice == null) return 0;

				var num = 0;

				foreach (var sen in mDevice.SensorsList)
				{
					if (sen.Kind == Kinds.Internal)
						num++;
				}
				return num;
			}
		}

		/// <summary>
		/// Same null rule as IntSenCount; a device with three extension and two internal sensors
		/// gives 3, below the limit of 8.
		/// </summary>
		private int ExtSenCount
		{
			get
			{
				if (mDevice == null) return 0;

				var num = 0;

				foreach (var sen in mDevice.SensorsList)
				{
					if (sen.Kind == Kinds.Extension)
						num++;
				}
				return num;
			}
		}

		/// <summary>
		/// Disposes the designer container, which also owns the sensor-type combo created with it,
		/// before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the wizard with its pages in navigation order: welcome, placement, type, input.
		/// Internal placement is checked by default, the name box caps input at 50 characters, and
		/// Localize later replaces the texts set here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			WizardSensor = new Wizard();
			wizardPage1 = new WizardPage();
			LabelWelcome = new Label();
			LabelDesc = new Label();
			LabelNextInfo = new Label();
			WizPageSenPlace = new WizardPage();
			RBExtSens = new RadioButton();
			RBIntSens = new RadioButton();
			WizPageSenType = new WizardPage();
			TextBoxSenNazwa = new TextBox();
			CBoxSensorType = new CommonComp.ComboSensorsTypes(components);
			LabelSenName = new Label();
			LabelSensorType = new Label();
			WizPageDevIn = new WizardPage();
			LabelDevInNumber = new Label();
			DevInNrCtrl = new DeviceInNumbers();
			WizardSensor.SuspendLayout();
			wizardPage1.SuspendLayout();
			WizPageSenPlace.SuspendLayout();
			WizPageSenType.SuspendLayout();
			WizPageDevIn.SuspendLayout();
			SuspendLayout();
			// WizardSensor
			WizardSensor.Cursor = Cursors.Default;
			WizardSensor.Dock = DockStyle.Fill;
			WizardSensor.FinishButtonAlwaysVisible = true;
			WizardSensor.FinishButtonTabIndex = 3;
			WizardSensor.FooterStyle.BackColor = SystemColors.Control;
			WizardSensor.FooterStyle.BackColorGradientAngle = 90;
			WizardSensor.FooterStyle.BackgroundImage = Properties.Resources.LogoTTsm32_10;
			WizardSensor.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			WizardSensor.FooterStyle.BorderBottomWidth = 1;
			WizardSensor.FooterStyle.BorderColor = SystemColors.Control;
			WizardSensor.FooterStyle.BorderLeftWidth = 1;
			WizardSensor.FooterStyle.BorderRightWidth = 1;
			WizardSensor.FooterStyle.BorderTop = eStyleBorderType.Etched;
			WizardSensor.FooterStyle.BorderTopColor = SystemColors.Control;
			WizardSensor.FooterStyle.BorderTopWidth = 1;
			WizardSensor.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
			WizardSensor.FooterStyle.TextColorSchemePart = eColorSchemePart.BarDockedText;
			WizardSensor.FormCancelButton = eWizardFormCancelButton.Yes;
			WizardSensor.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			WizardSensor.HeaderImage = Properties.Resources.kreator_czujniki1;
			WizardSensor.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
			WizardSensor.HeaderStyle.BackColorGradientAngle = 90;
			WizardSensor.HeaderStyle.BackgroundImage = Properties.Resources.WizDes01;
			WizardSensor.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Tile;
			WizardSensor.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
			WizardSensor.HeaderStyle.BorderBottomWidth = 1;
			WizardSensor.HeaderStyle.BorderColor = SystemColors.Control;
			WizardSensor.HeaderStyle.BorderLeftWidth = 1;
			WizardSensor.HeaderStyle.BorderRightWidth = 1;
			WizardSensor.HeaderStyle.BorderTopWidth = 1;
			WizardSensor.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
			WizardSensor.HeaderStyle.TextColorSchemePart = eColorSchemePart.BarDockedText;
			WizardSensor.LicenseKey = "00000000-0000-0000-0000-000000000000";
			WizardSensor.Location = new Point(0, 0);
			WizardSensor.Name = "WizardSensor";
			WizardSensor.Size = new Size(556, 310);
			WizardSensor.TabIndex = 0;
			WizardSensor.WizardPages.AddRange(new[] { wizardPage1, WizPageSenPlace, WizPageSenType , WizPageDevIn});
			WizardSensor.CancelButtonClick += new CancelEventHandler(WizardSensor_CancelButtonClick);
			WizardSensor.NextButtonClick += WizardSensor_NextButtonClick;
			WizardSensor.FinishButtonClick += WizardSensor_FinishButtonClick;
			WizardSensor.HelpButtonClick += WizardSensor_HelpButtonClick;
			// wizardPage1
			wizardPage1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizardPage1.BackColor = Color.White;
			wizardPage1.Controls.Add(LabelWelcome);
			wizardPage1.Controls.Add(LabelDesc);
			wizardPage1.Controls.Add(LabelNextInfo);
			wizardPage1.InteriorPage = false;
			wizardPage1.Location = new Point(0, 0);
			wizardPage1.Name = "wizardPage1";
			wizardPage1.Size = new Size(556, 264);
			wizardPage1.Style.BackColor = Color.White;
			wizardPage1.Style.BackgroundImage = Properties.Resources.kreator_czujniki;
			wizardPage1.Style.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			wizardPage1.TabIndex = 7;
			// LabelWelcome
			LabelWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			LabelWelcome.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			LabelWelcome.Location = new Point(210, 18);
			LabelWelcome.Name = "LabelWelcome";
			LabelWelcome.Size = new Size(332, 66);
			LabelWelcome.TabIndex = 0;
			LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			// LabelDesc
			LabelDesc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			LabelDesc.BackColor = System.Drawing.Color.Transparent;
			LabelDesc.Location = new Point(210, 100);
			LabelDesc.Name = "LabelDesc";
			LabelDesc.Size = new Size(331, 132);
			LabelDesc.TabIndex = 1;
			LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>." + Environment.NewLine +
"\r\n<Enter brief description of the process wizard is covering.>";
			// LabelNextInfo
			LabelNextInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			LabelNextInfo.Location = new Point(210, 241);
			LabelNextInfo.Name = "LabelNextInfo";
			LabelNextInfo.Size = new Size(120, 13);
			LabelNextInfo.TabIndex = 2;
			LabelNextInfo.Text = "To continue, click Next.";
			// WizPageSenPlace
			WizPageSenPlace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			WizPageSenPlace.AntiAlias = false;
			WizPageSenPlace.Controls.Add(RBExtSens);
			WizPageSenPlace.Controls.Add(RBIntSens);
			WizPageSenPlace.FinishButtonEnabled = eWizardButtonState.True;
			WizPageSenPlace.Location = new Point(7, 72);
			WizPageSenPlace.Name = "WizPageSenPlace";
			WizPageSenPlace.PageDescription = "< Wizard step description >";
			WizPageSenPlace.PageTitle = "< Wizard step title >";
			WizPageSenPlace.Size = new Size(542, 180);
			WizPageSenPlace.TabIndex = 8;
			// RBExtSens
			RBExtSens.AutoSize = true;
			RBExtSens.Location = new Point(102, 56);
			RBExtSens.Name = "RBExtSens";
			RBExtSens.Size = new Size(205, 17);
			RBExtSens.TabIndex = 5;
			RBExtSens.Text = "Czujnik zewnętrzny  gfgdgd!@#$%^&*()";
			RBExtSens.UseVisualStyleBackColor = true;
			// RBIntSens
			RBIntSens.AutoSize = true;
			RBIntSens.Checked = true;
			RBIntSens.Location = new Point(102, 33);
			RBIntSens.Name = "RBIntSens";
			RBIntSens.Size = new Size(201, 17);
			RBIntSens.TabIndex = 5;
			RBIntSens.TabStop = true;
			RBIntSens.Text = "Czujnik wewnętrzny gqrgeg!@#$%^^";
			RBIntSens.UseVisualStyleBackColor = true;
			// WizPageSenType
			WizPageSenType.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			WizPageSenType.AntiAlias = false;
			WizPageSenType.Controls.Add(TextBoxSenNazwa);
			WizPageSenType.Controls.Add(CBoxSensorType);
			WizPageSenType.Controls.Add(LabelSenName);
			WizPageSenType.Controls.Add(LabelSensorType);
			WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
			WizPageSenType.Location = new Point(7, 72);
			WizPageSenType.Name = "WizPageSenType";
			WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
			WizPageSenType.PageDescription = "< Wizard step description >";
			WizPageSenType.PageTitle = "< Wizard step title >";
			WizPageSenType.Size = new Size(542, 180);
			WizPageSenType.TabIndex = 9;
			// TextBoxSenNazwa
			TextBoxSenNazwa.Location = new Point(105, 122);
			TextBoxSenNazwa.MaxLength = 50;
			TextBoxSenNazwa.Name = "TextBoxSenNazwa";
			TextBoxSenNazwa.Size = new Size(183, 20);
			TextBoxSenNazwa.TabIndex = 5;
			// CBoxSensorType
			CBoxSensorType.DisplayMember = "Text";
			CBoxSensorType.DrawMode = DrawMode.OwnerDrawFixed;
			CBoxSensorType.DropDownStyle = ComboBoxStyle.DropDownList;
			CBoxSensorType.FormattingEnabled = true;
			CBoxSensorType.ItemHeight = 18;
			CBoxSensorType.Location = new Point(105, 52);
			CBoxSensorType.MaxDropDownItems = 14;
			CBoxSensorType.Name = "CBoxSensorType";
			CBoxSensorType.Size = new Size(183, 24);
			CBoxSensorType.TabIndex = 4;
			CBoxSensorType.SelectedIndexChanged += new EventHandler(CBoxSensorType_SelectedIndexChanged);
			// LabelSenName
			LabelSenName.AutoSize = true;
			LabelSenName.Location = new Point(102, 105);
			LabelSenName.Name = "LabelSenName";
			LabelSenName.Size = new Size(158, 13);
			LabelSenName.TabIndex = 3;
			LabelSenName.Text = "LabelSenName Nazwa czujnika";
			// LabelSensorType
			LabelSensorType.AutoSize = true;
			LabelSensorType.Location = new Point(102, 33);
			LabelSensorType.Name = "LabelSensorType";
			LabelSensorType.Size = new Size(131, 13);
			LabelSensorType.TabIndex = 3;
			LabelSensorType.Text = "Wybierz typ czujnika aaaa";
			// WizPageDevIn
			WizPageDevIn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			WizPageDevIn.AntiAlias = false;
			WizPageDevIn.Controls.Add(LabelDevInNumber);
			WizPageDevIn.Controls.Add(DevInNrCtrl);
			WizPageDevIn.Location = new Point(7, 72);
			WizPageDevIn.Name = "WizPageDevIn";
			WizPageDevIn.PageDescription = "< Wizard step description >";
			WizPageDevIn.PageTitle = "< Wizard step title >";
			WizPageDevIn.Size = new Size(542, 180);
			WizPageDevIn.TabIndex = 10;
			// LabelDevInNumber
			LabelDevInNumber.AutoSize = true;
			LabelDevInNumber.Location = new Point(102, 33);
			LabelDevInNumber.Name = "LabelDevInNumber";
			LabelDevInNumber.Size = new Size(210, 13);
			LabelDevInNumber.TabIndex = 4;
			LabelDevInNumber.Text = "LabelDevInNumber Wybierz numer wejścia";
			// DevInNrCtrl
			DevInNrCtrl.Location = new Point(83, 49);
			DevInNrCtrl.Name = "DevInNrCtrl";
			DevInNrCtrl.Size = new Size(190, 41);
			DevInNrCtrl.TabIndex = 0;
			// FWizSensorOffLine
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(556, 310);
			Controls.Add(WizardSensor);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FWizSensorOffLine";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "FWizDevice";
			WizardSensor.ResumeLayout(false);
			wizardPage1.ResumeLayout(false);
			WizPageSenPlace.ResumeLayout(false);
			WizPageSenPlace.PerformLayout();
			WizPageSenType.ResumeLayout(false);
			WizPageSenType.PerformLayout();
			WizPageDevIn.ResumeLayout(false);
			WizPageDevIn.PerformLayout();
			ResumeLayout(false);

		}

		#region [ interace: ]

		#region [ interface IWizSensor: ]

		/// <summary>
		/// Explicit interface members forward to Form.ShowDialog, so a caller holding only
		/// IWizSensor still gets a modal dialog.
		/// </summary>
		DialogResult IWizSensor.ShowDialog()
		{
			return ShowDialog();
		}


		DialogResult IWizSensor.ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner);
		}

		#endregion

		#region [ interface IFormInitialize: ]

		public FormInfo Info { get; set; }


		/// <summary>
		/// No icon or image set is supplied to the plugin host.
		/// </summary>
		public Icon FormIcon
		{
			get { return null; }
		}


		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}
		#endregion

		#endregion



		#region [ ILocalizable ]

		/// <summary>
		/// Swaps the designer texts for localized strings; the title and welcome description format
		/// the device serial number into their template.
		/// </summary>
		public void Localize()
		{
			Text = String.Format(LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR);

			WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
			WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
			WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
			WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
			WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

			LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
			LabelDesc.Text = String.Format(LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);
			LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

			WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
			WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
			RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
			RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];

			WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
			WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
			LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
			LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];

			WizPageDevIn.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
			WizPageDevIn.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
			LabelDevInNumber.Text = LC.Localizer["Devices.LabelDevInNumber"];
		}

		#endregion







		/// <summary>
		/// Fills dat in place and stops at the first failing check, after a warning box, in the
		/// order kind, type, name, input. The name test uses the untrimmed text, so a name of only
		/// spaces passes and is stored as an empty string.
		/// </summary>
		private bool CheckData(ref BaseSensorSave dat)
		{

			// Kind is set first because the input-number check and the connection info below
			// depend on it.
			dat.Kind = RBIntSens.Checked ? Kinds.Internal : Kinds.Extension;

			if (CBoxSensorType.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();

			if (TextBoxSenNazwa.Text == "")
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			dat.PlaceName = TextBoxSenNazwa.Text.Trim();

			if (dat.Kind == Kinds.Extension)
			{
				var inNr = DevInNrCtrl.InNr;
				// An input number of 0 means none was picked, so an extension sensor is rejected
				// until one is chosen.
				if (inNr == 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return false;
				}
				dat.DevInIndex = inNr;
			}
			// Built after the kind-specific fields so the XML carries the chosen input number for
			// extension sensors; for internal sensors DevInIndex keeps whatever BaseSensorSave
			// already holds.
			dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0ul);


			return true;
		}





		#region [ Przygotowanie list /InternalTypes/ExternalTypes/ ]


		/// <summary>
		/// Example: a device holding internal voltage and digital sensors gets the other four
		/// internal types offered.
		/// </summary>
		bool InternalTypesOffline()
		{
			// Cleared before the limit check, so a full device leaves the list empty.
			mSenTypesList.Clear();


			// A device takes at most 5 internal sensors; with 5 already present nothing can be
			// added.
			if (IntSenCount >= 5)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			// Each internal type is offered only if the device has no internal sensor of that type
			// yet, so internal types never repeat.
			if (!FindType(SensorTypes.VoltageInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.VoltageInt);

			if (!FindType(SensorTypes.TempWODInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.TempWODInt);

			if (!FindType(SensorTypes.DigitalInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.DigitalInt);

			if (!FindType(SensorTypes.TemperatureInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.TemperatureInt);

			if (!FindType(SensorTypes.VoltageSabotagaInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.VoltageSabotagaInt);

			if (!FindType(SensorTypes.BCDInt, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.BCDInt);

			return true;
		}


		/// <summary>
		/// Linear scan of SensorsList; both the numeric global id and the kind must match, so an
		/// extension sensor with the same id does not count. mDevice is read without a null check.
		/// </summary>
		bool FindType(SensorTypes type, Kinds kind)
		{
			foreach (var sen in mDevice.SensorsList)
			{
				if ((sen.TypeGlobalID == (Int32) type) && (sen.Kind == kind))
					return true;
			}
			return false;
		}



		/// <summary>
		/// Clears the list and fills twelve fixed extension types whenever the limit allows.
		/// </summary>
		bool ExtensionTypesOffline()
		{
			mSenTypesList.Clear();


			// Up to 8 extension sensors; unlike internal ones, every extension type stays on offer
			// and may repeat.
			if (ExtSenCount >= 8)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			mSenTypesList.Add(SensorTypes.Remote);
			mSenTypesList.Add(SensorTypes.Quantity);
			mSenTypesList.Add(SensorTypes.Volume);
			mSenTypesList.Add(SensorTypes.Digital);
			mSenTypesList.Add(SensorTypes.Surface);
			mSenTypesList.Add(SensorTypes.Discrete);
			mSenTypesList.Add(SensorTypes.Pressure);
			mSenTypesList.Add(SensorTypes.BinaryCodeDecimal);
			mSenTypesList.Add(SensorTypes.Voltage);
			mSenTypesList.Add(SensorTypes.TempWOD);
			mSenTypesList.Add(SensorTypes.Temperature);
			mSenTypesList.Add(SensorTypes.VoltageSabotaga);

			return true;
		}

		#endregion



		/// <summary>
		/// dezaktywuje aktualnie zajęte numery wejśc ( np. przy dodawaniu nowego czujnika rozszerzenia )
		/// </summary>
		void DisableBusyIn()
		{
			// Collects the input index of every extension sensor, duplicates included. For
			// extensions on inputs 1 and 3, DisableItems receives [1, 3].
			var usedNumbers = new List<int>();

			foreach (var sen in mDevice.SensorsList)
			{
				if (sen.Kind == Kinds.Extension)
					usedNumbers.Add(sen.DevInIndex);
			}
			DevInNrCtrl.DisableItems(usedNumbers.ToArray());
		}





		/// <summary>
		/// Loads the combo's default content before the placement step narrows it; always reports
		/// success.
		/// </summary>
		public bool InitContent()
		{
			CBoxSensorType.RefreshCombo();

			return true;
		}



		#region [ ************  Wizard events ************ ]

		/// <summary>
		/// Runs before the page changes, so SelectedPage is the page being left.
		/// </summary>
		private void WizardSensor_NextButtonClick(object sender, CancelEventArgs e)
		{
			if (WizardSensor.SelectedPage == WizPageSenPlace)
			{
				if (RBIntSens.Checked)
				{
					if (!InternalTypesOffline())
					{
						// Cancelling keeps the wizard on the placement page when the chosen kind
						// is full.
						e.Cancel = true;
						return;
					}
					WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
					WizPageSenType.FinishButtonEnabled = eWizardButtonState.Auto;
				}
				// A separate check rather than else; the two radio buttons exclude each other, so
				// only one branch runs.
				if (RBExtSens.Checked)
				{
					if (!ExtensionTypesOffline())
					{
						e.Cancel = true;
						return;
					}
					WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
					WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
				}
				// The combo is refilled only after the type list was rebuilt for the chosen kind.
				CBoxSensorType.RefreshCombo(mSenTypesList);
			}

			// Leaving the type page greys out inputs already used by extension sensors, recomputed
			// on every pass so the input page always reflects the current sensor list.
			if (WizardSensor.SelectedPage == WizPageSenType)
			{
				DisableBusyIn();
			}

		}




		private void WizardSensor_CancelButtonClick(object sender, CancelEventArgs e)
		{
			// The form closes only on Yes; any other answer keeps the wizard open.
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
				   MessageBoxButtons.YesNo) == DialogResult.Yes)
				Close();

		}


		/// <summary>
		/// A fresh BaseSensorSave is built per click, so a rejected attempt leaves nothing behind
		/// for the next one.
		/// </summary>
		void WizardSensor_FinishButtonClick(object sender, CancelEventArgs e)
		{
			var dat = new BaseSensorSave();
			if (CheckData(ref dat))
			{
				// IdDevice must hold a value, since reading Value otherwise throws. Only a result
				// above 0 counts as saved; any other result leaves the dialog open with no
				// message.
				var res = dat.Save(mDevice.IdDevice.Value);
				if (res > 0)
				{
					// Other clients are told only after a successful save, so they never reload a
					// sensor that was not stored.
					AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.AddEditDevice, ModTypes.Replace16, -1,
												AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
					// Set before Close so the caller's ShowDialog returns OK.
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}



		private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking a type overwrites any name already typed with the type's display text.
			if (CBoxSensorType.SelectedItem != null)
				TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();

		}




		/// <summary>
		/// Opens the help topic for this wizard, parented to this form.
		/// </summary>
		private void WizardSensor_HelpButtonClick(object sender, CancelEventArgs e)
		{
			AGS.ShowHelp(this, @"FWizSensor");
		}









		#endregion


		/// <summary>
		/// Designer container; the type combo is created with it, so both are disposed together.
		/// </summary>
		private IContainer components;
		private Wizard WizardSensor;
		private WizardPage wizardPage1;
		private Label LabelWelcome;
		private Label LabelDesc;
		private Label LabelNextInfo;
		private WizardPage WizPageSenPlace;
		private WizardPage WizPageSenType;
		/// <summary>
		/// Sensor-type picker; its items come from mSenTypesList, and GetSelectedGlobalID supplies
		/// the type id when saving.
		/// </summary>
		private CommonComp.ComboSensorsTypes CBoxSensorType;
		private Label LabelSensorType;
		private RadioButton RBExtSens;
		private RadioButton RBIntSens;
		private WizardPage WizPageDevIn;
		/// <summary>
		/// Input-number picker; InrNr 0 means no choice, and DisableBusyIn greys out inputs already
		/// in use.
		/// </summary>
		private DeviceInNumbers DevInNrCtrl;
		private Label LabelDevInNumber;
		private Label LabelSenName;
		private TextBox TextBoxSenNazwa;

	}
}
