/*
 * Runs a wizard that adds one sensor to a GosafePersonal device. The constructor stores the
 * device, localizes the UI and names the input selectors. Leaving the welcome page builds the list
 * of allowed sensor types into mSenTypesList and loads it into the type combo. Leaving the type
 * page disables occupied inputs and routes to the binary-input, analog-input or compound-members
 * page. Finish runs CheckData to turn the page controls into a BaseSensorSave, saves it for the
 * device, and posts a device update message only when the save returns a positive result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Shared.Communication3;

using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Devices.DevicesForms;

namespace Torlafen.Devices
{
	public partial class FWizSensorGosafePersonal : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
	{
		#region Constructor
		public FWizSensorGosafePersonal(BaseDevices devInfo)
		{
			// mDevice must be set before Localize, which reads mDevice.SerialNR for the form title
			// and description.
			mDevice = devInfo;
			InitializeComponent();
			Localize();

			bool isBinary = true;
			List<string> devInNames = new List<string>();
			// Indexes 1 to 7 give seven names, matching EntriesBinary.Count = 7 set in
			// InitializeComponent.
			for(int i = 1; i < 8; i++)
			{
				devInNames.Add(BaseDevices.GetDevInName(DeviceType.GosafePersonal, isBinary, i));
			}
			EntriesBinary.SetCustomNames(devInNames);

			isBinary = false;
			devInNames.Clear();
			// Indexes 1 to 5 give five names, matching EntriesAnalog.Count = 5; the list is
			// cleared and reused after the binary names were passed on.
			for(int i = 1; i < 6; i++)
			{
				devInNames.Add(BaseDevices.GetDevInName(DeviceType.GosafePersonal, isBinary, i));
			}
			EntriesAnalog.SetCustomNames(devInNames);
		}
		#endregion

		#region Private
		/// <summary>
		/// Holds the sensor types offered for the chosen kind; each *TypesGosafePersonal method
		/// clears and refills it before the combo is refreshed from it.
		/// </summary>
		private List<SensorTypes> mSenTypesList = new List<SensorTypes>();
		private BaseDevices mDevice;
		#endregion

		#region Private Properties
		/// <summary>
		/// Counts the device's existing internal sensors; returns 0 when no device was given.
		/// </summary>
		private Int32 IntSenCount
		{
			get
			{
				if(mDevice == null) return 0;
				Int32 cnt = 0;
				foreach(var sen in mDevice.SensorsList)
				{
					if(sen.Kind == Kinds.Internal) cnt++;
				}
				return cnt;
			}
		}
		/// <summary>
		/// Counts the device's existing extension sensors; returns 0 when no device was given.
		/// </summary>
		private Int32 ExtSenCount
		{
			get
			{
				if(mDevice == null) return 0;
				Int32 cnt = 0;
				foreach(var sen in mDevice.SensorsList)
				{
					if(sen.Kind == Kinds.Extension) cnt++;
				}
				return cnt;
			}
		}
		#endregion

		#region Called from Constructor
		public void Localize()
		{
			// With no localizer, the placeholder texts set in InitializeComponent stay visible.
			if(LC.Localizer != null)
			{
				Text = String.Format(LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR);

				// Wizard
				WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
				WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
				WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
				WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
				WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

				// Welcome
				LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
				LabelDesc.Text = String.Format(LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);
				LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

				// WizPageSenPlace
				WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
				WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
				RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
				RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
				RBComSens.Text = LC.Localizer["Devices.RBComSens"];

				// WizPageSenType
				WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
				WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
				LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
				LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];

				// WizPageEntriesBinary
				WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
				WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
				LabelEntriesAnalog.Text = LC.Localizer["Devices.LabelEntriesAnalog"];
				LabelEntriesBinary.Text = LC.Localizer["Devices.LabelEntriesBinary"];
				CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
				CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
				CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];

				// WizPageEntriesAnalog
				WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
				WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];

				// WizPageCompSensors
				WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
				WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
			}
		}
		Boolean CheckData(ref BaseSensorSave dat)
		{
			// Each radio button is tested in turn, so the last checked one wins; with none
			// checked, Kind keeps its value from the BaseSensorSave constructor.
			if(RBIntSens.Checked) dat.Kind = Kinds.Internal;
			if(RBExtSens.Checked) dat.Kind = Kinds.Extension;
			if(RBComSens.Checked) dat.Kind = Kinds.Compound;


			// Checks run in a fixed order and stop at the first failure, each with its own
			// warning, so the user fixes one field at a time.
			if(CBoxSensorType.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"],
					   MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();

			// Emptiness is tested on the raw text; the value stored is the trimmed text.
			if(TextBoxSenNazwa.Text == "")
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"],
					   MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			dat.PlaceName = TextBoxSenNazwa.Text.Trim();

			// InNr of 0 means no input was picked. Negation flags use +1 for checked and -1 for
			// unchecked.
			if(dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				Int32 devIn = EntriesBinary.InNr;
				if(devIn == 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
						   MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return false;
				}
				dat.DevInIndex = devIn;
				if(CheckNegIn.Checked) dat.InNegation = +1;
				else dat.InNegation = -1;
				if(CheckNegOut.Checked) dat.OutNegation = +1;
				else dat.OutNegation = -1;
			}

			// Analog sensors of any kind take their output negation from CheckNegAnalogOut,
			// overwriting nothing set above, since the binary branch did not run.
			if(!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				if(CheckNegAnalogOut.Checked) dat.OutNegation = +1;
				else dat.OutNegation = -1;
			}

			if(dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				Int32 devIn = EntriesAnalog.InNr;
				if(devIn == 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
						   MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return false;
				}
				dat.DevInIndex = devIn;


			}
			if(dat.Kind == Kinds.Compound)
			{
				// A compound sensor needs at least two member sensors.
				if(SensorsList.MainList.Count < 2)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"],
						   MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return false;
				}
				dat.CompoundSensors = SensorsList.MainList;
				// For selected global ID 2002, Params is built from the action combo with a
				// one-based index, SelectedIndex 0 giving 1. Because Params is then non-empty, the
				// default negation params below are skipped.
				if(((Int32)CBoxSensorType.GetSelectedGlobalID()) == 2002)
				{
					dat.Params = new XmlSensorParams().GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
				}
			}

			// Connection info is built for every kind, from whatever DevInIndex holds, which is
			// the picked input for extension sensors.
			dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind,
															dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0);
			if(String.IsNullOrEmpty(dat.Params))
			{
				dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
			}
			return true;
		}
		Boolean InternalTypesGosafePersonal()
		{
			mSenTypesList.Clear();
			// At four or more internal sensors the wizard refuses to continue.
			if(IntSenCount >= 4)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			// Only types not yet present as internal sensors are offered. Example: a device that
			// already has an internal TempWew sensor gets DrzHam, PodPal and NapZas.
			if(!FindType(SensorTypes.DrzHam, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.DrzHam);
			if(!FindType(SensorTypes.PodPal, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.PodPal);
			if(!FindType(SensorTypes.TempWew, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.TempWew);
			if(!FindType(SensorTypes.NapZas, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.NapZas);
			return true;
		}
		/// <summary>
		/// Offers a fixed set of three compound types and never refuses, so the cancel branch in
		/// WizardSensor_WizardPageChanging is not reached for compound sensors.
		/// </summary>
		Boolean CompoundTypesGosafePersonal()
		{
			mSenTypesList.Clear();
			mSenTypesList.Add(SensorTypes.DrzwiMetZew);
			mSenTypesList.Add(SensorTypes.DrzwiMetWew);
			mSenTypesList.Add(SensorTypes.CBAl);
			return true;
		}
		/// <summary>
		/// Matches on both type ID and kind, so a sensor of the same type but a different kind does
		/// not count.
		/// </summary>
		Boolean FindType(SensorTypes type, Kinds kind)
		{
			foreach(var sen in mDevice.SensorsList)
			{
				if(sen.TypeGlobalID == (int)type && sen.Kind == kind) return true;
			}
			return false;
		}
		Boolean ExtensionTypesGosafePersonal()
		{
			mSenTypesList.Clear();
			mSenTypesList.Clear();
			// At twelve or more extension sensors the wizard refuses to continue; unlike the
			// internal limit, this shows an error rather than a warning.
			if(ExtSenCount >= 12)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			mSenTypesList.Add(SensorTypes.PirWew);
			mSenTypesList.Add(SensorTypes.PirZew);
			mSenTypesList.Add(SensorTypes.Wibracyjny);
			mSenTypesList.Add(SensorTypes.ImpulsowyTlumiony);
			mSenTypesList.Add(SensorTypes.Sejsmiczny);
			mSenTypesList.Add(SensorTypes.AntySabota);
			mSenTypesList.Add(SensorTypes.ProgramowySw);
			mSenTypesList.Add(SensorTypes.DygaoszeniowyZew);
			mSenTypesList.Add(SensorTypes.Podczerwien);
			mSenTypesList.Add(SensorTypes.PirTryple);
			mSenTypesList.Add(SensorTypes.DrzPanikaNapad);
			mSenTypesList.Add(SensorTypes.DrzAbon);
			mSenTypesList.Add(SensorTypes.DrzPrzegroda);
			mSenTypesList.Add(SensorTypes.DrzPanikaNapadMalaBlokada);
			return true;
		}
		void DisableBusyInGosafePersonal()
		{
			List<int> binaryEntries = new List<int>();
			List<int> analogEntries = new List<int>();
			// Collects the inputs already used by extension sensors, split by whether the sensor
			// type is binary.
			foreach(var sen in mDevice.SensorsList)
			{
				if(sen.Kind == Kinds.Extension)
				{
					if(BaseSensor.SensorIsBinary((SensorTypes)sen.TypeGlobalID.Value))
					{
						binaryEntries.Add(sen.DevInIndex);
					}
					else
					{
						analogEntries.Add(sen.DevInIndex);
					}
				}
			}
			// Input 2 is always disabled. Input 1 is disabled unless the selected global ID is 16;
			// for 16, inputs 3 to 9 are disabled instead. Example: with ID 16 and no extension
			// sensors, only binary input 1 of the seven stays selectable.
			Int32 compoundSen = CBoxSensorType.GetSelectedGlobalID();
			if(compoundSen != 16)
			{
				binaryEntries.Add(1);
			}
			binaryEntries.Add(2);
			if(compoundSen == 16)
			{
				binaryEntries.Add(3); binaryEntries.Add(4); binaryEntries.Add(5);
				binaryEntries.Add(6); binaryEntries.Add(7); binaryEntries.Add(8);
				binaryEntries.Add(9);
			}
			EntriesBinary.DisableItems(binaryEntries.ToArray());
			EntriesAnalog.DisableItems(analogEntries.ToArray());
		}
		#endregion

		#region Public
		/// <summary>
		/// Loads the full type list; the page-change handler later replaces it with the filtered
		/// mSenTypesList.
		/// </summary>
		public bool InitContent()
		{
			// wypelnienie combo zczujnikami
			CBoxSensorType.RefreshCombo();

			return true;
		}
		#endregion

		private void WizardSensor_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void WizardSensor_WizardPageChanging(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
		{
			// Only forward moves are handled; Back uses the wizard's default page order.
			if(e.PageChangeSource == DevComponents.DotNetBar.eWizardPageChangeSource.NextButton)
			{
				// The button settings inside each branch apply to the wizard's default next page;
				// the assignment of WizPageSenType below then redirects, skipping WizPageSenPlace,
				// so the kind in effect is whichever radio button is checked at that moment
				// (RBIntSens by default).
				if(e.OldPage == WizardPageWelcome)
				{
					if(RBIntSens.Checked)
					{
						if(!InternalTypesGosafePersonal())
						{
							// A full device cancels the page change, keeping the user on the
							// welcome page.
							e.Cancel = true;
							return;
						}
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					if(RBExtSens.Checked)
					{
						if(!ExtensionTypesGosafePersonal())
						{
							e.Cancel = true;
							return;
						}
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					if(RBComSens.Checked)
					{
						if(!CompoundTypesGosafePersonal())
						{
							e.Cancel = true;
							return;
						}
						SensorsList.Nodes.Clear();
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					e.NewPage = WizPageSenType;
					e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
					e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
				}
				if(e.OldPage == WizPageSenType)
				{
					// Runs before the next page is chosen, so both input selectors already show
					// occupied inputs as disabled.
					DisableBusyInGosafePersonal();
					
					SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
					if(RBComSens.Checked)	// czujnik sklajdany
					{
						e.NewPage = WizPageCompSensors;
						// Clearing the list here restarts member selection each time the type page
						// is left.
						SensorsList.Nodes.Clear();
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						// The action combo only matters for CBAl, whose params CheckData builds
						// from it.
						comboBinaryAction1.Visible = (type == SensorTypes.CBAl);
					}
					else if(BaseSensor.SensorIsBinary(type))
					{
						e.NewPage = WizPageEntriesBinary;
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
					}
					else
					{
						e.NewPage = WizPageEntriesAnalog;
					}
				}
				// Also covers the analog page, whose branch above only picks the page.
				if(e.NewPage == WizPageEntriesAnalog || e.NewPage == WizPageEntriesBinary)
				{
					e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
					e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
				}
			}
		}

		private void WizardSensor_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closes only on Yes; e.Cancel is left untouched.
			if(TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
				   MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				Close();
			}
		}

		private void WizardSensor_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			BaseSensorSave dat = new BaseSensorSave();
			if(CheckData(ref dat))
			{
				// A non-positive save result keeps the form open with no message, leaving the user
				// on the current page.
				if(dat.Save((int)mDevice.IdDevice) > 0)
				{
					// Tells listeners that the device card file changed, so other views can reload
					// it.
					AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.Devices, ModTypes.Update, -1, AGS.ApplicationToken),
										typeof(MSG_CardFileMsgReply));
					DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
				}
			}

		}

		private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(CBoxSensorType.SelectedItem != null)
			{
				// Proposes the type's display text as the sensor name; any earlier typed name is
				// overwritten.
				TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();
				if(RBExtSens.Checked || RBComSens.Checked)
				{
					WizPageSenType.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
				}
			}
		}

		private void WizardSensor_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AGS.ShowHelp(this, "FWizSensor");
		}
		#region Dodawanie czujnika do złożonego
		private void BtnAddSensor_Click(object sender, EventArgs e)
		{
			// pytanie o czu9jnik
			FSensorChoice box = new FSensorChoice();
			box.Device = mDevice;
			// Passing the current members lets the chooser know which sensors are already used.
			box.UsedSensors = SensorsList.MainList;
			SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
			// For CBAl only binary sensors may be chosen as members.
			box.OnlyBinarySensors = (type == SensorTypes.CBAl);
			if(box.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if(box.SelSensor != null)
				{
					// dopisanie do listy
					SensorsList.Add(box.SelSensor);
				}
			}
			// Finish is switched to Auto once more than one member is listed; CheckData still
			// enforces the minimum of two on save.
			if(SensorsList.Nodes.Count > 1)
			{
				WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
			}
			else
			{
				WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			}
		}
		#endregion

		#region IFromPlugin etc
		public FormInfo Info
		{
			get;
			set;
		}

		public System.Drawing.Icon FormIcon
		{
			// This form supplies no icon or images to the plugin host.
			get { return null; }
		}

		public Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}

		#endregion

		#region IWizSensor

		/// <summary>
		/// Explicit implementations forward to Form.ShowDialog so callers holding an IWizSensor can
		/// show the form modally.
		/// </summary>
		System.Windows.Forms.DialogResult IWizSensor.ShowDialog()
		{
			return this.ShowDialog();
		}

		System.Windows.Forms.DialogResult IWizSensor.ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			return this.ShowDialog(owner);
		}

		#endregion
	}
}
