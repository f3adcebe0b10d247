/*
 * Lets the user set up an alarm on an analog value: a parameter of one vehicle, or a parameter
 * type (with an optional subtype) shared by several objects, plus minimum/maximum thresholds and a
 * measurement count. The constructor copies the alarm objects, builds the controls, then runs
 * InitContent, which decides the mode, collects the matching vehicle ids from the measure-object
 * cache, fills the subtype list and fills the parameter list for that mode. ForManyObjects,
 * VehiclesIds and AlarmObjects are shared state: the list builders, event handlers and validation
 * all branch on ForManyObjects. SetAlarmOptions pushes an AnalogAlarm into the controls, and
 * ReadAlarmOptions validates them and writes them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Контрол для настройки тревоги для аналогового параметра
    /// </summary>
    internal partial class AnalogCanv : UserControl, ILocalizable, IAlarmOptions
    {

        /// <summary>
        /// True when the alarm covers several objects or an organisational unit; CBoxParams then
        /// holds ParamTypItem entries, otherwise ParameterObj entries of a single vehicle.
        /// </summary>
        private bool ForManyObjects;

        // Блок с выбранными ТЕ из этого канвы
        private readonly List<AlarmObject> AlarmObjects = new List<AlarmObject>();
        // - Список ТС
        private readonly List<int> VehiclesIds = new List<int>();
        // - Список аналоговых параметров
        private readonly ParamTypes[] AnalogParams = new ParamTypes[] {
            ParamTypes.FUEL_TPLL, ParamTypes.FUEL_LEVEL, ParamTypes.FUEL_TEMP, ParamTypes.SPEED, ParamTypes.ENGINE_RPM, ParamTypes.ENGINE_WORK_TIMECOUNT, ParamTypes.ENGINE_LOAD_PERCENT, ParamTypes.ENGINE_W1,
            ParamTypes.ENGINE_TORQUE_PRCT, ParamTypes.LIQUID_Level, ParamTypes.LIQUID_Level, ParamTypes.ENGINE_GOVPOS, ParamTypes.ENGINE_COOLANTTMP,
            ParamTypes.ENGINE_TORQUE_PRCT2, ParamTypes.ENGINE_CURR, ParamTypes.ENGINE_VOLTAGE
        };

        public AnalogCanv(List<AlarmObject> objs)
        {
            AlarmObjects.AddRange(objs);

            // InitContent must run after InitializeComponent because it fills and toggles
            // designer-created controls; Localize comes last because the label text depends on how
            // many vehicle ids were loaded.
            InitializeComponent();
            InitContent();
            Localize();
        }

        /// <summary>
        /// Запонение списков параметров и типов параметров
        /// </summary>
        public void InitContent()
        {

            // The mode is decided first because SwitchOptionsForManyObjects picks the list builder
            // from it.
            ForManyObjects = IsForManyObjects();

            LoadObjects();

            FillParamSubtypes();

            SwitchOptionsForManyObjects();
        }

        private void SwitchOptionsForManyObjects()
        {
            ChBoxAllParamTypes.Visible = ForManyObjects;
            // In single-object mode the subtype stays disabled at its empty first entry, so
            // ReadAlarmOptions stores the empty subtype.
            CBoxParamSubtype.Enabled = ForManyObjects;

            if (ForManyObjects)
            {
                SetupAnalogParams();
            }
            else
            {
                SetupObjectParams();
            }
        }

        /// <summary>
        /// Any unit entry with a relation means many objects; otherwise two or more entries with a
        /// positive IdMeasureObject do. Example: entries {IdMeasureObject 4} and {IdMeasureObject
        /// 8} give counter 2, so true; a single vehicle entry gives false.
        /// </summary>
        private bool IsForManyObjects()
        {
            var counter = 0;

            foreach (var alarmObject in AlarmObjects)
            {
                if (alarmObject.IdOwner != -1 && alarmObject.Relation != EAlarmRelation.NoRelation)
                {
                    return true;
                }

                if (alarmObject.IdMeasureObject > 0)
                {
                    counter++;
                }
            }

            if (counter > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds VehiclesIds from every non-archived measure object the current alarm objects
        /// cover; if the cache is not a MeasureObjectsCache the list stays empty.
        /// </summary>
        private void LoadObjects()
        {
            VehiclesIds.Clear();
            // The organisation-unit cache is refreshed first because AlertOn walks unit parents
            // through it.
            AGS.CacheMgr.RefreshCache(CardFiles.OrganizationUnits);
            if (!(AGS.CacheMgr.GetCache(CardFiles.MeasureInstruments, CacheRefreshType.Background) is MeasureObjectsCache moCache))
                return;
            foreach (var item in moCache.Items)
            {
                if (item.IsArchived)
                    continue;
                if (AlertOn(item.Index, item.IdOwner))
                    VehiclesIds.Add(item.Index);
            }
        }

        /// <summary>
        /// Decides whether a measure object falls under the alarm. A direct entry for the object
        /// wins and counts only with OnlyThis; an entry for its own unit counts when it has any
        /// relation; otherwise the unit's ancestors are searched. Example: a vehicle in unit 5
        /// whose parent is unit 2, with the only entry {IdOwner 2, OnlyThisWithChildren}: no direct
        /// or owner match, containsChildren is true, the walk reaches unit 2 and returns true.
        /// </summary>
        private bool AlertOn(int idMo, int idOwner)
        {
            // Stays null while no entry for the object's own unit has been seen; null means the
            // ancestors still have to decide.
            bool? b = null;
            bool containsChildren = false;
            foreach (var alarmObject in AlarmObjects)
            {
                if (alarmObject.IdMeasureObject == idMo)
                    return (alarmObject.Relation == EAlarmRelation.OnlyThis);
                if (alarmObject.IdOwner == idOwner)
                    b = alarmObject.Relation != EAlarmRelation.NoRelation;
                else
                {
                    if(alarmObject.IdOwner != -1)
                        containsChildren = containsChildren || alarmObject.Relation == EAlarmRelation.OnlyThisWithChildren;
                }
            }
            // Ancestors are only searched when no entry names the own unit and at least one unit
            // entry includes children.
            if(!b.HasValue && containsChildren)
            {
                if (!(AGS.CacheMgr.GetCache(CardFiles.OrganizationUnits, CacheRefreshType.Immediate) is OrgUnitCache ouCache))
                    return false;
                OrgUnitObj ouObj = ouCache.TryGetItem(idOwner);
                // The walk starts at the parent, since the own unit has already been checked in
                // the loop above.
                if (ouObj != null && ouObj.Parent.HasValue)
                    ouObj = ouCache.TryGetItem(ouObj.Parent.Value);
                else
                    ouObj = null;

                // The nearest ancestor that has an entry decides; the walk stops there or at the
                // root.
                while(ouObj != null && !b.HasValue)
                {
                    foreach (var alarmObject in AlarmObjects)
                    {
                        if(alarmObject.IdOwner == ouObj.Index)
                        {
                            b = (alarmObject.Relation == EAlarmRelation.OnlyThisWithChildren);
                            break;
                        }
                    }
                    ouObj = (ouObj.Parent.HasValue)?ouCache.TryGetItem(ouObj.Parent.Value):null;
                 }
            }
            if (b.HasValue)
                return b.Value;
            return false;
        }

        /// <summary>
        /// Fills the subtype list sorted by display text, with an empty entry of Index 0 forced to
        /// the top and selected by default.
        /// </summary>
        private void FillParamSubtypes()
        {
            CBoxParamSubtype.Items.Clear();
            if (!(AGS.CacheMgr.GetCache(CardFiles.ParametersSubtypes) is ParamSubtypesCache cache))
                return;

            foreach (ParamSubtypeObj item in cache.Items)
                CBoxParamSubtype.Items.Add(item);

            // Sorting once and switching it off again orders the loaded items but lets the empty
            // entry inserted below stay at index 0.
            CBoxParamSubtype.Sorted = true;
            CBoxParamSubtype.Sorted = false;

            ParamSubtypeObj emptyItem = new ParamSubtypeObj();
            emptyItem.Index = 0;
            emptyItem.Name = LC.Localizer["Devices.EmptySubtype"];
            CBoxParamSubtype.Items.Insert(0, emptyItem);

            CBoxParamSubtype.SelectedIndex = 0;
        }

        #region LOCALIZATION

        public void Localize()
        {
            if (LC.Localizer == null) return;

            LabelPeriod.Text = LC.Localizer["AlarmMod.LabelMeasCount"];
            ChBoxMinimum.Text = LC.Localizer["AlarmMod.ATValCtrlMin"];
            ChBoxMaximum.Text = LC.Localizer["AlarmMod.ATValCtrlMax"];

            // The label reads as a parameter list when exactly one vehicle id was found and as a
            // parameter-type list otherwise.
            if (VehiclesIds.Count == 1)
                LabelParams.Text = LC.Localizer["AlarmMod.LabelParams"];
            else
                LabelParams.Text = LC.Localizer["AlarmMod.LabelParamTypes"];

            LabelParamSubtype.Text = LC.Localizer["Devices.LabelParSubtype"];
            ChBoxAllParamTypes.Text = LC.Localizer["Common.All"];
            ToolTips.SetToolTip(ChBoxAllParamTypes, LC.Localizer["AlarmMod.AllParametersDescription"]);
        }

        #endregion

        /// <summary>
        /// Ticking the box widens the type list to every analog type; clearing it limits the list
        /// again to types present on all vehicles.
        /// </summary>
        private void OnAllParamsCheckChange(object sender, EventArgs e)
        {
            if (ForManyObjects)
                SetupAnalogParams();
        }

        /// <summary>
        /// Only these six parameter types may carry a subtype; for any other type, or no selection,
        /// the subtype is reset to the empty entry and locked.
        /// </summary>
        private void OnParamChanged(object sender, EventArgs e)
        {
            if (!ForManyObjects)
                return;

            if (CBoxParams.SelectedIndex == -1)
            {
                CBoxParamSubtype.SelectedIndex = 0;
                CBoxParamSubtype.Enabled = false;
                return;
            }

            var parType = ((ParamTypItem)CBoxParams.SelectedItem).ParTyp;

            if (parType == ParamTypes.FUEL_LEVEL || parType == ParamTypes.ENGINE_GOVPOS || parType == ParamTypes.ENGINE_RPM || parType == ParamTypes.ENGINE_LOAD_PERCENT || parType == ParamTypes.ENGINE_TORQUE_PRCT || parType == ParamTypes.LIQUID_Level)
            {
                CBoxParamSubtype.Enabled = true;
            }
            else
            {
                CBoxParamSubtype.SelectedIndex = 0;
                CBoxParamSubtype.Enabled = false;
            }
        }

        /// <summary>
        /// Replaces the alarm objects and reloads the vehicle ids. A single-object control may
        /// switch to many-objects mode here, but a many-objects control keeps its mode and rebuilds
        /// the type list, keeping the selected type if it is still offered.
        /// </summary>
        public void SetObjects(List<AlarmObject> objs)
        {
            AlarmObjects.Clear();
            AlarmObjects.AddRange(objs);

            LoadObjects();

            if (!ForManyObjects)
            {
                ForManyObjects = IsForManyObjects();
                SwitchOptionsForManyObjects();
            }
            else
            {
                // Captured before the list is cleared, since clearing drops the selection.
                var pType = ((ParamTypItem)CBoxParams.SelectedItem);
                CBoxParams.Items.Clear();
                SetupAnalogParams();
                if (pType != null)
                {
                    for (var i = 0; i < CBoxParams.Items.Count; i++)
                    {
                        var item = (ParamTypItem)CBoxParams.Items[i];
                        if (item.ParTyp == pType.ParTyp)
                        {
                            CBoxParams.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects an AnalogAlarm. A stored parameter type forces many-objects mode, so the list
        /// holds types before any selection is attempted.
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
            var a = (AnalogAlarm)alarm;

            if (a.IdParamType > 0 && !ForManyObjects)
            {
                ForManyObjects = true;
                SwitchOptionsForManyObjects();
            }

            // Values below the spin box minimum of 1 are left out and the current value is kept.
            if (NPeriodCount.Minimum <= a.GracePeriod)
                NPeriodCount.Value = Convert.ToDecimal(a.GracePeriod);

            ChBoxMaximum.Checked = (a.ControlValue == EAnalogValueControl.Both || a.ControlValue == EAnalogValueControl.Max);
            ChBoxMinimum.Checked = (a.ControlValue == EAnalogValueControl.Both || a.ControlValue == EAnalogValueControl.Min);

            // Bounds are shown with two decimals, so 12.5 appears as "12.50".
            TBoxMinimum.Text = a.MinValue.ToString("F2");
            TBoxMaximum.Text = a.MaxValue.ToString("F2");

            // Single-object mode selects by parameter Index; many-objects mode selects by
            // parameter type id.
            if (!ForManyObjects)
                SelectObjectOnList(CBoxParams, a.IdParameter);
            else if (a.IdParamType > 0)
            {
                var b = SelectParamTypeOnList(a.IdParamType);
                // A type missing from the filtered list is not on all vehicles; ticking "All"
                // rebuilds the list with every analog type through OnAllParamsCheckChange, and the
                // search is repeated.
                if (!b)
                {
                    ChBoxAllParamTypes.Checked = true;
                    SelectParamTypeOnList(a.IdParamType);
                }
            }

            if (ForManyObjects && a.IdParamSubtype > 0)
                SelectObjectOnList(CBoxParamSubtype, a.IdParamSubtype);
        }

        /// <summary>
        /// Returns false when no entry has the given type id, leaving the selection unchanged.
        /// </summary>
        private bool SelectParamTypeOnList(int idParamType)
        {
            for (var i = 0; i < CBoxParams.Items.Count; i++)
            {
                if ((int)((ParamTypItem)CBoxParams.Items[i]).ParTyp == idParamType)
                {
                    CBoxParams.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches entries on their cache Index; with no match the selection stays as it was.
        /// </summary>
        private void SelectObjectOnList(ComboBoxEx comboBox, int id)
        {
            for (var i = 0; i < comboBox.Items.Count; i++)
            {
                if (((BaseCacheObj)comboBox.Items[i]).Index == id)
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Validates the controls in order: a parameter or type is selected, at least one bound is
        /// ticked, each ticked bound parses as a double, the minimum is below the maximum when both
        /// are ticked, and a subtype is selected. The first failure shows a warning and returns
        /// false without touching the alarm; only full success writes all fields.
        /// </summary>
        public bool ReadAlarmOptions(Alarms alarm)
        {
            // Only one of the two ids is filled, depending on the mode; the other is stored as 0.
            var idParameter = 0;
            var idParamType = 0;

            if (CBoxParams.SelectedIndex == -1)
            {
                var msgErrorMsg = !ForManyObjects ? LC.Localizer["AlarmMod.MsgNoParam"] : LC.Localizer["AlarmMod.MsgNoParamType"];
                TorlafenMessageBox.Show(msgErrorMsg, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

                return false;
            }

            if (!ForManyObjects)
            {
                idParameter = ((ParameterObj)CBoxParams.SelectedItem).Index;
            }
            else
            {
                idParamType = (int)((ParamTypItem)CBoxParams.SelectedItem).ParTyp;
            }

            if (!ChBoxMaximum.Checked && !ChBoxMinimum.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoMinMax"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

                return false;
            }
            // Starts at Min, becomes Max when the maximum is ticked and Both when both are ticked;
            // an unticked bound is stored as 0.0.
            var control = EAnalogValueControl.Min;
            double minimum = 0.0;
            if (ChBoxMinimum.Checked && (!double.TryParse(TBoxMinimum.Text.Trim(), out minimum)))
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgMinimumValErr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

                return false;
            }

            double maximum = 0.0;
            if (ChBoxMaximum.Checked)
            {
                control = EAnalogValueControl.Max;

                if (!double.TryParse(TBoxMaximum.Text.Trim(), out maximum))
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgMaximumValErr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

                    return false;
                }
            }

            if (ChBoxMaximum.Checked && ChBoxMinimum.Checked)
            {
                control = EAnalogValueControl.Both;

                // Equal bounds are rejected too: minimum 10 and maximum 10 fail.
                if (minimum >= maximum)
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgMinMaxRangeErr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

                    return false;
                }
            }

            if (CBoxParamSubtype.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamSubtype"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            int idParamSubtype = ((ParamSubtypeObj)CBoxParamSubtype.SelectedItem).Index;

            (alarm as AnalogAlarm).GracePeriod = Convert.ToInt32(NPeriodCount.Value);
            (alarm as AnalogAlarm).MinValue = minimum;
            (alarm as AnalogAlarm).MaxValue = maximum;
            (alarm as AnalogAlarm).ControlValue = control;
            (alarm as AnalogAlarm).IdParameter = idParameter;
            (alarm as AnalogAlarm).IdParamType = idParamType;
            (alarm as AnalogAlarm).IdParamSubtype = idParamSubtype;

            return true;
        }

        /// <summary>
        /// Lists every analog type from MOParamTypes.Dict that is present on all selected vehicles,
        /// or every analog type when "All" is ticked.
        /// </summary>
        private void SetupAnalogParams()
        {
            CBoxParams.Items.Clear();

            // The parameters cache is refreshed so OnAllObjects reads current data.
            AGS.CacheMgr.RefreshCache(CardFiles.Parameters);

            foreach (var keyAndValue in MOParamTypes.Dict)
            {
                if (IsAnalog(keyAndValue.Key))
                {
                    if (ChBoxAllParamTypes.Checked || OnAllObjects(keyAndValue.Key))
                    {
                        var item = new ParamTypItem(keyAndValue.Key, keyAndValue.Value);
                        CBoxParams.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// True when every vehicle in VehiclesIds has at least one parameter of the given type.
        /// Each vehicle is counted once through containsIdMo. Example: VehiclesIds [7, 9] and
        /// parameters of this type on 7, 7 and 9 give foundCounter 2, so true. With no vehicle ids
        /// the result is 0 == 0, so true.
        /// </summary>
        private bool OnAllObjects(ParamTypes pt)
        {
            if (!(AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.Immediate) is ParametersCache cache))
                return false;
            bool[] containsIdMo = new bool[VehiclesIds.Count];
            int foundCounter = 0;
            foreach (var item in cache.Items)
            {
                if (item.ParamType == pt)
                {
                    for (int i = 0; i < VehiclesIds.Count; i++)
                    {
                        if (item.IdMObject == VehiclesIds[i] && !containsIdMo[i])
                        {
                            foundCounter++;
                            containsIdMo[i] = true;
                            break;
                        }
                    }
                }
            }
            return (foundCounter == VehiclesIds.Count);
        }

        /// <summary>
        /// In single-object mode only the first vehicle id is used; its non-archived analog
        /// parameters fill the list. With no vehicle ids the list stays empty.
        /// </summary>
        private void SetupObjectParams()
        {
            CBoxParams.Items.Clear();

            if (VehiclesIds.Count == 0)
                return;

            if (!(AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.Background) is ParametersCache cache))
                return;

            foreach (var item in cache.Items)
            {
                if (item.IdMObject != VehiclesIds[0])
                    continue;
                if (item.IsArchived)
                    continue;
                if (IsAnalog(item.ParamType))
                    CBoxParams.Items.Add(item);
            }
        }

        /// <summary>
        /// Проверка аналогового типа параметра
        /// </summary>
        /// <param name="pType">Проверяемый тип параметра</param>
        /// <returns>Истина, если параметр является аналоговым</returns>
        private bool IsAnalog(ParamTypes pType)
        {
            // Linear search over the fixed AnalogParams array.
            return AnalogParams.Contains(pType);
        }

        #region PROPERTIES

        /// <summary>
        /// Период
        /// </summary>
        public int GracePeriod
        {
            // Reads the spin box value as a whole count of measurements.
            get => Convert.ToInt32(NPeriodCount.Value);
            set => NPeriodCount.Value = value;
        }

        /// <summary>
        /// Hides or shows the measurement count together with its label.
        /// </summary>
        public bool GracePeriodVisible
        {
            get => NPeriodCount.Visible;
            set
            {
                NPeriodCount.Visible = value;
                LabelPeriod.Visible = value;
            }
        }

        #endregion
    }
}
