/*
 * The constructor reflects over the public fields of BaseVehicleEx and adds a label and a combo
 * box for each plain field with a Ref label. Init with the file's rows refills every combo from
 * the header row and preselects a matching header; Init with the two options only stores them.
 * PrepareImportData then reads all vehicles and pairs each data row with a vehicle by the key
 * column. It copies the mapped cells into a fresh copy of that vehicle through TryParse.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Cars.ImportCars
{
    /// <summary>
    /// Wizard page that maps the columns of the imported file (header row first) to the vehicle's
    /// own fields, named by their Ref labels; a header equal to a label is chosen for it at once.
    /// PrepareImportData pairs each data row with the vehicle of the same VIN or registration
    /// number and builds the changed copy of it.
    /// </summary>
    internal class ImportFilterCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// The imported file's rows as lists of cells; row 0 is the header, the rest are data.
        /// </summary>
        private List<List<string>> mValues;
        private bool mIdByVin;
        private bool mReplaceData;
        /// <summary>
        /// mFields[i] is the field that mCombos[i] maps, and that combo's SelectedIndex is the file
        /// column, or -1 for none.
        /// </summary>
        private readonly List<FieldInfo> mFields = new List<FieldInfo>();
        private readonly List<ComboBox> mCombos = new List<ComboBox>();

        private Label LabelInfo;
        private TableLayoutPanel Table;

        public ImportFilterCanv()
        {
            InitializeComponent();
            // Only plain values are imported: dictionary ids, lists and the record's id are not.
            foreach (FieldInfo fi in typeof(BaseVehicleEx).GetFields())
            {
                RefAttribute attr = Attribute.GetCustomAttribute(fi, typeof(RefAttribute)) as RefAttribute;
                // Fields tied to a cache or another type, of a type TryParse cannot handle, or
                // named IdMOType are left out.
                if (attr == null || attr.TypeCache != null || attr.Type != null || !IsPlain(fi.FieldType) || fi.Name == "IdMOType")
                    continue;
                mFields.Add(fi);
                ComboBox combo = new ComboBox();
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Width = 300;
                combo.KeyUp += OnCBoxKeyUp;
                Label label = new Label();
                label.AutoSize = true;
                label.Text = attr.Name;
                label.Anchor = AnchorStyles.Left;
                // mCombos.Count before the add is the table row, so each label and its combo share
                // a row.
                Table.Controls.Add(label, 0, mCombos.Count);
                Table.Controls.Add(combo, 1, mCombos.Count);
                mCombos.Add(combo);
            }
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                LabelInfo.Text = LC.Localizer["FleetMgr.LabelDataDesc"];
        }

        public void Init()
        {
        }

        /// <summary>
        /// A new file: the column lists are built again from its header row.
        /// </summary>
        public void Init(List<List<string>> values, bool idByVin, bool replaceData)
        {
            mValues = values;
            Init(idByVin, replaceData);
            // With no rows, the combos keep the items of the previous file.
            if (mValues == null || mValues.Count == 0)
                return;
            List<string> header = mValues[0];
            for (int i = 0; i < mCombos.Count; i++)
            {
                ComboBox combo = mCombos[i];
                combo.Items.Clear();
                combo.Items.AddRange(header.ToArray());
                string name = ((RefAttribute)Attribute.GetCustomAttribute(mFields[i], typeof(RefAttribute))).Name;
                // Headers are trimmed and compared with the label ignoring case, so a header "
                // Model " is chosen for the label "model"; no match gives -1, an empty choice.
                combo.SelectedIndex = header.FindIndex(h => string.Equals((h ?? "").Trim(), name, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// The same file: only the identification and overwrite options change.
        /// </summary>
        public void Init(bool idByVin, bool replaceData)
        {
            mIdByVin = idByVin;
            mReplaceData = replaceData;
        }

        /// <summary>
        /// The column of the identifying field (VIN or registration number) must be chosen.
        /// </summary>
        public bool CheckData()
        {
            return KeyColumn() >= 0;
        }

        /// <summary>
        /// One item a data row: OkOneCar with the vehicle found and its copy holding the file's
        /// values, else None or ToManyCars. Without overwriting only empty fields are filled.
        /// </summary>
        public List<ImportCarData> PrepareImportData()
        {
            List<ImportCarData> items = new List<ImportCarData>();
            // A header row alone, or no file at all, yields no items.
            if (mValues == null || mValues.Count < 2)
                return items;
            // A failed read is treated as no vehicles, so every row ends as None.
            List<BaseVehicleEx> vehicles = BaseVehicleEx.ReadList() ?? new List<BaseVehicleEx>();
            int key = KeyColumn();
            for (int row = 1; row < mValues.Count; row++)
            {
                List<string> cells = mValues[row];
                ImportCarData item = new ImportCarData();
                item.rowDataFromFile = cells;
                // FileRowIndex counts the header as 0, so the first data row is 1.
                item.FileRowIndex = row;
                item.FileKeyText = Cell(cells, key);
                // Archived vehicles never match, and an empty key cell matches nothing, even a
                // vehicle whose key is also empty.
                List<BaseVehicleEx> found = vehicles.FindAll(v => !v.Archived && item.FileKeyText.Length > 0
                    && string.Equals(KeyOf(v), item.FileKeyText, StringComparison.CurrentCultureIgnoreCase));
                if (found.Count == 0)
                    item.ConnectStatus = EConnectStatus.None;
                else if (found.Count > 1)
                    item.ConnectStatus = EConnectStatus.ToManyCars;
                else
                {
                    item.ConnectStatus = EConnectStatus.OkOneCar;
                    item.vehOld = found[0];
                    // The vehicle is read again so that vehOld keeps the stored values for
                    // comparison; if that read returns nothing, vehNew stays null and the status
                    // is still OkOneCar.
                    item.vehNew = BaseVehicleEx.ReadVehicle(found[0].IdMeasureObject.Value);
                    if (item.vehNew != null)
                        Apply(item.vehNew, cells);
                }
                items.Add(item);
            }
            return items;
        }

        private void Apply(BaseVehicleEx veh, List<string> cells)
        {
            for (int i = 0; i < mFields.Count; i++)
            {
                int col = mCombos[i].SelectedIndex;
                if (col < 0)
                    continue;
                FieldInfo fi = mFields[i];
                string text = Cell(cells, col);
                // An empty cell never clears a field; without overwriting, a field that already
                // holds a value is kept.
                if (text.Length == 0 || (!mReplaceData && !IsEmpty(fi.GetValue(veh))))
                    continue;
                object value;
                // Text that does not parse for the field's type leaves the field unchanged.
                if (TryParse(fi.FieldType, text, out value))
                    fi.SetValue(veh, value);
            }
        }

        private int KeyColumn()
        {
            string name = mIdByVin ? "Vin" : "RegistrationNr";
            int idx = mFields.FindIndex(f => f.Name == name);
            // Returns -1 when the key field is not offered or has no column chosen; CheckData then
            // fails and every row would end as None.
            return idx >= 0 ? mCombos[idx].SelectedIndex : -1;
        }

        private string KeyOf(BaseVehicleEx veh)
        {
            SqlString key = mIdByVin ? veh.Vin : veh.RegistrationNr;
            return key.IsNull ? "" : key.Value.Trim();
        }

        private static string Cell(List<string> row, int idx)
        {
            // Out-of-range columns and null cells give an empty string; spaces are trimmed before
            // quotes, so a cell of  "AB12"  becomes AB12.
            return idx >= 0 && idx < row.Count && row[idx] != null ? row[idx].Trim().Trim('"') : "";
        }

        private static bool IsPlain(Type t)
        {
            return t == typeof(string) || t == typeof(int?) || t == typeof(bool?) || t == typeof(DateTime?)
                || t == typeof(SqlString) || t == typeof(SqlInt32) || t == typeof(SqlInt16) || t == typeof(SqlByte)
                || t == typeof(SqlDouble) || t == typeof(SqlDateTime);
        }

        private static bool IsEmpty(object value)
        {
            if (value == null)
                return true;
            INullable n = value as INullable;
            if (n != null)
                return n.IsNull || (value is SqlString && ((SqlString)value).Value.Trim().Length == 0);
            return value is string && ((string)value).Trim().Length == 0;
        }

        /// <summary>Numbers take a comma or a point; dates the known formats; flags 1/0, true/false, tak/nie.</summary>
        private static bool TryParse(Type t, string text, out object value)
        {
            value = null;
            double num;
            // Spaces are removed and a comma becomes a point before invariant parsing, so "1
            // 234,5" reads as 1234.5.
            bool isNum = double.TryParse(text.Replace(" ", "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out num);
            DateTime date;
            if (t == typeof(string)) value = text;
            else if (t == typeof(SqlString)) value = new SqlString(text);
            else if (t == typeof(int?)) { if (isNum) value = (int?)(int)Math.Round(num); }
            else if (t == typeof(SqlInt32)) { if (isNum) value = new SqlInt32((int)Math.Round(num)); }
            else if (t == typeof(SqlInt16)) { if (isNum) value = new SqlInt16((short)Math.Round(num)); }
            else if (t == typeof(SqlByte)) { if (isNum) value = new SqlByte((byte)Math.Round(num)); }
            else if (t == typeof(SqlDouble)) { if (isNum) value = new SqlDouble(num); }
            else if (t == typeof(DateTime?) || t == typeof(SqlDateTime))
            {
                // TryParseExtra is tried first; DateTime.TryParse with the current culture is used
                // only when it fails.
                if (new DateTime().TryParseExtra(text, out date) || DateTime.TryParse(text, out date))
                    value = t == typeof(SqlDateTime) ? (object)new SqlDateTime(date) : (DateTime?)date;
            }
            else if (t == typeof(bool?))
            {
                string s = text.ToLowerInvariant();
                // Case is ignored, so TAK is true; any other text gives no value and the field is
                // skipped.
                if (s == "1" || s == "true" || s == "tak") value = (bool?)true;
                else if (s == "0" || s == "false" || s == "nie") value = (bool?)false;
            }
            return value != null;
        }

        private void OnCBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Delete clears the choice of a column.
            if (e.KeyCode == Keys.Delete)
                ((ComboBox)sender).SelectedIndex = -1;
        }

        #region properties
        /// <summary>
        /// Setting ImportValues replaces the rows without refilling the combos, unlike Init.
        /// </summary>
        public List<List<string>> ImportValues { get { return mValues; } set { mValues = value; } }
        #endregion

        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        private void InitializeComponent()
        {
            this.LabelInfo = new Label();
            this.Table = new TableLayoutPanel();
            this.SuspendLayout();
            this.LabelInfo.Dock = DockStyle.Top;
            this.LabelInfo.Height = 24;
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Text = "Przypisz kolumny pliku do pól pojazdu";
            this.Table.AutoSize = true;
            this.Table.ColumnCount = 2;
            this.Table.Dock = DockStyle.Top;
            this.Table.Name = "Table";
            this.Controls.Add(this.Table);
            this.Controls.Add(this.LabelInfo);
            this.AutoScroll = true;
            this.Name = "ImportFilterCanv";
            this.Size = new System.Drawing.Size(1064, 397);
            this.ResumeLayout(false);
        }
    }
}
