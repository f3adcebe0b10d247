/*
 * Shows one report table under a report header, with a date, route, target, distance, rate,
 * per-distance cost, four optional cost columns and a total per row. The host assigns ReportData
 * and then calls SetContent with a KmPolParamsObj, because ShowResult reads both the parameters'
 * dates and ReportData.MainList. ShowResult rebuilds the grid from that list: it adds plain rows
 * and bold, tinted sum rows, and tags each row with its source item, which cell painting and
 * GetParameters read back. InitContent takes the cost-column captions from configuration and
 * raises OnColumnStateChanged for each of the four cost columns; later visibility changes to them
 * raise it again through the grid's ColumnStateChanged event. Clicking a column header sorts the
 * rows with RowComparerKmPolTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Raport KmPol
    /// Przejazdy służbowe
    /// </summary>
    public class KmPolTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        /// <summary>
        /// Filled by SetContent or the Params setter; ShowResult reads its DateStart and DateStop,
        /// so it must be set before any rows are shown.
        /// </summary>
        private KmPolParamsObj mParams;
        private RepHeader KmPolHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private DataGridViewTextBoxColumn ColumnData;
        private DataGridViewTextBoxColumn ColRouteName;
        private DataGridViewTextBoxColumn ColTarget;
        private DataGridViewTextBoxColumn ColRouteLen;
        private DataGridViewTextBoxColumn ColIndicator;
        private DataGridViewTextBoxColumn ColKmCost;
        private DataGridViewTextBoxColumn ColCost1;
        private DataGridViewTextBoxColumn ColCost2;
        private DataGridViewTextBoxColumn ColCost3;
        private DataGridViewTextBoxColumn ColCost4;
        private DataGridViewTextBoxColumn ColSumCost;
        /// <summary>
        /// Must be assigned through ReportData before SetContent runs, because SetContent reads its
        /// MainList directly.
        /// </summary>
        private KmPolDataSet mReportData;

        //Events
        public event ColumnStateChangedDelegate OnColumnStateChanged;

        /// <summary>
        /// Konstruktor bezparametryczny
        /// </summary>
        public KmPolTable()
        {
            // This constructor does not pass a parent to the base class, and it leaves the header
            // visible, unlike the constructor that takes a parent.
            InitializeComponent();

            //Inicjalizacja nagłówka
            this.Header = KmPolHead;

            //Lokalizacja
            this.Localize();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public KmPolTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            InitializeComponent();

            //Inicjalizacja nagłówka
            this.Header = KmPolHead;
            // The parent-bound table hides both the header's label name and the header itself.
            this.KmPolHead.ShowLabelName(false);
            this.KmPolHead.HideHeader();

            //Lokalizacja
            this.Localize();
        }

        /// <summary>
        /// Zwolnienie pamięci zajmowanej przez kontrolkę
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dostęp do wyników raportu
        /// </summary>
        public KmPolDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Parametry raportu
        /// </summary>
        public KmPolParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// The order of the columns added here fixes the cell indexes 0 to 10 that FillDataRow and
        /// FillSumRow write to. Reordering this list would move values into the wrong columns.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnData = new DataGridViewTextBoxColumn();
            this.ColRouteName = new DataGridViewTextBoxColumn();
            this.ColTarget = new DataGridViewTextBoxColumn();
            this.ColRouteLen = new DataGridViewTextBoxColumn();
            this.ColIndicator = new DataGridViewTextBoxColumn();
            this.ColKmCost = new DataGridViewTextBoxColumn();
            this.ColCost1 = new DataGridViewTextBoxColumn();
            this.ColCost2 = new DataGridViewTextBoxColumn();
            this.ColCost3 = new DataGridViewTextBoxColumn();
            this.ColCost4 = new DataGridViewTextBoxColumn();
            this.ColSumCost = new DataGridViewTextBoxColumn();
            this.KmPolHead = new RepHeader();
            ((ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = Color.White;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnData,
                this.ColRouteName,
                this.ColTarget,
                this.ColRouteLen,
                this.ColIndicator,
                this.ColKmCost,
                this.ColCost1,
                this.ColCost2,
                this.ColCost3,
                this.ColCost4,
                this.ColSumCost});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = DockStyle.Fill;
            this.Grid.GridColor = Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new Point(0, 52);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new Size(918, 474);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.ColumnStateChanged += new DataGridViewColumnStateChangedEventHandler(this.Grid_ColumnStateChanged);
            this.Grid.CellPainting += new DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // ColumnData
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.ColumnData.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnData.Frozen = true;
            this.ColumnData.HeaderText = "Data";
            this.ColumnData.Name = "ColumnData";
            this.ColumnData.ReadOnly = true;
            this.ColumnData.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColumnData.Width = 80;
            // 
            // ColRouteName
            // 
            this.ColRouteName.HeaderText = "Trasa";
            this.ColRouteName.Name = "ColRouteName";
            this.ColRouteName.ReadOnly = true;
            this.ColRouteName.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColRouteName.Width = 280;
            // 
            // ColTarget
            // 
            this.ColTarget.HeaderText = "Cel wyjazdu";
            this.ColTarget.Name = "ColTarget";
            this.ColTarget.ReadOnly = true;
            this.ColTarget.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColTarget.Width = 80;
            // 
            // ColRouteLen
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F1";
            this.ColRouteLen.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColRouteLen.HeaderText = "Długość trasy [km]";
            this.ColRouteLen.Name = "ColRouteLen";
            this.ColRouteLen.ReadOnly = true;
            this.ColRouteLen.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColRouteLen.Width = 65;
            // 
            // ColIndicator
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F4";
            this.ColIndicator.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColIndicator.HeaderText = "Wskaźnik [zł]";
            this.ColIndicator.Name = "ColIndicator";
            this.ColIndicator.ReadOnly = true;
            this.ColIndicator.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColIndicator.Width = 65;
            // 
            // ColKmCost
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "F2";
            this.ColKmCost.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColKmCost.HeaderText = "Suma [zł]";
            this.ColKmCost.Name = "ColKmCost";
            this.ColKmCost.ReadOnly = true;
            this.ColKmCost.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColKmCost.Width = 65;
            // 
            // ColCost1
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "F2";
            this.ColCost1.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColCost1.HeaderText = "Koszt 1";
            this.ColCost1.Name = "ColCost1";
            this.ColCost1.ReadOnly = true;
            this.ColCost1.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColCost1.Width = 70;
            // 
            // ColCost2
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "F2";
            this.ColCost2.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColCost2.HeaderText = "Koszt 2";
            this.ColCost2.Name = "ColCost2";
            this.ColCost2.ReadOnly = true;
            this.ColCost2.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColCost2.Width = 70;
            // 
            // ColCost3
            // 
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F2";
            this.ColCost3.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColCost3.HeaderText = "Koszt 3";
            this.ColCost3.Name = "ColCost3";
            this.ColCost3.ReadOnly = true;
            this.ColCost3.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColCost3.Width = 70;
            // 
            // ColCost4
            // 
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F2";
            this.ColCost4.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColCost4.HeaderText = "Koszt 4";
            this.ColCost4.Name = "ColCost4";
            this.ColCost4.ReadOnly = true;
            this.ColCost4.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColCost4.Width = 70;
            // 
            // ColSumCost
            // 
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "F2";
            this.ColSumCost.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColSumCost.HeaderText = "Suma kosztów [zł]";
            this.ColSumCost.Name = "ColSumCost";
            this.ColSumCost.ReadOnly = true;
            this.ColSumCost.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColSumCost.Width = 80;
            // 
            // KmPolHead
            // 
            this.KmPolHead.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.KmPolHead.BackColor = Color.White;
            this.KmPolHead.Dock = DockStyle.Top;
            this.KmPolHead.Location = new Point(0, 0);
            this.KmPolHead.MainDescName = "Jednostka";
            this.KmPolHead.MinimumSize = new Size(596, 35);
            this.KmPolHead.Name = "KmPolHead";
            this.KmPolHead.Size = new Size(918, 52);
            this.KmPolHead.TabIndex = 5;
            // 
            // KmPolTable
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(918, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.KmPolHead);
            this.DoubleBuffered = true;
            this.Name = "KmPolTable";
            this.Text = "KmPolTable";
            ((ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }

        #region Methods

        /// <summary>
        /// Inicjalizacja pól i właściwości kontrolki
        /// </summary>
        public override bool InitContent()
        {
            // The Header is assigned again here, as it is in both constructors, so the base class
            // uses this table's header.
            this.Header = KmPolHead;

            //Parametry raportu
            base.ReportTitle = LC.Localizer["Analisys.KM_POL_Label"];

            // Only the header is cleared here; the grid rows stay as they are until ShowResult
            // clears them.
            ClearContent();
            // The designer already sets every column to Programmatic. This call applies it again
            // to all columns, including any added later, so sorting goes only through the
            // header-click handler.
            SetProgrammaticSort();

            // Each caption is read from configuration, with the localized text given as the
            // default. This runs after Localize, so it overrides the captions that Localize set.
            ColCost1.HeaderText = AGS.Config.GetValue(ExpenseColDef.CfgPath("ColCost1"), LC.Localizer["StdReports.ColCost1"]);
            ColCost2.HeaderText = AGS.Config.GetValue(ExpenseColDef.CfgPath("ColCost2"), LC.Localizer["StdReports.ColCost2"]);
            ColCost3.HeaderText = AGS.Config.GetValue(ExpenseColDef.CfgPath("ColCost3"), LC.Localizer["StdReports.ColCost3"]);
            ColCost4.HeaderText = AGS.Config.GetValue(ExpenseColDef.CfgPath("ColCost4"), LC.Localizer["StdReports.ColCost4"]);

            //grid
            DataGridViewXExtensions.InitiateExtension(this.Grid);
            // Hands the grid to the base class's GridTable property.
            this.GridTable = Grid;

            //Wywołanie zdarzeń zmiany kolumn
            ColumnStateChanged(1, this.ColCost1.Visible);
            ColumnStateChanged(2, this.ColCost2.Visible);
            ColumnStateChanged(3, this.ColCost3.Visible);
            ColumnStateChanged(4, this.ColCost4.Visible);

            return true;
        }

        /// <summary>
        /// Metoda ustawia parametry wybranej kolumny raportu
        /// colNr - numer kolumny,
        /// colVisible - widoczność kolumny,
        /// colNameł - nagłówek kolumny
        /// </summary>
        public void SetColumnParams(int colNr, bool colVisible, string colName)
        {
            // Only the values 1 to 4 select a column. Any other number leaves gridCol null, and
            // the method then returns without changing anything.
            DataGridViewTextBoxColumn gridCol = null;
            if (colNr == 1)
                gridCol = ColCost1;
            if (colNr == 2)
                gridCol = ColCost2;
            if (colNr == 3)
                gridCol = ColCost3;
            if (colNr == 4)
                gridCol = ColCost4;

            if (gridCol == null)
                return;
            // Changing Visible raises the grid's ColumnStateChanged event, which leads through
            // Grid_ColumnStateChanged to OnColumnStateChanged. If the visibility stays the same,
            // no event follows.
            gridCol.HeaderText = colName;
            gridCol.Visible = colVisible;
        }

        /// <summary>
        /// Ustawienie opisu pozycji na podstawie konfiguracji
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            // If no form is found for the given name, the item is left untouched and no click
            // handler is attached.
            FormInfo form = AGS.GetFormByName(report);
            if (form == null)
                return;

            item.Text = form.MenuItemName;
            item.Image = form.Image;
            item.Tag = form;
            // Each call attaches another handler, so the method is meant to be called once per
            // item.
            item.Click += new EventHandler(MenuItem_Click);

            // A bold font marks the default entry; the regular font has the same family and size.
            if (isDefault)
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Brak zastosowania
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // -1 stands for "no selected row"; GetParameters passes it straight to the base class
            // without checking the row.
            int SelectedRowIndex = -1;
            if (Grid.SelectedRows.Count > 0)
                SelectedRowIndex = Grid.SelectedRows[0].Index;

            //Otwarcie raportu
            FormInfo form = ((ToolStripItem)sender).Tag as FormInfo;

            if (form != null)
            {
                // A null result means the selected row cannot provide parameters, so nothing is
                // opened.
                Object param = this.GetParameters(form.UniqName, SelectedRowIndex);

                if (param == null)
                    return;

                // Access is checked after the parameters are built; a user without access gets an
                // error box and no navigation.
                if (!AGS.Glob.User.HasAccessToForm(form))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
                        LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                        Kernel.MessageBoxIconA.Error);
                    return;
                }

                //Powiadomienie FormServer`a z FBaseReport o potrzebie
                //przejścia do określonej strony i jej odświeżenia.
                ParentReportForm.FormMessage(ParentReportForm,
                    new FormMessageArgs(0, EFormMessageType.FormSelectionChange,
                    ((IFormPlugin)ParentForm).Info.IdForm, form.IdForm,
                    param));
            }
        }

        /// <summary>
        /// Ustawianie programmatic do kolumn, dziêki czemu nie jest robione sortowanie na bazie typu kolumny
        /// </summary>
        public void SetProgrammaticSort()
        {
            // Programmatic mode stops the grid from sorting by the cell value type when a header
            // is clicked.
            foreach (DataGridViewColumn dgvc in Grid.Columns)
                dgvc.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>
        /// Metoda ProgressCol_BeforeCellPaint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            // The bar's Value is shown in tenths. For example, 473 becomes 47.3, formatted as
            // "47.3 %" with the current culture's decimal separator.
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn col = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (col != null)
            {
                double value = col.Value / 10d;
                col.Text = value.ToString("F1") + " %";
                col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Metoda Localize
        /// </summary>
        public override void Localize()
        {
            // Without a localizer, all captions keep the text set in InitializeComponent.
            if (LC.Localizer != null)
            {
                KmPolHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];

                // These cost captions are replaced by the configured ones when InitContent runs.
                ColCost1.HeaderText = LC.Localizer["StdReports.ColCost1"];
                ColCost2.HeaderText = LC.Localizer["StdReports.ColCost2"];
                ColCost3.HeaderText = LC.Localizer["StdReports.ColCost3"];
                ColCost4.HeaderText = LC.Localizer["StdReports.ColCost4"];

                ColumnData.HeaderText = LC.Localizer["Analisys.KmPolColumnData"];
                ColRouteName.HeaderText = LC.Localizer["Analisys.KmPolColRouteName"];
                ColTarget.HeaderText = LC.Localizer["Analisys.KmPolColTarget"];
                ColRouteLen.HeaderText = LC.Localizer["Analisys.KmPolColRouteLen"];
                ColIndicator.HeaderText = LC.Localizer["Analisys.KmPolColIndicator"];
                ColKmCost.HeaderText = LC.Localizer["Analisys.KmPolColKmCost"];
                ColSumCost.HeaderText = LC.Localizer["Analisys.KmPolColSumCost"];
            }
        }
        #endregion

        #region IPrintedReport Members

        /// <summary>
        /// Metoda ClearContent
        /// </summary>
        public override void ClearContent()
        {
            // Clears only the header; grid rows are replaced in ShowResult.
            KmPolHead.ClearContent();
        }

        /// <summary>
        /// Metoda SetContent
        /// </summary>
        /// <param name="param"></param>
        public override void SetContent(IReportParameters param)
        {
            // The cast throws if the parameters are of any other type, so callers must pass a
            // KmPolParamsObj.
            mParams = (KmPolParamsObj)param;


            //Parametry raportu        
            KmPolHead.DateFrom = mParams.DateStart.ToLocalTime();
            KmPolHead.DateTo = mParams.DateStop.ToLocalTime();
            KmPolHead.MainName = "";

            // Needs ReportData to be assigned already; a null ReportData throws here.
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Metoda ShowResult
        /// </summary>
        /// <param name="List"></param>
        /// <param name="filter"></param>
        private void ShowResult(List<KmPolItemRow> list, string filter)
        {
            // The caption goes directly in front of "od" with no separator, so any spacing must
            // come from the localized caption. The dates use the dd-MM-yyyy pattern.
            string repTitle = "{0}od {1} do {2}";
            string caption = LC.Localizer["Analisys.KM_POL_Label"];
            string DateStart = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy"); 
            string DateStop = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
            
            base.ReportTitle = string.Format(repTitle, caption, DateStart, DateStop);
            //grid
            Grid.SuspendLayout();

            //Wyczyszczenie tabeli
            Grid.Rows.Clear();

            // Rows are shown in list order and typed by RowType; SumRow and Normal (day) rows are filled,
            // while any other type (such as RowDay) adds no row at all.
            foreach (KmPolItemRow RepLog in list)
            {
                switch (RepLog.RowType)
                {
                    case ERowType.SumRow:
                        FillSumRow(RepLog);
                        break;

                    case ERowType.Normal:
                        FillDataRow(RepLog);
                        break;
                }
            }

            // Odblokowanie grid
            Grid.ResumeLayout();

            // Odświeżenie grid (po sortowaniu)
            this.Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Metoda FillDataRow
        /// </summary>
        /// <param name="item"></param>
        private void FillDataRow(KmPolItemRow item)
        {
            // Rows.Add returns the new row's index. AllowUserToAddRows is false at this point, so
            // the new row is the last one.
            int i = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[i];

            DataGridViewCellStyle style = new DataGridViewCellStyle();
            float fontsize = 8.25F;
            // Data rows use the grid font's family at 8.25 points, which overrides the 6.75-point
            // default cell font set in InitializeComponent.
            style.Font = new Font(Grid.Font.FontFamily.Name, fontsize);
            row.DefaultCellStyle = style;

            // The indexes follow the column order: 0 date, 1 route, 2 target, 3 distance, 4 rate,
            // 5 per-distance cost, 6 to 9 Cost1 to Cost4, 10 total.
            Grid.Rows[i].Cells[0].Value = item.DayStr;
            Grid.Rows[i].Cells[1].Value = item.RouteName;
            Grid.Rows[i].Cells[2].Value = item.TargetName;
            Grid.Rows[i].Cells[3].Value = item.Distance;
            Grid.Rows[i].Cells[4].Value = item.KmRate;
            Grid.Rows[i].Cells[5].Value = item.KmCost;
            Grid.Rows[i].Cells[6].Value = item.Cost1;
            Grid.Rows[i].Cells[7].Value = item.Cost2;
            Grid.Rows[i].Cells[8].Value = item.Cost3;
            Grid.Rows[i].Cells[9].Value = item.Cost4;
            Grid.Rows[i].Cells[10].Value = item.CostAll;
            // The tag keeps the source item; Grid_CellPainting reads its RowType, and
            // GetParameters requires it.
            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Metoda FillSumRow
        /// </summary>
        /// <param name="item"></param>
        private void FillSumRow(KmPolItemRow item)
        {
            int i = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[i];

            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // Sum rows take their back color from a shared constant and use a bold copy of the
            // grid control's font.
            style.BackColor = AGS.Const.SumRowReportTableColor;
            style.Font = new Font(Grid.Font, FontStyle.Bold);

            row.DefaultCellStyle = style;

            // Cells 1, 2 and 4 (route, target and rate) stay empty on sum rows.
            Grid.Rows[i].Cells[0].Value = item.DayStr;
            Grid.Rows[i].Cells[3].Value = item.Distance;
            Grid.Rows[i].Cells[5].Value = item.KmCost;
            Grid.Rows[i].Cells[6].Value = item.Cost1;
            Grid.Rows[i].Cells[7].Value = item.Cost2;
            Grid.Rows[i].Cells[8].Value = item.Cost3;
            Grid.Rows[i].Cells[9].Value = item.Cost4;
            Grid.Rows[i].Cells[10].Value = item.CostAll;
            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Metoda GetParameters
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public new Object GetParameters(string symbol, Object index)
        {
            // The index must be a boxed int, or the cast throws. A value of -1 skips the row check
            // and goes straight to the base class.
            if ((int)index == -1)
                return base.GetParameters(symbol, index);

            // The index must lie within Grid.Rows. A row whose tag is not a KmPolItemRow yields
            // null, and MenuItem_Click treats null as "do nothing".
            if (!(Grid.Rows[(int)(index)].Tag is KmPolItemRow))
                return null;

            return base.GetParameters(symbol, index);
        }
        #endregion

        #region Events

        /// <summary>
        /// Metoda Grid_CellDoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Metoda Grid_ColumnHeaderMouseClick
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Sortowanie - programowe (bez delegata ValueType w komorkach)
            Grid.AllowUserToAddRows = true;

            // Sorting runs in a cycle: None goes to Ascending, Ascending to Descending, and
            // Descending back to Ascending. A click never returns a column to None.
            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
            SortOrder sortOrder = newColumn.HeaderCell.SortGlyphDirection;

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

            // Every other column's glyph is reset, so only the clicked column shows a direction.
            foreach (DataGridViewColumn dgvc in Grid.Columns)
                if (!dgvc.Name.Equals(newColumn.Name))
                    dgvc.HeaderCell.SortGlyphDirection = SortOrder.None;

            // The comparer receives the new direction and the clicked column and orders all rows,
            // sum rows included.
            Grid.Sort(new RowComparerKmPolTable(newColumn.HeaderCell.SortGlyphDirection, newColumn));
            Grid.AllowUserToAddRows = false; // Musi byæ bo po wy³¹czeniu sortowania nagl¹wki kolumn staj¹ siê 'czarne' nie podnosz¹c siê pod kursorem
        }

        /// <summary>
        /// Metoda Grid_CellPainting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex is -1 for header cells, so those are skipped along with any index past the
            // last row.
            if ((e.RowIndex >= 0) && (e.RowIndex < Grid.Rows.Count))
            {
                KmPolItemRow item = Grid.Rows[e.RowIndex].Tag as KmPolItemRow; ;

                if (item != null)
                {
                    // Sum and RowDay rows drop their left and right cell borders, so the row is
                    // drawn as one continuous band.
                    if (item.RowType == ERowType.SumRow)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (item.RowType == ERowType.RowDay)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to visibility changes. The column is matched by a name containing ColCost1
        /// to ColCost4, and any other column is ignored.
        /// </summary>
        private void Grid_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Visible)
            {
                int colNr = 0;
                string colName = e.Column.Name;

                if (e.Column.Name.Contains("ColCost1"))
                    colNr = 1;
                if (e.Column.Name.Contains("ColCost2"))
                    colNr = 2;
                if (e.Column.Name.Contains("ColCost3"))
                    colNr = 3;
                if (e.Column.Name.Contains("ColCost4"))
                    colNr = 4;

                if (colNr == 0)
                    return;

                bool colVisible = e.Column.Visible;
                ColumnStateChanged(colNr, colVisible);
            }
        }

        /// <summary>
        /// Metoda wywo³uje zdarzenie OnColumnStateChanged
        /// </summary>
        private void ColumnStateChanged(int nr, bool visible)
        {
            // When there are no subscribers the event is null and nothing is raised; otherwise the
            // handlers run before this method returns.
            if (OnColumnStateChanged != null)
                OnColumnStateChanged(nr, visible);
        }
        #endregion
    }
}
