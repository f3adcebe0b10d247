/*
 * FillTable turns each prepared row into a list line showing its file row, key, paired vehicle,
 * number of changed fields and status. It keeps the list it was given as ImportList. The change
 * count comes from comparing vehOld with vehNew through Compare, so a row without both counts
 * zero.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Cars.ImportCars
{
    /// <summary>
    /// Wizard page that shows the prepared rows before the import: the file's key, the vehicle it
    /// was paired with, how it was paired and how many fields change. ImportList is what the
    /// summary page imports.
    /// </summary>
    internal class ImportPreviewCanv : UserControl, ILocalizable, ICanvas
    {
        private List<ImportCarData> mItems = new List<ImportCarData>();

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
            // Only the first and last headers are localized; the others keep the texts set in
            // InitializeComponent.
            LvRecords.Columns[0].Text = LC.Localizer["FleetMgr.RecordNumber"];
            LvRecords.Columns[4].Text = LC.Localizer["FleetMgr.RecordState"];
        }

        public void Init()
        {
        }

        public void FillTable(List<ImportCarData> items)
        {
            // A null list becomes empty, so ImportList is never null after FillTable.
            mItems = items ?? new List<ImportCarData>();
            LvRecords.Items.Clear();
            foreach (ImportCarData item in mItems)
            {
                ListViewItem li = new ListViewItem(item.FileRowIndex.ToString());
                li.SubItems.Add(item.FileKeyText);
                li.SubItems.Add(item.vehOld != null ? item.vehOld.UniqName : "");
                int changes = 0;
                if (item.vehOld != null && item.vehNew != null)
                {
                    AuditTrail trail = item.vehOld.Compare(item.vehNew);
                    if (trail != null && trail.ParamList != null)
                        changes = trail.ParamList.Count;
                }
                li.SubItems.Add(changes.ToString());
                li.SubItems.Add(item.ConnectStatus.ToString());
                // The row is kept in Tag, so a selected line leads back to its ImportCarData.
                li.Tag = item;
                LvRecords.Items.Add(li);
            }
        }

        public List<ImportCarData> ImportList
        {
            // This is the same list that was given to FillTable, with rows of every status
            // included.
            get { return mItems; }
        }

        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        private void InitializeComponent()
        {
            this.LvRecords = new ListView();
            this.SuspendLayout();
            this.LvRecords.Dock = DockStyle.Fill;
            this.LvRecords.FullRowSelect = true;
            this.LvRecords.Name = "LvRecords";
            this.LvRecords.View = View.Details;
            this.LvRecords.Columns.Add("Nr", 50);
            this.LvRecords.Columns.Add("Klucz", 150);
            this.LvRecords.Columns.Add("Pojazd", 200);
            this.LvRecords.Columns.Add("Zmiany", 80);
            this.LvRecords.Columns.Add("Stan", 150);
            this.Controls.Add(this.LvRecords);
            this.Name = "ImportPreviewCanv";
            this.Size = new System.Drawing.Size(1064, 397);
            this.ResumeLayout(false);
        }
    }
}
