/*
 * Runs a step-by-step dialog that builds one new sensor record for a device and saves it. The
 * place radio buttons pick a kind, which selects one of three type lists built into mSenTypesList
 * and loaded into the type combo. Leaving the type page marks the inputs of already saved sensors
 * as busy and routes to the input picker for that kind and type. On Finish, CheckData reads the
 * radio buttons, type combo, name box and one picker into a fresh BaseSensorSave, building its
 * connection and parameter XML last. Only a positive Save result posts a message and closes with
 * OK.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Devices.DevicesForms;
using DevComponents.DotNetBar;
using Torlafen.Plugins;
using Shared.Communication3;

#endregion

namespace Torlafen.Devices
{
    /// <summary>
    /// Wizard for adding one sensor to a Teltonika device. Next moves from Welcome to the place
    /// page (internal, extension or compound), then to the type and name page, then to the input
    /// page chosen in WizardPageChanging. Finish validates the entries, saves, and notifies the
    /// server.
    /// </summary>
    public class FWizSensorTeltonika : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
    {
        #region Components

        /// <summary>
        /// The device the new sensor belongs to. Its SerialNR goes into the captions, its
        /// SensorsList drives the limits and the busy inputs, and its IdDevice is the key the
        /// sensor is saved under.
        /// </summary>
        private BaseDevices mDevice;
        private System.ComponentModel.IContainer components;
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
        private WizardPage WizPageEntriesBinary;
        private DeviceInNumbers EntriesBinary;
        private Label LabelEntriesBinary;
        private Label LabelSenName;
        private TextBox TextBoxSenNazwa;
        private WizardPage WizPageEntriesAnalog;
        private CheckBox CheckNegOut;
        private CheckBox CheckNegIn;
        private Label LabelEntriesAnalog;
        private DeviceInNumbers EntriesAnalog;
        private WizardPage WizPageCompSensors;
        private ButtonX BtnAddSensor;
        private DevSensorsList SensorsList;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private RadioButton RBComSens;
        private WizardPage WizPageDigital;
        private Label label1;
        private DeviceInNumbers EntriesCAN;
        private WizardPage WizPageTemp;
        private DeviceInNumbers EntriesTemperature;
        private Label label2;
        private WizardPage WizPageEntriesAcc;
        private Label LabelDesc2;
        private DeviceInNumbers EntriesAcc;
        private TextBox TBoxKeepTime;
        private CheckBox ChBKeepBinaryState;
        private Label LabelSeconds;
        private CheckBox CheckNegAnalogOut;
        private WizardPage WizPageTempOut;
        private Label LabelMainTempOut;
        private DeviceInNumbers EntriesTempOut;
        private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;
        
        #endregion
        /// <summary>
        /// Shared between the three kind-specific builders and the place-page handler. Each builder
        /// clears and refills the list, and the handler passes it to CBoxSensorType.RefreshCombo.
        /// </summary>
        List<SensorTypes> mSenTypesList = new List<SensorTypes>();
        
        /// <summary>
        /// mDevice must be assigned before Localize, because Localize reads mDevice.SerialNR. The
        /// input pickers must be set up after InitializeComponent has created them.
        /// </summary>
        public FWizSensorTeltonika(BaseDevices devInfo)
        {
            mDevice = devInfo;
            
            InitializeComponent();
            
            Localize();
            
            // These counts override the designer values, so each name loop must produce exactly
            // Count names. Here that is 28 binary inputs, numbered 1 to 28.
            EntriesBinary.SetGroups(new int[] { 5, 21, 27 });
            // Here, and for the other grouped pickers, SetGroups is called before Count is raised
            // from its designer value.
            EntriesBinary.Count = 28;
            // b is passed to GetDevInName as its second argument. It is true only for the binary
            // names and false for every picker after this one.
            Boolean b = true;
            // This single list is cleared and refilled for each picker in turn.
            List<String> s = new List<string>();
            for (int i = 1; i <= 28; i++)
                s.Add( BaseDevices.GetDevInName( DeviceType.Teltonika, b, i));
            EntriesBinary.SetCustomNames(s);

            // 18 analog entries; the loop builds names for inputs 1 to 18.
            EntriesAnalog.SetGroups(new int[] { 4, 14, 16 });
            EntriesAnalog.Count = 18;
            b = false;
            s.Clear();
            // i < 19 is the same bound as i <= 18, so the loop gives 18 names to match Count.
            for (int i = 1; i < 19; i++)
                s.Add(BaseDevices.GetDevInName( DeviceType.Teltonika, b, i));
            EntriesAnalog.SetCustomNames(s);

            b = false;
            s.Clear();
            // The CAN picker keeps its designer Count of 10, which matches the 10 names built for
            // inputs 5 to 14.
            for (int i = 5; i < 15; i++)
                s.Add(BaseDevices.GetDevInName(DeviceType.Teltonika, b, i));
            EntriesCAN.SetCustomNames(s);

            b = false;
            s.Clear();
            // 14 internal temperature entries, named for inputs 1 to 14.
            EntriesTemperature.SetGroups(new int[] { 4 });
            // Fourteen internal temperature entries with a group boundary at 4. CheckData stores
            // the picked entry unchanged as DevInIndex.
            EntriesTemperature.Count = 14;
            for (int i = 1; i < 15; i++)
                s.Add(BaseDevices.GetDevInName(DeviceType.Teltonika, b, i, SensorTypes.Temperature, Kinds.Internal));
            EntriesTemperature.SetCustomNames(s);

            b = false;
            s.Clear();
            // Four acceleration entries, which matches the designer Count of 4.
            for (int i = 1; i < 5; i++)
                s.Add(BaseDevices.GetDevInName(DeviceType.Teltonika, b, i, SensorTypes.Acceleration, Kinds.Internal));
            // CheckData stores the picked acceleration entry, 1 to 4, as DevInIndex without an
            // offset.
            EntriesAcc.SetCustomNames(s);

            b = false;
            s.Clear();
            // One name is built, for extension input 1, which matches the designer Count of 1.
            for (int i = 1; i < 2; i++)
                s.Add(BaseDevices.GetDevInName(DeviceType.Teltonika, b, i, SensorTypes.Temperature, Kinds.Extension));
            // Only this picker gets a StartIndex. CheckData copies EntriesTempOut.InNr into
            // DevInIndex without adding any offset.
            EntriesTempOut.StartIndex = 99;
            EntriesTempOut.SetCustomNames(s);
        }
        #region Properties

        /// <summary>
        /// Counts saved sensors of Kind Internal. Returns 0 when no device is set.
        /// </summary>
        Int32 IntSenCount
        {
            get
            {
                // Without a device the count is 0, so the internal limit test in
                // InternalTypesTeltonika always passes.
                if (this.mDevice == null)
                    return 0;
                Int32 cnt = 0;
                // The 18-sensor limit in InternalTypesTeltonika is tested against this count.
                foreach (BaseSensor sen in this.mDevice.SensorsList)
                    if (sen.Kind == Kinds.Internal)
                        cnt++;
                return cnt;
            }
        }

        /// <summary>
        /// Counts saved sensors of Kind Extension. Returns 0 when no device is set.
        /// </summary>
        Int32 ExtSenCount
        {
            get
            {
                if (this.mDevice == null)
                    return 0;
                Int32 cnt = 0;
                // ExtensionTypesTeltonika tests its 14-sensor limit against this count.
                foreach (BaseSensor sen in this.mDevice.SensorsList)
                    if (sen.Kind == Kinds.Extension)
                        cnt++;
                return cnt;
            }
        }
        #endregion

        #region IFormPlugin Members

        public Torlafen.Plugins.FormInfo Info { get; set; }

        public System.Drawing.Icon FormIcon
        {
            get { return null; }
        }

        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get { return null; }
        }

        #endregion

        #region ILocalizable Members

        public void Localize()
        {
            // With no localizer, nothing is translated and the designer's placeholder texts stay
            // visible.
            if (LC.Localizer != null)
            {
                // The caption text has a placeholder that is filled with the device's SerialNR.
                // LabelDesc below is formatted the same way.
                this.Text = String.Format(LC.Localizer["Devices.FWizSensor"], this.mDevice.SerialNR);

                // These captions belong to the Wizard control, so they apply to every page.
                WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
                WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
                // Finish is captioned with the save text, since finishing saves the sensor.
                WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
                WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

                //Page: Welcome
                LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
                LabelDesc.Text = String.Format(LC.Localizer["Devices.SensorWizDesc"], this.mDevice.SerialNR);
                LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

                //Page: WizPageSenPlace
                WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
                // The place and type pages share one title key. The binary, analog and
                // outside-temperature pages share another.
                WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
                RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
                RBComSens.Text = LC.Localizer["Devices.RBComSens"];

                //Page: WizPageSenType
                WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
                WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];
                LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
                LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];

                //Page: WizPageEntriesBinary
                WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                LabelEntriesAnalog.Text = LC.Localizer["Devices.LabelEntriesAnalog"];
                LabelEntriesBinary.Text = LC.Localizer["Devices.LabelEntriesBinary"];
                // CheckNegOut here and CheckNegAnalogOut below use the same text key.
                CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
                CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
                LabelSeconds.Text = LC.Localizer["Devices.LabelSeconds"];
                ChBKeepBinaryState.Text = LC.Localizer["Devices.ChBKeepBinaryState"];
                CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];
                
                //Page: WizPageEntriesAnalog
                WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];

                //Page: WizPageCompSensors
                WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
                WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];

                //Page: WizPageEntriesAcc
                WizPageEntriesAcc.PageDescription = LC.Localizer["Devices.WizPageEntriesAccDesc"];
                WizPageEntriesAcc.PageTitle = LC.Localizer["Devices.WizPageEntriesAccDetails"];
                LabelDesc2.Text = LC.Localizer["Devices.ChooseVector"];

                //Page: WizPageTempOut
                WizPageTempOut.PageDescription = LC.Localizer["Devices.WizSenTempOutRCS"];
                WizPageTempOut.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                LabelMainTempOut.Text = LC.Localizer["Devices.LabelMainTempOut"];
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Sprawdza poprawność danych czujnika. Jeśli występuje brak poprawności, sygnalizuje o niej stosownym komunikatem.
        /// </summary>
        /// <param name="dat">Tabela z wypełnionymi danymi czujnika</param>
        /// <returns>True jeżeli pierwsza weryfikacja danych przeszła poprawnie </returns>
        Boolean CheckData(ref BaseSensorSave dat)
        {
            //sprawdzenie rodzaju czujnika

            if (this.RBIntSens.Checked)
                dat.Kind = Kinds.Internal;
            // The three radio buttons sit together on the place page, so only one can be checked
            // and at most one of these tests assigns Kind.
            if (this.RBExtSens.Checked)
                dat.Kind = Kinds.Extension;
            if (this.RBComSens.Checked)
                dat.Kind = Kinds.Compound;
            //sprawdzenie typu czujnika

            if (this.CBoxSensorType.SelectedIndex == -1)
            {
                // A missing type ends validation here, before TypeGlobalID is set. Every later
                // .Value read depends on this early return.
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                return false;
            }
            // The ID is kept on dat and cast to SensorTypes below to decide which picker supplies
            // the input number.
            dat.TypeGlobalID = this.CBoxSensorType.GetSelectedGlobalID();

            //sprawdzenie nazwy czujnika
            if (this.TextBoxSenNazwa.Text == "")
            {
                // Only a completely empty box is rejected here. The stored PlaceName is the
                // trimmed text.
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                return false;
            }
            dat.PlaceName = this.TextBoxSenNazwa.Text.Trim();
            //sprawdzenie wejścia podłączenisa pojedynczego 

            if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                // Binary extension sensors take their input from the binary picker. InNr 0 means
                // nothing was picked, and every picker branch below uses the same test.
                Int32 InNr = EntriesBinary.InNr;
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                    return false;
                }
                // The binary picker number is stored as it is, so entry 3 gives DevInIndex 3.
                dat.DevInIndex = InNr;

                // Negation flags are stored as 1 when checked and -1 when unchecked, not as 0 and
                // 1.
                if (this.CheckNegIn.Checked)
                    dat.InNegation = 1;
                else
                    dat.InNegation = -1;

                if (this.CheckNegOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;               
            }
            // For every non-binary type, of any kind, the output negation comes from the analog
            // page's checkbox.
            if (!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                if (this.CheckNegAnalogOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;
            }

            if (dat.Kind == Kinds.Extension && dat.TypeGlobalID == 11)
            {
                // The CAN picker is numbered from 1, but the stored device input is shifted by 4.
                // Picking CAN entry 1 stores DevInIndex 5, and entry 10 stores 14. This matches
                // the names built for inputs 5 to 14 in the constructor and the "- 4" applied in
                // DisableBusyInTeltonika.
                Int32 InNr = EntriesCAN.InNr;
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                    return false;
                }
                dat.DevInIndex = InNr + 4;

            }
            else
            {
                // Reached for every extension type except 11, and for the other kinds too, since
                // each inner test repeats the kind check. Type 6 reads the outside-temperature
                // picker and is then kept out of the analog branch by its != 6 test.
                if (dat.Kind == Kinds.Extension && dat.TypeGlobalID == 6)
                {
                    Int32 InNr = EntriesTempOut.InNr;
                    if (InNr == 0)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                        return false;
                    }
                    // The outside-temperature entry is stored as picked, so entry 1 gives
                    // DevInIndex 1.
                    dat.DevInIndex = InNr;
                }
                //sprawdzenie analog/bin
                if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value) && dat.TypeGlobalID != 6)
                {
                    // Any other non-binary extension type reads the analog picker. Binary types
                    // have already taken their input from EntriesBinary.
                    Int32 InNr = EntriesAnalog.InNr;
                    if (InNr == 0)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                        return false;
                    }
                    // Analog entries 17 and 18 are stored 10 higher, as 27 and 28. Entries 1 to 16
                    // are stored unchanged.
                    if (InNr >= 17 && InNr <= 18) InNr = InNr + 10;
                    dat.DevInIndex = InNr;
                }
            }
            // Internal sensors of type 6 and of type 27 each read their own picker. For any other
            // internal type, this method sets no input number.
            if (dat.Kind == Kinds.Internal && dat.TypeGlobalID == 6)
            {
                Int32 InNr = EntriesTemperature.InNr;
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                    return false;
                }
                // Entry n of the internal temperature picker becomes DevInIndex n, for n from 1 to
                // 14.
                dat.DevInIndex = InNr;
            }
            if(dat.Kind==Kinds.Internal && dat.TypeGlobalID==27)
            {
                Int32 InNr = EntriesAcc.InNr;
                if (InNr == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                    return false;
                }
                // Acceleration entries 1 to 4 become DevInIndex 1 to 4.
                dat.DevInIndex = InNr;
            }

            // Compound sensors take their components from SensorsList instead of an input number.
            if (dat.Kind == Kinds.Compound)
            {
                // A compound sensor needs at least two component sensors.
                if (this.SensorsList.MainList.Count < 2)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                    return false;
                }
                // The component list goes onto dat as MainList returns it, so Save receives the
                // components chosen on the compound page.
                dat.CompoundSensors = this.SensorsList.MainList;
                // The selector parameters depend on the combo's ID rather than on
                // dat.TypeGlobalID, although both come from GetSelectedGlobalID.
                if (CBoxSensorType.GetSelectedGlobalID() == 2002)
                {
                    XmlSensorParams xml = new XmlSensorParams();
                    // The action combo's SelectedIndex is zero-based and is passed one-based, so
                    // the first item becomes 1.
                    dat.Params = xml.GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
                }
            }

            //Tworzenie informacji o podłączeniu
            XmlConnInfo xmlConn = new XmlConnInfo();
            // This must stay after every branch that sets DevInIndex, because the connection info
            // captures the index as it is at this point. Compound sensors never set DevInIndex
            // here.
            dat.ConnInfo = xmlConn.GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0);

            //Tworzenie parametrów
            Int32 keepTime = 0;
            // The keep time is parsed only when the checkbox is ticked. Otherwise keepTime stays 0
            // and the text box content is ignored.
            if (ChBKeepBinaryState.Checked && !Int32.TryParse(TBoxKeepTime.Text, out keepTime))
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.KeepTimeConvertError"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warn);
                return false;
            }
            // Generic parameters are built only when nothing set Params earlier, so the selector
            // parameters built for 2002 are kept.
            if (string.IsNullOrEmpty(dat.Params) == true)
            {
                XmlSensorParams xml = new XmlSensorParams();
                dat.Params = xml.GetParamsXml(dat.InNegation, dat.OutNegation, keepTime);
            }
            // Reaching this point means every check passed. dat now holds the kind, type, name,
            // connection info and parameters, ready for Save.
            return true;

            
        }
        //----------------------------------------------------------------------------
        //Interna lista typów czujników 
        //----------------------------------------------------------------------------
        private Boolean InternalTypesTeltonika()
        {
            // Clearing before the limit test leaves the list empty when the kind is refused.
            mSenTypesList.Clear();
            // For example, with 17 saved internal sensors the test passes and an 18th can be
            // added. At 18 the error is shown here, and the page-change handler cancels the move
            // so the user stays on the place page.
            if (IntSenCount >= 18) //sprawdzenie czy nie przekroczono liczby czujników wewnętrznych
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // Twelve types are offered for internal sensors, and the handler passes them to the
            // type combo in this order.
            mSenTypesList.Add(SensorTypes.Acceleration);
            mSenTypesList.Add(SensorTypes.OptoOn);
            mSenTypesList.Add(SensorTypes.Digital);
            mSenTypesList.Add(SensorTypes.Analog);
            mSenTypesList.Add(SensorTypes.EngineRPMCan);
            mSenTypesList.Add(SensorTypes.TempCrystal);
            mSenTypesList.Add(SensorTypes.FuelCan);
            mSenTypesList.Add(SensorTypes.AddBatteryVoltage);
            mSenTypesList.Add(SensorTypes.FuelSingleCan);
            mSenTypesList.Add(SensorTypes.EngineCoolantCan);
            mSenTypesList.Add(SensorTypes.FuelAdvCan);
            mSenTypesList.Add(SensorTypes.Temperature);
            
            return true;
        }

        /// <summary>
        /// Compound types have no limit, so this always succeeds.
        /// </summary>
        private Boolean CompoundTypesTeltonika()
        {
            mSenTypesList.Clear();
            // Three compound types are offered. Choosing BinarySelector later makes the action
            // combo visible and limits the component picker to binary sensors.
            mSenTypesList.Add(SensorTypes.BinaryCounter);
            mSenTypesList.Add(SensorTypes.BinaryCompound);
            mSenTypesList.Add(SensorTypes.BinarySelector);
            return true;
        }

        /// <summary>
        /// Unlike IntSenCount, FindType and FindTypeCnt read mDevice without a null check, so a
        /// device must be set.
        /// </summary>
        private Boolean FindType(SensorTypes type, Kinds kind)
        {
            foreach (BaseSensor sen in mDevice.SensorsList)
            {
                // TypeGlobalID is compared with the enum's numeric value. A null TypeGlobalID
                // equals nothing, so such sensors are never matched.
                if (sen.TypeGlobalID == (int)type && sen.Kind == kind)
                    return true;
            }
            return false;
        }

        private Int32 FindTypeCnt(SensorTypes type, Kinds kind)
        {
            Int32 cnt = 0;
            // Uses the same match as FindType but counts every hit instead of stopping at the
            // first.
            foreach (BaseSensor sen in mDevice.SensorsList)
            {
                if (sen.TypeGlobalID == (int)type && sen.Kind == kind)
                    cnt++;
            }
            return cnt;
        }
        //----------------------------------------------------------------------------
        //Lista zewnętrznych typów czujników 
        //----------------------------------------------------------------------------
        private Boolean ExtensionTypesTeltonika()
        {
            mSenTypesList.Clear();
            
            mSenTypesList.Clear();

            // As with the internal limit: 13 saved extension sensors still pass, but at 14 the
            // error is shown and the move off the place page is cancelled.
            if (ExtSenCount >= 14) //sprawdzenie czy nie przekroczono liczby czujników zewnętrznych
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Fifteen types are offered for extension sensors, binary and non-binary mixed.
            // SensorIsBinary later decides which input page each one uses.
            mSenTypesList.Add(SensorTypes.Binary);
            mSenTypesList.Add(SensorTypes.BinaryNeg);
            mSenTypesList.Add(SensorTypes.Temperature);
            mSenTypesList.Add(SensorTypes.TempCrystal);
            mSenTypesList.Add(SensorTypes.External1Wire);
            mSenTypesList.Add(SensorTypes.AddBatteryVoltage);
            mSenTypesList.Add(SensorTypes.Luxometer);
            mSenTypesList.Add(SensorTypes.AnalogPositive);
            mSenTypesList.Add(SensorTypes.Analog5V);
            mSenTypesList.Add(SensorTypes.Analog10V);
            mSenTypesList.Add(SensorTypes.AnalogWide);
            mSenTypesList.Add(SensorTypes.R232Temperature);
            mSenTypesList.Add(SensorTypes.AnalogWideNeg);
            mSenTypesList.Add(SensorTypes.TransCAN);
            mSenTypesList.Add(SensorTypes.M1_388);
           
            return true;
        } 

        /// <summary>
        /// Greys out the inputs already used by saved sensors so that the pickers cannot offer them
        /// again. For internal sensors only Temperature and Acceleration are tracked. For extension
        /// sensors, binary types take their slot in the binary picker and all other types take
        /// theirs in both the analog and CAN pickers.
        /// </summary>
        private void DisableBusyInTeltonika()
        {
            // There is one busy list per picker. The lists are local and refilled from the
            // device's saved sensors on every call, so they never hold entries from an earlier
            // visit.
            List<Int32> busyBinary = new List<Int32>();
            List<Int32> busyAnalog = new List<Int32>();
            List<Int32> busyCAN = new List<Int32>();
            List<Int32> busyTemperature = new List<Int32>();
            List<Int32> busyAcc = new List<Int32>();
            foreach (BaseSensor sen in mDevice.SensorsList)
            {
                // Internal sensors of other types, and all compound sensors, mark no input as
                // busy.
                if (sen.Kind == Kinds.Internal)
                {
                    // These .Value reads require every saved sensor to have a TypeGlobalID.
                    if (sen.TypeGlobalID.Value == (int)SensorTypes.Temperature)
                        busyTemperature.Add(sen.DevInIndex);
                    if (sen.TypeGlobalID.Value == (int)SensorTypes.Acceleration)
                        busyAcc.Add(sen.DevInIndex);
                }
                if (sen.Kind == Kinds.Extension)
                {
                    if (BaseSensor.SensorIsBinary((SensorTypes)sen.TypeGlobalID.Value))
                    {
                        // A binary extension input keeps its stored number, which matches the
                        // unshifted index CheckData wrote.
                        busyBinary.Add(sen.DevInIndex);
                    }
                    else
                    {
                        // The stored index is used unchanged for the analog picker.
                        busyAnalog.Add(sen.DevInIndex);
                        // Maps a stored extension index back to the CAN picker's numbering by
                        // undoing the +4 shift from CheckData. For example, DevInIndex 7 greys out
                        // CAN entry 3.
                        busyCAN.Add(sen.DevInIndex - 4);
                    }
                }
            }
            // Each picker receives the full busy set computed in this call, passed as an array.
            EntriesBinary.DisableItems(busyBinary.ToArray());
            EntriesAnalog.DisableItems(busyAnalog.ToArray());
            EntriesCAN.DisableItems(busyCAN.ToArray());
            EntriesTemperature.DisableItems(busyTemperature.ToArray());
            EntriesAcc.DisableItems(busyAcc.ToArray());
        }

        /// <summary>
        /// Refreshes the type combo with its full list. The per-kind list replaces it when the user
        /// leaves the place page.
        /// </summary>
        public Boolean InitContent()
        {
            CBoxSensorType.RefreshCombo();
            return true;
        }

        #endregion
        #region Eventy

        private void WizardSensor_NextButtonClick(object sender, CancelEventArgs e)
        {
            
        }

        private void WizardSensor_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Only forward moves through Next are handled here, so Back and other navigation use
            // the wizard's own order.
            if (e.PageChangeSource == eWizardPageChangeSource.NextButton)
            {
                if (e.OldPage == WizPageSenPlace)
                {
                    // The three kind tests are separate ifs, but only the checked radio button's
                    // branch runs.
                    if (this.RBIntSens.Checked) //przejście z czujnika wewnętrznego
                    {
                        // When the kind's sensor limit is reached, the message has already been
                        // shown and the move is cancelled, so the user stays on the place page.
                        if (!InternalTypesTeltonika())
                        {
                            e.Cancel = true; //Jeżeli nie wszystkie możliwe czujniki zostaly stworzone
                            return;
                        }
                        // The type page that follows opens with Finish off for internal types.
                        // CBoxSensorType_SelectedIndexChanged turns Finish on for Temperature and
                        // Acceleration.
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.False;
                        // The combo now offers only the internal types just built. The same call
                        // follows in the extension and compound branches with their own lists.
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }

                    if (this.RBExtSens.Checked) //przejście z czujnika zewnętrznego
                    {                        
                        
                        if (!ExtensionTypesTeltonika())
                        {
                            e.Cancel = true; //Jeżeli nie wszystkie możliwe czujniki zostaly stworzone
                            return;
                        }
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        // For extension types the type page opens with both Next and Finish on.
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }
                    if (this.RBComSens.Checked) //składane
                    {
                        if (!CompoundTypesTeltonika())
                        {
                            e.Cancel = true; //Jeżeli nie wszystkie możliwe czujniki zostaly stworzone
                            return;
                        }

                        // The component list is cleared whenever the compound path is entered, so
                        // an earlier attempt does not carry over.
                        this.SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        this.CBoxSensorType.RefreshCombo(this.mSenTypesList);
                    }
                }
                if (e.OldPage == this.WizardPageWelcome)
                {
                    // Leaving Welcome enables Next and Finish on the place page.
                    e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                }
                // Leaving the type page replaces the wizard's sequential next page with the page
                // that matches the kind and type. The order of tests matters: compound is checked
                // first, then any binary type goes to the binary page whatever its kind.
                if (e.OldPage == WizPageSenType)
                {
                    // Busy inputs are recomputed from the device's saved sensors every time the
                    // user leaves the type page.
                    DisableBusyInTeltonika();
                    // The combo's ID is read as SensorTypes. It is the same ID that CheckData
                    // stores as TypeGlobalID.
                    SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
                    
                    if (this.RBComSens.Checked)
                    {
                        e.NewPage = WizPageCompSensors;
                        // The component list is cleared here too, so going back to the type page
                        // and forward again starts the component list over.
                        SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                        // The binary action combo is shown only for the selector type, and its
                        // value is read only for 2002 in CheckData.
                        comboBinaryAction1.Visible = type == SensorTypes.BinarySelector;
                    }
                    else
                    {
                        if (BaseSensor.SensorIsBinary(type))
                        {
                            e.NewPage = this.WizPageEntriesBinary;
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.False;
                        }
                        else if (type == SensorTypes.Temperature && this.RBIntSens.Checked == true)
                        {
                            e.NewPage = WizPageTemp;
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.False;
                        }
                        else if (type == SensorTypes.Acceleration && this.RBIntSens.Checked == true)
                        {
                            e.NewPage = WizPageEntriesAcc;
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.False;
                        }
                        else if (type == SensorTypes.TransCAN && this.RBExtSens.Checked == true)
                        {
                            // WizPageDigital keeps the designer's button states, with Next on and
                            // Finish off.
                            e.NewPage = WizPageDigital;
                        }
                        else if (type == SensorTypes.Temperature && this.RBExtSens.Checked == true)
                        {
                            e.NewPage = WizPageTempOut;
                        }
                        else
                        {
                            // Every other non-binary type, including internal types without a page
                            // of their own, ends on the analog page.
                            e.NewPage = WizPageEntriesAnalog;
                        }
                    }
                }
                // This forces Next on and Finish off on the three input pages, whichever route led
                // to them.
                if (e.NewPage == WizPageEntriesAnalog || e.NewPage == WizPageEntriesBinary || e.NewPage == WizPageEntriesAcc)
                {
                    e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.False;
                }
            }
        }
            

        private void WizardSensor_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // The dialog closes only after the user confirms with Yes.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Close without a DialogResult makes ShowDialog return Cancel to the caller.
                // Answering No keeps the wizard open on its current page.
                this.Close();
            }
        }

        private void WizardSensor_FinishButtonClick(object sender, CancelEventArgs e)
        {
            
            // A new record is created on every click, so values from a failed attempt do not carry
            // into the next one.
            BaseSensorSave tempSens= new BaseSensorSave();
            // CheckData shows its own message when it fails, so nothing more is reported here.
            if (CheckData(ref tempSens))
            {
                // A Save result greater than 0 counts as success. Only then is the server notified
                // that the sensor list changed, and the dialog closes with OK. On validation or
                // save failure the dialog stays open with its entries intact.
                if (tempSens.Save((Int32)mDevice.IdDevice) > 0)
                {
                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.sensors,
                        Torlafen.DataTypes.ModTypes.removepermit, -1, 0), typeof(MSG_CardFileMsgReply));
                    // Setting DialogResult to OK before Close is what tells the caller that the
                    // sensor was saved.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            
        }
        
        /// <summary>
        /// Each type change overwrites the name box with the type's display text, replacing any
        /// name the user typed. For internal sensors, Temperature and Acceleration enable Finish on
        /// this page, and every other type enables Next.
        /// </summary>
        private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CBoxSensorType.SelectedItem != null)
                this.TextBoxSenNazwa.Text = this.CBoxSensorType.SelectedItem.ToString();
            // For extension and compound sensors, Next returns to Auto after each type change, and
            // Finish is left as it was.
            if (RBExtSens.Checked == true || RBComSens.Checked == true)
                WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
            if (RBIntSens.Checked == true)
            {

                if (this.CBoxSensorType.GetSelectedGlobalID() == (short)SensorTypes.Temperature)
                {
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.False;
                    WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
                }
                else if (this.CBoxSensorType.GetSelectedGlobalID() == (short)SensorTypes.Acceleration)
                {
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.False;
                    WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    // Every other internal type needs an input page, so only Next is offered.
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
                    WizPageSenType.FinishButtonEnabled = eWizardButtonState.False;
                }
            }          
        }
        
        private void WizardSensor_HelpButtonClick(object sender, CancelEventArgs e)
        {
            AGS.ShowHelp(this, "FWizSensor");
        }
        private void BtnAddSensor_Click(object sender, EventArgs e)
        {
            FSensorChoice fsenlist = new FSensorChoice();
            fsenlist.Device = this.mDevice;
            fsenlist.UsedSensors = this.SensorsList.MainList;
            // The selected type is read at click time, so the filter follows the combo's current
            // value.
            SensorTypes type = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
            // For the selector type, the picker offers binary sensors only. The components already
            // chosen are passed in as UsedSensors.
            fsenlist.OnlyBinarySensors = type == SensorTypes.BinarySelector;
            if (fsenlist.ShowDialog() == DialogResult.OK)
            {
                // An OK result without a chosen sensor adds nothing.
                if (fsenlist.SelSensor != null)
                    SensorsList.Add(fsenlist.SelSensor);
            }
            // The Finish state is recomputed after every click, including cancelled ones. Two or
            // more components enable it, which matches the minimum CheckData requires.
            if (this.SensorsList.Nodes.Count > 1)
            {
                WizPageCompSensors.FinishButtonEnabled= eWizardButtonState.True;
            }
            else
            {
                WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.False;
            }
        }

        private void ChBKeepBinaryState_CheckedChanged(object sender, EventArgs e)
        {
            // The seconds box and its label follow the checkbox. Both start disabled in the
            // designer, in line with the checkbox starting unchecked.
            TBoxKeepTime.Enabled = ChBKeepBinaryState.Checked;
            LabelSeconds.Enabled = ChBKeepBinaryState.Checked;
        }
        #endregion

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary>
        /// Disposing the form also disposes components, which holds what InitializeComponent
        /// registered with it.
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
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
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
            this.ChBKeepBinaryState = new System.Windows.Forms.CheckBox();
            this.LabelSeconds = new System.Windows.Forms.Label();
            this.TBoxKeepTime = new System.Windows.Forms.TextBox();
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
            this.SensorsList = new DevSensorsList();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.WizPageDigital = new DevComponents.DotNetBar.WizardPage();
            this.label1 = new System.Windows.Forms.Label();
            this.EntriesCAN = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageTemp = new DevComponents.DotNetBar.WizardPage();
            this.EntriesTemperature = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.label2 = new System.Windows.Forms.Label();
            this.WizPageEntriesAcc = new DevComponents.DotNetBar.WizardPage();
            this.LabelDesc2 = new System.Windows.Forms.Label();
            this.EntriesAcc = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageTempOut = new DevComponents.DotNetBar.WizardPage();
            this.LabelMainTempOut = new System.Windows.Forms.Label();
            this.EntriesTempOut = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
            this.WizardSensor.SuspendLayout();
            this.WizardPageWelcome.SuspendLayout();
            this.WizPageSenPlace.SuspendLayout();
            this.WizPageSenType.SuspendLayout();
            this.WizPageEntriesBinary.SuspendLayout();
            this.WizPageEntriesAnalog.SuspendLayout();
            this.WizPageCompSensors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
            this.WizPageDigital.SuspendLayout();
            this.WizPageTemp.SuspendLayout();
            this.WizPageEntriesAcc.SuspendLayout();
            this.WizPageTempOut.SuspendLayout();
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
            this.WizardSensor.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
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
            this.WizardSensor.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.WizardSensor.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.CancelButtonOnly;
            this.WizardSensor.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardSensor.HeaderImage = global::Torlafen.Devices.Properties.Resources.kreator_czujniki1;
            this.WizardSensor.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardSensor.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardSensor.HeaderStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.WizDes01;
            this.WizardSensor.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
            this.WizardSensor.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardSensor.HeaderStyle.BorderBottomWidth = 1;
            this.WizardSensor.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardSensor.HeaderStyle.BorderLeftWidth = 1;
            this.WizardSensor.HeaderStyle.BorderRightWidth = 1;
            this.WizardSensor.HeaderStyle.BorderTopWidth = 1;
            this.WizardSensor.HeaderStyle.Class = "";
            this.WizardSensor.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardSensor.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardSensor.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.WizardSensor.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.WizardSensor.Location = new System.Drawing.Point(0, 0);
            this.WizardSensor.Name = "WizardSensor";
            this.WizardSensor.Size = new System.Drawing.Size(654, 379);
            this.WizardSensor.TabIndex = 0;
            this.WizardSensor.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.WizPageSenPlace,
            this.WizPageSenType,
            this.WizPageEntriesBinary,
            this.WizPageEntriesAnalog,
            this.WizPageCompSensors,
            this.WizPageDigital,
            this.WizPageTemp,
            this.WizPageEntriesAcc,
            this.WizPageTempOut});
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
            this.WizardPageWelcome.Size = new System.Drawing.Size(654, 333);
            this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
            this.WizardPageWelcome.Style.BackgroundImage = global::Torlafen.Devices.Properties.Resources.kreator_czujniki;
            this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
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
            this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new System.Drawing.Size(430, 66);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
            // 
            // LabelDesc
            // 
            this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelDesc.Location = new System.Drawing.Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(429, 201);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
                "ription of the process wizard is covering.>";
            // 
            // LabelNextInfo
            // 
            this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(210, 310);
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
            this.WizPageSenPlace.Size = new System.Drawing.Size(640, 249);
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
            this.WizPageSenType.Size = new System.Drawing.Size(640, 249);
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
            this.WizPageEntriesBinary.Controls.Add(this.ChBKeepBinaryState);
            this.WizPageEntriesBinary.Controls.Add(this.LabelSeconds);
            this.WizPageEntriesBinary.Controls.Add(this.TBoxKeepTime);
            this.WizPageEntriesBinary.Controls.Add(this.CheckNegOut);
            this.WizPageEntriesBinary.Controls.Add(this.CheckNegIn);
            this.WizPageEntriesBinary.Controls.Add(this.LabelEntriesBinary);
            this.WizPageEntriesBinary.Controls.Add(this.EntriesBinary);
            this.WizPageEntriesBinary.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesBinary.Name = "WizPageEntriesBinary";
            this.WizPageEntriesBinary.PageDescription = "< Wizard step description >";
            this.WizPageEntriesBinary.PageTitle = "< Wizard step title >";
            this.WizPageEntriesBinary.Size = new System.Drawing.Size(640, 249);
            this.WizPageEntriesBinary.Style.Class = "";
            this.WizPageEntriesBinary.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseDown.Class = "";
            this.WizPageEntriesBinary.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseOver.Class = "";
            this.WizPageEntriesBinary.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.TabIndex = 10;
            // 
            // ChBKeepBinaryState
            // 
            this.ChBKeepBinaryState.AutoSize = true;
            this.ChBKeepBinaryState.Location = new System.Drawing.Point(16, 211);
            this.ChBKeepBinaryState.Name = "ChBKeepBinaryState";
            this.ChBKeepBinaryState.Size = new System.Drawing.Size(128, 17);
            this.ChBKeepBinaryState.TabIndex = 8;
            this.ChBKeepBinaryState.Text = "Podtrzymuj stan przez";
            this.ChBKeepBinaryState.UseVisualStyleBackColor = true;
            this.ChBKeepBinaryState.CheckedChanged += new System.EventHandler(this.ChBKeepBinaryState_CheckedChanged);
            // 
            // LabelSeconds
            // 
            this.LabelSeconds.AutoSize = true;
            this.LabelSeconds.Enabled = false;
            this.LabelSeconds.Location = new System.Drawing.Point(192, 213);
            this.LabelSeconds.Name = "LabelSeconds";
            this.LabelSeconds.Size = new System.Drawing.Size(24, 13);
            this.LabelSeconds.TabIndex = 7;
            this.LabelSeconds.Text = "sec";
            // 
            // TBoxKeepTime
            // 
            this.TBoxKeepTime.Enabled = false;
            this.TBoxKeepTime.Location = new System.Drawing.Point(150, 209);
            this.TBoxKeepTime.Name = "TBoxKeepTime";
            this.TBoxKeepTime.Size = new System.Drawing.Size(38, 20);
            this.TBoxKeepTime.TabIndex = 6;
            this.TBoxKeepTime.Text = "5";
            this.TBoxKeepTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CheckNegOut
            // 
            this.CheckNegOut.AutoSize = true;
            this.CheckNegOut.Location = new System.Drawing.Point(16, 232);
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
            this.CheckNegIn.Location = new System.Drawing.Point(16, 189);
            this.CheckNegIn.Name = "CheckNegIn";
            this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
            this.CheckNegIn.TabIndex = 5;
            this.CheckNegIn.Text = "CheckNegIn";
            this.CheckNegIn.UseVisualStyleBackColor = true;
            // 
            // LabelEntriesBinary
            // 
            this.LabelEntriesBinary.AutoSize = true;
            this.LabelEntriesBinary.Location = new System.Drawing.Point(13, 0);
            this.LabelEntriesBinary.Name = "LabelEntriesBinary";
            this.LabelEntriesBinary.Size = new System.Drawing.Size(174, 13);
            this.LabelEntriesBinary.TabIndex = 4;
            this.LabelEntriesBinary.Text = "---Wybierz numer wejścia binarnego";
            // 
            // EntriesBinary
            // 
            this.EntriesBinary.Count = 5;
            this.EntriesBinary.Location = new System.Drawing.Point(5, 16);
            this.EntriesBinary.Name = "EntriesBinary";
            this.EntriesBinary.Size = new System.Drawing.Size(635, 167);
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
            this.WizPageEntriesAnalog.Size = new System.Drawing.Size(640, 249);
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
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(82, 203);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
            this.CheckNegAnalogOut.TabIndex = 9;
            this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
            this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
            // 
            // LabelEntriesAnalog
            // 
            this.LabelEntriesAnalog.AutoSize = true;
            this.LabelEntriesAnalog.Location = new System.Drawing.Point(55, 36);
            this.LabelEntriesAnalog.Name = "LabelEntriesAnalog";
            this.LabelEntriesAnalog.Size = new System.Drawing.Size(191, 13);
            this.LabelEntriesAnalog.TabIndex = 7;
            this.LabelEntriesAnalog.Text = "---Wybierz numer wejścia analogowego";
            // 
            // EntriesAnalog
            // 
            this.EntriesAnalog.Count = 14;
            this.EntriesAnalog.Location = new System.Drawing.Point(58, 52);
            this.EntriesAnalog.Name = "EntriesAnalog";
            this.EntriesAnalog.Size = new System.Drawing.Size(523, 145);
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
            this.WizPageCompSensors.Size = new System.Drawing.Size(640, 249);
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
            this.BtnAddSensor.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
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
            this.SensorsList.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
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
            // WizPageDigital
            // 
            this.WizPageDigital.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDigital.AntiAlias = false;
            this.WizPageDigital.Controls.Add(this.label1);
            this.WizPageDigital.Controls.Add(this.EntriesCAN);
            this.WizPageDigital.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.WizPageDigital.Location = new System.Drawing.Point(7, 72);
            this.WizPageDigital.Name = "WizPageDigital";
            this.WizPageDigital.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageDigital.PageDescription = "< Wizard step description >";
            this.WizPageDigital.PageTitle = "< Wizard step title >";
            this.WizPageDigital.Size = new System.Drawing.Size(640, 249);
            this.WizPageDigital.Style.Class = "";
            this.WizPageDigital.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.StyleMouseDown.Class = "";
            this.WizPageDigital.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.StyleMouseOver.Class = "";
            this.WizPageDigital.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Wybierz numer wejścia CAN";
            // 
            // EntriesCAN
            // 
            this.EntriesCAN.Count = 10;
            this.EntriesCAN.Location = new System.Drawing.Point(89, 62);
            this.EntriesCAN.Name = "EntriesCAN";
            this.EntriesCAN.Size = new System.Drawing.Size(363, 62);
            this.EntriesCAN.TabIndex = 7;
            // 
            // WizPageTemp
            // 
            this.WizPageTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageTemp.AntiAlias = false;
            this.WizPageTemp.Controls.Add(this.EntriesTemperature);
            this.WizPageTemp.Controls.Add(this.label2);
            this.WizPageTemp.Location = new System.Drawing.Point(7, 72);
            this.WizPageTemp.Name = "WizPageTemp";
            this.WizPageTemp.PageDescription = "< Wizard step description >";
            this.WizPageTemp.PageTitle = "< Wizard step title >";
            this.WizPageTemp.Size = new System.Drawing.Size(640, 249);
            this.WizPageTemp.Style.Class = "";
            this.WizPageTemp.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTemp.StyleMouseDown.Class = "";
            this.WizPageTemp.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTemp.StyleMouseOver.Class = "";
            this.WizPageTemp.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTemp.TabIndex = 14;
            // 
            // EntriesTemperature
            // 
            this.EntriesTemperature.Count = 4;
            this.EntriesTemperature.Location = new System.Drawing.Point(33, 58);
            this.EntriesTemperature.Name = "EntriesTemperature";
            this.EntriesTemperature.Size = new System.Drawing.Size(505, 108);
            this.EntriesTemperature.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Wybierz numer wejścia temperaturowego ";
            // 
            // WizPageEntriesAcc
            // 
            this.WizPageEntriesAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageEntriesAcc.AntiAlias = false;
            this.WizPageEntriesAcc.Controls.Add(this.LabelDesc2);
            this.WizPageEntriesAcc.Controls.Add(this.EntriesAcc);
            this.WizPageEntriesAcc.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesAcc.Name = "WizPageEntriesAcc";
            this.WizPageEntriesAcc.PageDescription = "< Wizard step description >";
            this.WizPageEntriesAcc.PageTitle = "< Wizard step title >";
            this.WizPageEntriesAcc.Size = new System.Drawing.Size(640, 249);
            this.WizPageEntriesAcc.Style.Class = "";
            this.WizPageEntriesAcc.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAcc.StyleMouseDown.Class = "";
            this.WizPageEntriesAcc.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAcc.StyleMouseOver.Class = "";
            this.WizPageEntriesAcc.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAcc.TabIndex = 15;
            // 
            // LabelDesc2
            // 
            this.LabelDesc2.AutoSize = true;
            this.LabelDesc2.Location = new System.Drawing.Point(67, 56);
            this.LabelDesc2.Name = "LabelDesc2";
            this.LabelDesc2.Size = new System.Drawing.Size(202, 13);
            this.LabelDesc2.TabIndex = 11;
            this.LabelDesc2.Text = "Wybierz jeden z wektorów przyspieszenia";
            // 
            // EntriesAcc
            // 
            this.EntriesAcc.Count = 4;
            this.EntriesAcc.Location = new System.Drawing.Point(74, 82);
            this.EntriesAcc.Name = "EntriesAcc";
            this.EntriesAcc.Size = new System.Drawing.Size(180, 62);
            this.EntriesAcc.TabIndex = 10;
            // 
            // WizPageTempOut
            // 
            this.WizPageTempOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageTempOut.AntiAlias = false;
            this.WizPageTempOut.Controls.Add(this.LabelMainTempOut);
            this.WizPageTempOut.Controls.Add(this.EntriesTempOut);
            this.WizPageTempOut.Location = new System.Drawing.Point(7, 72);
            this.WizPageTempOut.Name = "WizPageTempOut";
            this.WizPageTempOut.PageDescription = "< Wizard step description >";
            this.WizPageTempOut.PageTitle = "< Wizard step title >";
            this.WizPageTempOut.Size = new System.Drawing.Size(640, 249);
            this.WizPageTempOut.Style.Class = "";
            this.WizPageTempOut.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTempOut.StyleMouseDown.Class = "";
            this.WizPageTempOut.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTempOut.StyleMouseOver.Class = "";
            this.WizPageTempOut.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageTempOut.TabIndex = 16;
            // 
            // LabelMainTempOut
            // 
            this.LabelMainTempOut.AutoSize = true;
            this.LabelMainTempOut.Location = new System.Drawing.Point(65, 55);
            this.LabelMainTempOut.Name = "LabelMainTempOut";
            this.LabelMainTempOut.Size = new System.Drawing.Size(249, 13);
            this.LabelMainTempOut.TabIndex = 13;
            this.LabelMainTempOut.Text = "Wybierz numer wejścia dla temperatury zewnętrznej";
            // 
            // EntriesTempOut
            // 
            this.EntriesTempOut.Count = 1;
            this.EntriesTempOut.Location = new System.Drawing.Point(72, 81);
            this.EntriesTempOut.Name = "EntriesTempOut";
            this.EntriesTempOut.Size = new System.Drawing.Size(180, 62);
            this.EntriesTempOut.TabIndex = 12;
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
            this.comboBinaryAction1.Location = new System.Drawing.Point(104, 194);
            this.comboBinaryAction1.MaxDropDownItems = 25;
            this.comboBinaryAction1.Name = "comboBinaryAction1";
            this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
            this.comboBinaryAction1.Sorted = true;
            this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBinaryAction1.TabIndex = 58;
            // 
            // FWizSensorTeltonika
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 379);
            this.Controls.Add(this.WizardSensor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizSensorTeltonika";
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
            this.WizPageDigital.ResumeLayout(false);
            this.WizPageDigital.PerformLayout();
            this.WizPageTemp.ResumeLayout(false);
            this.WizPageTemp.PerformLayout();
            this.WizPageEntriesAcc.ResumeLayout(false);
            this.WizPageEntriesAcc.PerformLayout();
            this.WizPageTempOut.ResumeLayout(false);
            this.WizPageTempOut.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Explicit IWizSensor members that forward to Form.ShowDialog, so callers holding the
        /// interface get the modal result.
        /// </summary>
        DialogResult IWizSensor.ShowDialog()
        {
            // this.ShowDialog binds to Form.ShowDialog rather than to this explicit member, so the
            // call does not recurse.
            return this.ShowDialog();
        }

        DialogResult IWizSensor.ShowDialog(IWin32Window owner)
        {
            // Same forwarding with an owner window. Together with the CenterParent start position,
            // this centres the dialog on that owner.
            return this.ShowDialog(owner);
        }

        #endregion
    }
}
