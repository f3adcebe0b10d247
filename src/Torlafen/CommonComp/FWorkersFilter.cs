/*
 * Lets the user tick several workers in a modal dialog. On Load, ReadWorkers turns the workers
 * cache into the sorted mWorkers list, and FillGrid shows the part of it whose names match the
 * search box. Each grid row's Tag points back to its WorkerSearchObj, and GetSelectedWorkers reads
 * the ticks through those Tags. SetIDs and NotCheckableCellTooltipText have to be set before the
 * form loads, because only the Load handler reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Modal picker of several workers from a filterable list, each shown with a second line (the
    /// job or the e-mail). Workers whose ids were given to SetIDs are left off the list; a worker
    /// without an e-mail cannot be ticked and shows NotCheckableCellTooltipText. Read
    /// GetSelectedWorkers after DialogResult.OK.
    /// </summary>
    public class FWorkersFilter : Form, ILocalizable
    {
        /// <summary>What the second line of a worker shows.</summary>
        public enum ESecondRow
        {
            Jobs,
            Email
        }

        /// <summary>
        /// Fixed at construction; it decides whether Desc is the e-mail or the job name.
        /// </summary>
        private readonly ESecondRow mSecondRow;
        /// <summary>
        /// Read only by ReadWorkers on Load, so SetIDs called after the form is shown has no
        /// effect.
        /// </summary>
        private List<int> mSkipIds = new List<int>();
        /// <summary>
        /// The full list behind the grid. FillGrid reuses the same instances on every refill, so
        /// TBoxFilter_TextChanged can match earlier ticks to the new rows.
        /// </summary>
        private List<WorkerSearchObj> mWorkers = new List<WorkerSearchObj>();

        private Panel panel1;
        private TextBox TBoxFilter;
        private Label LabelFind;
        private DataGridView Grid;
        private DataGridViewCheckBoxColumn ColCheck;
        private DataGridViewTextBoxColumn ColWorker;
        private OkCancelLogo okCancelLogo1;

        /// <summary>Tooltip of the tick box of a worker that cannot be ticked.</summary>
        public string NotCheckableCellTooltipText { get; set; }

        public FWorkersFilter(ESecondRow secondRow)
        {
            mSecondRow = secondRow;
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["CardFiles.WorkerChoice"];
            LabelFind.Text = LC.Localizer["Common.Search_"];
        }

        /// <summary>Ids of the workers chosen already, which the list leaves out.</summary>
        public void SetIDs(List<int> ids)
        {
            mSkipIds = ids == null ? new List<int>() : new List<int>(ids);
        }

        /// <summary>Unticks every worker and clears the search text.</summary>
        public void ClearSelected()
        {
            // Setting Text raises TextChanged, which rebuilds the grid with every worker. The loop
            // then unticks them all.
            TBoxFilter.Text = "";
            foreach (DataGridViewRow row in Grid.Rows)
                row.Cells[0].Value = false;
        }

        /// <summary>The ticked workers, in the order of the list.</summary>
        public List<WorkerSearchObj> GetSelectedWorkers()
        {
            // true.Equals is false for a null or non-bool cell value. Only rows now shown count,
            // so ticked workers hidden by the filter are not returned.
            return Grid.Rows.Cast<DataGridViewRow>()
                .Where(r => true.Equals(r.Cells[0].Value))
                .Select(r => (WorkerSearchObj)r.Tag).ToList();
        }

        /// <summary>Reads the active workers from the cache, without those given to SetIDs.</summary>
        private void ReadWorkers()
        {
            mWorkers.Clear();
            // With no workers cache the list stays empty and the grid shows nothing.
            WorkersCache workers = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
            if (workers == null)
                return;
            // Without the appointments cache every job is missing, so each worker shows "-".
            AppointmentsCache jobs = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Appointments) as AppointmentsCache;
            foreach (WorkerCacheObj w in workers.Items.OrderBy(x => x.LastName).ThenBy(x => x.Name))
            {
                if (w.IsArchived || mSkipIds.Contains(w.Index))
                    continue;
                string desc;
                if (mSecondRow == ESecondRow.Email)
                    desc = w.Email;
                else
                {
                    AppointmentObj job = jobs == null ? null : jobs.TryGetItem(w.IdAppointment);
                    desc = job == null ? null : job.Name;
                }
                // A missing description is drawn in red by FillGrid. In Email mode such a worker
                // also gets "e-mail: -" and, through Checkable, a read-only tick box.
                bool defaultDesc = string.IsNullOrEmpty(desc);
                mWorkers.Add(new WorkerSearchObj
                {
                    Obj = w,
                    Name = string.Format("{0} {1}", w.LastName, w.Name).Trim(),
                    Desc = defaultDesc ? (mSecondRow == ESecondRow.Email ? "e-mail: -" : "-") : desc.Trim(),
                    DefaultDesc = defaultDesc
                });
            }
        }

        /// <summary>
        /// The test always uses the e-mail, even in Jobs mode.
        /// </summary>
        private static bool Checkable(WorkerSearchObj worker)
        {
            WorkerCacheObj w = worker.Obj as WorkerCacheObj;
            return w != null && !string.IsNullOrEmpty(w.Email);
        }

        /// <summary>Shows the workers whose name contains the search text.</summary>
        private void FillGrid()
        {
            // Matching is a case-insensitive substring test on Name only. The mask " kow " becomes
            // "kow" and keeps "Kowalski Jan".
            string mask = TBoxFilter.Text.Trim().ToLower();
            Grid.Rows.Clear();
            foreach (WorkerSearchObj worker in mWorkers)
            {
                if (mask.Length > 0 && !worker.Name.ToLower().Contains(mask))
                    continue;
                int i = Grid.Rows.Add(1);
                DataGridViewRow row = Grid.Rows[i];
                row.Cells[0].Value = false;
                // The text cell is replaced by a RecipientCell that draws the name and the
                // description, the description in gray or red.
                row.Cells[1] = new RecipientCell(worker.Name, worker.Desc, worker.DefaultDesc ? Color.Red : Color.Gray);
                if (!Checkable(worker))
                {
                    row.Cells[0].ReadOnly = true;
                    row.Cells[0].ToolTipText = NotCheckableCellTooltipText;
                }
                row.Tag = worker;
            }
        }

        private void FWorkersFilter_Load(object sender, EventArgs e)
        {
            ReadWorkers();
            FillGrid();
        }

        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // Ticks are kept only for the rows still shown.
            List<WorkerSearchObj> ticked = GetSelectedWorkers();
            // FillGrid resets every tick to false, so the ticks are saved first.
            FillGrid();
            foreach (DataGridViewRow row in Grid.Rows)
                if (ticked.Contains((WorkerSearchObj)row.Tag))
                    row.Cells[0].Value = true;
        }

        private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A click on a tick box is committed at once, so GetSelectedWorkers sees it.
            if (Grid.IsCurrentCellDirty)
                Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Grid is added before panel1 and okCancelLogo1. Docking lays out the later-added controls
        /// first, so the filled grid takes the space between the top panel and the bottom bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.TBoxFilter = new TextBox();
            this.LabelFind = new Label();
            this.Grid = new DataGridView();
            this.ColCheck = new DataGridViewCheckBoxColumn();
            this.ColWorker = new DataGridViewTextBoxColumn();
            this.okCancelLogo1 = new OkCancelLogo();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.LabelFind);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(350, 28);
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxFilter.Location = new Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new Size(285, 20);
            this.TBoxFilter.TabIndex = 0;
            this.TBoxFilter.TextChanged += new EventHandler(this.TBoxFilter_TextChanged);
            // 
            // LabelFind
            // 
            this.LabelFind.AutoSize = true;
            this.LabelFind.Location = new Point(5, 7);
            this.LabelFind.Name = "LabelFind";
            this.LabelFind.Text = "Szukaj:";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = Color.White;
            this.Grid.ColumnHeadersVisible = false;
            this.Grid.Columns.AddRange(new DataGridViewColumn[] { this.ColCheck, this.ColWorker });
            this.Grid.Dock = DockStyle.Fill;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowTemplate.Height = 40;
            this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Grid.TabIndex = 1;
            this.Grid.CurrentCellDirtyStateChanged += new EventHandler(this.Grid_CurrentCellDirtyStateChanged);
            // 
            // ColCheck
            // 
            this.ColCheck.Name = "ColCheck";
            this.ColCheck.Width = 30;
            // 
            // ColWorker
            // 
            this.ColWorker.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColWorker.Name = "ColWorker";
            this.ColWorker.ReadOnly = true;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = DockStyle.Bottom;
            this.okCancelLogo1.MinimumSize = new Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new Size(350, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FWorkersFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 470);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWorkersFilter";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybierz pracowników";
            this.Load += new EventHandler(this.FWorkersFilter_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
