/*
 * Final import step: it shows how many file rows were read, removed by the record filter, accepted
 * and skipped, and it can store the current column mapping as a new import profile or as changes
 * to a chosen one. The caller must assign ImportValues, Records, ImportFilter and Filters before
 * Init, because ShowStatistics reads the row and record lists and SetupFilters fills the profile
 * list and preselects the profile in use. Save runs CheckData, writes the records through
 * BaseImport and only then saves the profile, taking the text stored for each mapped column from
 * the first file row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;


namespace Torlafen.FleetMgr.Import
{
    partial class ImportSaveCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Records built from the file rows; ShowStatistics sorts them into accepted or skipped by
        /// their State.
        /// </summary>
        List<ImportRecord> mRecords;
        /// <summary>
        /// Parsed file rows, one list of column strings per line; row 0 is left out of the counts
        /// and supplies the text stored with each profile position.
        /// </summary>
        List<List<string>> mValues;
        /// <summary>
        /// Saved import profiles offered in CBoxFilters; may be null, which CheckData and
        /// SetupFilters treat as no profiles.
        /// </summary>
        List<ImportFilterSettings> mFilters;
        /// <summary>
        /// Current column mapping: each member is a column index into a row, and -1 means the
        /// column is not mapped (any negative value for FuelCard and VehicleRegNum).
        /// </summary>
        ImportFilter mFilter;
       

        public ImportSaveCanv()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable members
        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            RBtnModExists.Text = LC.Localizer["FleetMgr.LabelModExists"];
            RBtnSaveNew.Text = LC.Localizer["FleetMgr.LabelSaveNew"];
            ChBoxSaveFilter.Text = LC.Localizer["FleetMgr.LabelSaveFilter"];
            LabelSummaryText.Text = LC.Localizer["FleetMgr.LabelSummaryText"];
            LabelAllRecords.Text = LC.Localizer["FleetMgr.LabelAllRecords"];
            LabelFilterRecords.Text = LC.Localizer["FleetMgr.LabelFilterRecords"];
            LabelOkRecords.Text = LC.Localizer["FleetMgr.LabelOkRecords"];
            LabelSkipRecords.Text = LC.Localizer["FleetMgr.LabelSkipRecords"];
            
        }
        #endregion

        /// <summary>
        /// The four properties must already be set; SetupFilters may raise OnFilterChanged when it
        /// preselects a profile.
        /// </summary>
        public void Init()
        {
            ShowStatistics();
            SetupFilters();
        }

        #region Events
        /// <summary>
        /// Wired to the save checkbox and both radio buttons, and also called from OnFilterChanged,
        /// so the enabled state of every save control is recomputed on each change. A selected
        /// profile with an IdFilter below 1000 cannot be modified. Example: save checked and
        /// profile 12 selected gives isSet false, so only the new option, the list and the name box
        /// are enabled; profile 1005 with modify checked enables everything.
        /// </summary>
        void OnSaveCheckChanged(object sender, EventArgs e)
        {
            bool isSet = true;

            if (CBoxFilters.SelectedIndex != -1)
                isSet = ((ImportFilterSettings)CBoxFilters.SelectedItem).IdFilter >= 1000;
            // Unchecking raises CheckedChanged again, which re-enters this handler and reaches the
            // same result.
            if (!isSet)
                RBtnModExists.Checked = false;

            RBtnModExists.Enabled = ChBoxSaveFilter.Checked & isSet;
            RBtnSaveNew.Enabled = ChBoxSaveFilter.Checked;
            // The profile list only matters when modifying, so it is enabled for that choice, or
            // when the selected profile blocks it so that another one can be picked.
            CBoxFilters.Enabled = ChBoxSaveFilter.Checked && (RBtnModExists.Checked || !isSet);
            TBoxName.Enabled = ChBoxSaveFilter.Checked;
        }

        /// <summary>
        /// Copies the chosen profile's name into the name box, so a modified profile keeps its name
        /// unless it is edited, then reapplies the enable rules because the new profile may change
        /// whether it can be modified.
        /// </summary>
        void OnFilterChanged(object sender, EventArgs e)
        {
            if (CBoxFilters.SelectedIndex == -1)
                return;
            ImportFilterSettings lst = (ImportFilterSettings)CBoxFilters.SelectedItem;
            TBoxName.Text = lst.Name;
            OnSaveCheckChanged(sender, e);
        }
        #endregion

        /// <summary>
        /// Returns false as soon as a step fails. CheckData runs first so nothing is written while
        /// the profile options are invalid; if only the profile save fails, SaveRecords has already
        /// run.
        /// </summary>
        internal bool Save()
        {
            if (!CheckData())
                return false;

            if (!BaseImport.SaveRecords(mRecords))
                return false;

            if (ChBoxSaveFilter.Checked)
            {
                if (RBtnSaveNew.Checked)
                {
                    ImportFilterSettings filSet = new ImportFilterSettings();
                    filSet.Name = TBoxName.Text.Trim();
                    // Positions come from the current mapping, with their texts taken from the
                    // first row.
                    GetPositions(mFilter,mValues[0], filSet.Positions);

                    // Record filter values are copied only when a record filter column is mapped.
                    if (mFilter.Filter != -1)
                        filSet.FilterValues.AddRange(mFilter.FilterValues);

                    if (!BaseImport.SaveFilter(filSet))
                        return false;
                }
                else
                {
                    // Reached only with the modify option chosen, because CheckData rejects the
                    // case where neither option is checked. The selected item is the same object
                    // held in mFilters, so it is changed in place before being saved.
                    ImportFilterSettings filSet = (ImportFilterSettings)CBoxFilters.SelectedItem;
                    filSet.Name = TBoxName.Text.Trim();
                    GetPositions(mFilter,mValues[0], filSet.Positions);

                    // When no record filter column is mapped, the profile keeps its earlier filter
                    // values.
                    if (mFilter.Filter != -1)
                    {
                        filSet.FilterValues.Clear();
                        filSet.FilterValues.AddRange(mFilter.FilterValues);
                    }
                    if (!BaseImport.SaveFilter(filSet))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds list from the mapping. RefuelDateTime and RefuelValue are always added, so they
        /// must be valid indices into values; the other columns are added only when mapped. Each
        /// entry holds its type, the text at that index and the index itself; e.g. FuelCard = 2
        /// with values ["Date", "Sum", "Card"] adds (FuelCard, "Card", 2).
        /// </summary>
        void GetPositions(ImportFilter filter, List<string> values, List<ImportFilterPos> list)
        {
            list.Clear();
            if (filter.FuelCard >= 0)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.FuelCard, values[filter.FuelCard], filter.FuelCard));
            if (filter.VehicleRegNum >= 0)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.VehicleRegNr, values[filter.VehicleRegNum], filter.VehicleRegNum));
            list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelDate, values[filter.RefuelDateTime], filter.RefuelDateTime));
            list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelValue, values[filter.RefuelValue],filter.RefuelValue));
            if (filter.RefuelTime != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelTime, values[filter.RefuelTime], filter.RefuelTime));
            if (filter.RefuelCosts != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelCosts, values[filter.RefuelCosts],filter.RefuelCosts));
            if (filter.Invoice != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.InvoiceFilter, values[filter.Invoice], filter.Invoice));
            if (filter.CounterState != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.CounterState, values[filter.CounterState], filter.CounterState));
            if (filter.Filter != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.RecordFilter, values[filter.Filter],filter.Filter));
            if (filter.Worker != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelWorker, values[filter.Worker], filter.Worker));
            if (filter.ExpenseDescription != -1)
                list.Add(new ImportFilterPos(ImportFilterPosTypes.RefuelDescription, values[filter.ExpenseDescription], filter.ExpenseDescription));
        }

        /// <summary>
        /// Checks only the profile options, so with the save checkbox off it always passes. A new
        /// profile needs a non-empty trimmed name that differs from every loaded profile name,
        /// ignoring case under the current culture; a modified profile needs a selection and a
        /// name.
        /// </summary>
        bool CheckData()
        {
            if (ChBoxSaveFilter.Checked)
            {
                if (RBtnSaveNew.Checked)
                {
                    if (string.IsNullOrEmpty(TBoxName.Text.Trim()))
                    {
                        TorlafenMessageBox.Show(LC.Localizer["FleetMgr.SetImportFilterName"], LC.Localizer["FleetMgr.Import"]); 
                        return false;
                    }
                    // A null profile list counts as empty, so any non-empty name is accepted.
                    foreach (ImportFilterSettings lst in mFilters ?? new List<ImportFilterSettings>())
                    {
                        if (lst.Name.Equals(TBoxName.Text.Trim(),StringComparison.CurrentCultureIgnoreCase))
                        {
                            TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ImportFilterNameExist"], LC.Localizer["FleetMgr.Import"]); 
                            return false;
                        }
                    }
                }
                else if (RBtnModExists.Checked)
                {
                    if (CBoxFilters.SelectedIndex == -1)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFilterSelected"], LC.Localizer["FleetMgr.Import"]);
                        return false;
                    }
                    if (string.IsNullOrEmpty(TBoxName.Text.Trim()))
                    {
                        TorlafenMessageBox.Show(LC.Localizer["FleetMgr.SetImportFilterName"], LC.Localizer["FleetMgr.Import"]);
                        return false;
                    }
                }
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["FleetMgr.SelectSaveFilterOption"], LC.Localizer["FleetMgr.Import"]);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts leave out row 0. Rows that produced no record count as filtered; records in state
        /// Ok or CounterStateExist count as accepted, the rest as skipped. Example: 11 rows and 8
        /// records with 6 accepted show 10 in all, 2 filtered, 6 accepted and 2 skipped.
        /// </summary>
        void ShowStatistics()
        {
            int allFileCount = mValues.Count - 1;
            int okCount = 0;
            foreach (var rec in mRecords)
            {
                if (rec.State == ImportRecordStatus.Ok || rec.State == ImportRecordStatus.CounterStateExist )
                    okCount++;
            }


            LabelAllRecords.Text = LC.Localizer["FleetMgr.LabelAllRecords"] + ": " + allFileCount.ToString();
            LabelFilterRecords.Text = LC.Localizer["FleetMgr.LabelFilterRecords"]+": "+(allFileCount - mRecords.Count).ToString();
            LabelOkRecords.Text = LC.Localizer["FleetMgr.LabelOkRecords"]+": "+okCount.ToString();
            LabelSkipRecords.Text = LC.Localizer["FleetMgr.LabelSkipRecords"]+": "+(mRecords.Count - okCount).ToString();
        }

        /// <summary>
        /// Refills the profile list and selects the profile whose IdFilter matches the settings in
        /// use; setting SelectedIndex raises OnFilterChanged, which fills the name box. A non-null
        /// profile list requires mFilter to be set.
        /// </summary>
        void SetupFilters()
        {
            CBoxFilters.Items.Clear();

            if (mFilters!=null)
            {
                foreach (ImportFilterSettings lst in mFilters)
                {
                    int idx = CBoxFilters.Items.Add(lst);
                    if (mFilter.CurrentSettings != null && lst.IdFilter == mFilter.CurrentSettings.IdFilter)
                        CBoxFilters.SelectedIndex = idx;
                }
            }
            if (CBoxFilters.SelectedIndex == -1)
                return;
            ImportFilterSettings set = (ImportFilterSettings)CBoxFilters.SelectedItem;
            // Only profiles with an IdFilter of 1000 or more may be modified, the same rule
            // OnSaveCheckChanged applies.
            RBtnModExists.Enabled = set.IdFilter >= 1000;
        }

        public List<List<string>> ImportValues
        {
            get { return mValues; }
            set { mValues = value; }
        }

        internal List<ImportRecord> Records
        {
            get { return mRecords; }
            set { mRecords = value; }
        }

        internal ImportFilter ImportFilter
        {
            get { return mFilter; }
            set { mFilter = value; }
        }

        internal List<ImportFilterSettings> Filters
        {
            get { return mFilters; }
            set { mFilters = value; }
        }

        #region ICanvas Members
        /// <summary>
        /// Explicit ICanvas implementation that forwards to the control's own Name.
        /// </summary>
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }
        #endregion
    }
}
