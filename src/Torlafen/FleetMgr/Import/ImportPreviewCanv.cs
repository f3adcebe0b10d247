/*
 * Turns the data rows into import records and lets the user untick rows before saving. Init reads
 * each row through the column indices of ImportFilter and drops rows whose record-filter value has
 * no expense type. Parse then finds the vehicle and worker and reads the date, quantity, cost and
 * counter. Records that come out Ok are also checked against the database. AddToList shows each
 * record ticked if it can be saved, and Check hands all records on, marking unticked savable ones
 * Skiped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils.CommonClasses.Solrinia.Models;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;

namespace Torlafen.FleetMgr.Import
{
    /// <summary>
    /// Wizard page that turns the data rows into records through the column mapping, finds each
    /// record's vehicle (fuel card, else registration number) and worker, marks what cannot be
    /// saved or is already in the database, and shows the result. Unticking a row skips it.
    /// </summary>
    internal class ImportPreviewCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Sheet rows as strings, with the header in row 0.
        /// </summary>
        private List<List<string>> mValues;
        /// <summary>
        /// Column indices of the mapped fields, with -1 for a field left unmapped, plus the typed
        /// record-filter values.
        /// </summary>
        private ImportFilter mFilter;
        private List<ImportRecord> mPreview = new List<ImportRecord>();

        private ListView LvRecords;

        public ImportPreviewCanv()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            LvRecords.Columns[0].Text = LC.Localizer["FleetMgr.RecordNumber"];
            LvRecords.Columns[1].Text = LC.Localizer["FleetMgr.LabelFuelCard"];
            LvRecords.Columns[2].Text = LC.Localizer["FleetMgr.LabelVehicleRegNum"];
            LvRecords.Columns[3].Text = LC.Localizer["FleetMgr.LabelRefuelDateTime"];
            LvRecords.Columns[4].Text = LC.Localizer["FleetMgr.LabelRefuelValue"];
            LvRecords.Columns[5].Text = LC.Localizer["FleetMgr.LabelRefuelCosts"];
            LvRecords.Columns[6].Text = LC.Localizer["FleetMgr.LabelCounterState"];
            LvRecords.Columns[7].Text = LC.Localizer["FleetMgr.RecordState"];
        }

        /// <summary>
        /// Rebuilds the records from ImportValues and ImportFilter; does nothing until the date and
        /// value columns are mapped.
        /// </summary>
        public void Init()
        {
            // Clearing comes before the checks, so an incomplete mapping leaves an empty preview
            // rather than a stale one.
            mPreview.Clear();
            LvRecords.Items.Clear();
            // Needs a header, at least one data row, and the date and value columns mapped.
            if (mValues == null || mValues.Count < 2 || mFilter == null || mFilter.RefuelDateTime < 0 || mFilter.RefuelValue < 0)
                return;

            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            WorkersCache workers = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
            // With no cache there is no finder, and every record then fails the vehicle lookup.
            var finder = moCache != null ? moCache.VehicleFinder : null;

            for (int i = 1; i < mValues.Count; i++)
            {
                List<string> row = mValues[i];
                ImportRecord rec = new ImportRecord();
                // The number is the row's index in the sheet, counting the header as 0, so the
                // first data row is 1; rows dropped below leave gaps in the numbering.
                rec.RecordNumber = i;
                // Rows whose record-filter value got no expense type are not imported.
                if (mFilter.Filter >= 0)
                {
                    // Matched by exact name against the values typed on the cost types page.
                    FilterItem item = mFilter.FilterValues.Find(f => f.Name == row[mFilter.Filter]);
                    if (item == null || item.IdType < 0)
                        continue;
                    rec.ExpenseType = (FMExpenseTypes)item.IdType;
                    // Only a positive tag id is kept; the "none" choice is -1.
                    if (item.IdTag > 0)
                        rec.ExpenseTag = item.IdTag;
                    rec.ExpenseName = item.Name;
                }
                // Unmapped columns read as empty strings.
                rec.FuelCard = Cell(row, mFilter.FuelCard);
                rec.VehicleRegNum = Cell(row, mFilter.VehicleRegNum);
                rec.Invoice = Cell(row, mFilter.Invoice);
                rec.Worker = Cell(row, mFilter.Worker);
                rec.ExpenseDescription = Cell(row, mFilter.ExpenseDescription);
                rec.State = Parse(rec, row, finder, workers);
                if (rec.State == ImportRecordStatus.Ok)
                {
                    // CostExists can move State away from Ok, and the next check relies on that.
                    BaseImport.CostExists(rec);
                    // Checked only while the cost is new: CounterExists would overwrite RefuelExist.
                    if (rec.State == ImportRecordStatus.Ok && rec.CounterState.HasValue)
                        BaseImport.CounterExists(rec);
                }
                mPreview.Add(rec);
                AddToList(rec);
            }
        }

        /// <summary>
        /// Hands the records to the save page; ticked-off rows become Skiped. Refused when no record
        /// would be saved.
        /// </summary>
        internal bool Check(List<ImportRecord> records)
        {
            // Every record is handed on in list order, including those that cannot be saved, each
            // with its own state.
            records.Clear();
            int ok = 0;
            foreach (ListViewItem li in LvRecords.Items)
            {
                ImportRecord rec = (ImportRecord)li.Tag;
                // Example: an Ok row ticked, an Ok row unticked and a VehicleNotFound row give ok
                // = 1; the second becomes Skiped and the third keeps its state.
                bool savable = rec.State == ImportRecordStatus.Ok || rec.State == ImportRecordStatus.CounterStateExist;
                if (savable && !li.Checked)
                    rec.State = ImportRecordStatus.Skiped;
                else if (savable)
                    ok++;
                records.Add(rec);
            }
            if (ok == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoRecordsToImport"], LC.Localizer["FleetMgr.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        private ImportRecordStatus Parse(ImportRecord rec, List<string> row, Torlafen.Utils.CommonClasses.Solrinia.DefaultSolriniaVehicleFinder finder, WorkersCache workers)
        {
            // The finder gets both the card and the registration number.
            IVehicleDto vehicle = finder != null ? finder.Find(rec.FuelCard, rec.VehicleRegNum) : null;
            if (vehicle == null)
                return mFilter.VehicleRegNum < 0 ? ImportRecordStatus.InvalidFuelCard : ImportRecordStatus.VehicleNotFound;
            rec.IdMeasureObject = vehicle.IdMo;

            // The time may stand in its own column; it is then joined to the date.
            string date = Cell(row, mFilter.RefuelDateTime);
            if (mFilter.RefuelTime >= 0)
                date += " " + Cell(row, mFilter.RefuelTime);
            DateTime dt;
            // Tried first with the current culture and then with the invariant one; local time is
            // assumed when the text carries no zone.
            if (!DateTime.TryParse(date, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out dt)
                && !DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out dt))
                return ImportRecordStatus.RefuelDateFail;
            rec.RefuelDate = dt;

            double val;
            // The quantity is required, so a bad value fails the record.
            if (!ParseNumber(Cell(row, mFilter.RefuelValue), out val))
                return ImportRecordStatus.RefuelValueFail;
            rec.RefuelValue = val;

            double num;
            // Cost and counter are optional: an unmapped column or an unparsable cell leaves them
            // unset without failing the record.
            if (mFilter.RefuelCosts >= 0 && ParseNumber(Cell(row, mFilter.RefuelCosts), out num))
                rec.RefuelCosts = num;
            if (mFilter.CounterState >= 0 && ParseNumber(Cell(row, mFilter.CounterState), out num))
                rec.CounterState = (int)Math.Round(num);

            // The worker is matched against each worker's trimmed text, ignoring case; the first
            // match wins, and no match still leaves the record Ok.
            if (workers != null && rec.Worker.Length > 0)
            {
                foreach (WorkerCacheObj w in workers.Items)
                {
                    if (string.Equals(w.ToString().Trim(), rec.Worker, StringComparison.CurrentCultureIgnoreCase))
                    {
                        rec.IdWorker = w.Index;
                        break;
                    }
                }
            }
            return ImportRecordStatus.Ok;
        }

        /// <summary>Accepts both a comma and a point as the decimal mark.</summary>
        private static bool ParseNumber(string text, out double val)
        {
            // Spaces are removed and a comma becomes a point, so "1 234,50" reads as 1234.5.
            return double.TryParse(text.Replace(" ", "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
        }

        private static string Cell(List<string> row, int idx)
        {
            // A short row or a null cell gives an empty string, so callers never get null.
            return idx >= 0 && idx < row.Count && row[idx] != null ? row[idx].Trim() : "";
        }

        private void AddToList(ImportRecord rec)
        {
            ListViewItem li = new ListViewItem(rec.RecordNumber.ToString());
            li.SubItems.Add(rec.FuelCard);
            li.SubItems.Add(rec.VehicleRegNum);
            li.SubItems.Add(rec.RefuelDate.HasValue ? rec.RefuelDate.Value.ToString("yyyy-MM-dd HH:mm") : "");
            li.SubItems.Add(rec.RefuelValue.HasValue ? rec.RefuelValue.Value.ToString("F2") : "");
            li.SubItems.Add(rec.RefuelCosts.HasValue ? rec.RefuelCosts.Value.ToString("F2") : "");
            li.SubItems.Add(rec.CounterState.HasValue ? rec.CounterState.Value.ToString() : "");
            // The state text uses the key FleetMgr.ImportState followed by the enum name.
            li.SubItems.Add(LC.Localizer != null ? LC.Localizer["FleetMgr.ImportState" + rec.State] : rec.State.ToString());
            // Only records that can be saved start ticked; ticking any other record changes
            // nothing in Check.
            li.Checked = rec.State == ImportRecordStatus.Ok || rec.State == ImportRecordStatus.CounterStateExist;
            li.Tag = rec;
            LvRecords.Items.Add(li);
        }

        #region properties
        /// <summary>
        /// Both properties must be set before Init, which returns early while either is missing.
        /// </summary>
        public List<List<string>> ImportValues { get { return mValues; } set { mValues = value; } }
        internal ImportFilter ImportFilter { get { return mFilter; } set { mFilter = value; } }
        #endregion

        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        /// <summary>
        /// The column order must match the indices used in Localize and the subitem order in
        /// AddToList.
        /// </summary>
        private void InitializeComponent()
        {
            this.LvRecords = new ListView();
            this.SuspendLayout();
            this.LvRecords.CheckBoxes = true;
            this.LvRecords.Dock = DockStyle.Fill;
            this.LvRecords.FullRowSelect = true;
            this.LvRecords.Name = "LvRecords";
            this.LvRecords.View = View.Details;
            this.LvRecords.Columns.Add("Nr", 50);
            this.LvRecords.Columns.Add("Karta", 120);
            this.LvRecords.Columns.Add("Nr rej.", 100);
            this.LvRecords.Columns.Add("Data", 120);
            this.LvRecords.Columns.Add("Ilość", 80);
            this.LvRecords.Columns.Add("Koszt", 80);
            this.LvRecords.Columns.Add("Licznik", 80);
            this.LvRecords.Columns.Add("Stan", 200);
            this.Controls.Add(this.LvRecords);
            this.Name = "ImportPreviewCanv";
            this.Size = new System.Drawing.Size(1064, 397);
            this.ResumeLayout(false);
        }
    }
}
