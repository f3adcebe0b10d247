/*
 * Shows a report grid of expenses, one row per cost item, where items sit in per-vehicle lists
 * held in a dictionary keyed by vehicle id, and each row's share of its vehicle's total is drawn
 * as a progress bar. SetContent and FilterData rebuild the rows from ReportData, passing each item
 * through a text filter, and FillOneRow writes the cells in fixed column order and stores the item
 * in the row's Tag. The context menu and double click add, edit or delete expenses through
 * BaseExpenses, then update both the dictionary lists and the grid, recomputing shares with
 * RefreshProgress. Header clicks sort rows with the nested comparer. ReportData must be assigned
 * before SetContent or FilterData run.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.ResData;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Analisys
{
    public class CostPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        public CostPoTable()
        {
            InitializeComponent();
            Header = CostPoHead;
            Localize();
        }

        /// <summary>
        /// Used when the table is hosted in a report window; it also hides the header's label name,
        /// which the parameterless constructor leaves shown. Localize runs after
        /// InitializeComponent so localized texts replace the designer's default headers.
        /// </summary>
        public CostPoTable(FBaseDockReport parent) : base(parent, ContentType.TableMap)
        {
            InitializeComponent();
            Header = CostPoHead;
            CostPoHead.ShowLabelName(false);
            Localize();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds ExpensesDict, the vehicle-keyed lists that ShowResult reads and that the add and
        /// delete handlers change in place.
        /// </summary>
        public CostPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public CostPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            CostPoHead = new Torlafen.Reports.RepHeader();
            Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            MIAdd = new System.Windows.Forms.ToolStripMenuItem();
            MIEdit = new System.Windows.Forms.ToolStripMenuItem();
            MIDel = new System.Windows.Forms.ToolStripMenuItem();
            ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnTagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnInvoiceNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ColumnProgressBar = new DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
            ColumnInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // CostPoHead
            // 
            CostPoHead.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CostPoHead.BackColor = Color.White;
            CostPoHead.Dock = DockStyle.Top;
            CostPoHead.Location = new Point(0, 0);
            CostPoHead.MainDescName = "Jednostka";
            CostPoHead.MinimumSize = new Size(596, 35);
            CostPoHead.Name = "CostPoHead";
            CostPoHead.Size = new Size(783, 79);
            CostPoHead.TabIndex = 5;
            // 
            // Grid
            // 
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Grid.Columns.AddRange(new DataGridViewColumn[]
                {ColumnCar, ColumnDate, ColumnType, ColumnTagName, ColumnName, ColumnCost, ColumnInvoiceNr, ColumnProgressBar, ColumnInfo});
            Grid.ContextMenuStrip = contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            Grid.DefaultCellStyle = dataGridViewCellStyle2;
            Grid.Dock = DockStyle.Fill;
            Grid.GridColor = Color.FromArgb(208, 215, 229);
            Grid.HighlightSelectedColumnHeaders = false;
            Grid.Location = new Point(0, 79);
            Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            Grid.RowHeadersVisible = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.ShowCellToolTips = false;
            Grid.ShowEditingIcon = false;
            Grid.ShowRowErrors = false;
            Grid.Size = new Size(783, 519);
            Grid.TabIndex = 6;
            Grid.CellDoubleClick += Grid_CellDoubleClick;
            Grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {MIAdd, MIEdit, MIDel});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(176, 70);
            // 
            // MIAdd
            // 
            MIAdd.Name = "MIAdd";
            MIAdd.Size = new Size(175, 22);
            MIAdd.Text = "Dodaj wydatek";
            MIAdd.Click += MIAdd_Click;
            // 
            // MIEdit
            // 
            MIEdit.Name = "MIEdit";
            MIEdit.Size = new Size(175, 22);
            MIEdit.Text = "Modyfikuj wydatek";
            MIEdit.Click += MIEdit_Click;
            // 
            // MIDel
            // 
            MIDel.Name = "MIDel";
            MIDel.Size = new Size(175, 22);
            MIDel.Text = "Usuń wydatek";
            MIDel.Click += MIDel_Click;
            // 
            // ColumnCar
            // 
            ColumnCar.HeaderText = "Pojazd";
            ColumnCar.Name = "ColumnCar";
            ColumnCar.ReadOnly = true;
            ColumnCar.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnCar.Width = 200;
            // 
            // ColumnDate
            // 
            dataGridViewCellStyle4.Format = "F1";
            ColumnDate.DefaultCellStyle = dataGridViewCellStyle4;
            ColumnDate.HeaderText = "Data";
            ColumnDate.Name = "ColumnDate";
            ColumnDate.ReadOnly = true;
            ColumnDate.Resizable = DataGridViewTriState.True;
            ColumnDate.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnDate.Width = 140;
            // 
            // ColumnType
            // 
            dataGridViewCellStyle5.Format = "F0";
            ColumnType.DefaultCellStyle = dataGridViewCellStyle5;
            ColumnType.HeaderText = "Typ wydatku";
            ColumnType.Name = "ColumnType";
            ColumnType.ReadOnly = true;
            ColumnType.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnType.Width = 70;
            // 
            // ColumnTagName
            // 
            ColumnTagName.HeaderText = "Kategoria własna";
            ColumnTagName.Name = "ColumnTagName";
            ColumnTagName.ReadOnly = true;
            ColumnTagName.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnTagName.Width = 70;
            // 
            // ColumnName
            // 
            dataGridViewCellStyle6.Format = "F1";
            ColumnName.DefaultCellStyle = dataGridViewCellStyle6;
            ColumnName.HeaderText = "Nazwa";
            ColumnName.Name = "ColumnName";
            ColumnName.ReadOnly = true;
            ColumnName.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnName.Width = 150;
            // 
            // ColumnCost
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F2";
            ColumnCost.DefaultCellStyle = dataGridViewCellStyle7;
            ColumnCost.HeaderText = "Wartość faktury [PLN]";
            ColumnCost.Name = "ColumnCost";
            ColumnCost.ReadOnly = true;
            ColumnCost.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnCost.Width = 92;
            // 
            // ColumnInvoiceNr
            // 
            dataGridViewCellStyle8.Format = "F2";
            ColumnInvoiceNr.DefaultCellStyle = dataGridViewCellStyle8;
            ColumnInvoiceNr.HeaderText = "Numer faktury";
            ColumnInvoiceNr.Name = "ColumnInvoiceNr";
            ColumnInvoiceNr.ReadOnly = true;
            ColumnInvoiceNr.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnInvoiceNr.Width = 140;
            // 
            // ColumnProgressBar
            // 
            ColumnProgressBar.HeaderText = "Procentowy udział w kosztach";
            ColumnProgressBar.Maximum = 1000;
            ColumnProgressBar.Name = "ColumnProgressBar";
            ColumnProgressBar.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnProgressBar.Text = null;
            ColumnProgressBar.TextVisible = true;
            ColumnProgressBar.Width = 150;
            // 
            // ColumnInfo
            // 
            dataGridViewCellStyle9.Format = "F1";
            ColumnInfo.DefaultCellStyle = dataGridViewCellStyle9;
            ColumnInfo.HeaderText = "Uwagi";
            ColumnInfo.Name = "ColumnInfo";
            ColumnInfo.ReadOnly = true;
            ColumnInfo.SortMode = DataGridViewColumnSortMode.Programmatic;
            ColumnInfo.Width = 250;
            // 
            // CostPoTable
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(783, 598);
            Controls.Add(Grid);
            Controls.Add(CostPoHead);
            DoubleBuffered = true;
            Name = "CostPoTable";
            Text = "CostPoTable";
            ((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Prepares the table for use: sets header and title, clears the header, hooks the progress
        /// column's paint event so shares get their text, sets menu icons and hands Grid to the
        /// base class as GridTable.
        /// </summary>
        public override bool InitContent()
        {
            Header = CostPoHead;
            ReportTitle = LC.Localizer["Analisys.COST_PO_Label"];
            ClearContent();
            DataGridViewProgressBarXColumn progressCol = Grid.Columns["ColumnProgressBar"] as DataGridViewProgressBarXColumn;
            if (progressCol != null)
                progressCol.BeforeCellPaint += ProgressCol_BeforeCellPaint;

            MIAdd.Image = ResData.Properties.Resources.Add16;
            MIEdit.Image = ResData.Properties.Resources.Edit16;
            MIDel.Image = ResData.Properties.Resources.Delete16;

            Grid.InitiateExtension();
            GridTable = Grid;
            return true;
        }

        public void FilterData(string txt)
        {
            ShowResult(mReportData.ExpensesDict, txt);
        }

        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn progressCol = sender as DataGridViewProgressBarXColumn;
            if (progressCol != null)
            {
                // Values run from 0 to the column Maximum of 1000, so they are tenths of a
                // percent: a value of 257 is shown as 25.7 %.
                double d = progressCol.Value/10d;
                progressCol.Text = d.ToString("F1") + " %";
                progressCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Orders grid rows by the clicked column: costs as numbers, dates by the expense date,
        /// shares grouped by vehicle, every other column as text.
        /// </summary>
        public class RowComparerCostPo : System.Collections.IComparer
        {
            //Let us declare a static integer ColumnIndex, so that required
            //column number will be available anywhere inside this class.
            static int sortOrderModifier = 1;
            /// <summary>
            /// These fields and sortOrderModifier are static, so constructing a comparer sets the
            /// values seen by every instance; Grid.Sort uses the one just built.
            /// </summary>
            static int mColumnIndex = 0;
            static DataGridViewColumn mCol = null;
            //constructor to set both sorting order and sorting column.

            public RowComparerCostPo(SortOrder sortOrder, DataGridViewColumn col)
            {
                mColumnIndex = col.Index;
                mCol = col;
                // Any other SortOrder, such as None, leaves the modifier as the previous sort left
                // it.
                if (sortOrder == SortOrder.Descending)
                {
                    sortOrderModifier = -1;
                }
                else if (sortOrder == SortOrder.Ascending)
                {
                    sortOrderModifier = 1;
                }
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow DataGridViewRow1 = (DataGridViewRow) x;
                DataGridViewRow DataGridViewRow2 = (DataGridViewRow) y;
                int CompareResult = 0;

                if (DataGridViewRow1.Tag == null)
                    return -1;
                if (DataGridViewRow2.Tag == null)
                    return -1;

                string colName = mCol.Name;

                switch (colName)
                {
                    case "ColumnDate":
                        // Dates are compared on the item's own Date rather than the cell text,
                        // since the cell holds a local-time string whose text order need not
                        // follow time order.
                        CompareResult = ((CostItem) DataGridViewRow1.Tag).Date.CompareTo(((CostItem) DataGridViewRow2.Tag).Date);
                        break;
                    case "ColumnCost":
                        // The cells hold the raw Cost boxed as double; if either cast throws, the
                        // exception is swallowed and CompareResult stays 0, so the two rows count
                        // as equal.
                        try
                        {
                            double aVal = (double) DataGridViewRow1.Cells[mColumnIndex].Value;
                            double bVal = (double) DataGridViewRow2.Cells[mColumnIndex].Value;

                            CompareResult = aVal.CompareTo(bVal);
                        }
                        catch (System.Exception)
                        {
                        }


                        break;
                    case "ColumnProgressBar":
                        // Rows are first ordered by the vehicle name in column 0, and that result
                        // is returned without the modifier, so vehicles stay ascending in both
                        // directions and only the share within one vehicle flips. For example, two
                        // rows of one vehicle with values 300 and 700 sort 300 then 700 ascending
                        // and 700 then 300 descending.
                        string aleftName = DataGridViewRow1.Cells[0].Value.ToString();
                        string arightName = DataGridViewRow2.Cells[0].Value.ToString();
                        CompareResult = aleftName.CompareTo(arightName);
                        if (CompareResult == 0)
                        {
                            // Both casts need a boxed int in the share cells.
                            int aRightVal = (int) DataGridViewRow1.Cells[mColumnIndex].Value;
                            int aLeftVal = (int) DataGridViewRow2.Cells[mColumnIndex].Value;
                            CompareResult = aRightVal.CompareTo(aLeftVal);
                            return CompareResult*sortOrderModifier;
                        }

                        return CompareResult;
                    default:
                        try
                        {
                            object O1 = DataGridViewRow1.Cells[mColumnIndex].Value;
                            object O2 = DataGridViewRow2.Cells[mColumnIndex].Value;

                            // Null cell values become empty strings, so they sort before any
                            // non-empty text when ascending.
                            string keyleft = O1?.ToString() ?? "";
                            string keyright = O2?.ToString() ?? "";

                            CompareResult = keyleft.CompareTo(keyright);
                        }
                        catch (System.Exception)
                        {
                        }

                        break;
                }

                // Multiplying by -1 reverses every comparison for a descending sort.
                return CompareResult*sortOrderModifier;
            }
        }


        /// <summary>
        /// Without a localizer the designer texts stay in place.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                CostPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
                ColumnCar.HeaderText = LC.Localizer["Analisys.CostPoColumnCar"];
                ColumnDate.HeaderText = LC.Localizer["Analisys.CostPoColumnDate"];
                ColumnType.HeaderText = LC.Localizer["Analisys.CostPoColumnType"];
                ColumnTagName.HeaderText = LC.Localizer["Analisys.CostPoColumnTagName"];
                ColumnName.HeaderText = LC.Localizer["Analisys.CostPoColumnName"];
                ColumnCost.HeaderText = LC.Localizer["Analisys.CostPoColumnCost"];
                ColumnInvoiceNr.HeaderText = LC.Localizer["Analisys.CostPoColumnInvoiceNr"];
                ColumnProgressBar.HeaderText = LC.Localizer["Analisys.CostPoColumnProgressBar"];
                ColumnInfo.HeaderText = LC.Localizer["Analisys.CostPoColumnInfo"];
            }
        }


        public override void ClearContent()
        {
            CostPoHead.ClearContent();
        }


        public override void SetContent(IReportParameters param)
        {
            // The cast needs a CostPoParamsObj; the period shown in the header is converted from
            // the stored times to local time.
            mParams = (CostPoParamsObj) param;
            CostPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            CostPoHead.DateTo = mParams.DateStop.ToLocalTime();
            CostPoHead.MainName = "";
            // An empty filter shows every expense.
            ShowResult(mReportData.ExpensesDict, "");
        }


        private bool ShowRec(CostItem d, string filter)
        {
            // Matching is a case-insensitive substring search with the trimmed filter: " FV "
            // becomes "fv" and matches an invoice number "FV/7". A null or blank filter accepts
            // every record, and a missing ExtraParams or text field simply does not match.
            string f = filter?.Trim().ToLower();
            if (string.IsNullOrEmpty(f))
                return true;

            if (d.ExtraParams?.ExpenseName?.Trim().ToLower().Contains(f) == true)
                return true;

            if (d.ExtraParams?.InvoiceNumber?.Trim().ToLower().Contains(f) == true)
                return true;

            if (d.ExtraParams?.ExpenseInfo?.Trim().ToLower().Contains(f) == true)
                return true;

            if (d.ExpenseTagName?.ToLower().Contains(f) == true)
                return true;

            return false;
        }
        private void ShowResult(Dictionary<int, CarCostItemList> dict, string filter)
        {
            Grid.PerformLayout();
            // All rows are removed and rebuilt, so no rows from a previous filter remain; vehicles
            // come in the dictionary's enumeration order and items in list order.
            Grid.Rows.Clear();

            foreach (CarCostItemList cl in dict.Values)
            {
                foreach (CostItem d in cl)
                {
                    if (ShowRec(d, filter))
                    {
                        int rowIdx = Grid.Rows.Add();
                        // Each row's share is computed from its vehicle's whole list, so filtering
                        // hides rows but does not change the shares of those still shown.
                        FillOneRow(rowIdx, d);
                    }
                }
            }
            Grid.ResumeLayout();
        }


        public override IReportParameters GetParameters(string symbol, object index)
        {
            return base.GetParameters(symbol, index);
        }


        public void MIAdd_Click(object sender, System.EventArgs e)
        {
            ModExpenseForm form = new ModExpenseForm();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The row is added only when BaseExpenses accepts the new expense.
                if (BaseExpenses.AddExpense(form.ModItem))
                    AddToGrid(form.ModItem);
            }
        }


        private void AddToGrid(CostItem item)
        {
            // The new list is only kept when the vehicle has no entry yet; otherwise TryGetValue
            // replaces it with the existing list.
            CarCostItemList car = new CarCostItemList();
            if (mReportData.ExpensesDict.ContainsKey(item.IdVehicle))
            {
                mReportData.ExpensesDict.TryGetValue(item.IdVehicle, out car);
                car.Add(item);
                // The item must point to its list so FillOneRow, RefreshProgress and deletion can
                // reach the vehicle's other items and total.
                item.CarItemsList = car;
            }
            else
            {
                car.Add(item);
                mReportData.ExpensesDict.Add(item.IdVehicle, car);
                item.CarItemsList = car;
            }

            int rowIdx = Grid.Rows.Add();
            // FillGridRow is used because adding a cost changes the vehicle's total and so the
            // share of every row of that vehicle.
            FillGridRow(rowIdx, item);
        }


        private void MIEdit_Click(object sender, System.EventArgs e)
        {
            CostItem costItem = null;
            

            if (Grid.SelectedRows.Count > 0)
                costItem = Grid.SelectedRows[0].Tag as CostItem;
            else
                return;

            if (costItem != null)
            {
                ModExpenseForm form = new ModExpenseForm(costItem);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (BaseExpenses.ModExpense(form.ModItem))
                        FillGridRow(Grid.SelectedRows[0].Index, form.ModItem);
                }
            }
        }


        private void MIDel_Click(object sender, System.EventArgs e)
        {
            CostItem costItem = null;
            if (Grid.SelectedRows.Count > 0)
            {
                // Confirmation is asked once for the whole selection; with nothing selected the
                // handler returns without asking.
                if (TorlafenMessageBox.Show(LC.Localizer["Analisys.DelExpenseConfirm"], LC.Localizer["Messages.Question"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Question) !=
                    DialogResult.Yes)
                    return;
            }
            else
                return;

            int delRow = 0;
            int failedRow = 0;
            //do removing
            foreach (DataGridViewRow t in Grid.SelectedRows)
            {
                costItem = t.Tag as CostItem;
                if (costItem != null)
                {
                    // Rows are removed from the grid and from their vehicle's list in ExpensesDict.
                    if (BaseExpenses.DelExpens(costItem.IdExpense))
                    {
                        delRow++;
                        // Removing the item from its vehicle's list takes its cost out of that
                        // total before RefreshProgress recalculates the remaining rows.
                        costItem.CarItemsList.Remove(costItem);
                        Grid.Rows.Remove(t);
                    }
                    else
                        failedRow++;
                }
            }

            // The message then reports how many rows were deleted.
            RefreshProgress();
            TorlafenMessageBox.Show(string.Format(LC.Localizer["Analisys.DelInformation"], delRow),
                LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);


        }


        private void FillGridRow(int rowIdx, CostItem d)
        {
            FillOneRow(rowIdx, d);
            RefreshProgress();
        }

        private void FillOneRow(int row, CostItem d)
        {
            // Cell indexes 0 to 8 must match the column order given to Grid.Columns.AddRange; the
            // comparer also relies on index 0 holding the vehicle name and on the cost cell
            // holding a double.
            Grid.Rows[row].Cells[0].Value = d.VehicleName;
            Grid.Rows[row].Cells[1].Value = d.Date.ToLocalTime().ToString();
            Grid.Rows[row].Cells[2].Value = d.ExpenseType;
            Grid.Rows[row].Cells[3].Value = d.ExpenseTagName;
            Grid.Rows[row].Cells[4].Value = d.ExtraParams.ExpenseName;
            Grid.Rows[row].Cells[5].Value = d.Cost;
            Grid.Rows[row].Cells[6].Value = d.ExtraParams.InvoiceNumber;
            // CalcSum runs before ItemPercent so the share uses the current total of the vehicle's
            // list.
            d.CarItemsList.CalcSum();
            Grid.Rows[row].Cells[7].Value = d.CarItemsList.ItemPercent(d);
            Grid.Rows[row].Cells[8].Value = d.ExtraParams.ExpenseInfo;
            // Edit, delete, sorting and RefreshProgress all get the CostItem back from this Tag.
            Grid.Rows[row].Tag = d;
        }

        private void RefreshProgress()
        {
            // Every row's share is recomputed, with CalcSum run again for each row, so rows of any
            // vehicle whose list changed show the current totals.
            Grid.PerformLayout();

            foreach (DataGridViewRow r in Grid.Rows)
            {
                CostItem d = r.Tag as CostItem;
                if (d != null)
                {
                    d.CarItemsList.CalcSum();
                    r.Cells[7].Value = d.CarItemsList.ItemPercent(d);
                }
            }
            Grid.ResumeLayout();
        }


        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double clicking acts like the edit menu item on the selected row; with full-row
            // selection that is the clicked row.
            MIEdit_Click(sender, null);
        }


        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn clickedColumn = Grid.Columns[e.ColumnIndex];

            //for visual indication  
            SortOrder sortOrder = clickedColumn.HeaderCell.SortGlyphDirection;
            // The glyph cycles None to Ascending, Ascending to Descending and Descending back to
            // Ascending; the new glyph is then passed to the comparer as the sort order.
            switch (sortOrder)
            {
                case SortOrder.None:
                    clickedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    clickedColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    clickedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    clickedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }

            //remove sorting indicator from other column  
            foreach (DataGridViewColumn dgvc in Grid.Columns)
                if (!dgvc.Name.Equals(clickedColumn.Name))
                    dgvc.HeaderCell.SortGlyphDirection = SortOrder.None;

            //Call the sorting function  
            Grid.Sort(new RowComparerCostPo(clickedColumn.HeaderCell.SortGlyphDirection, clickedColumn));
            // Restores the designer setting of no new-row placeholder once sorting is done.
            Grid.AllowUserToAddRows = false;
        }


        /// <summary>
        /// Set through ReportData; ShowResult, FilterData and AddToGrid read it directly, so it
        /// must be set before they run.
        /// </summary>
        private CostPoDataSet mReportData;

        private System.ComponentModel.IContainer components;

        private CostPoParamsObj mParams;

        private Torlafen.Reports.RepHeader CostPoHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIAdd;
        private System.Windows.Forms.ToolStripMenuItem MIEdit;
        private System.Windows.Forms.ToolStripMenuItem MIDel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCost;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInvoiceNr;
        private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ColumnProgressBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInfo;
    }
}
