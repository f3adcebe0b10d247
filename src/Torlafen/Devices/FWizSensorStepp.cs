/*
 * Adds one sensor to the device passed to the constructor through a wizard. The user picks a
 * placement (internal, extension or compound), then a type, then either an input number or a set
 * of member sensors, and Finish saves the result. On each Next, WizardSensor_WizardPageChanging
 * drives the path: it fills mSenTypesList through the *TypesStepp methods and redirects to the
 * page that the placement and type need. Those methods, FindType, DisableBusyIn and the count
 * properties all read mDevice.SensorsList. On Finish, CheckData copies the controls into a
 * BaseSensorSave, which is saved under the device id before a card-file update is posted.
 */
using PanelControl = DevComponents.DotNetBar.WizardPage;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Devices.DevicesForms;
using Torlafen.Devices.Properties;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using Shared.Communication3;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Devices
{
	/// <summary>
	/// The two explicit ShowDialog overloads at the end are the IWizSensor entry points; the
	/// remaining public members serve the plugin and localization interfaces the class lists.
	/// </summary>
	public class FWizSensorStepp : Form, IWizSensor, Torlafen.Plugins.IFormInitialize, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormPlugin
	{
		/// <summary>
		/// Device the new sensor belongs to. Its SensorsList supplies the limits and busy inputs,
		/// its SerialNR goes into the titles, and its IdDevice is the key the sensor is saved
		/// under.
		/// </summary>
		private BaseDevices mDevice;

		/// <summary>
		/// Types offered in CBoxSensorType for the chosen placement. Each *TypesStepp method clears
		/// and refills it before it is passed to RefreshCombo.
		/// </summary>
		private List<SensorTypes> mSenTypesList = new List<SensorTypes>();

		private IContainer components;

		private Wizard WizardSensor;

		private WizardPage WizardPageWelcome;

		private Label LabelWelcome;

		private Label LabelDesc;

		private Label LabelNextInfo;

		private WizardPage WizPageSenPlace;

		private WizardPage WizPageSenType;

		private ComboSensorsTypes CBoxSensorType;

		private Label LabelSensorType;

		private RadioButton RBExtSens;

		private RadioButton RBIntSens;

		private WizardPage WizPageEntriesBinary;

		/// <summary>
		/// Binary input picker; CheckData treats an InNr of 0 as no choice.
		/// </summary>
		private DeviceInNumbers EntriesBinary;

		private Label LabelEntriesBinary;

		private Label LabelSenName;

		private TextBox TextBoxSenNazwa;

		private WizardPage WizPageEntriesAnalog;

		private CheckBox CheckNegOut;

		private CheckBox CheckNegIn;

		private Label LabelEntriesAnalog;

		/// <summary>
		/// Analog input picker, read only for extension sensors of non-binary types.
		/// </summary>
		private DeviceInNumbers EntriesAnalog;

		private WizardPage WizPageCompSensors;

		private ButtonX BtnAddSensor;

		/// <summary>
		/// Member sensors of a compound sensor. CheckData stores MainList as CompoundSensors, and
		/// BtnAddSensor_Click uses Nodes.Count to set the Finish state.
		/// </summary>
		private DevSensorsList SensorsList;

		private DevComponents.AdvTree.Node node1;

		private DevComponents.AdvTree.NodeConnector nodeConnector1;

		private ElementStyle elementStyle1;

		private RadioButton RBComSens;

		private CheckBox CheckNegAnalogOut;

		/// <summary>
		/// Visible only when the CBS type is chosen; its SelectedIndex feeds Params when type 2002
		/// is saved.
		/// </summary>
		private ComboBinaryAction comboBinaryAction1;

		/// <summary>
		/// Counts this device's internal sensors; with no device, it is zero.
		/// </summary>
		private int IntSenCount
		{
			get
			{
				if (mDevice == null)
				{
					return 0;
				}
				// Adds one per sensor of Internal kind. For example, two internal and three
				// extension sensors give 2.
				int num = 0;
				foreach (BaseSensor sensors in mDevice.SensorsList)
				{
					if (sensors.Kind != Kinds.Internal)
					{
						continue;
					}
					num++;
				}
				return num;
			}
		}

		/// <summary>
		/// Counts this device's extension sensors; with no device, it is zero.
		/// </summary>
		private int ExtSenCount
		{
			get
			{
				if (mDevice == null)
				{
					return 0;
				}
				// Adds one per sensor of Extension kind, so the same list of two internal and
				// three extension sensors gives 3.
				int num = 0;
				foreach (BaseSensor sensors in mDevice.SensorsList)
				{
					if (sensors.Kind != Kinds.Extension)
					{
						continue;
					}
					num++;
				}
				return num;
			}
		}

		public Torlafen.Plugins.FormInfo Info
		{
			get;
			set;
		}

		/// <summary>
		/// No custom icon or images are offered; this property and FormImages both return null.
		/// </summary>
		public Icon FormIcon
		{
			get
			{
				return null;
			}
		}

		public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
		{
			get
			{
				return null;
			}
		}

		public FWizSensorStepp(BaseDevices devInfo)
		{
			mDevice = devInfo;
			// InitializeComponent must run first, because Localize and SetCustomNames write to the
			// controls it creates.
			InitializeComponent();
			Localize();
			// isBinary selects binary names (true) or analog names (false). The counts, seven
			// binary and two analog, match the Count set on EntriesBinary and EntriesAnalog, with
			// inputs numbered from 1.
			bool isBinary = true;
			List<string> nums = new List<string>();
			for (int i = 1; i < 8; i++)
			{
				nums.Add(BaseDevices.GetDevInName((Torlafen.DataTypes.DeviceType)7, isBinary, i));
			}
			EntriesBinary.SetCustomNames(nums);
			isBinary = false;
			nums.Clear();
			for (int j = 1; j < 3; j++)
			{
				nums.Add(BaseDevices.GetDevInName((Torlafen.DataTypes.DeviceType)7, isBinary, j));
			}
			EntriesAnalog.SetCustomNames(nums);
		}

		public void Localize()
		{
			// With no localizer loaded, the designer texts stay as they are.
			if (Torlafen.LangTools.LC.Localizer != null)
			{
				// The title and the description both put the device serial number into the
				// localized format string, so mDevice must be set when a localizer is loaded.
				Text = string.Format(Torlafen.LangTools.LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR);
				WizardSensor.BackButtonText = Torlafen.LangTools.LC.Localizer["Common.BackButtonText"];
				WizardSensor.NextButtonText = Torlafen.LangTools.LC.Localizer["Common.NextButtonText"];
				WizardSensor.FinishButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Save"];
				WizardSensor.CancelButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Cancel"];
				WizardSensor.HelpButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Help"];
				LabelWelcome.Text = Torlafen.LangTools.LC.Localizer["Devices.SensorWizWelcome"];
				LabelDesc.Text = string.Format(Torlafen.LangTools.LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);
				LabelNextInfo.Text = Torlafen.LangTools.LC.Localizer["CardFiles.LabelWizardNext"];
				WizPageSenPlace.PageDescription = Torlafen.LangTools.LC.Localizer["Devices.WizSenPlaceDesc"];
				WizPageSenPlace.PageTitle = Torlafen.LangTools.LC.Localizer["Devices.WizSenTileMain"];
				RBIntSens.Text = Torlafen.LangTools.LC.Localizer["Devices.RBIntSens"];
				RBExtSens.Text = Torlafen.LangTools.LC.Localizer["Devices.RBExtSens"];
				RBComSens.Text = Torlafen.LangTools.LC.Localizer["Devices.RBComSens"];
				WizPageSenType.PageDescription = Torlafen.LangTools.LC.Localizer["Devices.WizSenTypeDesc"];
				WizPageSenType.PageTitle = Torlafen.LangTools.LC.Localizer["Devices.WizSenTileMain"];
				LabelSensorType.Text = Torlafen.LangTools.LC.Localizer["Devices.LabelSensorType"];
				LabelSenName.Text = Torlafen.LangTools.LC.Localizer["Devices.LabelSenName"];
				WizPageEntriesBinary.PageDescription = Torlafen.LangTools.LC.Localizer["Devices.WizSenDevInDesc"];
				WizPageEntriesBinary.PageTitle = Torlafen.LangTools.LC.Localizer["Devices.WizSenTileDetails"];
				LabelEntriesAnalog.Text = Torlafen.LangTools.LC.Localizer["Devices.LabelEntriesAnalog"];
				LabelEntriesBinary.Text = Torlafen.LangTools.LC.Localizer["Devices.LabelEntriesBinary"];
				CheckNegOut.Text = Torlafen.LangTools.LC.Localizer["Devices.CheckNegOut"];
				CheckNegIn.Text = Torlafen.LangTools.LC.Localizer["Devices.CheckNegIn"];
				CheckNegAnalogOut.Text = Torlafen.LangTools.LC.Localizer["Devices.CheckNegOut"];
				WizPageEntriesAnalog.PageDescription = Torlafen.LangTools.LC.Localizer["Devices.WizSenDevInDesc"];
				WizPageEntriesAnalog.PageTitle = Torlafen.LangTools.LC.Localizer["Devices.WizSenTileDetails"];
				WizPageCompSensors.PageDescription = Torlafen.LangTools.LC.Localizer["Devices.WizPCompSensorsDesc"];
				WizPageCompSensors.PageTitle = Torlafen.LangTools.LC.Localizer["Devices.WizPCompSensorsTile"];
			}
		}

		/// <summary>
		/// Copies the page inputs into dat. At the first missing value it shows a warning and
		/// returns false, and dat may then be partly filled. On success, Kind, TypeGlobalID,
		/// PlaceName, ConnInfo and Params are set. Extension sensors also get DevInIndex, and
		/// compound sensors get CompoundSensors.
		/// </summary>
		private bool CheckData(ref BaseSensorSave dat)
		{
			// The radio buttons share one page, so at most one of these assignments applies.
			if (RBIntSens.Checked)
			{
				dat.Kind = Kinds.Internal;
			}
			if (RBExtSens.Checked)
			{
				dat.Kind = Kinds.Extension;
			}
			if (RBComSens.Checked)
			{
				dat.Kind = Kinds.Compound;
			}
			// A SelectedIndex of -1 means no type was picked. TypeGlobalID is read only after this
			// check passes.
			if (CBoxSensorType.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgErrSenType"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
				return false;
			}
			dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();
			// The check is made on the untrimmed text, while the stored name is trimmed. For
			// example, "  Boiler " is saved as "Boiler".
			if (TextBoxSenNazwa.Text == "")
			{
				TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgErrSenName"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
				return false;
			}
			dat.PlaceName = TextBoxSenNazwa.Text.Trim();
			// An extension sensor of a binary type takes its input and both negation flags from
			// the binary page. An extension sensor of any other type goes through the analog
			// branch below.
			if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				int inNr = EntriesBinary.InNr;
				// InNr of 0 means no input was picked; real input numbers start at 1.
				if (inNr == 0)
				{
					TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgErrSenIn"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
					return false;
				}
				dat.DevInIndex = inNr;
				if (CheckNegIn.Checked)
				{
					dat.InNegation = 1;
				}
				else
				{
					// Negation is stored as 1 for on and -1 for off, not 0 and 1. Binary sensors
					// that are not extensions leave both fields unset here.
					dat.InNegation = -1;
				}
				if (CheckNegOut.Checked)
				{
					dat.OutNegation = 1;
				}
				else
				{
					dat.OutNegation = -1;
				}
			}
			// Analog output negation is taken for every non-binary type of any kind, not only
			// extension ones, so internal sensors also get OutNegation from CheckNegAnalogOut.
			if (!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				if (CheckNegAnalogOut.Checked)
				{
					dat.OutNegation = 1;
				}
				else
				{
					dat.OutNegation = -1;
				}
			}
			if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				// For example, picking analog input 2 stores DevInIndex 2, which GetConnInfoXml
				// then receives below.
				int num = EntriesAnalog.InNr;
				if (num == 0)
				{
					TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgErrSenIn"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
					return false;
				}
				dat.DevInIndex = num;
			}
			if (dat.Kind == Kinds.Compound)
			{
				// A compound sensor needs at least two member sensors.
				if (SensorsList.MainList.Count < 2)
				{
					TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgErrSenCompoundCnt"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Warning);
					return false;
				}
				dat.CompoundSensors = SensorsList.MainList;
				// Only type 2002 takes its params from the binary-action combo. The combo index is
				// shifted by one, so the first entry is stored as 1.
				if (CBoxSensorType.GetSelectedGlobalID() == 2002)
				{
					dat.Params = new XmlSensorParams().GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
				}
			}
			// ConnInfo is built after the kind-specific branches, because it reads the DevInIndex
			// they set. Internal and compound sensors never set DevInIndex here.
			dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength);
			// Params is filled from the negation flags only when still empty, so the binary-action
			// params set for type 2002 above are kept. Setting Params for any other case before
			// this line would also stop the negation params from being written.
			if (string.IsNullOrEmpty(dat.Params))
			{
				dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
			}
			return true;
		}

		/// <summary>
		/// Returns false when the internal limit is reached, and the page change is then cancelled.
		/// For example, with an internal Pressure sensor already on the device, the list becomes
		/// Temperature and Freq.
		/// </summary>
		private bool InternalTypesStepp()
		{
			mSenTypesList.Clear();
			// A device takes at most three internal sensors. Each of pressure, temperature and
			// frequency is offered only if the device has no internal sensor of that type yet.
			if (3 <= IntSenCount)
			{
				TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgIntSensorsFull"], Torlafen.LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
				return false;
			}
			if (!FindType(SensorTypes.Pressure, Kinds.Internal))
			{
				mSenTypesList.Add(SensorTypes.Pressure);
			}
			if (!FindType(SensorTypes.Temperature, Kinds.Internal))
			{
				mSenTypesList.Add(SensorTypes.Temperature);
			}
			if (!FindType(SensorTypes.Freq, Kinds.Internal))
			{
				mSenTypesList.Add(SensorTypes.Freq);
			}
			return true;
		}

		/// <summary>
		/// Compound sensors have no per-device limit here. The three compound types are always
		/// offered, so this always returns true.
		/// </summary>
		private bool CompoundTypesStepp()
		{
			mSenTypesList.Clear();
			mSenTypesList.Add(SensorTypes.PCB);
			mSenTypesList.Add(SensorTypes.PDB);
			mSenTypesList.Add(SensorTypes.CBS);
			return true;
		}

		/// <summary>
		/// Returns true at the first sensor matching both type and kind. An empty sensor list gives
		/// false.
		/// </summary>
		private bool FindType(SensorTypes type, Kinds kind)
		{
			foreach (BaseSensor sensors in mDevice.SensorsList)
			{
				// Comparing a SqlInt32 gives a SqlBoolean, and a null TypeGlobalID gives Null,
				// which the if treats as false. So a sensor with no type never counts as already
				// present.
				SqlBoolean typeGlobalID = sensors.TypeGlobalID == (int)type;
				if (typeGlobalID && sensors.Kind == kind)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Binary and TemperatureQPod are offered whatever sensors already exist; only the total
		/// extension count limits them.
		/// </summary>
		private bool ExtensionTypesStepp()
		{
			mSenTypesList.Clear();
			mSenTypesList.Clear();
			// A device takes at most seven extension sensors in all, binary and analog together.
			if (7 <= ExtSenCount)
			{
				TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Devices.MsgExtSensorsFull"], Torlafen.LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
				return false;
			}
			mSenTypesList.Add(SensorTypes.Binary);
			mSenTypesList.Add(SensorTypes.TemperatureQPod);
			return true;
		}

		/// <summary>
		/// Example: extension sensors on binary input 2 and analog input 1 pass [2] to
		/// EntriesBinary.DisableItems and [1] to EntriesAnalog.DisableItems. Internal and compound
		/// sensors add nothing.
		/// </summary>
		private void DisableBusyIn()
		{
			List<int> nums = new List<int>();
			List<int> nums1 = new List<int>();
			// Binary and analog inputs are separate number ranges, so busy inputs are split by
			// sensor type. Only extension sensors hold inputs here.
			foreach (BaseSensor sensors in mDevice.SensorsList)
			{
				if (sensors.Kind != Kinds.Extension)
				{
					continue;
				}
				if (BaseSensor.SensorIsBinary((SensorTypes)sensors.TypeGlobalID.Value))
				{
					nums.Add(sensors.DevInIndex);
				}
				else
				{
					nums1.Add(sensors.DevInIndex);
				}
			}
			EntriesBinary.DisableItems(nums.ToArray());
			EntriesAnalog.DisableItems(nums1.ToArray());
		}

		/// <summary>
		/// Loads the full type list into the combo. Leaving the placement page later replaces that
		/// list with mSenTypesList.
		/// </summary>
		public bool InitContent()
		{
			CBoxSensorType.RefreshCombo();
			return true;
		}

		private void WizardSensor_NextButtonClick(object sender, CancelEventArgs e)
		{
		}

		private void WizardSensor_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
		{
			// Page lists and redirects are only worked out on forward moves. Going back keeps the
			// type list and input states from the last forward pass.
			if (e.PageChangeSource == eWizardPageChangeSource.NextButton)
			{
				// Leaving the placement page rebuilds the offered types for the checked radio
				// button. A failed limit check cancels the move, so the user stays on the
				// placement page.
				if (e.OldPage == WizPageSenPlace)
				{
					if (RBIntSens.Checked)
					{
						if (!InternalTypesStepp())
						{
							e.Cancel = true;
							return;
						}
						// For internal placement, Finish on the type page stays on Auto, while
						// extension and compound placement set it to True.
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					if (RBExtSens.Checked)
					{
						if (!ExtensionTypesStepp())
						{
							e.Cancel = true;
							return;
						}
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					if (RBComSens.Checked)
					{
						if (!CompoundTypesStepp())
						{
							e.Cancel = true;
							return;
						}
						// Clearing the nodes also removes the placeholder node added in
						// InitializeComponent.
						SensorsList.Nodes.Clear();
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
				}
				// From the welcome page, the wizard decides Next on the placement page, and Finish
				// is forced on.
				if (e.OldPage == WizardPageWelcome)
				{
					e.NewPage.NextButtonEnabled = eWizardButtonState.Auto;
					e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
				}
				if (e.OldPage == WizPageSenType)
				{
					// Inputs already taken by this device's extension sensors are greyed out
					// before an input page can show. This keeps one input from being given to two
					// sensors.
					DisableBusyIn();
					// The type is read before the branches because both the compound path and the
					// input paths depend on it.
					SensorTypes selectedGlobalID = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
					if (RBComSens.Checked)
					{
						// NewPage is redirected by placement and type, so each path skips the
						// entry pages it does not use. The member list is emptied every time this
						// page is left with Next, so going back restarts the member choice.
						e.NewPage = WizPageCompSensors;
						SensorsList.Nodes.Clear();
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
						comboBinaryAction1.Visible = selectedGlobalID == SensorTypes.CBS;
					}
					else if (!BaseSensor.SensorIsBinary(selectedGlobalID))
					{
						// A non-binary internal type also lands here. CheckData reads
						// EntriesAnalog.InNr only for extension sensors, but it applies
						// CheckNegAnalogOut to any kind.
						e.NewPage = WizPageEntriesAnalog;
					}
					else
					{
						e.NewPage = WizPageEntriesBinary;
						e.NewPage.NextButtonEnabled = eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
					}
				}
				// Both input pages get Next on and Finish on Auto, whichever branch led to them.
				if ((e.NewPage == WizPageEntriesAnalog || e.NewPage == WizPageEntriesBinary) || e.NewPage == WizPageEntriesAnalog)
				{
					e.NewPage.NextButtonEnabled = eWizardButtonState.True;
					e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
				}
			}
		}

		private void WizardSensor_CancelButtonClick(object sender, CancelEventArgs e)
		{
			// The wizard closes only after the user confirms the cancel.
			if (TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["CardFiles.MsgCancelWizard"], Torlafen.LangTools.LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Close runs without setting DialogResult, so the caller of ShowDialog gets
				// Cancel.
				Close();
			}
		}

		private void WizardSensor_FinishButtonClick(object sender, CancelEventArgs e)
		{
			BaseSensorSave baseSensorSafe = new BaseSensorSave();
			// Save must return a positive value before the server is told the sensor list changed
			// and the dialog closes. On a validation failure the wizard stays open, and CheckData
			// has already shown the reason.
			if (CheckData(ref baseSensorSafe) && baseSensorSafe.Save(mDevice.IdDevice.Value) > 0)
			{
				// Posts a card-file update for DevSensorCardFile with ModTypes.Update, and gives
				// MSG_CardFileMsgReply as the reply type expected.
				AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.DevSensorCardFile, ModTypes.Update, -1, (long)0), typeof(MSG_CardFileMsgReply));
				// OK tells the ShowDialog caller that the sensor was saved.
				base.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (CBoxSensorType.SelectedItem != null)
			{
				// Every type change overwrites the name box with the type's text, so a name typed
				// before picking the type is lost.
				TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();
			}
			// For extension and compound placement, picking a type sets Next back to Auto.
			// Internal placement keeps the True state set when the page was entered.
			if (CBoxSensorType.SelectedItem != null && (RBExtSens.Checked || RBComSens.Checked))
			{
				WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
			}
		}

		private void WizardSensor_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// Opens help under the key FWizSensor, with this form as the owner.
			AGS.ShowHelp(this, "FWizSensor");
		}

		/// <summary>
		/// Opens FSensorChoice with the device and the current members. The chosen sensor is added
		/// only when the dialog returns OK with a selection. Cancelling adds nothing, but the
		/// Finish state below is still updated.
		/// </summary>
		private void BtnAddSensor_Click(object sender, EventArgs e)
		{
			FSensorChoice fSensorChoice = new FSensorChoice()
			{
				Device = mDevice,
				UsedSensors = SensorsList.MainList
			};
			SensorTypes selectedGlobalID = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
			// For the binary-action compound type, only binary sensors may be chosen as members.
			// The current members are passed in as UsedSensors.
			fSensorChoice.OnlyBinarySensors = selectedGlobalID == SensorTypes.CBS;
			if (fSensorChoice.ShowDialog() == DialogResult.OK && fSensorChoice.SelSensor != null)
			{
				SensorsList.Add(fSensorChoice.SelSensor);
			}
			// With two or more members, Finish goes back to Auto; with fewer it is forced on, and
			// CheckData rejects the save.
			if (SensorsList.Nodes.Count > 1)
			{
				WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.Auto;
				return;
			}
			WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.True;
		}

		/// <summary>
		/// The components container holds CBoxSensorType, which is built with it. That container is
		/// disposed first, and then the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control. WizardPages.AddRange fixes the page order as welcome, placement,
		/// type, binary inputs, analog inputs and compound members, and the page-changing handler
		/// skips through this order by redirecting NewPage. RBExtSens starts checked, so extension
		/// is the default placement. Layout stays suspended until all controls are added, so each
		/// page lays out once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.WizardSensor = new Wizard();
			this.WizardPageWelcome = new WizardPage();
			this.LabelWelcome = new Label();
			this.LabelDesc = new Label();
			this.LabelNextInfo = new Label();
			this.WizPageSenPlace = new WizardPage();
			this.RBComSens = new RadioButton();
			this.RBExtSens = new RadioButton();
			this.RBIntSens = new RadioButton();
			this.WizPageSenType = new WizardPage();
			this.TextBoxSenNazwa = new TextBox();
			this.CBoxSensorType = new ComboSensorsTypes(this.components);
			this.LabelSenName = new Label();
			this.LabelSensorType = new Label();
			this.WizPageEntriesBinary = new WizardPage();
			this.CheckNegOut = new CheckBox();
			this.CheckNegIn = new CheckBox();
			this.LabelEntriesBinary = new Label();
			this.EntriesBinary = new DeviceInNumbers();
			this.WizPageEntriesAnalog = new WizardPage();
			this.CheckNegAnalogOut = new CheckBox();
			this.LabelEntriesAnalog = new Label();
			this.EntriesAnalog = new DeviceInNumbers();
			this.WizPageCompSensors = new WizardPage();
			this.BtnAddSensor = new ButtonX();
			this.SensorsList = new DevSensorsList();
			this.node1 = new DevComponents.AdvTree.Node();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new ElementStyle();
			this.comboBinaryAction1 = new ComboBinaryAction();
			this.WizardSensor.SuspendLayout();
			((PanelControl)this.WizardPageWelcome).SuspendLayout();
			((PanelControl)this.WizPageSenPlace).SuspendLayout();
			((PanelControl)this.WizPageSenType).SuspendLayout();
			((PanelControl)this.WizPageEntriesBinary).SuspendLayout();
			((PanelControl)this.WizPageEntriesAnalog).SuspendLayout();
			((PanelControl)this.WizPageCompSensors).SuspendLayout();
			((ISupportInitialize)this.SensorsList).BeginInit();
			base.SuspendLayout();
			this.WizardSensor.Cursor = Cursors.Default;
			this.WizardSensor.Dock = DockStyle.Fill;
			this.WizardSensor.FinishButtonAlwaysVisible = true;
			this.WizardSensor.FinishButtonTabIndex = 3;
			this.WizardSensor.FooterStyle.BackColor = SystemColors.Control;
			this.WizardSensor.FooterStyle.BackColorGradientAngle = 90;
			this.WizardSensor.FooterStyle.BackgroundImage = Resources.LogoTTsm32_10;
			this.WizardSensor.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			this.WizardSensor.FooterStyle.BorderBottomWidth = 1;
			this.WizardSensor.FooterStyle.BorderColor = SystemColors.Control;
			this.WizardSensor.FooterStyle.BorderLeftWidth = 1;
			this.WizardSensor.FooterStyle.BorderRightWidth = 1;
			this.WizardSensor.FooterStyle.BorderTop = eStyleBorderType.Etched;
			this.WizardSensor.FooterStyle.BorderTopColor = SystemColors.Control;
			this.WizardSensor.FooterStyle.BorderTopWidth = 1;
			this.WizardSensor.FooterStyle.Class = "";
			this.WizardSensor.FooterStyle.CornerType = eCornerType.Square;
			this.WizardSensor.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
			this.WizardSensor.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			this.WizardSensor.FormCancelButton = eWizardFormCancelButton.Custom;
			this.WizardSensor.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.WizardSensor.HeaderImage = Resources.kreator_czujniki1;
			this.WizardSensor.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
			this.WizardSensor.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardSensor.HeaderStyle.BackgroundImage = Resources.WizDes01;
			this.WizardSensor.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.TopRight;
			this.WizardSensor.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
			this.WizardSensor.HeaderStyle.BorderBottomWidth = 1;
			this.WizardSensor.HeaderStyle.BorderColor = SystemColors.Control;
			this.WizardSensor.HeaderStyle.BorderLeftWidth = 1;
			this.WizardSensor.HeaderStyle.BorderRightWidth = 1;
			this.WizardSensor.HeaderStyle.BorderTopWidth = 1;
			this.WizardSensor.HeaderStyle.Class = "";
			this.WizardSensor.HeaderStyle.CornerType = eCornerType.Square;
			this.WizardSensor.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
			this.WizardSensor.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			this.WizardSensor.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.WizardSensor.Location = new Point(0, 0);
			this.WizardSensor.Name = "WizardSensor";
			this.WizardSensor.WizardPages.AddRange(new WizardPage[] { this.WizardPageWelcome, this.WizPageSenPlace, this.WizPageSenType, this.WizPageEntriesBinary, this.WizPageEntriesAnalog, this.WizPageCompSensors });
			this.WizardSensor.Size = new Size(556, 357);
			this.WizardSensor.TabIndex = 0;
			this.WizardSensor.CancelButtonClick += new CancelEventHandler(this.WizardSensor_CancelButtonClick);
			this.WizardSensor.NextButtonClick += new CancelEventHandler(this.WizardSensor_NextButtonClick);
			this.WizardSensor.WizardPageChanging += new WizardCancelPageChangeEventHandler(this.WizardSensor_WizardPageChanging);
			this.WizardSensor.FinishButtonClick += new CancelEventHandler(this.WizardSensor_FinishButtonClick);
			this.WizardSensor.HelpButtonClick += new CancelEventHandler(this.WizardSensor_HelpButtonClick);
			this.WizardPageWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			((PanelControl)this.WizardPageWelcome).BackColor = Color.White;
			((PanelControl)this.WizardPageWelcome).Controls.Add(this.LabelWelcome);
			((PanelControl)this.WizardPageWelcome).Controls.Add(this.LabelDesc);
			((PanelControl)this.WizardPageWelcome).Controls.Add(this.LabelNextInfo);
			this.WizardPageWelcome.InteriorPage = false;
			this.WizardPageWelcome.Location = new Point(0, 0);
			this.WizardPageWelcome.Name = "WizardPageWelcome";
			((PanelControl)this.WizardPageWelcome).Size = new Size(556, 311);
			((PanelControl)this.WizardPageWelcome).Style.BackColor = Color.White;
			((PanelControl)this.WizardPageWelcome).Style.BackgroundImage = Resources.kreator_czujniki;
			((PanelControl)this.WizardPageWelcome).Style.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			((PanelControl)this.WizardPageWelcome).Style.Class = "";
			((PanelControl)this.WizardPageWelcome).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizardPageWelcome).StyleMouseDown.Class = "";
			((PanelControl)this.WizardPageWelcome).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizardPageWelcome).StyleMouseOver.Class = "";
			((PanelControl)this.WizardPageWelcome).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizardPageWelcome.TabIndex = 7;
			this.LabelWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.LabelWelcome.BackColor = Color.Transparent;
			this.LabelWelcome.Font = new Font("Microsoft Sans Serif", 16f);
			this.LabelWelcome.Location = new Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new Size(332, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			this.LabelDesc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LabelDesc.BackColor = Color.Transparent;
			this.LabelDesc.Location = new Point(210, 101);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new Size(331, 179);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
			this.LabelNextInfo.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			this.LabelNextInfo.BackColor = Color.Transparent;
			this.LabelNextInfo.Location = new Point(210, 288);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new Size(120, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			this.WizPageSenPlace.AntiAlias = false;
			this.WizPageSenPlace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			((PanelControl)this.WizPageSenPlace).Controls.Add(this.RBComSens);
			((PanelControl)this.WizPageSenPlace).Controls.Add(this.RBExtSens);
			((PanelControl)this.WizPageSenPlace).Controls.Add(this.RBIntSens);
			this.WizPageSenPlace.FinishButtonEnabled = eWizardButtonState.True;
			this.WizPageSenPlace.Location = new Point(7, 72);
			this.WizPageSenPlace.Name = "WizPageSenPlace";
			this.WizPageSenPlace.PageDescription = "< Wizard step description >";
			this.WizPageSenPlace.PageTitle = "< Wizard step title >";
			((PanelControl)this.WizPageSenPlace).Size = new Size(542, 227);
			((PanelControl)this.WizPageSenPlace).Style.Class = "";
			((PanelControl)this.WizPageSenPlace).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageSenPlace).StyleMouseDown.Class = "";
			((PanelControl)this.WizPageSenPlace).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageSenPlace).StyleMouseOver.Class = "";
			((PanelControl)this.WizPageSenPlace).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizPageSenPlace.TabIndex = 8;
			this.RBComSens.AutoSize = true;
			this.RBComSens.Location = new Point(102, 77);
			this.RBComSens.Name = "RBComSens";
			this.RBComSens.Size = new Size(108, 17);
			this.RBComSens.TabIndex = 7;
			this.RBComSens.Text = "---Czujnik złozony";
			this.RBComSens.UseVisualStyleBackColor = true;
			this.RBExtSens.AutoSize = true;
			this.RBExtSens.Checked = true;
			this.RBExtSens.Location = new Point(102, 55);
			this.RBExtSens.Name = "RBExtSens";
			this.RBExtSens.Size = new Size(124, 17);
			this.RBExtSens.TabIndex = 5;
			this.RBExtSens.TabStop = true;
			this.RBExtSens.Text = "---Czujnik zewnętrzny";
			this.RBExtSens.UseVisualStyleBackColor = true;
			this.RBIntSens.AutoSize = true;
			this.RBIntSens.Location = new Point(102, 33);
			this.RBIntSens.Name = "RBIntSens";
			this.RBIntSens.Size = new Size(127, 17);
			this.RBIntSens.TabIndex = 5;
			this.RBIntSens.Text = "---Czujnik wewnętrzny";
			this.RBIntSens.UseVisualStyleBackColor = true;
			this.WizPageSenType.AntiAlias = false;
			this.WizPageSenType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			((PanelControl)this.WizPageSenType).Controls.Add(this.TextBoxSenNazwa);
			((PanelControl)this.WizPageSenType).Controls.Add(this.CBoxSensorType);
			((PanelControl)this.WizPageSenType).Controls.Add(this.LabelSenName);
			((PanelControl)this.WizPageSenType).Controls.Add(this.LabelSensorType);
			this.WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
			this.WizPageSenType.Location = new Point(7, 72);
			this.WizPageSenType.Name = "WizPageSenType";
			this.WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
			this.WizPageSenType.PageDescription = "< Wizard step description >";
			this.WizPageSenType.PageTitle = "< Wizard step title >";
			((PanelControl)this.WizPageSenType).Size = new Size(542, 227);
			((PanelControl)this.WizPageSenType).Style.Class = "";
			((PanelControl)this.WizPageSenType).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageSenType).StyleMouseDown.Class = "";
			((PanelControl)this.WizPageSenType).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageSenType).StyleMouseOver.Class = "";
			((PanelControl)this.WizPageSenType).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizPageSenType.TabIndex = 9;
			this.TextBoxSenNazwa.Location = new Point(105, 122);
			this.TextBoxSenNazwa.MaxLength = 50;
			this.TextBoxSenNazwa.Name = "TextBoxSenNazwa";
			this.TextBoxSenNazwa.Size = new Size(183, 20);
			this.TextBoxSenNazwa.TabIndex = 5;
			this.CBoxSensorType.DisplayMember = "Text";
			this.CBoxSensorType.DrawMode = DrawMode.OwnerDrawFixed;
			this.CBoxSensorType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CBoxSensorType.FormattingEnabled = true;
			this.CBoxSensorType.ItemHeight = 18;
			this.CBoxSensorType.Location = new Point(105, 52);
			this.CBoxSensorType.MaxDropDownItems = 14;
			this.CBoxSensorType.Name = "CBoxSensorType";
			this.CBoxSensorType.Size = new Size(183, 24);
			this.CBoxSensorType.TabIndex = 4;
			this.CBoxSensorType.SelectedIndexChanged += new EventHandler(this.CBoxSensorType_SelectedIndexChanged);
			this.LabelSenName.AutoSize = true;
			this.LabelSenName.Location = new Point(102, 105);
			this.LabelSenName.Name = "LabelSenName";
			this.LabelSenName.Size = new Size(158, 13);
			this.LabelSenName.TabIndex = 3;
			this.LabelSenName.Text = "LabelSenName Nazwa czujnika";
			this.LabelSensorType.AutoSize = true;
			this.LabelSensorType.Location = new Point(102, 33);
			this.LabelSensorType.Name = "LabelSensorType";
			this.LabelSensorType.Size = new Size(131, 13);
			this.LabelSensorType.TabIndex = 3;
			this.LabelSensorType.Text = "Wybierz typ czujnika aaaa";
			this.WizPageEntriesBinary.AntiAlias = false;
			this.WizPageEntriesBinary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			((PanelControl)this.WizPageEntriesBinary).Controls.Add(this.CheckNegOut);
			((PanelControl)this.WizPageEntriesBinary).Controls.Add(this.CheckNegIn);
			((PanelControl)this.WizPageEntriesBinary).Controls.Add(this.LabelEntriesBinary);
			((PanelControl)this.WizPageEntriesBinary).Controls.Add(this.EntriesBinary);
			this.WizPageEntriesBinary.Location = new Point(7, 72);
			this.WizPageEntriesBinary.Name = "WizPageEntriesBinary";
			this.WizPageEntriesBinary.PageDescription = "< Wizard step description >";
			this.WizPageEntriesBinary.PageTitle = "< Wizard step title >";
			((PanelControl)this.WizPageEntriesBinary).Size = new Size(542, 227);
			((PanelControl)this.WizPageEntriesBinary).Style.Class = "";
			((PanelControl)this.WizPageEntriesBinary).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageEntriesBinary).StyleMouseDown.Class = "";
			((PanelControl)this.WizPageEntriesBinary).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageEntriesBinary).StyleMouseOver.Class = "";
			((PanelControl)this.WizPageEntriesBinary).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizPageEntriesBinary.TabIndex = 10;
			this.CheckNegOut.AutoSize = true;
			this.CheckNegOut.Location = new Point(111, 148);
			this.CheckNegOut.Name = "CheckNegOut";
			this.CheckNegOut.Size = new Size(94, 17);
			this.CheckNegOut.TabIndex = 5;
			this.CheckNegOut.Text = "CheckNegOut";
			this.CheckNegOut.UseVisualStyleBackColor = true;
			this.CheckNegOut.Visible = false;
			this.CheckNegIn.AutoSize = true;
			this.CheckNegIn.Location = new Point(111, 125);
			this.CheckNegIn.Name = "CheckNegIn";
			this.CheckNegIn.Size = new Size(86, 17);
			this.CheckNegIn.TabIndex = 5;
			this.CheckNegIn.Text = "CheckNegIn";
			this.CheckNegIn.UseVisualStyleBackColor = true;
			this.LabelEntriesBinary.AutoSize = true;
			this.LabelEntriesBinary.Location = new Point(102, 33);
			this.LabelEntriesBinary.Name = "LabelEntriesBinary";
			this.LabelEntriesBinary.Size = new Size(174, 13);
			this.LabelEntriesBinary.TabIndex = 4;
			this.LabelEntriesBinary.Text = "---Wybierz numer wejścia binarnego";
			this.EntriesBinary.Count = 7;
			this.EntriesBinary.Location = new Point(83, 49);
			this.EntriesBinary.Name = "EntriesBinary";
			this.EntriesBinary.Size = new Size(316, 41);
			this.EntriesBinary.TabIndex = 0;
			this.WizPageEntriesAnalog.AntiAlias = false;
			this.WizPageEntriesAnalog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			((PanelControl)this.WizPageEntriesAnalog).Controls.Add(this.CheckNegAnalogOut);
			((PanelControl)this.WizPageEntriesAnalog).Controls.Add(this.LabelEntriesAnalog);
			((PanelControl)this.WizPageEntriesAnalog).Controls.Add(this.EntriesAnalog);
			this.WizPageEntriesAnalog.Location = new Point(7, 72);
			this.WizPageEntriesAnalog.Name = "WizPageEntriesAnalog";
			this.WizPageEntriesAnalog.PageDescription = "< Wizard step description >";
			this.WizPageEntriesAnalog.PageTitle = "< Wizard step title >";
			((PanelControl)this.WizPageEntriesAnalog).Size = new Size(542, 227);
			((PanelControl)this.WizPageEntriesAnalog).Style.Class = "";
			((PanelControl)this.WizPageEntriesAnalog).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageEntriesAnalog).StyleMouseDown.Class = "";
			((PanelControl)this.WizPageEntriesAnalog).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageEntriesAnalog).StyleMouseOver.Class = "";
			((PanelControl)this.WizPageEntriesAnalog).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizPageEntriesAnalog.TabIndex = 11;
			this.CheckNegAnalogOut.AutoSize = true;
			this.CheckNegAnalogOut.Location = new Point(105, 131);
			this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
			this.CheckNegAnalogOut.Size = new Size(112, 17);
			this.CheckNegAnalogOut.TabIndex = 9;
			this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
			this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
			this.LabelEntriesAnalog.AutoSize = true;
			this.LabelEntriesAnalog.Location = new Point(102, 36);
			this.LabelEntriesAnalog.Name = "LabelEntriesAnalog";
			this.LabelEntriesAnalog.Size = new Size(191, 13);
			this.LabelEntriesAnalog.TabIndex = 7;
			this.LabelEntriesAnalog.Text = "---Wybierz numer wejścia analogowego";
			this.EntriesAnalog.Count = 2;
			this.EntriesAnalog.Location = new Point(83, 52);
			this.EntriesAnalog.Name = "EntriesAnalog";
			this.EntriesAnalog.Size = new Size(229, 41);
			this.EntriesAnalog.TabIndex = 6;
			this.WizPageCompSensors.AntiAlias = false;
			this.WizPageCompSensors.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			((PanelControl)this.WizPageCompSensors).Controls.Add(this.comboBinaryAction1);
			((PanelControl)this.WizPageCompSensors).Controls.Add(this.BtnAddSensor);
			((PanelControl)this.WizPageCompSensors).Controls.Add(this.SensorsList);
			this.WizPageCompSensors.Location = new Point(7, 72);
			this.WizPageCompSensors.Name = "WizPageCompSensors";
			this.WizPageCompSensors.PageDescription = "< Wizard step description >";
			this.WizPageCompSensors.PageTitle = "< Wizard step title >";
			((PanelControl)this.WizPageCompSensors).Size = new Size(542, 227);
			((PanelControl)this.WizPageCompSensors).Style.Class = "";
			((PanelControl)this.WizPageCompSensors).Style.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageCompSensors).StyleMouseDown.Class = "";
			((PanelControl)this.WizPageCompSensors).StyleMouseDown.CornerType = eCornerType.Square;
			((PanelControl)this.WizPageCompSensors).StyleMouseOver.Class = "";
			((PanelControl)this.WizPageCompSensors).StyleMouseOver.CornerType = eCornerType.Square;
			this.WizPageCompSensors.TabIndex = 12;
			this.BtnAddSensor.AccessibleRole = AccessibleRole.PushButton;
			this.BtnAddSensor.ColorTable = eButtonColor.BlueOrb;
			this.BtnAddSensor.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.BtnAddSensor.Location = new Point(419, 149);
			this.BtnAddSensor.Name = "BtnAddSensor";
			this.BtnAddSensor.Shape = new RoundRectangleShapeDescriptor();
			this.BtnAddSensor.Size = new Size(20, 20);
			this.BtnAddSensor.TabIndex = 57;
			this.BtnAddSensor.Text = "...";
			this.BtnAddSensor.Click += new EventHandler(this.BtnAddSensor_Click);
			this.SensorsList.AccessibleRole = AccessibleRole.Outline;
			this.SensorsList.AllowDrop = true;
			this.SensorsList.BackColor = SystemColors.Window;
			this.SensorsList.BackgroundStyle.Class = "TreeBorderKey";
			this.SensorsList.BackgroundStyle.CornerType = eCornerType.Square;
			this.SensorsList.DragDropEnabled = false;
			this.SensorsList.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.SensorsList.Location = new Point(104, 12);
			this.SensorsList.Name = "SensorsList";
			this.SensorsList.Nodes.AddRange(new DevComponents.AdvTree.Node[] { this.node1 });
			this.SensorsList.NodesConnector = this.nodeConnector1;
			this.SensorsList.NodeStyle = this.elementStyle1;
			this.SensorsList.PathSeparator = ";";
			this.SensorsList.Size = new Size(309, 157);
			this.SensorsList.Styles.Add(this.elementStyle1);
			this.SensorsList.TabIndex = 56;
			this.SensorsList.Text = "devSensorsList1";
			this.node1.Expanded = true;
			this.node1.Name = "node1";
			this.node1.Text = "node1";
			this.nodeConnector1.LineColor = SystemColors.ControlText;
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = SystemColors.ControlText;
			this.comboBinaryAction1.DisplayMember = "Text";
			this.comboBinaryAction1.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBinaryAction1.DropDownHeight = 150;
			this.comboBinaryAction1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBinaryAction1.FormattingEnabled = true;
			this.comboBinaryAction1.IntegralHeight = false;
			this.comboBinaryAction1.ItemHeight = 14;
			this.comboBinaryAction1.Location = new Point(107, 186);
			this.comboBinaryAction1.MaxDropDownItems = 25;
			this.comboBinaryAction1.Name = "comboBinaryAction1";
			this.comboBinaryAction1.Size = new Size(100, 20);
			this.comboBinaryAction1.Sorted = true;
			this.comboBinaryAction1.Style = eDotNetBarStyle.VS2010;
			this.comboBinaryAction1.TabIndex = 58;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(556, 357);
			base.Controls.Add(this.WizardSensor);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FWizSensorStepp";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FWizDevice";
			this.WizardSensor.ResumeLayout(false);
			((PanelControl)this.WizardPageWelcome).ResumeLayout(false);
			((PanelControl)this.WizPageSenPlace).ResumeLayout(false);
			((PanelControl)this.WizPageSenPlace).PerformLayout();
			((PanelControl)this.WizPageSenType).ResumeLayout(false);
			((PanelControl)this.WizPageSenType).PerformLayout();
			((PanelControl)this.WizPageEntriesBinary).ResumeLayout(false);
			((PanelControl)this.WizPageEntriesBinary).PerformLayout();
			((PanelControl)this.WizPageEntriesAnalog).ResumeLayout(false);
			((PanelControl)this.WizPageEntriesAnalog).PerformLayout();
			((PanelControl)this.WizPageCompSensors).ResumeLayout(false);
			((ISupportInitialize)this.SensorsList).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Explicit interface members pass straight through to Form.ShowDialog.
		/// </summary>
		DialogResult IWizSensor.ShowDialog()
		{
			return ShowDialog();
		}

		DialogResult IWizSensor.ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner);
		}
	}
}
