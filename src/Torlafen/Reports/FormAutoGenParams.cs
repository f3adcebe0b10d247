/*
 * Collects the settings for sending a report automatically by email and stores them in
 * mAutoRepParams, which the constructor has already filled with the report's parameter XML and
 * symbol. The user picks a send mode, its range, the recipients and the attachment formats.
 * Recipients come from the FWorkFilter dialog; each grid row keeps its WorkerSearchObj in Tag, and
 * GetSelectedIDs reads the IDs back from those tags. On OK, CheckData checks the input and fills
 * mAutoRepParams; if a check fails the dialog stays open, otherwise the object is passed to the
 * static AutoRepParams.Add. Callers read the result through the AutoRepParams property.
 */
namespace Torlafen.Reports {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using FentaTo;
    using Torlafen.CommonComp;
    using Torlafen.DataTypes;
    using Torlafen.Kernel;
    using Torlafen.LangTools;

    using DevComponents.DotNetBar;
    using DevComponents.Editors;

    using RepParamsDict = System.Collections.Generic.Dictionary<System.String, System.String>;

    public partial class FormAutoGenParams : System.Windows.Forms.Form {
        #region Fields
        /// <summary>
        /// Receives the send mode, range, hours or start day, worker IDs and attachment type only
        /// as CheckData runs, so it is complete only after a successful OK.
        /// </summary>
        AutoRepParams mAutoRepParams = new AutoRepParams();

        /// <summary>
        /// A single filter dialog is kept for the form's lifetime, so its state carries over from
        /// one opening to the next.
        /// </summary>
        private Torlafen.CommonComp.FWorkersFilter FWorkFilter = new Torlafen.CommonComp.FWorkersFilter(CommonComp.FWorkersFilter.ESecondRow.Jobs);
        #endregion Fields

        public Torlafen.Kernel.AutoRepParams AutoRepParams {
            get { return mAutoRepParams; }
        }

        #region Private methods
        /// <summary>
        /// All three mode buttons share this handler, so exactly the group box for the checked mode
        /// is shown.
        /// </summary>
        private void ChBox_CheckedChanged(object sender, EventArgs e) {
            GrBoxDay.Visible = RBDay.Checked;
            GrBoxWeek.Visible = RBWeek.Checked;
            GrBoxMonth.Visible = RBMonth.Checked;
        }

        private void FormAutoGenParams_Load(object sender, EventArgs e) {
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e) {
            if (!CheckData()) {
                // Setting DialogResult back to None keeps the modal form open, so the user can
                // correct the input.
                DialogResult = DialogResult.None;
                return;
            }
            Torlafen.Kernel.AutoRepParams.Add(mAutoRepParams);
        }

        private bool CheckData() {
            // This parses as (RBDay == RBWeek) != RBMonth. With nothing checked it becomes true !=
            // false, so the warning shows. With only one mode checked it is false, and checking
            // continues.
            if (RBDay.Checked == RBWeek.Checked != RBMonth.Checked) {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.CheckSendMode"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // The assignments run in order, so a later one overrides an earlier one.
            if (RBDay.Checked) { mAutoRepParams.SendMode = ReportSendMode.Day; }
            if (RBWeek.Checked) { mAutoRepParams.SendMode = ReportSendMode.Week; }
            if (RBMonth.Checked) { mAutoRepParams.SendMode = ReportSendMode.Month; }

            switch (mAutoRepParams.SendMode) {
                case ReportSendMode.Day:
                    if (RBAllDay.Checked) {
                        mAutoRepParams.Range = ReportRange.AllDay;
                    }
                    if (RBHours.Checked) {
                        mAutoRepParams.Range = ReportRange.Hours;
                        mAutoRepParams.HourStart = IntInputHourStart.Value;
                        mAutoRepParams.HourStop = IntInputHourStop.Value;
                    }
                    break;
                case ReportSendMode.Week:
                    if (RBAllWeek.Checked) { mAutoRepParams.Range = ReportRange.AllWeek; }
                    if (RBWeekEnd.Checked) { mAutoRepParams.Range = ReportRange.WeekEnd; }
                    if (RBMondayFriday.Checked) { mAutoRepParams.Range = ReportRange.MondayFriday; }
                    break;
                // DayStart is always copied here from IntInputMonthDay, whose range is 1 to 30.
                case ReportSendMode.Month:
                    if (RBMonthDay.Checked) { mAutoRepParams.Range = ReportRange.MonthDay; }
                    mAutoRepParams.DayStart = IntInputMonthDay.Value;
                    break;
            }

            List<int> selectedIDs = GetSelectedIDs();
            if (selectedIDs.Count == 0) {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.SelectWorkers"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // If the cache is null, worker stays null, so no recipient is flagged as missing an
            // email.
            WorkersCache workersCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers, CacheRefreshType.Normal) as WorkersCache;
            WorkerCacheObj worker = null;
            int missingCount = 0;
            string message = LC.Localizer["StdReports.NoMailsForWorkers"];
            foreach (int id in selectedIDs) {
                if (workersCache != null) {
                    worker = workersCache.TryGetItem(id);
                }
                if (worker != null && string.IsNullOrEmpty(worker.Email)) {
                    missingCount++;
                    message += string.Format("{0} {1}, ", worker.LastName, worker.Name);
                }
            }
            if (missingCount > 0) {
                // The last comma becomes a period: "A B, C D, " turns into "A B, C D. " before the
                // closing text is added.
                int lastComma = message.LastIndexOf(',');
                if (lastComma >= 0) {
                    message = message.Remove(lastComma, 1);
                    message = message.Insert(lastComma, ".");
                }
                message += LC.Localizer["StdReports.FeelCardFilesEmails"];
                TorlafenMessageBox.Show(message, LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mAutoRepParams.WorkersList = selectedIDs;

            if (!CHBPdf.Checked && !CHBXls.Checked) {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.CheckattachmentType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // The attachment type starts at None and gets each checked format ORed in, so checking
            // both gives Xls | Pdf.
            mAutoRepParams.AttType = AttachmentType.None;
            if (CHBXls.Checked) {
                mAutoRepParams.AttType = mAutoRepParams.AttType | AttachmentType.Xls;
            }
            if (CHBPdf.Checked) {
                mAutoRepParams.AttType = mAutoRepParams.AttType | AttachmentType.Pdf;
            }
            return true;
        }

        private void BtnAddRecipient_Click(object sender, EventArgs e) {
            // The dialog is given the IDs already listed and its earlier selection is cleared
            // before it opens again.
            FWorkFilter.SetIDs(GetSelectedIDs());
            FWorkFilter.ClearSelected();
            if (FWorkFilter.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            AddToList(FWorkFilter.GetSelectedWorkers());
        }

        private void BtnDelete_Click(object sender, EventArgs e) {
            foreach (DataGridViewRow row in Grid.SelectedRows) {
                Grid.Rows.Remove(row);
            }
        }

        private void AddToList(List<WorkerSearchObj> list) {
            if (list == null || list.Count <= 0) {
                return;
            }
            foreach (WorkerSearchObj worker in list) {
                // Rows.Add(1) returns the new row's index. Its cell is then replaced by a
                // RecipientCell that draws the name, with the description in red when DefaultDesc
                // is set and in gray otherwise.
                int rowIndex = Grid.Rows.Add(1);
                Color descColor = worker.DefaultDesc ? Color.Red : Color.Gray;
                Grid.Rows[rowIndex].Cells[0] = new RecipientCell(worker.Name, worker.Desc, descColor);
                Grid.Rows[rowIndex].Tag = worker;
            }
        }

        private List<int> GetSelectedIDs() {
            List<int> ids = new List<int>();
            foreach (DataGridViewRow row in Grid.Rows) {
                // Every row's Tag must hold a WorkerSearchObj whose Obj is a BaseCacheObj. Its
                // Index is the ID that CheckData looks up in the workers cache.
                ids.Add(((BaseCacheObj)((WorkerSearchObj)row.Tag).Obj).Index);
            }
            return ids;
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // A double-click on the column header gives a RowIndex of -1, which has no row to
            // remove.
            if (e.RowIndex < 0) {
                return;
            }
            Grid.Rows.RemoveAt(e.RowIndex);
        }
        #endregion Private methods

        /// <summary>
        /// Hides the month option that the constructor made visible; it leaves the other two
        /// visible.
        /// </summary>
        public void ShowDaysAndWeekOnly() {
            RBDay.Visible = true;
            RBWeek.Visible = true;
            RBMonth.Visible = false;
        }
    }
}
