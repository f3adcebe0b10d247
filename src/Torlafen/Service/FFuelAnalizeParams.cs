/*
 * Builds the side panel where a user picks a vehicle, one of its fuel aggregation algorithms, a
 * fuel change type, a change grade and whether to show only changes above the aggregation
 * threshold. After construction, InitContent must run to load the unit tree and fill the type and
 * grade lists. Choosing a vehicle in the selector then clears and refills the aggregation list
 * from that vehicle's stored fuel parameters, and each aggregation choice rewrites the threshold
 * checkbox label from that algorithm's XML settings. GetAggregationID validates every choice and
 * copies the choices into the caller's FuelAnalizeParams, while SetVehicle, SetFuelAgg and
 * RefreshParams let outside code preset or reload the selections.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp;


using FentaTo;
using Torlafen.DataTypes;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Utils;

namespace Torlafen.Service
{
    /// <summary>
    /// Fuel analysis parameters panel.
    /// </summary>
    public partial class FFuelAnalizeParams : Torlafen.Reports.ReportParamsControl, Torlafen.Plugins.IFormInitialize, Torlafen.LangTools.ILocalizable
    {
        /// <summary>
        /// Localize runs after InitializeComponent because it overwrites the designer's fixed label
        /// texts; when no localizer is set those texts stay.
        /// </summary>
        public FFuelAnalizeParams()
        {
            InitializeComponent();
            Localize();
        }

        #region Public Methods

        /// <summary>
        /// The type and grade lists are appended to without being cleared, so each call adds three
        /// more entries to each; index 0, the "all" option, is selected in both. Passing -1 to
        /// FillLViewVehicle leaves no vehicle selected, the same value the designer sets and
        /// GetAggregationID rejects.
        /// </summary>
        public virtual bool InitContent()
        {
            MObjectSelector.InitContent();
            MObjectSelector.RefreshUnitsTree();
            FillLViewVehicle(-1);
            
            CBoxFuelChangeType.Items.Add(new ChangeTypeObj(FuelChangeType.FchtAll));
            CBoxFuelChangeType.Items.Add(new ChangeTypeObj(FuelChangeType.FchtTank));
            CBoxFuelChangeType.Items.Add(new ChangeTypeObj(FuelChangeType.FchtCavity));
            CBoxFuelChangeType.SelectedIndex = 0;


            CBoxFuelChangeGrade.Items.Add(new ChangeGradeObj(FuelChangeGrade.FchgAll));
            CBoxFuelChangeGrade.Items.Add(new ChangeGradeObj(FuelChangeGrade.FchgAccepted));
            CBoxFuelChangeGrade.Items.Add(new ChangeGradeObj(FuelChangeGrade.FchgDiscard));
            CBoxFuelChangeGrade.SelectedIndex = 0;

            return true;
        }

        /// <summary>
        /// Translete form and all controls on `to display language`
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Service.AlgAnalizePropertiesTitle"];
                this.LabelAggregation.Text = LC.Localizer["Service.LabelAlgAnalizeAggregation"];
                this.ChBoxThresholdFilter.Text = LC.Localizer["Service.LabelThresholdFilter"];
                this.LabelFuelChangeType.Text = LC.Localizer["Service.LabelFuelChangeType"];
                this.LabelFuelChangeGrade.Text = LC.Localizer["Service.LabelFuelChangeGrade"];
            }
        }

        /// <summary>
        /// Checks vehicle, aggregation, change type and grade in that order; the first missing one
        /// shows a warning and returns false before par is touched, so on false the caller's value
        /// is unchanged. A vehicle id of 0 or below, including the -1 default, counts as none
        /// selected. ThresholdFilter takes the checkbox state, which starts checked.
        /// </summary>
        internal bool GetAggregationID(ref FuelAnalizeParams par)
        {
            if (MObjectSelector.SelectedVehicle <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAnalizeVehicleFail"],
                    LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            if (CBoxAggregations.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAnalizeAggFail"],
                    LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            if (CBoxFuelChangeType.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAnalizeTypeFail"],
                    LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            if (CBoxFuelChangeGrade.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelAnalizeGradeFail"],
                    LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // The cast holds because SetContent adds only FuelAgregFilter items to this list.
            var selectedFilter = (FuelAgregFilter) CBoxAggregations.SelectedItem;

            par.IdMeasureObj = MObjectSelector.SelectedVehicle;
            par.IdFuelAggregation = selectedFilter.IdFuelAgregation;
            par.IdFuelParameter = selectedFilter.IdFuelParameter;
            par.Parameters = selectedFilter.Parameters;
            par.ThresholdFilter = this.ChBoxThresholdFilter.Checked;

            par.ChangeType = ((ChangeTypeObj) CBoxFuelChangeType.SelectedItem).Type;
            par.ChangeGrade = ((ChangeGradeObj) CBoxFuelChangeGrade.SelectedItem).Grade;

            par.MOName = MObjectSelector.SelectedMOName;

            return true;
        }

        /// <summary>
        /// The current aggregation is captured before the list is cleared, because Clear drops the
        /// selection. It is re-selected by IdFuelAgregation rather than by reference, since
        /// SetContent creates new filter objects on every fill; if the list holds no entry with
        /// that id, nothing is selected. With no unit selected only the unit tree is reloaded.
        /// </summary>
        internal void RefreshParams()
        {
            FuelAgregFilter selectedFilter = (FuelAgregFilter)CBoxAggregations.SelectedItem;

            CBoxAggregations.Items.Clear();

            OrgUnitObj unit = MObjectSelector.SelectedUnit;
            int idVeh = MObjectSelector.SelectedVehicle;

            if (unit != null)
            {
                MObjectSelector.FillVehiclesList(unit.Index, MOTypes.Undefined, ParamTypes.NONE);
                FillLViewVehicle(idVeh);
                if (selectedFilter != null)
                {
                    SelectAggregation(selectedFilter);
                }
            }
            else
            {
                MObjectSelector.RefreshUnitsTree();
            }            
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The aggregation list is cleared before the empty-selection check so the previous
        /// vehicle's algorithms never stay listed; with a selection it is refilled for the
        /// selector's current vehicle.
        /// </summary>
        private void OnVehicleChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            CBoxAggregations.Items.Clear();
            if (e.NewSelectedIndicies.Length == 0) return;
            SetContent(MObjectSelector.SelectedVehicle);
        }

        /// <summary>
        /// Index -1 occurs whenever the list is cleared, and the label then falls back to its plain
        /// text. Otherwise the chosen algorithm's Parameters string is loaded as XML and its change
        /// threshold appended, e.g. a threshold of 20 gives the label followed by " (&gt; 20 l)".
        /// </summary>
        private void OnAggregSelChange(object sender, EventArgs e)
        {
            if (CBoxAggregations.SelectedIndex == -1)
            {
                this.ChBoxThresholdFilter.Text = LC.Localizer["Service.LabelThresholdFilter"];
                return;
            }

            FuelAgregFilter agg = (FuelAgregFilter) CBoxAggregations.SelectedItem;
            var cnf = new FuelAlgXMLConfig("FuelTorlafen");
            cnf.LoadXML(agg.Parameters);
            this.ChBoxThresholdFilter.Text = string.Format("{0} (> {1} l)", LC.Localizer["Service.LabelThresholdFilter"],
                cnf.MainParameters.ChangeThreshold);
        }

        /// <summary>
        /// Without a selected unit the vehicle list is emptied; otherwise it is refilled for that
        /// unit and idVehicle is selected in it.
        /// </summary>
        private void FillLViewVehicle(int idVehicle)
        {
            OrgUnitObj unit = MObjectSelector.SelectedUnit;            
            if (unit == null)
            {
                MObjectSelector.ClearVehiclesList();
            }
            else
            {
                MObjectSelector.FillVehiclesList(unit.Index, MOTypes.Undefined, ParamTypes.NONE);
                MObjectSelector.SelectedVehicle = idVehicle;
            }
        }
        #endregion

        /// <summary>
        /// Выбираем указанное ТС в ведущем списке 
        /// </summary>
        /// <param name="idVehicle"></param>
        public void SetVehicle(int idVehicle)
        {
        // Looks up the vehicle to find its owning unit; if the cache is unavailable or has no such
        // id, the selection stays as it was. The unit is set before the vehicle, the same order
        // FillLViewVehicle uses.
        var cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
        if (cache == null) return;

        var mo = cache.GetItem(idVehicle);
        if (mo == null) return;
        
        MObjectSelector.SelectedUnitId = mo.IdOwner;
        MObjectSelector.SelectedVehicle = idVehicle;
   }

        /// <summary>
        /// Выбираем алгоритм расчета по-умолчанию 
        /// </summary>
        /// <param name="startDay">datetime к которому приводить выборку алгоритма</param>
        public void SetFuelAgg(DateTime startDay)
        {
            // Selects the first filter whose period contains startDay, with Start inclusive and
            // Stop exclusive; a null Stop means the period never ends. For overlapping periods
            // list order decides, and with no match the selection stays.
            foreach (object item in CBoxAggregations.Items)
            {
                var flt = (FuelAgregFilter) item;
                var stop = flt.Stop.HasValue ? flt.Stop.Value : DateTime.MaxValue;
                if (startDay >= flt.Start && startDay < stop)
                {
                    CBoxAggregations.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds one entry per aggregation of each fuel parameter the reader returns, carrying the
        /// parent parameter's name for display. If Read fails the list stays as the caller left it.
        /// Moving the selection from -1 to 0 raises SelectedIndexChanged, which updates the
        /// threshold label.
        /// </summary>
        private void SetContent(int idMObject)
        {
            var reader = new BaseFuelParamsReader();
            if (reader.Read(idMObject))
            {
                foreach (FuelParams item in reader.FuelParameters)
                {
                    foreach (AggregationParams item2 in item.Aggregations)
                    {
                        var fltr = new FuelAgregFilter();
                        fltr.IdFuelAgregation = item2.IdFuelAggregation.Value;
                        fltr.IdFuelParameter  = item2.IdFuelParameter;
                        fltr.ParameterName    = item.Name.Value;
                        fltr.Parameters       = item2.Params.Value;
                        fltr.Start = item2.StartTime.Value;
                        fltr.Stop = item2.StopTime;
                        CBoxAggregations.Items.Add(fltr);
                    }
                }
                if (CBoxAggregations.Items.Count > 0)
                {
                    CBoxAggregations.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Takes the first entry with the same IdFuelAgregation; Start and other fields are not
        /// compared.
        /// </summary>
        private void SelectAggregation(FuelAgregFilter filter)
        {
            for (int i = 0; i < CBoxAggregations.Items.Count; i++ )
            {
                if (((FuelAgregFilter)CBoxAggregations.Items[i]).IdFuelAgregation == filter.IdFuelAgregation)
                {
                    CBoxAggregations.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Данные по расчету топлива 
    /// </summary>
    internal class FuelAgregFilter
    {
        public int IdFuelAgregation;
        public int IdFuelParameter;
        public string ParameterName;
        public string Parameters;
        /// <summary>
        /// Start and Stop bound the period in which this aggregation applies; SetFuelAgg treats a
        /// null Stop as open-ended.
        /// </summary>
        public DateTime Start;
        public DateTime? Stop;

        /// <summary>
        /// Supplies the text shown in the aggregation list: parameter name, aggregation id and
        /// start time. ToLocalTime treats a Start whose Kind is Unspecified as UTC.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}: {2}", ParameterName, IdFuelAgregation, Start.ToLocalTime());
        }

    }

    /// <summary>
    /// Wraps a change type so the combo box shows localized text while GetAggregationID reads the
    /// enum back from Type; unlisted values display as "Error".
    /// </summary>
    class ChangeTypeObj
    {
        public FuelChangeType Type;
        public ChangeTypeObj(FuelChangeType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            switch (Type) 
            {
            case FuelChangeType.FchtAll:
                return LC.Localizer["Service.FuelChangeTypeAll"];
            case FuelChangeType.FchtTank:
                return LC.Localizer["Service.FuelChangeTypeTank"];                
            case FuelChangeType.FchtCavity:
                return LC.Localizer["Service.FuelChangeTypeCavity"];                                    
            }
            return "Error";
        }
    }

    /// <summary>
    /// Same pattern as ChangeTypeObj for the change grade.
    /// </summary>
    class ChangeGradeObj
    {
        public FuelChangeGrade Grade;
        public ChangeGradeObj(FuelChangeGrade grade)
        {
            Grade = grade;
        }

        public override string ToString()
        {
            switch (Grade)
            {
                case FuelChangeGrade.FchgAll:
                    return LC.Localizer["Service.FuelChangeGradeAll"];
                case FuelChangeGrade.FchgAccepted:
                    return LC.Localizer["Service.FuelChangeGradeAccepted"];
                case FuelChangeGrade.FchgDiscard:
                    return LC.Localizer["Service.FuelChangeGradeDiscard"];
            }
            return "Error";
        }
    }

}
