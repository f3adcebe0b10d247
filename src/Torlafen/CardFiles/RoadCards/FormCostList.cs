/*
 * Lists road-card cost numbers in a virtual-mode grid and lets the user add, delete, import,
 * export and search them through CostProvider. Loads run on the BackgroundWorker: each loader
 * stores a WorkerActions pair in _workerActions, then Worker_DoWork and Worker_RunWorkerCompleted
 * dispatch to whichever pair was stored last. A finished load replaces content, and the grid pulls
 * cell values from that list on demand. Add, delete and import call the provider synchronously,
 * then start a filtered reload. Typing in the search box restarts a 500 ms timer, and the timer's
 * tick triggers that same reload.
 */
using Torlafen.BaseForms;
using Torlafen.CardFiles.RoadCards.RoadCardCosts;
using Torlafen.CardFiles.RoadCards.RoadCardImport;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCards;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FentaTo.Log;
using WebApiLibrary.Exceptions;

namespace Torlafen.CardFiles.RoadCards
{
    public partial class FormCostList : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Backing list for the virtual grid; Grid.RowCount must always equal its Count, so it is
        /// changed only next to a RowCount update.
        /// </summary>
        private IList<CostDto> content = new List<CostDto>();
        private readonly IRoadCardCostProvider CostProvider;
        /// <summary>
        /// Callbacks for the load currently running; it must be set before Worker.RunWorkerAsync
        /// because both worker handlers read it.
        /// </summary>
        private WorkerActions _workerActions;

        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return base.Icon; }
        }

        /// <summary>
        /// No extra images are supplied to the plugin host.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public FormCostList()
        {
            InitializeComponent();
            CostProvider = RoadCardCostProvider.GetInstance();

            DoubleBuffered = true;
        }

        public void Localize()
        {
            Grid.Refresh();
        }

        public bool InitContent()
        {
            // Starts an unfiltered background load; the grid stays empty until it completes.
            BeginLoadAllCosts();

            LayoutSearchBox();

            return true;
        }

        /// <summary>
        /// Runs on the worker thread. Queries shorter than three characters fall back to the full
        /// list, so "ab" returns every cost while "abc" asks the provider to search by number.
        /// </summary>
        private IEnumerable<CostDto> LoadFilteredCosts(string query)
        {
            if (query.Length >= 3)
            {
                return CostProvider.SearchCosts(new CostFilter
                {
                    Number = query
                });
            }
            else
            {
                return CostProvider.GetCosts();
            }
        }

        private void SetContent(IEnumerable<CostDto> costs)
        {
            // Copies the sequence so later Clear calls cannot affect the provider's collection,
            // then resizes the virtual grid and forces it to request cell values again.
            content = new List<CostDto>(costs);
            Grid.RowCount = content.Count;
            Grid.Invalidate();
        }

        #region Events of controls

        private void BtnAddCost_Click(object sender, EventArgs e)
        {
            using (var form = new FormCostEdit())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The dialog's cost is sent to the provider before reloading; if AddCost
                        // throws, the reload is skipped and the list keeps its old rows.
                        CostProvider.AddCost(form.GetCost());
                        LoadFilteredCostsAsync();
                    }
                    catch (BradeZaRequestException ex)
                    {
                        Logs.Log(Logs.LogLevel.Error, ex);

                        // A duplicate number gets a localized explanation; any other request error
                        // shows the server message as is.
                        if (ex.ErrorCode == BradeZaWebApi.Presentation.Http.Shared.ResultCode.RoadCardCostNumberExists)
                        {
                            TorlafenMessageBox.Show(LC.Localizer["CardFiles.CostNumberExists"], LC.Localizer["TorlafenClient.AppTitle"]);
                        }
                        else
                        {
                            TorlafenMessageBox.Show(ex.Message, LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        }
                    }
                }
            }
        }

        private void BtnDeleteCost_Click(object sender, EventArgs e)
        {
            // A set removes duplicate numbers, so the confirmation count matches what DeleteCosts
            // receives; row indexes map directly into content because the grid is virtual.
            var numbers = new HashSet<string>();

            foreach (DataGridViewRow row in Grid.SelectedRows)
            {
                numbers.Add(content[row.Index].Number);
            }

            // With nothing selected, no prompt appears and nothing is deleted.
            if (numbers.Count > 0)
            {
                string message = string.Format(LC.Localizer["CardFiles.ConfirmCostDeletion"], numbers.Count);
                string title = LC.Localizer["TorlafenClient.AppTitle"];
                if (TorlafenMessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        CostProvider.DeleteCosts(numbers);
                        LoadFilteredCostsAsync();
                    }
                    catch (BradeZaRequestException ex)
                    {
                        Logs.Log(Logs.LogLevel.Error, ex);
                        TorlafenMessageBox.Show(ex.Message, LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    }
                }
            }
        }

        private void BtnImportCosts_Click(object sender, EventArgs e)
        {
            using (var form = new RoadCardImportForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Any exception from the import is reported with a fixed message about
                        // column mapping and allowed type values, and no reload follows.
                        CostProvider.ImportCosts(form.Filepath, form.ColumnOrder);
                        LoadFilteredCostsAsync();
                    }
                    catch (Exception)
                    {
                        TorlafenMessageBox.Show("Wystąpił błąd w trakcie importu kosztów. Sprawdź, czy kolumny zostały odpowiednio dopasowane i czy wartości w kolumnie Typ są prawidłowe. Dopuszczalne wartości dla tej kolumny to 'MPK', 'PSP' i 'Zlecenie'.", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    }
                }
            }
        }

        private void BtnExportCosts_Click(object sender, EventArgs e)
        {
            // The button always exports the MPK type.
            ExportCosts(CostType.Mpk);
        }

        private void ExportCosts(CostType type)
        {
            if (DialogSaveFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The provider returns the CSV text ready to write, so the file is overwritten
                    // with exactly that string.
                    var csv = CostProvider.GetCostsByType(type);
                    File.WriteAllText(DialogSaveFile.FileName, csv);
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
            }
        }

        #endregion

        private void FilterChanged(object sender, EventArgs e)
        {
            // Restarting with Stop then Start resets the interval on each keystroke, so the tick
            // fires only 500 ms after the last change.
            if (!SearchBoxTimer.Enabled)
            {
                SearchBoxTimer.Enabled = true;
            }

            SearchBoxTimer.Stop();
            SearchBoxTimer.Start();
        }

        /// <summary>
        /// Keeps the search box aligned above the number column: with the type column at its
        /// default width of 100 and the number column at 200, the box sits at Left 100 with Width
        /// 201.
        /// </summary>
        private void LayoutSearchBox()
        {
            SearchBox.Left = ColumnType.Width;
            SearchBox.Width = ColumnCostNumber.Width + 1;
        }

        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            LayoutSearchBox();
        }

        /// <summary>
        /// Unknown types show as an empty cell instead of throwing.
        /// </summary>
        private static string GetCostTypeLocalization(CostType type)
        {
            switch (type)
            {
                case CostType.Psp:
                    return LC.Localizer["CardFiles.CostTypePsp"];
                case CostType.Order:
                    return LC.Localizer["CardFiles.CostTypeOrder"];
                case CostType.Mpk:
                    return LC.Localizer["CardFiles.CostTypeMpk"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Draws one-pixel lines at the top and bottom edges to separate the search strip from the
        /// buttons and the grid.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(Color.FromArgb(219, 219, 219)))
            {
                e.Graphics.DrawLine(pen, new Point(), new Point(panel2.Width, 0));
                e.Graphics.DrawLine(pen, new Point(0, panel2.Height - 1), new Point(panel2.Width, panel2.Height - 1));
            }
        }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Guards against requests while content is being replaced, for example after
            // content.Clear but before RowCount is reset.
            if (e.RowIndex < 0 || e.RowIndex >= content.Count)
            {
                return;
            }

            var cost = content[e.RowIndex];
            var columnName = Grid.Columns[e.ColumnIndex].Name;
            // Column names come from nameof, so renaming a column field keeps this switch matched
            // to the designer's Name values.
            switch (columnName)
            {
                case nameof(ColumnCostNumber):
                    e.Value = cost.Number;
                    break;
                case nameof(ColumnType):
                    e.Value = GetCostTypeLocalization(cost.CostCenterType);
                    break;
                case nameof(ColumnImportDate):
                    e.Value = cost.ImportDate;
                    break;
                case nameof(ColumnUnit):
                    e.Value = cost.FkAccount;
                    break;
                case nameof(ColumnDescription):
                    e.Value = cost.SapDescription;
                    break;
                default:
                    e.Value = "";
                    break;
            }
        }

        private void FormCostList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks the running load to stop so its completion callback is not left pending on a
            // closing form.
            if (Worker.IsBusy)
            {
                Worker.CancelAsync();
            }
        }

        private void SearchBoxTimer_Tick(object sender, EventArgs e)
        {
            string query = SearchBox.Text.Trim();

            // Disabling the timer makes each pause in typing produce one tick at most.
            SearchBoxTimer.Enabled = false;

            // One- and two-character queries are ignored so they don't trigger a full reload; an
            // empty box reloads everything and three or more characters search.
            if (query.Length == 0 || query.Length >= 3)
            {
                LoadFilteredCostsAsync();
            }
        }

        #region Async data loading

        private void BeginLoadAllCosts()
        {
            // If a load is running, cancellation is requested and this call returns without
            // starting a new load, since IsBusy is still true right after CancelAsync.
            if (Worker.IsBusy)
            {
                Worker.CancelAsync();
            }

            if (Worker.IsBusy || Worker.CancellationPending)
                return;

            HideSpinner();
            Spinner.Text = "Trwa ładowanie kosztów.";
            Spinner.SpinnertToTextRatio = 0.3F;
            Spinner.Visible = true;

            // The completion callback runs on the UI thread through BackgroundWorker, so it may
            // touch the grid and spinner directly.
            _workerActions = new WorkerActions(
                (e) =>
                {
                    e.Result = CostProvider.GetCosts();
                },
                (e) =>
                {
                    HideSpinner();

                    if (e.Error == null)
                    {
                        SetContent((IEnumerable<CostDto>)e.Result);

                        // An empty full list shows the overlay with its own add and import buttons
                        // so the user can create the first entries.
                        if (content.Count == 0)
                        {
                            Spinner.SpinnertToTextRatio = 0.0F;
                            Spinner.Text = "Nie masz zaimportowanych numerów kosztów.";
                            Spinner.Visible = true;
                            BtnAddCostSpinner.Visible = true;
                            BtnImportSpinner.Visible = true;
                        }
                    }
                    else
                    {
                        Logs.Log(Logs.LogLevel.Error, e.Error);

                        // An access exception gets a fixed message about missing permissions;
                        // other errors show their own message.
                        if (e.Error is BradeZaAccessException)
                        {
                            TorlafenMessageBox.Show("API odmawia pobrania listy numerów kosztowych<br/>Skontaktuj się z administratorem w celu nadania uprawnień.", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        }
                        else
                        {
                            TorlafenMessageBox.Show(e.Error.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        }
                    }
                });

            Worker.RunWorkerAsync();
        }

        private void LoadFilteredCostsAsync()
        {
            if (Worker.IsBusy)
            {
                Worker.CancelAsync();
            }

            if (Worker.IsBusy || Worker.CancellationPending)
                return;

            HideSpinner();
            Spinner.Text = "Trwa ładowanie kosztów.";
            Spinner.SpinnertToTextRatio = 0.3F;
            Spinner.Visible = true;
            // The search box is locked while loading and unlocked only on the success path below.
            SearchBox.Enabled = false;

            // Emptying content and RowCount together keeps the old rows from showing while the new
            // query runs.
            content.Clear();
            Grid.RowCount = 0;

            _workerActions = new WorkerActions(
                (e) =>
                {
                    e.Result = LoadFilteredCosts(SearchBox.Text.Trim());
                },
                (e) =>
                {
                    HideSpinner();

                    if (e.Error == null)
                    {
                        SetContent((IEnumerable<CostDto>)e.Result);

                        // An empty filtered result shows only the message, not the overlay buttons
                        // used for an empty full list.
                        if (content.Count == 0)
                        {
                            Spinner.SpinnertToTextRatio = 0.0F;
                            Spinner.Text = "Nie znaleziono kosztów zawierających podany numer.";
                            Spinner.Visible = true;
                        }

                        SearchBox.Enabled = true;
                        SearchBox.Focus();
                    }
                    else
                    {
                        Logs.Log(Logs.LogLevel.Error, e.Error);

                        if (e.Error is BradeZaAccessException)
                        {
                            TorlafenMessageBox.Show("API odmawia pobrania listy numerów kosztowych<br/>Skontaktuj się z administratorem w celu nadania uprawnień.", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        }
                        else
                        {
                            TorlafenMessageBox.Show(e.Error.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        }
                    }
                });

            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Resets all three overlay controls so a later state starts from nothing shown.
        /// </summary>
        private void HideSpinner()
        {
            Spinner.Visible = false;
            BtnAddCostSpinner.Visible = false;
            BtnImportSpinner.Visible = false;
        }

        /// <summary>
        /// Pairs the work and completion steps of one load so the single Worker can serve both
        /// loaders.
        /// </summary>
        private class WorkerActions
        {
            public readonly Action<DoWorkEventArgs> DoWork;
            public readonly Action<RunWorkerCompletedEventArgs> Completed;

            /// <summary>
            /// The completion step is optional, and Worker_RunWorkerCompleted checks it for null;
            /// the work step is required.
            /// </summary>
            public WorkerActions(Action<DoWorkEventArgs> doWork, Action<RunWorkerCompletedEventArgs> completed = null)
            {
                if (doWork == null)
                {
                    throw new ArgumentNullException("doWork cannot be null");
                }

                DoWork = doWork;
                Completed = completed;
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            _workerActions.DoWork(e);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A missing completion step means the result is discarded.
            if (_workerActions.Completed != null)
            {
                _workerActions.Completed(e);
            }
        }

        #endregion
    }
}
