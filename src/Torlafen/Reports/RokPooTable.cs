/*
 * A report view that lists area visits in a grid, grouped under vehicle and worker title rows, and
 * from a selected row opens related per-vehicle reports. InitContent prepares the header, the
 * three context-menu items and the title-row style. SetContent then stores the parameters and
 * fills the grid from ReportData.MainList, which must already be assigned. Clicking a column
 * header reorders that list in place, rebuilds the print table and refills the grid. A menu choice
 * or a double-click turns the selected row into parameters for the chosen report and sends them to
 * the parent report form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    public partial class RokPooTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Parameters of the shown report, set by SetContent; GetParameters copies the date range
        /// and filters from here into child reports, so it needs SetContent to have run first.
        /// </summary>
        private RokPooParamsObj mParams;
        private RokPooDataSet mReportData;
        /// <summary>
        /// One style object shared by every vehicle and worker title row, created in InitContent:
        /// bold 7-point in the grid's font family, with the info-row background.
        /// </summary>
        private DataGridViewCellStyle CarTitleRowCellStyle;

        #region Properties

        public RokPooDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RokPooParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion Properties

        #region Constructor

        public RokPooTable()
        {
            InitializeComponent();
            this.Header = RokPooHead;
            Localize();
        }

        /// <summary>
        /// Used when hosted in a docked report form: the header is kept as Header but its label
        /// name and the header itself are hidden.
        /// </summary>
        public RokPooTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RokPooHead;
            RokPooHead.ShowLabelName(false);
            RokPooHead.HideHeader();
            Localize();
        }

        /// <inheritdoc />
        public override void Localize()
        {
            // Column headers and title are replaced only when a localizer exists; otherwise the
            // designer texts stay.
            base.Localize();
            if (LC.Localizer != null)
            {
                ReportTitle = LC.Localizer["StdReports.ROK_POO_Title"];
                ColArea.HeaderText = LC.Localizer["StdReports.BevelLArea"];
                ColDayOfWeek.HeaderText = LC.Localizer["Organizer.DayOfWeek"];
                ColDate.HeaderText = LC.Localizer["Common.LabDate"];
                ColFirstEntryDate.HeaderText = LC.Localizer["StdReports.TimeOfFirstEntry"];
                ColLastDepartureDate.HeaderText = LC.Localizer["StdReports.TimeOfLastDeparture"];
                ColDiffTime.HeaderText = LC.Localizer["RoutePlan.LabelDiffTime"];
                ColVisitDate.HeaderText = LC.Localizer["StdReports.ColResidenceTime"];
                ColStopDate.HeaderText = LC.Localizer["StdReports.ColOneLayoverTime"];
            }
        }

        #endregion Constructor

        #region Public Methods

        public override bool InitContent()
        {
            Header = RokPooHead;
            ClearContent();
            // All three items are registered as non-default, so each gets the regular font.
            SetItemMenu(MItemRokSp, "ROK_SP", false);
            SetItemMenu(MItemRscpKpo, "RSCP_KPO", false);
            SetItemMenu(MItemRslotPo, "RSLOT_PO", false);
            Grid.InitiateExtension();
            // The mode that stays is FullRowSelect, so clicking any cell selects its row and fills
            // Grid.SelectedRows, which MItem_Click reads.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            GridTable = Grid;

            CarTitleRowCellStyle = new DataGridViewCellStyle();
            CarTitleRowCellStyle.BackColor = AGS.Const.InfoRowReportTableColor;
            Font dfont = Grid.Font;
            CarTitleRowCellStyle.Font = new Font(dfont.FontFamily.Name, 7.0f, FontStyle.Bold);
            ReportTitle = LC.Localizer["StdReports.ROK_POO_Title"];
            return true;
        }

        /// <summary>
        /// Looks the report up by its symbol and, if found, copies its menu text and image and
        /// stores the FormInfo in Tag for MItem_Click to read back. If the lookup fails the item
        /// keeps its designer text and gets no click handler, so choosing it does nothing.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo info = AGS.GetFormByName(report);
            if (info == null) return;

            item.Text = info.MenuItemName;
            item.Image = info.Image;
            item.Tag = info;

            item.Click += MItem_Click;
            if (isDefault)
            {
                item.Font = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            }
            else
            {
                item.Font = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            }
        }

        /// <summary>
        /// Needs exactly one selected row. Parameters are built before the access check, so rows
        /// without a vehicle end the action silently, and only rows that yield parameters can show
        /// the no-privilege message. The message carries this form's id as source and the chosen
        /// form's id as target.
        /// </summary>
        private void MItem_Click(object sender, EventArgs e)
        {
            if (Grid.SelectedRows.Count != 1)
            {
                return;
            }
            // wiersz z obszarem
            int index = Grid.SelectedRows[0].Index;

            var fInfo = ((ToolStripItem)sender).Tag as FormInfo;
            if (fInfo == null) return;

            var reportParam = GetParameters(fInfo.UniqName, index);
            if (reportParam == null)
            {
                return;
            }
            //uprawnieniue do raportu
            if (!AGS.Glob.User.HasAccessToForm(fInfo))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.ShowMessage,
                ((IFormPlugin)ParentForm).Info.IdForm, fInfo.IdForm, reportParam));
        }

        /// <summary>
        /// Index -1 goes to the base. Otherwise the grid row's Tag must be a RokPooItemRow whose
        /// IdMeasureObject is nonzero, or null is returned. Example: an area row with
        /// IdMeasureObject 12 and symbol "RSCP_KPO" gives MOID 12, the report's own dates and
        /// RapName "RSCP_KPO". Symbols not listed fall to the base.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            if ((int)index == -1)
            {
                return base.GetParameters(symbol, index);
            }
            var item = Grid.Rows[(int)index].Tag as RokPooItemRow;
            if (item == null)
            {
                return null;
            }
            if (item.IdMeasureObject == 0)
            {
                return null;
            }
            // With no measure-object cache the vehicle name is left empty.
            var measures = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            switch (symbol)
            {
                case "ROK_SP":
                    RokSpParamsObj rokSpParams = new RokSpParamsObj();
                    rokSpParams.DateStart = mParams.DateStart;
                    rokSpParams.DateStop = mParams.DateStop;
                    rokSpParams.MOID = item.IdMeasureObject;
                    rokSpParams.VehicleName = measures == null ? "" : measures.GetItem(rokSpParams.MOID).ToString();
                    rokSpParams.Areas = mParams.AreaList;
                    // The copy constructor gives the child its own dictionary, but the lists
                    // inside it are the same objects as in mParams.
                    rokSpParams.TagsDict = new Dictionary<int, List<int>>(mParams.TagsDict);
                    rokSpParams.ShowVisited = mParams.ShowVisited;
                    rokSpParams.ShowNotVisited = mParams.ShowNotVisited;
                    return rokSpParams;
                case "RSCP_KPO":
                    RscpKpoParamsObj rscpParams = new RscpKpoParamsObj();
                    rscpParams.MOID = item.IdMeasureObject;
                    rscpParams.DateStart = mParams.DateStart;
                    rscpParams.DateStop = mParams.DateStop;
                    rscpParams.VehicleName = measures == null ? "" : measures.TryGetItem(rscpParams.MOID).ToString();
                    rscpParams.RapName = "RSCP_KPO";
                    return rscpParams;
                case "RSLOT_PO":
                    RslotPoParamsObj rslotParams = new RslotPoParamsObj();
                    rslotParams.MOID = item.IdMeasureObject;
                    rslotParams.DateStart = mParams.DateStart;
                    rslotParams.DateStop = mParams.DateStop;
                    rslotParams.VehicleName = measures == null ? "" : measures.TryGetItem(rslotParams.MOID).ToString();
                    rslotParams.RapName = "RSLOT_PO";
                    return rslotParams;
            }
            return base.GetParameters(symbol, index);
        }

        public override void ClearContent()
        {
            RokPooHead.ClearContent();
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws if another parameter type is passed; header dates are shown in local
            // time.
            mParams = (RokPooParamsObj)param;
            RokPooHead.DateFrom = mParams.DateStart.ToLocalTime();
            RokPooHead.DateTo = mParams.DateStop.ToLocalTime();
            RokPooHead.MainName = @"";
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// A null list leaves the grid as it was. Otherwise the grid is cleared and rebuilt in list
        /// order. Row types that are not handled add no row, so a grid row index need not match the
        /// list index; that is why each row keeps its item in Tag.
        /// </summary>
        private void ShowResult(List<RokPooItemRow> list, string filter)
        {
            if (list == null)
            {
                return;
            }
            Grid.PerformLayout();
            Grid.Rows.Clear();
            foreach (RokPooItemRow item in list)
            {
                switch (item.RowType)
                {
                    // Car rows are drawn as vehicle title rows. Row types not listed here get
                    // no grid row.
                    case ERowType.Car:
                        FillCarRow(item);
                        break;
                    case ERowType.AreaData:
                        FillDataRow(item);
                        break;
                    case ERowType.Worker:
                        FillWorkerRow(item);
                        break;
                }
            }

            Grid.ResumeLayout();
        }

        /// <summary>
        /// Worker rows share the title style and show only the worker name in the first column.
        /// </summary>
        private void FillWorkerRow(RokPooItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];

            row.DefaultCellStyle = CarTitleRowCellStyle;
            row.Cells[0].Value = item.WorkerName;
            row.Tag = item;
        }

        private void FillCarRow(RokPooItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];

            row.DefaultCellStyle = CarTitleRowCellStyle;
            row.Cells[0].Value = item.CarName;
            row.Tag = item;
        }

        /// <summary>
        /// Adds a vehicle count only when an area was visited by two or more vehicles. Example: {3,
        /// 7, 9} gives " (3)". Null or a single vehicle gives "", so the cell ends with the space
        /// FillDataRow adds.
        /// </summary>
        public string AreaVehiclesToSting(HashSet<int> vehicles)
        {
            if (vehicles == null)
                return "";
            if (vehicles.Count < 2)
                return "";
            return String.Format(String.Format(" ({0})", vehicles.Count));
        }

        private void FillDataRow(RokPooItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];

            row.Cells[0].Value = item.AreaName + " " + AreaVehiclesToSting(item.Vehicles);
            row.Cells[1].Value = item.DayOfWeekName;
            // Cells 2 and 3 both come from FirstEntryDate, as the local date (yyyy-MM-dd) and the
            // 24-hour local time (HH:mm:ss). Cell 4 is the local time of the last departure.
            row.Cells[2].Value = String.Format("{0:yyyy}-{0:MM}-{0:dd}", item.FirstEntryDate.ToLocalTime());
            row.Cells[3].Value = String.Format("{0:HH}:{0:mm}:{0:ss}", item.FirstEntryDate.ToLocalTime());
            row.Cells[4].Value = String.Format("{0:HH}:{0:mm}:{0:ss}", item.LastDepartureDate.ToLocalTime());
            // The three durations are turned into text by DateUtilities.TimeToStr.
            row.Cells[5].Value = DateUtilities.TimeToStr(item.DiffTime);
            row.Cells[6].Value = DateUtilities.TimeToStr(item.VisitTime);
            row.Cells[7].Value = DateUtilities.TimeToStr(item.StopTime);
            row.Tag = item;
        }


        #endregion Public Methods

        #region Events

        /// <summary>
        /// The clicked column's glyph goes None to Ascending, Ascending to Descending, and
        /// Descending back to Ascending, and every other column is reset to None. The new glyph
        /// then sets the sort direction.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = Grid.Columns[e.ColumnIndex];
            SortOrder ord = column.HeaderCell.SortGlyphDirection;
            switch (ord)
            {
                case SortOrder.None:
                    column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    column.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }

            foreach (DataGridViewColumn col in Grid.Columns)
            {
                if (!col.Name.Equals(column.Name))
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // The data list is sorted rather than the grid rows, and the print table is rebuilt
            // after the sort so that printing follows the new order. The grid is then refilled
            // from the sorted list.
            // Each run of adjacent area rows of one vehicle is sorted in place, so title rows
            // stay above their own area rows; rows that compare equal keep their order.
            List<RokPooItemRow> list = mReportData.MainList;
            var comparer = new RokItemRowComparer(column.HeaderCell.SortGlyphDirection, e.ColumnIndex);
            int start = 0;
            // Example: [Car(5), Area(5), Area(5), Area(7), Car(7)] gives the runs 1–2 and 3–3. A
            // run stops at any non-area row or at a change of IdMeasureObject, and each non-area
            // row only moves start on by one.
            while (start < list.Count)
            {
                int end = start;
                if (list[start].RowType == ERowType.AreaData)
                {
                    while (end + 1 < list.Count && list[end + 1].RowType == ERowType.AreaData
                        && list[end + 1].IdMeasureObject == list[start].IdMeasureObject)
                    {
                        end++;
                    }
                    // OrderBy is a stable sort, which keeps rows that compare equal in their
                    // order. Each run holds area rows of one vehicle only, so Compare never
                    // returns its early -1 here.
                    List<RokPooItemRow> run = list.GetRange(start, end - start + 1).OrderBy(r => r, comparer).ToList();
                    list.RemoveRange(start, run.Count);
                    list.InsertRange(start, run);
                }
                start = end + 1;
            }
            mReportData.RecalcPrintTable();
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Compares two rows by the field behind a grid column and multiplies the result by
        /// SortOrder. The string, date and time helpers come from TypeComparer.
        /// </summary>
        private class RokItemRowComparer : TypeComparer, IComparer<RokPooItemRow>
        {
            public int ColIndex;
            public int SortOrder = 1;

            public RokItemRowComparer()
            {
            }

            public RokItemRowComparer(SortOrder ord, int idx)
            {
                ColIndex = idx;
                // Any order other than Descending, including None, sorts ascending.
                SortOrder = (ord == System.Windows.Forms.SortOrder.Descending) ? -1 : 1;
            }

            public int Compare(RokPooItemRow x, RokPooItemRow y)
            {
                // A null row sorts before a non-null row, and two nulls are equal.
                if (x == null)
                {
                    if (y != null) { return -1; }
                    else { return 0; }
                }
                else
                {
                    if (y == null) { return 1; }
                    if ((object)x == (object)y) { return 0; }

                    // Pairs that are not two area rows of the same vehicle return -1 without
                    // looking at any field.
                    if ((x.RowType != ERowType.AreaData && y.RowType != ERowType.AreaData
                        && x.RowType != ERowType.Unknown && y.RowType != ERowType.Unknown)
                        || x.RowType != y.RowType
                            || x.RowType == ERowType.AreaData && y.RowType == ERowType.AreaData
                            && x.IdMeasureObject != y.IdMeasureObject)
                    {
                        return -1;
                    }
                }

                int compareResult = 0;

                switch (ColIndex)
                {
                    case 0:
                        compareResult = CompareStr(x.AreaName, y.AreaName);
                        break;
                    case 1:
                        // Days of the week are compared by their numeric enum value.
                        compareResult = ((int)x.DayOfWeek).CompareTo((int)y.DayOfWeek);
                        break;
                    case 2:
                        // Columns 2 and 3 both read FirstEntryDate, matching the two cells
                        // FillDataRow fills from it.
                        compareResult = CompareDate(x.FirstEntryDate, y.FirstEntryDate);
                        break;
                    case 3:
                        compareResult = CompareTimeOfDay(x.FirstEntryDate, y.FirstEntryDate);
                        break;
                    case 4:
                        compareResult = CompareTimeOfDay(x.LastDepartureDate, y.LastDepartureDate);
                        break;
                    case 5:
                        compareResult = CompareTime(x.DiffTime, y.DiffTime);
                        break;
                    case 6:
                        compareResult = CompareTime(x.VisitTime, y.VisitTime);
                        break;
                    case 7:
                        compareResult = CompareTime(x.StopTime, y.StopTime);
                        break;
                    default:
                        // Unknown column indexes give 0, so the stable sort leaves the run
                        // unchanged.
                        compareResult = 0;
                        break;
                }
                // Example: a descending sort turns a field result of 1 into -1.
                return compareResult * SortOrder;
            }
        }

        /// <summary>
        /// Double-clicking acts as choosing the first menu item. If SetItemMenu found no form for
        /// it, its Tag is still the designer's empty string, the FormInfo cast gives null and
        /// nothing happens.
        /// </summary>
        private void Grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MItem_Click(MItemRokSp, null);
        }
        #endregion Events
    }
}
