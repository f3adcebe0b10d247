/*
 * Shows a per-vehicle cost table: SetContent stores the parameters, fills the header dates and
 * calls ShowResult, which builds one row per entry of ReportData.Dict and then appends a totals
 * row and a percentage-share row. InitContent must run first; it attaches the progress-column
 * painter and binds the two context-menu items to drill-down forms. ReportData must be assigned
 * before SetContent, which reads ReportData.Dict directly. Each vehicle row keeps its SumItemLst
 * in the row Tag; MenuItem_Click and double-clicks read the selected row's Tag through
 * GetParameters to build parameters for the target report. Clicking a column header re-sorts the
 * rows with RowComparer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.CommonComp;
using DevComponents.DotNetBar.Controls;
using System.Linq;

namespace Torlafen.Analisys
{
    public partial class CostAllTable : ReportContent, ILocalizable, IFormInitialize
    {
        #region private data

        /// <summary>
        /// Set by SetContent or the Params setter; GetParameters copies its dates into drill-down
        /// parameters, so it must be set before a menu item is used.
        /// </summary>
        CostAllParamsObj mParams = null;

        #endregion

        /// <summary>
        /// Konstruktor obiektu raportu
        /// </summary>
        public CostAllTable()
        {
            InitializeComponent();
            base.Header = CostAllHead;
            Localize();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one passes the parent report to the base
        /// class and hides the header's label name.
        /// </summary>
        public CostAllTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            base.Header = CostAllHead;
            CostAllHead.ShowLabelName(false);
            Localize();
        }

        #region public methods

        /// <summary>
        /// Dane raportu
        /// </summary>
        public CostAllDataSet ReportData { get; set; }

        /// <summary>
        /// Parametry raportu
        /// </summary>
        public CostAllParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion

        /// <summary>
        /// Calling this again subscribes the paint handler and the menu click handlers again.
        /// </summary>
        public override bool InitContent()
        {
            base.Header = CostAllHead;
            base.ReportTitle = LC.Localizer["Analisys.COST_ALL_Label"];
            ClearContent();

            // The column is looked up by its designer name; if the lookup or cast fails, cells
            // keep the control's default text instead of the percentage.
            DataGridViewProgressBarXColumn progressCol = Grid.Columns["ColumnProgressBar"] as DataGridViewProgressBarXColumn;
            if (progressCol != null)
            {
                progressCol.BeforeCellPaint += new EventHandler<DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs>(ProgressCol_BeforeCellPaint);
            }

            // COST_PO is the default action: it gets a bold font, and Grid_CellDoubleClick always
            // triggers this item.
            SetItemMenu(MIReport1, "COST_PO", true);
            SetItemMenu(MIReport2, "AV_FUEL_PO", false);

            Grid.InitiateExtension();
            base.GridTable = Grid;
            return true;
        }

        /// <summary>
        /// Binds a menu item to the form registered under the report name and keeps the FormInfo in
        /// Tag for MenuItem_Click. If no form is found, the item keeps its designer text, has no
        /// image and gets no click handler.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo fi = AGS.GetFormByName(report);
            if (fi == null) return;
            item.Text = fi.MenuItemName;
            item.Image = fi.Image;
            item.Tag = fi;
            item.Click += new EventHandler(MenuItem_Click);

            if (isDefault)
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Runs the target form for the selected vehicle. With MultiSelect off there is at most one
        /// selected row; with none, row stays -1 and GetParameters falls back to the base
        /// parameters.
        /// </summary>
        void MenuItem_Click(object sender, EventArgs e)
        {
            int row = -1;

            if (Grid.SelectedRows.Count > 0)
                row = Grid.SelectedRows[0].Index;

            FormInfo fi = (sender as ToolStripItem).Tag as FormInfo;
            if (fi != null)
            {
                // Access is checked before the message is sent, so a user without rights only sees
                // the error box.
                if (!AGS.Glob.User.HasAccessToForm(fi))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                                       MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // The message carries this plugin's form id as source and the menu item's form id
                // as target.
                ParentReportForm.FormMessage((ParentReportForm as Form), new FormMessageArgs(0, EFormMessageType.ExecuteForm,
                                            ((IFormPlugin)ParentForm).Info.IdForm, fi.IdForm, GetParameters(fi.UniqName, row)));
            }
        }

        /// <summary>
        /// With programmatic mode, header clicks never sort on their own; sorting happens only
        /// through Grid_ColumnHeaderMouseClick.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn dgvc in Grid.Columns)
                dgvc.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        public void FilterData(string txt)
        {
        }

        /// <summary>
        /// Progress values use a 0–1000 scale (the column Maximum), so dividing by 10 gives a
        /// percentage with one decimal. For example, 253 is shown as "25.3 %".
        /// </summary>
        private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn pCol = sender as DataGridViewProgressBarXColumn;
            if (pCol != null)
            {
                double perc = ((double)pCol.Value / 10.0);
                pCol.Text = perc.ToString("F1") + " %";
                pCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        #region ILocalizable implementation

        /// <summary>
        /// When no localizer is available, the Polish header texts set in the designer stay in
        /// place.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                CostAllHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
                ColumnCar.HeaderText = LC.Localizer["Analisys.CostAllColumnCar"];
                ColumnFuel.HeaderText = LC.Localizer["Analisys.CostAllColumnFuel"];
                ColumnServis.HeaderText = LC.Localizer["Analisys.CostAllColumnServis"];
                ColumnExpl.HeaderText = LC.Localizer["Analisys.CostAllColumnExpl"];
                ColumnInsurance.HeaderText = LC.Localizer["Analisys.CostAllColumnInsurance"];
                ColumnInspection.HeaderText = LC.Localizer["Analisys.CostAllColumnInspection"];
                ColumnLeasing.HeaderText = LC.Localizer["Analisys.CostAllColumnLeasing"];
                ColumnViatool.HeaderText = LC.Localizer["Analisys.CostAllColumnViatool"];
                ColumnSalary.HeaderText = LC.Localizer["Analisys.CostAllColumnSalary"];
                ColumnOther.HeaderText = LC.Localizer["Analisys.CostAllColumnOther"];
                ColumnSum.HeaderText = LC.Localizer["Analisys.CostAllColumnSum"];
                ColumnProgressBar.HeaderText = LC.Localizer["Analisys.CostAllColumnProgressBar"];
                ColumnKm.HeaderText = LC.Localizer["Analisys.CostAllColumnKm"];
                Column1kmCost.HeaderText = LC.Localizer["Analisys.CostAllColumn1kmCost"];
                ColumnHCnt.HeaderText = LC.Localizer["Analisys.CostAllColumnHCnt"];
                Column1HCost.HeaderText = LC.Localizer["Analisys.CostAllColumn1HCost"];
            }
        }

        #endregion


        #region public methods

        public override void ClearContent()
        {
            CostAllHead.ClearContent();
        }

        /// <summary>
        /// A parameter object of another type throws InvalidCastException here.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (CostAllParamsObj)param;
            // The dates are converted to local time only for the header; GetParameters passes the
            // unconverted dates on to the drill-down reports.
            CostAllHead.DateFrom = mParams.DateStart.ToLocalTime();
            CostAllHead.DateTo = mParams.DateStop.ToLocalTime();
            CostAllHead.MainName = "";
            ShowResult(ReportData.Dict, "");
        }

        #endregion

        /// <summary>
        /// An empty or whitespace-only filter matches every item. Otherwise the match is
        /// case-insensitive and tests whether the trimmed, lower-cased filter is a substring of the
        /// expense name, invoice number or expense info.
        /// </summary>
        bool ShowRec(CostItem d, string filter)
        {
            string f = filter.Trim().ToLower();
            bool show = false;

            if (String.IsNullOrEmpty(f)) return true;

            if (d.ExtraParams.ExpenseName.Trim().ToLower().Contains(f)) return true;
            if (d.ExtraParams.InvoiceNumber.Trim().ToLower().Contains(f)) return true;
            if (d.ExtraParams.ExpenseInfo.Trim().ToLower().Contains(f)) return true;

            return show;
        }

        /// <summary>
        /// Clears the grid and rebuilds it in the dictionary's key order. The cell indexes 0–15
        /// follow the designer column order, so adding or reordering columns means changing these
        /// indexes, AddSummaryRows and RefreshProgress together.
        /// </summary>
        private void ShowResult(CostAllData dict, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();

            foreach (int key in dict.Keys)
            {
                SumItemLst si = dict[key];
                int i = Grid.Rows.Add();
                Grid.Rows[i].Cells[0].Value = si.VehicleName;
                Grid.Rows[i].Cells[1].Value = si.GetTypeCost(FMExpenseTypes.Fuel);
                Grid.Rows[i].Cells[2].Value = si.GetTypeCost(FMExpenseTypes.Serwis);
                Grid.Rows[i].Cells[3].Value = si.GetTypeCost(FMExpenseTypes.Expl);
                Grid.Rows[i].Cells[4].Value = si.GetTypeCost(FMExpenseTypes.Insurance);
                Grid.Rows[i].Cells[5].Value = si.GetTypeCost(FMExpenseTypes.Inspection);
                Grid.Rows[i].Cells[6].Value = si.GetTypeCost(FMExpenseTypes.Leasing);
                Grid.Rows[i].Cells[7].Value = si.GetTypeCost(FMExpenseTypes.ViaTool);
                Grid.Rows[i].Cells[8].Value = si.GetTypeCost(FMExpenseTypes.Salary);
                Grid.Rows[i].Cells[9].Value = si.GetTypeCost(FMExpenseTypes.Other);
                Grid.Rows[i].Cells[10].Value = si.CarSum();
                // Each car's share of the grand total goes to the progress column on the same
                // 0–1000 scale.
                Grid.Rows[i].Cells[11].Value = CarPercent(dict.CarsSum(), si.CarSum());
                Grid.Rows[i].Cells[12].Value = si.RouteLen;
                Grid.Rows[i].Cells[13].Value = si.Cost1km;
                Grid.Rows[i].Cells[14].Value = si.RouteTimeH;
                Grid.Rows[i].Cells[15].Value = si.Cost1h;

                // The row Tag is what GetParameters uses to find the vehicle behind a selected
                // row.
                Grid.Rows[i].Tag = si;
            }

            // The summary rows are added after the vehicle rows, so before any header-click sort
            // they are always the last two rows.
            AddSummaryRows(dict);

            Grid.ResumeLayout();
        }

        /// <summary>
        /// Appends two highlighted rows: the column totals and each expense type's share of all
        /// costs. Both rows get a null Tag, so GetParameters returns null for them and the menu
        /// items do nothing there.
        /// </summary>
        private void AddSummaryRows(CostAllData dict)
        {
            int i = Grid.Rows.Add();

            DataGridViewRow dgvr = Grid.Rows[i];
            // The same style objects are shared by both summary rows, so changing one changes
            // both.
            DataGridViewCellStyle sty = new DataGridViewCellStyle();
            sty.BackColor = System.Drawing.Color.FromArgb(255, 215, 0);
            sty.SelectionBackColor = System.Drawing.Color.Red;
            dgvr.DefaultCellStyle = sty;

            DataGridViewCellStyle dcs = new DataGridViewCellStyle();
            dcs.Alignment = DataGridViewContentAlignment.MiddleRight;
            dcs.Format = "F2";
            dcs.SelectionBackColor = System.Drawing.Color.Red;
            dcs.Font = new System.Drawing.Font(Grid.Font, System.Drawing.FontStyle.Bold);
            dgvr.Cells[0].Style = dcs;

            Grid.Rows[i].Cells[0].Value = "Suma";
            Grid.Rows[i].Cells[1].Value = dict.GetSumForType(FMExpenseTypes.Fuel);
            Grid.Rows[i].Cells[2].Value = dict.GetSumForType(FMExpenseTypes.Serwis);
            Grid.Rows[i].Cells[3].Value = dict.GetSumForType(FMExpenseTypes.Expl);
            Grid.Rows[i].Cells[4].Value = dict.GetSumForType(FMExpenseTypes.Insurance);
            Grid.Rows[i].Cells[5].Value = dict.GetSumForType(FMExpenseTypes.Inspection);
            Grid.Rows[i].Cells[6].Value = dict.GetSumForType(FMExpenseTypes.Leasing);
            Grid.Rows[i].Cells[7].Value = dict.GetSumForType(FMExpenseTypes.ViaTool);
            Grid.Rows[i].Cells[8].Value = dict.GetSumForType(FMExpenseTypes.Salary);
            Grid.Rows[i].Cells[9].Value = dict.GetSumForType(FMExpenseTypes.Other);
            Grid.Rows[i].Cells[10].Value = dict.CarsSum();
            // 1000 is the progress maximum, so this row shows a full bar labelled "100.0 %".
            Grid.Rows[i].Cells[11].Value = 1000;
            Grid.Rows[i].Cells[12].Value = dict.RouteLenSum;
            Grid.Rows[i].Cells[13].Value = dict.AvgCost1km;
            Grid.Rows[i].Cells[14].Value = dict.RouteTimeHSum;
            Grid.Rows[i].Cells[15].Value = dict.AvgCost1h;
            Grid.Rows[i].Tag = null;

            // Only cells 0–11 receive the marker 1 (2 in the next row); cells 12–15 keep no tag.
            Grid.Rows[i].Cells[0].Tag = 1;
            Grid.Rows[i].Cells[1].Tag = 1;
            Grid.Rows[i].Cells[2].Tag = 1;
            Grid.Rows[i].Cells[3].Tag = 1;
            Grid.Rows[i].Cells[4].Tag = 1;
            Grid.Rows[i].Cells[5].Tag = 1;
            Grid.Rows[i].Cells[6].Tag = 1;
            Grid.Rows[i].Cells[7].Tag = 1;
            Grid.Rows[i].Cells[8].Tag = 1;
            Grid.Rows[i].Cells[9].Tag = 1;
            Grid.Rows[i].Cells[10].Tag = 1;
            Grid.Rows[i].Cells[11].Tag = 1;

            i = Grid.Rows.Add();

            dgvr = Grid.Rows[i];
            dgvr.DefaultCellStyle = sty;
            dgvr.Cells[0].Style = dcs;
            Grid.Rows[i].Cells[0].Value = "Udział w kosztach [%]";
            Grid.Rows[i].Cells[1].Value = dict.GetPercentForType(FMExpenseTypes.Fuel);
            Grid.Rows[i].Cells[2].Value = dict.GetPercentForType(FMExpenseTypes.Serwis);
            Grid.Rows[i].Cells[3].Value = dict.GetPercentForType(FMExpenseTypes.Expl);
            Grid.Rows[i].Cells[4].Value = dict.GetPercentForType(FMExpenseTypes.Insurance);
            Grid.Rows[i].Cells[5].Value = dict.GetPercentForType(FMExpenseTypes.Inspection);
            Grid.Rows[i].Cells[6].Value = dict.GetPercentForType(FMExpenseTypes.Leasing);
            Grid.Rows[i].Cells[7].Value = dict.GetPercentForType(FMExpenseTypes.ViaTool);
            Grid.Rows[i].Cells[8].Value = dict.GetPercentForType(FMExpenseTypes.Salary);
            Grid.Rows[i].Cells[9].Value = dict.GetPercentForType(FMExpenseTypes.Other);
            // This cell holds a string, not a number, so the column's F2 format does not apply to
            // it.
            Grid.Rows[i].Cells[10].Value = "100 %";
            Grid.Rows[i].Cells[11].Value = 1000;
            Grid.Rows[i].Tag = null;

            Grid.Rows[i].Cells[0].Tag = 2;
            Grid.Rows[i].Cells[1].Tag = 2;
            Grid.Rows[i].Cells[2].Tag = 2;
            Grid.Rows[i].Cells[3].Tag = 2;
            Grid.Rows[i].Cells[4].Tag = 2;
            Grid.Rows[i].Cells[5].Tag = 2;
            Grid.Rows[i].Cells[6].Tag = 2;
            Grid.Rows[i].Cells[7].Tag = 2;
            Grid.Rows[i].Cells[8].Tag = 2;
            Grid.Rows[i].Cells[9].Tag = 2;
            Grid.Rows[i].Cells[10].Tag = 2;
            Grid.Rows[i].Cells[11].Tag = 2;
        }

        /// <summary>
        /// Returns the car's share in tenths of a percent, truncated toward zero by the int cast,
        /// and 0 when the total is zero. For example, sumCar 1250 and sumAll 3750 give 333.33…,
        /// stored as 333 and painted as "33.3 %".
        /// </summary>
        int CarPercent(double sumAll, double sumCar)
        {
            double ret = 0;
            if (sumAll != 0) ret = ((sumCar / sumAll) * 1000);
            return (int)ret;
        }

        /// <summary>
        /// index must be a boxed int row index, or -1 for no selection, which falls back to the
        /// base implementation. Rows without a SumItemLst tag, such as the summary rows, give null.
        /// Unknown symbols also fall back to the base implementation.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            SumItemLst si = null;

            if ((int)index == -1)
                return base.GetParameters(symbol, index);

            si = Grid.Rows[(int)index].Tag as SumItemLst;
            if (si == null) return null;

            if (symbol == "COST_PO")
            {
                // The cost drill-down is limited to this one vehicle, covers every expense type
                // and has an empty text filter.
                return new CostPoParamsObj()
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    MOList = new List<int>(new int[] { si.IdVehicle }),
                    ExpenseTypesList = AllExpenses(),
                    TextFilter = ""
                };
            }
            else if (symbol == "AV_FUEL_PO")
            {
                return new AvFuelPoParamsObj()
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    MOID = si.IdVehicle,
                    VehicleName = si.VehicleName                 
                };
            }

            return base.GetParameters(symbol, index);

        }

        /// <summary>
        /// Collects every key of ExpenseTypesDict.Dict as its integer value, in the dictionary's
        /// enumeration order.
        /// </summary>
        List<int> AllExpenses()
        {
            List<int> ret = new List<int>();
            foreach (FMExpenseTypes eT in ExpenseTypesDict.Dict.Keys)
            {
                ret.Add((int)eT);
            }

            return ret;
        }

        /// <summary>
        /// Recomputes the progress column only for rows whose Tag is a CostItem, recalculating the
        /// owning list's sum first so that ItemPercent works with current totals.
        /// </summary>
        private void RefreshProgress()
        {
            Grid.PerformLayout();
            foreach (DataGridViewRow dgvr in Grid.Rows)
            {
                CostItem si = dgvr.Tag as CostItem;
                if (si != null)
                {
                    si.CarItemsList.CalcSum();
                    dgvr.Cells[11].Value = si.CarItemsList.ItemPercent(si);
                }
            }
            Grid.ResumeLayout();
        }

        

        /// <summary>
        /// The clicked cell is ignored; the action uses the selected row, which full-row selection
        /// sets to the clicked row.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MenuItem_Click(MIReport1, null);
        }

        /// <summary>
        /// Each click cycles the clicked column None→Ascending→Descending→Ascending and resets the
        /// sort glyph of every other column, so only one glyph shows at a time.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;

            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
            SortOrder order = newColumn.HeaderCell.SortGlyphDirection;

            switch (order)
            {
                case SortOrder.None: newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
                case SortOrder.Ascending: newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending; break;
                case SortOrder.Descending: newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
                default: newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
            }

            foreach (DataGridViewColumn col in Grid.Columns)
                if (!col.Name.Equals(newColumn.Name))
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;

            // RowComparer receives the new direction and the column; the glyph set above decides
            // the sort order.
            Grid.Sort(new RowComparer(newColumn.HeaderCell.SortGlyphDirection, newColumn));
            Grid.AllowUserToAddRows = false;
        }

 
    }
}
