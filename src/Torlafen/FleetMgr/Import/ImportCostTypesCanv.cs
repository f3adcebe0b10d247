/*
 * Lets the user name the column that tells each row's kind, then give every distinct value in that
 * column an expense type and an optional tag. Init lists the header names and preselects the
 * column saved in ChosenFilter. Choosing a column fills the grid with that column's distinct
 * values, prefilled from the saved scheme. CheckFilter then writes the column index and the typed
 * values into an ImportFilter. FilterChanged records whether the user changed anything after Init.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;

namespace Torlafen.FleetMgr.Import
{
    /// <summary>
    /// Wizard page that picks the column telling the kind of each row (the record filter) and
    /// gives each of its values an expense type and tag. Rows whose value gets no type are left
    /// out of the import. Without a column every row is a refuel.
    /// </summary>
    internal class ImportCostTypesCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Sheet rows as strings, with the header in row 0; this must be set through ImportValues
        /// before Init.
        /// </summary>
        private List<List<string>> mValues;
        private List<ImportFilterSettings> mFilters;
        /// <summary>
        /// Saved scheme whose record-filter column and typed values are offered as defaults.
        /// </summary>
        private ImportFilterSettings mChosenFilter;
        /// <summary>
        /// Set by a column change or a cell edit, and reset at the end of Init.
        /// </summary>
        private bool mChanged;

        private Label LabelColumn;
        private ComboBox CBoxColumn;
        private DataGridView GridValues;
        private DataGridViewTextBoxColumn ColValue;
        private DataGridViewComboBoxColumn ColType;
        private DataGridViewComboBoxColumn ColTag;

        /// <summary>An expense type or tag offered in the grid; Id -1 is "none".</summary>
        private class Choice
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        public ImportCostTypesCanv()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            LabelColumn.Text = LC.Localizer["FleetMgr.LabelRecordFilter"];
            ColValue.HeaderText = LC.Localizer["FleetMgr.LabelFilterValues"];
            ColType.HeaderText = LC.Localizer["FleetMgr.CostType"];
            ColTag.HeaderText = LC.Localizer["FleetMgr.CostTag"];
        }

        /// <summary>
        /// Fills the column list from the header row and takes the record-filter column and its
        /// values from the chosen scheme when the column there still has the saved name.
        /// </summary>
        public void Init()
        {
            // The combo columns get their data sources before any row is added, so the values the
            // rows carry have items to match.
            FillChoices();
            CBoxColumn.Items.Clear();
            GridValues.Rows.Clear();
            if (mValues == null || mValues.Count == 0)
                return;
            // The combo items are the header names in sheet order, so an item's index is also the
            // column index in every data row.
            CBoxColumn.Items.AddRange(mValues[0].ToArray());
            if (mChosenFilter != null)
            {
                foreach (ImportFilterPos pos in mChosenFilter.Positions)
                {
                    // The saved column is taken only if its index is in range and the header at
                    // that index has the saved name, ignoring case; for example, a saved index 3
                    // whose header now reads differently preselects nothing.
                    if (pos.IdPosType == ImportFilterPosTypes.RecordFilter && pos.Index >= 0 && pos.Index < CBoxColumn.Items.Count
                        && ((string)CBoxColumn.Items[pos.Index]).Equals(pos.Name, StringComparison.CurrentCultureIgnoreCase))
                        CBoxColumn.SelectedIndex = pos.Index;
                }
            }
            // Setting SelectedIndex above fires OnColumnChanged, which fills the grid and sets
            // mChanged; resetting it here keeps the preselection from counting as a user change.
            mChanged = false;
        }

        /// <summary>
        /// Writes the record-filter column and the typed values into filter; every value left
        /// without a type is dropped from the list.
        /// </summary>
        internal bool CheckFilter(ImportFilter filter)
        {
            // Commits a cell still being edited so that its value is read below.
            GridValues.EndEdit();
            filter.FilterValues.Clear();
            filter.Filter = CBoxColumn.SelectedIndex;
            // Leaving the column unchosen is valid and leaves FilterValues empty.
            if (filter.Filter == -1)
                return true;
            foreach (DataGridViewRow row in GridValues.Rows)
            {
                FilterItem item = new FilterItem();
                item.Name = (string)row.Cells[0].Value;
                // An empty cell and the "none" choice both give -1; for example, rows typed 2, -1
                // and 3 add two items.
                item.IdType = row.Cells[1].Value == null ? -1 : (int)row.Cells[1].Value;
                item.IdTag = row.Cells[2].Value == null ? -1 : (int)row.Cells[2].Value;
                if (item.IdType >= 0)
                    filter.FilterValues.Add(item);
            }
            // A chosen column with no typed value shows an error and returns false.
            if (filter.FilterValues.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.SelectCostType"], LC.Localizer["FleetMgr.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        private void FillChoices()
        {
            List<Choice> types = new List<Choice>();
            // The "none" item with Id -1 matches the -1 that OnColumnChanged puts in cells with no
            // saved typing.
            types.Add(new Choice { Id = -1, Name = "" });
            foreach (FMExpenseTypes t in new[] { FMExpenseTypes.Fuel, FMExpenseTypes.Servis, FMExpenseTypes.Exploitation })
                types.Add(new Choice { Id = (int)t, Name = LC.Localizer != null ? LC.Localizer["FleetMgr.CostType" + t] : t.ToString() });
            ColType.DataSource = types;
            ColType.ValueMember = "Id";
            ColType.DisplayMember = "Name";

            List<Choice> tags = new List<Choice>();
            tags.Add(new Choice { Id = -1, Name = "" });
            // Without the cache manager or the tags cache, only "none" is offered.
            ExpenseTagsCache cache = AGS.CacheMgr != null ? AGS.CacheMgr.GetCache(DataTypes.CardFiles.FMExpenseTags) as ExpenseTagsCache : null;
            if (cache != null)
                foreach (ExpenseTagObj tag in cache.Items)
                    tags.Add(new Choice { Id = tag.Index, Name = tag.Name });
            ColTag.DataSource = tags;
            ColTag.ValueMember = "Id";
            ColTag.DisplayMember = "Name";
        }

        private void OnColumnChanged(object sender, EventArgs e)
        {
            // The grid is cleared on every change, so choosing another column discards the types
            // set for the previous one.
            GridValues.Rows.Clear();
            mChanged = true;
            int idx = CBoxColumn.SelectedIndex;
            if (idx == -1)
                return;
            List<string> lst = new List<string>();
            // Row 0 is the header; values are listed once, in order of first appearance.
            for (int i = 1; i < mValues.Count; i++)
                if (!lst.Contains(mValues[i][idx]))
                    lst.Add(mValues[i][idx]);
            foreach (string val in lst)
            {
                int type = -1, tag = -1;
                // A saved typing is reused only for a value with exactly the same name, case
                // included.
                if (mChosenFilter != null)
                {
                    FilterItem saved = mChosenFilter.FilterValues.Find(f => f.Name == val);
                    if (saved != null)
                    {
                        type = saved.IdType;
                        tag = saved.IdTag;
                    }
                }
                // Values with no saved typing start at -1 in both combos, so they are left out of
                // the import until typed.
                GridValues.Rows.Add(val, type, tag);
            }
        }

        private void OnCellChanged(object sender, DataGridViewCellEventArgs e)
        {
            mChanged = true;
        }

        #region properties
        public List<List<string>> ImportValues { get { return mValues; } set { mValues = value; } }
        internal List<ImportFilterSettings> Filters { get { return mFilters; } set { mFilters = value; } }
        internal ImportFilterSettings ChosenFilter { get { return mChosenFilter; } set { mChosenFilter = value; } }
        public bool FilterChanged { get { return mChanged; } set { mChanged = value; } }
        #endregion

        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        private void InitializeComponent()
        {
            this.LabelColumn = new Label();
            this.CBoxColumn = new ComboBox();
            this.GridValues = new DataGridView();
            this.ColValue = new DataGridViewTextBoxColumn();
            this.ColType = new DataGridViewComboBoxColumn();
            this.ColTag = new DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.GridValues)).BeginInit();
            this.SuspendLayout();
            // LabelColumn
            this.LabelColumn.Location = new System.Drawing.Point(20, 24);
            this.LabelColumn.Name = "LabelColumn";
            this.LabelColumn.Size = new System.Drawing.Size(200, 21);
            this.LabelColumn.Text = "Kolumna rodzaju kosztu";
            this.LabelColumn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // CBoxColumn
            this.CBoxColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxColumn.Location = new System.Drawing.Point(226, 24);
            this.CBoxColumn.Name = "CBoxColumn";
            this.CBoxColumn.Size = new System.Drawing.Size(220, 21);
            this.CBoxColumn.SelectedIndexChanged += new EventHandler(this.OnColumnChanged);
            // GridValues
            this.ColValue.Name = "ColValue";
            this.ColValue.ReadOnly = true;
            this.ColValue.Width = 220;
            this.ColType.Name = "ColType";
            this.ColType.Width = 200;
            this.ColTag.Name = "ColTag";
            this.ColTag.Width = 200;
            this.GridValues.AllowUserToAddRows = false;
            this.GridValues.AllowUserToDeleteRows = false;
            this.GridValues.Columns.AddRange(new DataGridViewColumn[] { this.ColValue, this.ColType, this.ColTag });
            this.GridValues.Location = new System.Drawing.Point(20, 60);
            this.GridValues.Name = "GridValues";
            this.GridValues.RowHeadersVisible = false;
            this.GridValues.Size = new System.Drawing.Size(820, 340);
            this.GridValues.CellValueChanged += new DataGridViewCellEventHandler(this.OnCellChanged);
            // ImportCostTypesCanv
            this.Controls.Add(this.GridValues);
            this.Controls.Add(this.CBoxColumn);
            this.Controls.Add(this.LabelColumn);
            this.Name = "ImportCostTypesCanv";
            this.Size = new System.Drawing.Size(860, 421);
            ((System.ComponentModel.ISupportInitialize)(this.GridValues)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
