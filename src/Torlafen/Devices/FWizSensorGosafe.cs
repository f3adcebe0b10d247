/*
 * Runs a Windows Forms wizard that builds one new sensor definition for a given device and saves
 * it. The place page (internal, extension or compound) decides which type builder fills
 * mSenTypesList, and that list is loaded into the type combo. Leaving the type page greys out busy
 * inputs and sends the user to the binary, analog, RFID or compound-member page. On Finish,
 * CheckData gathers the radio buttons, type combo, name box, input pickers, negation checkboxes
 * and member list into a BaseSensorSave. A positive result from Save posts an add message and
 * closes the form with OK; mDevice must be set before Localize and the builders run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using FentaTo.Communication;

using DevComponents.DotNetBar;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Devices;
using Torlafen.Plugins;


using Shared.Communication3;

namespace Torlafen.Devices
{
    /// <summary>
    /// Keeps the device passed to the constructor for its whole life. The counts, duplicate-type
    /// checks and busy-input scan all read mDevice.SensorsList, and the save uses mDevice.IdDevice.
    /// </summary>
    public class FWizSensorGosafe : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
    {
		/// <summary>
		/// Whichever type builder runs last rebuilds this list, and it is then handed to
		/// CBoxSensorType.RefreshCombo.
		/// </summary>
		private BaseDevices mDevice = null;
        /// <summary>
        /// Each builder clears this list before filling it, so it never mixes types from two
        /// places. The order of the Add calls is the order passed to RefreshCombo.
        /// </summary>
        List<SensorTypes> mSenTypesList = new List<SensorTypes>();

        /// <summary>
        /// mDevice is assigned before InitializeComponent and Localize because Localize formats
        /// mDevice.SerialNR into the title and description.
        /// </summary>
        public FWizSensorGosafe(BaseDevices devInfo)
        {
            mDevice = devInfo;
            // Creates every control that Localize and the rest of this constructor write to, so it
            // has to run before them.
            InitializeComponent();
            // Replaces the designer placeholder texts. It does nothing when no localizer exists.
            Localize();
            // Replaces the designer's AND and OR items with three items. The index + 1 mapping in
            // CheckData depends on this order.
            comboBinaryAction1.Items.Clear();
            comboBinaryAction1.Items.AddRange(new[] { "AND", "OR", "XOR" });
            // Passed to GetDevInName to pick which name set is produced: true for the binary
            // picker, false for the analog and RFID pickers.
            bool extension = true;
            List<string> strList = new List<string>();
            #region Binarne czujniki zewnętrzne
            // Nine binary input names, for inputs 1 to 9, matching EntriesBinary.Count of 9.
            for (int i = 1; i < 10; ++i)
            {
                // Input numbers are passed starting at 1, so the first name belongs to input 1,
                // not 0.
                strList.Add(BaseDevices.GetDevInName(DeviceType.GoSafe_M,extension,i));
            }
            EntriesBinary.SetCustomNames(strList);
            #endregion
            #region Analogowe czujniki zewnętrzne
            // Set again for each region so that no region depends on the value the one before it
            // left.
            extension = false;
            // One list object is cleared and refilled for each picker.
            strList.Clear();
            // Eight analog input names, for inputs 1 to 8.
            for (int i = 1; i < 9; ++i)
            {
                strList.Add(BaseDevices.GetDevInName(DeviceType.GoSafe_M, extension, i));
            }
            EntriesAnalog.SetCustomNames(strList);
            #endregion
            #region RFID
            extension = false;
            strList.Clear();
            // Two RFID input names, matching EntriesRFID.Count of 2.
            for (int i = 1; i < 3; ++i)
            {
                // Unlike the other two loops, this call also passes the sensor type and kind to
                // GetDevInName.
                strList.Add(BaseDevices.GetDevInName(DeviceType.GoSafe_M, extension, i, 
                    SensorTypes.RFIDReader, Kinds.Internal));
            }
            EntriesRFID.SetCustomNames(strList);
            #endregion
        }

        /// <summary>
        /// Counts only internal sensors, and gives 0 when no device is set.
        /// </summary>
        private int IntSenCount
        {
            get
            {
                if (this.mDevice == null)
                    return 0;
                int iRes = 0;
                // Walks the whole sensor list on every read. InternalTypesGosafe reads it once per
                // call.
                foreach (BaseSensor sens in mDevice.SensorsList)
                {
                    if (sens.Kind == Kinds.Internal)
                        iRes++;
                }
                return iRes;
            }
        }
        /// <summary>
        /// Counts only extension sensors, and gives 0 when no device is set.
        /// </summary>
        private int ExtSenCount
        {
            get
            {
                if (this.mDevice == null)
                    return 0;
                int iRes = 0;
                // Mirrors IntSenCount, with Extension as the kind. Compound sensors are counted by
                // neither property.
                foreach (BaseSensor sens in mDevice.SensorsList)
                {
                    if (sens.Kind == Kinds.Extension)
                        iRes++;
                }
                return iRes;
            }
        }

		/// <summary>
		/// Stored as given. Nothing in this form reads or writes it.
		/// </summary>
		public FormInfo Info { get; set; }

		/// <summary>
		/// No icon is supplied, so every read gives null.
		/// </summary>
		public System.Drawing.Icon FormIcon => null;

		/// <summary>
		/// No images are supplied, so every read gives null.
		/// </summary>
		public Dictionary<EFormImage, System.Drawing.Image> FormImages => null;

        #region Lokalizacja

        /// <summary>
        /// When LC.Localizer is null, the designer texts stay as they are. Otherwise every page's
        /// texts are replaced. Each branch reads mDevice.SerialNR, so mDevice must be non-null
        /// whenever a localizer exists.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                // The resource string is a format pattern that receives SerialNR as its only
                // argument.
                Text = String.Format(LC.Localizer["Devices.FWizSensor"], this.mDevice.SerialNR);
                #region WizSenPlce
                // Wizard
                WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
                WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
                // The Finish button is labelled with the save text because the Finish handler
                // saves the sensor.
                WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
                WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];
				#endregion
				#region WizPageMachine
				// Powitalny
                // Title and Instructions
                LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
                LabelDesc.Text = String.Format(LC.Localizer["Devices.SensorWizDesc"], this.mDevice.SerialNR);
                LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
				#endregion
				#region WizSenPlace
				//Wizard page
				WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
                // The place page and the type page share one title key and differ only in their
                // descriptions.
                WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                // RadioButons
                RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
                RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
                RBComSens.Text = LC.Localizer["Devices.RBComSens"];
                #endregion
                #region WizSenType
                //Wizard page
                WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
                WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                // Labels
                LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
                LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];
                #endregion
                #region WizPageEntriesBinary
                //Wizard page
                WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                // The binary, analog and RFID pages share the same description and title keys.
                WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                // Descriptions
                LabelEntriesAnalog.Text = LC.Localizer["Devices.LabelEntriesAnalog"];
                // LabelEntriesAnalog sits on the analog page even though it is set in this region.
                LabelEntriesBinary.Text = LC.Localizer["Devices.LabelEntriesBinary"];
                CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
                CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
                // The analog page's negation checkbox reuses the binary output-negation key.
                CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];
                #endregion
                #region WizPageEntriesAnalog
                //Wizard page
                WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                #endregion
                #region WizPageRFID
                //Wizard page
                WizdPageRFID.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizdPageRFID.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                #endregion
                #region WizPageCompSensors
                //Wizard page
                WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
                WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
                #endregion
            }
        }
        #endregion

		/// <summary>
		/// Zcisniete OK
		/// </summary>
		bool CheckData(ref BaseSensorSave dat)
        {
            #region Miejsce i Typ i Nazwa 

            // Typ, typ
            if (this.RBIntSens.Checked)
            {
                // The three radio buttons share one page, so only one can be checked. RBExtSens
                // starts checked, so one of these branches always sets Kind.
                dat.Kind = Kinds.Internal;
            }
            if (this.RBExtSens.Checked)
            {
                dat.Kind = Kinds.Extension;
            }
            if (this.RBComSens.Checked)
            {
                dat.Kind = Kinds.Compound;
            }

			// SelectedIndex -1 means no type was chosen. TypeGlobalID is read with .Value below,
			// so this check must stay before those reads.
			if (CBoxSensorType.SelectedIndex == -1)
			{
				// The message only informs the user. Returning false makes the Finish handler keep
				// the form open on the current page.
				TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"],
							MessageBoxButtons.OK, MessageBoxIconA.Information);
				return false;
			}
			// From here on TypeGlobalID holds the selected ID, so the .Value reads further down
			// find a value.
			dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();

            // Nazwa
            if (TextBoxSenNazwa.Text == "")
            {
                // The empty test runs on the untrimmed text, while Trim is applied only to the
                // stored name, so " Door " is saved as "Door".
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"], 
                            MessageBoxButtons.OK, MessageBoxIconA.Information);
                return false;
            }
            dat.PlaceName = TextBoxSenNazwa.Text.Trim();




            #endregion
            // Binary extension sensors take their input from EntriesBinary, and InNr 0 means no
            // input was chosen, which blocks saving. Negation flags are stored as 1 when checked
            // and -1 when not.
            if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                int iInNr = this.EntriesBinary.InNr;
                if (iInNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return false;
                }
                // DevInIndex is set only after the zero check, so a failed attempt never carries
                // input 0 into the save.
                dat.DevInIndex = iInNr;
                
                // Negacje
                if (this.CheckNegIn.Checked)
                {
                    dat.InNegation = 1;
                }
                else
                {
                    dat.InNegation = -1;
                }
                // CheckNegOut is created with Visible false, and nothing here shows or ticks it,
                // so this branch stores -1.
                if (this.CheckNegOut.Checked)
                {
                    dat.OutNegation = 1;
                }
                else
                {
                    dat.OutNegation = -1;
                }
            }
            // Out negation for non-binary types comes from the analog page checkbox whatever the
            // kind, so internal and compound non-binary sensors also get 1 or -1 here. Binary
            // sensors that are not extensions keep the values BaseSensorSave starts with.
            if (!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                if (this.CheckNegAnalogOut.Checked)
                {
                    dat.OutNegation = 1;
                }
                else
                {
                    dat.OutNegation = -1;
                }
            }
            
            // Analog
            if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                // Follows the same rule as the binary branch but reads the analog picker. The two
                // branches cannot both run, because one needs a binary type and the other a
                // non-binary one.
                int iInNr = this.EntriesAnalog.InNr;
                if (iInNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return false;
                }
                dat.DevInIndex = iInNr;
            }
            // RFID
            if (dat.Kind == Kinds.Internal && dat.TypeGlobalID.Value == 23)
            {
                // An extension sensor never reaches this branch, so a DevInIndex set by the
                // branches above is kept.
                int iInNr = this.EntriesRFID.InNr;
                if (iInNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return false;
                }
                dat.DevInIndex = iInNr;
            }
            if (dat.Kind == Kinds.Compound)
            {
                // A compound sensor needs at least two members. BtnAddSensor_Click sets the Finish
                // state on the same two-item count.
                if (this.SensorsList.MainList.Count < 2)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return false;
                }
                // The members come from SensorsList, which BtnAddSensor_Click fills one choice at
                // a time.
                dat.CompoundSensors = this.SensorsList.MainList;
                // The combo holds AND, OR and XOR in that order, and Sorted keeps that order.
                // SelectedIndex 0, 1 and 2 is therefore stored as 1, 2 and 3. With nothing
                // selected, SelectedIndex is -1 and the user is asked to pick one.
                if (this.CBoxSensorType.GetSelectedGlobalID() == 2002)
                {
                    if (this.comboBinaryAction1.SelectedIndex == -1)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"],
                                MessageBoxButtons.OK, MessageBoxIconA.Information);
                        return false;
                    }
                    // For example, choosing OR gives SelectedIndex 1, which is passed as 2.
                    dat.Params = new XmlSensorParams().GetParamsXmlCBS(this.comboBinaryAction1.SelectedIndex + 1);
                }
            }
            // Built after the branches above have settled DevInIndex. Compound sensors and
            // non-RFID internal sensors pass whatever DevInIndex BaseSensorSave starts with.
            dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex,
                        dat.TlmStartPos, dat.TlmLength,0);
            // Params already set by the type 2002 branch are kept, so that sensor's params carry
            // no negation values.
            if (String.IsNullOrEmpty(dat.Params))
            {
                // For example, a binary extension sensor with only CheckNegIn ticked reaches this
                // line with InNegation 1 and OutNegation -1.
                dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
            }
            // True means dat is fully filled and the caller may save it.
            return true;
        }

        /// <summary>
        /// Builds the list of internal types. On false it has already shown an error, and the
        /// caller cancels the page change.
        /// </summary>
        bool InternalTypesGosafe()
        {
            // The list is cleared before the limit check, so a refusal leaves it empty.
            this.mSenTypesList.Clear();
            // A device holds at most eight internal sensors. With eight present the page change is
            // cancelled; with seven, the eighth can still be added.
            if (8 <= this.IntSenCount)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"],
                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            #region wstaw czujniki w kolejności

            // Each internal type is offered only while no internal sensor of that type exists.
            // Types are listed in this order.
            if (!this.FindType(SensorTypes.PushButton, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.PushButton);
            // For example, if a PIR and a PushButton internal sensor already exist, the list
            // becomes HoldUp, DoorContact, RFIDReader, NoOut, SirenAuxOut.
            if (!this.FindType(SensorTypes.HoldUp, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.HoldUp);
            if (!this.FindType(SensorTypes.DoorContact, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.DoorContact);
            if (!this.FindType(SensorTypes.PIR, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.PIR);
            // RFIDReader is added even when one already exists, and EntriesRFID offers two inputs.
            this.mSenTypesList.Add(SensorTypes.RFIDReader);
            if (!this.FindType(SensorTypes.NoOut, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.NoOut);
            if (!this.FindType(SensorTypes.SirenAuxOut, Kinds.Internal))
                this.mSenTypesList.Add(SensorTypes.SirenAuxOut);

            #endregion
            // Returns true even when every single-use type already exists. In that case only
            // RFIDReader is offered.
            return true;
        }
        /// <summary>
        /// Compound types have no count limit, and this builder never fails.
        /// </summary>
        bool CompoundTypesGosafe()
        {
            // Has the same contract as the other builders but no limit and no duplicate check, so
            // true is always returned.
            this.mSenTypesList.Clear();
            mSenTypesList.Add(SensorTypes.Scalar);
            mSenTypesList.Add(SensorTypes.Dependency);
            mSenTypesList.Add(SensorTypes.CompoundBinarySensor);
            return true;
        }
        /// <summary>
        /// Matches on both type and kind, so an extension sensor of the same type does not hide an
        /// internal one.
        /// </summary>
        bool FindType(SensorTypes type, Kinds kind)
        {
            // Stops at the first match. An empty sensor list gives false, so every internal type
            // is offered.
            foreach (BaseSensor sen in this.mDevice.SensorsList)
            {
                // A null TypeGlobalID never equals an int under C# nullable comparison, so such
                // sensors never match.
                if (sen.TypeGlobalID == (int)type && sen.Kind == kind)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the list of extension types. On false it has already shown an error, and the
        /// caller cancels the page change.
        /// </summary>
        bool ExtensionTypesGosafe()
        {
            this.mSenTypesList.Clear();
            this.mSenTypesList.Clear();
            // A device holds at most twelve extension sensors. Every extension type is offered
            // each time, whichever already exist.
            if (12 <= this.ExtSenCount)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"],
                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            #region Wstaw czujniki w kolejności

            // No FindType check applies here, so several sensors of one extension type may be
            // added, each on an input not yet greyed out.
            mSenTypesList.Add(SensorTypes.VibrationSensor);
            mSenTypesList.Add(SensorTypes.UnbVibrSensor);
            mSenTypesList.Add(SensorTypes.Acceleration);
            mSenTypesList.Add(SensorTypes.GForce);
            mSenTypesList.Add(SensorTypes.Deceleration);
            mSenTypesList.Add(SensorTypes.Shock);
            mSenTypesList.Add(SensorTypes.Screen);
            mSenTypesList.Add(SensorTypes.GlassBreakBurglar);
            mSenTypesList.Add(SensorTypes.Seismic);
            mSenTypesList.Add(SensorTypes.IPSound);
            mSenTypesList.Add(SensorTypes.String);
            mSenTypesList.Add(SensorTypes.MicroPhone);
            mSenTypesList.Add(SensorTypes.MANSound);
            // AnalogInput is the last entry, so it appears last in the list passed to the combo.
            mSenTypesList.Add(SensorTypes.AnalogInput);

            #endregion

            return true;
        }

        /// <summary>
        /// Greys out inputs that cannot be picked for the new sensor: inputs already used by
        /// existing sensors, plus fixed reservations that depend on the selected type. It reads
        /// CBoxSensorType, so it must run after the type is chosen, as it does when leaving
        /// WizPageSenType.
        /// </summary>
        void DisableBusyInGoSafe()
        {
            // These lists collect inputs to grey out, in order for the binary, analog and RFID
            // pickers.
            List<int> lstDis1 = new List<int>();
            List<int> lstDis2 = new List<int>();
            List<int> lstDis3 = new List<int>();
            foreach (BaseSensor sen in this.mDevice.SensorsList)
            {
                // Internal sensors of type ID 23 occupy RFID inputs and skip the binary and analog
                // lists. Internal sensors of other types occupy no input here.
                if (sen.Kind == Kinds.Internal && sen.TypeGlobalID.Value == 23)
                {
                    lstDis3.Add(sen.DevInIndex);
                    continue;
                }
                // Compound sensors match neither test and occupy no input.
                if (sen.Kind == Kinds.Extension)
                {
                    // Binary extension sensors take binary inputs and all other extension sensors
                    // take analog inputs, using the same test CheckData uses to choose a picker.
                    if (BaseSensor.SensorIsBinary((SensorTypes)sen.TypeGlobalID.Value))
                    {
                        lstDis1.Add(sen.DevInIndex);
                    }
                    else
                    {
                        lstDis2.Add(sen.DevInIndex);
                    }
                }
            }
            // The type just chosen on the type page decides which fixed binary inputs are reserved
            // below.
            int iSelTypeID = this.CBoxSensorType.GetSelectedGlobalID();
            // Taki jest branie pod uwage typu GoSafe
            if (iSelTypeID != (int)SensorTypes.MANSound)
            {
                // For any type other than MANSound, input 1 is greyed. For example, with an
                // existing binary extension sensor on input 4 and a non-MANSound type chosen,
                // inputs 4, 1 and 2 are greyed and 3 and 5 to 9 stay open.
                lstDis1.Add(1);
            }

            lstDis1.Add(2); // Zawsze dzialaj wyjscie AUX
            // GoSafe ma tylko jedno wejście binarne
            // W związku z tym pozostałe ustawiamy na busy
            if (iSelTypeID == (int)SensorTypes.MANSound)
            {
                // With MANSound, inputs 2 to 9 are greyed, so it can use only input 1, and only if
                // no sensor holds it.
                lstDis1.AddRange(new int[] { 3, 4, 5, 6, 7, 8, 9 });
            }

            // Each picker receives its whole list of inputs to grey out in one call.
            EntriesBinary.DisableItems(lstDis1.ToArray());
            EntriesAnalog.DisableItems(lstDis2.ToArray());
            EntriesRFID.DisableItems(lstDis3.ToArray());
        }
        /// <summary>
        /// Inicjalizuje zawartość wg danych z urządzenia
        /// </summary>
        public bool InitContent()
        {
            // Fills the type combo through the overload with no arguments. Leaving the place page
            // later replaces its items with mSenTypesList.
            this.CBoxSensorType.RefreshCombo();
            return true;
        }

        /// <summary>
        /// Left empty. The Next logic is in WizardSensor_WizardPageChanging.
        /// </summary>
        private void WizardSensor_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
        /// <summary>
        /// Acts only when Next causes the change. Going Back moves between pages with no checks and
        /// leaves the lists, pickers and member list as they were.
        /// </summary>
        private void WizardSensor_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            #region Next/Back skok do przodu/tyłu
            if (e.PageChangeSource == eWizardPageChangeSource.NextButton)  // Next butto
            {
                #region Enable przycisków zależne od stron z wizarda
                // The type list for the chosen place is built before the type page shows. If the
                // builder refuses because the device is full, the page change is cancelled and the
                // user stays on the place page.
                if (e.OldPage == this.WizPageSenPlace)
                {
                    if (this.RBIntSens.Checked)
                    {
                        if (!InternalTypesGosafe())
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Internal types get Finish set to Auto here, while extension and compound
                        // get True.
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                        // The combo is refreshed only after the builder succeeds. A refused change
                        // keeps the earlier items.
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }
                    if (this.RBExtSens.Checked)
                    {
                        if (!ExtensionTypesGosafe())
                        {
                            e.Cancel = true;
                            return;
                        }
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }
                    if (this.RBComSens.Checked)
                    {
                        if (!CompoundTypesGosafe())
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Members picked in an earlier compound attempt are dropped when the place
                        // is chosen again.
                        this.SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }
                }
                // Z Pierwszej
                if (e.OldPage == WizardPageWelcome)
                {
                    // Sets the button states of the place page, which follows the welcome page.
                    e.NewPage.NextButtonEnabled = eWizardButtonState.Auto;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                }

                if (e.OldPage == WizPageSenType)
                {
                    // Routing from the type page tests compound first, then any binary type, then
                    // an internal RFID reader, and sends everything else to the analog page. A
                    // binary type never reaches the RFID test.
                    DisableBusyInGoSafe();
                    // The combo's global ID is cast to the enum so it can be tested with
                    // SensorIsBinary and compared with RFIDReader.
                    SensorTypes type = (SensorTypes)this.CBoxSensorType.GetSelectedGlobalID();
                    if (this.RBComSens.Checked)
                    {
                        e.NewPage = this.WizPageCompSensors;
                        // Clearing here means that going back to the type page and forward again
                        // discards the members already chosen.
                        this.SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        // The logic-operation combo is shown only for type ID 2002, the only
                        // compound type whose params CheckData builds from it.
                        this.comboBinaryAction1.Visible = (int)type == 2002;
                    }
                    else if (BaseSensor.SensorIsBinary(type))
                    {
                        e.NewPage = WizPageEntriesBinary;
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                    }
                    else if (type == SensorTypes.RFIDReader && this.RBIntSens.Checked)
                    {
                        // The RFID page keeps its own button states, because the block that
                        // follows covers only the binary and analog pages.
                        e.NewPage = this.WizdPageRFID;
                    }
                    else
                    {
                        // Any type that is not compound, not binary and not an internal RFID
                        // reader ends up here, including an RFIDReader chosen as an extension
                        // sensor.
                        e.NewPage = WizPageEntriesAnalog;
                    }
                }
                // Placed after the routing above, so it also applies to the page NewPage was
                // redirected to.
                if (e.NewPage == this.WizPageEntriesAnalog || e.NewPage == this.WizPageEntriesBinary)
                {
                    e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                }
                #endregion


            }
            #endregion
        }

        private void WizardSensor_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closes only on Yes. Otherwise the wizard stays on its current page.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                this.Close();
        }

        /// <summary>
        /// A new BaseSensorSave is built on every click, so a failed attempt leaves nothing behind
        /// for the next one.
        /// </summary>
        void WizardSensor_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BaseSensorSave dat = new BaseSensorSave();

            // On a validation failure CheckData has already shown a message and the form stays
            // open. Clients are notified and the form closes with OK only when Save returns a
            // positive value. Otherwise the form stays open without a message.
            if (CheckData(ref dat))
            {
                // Dodanie wiersza
                if (dat.Save((int)this.mDevice.IdDevice) > 0)
                {
                    // Powiadomienie klientów
                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.Sensors, ModTypes.MOD_Add,
                        -1, 0), typeof(MSG_CardFileMsgReply));

                    // DialogResult is set before Close so the code that called ShowDialog sees OK.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }


        private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a type overwrites the name box with the type's text, discarding any name
            // typed before.
            if (this.CBoxSensorType.SelectedItem != null)
                this.TextBoxSenNazwa.Text = this.CBoxSensorType.SelectedItem.ToString();
            #region NextButtonEnabled
            // Odblokowanie NEXT, jeżeli wybrano jakiś szablon
            if (this.CBoxSensorType.SelectedItem != null)
            {
                // Internal sensors get their button states in the block below instead of here.
                if (this.RBExtSens.Checked || this.RBComSens.Checked)
                {
                    this.WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
                }

            }
            // Blokuj NEXT dla RFID
            if (this.RBIntSens.Checked)
            {
                // Type ID 23 on an internal sensor leads to the RFID page. Other internal types
                // get the opposite Next and Finish states.
                if (CBoxSensorType.GetSelectedGlobalID() == 23)
                {
                    // For type ID 23, Next is Auto and Finish is True, so the user moves on to the
                    // RFID input page.
                    this.WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
                    this.WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    // Other internal types get Next True and Finish Auto.
                    this.WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
                    this.WizPageSenType.FinishButtonEnabled = eWizardButtonState.Auto;
                }
            }
            #endregion
        }

        private void WizardSensor_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opens help using the topic key "FWizSensor".
            AGS.ShowHelp(this, "FWizSensor");
        }

        /// <summary>
        /// Opens the member chooser as a modal dialog. The chosen sensor is appended only on OK
        /// with a non-null selection, and the Finish state is recalculated whatever the outcome.
        /// </summary>
        private void BtnAddSensor_Click(object sender, EventArgs e)
        {
            FSensorChoice frmChoice = new FSensorChoice();
            // The chooser receives the device, so it can list that device's sensors.
            frmChoice.Device = this.mDevice;
            // Passes the members already chosen to the choice form. For type 2002 only binary
            // sensors are offered.
            frmChoice.UsedSensors = this.SensorsList.MainList;
            SensorTypes typ = (SensorTypes)this.CBoxSensorType.GetSelectedGlobalID();
            // Dla CBS
            frmChoice.OnlyBinarySensors = (int)typ == 2002;
            if (frmChoice.ShowDialog() == DialogResult.OK)
            {
                if (frmChoice.SelSensor != null)
                {
                    // SensorsList.Add updates MainList, which is what CheckData counts and stores
                    // as CompoundSensors.
                    this.SensorsList.Add(frmChoice.SelSensor);
                }
            }
            // Sets the Finish state from the same two-member minimum that CheckData enforces.
            if (this.SensorsList.Nodes.Count > 1)
            {
                this.WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.Auto;
            }
            else
            {
                this.WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.True;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the components created with a container, such as CBoxSensorType, so that Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases components only when disposing is true, then lets the base class release the
        /// form's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form and registers the seven pages in the order welcome, place, type,
        /// binary, analog, compound and RFID. Start-up values that the logic relies on: RBExtSens
        /// starts checked, CheckNegOut is hidden, EntriesBinary has 9 inputs and EntriesRFID has 2,
        /// the name box takes at most 50 characters, and SensorsList starts with one node.
        /// </summary>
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
            this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
            this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
            this.SensorsList = new DevSensorsList();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.WizdPageRFID = new DevComponents.DotNetBar.WizardPage();
            this.label1 = new System.Windows.Forms.Label();
            this.EntriesRFID = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizardSensor.SuspendLayout();
            this.WizardPageWelcome.SuspendLayout();
            this.WizPageSenPlace.SuspendLayout();
            this.WizPageSenType.SuspendLayout();
            this.WizPageEntriesBinary.SuspendLayout();
            this.WizPageEntriesAnalog.SuspendLayout();
            this.WizPageCompSensors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
            this.WizdPageRFID.SuspendLayout();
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
            this.WizardSensor.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Cancel;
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
            this.WizardSensor.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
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
            this.WizPageCompSensors,
            this.WizdPageRFID});
            this.WizardSensor.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_CancelButtonClick);
            this.WizardSensor.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_NextButtonClick);
            this.WizardSensor.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardSensor_WizardPageChanging);
            this.WizardSensor.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_FinishButtonClick);
            this.WizardSensor.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_HelpButtonClick);
            // 
            // WizardPageWelcome
            // 
            this.WizardPageWelcome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.LabelWelcome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.LabelDesc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelDesc.Location = new System.Drawing.Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(331, 171);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
            // 
            // LabelNextInfo
            // 
            this.LabelNextInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(210, 280);
            this.LabelNextInfo.Name = "LabelNextInfo";
            this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
            this.LabelNextInfo.TabIndex = 2;
            this.LabelNextInfo.Text = "To continue, click Next.";
            // 
            // WizPageSenPlace
            // 
            this.WizPageSenPlace.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.WizPageSenType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.WizPageEntriesBinary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.EntriesBinary.Count = 9;
            this.EntriesBinary.Location = new System.Drawing.Point(83, 49);
            this.EntriesBinary.Name = "EntriesBinary";
            this.EntriesBinary.Size = new System.Drawing.Size(355, 41);
            this.EntriesBinary.TabIndex = 0;
            // 
            // WizPageEntriesAnalog
            // 
            this.WizPageEntriesAnalog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(83, 135);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
            this.CheckNegAnalogOut.TabIndex = 8;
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
            this.EntriesAnalog.Location = new System.Drawing.Point(83, 52);
            this.EntriesAnalog.Name = "EntriesAnalog";
            this.EntriesAnalog.Size = new System.Drawing.Size(321, 41);
            this.EntriesAnalog.TabIndex = 6;
            // 
            // WizPageCompSensors
            // 
            this.WizPageCompSensors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.comboBinaryAction1.Location = new System.Drawing.Point(104, 185);
            this.comboBinaryAction1.MaxDropDownItems = 25;
            this.comboBinaryAction1.Name = "comboBinaryAction1";
            this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
            this.comboBinaryAction1.Sorted = true;
            this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBinaryAction1.TabIndex = 58;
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
            this.SensorsList.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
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
            // WizdPageRFID
            // 
            this.WizdPageRFID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.WizdPageRFID.AntiAlias = false;
            this.WizdPageRFID.Controls.Add(this.label1);
            this.WizdPageRFID.Controls.Add(this.EntriesRFID);
            this.WizdPageRFID.Location = new System.Drawing.Point(7, 72);
            this.WizdPageRFID.Name = "WizdPageRFID";
            this.WizdPageRFID.PageDescription = "< Wizard step description >";
            this.WizdPageRFID.PageTitle = "< Wizard step title >";
            this.WizdPageRFID.Size = new System.Drawing.Size(542, 219);
            this.WizdPageRFID.Style.Class = "";
            this.WizdPageRFID.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageRFID.StyleMouseDown.Class = "";
            this.WizdPageRFID.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageRFID.StyleMouseOver.Class = "";
            this.WizdPageRFID.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageRFID.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(130, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Wybierz numer wejścia RFID";
            // 
            // EntriesRFID
            // 
            this.EntriesRFID.Count = 2;
            this.EntriesRFID.Location = new System.Drawing.Point(111, 78);
            this.EntriesRFID.Name = "EntriesRFID";
            this.EntriesRFID.Size = new System.Drawing.Size(321, 41);
            this.EntriesRFID.TabIndex = 8;
            // 
            // FWizSensorGosafe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 349);
            this.Controls.Add(this.WizardSensor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizSensorGosafe";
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
            this.WizdPageRFID.ResumeLayout(false);
            this.WizdPageRFID.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hosts every page. Its page-changing, finish, cancel and help events drive the whole
        /// flow.
        /// </summary>
        private DevComponents.DotNetBar.Wizard WizardSensor;
        private DevComponents.DotNetBar.WizardPage WizardPageWelcome;
        private System.Windows.Forms.Label LabelWelcome;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.Label LabelNextInfo;
        private DevComponents.DotNetBar.WizardPage WizPageSenPlace;
        private DevComponents.DotNetBar.WizardPage WizPageSenType;
        /// <summary>
        /// Supplies both the selected item's text, used as the default name, and the global ID that
        /// selects pages, pickers and params.
        /// </summary>
        private Torlafen.CommonComp.ComboSensorsTypes CBoxSensorType;
        private System.Windows.Forms.Label LabelSensorType;
        private System.Windows.Forms.RadioButton RBExtSens;
        private System.Windows.Forms.RadioButton RBIntSens;
        private DevComponents.DotNetBar.WizardPage WizPageEntriesBinary;
        /// <summary>
        /// The binary input picker. Its InNr of 0 means no choice, and DisableBusyInGoSafe greys
        /// out the inputs that are already taken.
        /// </summary>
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
        /// <summary>
        /// Holds the compound members. The Node count drives the Finish state, and MainList is
        /// validated and saved by CheckData.
        /// </summary>
        private DevSensorsList SensorsList;
        /// <summary>
        /// The designer's starting node, which is removed whenever the compound place or the
        /// compound type page clears Nodes.
        /// </summary>
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.RadioButton RBComSens;
        private DevComponents.DotNetBar.WizardPage WizdPageRFID;
        private System.Windows.Forms.Label label1;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesRFID;
        private System.Windows.Forms.CheckBox CheckNegAnalogOut;
        /// <summary>
        /// Holds the logic operation for a type 2002 compound. The constructor replaces its items,
        /// and it is shown only for that type.
        /// </summary>
        private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;

        #endregion
    }
}
