/*
 * Adds one sensor to a device through a wizard: the user picks internal, external or compound
 * placement, then a type from a list that depends on that placement, then an input slot on a page
 * chosen by the type. The constructor fills the two Conti lookup tables, builds the designer
 * controls, localizes them and configures the seven input lists with groups, names and tooltips.
 * WizardPageChanging fills the type combo from InternalTypesiTEK, ExtensionTypesiTEK or
 * CompoundTypesiTEK. When the type page is left, it greys out busy inputs through
 * DisableBusyIniTEK and redirects to the matching input page. On Finish, CheckData validates the
 * pages into a BaseSensorSave, which is saved against the device and announced to the server
 * before the dialog closes with OK. mDevice, mSenTypesList and the two Conti dictionaries are the
 * state these steps share.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Devices.DevicesForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Shared.Communication3;
#endregion

namespace Torlafen.Devices
{
    //Kreator czujników iTEK
    public class FWizSensoriTEK : Form, IWizSensor, IFormInitialize, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// The device the new sensor belongs to, set once in the constructor. Its SensorsList feeds
        /// the internal and external counts and the busy-input scan. Its SerialNR goes into the
        /// captions, and its IdDevice is the key that Save receives.
        /// </summary>
        private BaseDevices mDevice;
        /// <summary>
        /// The type choices for the current placement. Each of the three *TypesiTEK methods clears
        /// and refills it, and WizardPageChanging hands it to CBoxSensorType.RefreshCombo, so the
        /// combo only ever shows one placement's types.
        /// </summary>
        readonly List<SensorTypes> mSenTypesList = new List<SensorTypes>();

        /// <summary>
        /// Offset added to a Conti temperature code to form the stored DevInIndex, and subtracted
        /// again in DisableBusyIniTEK. Table codes run from 3 to 219, so temperature indices from
        /// the list fall between 1303 and 1519.
        /// </summary>
        const int ContiTempConst = 1300;
        /// <summary>
        /// Offset for Conti pressure codes, used the same way as the temperature offset. Codes from
        /// the table give stored indices 1003..1219, below the lowest temperature index of 1303.
        /// </summary>
        const int ContiPresConst = 1000;

        /// <summary>
        /// Row counts of the input lists. Each list is 1-based, and every naming loop runs from 1
        /// to its count inclusive, so the analog list has rows 1..102.
        /// </summary>
        private const int cEntriesAnalogCnt = 102;
        private const int cEntriesRFIDCnt = 8;
        private const int cEntriesBinaryCnt = 109;
        private const int cEntriesAccTypeCnt = 2;
        private const int cEntriesDigitalCnt = 10;
        /// <summary>
        /// The two Conti counts must equal the number of keys in ContiPressureConverter, because
        /// the caption loops look up every position from 1 to 48 in it.
        /// </summary>
        private const int cEntriesContiPressureCnt = 48;
        private const int cEntriesContiTempCnt = 48;

        /// <summary>
        /// Maps a Conti list position (1..48) to the tyre code shown as that row's caption and
        /// stored, with an offset added, as DevInIndex.
        /// </summary>
        Dictionary<int, int> ContiPressureConverter = new Dictionary<int, int>();
        /// <summary>
        /// Maps a tyre code back to its list position. DisableBusyIniTEK uses it to find the rows
        /// taken by existing Conti sensors.
        /// </summary>
        Dictionary<int, int> ContiPre = new Dictionary<int, int>(); 

        /// <summary>
        /// All seven input lists are configured here, once. Later steps only disable rows in them
        /// or read the picked row.
        /// </summary>
        public FWizSensoriTEK(BaseDevices devInfo)
        {
            // Both Conti tables must be filled before the caption loops further down read them.
            ContiPressureConverterFill();
            ContiPreFill();
            // mDevice must be set before Localize, which reads mDevice.SerialNR for the title and
            // description.
            mDevice = devInfo;
            InitializeComponent();

            // Localize sets texts on designer controls, so it can only run after
            // InitializeComponent.
            Localize();

            // This replaces the items the designer loads into the combo. CheckData later saves
            // SelectedIndex + 1, so AND, OR and XOR become 1, 2 and 3.
            comboBinaryAction1.Items.Clear();
            comboBinaryAction1.Items.AddRange(new object[] { "AND", "OR", "XOR" });

            // Eight boundaries give nine groups, so nine captions follow. The device-flags caption
            // appears twice, the second time with a suffix appended.
            EntriesBinary.SetGroups(
                new int[]
                {
                    16, 20, 27, 45, 53, 61, 81, 101
                },
                new[]
                {
                    LC.Localizer["Devices.LabelEntriesBinary"],
                    LC.Localizer["Devices.LabelEntriesRS"],
                    LC.Localizer["Devices.LabelEntriesDeviceFlags"],
                    LC.Localizer["Devices.LabelEntriesCAN"],
                    LC.Localizer["Devices.LabelEntriesLights"],
                    LC.Localizer["Devices.LabelEntriesDors"],
                    LC.Localizer["Devices.LabelEntriesTacho"],
                    LC.Localizer["Devices.LabelEntriesDeviceFlags"] + " cd..",
                    LC.Localizer["Devices.LabelBinaryOutputs"]
                });
            // The count is set before names and tooltips are assigned, and each of those lists is
            // built with exactly one entry per row, 109 here.
            EntriesBinary.Count = cEntriesBinaryCnt;
            // Only the binary list asks for internal input names. Every list after it is built
            // with bInternal false.
            bool bInternal = true;
            // One names list and one tooltips list are reused for every input list. Each is
            // cleared before the next list is built, so no entries carry over.
            List<string> lstCustomNames = new List<string>();
            // Every name and tooltip request in this constructor passes the same union of twelve
            // device-type flags together with the 1-based row number. The names therefore do not
            // depend on mDevice.
            for (int i = 1; i <= cEntriesBinaryCnt; i++)
                lstCustomNames.Add(BaseDevices.GetDevInName(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i));
            EntriesBinary.SetCustomNames(lstCustomNames);

            // Tooltips are requested with the same arguments as the names, so row i gets the name
            // and the tooltip for the same input.
            List<string> lstCustomToolTips = new List<string>();
            for (int i = 1; i <= cEntriesBinaryCnt; i++)
                lstCustomToolTips.Add(BaseDevices.GetToolTip(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i));
            EntriesBinary.SetToolTips(lstCustomToolTips);

            bInternal = false;

            // As with the binary list, eight boundaries give nine captions. The caption "Inne" is
            // used for three separate groups.
            EntriesAnalog.SetGroups(
                new int[]
                {
                    16, 24, 38,41, 54, 59, 74,82
                },
                new[]
                {
                    LC.Localizer["Devices.LabelEntriesAnalog"],
                    LC.Localizer["Devices.LabelEntriesAnalogCAN"],
                    LC.Localizer["Devices.LabelEntriesFuel"],
                    "Inne",
                    "Dodatkowe z szyny CAN",
                    "Temperatua zezw.",
                    "Inne",
                    "ModBus RTU Registry",
                    "Inne"
                });
            // 102 analog rows. CheckData later shifts rows 39..41 and 55 and above before saving,
            // so the row number the user picks is not always the stored index.
            EntriesAnalog.Count = cEntriesAnalogCnt;

            lstCustomNames.Clear();
            // Every analog row is named as if for a CR_PELNE_3 external sensor, whatever type the
            // user later picks.
            for (int i = 1; i <= cEntriesAnalogCnt; i++) 
                lstCustomNames.Add(BaseDevices.GetDevInName(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.CR_PELNE_3, Kinds.Extension));
            EntriesAnalog.SetCustomNames(lstCustomNames);

            lstCustomToolTips.Clear();
            for (int i = 1; i <= cEntriesAnalogCnt; i++) 
                lstCustomToolTips.Add(BaseDevices.GetToolTip(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.CR_PELNE_3, Kinds.Extension));
            EntriesAnalog.SetToolTips(lstCustomToolTips);

            bInternal = false;


            // Two boundaries split the eight RFID rows into three captioned groups.
            EntriesRFID.SetGroups(
                new int[]
                {
                    2,7
                },
                new[]
                {
                    "RFID Standard", "Bluetooth RFID", "Tachograf RFID"
                });
            EntriesRFID.Count = cEntriesRFIDCnt;

            lstCustomNames.Clear();
            // RFID rows are named with SensorTypes.RFIDIdentifier, the only type that CheckData
            // routes to this list.
            for (int i = 1; i <= cEntriesRFIDCnt; i++)
                lstCustomNames.Add(BaseDevices.GetDevInName(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.RFIDIdentifier, Kinds.Extension));
            EntriesRFID.SetCustomNames(lstCustomNames);

            lstCustomToolTips.Clear();
            for (int i = 1; i <= cEntriesRFIDCnt; i++)
                lstCustomToolTips.Add(BaseDevices.GetToolTip(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.RFIDIdentifier, Kinds.Extension));
            EntriesRFID.SetToolTips(lstCustomToolTips);

            bInternal = false;

            // A single boundary equal to the row count gives one group, so there is one caption
            // for both acceleration rows.
            EntriesAccType.SetGroups(
                new int[]
                {
                    2
                },
                new[]
                {
                    "Typ przyspieszenia"
                });
            EntriesAccType.Count = cEntriesAccTypeCnt;

            lstCustomNames.Clear();
            // Acceleration rows are named with SensorTypes.WektorPrzyspieszeniaVer1, the type that
            // reads this list in CheckData.
            for (int i = 1; i <= cEntriesAccTypeCnt; i++)
                lstCustomNames.Add(BaseDevices.GetDevInName(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.WektorPrzyspieszeniaVer1, Kinds.Extension));
            EntriesAccType.SetCustomNames(lstCustomNames);

            lstCustomToolTips.Clear();
            for (int i = 1; i <= cEntriesAccTypeCnt; i++)
                lstCustomToolTips.Add(BaseDevices.GetToolTip(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.WektorPrzyspieszeniaVer1, Kinds.Extension));
            EntriesAccType.SetToolTips(lstCustomToolTips);

            bInternal = false;

            // The first boundary splits the ten digital rows at 5 into two captioned groups. The
            // second boundary equals the row count.
            EntriesDigital.SetGroups(
                new int[]
                {
                     5, cEntriesDigitalCnt
                },
                new[]
                {
                    "Liczniki","Inne"
                });
            EntriesDigital.Count = cEntriesDigitalCnt;

            lstCustomNames.Clear();
            // Digital rows are named with SensorTypes.DIGITAL, the type that reads this list in
            // CheckData.
            for (int i = 1; i <= cEntriesDigitalCnt; i++)
                lstCustomNames.Add(BaseDevices.GetDevInName(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.DIGITAL, Kinds.Extension));
            EntriesDigital.SetCustomNames(lstCustomNames);

            lstCustomToolTips.Clear();
            for (int i = 1; i <= cEntriesDigitalCnt; i++)
                lstCustomToolTips.Add(BaseDevices.GetToolTip(DeviceType.OPTIFMS | DeviceType.CARCOMM | DeviceType.RCU | DeviceType.RCU2 | DeviceType.EYE016 | DeviceType.EYE026 | DeviceType.ADR | DeviceType.ADR2 | DeviceType.EYE006 | DeviceType.CARBLOCK | DeviceType.EYE005 | DeviceType.EYE008, bInternal, i, SensorTypes.DIGITAL, Kinds.Extension));
            EntriesDigital.SetToolTips(lstCustomToolTips);

            bInternal = false;

            // Eleven boundaries at multiples of four split the 48 positions into twelve groups of
            // four, one per caption. The first six groups (positions 1..24) fall under the truck
            // caption and the last six (25..48) under the trailer caption. Position 25 is also
            // where the codes jump from 91 to 131.
            EntriesContiPressure.SetGroups(
                new int[]
                {
                    4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44
                },
                new[]
                {
                    "Samochód ciężarowy",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "Przyczepa",
                    "",
                    "",
                    "",
                    "",
                    ""
                });
            // Count must be set to 48 before the names are assigned, matching the 48 keys the
            // following loop reads.
            EntriesContiPressure.Count = cEntriesContiPressureCnt;

            lstCustomNames.Clear();
            // Row captions are the tyre codes in hexadecimal rather than the list positions. For
            // example, position 1 gives code 3, shown as "3", and position 48 gives code 219,
            // shown as "DB".
            for (int i = 1; i <= cEntriesContiPressureCnt; i++)
                lstCustomNames.Add(ContiPressureConverter[i].ToString("X"));
            EntriesContiPressure.SetCustomNames(lstCustomNames);

            bInternal = false;

            // The temperature list uses the same twelve groups of four and the same two captions
            // as the pressure list.
            EntriesContiTemp.SetGroups(
                new int[]
                {
                    4, 8, 12, 16, 20, 24, 28, 32, 36, 40, 44
                },
                new[]
                {
                    "Samochód ciężarowy",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "Przyczepa",
                    "",
                    "",
                    "",
                    "",
                    ""
                });
            EntriesContiTemp.Count = cEntriesContiTempCnt;

            lstCustomNames.Clear();
            // Names come from the pressure table, so both Conti pages show identical captions for
            // identical positions.
            for (int i = 1; i <= cEntriesContiTempCnt; i++)
                lstCustomNames.Add(ContiPressureConverter[i].ToString("X"));
            EntriesContiTemp.SetCustomNames(lstCustomNames);
        }



        #region Properties

        /// <summary>
        /// Zwraca liczbę cZujników wewnętrznych na urządzeniu
        /// </summary>
        int IntSenCount
        {
            get
            {
                // With no device the count is 0, so the 50-sensor limit never triggers.
                if (mDevice == null)
                    return 0;
                // Only sensors whose kind is Internal are counted. Compound and external sensors
                // do not count toward the internal limit.
                int result = 0;

                foreach (var sensor in mDevice.SensorsList)
                    if (sensor.Kind == Kinds.Internal)
                        result++;

                return result;
            }
        }

        /// <summary>
        /// Zwraca liczbę cZujników zewnętrznych na urządzeniu
        /// </summary>
        int ExtSenCount
        {
            get
            {
                // The same null guard as the internal count, so with no device the external limit
                // never triggers either.
                if (mDevice == null)
                    return 0;
                int result = 0;

                // Only sensors whose kind is Extension are counted.
                foreach (var sensor in mDevice.SensorsList)
                    if (sensor.Kind == Kinds.Extension)
                        result++;

                return result;
            }
        }

        #endregion

        #region IFormPlugin Members


        /// <summary>
        /// Informacje o plugin'ie
        /// </summary>
        public FormInfo Info { get; set; }


        /// <summary>
        /// Ikona plugin'a
        /// </summary>
        public Icon FormIcon
        {
            // There is no icon. Callers get null.
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Grafiki powiązane z plugin'em
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            // There are no images. Callers get null.
            get
            {
                return null;
            }
        }

        #endregion


        #region ILocalizable Members


        /// <summary>
        /// Tłumaczenie zasobów modułu
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer placeholder texts stay visible.
            if (LC.Localizer == null)
                return;

            // The localized format string receives the device serial number as its only argument.
            Text = String.Format(LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR);
            // The Finish button is labelled with the save text, because finishing is what writes
            // the sensor.
            WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
            WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
            WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
            WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
            WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

            //welcome

            LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
            // The welcome description also receives the serial number as its format argument, like
            // the window title.
            LabelDesc.Text = String.Format(LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);
            LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

            //typy czujników

            WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];
            // The place page and the type page share one title key and differ only in their
            // descriptions.
            WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];

            //------- WizSenPlace

            RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
            RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
            RBComSens.Text = LC.Localizer["Devices.RBComSens"];

            // WizSenType
            WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];
            WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];

            LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];
            LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];

            WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
            WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];

            //--------- WizSenEntriesBinary

            CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
            CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
            // The analog page's output-negation box reuses the binary output-negation text key.
            CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];

            WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
            WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];


            // The RFID page shares the input-page description and title keys with the binary and
            // analog pages.
            WizdPageRFID.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
            WizdPageRFID.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];


            WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
            WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];

            WizPageAcc.PageDescription = LC.Localizer["Devices.WizPageAccDesc"];
            WizPageAcc.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];

            // Both Conti pages get fixed Polish strings instead of localizer keys, so their texts
            // stay the same in every language.
            WizPageContiPressure.PageDescription = "Informacje podstawowe o czujniku";
            WizPageContiPressure.PageTitle = "Ciśnienie kół w systemie Contipressure";

            WizPageContiTemp.PageDescription = "Informacje podstawowe o czujniku";
            WizPageContiTemp.PageTitle = "Temperatura kół w systemie Contipressure";
        }

        #endregion


        #region METODY

        /// <summary>
        /// Metoda sprawdzająca wprowadzone dane.
        /// </summary>
        /// <returns>True - wszystkie dane poprawne.</returns>
        private bool CheckData(ref BaseSensorSave dat)
        {
            // The radio buttons are exclusive, so exactly one of these assignments runs. The
            // designer preselects the external option.
            if (RBIntSens.Checked)
                dat.Kind = Kinds.Internal;
            if (RBExtSens.Checked)
                dat.Kind = Kinds.Extension;
            if (RBComSens.Checked)
                dat.Kind = Kinds.Compound;

            // This check must come before the TypeGlobalID.Value reads below, which would throw
            // with no type selected.
            if (CBoxSensorType.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"],
                    LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                return false;
            }
            // The type ID is stored before the name check. On a later failure, dat is discarded by
            // the caller anyway.
            dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID();

            // An empty name stops the save. The name field is filled from the type text whenever a
            // type is picked, so this mostly catches a field the user cleared.
            if (TextBoxSenNazwa.Text == "")
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // The field's MaxLength of 50 caps the name, and the stored value has surrounding
            // spaces trimmed.
            dat.PlaceName = TextBoxSenNazwa.Text.Trim();

            // External binary sensors take their input from the binary list. Internal binary
            // sensors skip this block and store no input here.
            if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                // InNr is 0 when no row is chosen. Every input page in this method treats 0 as
                // missing input and stays open.
                int index = EntriesBinary.InNr;
                if (index == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // Binary positions are stored unchanged, 1..109, with no shifting like the analog
                // list.
                dat.DevInIndex = index;

                // Negation is saved as 1 for ticked and -1 for unticked. Binary sensors take both
                // flags from the binary page, and others take the output flag from the analog
                // page. Internal binary sensors set neither flag here.
                if (CheckNegIn.Checked)
                    dat.InNegation = 1;
                else
                    dat.InNegation = -1;

                if (CheckNegOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;
            }

            if (!BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value))
            {
                if (CheckNegAnalogOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;
            }

            // Type IDs 23, 27, 11 and 500 skip the analog and Conti input selection entirely, as
            // do binary types and non-external kinds. Type 500 is later given DevInIndex -1
            // instead.
            if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary((SensorTypes)dat.TypeGlobalID.Value) && dat.TypeGlobalID.Value != 23 && dat.TypeGlobalID.Value != 27 && dat.TypeGlobalID.Value != 11 && dat.TypeGlobalID.Value != 500)
            {

                #region ContiPressure/Temp
                if (CHB_Contipressure.Checked)
                {
                    // Type 13 takes its input from the pressure page and type 6 from the
                    // temperature page. With the Conti box ticked and any other type, DevInIndex
                    // stays unset in this branch.
                    if (dat.TypeGlobalID.Value == 13)
                    {
                        // With the custom-address box ticked, the typed address replaces the list
                        // choice entirely, even if a row is also picked.
                        if (CHBAddrPresure.Checked)
                        {
                            int x = 0;
                            // Any parse failure is caught here and shown as the usual input error,
                            // so an empty or non-hex field keeps the wizard open instead of
                            // throwing.
                            try { x = Convert.ToInt32(TBAddrPresure.Text.Trim(), 16); }
                            catch (Exception)
                            {
                                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                                return false;
                            }
                            // A hand-typed address is read as hexadecimal and added to the offset
                            // as it stands, without going through the table. For example, "1F"
                            // becomes 31 and is saved as 1031. An address like this has no key in
                            // ContiPre, so DisableBusyIniTEK never greys it out.
                            dat.DevInIndex = ContiPresConst + x;
                        }
                        else
                        {
                            // With the box unticked, the picked pressure row is used instead, and
                            // an empty choice is refused the same way as on the other pages.
                            int index = EntriesContiPressure.InNr;
                            if (index == 0)
                            {
                                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                                return false;
                            }
                            // The picked row is a list position from 1 to 48, not the code itself.
                            // The converter turns it into the code shown as the row's caption, and
                            // the constant offset is added. For example, position 5 becomes 19,
                            // which is shown as "13", and 19 + 1000 is saved as 1019.
                            dat.DevInIndex = ContiPresConst + ContiPressureConverter[index];
                        }
                    }

                    // This is a separate check rather than an else, but type 13 and type 6 cannot
                    // both match, so at most one Conti page is read.
                    if (dat.TypeGlobalID.Value == 6)
                    {
                        if (CHBAddrTemp.Checked)
                        {
                            int x = 0;
                            try { x = Convert.ToInt32(TBAddrTemp.Text.Trim(), 16); }
                            catch (Exception)
                            {
                                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                                return false;
                            }
                            // A typed temperature address gets the 1300 offset. For example, "A"
                            // parses to 10 and is saved as 1310.
                            dat.DevInIndex = ContiTempConst + x;
                        }
                        else
                        {
                            // With the box unticked, the picked temperature row is read the same
                            // way as on the pressure page.
                            int index = EntriesContiTemp.InNr;
                            if (index == 0)
                            {
                                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                                return false;
                            }
                            // The temperature page uses the same position-to-code table as the
                            // pressure page, only with the 1300 offset. For example, position 25
                            // becomes 131, which is shown as "83", and 1300 + 131 is saved as
                            // 1431.
                            dat.DevInIndex = ContiTempConst + ContiPressureConverter[index];
                        }
                    }
                }
                #endregion
                else
                {
                    // The analog list is read only when the Conti box is unticked. Its 0 check
                    // mirrors the other pages.
                    int index = EntriesAnalog.InNr;
                    if (index == 0)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }

                    // List positions 39..41 are stored as 101..103 (+62) and positions from 55 up
                    // as 104 and above (+49), so the saved index is not the row the user picked.
                    // For example, 40 is saved as 102 and 60 as 109. Positions 1..38 and 42..54
                    // are saved unchanged.
                    if ((index >= 39) && (index <= 41))
                    {
                        index = index + 62;
                    }
                    else if ((index >= 55))
                    {
                        index = index + 49;
                    }
                    // The shifted value is stored. For example, row 20 stays 20, row 41 becomes
                    // 103 and row 55 becomes 104.
                    dat.DevInIndex = index;
                }
            }

            // Type 500 is given DevInIndex -1 here whatever its kind, after the analog branch has
            // skipped it.
            if (dat.TypeGlobalID.Value == 500)
            {
                dat.DevInIndex = -1;
            }

            // The RFID, acceleration and digital checks run after the analog branch and overwrite
            // any DevInIndex set there, so their order decides which input wins.
            if (dat.TypeGlobalID == (int)SensorTypes.RFIDIdentifier)
            {
                // RFID positions 1..8 are stored unchanged.
                int index = EntriesRFID.InNr;
                if (index == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.DevInIndex = index;
            }


            if (dat.TypeGlobalID == (int)SensorTypes.WektorPrzyspieszeniaVer1)
            {
                // Acceleration positions 1..2 are stored unchanged.
                int index = EntriesAccType.InNr;
                if (index == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.DevInIndex = index;
            }

            if (dat.TypeGlobalID == (int)SensorTypes.DIGITAL)
            {
                // Digital positions 1..10 are stored unchanged.
                int index = EntriesDigital.InNr;
                if (index == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                dat.DevInIndex = index;
            }

            if (dat.Kind == Kinds.Compound)
            {
                // A compound sensor needs at least two attached sensors. With fewer, nothing is
                // saved.
                if (SensorsList.MainList.Count < 2)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                // The attached-sensor list itself is assigned to the save object.
                dat.CompoundSensors = SensorsList.MainList;

                // The type is read again from the combo. CFUNCFIXED is the only compound type that
                // also needs an operation, while Holowanie and StanNapedu fall through to the
                // default parameters below.
                if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.CFUNCFIXED)
                {
                    // With no operation selected, SelectedIndex is -1 and the user is asked to pick one.
                    if (comboBinaryAction1.SelectedIndex == -1)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }
                    dat.Params = new XmlSensorParams().GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
                }
            }
            // ConnInfo is built only after every branch above has fixed Kind and DevInIndex.
            // Moving this line up would store a stale input.
            dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength);
            // Default negation params are written only when the compound branch has not already
            // filled Params.
            if (String.IsNullOrEmpty(dat.Params))
            {
                dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
            }
            // Reaching this point means every page check for the chosen path has passed, and dat
            // carries kind, type, name, input, connection info and parameters, ready for Save.
            return true;
        }


        /// <summary>
        /// Ustawienie opcji dla wewnętrznego czujnika iTEKa
        /// </summary>
        /// <returns></returns>
        private bool InternalTypesiTEK()
        {
            mSenTypesList.Clear();
            // At most 50 internal sensors per device. The list is cleared first, so a refused step
            // leaves no stale types behind.
            if (50 <= IntSenCount)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // Eleven types are offered for internal placement. They are added in this order and
            // passed as a whole to RefreshCombo.
            mSenTypesList.Add(SensorTypes.SWIATLA);
            mSenTypesList.Add(SensorTypes.OSWIETLENIE);
            mSenTypesList.Add(SensorTypes.Stan_awaryjny_ADR);
            mSenTypesList.Add(SensorTypes.DRZWI);
            mSenTypesList.Add(SensorTypes.BLOKADA);
            mSenTypesList.Add(SensorTypes.TAHO);
            mSenTypesList.Add(SensorTypes.ZELIWO);
            mSenTypesList.Add(SensorTypes.BinaryOutput);
            mSenTypesList.Add(SensorTypes.SPN_CAN_BINARY);
            mSenTypesList.Add(SensorTypes.J1587_CAN_BINARY);
            mSenTypesList.Add(SensorTypes.Wirtualny);
            // Returning true lets WizardPageChanging move on to the type page with this list.
            return true;
        }

        /// <summary>
        /// Ustawienie opcji dla czujnika złożonego iTEKa
        /// </summary>
        /// <returns></returns>
        private bool CompoundTypesiTEK()
        {
            // Compound placement has no count limit, so this method always returns true and the
            // cancel branch for compound in WizardPageChanging never fires.
            mSenTypesList.Clear();
            mSenTypesList.Add(SensorTypes.Holowanie);
            mSenTypesList.Add(SensorTypes.StanNapedu);
            mSenTypesList.Add(SensorTypes.CFUNCFIXED);
            return true;
        }

        /// <summary>
        /// Wyszukiwanie danego typu czujnika w liście zdefiniowanych czujników dla za definiowanego urządzenia
        /// </summary>
        /// <param name="type"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        private bool FindType(SensorTypes type, Kinds kind)
        {
            // Returns true when the device already has a sensor of this type and kind. Compound
            // and other kinds are matched exactly.
            foreach (BaseSensor item in mDevice.SensorsList)
            {
                if ((item.TypeGlobalID == (int)type) && (item.Kind == kind))
                    return true;
            }
            // False is also returned when the device has no sensors at all.
            return false;
        }

        /// <summary>
        /// Ustawienie opcji dla zewnętrznego czujnika iTEKa
        /// </summary>
        /// <returns></returns>
        private bool ExtensionTypesiTEK()
        {
            // The list is cleared before the limit check, so a refused step leaves no stale types
            // behind.
            mSenTypesList.Clear();
            mSenTypesList.Clear();
            // At most 50 external sensors per device, counted separately from internal ones.
            // Compound sensors count toward neither limit.
            if (50 <= ExtSenCount)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // 21 types are offered for external placement. RFIDIdentifier,
            // WektorPrzyspieszeniaVer1 and DIGITAL get their own input pages, and binary ones such
            // as J1587_CAN_BINARY go to the binary page.
            mSenTypesList.Add(SensorTypes.RPM);
            
            mSenTypesList.Add(SensorTypes.ContiPressure);
            mSenTypesList.Add(SensorTypes.TEMPERAT);
            mSenTypesList.Add(SensorTypes.UDS);
            mSenTypesList.Add(SensorTypes.MODBUS);
            mSenTypesList.Add(SensorTypes.TEMPERAT2);
            mSenTypesList.Add(SensorTypes.FORFrecuency);
            mSenTypesList.Add(SensorTypes.BEZPIECZNIKForKoma);
            mSenTypesList.Add(SensorTypes.JedenPrzewod);
            mSenTypesList.Add(SensorTypes.LICZNIK);
            mSenTypesList.Add(SensorTypes.CR_PELNE_3);
            mSenTypesList.Add(SensorTypes.Licznik);
            mSenTypesList.Add(SensorTypes.Elektrozawory);
            mSenTypesList.Add(SensorTypes.BT_COM3_PS_DLOROB);
            mSenTypesList.Add(SensorTypes.RFIDIdentifier);
            mSenTypesList.Add(SensorTypes.J1587_CAN_BINARY);
            mSenTypesList.Add(SensorTypes.SPN_CAN_BINARY);
            mSenTypesList.Add(SensorTypes.DIGITAL);
            mSenTypesList.Add(SensorTypes.WektorPrzyspieszeniaVer1);
            mSenTypesList.Add(SensorTypes.BEZPIECZNIK);
            mSenTypesList.Add(SensorTypes.Wirtualny);
            // Returning true lets the place page advance to the type page with this list.
            return true;
        }

        /// <summary>
        /// Zablokowanie zajętych wejść dla iTEK
        /// </summary>
        private void DisableBusyIniTEK()
        {
            // One busy list per input page. Each is filled from the device's existing sensors,
            // then from the rules for the type now selected, and finally handed to its own list
            // control.
            List<int> lBinInIDBusy = new List<int>();
            List<int> lInIDBusy = new List<int>();
            List<int> lRFIDInIDBusy = new List<int>();
            List<int> lAccTypeInIDBusy = new List<int>();

            List<int> lContiTempInID = new List<int>();
            List<int> lContiPresInID = new List<int>();

            // RFID and acceleration sensors block their own slots. Other external sensors block
            // binary or analog slots, split by SensorIsBinary.
            foreach (BaseSensor item in mDevice.SensorsList)
            {
                if (item.Kind == Kinds.Internal || item.Kind == Kinds.Extension) // Zbieramy wejścia RFID i przyspieszenia
                {
                    if (item.TypeGlobalID == (int)SensorTypes.RFIDIdentifier)
                    {
                        // The stored RFID index is the list position itself, because CheckData
                        // saves RFID rows unshifted.
                        lRFIDInIDBusy.Add(item.DevInIndex);
                    }

                    if (item.TypeGlobalID == (int)SensorTypes.WektorPrzyspieszeniaVer1)
                    {
                        // Acceleration indices are likewise stored unshifted, so they disable the
                        // same rows directly.
                        lAccTypeInIDBusy.Add(item.DevInIndex);
                    }

                }
                // External sensors also block the binary or analog list. RFID and acceleration
                // sensors are kept out of the analog list by the condition below.
                if (item.Kind == Kinds.Extension) // Dla czujników zewnętrznych zbieramy wejścia binarne oraz analogowe
                {
                    if (BaseSensor.SensorIsBinary((SensorTypes)item.TypeGlobalID.Value))
                        lBinInIDBusy.Add(item.DevInIndex);
                    else if (item.TypeGlobalID != (int)SensorTypes.RFIDIdentifier && item.TypeGlobalID != (int)SensorTypes.WektorPrzyspieszeniaVer1)
                    {
                        int i = item.DevInIndex;
                        // Stored indices 101..103 go back to list positions 39..41 and 104 and
                        // above go back by 49, the reverse of the shifts in CheckData. Any other
                        // stored index is disabled at its raw value.
                        if ((i >= 101) && (i <= 103))
                            i = i - 62;
                        else if (i >= 104)
                            i = i - 49;

                        lInIDBusy.Add(i);

                        // Conti inputs are marked busy only while the Conti checkbox is ticked.
                        // Existing TEMPERAT and FORFrecuency sensors fill the temperature and
                        // pressure lists, in that order.
                        if ((item.TypeGlobalID == (int)SensorTypes.TEMPERAT) && (CHB_Contipressure.Checked))
                        {
                            int id = item.DevInIndex - ContiTempConst;
                            // Only codes that come from the table map back to a list row. Indices
                            // saved from a typed address have no key and are skipped, so nothing
                            // is blocked for them.
                            if (ContiPre.ContainsKey(id))
                            lContiTempInID.Add(ContiPre[id]);
                        }
                        if ((item.TypeGlobalID == (int)SensorTypes.FORFrecuency) && (CHB_Contipressure.Checked))
                        {
                            // A pressure index from the table maps back to its row. For example,
                            // 1019 minus 1000 gives code 19, which ContiPre turns into row 5.
                            int id = item.DevInIndex - ContiPresConst;
                            if (ContiPre.ContainsKey(id))
                            lContiPresInID.Add(ContiPre[id]);
                        }
                    }
                }
            }

            // Blokowania dla danego typu czujnika
            SensorTypes currSenType = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();

            // UDS sensors may not use analog positions 17..38, whether or not those are taken.
            if (currSenType == SensorTypes.UDS)
            {
                for (int i = 17; i <= 38; i++)
                    lInIDBusy.Add(i);
            }
            

            // TEMPERAT may not use analog positions 17..32 or 37..40.
            if (currSenType == SensorTypes.TEMPERAT)
            {
                for (int i = 17; i <= 32; i++)
                    lInIDBusy.Add(i);
                lInIDBusy.Add(37);
                lInIDBusy.Add(38);
                lInIDBusy.Add(39);
                lInIDBusy.Add(40);
            }
            

            // Wejście nr 1 to zawsze jest blokada ignition. 
            if (currSenType != SensorTypes.Elektrozawory)
                lBinInIDBusy.Add(1);


            // Elektrozawory używają wejscia nr 2-66 jako wejścia
            if (currSenType == SensorTypes.Elektrozawory)
            {
                // For Elektrozawory, input 1 is left free while 2..66 are disabled, so only 1 and
                // 67..109 stay selectable unless they are already taken.
                for (int i = 2; i <= 66; i++)
                    lBinInIDBusy.Add(i);
            }

            // LICZNIK and TEMPERAT2 may not use binary inputs 44..46, 49..52, 60, 74..81 or
            // 93..101.
            if (currSenType == SensorTypes.LICZNIK || currSenType == SensorTypes.TEMPERAT2)
            {
                for (int i = 44; i <= 46; i++)
                    lBinInIDBusy.Add(i);
                for (int i = 49; i <= 52; i++)
                    lBinInIDBusy.Add(i);
                // This single-value loop adds only input 60.
                for (int i = 60; i <= 60; i++)
                    lBinInIDBusy.Add(i);
                for (int i = 74; i <= 81; i++)
                    lBinInIDBusy.Add(i);
                for (int i = 93; i <= 101; i++)
                    lBinInIDBusy.Add(i);
            }

            // Each list is disabled from its own busy set. The digital list is never restricted
            // here.
            EntriesBinary.DisableItems(lBinInIDBusy.ToArray());
            EntriesAnalog.DisableItems(lInIDBusy.ToArray());
            EntriesRFID.DisableItems(lRFIDInIDBusy.ToArray());
            EntriesAccType.DisableItems(lAccTypeInIDBusy.ToArray());
            // The Conti lists are empty unless the Conti box is ticked and matching sensors exist,
            // so no Conti row is disabled otherwise.
            EntriesContiTemp.DisableItems(lContiTempInID.ToArray());
            EntriesContiPressure.DisableItems(lContiPresInID.ToArray());
        }

        #endregion

        // wypełnienie comboboxa czujników
        public bool InitContent()
        {
            // Loads the combo without a type list. WizardPageChanging later replaces this content
            // with the list for the chosen placement. The method always returns true.
            CBoxSensorType.RefreshCombo();
            return true;
        }


       //wypelnienie wartosci wejsc contipressure
        public void ContiPressureConverterFill()
        {
            // Position (1..48) → tyre code. Keys must stay 1..48 without gaps, because the
            // constructor and CheckData index the table directly. A missing key would throw
            // KeyNotFoundException. ContiPre must remain its exact inverse.
            ContiPressureConverter.Clear();
            // Each group of four codes runs x, x+2, x+6, x+8, and each next group starts 16
            // higher: 3, 19, 35, 51, 67, 83. The trailer half repeats the pattern from 131 up to
            // 211.
            ContiPressureConverter.Add(1 , 3 );
            ContiPressureConverter.Add(2 , 5 );
            ContiPressureConverter.Add(3 , 9);
            ContiPressureConverter.Add(4 , 11 );
            ContiPressureConverter.Add(5 , 19 );
            ContiPressureConverter.Add(6 , 21 );
            ContiPressureConverter.Add(7 , 25 );
            ContiPressureConverter.Add(8 , 27);
            ContiPressureConverter.Add(9 , 35);
            ContiPressureConverter.Add(10, 37);
            ContiPressureConverter.Add(11 , 41);
            ContiPressureConverter.Add(12 , 43 );
            ContiPressureConverter.Add(13 , 51 );
            ContiPressureConverter.Add(14 , 53 );
            ContiPressureConverter.Add(15 , 57 );
            ContiPressureConverter.Add(16 , 59 );
            ContiPressureConverter.Add(17 , 67 );
            ContiPressureConverter.Add(18 , 69 );
            ContiPressureConverter.Add(19 , 73 );
            ContiPressureConverter.Add(20 , 75 );
            ContiPressureConverter.Add(21 , 83 );
            ContiPressureConverter.Add(22 , 85 );
            ContiPressureConverter.Add(23 , 89 );
            ContiPressureConverter.Add(24 , 91 );
            ContiPressureConverter.Add(25 , 131 );
            ContiPressureConverter.Add(26 , 133 );
            ContiPressureConverter.Add(27 , 137 );
            ContiPressureConverter.Add(28 , 139 );
            ContiPressureConverter.Add(29 , 147 );
            ContiPressureConverter.Add(30 , 149 );
            ContiPressureConverter.Add(31 , 153 );
            ContiPressureConverter.Add(32 , 155 );
            ContiPressureConverter.Add(33 , 163 );
            ContiPressureConverter.Add(34 , 165 );
            ContiPressureConverter.Add(35 , 169 );
            ContiPressureConverter.Add(36 , 171 );
            ContiPressureConverter.Add(37 , 179 );
            ContiPressureConverter.Add(38 , 181 );
            ContiPressureConverter.Add(39 , 185 );
            ContiPressureConverter.Add(40 , 187 );
            ContiPressureConverter.Add(41 , 195 );
            ContiPressureConverter.Add(42 , 197 );
            ContiPressureConverter.Add(43 , 201 );
            ContiPressureConverter.Add(44 , 203 );
            ContiPressureConverter.Add(45 , 211 );
            ContiPressureConverter.Add(46 , 213 );
            ContiPressureConverter.Add(47 , 217 );
            ContiPressureConverter.Add(48 , 219 );
        }

        public void ContiPreFill()
        {
            // Tyre code → list position, the inverse of ContiPressureConverter. It is used only to
            // grey out rows that existing sensors already use. Any entry added to one table needs
            // its mirror in the other.
            ContiPre.Clear();
            // Each line is the pressure table's entry read backwards. For example, the converter
            // maps 5 to 19, so this maps 19 to 5.
            ContiPre.Add( 3 , 1);
            ContiPre.Add( 5 , 2);
            ContiPre.Add( 9 , 3);
            ContiPre.Add( 11 , 4);
            ContiPre.Add( 19 , 5);
            ContiPre.Add( 21 , 6);
            ContiPre.Add( 25 , 7);
            ContiPre.Add( 27 , 8);
            ContiPre.Add( 35, 9);
            ContiPre.Add( 37, 10);
            ContiPre.Add( 41 , 11);
            ContiPre.Add( 43 , 12);
            ContiPre.Add( 51 , 13);
            ContiPre.Add( 53 , 14);
            ContiPre.Add( 57 , 15);
            ContiPre.Add( 59 , 16);
            ContiPre.Add( 67 , 17);
            ContiPre.Add( 69 , 18);
            ContiPre.Add(73 , 19);
            ContiPre.Add(75 , 20);
            ContiPre.Add( 83 , 21);
            ContiPre.Add( 85 , 22);
            ContiPre.Add( 89 , 23);
            ContiPre.Add( 91 , 24);
            ContiPre.Add( 131 , 25);
            ContiPre.Add( 133 , 26);
            ContiPre.Add( 137 , 27);
            ContiPre.Add( 139 , 28);
            ContiPre.Add( 147 , 29);
            ContiPre.Add( 149 , 30);
            ContiPre.Add( 153 , 31);
            ContiPre.Add( 155 , 32);
            ContiPre.Add( 163 , 33);
            ContiPre.Add( 165 , 34);
            ContiPre.Add( 169 , 35);
            ContiPre.Add( 171 , 36);
            ContiPre.Add( 179 , 37);
            ContiPre.Add( 181 , 38);
            ContiPre.Add( 185 , 39);
            ContiPre.Add( 187 , 40);
            ContiPre.Add( 195 , 41);
            ContiPre.Add( 197 , 42);
            ContiPre.Add( 201 , 43);
            ContiPre.Add( 203 , 44);
            ContiPre.Add( 211 , 45);
            ContiPre.Add( 213 , 46);
            ContiPre.Add( 217 , 47);
            ContiPre.Add( 219 , 48);
        }

        // Przycisk "dalej"
        private void WizardSensor_NextButtonClick(object sender, CancelEventArgs e)
        {
        }

        // Przed zmianą strony w kreatorze
        private void WizardSensor_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Naciśnięto przycisk "dalej"
            if (e.PageChangeSource == eWizardPageChangeSource.NextButton)
            {
                #region SenPlace
                // Only Next presses reach this code. Going Back leaves the combo, the busy lists
                // and the attached sensors as they were.
                if (e.OldPage == WizPageSenPlace)
                {
                    // Internal placement enables Next and leaves Finish to the wizard. External
                    // and compound placements enable both buttons.
                    if (RBIntSens.Checked)
                    {
                        // A full device cancels the change, keeping the user on the place page
                        // with the error shown.
                        if (!InternalTypesiTEK())
                        {
                            e.Cancel = true;
                            return;
                        }
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;

                        // The combo is refilled from the list just built, so the offered types
                        // always match the placement chosen on this page.
                        CBoxSensorType.RefreshCombo(mSenTypesList);
                    }
                    if (RBExtSens.Checked)
                    {
                        if (!ExtensionTypesiTEK())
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
                        if (!CompoundTypesiTEK())
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Clearing the nodes also removes the designer's placeholder node, so the
                        // later count of attached sensors starts at zero.
                        SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;

                        CBoxSensorType.RefreshCombo(mSenTypesList);
                    }
                }
                #endregion
                #region
                // Leaving the welcome page leaves Next to the wizard and enables Finish on the
                // place page.
                if (e.OldPage == WizardPageWelcome)
                {
                    e.NewPage.NextButtonEnabled = eWizardButtonState.Auto;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                }

                #endregion
                #region SenType
                if (e.OldPage == WizPageSenType)
                {
                    // Busy inputs are recomputed each time the type page is left, because the
                    // blocked set depends on the type just chosen and the Conti checkbox.
                    DisableBusyIniTEK();

                    // The type is read after busy inputs are computed. Both steps use the same
                    // combo selection.
                    SensorTypes thisType = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();

                    // This overrides the wizard's default next page, so the page order in the
                    // designer does not decide where Next leads. For compound sensors the
                    // attached-sensor list is emptied again, so the type page always starts from
                    // nothing.
                    if (RBComSens.Checked)
                    {
                        e.NewPage = WizPageCompSensors;
                        SensorsList.Nodes.Clear();
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;

                        // The operation combo is shown only for CFUNCFIXED, the one compound type
                        // whose operation CheckData reads.
                        comboBinaryAction1.Visible = (thisType == SensorTypes.CFUNCFIXED);
                    }
                    else
                        if (BaseSensor.SensorIsBinary(thisType))
                        {
                            // The binary check comes first, so any type that SensorIsBinary
                            // accepts goes to the binary page before the RFID, acceleration,
                            // digital or Conti checks are tried.
                            e.NewPage = WizPageEntriesBinary;
                            e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                        }
                        else if (thisType == SensorTypes.RFIDIdentifier)
                        {
                            e.NewPage = WizdPageRFID;
                        }
                        else if (thisType == SensorTypes.WektorPrzyspieszeniaVer1)
                        {
                            e.NewPage = WizPageAcc;
                        }
                        else if (thisType == SensorTypes.DIGITAL)
                        {
                            e.NewPage = WizPageDigital;
                        }
                        else if  (CHB_Contipressure.Checked)
                        {
                            // Only TEMPERAT and FORFrecuency are redirected while the Conti box is
                            // ticked. For any other type, e.NewPage keeps the wizard's default
                            // next page.
                            if (thisType == SensorTypes.TEMPERAT)
                            e.NewPage = WizPageContiTemp;
                            
                            if (thisType == SensorTypes.FORFrecuency)
                            e.NewPage = WizPageContiPressure;
                        }
                        else
                        {
                            // Every other non-binary type without the Conti box goes to the analog
                            // page.
                            e.NewPage = WizPageEntriesAnalog;
                        }
                }
                #endregion
                #region WizPageEntries
                // This runs after the page redirect above, so it sees the page actually chosen and
                // enables its buttons.
                if (e.NewPage == WizPageEntriesAnalog
                    || e.NewPage == WizPageEntriesBinary
                    || e.NewPage == WizdPageRFID
                    || e.NewPage == WizPageAcc
                    || e.NewPage == WizPageDigital
                    || e.NewPage == WizPageContiTemp
                    || e.NewPage == WizPageContiPressure)
                {
                    e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                    e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                }
                #endregion

            } // == eWizardPageChangeSource.NextButton
        }

        //Przycisk cancel
        private void WizardSensor_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // Cancelling asks for confirmation. Answering No keeps the wizard open with its state
            // intact.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Closing this way sets no DialogResult, so the caller does not receive OK.
                Close();
            }
        }

        // Wywoływane przy próbie sfinalizowania działania kreatora
        private void WizardSensor_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // A fresh save object is built on every Finish press, so nothing from a failed attempt
            // is reused.
            BaseSensorSave dat = new BaseSensorSave();
            // The dialog stays open when validation or saving fails. CheckData has already shown
            // its own message.
            if (CheckData(ref dat))
            {
                // Save receives the device ID and returns 0 when nothing was stored. In that case
                // the dialog stays open with no further message.
                if (dat.Save((int)mDevice.IdDevice) > 0) // 0 - konfiguracja nie została zapisana
                {
                    // The server is told that a sensor was added only after Save reports success.
                    // Only then is the dialog closed with OK.
                    AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.Sensors, Torlafen.DataTypes.ModTypes.Add, -1, 0), typeof(MSG_CardFileMsgReply));
                    // OK is the result only on this path, so a caller can rely on it to mean the
                    // sensor was stored.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        // Zmiana typu czujnika w liście rozwijanej
        private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a type overwrites the name field with the type's text, discarding anything
            // typed before.
            if (CBoxSensorType.SelectedItem != null)
                TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();
            // For external and compound placements, any chosen type leaves the type page's Next to
            // the wizard.
            if (CBoxSensorType.SelectedItem != null)
            {
                if ((RBExtSens.Checked) || (RBComSens.Checked))
                {
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
                }
            }
            if (CBoxSensorType.SelectedItem != null)
            {
                if (RBExtSens.Checked)
                {
                    // CP is true only for TEMPERAT and FORFrecuency, the two types that the
                    // page-change logic can send to a Conti page.
                    bool CP = false;
                    if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.TEMPERAT) CP = true;
                    if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.FORFrecuency) CP = true;

                    // The Conti checkbox is offered only for external TEMPERAT and FORFrecuency,
                    // and it is unticked on every type change so an earlier choice never carries
                    // over.
                    CHB_Contipressure.Visible = CP;
                    CHB_Contipressure.Checked = false;

                }
            }

            // Wirtualny enables Next and leaves Finish to the wizard. Every other type does the
            // reverse.
            if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.Wirtualny)
            {
                WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
                WizPageSenType.FinishButtonEnabled = eWizardButtonState.Auto;
            }
            else
            {
                WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
                WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
            }

            // This block runs last and so overrides the Wirtualny button states above for internal
            // sensors.
            if (RBIntSens.Checked)
            {
                // Internal RFID is the one internal type that leaves Next to the wizard and
                // enables Finish. All other internal types enable Next.
                if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.RFIDIdentifier)
                {
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.Auto;
                    WizPageSenType.FinishButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    WizPageSenType.NextButtonEnabled = eWizardButtonState.True;
                    WizPageSenType.FinishButtonEnabled = eWizardButtonState.Auto;
                }
            }
        }

        // Przycisk Help
        private void WizardSensor_HelpButtonClick(object sender, CancelEventArgs e)
        {
            // Opens the help topic keyed "FWizSensor", the same key for every page of the wizard.
            AGS.ShowHelp(this, "FWizSensor");
        }

        // Przycisk dodania przyłączonego czujnika.
        private void BtnAddSensor_Click(object sender, EventArgs e)
        {
            // The choice dialog receives the device and the sensors already attached, and
            // AllNotUsedSensors is set to true, while binary sensors are not the only ones
            // allowed.
            FSensorChoice SensorChoice = new FSensorChoice();
            SensorChoice.Device = mDevice;
            SensorChoice.UsedSensors = SensorsList.MainList;
            SensorChoice.OnlyBinarySensors = false;
            SensorChoice.AllNotUsedSensors = true;

            // Cancelling the dialog or confirming without a selection adds nothing, but the Finish
            // state below is still recomputed.
            if (SensorChoice.ShowDialog() == DialogResult.OK && SensorChoice.SelSensor != null)
            {
                SensorsList.Add(SensorChoice.SelSensor);
            }

            // Finish is left to the wizard once more than one sensor is attached, matching the
            // minimum of two that CheckData enforces.
            if (SensorsList.Nodes.Count > 1)
                WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.Auto;
            else
                WizPageCompSensors.FinishButtonEnabled = eWizardButtonState.True;
        }

        private void CHBAddrPresure_CheckedChanged(object sender, EventArgs e)
        {
            // The address box is editable only while its checkbox is ticked. CheckData reads the
            // text only in that state.
            TBAddrPresure.Enabled = CHBAddrPresure.Checked;
        }

        private void CHBAddrTemp_CheckedChanged(object sender, EventArgs e)
        {
            // Same pairing for the temperature page: the box is enabled only while CHBAddrTemp is
            // ticked.
            TBAddrTemp.Enabled = CHBAddrTemp.Checked;
        }

        private void FWizSensoriTEK_Load(object sender, EventArgs e)
        {
            // On a work area 768 pixels high or less, the window is shortened from its designed
            // 745-pixel client height and moved slightly above the top edge so the wizard buttons
            // stay on screen.
            if (Screen.FromControl(this).WorkingArea.Height <= 768) // Mały ekran - zmniejszenie wysokości okna i przesunięcie w górę
            {
                Height = 743;
                Top = -10;
            }
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout. The wizard holds eleven pages in this order, which is the default
        /// Next order wherever WizardPageChanging does not redirect. The list counts, the combo
        /// items and the placeholder texts set here are all replaced by the constructor or by
        /// Localize.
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
            this.CHB_Contipressure = new System.Windows.Forms.CheckBox();
            this.TextBoxSenNazwa = new System.Windows.Forms.TextBox();
            this.CBoxSensorType = new Torlafen.CommonComp.ComboSensorsTypes(this.components);
            this.LabelSenName = new System.Windows.Forms.Label();
            this.LabelSensorType = new System.Windows.Forms.Label();
            this.WizPageEntriesBinary = new DevComponents.DotNetBar.WizardPage();
            this.CheckNegOut = new System.Windows.Forms.CheckBox();
            this.CheckNegIn = new System.Windows.Forms.CheckBox();
            this.EntriesBinary = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageEntriesAnalog = new DevComponents.DotNetBar.WizardPage();
            this.CheckNegAnalogOut = new System.Windows.Forms.CheckBox();
            this.EntriesAnalog = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageCompSensors = new DevComponents.DotNetBar.WizardPage();
            this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
            this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
            this.SensorsList = new Torlafen.Devices.DevSensorsList();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.WizdPageRFID = new DevComponents.DotNetBar.WizardPage();
            this.label1 = new System.Windows.Forms.Label();
            this.EntriesRFID = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageAcc = new DevComponents.DotNetBar.WizardPage();
            this.label2 = new System.Windows.Forms.Label();
            this.EntriesAccType = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageDigital = new DevComponents.DotNetBar.WizardPage();
            this.EntriesDigital = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageContiPressure = new DevComponents.DotNetBar.WizardPage();
            this.TBAddrPresure = new System.Windows.Forms.TextBox();
            this.CHBAddrPresure = new System.Windows.Forms.CheckBox();
            this.EntriesContiPressure = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageContiTemp = new DevComponents.DotNetBar.WizardPage();
            this.TBAddrTemp = new System.Windows.Forms.TextBox();
            this.CHBAddrTemp = new System.Windows.Forms.CheckBox();
            this.EntriesContiTemp = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizardSensor.SuspendLayout();
            this.WizardPageWelcome.SuspendLayout();
            this.WizPageSenPlace.SuspendLayout();
            this.WizPageSenType.SuspendLayout();
            this.WizPageEntriesBinary.SuspendLayout();
            this.WizPageEntriesAnalog.SuspendLayout();
            this.WizPageCompSensors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
            this.WizdPageRFID.SuspendLayout();
            this.WizPageAcc.SuspendLayout();
            this.WizPageDigital.SuspendLayout();
            this.WizPageContiPressure.SuspendLayout();
            this.WizPageContiTemp.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardSensor
            // 
            this.WizardSensor.AutoScroll = true;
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
            this.WizardSensor.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WizardSensor.Location = new System.Drawing.Point(0, 0);
            this.WizardSensor.Name = "WizardSensor";
            this.WizardSensor.Size = new System.Drawing.Size(812, 745);
            this.WizardSensor.TabIndex = 0;
            this.WizardSensor.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.WizPageSenPlace,
            this.WizPageSenType,
            this.WizPageEntriesBinary,
            this.WizPageEntriesAnalog,
            this.WizPageCompSensors,
            this.WizdPageRFID,
            this.WizPageAcc,
            this.WizPageDigital,
            this.WizPageContiPressure,
            this.WizPageContiTemp});
            this.WizardSensor.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_NextButtonClick);
            this.WizardSensor.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_FinishButtonClick);
            this.WizardSensor.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_CancelButtonClick);
            this.WizardSensor.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_HelpButtonClick);
            this.WizardSensor.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardSensor_WizardPageChanging);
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
            this.WizardPageWelcome.Size = new System.Drawing.Size(812, 699);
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
            this.LabelWelcome.Size = new System.Drawing.Size(588, 66);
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
            this.LabelDesc.Size = new System.Drawing.Size(587, 567);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
            // 
            // LabelNextInfo
            // 
            this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(210, 676);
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
            this.WizPageSenPlace.Size = new System.Drawing.Size(798, 615);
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
            this.WizPageSenType.Controls.Add(this.CHB_Contipressure);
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
            this.WizPageSenType.Size = new System.Drawing.Size(798, 615);
            this.WizPageSenType.Style.Class = "";
            this.WizPageSenType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseDown.Class = "";
            this.WizPageSenType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseOver.Class = "";
            this.WizPageSenType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.TabIndex = 9;
            // 
            // CHB_Contipressure
            // 
            this.CHB_Contipressure.AutoSize = true;
            this.CHB_Contipressure.Location = new System.Drawing.Point(315, 55);
            this.CHB_Contipressure.Name = "CHB_Contipressure";
            this.CHB_Contipressure.Size = new System.Drawing.Size(276, 17);
            this.CHB_Contipressure.TabIndex = 6;
            this.CHB_Contipressure.Text = "ContiPressureCheck - parametry opon do ciężarówek";
            this.CHB_Contipressure.UseVisualStyleBackColor = true;
            this.CHB_Contipressure.Visible = false;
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
            this.WizPageEntriesBinary.Controls.Add(this.EntriesBinary);
            this.WizPageEntriesBinary.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesBinary.Name = "WizPageEntriesBinary";
            this.WizPageEntriesBinary.PageDescription = "< Wizard step description >";
            this.WizPageEntriesBinary.PageTitle = "< Wizard step title >";
            this.WizPageEntriesBinary.Size = new System.Drawing.Size(798, 615);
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
            this.CheckNegOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CheckNegOut.AutoSize = true;
            this.CheckNegOut.Location = new System.Drawing.Point(5, 601);
            this.CheckNegOut.Name = "CheckNegOut";
            this.CheckNegOut.Size = new System.Drawing.Size(94, 17);
            this.CheckNegOut.TabIndex = 5;
            this.CheckNegOut.Text = "CheckNegOut";
            this.CheckNegOut.UseVisualStyleBackColor = true;
            this.CheckNegOut.Visible = false;
            // 
            // CheckNegIn
            // 
            this.CheckNegIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CheckNegIn.AutoSize = true;
            this.CheckNegIn.Location = new System.Drawing.Point(5, 578);
            this.CheckNegIn.Name = "CheckNegIn";
            this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
            this.CheckNegIn.TabIndex = 5;
            this.CheckNegIn.Text = "CheckNegIn";
            this.CheckNegIn.UseVisualStyleBackColor = true;
            // 
            // EntriesBinary
            // 
            this.EntriesBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EntriesBinary.AutoScroll = true;
            this.EntriesBinary.Count = 10;
            this.EntriesBinary.Location = new System.Drawing.Point(5, 0);
            this.EntriesBinary.Name = "EntriesBinary";
            this.EntriesBinary.Size = new System.Drawing.Size(788, 572);
            this.EntriesBinary.TabIndex = 0;
            // 
            // WizPageEntriesAnalog
            // 
            this.WizPageEntriesAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageEntriesAnalog.AntiAlias = false;
            this.WizPageEntriesAnalog.Controls.Add(this.CheckNegAnalogOut);
            this.WizPageEntriesAnalog.Controls.Add(this.EntriesAnalog);
            this.WizPageEntriesAnalog.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesAnalog.Name = "WizPageEntriesAnalog";
            this.WizPageEntriesAnalog.PageDescription = "< Wizard step description >";
            this.WizPageEntriesAnalog.PageTitle = "< Wizard step title >";
            this.WizPageEntriesAnalog.Size = new System.Drawing.Size(798, 615);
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
            this.CheckNegAnalogOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CheckNegAnalogOut.AutoSize = true;
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(5, 595);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
            this.CheckNegAnalogOut.TabIndex = 9;
            this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
            this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
            // 
            // EntriesAnalog
            // 
            this.EntriesAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EntriesAnalog.AutoScroll = true;
            this.EntriesAnalog.Count = 10;
            this.EntriesAnalog.Location = new System.Drawing.Point(5, 0);
            this.EntriesAnalog.Name = "EntriesAnalog";
            this.EntriesAnalog.Size = new System.Drawing.Size(788, 589);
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
            this.WizPageCompSensors.Size = new System.Drawing.Size(798, 615);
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
            "AND",
            "AND",
            "AND",
            "AND",
            "OR",
            "OR",
            "OR",
            "OR",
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
            // WizdPageRFID
            // 
            this.WizdPageRFID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizdPageRFID.AntiAlias = false;
            this.WizdPageRFID.Controls.Add(this.label1);
            this.WizdPageRFID.Controls.Add(this.EntriesRFID);
            this.WizdPageRFID.Location = new System.Drawing.Point(7, 72);
            this.WizdPageRFID.Name = "WizdPageRFID";
            this.WizdPageRFID.PageDescription = "< Wizard step description >";
            this.WizdPageRFID.PageTitle = "< Wizard step title >";
            this.WizdPageRFID.Size = new System.Drawing.Size(798, 615);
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
            this.label1.Location = new System.Drawing.Point(119, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Wybierz numer wejścia RFID";
            // 
            // EntriesRFID
            // 
            this.EntriesRFID.Count = 2;
            this.EntriesRFID.Location = new System.Drawing.Point(58, 78);
            this.EntriesRFID.Name = "EntriesRFID";
            this.EntriesRFID.Size = new System.Drawing.Size(565, 393);
            this.EntriesRFID.TabIndex = 8;
            // 
            // WizPageAcc
            // 
            this.WizPageAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageAcc.AntiAlias = false;
            this.WizPageAcc.Controls.Add(this.label2);
            this.WizPageAcc.Controls.Add(this.EntriesAccType);
            this.WizPageAcc.Location = new System.Drawing.Point(7, 72);
            this.WizPageAcc.Name = "WizPageAcc";
            this.WizPageAcc.PageDescription = "< Wizard step description >";
            this.WizPageAcc.PageTitle = "< Wizard step title >";
            this.WizPageAcc.Size = new System.Drawing.Size(798, 615);
            this.WizPageAcc.Style.Class = "";
            this.WizPageAcc.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAcc.StyleMouseDown.Class = "";
            this.WizPageAcc.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAcc.StyleMouseOver.Class = "";
            this.WizPageAcc.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAcc.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(117, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Wybierz czujnik przyspieszenia";
            // 
            // EntriesAccType
            // 
            this.EntriesAccType.Count = 2;
            this.EntriesAccType.Location = new System.Drawing.Point(56, 75);
            this.EntriesAccType.Name = "EntriesAccType";
            this.EntriesAccType.Size = new System.Drawing.Size(565, 393);
            this.EntriesAccType.TabIndex = 10;
            // 
            // WizPageDigital
            // 
            this.WizPageDigital.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDigital.AntiAlias = false;
            this.WizPageDigital.Controls.Add(this.EntriesDigital);
            this.WizPageDigital.Location = new System.Drawing.Point(7, 72);
            this.WizPageDigital.Name = "WizPageDigital";
            this.WizPageDigital.PageDescription = "< Wizard step description >";
            this.WizPageDigital.PageTitle = "< Wizard step title >";
            this.WizPageDigital.Size = new System.Drawing.Size(798, 615);
            this.WizPageDigital.Style.Class = "";
            this.WizPageDigital.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.StyleMouseDown.Class = "";
            this.WizPageDigital.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.StyleMouseOver.Class = "";
            this.WizPageDigital.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDigital.TabIndex = 15;
            // 
            // EntriesDigital
            // 
            this.EntriesDigital.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EntriesDigital.AutoScroll = true;
            this.EntriesDigital.Count = 10;
            this.EntriesDigital.Location = new System.Drawing.Point(5, 13);
            this.EntriesDigital.Name = "EntriesDigital";
            this.EntriesDigital.Size = new System.Drawing.Size(788, 589);
            this.EntriesDigital.TabIndex = 7;
            // 
            // WizPageContiPressure
            // 
            this.WizPageContiPressure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageContiPressure.AntiAlias = false;
            this.WizPageContiPressure.AutoScroll = true;
            this.WizPageContiPressure.Controls.Add(this.TBAddrPresure);
            this.WizPageContiPressure.Controls.Add(this.CHBAddrPresure);
            this.WizPageContiPressure.Controls.Add(this.EntriesContiPressure);
            this.WizPageContiPressure.Location = new System.Drawing.Point(7, 72);
            this.WizPageContiPressure.Name = "WizPageContiPressure";
            this.WizPageContiPressure.PageDescription = "< Wizard step description >";
            this.WizPageContiPressure.PageTitle = "< Wizard step title >";
            this.WizPageContiPressure.Size = new System.Drawing.Size(798, 615);
            this.WizPageContiPressure.Style.Class = "";
            this.WizPageContiPressure.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiPressure.StyleMouseDown.Class = "";
            this.WizPageContiPressure.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiPressure.StyleMouseOver.Class = "";
            this.WizPageContiPressure.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiPressure.TabIndex = 16;
            // 
            // TBAddrPresure
            // 
            this.TBAddrPresure.Enabled = false;
            this.TBAddrPresure.Location = new System.Drawing.Point(478, 61);
            this.TBAddrPresure.Name = "TBAddrPresure";
            this.TBAddrPresure.Size = new System.Drawing.Size(100, 20);
            this.TBAddrPresure.TabIndex = 10;
            // 
            // CHBAddrPresure
            // 
            this.CHBAddrPresure.AutoSize = true;
            this.CHBAddrPresure.Location = new System.Drawing.Point(478, 38);
            this.CHBAddrPresure.Name = "CHBAddrPresure";
            this.CHBAddrPresure.Size = new System.Drawing.Size(115, 17);
            this.CHBAddrPresure.TabIndex = 9;
            this.CHBAddrPresure.Text = "Przypisz inny adres";
            this.CHBAddrPresure.UseVisualStyleBackColor = true;
            this.CHBAddrPresure.CheckedChanged += new System.EventHandler(this.CHBAddrPresure_CheckedChanged);
            // 
            // EntriesContiPressure
            // 
            this.EntriesContiPressure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EntriesContiPressure.Count = 10;
            this.EntriesContiPressure.Location = new System.Drawing.Point(5, 13);
            this.EntriesContiPressure.Name = "EntriesContiPressure";
            this.EntriesContiPressure.Size = new System.Drawing.Size(304, 589);
            this.EntriesContiPressure.TabIndex = 8;
            // 
            // WizPageContiTemp
            // 
            this.WizPageContiTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageContiTemp.AntiAlias = false;
            this.WizPageContiTemp.AutoScroll = true;
            this.WizPageContiTemp.Controls.Add(this.TBAddrTemp);
            this.WizPageContiTemp.Controls.Add(this.CHBAddrTemp);
            this.WizPageContiTemp.Controls.Add(this.EntriesContiTemp);
            this.WizPageContiTemp.Location = new System.Drawing.Point(7, 72);
            this.WizPageContiTemp.Name = "WizPageContiTemp";
            this.WizPageContiTemp.PageDescription = "< Wizard step description >";
            this.WizPageContiTemp.PageTitle = "< Wizard step title >";
            this.WizPageContiTemp.Size = new System.Drawing.Size(798, 615);
            this.WizPageContiTemp.Style.Class = "";
            this.WizPageContiTemp.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiTemp.StyleMouseDown.Class = "";
            this.WizPageContiTemp.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiTemp.StyleMouseOver.Class = "";
            this.WizPageContiTemp.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageContiTemp.TabIndex = 17;
            // 
            // TBAddrTemp
            // 
            this.TBAddrTemp.Enabled = false;
            this.TBAddrTemp.Location = new System.Drawing.Point(470, 31);
            this.TBAddrTemp.Name = "TBAddrTemp";
            this.TBAddrTemp.Size = new System.Drawing.Size(100, 20);
            this.TBAddrTemp.TabIndex = 12;
            // 
            // CHBAddrTemp
            // 
            this.CHBAddrTemp.AutoSize = true;
            this.CHBAddrTemp.Location = new System.Drawing.Point(470, 8);
            this.CHBAddrTemp.Name = "CHBAddrTemp";
            this.CHBAddrTemp.Size = new System.Drawing.Size(115, 17);
            this.CHBAddrTemp.TabIndex = 11;
            this.CHBAddrTemp.Text = "Przypisz inny adres";
            this.CHBAddrTemp.UseVisualStyleBackColor = true;
            this.CHBAddrTemp.CheckedChanged += new System.EventHandler(this.CHBAddrTemp_CheckedChanged);
            // 
            // EntriesContiTemp
            // 
            this.EntriesContiTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EntriesContiTemp.Count = 10;
            this.EntriesContiTemp.Location = new System.Drawing.Point(68, 3);
            this.EntriesContiTemp.Name = "EntriesContiTemp";
            this.EntriesContiTemp.Size = new System.Drawing.Size(304, 589);
            this.EntriesContiTemp.TabIndex = 9;
            // 
            // FWizSensoriTEK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 745);
            this.Controls.Add(this.WizardSensor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 640);
            this.Name = "FWizSensoriTEK";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FWizDevice";
            this.Load += new System.EventHandler(this.FWizSensoriTEK_Load);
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
            this.WizPageAcc.ResumeLayout(false);
            this.WizPageAcc.PerformLayout();
            this.WizPageDigital.ResumeLayout(false);
            this.WizPageContiPressure.ResumeLayout(false);
            this.WizPageContiPressure.PerformLayout();
            this.WizPageContiTemp.ResumeLayout(false);
            this.WizPageContiTemp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for designer components. Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Wizard WizardSensor;
        private DevComponents.DotNetBar.WizardPage WizardPageWelcome;
        private System.Windows.Forms.Label LabelWelcome;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.Label LabelNextInfo;
        private DevComponents.DotNetBar.WizardPage WizPageSenPlace;
        private DevComponents.DotNetBar.WizardPage WizPageSenType;
        /// <summary>
        /// The type combo read by CheckData, DisableBusyIniTEK, WizardPageChanging and the
        /// selection handler. Its content is replaced on each pass through the place page.
        /// </summary>
        private Torlafen.CommonComp.ComboSensorsTypes CBoxSensorType;
        private System.Windows.Forms.Label LabelSensorType;
        private System.Windows.Forms.RadioButton RBExtSens;
        private System.Windows.Forms.RadioButton RBIntSens;
        private DevComponents.DotNetBar.WizardPage WizPageEntriesBinary;
        /// <summary>
        /// The 109-row binary input list. Its InNr is read for external binary sensors, and rows
        /// are greyed out by DisableBusyIniTEK.
        /// </summary>
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesBinary;
        private System.Windows.Forms.Label LabelSenName;
        private System.Windows.Forms.TextBox TextBoxSenNazwa;
        private DevComponents.DotNetBar.WizardPage WizPageEntriesAnalog;
        private System.Windows.Forms.CheckBox CheckNegOut;
        private System.Windows.Forms.CheckBox CheckNegIn;
        /// <summary>
        /// The 102-row analog input list. Picked rows may be shifted before they are saved.
        /// </summary>
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesAnalog;
        private DevComponents.DotNetBar.WizardPage WizPageCompSensors;
        private DevComponents.DotNetBar.ButtonX BtnAddSensor;
        /// <summary>
        /// The attached-sensor list for compound sensors. Its MainList is passed to the choice
        /// dialog and saved as CompoundSensors.
        /// </summary>
        private DevSensorsList SensorsList;
        /// <summary>
        /// The designer's placeholder node, removed when WizardPageChanging clears SensorsList.
        /// </summary>
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.RadioButton RBComSens;
        private DevComponents.DotNetBar.WizardPage WizdPageRFID;
        private System.Windows.Forms.Label label1;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesRFID;
        private System.Windows.Forms.CheckBox CheckNegAnalogOut;
        private DevComponents.DotNetBar.WizardPage WizPageAcc;
        private System.Windows.Forms.Label label2;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesAccType;
        /// <summary>
        /// The operation combo for CFUNCFIXED. The constructor replaces its items with three
        /// operations.
        /// </summary>
        private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;
        private DevComponents.DotNetBar.WizardPage WizPageDigital;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesDigital;
        private DevComponents.DotNetBar.WizardPage WizPageContiPressure;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesContiPressure;
        /// <summary>
        /// The Conti checkbox on the type page. It decides both the redirect to a Conti page and
        /// which input CheckData reads.
        /// </summary>
        private System.Windows.Forms.CheckBox CHB_Contipressure;
        private DevComponents.DotNetBar.WizardPage WizPageContiTemp;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesContiTemp;
        /// <summary>
        /// The hand-typed hexadecimal pressure address, read only when CHBAddrPresure is ticked.
        /// </summary>
        private System.Windows.Forms.TextBox TBAddrPresure;
        private System.Windows.Forms.CheckBox CHBAddrPresure;
        /// <summary>
        /// The hand-typed hexadecimal temperature address, read only when CHBAddrTemp is ticked.
        /// </summary>
        private System.Windows.Forms.TextBox TBAddrTemp;
        private System.Windows.Forms.CheckBox CHBAddrTemp;
    }
}
