/*
 * Runs a multi-page wizard that adds one new sensor, internal, external or compound, to the device
 * passed to the constructor, then saves it and posts a new-data notice. Leaving the place page
 * fills mSenTypesList with the types allowed for the chosen kind, checking the device's existing
 * sensors against per-kind limits, and loads those types into the type combo.
 * WizardSensor_WizardPageChanging then sends Next from the type page to the input page for binary
 * types, the telemetric page for other types, or the component page for compound sensors, and
 * disables inputs and positions the device already uses. Finish calls CheckData, which validates
 * the pages and fills a BaseSensorSave with kind, type, name, connection XML and parameter XML.
 * Only a positive Save result closes the form with DialogResult.OK.
 */
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using FentaTo.Communication;
using Torlafen.Devices.DevicesForms;
using Shared.Communication3;
using System.Collections.Generic;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Devices
{
	/// <summary>
	/// Kreator edycji czujnika temperatury
	/// </summary>
	public class FWizSensorOnline : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
	{
		/// <summary>
		/// Types offered in the type combo for the chosen kind. Each Next from the place page
		/// rebuilds this list through InternalTypesOffline, ExtensionTypesOffline or
		/// CompoundTypesOnline, and the list is then handed to CBoxSensorType.RefreshCombo.
		/// </summary>
		private List<SensorTypes> mSenTypesList = new List<SensorTypes>();
		/// <summary>
		/// Device that receives the new sensor. Its SensorsList drives the kind counts, FindType,
		/// and the busy inputs and telemetry positions. Its IdDevice is the key passed to Save.
		/// Only the two count properties guard against null; the other readers dereference it
		/// directly.
		/// </summary>
		private BaseDevices mDevice;

		/// <summary>
		/// Container that the designer passes to the CBoxSensorType constructor; Dispose releases
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Wizard WizardSensor;
		private DevComponents.DotNetBar.WizardPage WizardPageWelcome;
		private System.Windows.Forms.Label LabelWelcome;
		private System.Windows.Forms.Label LabelDesc;
		private System.Windows.Forms.Label LabelNextInfo;
		private DevComponents.DotNetBar.WizardPage WizPageSenPlace;
		private DevComponents.DotNetBar.WizardPage WizPageSenType;
		/// <summary>
		/// Its selection supplies the type id and the default name, decides which page follows the
		/// type page, and gives the default telemetry length.
		/// </summary>
		private Torlafen.CommonComp.ComboSensorsTypes CBoxSensorType;
		private System.Windows.Forms.Label LabelSensorType;
		private System.Windows.Forms.RadioButton RBExtSens;
		private System.Windows.Forms.RadioButton RBIntSens;
		private DevComponents.DotNetBar.WizardPage WizPageDevIn;
		/// <summary>
		/// Input picker for binary sensors; CheckData reads InNr from it, and DisableBusyIn marks
		/// the inputs that are already taken.
		/// </summary>
		private Torlafen.Devices.DevicesForms.DeviceInNumbers DevInNrCtrl;
		private System.Windows.Forms.Label LabelDevInNumber;
		private System.Windows.Forms.Label LabelSenName;
		private System.Windows.Forms.TextBox TextBoxSenNazwa;
		private DevComponents.DotNetBar.WizardPage WizPageTelemetric;
		/// <summary>
		/// Telemetry position picker; CheckData requires a Position of at least 0 and a Length of
		/// at least 1 before copying both into the save structure.
		/// </summary>
		private Torlafen.Devices.DevicesForms.TelemetricData TelemetricData1;
		private System.Windows.Forms.Label LabelDefLen;
		private System.Windows.Forms.CheckBox CheckNegOut;
		private System.Windows.Forms.CheckBox CheckNegIn;
		private DevComponents.DotNetBar.WizardPage WizPageCompSensors;
		private DevComponents.DotNetBar.ButtonX BtnAddSensor;
		/// <summary>
		/// Components of a compound sensor. CheckData reads MainList, while BtnAddSensor_Click
		/// counts Nodes to set the Finish button.
		/// </summary>
		private DevSensorsList SensorsList;
		/// <summary>
		/// Placeholder node that the designer puts into SensorsList; it is cleared whenever the
		/// compound path is taken.
		/// </summary>
		private DevComponents.AdvTree.Node node1;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private System.Windows.Forms.RadioButton RBComSens;
		private System.Windows.Forms.CheckBox CheckNegAnalogOut;
		/// <summary>
		/// AND/OR/XOR choice for a CBS sensor; the type page hides it for every other type.
		/// </summary>
		private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;

		/// <summary>
		/// Number of existing sensors of kind Internal on the device; InternalTypesOffline refuses
		/// to add another once this reaches 3.
		/// </summary>
		private int IntSenCount
		{
			get
			{
				// Returns 0 when no device was given.
				if (mDevice == null)
					return 0;

				int Cnt = 0;
				foreach (BaseSensor Item in mDevice.SensorsList)
					if (Item.Kind == Kinds.Internal)
						Cnt++;
				return Cnt;
			}
		}

		/// <summary>
		/// Number of existing sensors of kind Extension on the device; ExtensionTypesOffline
		/// refuses to add another once this reaches 20.
		/// </summary>
		private int ExtSenCount
		{
			get
			{
				// Returns 0 when no device was given.
				if (mDevice == null)
					return 0;

				int Cnt = 0;
				foreach (BaseSensor Item in mDevice.SensorsList)
					if (Item.Kind == Kinds.Extension)
						Cnt++;
				return Cnt;
			}
		}
		//*************************************************************************
		public FWizSensorOnline(BaseDevices devInfo)
		{
			mDevice = devInfo;
			InitializeComponent();

			Localize();

			// Replaces the designer's two items so that XOR is offered too. The order AND, OR, XOR
			// must stay fixed because CheckData turns the selected index into the CBS parameter.
			// The designer also sorts this combo, and that order is already alphabetical.
			comboBinaryAction1.Items.Clear();
			comboBinaryAction1.Items.AddRange(new object[] { "AND", "OR", "XOR" });

			// Display names for device inputs 1 to 8, in input order.
			List<string> DefNames = new List<string>(new string[]{BaseDevices.GetDevInName(DeviceType.OnlineEWPTT, 1)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,2)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,3)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,4)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,5)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,6)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,7)
			,BaseDevices.GetDevInName(DeviceType.OnlineEWPTT,8)});

			// Relabels the choices of DevInNrCtrl with the eight names built above.
			DevInNrCtrl.SetCustomNames(DefNames);
		}
		//*************************************************************************
		//Interfejs IFormPlugin
		public FormInfo Info { get; set; }

		/// <summary>
		/// FormIcon and FormImages both return null, so this form supplies no icon or images
		/// through IFormPlugin.
		/// </summary>
		public System.Drawing.Icon FormIcon
		{
			get { return null; }
		}

		public Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}
		//*************************************************************************
		// Interfejs ILocalizable
		public void Localize()
		{
			// With no localizer the whole method does nothing, and the designer's placeholder
			// texts stay on the pages and in the title.
			if (LC.Localizer != null)
			{
				// Uses mDevice, so the constructor must assign it before calling Localize, and
				// Localize must follow InitializeComponent.
				Text = string.Format(LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR);
				WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
				WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
				// The Finish button gets the save caption, because Finish is where
				// WizardSensor_FinishButtonClick validates and saves the sensor.
				WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
				WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
				WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

				//Informacje
				LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
				// Like the window title, the welcome description includes the device serial
				// number.
				LabelDesc.Text = string.Format(LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);
				LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
				////Miejsce czujnika
				WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
				WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
				RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
				RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
				RBComSens.Text = LC.Localizer["Devices.RBComSens"];
				////Typ i nazwa czujnika
				WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
				WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
				LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
				LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];
				////Wejście
				WizPageDevIn.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
				WizPageDevIn.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
				LabelDevInNumber.Text = LC.Localizer["Devices.LabelDevInNumber"];
				CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
				CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
				// Reuses the CheckNegOut text key. On the telemetric page this box supplies
				// OutNegation for non-binary types in CheckData.
				CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];
				////Miejsce pomiaru
				WizPageTelemetric.PageDescription = LC.Localizer["Devices.WizardPageTelemetricDesc"];
				WizPageTelemetric.PageTitle = LC.Localizer["Devices.WizardPageTelemetricTile"];
				////Czujniki proste
				WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
				WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
			}
		}
		//*************************************************************************
		/// <summary>
		/// Sprawdź poprawność wszystkich danych
		/// </summary>
		/// <param name="dat">struktura z informacjami o nowym czujniku externtalnym</param>
		/// <returns>-</returns>
		private bool CheckData(ref BaseSensorSave dat)
		{
			// If no radio button is checked, Kind keeps the value BaseSensorSave starts with. The
			// designer checks RBExtSens by default.
			if(RBIntSens.Checked)
				dat.Kind = Kinds.Internal;
			if (RBExtSens.Checked)
				dat.Kind = Kinds.Extension;
			if (RBComSens.Checked)
				dat.Kind = Kinds.Compound;

			// Typ czujnika
			if(CBoxSensorType.SelectedIndex == -1)
			{
				// Each failed check shows a warning and returns false at once, so later checks are
				// not reached. The finish handler then leaves the form open.
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"],
					LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			// Later steps use dat.TypeGlobalID.Value to classify the type as binary or analog.
			dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();

			//Nazwa			
			if (TextBoxSenNazwa.Text == "")
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"],
					LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			// The emptiness check above tests the untrimmed text, and the stored name is trimmed.
			dat.PlaceName = TextBoxSenNazwa.Text.Trim();

			//Numer wejścia
			if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				int InNr = DevInNrCtrl.InNr;
				// An input number of 0 means no input was chosen. The selectable inputs are 1 to
				// 8, matching the names set in the constructor.
				if (InNr == 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"],
						LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
					return false;
				}
				// Only external sensors of a binary type reach this block. For any other kind or
				// type, DevIndex and InNegation keep the values BaseSensorSave starts with, and
				// GetConnInfoXml still receives them below.
				dat.DevInIndex = InNr;
				//negacja
				if (CheckNegIn.Checked)
					dat.InNegation = 1;
				else
					dat.InNegation = -1;
				// CheckNegOut is hidden in the designer and is never checked in this form, so
				// binary external sensors get OutNegation -1 here.
				if (CheckNegOut.Checked)
					dat.OutNegation = 1;
				else
					dat.OutNegation = -1;
			}

			//negacja analogowa
			if (!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				// Runs for every non-binary type, including compound sensors, which never see this
				// box, so their OutNegation comes from whatever state the box is in.
				if (CheckNegAnalogOut.Checked)
					dat.OutNegation = 1;
				else
					dat.OutNegation = -1;
			}

			//miejsce pomiaru
			if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
			{
				// Only external analog sensors store a telemetry position. The length must be at
				// least 1 and the start at least 0.
				if (TelemetricData1.Length <= 0 || TelemetricData1.Position < 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrTelemetric"],
						LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
					return false;
				}
				// These are the same two fields that DisableTelemPos reads from the device's
				// existing sensors to disable positions already taken.
				dat.TlmStartPos = TelemetricData1.Position;
				dat.TlmLength = TelemetricData1.Length;
			}

			// Czujniki składowe i powiązane parametry
			if (dat.Kind == Kinds.Compound)
			{
				// A compound sensor needs at least two components. BtnAddSensor_Click keys the
				// Finish button state to the same threshold.
				if (SensorsList.MainList.Count < 2)
				{
					// The count is taken from MainList, the components added through
					// BtnAddSensor_Click.
					TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"],
										LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
					return false;
				}
				dat.CompoundSensors = SensorsList.MainList;

				//W przypadku ogólnego CBS przypisz odpowiednie parametry
				if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.CBS)
				{
					if (comboBinaryAction1.SelectedIndex == -1)
					{
						TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"],
							LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
						return false;
					}
					// SelectedIndex + 1 turns the constructor's fixed order into the parameter:
					// AND at index 0 gives 1, OR gives 2, XOR gives 3.
					dat.Params = new XmlSensorParams().GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
				}
			}

			//Połączenie
			dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0);
			//Parametry w przypadku gdy nie zostały ustawione
			if (string.IsNullOrEmpty(dat.Params))
				dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
			// A CBS sensor reaches this point with Params already filled, so the IsNullOrEmpty
			// test skips GetParamsXml and its negation values are not added to the parameters.
			return true;
		}
		//*************************************************************************
		/// <summary>
		/// Określ typy czujników wewnętrznych możliwych do dodania 
		/// </summary>
		/// <returns>false - osiągnięt maksymalna ilość czujników danego typu na urdzeniu</returns>
		private bool InternalTypesOffline()
		{
			// Cleared first so that types left from an earlier visit to this page never survive a
			// rejection.
			mSenTypesList.Clear();
			//typy czujników wewnetrzynych
			if(3 <= IntSenCount)
			{
				// With three or more internal sensors already on the device, the user is warned
				// and the caller cancels the page change, keeping the wizard on the place page.
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"],
					LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}

			//Dodaj do listy dostępnych typów czujników wewnętrznych 
			if (!FindType(SensorTypes.TSE_SCALE, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.TSE_SCALE);
			// Each internal type is offered only while the device has no internal sensor of that
			// type. For example, with a TSE_SCALE already present, the combo lists only V_ANALOGE
			// and V_USTAW_TSE.
			if (!FindType(SensorTypes.V_ANALOGE, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.V_ANALOGE);
			if (!FindType(SensorTypes.V_USTAW_TSE, Kinds.Internal))
				mSenTypesList.Add(SensorTypes.V_USTAW_TSE);

			// True is returned even if all three types were filtered out and the list is empty.
			return true;
		}
		//*************************************************************************
		private bool CompoundTypesOnline()
		{
			// The compound list does not depend on the device, and no count limit applies to
			// compound sensors here.
			mSenTypesList.Clear();
			//Czujniki ogolnego przeznaczenia COSA,COSL,CBS
			mSenTypesList.Add(SensorTypes.COSL);
			mSenTypesList.Add(SensorTypes.COSA);
			mSenTypesList.Add(SensorTypes.CBS);

			return true;
		}
		//*************************************************************************
		private bool FindType(SensorTypes type, Kinds kind)
		{
			// Matches on both type and kind, so an external sensor of the same type does not block
			// an internal one. Needs mDevice to be non-null.
			foreach (BaseSensor Item in mDevice.SensorsList)
				if (Item.TypeGlobalID == (int)type
					&& Item.Kind == kind)
					return true;
			// False when no sensor matches both values, including when the device has no sensors.
			return false;
		}
		//*************************************************************************
		/// <summary>
		/// Określ typy czujników zewnętrznych możliwych do dodania 
		/// </summary>
		/// <returns>false - osiągnięto maksymalna ilość czujników zewnętrznych</returns>
		private bool ExtensionTypesOffline()
		{
			mSenTypesList.Clear();
			mSenTypesList.Clear();
			// At most 20 external sensors. Unlike internal types, the same external type may be
			// added many times.
			if(20 <= ExtSenCount)
			{
				// Unlike the internal limit, this one is shown with an error title and icon rather
				// than a warning.
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			//Dodaj do listy dostępnych typów czujników zewnętrznych
			mSenTypesList.Add(SensorTypes.Binary);
			// The same fixed list is loaded on every visit, whatever external types the device
			// already has.
			mSenTypesList.Add(SensorTypes.BinaryNeg);
			mSenTypesList.Add(SensorTypes.v_imp_precyz);
			mSenTypesList.Add(SensorTypes.ZESx);
			mSenTypesList.Add(SensorTypes.RTHP);
			mSenTypesList.Add(SensorTypes.ZESx02);
			mSenTypesList.Add(SensorTypes.AMRT1);
			mSenTypesList.Add(SensorTypes.v_imp_struna);
			mSenTypesList.Add(SensorTypes.TIN);
			mSenTypesList.Add(SensorTypes.THP);
			mSenTypesList.Add(SensorTypes.LAS12);
			mSenTypesList.Add(SensorTypes.ST2);
			mSenTypesList.Add(SensorTypes.RadexVU);
			mSenTypesList.Add(SensorTypes.RadexRU);
			mSenTypesList.Add(SensorTypes.DES07);
			mSenTypesList.Add(SensorTypes.RADEX);
			mSenTypesList.Add(SensorTypes.HR2010);
			mSenTypesList.Add(SensorTypes.HR2012);
			mSenTypesList.Add(SensorTypes.COR);

			return true;
		}
		//****************************************************
		/// <summary>
		/// Sprawdza/odznacza zajęte i zablokowane wejścia
		/// </summary>
		private void DisableBusyIn()
		{
			// Inputs of existing external sensors are collected here. A repeated DevInIndex is
			// passed to DisableItems as many times as it occurs.
			List<int> Indeksy = new List<int>();

			foreach (BaseSensor Item in mDevice.SensorsList)
			{
				// Only external sensors occupy device inputs. A DevInIndex on any other kind is
				// ignored.
				if (Item.Kind == Kinds.Extension)
					Indeksy.Add(Item.DevInIndex);
			}

			// Runs on every Next from the type page and rebuilds the list from mDevice each time.
			DevInNrCtrl.DisableItems(Indeksy.ToArray());
		}
		//***************************************************************************
		/// <summary>
		/// Sprawdza/odznacza zajęte /zablokowane numery pozycji pomiaru
		/// </summary>
		private void DisableTelemPos()
		{
			// Collects every telemetry position already covered by a sensor on the device.
			List<int> Number = new List<int>();

			foreach (BaseSensor Item in mDevice.SensorsList)
			{
				int Len = Item.TlmLength;
				int Start = Item.TlmStartPos;

				// Every sensor with a valid range blocks positions, whatever its kind. For
				// example, Start 4 and Len 2 disable positions 4 and 5. Overlapping ranges add the
				// same number more than once.
				if (Start >= 0 && Len > 0)
				{
					for (int i = Start; i < Start + Len; i++)
						Number.Add(i);
				}
			}

			// The full list, duplicates included, goes to DisableBtns. The caller runs this after
			// ClearChecks and after setting DefLength.
			TelemetricData1.DisableBtns(Number.ToArray());
		}
		//*************************************************************************
		/// <summary>
		/// Wczytaj informacje o typach czujników
		/// </summary>
		/// <returns>-</returns>
		public bool InitContent()
		{
			//Wczytaj informacje o wszystkich typach czujników
			CBoxSensorType.RefreshCombo();
			// Always returns true. The combo starts with every type, and leaving the place page
			// later narrows it with RefreshCombo(mSenTypesList).
			return true;
		}
		//*************************************************************************
		private void WizardSensor_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		//*************************************************************************
		private void WizardSensor_WizardPageChanging(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
		{
			// Only forward moves are handled. Going Back leaves the lists, checks and button
			// states as they were.
			if (e.PageChangeSource == DevComponents.DotNetBar.eWizardPageChangeSource.NextButton)
			{
				////Miejsce czujnika
				if (e.OldPage == WizPageSenPlace)
				{
					// Czujnik wewnętrzny
					if (RBIntSens.Checked)
					{
						//Odczytaj wszystkie możliwe, do dodania czujniki wewnętrzne
						if (!InternalTypesOffline())
						{
							// Cancelling keeps the wizard on the place page. InternalTypesOffline
							// has already shown the reason.
							e.Cancel = true;
							return;
						}
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						// Internal sensors get Finish state Auto on the type page, while the
						// external and compound branches below set it to True.
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
						//Załaduj listę rojektów czujników
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}

					// Czujnik zewnętrzny
					if (RBExtSens.Checked)
					{
						//Odczytaj wszystkie możliwe, do dodania czujniki zewnętrzne
						if (!ExtensionTypesOffline())
						{
							e.Cancel = true;
							return;
						}
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						// The type page gets Next and Finish both set to True for an external
						// sensor.
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						//Załaduj listę projektów czujników
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
					// Czujnik złożony
					if(RBComSens.Checked)
					{
						//Określ które typy czujników ogólnego przeznaczenia mogą być wybrane
						if (!CompoundTypesOnline())
						{
							e.Cancel = true;
							return;
						}
						// Also removes the designer's placeholder node1, so SensorsList starts
						// empty.
						SensorsList.Nodes.Clear();
						//Załaduj listę projektów czujników
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						// The same button states as for an external sensor are applied to the type
						// page.
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						CBoxSensorType.RefreshCombo(mSenTypesList);
					}
				}
				////Informacje
				if (e.OldPage == WizardPageWelcome)
				{
					// Leaving the welcome page sets the place page's buttons: Next to Auto and
					// Finish to True.
					e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
					e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
				}
				////Typ i nazwa 
				if (e.OldPage == WizPageSenType)
				{
					// Runs for every kind before the branch. Inputs used by external sensors are
					// disabled even when the new page will not show them.
					DisableBusyIn();
					// Read once here and used by both branches below, including the CBS test that
					// shows comboBinaryAction1.
					SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
					// Czujnik złożony
					if (RBComSens.Checked)
					{
						// Overriding NewPage skips pages in the designer order (welcome, place,
						// type, input, telemetric, compound). This is why a compound sensor never
						// sees the input or telemetric page.
						e.NewPage = WizPageCompSensors;
						// Clears the component list on every Next from the type page. Going Back
						// and then Next again drops any components already chosen.
						SensorsList.Nodes.Clear();
						e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
						//W przypadku gdy wybrano typ CBS pokaż dodatkowe kontrolki
						comboBinaryAction1.Visible = (type == SensorTypes.CBS);
					}
					// Czujnik standardowy
					else
					{
						// Czujnik binarny, Uswaz kartę miejsce pomiaru
						if (BaseSensor.SensorIsBinary(type))
						{
							// Binary types go to the input page whatever kind was chosen. All
							// other types go to the telemetric page, internal ones included.
							e.NewPage = WizPageDevIn;
							// Internal and external binary types both come here. CheckData still
							// stores the input only for external ones.
							e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
							e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
						}
						//Czujnik analogowy
						else
							e.NewPage = WizPageTelemetric;
					}
				}
				////Miejsce pomiaru
				if (e.NewPage == WizPageTelemetric || e.NewPage == WizPageDevIn)
				{
					// The test is by destination, so it also covers Next from the input page,
					// which moves on in page order to the telemetric page.
					e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
					e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;

				}
				if (e.NewPage == WizPageTelemetric)
				{
					// Reset on every entry, because the page may be reached again with a different
					// type.
					TelemetricData1.ClearChecks();
					// The type is read again here because this page can be reached from the input
					// page as well as from the type page.
					SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
					// For example, THP gives a DefLength of 3, and the label shows the selected
					// type name with 3. ZESx gives 2.
					TelemetricData1.DefLength = GetDefaultLen(type);
					// A default length of 0, as for binary and unlisted types, blanks the hint.
					if (TelemetricData1.DefLength > 0)
						LabelDefLen.Text = string.Format(LC.Localizer["Devices.LabelDefLen"], CBoxSensorType.GetSelectedName(), TelemetricData1.DefLength);
					else
						LabelDefLen.Text = "";

					// Taken positions are applied on every entry, after the control has been reset
					// above.
					DisableTelemPos();
				}
			}

		}
		//*************************************************************************
		private void WizardSensor_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// On No the wizard stays as it is. On Yes the form closes without setting
			// DialogResult, which a ShowDialog caller sees as Cancel.
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				this.Close();
			}
		}
		//*************************************************************************
		/// <summary>
		/// Zapisz dane
		/// </summary>
		private void WizardSensor_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A fresh structure on each click, so nothing from a rejected attempt carries into the
			// next one.
			BaseSensorSave nsen = new BaseSensorSave();
			// CheckData shows its own message when it fails, so nothing more is done here in that
			// case.
			if (CheckData(ref nsen))
			{
				// Only a positive result counts as saved. Otherwise the form stays open with the
				// entered data, and no notice is sent.
				if (nsen.Save(mDevice.IdDevice.Value) > 0)
				{
					// Wysyłanie komunikatu "powiadomienie" o istnieniu nowych danych w bazie
					AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.Sensors, ModTypes.New, -1, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));

					// OK is set before Close so that the caller can tell a saved sensor apart from
					// a cancelled wizard.
					DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}
		//*************************************************************************
		private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When the selection is cleared, SelectedItem is null, and the name and button state
			// are left as they are.
			if (CBoxSensorType.SelectedItem != null)
			{
				// Every change of type overwrites the name with the type's text, so a name typed
				// before choosing the type is lost.
				TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();
				// For internal sensors, Next on the type page is not changed here and keeps the
				// True state set by the designer.
				if (RBExtSens.Checked || RBComSens.Checked)
					WizPageSenType.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
			}
		}
		//****************************************************
		private void WizardSensor_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AGS.ShowHelp(this, "FWizSensor");
		}
		//****************************************************
		/// <summary>
		/// Dodawanie istniejącego czujnika do struktury czujnika złożonego
		/// </summary>
		private void BtnAddSensor_Click(object sender, EventArgs e)
		{
			FSensorChoice dlg = new FSensorChoice();
			// The dialog receives the device, the components already chosen, and whether it is
			// limited to binary sensors.
			dlg.Device = this.mDevice;
			// Passes the components already chosen to the dialog.
			dlg.UsedSensors = SensorsList.MainList;
			//można wybierać tylko czujniki binarne - sprawdź czy wybrano datyp logiczny
			SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
			// A CBS sensor combines binary values, so only binary sensors may be chosen for it.
			dlg.OnlyBinarySensors = (type == SensorTypes.CBS);

			DialogResult Res = dlg.ShowDialog();

			// A cancelled dialog or no selection leaves the list unchanged, but the Finish state
			// below is still recomputed.
			if (Res == DialogResult.OK && dlg.SelSensor != null)
				SensorsList.Add(dlg.SelSensor);

			// This counts tree nodes, while CheckData counts MainList, so the two must stay in
			// step.
			if (SensorsList.Nodes.Count > 1)
				WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
			else
				WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
		}
		//*************************************************************************
		/// <summary>
		/// Podaj domyślna długość telemetryczną dla danego typu czujnika
		/// </summary>
		/// <param name="type">Typ czujnika</param>
		/// <returns>(0) - binarny, (1) - temperaturowy, (2)- napięcjowy, 
		/// (3)- telemetria złożona</returns>
		private int GetDefaultLen(SensorTypes type)
		{
			// Types not listed, such as COR and the compound types, fall through with 0.
			int Len = 0;

			// Maps each type to the telemetry length suggested on the telemetric page. For
			// example, ZESx gives 2 and TSE gives 1.
			switch (type)
			{
				case SensorTypes.BinaryNeg:
				case SensorTypes.Binary:
				case SensorTypes.v_imp_precyz:
				case SensorTypes.v_imp_struna:
				case SensorTypes.RADEX:
					// These types get no default length, the same result as an unlisted type.
					Len = 0;
					break;

				case SensorTypes.TSE:
				case SensorTypes.TSE_SCALE:
				case SensorTypes.v_temperatura:
				case SensorTypes.RadexRU:
				case SensorTypes.RadexVU:
				case SensorTypes.DES07:
					Len = 1;
					break;

				case SensorTypes.ZESx:
				case SensorTypes.ZESx02:
				case SensorTypes.AMRT1:
				case SensorTypes.TIN:
				case SensorTypes.LAS12:
				case SensorTypes.ST2:
				case SensorTypes.HR2010:
				case SensorTypes.HR2012:
				case SensorTypes.v_volt_nisko:
				case SensorTypes.v_volt_wysoko:
				case SensorTypes.V_ANALOGE:
				case SensorTypes.THUMD:
				case SensorTypes.V_USTAW_TSE:
					Len = 2;
					break;

				// THP is the only type that gets a length of 3.
				case SensorTypes.THP:
					Len = 3;
					break;
			}
			// The caller stores the result in TelemetricData1.DefLength, and a result of 0 leaves
			// the default-length label empty.
			return Len;
		}
		//*************************************************************************
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created parts such as CBoxSensorType, and it is released
			// only on an explicit dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base Form dispose runs in both cases, after the container has been released.
			base.Dispose(disposing);
		}
		//*************************************************************************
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
			this.WizPageDevIn = new DevComponents.DotNetBar.WizardPage();
			this.CheckNegOut = new System.Windows.Forms.CheckBox();
			this.CheckNegIn = new System.Windows.Forms.CheckBox();
			this.LabelDevInNumber = new System.Windows.Forms.Label();
			this.DevInNrCtrl = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
			this.WizPageTelemetric = new DevComponents.DotNetBar.WizardPage();
			this.CheckNegAnalogOut = new System.Windows.Forms.CheckBox();
			this.LabelDefLen = new System.Windows.Forms.Label();
			this.TelemetricData1 = new Torlafen.Devices.DevicesForms.TelemetricData();
			this.WizPageCompSensors = new DevComponents.DotNetBar.WizardPage();
			this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
			this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
			this.SensorsList = new DevSensorsList();
			this.node1 = new DevComponents.AdvTree.Node();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.WizardSensor.SuspendLayout();
			this.WizardPageWelcome.SuspendLayout();
			this.WizPageSenPlace.SuspendLayout();
			this.WizPageSenType.SuspendLayout();
			this.WizPageDevIn.SuspendLayout();
			this.WizPageTelemetric.SuspendLayout();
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
			this.WizardSensor.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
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
			this.WizardSensor.Size = new System.Drawing.Size(556, 344);
			this.WizardSensor.TabIndex = 0;
			this.WizardSensor.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
			this.WizardPageWelcome,
			this.WizPageSenPlace,
			this.WizPageSenType,
			this.WizPageDevIn,
			this.WizPageTelemetric,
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
			this.WizardPageWelcome.Size = new System.Drawing.Size(556, 298);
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
			this.LabelDesc.Size = new System.Drawing.Size(331, 166);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
			// 
			// LabelNextInfo
			// 
			this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(210, 275);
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
			this.WizPageSenPlace.Size = new System.Drawing.Size(542, 214);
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
			this.RBExtSens.Checked = true;
			this.RBExtSens.Location = new System.Drawing.Point(102, 56);
			this.RBExtSens.Name = "RBExtSens";
			this.RBExtSens.Size = new System.Drawing.Size(124, 17);
			this.RBExtSens.TabIndex = 5;
			this.RBExtSens.TabStop = true;
			this.RBExtSens.Text = "---Czujnik zewnętrzny";
			this.RBExtSens.UseVisualStyleBackColor = true;
			// 
			// RBIntSens
			// 
			this.RBIntSens.AutoSize = true;
			this.RBIntSens.Location = new System.Drawing.Point(102, 33);
			this.RBIntSens.Name = "RBIntSens";
			this.RBIntSens.Size = new System.Drawing.Size(127, 17);
			this.RBIntSens.TabIndex = 5;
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
			this.WizPageSenType.Size = new System.Drawing.Size(542, 214);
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
			// WizPageDevIn
			// 
			this.WizPageDevIn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageDevIn.AntiAlias = false;
			this.WizPageDevIn.Controls.Add(this.CheckNegOut);
			this.WizPageDevIn.Controls.Add(this.CheckNegIn);
			this.WizPageDevIn.Controls.Add(this.LabelDevInNumber);
			this.WizPageDevIn.Controls.Add(this.DevInNrCtrl);
			this.WizPageDevIn.Location = new System.Drawing.Point(7, 72);
			this.WizPageDevIn.Name = "WizPageDevIn";
			this.WizPageDevIn.PageDescription = "< Wizard step description >";
			this.WizPageDevIn.PageTitle = "< Wizard step title >";
			this.WizPageDevIn.Size = new System.Drawing.Size(542, 214);
			this.WizPageDevIn.Style.Class = "";
			this.WizPageDevIn.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageDevIn.StyleMouseDown.Class = "";
			this.WizPageDevIn.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageDevIn.StyleMouseOver.Class = "";
			this.WizPageDevIn.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageDevIn.TabIndex = 10;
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
			// LabelDevInNumber
			// 
			this.LabelDevInNumber.AutoSize = true;
			this.LabelDevInNumber.Location = new System.Drawing.Point(102, 33);
			this.LabelDevInNumber.Name = "LabelDevInNumber";
			this.LabelDevInNumber.Size = new System.Drawing.Size(210, 13);
			this.LabelDevInNumber.TabIndex = 4;
			this.LabelDevInNumber.Text = "LabelDevInNumber Wybierz numer wejścia";
			// 
			// DevInNrCtrl
			// 
			this.DevInNrCtrl.Location = new System.Drawing.Point(83, 49);
			this.DevInNrCtrl.Name = "DevInNrCtrl";
			this.DevInNrCtrl.Size = new System.Drawing.Size(369, 41);
			this.DevInNrCtrl.TabIndex = 0;
			// 
			// WizPageTelemetric
			// 
			this.WizPageTelemetric.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.WizPageTelemetric.AntiAlias = false;
			this.WizPageTelemetric.Controls.Add(this.CheckNegAnalogOut);
			this.WizPageTelemetric.Controls.Add(this.LabelDefLen);
			this.WizPageTelemetric.Controls.Add(this.TelemetricData1);
			this.WizPageTelemetric.Location = new System.Drawing.Point(7, 72);
			this.WizPageTelemetric.Name = "WizPageTelemetric";
			this.WizPageTelemetric.PageDescription = "< Wizard step description >";
			this.WizPageTelemetric.PageTitle = "< Wizard step title >";
			this.WizPageTelemetric.Size = new System.Drawing.Size(542, 214);
			this.WizPageTelemetric.Style.Class = "";
			this.WizPageTelemetric.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTelemetric.StyleMouseDown.Class = "";
			this.WizPageTelemetric.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTelemetric.StyleMouseOver.Class = "";
			this.WizPageTelemetric.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTelemetric.TabIndex = 11;
			// 
			// CheckNegAnalogOut
			// 
			this.CheckNegAnalogOut.AutoSize = true;
			this.CheckNegAnalogOut.Location = new System.Drawing.Point(71, 149);
			this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
			this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
			this.CheckNegAnalogOut.TabIndex = 9;
			this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
			this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
			// 
			// LabelDefLen
			// 
			this.LabelDefLen.AutoSize = true;
			this.LabelDefLen.Location = new System.Drawing.Point(94, 12);
			this.LabelDefLen.Name = "LabelDefLen";
			this.LabelDefLen.Size = new System.Drawing.Size(10, 13);
			this.LabelDefLen.TabIndex = 1;
			this.LabelDefLen.Text = "-";
			// 
			// TelemetricData1
			// 
			this.TelemetricData1.DefLength = 12;
			this.TelemetricData1.Location = new System.Drawing.Point(20, 28);
			this.TelemetricData1.Name = "TelemetricData1";
			this.TelemetricData1.Size = new System.Drawing.Size(509, 100);
			this.TelemetricData1.TabIndex = 0;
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
			this.WizPageCompSensors.Size = new System.Drawing.Size(542, 214);
			this.WizPageCompSensors.Style.Class = "";
			this.WizPageCompSensors.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.StyleMouseDown.Class = "";
			this.WizPageCompSensors.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.StyleMouseOver.Class = "";
			this.WizPageCompSensors.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageCompSensors.TabIndex = 12;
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
			this.comboBinaryAction1.Items.AddRange(new object[] {
			"AND",
			"OR"});
			this.comboBinaryAction1.Location = new System.Drawing.Point(104, 191);
			this.comboBinaryAction1.MaxDropDownItems = 25;
			this.comboBinaryAction1.Name = "comboBinaryAction1";
			this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
			this.comboBinaryAction1.Sorted = true;
			this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.comboBinaryAction1.TabIndex = 58;
			this.comboBinaryAction1.Visible = false;
			// 
			// BtnAddSensor
			// 
			this.BtnAddSensor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAddSensor.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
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
			// FWizSensorOnline
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 344);
			this.Controls.Add(this.WizardSensor);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizSensorOnline";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FWizDevice";
			this.WizardSensor.ResumeLayout(false);
			this.WizardPageWelcome.ResumeLayout(false);
			this.WizPageSenPlace.ResumeLayout(false);
			this.WizPageSenPlace.PerformLayout();
			this.WizPageSenType.ResumeLayout(false);
			this.WizPageSenType.PerformLayout();
			this.WizPageDevIn.ResumeLayout(false);
			this.WizPageDevIn.PerformLayout();
			this.WizPageTelemetric.ResumeLayout(false);
			this.WizPageTelemetric.PerformLayout();
			this.WizPageCompSensors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SensorsList)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
