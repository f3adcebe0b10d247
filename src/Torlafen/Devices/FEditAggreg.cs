/*
 * Edits one aggregation rule of a device parameter in a dialog with four tab pages: analog,
 * binary, fuel and position. Only the page chosen by the constructor's AggregType is used.
 * InitContent must run after construction and before Load, because Load selects combo items by ID
 * and InitContent is what fills those combos. Load shows the page, tries to read an existing rule,
 * fills the controls from it and sets add or edit mode. Save checks the fields, writes the rule
 * through the matching Aggregation object and closes with DialogResult.OK. The fuel page also
 * builds an XML configuration and posts a card-file change message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using System.Data.SqlTypes;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.FuelAgregationDefs;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FEditAggreg : Form, ILocalizable
    {
        // zmienne globalne
        private AggregType mTabNr;
        /// <summary>
        /// Parameter whose rule is edited. Its IdParameter keys the analog, binary and position
        /// reads and every save. Its IdEventCondition keys the fuel read. Its IdSensorType feeds
        /// GetSensorType.
        /// </summary>
        private BaseParameter mParam;
        /// <summary>
        /// Set by the Load* method of the active page. It is true when no existing rule could be
        /// read, so the save calls AddAggreg instead of ModAggreg.
        /// </summary>
        private bool mAddMode;
        /// <summary>
        /// Identifier of the rule read in edit mode. In add mode it stays null, and the save paths
        /// that use it run only in edit mode.
        /// </summary>
        private SqlInt32 mIdAggreg = new SqlInt32();
        /// <summary>
        /// Set only by LoadAggregF. It is true when the stored fuel configuration uses any of the
        /// settings tested there, and it makes Save ask for confirmation first. Since it starts
        /// false, the other pages never ask.
        /// </summary>
        private bool mUserDef = false;
        /// <summary>
        /// Passed to ComboParamsVoltage and ComboParamsMove in InitContent to restrict which
        /// parameters they list. It defaults to -1 until the constructor sets it.
        /// </summary>
        private int mMOID = -1;

        #region Init

        /// <summary>
        /// Constructor
        /// </summary>
        public FEditAggreg(BaseParameter p, AggregType at, int moID)
        {
            // Localize needs the controls that InitializeComponent creates, and it replaces the
            // designer's placeholder texts.
            InitializeComponent();
            Localize();

            // Each menu button's Tag holds the index of its tab page. The tabs were added in the
            // order Analog, Binary, Fuel, Position, so these values match tabControl1's indices
            // and BItem_Click can select a page straight from the Tag.
            BItemFuel.Tag = 2;
            BItemAnalog.Tag = 0;
            BItemBinary.Tag = 1;
            BItemPosition.Tag = 3;

            mParam = p;
            // The AggregType value is later cast to int and used both as the tab index and to
            // compare with these Tags. Its numeric values must therefore follow the same 0 to 3
            // order.
            mTabNr = at;
            mMOID = moID;
        }

        /// <summary>
        /// Fills only the combos of the page the form was opened for. Calling it more than once
        /// would append duplicate items wherever Items.Add or Insert is used.
        /// </summary>
        public void InitContent()
        {
            switch (mTabNr)
            {
                case AggregType.Analog:
                    ComboAggregVal1.RefreshCombo();
                    ComboBoxSign.RefreshCombo();
                    break;
                case AggregType.Binary:
                    ComboAggregVal2.RefreshCombo();
                    FillComboBox01();
                    break;
                case AggregType.Fuel:
                    // The voltage and move parameter lists depend on mMOID. The other four fuel
                    // combos are filled with fixed option lists.
                    ComboParamsVoltage.RefreshComboVoltage(mMOID);
                    ComboParamsMove.RefreshComboMove(mMOID);
                    ComboSumDistrub.RefreshCombo();
                    ComboFiltr.RefreshCombo();
                    ComboMovePr.RefreshCombo();
                    ComboMatrix.RefreshCombo();
                    // RefreshUserDef fills the fuel aggregation value list. The value with ID 1 is
                    // then fetched from the cache and inserted at the top, so that LoadAggregF can
                    // preselect ID 1 for a new rule.
                    this.ComboFuelAggVals.RefreshUserDef();
                    AggregationValuesCache aggVals = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AggregationValues,
                                CacheRefreshType.Still) as AggregationValuesCache;
                    // If the cache is not an AggregationValuesCache, the method returns before
                    // inserting the ID 1 entry. The combos filled above keep their items.
                    if (aggVals == null)
                        return;
                    AggregateValueObj userDef;
                    userDef = aggVals.TryGetItem(1);
                    ComboFuelAggVals.Items.Insert(0, userDef);
                    break;
                case AggregType.Position:
                    ComboAggregVal3.RefreshCombo();
                    FillComboMonitPoz();
                    // This is the only area item. SaveAggregP requires some item to be selected
                    // but always stores area 0.
                    ComboArea.Items.Add("wszystkie");
                    break;
            }
        }

        #region ILocalizable Members
        /// <summary>
        /// Several labels share a key: the three aggregated-value labels share one, and the three
        /// threshold labels share Devices.LabelThreshold2. Changing one resource text therefore
        /// changes all of them.
        /// </summary>
        public void Localize()
        {
       	    Text = LC.Localizer["Devices.EditAggreg"];
            this.BLineAggA.Text = LC.Localizer["Devices.WizPageTitleAgrA"];
            this.BLineAggB.Text = LC.Localizer["Devices.WizPageTitleAgrB"];
            this.BLineAggF.Text = LC.Localizer["Devices.WizPageTitleAgrF"];
            this.BLineAggP.Text = LC.Localizer["Devices.WizPageTitleAgrP"];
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

            // Replaces the designer's empty system-colour tooltips on the two sensor-type buttons
            // with localized yellow ones.
            SuperTooltip1.SetSuperTooltip(this.BtnProbe,
               new SuperTooltipInfo(LC.Localizer["Devices.BtnProbeTitle"],
               "", LC.Localizer["Devices.BtnProbeHint"], null, null, eTooltipColor.Yellow));

            SuperTooltip1.SetSuperTooltip(this.BtnSwimmer,
               new SuperTooltipInfo(LC.Localizer["Devices.BtnSwimmerTitle"],
               "", LC.Localizer["Devices.BtnSwimmerHint"], null, null, eTooltipColor.Yellow));
        }

        private void FEditAggreg_Load(object sender, EventArgs e)
        {
            // The unit labels and both fuel threshold boxes start blank and disabled.
            // ComboParamsChanged enables a box and sets its unit once a parameter with a
            // thresholded type is selected.
            LabelJM1.Text = "";
            LabelJM2.Text = "";
            this.TBoxVoltageThresold.Enabled = false;
            this.TBoxMoveThresold.Enabled = false;

            // Shows the page for mTabNr. It also checks the menu button whose Tag equals the same
            // index, and only that button.
            tabControl1.SelectedTabIndex = (int)mTabNr;
            BItemAnalog.Checked = ((int)this.BItemAnalog.Tag == (int)mTabNr);
            BItemBinary.Checked = ((int)this.BItemBinary.Tag == (int)mTabNr);
            BItemFuel.Checked = ((int)this.BItemFuel.Tag == (int)mTabNr);
            BItemPosition.Checked = ((int)this.BItemPosition.Tag == (int)mTabNr);


            switch (mTabNr)
            {
                case AggregType.Analog:
                    LoadAggregA();
                    break;
                case AggregType.Binary:
                    LoadAggregB();
                    break;
                case AggregType.Fuel:
                    LoadAggregF();
                    break;
                case AggregType.Position:
                    LoadAggregP();
                    break;
            }

        }

        /// <summary>
        /// Reads the analog rule for the parameter. On success it selects the stored aggregated
        /// value and sign and shows the threshold using the current culture's number format. On
        /// failure it leaves the controls empty and switches to add mode.
        /// </summary>
        private void LoadAggregA()
        {
            AggregationAnalog aggreg = new AggregationAnalog();
            if (aggreg.Read(mParam.IdParameter))
            {
                mAddMode = false;
                mIdAggreg = aggreg.IdEventCondition;

                ComboAggregVal1.SelectedID = aggreg.IdAggregateValue.Value;
                ComboBoxSign.SelectedSign = (int)aggreg.IdSign;
                TextBoxThresold.Text = aggreg.Value.ToString();
            }
            else
            {
                mAddMode = true;
            }
        }

        private void LoadAggregB()
        {
            AggregationBinary aggreg = new AggregationBinary();
            if (aggreg.Read(mParam.IdParameter))
            {
                mAddMode = false;
                mIdAggreg = aggreg.IdEventCondition;

                ComboAggregVal2.SelectedID = aggreg.IdAggregateValue.Value;
                // ComboBox01 is sorted, so the "0 - " item comes before the "1 - " item whatever
                // order FillComboBox01 adds them in. Index 1 therefore means true, and SaveAggregB
                // uses the same mapping.
                ComboBox01.SelectedIndex = (aggreg.Value == true) ? 1 : 0;
            }
            else
            {
                mAddMode = true;
            }
        }

        private void LoadAggregP()
        {
            AggregationPosition agPoz = new AggregationPosition();
            if (agPoz.Read(mParam.IdParameter))
            {
                mAddMode = false;
                mIdAggreg = agPoz.IdEventCondition;

                ComboAggregVal3.SelectedID = agPoz.IdAggregateValue.Value;
                ComboMonitPoz.SelectedSign = (int)agPoz.IdSign;
                // In edit mode the single area item is selected automatically. In add mode the
                // user must pick it before SaveAggregP accepts the form.
                ComboArea.SelectedIndex = 0;
            }
            else
            {
                mAddMode = true;
            }
        }

        /// <summary>
        /// Fuel rules are read by the parameter's IdEventCondition, not by IdParameter. The stored
        /// XML is parsed with FuelAlgXMLConfig and spread over the fuel page's text boxes and
        /// combos.
        /// </summary>
        private void LoadAggregF()
        {
            AggregationFuel agFuel = new AggregationFuel();
            if (agFuel.Read(mParam.IdEventCondition))
            {
                mAddMode = false;
                mIdAggreg = agFuel.IdFuelAgregation;

                FuelAlgXMLConfig cfg = new FuelAlgXMLConfig("FuelTorlafen");
                cfg.LoadXML(agFuel.ParamsXml);
                TextBoxFuelCap.Text = cfg.MainParameters.Capacity.ToString();
                TextBoxInterval.Text = cfg.MainParameters.MeasureInterval.ToString();
                // Setting SelectedID on the two parameter combos raises their SelectedIndexChanged
                // handlers when the selection changes. Those handlers enable or disable the
                // threshold boxes and fill the unit labels, and the threshold texts are assigned
                // afterwards.
                ComboParamsMove.SelectedID = cfg.MainParameters.MoveFilter.MoveParamId;
                TBoxMoveThresold.Text = cfg.MainParameters.MoveFilter.MoveValue.ToString();
                ComboParamsVoltage.SelectedID = cfg.MainParameters.PowerFilter.VoltageId;
                TBoxVoltageThresold.Text = cfg.MainParameters.PowerFilter.VoltageLevel.ToString();
                ComboSumDistrub.SelectedType = cfg.AdvancedParameters.SummaryAccuracy;
                ComboFiltr.SelectedType = cfg.GreadeParameters.GradeAccuracy;
                ComboMatrix.SelectedType = cfg.GradeSummary.Type;
                ComboMovePr.SelectedType = cfg.GradeSummary.MovePriority;

                // Any one of these four conditions marks the configuration as user-defined:
                // decision matrix 0, normal accuracy for either filter, or automatic parameters
                // turned off. Save then asks the user to confirm before writing.
                if (cfg.GradeSummary.Type == FuelAgregationDefs.MatrixType.DecisionMatrix0 ||
                    cfg.GreadeParameters.GradeAccuracy == FuelAgregationDefs.AggAccuracy.NormalAccuracy ||
                    cfg.AdvancedParameters.SummaryAccuracy == FuelAgregationDefs.AggAccuracy.NormalAccuracy ||
                    cfg.MainParameters.AutoParams == false)
                {
                    this.mUserDef = true;
                }
                else
                {
                    this.mUserDef = false;
                }

                // An edit-mode rule with no stored aggregation value leaves the combo unselected,
                // so SaveAggregF refuses to save until one is chosen.
                if (!agFuel.IdAggValue.IsNull)
                    ComboFuelAggVals.SelectedID = agFuel.IdAggValue.Value;
            }
            else
            {
                // For a new fuel rule, the parameter's sensor type picks a preset. Checking a
                // button raises its CheckedChanged handler, which fills the combos with that
                // sensor's defaults. Any other sensor type leaves both buttons unchecked and the
                // combos empty.
                Torlafen.DataTypes.SensorTypes sensorType = this.GetSensorType();

                if (sensorType == SensorTypes.Probe)
                {
                    BtnProbe.Checked = true;
                }
                else if ((int)sensorType == 1000 || (int)sensorType == 1003)
                {
                    BtnSwimmer.Checked = true;
                }

                // ID 1 is the entry that InitContent inserted at the top of the list.
                if (ComboFuelAggVals.Items.Count > 0)
                    ComboFuelAggVals.SelectedID = 1;

                // A new rule starts with an interval of 20 and the focus in the capacity box.
                TextBoxInterval.Text = "20";
                this.ActiveControl = this.TextBoxFuelCap;

                mAddMode = true;
            }
        }

        /// <summary>
        /// A parameter with no sensor type gives Unknown. Otherwise the sensor-type cache entry's
        /// GlobalID is cast to SensorTypes, so callers can also compare it with raw numbers not
        /// named in the enum.
        /// </summary>
        private Torlafen.DataTypes.SensorTypes GetSensorType()
        {
            if (mParam.IdSensorType.IsNull)
                return Torlafen.DataTypes.SensorTypes.Unknown;

            return (SensorTypes)((SensorTypeCache)AGS.CacheMgr.GetCache(CardFiles.SensorTypes))
                .GetItem(mParam.IdSensorType.Value).GlobalID;
        }

        #endregion

        /// <summary>
        /// Only a Yes answer to the warning lets a user-defined fuel configuration continue. After
        /// a failed save the form stays open, because each Save* method has already shown its own
        /// error.
        /// </summary>
        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            if (mUserDef == true)
            {
                if (TorlafenMessageBox.Show(LC.Localizer["Messages.WarningAggIsOk"],
                                                LC.Localizer["Messages.Info"],
                                                MessageBoxButtons.YesNo, MessageBoxIconA.Error) != DialogResult.Yes)
                {
                    return;
                }
            }
            bool ret = false;
            switch (mTabNr)
            {
                case AggregType.Analog:
                    ret = SaveAggregA();
                    break;
                case AggregType.Binary:
                    ret = SaveAggregB();
                    break;
                case AggregType.Fuel:
                    ret = SaveAggregF();
                    break;
                case AggregType.Position:
                    ret = SaveAggregP();
                    break;
            }
            if (ret == true)
            {
                // Only a successful save sets OK. A dialog closed any other way keeps its default
                // result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Zapisuje do bazy danych dane konfiguracyjne agregacji danych analogowych.
        /// </summary>
        /// <returns>
        /// true - zapis do bazy danych przebiega³ pomyœlnie,
        /// false - w przeciwnym przypadku.
        /// </returns>
        private bool SaveAggregA()
        {
            AggregationAnalog aggreg = new AggregationAnalog();
            // Each check returns false at the first invalid field, after showing the matching
            // message. Nothing is written until all checks pass.
            if (ComboAggregVal1.SelectedID != null)
            {
                aggreg.IdAggregateValue = (int)ComboAggregVal1.SelectedID;
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            if (ComboBoxSign.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullSignState"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            aggreg.IdSign = (BoolSign)(int)ComboBoxSign.SelectedSign;

            try
            {
                aggreg.Value = Convert.ToDouble(TextBoxThresold.Text.Trim());
            }
            catch (Exception)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.ThresholdError"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Add mode inserts a new rule for the parameter. Edit mode rewrites the rule read in
            // LoadAggregA, identified by mIdAggreg.
            if (mAddMode == true)
            {
                aggreg.AddAggreg(mParam.IdParameter);
            }
            else
            {
                aggreg.ModAggreg(mIdAggreg, mParam.IdParameter);
            }

            return true;
        }

        /// <summary>
        /// Zapisuje do bazy danych dane konfiguracyjne agregacji danych binarnych.
        /// </summary>
        /// <returns>
        /// true - zapis do bazy danych przebiega³ pomyœlnie,
        /// false - w przeciwnym przypadku.
        /// </returns>
        private bool SaveAggregB()
        {
            AggregationBinary aggreg = new AggregationBinary();
            if (ComboAggregVal2.SelectedID != null)
            {
                aggreg.IdAggregateValue = (int)ComboAggregVal2.SelectedID;
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            if (ComboBox01.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullMonitState"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Follows the sorted order of ComboBox01: index 0 is the "0 - " item, so false, and
            // index 1 is true.
            aggreg.Value = (ComboBox01.SelectedIndex == 0) ? false : true;

            if (mAddMode == true)
            {
                aggreg.AddAggreg(mParam.IdParameter);
            }
            else
            {
                aggreg.ModAggreg(mIdAggreg, mParam.IdParameter);
            }

            return true;
        }

        /// <summary>
        /// Zapisuje do bazy danych dane konfiguracyjne agregacji pozycyjnej.
        /// </summary>
        /// <returns>
        /// true - zapis do bazy danych przebiega³ pomyœlnie,
        /// false - w przeciwnym przypadku.
        /// </returns>
        private bool SaveAggregP()
        {
            AggregationPosition agPosition = new AggregationPosition();
            if (ComboAggregVal3.SelectedID != null)
            {
                agPosition.IdAggregateValue = (int)ComboAggregVal3.SelectedID;
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAggregValue"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            if (ComboMonitPoz.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullMonitState"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            agPosition.IdSign = (BoolSign)(int)ComboMonitPoz.SelectedSign;

            if (ComboArea.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAgregArea"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // The selected area index is only checked for being set. The stored area is always 0,
            // whichever item is chosen.
            agPosition.IdArea = 0;

            if (mAddMode == true)
            {
                agPosition.AddAggreg(mParam.IdParameter);
            }
            else
            {
                agPosition.ModAggreg(mIdAggreg, mParam.IdParameter);
            }

            return true;
        }

        /// <summary>
        /// Zapisuje do bazy danych dane konfiguracyjne agregacji paliwowej.
        /// </summary>
        /// <returns>
        /// true - zapis do bazy danych przebiega³ pomyœlnie,
        /// false - w przeciwnym przypadku.
        /// </returns>
        private bool SaveAggregF()
        {
            #region Actual save
            AggregationFuel agFuel = new AggregationFuel();

            // All seven selections are required. A missing one gives the general "null fields"
            // message rather than naming the field.
            if (ComboParamsMove.SelectedID == null ||
                ComboParamsVoltage.SelectedID == null ||
                ComboSumDistrub.SelectedType == null ||
                ComboFiltr.SelectedType == null ||
                ComboMovePr.SelectedType == null ||
                ComboMatrix.SelectedType == null ||
                ComboFuelAggVals.SelectedID == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullFields"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            double fCap, mThreshold, vThreshold;
            int mInterval;
            // All four numbers are parsed before any range check. Empty text, such as a threshold
            // box that was never filled, throws, and the catch reports it with the same "null
            // fields" message.
            try
            {
                mThreshold = Convert.ToDouble(TBoxMoveThresold.Text.Trim());
                vThreshold = Convert.ToDouble(TBoxVoltageThresold.Text.Trim());
                fCap = Convert.ToDouble(TextBoxFuelCap.Text.Trim());
                mInterval = Convert.ToInt32(TextBoxInterval.Text.Trim());
            }
            catch (Exception)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullFields"],
                                                LC.Localizer["Messages.Error"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            if (fCap <= 0)
            {
                TorlafenMessageBox.Show(String.Format(LC.Localizer["Messages.FiledMustBeGreaterThanZero"],
                                  LC.Localizer["Devices.LabelFuelCapacity"]),
                                  LC.Localizer["Messages.Error"],
                                  MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            if (mInterval <= 0)
            {
                TorlafenMessageBox.Show(String.Format(LC.Localizer["Messages.FiledMustBeGreaterThanZero"],
                                  LC.Localizer["Devices.LabelInterval"]),
                                  LC.Localizer["Messages.Error"],
                                  MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // The two thresholds must be positive only while their boxes are enabled. A disabled
            // box holds "0" for parameter types that take no threshold, and that passes this
            // check.
            if (mThreshold <= 0 && TBoxMoveThresold.Enabled == true)
            {
                TorlafenMessageBox.Show(String.Format(LC.Localizer["Messages.FiledMustBeGreaterThanZero"],
                                  LC.Localizer["Devices.LabelMoveFor"]),
                                  LC.Localizer["Messages.Error"],
                                  MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            if (vThreshold <= 0 && TBoxVoltageThresold.Enabled == true)
            {
                TorlafenMessageBox.Show(String.Format(LC.Localizer["Messages.FiledMustBeGreaterThanZero"],
                                  LC.Localizer["Devices.LabelVoltageFor"]),
                                  LC.Localizer["Messages.Error"],
                                  MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            Torlafen.DataTypes.SensorTypes sensorType = this.GetSensorType();

            FuelAlgXMLConfig cfgFuel = new FuelAlgXMLConfig("FuelTorlafen");
            cfgFuel.InitDocument();
            // Builds a fresh configuration instead of editing the loaded one. The constructor's
            // third argument is true, so a rule saved here carries the automatic-parameters flag
            // that LoadAggregF tests.
            MainParams main = new MainParams((float)fCap, mInterval, true);

            // Sensor types with global IDs 1003 and 1000 get extra tuning. For 1003 the maximum
            // change speed scales with capacity, for example a capacity of 80 gives (int)(80 * 60)
            // = 4800. For 1000 the values are fixed. Other types keep MainParams' defaults.
            if ((int)sensorType == 1003)
            {
                main.ChangePoints = 2;
                main.MaxChangeSpeed = (int)(fCap * 60);
                main.AveragingData = true;
            }
            else if ((int)sensorType == 1000)
            {
                main.ChangePoints = 5;
                main.MinChangeSpeed = 5;
                main.MaxChangeSpeed = 60;
            }

            // The move filter keeps the chosen parameter's ID and type together with the
            // threshold. The power filter keeps only the ID and the threshold.
            main.MoveFilter = new FuelAgregationDefs.MoveFilter((int)ComboParamsMove.SelectedID,
                    ComboParamsMove.SelectedType, (float)mThreshold);
            main.PowerFilter = new FuelAgregationDefs.PowerFilter((int)ComboParamsVoltage.SelectedID, (float)vThreshold);
            cfgFuel.PutMainParams(main);
            cfgFuel.PutAdvacedParams(new FuelAgregationDefs.AdvancedParams((FuelAgregationDefs.AggAccuracy)ComboSumDistrub.SelectedType));
            cfgFuel.PutGradeParams(new FuelAgregationDefs.GradeParams((FuelAgregationDefs.AggAccuracy)ComboFiltr.SelectedType));
            cfgFuel.PutGradeSummary(new FuelAgregationDefs.GradeSummaryParams((FuelAgregationDefs.MatrixType)ComboMatrix.SelectedType,
                                                       (FuelAgregationDefs.MovePriorityType)ComboMovePr.SelectedType));
            // Only the serialized XML and the aggregation value ID are stored. The individual
            // settings live inside the XML that LoadAggregF parses back.
            agFuel.ParamsXml = cfgFuel.XmlConfguration;

            agFuel.IdAggValue = (int)ComboFuelAggVals.SelectedID;

            if (mAddMode == true)
            {
                agFuel.AddAggreg(mParam.IdParameter);
                // The add message carries IdFuelAgregation, which AddAggreg is expected to have
                // filled with the new record's ID before .Value is read here. Only fuel rules post
                // such a message; the other pages just write to the database.
                Shared.Communication3.MSG_CardFileMsgPacket msg = new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Agregation,
                                                                     ModTypes.Add, agFuel.IdFuelAgregation.Value, AGS.ApplicationToken);
                AGS.CliConn.PostMsg(msg, typeof(Shared.Communication3.MSG_CardFileMsgReply));
            }
            else
            {
                agFuel.ModAggreg(mIdAggreg, mParam.IdParameter);
                // The modify message uses the ID read in LoadAggregF, the same one passed to
                // ModAggreg.
                Shared.Communication3.MSG_CardFileMsgPacket msg = new Shared.Communication3.MSG_CardFileMsgPacket(CardFiles.Agregation,
                                                                     ModTypes.Modify, mIdAggreg.Value, AGS.ApplicationToken);
                AGS.CliConn.PostMsg(msg, typeof(Shared.Communication3.MSG_CardFileMsgReply));
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Metoda s³u¿¹ca do prze³¹czania siê miêdzy zak³adkami wyboru typu danych do agregacji
        /// </summary>
        /// <param name="sender">Obiekt wywo³uj¹cy zdarzenie</param>
        /// <param name="e">Argument danego zdarzenia</param>
        private void BItem_Click(object sender, EventArgs e)
        {
            ButtonItem buttonItem = (ButtonItem)sender;
            // The Tag values set in the constructor are tab indices, so this selects the matching
            // page directly.
            tabControl1.SelectedTabIndex = (int)buttonItem.Tag;
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FEditAggreg");
        }

        private void FillComboBox01()
        {
            // The list is sorted, so the "0 - " item ends up at index 0 and the "1 - " item at
            // index 1, which the load and save of binary rules rely on.
            ComboBox01.Items.Add("1 - " + LC.Localizer["Devices.Signal"]);
            ComboBox01.Items.Add("0 - " + LC.Localizer["Devices.NoSignal"]);
        }

        /// <summary>
        /// Offers the two position signs, inside and not inside, for ComboMonitPoz. SaveAggregP
        /// stores the chosen sign as a BoolSign.
        /// </summary>
        private void FillComboMonitPoz()
        {
            List<Signs> comboObj = new List<Signs>();

            Signs sign1 = new Signs(LC.Localizer["Devices.In"], BoolSign.In);
            Signs sign2 = new Signs(LC.Localizer["Devices.NotIn"], BoolSign.NotIn);

            comboObj.Add(sign1);
            comboObj.Add(sign2);

            ComboMonitPoz.FillCombo(comboObj);
        }

        private void ComboParamsMove_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ComboParamsChanged(this.ComboParamsMove, this.LabelJM1, this.TBoxMoveThresold);
        }

        private void ComboParamsVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ComboParamsChanged(this.ComboParamsVoltage, this.LabelJM2, this.TBoxVoltageThresold);
        }

        /// <summary>
        /// Shared by both fuel parameter combos. It decides from the selected parameter's type
        /// whether its threshold box is usable, and shows that parameter's unit. If nothing is
        /// selected, the box and the label keep their current state.
        /// </summary>
        private void ComboParamsChanged(ComboParams combo, Label labelJm, TextBox textBoxTh)
        {
            BaseParameter par = combo.SelectedParam;
            if (par != null)
            {
                if (!par.IdParamType.IsNull)
                {
                    //parametry bezprogowe lub dwustanowe
                    if (((int)ParamTypes.Count == par.IdParamType.Value) ||
                               ((int)ParamTypes.Binary == par.IdParamType.Value) ||
                               ((int)ParamTypes.Alarm == par.IdParamType.Value) ||
                               (par.IdParamType.Value == 0))
                    {
                        textBoxTh.Text = "0";
                        textBoxTh.Enabled = false;
                    }
                    else
                    {
                        textBoxTh.Enabled = true;
                    }
                }
                else
                {
                    // A parameter without a type is handled like the no-threshold types.
                    textBoxTh.Text = "0";
                    textBoxTh.Enabled = false;
                }

                labelJm.Text = par.JMSymbol;
            }
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked when the other one is chosen,
        /// because both sit in the same panel. The early return lets only the newly checked button
        /// apply its preset.
        /// </summary>
        private void BtnSwimmerCheckChanged(object sender, EventArgs e)
        {
            if (!BtnSwimmer.Checked)
                return;
            // Selects ID 0 in both parameter combos, along with low accuracy for both filters,
            // decision matrix 1 and liquid move priority. The user can still change any of them
            // before saving.
            this.ComboParamsMove.SelectedID = 0;
            this.ComboParamsVoltage.SelectedID = 0;
            this.ComboSumDistrub.SelectedType = Torlafen.FuelAgregationDefs.AggAccuracy.LowAccuracy;
            this.ComboFiltr.SelectedType = Torlafen.FuelAgregationDefs.AggAccuracy.LowAccuracy;
            this.ComboMatrix.SelectedType = Torlafen.FuelAgregationDefs.MatrixType.DecisionMatrix1;
            this.ComboMovePr.SelectedType = Torlafen.FuelAgregationDefs.MovePriorityType.Liquid;
        }

        private void BtnProbeCheckChanged(object sender, EventArgs e)
        {
            if (!BtnProbe.Checked)
                return;

            // Asks each parameter combo to select a parameter of the given type. The follow-up
            // test reads the type back and presets a threshold only when it now equals the one
            // requested.
            this.ComboParamsVoltage.SelectedType = ParamTypes.Probe;
            if (this.ComboParamsVoltage.SelectedType == ParamTypes.Probe)
            {
                // Runs only when the voltage combo reads back Probe, giving a voltage threshold of
                // 16.
                this.TBoxVoltageThresold.Text = "16";
            }
            this.ComboParamsMove.SelectedType = ParamTypes.Tacho;
            if (this.ComboParamsMove.SelectedType == ParamTypes.Tacho)
            {
                // When a Tacho move parameter is selected, the preset uses a move threshold of 2,
                // decision matrix 2 and solid move priority. Otherwise it falls back to the same
                // matrix and priority as the swimmer preset.
                this.TBoxMoveThresold.Text = "2";
                this.ComboMatrix.SelectedType = Torlafen.FuelAgregationDefs.MatrixType.DecisionMatrix2;
                this.ComboMovePr.SelectedType = Torlafen.FuelAgregationDefs.MovePriorityType.Solid;
            }
            else
            {
                this.ComboMatrix.SelectedType = Torlafen.FuelAgregationDefs.MatrixType.DecisionMatrix1;
                this.ComboMovePr.SelectedType = Torlafen.FuelAgregationDefs.MovePriorityType.Liquid;
            }
            // Both accuracy combos get low accuracy whether or not the Tacho selection succeeded.
            this.ComboSumDistrub.SelectedType = Torlafen.FuelAgregationDefs.AggAccuracy.LowAccuracy;
            this.ComboFiltr.SelectedType = Torlafen.FuelAgregationDefs.AggAccuracy.LowAccuracy;
        }
        #endregion
    }
}
