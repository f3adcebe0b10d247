/*
 * Shows a table of vehicle and worker figures for a date range, and opens follow-up reports from a
 * selected row. SetContent takes the parameters, copies the date range into the header and hands
 * the list in ReportData to ShowResult. ShowResult clears the grid and adds one styled row per
 * item according to its RowType, storing the item in the row's Tag. Those Tags drive the rest:
 * GetParameters lets only Data rows open a child report, cell painting drops borders by row type,
 * and a header click ranks WorkerSummary rows through GetPointsDict before RowComparerRtrPrTable
 * reorders the grid. ReportData must be assigned before SetContent runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using System.Globalization;
using Torlafen.CommonComp;

namespace Torlafen.Reports
{
    public partial class RtrPrTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Replaced on every SetContent call, so a value set through Params lasts only until the
        /// next SetContent.
        /// </summary>
        private RtrPrParamsObj mParams;
        /// <summary>
        /// Holds the rows that SetContent shows. It is not read until SetContent, which
        /// dereferences it without a null check.
        /// </summary>
        private RtrPrDataSet mReportData;

        /// <summary>
        /// This constructor leaves the header's label and header area visible. The report-hosted
        /// constructor below hides both.
        /// </summary>
        public RtrPrTable()
        {
            InitializeComponent();
            Header = RtrPrHead;
            Localize();
        }

        /// <summary>
        /// Hides the header label and header area because the hosting report form supplies its own
        /// heading.
        /// </summary>
        public RtrPrTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RtrPrHead;
            RtrPrHead.ShowLabelName(false);
            RtrPrHead.HideHeader();
            Localize();
        }

        /// <summary>
        /// Must be set before SetContent, whose call to ShowResult reads MainList from this value.
        /// </summary>
        public RtrPrDataSet ReportData
        {
            get
            {
                return mReportData;
            }
            set
            {
                mReportData = value;
            }
        }

        public RtrPrParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region IContentType Members

        /// <summary>
        /// Points the base Header and GridTable at this control's header and grid, sets the title,
        /// and clears the header. The grid extensions are attached here, after ClearContent, so
        /// later fills use the extended grid.
        /// </summary>
        public override bool InitContent()
        {
            Header = RtrPrHead;
            ReportTitle = LC.Localizer["StdReports.RTR_PR_Label"];
            ClearContent();

            DataGridViewXExtensions.InitiateExtension(Grid);
            GridTable = Grid;
            return true;
        }

        /// <summary>
        /// Returns early without touching the item when no form is registered under the given name,
        /// so the item keeps its designer text and has no Click handler.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            var full = Kernel.AGS.GetFormByName(report);
            if (full == null)
                return;
            item.Text = full.MenuItemName;
            item.Image = full.Image;
            // The FormInfo stored in Tag is what MenuItem_Click reads back to pick the child
            // report.
            item.Tag = full;
            item.Click += new EventHandler(MenuItem_Click);
            // A bold font marks the default report among the menu items. Every other item gets the
            // regular face at the same size.
            if (isDefault)
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
                    byte.Parse("238", CultureInfo.InvariantCulture));
            else
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                    byte.Parse("238", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Opens the report stored in the clicked item's Tag, passing parameters built from the
        /// selected row. Items without a FormInfo Tag do nothing.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // -1 stands for no selection. GetParameters passes it through to the base instead of
            // reading a row.
            int selRow = -1;
            if (Grid.SelectedRows.Count > 0)
                selRow = Grid.SelectedRows[0].Index;

            var f = ((ToolStripItem)sender).Tag as FormInfo;
            if (f != null)
            {
                // A user without access to the form gets an error box and no child form is opened.
                if (!Kernel.AGS.Glob.User.HasAccessToForm(f))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
                        LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // Sends an AddChildForm message naming this form's id as parent and the chosen
                // form's id as child. The parameters may be null when the selected row is not a
                // Data row.
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.AddChildForm, ((IFormPlugin)ParentForm).Info.IdForm, f.IdForm, GetParameters(f.UniqName, selRow)));
            }
        }

        /// <summary>
        /// Sets every column, including ColOwnerName, which the designer leaves at its default sort
        /// mode, so that header clicks sort only through Grid_ColumnHeaderMouseClick.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn item in Grid.Columns)
            {
                item.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {

        }

        #endregion

        #region ILocalizer Members

        /// <summary>
        /// The header keeps the designer's text when no localizer is loaded.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RtrPrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion

        #region ITable Methods implementation

       

        public override void ClearContent()
        {
            RtrPrHead.ClearContent();
        }

        /// <summary>
        /// The cast throws for any parameter object that is not an RtrPrParamsObj. Dates are
        /// converted to local time for display, and the main name is blanked because this report
        /// spans many units.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (RtrPrParamsObj)param;
            RtrPrHead.DateFrom = mParams.DateStart.ToLocalTime();
            RtrPrHead.DateTo = mParams.DateStop.ToLocalTime();
            RtrPrHead.MainName = "";
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Items whose RowType has no case here add no row. The filter argument is not read.
        /// </summary>
        private void ShowResult(IEnumerable<RtrPrData> list, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();
            // Rows are added in list order, so grouping, such as an info row before its vehicles,
            // comes from the order of MainList.
            foreach (var item in list)
            {
                switch (item.RowType)
                {
                    case ERowType.Data:
                        FillCarRow(item);
                        break;
                    case ERowType.Empty:
                        FillEmptyRow(item);
                        break;
                    case ERowType.WorkerSummary:
                        FillWorkerRow(item);
                        break;
                    case ERowType.Summary:
                        FillSumRow(item);
                        break;
                    case ERowType.WorkerInfo:
                        FillInfoRow(item);
                        break;
                }
            }
            Grid.ResumeLayout();
            // Switching the mode and back resets the grid's selection state after the refill.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// WorkStart and WorkStop must have values on Data, WorkerSummary and Summary rows, or .Value
        /// throws. A null StopsTime only leaves its cell blank.
        /// </summary>
        private void FillCarRow(RtrPrData item)
        {
            int row = Grid.Rows.Add();
            // Each row gets its own style object, so later per-row colour changes do not affect
            // other rows.
            var rowStyle = Grid.Rows[row].DefaultCellStyle = new DataGridViewCellStyle();
            float fontSize = 8.25f;
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);

            Grid[ColCar.Index, row].Value = item.VehicleName;
            Grid[ColOwnerName.Index, row].Value = item.OwnerName;
            Grid[VehiclesCountCol.Index, row].Value = item.VehiclesCount;
            Grid[ColKm.Index, row].Value = item.Distance;
            // Stop time is shown as formatted text, while routes time is formatted unconditionally
            // because it is passed straight to TimeSpanFormat.
            Grid[ColStopTime.Index, row].Value = (item.StopsTime.HasValue
                    ? Kernel.AGS.TimeSpanFormat(item.StopsTime.Value, true, false)
                    : "");
            Grid[ColRoutesCount.Index, row].Value = item.RoutesCount;
            Grid[ColRoutesTime.Index, row].Value = Kernel.AGS.TimeSpanFormat(item.RoutesTime, true, false);
            Grid[ColWorkStart.Index, row].Value = item.WorkStart.Value.ToLocalTime();
            Grid[ColWorkStop.Index, row].Value = item.WorkStop.Value.ToLocalTime();

            // The Tag is what GetParameters, sorting and painting read back, so every fill method
            // sets it.
            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Adds a blank spacer row. Its Tag lets Grid_CellPainting remove its borders.
        /// </summary>
        private void FillEmptyRow(RtrPrData item)
        {
            int row = Grid.Rows.Add();

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// WorkerSummary rows are the only rows ranked by GetPointsDict when a column is sorted.
        /// </summary>
        private void FillWorkerRow(RtrPrData item)
        {
            int row = Grid.Rows.Add();

            var rowStyle = Grid.Rows[row].DefaultCellStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = Kernel.AGS.Const.SumRowReportTableColor;
            // Red selection covers the whole group row. Sum rows set it only on the first cell.
            rowStyle.SelectionBackColor = Color.Red;
            float fontSize = 8.25f;
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);

            var firstCellStyle = new DataGridViewCellStyle();
            firstCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            firstCellStyle.Format = "F2";
            Grid.Rows[row].Cells[0].Style = firstCellStyle;

            Grid[ColCar.Index, row].Value = item.RowName;
            Grid[ColOwnerName.Index, row].Value = item.OwnerName;
            Grid[VehiclesCountCol.Index, row].Value = item.VehiclesCount;
            Grid[ColKm.Index, row].Value = item.Distance;
            Grid[ColStopTime.Index, row].Value = (item.StopsTime.HasValue
                    ? Kernel.AGS.TimeSpanFormat(item.StopsTime.Value, true, false)
                    : "");
            Grid[ColRoutesCount.Index, row].Value = item.RoutesCount;
            Grid[ColRoutesTime.Index, row].Value = Kernel.AGS.TimeSpanFormat(item.RoutesTime, true, false);
            Grid[ColWorkStart.Index, row].Value = item.WorkStart.Value.ToLocalTime();
            Grid[ColWorkStop.Index, row].Value = item.WorkStop.Value.ToLocalTime();

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Summary rows leave ColOwnerName empty.
        /// </summary>
        private void FillSumRow(RtrPrData item)
        {
            // Builds a total row with the sum colour and a bold face.
            int row = Grid.Rows.Add();

            var rowStyle = Grid.Rows[row].DefaultCellStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = Kernel.AGS.Const.SumRowReportTableColor;
            float fontSize = 8.25f;
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);

            // This bold font built from Grid.Font replaces the sized font set just before, so
            // totals use the grid's own size in bold.
            rowStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            var firstCellStyle = new DataGridViewCellStyle();
            firstCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            firstCellStyle.Format = "F2";
            firstCellStyle.SelectionBackColor = Color.Red;
            Grid.Rows[row].Cells[0].Style = firstCellStyle;

            Grid[ColCar.Index, row].Value = item.RowName;
            Grid[VehiclesCountCol.Index, row].Value = item.VehiclesCount;
            Grid[ColKm.Index, row].Value = item.Distance;
            Grid[ColStopTime.Index, row].Value = (item.StopsTime.HasValue
                    ? Kernel.AGS.TimeSpanFormat(item.StopsTime.Value, true, false)
                    : "");
            Grid[ColRoutesCount.Index, row].Value = item.RoutesCount;
            Grid[ColRoutesTime.Index, row].Value = Kernel.AGS.TimeSpanFormat(item.RoutesTime, true, false);
            Grid[ColWorkStart.Index, row].Value = item.WorkStart.Value.ToLocalTime();
            Grid[ColWorkStop.Index, row].Value = item.WorkStop.Value.ToLocalTime();

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// WorkerInfo rows fill only the name and owner columns. The smaller bold font sets them apart
        /// from the data rows.
        /// </summary>
        private void FillInfoRow(RtrPrData item)
        {
            int row = Grid.Rows.Add();

            var rowStyle = Grid.Rows[row].DefaultCellStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = Kernel.AGS.Const.InfoRowReportTableColor;
            // Uses a 7 point bold face at the family of the grid's font.
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);

            var firstCellStyle = new DataGridViewCellStyle();
            firstCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            firstCellStyle.Format = "F2";
            Grid.Rows[row].Cells[0].Style = firstCellStyle;

            Grid[ColCar.Index, row].Value = item.RowName;
            Grid[ColOwnerName.Index, row].Value = item.OwnerName;
            Grid.Rows[row].Tag = item;
        }
        #endregion ITable Methods implementation

        /// <summary>
        /// Index -1 means no row is selected and is passed through to the base. For a selected row,
        /// only Data rows give parameters. Empty, group, sum and info rows return null. The index
        /// must be a boxed int, or the cast throws.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            RtrPrData info = null;
            // Unboxes the index, so a null or non-int index throws here before any row is read.
            if ((int)index != -1)
            {
                info = Grid.Rows[(int)index].Tag as RtrPrData;
                if (info == null)
                    return null;
                if (info.RowType != ERowType.Data)
                    return null;
            }
            return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// A double-click on any cell acts like choosing the first report in the context menu for
        /// the selected row.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MenuItem_Click(MIReport1, null);
        }

        /// <summary>
        /// Each click cycles the clicked column's sort glyph and clears the glyphs on every other
        /// column. For example None goes to Ascending, Ascending to Descending, and Descending back
        /// to Ascending, so the grid never returns to unsorted.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn selectedColumn = Grid.Columns[e.ColumnIndex];
            // The ranks are built from the grid's rows before the sort, in ascending order, and
            // the comparer receives the new direction alongside them.
            Dictionary<int, int> pointsDict = GetPointsDict(selectedColumn);
            var cur = selectedColumn.HeaderCell.SortGlyphDirection;
            switch (cur)
            {
                case SortOrder.None:
                    selectedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    selectedColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    selectedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    selectedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }
            // Columns are matched by Name, so two columns sharing a name would both keep their
            // glyphs.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                if (!col.Name.Equals(selectedColumn.Name))
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }

            Grid.Sort(new RowComparerRtrPrTable(selectedColumn.HeaderCell.SortGlyphDirection, selectedColumn, pointsDict));
            Grid.AllowUserToAddRows = false;
        }
        /// <summary>
        /// Builds a rank for every WorkerSummary row, keyed by IdWorker, in ascending order of the
        /// clicked column. The rank is handed to RowComparerRtrPrTable. Other row types get no
        /// entry. Two group rows with the same IdWorker make Dictionary.Add throw.
        /// </summary>
        private Dictionary<int, int> GetPointsDict(DataGridViewColumn col)
        {
            // Copies are sorted, so the WorkerSummary items stored in the row Tags keep their
            // state.
            List<RtrPrData> list = new List<RtrPrData>();
            foreach (DataGridViewRow row in Grid.Rows)
            {
                RtrPrData data = row.Tag as RtrPrData;
                if (data != null)
                {
                    if (data.RowType == ERowType.WorkerSummary)
                        list.Add(data.Copy());
                }
            }
            // Every one of the nine grid columns has a case. Any other name leaves the list in
            // grid order. The ColCar and ColOwnerName cases need non-null RowName and OwnerName,
            // because CompareTo is called on the first item's value.
            switch (col.Name)
            {
                case "ColCar":
                    list.Sort((d1, d2) => { return d1.RowName.CompareTo(d2.RowName); });
                    break;
                case "VehiclesCountCol":
                    list.Sort((d1, d2) => { return d1.VehiclesCount.CompareTo(d2.VehiclesCount); });
                    break;
                case "ColOwnerName":
                    list.Sort((d1, d2) => { return d1.OwnerName.CompareTo(d2.OwnerName); });
                    break;
                case "ColKm":
                    list.Sort((d1, d2) => { return DistanceSort(d1, d2); });
                    break;
                case "ColStopTime":
                    list.Sort((d1, d2) => { return IntSort(d1.StopsTime, d2.StopsTime); });
                    break;
                case "ColRoutesCount":
                    list.Sort((d1, d2) => { return IntSort(d1.RoutesCount, d2.RoutesCount); });
                    break;
                case "ColRoutesTime":
                    list.Sort((d1, d2) => { return IntSort(d1.RoutesTime, d2.RoutesTime); });
                    break;
                case "ColWorkStart":
                    list.Sort((d1, d2) => { return DateTimeSort(d1.WorkStart, d2.WorkStart); });
                    break;
                case "ColWorkStop":
                    list.Sort((d1, d2) => { return DateTimeSort(d1.WorkStop, d2.WorkStop); });
                    break;
            }
            // Rank follows list position. For example, three group rows with IdWorker 7, 3 and 9
            // and distances 50, 20 and 80, sorted on ColKm, give ranks {3: 0, 7: 1, 9: 2}.
            int i = 0;
            Dictionary<int, int> dict = new Dictionary<int, int>();
            foreach (var item in list)
            {
                dict.Add((int)item.IdWorker, i++);
            }
            return dict;
        }

        /// <summary>
        /// Compares distances as doubles, ascending.
        /// </summary>
        int DistanceSort(RtrPrData d1, RtrPrData d2)
        {
            double val1 = d1.Distance;
            double val2 = d2.Distance;
            return val1.CompareTo(val2);
        }

        /// <summary>
        /// A missing value becomes int.MinValue, so null stop or route figures rank first when
        /// ascending. For example, null, 5 and 2 order as null, 2, 5.
        /// </summary>
        int IntSort(int? i1, int? i2)
        {
            int _i1 = i1.HasValue ? i1.Value : int.MinValue;
            int _i2 = i2.HasValue ? i2.Value : int.MinValue;
            return _i1.CompareTo(_i2);
        }

        /// <summary>
        /// A missing time becomes DateTime.MinValue, so rows without a start or stop time rank
        /// first when ascending.
        /// </summary>
        int DateTimeSort(DateTime? dt1, DateTime? dt2)
        {
            DateTime _dt1 = dt1.HasValue ? dt1.Value : DateTime.MinValue;
            DateTime _dt2 = dt2.HasValue ? dt2.Value : DateTime.MinValue;
            return _dt1.CompareTo(_dt2);
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have row index -1 and are skipped, as are indices past the last row, so
            // only data rows reach the Tag lookup.
            if ((e.RowIndex < 0) || (e.RowIndex >= Grid.Rows.Count))
                return;
            RtrPrData data = Grid.Rows[e.RowIndex].Tag as RtrPrData;
            if (data != null)
            {
                // With no right border, Empty and WorkerInfo rows read as one band across the row. Empty
                // rows also drop the bottom border, so they show as a gap.
                if (data.RowType == ERowType.Empty || data.RowType == ERowType.WorkerInfo)
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                if (data.RowType == ERowType.Empty)
                    e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            }
        }
    }
}
