/*
 * Shows a dialog grid with one row per entry of the additional-devices dictionary cache. Entries
 * found in the list passed in start checked, with their value and aggregate value. The
 * parameterless constructor builds the aggregate combo list before the list constructor adds rows,
 * because AddRow matches against that list. The AditionalDevices property reads the checked rows
 * back, and Save refuses to close while more than one row is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.LangTools;
using Torlafen.MapControl;

using CFiles = Torlafen.DataTypes.CardFiles;

namespace Torlafen.CardFiles.Cars
{
    public partial class FEditAditionalDevices : Form, ILocalizable
    {
        #region Constructors

        public FEditAditionalDevices()
        {
            InitializeComponent();
            Localize();
            InitComboBox();
        }

        public FEditAditionalDevices(List<AdDevices> adList) : this()
        {
            FillAditionalDevices(adList);
        }

        /// <summary>
        /// Loads only user-defined aggregate values into AggList. If the cache is missing, the
        /// column gets no data source at all.
        /// </summary>
        private void InitComboBox()
        {
            AggList.Clear();
            AggregationValuesCache cache = AGS.CacheMgr.GetCache(CFiles.AggregationValues) as AggregationValuesCache;
            if (cache == null) return;

            foreach (AggregateValueObj obj in cache.Items)
            {
                if (!obj.IsUserDefined) continue;

                ObjectItem objItem = new ObjectItem(obj.Index, obj.ToString());
                AggList.Add(objItem);
            }

            // The blank item with value -1 is added only when real items exist, so the user can
            // clear a chosen aggregate.
            if (AggList.Count > 0) AggList.Insert(0, new ObjectItem(-1, ""));

            ColAggregateValue.DataSource = AggList;
            ColAggregateValue.DisplayMember = "TagName";
            ColAggregateValue.ValueMember = "TagValue";
        }

        /// <summary>
        /// Adds a row for every dictionary entry, whether or not it appears in adList. A device
        /// with no match gets a null from Find and shows unchecked. adList must be non-null,
        /// because Find is called on it.
        /// </summary>
        private void FillAditionalDevices(List<AdDevices> adList)
        {
            GridX.Rows.Clear();
            DictAditionalDevicesCache cache = AGS.CacheMgr.GetCache(CFiles.DictAditionalDevices)
                as DictAditionalDevicesCache;
            if (cache == null) return;

            foreach (DictAditionalDevicesObj obj in cache.Items)
                AddRow(obj, adList.Find(x => x.IdAditionalDevices == obj.Index));
        }

        List<ObjectItem> AggList = new List<ObjectItem>();

        private void AddRow(DictAditionalDevicesObj obj, AdDevices ad)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Cell values follow the column order: checkbox, name, value, combo. A device absent
            // from the list gives false, its name and 0.
            row.CreateCells(GridX, ad != null, obj.Name, ad == null ? 0 : ad.Value);
            // The getter needs this Tag for the device Index, and it skips any row without one.
            row.Tag = obj;

            DataGridViewComboBoxCell comboCell = row.Cells[3] as DataGridViewComboBoxCell;
            if (comboCell != null)
            {
                // The cell starts empty, so rows with no matching aggregate id show a blank
                // choice.
                comboCell.Value = null;
                if (AggList != null && ad != null && ad.IdAggregateValue.HasValue)
                {
                    foreach (var item in AggList)
                    {
                        if (item.TagValue == ad.IdAggregateValue.GetValueOrDefault())
                        {
                            // The cell holds the TagValue, matching the column's ValueMember; the
                            // AditionalDevices getter accepts either an ObjectItem or an int.
                            comboCell.Value = item.TagValue;
                            break;
                        }
                    }
                }
            }

            GridX.Rows.Add(row);
        }

        #endregion

        #region Localize
        /// <summary>
        /// Without a localizer, the designer's Polish texts stay in place.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["CardFiles.FEditAditionalDevices"];
                ColSt.HeaderText = LC.Localizer["CardFiles.FEditAditionalDevices_ColSt"];
                ColNa.HeaderText = LC.Localizer["CardFiles.FEditAditionalDevices_ColNa"];
                ColVal.HeaderText = LC.Localizer["CardFiles.FEditAditionalDevices_ColVal"];
                ColAggregateValue.HeaderText = LC.Localizer["CardFiles.FEditAditionalDevicesColAggregateValue"];
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new list on every read, so each access reflects the current grid edits.
        /// </summary>
        public List<AdDevices> AditionalDevices
        {
            get
            {
                List<AdDevices> ret = new List<AdDevices>();
                foreach (DataGridViewRow row in GridX.Rows)
                {
                    bool? st = row.Cells[0].Value as bool?;
                    if (row.Tag == null || !st.HasValue || !st.Value) continue;

                    if (row.Tag is DictAditionalDevicesObj obj)
                    {
                        double val = 0;
                        // The cell text goes through Sep2Local before parsing, and text that fails
                        // to parse leaves val at 0.
                        double.TryParse(UICulture.Sep2Local(row.Cells[2].Value == null ? "" : row.Cells[2].Value.ToString()), out val);

                        // The combo cell may hold an ObjectItem or a plain int, depending on how
                        // the value was set, so both are tried.
                        ObjectItem agg = ((DataGridViewComboBoxCell)row.Cells[3]).Value as ObjectItem;
                        int? idAgg = agg == null ?
                            ((DataGridViewComboBoxCell)row.Cells[3]).Value as int? :
                            agg.TagValue;
                        // Negative values are clamped to 0 and the rest rounded to two places:
                        // 3.456 gives 3.46, and -2 gives 0.
                        ret.Add(new AdDevices(obj.Index, Math.Round(val > 0 ? val : 0, 2), idAgg));
                    }
                }

                return ret;
            }
        }
        #endregion

        #region SaveCancel events
        private void SaveCancel_ClickSave(object sender, System.EventArgs e)
        {
            // Checking more than one row shows a message and keeps the dialog open without setting
            // DialogResult.
            if (AditionalDevices.Count > 1)
            {
                TorlafenMessageBox.Show(
                    LC.Localizer["Messages.CannotSelectMoreThanOneAdditionalDevice"],
                    LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            DialogResult = DialogResult.OK;
        }
        #endregion

        /// <summary>
        /// An empty handler stops the grid from showing its default error dialog for bad cell
        /// values.
        /// </summary>
        private void GridX_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
    }
}
