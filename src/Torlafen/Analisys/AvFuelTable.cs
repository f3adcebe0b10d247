/*
 * Shows per-vehicle fuel purchases and costs in a grid, with one totals row appended after the
 * vehicle rows. InitContent prepares the header, the progress-bar painting, the choice between the
 * per-kilometre and per-hour column sets, and the context-menu entry. SetContent needs ReportData
 * to be assigned first: it takes the parameters, puts their dates into the header and fills the
 * grid from the data set. Clicking a column header sorts the grid with the nested comparer, which
 * keeps the totals row last. Double-clicking a row or using the menu asks the parent report form
 * to attach a detail report built by GetParameters for the selected row.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.Reports;

using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
	/// <summary>
	/// Zestawienie tankowań pojazdów
	/// </summary>
    public class AvFuelTable : ReportContent,ILocalizable,IFormInitialize
	{
        /// <summary>
        /// Set by SetContent; GetParameters copies its date range unchanged into the detail report
        /// parameters.
        /// </summary>
        private AvFuelParamsObj mParams = null;
        /// <summary>
        /// Read by SetContent without a null check, so it must be assigned through ReportData
        /// before SetContent runs.
        /// </summary>
        private AvFuelDataSet mReportData = null;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;        
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MIReport1;
        private DataGridViewTextBoxColumn ColumnCar;
        private DataGridViewTextBoxColumn ColumnFuelSum;
        private DataGridViewTextBoxColumn ColumnDistance;
        private DataGridViewTextBoxColumn ColumnAvgUsedFuel;
        private DataGridViewTextBoxColumn ColumnValue;
        private DataGridViewTextBoxColumn Column1kmValue;
        private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ColumnProgressBar;
        private DataGridViewTextBoxColumn ColumnWorkTime;
        private DataGridViewTextBoxColumn ColumnAvgUsedFuel2;
        private DataGridViewTextBoxColumn Column1hValue;
        private DataGridViewTextBoxColumn Column2;
        /// <summary>
        /// Header panel above the grid; each constructor and InitContent hand it to base.Header.
        /// </summary>
        private RepHeader AvFuelHead;

        /// <summary>
        /// Sortowanie wierszy w grid-dzie
        /// </summary>
        private class RowComparerAvFuel : IComparer
        {
            /// <summary>
            /// These three fields are static, so they are shared by all comparer instances. Each
            /// new comparer overwrites them just before Grid.Sort uses it.
            /// </summary>
            static int sortOrderModifier = 1;
            static int mColumnIndex = 0;
            static DataGridViewColumn mCol = null;
            public RowComparerAvFuel(SortOrder sortOrder, DataGridViewColumn col)
            {
                mColumnIndex = col.Index;
                mCol = col;
                // The header-click handler only ever passes Ascending or Descending, so one of
                // these branches always sets the modifier.
                if (sortOrder == SortOrder.Descending)
                {
                    sortOrderModifier = -1;
                }
                else if (sortOrder == SortOrder.Ascending)
                {
                    sortOrderModifier = 1;
                }
            }
            /// <summary>
            /// Casts both arguments to grid rows, which DataGridView.Sort(IComparer) supplies.
            /// </summary>
            public int Compare(object x, object y)
            {
                DataGridViewRow rowx = (DataGridViewRow)x;
                DataGridViewRow rowy = (DataGridViewRow)y;
                int compareResult = 0;
                // Rows with a null Tag, such as the totals row, always sort after vehicle rows,
                // before the direction modifier is applied, so reversing the order does not move them.
                if (rowx.Tag == null)
                    return rowy.Tag == null ? 0 : 1;
                if (rowy.Tag == null)
                    return -1;    
                #region switch (mCol.Name)
                // The column name picks the cast: text for the vehicle name, int for work time and
                // percentage share, double for every other column.
                switch (mCol.Name)
                {                    
                    case "ColumnCar":
                        {
                            string valuex = rowx.Cells[mColumnIndex].Value.ToString();
                            string valuey = rowy.Cells[mColumnIndex].Value.ToString();
                            // string.CompareTo compares using the current culture, so the order of
                            // vehicle names follows the user's locale.
                            compareResult = valuex.CompareTo(valuey);
                            break;
                        }
                    case "ColumnWorkTime":
                    case "ColumnProgressBar":
                        {
                            // Unboxing to int needs each cell to hold a boxed int exactly; this
                            // branch has no try/catch, so any other type throws out of the sort.
                            int valuex = (int)rowx.Cells[mColumnIndex].Value;
                            int valuey = (int)rowy.Cells[mColumnIndex].Value;
                            compareResult = valuex.CompareTo(valuey);
                            break;
                        }
                    default:
                        {
                            // If either cell does not hold a boxed double, the exception is caught
                            // and compareResult stays 0, so the pair counts as equal.
                            try
                            {
                                double valuex = (double)rowx.Cells[mColumnIndex].Value;
                                double valuey = (double)rowy.Cells[mColumnIndex].Value;
                                compareResult = valuex.CompareTo(valuey);
                            }
                            catch (Exception ex)
                            {
                                string s = ex.Message;
                            }
                            break;
                        }
                }
                #endregion switch (mCol.Name)
                // Flips the sign for descending order; comparing 3.5 with 2.0 gives 1 when
                // ascending and -1 when descending.
                return compareResult * sortOrderModifier;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AvFuelTable()
		{
			// The designer setup must run first because the header and the column objects it
			// creates are used on the next lines.
			InitializeComponent();						
            base.Header = AvFuelHead;
            Localize();
		}

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="parent">Rodzic</param>
        public AvFuelTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
		{
			// Same setup as the parameterless constructor, but registered with the parent as table
			// content and with the header's label name hidden.
			InitializeComponent();									
            base.Header = AvFuelHead;
            AvFuelHead.ShowLabelName(false);
            Localize();
		}

        /// <summary>
        /// Zwolnienie zasobów.
        /// </summary>
        /// <param name="disposing">Flaga. Zwolnij zasoby zarządzane.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Właściwość. Dane wejściowe.
        /// </summary>
        public AvFuelDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Właściwość. Parametry raportu.
        /// </summary>
        public AvFuelParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Lokalizacja.
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer's Polish header texts stay in place.
            if (LC.Localizer != null)
            {
                ColumnCar.HeaderText = LC.Localizer["Analisys.AvFuelColumnCar"];
                ColumnFuelSum.HeaderText = LC.Localizer["Analisys.AvFuelColumnFuelSum"];
                ColumnDistance.HeaderText = LC.Localizer["Analisys.AvFuelColumnDistance"];
                ColumnAvgUsedFuel.HeaderText = LC.Localizer["Analisys.AvFuelColumnAvgUsedFuel"];
                ColumnValue.HeaderText = LC.Localizer["Analisys.AvFuelColumnValue"];
                Column1kmValue.HeaderText = LC.Localizer["Analisys.AvFuelColumn1kmValue"];
                ColumnProgressBar.HeaderText = LC.Localizer["Analisys.AvFuelColumnProgressBar"];
                ColumnWorkTime.HeaderText = LC.Localizer["Analisys.AvFuelColumnWorkTime"];
                ColumnAvgUsedFuel2.HeaderText = LC.Localizer["Analisys.AvFuelColumnAvgUsedFuel2"];
                Column1hValue.HeaderText = LC.Localizer["Analisys.AvFuelColumn1hValue"];
                Column2.HeaderText = LC.Localizer["Analisys.AvFuelColumn2"];
            }
        }

        /// <summary>
        /// Inicjalizacja.
        /// </summary>
        public override bool InitContent()
        {
            // Sets the header and the localized title again before clearing the header contents.
            base.Header = AvFuelHead;
            base.ReportTitle = LC.Localizer["Analisys.AV_FUEL_Label"];

            ClearContent();

            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn grdCol =
                    Grid.Columns["ColumnProgressBar"] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (grdCol != null)
            {
                // The hooked handler rewrites the progress-bar caption before each cell is
                // painted.
                grdCol.BeforeCellPaint += ProgressCol_BeforeCellPaint;
            }

            // The configuration flag defaults to true, which shows the per-kilometre columns.
            bool isKm = AGS.Config.GetValue("/Reports/AvFuel/Km", true);
            SetColumnsKmH(isKm);
            // Binds the single context-menu item to the AV_FUEL_PO detail report and makes it the
            // bold default, which Grid_CellDoubleClick also triggers.
            SetItemMenu(MIReport1, "AV_FUEL_PO", true);
            Grid.InitiateExtension();
            base.GridTable = Grid;
            return true;
        }

        /// <summary>
        /// Shows one group of three columns and hides the other: distance, cost per km and l/100km,
        /// or work time, l/h and cost per hour. Car, fuel sum, value, percentage share and average
        /// litre cost stay visible in both modes.
        /// </summary>
        public void SetColumnsKmH(bool km)
        {
            if (km)
            {
                ColumnDistance.Visible = true;
                Column1kmValue.Visible = true;
                ColumnAvgUsedFuel.Visible = true;

                ColumnAvgUsedFuel2.Visible = false;
                ColumnWorkTime.Visible = false;
                Column1hValue.Visible = false;
            }
            else
            {
                ColumnDistance.Visible = false;
                Column1kmValue.Visible = false;
                ColumnAvgUsedFuel.Visible = false;

                ColumnAvgUsedFuel2.Visible = true;
                ColumnWorkTime.Visible = true;
                Column1hValue.Visible = true;
            }
        }

        // Poprawa wyświetlania danych kolumny w procentach
        private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ProgressColumn = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (ProgressColumn != null)
            {
                // The stored value is in tenths of a percent against the column Maximum of 1000,
                // so 257 is shown as "25.7 %" and the totals row's 1000 as "100.0 %".
                double val = ProgressColumn.Value / 10d;
                ProgressColumn.Text = val.ToString("F1") + " %";
                ProgressColumn.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Utworzenie menu, dostępu do raportu.
        /// </summary>
        /// <param name="item">Element menu.</param>
        /// <param name="report">Nazwa raportu.</param>
        /// <param name="isDefault">Flaga. Dla elementu zaznaczanego double-clickiem w menu jest ustawiona na true.</param>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            // If the form name is unknown, the method returns before any change, so the item keeps
            // its designer text and gets no click handler.
            FormInfo fi = AGS.GetFormByName(report);
            if (fi == null)
            {
                return;
            }
            item.Text = fi.MenuItemName;
            item.Image = fi.Image;
            // The FormInfo stored in Tag is read back by MenuItem_Click to find the report to
            // open.
            item.Tag = fi;
            item.Click += MenuItem_Click;

            // Jeżeli isDefault zdefiniuj format znaków na pogrubiony
            if (isDefault)
            {
                item.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            }
            else
            {
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            }
        }

        /// <summary>
        /// Zdarzenie. Kliknie w dowolny item menu.
        /// </summary>
        /// <param name="sender">Obiekt z menu link item.</param>
        /// <param name="e">Argument.</param>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // -1 means no row is selected; GetParameters then defers to the base implementation.
            int selIndex = -1;
            if (Grid.SelectedRows.Count > 0)
            {
                selIndex = Grid.SelectedRows[0].Index;
            }

            // The sender must be a ToolStripItem; Grid_CellDoubleClick passes MIReport1 so that it
            // takes the same path.
            FormInfo fi = (sender as ToolStripItem).Tag as FormInfo;
            if (fi != null)
            {
                // The user's access to the target form is checked before any message goes to the
                // parent.
                if (!AGS.Glob.User.HasAccessToForm(fi))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                    return;
                }
                // The parent form must implement IFormPlugin, because its Info.IdForm identifies
                // the report the new one is attached to.
                ParentReportForm.FormMessage(ParentReportForm, // Rodzic raportu, do którego zostanie doklejony raport
		            new FormMessageArgs(0, // Identyfikator messagea
			        EFormMessageType.ModifyOrAdd, // Typ wiadomości: dopisz lub utwórz raport
                    (ParentForm as IFormPlugin).Info.IdForm, // Identyfikator raportu, do którego doklejamy raport
                    fi.IdForm, // Identyfikator raportu, który będzie doklejony
			        GetParameters(fi.UniqName, selIndex) // Parametry raportu jaki zostanie doklejony.
                    ));
            }
        }

        /// <summary>
        /// Zamknij zawartość.
        /// </summary>
        public override void ClearContent()
        {            
            // Only the header is cleared here; grid rows are replaced on the next ShowResult.
            AvFuelHead.ClearContent();
        }

        /// <summary>
        /// Ustaw zawartość.
        /// </summary>
        /// <param name="param"></param>
        public override void SetContent(IReportParameters param)
        {
            // The cast throws if the parameters are of another type. The dates are converted to
            // local time only for the header display, while mParams keeps the raw values.
            mParams = (AvFuelParamsObj)param;
            AvFuelHead.DateFrom = mParams.DateStart.ToLocalTime();
            AvFuelHead.DateTo = mParams.DateStop.ToLocalTime();
            ShowResult(mReportData.FuelCostList);
        }

        /// <summary>
        /// Wyświetl wynik
        /// </summary>
        /// <param name="dataList"></param>
        private void ShowResult(FuelCostDataList dataList)
        {
            Grid.PerformLayout();

            // Rows are rebuilt from scratch: one per FuelCostData in list order, then the totals
            // row.
            Grid.Rows.Clear();
            int row = 0;
            // Wyświetlenie szczegółów pojazdów
            foreach (FuelCostData one in dataList)
            {
                // Cell indices follow the designer's column order, from 0 for the vehicle to 10
                // for the average cost of one litre.
                row = Grid.Rows.Add();
                Grid.Rows[row].Cells[0].Value = one.MoName;
                Grid.Rows[row].Cells[1].Value = one.SumTank; 
                Grid.Rows[row].Cells[2].Value = one.Distance;
                Grid.Rows[row].Cells[3].Value = one.AvsUsage100km;
                Grid.Rows[row].Cells[4].Value = one.Cost;
                Grid.Rows[row].Cells[5].Value = one.Cost1km;
                // The share goes to the progress-bar column, whose paint handler divides it by 10
                // for display.
                Grid.Rows[row].Cells[6].Value = one.CostPercent(dataList.SumCost());
                Grid.Rows[row].Cells[7].Value = one.WorkTime;
                Grid.Rows[row].Cells[8].Value = one.AvgUsageH;
                Grid.Rows[row].Cells[9].Value = one.Cost1H;
                Grid.Rows[row].Cells[10].Value = one.FuelCost;
                // The Tag links the row to its data; the comparer, GetParameters and
                // SelectedVehicle all rely on it.
                Grid.Rows[row].Tag = one;
            }

            // Podsumowanie wszystkich pojazdów
            row = Grid.Rows.Add();
            // The totals row gets a gold background and a red selection colour so it stands apart
            // from vehicle rows.
            DataGridViewRow tRow = Grid.Rows[row];
            DataGridViewCellStyle lRowStyle = new DataGridViewCellStyle();
            lRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(0)))));
            lRowStyle.SelectionBackColor = System.Drawing.Color.Red;
            tRow.DefaultCellStyle = lRowStyle;

            DataGridViewCellStyle lFirstCellStyle = new DataGridViewCellStyle();
            lFirstCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            lFirstCellStyle.Format = "F2";
            lFirstCellStyle.SelectionBackColor = System.Drawing.Color.Red;
            lFirstCellStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            tRow.Cells[0].Style = lFirstCellStyle;
            Grid.Rows[row].Cells[0].Value = "Suma";
            Grid.Rows[row].Cells[1].Value = dataList.SumTank();
            Grid.Rows[row].Cells[2].Value = dataList.SumDistance();
            Grid.Rows[row].Cells[3].Value = dataList.AvUsage100km();
            Grid.Rows[row].Cells[4].Value = dataList.SumCost();
            Grid.Rows[row].Cells[5].Value = dataList.Cost1km();
            // 1000 fills the bar completely and is shown as "100.0 %".
            Grid.Rows[row].Cells[6].Value = 1000;
            Grid.Rows[row].Cells[7].Value = dataList.SumWorkTime();
            Grid.Rows[row].Cells[8].Value = dataList.AvUsage1H();
            Grid.Rows[row].Cells[9].Value = dataList.Cost1H();
            Grid.Rows[row].Cells[10].Value = dataList.Av1LCost();
            // A null Tag marks the totals row: the comparer keeps it last, GetParameters returns
            // null for it and SelectedVehicle reports no vehicle.
            Grid.Rows[row].Tag = null;

            // Przywracanie układu grid-a
            Grid.ResumeLayout();
        }

        /// <summary>
        /// Pobierz parametry.
        /// </summary>
        /// <param name="symbol">Symbol formatki w zależności od menu.</param>
        /// <param name="index">Indeks w grid-zie.</param>
        /// <returns>Parametry oczekiwane przez raport.</returns>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            FuelCostData fuelCosts = null;
            // The index arrives boxed and must be an int; -1 comes from MenuItem_Click when
            // nothing is selected.
            if ((int)index == -1)
            {
                return base.GetParameters(symbol, index);
            }
            // Selecting the totals row yields a null Tag, so null parameters are returned and
            // passed on in the message.
            fuelCosts = Grid.Rows[(int)index].Tag as FuelCostData;
            if (fuelCosts == null)
            {
                return null;
            }
                
            // Only the AV_FUEL_PO report gets specific parameters: the report's date range plus
            // the vehicle's name and identifier. Other symbols fall back to the base class.
            if (symbol == "AV_FUEL_PO")
            {
                return new AvFuelPoParamsObj()
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    VehicleName = fuelCosts.MoName,
                    MOID = fuelCosts.IdMO
                };
            }
            return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// Zwraca identyfikator pozycji w grid-zie
        /// </summary>
        public int? SelectedVehicle
        {
            // Returns null both when nothing is selected and when the totals row is selected.
            get
            {
                FuelCostData fuelCosts = null;
                if (Grid.SelectedRows.Count>0)
                {
                    fuelCosts = Grid.SelectedRows[0].Tag as FuelCostData;
                    if (fuelCosts == null)
                    {
                        return null;
                    }
                    return fuelCosts.IdMO;
                }
                return null;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.AvFuelHead = new Torlafen.Reports.RepHeader();
            this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFuelSum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvgUsedFuel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1kmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProgressBar = new DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
            this.ColumnWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvgUsedFuel2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1hValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // Grid
            //
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCar,
            this.ColumnFuelSum,
            this.ColumnDistance,
            this.ColumnAvgUsedFuel,
            this.ColumnValue,
            this.Column1kmValue,
            this.ColumnProgressBar,
            this.ColumnWorkTime,
            this.ColumnAvgUsedFuel2,
            this.Column1hValue,
            this.Column2});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 52);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(952, 335);
            this.Grid.TabIndex = 0;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.Grid_CellFormatting);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(117, 26);
            //
            // MIReport1
            //
            this.MIReport1.Name = "MIReport1";
            this.MIReport1.Size = new System.Drawing.Size(116, 22);
            this.MIReport1.Text = "Raport 1";
            //
            // AvFuelHead
            //
            this.AvFuelHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AvFuelHead.BackColor = System.Drawing.Color.White;
            this.AvFuelHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.AvFuelHead.Location = new System.Drawing.Point(0, 0);
            this.AvFuelHead.MainDescName = "Pojazdy";
            this.AvFuelHead.MinimumSize = new System.Drawing.Size(596, 35);
            this.AvFuelHead.Name = "AvFuelHead";
            this.AvFuelHead.Size = new System.Drawing.Size(952, 52);
            this.AvFuelHead.TabIndex = 5;
            //
            // ColumnCar
            //
            this.ColumnCar.HeaderText = "Pojazd";
            this.ColumnCar.Name = "ColumnCar";
            this.ColumnCar.ReadOnly = true;
            this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCar.Width = 200;
            //
            // ColumnFuelSum
            //
            dataGridViewCellStyle2.Format = "F1";
            this.ColumnFuelSum.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnFuelSum.HeaderText = "Suma tankowań [l]";
            this.ColumnFuelSum.Name = "ColumnFuelSum";
            this.ColumnFuelSum.ReadOnly = true;
            this.ColumnFuelSum.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnFuelSum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnFuelSum.Width = 70;
            //
            // ColumnDistance
            //
            dataGridViewCellStyle3.Format = "F0";
            this.ColumnDistance.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnDistance.HeaderText = "Przejechany dystans [km]";
            this.ColumnDistance.Name = "ColumnDistance";
            this.ColumnDistance.ReadOnly = true;
            this.ColumnDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDistance.Width = 70;
            //
            // ColumnAvgUsedFuel
            //
            dataGridViewCellStyle4.Format = "F1";
            this.ColumnAvgUsedFuel.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnAvgUsedFuel.HeaderText = "Średnie zużycie paliwa [l/100km]";
            this.ColumnAvgUsedFuel.Name = "ColumnAvgUsedFuel";
            this.ColumnAvgUsedFuel.ReadOnly = true;
            this.ColumnAvgUsedFuel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            //
            // ColumnValue
            //
            dataGridViewCellStyle5.Format = "F2";
            this.ColumnValue.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnValue.HeaderText = "Wartość zakupów [PLN]";
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.ReadOnly = true;
            this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnValue.Width = 70;
            //
            // Column1kmValue
            //
            dataGridViewCellStyle6.Format = "F2";
            this.Column1kmValue.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column1kmValue.HeaderText = "Koszt 1 km [PLN]";
            this.Column1kmValue.Name = "Column1kmValue";
            this.Column1kmValue.ReadOnly = true;
            this.Column1kmValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Column1kmValue.Width = 60;
            //
            // ColumnProgressBar
            //
            this.ColumnProgressBar.HeaderText = "Procentowy udział w kosztach";
            this.ColumnProgressBar.Maximum = 1000;
            this.ColumnProgressBar.Name = "ColumnProgressBar";
            this.ColumnProgressBar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnProgressBar.Text = null;
            this.ColumnProgressBar.TextVisible = true;
            this.ColumnProgressBar.Width = 150;
            //
            // ColumnWorkTime
            //
            dataGridViewCellStyle7.Format = "F1";
            this.ColumnWorkTime.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnWorkTime.HeaderText = "Czas pracy";
            this.ColumnWorkTime.Name = "ColumnWorkTime";
            this.ColumnWorkTime.ReadOnly = true;
            this.ColumnWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnWorkTime.Width = 60;
            //
            // ColumnAvgUsedFuel2
            //
            dataGridViewCellStyle8.Format = "F1";
            this.ColumnAvgUsedFuel2.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnAvgUsedFuel2.HeaderText = "Średnie zużycie paliwa [l/h]";
            this.ColumnAvgUsedFuel2.Name = "ColumnAvgUsedFuel2";
            this.ColumnAvgUsedFuel2.ReadOnly = true;
            this.ColumnAvgUsedFuel2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnAvgUsedFuel2.Width = 90;
            //
            // Column1hValue
            //
            dataGridViewCellStyle9.Format = "F2";
            this.Column1hValue.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column1hValue.HeaderText = "Koszt 1h [PLN]";
            this.Column1hValue.Name = "Column1hValue";
            this.Column1hValue.ReadOnly = true;
            this.Column1hValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Column1hValue.Width = 60;
            //
            // Column2
            //
            dataGridViewCellStyle10.Format = "F2";
            this.Column2.DefaultCellStyle = dataGridViewCellStyle10;
            this.Column2.HeaderText = "Średni koszt 1 litra paliwa [PLN/l]";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Column2.Width = 90;
            //
            // AvFuelTable
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(952, 387);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.AvFuelHead);
            this.Name = "AvFuelTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the work-time column is reformatted; other columns use their designer Format
            // strings.
            if (Grid.Columns[e.ColumnIndex].Name == "ColumnWorkTime")
            {
                // Tłumaczenia czasu trwania zdarzenia
                SetFormDateFormat(e);
            }
        } 

        // Tłumaczenia totalTime  - czas trwania zdarzenia
        private void SetFormDateFormat(DataGridViewCellFormattingEventArgs formatting)
        {
            if (formatting.Value != null)
            {
                try
                {
                    // The cell holds seconds. 3725 becomes "01:02:05" and 90061 becomes
                    // "1.01:01:01". A non-integer text such as "3725.5" raises FormatException and
                    // leaves the value unformatted.
                    TimeSpan totalTime = TimeSpan.FromSeconds(Convert.ToInt32(formatting.Value.ToString()));
                    formatting.Value = totalTime.ToString(); ;
                    formatting.FormattingApplied = true;
                }
                catch (FormatException)
                {
                    // Set to false in case there are other handlers interested trying to
                    // format this DataGridViewCellFormattingEventArgs instance.
                    formatting.FormattingApplied = false;
                }
            }
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click anywhere in the grid does the same as choosing the default menu item
            // for the current selection.
            MenuItem_Click(MIReport1, null);
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Adding rows is switched on only while sorting and is switched off again at the end
            // of this handler.
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
            SortOrder sortOrder = newColumn.HeaderCell.SortGlyphDirection;
            // The clicked column's arrow cycles: None or Descending becomes Ascending, and
            // Ascending becomes Descending.
            switch (sortOrder)
            {
                case SortOrder.None:
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }
            // Clears the arrow on every other column so that only the sorted column shows a
            // direction.
            foreach (DataGridViewColumn dgcol in Grid.Columns)
            {
                if (!dgcol.Name.Equals(newColumn.Name))
                {
                    dgcol.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // The comparer reads the direction just set, so its static fields reflect this click
            // during the sort.
            Grid.Sort(new RowComparerAvFuel(newColumn.HeaderCell.SortGlyphDirection, newColumn));
            Grid.AllowUserToAddRows = false;
        }
    }
}
