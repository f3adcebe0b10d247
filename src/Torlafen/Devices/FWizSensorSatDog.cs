/*
 * Runs a six-page wizard that adds one sensor to a SatDog device and saves it. The constructor
 * names the input selectors. After that, WizardPageChanging drives the flow. Leaving the place
 * page fills the shared mSenTypesList through one of the three type-list methods and loads it into
 * the type combo. Leaving the type page greys out busy inputs and sends the user to the binary,
 * analog or compound page. Finish runs CheckData to copy the controls into a BaseSensorSave, saves
 * it, adds a default calibration for type 1 and posts an Add notice to the server.
 */
namespace Torlafen.Devices
{
    using Shared.Communication3;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Torlafen.CommonComp;
    using Torlafen.DataTypes;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Plugins;
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using Torlafen.Devices.DevicesForms;
    using FentaTo.Communication;

    /// <summary>
    /// Wizard form that adds one sensor to a SatDog device. The user picks the place, then the type
    /// and name, then an input page or a compound member list chosen by kind and type.
    /// </summary>
    public class FWizSensorSatDog : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Source of the existing sensors that every count, type check and busy-input scan reads.
        /// Save uses its IdDevice, and the titles show its SerialNR. Only the two count properties
        /// check it for null. Localize, FindType and DisableBusyInSatDog read it directly, so they
        /// need a device.
        /// </summary>
        private BaseDevices mDevice;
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
        private DeviceInNumbers EntriesBinary;
        private Label LabelEntriesBinary;
        private Label LabelSenName;
        private TextBox TextBoxSenNazwa;
        private WizardPage WizPageEntriesAnalog;
        private CheckBox CheckNegOut;
        private CheckBox CheckNegIn;
        private Label LabelEntriesTemp;
        private DeviceInNumbers EntriesTemp;
        private WizardPage WizPageCompSensors;
        private RadioButton RBComSens;
        private CheckBox CheckNegAnalogOut;
        private ButtonX BtnAddSensor;
        private DevSensorsList SensorsList;
        private Node node1;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ComboBinaryAction comboBinaryAction1;
        /// <summary>
        /// Shared by the three type-list methods and the page-changing handler. Each type-list
        /// method clears it first, so it holds only the types for the kind chosen on the latest
        /// pass over the place page. RefreshCombo then loads it into CBoxSensorType.
        /// </summary>
        private List<SensorTypes> mSenTypesList;

        /// <summary>
        /// mDevice is set before Localize because Localize reads its SerialNR. The binary selector
        /// is named for inputs 1 to 8 and the temperature selector for inputs 1 to 4, matching its
        /// Count of 4.
        /// </summary>
        public FWizSensorSatDog(BaseDevices devInfo)
        {
            // Created before any page change can reach the type-list methods that fill it.
            this.mSenTypesList = new List<SensorTypes>();
            this.mDevice = devInfo;
            // InitializeComponent must run before Localize and SetCustomNames, because both write
            // to controls it creates.
            this.InitializeComponent();
            this.Localize();
            bool checkInternalTypes = true;
            List<string> customInNames = new List<string>();
            // Runs for i = 1 to 8, with the flag set to true. The temperature loop below runs for
            // i = 1 to 4 with the flag set to false, so the two selectors get names from different
            // sets.
            for (int i = 1; i < 9; i++)
            {
                customInNames.Add(BaseDevices.GetDevInName(DeviceType.SatDog, checkInternalTypes, i));
            }
            this.EntriesBinary.SetCustomNames(customInNames);
            checkInternalTypes = false;
            // The same list object is cleared and refilled for the temperature selector.
            customInNames.Clear();
            for (int i = 1; i < 5; i++)
            {
                customInNames.Add(BaseDevices.GetDevInName(DeviceType.SatDog, checkInternalTypes, i));
            }
            this.EntriesTemp.SetCustomNames(customInNames);
        }

        /// <summary>
        /// Returns 0 without a device. The result is compared with the limit of 10 in
        /// InternalTypesSatDog.
        /// </summary>
        private int IntSenCount
        {
            get
            {
                // Returning 0 here means a missing device never trips the limit of 10.
                if (this.mDevice == null)
                {
                    return 0;
                }
                int SenCount = 0;
                // Counted again on every read, so the limit check sees the device's sensor list at
                // the moment the place page is left.
                foreach (BaseSensor bs in this.mDevice.SensorsList)
                {
                    if (bs.Kind == Kinds.Internal)
                    {
                        SenCount++;
                    }
                }
                return SenCount;
            }
        }

        /// <summary>
        /// Returns 0 without a device. The result is compared with the limit of 8 in
        /// ExtensionTypesSatDog.
        /// </summary>
        private int ExtSenCount
        {
            get
            {
                if (this.mDevice == null)
                {
                    return 0;
                }
                int SenCount = 0;
                // Only the Extension kind is counted. Internal and compound sensors never use up
                // one of the 8 external places.
                foreach (BaseSensor bs in this.mDevice.SensorsList)
                {
                    if (bs.Kind == Kinds.Extension)
                    {
                        SenCount++;
                    }
                }
                return SenCount;
            }
        }

        /// <summary>
        /// Set from outside through IFormPlugin. Nothing in this form reads it.
        /// </summary>
        public FormInfo Info { get; set; }

        /// <summary>
        /// This form supplies no icon of its own. The designer also sets ShowIcon to false.
        /// </summary>
        public Icon FormIcon => null;

        /// <summary>
        /// This form supplies no images to the plugin host.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages => null;

        public void Localize()
        {
            // Without a localizer, every control keeps its designer text, placeholders included.
            if (LC.Localizer != null)
            {
                // The {0} in the title text is filled with the device serial number. The same
                // happens in LabelDesc below.
                this.Text = string.Format(LC.Localizer["Devices.FWizSensor"], this.mDevice.SerialNR);
                this.WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
                this.WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
                this.WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
                this.WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                this.WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];
                this.LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
                this.LabelDesc.Text = string.Format(LC.Localizer["Devices.SensorWizDesc"], this.mDevice.SerialNR);
                this.LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
                this.WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
                this.WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                this.RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
                this.RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
                this.RBComSens.Text = LC.Localizer["Devices.RBComSens"];
                this.WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
                this.WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                this.LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
                this.LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];
                this.WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                this.WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                this.LabelEntriesTemp.Text = LC.Localizer["Devices.LabelEntriesTemp"];
                this.LabelEntriesBinary.Text = LC.Localizer["Devices.LabelEntriesBinary"];
                this.CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
                this.CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
                // Uses the same key as CheckNegOut, so the binary and analog output-negation boxes
                // show the same text.
                this.CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];
                this.WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                this.WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                this.WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
                this.WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
            }
        }

        /// <summary>
        /// Copies the wizard controls into dat in a fixed order: kind, type, name, input, negation,
        /// compound members, then connection info and params. On the first failed check it shows a
        /// warning and returns false, leaving dat partly filled. The caller throws that object away
        /// and saves nothing. The field order matters, because ConnInfo and Params are built from
        /// values set earlier in the method.
        /// </summary>
        private bool CheckData(ref BaseSensorSave dat)
        {
            // Kind comes from whichever radio button is checked. RBExtSens starts checked, so one
            // of them is normally set.
            if (this.RBIntSens.Checked)
            {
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
            // The type is checked before the name. An empty combo stops validation before
            // TypeGlobalID.Value is read by the binary checks below.
            if (this.CBoxSensorType.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.TypeGlobalID = this.CBoxSensorType.GetSelectedGlobalID();
            // Only a completely empty box is rejected here. The value stored is the trimmed text.
            if (this.TextBoxSenNazwa.Text == "")
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.PlaceName = this.TextBoxSenNazwa.Text.Trim();
            // Only external binary sensors take an input and input negation. Internal binary
            // sensors leave DevInIndex, InNegation and OutNegation as BaseSensorSave sets them.
            if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                int InNr = this.EntriesBinary.InNr;
                // An InNr of 0 means no input is selected.
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // The 1-based input number from EntriesBinary, for example 3 for the third input.
                // It is later written into ConnInfo.
                dat.DevInIndex = InNr;
                // Both negation flags use 1 for checked and -1 for unchecked.
                if (this.CheckNegIn.Checked)
                {
                    dat.InNegation = 1;
                }
                else
                {
                    dat.InNegation = -1;
                }
                // CheckNegOut is hidden by the designer, so the user cannot tick it in the wizard.
                // It stays unchecked and OutNegation is set to -1 here. For non-binary types the
                // next block sets OutNegation again.
                if (this.CheckNegOut.Checked)
                {
                    dat.OutNegation = 1;
                }
                else
                {
                    dat.OutNegation = -1;
                }
            }
            // This applies to every kind, not just external. Any non-binary type, internal or
            // compound included, takes its output negation from the analog page checkbox, even
            // when that page was skipped.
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
            // External non-binary sensors take their input from the temperature selector, which
            // offers inputs 1 to 4. The binary selector is not used for them.
            if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                int InNr = this.EntriesTemp.InNr;
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.DevInIndex = InNr;
            }
            if (dat.Kind == Kinds.Compound)
            {
                // A compound sensor needs at least two member sensors.
                if (this.SensorsList.MainList.Count < 2)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // The list from the compound page is assigned as it is; this form does not copy
                // it. The length check above ensures it holds at least two sensors.
                dat.CompoundSensors = this.SensorsList.MainList;
                // SelectedIndex + 1 makes the first action 1. With no action picked, the value
                // passed is 0.
                if (this.CBoxSensorType.GetSelectedGlobalID() == 2002)
                {
                    // comboBinaryAction1 is Sorted, so SelectedIndex counts positions in the
                    // sorted list, not the order in which items were added.
                    dat.Params = new XmlSensorParams().GetParamsXmlCBS(this.comboBinaryAction1.SelectedIndex + 1);
                }
            }
            // This runs after every branch above has set DevInIndex, so the connection info
            // carries the chosen input. For internal and compound kinds DevInIndex keeps the value
            // BaseSensorSave starts with.
            dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0UL);
            // Params are filled only when the compound branch left them empty, so the binary
            // action set for type 2002 is not replaced by negation params.
            if (string.IsNullOrEmpty(dat.Params))
            {
                // For internal sensors with a binary type, both negation values are passed just as
                // BaseSensorSave set them.
                dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
            }

            return true;
        }

        /// <summary>
        /// Writes a MultiplerOffset calibration with multiplier 1 and offset 0, which leaves
        /// readings unchanged. The entry is dated with the current local time in the current
        /// culture's format.
        /// </summary>
        private bool AddDefaultCalibration(SqlInt32 idSensor)
        {
            string xmlCalibr = string.Format(" <calibrations><calibration type=\"MultiplerOffset\" paramType=\"Fuel\"><data date=\"{0}\" used=\"False\"><multipler value=\"1\" /><offset value=\"0\" /></data></calibration></calibrations>", DateTime.Now.ToString());
            // Returns whatever ModSensorsConfigCalib reports. The Finish handler ignores it.
            return BaseSensor.ModSensorsConfigCalib(idSensor, xmlCalibr);
        }

        /// <summary>
        /// Internal types are offered only while the device has fewer than 10 internal sensors.
        /// Each type is offered only if no internal sensor of that type exists yet, so an internal
        /// type can be added once per device. Returning false cancels the page change.
        /// </summary>
        private bool InternalTypesSatDog()
        {
            // The list is cleared before the limit check. When the device is full, the list is
            // left empty and the page change is cancelled.
            this.mSenTypesList.Clear();
            if (this.IntSenCount >= 10)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // Each check scans the full sensor list through FindType, so 13 checks mean 13 passes
            // over the list. A type that already exists as an internal sensor is left out of the
            // combo.
            if (!this.FindType((SensorTypes)1, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)1);
            }
            if (!this.FindType((SensorTypes)8, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)8);
            }
            if (!this.FindType((SensorTypes)2, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)2);
            }
            if (!this.FindType((SensorTypes)1002, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)1002);
            }
            if (!this.FindType((SensorTypes)20, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)20);
            }
            if (!this.FindType((SensorTypes)21, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)21);
            }
            if (!this.FindType((SensorTypes)7, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)7);
            }
            if (!this.FindType((SensorTypes)23, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)23);
            }
            if (!this.FindType((SensorTypes)5, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)5);
            }
            if (!this.FindType((SensorTypes)17, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)17);
            }
            if (!this.FindType((SensorTypes)1001, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)1001);
            }
            if (!this.FindType((SensorTypes)25, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)25);
            }
            if (!this.FindType((SensorTypes)1003, Kinds.Internal))
            {
                this.mSenTypesList.Add((SensorTypes)1003);
            }
            // Returns true even if every type was filtered out, in which case the combo opens
            // empty and CheckData will reject the missing type.
            return true;
        }

        /// <summary>
        /// Compound types have no count limit, and this always returns true.
        /// </summary>
        private bool CompoundTypesSatDog()
        {
            // Three fixed types. Whether a compound sensor is a SensorCBSens decides later whether
            // the action combo is shown and whether the member chooser allows only binary sensors.
            this.mSenTypesList.Clear();
            this.mSenTypesList.Add((SensorTypes)2001);
            this.mSenTypesList.Add((SensorTypes)2000);
            this.mSenTypesList.Add(SensorTypes.SensorCBSens);
            return true;
        }

        /// <summary>
        /// Returns true when the device already has a sensor of this type and kind. The same type
        /// under another kind does not count.
        /// </summary>
        private bool FindType(SensorTypes type, Kinds kind)
        {
            // Only the Kind value separates matches. For example, an external sensor of type 1
            // does not stop an internal type 1 from being offered.
            foreach (BaseSensor bs in this.mDevice.SensorsList)
            {
                if (bs.TypeGlobalID == (int)type && bs.Kind == kind)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// External sensors are capped at 8. Unlike internal types, these types are offered even
        /// when the device already has them.
        /// </summary>
        private bool ExtensionTypesSatDog()
        {
            this.mSenTypesList.Clear();
            this.mSenTypesList.Clear();
            if (this.ExtSenCount >= 8)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // Four fixed types. The binary or analog route after the type page comes from
            // SensorIsBinary, not from the order in this list.
            this.mSenTypesList.Add((SensorTypes)19);
            this.mSenTypesList.Add((SensorTypes)9);
            this.mSenTypesList.Add(SensorTypes.SensorInternetBin);
            this.mSenTypesList.Add(SensorTypes.SensorTemp);
            return true;
        }

        /// <summary>
        /// Greys out the inputs the new sensor cannot use. Binary inputs held by existing external
        /// binary sensors and temperature inputs held by existing external temperature sensors are
        /// blocked. Input 5 belongs to SensorInternetBin alone: every other type loses it, and
        /// SensorInternetBin loses all of 1 to 8 except 5. For example, with an external binary
        /// sensor already on input 2 and SensorInternetBin chosen, only input 5 stays selectable.
        /// </summary>
        private void DisableBusyInSatDog()
        {
            // Input numbers here are the 1-based DevInIndex values of existing sensors. Duplicates
            // are passed to DisableItems as they are.
            List<int> binInEntries = new List<int>();
            List<int> tempInEntries = new List<int>();
            foreach (BaseSensor sen in this.mDevice.SensorsList)
            {
                if (sen.Kind == Kinds.Extension)
                {
                    if (BaseSensor.SensorIsBinary((SensorTypes)sen.TypeGlobalID.Value))
                    {
                        binInEntries.Add(sen.DevInIndex);
                    }
                    // Only SensorTemp holds a temperature input. Other external non-binary types
                    // do not block inputs on EntriesTemp.
                    if (sen.TypeGlobalID.Value == (int)SensorTypes.SensorTemp)
                    {
                        tempInEntries.Add(sen.DevInIndex);
                    }
                }
            }
            // Read from the combo at the moment the type page is left. Picking another type on a
            // later pass recomputes the blocked inputs.
            SensorTypes type = (SensorTypes)this.CBoxSensorType.GetSelectedGlobalID();
            if (type != SensorTypes.SensorInternetBin)
            {
                binInEntries.Add(5);
            }
            if (type == SensorTypes.SensorInternetBin)
            {
                binInEntries.Add(1);
                binInEntries.Add(2);
                binInEntries.Add(3);
                binInEntries.Add(4);
                binInEntries.Add(6);
                binInEntries.Add(7);
                binInEntries.Add(8);
            }
            // DisableItems is called on both selectors every time, whichever input page comes
            // next.
            this.EntriesBinary.DisableItems(binInEntries.ToArray());
            this.EntriesTemp.DisableItems(tempInEntries.ToArray());
        }

        /// <summary>
        /// Loads the combo with its default items and always reports success. Leaving the place
        /// page replaces these items with the list for the chosen kind.
        /// </summary>
        public bool InitContent()
        {
            CBoxSensorType.RefreshCombo();
            return true;

        }

        private void WizardSensor_NextButtonClick(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Only the Next button is handled; other sources change pages with no extra work. Leaving
        /// the place page builds the type list for the chosen kind and cancels the move when the
        /// device has no room for that kind. Leaving the type page redirects to the page that fits
        /// the sensor, because the pages sit in the fixed order welcome, place, type, binary,
        /// analog, compound.
        /// </summary>
        private void WizardSensor_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Back-button and other page changes fall through to the default case. Leaving a page
            // in those ways changes no state and builds no type list.
            switch (e.PageChangeSource)
            {
                case eWizardPageChangeSource.NextButton:
                    // The three kind checks below are separate ifs, not else-ifs. This works
                    // because the radio buttons share one page and WinForms lets only one of them
                    // be checked.
                    if (e.OldPage == this.WizPageSenPlace)
                    {
                        if (this.RBIntSens.Checked)
                        {
                            if (!this.InternalTypesSatDog())
                            {
                                e.Cancel = true;
                                return;
                            }
                            // Internal kind sets Finish to Auto. The external and compound
                            // branches set it to True.
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                            this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                        }
                        if (this.RBExtSens.Checked)
                        {
                            if (!this.ExtensionTypesSatDog())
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
                            if (!this.CompoundTypesSatDog())
                            {
                                e.Cancel = true;
                                return;
                            }
                            // Clearing the compound list also drops the designer's placeholder
                            // node1, so members picked on an earlier pass are not kept.
                            this.SensorsList.Nodes.Clear();
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                            this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                        }
                    }
                    // Button states for the place page are set as the user leaves the welcome
                    // page.
                    if (e.OldPage == this.WizardPageWelcome)
                    {
                        e.NewPage.NextButtonEnabled = eWizardButtonState.Auto;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                    }
                    if (e.OldPage == this.WizPageSenType)
                    {
                        // This must run on leaving the type page so the input selectors reflect
                        // the type just picked. It runs for compound sensors too, where the
                        // selectors are not shown.
                        this.DisableBusyInSatDog();
                        SensorTypes type = (SensorTypes)this.CBoxSensorType.GetSelectedGlobalID();
                        if (this.RBComSens.Checked)
                        {
                            // Setting e.NewPage skips the pages that the fixed page order would
                            // show next. Compound sensors never see the binary or analog pages.
                            e.NewPage = this.WizPageCompSensors;
                            this.SensorsList.Nodes.Clear();
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                            // The binary action combo is shown only for SensorCBSens.
                            this.comboBinaryAction1.Visible = type == SensorTypes.SensorCBSens;
                        }
                        else if (BaseSensor.SensorIsBinary(type))
                        {
                            e.NewPage = this.WizPageEntriesBinary;
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                        }
                        else
                        {
                            // Non-binary types go to the analog page. Its button states are set by
                            // the shared block below.
                            e.NewPage = this.WizPageEntriesAnalog;
                        }
                    }
                    // The analog redirect sets no button states itself, so this sets them for both
                    // input pages.
                    if (e.NewPage == this.WizPageEntriesAnalog || e.NewPage == this.WizPageEntriesBinary)
                    {
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                    }
                    // Leaving any other page with Next, such as an input page, needs no extra
                    // work.
                    return;
                default:
                    return;
            }
        }

        private void WizardSensor_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // Closes only when the user confirms. Answering No leaves the wizard open on the
            // current page.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                base.Close();
            }
        }

        /// <summary>
        /// The dialog stays open when validation fails or Save returns zero or less, so the user
        /// can correct the input. Only a positive Save result goes on to calibration and the server
        /// notice.
        /// </summary>
        private void WizardSensor_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // A new object is made on each Finish click, so values from an earlier failed attempt
            // are not carried over.
            BaseSensorSave c = new BaseSensorSave();
            // Short-circuit order matters. Save runs only when CheckData has passed, and a
            // positive result is needed before any step below runs.
            if (!(this.CheckData(ref c) && c.Save(this.mDevice.IdDevice.Value) > 0))
            {
                return;
            }
            // Only type 1 gets a default calibration. Its result is not checked, so the wizard
            // still closes as saved when the calibration fails.
            if (c.TypeGlobalID.Value == 1)
            {
                // Uses the IdSensor held by the saved object c.
                this.AddDefaultCalibration(c.IdSensor);
            }
            // After the save, an Add notice for the sensor card file is posted to the server.
            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.Sensors, ModTypes.Add, -1, 0L), typeof(MSG_CardFileMsgReply));
            // DialogResult is set before Close, so a caller using ShowDialog receives OK only
            // after a successful save.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the type overwrites any name typed so far with the type's text. With no
            // selection, the name box becomes empty.
            this.TextBoxSenNazwa.Text = this.CBoxSensorType.SelectedItem?.ToString();
            // For internal sensors, the Next state set on leaving the place page stays as it is.
            if (this.CBoxSensorType.SelectedItem != null && (this.RBExtSens.Checked || this.RBComSens.Checked))
            {
                this.WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
            }
        }

        private void WizardSensor_HelpButtonClick(object sender, CancelEventArgs e)
        {
            AGS.ShowHelp(this, "FWizSensor");
        }

        /// <summary>
        /// The chooser receives the members already picked. OnlyBinarySensors is set only for
        /// SensorCBSens.
        /// </summary>
        private void BtnAddSensor_Click(object sender, EventArgs e)
        {
            // A new chooser is made for each click. Passing the current member list through
            // UsedSensors lets it see which sensors are already taken.
            FSensorChoice fc = new FSensorChoice();
            fc.Device = this.mDevice;
            fc.UsedSensors = this.SensorsList.MainList;
            SensorTypes type = (SensorTypes)this.CBoxSensorType.GetSelectedGlobalID();
            fc.OnlyBinarySensors = type == SensorTypes.SensorCBSens;
            // Cancelling the chooser, or returning no sensor, adds nothing. The Finish state below
            // is still recomputed.
            if (fc.ShowDialog() == DialogResult.OK && fc.SelSensor != null)
            {
                this.SensorsList.Add(fc.SelSensor);
            }
            // More than one node switches Finish to Auto, in line with the two-sensor minimum that
            // CheckData enforces.
            if (this.SensorsList.Nodes.Count > 1)
            {
                this.WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.Auto;
            }
            else
            {
                this.WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.True;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds CBoxSensorType because it was created
            // with that container.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the six wizard pages in the order the page-changing handler relies on, and wires
        /// the wizard and combo events. Defaults that affect the flow include RBExtSens starting
        /// checked, CheckNegOut hidden, EntriesTemp set to 4 inputs, the name box limited to 50
        /// characters and the action combo sorted.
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
            this.LabelEntriesTemp = new System.Windows.Forms.Label();
            this.EntriesTemp = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageCompSensors = new DevComponents.DotNetBar.WizardPage();
            this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
            this.SensorsList = new DevSensorsList();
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
            // WizardSensor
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
            this.WizardSensor.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            this.WizardSensor.Location = new System.Drawing.Point(0, 0);
            this.WizardSensor.Name = "WizardSensor";
            this.WizardSensor.Size = new System.Drawing.Size(556, 351);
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
            // WizardPageWelcome
            this.WizardPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
            this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
            this.WizardPageWelcome.Controls.Add(this.LabelDesc);
            this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
            this.WizardPageWelcome.InteriorPage = false;
            this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.WizardPageWelcome.Name = "WizardPageWelcome";
            this.WizardPageWelcome.Size = new System.Drawing.Size(556, 305);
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
            // LabelWelcome
            this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new System.Drawing.Size(332, 66);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
            // LabelDesc
            this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelDesc.Location = new System.Drawing.Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(331, 173);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
    "ription of the process wizard is covering.>";
            // LabelNextInfo
            this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(212, 282);
            this.LabelNextInfo.Name = "LabelNextInfo";
            this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
            this.LabelNextInfo.TabIndex = 2;
            this.LabelNextInfo.Text = "To continue, click Next.";
            // WizPageSenPlace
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
            this.WizPageSenPlace.Size = new System.Drawing.Size(542, 221);
            this.WizPageSenPlace.Style.Class = "";
            this.WizPageSenPlace.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.StyleMouseDown.Class = "";
            this.WizPageSenPlace.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.StyleMouseOver.Class = "";
            this.WizPageSenPlace.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.TabIndex = 8;
            // RBComSens
            this.RBComSens.AutoSize = true;
            this.RBComSens.Location = new System.Drawing.Point(102, 79);
            this.RBComSens.Name = "RBComSens";
            this.RBComSens.Size = new System.Drawing.Size(108, 17);
            this.RBComSens.TabIndex = 7;
            this.RBComSens.Text = "---Czujnik złozony";
            this.RBComSens.UseVisualStyleBackColor = true;
            // RBExtSens
            this.RBExtSens.AutoSize = true;
            this.RBExtSens.Checked = true;
            this.RBExtSens.Location = new System.Drawing.Point(102, 56);
            this.RBExtSens.Name = "RBExtSens";
            this.RBExtSens.Size = new System.Drawing.Size(124, 17);
            this.RBExtSens.TabIndex = 5;
            this.RBExtSens.TabStop = true;
            this.RBExtSens.Text = "---Czujnik zewnętrzny";
            this.RBExtSens.UseVisualStyleBackColor = true;
            // RBIntSens
            this.RBIntSens.AutoSize = true;
            this.RBIntSens.Location = new System.Drawing.Point(102, 33);
            this.RBIntSens.Name = "RBIntSens";
            this.RBIntSens.Size = new System.Drawing.Size(127, 17);
            this.RBIntSens.TabIndex = 5;
            this.RBIntSens.Text = "---Czujnik wewnętrzny";
            this.RBIntSens.UseVisualStyleBackColor = true;
            // WizPageSenType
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
            this.WizPageSenType.Size = new System.Drawing.Size(542, 221);
            this.WizPageSenType.Style.Class = "";
            this.WizPageSenType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseDown.Class = "";
            this.WizPageSenType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseOver.Class = "";
            this.WizPageSenType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.TabIndex = 9;
            // TextBoxSenNazwa
            this.TextBoxSenNazwa.Location = new System.Drawing.Point(105, 122);
            this.TextBoxSenNazwa.MaxLength = 50;
            this.TextBoxSenNazwa.Name = "TextBoxSenNazwa";
            this.TextBoxSenNazwa.Size = new System.Drawing.Size(183, 20);
            this.TextBoxSenNazwa.TabIndex = 5;
            // CBoxSensorType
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
            // LabelSenName
            this.LabelSenName.AutoSize = true;
            this.LabelSenName.Location = new System.Drawing.Point(102, 105);
            this.LabelSenName.Name = "LabelSenName";
            this.LabelSenName.Size = new System.Drawing.Size(158, 13);
            this.LabelSenName.TabIndex = 3;
            this.LabelSenName.Text = "LabelSenName Nazwa czujnika";
            // LabelSensorType
            this.LabelSensorType.AutoSize = true;
            this.LabelSensorType.Location = new System.Drawing.Point(102, 33);
            this.LabelSensorType.Name = "LabelSensorType";
            this.LabelSensorType.Size = new System.Drawing.Size(131, 13);
            this.LabelSensorType.TabIndex = 3;
            this.LabelSensorType.Text = "Wybierz typ czujnika aaaa";
            // WizPageEntriesBinary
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
            this.WizPageEntriesBinary.Size = new System.Drawing.Size(542, 221);
            this.WizPageEntriesBinary.Style.Class = "";
            this.WizPageEntriesBinary.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseDown.Class = "";
            this.WizPageEntriesBinary.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseOver.Class = "";
            this.WizPageEntriesBinary.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.TabIndex = 10;
            // CheckNegOut
            this.CheckNegOut.AutoSize = true;
            this.CheckNegOut.Location = new System.Drawing.Point(111, 148);
            this.CheckNegOut.Name = "CheckNegOut";
            this.CheckNegOut.Size = new System.Drawing.Size(94, 17);
            this.CheckNegOut.TabIndex = 5;
            this.CheckNegOut.Text = "CheckNegOut";
            this.CheckNegOut.UseVisualStyleBackColor = true;
            this.CheckNegOut.Visible = false;
            // CheckNegIn
            this.CheckNegIn.AutoSize = true;
            this.CheckNegIn.Location = new System.Drawing.Point(111, 125);
            this.CheckNegIn.Name = "CheckNegIn";
            this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
            this.CheckNegIn.TabIndex = 5;
            this.CheckNegIn.Text = "CheckNegIn";
            this.CheckNegIn.UseVisualStyleBackColor = true;
            // LabelEntriesBinary
            this.LabelEntriesBinary.AutoSize = true;
            this.LabelEntriesBinary.Location = new System.Drawing.Point(102, 33);
            this.LabelEntriesBinary.Name = "LabelEntriesBinary";
            this.LabelEntriesBinary.Size = new System.Drawing.Size(174, 13);
            this.LabelEntriesBinary.TabIndex = 4;
            this.LabelEntriesBinary.Text = "---Wybierz numer wejścia binarnego";
            // EntriesBinary
            this.EntriesBinary.Location = new System.Drawing.Point(83, 49);
            this.EntriesBinary.Name = "EntriesBinary";
            this.EntriesBinary.Size = new System.Drawing.Size(293, 41);
            this.EntriesBinary.TabIndex = 0;
            // WizPageEntriesAnalog
            this.WizPageEntriesAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageEntriesAnalog.AntiAlias = false;
            this.WizPageEntriesAnalog.Controls.Add(this.CheckNegAnalogOut);
            this.WizPageEntriesAnalog.Controls.Add(this.LabelEntriesTemp);
            this.WizPageEntriesAnalog.Controls.Add(this.EntriesTemp);
            this.WizPageEntriesAnalog.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesAnalog.Name = "WizPageEntriesAnalog";
            this.WizPageEntriesAnalog.PageDescription = "< Wizard step description >";
            this.WizPageEntriesAnalog.PageTitle = "< Wizard step title >";
            this.WizPageEntriesAnalog.Size = new System.Drawing.Size(542, 221);
            this.WizPageEntriesAnalog.Style.Class = "";
            this.WizPageEntriesAnalog.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.StyleMouseDown.Class = "";
            this.WizPageEntriesAnalog.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.StyleMouseOver.Class = "";
            this.WizPageEntriesAnalog.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.TabIndex = 11;
            // CheckNegAnalogOut
            this.CheckNegAnalogOut.AutoSize = true;
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(105, 135);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
            this.CheckNegAnalogOut.TabIndex = 9;
            this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
            this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
            // LabelEntriesTemp
            this.LabelEntriesTemp.AutoSize = true;
            this.LabelEntriesTemp.Location = new System.Drawing.Point(102, 36);
            this.LabelEntriesTemp.Name = "LabelEntriesTemp";
            this.LabelEntriesTemp.Size = new System.Drawing.Size(209, 13);
            this.LabelEntriesTemp.TabIndex = 7;
            this.LabelEntriesTemp.Text = "---Wybierz numer wejścia temperaturowego";
            // EntriesTemp
            this.EntriesTemp.Count = 4;
            this.EntriesTemp.Location = new System.Drawing.Point(83, 52);
            this.EntriesTemp.Name = "EntriesTemp";
            this.EntriesTemp.Size = new System.Drawing.Size(210, 41);
            this.EntriesTemp.TabIndex = 6;
            // WizPageCompSensors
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
            this.WizPageCompSensors.Size = new System.Drawing.Size(542, 221);
            this.WizPageCompSensors.Style.Class = "";
            this.WizPageCompSensors.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.StyleMouseDown.Class = "";
            this.WizPageCompSensors.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.StyleMouseOver.Class = "";
            this.WizPageCompSensors.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.TabIndex = 12;
            // BtnAddSensor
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
            // SensorsList
            this.SensorsList.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.SensorsList.AllowDrop = true;
            this.SensorsList.BackColor = System.Drawing.SystemColors.Window;
            this.SensorsList.BackgroundStyle.Class = "TreeBorderKey";
            this.SensorsList.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.SensorsList.DragDropEnabled = false;
            this.SensorsList.LicenseKey = "DOTNETBAR-LICENSE-KEY";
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
            // node1
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // nodeConnector1
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // elementStyle1
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // comboBinaryAction1
            this.comboBinaryAction1.DisplayMember = "Text";
            this.comboBinaryAction1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBinaryAction1.DropDownHeight = 150;
            this.comboBinaryAction1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBinaryAction1.FormattingEnabled = true;
            this.comboBinaryAction1.IntegralHeight = false;
            this.comboBinaryAction1.ItemHeight = 14;
            this.comboBinaryAction1.Location = new System.Drawing.Point(104, 187);
            this.comboBinaryAction1.MaxDropDownItems = 25;
            this.comboBinaryAction1.Name = "comboBinaryAction1";
            this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
            this.comboBinaryAction1.Sorted = true;
            this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBinaryAction1.TabIndex = 58;
            // FWizSensorSatDog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 351);
            this.Controls.Add(this.WizardSensor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizSensorSatDog";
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

        /// <summary>
        /// The explicit IWizSensor members forward to Form.ShowDialog.
        /// </summary>
        DialogResult IWizSensor.ShowDialog()
        {
            return this.ShowDialog();
        }

        DialogResult IWizSensor.ShowDialog(IWin32Window owner)
        {
            // With StartPosition set to CenterParent, the dialog is centred on the given owner.
            return this.ShowDialog(owner);
        }
    }
}
