/*
 * Runs a multi-page wizard that defines a new parameter for a device: the user picks a sensor,
 * type, name, unit and subtype, then optionally sets up analog, binary, position or fuel
 * aggregation, and the result is saved for the monitored object. The constructor stores the device
 * and object IDs and localizes the texts, and InitContent must then be called to fill the combos
 * before the form is shown. Choosing a sensor preselects a parameter type and unit, and choosing a
 * type decides, through its aggregation type, which page the Next button leads to; that page is
 * kept in mActAgregPage. On Finish, CheckData validates the main page and the chosen aggregation
 * page into a BaseParamSave, which is saved, and when a sensor was assigned, change messages are
 * posted over the client connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using MeasureUnits = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits;
using Torlafen.DBTools;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using Shared.Communication3;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FWizParams : Form, ILocalizable
    {
        /// <summary>
        /// Text and title of the cancel confirmation. Localize fills them, and
        /// WizardPar_CancelButtonClick reads them, so Localize must run before the user can cancel.
        /// </summary>
        string msgCancelWizardPar;
        string msgTitleCancelWizardPar;

        /// <summary>
        /// Device type, set once in the constructor. It is sent only inside the device-change
        /// message that WizardPar_FinishButtonClick posts after a successful save.
        /// </summary>
        readonly DeviceType mActDevType;

        // Numer urządzenia dla którego tworzony jest parametr.


        private int mDevID = -1;

        // Numer obiektu dla którego tworzony jest pilik deifnicji
        // (na przykład dla którego obiektu ma być uruchamiany algortm).
        // Przydatny na przykład przy tworzenniu parametru typu pozycja w hierarchii.

        private int mMOID = -1;
        /// <summary>
        /// Aggregation page that Next on the main page jumps to, and the page whose fields
        /// CheckData reads. One of the Set* methods sets it when a parameter type is chosen. Null
        /// means the parameter has no aggregation.
        /// </summary>
        private WizardPage mActAgregPage = null;

        // Aktualnyu typ agregacji, zależny od ominej zmiennej.

        private AggregType mAggregType = AggregType.None;

        #region Konstruktor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// 
        /// <param name="devID"> Identyfokator urządzenia, dla którego tworzony jest parametry. </param>
        /// <param name="type"> Typ urządzenia. </param>
        /// <param name="moID"> Identyfikator obiektu monitorowanego. </param>
        public FWizParams(int devID, DeviceType type, int moID)
        {
            // Set before InitializeComponent, so buffered painting is already on when the wizard
            // pages and controls are built.
            this.DoubleBuffered = true;

            // Builds every page and control and attaches the event handlers. Everything below
            // works on controls that exist only after this call.
            InitializeComponent();

            // These IDs are used later: mDevID loads the sensor list and goes into the
            // device-change message, and mMOID is passed to Save and to the parameter combos on
            // the fuel page.
            mDevID = devID;
            mMOID = moID;
            mActDevType = type;

            // Replaces the designer placeholder texts with localized ones and caches the
            // cancel-dialog strings.
            Localize();

            // Clears the unit labels after localizing. ComboParamsChanged later fills them with
            // the unit symbol of whichever parameter is picked on the fuel page.
            LabelJM1.Text = "";
            LabelJM2.Text = "";

            // Both threshold boxes stay disabled until a move or voltage parameter is chosen.
            // ComboParamsChanged then enables a box or forces it to 0, depending on the parameter
            // type.
            TBoxVoltageThresold.Enabled = false;
            TBoxMoveThresold.Enabled = false;
        }

        #endregion Konstruktor

        #region Public

        /// <summary>
        /// Fills every list in the wizard. It must be called after construction and before the form
        /// is shown, because ComboParamTypesSetItem relies on the empty subtype entry inserted here
        /// at index 0. It always returns true.
        /// </summary>
        public bool InitContent()
        {
            // Loads only the sensors of the device given to the constructor.
            SensorsCombo.RefreshSensors(mDevID);
            FillComboParamTypes();

            // Fills the combos whose contents do not depend on the chosen sensor or type. The
            // aggregation-value combos are refreshed later, each time their page is entered.
            ComboJM1.RefreshCombo();
            FillComboBox01();
            ComboBoxSign.RefreshCombo();
            FillComboMonitPoz();

            // The area list gets a single fixed entry. CheckData only checks that some entry is
            // selected.
            ComboArea.Items.Add("wszystkie");

            // Inserts the empty subtype at index 0 and selects it, so a new parameter starts
            // without a subtype.
            FillComboSubtypes();

            // These four combos supply the accuracy, matrix and priority choices that CheckData
            // writes into the fuel XML configuration.
            ComboSumDistrub.RefreshCombo();
            ComboFiltr.RefreshCombo();
            ComboMovePr.RefreshCombo();
            ComboMatrix.RefreshCombo();

            return true;
        }

        /// <summary>
        /// Trwale zmiana lokalizacji.
        /// </summary>
        public void Localize()
        {
            // Every visible text comes from the localizer by key. Several controls share one key,
            // such as the three value labels and the three threshold labels.
            Text = LC.Localizer["Devices.AddParamTitle"];

            LabelWelcomeWizardPar.Text = LC.Localizer["Devices.LabelWelcomeWizardPar"];
            LabelDescWizardPar.Text = LC.Localizer["Devices.LabelDescWizardPar"];
            LabelWizardNext.Text = LC.Localizer["CardFiles.LabelWizardNext"];

            WizdPageMainPar.PageTitle = LC.Localizer["Devices.MainPageTitlePar"];
            WizdPageMainPar.PageDescription = LC.Localizer["Devices.MainPageDescPar"];

            LabelSensor.Text = LC.Localizer["Devices.LabelSensor"];
            LabelParamType.Text = LC.Localizer["Devices.LabelParamType"];
            LabelParamName.Text = LC.Localizer["Devices.LabelParamName"];
            LabelJM.Text = LC.Localizer["Devices.LabelJM"];

            LabelSubtype.Text = LC.Localizer["Devices.LabelParSubtype"];

            // The Finish button is labelled with the Save text, because Finish is where the
            // parameter gets saved.
            WizardPar.BackButtonText = LC.Localizer["Common.BackButtonText"];
            WizardPar.NextButtonText = LC.Localizer["Common.NextButtonText"];
            WizardPar.FinishButtonText = LC.Localizer["Common.Button_Save"];
            WizardPar.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
            WizardPar.HelpButtonText = LC.Localizer["Common.Button_Help"];
            
            WizPageAgrA.PageDescription = LC.Localizer["Devices.WizPageDescAgrA"];
            WizPageAgrA.PageTitle = LC.Localizer["Devices.WizPageTitleAgrA"];

            WizPageAgrB.PageDescription = LC.Localizer["Devices.WizPageDescAgrB"];
            WizPageAgrB.PageTitle = LC.Localizer["Devices.WizPageTitleAgrB"];

            WizPageAgrF.PageDescription = LC.Localizer["Devices.WizPageDescAgrF"];
            WizPageAgrF.PageTitle = LC.Localizer["Devices.WizPageTitleAgrF"];

            WizPageAgrP.PageDescription = LC.Localizer["Devices.WizPageDescAgrP"];
            WizPageAgrP.PageTitle = LC.Localizer["Devices.WizPageTitleAgrP"];

            // Only cached here, because they are used in the message box and not shown on any
            // control.
            msgCancelWizardPar = LC.Localizer["CardFiles.MsgCancelWizard"];
            msgTitleCancelWizardPar = LC.Localizer["CardFiles.msgTitleCancelWizard"];

            ChBoxAgreg.Text = LC.Localizer["Devices.ChBoxAgreg"];
            LabelAgrValue1.Text = LC.Localizer["Devices.LabelAgrValue"];
            LabelAgrValue2.Text = LC.Localizer["Devices.LabelAgrValue"];
            LabelAgrValue3.Text = LC.Localizer["Devices.LabelAgrValue"];
            LabelSign.Text = LC.Localizer["Devices.LabelSign"];
            LabelThreshold.Text = LC.Localizer["Devices.LabelThreshold2"];
            LabelMonState.Text = LC.Localizer["Devices.LabelMonState"];

            LabelFuelCapacity.Text = LC.Localizer["Devices.LabelFuelCapacity"];
            LabelInterval.Text = LC.Localizer["Devices.LabelInterval"];
            LabelMoveFor.Text = LC.Localizer["Devices.LabelMoveFor"];
            LabelVoltageFor.Text = LC.Localizer["Devices.LabelVoltageFor"];
            LabelSumDistrub.Text = LC.Localizer["Devices.LabelSumDistrub"];
            LabelFiltr.Text = LC.Localizer["Devices.LabelFiltr"];
            LabelMovePr.Text = LC.Localizer["Devices.LabelMovePr"];
            LabelMatrix.Text = LC.Localizer["Devices.LabelMatrix"];

            LabelThreshold2.Text = LC.Localizer["Devices.LabelThreshold2"];
            LabelThreshold3.Text = LC.Localizer["Devices.LabelThreshold2"];

            LabelMonitoring.Text = LC.Localizer["Devices.LabelMonitoring"];
            LabelArea.Text = LC.Localizer["Devices.LabelArea"];

            LabelAggForAgg.Text = LC.Localizer["Devices.LabelAggForAgg"];

            // Attaches rich tooltips that explain the two preset buttons on the fuel page.
            SuperTooltip1.SetSuperTooltip(BtnProbe,
                new DevComponents.DotNetBar.SuperTooltipInfo(
                    LC.Localizer["Devices.BtnProbeTitle"],
                    "",
                    LC.Localizer["Devices.BtnProbeHint"],
                    null,
                    null,
                    DevComponents.DotNetBar.eTooltipColor.System));

            SuperTooltip1.SetSuperTooltip(BtnSwimmer,
                new DevComponents.DotNetBar.SuperTooltipInfo(
                    LC.Localizer["Devices.BtnSwimmerTitle"],
                    "",
                    LC.Localizer["Devices.BtnSwimmerHint"],
                    null,
                    null,
                    DevComponents.DotNetBar.eTooltipColor.System));
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Sprawdza czy obiekt parametru jest poprawnie wypełnony.
        /// </summary>
        /// <param name="dat">Obiekt parametru, który ma zostać wypełniony.</param>
        private bool CheckData(ref BaseParamSave dat)
        {
            // Validation stops at the first missing field. A warning is shown, false is returned,
            // and the wizard stays open, with any fields filled so far left in dat.
            if (TextBoxParamName.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamName"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                return false;
            }
            else
            {
                // Stores the name trimmed of leading and trailing spaces.
                dat.ParamName = TextBoxParamName.Text.Trim();
            }

            // The blank string entry added by FillComboParamTypes is not a ParamTypItem, so
            // choosing it gives null here and counts as no type.
            ParamTypItem pitem = ComboParamType.SelectedItem as ParamTypItem;

            if (pitem == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamType"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                return false;
            }
            else
            {
                dat.IdParamType = (int)pitem.ParTyp;
            }

            // Index -1 means nothing is selected. The empty entry at index 0 is a valid choice.
            if (ComboBoxSubtypes.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamSubtype"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                return false;
            }
            else
            {
                // The empty entry has Index 0 and is saved as a database null. Any other subtype
                // is saved with its own index.
                ParamSubtypeObj sub = (ParamSubtypeObj)ComboBoxSubtypes.SelectedItem;

                if (sub.Index == 0)
                {
                    dat.IdParamSubtype = SqlInt32.Null;
                }
                else
                {
                    dat.IdParamSubtype = sub.Index;
                }
            }

            // A null or zero unit ID leaves IdJM untouched, so the parameter is saved without a
            // unit.
            int? idjm = ComboJM1.SelectedID;

            if (idjm != null && idjm != 0)
                dat.IdJM = idjm.Value;

            // May be a null SqlInt32 when no sensor is chosen. WizardPar_FinishButtonClick checks
            // this before posting change messages.
            dat.IdSensor = SensorsCombo.SelectedSensorID;

            // With no aggregation, the basic fields are enough, so whichever aggregation page
            // mActAgregPage points to is ignored.
            if (ChBoxAgreg.Checked)
                return true;

            // Only the page chosen by the parameter type is validated, and only its aggregation
            // object is created in dat. The others stay unset.
            if (mActAgregPage == WizPageAgrB)
            {
                dat.AggregBinary = new AggregationBinary();

                // A null ID means no aggregated value was picked.
                int? agrid2 = ComboAggregVal2.SelectedID;

                if (agrid2 != null)
                    dat.AggregBinary.IdAggregateValue = agrid2.Value;
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }

                // ComboBox01 is sorted, so "0 - …" comes before "1 - …" even though FillComboBox01
                // adds "1 - …" first. Index 0 is therefore the no-signal state and maps to false,
                // and index 1 maps to true.
                if (ComboBox01.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullMonitState"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }
                else
                    dat.AggregBinary.Value = ComboBox01.SelectedIndex == 0 ? false : true;

                return true;
            }
            else if (mActAgregPage == WizPageAgrA)
            {
                dat.AggregAnalog = new AggregationAnalog();

                int? agrid1 = ComboAggregVal1.SelectedID;

                if (agrid1 != null)
                    dat.AggregAnalog.IdAggregateValue = agrid1.Value;
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }

                // The sign combo must have a selection. Its SelectedSign value is then cast to
                // BoolSign.
                if (ComboBoxSign.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullSignState"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }
                else
                    dat.AggregAnalog.IdSign = (BoolSign)ComboBoxSign.SelectedSign.Value;

                try
                {
                    dat.AggregAnalog.Value = Convert.ToDouble(TextBoxThresold.Text.Trim());
                }
                catch (Exception)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.ThresholdError"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }

                return true;
            }
            else if (mActAgregPage == WizPageAgrP)
            {
                dat.AggregPosition = new AggregationPosition();

                // The position page repeats the same pattern: an aggregated value, a monitored
                // direction (in or not in, from FillComboMonitPoz) and an area must all be chosen.
                int? agrid3 = ComboAggregVal3.SelectedID;

                if (agrid3 != null)
                    dat.AggregPosition.IdAggregateValue = agrid3.Value;
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }

                if (ComboMonitPoz.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullMonitState"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }
                else
                    dat.AggregPosition.IdSign = (BoolSign)ComboMonitPoz.SelectedSign.Value;

                if (ComboArea.SelectedIndex < 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullAgregArea"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }
                else
                {
                    dat.AggregPosition.IdArea = 0;
                }

                return true;
            }
            else if (mActAgregPage == WizPageAgrF)
            {
                // Every combo on the fuel page must have a selection before anything is parsed.
                // One shared "fields missing" warning covers all of them.
                if (ComboParamsMove.SelectedID == null || ComboParamsVoltage.SelectedID == null
                    || ComboSumDistrub.SelectedType == null || ComboFiltr.SelectedType == null
                    || ComboMovePr.SelectedType == null || ComboMatrix.SelectedType == null
                    || ComboFuelAggVals.SelectedID == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullFields"],
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                        MessageBoxIconA.Warning);

                    return false;
                }
                
                double fc;
                double mt;
                double vt;
                int ival;

                // All four numbers are parsed in one try block, so any bad field gives the same
                // "fields missing" message. The interval must be a whole number: "30" parses, but
                // "30.5" throws.
                try
                {
                    mt = Convert.ToDouble(TBoxMoveThresold.Text.Trim());
                    vt = Convert.ToDouble(TBoxVoltageThresold.Text.Trim());
                    fc = Convert.ToDouble(TextBoxFuelCap.Text.Trim());
                    ival = Convert.ToInt32(TextBoxInterval.Text.Trim());
                }
                catch (Exception)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NullFields"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);

                    return false;
                }

                // Builds the fuel algorithm settings as an XML document. InitDocument runs before
                // any Put* call, which adds sections to it.
                FuelAlgXMLConfig cfg = new FuelAlgXMLConfig("FuelTorlafen");
                cfg.InitDocument();

                // Capacity is narrowed from double to float, and the interval goes in as an int.
                MainParams p = new MainParams((float)fc, ival, true);
                
                // The move filter takes the chosen parameter's ID and type plus its threshold. The
                // voltage filter takes only ID and threshold.
                p.MoveFilter = new MoveFilter(ComboParamsMove.SelectedID.Value,
                    ComboParamsMove.SelectedType, (float)mt);

                p.PowerFilter = new PowerFilter(ComboParamsVoltage.SelectedID.Value, (float)vt);
                
                cfg.PutMainParams(p);

                // Each accuracy, matrix and priority combo is stored as its own section, using the
                // enum value selected in that combo.
                cfg.PutAdvacedParams(new AdvancedParams(ComboSumDistrub.SelectedType.Value));
                cfg.PutGradeParams(new GradeParams(ComboFiltr.SelectedType.Value));
                cfg.PutGradeSummary(new GradeSummaryParams(ComboMatrix.SelectedType.Value,
                    ComboMovePr.SelectedType.Value));

                // The parameter keeps the finished XML text together with the aggregated value
                // chosen for fuel accounting.
                dat.AggregFuel = new AggregationFuel();
                dat.AggregFuel.ParamsXml = cfg.XmlConfguration;
                dat.AggregFuel.IdAggValue = ComboFuelAggVals.SelectedID.Value;

                return true;
            }

            // Reached when no aggregation page is set and the no-aggregation box is unchecked.
            // Only the basic fields are filled in that case.
            return true;
        }

        /// <summary>
        /// Ustawia kontrolki na stronie agregacji paliwowej.
        /// </summary>
        private void SetAgrFuel()
        {
            // All four Set* methods for aggregation types follow one pattern: remember the target
            // page, then unlock the no-aggregation box and switch the main page to Next instead of
            // Finish.
            mActAgregPage = WizPageAgrF;

            // Ustawianie przeskakiwania stronki 

            ChBoxAgreg.Checked = false;
            // Setting Checked to false fires ChBoxAgreg_CheckedChanged only if the value changes.
            // The explicit button states below give the same result either way.
            ChBoxAgreg.Enabled = true;
            WizdPageMainPar.NextButtonEnabled = eWizardButtonState.True;
            WizdPageMainPar.FinishButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// Ustawia kontrloki agregacji pozycyjnej.
        /// </summary>
        private void SetAgrPoz()
        {
            // Makes Next on the main page lead to the position page.
            mActAgregPage = WizPageAgrP;

            // Ustawianie przeskakiwania stronki 

            ChBoxAgreg.Checked = false;
            ChBoxAgreg.Enabled = true;
            WizdPageMainPar.NextButtonEnabled = eWizardButtonState.True;
            WizdPageMainPar.FinishButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// Ustawia kontrolki agragacji analoowej.
        /// </summary>
        private void SetAgrAnalog()
        {
            // Makes Next on the main page lead to the analog page.
            mActAgregPage = WizPageAgrA;

            // Ustawianie przeskakiwania stronki 

            ChBoxAgreg.Checked = false;
            ChBoxAgreg.Enabled = true;
            WizdPageMainPar.NextButtonEnabled = eWizardButtonState.True;
            WizdPageMainPar.FinishButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// Ustawia kontrolki agregacji binarnej.
        /// </summary>
        private void SetAgrBinary()
        {
            // Makes Next on the main page lead to the binary page.
            mActAgregPage = WizPageAgrB;

            // Ustawianie przeskakiwania stronki 

            ChBoxAgreg.Checked = false;
            ChBoxAgreg.Enabled = true;
            WizdPageMainPar.NextButtonEnabled = eWizardButtonState.True;
            WizdPageMainPar.FinishButtonEnabled = eWizardButtonState.False;
        }

        /// <summary>
        /// Ustawia kontrolki gdy agregacja jest nieaktywna.
        /// </summary>
        private void SetAgrNone()
        {
            // Types without aggregation have no page to go to. The box is forced to checked and
            // locked, so Next stays disabled and Finish is the only way forward.
            mActAgregPage = null;

            // Ustawianie przeskakiwania stronki 

            ChBoxAgreg.Checked = true;
            ChBoxAgreg.Enabled = false;
            WizdPageMainPar.NextButtonEnabled = eWizardButtonState.False;
            WizdPageMainPar.FinishButtonEnabled = eWizardButtonState.True;
        }

        /// <summary>
        /// Uzupełnia kombobok nazwami typów parametrów.
        /// </summary>
        private void FillComboParamTypes()
        {
            // Adds one item per entry of the parameter type dictionary. Each item pairs the type
            // value with its dictionary value.
            foreach (var item in MOParamTypes.Dict.Keys)
            {
                ParamTypItem typ = new ParamTypItem(item, MOParamTypes.Dict[item]);

                ComboParamType.Items.Add(typ);
            }

            // Blank entry, not a ParamTypItem. Choosing it leaves the aggregation setup as it was,
            // and CheckData rejects it.
            ComboParamType.Items.Add("");
        }

        /// <summary>
        /// Ustawia element w komboboxie nazwy parametru na podstawie wartości jego typu.
        /// </summary>
        /// <param name="t">Wartośc typu parametru, który chcemy wyświetlić.</param>
        private void ComboParamTypesSetItem(ParamTypes t)
        {
            // Every call resets the subtype to the empty entry and locks it. Only the types listed
            // in the switch below unlock it again.
            ComboBoxSubtypes.SelectedIndex = 0;
            ComboBoxSubtypes.Enabled = false;
            
            // For NULL the type selection is cleared. A null item makes
            // ComboParamType_SelectedIndexChanged return early, so the page chosen before is kept.
            if (t == ParamTypes.NULL)
            {
                ComboParamType.SelectedIndex = -1;

                return;
            }

            int count = ComboParamType.Items.Count;
            ParamTypItem pitem = null;

            // Looks for the item with the requested type by scanning every entry. Setting
            // SelectedIndex fires ComboParamType_SelectedIndexChanged, which picks the matching
            // aggregation page.
            for (int i = 0; i < count; i++)
            {
                pitem = ComboParamType.Items[i] as ParamTypItem;

                if (pitem != null && pitem.ParTyp == t)
                {
                    ComboParamType.SelectedIndex = i;
                }
            }

            // Only these types can carry a subtype. For any other type the combo stays locked on
            // the empty entry.
            switch (t)
            {
                case ParamTypes.ContinMes:
                case ParamTypes.Voltage:
                case ParamTypes.GPS:
                case ParamTypes.DistrDoors:
                case ParamTypes.DeviceTime:
                case ParamTypes.Terminal:
                case ParamTypes.TachoCard:
                case ParamTypes.Multifunction:
                    ComboBoxSubtypes.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Wypełnia combobox stanami sygnału.
        /// </summary>
        private void FillComboBox01()
        {
            // The order added here does not decide the index, because the combo is sorted. See the
            // mapping in CheckData.
            ComboBox01.Items.Add("1 - " + LC.Localizer["Devices.Signal"]);
            ComboBox01.Items.Add("0 - " + LC.Localizer["Devices.NoSignal"]);
        }

        /// <summary>
        /// Wypełnia combobox nazwami pojazdu wjedzie/nie wjedzie w obszar
        /// </summary>
        private void FillComboMonitPoz()
        {
            // Two choices, in and not in, carrying BoolSign.In and BoolSign.Out. CheckData stores
            // the chosen one as the position aggregation's sign.
            List<Signs> varLis = new List<Signs>();

            Signs SignIn = new Signs(LC.Localizer["Devices.In"], BoolSign.In);
            Signs SignOut = new Signs(LC.Localizer["Devices.NotIn"], BoolSign.Out);

            varLis.Add(SignIn);
            varLis.Add(SignOut);

            ComboMonitPoz.FillCombo(varLis);
        }

        /// <summary>
        /// Ustawia aktualne wartości w polach formularza w chwili zmiany combo.
        /// </summary>
        /// <param name="combo">Wybrany parametr.</param>
        /// <param name="labelJm">Jednostka miary.</param>
        private void ComboParamsChanged(ComboParams combo, Label labelJm, TextBox textBoxTh)
        {
            // Shared by the move and voltage combos on the fuel page: it updates the paired
            // threshold box and unit label from the chosen parameter. If nothing is selected, it
            // does nothing.
            BaseParameter p = combo.SelectedParam;

            if (p == null)
                return;

            // A threshold is meaningless for GPS, LED peripheral, time-speed, type 0 or a null
            // type. For these the box is set to 0 and locked, so CheckData still parses a number.
            // All other types get an editable box.
            if (!p.IdParamType.IsNull)
            {
                if (ParamTypes.GPS == (ParamTypes)p.IdParamType.Value ||
                    ParamTypes.LEDPeriferals == (ParamTypes)p.IdParamType.Value ||
                    ParamTypes.TimeSpeed == (ParamTypes)p.IdParamType.Value ||
                    p.IdParamType.Value == 0)
                {
                    textBoxTh.Text = 0.ToString();
                    textBoxTh.Enabled = false;
                }
                else
                    textBoxTh.Enabled = true;
            }
            else
            {
                textBoxTh.Text = 0.ToString();
                textBoxTh.Enabled = false;
            }

            // Shows the unit symbol of the chosen parameter next to its threshold.
            labelJm.Text = p.JMSymbol;
        }

        /// <summary>
        /// Uzupełnia combobox typami i podtypami parametrów.
        /// </summary>
        private void FillComboSubtypes()
        {
            // Subtypes come from the shared cache. If that cache is missing, the combo stays
            // empty.
            ParamSubtypesCache cache = AGS.CacheMgr
            .GetCache(CardFiles.CFDefPodtypy) as ParamSubtypesCache;

            if (cache == null)
                return;

            foreach (var item in cache.Items)
            {
                ComboBoxSubtypes.Items.Add(item);
            }

            // Turning sorting on sorts the cached items once. Turning it off again lets the Insert
            // below keep the empty entry at index 0; a sorted ComboBox ignores the index given to
            // Insert.
            ComboBoxSubtypes.Sorted = true;
            ComboBoxSubtypes.Sorted = false;

            // The "no subtype" entry. Its Index 0 is what CheckData turns into a null subtype.
            ParamSubtypeObj o = new ParamSubtypeObj();
            o.Index = 0;
            o.Name = LC.Localizer["Devices.EmptySubtype"];

            ComboBoxSubtypes.Items.Insert(0, o);
            ComboBoxSubtypes.SelectedIndex = 0;
        }

        #endregion Private

        #region Wydarzenia kontrolek

        /// <summary>
        /// Ustawia na stronki wyboru typu agregacji.
        /// </summary>
        private void WizardPar_WizardPageChanging(object sender,
            WizardCancelPageChangeEventArgs e)
        {
            // Only Next navigation is changed. When leaving the main page, the wizard's default
            // next page is replaced by the page chosen from the parameter type.
            if (e.PageChangeSource == eWizardPageChangeSource.Next)
            {
                if (e.OldPage == WizdPageMainPar)
                {
                    e.NewPage = mActAgregPage;

                    // Each aggregation page is the last step, so on arrival Next is disabled and
                    // Finish enabled.
                    e.NewPage.NextButtonEnabled =
                        DevComponents.DotNetBar.eWizardButtonState.False;
                    e.NewPage.FinishButtonEnabled =
                        DevComponents.DotNetBar.eWizardButtonState.True;
                }

                // The aggregated-value list of the target page is reloaded every time the page is
                // entered, so it shows current data rather than a copy taken when the form opened.
                if (e.NewPage == WizPageAgrA)
                {
                    ComboAggregVal1.RefreshCombo();
                }
                if (e.NewPage == WizPageAgrB)
                {
                    ComboAggregVal2.RefreshCombo();
                }
                if (e.NewPage == WizPageAgrP)
                {
                    ComboAggregVal3.RefreshCombo();
                }
                if (e.NewPage == WizPageAgrF)
                {
                    // The move and voltage lists are loaded for the monitored object given to the
                    // constructor.
                    ComboParamsVoltage.RefreshComboVoltage(mMOID);
                    ComboParamsMove.RefreshComboMove(mMOID);

                    ComboFuelAggVals.RefreshUserDef();

                    // Fetches the aggregated-values cache without refreshing it. The item with ID
                    // 1 is put at the top of the list, which is the ID that both preset buttons
                    // select.
                    AggregationValuesCache cache = AGS.CacheMgr
                        .GetCache(CardFiles.WartosciAgregowane, CacheRefreshType.None)
                        as AggregationValuesCache;

                    if (cache == null)
                        return;

                    AggregateValueObj usrDef = cache.TryGetItem(1);

                    ComboFuelAggVals.Items.Insert(0, usrDef);
                }
            }
        }

        /// <summary>
        /// Jeżeli chętasz bez agregacji ustawaia Nextbuton w stan NIEAKTYWNY a
        /// buton Zakończ w stan AKTYWNY.
        /// </summary>
        private void ChBoxAgreg_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the main page's buttons in step with the checkbox. Checked means finish on
            // this page, unchecked means continue to the aggregation page.
            CheckBox ckhBox = sender as CheckBox;

            if (ckhBox == null)
                return;

            if (ckhBox.Checked)
            {
                WizdPageMainPar.NextButtonEnabled =
                        DevComponents.DotNetBar.eWizardButtonState.False;
                WizdPageMainPar.FinishButtonEnabled =
                    DevComponents.DotNetBar.eWizardButtonState.True;
            }
            else
            {
                WizdPageMainPar.NextButtonEnabled =
                        DevComponents.DotNetBar.eWizardButtonState.True;
                WizdPageMainPar.FinishButtonEnabled =
                    DevComponents.DotNetBar.eWizardButtonState.False;
            }
        }

        private void WizardPar_HelpButtonClick(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // Opens the help topic keyed by this form's name.
            AGS.ShowHelp(this, "FWizParams");
        }

        // Anulowanie wiedzara

        private void WizardPar_CancelButtonClick(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // Closes only after the user confirms. DialogResult is never set to OK on this path.
            if (TorlafenMessageBox.Show(msgCancelWizardPar,
                msgTitleCancelWizardPar, MessageBoxButtons.YesNo,
                MessageBoxIconA.Question) == DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// Zakończenie działania wiedzara.
        /// </summary>
        private void WizardPar_FinishButtonClick(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // CheckData fills a fresh object on every Finish click. If validation fails, the
            // method returns and the wizard stays on its page so the user can correct the input.
            BaseParamSave dat = new BaseParamSave();

            if (!CheckData(ref dat))
                return;

            // Save returns SqlStmt.NullInt when saving fails. In that case the form stays open and
            // nothing is posted.
            int id = dat.Save(mMOID);

            if (id != SqlStmt.NullInt)
            {
                // Change messages are sent only when the parameter is tied to a sensor. They
                // report the device change and the insert into the parameter card file, using
                // dat.IdParameter.
                if (!dat.IdSensor.IsNull)
                {
                    AGS.CliConn.PostMsg(
                        new MSG_DeviceChangePacket(mDevID, mActDevType),
                        typeof(MSG_DeviceChangeReply));

                    AGS.CliConn.PostMsg(
                      new MSG_CardFileMsgPacket(CardFiles.Parametry,
                      ModTypes.Insert, dat.IdParameter.Value, AGS.ApplicationToken),
                      typeof(MSG_CardFileMsgReply));
                }

                // OK tells the caller that a parameter was saved.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Wypełnia kontrloki w chwili wybrania typu parametru.
        /// </summary>
        private void ComboParamType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ParamTypItem sItem = ComboParamType.SelectedItem as ParamTypItem;

            if (sItem == null)
                return;

            // The aggregation type derived from the parameter type decides which Set* method runs,
            // and so which page Next leads to.
            mAggregType = AggregTools.GetAggregType(sItem.ParTyp);

            switch (mAggregType)
            {
                case AggregType.Analog:
                    SetAgrAnalog();

                    break;
                case AggregType.Binary:
                    SetAgrBinary();

                    break;
                case AggregType.Position:
                    SetAgrPoz();

                    break;
                case AggregType.Fuel:
                    SetAgrFuel();

                    break;
                case AggregType.None:
                    SetAgrNone();

                    break;
            }
        }

        /// <summary>
        /// Ustawia typ parametru i jednostkę miary w zależności od
        /// rodzaju czujnika.
        /// </summary>
        private void SensorsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each known sensor type preselects a parameter type and unit. For example, a voltage
            // sensor gives ParamTypes.Voltage with MeasureUnits.Wolty, and through
            // ComboParamType_SelectedIndexChanged it also chooses the matching aggregation page.
            // Sensor types not listed leave the type and unit as they were.
            switch (SensorsCombo.SelectedSensorType)
            {
                case SensorTypes.DistributionDoor:
                    ComboParamTypesSetItem(ParamTypes.DistrDoors);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.LiczeJmpDist:
                    ComboParamTypesSetItem(ParamTypes.JumpDist);
                    ComboJM1.SelectedUnit = MeasureUnits.Metry;
                    break;
                case SensorTypes.GlobalSat:
                    ComboParamTypesSetItem(ParamTypes.GPS);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.TrailerIface:
                    ComboParamTypesSetItem(ParamTypes.TrailerIface);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.NavExtender:
                    ComboParamTypesSetItem(ParamTypes.NavExt);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.AirValve:
                    ComboParamTypesSetItem(ParamTypes.AirValveBin);
                    ComboJM1.SelectedUnit = MeasureUnits.ON_OFF;
                    break;
                case SensorTypes.TachoDevice:
                    ComboParamTypesSetItem(ParamTypes.TachoCard);
                    ComboJM1.SelectedUnit = MeasureUnits.do_personalizowania;
                    break;
                case SensorTypes.LicznikP:
                    ComboParamTypesSetItem(ParamTypes.Liczniki);
                    ComboJM1.SelectedUnit = MeasureUnits.Kilometry;
                    break;
                case SensorTypes.UrzadzFiskalny:
                    ComboParamTypesSetItem(ParamTypes.Recorder);
                    ComboJM1.SelectedUnit = MeasureUnits.KmGodz;
                    break;
                case SensorTypes.CTscreen:
                    ComboParamTypesSetItem(ParamTypes.Ctscreen);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.Terminal:
                    ComboParamTypesSetItem(ParamTypes.Terminal);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.PeriferalsLed:
                    ComboParamTypesSetItem(ParamTypes.LEDPeriferals);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.Gonitor:
                    ComboParamTypesSetItem(ParamTypes.CountGenTest);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.RS232Sens:
                    // This sensor maps to no type, so the type selection is cleared and the user
                    // has to pick one.
                    ComboParamTypesSetItem(ParamTypes.NULL);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.CzasPredkosc:
                    ComboParamTypesSetItem(ParamTypes.TimeSpeed);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.NULL:
                    ComboParamTypesSetItem(ParamTypes.NULL);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.CzujnikCzasuPracy:
                    ComboParamTypesSetItem(ParamTypes.DeviceTime);
                    ComboJM1.SelectedUnit = MeasureUnits.sekundy;
                    break;
                case SensorTypes.Timers:
                    ComboParamTypesSetItem(ParamTypes.Timers);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.Multifunction:
                    ComboParamTypesSetItem(ParamTypes.Multifunction);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                // All three of these sensor variants map to the same type and the percent unit.
                case SensorTypes.LicznikPNu1dodwMgc:
                    ComboParamTypesSetItem(ParamTypes.MGC);
                    ComboJM1.SelectedUnit = MeasureUnits.Procent;
                    break;
                case SensorTypes.LicznikPNu2dodwMgc:
                    ComboParamTypesSetItem(ParamTypes.MGC);
                    ComboJM1.SelectedUnit = MeasureUnits.Procent;
                    break;
                case SensorTypes.LicznikPNu3dodwMgc:
                    ComboParamTypesSetItem(ParamTypes.MGC);
                    ComboJM1.SelectedUnit = MeasureUnits.Procent;
                    break;
                case SensorTypes.BluetoothTemp:
                    ComboParamTypesSetItem(ParamTypes.ContinMes);
                    ComboJM1.SelectedUnit = MeasureUnits.StopnieC;
                    break;
                case SensorTypes.BluetoothTempExt:
                    ComboParamTypesSetItem(ParamTypes.ContinMes);
                    ComboJM1.SelectedUnit = MeasureUnits.StopnieC;
                    break;
                case SensorTypes.Bustim:
                    ComboParamTypesSetItem(ParamTypes.Bustim);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
                case SensorTypes.Voltage:
                    ComboParamTypesSetItem(ParamTypes.Voltage);
                    ComboJM1.SelectedUnit = MeasureUnits.Wolty;
                    break;
                case SensorTypes.AirValveCan:
                    ComboParamTypesSetItem(ParamTypes.AirValveBin);
                    ComboJM1.SelectedUnit = MeasureUnits.ON_OFF;
                    break;
                case SensorTypes.LicznikPCan:
                    ComboParamTypesSetItem(ParamTypes.Liczniki);
                    ComboJM1.SelectedUnit = MeasureUnits.Kilometry;
                    break;
                case SensorTypes.UrzadzFiskalnyCan:
                    ComboParamTypesSetItem(ParamTypes.Recorder);
                    ComboJM1.SelectedUnit = MeasureUnits.KmGodz;
                    break;
                case SensorTypes.RS485ElKon:
                    ComboParamTypesSetItem(ParamTypes.RS485ElKon);
                    ComboJM1.SelectedUnit = MeasureUnits.NULL;
                    break;
            }

            // The parameter name is always overwritten with the sensor name, after the type and
            // unit have been set.
            TextBoxParamName.Text = SensorsCombo.SelectedSensorName;
        }

        /// <summary>
        /// Ustawia JM i możliwość wpisywania wartości w polach Próg dla
        /// parametru dwuwartościowego ruch.
        /// </summary>
        private void ComboParamsMove_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the first threshold row (move) on the fuel page.
            ComboParamsChanged(ComboParamsMove, LabelJM1, TBoxMoveThresold);
        }

        /// <summary>
        /// Ustawia JM i możliwość wpisywania wartości w polach Próg dla
        /// parametru dwuwartościowego zasilania.
        /// </summary>
        private void ComboParamsVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the second threshold row (voltage) on the fuel page.
            ComboParamsChanged(ComboParamsVoltage, LabelJM2, TBoxVoltageThresold);
        }

        /// <summary>
        /// Ustawia parametry dla sondy.
        /// </summary>
        private void BtnProbe_Click(object sender, EventArgs e)
        {
            // Fills the fuel page with one preset. Selecting types in the parameter combos fires
            // their change handlers, which may lock a threshold box and set it to 0 before the
            // threshold text is written.
            TextBoxInterval.Text = "30";
            ComboParamsMove.SelectedType = ParamTypes.MGC;
            TBoxMoveThresold.Text = "2";
            ComboParamsVoltage.SelectedType = ParamTypes.Voltage;
            TBoxVoltageThresold.Text = "16";
            ComboSumDistrub.SelectedType = AggAccuracy.High;
            ComboFiltr.SelectedType = AggAccuracy.High;
            ComboMatrix.SelectedType = MatrixType.MatrixStandard;
            ComboMovePr.SelectedType = MovePriorityType.Standard;

            // ID 1 is the entry put at the top of the list when the fuel page was entered. The
            // check only skips an empty list.
            if (ComboFuelAggVals.Items.Count > 0)
                ComboFuelAggVals.SelectedID = 1;
        }

        /// <summary>
        /// Ustawia parametry dla pływaka.
        /// </summary>
        private void BtnSwimmer_Click(object sender, EventArgs e)
        {
            // The second preset: parameter combos are set to ID 0 and both thresholds to 0, with a
            // different matrix and move priority than the first preset.
            TextBoxInterval.Text = "30";

            // Only set when the list has items. What ID 0 selects depends on the contents of the
            // ComboParams list.
            if (ComboParamsMove.Items.Count > 0)
                ComboParamsMove.SelectedID = 0;

            TBoxMoveThresold.Text = "0";

            if (ComboParamsVoltage.Items.Count > 0)
                ComboParamsVoltage.SelectedID = 0;

            TBoxVoltageThresold.Text = "0";
            ComboSumDistrub.SelectedType = AggAccuracy.High;
            ComboFiltr.SelectedType = AggAccuracy.High;
            ComboMatrix.SelectedType = MatrixType.MatrixNoStops;
            ComboMovePr.SelectedType = MovePriorityType.Restricted;

            if (ComboFuelAggVals.Items.Count > 0)
                ComboFuelAggVals.SelectedID = 1;
        }
        #endregion Wydarzenia kontrolek

    }
}
