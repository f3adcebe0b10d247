/*
 * Lets the user pick which column of an import file feeds each route-plan field: department,
 * seller, client identifier, names, address parts, and one column for each weekday from Monday to
 * Saturday. The caller assigns the parsed rows through ImportValues and then calls Init. Init
 * loads the stored column indexes from configuration, tidies the cells and fills every combo with
 * the cells of the first row. CheckFilter later reads the chosen indexes back into the shared
 * mFilter, refusing an empty or repeated choice, and on success copies mFilter into the caller's
 * filter. Any change of selection, and any Delete press, sets mChanged, which callers read as
 * FilterChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.LangTools;



namespace Torlafen.RoutePlanning.Sollenia
{
    /// <summary>
    /// A map, destination and regular partner to file import filter canvas.
    /// </summary>
    internal partial class ImportFilterCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Parsed file rows, each a list of cells. Row 0 supplies the combo items, so the index of
        /// an item is a column index.
        /// </summary>
        private List<List<string>> mValues;
        /// <summary>
        /// Column index for each field. LoadFilter fills it from configuration and CheckFilter
        /// overwrites it with the user's choices.
        /// </summary>
        private ImportFilter mFilter = new ImportFilter();

        /// <summary>
        /// Constructs a <see cref="ImportFilterCanv"/> instance.
        /// </summary>
        public ImportFilterCanv()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Localizes the canvas.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the labels keep their designer text.
            if (LC.Localizer != null)
            {
                LabelDepartment.Text = LC.Localizer["RoutePlan.LabelDepartment"];
                LabelSeller.Text = LC.Localizer["RoutePlan.LabelSeller"];
                LabelClientID.Text = LC.Localizer["RoutePlan.LabelClientID"];
                LabelShortName.Text = LC.Localizer["RoutePlan.LabelShortName"];
                LabelName.Text = LC.Localizer["CardFiles.LabelNameL2"];
                LabelPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
                LabelCity.Text = LC.Localizer["CardFiles.LabelCity"];
                LabelStreet.Text = LC.Localizer["CardFiles.LabelStreet"];
                LStreetNumber.Text = LC.Localizer["CardFiles.LabelStreetNumber"];
                // The day labels pair Pn, Wt, Sr, Cz, Pt and So with Monday to Saturday, and
                // SetupCombos and CheckFilter use the same pairing.
                LabelPn.Text = LC.Localizer["Common.Monday"];
                LabelWt.Text = LC.Localizer["Common.Tuesday"];
                LabelSr.Text = LC.Localizer["Common.Wednesday"];
                LabelCz.Text = LC.Localizer["Common.Thursday"];
                LabelPt.Text = LC.Localizer["Common.Friday"];
                LabelSo.Text = LC.Localizer["Common.Saturday"];
            }
        }
        
        /// <summary>
        /// Initializes the canvas.
        /// </summary>
        public void Init()
        {
            // Stored indexes load even when no rows are set, so ImportValues must be assigned
            // before Init for the combos to be filled. With null or empty rows the combos keep
            // their current items.
            LoadFilter();
            if (mValues != null && mValues.Count > 0)
            {
                ClearValue();
                SetupCombos();
            }
        }

        /// <summary>
        /// Also runs when SetupCombos sets SelectedIndex in code and when Delete clears a box, so
        /// FilterChanged can already be true right after Init.
        /// </summary>
        private void OnFilterSettingsChange(object sender, EventArgs e)
        {
            mChanged = true;
        }

        private void OnCBoxKeyUp(object sender, KeyEventArgs e)
        {
            // The combos are drop-down lists with no text editing, so Delete is the only
            // key-driven way to clear a choice. CheckBox then refuses the resulting index of -1.
            if (e.KeyCode == Keys.Delete)
            {
                ((ComboBox)sender).SelectedIndex = -1;
            }
        }

        private void LoadFilter()
        {
            // Each second argument is the column index used when the key is absent. For example,
            // Monday falls back to column 16.
            mFilter.Department = AGS.Config.GetValue("/Main/RoutePlan/Import/Department", 0);
            mFilter.Seller = AGS.Config.GetValue("/Main/RoutePlan/Import/Seller", 1);
            mFilter.ClientID = AGS.Config.GetValue("/Main/RoutePlan/Import/ClientID", 12);
            mFilter.Name = AGS.Config.GetValue("/Main/RoutePlan/Import/Name", 7);
            mFilter.ShortName = AGS.Config.GetValue("/Main/RoutePlan/Import/ShortName", 6);
            mFilter.PostCode = AGS.Config.GetValue("/Main/RoutePlan/Import/PostCode", 9);
            mFilter.City = AGS.Config.GetValue("/Main/RoutePlan/Import/City", 8);
            mFilter.Street = AGS.Config.GetValue("/Main/RoutePlan/Import/Street", 10);
            mFilter.StreetNumber = AGS.Config.GetValue("/Main/RoutePlan/Import/StreetNumber", 11);
            mFilter.Monday = AGS.Config.GetValue("/Main/RoutePlan/Import/Monday", 16);
            mFilter.Tuesday = AGS.Config.GetValue("/Main/RoutePlan/Import/Tuesday", 17);
            mFilter.Wednesday = AGS.Config.GetValue("/Main/RoutePlan/Import/Wednesday", 18);
            mFilter.Thursday = AGS.Config.GetValue("/Main/RoutePlan/Import/Thursday", 19);
            mFilter.Friday = AGS.Config.GetValue("/Main/RoutePlan/Import/Friday", 20);
            mFilter.Saturday = AGS.Config.GetValue("/Main/RoutePlan/Import/Saturday", 21);
        }

        private void ClearValue()
        {
            List<string> row1 = mValues[0];
            // A trailing empty cell in the first row is taken to mean that every row has one. The
            // last cell of each row is then dropped, for example ["A","B",""] becomes ["A","B"].
            bool findLast = String.IsNullOrEmpty(row1[row1.Count - 1]);
            foreach (List<string> row in mValues)
            {
                if (findLast) row.RemoveAt(row.Count - 1);
                for (int i = 0; i < row.Count; i++)
                {
                    // Strips quotes, apostrophes, spaces and tabs from both ends of a cell, so
                    // "\"City\" " becomes City.
                    row[i] = row[i].Trim(new char[] { '"', ' ', '\t', '\'' });
                }
            }
        }

        private void SetupCombos()
        {
            // Every box gets the same list, so an item index equals a column index of the first
            // row.
            string[] values = mValues[0].ToArray();
            CBoxCity.Items.Clear(); CBoxCity.Items.AddRange(values);
            CBoxClientID.Items.Clear(); CBoxClientID.Items.AddRange(values);
            CBoxCz.Items.Clear(); CBoxCz.Items.AddRange(values);
            CBoxDepartment.Items.Clear(); CBoxDepartment.Items.AddRange(values);
            CBoxName.Items.Clear(); CBoxName.Items.AddRange(values);
            CBoxPn.Items.Clear(); CBoxPn.Items.AddRange(values);
            CBoxPostCode.Items.Clear(); CBoxPostCode.Items.AddRange(values);
            CBoxPt.Items.Clear(); CBoxPt.Items.AddRange(values);
            CBoxSeller.Items.Clear(); CBoxSeller.Items.AddRange(values);
            CBoxShortName.Items.Clear(); CBoxShortName.Items.AddRange(values);
            CBoxSo.Items.Clear(); CBoxSo.Items.AddRange(values);
            CBoxSr.Items.Clear(); CBoxSr.Items.AddRange(values);
            CBoxStreet.Items.Clear(); CBoxStreet.Items.AddRange(values);
            CBoxStreetNumber.Items.Clear(); CBoxStreetNumber.Items.AddRange(values);
            CBoxWt.Items.Clear(); CBoxWt.Items.AddRange(values);

            SelectFilter(CBoxCity, mFilter.City);
            SelectFilter(CBoxClientID, mFilter.ClientID);
            SelectFilter(CBoxCz, mFilter.Thursday);
            SelectFilter(CBoxDepartment, mFilter.Department);
            SelectFilter(CBoxName, mFilter.Name);
            SelectFilter(CBoxPn, mFilter.Monday);
            SelectFilter(CBoxPostCode, mFilter.PostCode);
            SelectFilter(CBoxPt, mFilter.Friday);
            SelectFilter(CBoxSeller, mFilter.Seller);
            SelectFilter(CBoxShortName, mFilter.ShortName);
            SelectFilter(CBoxSo, mFilter.Saturday);
            SelectFilter(CBoxSr, mFilter.Wednesday);
            SelectFilter(CBoxStreet, mFilter.Street);
            SelectFilter(CBoxStreetNumber, mFilter.StreetNumber);
            SelectFilter(CBoxWt, mFilter.Tuesday);
        }

        private void SelectFilter(ComboBox cBox, int index)
        {
            // Clearing the items has already removed any selection. An out-of-range stored index,
            // such as Saturday's default 21 for a ten-column file, therefore leaves the box with
            // nothing selected.
            if ((index >= 0) && (index < cBox.Items.Count))
            {
                cBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Boxes are checked in a fixed order, and the first failure shows a message and returns
        /// false. Fields checked before the failure have already been written into mFilter, but the
        /// caller's filter is updated only on success.
        /// </summary>
        internal bool CheckFilter(ImportFilter filter)
        {
            // Column indexes already claimed by earlier boxes, so that no column feeds two fields.
            List<int> selected = new List<int>();
            if (!CheckBox(CBoxDepartment, ref mFilter.Department, selected, LabelDepartment.Text)) return false;
            if (!CheckBox(CBoxSeller, ref mFilter.Seller, selected, LabelSeller.Text)) return false;
            if (!CheckBox(CBoxClientID, ref mFilter.ClientID, selected, LabelClientID.Text)) return false;
            if (!CheckBox(CBoxShortName, ref mFilter.ShortName, selected, LabelShortName.Text)) return false;
            if (!CheckBox(CBoxName, ref mFilter.Name, selected, LabelName.Text)) return false;
            if (!CheckBox(CBoxPostCode, ref mFilter.PostCode, selected, LabelPostCode.Text)) return false;
            if (!CheckBox(CBoxCity, ref mFilter.City, selected, LabelCity.Text)) return false;
            if (!CheckBox(CBoxStreet, ref mFilter.Street, selected, LabelStreet.Text)) return false;
            if (!CheckBox(CBoxStreetNumber, ref mFilter.StreetNumber, selected, LStreetNumber.Text)) return false;
            if (!CheckBox(CBoxPn, ref mFilter.Monday, selected, LabelPn.Text)) return false;
            if (!CheckBox(CBoxWt, ref mFilter.Tuesday, selected, LabelWt.Text)) return false;
            if (!CheckBox(CBoxSr, ref mFilter.Wednesday, selected, LabelSr.Text)) return false;
            if (!CheckBox(CBoxCz, ref mFilter.Thursday, selected, LabelCz.Text)) return false;
            if (!CheckBox(CBoxPt, ref mFilter.Friday, selected, LabelPt.Text)) return false;
            if (!CheckBox(CBoxSo, ref mFilter.Saturday, selected, LabelSo.Text)) return false;
            filter.Copy(mFilter);
            return true;
        }

        private bool CheckBox(ComboBox cBox, ref int index, List<int> selected, string name)
        {
            if (cBox.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(
                    String.Format(
                    LC.Localizer["RoutePlan.SelectImportFilter"],
                    name),
                    LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Hand
                    );
                return false;
            }
            // For example, if Department took column 0 and Seller also picks column 0, the check
            // fails at Seller, and the message names Seller's label.
            if (selected.Contains(cBox.SelectedIndex))
            {
                TorlafenMessageBox.Show(
                    String.Format(
                    LC.Localizer["RoutePlan.ImportFilterSelected"],
                    name),
                    LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Hand
                    );
                return false;
            }
            // Written through ref straight into the field of mFilter that the caller passed.
            index = cBox.SelectedIndex;
            selected.Add(index);
            return true;
        }

        /// <summary>
        /// Gets or sets file to import values.
        /// </summary>
        public List<List<string>> ImportValues
        {
            get { return mValues; }
            set { mValues = value; }
        }

        private bool mChanged;
        /// <summary>
        /// Determines whether an import filter has changed.
        /// </summary>
        public bool FilterChanged
        {
            get { return mChanged; }
            set { mChanged = value; }
        }

        /// <summary>
        /// Forwards to the control's own Name property.
        /// </summary>
        string ICanvas.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }
    }
}
