/*
 * Renders a list of RztuPolItemRow objects, read from ReportData, as rows of Grid, and opens other
 * forms or an external map for the selected row. InitContent prepares the header, sort modes and
 * context menu. The caller then assigns ReportData and calls SetContent, which stores the
 * parameters, fills the header dates and rebuilds the grid through ShowResult. ShowResult picks a
 * fill routine by row type, and each routine writes cells by index in the designer's column order
 * (0 to 20). Each grid row's Tag keeps its RztuPolItemRow, which menu actions, painting and
 * sorting read back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using System.Collections.Generic;
using Torlafen.MapInterface;
using Torlafen.CommonComp;
using System.Globalization;

namespace Torlafen.Reports
{
    public partial class RztuPolTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Parameters from the last SetContent call, cast to RztuPolParamsObj; also read and
        /// written through Params.
        /// </summary>
        RztuPolParamsObj mParams;

        /// <summary>
        /// Builds the controls, points the base Header at RztuPolHead and localizes; unlike the
        /// parent-form constructor it leaves the header label and header shown.
        /// </summary>
        public RztuPolTable()
        {
            InitializeComponent();
            this.Header = this.RztuPolHead;
            Localize();
        }

        /// <summary>
        /// Passes the parent report and ContentType.Table to the base, then hides the header label
        /// and the header itself before localizing.
        /// </summary>
        public RztuPolTable(FBaseDockReport parent):base(parent,ContentType.Table)
		{
            InitializeComponent();
            this.Header = this.RztuPolHead;
            RztuPolHead.ShowLabelName(false);
            RztuPolHead.HideHeader();
            Localize();
		}

        /// <summary>
        /// Only disposes components when disposing is true; the designer creates the context menu
        /// inside components, so it is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SetContent reads MainList from this field with no null check, so it must be assigned
        /// before SetContent runs.
        /// </summary>
        RztuPolDataSet mReportData;
        public RztuPolDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RztuPolParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Always returns true; the menu items are set up before Grid.InitiateExtension and
        /// GridTable is assigned last.
        /// </summary>
        public override bool InitContent()
        {
            Header = RztuPolHead;
            this.ReportTitle = LC.Localizer["StdReports.RZTU_POL_Label"];
            ClearContent();

            // The designer leaves ColFAvgUsageCardFleetKM at its default sort mode, so this pass
            // is what makes every column sort only through Grid_ColumnHeaderMouseClick.
            SetProgrammaticSort();

            // The map item is drawn bold because a double click on a row runs the same action; the
            // parameters item stays regular.
            SetItemMenu(MIMap, "FormReportsMap", true);
            SetItemMenu(MIParams, "ASP_PO", false);

            SetItemMenuOutMap();

            Grid.InitiateExtension();

            GridTable = Grid;

            return true;
        }

        /// <summary>
        /// Looks the form up by name; when none is found the item keeps its designer text and gets
        /// no extra handler. Otherwise the FormInfo goes into Tag, where MenuItem_Click reads it.
        /// The designer handlers MIMap_Click and MIParams_Click are empty, so the action of these
        /// items comes only from the handler added here.
        /// </summary>
        void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo info = AGS.GetFormByName(report);
            if (info == null) return;

            item.Text = info.MenuItemName;
            item.Image = info.Image;
            item.Tag = info;
            item.Click += new EventHandler(MenuItem_Click);

            if (isDefault) item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            else item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Only the icon is set here; MIOutMap's text and click handler come from the designer.
        /// </summary>
        void SetItemMenuOutMap()
        {
            MIOutMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
        }

        /// <summary>
        /// rowIndex stays -1 when no row is selected, and GetParameters receives it together with
        /// the form's unique name. A null parameter ends the action silently, before the access
        /// check. With access granted, a CreateForm message carries the id of this form's plugin
        /// and the id of the target form to the parent report form. e is never read, so callers may
        /// pass null.
        /// </summary>
        void MenuItem_Click(object sender, EventArgs e)
        {
            int rowIndex = -1;
            if (Grid.SelectedRows.Count > 0) rowIndex = Grid.SelectedRows[0].Index;

            FormInfo info = ((ToolStripItem)sender).Tag as FormInfo;
            if (info != null)
            {
                object param = GetParameters(info.UniqName, rowIndex);
                if (param == null) return;

                if (!AGS.Glob.User.HasAccessToForm(info))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.CreateForm, ((IFormPlugin)base.ParentForm).Info.IdForm, info.IdForm, param));
            }
        }

        void MIMap_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing with no selection. Only Data and Item rows with a location pass the checks;
        /// other cases show a warning, and coordinates above 360 return silently.
        /// </summary>
        void MIOutMap_Click(object sender, EventArgs e)
        {
            if (Grid.SelectedRows.Count > 0)
            {
                RztuPolItemRow row = Grid.SelectedRows[0].Tag as RztuPolItemRow;
                if (row == null || (row.RowType != ERowType.Data && row.RowType != ERowType.Item))
                {
                    TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedRow"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }

                if (row.LL == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["StdReports.NotTankLocation"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }

                if (row.LL.Latitude > 360.0 || row.LL.Longitude > 360.0) return;

                // The en-US number format keeps a dot as the decimal separator whatever the user's
                // culture, e.g. latitude 52.123456 and longitude 21.0 give "52.12346,+21.00000".
                // %28 and %29 are URL-encoded parentheses around the location text.
                ProcessStartInfo procInfo = new ProcessStartInfo(
                    string.Format(new CultureInfo("en-US", false).NumberFormat, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl",
                                  row.LL.Latitude, row.LL.Longitude, row.LL.ToString()));

                // Shell execute lets the URL open in the default browser instead of being treated
                // as an executable path.
                procInfo.UseShellExecute = true;
                try
                {
                    System.Diagnostics.Process.Start(procInfo);
                }
                catch { } //if process do not exist (because user fail to install browser(s))  
            }
        }

        void MIParams_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Also public, so callers can reapply the setting to all columns after InitContent.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn c in Grid.Columns)
            {
                c.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {
        }

        /// <summary>
        /// Shows or hides the seven between-tankings columns together, cell indexes 10 to 16; the
        /// fleet columns 18 to 20 keep their own visibility.
        /// </summary>
        public void SetColumnsBTVisible(bool useShifts)
        {
            ColFuelUsed.Visible = useShifts;
            ColRoutesLen.Visible = useShifts;
            ColFuelUsageAvg100Km.Visible = useShifts;
            ColFAvgUsageCardFleetKM.Visible = useShifts;
            ColWorkTime.Visible = useShifts;
            ColFuelUsageAvgH.Visible = useShifts;
            ColFAvgUsageCardFleetPH.Visible = useShifts;
        }

        /// <summary>
        /// Shows a progress-bar column's value divided by ten with one decimal in the current
        /// culture, e.g. Value 456 becomes "45.6 %" (or "45,6 %" under a comma-decimal culture).
        /// </summary>
        void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn co = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (co != null)
            {
                double val = co.Value / 10.0;
                co.Text = val.ToString("F1") + " %";
                co.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Without a localizer the designer texts stay. ColumnCar is not set here, so it keeps its
        /// empty designer header.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer == null) return;

            RztuPolHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];

            ColShift.HeaderText = LC.Localizer["UserReports.RztuPolColShift"];
            ColumnCounter.HeaderText = LC.Localizer["UserReports.RztuPolColumnCounter"];
            ColumnWorkers.HeaderText = LC.Localizer["UserReports.RztuPolColumnWorkers"];
            ColFuelStart.HeaderText = LC.Localizer["UserReports.RztuPolColFuelStart"];
            ColFuelStop.HeaderText = LC.Localizer["UserReports.RztuPolColFuelStop"];
            ColFuelTank.HeaderText = LC.Localizer["UserReports.RztuPolColFuelTank"];
            ColFuelTankFleet.HeaderText = LC.Localizer["UserReports.RztuPolColFuelTankFleet"];
            ColTankDiff.HeaderText = LC.Localizer["UserReports.RztuPolColTankDiff"];
            ColTankDown.HeaderText = LC.Localizer["UserReports.RztuPolColTankDown"];
            ColFuelUsed.HeaderText = LC.Localizer["UserReports.RztuPolColFuelUsed"];
            ColRoutesLen.HeaderText = LC.Localizer["UserReports.RztuPolColRoutesLen"];
            ColFuelUsageAvg100Km.HeaderText = LC.Localizer["UserReports.RztuPolColFuelUsageAvg100Km"];
            ColFAvgUsageCardFleetKM.HeaderText = LC.Localizer["UserReports.RztuPolColFAvgUsageCardFleetKM"];
            ColWorkTime.HeaderText = LC.Localizer["UserReports.RztuPolColWorkTime"];
            ColFuelUsageAvgH.HeaderText = LC.Localizer["UserReports.RztuPolColFuelUsageAvgH"];
            ColFAvgUsageCardFleetPH.HeaderText = LC.Localizer["UserReports.RztuPolColFAvgUsageCardFleetPH"];
            ColLocation.HeaderText = LC.Localizer["UserReports.RztuPolColLocation"];
            ColFuelTankFleetSum.HeaderText = LC.Localizer["UserReports.RztuPolColFuelTankFleetSum"];
            ColFleetLenBT.HeaderText = LC.Localizer["UserReports.RztuPolColFleetLenBT"];
            ColAvgUsedFuelFleetCounter.HeaderText = LC.Localizer["UserReports.RztuPolColAvgUsedFuelFleetCounter"];
        }

        /// <summary>
        /// Clears only the header; the grid rows are removed at the start of ShowResult.
        /// </summary>
        public override void ClearContent()
        {
            RztuPolHead.ClearContent();
        }
        /// <summary>
        /// A parameter object of another type makes the cast throw. The UTC-stored dates are turned
        /// into local time only for the header display.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (RztuPolParamsObj)param;
            RztuPolHead.DateFrom = mParams.DateStart.ToLocalTime();
            RztuPolHead.DateTo = mParams.DateStop.ToLocalTime(); ;
            RztuPolHead.MainName = "";

            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Rows are rebuilt from scratch in list order; a row type outside the listed cases adds no
        /// grid row. The filter argument is not read.
        /// </summary>
        void ShowResult(List<RztuPolItemRow> list, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();
            foreach (RztuPolItemRow r in list)
            {
                switch (r.RowType)
                {
                    case ERowType.Data:
                    case ERowType.Item:
                        FillDataRow(r);
                        break;
                    case ERowType.Car:
                    case ERowType.FirstDataRow:
                        FillCarRow(r);
                        break;
                    case ERowType.Empty:
                    case ERowType.MeasObjHeader:
                        FillEmptyRow(r);
                        break;
                    case ERowType.Sum:
                    case ERowType.Total:
                        FillSumRow(r);
                        break;
                    case ERowType.Info:
                        FillInfoRow(r);
                        break;
                    default:
                        break;
                }
            }
            Grid.ResumeLayout();
            // Changing SelectionMode makes the grid clear its selection, so switching away and
            // back leaves no row selected after the refill.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Data and Item rows: the text turns red whenever FuelDown has a value, including zero.
        /// Column 16 gets a smaller 6.75 pt font, and the height grows with LinesCnt through
        /// GetRowHeight.
        /// </summary>
        void FillDataRow(RztuPolItemRow item)
        {
            int row = Grid.Rows.Add();
            DataGridViewRow dgwRow = Grid.Rows[row];

            DataGridViewCellStyle dataStyle = new DataGridViewCellStyle();
            float size = 8.25F;
            dataStyle.Font = new Font(Grid.Font.FontFamily.Name, size);
            if (item.FuelDown.HasValue)
            {
                dataStyle.ForeColor = Color.Red;
            }
            else
            {
                dataStyle.ForeColor = Color.Black;
            }

            dgwRow.DefaultCellStyle = dataStyle;

            DataGridViewCellStyle dataStyle2 = new DataGridViewCellStyle();
            float size2 = 6.75F;
            dataStyle2.Font = new Font(Grid.Font.FontFamily.Name, size2);
            dgwRow.Cells[16].Style = dataStyle2;
            dgwRow.Height = GetRowHeight(item.LinesCnt);

            // Cell indexes follow the designer's column order, so adding or moving a column
            // requires changing every fill routine.
            Grid.Rows[row].Cells[0].Value = item.RowName;
            Grid.Rows[row].Cells[1].Value = item.ShiftName;
            Grid.Rows[row].Cells[2].Value = item.CounterWithType;
            Grid.Rows[row].Cells[3].Value = item.GetWorkerHtml();
            Grid.Rows[row].Cells[3].ToolTipText = item.GetWorkerAssingMethodDescription();
            Grid.Rows[row].Cells[4].Value = item.FuelStart;
            Grid.Rows[row].Cells[5].Value = item.FuelStop;
            Grid.Rows[row].Cells[6].Value = item.FuelTank;
            Grid.Rows[row].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[row].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[row].Cells[9].Value = item.FuelDown;
            Grid.Rows[row].Cells[10].Value = item.FuelUsedBT;
            Grid.Rows[row].Cells[11].Value = item.RoutesLenBT;
            Grid.Rows[row].Cells[12].Value = item.FuelUsageAvg100Km;
            Grid.Rows[row].Cells[13].Value = item.FuelUsageFleetAvg100Km;
            // Cell 14 shows the formatted engine time, or empty text when there is none, while its
            // Tag keeps the nullable TimeSpan itself.
            Grid.Rows[row].Cells[14].Value = item.WorkTimeBT.HasValue ? AGS.TimeSpanFormat(item.WorkTimeBT.Value, true, false) : "";
            Grid.Rows[row].Cells[14].Tag = item.WorkTimeBT;
            Grid.Rows[row].Cells[15].Value = item.FuelUsageAvgH;
            Grid.Rows[row].Cells[16].Value = item.FuelUsageFleetAvgH;
            Grid.Rows[row].Cells[17].Value = item.TankLocalizeHtml;
            Grid.Rows[row].Cells[18].Value = item.TankFleetSum;
            Grid.Rows[row].Cells[19].Value = item.RoutesLenFleetBTSum;
            Grid.Rows[row].Cells[20].Value = item.FuelUsageFleetAvg100KmVer2;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Car and FirstDataRow rows: sum-row background, fixed 20 px height, the plain Counter
        /// instead of CounterWithType and CarWorkers instead of the worker HTML, with no red
        /// marking.
        /// </summary>
        void FillCarRow(RztuPolItemRow item)
        {
            int row = Grid.Rows.Add();
            DataGridViewRow dgwRow = Grid.Rows[row];

            DataGridViewCellStyle dataStyle = new DataGridViewCellStyle();
            float size = 8.25F;
            dataStyle.Font = new Font(Grid.Font.FontFamily.Name, size);
            dataStyle.BackColor = AGS.Const.SumRowReportTableColor;
            dgwRow.DefaultCellStyle = dataStyle;
            dgwRow.Height = 20;

            Grid.Rows[row].Cells[0].Value = item.RowName;
            Grid.Rows[row].Cells[1].Value = item.ShiftName;
            Grid.Rows[row].Cells[2].Value = item.Counter;
            Grid.Rows[row].Cells[3].Value = item.CarWorkers;
            Grid.Rows[row].Cells[4].Value = item.FuelStart;
            Grid.Rows[row].Cells[5].Value = item.FuelStop;
            Grid.Rows[row].Cells[6].Value = item.FuelTank;
            Grid.Rows[row].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[row].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[row].Cells[9].Value = item.FuelDown;
            Grid.Rows[row].Cells[10].Value = item.FuelUsedBT;
            Grid.Rows[row].Cells[11].Value = item.RoutesLenBT;
            Grid.Rows[row].Cells[12].Value = item.FuelUsageAvg100Km;
            Grid.Rows[row].Cells[13].Value = item.FuelUsageFleetAvg100Km;
            Grid.Rows[row].Cells[14].Value = item.WorkTimeBT.HasValue ? AGS.TimeSpanFormat(item.WorkTimeBT.Value, true, false) : "";
            Grid.Rows[row].Cells[14].Tag = item.WorkTimeBT;
            Grid.Rows[row].Cells[15].Value = item.FuelUsageAvgH;
            Grid.Rows[row].Cells[16].Value = item.FuelUsageFleetAvgH;
            Grid.Rows[row].Cells[17].Value = item.TankLocalizeHtml;
            Grid.Rows[row].Cells[18].Value = item.TankFleetSum;
            Grid.Rows[row].Cells[19].Value = item.RoutesLenFleetBTSum;
            Grid.Rows[row].Cells[20].Value = item.FuelUsageFleetAvg100KmVer2;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Sum and Total rows: the grid font in bold on the sum-row background, with WorkerName in
        /// the worker column.
        /// </summary>
        void FillSumRow(RztuPolItemRow item)
        {
            int row = Grid.Rows.Add();
            DataGridViewRow dgwRow = Grid.Rows[row];

            //взять сформированный шрифт из основной таблицы
            DataGridViewCellStyle dataStyle = new DataGridViewCellStyle();
            dataStyle.BackColor = AGS.Const.SumRowReportTableColor;
            //изменить Bold на true
            dataStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            dgwRow.DefaultCellStyle = dataStyle;
            dgwRow.Height = 20;

            Grid.Rows[row].Cells[0].Value = item.RowName;
            Grid.Rows[row].Cells[1].Value = item.ShiftName;
            Grid.Rows[row].Cells[2].Value = item.Counter;
            Grid.Rows[row].Cells[3].Value = item.WorkerName;
            Grid.Rows[row].Cells[4].Value = item.FuelStart;
            Grid.Rows[row].Cells[5].Value = item.FuelStop;
            Grid.Rows[row].Cells[6].Value = item.FuelTank;
            Grid.Rows[row].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[row].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[row].Cells[9].Value = item.FuelDown;
            Grid.Rows[row].Cells[10].Value = item.FuelUsedBT;
            Grid.Rows[row].Cells[11].Value = item.RoutesLenBT;
            Grid.Rows[row].Cells[12].Value = item.FuelUsageAvg100Km;
            Grid.Rows[row].Cells[13].Value = item.FuelUsageFleetAvg100Km;
            Grid.Rows[row].Cells[14].Value = item.WorkTimeBT.HasValue ? AGS.TimeSpanFormat(item.WorkTimeBT.Value, true, false) : "";
            Grid.Rows[row].Cells[14].Tag = item.WorkTimeBT;
            Grid.Rows[row].Cells[15].Value = item.FuelUsageAvgH;
            Grid.Rows[row].Cells[16].Value = item.FuelUsageFleetAvgH;
            Grid.Rows[row].Cells[17].Value = item.TankLocalizeHtml;
            Grid.Rows[row].Cells[18].Value = item.TankFleetSum;
            Grid.Rows[row].Cells[19].Value = item.RoutesLenFleetBTSum;
            Grid.Rows[row].Cells[20].Value = item.FuelUsageFleetAvg100KmVer2;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Clamps the line count to 1..5; one line gives 20 px, otherwise 15 px per line, e.g. 0
        /// gives 20, 2 gives 30, 5 or 8 gives 75.
        /// </summary>
        int GetRowHeight(int linesCnt)
        {
            if (linesCnt > 5) linesCnt = 5;
            if (linesCnt <= 0) linesCnt = 1;
            if (linesCnt == 1) return 20;
            return linesCnt * 15;
        }

        /// <summary>
        /// Only the first cell receives text. Its own style sets alignment, format and a red
        /// selection, while font and background still come from the row style. Grid_CellPainting
        /// removes the side borders so the row reads as one band.
        /// </summary>
        void FillInfoRow(RztuPolItemRow item)
        {
            int row = Grid.Rows.Add();
            DataGridViewRow dgwRow = Grid.Rows[row];

            DataGridViewCellStyle dataStyle = new DataGridViewCellStyle();
            dataStyle.BackColor = AGS.Const.InfoRowReportTableColor;
            dataStyle.Font = new Font(Grid.Font.FontFamily.Name, 7, FontStyle.Bold);
            dgwRow.DefaultCellStyle = dataStyle;

            DataGridViewCellStyle style1 = new DataGridViewCellStyle();
            style1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style1.Format = "F2";
            style1.SelectionBackColor = Color.Red;
            dgwRow.Cells[0].Style = style1;

            Grid.Rows[row].Cells[0].Value = item.RowName;

            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Used for Empty and MeasObjHeader rows; only Empty rows lose their side borders in
        /// Grid_CellPainting.
        /// </summary>
        void FillEmptyRow(RztuPolItemRow item)
        {
            int row = Grid.Rows.Add();
            Grid.Rows[row].Tag = item;
        }

        /// <summary>
        /// Runs the map item's form action, passing MIMap so that its Tag FormInfo is used; if the
        /// lookup failed nothing happens.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MenuItem_Click(MIMap, null);
        }

        /// <summary>
        /// Each click cycles the clicked column None to Ascending to Descending to Ascending and
        /// resets the glyph on every other column. The comparer then gets the new direction and the
        /// column.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn column = Grid.Columns[e.ColumnIndex];
            SortOrder co = column.HeaderCell.SortGlyphDirection;
            switch (co)
            {
                //sort ascending
                case SortOrder.None:
                    column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
                    break;
                //sorted ascending
                case SortOrder.Ascending:
                    column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending;
                    break;
                //sorted descending
                case SortOrder.Descending:
                    column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
                    break;
                default:
                    column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
                    break;
            }

            foreach (DataGridViewColumn col in Grid.Columns)
            {
                if (!col.Name.Equals(column.Name)) col.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            Grid.Sort(new RowComparerRztuPolTable(column.HeaderCell.SortGlyphDirection, column));
            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// The location column is skipped by name. Header cells have RowIndex -1 and are excluded
        /// by the range check.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation")) return;
            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                RztuPolItemRow item = Grid.Rows[e.RowIndex].Tag as RztuPolItemRow;
                if (item != null)
                {
                    if (item.RowType == ERowType.Info)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (item.RowType == ERowType.Empty)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }
    }
}
