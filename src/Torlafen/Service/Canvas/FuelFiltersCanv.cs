/*
 * Lets the user choose three optional filters (move, work and power) from a vehicle's parameter
 * list and writes those choices into an aggregation's main parameters. The caller assigns
 * VehicleData and CurrentAggregation before calling Init, which fills the three combo boxes and
 * preselects the entries stored in the current aggregation. Selection-change handlers enable or
 * lock the value and threshold boxes and show the parameter's unit. ReadData later parses those
 * boxes and writes the move, work and power settings in that order, stopping at the first one that
 * fails.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Torlafen.LangTools;

using Torlafen.Kernel;
using Torlafen.FuelAgregationDefs;
using Torlafen.DataTypes;


namespace Torlafen.Service.Canvas
{
    internal partial class FuelFiltersCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Supplies the parameter list that Init sorts into the combo boxes; when null, only the
        /// placeholder entries are added.
        /// </summary>
        private BaseFuelParams mVehicleData;
        /// <summary>
        /// Source of the stored filter settings used to preselect entries and prefill text boxes;
        /// when null, nothing beyond the placeholder is preselected.
        /// </summary>
        private AggregationParams mCurrentAgg;
        private bool mAddMode = true;

        public FuelFiltersCanv()
        {
            // Localize runs after InitializeComponent because it writes to labels that
            // InitializeComponent creates.
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            // With no localizer, the label texts set in InitializeComponent stay as they are; the
            // move and work unit labels are not set here because they show the selected
            // parameter's own unit.
            if (LC.Localizer == null)
                return;
            LabelMoveFilter.Text = LC.Localizer["Service.LabelMoveFilter"];
            LabelWorkFilter.Text = LC.Localizer["Service.LabelWorkFilter"];
            LabelWorkTime.Text = LC.Localizer["Service.LabelWorkTime"];
            LabelWorkTimeUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
            LabelVoltageFilter.Text = LC.Localizer["Service.LabelVoltageFilter"];
            LabelVoltageFilterUnit.Text = LC.Localizer["Service.LabelVoltageUnit"];
        }

        /// <summary>
        /// Explicit ICanvas member that forwards to the control's own Name, so the canvas interface
        /// and the WinForms control share one name.
        /// </summary>
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public void Init()
        {
            // Placeholder entry with parameter id 0, added first to every combo box; the Read and
            // On handlers treat id 0 as "no filter selected".
            MOParameter mop = new MOParameter();
            mop.IdParameter = new SqlInt32(0);
            mop.IdParamType = ParamTypes.Unknown;
            mop.JM = new SqlString("");
            mop.Name = "brak";
            // Each AddTo method selects an id 0 entry as soon as it is added, which raises
            // SelectedIndexChanged, so the matching handler locks and blanks the value boxes
            // before any real parameter is listed.
            AddToMoveFilter(mop);
            AddToWorkFilter(mop);
            AddToPowerFilter(mop);

            if (mVehicleData == null)
                return;


            // Only the types in the first case group go to the move and work lists; Voltage also
            // goes to the power list; every other type is left out of all three boxes.
            foreach (MOParameter iMop in mVehicleData.MOParameters)
            {
                switch (iMop.IdParamType)
                {
                    case ParamTypes.Acc_Pbs:
                    case ParamTypes.Acc_Ebs:
                    case ParamTypes.Acc_Axes:
                    case ParamTypes.Unknown:
                    case ParamTypes.Deccel_EngPowertrain:
                    case ParamTypes.Preheating:
                    case ParamTypes.VM:
                    case ParamTypes.AdBlue_Ic:
                    case ParamTypes.AdBlue_Ir:
                        AddToMoveFilter(iMop);
                        AddToWorkFilter(iMop);
                        break;
                    case ParamTypes.Voltage:
                        AddToMoveFilter(iMop);
                        AddToWorkFilter(iMop);
                        AddToPowerFilter(iMop);
                        break;
                }
            }
        }

        /// <summary>
        /// When silent is true, an invalid entry makes this return false without showing a message
        /// box. A false result can leave MainParameters partly updated: for example, a valid move
        /// filter with a bad work threshold has already written MoveFilter before ReadWorkFilter
        /// fails.
        /// </summary>
        internal bool ReadData(AggregationParams agg, bool silent)
        {
            MainParams mp = agg.Configuration.MainParameters;
            if (!ReadMoveFilter(mp, silent))
                return false;
            if (!ReadWorkFilter(mp, silent))
                return false;
            if (!ReadPowerFilter(mp, silent))
                return false;
            return true;
        }

        private bool ReadMoveFilter(MainParams main, bool silent)
        {
            // A null selection or the id 0 placeholder takes the else branch, which clears the
            // move filter to id 0 and ParamType.None.
            MOParameter mop = (MOParameter)CBoxMoveFilters.SelectedItem;
            if (mop != null && mop.IdParameter != 0)
            {
                // Binary parameters need no threshold, so their value is stored as 0 and the value
                // text box is not parsed.
                if (!mop.IsBinary)
                {
                    float value = 0;
                    // float.TryParse without a culture argument uses the current culture, so the
                    // decimal separator depends on the user's locale, consistent with the ToString
                    // calls that prefill these boxes.
                    if (!float.TryParse(TBoxMoveFilterValue.Text, out value))
                    {
                        if (silent)
                            return false;
                        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMoveFilterFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        return false;
                    }
                    main.MoveFilter.MoveValue = value;
                }
                else
                {
                    main.MoveFilter.MoveValue = 0;
                }
                main.MoveFilter.MoveParamId = mop.IdParameter.Value;
                main.MoveFilter.ParamType = mop.IdParamType;
            }
            else
            {
                main.MoveFilter.MoveParamId = 0;
                main.MoveFilter.MoveValue = 0;
                main.MoveFilter.ParamType = ParamTypes.None;
            }
            return true;
        }

        private bool ReadWorkFilter(MainParams main, bool silent)
        {
            MOParameter mop = (MOParameter)CBoxWorkFilters.SelectedItem;
            if (mop != null && mop.IdParameter != 0)
            {
                float value = 0;
                // value stays 0 for binary parameters, and WorkValue is set to 0 explicitly in
                // that branch.
                if (!mop.IsBinary)
                {
                    if (!float.TryParse(TBoxWorkFilterValue.Text, out value))
                    {
                        if (silent)
                            return false;
                        TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelWorkFilterFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        return false;
                    }
                    main.WorkFilter.WorkValue = value;
                }
                else
                {
                    main.WorkFilter.WorkValue = 0;
                }
                float workTime = 0;
                // The work threshold is entered as a percentage and must lie from 0 to 100
                // inclusive; text that does not parse fails with the same message.
                if (!float.TryParse(TBoxWorkTime.Text, out workTime) || workTime < 0 || workTime > 100)
                {
                    if (silent)
                        return false;
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelWorkTimeFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                main.WorkFilter.WorkParamId = mop.IdParameter.Value;
                main.WorkFilter.ParamType = mop.IdParamType;
                // Stored as a fraction: entering 25 saves 0.25, and AddToWorkFilter multiplies by
                // 100 to show 25 again.
                main.WorkFilter.WorkTime = workTime / 100;
            }
            else
            {
                main.WorkFilter.WorkValue = 0;
                main.WorkFilter.WorkParamId = 0;
                main.WorkFilter.ParamType = ParamTypes.None;
                main.WorkFilter.WorkTime = 0;
            }
            return true;
        }

        /// <summary>
        /// Unlike the move and work filters, there is no binary branch and ParamType is not
        /// written; only the voltage level and parameter id are stored.
        /// </summary>
        private bool ReadPowerFilter(MainParams main, bool silent)
        {
            MOParameter mop = (MOParameter)CBoxPowerFilters.SelectedItem;
            if (mop != null && mop.IdParameter != 0)
            {
                float value = 0;
                if (!float.TryParse(TBoxVoltageFilterValue.Text, out value))
                {
                    if (silent)
                        return false;

                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelPowerFilterFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                main.PowerFilter.VoltageLevel = value;
                main.PowerFilter.VoltageId = mop.IdParameter.Value;
            }
            else
            {
                main.PowerFilter.VoltageLevel = 0;
                main.PowerFilter.VoltageId = 0;
            }
            return true;
        }

        private void AddToPowerFilter(MOParameter mop)
        {
            // Items.Add returns the new item's position, which is used to select it when it is the
            // placeholder or matches the stored filter.
            int index = CBoxPowerFilters.Items.Add(mop);
            if (mop.IdParameter == 0)
                CBoxPowerFilters.SelectedIndex = index;
            else if (mCurrentAgg != null)
            {
                MainParams mp = mCurrentAgg.Configuration.MainParameters;
                // Only the entry whose id equals the stored VoltageId is selected and gets its
                // saved level; other entries are just appended.
                if (mp.PowerFilter.VoltageId != mop.IdParameter)
                    return;
                CBoxPowerFilters.SelectedIndex = index;
                TBoxVoltageFilterValue.Text = mp.PowerFilter.VoltageLevel.ToString();
            }
        }

        private void AddToWorkFilter(MOParameter mop)
        {
            int index = CBoxWorkFilters.Items.Add(mop);
            if (mop.IdParameter == 0)
                CBoxWorkFilters.SelectedIndex = index;
            else if (mCurrentAgg != null)
            {
                MainParams mp = mCurrentAgg.Configuration.MainParameters;
                if (mp.WorkFilter.WorkParamId != mop.IdParameter)
                    return;
                // Setting SelectedIndex first fires OnWorkFilterParamChange, which sets read-only
                // state and the unit label; the lines below then write the stored values, so this
                // order keeps them from being overwritten.
                CBoxWorkFilters.SelectedIndex = index;
                if (mop.IsBinary)
                {
                    TBoxWorkFilterValue.ReadOnly = true;
                    // The locked look relies on AGS.Const.TextBoxBgColor, the same color the
                    // change handlers use for disabled boxes.
                    TBoxWorkFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                    TBoxWorkFilterValue.Text = "";
                    LabelWorkFilterUnit.Text = "";
                }
                else
                {
                    TBoxWorkFilterValue.ReadOnly = false;
                    TBoxWorkFilterValue.BackColor = System.Drawing.SystemColors.Window;
                    TBoxWorkFilterValue.Text = mp.WorkFilter.WorkValue.ToString();
                    // A null unit leaves whatever text the label already has.
                    if (!mop.JM.IsNull)
                        LabelWorkFilterUnit.Text = string.Format("[{0}]", mop.JM);
                }
                // Converts the stored fraction back to a percentage for display, e.g. 0.4 becomes
                // 40.
                TBoxWorkTime.Text = (mp.WorkFilter.WorkTime * 100).ToString();
            }
        }

        private void AddToMoveFilter(MOParameter mop)
        {
            int index = CBoxMoveFilters.Items.Add(mop);
            if (mop.IdParameter == 0)
                CBoxMoveFilters.SelectedIndex = index;
            else if (mCurrentAgg != null)
            {
                MainParams mp = mCurrentAgg.Configuration.MainParameters;
                if (mp.MoveFilter.MoveParamId != mop.IdParameter)
                    return;
                // As in AddToWorkFilter, selection happens before the text is filled so the
                // handler's changes come first and the stored value is not lost.
                CBoxMoveFilters.SelectedIndex = index;
                if (mop.IsBinary)
                {
                    TBoxMoveFilterValue.ReadOnly = true;
                    TBoxMoveFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                    TBoxMoveFilterValue.Text = "";
                    LabelMoveFilterUnit.Text = "";
                }
                else
                {
                    TBoxMoveFilterValue.ReadOnly = false;
                    TBoxMoveFilterValue.BackColor = System.Drawing.SystemColors.Window;
                    TBoxMoveFilterValue.Text = mp.MoveFilter.MoveValue.ToString();
                    if (!mop.JM.IsNull)
                        LabelMoveFilterUnit.Text = string.Format("[{0}]", mop.JM);
                }
            }
        }
        /// <summary>
        /// Move filter: the value box is locked and emptied for no selection, the placeholder or a
        /// binary parameter, matching ReadMoveFilter, which skips parsing in those cases.
        /// </summary>
        void OnMoveFilterParamChange(object sender, EventArgs e)
        {
            MOParameter mop = (MOParameter)CBoxMoveFilters.SelectedItem;
            if (mop == null || mop.IdParameter == 0 || mop.IsBinary)
            {
                TBoxMoveFilterValue.ReadOnly = true;
                TBoxMoveFilterValue.Text = "";
                TBoxMoveFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                LabelMoveFilterUnit.Text = "";
            }
            else
            {
                TBoxMoveFilterValue.ReadOnly = false;
                TBoxMoveFilterValue.BackColor = System.Drawing.SystemColors.Window;

                if (!mop.JM.IsNull)
                    LabelMoveFilterUnit.Text = string.Format("[{0}]", mop.JM);
                else
                    LabelMoveFilterUnit.Text = "";
            }
        }

        /// <summary>
        /// Work filter: the placeholder locks both the value and the threshold boxes; a binary
        /// parameter locks only the value box, because ReadWorkFilter still requires a threshold
        /// for it.
        /// </summary>
        void OnWorkFilterParamChange(object sender, EventArgs e)
        {
            MOParameter mop = (MOParameter)CBoxWorkFilters.SelectedItem;
            if (mop == null || mop.IdParameter == 0)
            {
                TBoxWorkFilterValue.ReadOnly = true;
                TBoxWorkFilterValue.Text = "";
                TBoxWorkFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                LabelWorkFilterUnit.Text = "";
                TBoxWorkTime.ReadOnly = true;
                TBoxWorkTime.Text = "";
                TBoxWorkTime.BackColor = AGS.Const.TextBoxBgColor;
            }
            else
            {
                // Switching between real parameters does not clear the text already typed, so a
                // previous value stays visible for editing.
                if (!mop.IsBinary)
                {
                    TBoxWorkFilterValue.ReadOnly = false;
                    TBoxWorkFilterValue.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    TBoxWorkFilterValue.ReadOnly = true;
                    TBoxWorkFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                }
                TBoxWorkTime.ReadOnly = false;
                TBoxWorkTime.BackColor = System.Drawing.SystemColors.Window;


                if (!mop.JM.IsNull)
                    LabelWorkFilterUnit.Text = string.Format("[{0}]", mop.JM);
                else
                    LabelWorkFilterUnit.Text = "";
            }
        }

        /// <summary>
        /// Power filter: any real selection unlocks the voltage box, since every parameter listed
        /// here is of type Voltage and is read as a number.
        /// </summary>
        void OnPowerFilterParamChange(object sender, EventArgs e)
        {
            MOParameter mop = (MOParameter)CBoxPowerFilters.SelectedItem;
            if (mop == null || mop.IdParameter == 0)
            {
                TBoxVoltageFilterValue.ReadOnly = true;
                TBoxVoltageFilterValue.Text = "";
                TBoxVoltageFilterValue.BackColor = AGS.Const.TextBoxBgColor;
                LabelVoltageFilterUnit.Text = "";
            }
            else
            {
                TBoxVoltageFilterValue.ReadOnly = false;
                TBoxVoltageFilterValue.BackColor = System.Drawing.SystemColors.Window;

                if (!mop.JM.IsNull)
                    LabelVoltageFilterUnit.Text = string.Format("[{0}]", mop.JM);
                else
                    LabelVoltageFilterUnit.Text = "";
            }
        }

        /// <summary>
        /// Must be set before Init to list any parameters beyond the placeholder.
        /// </summary>
        public BaseFuelParams VehicleData
        {
            set { mVehicleData = value; }
            get { return mVehicleData; }
        }

        /// <summary>
        /// Must be set before Init for stored selections to be restored; ReadData writes to the
        /// aggregation passed to it, not to this one.
        /// </summary>
        public AggregationParams CurrentAggregation
        {
            set { mCurrentAgg = value; }
            get { return mCurrentAgg; }
        }

        public bool AddMode
        {
            set { mAddMode = value; }
            get { return mAddMode; }
        }
    }
}
