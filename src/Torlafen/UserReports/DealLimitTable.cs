/*
 * Shows a deal-limit report as a 32-column DataGridViewX under a RepHeader. The constructors build
 * the controls and localize the header. InitContent sets the title, refreshes the month headers,
 * forces every column to programmatic sorting and hands the grid to GridTable. SetContent stores
 * the parameters, copies their date range into the header and rebuilds the rows from
 * ReportData.MainList: each item is dispatched by row type to a fill method that writes cells by
 * column position and keeps the item in the row Tag. Header clicks sort through
 * RowComparerDealLimitTable, and cell painting reads the Tag to change borders.
 */
using System;
using System.Collections.Generic;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewCellStyle = System.Windows.Forms.DataGridViewCellStyle;
using DataGridViewColumn = System.Windows.Forms.DataGridViewColumn;
using DataGridViewContentAlignment = System.Windows.Forms.DataGridViewContentAlignment;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
using DataGridViewSelectionMode = System.Windows.Forms.DataGridViewSelectionMode;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Torlafen.UserReports
{
    /// <summary>
    /// The column order given to Columns.AddRange in InitializeComponent is part of this class's
    /// contract, because FillCarRow and FillSumRow address every cell by its numeric position.
    /// </summary>
    public class DealLimitTable : ReportContent, ILocalizable, IFormInitialize
    {
        #region globals

        /// <summary>
        /// Disposed in Dispose, and only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This field holds the last parameters passed to SetContent. It is null until SetContent
        /// is called.
        /// </summary>
        private DealLimitParamsObj mParams;

        /// <summary>
        /// Both constructors and InitContent assign this to Header, and SetContent writes the
        /// report's date range into it.
        /// </summary>
        private RepHeader DealLimitHead;
        /// <summary>
        /// Every data row is added by ShowResult. No column is data-bound.
        /// </summary>
        private DataGridViewX Grid;
        /// <summary>
        /// These constants are base header texts. SetHeadersnamesforLastMonthColumns appends the
        /// month name to each of them.
        /// </summary>
        private const string LastMonth_Counter_HeaderText = "Licznik";
        private const string LastMonth_MonthDistance_HeaderText = "Przejechany dystans w miesiącu";
        private const string LastMonth_LeasingDistance_HeaderText = "Przebieg leasing";
        private const string LastMonth_LeasingDistanceDeviation_HeaderText = "Odchylenie przebieg Leasing";
        /// <summary>
        /// These column fields are declared in the same order they are added to the grid, which is
        /// positions 0 to 31.
        /// </summary>
        DataGridViewTextBoxColumn ColumnMO;
        DataGridViewTextBoxColumn ColumnRegNo;
        DataGridViewTextBoxColumn ColumnMark;
        DataGridViewTextBoxColumn ColumnModel;
        DataGridViewTextBoxColumn ColumnCarType;
        DataGridViewTextBoxColumn ColumnOrgUnit;
        DataGridViewTextBoxColumn ColumnCarUser;
        DataGridViewTextBoxColumn ColumnNewCarUserSuggestion;
        DataGridViewTextBoxColumn ColumnDealDateStart;
        DataGridViewTextBoxColumn ColumnDealDateStop;
        DataGridViewTextBoxColumn ColumnDealPeriod;
        DataGridViewTextBoxColumn ColumnLimit;
        DataGridViewTextBoxColumn ColumnLimitPerMonth;
        DataGridViewTextBoxColumn ColumnDistanceFromDealStart;
        DataGridViewTextBoxColumn ColumnDistanceToLimitEnd;
        DataGridViewTextBoxColumn ColumnAvgDistancePerMonth;
        DataGridViewTextBoxColumn ColumnAvgDistancePerMonthForSuggestedCarUser;
        DataGridViewTextBoxColumn ColumnPredictionForDealEnd;
        DataGridViewTextBoxColumn ColumnPredictionForDealEndWithCarUserSwap;
        DataGridViewTextBoxColumn ColumnEstimatedKilometersLimitLeft;
        DataGridViewTextBoxColumn ColumnEstimatedKilometersLimitLeftWithCarUserSwap;
        DataGridViewTextBoxColumn ColumnCostLimit;
        DataGridViewTextBoxColumn ColumnCostLimitWithCarUserSwap;
        DataGridViewTextBoxColumn ColumnMaxMontDistance;
        /// <summary>
        /// The LastMonth2 group is added before the LastMonth1 group, so the older month appears to
        /// the left of the more recent one.
        /// </summary>
        DataGridViewTextBoxColumn ColumnLastMonth2_Counter;
        DataGridViewTextBoxColumn ColumnLastMonth2_MonthDistance;
        DataGridViewTextBoxColumn ColumnLastMonth2_LeasingDistance;
        DataGridViewTextBoxColumn ColumnLastMonth2_LeasingDistanceDeviation;
        DataGridViewTextBoxColumn ColumnLastMonth1_Counter;
        DataGridViewTextBoxColumn ColumnLastMonth1_MonthDistance;
        DataGridViewTextBoxColumn ColumnLastMonth1_LeasingDistance;
        DataGridViewTextBoxColumn ColumnLastMonth1_LeasingDistanceDeviation;
        /// <summary>
        /// Null until a value is assigned through ReportData. Nothing in this class fills it.
        /// </summary>
        private DealLimitDataSet mReportData;

        #endregion globals

        /// <summary>
        /// Used without a parent report, so the header stays visible with its label.
        /// </summary>
        public DealLimitTable()
        {
            // InitializeComponent must run first, because it creates DealLimitHead, which the
            // following lines use.
            InitializeComponent();

            Header = DealLimitHead;
            // When a localizer exists, this replaces the designer's header caption with the
            // localized text.
            Localize();
        }

        /// <summary>
        /// When a parent report hosts this view, the header label and the header itself are hidden,
        /// though the header is still assigned as Header.
        /// </summary>
        public DealLimitTable(FBaseDockReport parent) : base(parent, ContentType.Report)
        {
            InitializeComponent();

            Header = DealLimitHead;
            DealLimitHead.ShowLabelName(false);
            DealLimitHead.HideHeader();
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

        #region Properties

        /// <summary>
        /// A plain pass-through to mReportData. Setting it does not redraw the grid; the new data
        /// appears only on the next SetContent call.
        /// </summary>
        public DealLimitDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Overwritten by every SetContent call.
        /// </summary>
        public DealLimitParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion Properties

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.DealLimitHead = new Torlafen.Reports.RepHeader();
            this.ColumnMO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRegNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCarType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCarUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNewCarUserSuggestion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDealDateStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDealDateStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDealPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLimitPerMonth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDistanceFromDealStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDistanceToLimitEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvgDistancePerMonth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvgDistancePerMonthForSuggestedCarUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPredictionForDealEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPredictionForDealEndWithCarUserSwap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEstimatedKilometersLimitLeft = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEstimatedKilometersLimitLeftWithCarUserSwap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCostLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCostLimitWithCarUserSwap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMaxMontDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth2_Counter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth2_MonthDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth2_LeasingDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth2_LeasingDistanceDeviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth1_Counter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth1_MonthDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth1_LeasingDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastMonth1_LeasingDistanceDeviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnMO,
            this.ColumnRegNo,
            this.ColumnMark,
            this.ColumnModel,
            this.ColumnCarType,
            this.ColumnOrgUnit,
            this.ColumnCarUser,
            this.ColumnNewCarUserSuggestion,
            this.ColumnDealDateStart,
            this.ColumnDealDateStop,
            this.ColumnDealPeriod,
            this.ColumnLimit,
            this.ColumnLimitPerMonth,
            this.ColumnDistanceFromDealStart,
            this.ColumnDistanceToLimitEnd,
            this.ColumnAvgDistancePerMonth,
            this.ColumnAvgDistancePerMonthForSuggestedCarUser,
            this.ColumnPredictionForDealEnd,
            this.ColumnPredictionForDealEndWithCarUserSwap,
            this.ColumnEstimatedKilometersLimitLeft,
            this.ColumnEstimatedKilometersLimitLeftWithCarUserSwap,
            this.ColumnCostLimit,
            this.ColumnCostLimitWithCarUserSwap,
            this.ColumnMaxMontDistance,
            this.ColumnLastMonth2_Counter,
            this.ColumnLastMonth2_MonthDistance,
            this.ColumnLastMonth2_LeasingDistance,
            this.ColumnLastMonth2_LeasingDistanceDeviation,
            this.ColumnLastMonth1_Counter,
            this.ColumnLastMonth1_MonthDistance,
            this.ColumnLastMonth1_LeasingDistance,
            this.ColumnLastMonth1_LeasingDistanceDeviation});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(1095, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // DealLimitHead
            // 
            this.DealLimitHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.DealLimitHead.BackColor = System.Drawing.Color.White;
            this.DealLimitHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.DealLimitHead.Location = new System.Drawing.Point(0, 0);
            this.DealLimitHead.MainDescName = "Jednostka";
            this.DealLimitHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.DealLimitHead.Name = "DealLimitHead";
            this.DealLimitHead.ReportTitle = null;
            this.DealLimitHead.Size = new System.Drawing.Size(1095, 26);
            this.DealLimitHead.TabIndex = 5;
            // 
            // ColumnMO
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnMO.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnMO.HeaderText = "Pojazd";
            this.ColumnMO.Name = "ColumnMO";
            this.ColumnMO.ReadOnly = true;
            this.ColumnMO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnMO.Width = 250;
            // 
            // ColumnRegNo
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnRegNo.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnRegNo.HeaderText = "Numer rej.";
            this.ColumnRegNo.Name = "ColumnRegNo";
            this.ColumnRegNo.ReadOnly = true;
            this.ColumnRegNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnRegNo.Width = 80;
            // 
            // ColumnMark
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.Format = "F1";
            this.ColumnMark.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnMark.HeaderText = "Marka";
            this.ColumnMark.Name = "ColumnMark";
            this.ColumnMark.ReadOnly = true;
            this.ColumnMark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnMark.Width = 80;
            // 
            // ColumnModel
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.Format = "F1";
            this.ColumnModel.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnModel.HeaderText = "Model";
            this.ColumnModel.Name = "ColumnModel";
            this.ColumnModel.ReadOnly = true;
            this.ColumnModel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnModel.Width = 80;
            // 
            // ColumnCarType
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.Format = "F1";
            this.ColumnCarType.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnCarType.HeaderText = "Typ pojazdu";
            this.ColumnCarType.Name = "ColumnCarType";
            this.ColumnCarType.ReadOnly = true;
            this.ColumnCarType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCarType.Width = 80;
            // 
            // ColumnOrgUnit
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.Format = "F1";
            this.ColumnOrgUnit.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColumnOrgUnit.HeaderText = "Jedn. org.";
            this.ColumnOrgUnit.Name = "ColumnOrgUnit";
            this.ColumnOrgUnit.ReadOnly = true;
            this.ColumnOrgUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnOrgUnit.Width = 120;
            // 
            // ColumnCarUser
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.Format = "F1";
            this.ColumnCarUser.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColumnCarUser.HeaderText = "Aktualny kierowca";
            this.ColumnCarUser.Name = "ColumnCarUser";
            this.ColumnCarUser.ReadOnly = true;
            this.ColumnCarUser.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnNewCarUserSuggestion
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.Format = "F1";
            this.ColumnNewCarUserSuggestion.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColumnNewCarUserSuggestion.HeaderText = "Proponowany kierowca";
            this.ColumnNewCarUserSuggestion.Name = "ColumnNewCarUserSuggestion";
            this.ColumnNewCarUserSuggestion.ReadOnly = true;
            this.ColumnNewCarUserSuggestion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnDealDateStart
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Format = "yyyy-MM-dd";
            this.ColumnDealDateStart.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColumnDealDateStart.HeaderText = "Data rozpoczęcia umowy";
            this.ColumnDealDateStart.Name = "ColumnDealDateStart";
            this.ColumnDealDateStart.ReadOnly = true;
            this.ColumnDealDateStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDealDateStart.Width = 80;
            // 
            // ColumnDealDateStop
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.Format = "yyyy-MM-dd";
            this.ColumnDealDateStop.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColumnDealDateStop.HeaderText = "Data zakończenia umowy";
            this.ColumnDealDateStop.Name = "ColumnDealDateStop";
            this.ColumnDealDateStop.ReadOnly = true;
            this.ColumnDealDateStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDealDateStop.Width = 80;
            // 
            // ColumnDealPeriod
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.Format = "F0";
            this.ColumnDealPeriod.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColumnDealPeriod.HeaderText = "Czas trwania umowy [m-c]";
            this.ColumnDealPeriod.Name = "ColumnDealPeriod";
            this.ColumnDealPeriod.ReadOnly = true;
            this.ColumnDealPeriod.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDealPeriod.Width = 80;
            // 
            // ColumnLimit
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.Format = "F1";
            this.ColumnLimit.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColumnLimit.HeaderText = "Limit kilometrów";
            this.ColumnLimit.Name = "ColumnLimit";
            this.ColumnLimit.ReadOnly = true;
            this.ColumnLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnLimit.Width = 80;
            // 
            // ColumnLimitPerMonth
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.Format = "F1";
            this.ColumnLimitPerMonth.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColumnLimitPerMonth.HeaderText = "Limit [km / mc]";
            this.ColumnLimitPerMonth.Name = "ColumnLimitPerMonth";
            this.ColumnLimitPerMonth.ReadOnly = true;
            this.ColumnLimitPerMonth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnLimitPerMonth.Width = 80;
            // 
            // ColumnDistanceFromDealStart
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.Format = "F1";
            this.ColumnDistanceFromDealStart.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColumnDistanceFromDealStart.HeaderText = "Aktualny przebieg";
            this.ColumnDistanceFromDealStart.Name = "ColumnDistanceFromDealStart";
            this.ColumnDistanceFromDealStart.ReadOnly = true;
            this.ColumnDistanceFromDealStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDistanceFromDealStart.Width = 80;
            // 
            // ColumnDistanceToLimitEnd
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.Format = "F1";
            this.ColumnDistanceToLimitEnd.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColumnDistanceToLimitEnd.HeaderText = "Ilość pozostałych kilometrów do limitu";
            this.ColumnDistanceToLimitEnd.Name = "ColumnDistanceToLimitEnd";
            this.ColumnDistanceToLimitEnd.ReadOnly = true;
            this.ColumnDistanceToLimitEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnDistanceToLimitEnd.Width = 80;
            // 
            // ColumnAvgDistancePerMonth
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.Format = "F1";
            this.ColumnAvgDistancePerMonth.DefaultCellStyle = dataGridViewCellStyle20;
            this.ColumnAvgDistancePerMonth.HeaderText = "Średni przebieg miesięczny";
            this.ColumnAvgDistancePerMonth.Name = "ColumnAvgDistancePerMonth";
            this.ColumnAvgDistancePerMonth.ReadOnly = true;
            this.ColumnAvgDistancePerMonth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnAvgDistancePerMonth.Width = 80;
            // 
            // ColumnAvgDistancePerMonthForSuggestedCarUser
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.Format = "F1";
            this.ColumnAvgDistancePerMonthForSuggestedCarUser.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColumnAvgDistancePerMonthForSuggestedCarUser.HeaderText = "Średni miesięczny przebieg proponowanego kierowcy";
            this.ColumnAvgDistancePerMonthForSuggestedCarUser.Name = "ColumnAvgDistancePerMonthForSuggestedCarUser";
            // 
            // ColumnPredictionForDealEnd
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle22.Format = "F1";
            this.ColumnPredictionForDealEnd.DefaultCellStyle = dataGridViewCellStyle22;
            this.ColumnPredictionForDealEnd.HeaderText = "Szacowany przebieg na koniec umowy dla pojazdu";
            this.ColumnPredictionForDealEnd.Name = "ColumnPredictionForDealEnd";
            this.ColumnPredictionForDealEnd.ReadOnly = true;
            this.ColumnPredictionForDealEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnPredictionForDealEndWithCarUserSwap
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.Format = "F1";
            this.ColumnPredictionForDealEndWithCarUserSwap.DefaultCellStyle = dataGridViewCellStyle23;
            this.ColumnPredictionForDealEndWithCarUserSwap.HeaderText = "Szacowany przebieg na koniec umowy przy zamianie kierowcy";
            this.ColumnPredictionForDealEndWithCarUserSwap.Name = "ColumnPredictionForDealEndWithCarUserSwap";
            // 
            // ColumnEstimatedKilometersLimitLeft
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle24.Format = "F1";
            this.ColumnEstimatedKilometersLimitLeft.DefaultCellStyle = dataGridViewCellStyle24;
            this.ColumnEstimatedKilometersLimitLeft.HeaderText = "Szacowana ilość kilometrów wzgl. limitu dla pojazdu";
            this.ColumnEstimatedKilometersLimitLeft.Name = "ColumnEstimatedKilometersLimitLeft";
            this.ColumnEstimatedKilometersLimitLeft.ReadOnly = true;
            this.ColumnEstimatedKilometersLimitLeft.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnEstimatedKilometersLimitLeftWithCarUserSwap
            // 
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle25.Format = "F1";
            this.ColumnEstimatedKilometersLimitLeftWithCarUserSwap.DefaultCellStyle = dataGridViewCellStyle25;
            this.ColumnEstimatedKilometersLimitLeftWithCarUserSwap.HeaderText = "Szacowana ilość kilometrów względem limitu po zamianie kierowców";
            this.ColumnEstimatedKilometersLimitLeftWithCarUserSwap.Name = "ColumnEstimatedKilometersLimitLeftWithCarUserSwap";
            // 
            // ColumnCostLimit
            // 
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle26.Format = "F1";
            this.ColumnCostLimit.DefaultCellStyle = dataGridViewCellStyle26;
            this.ColumnCostLimit.HeaderText = "Nadpłata/Dopłata za kilometry wzgl. limitu";
            this.ColumnCostLimit.Name = "ColumnCostLimit";
            this.ColumnCostLimit.ReadOnly = true;
            this.ColumnCostLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnCostLimitWithCarUserSwap
            // 
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle27.Format = "F1";
            this.ColumnCostLimitWithCarUserSwap.DefaultCellStyle = dataGridViewCellStyle27;
            this.ColumnCostLimitWithCarUserSwap.HeaderText = "Nadpłata/Dopłata za kilometry względem limitu po zamianie kierowców";
            this.ColumnCostLimitWithCarUserSwap.Name = "ColumnCostLimitWithCarUserSwap";
            // 
            // ColumnMaxMontDistance
            // 
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle28.Format = "F1";
            this.ColumnMaxMontDistance.DefaultCellStyle = dataGridViewCellStyle28;
            this.ColumnMaxMontDistance.HeaderText = "Maksymalny przebieg miesięczny bez zamiany [km]";
            this.ColumnMaxMontDistance.Name = "ColumnMaxMontDistance";
            this.ColumnMaxMontDistance.ReadOnly = true;
            this.ColumnMaxMontDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth2_Counter
            // 
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle29.Format = "F0";
            this.ColumnLastMonth2_Counter.DefaultCellStyle = dataGridViewCellStyle29;
            this.ColumnLastMonth2_Counter.HeaderText = LastMonth_Counter_HeaderText;
            this.ColumnLastMonth2_Counter.Name = "ColumnLastMonth2_Counter";
            this.ColumnLastMonth2_Counter.ReadOnly = true;
            this.ColumnLastMonth2_Counter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth2_MonthDistance
            // 
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.Format = "F0";
            this.ColumnLastMonth2_MonthDistance.DefaultCellStyle = dataGridViewCellStyle30;
            this.ColumnLastMonth2_MonthDistance.HeaderText = LastMonth_MonthDistance_HeaderText;
            this.ColumnLastMonth2_MonthDistance.Name = "ColumnLastMonth2_MonthDistance";
            this.ColumnLastMonth2_MonthDistance.ReadOnly = true;
            this.ColumnLastMonth2_MonthDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth2_LeasingDistance
            // 
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.Format = "F0";
            this.ColumnLastMonth2_LeasingDistance.DefaultCellStyle = dataGridViewCellStyle31;
            this.ColumnLastMonth2_LeasingDistance.HeaderText = LastMonth_LeasingDistance_HeaderText;
            this.ColumnLastMonth2_LeasingDistance.Name = "ColumnLastMonth2_LeasingDistance";
            this.ColumnLastMonth2_LeasingDistance.ReadOnly = true;
            this.ColumnLastMonth2_LeasingDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth2_LeasingDistanceDeviation
            // 
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle32.Format = "F0";
            this.ColumnLastMonth2_LeasingDistanceDeviation.DefaultCellStyle = dataGridViewCellStyle32;
            this.ColumnLastMonth2_LeasingDistanceDeviation.HeaderText = LastMonth_LeasingDistanceDeviation_HeaderText;
            this.ColumnLastMonth2_LeasingDistanceDeviation.Name = "ColumnLastMonth2_LeasingDistanceDeviation";
            this.ColumnLastMonth2_LeasingDistanceDeviation.ReadOnly = true;
            this.ColumnLastMonth2_LeasingDistanceDeviation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth1_Counter
            // 
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.Format = "F0";
            this.ColumnLastMonth1_Counter.DefaultCellStyle = dataGridViewCellStyle33;
            this.ColumnLastMonth1_Counter.HeaderText = LastMonth_Counter_HeaderText;
            this.ColumnLastMonth1_Counter.Name = "ColumnLastMonth1_Counter";
            this.ColumnLastMonth1_Counter.ReadOnly = true;
            this.ColumnLastMonth1_Counter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth1_MonthDistance
            // 
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle34.Format = "F0";
            this.ColumnLastMonth1_MonthDistance.DefaultCellStyle = dataGridViewCellStyle34;
            this.ColumnLastMonth1_MonthDistance.HeaderText = LastMonth_MonthDistance_HeaderText;
            this.ColumnLastMonth1_MonthDistance.Name = "ColumnLastMonth1_MonthDistance";
            this.ColumnLastMonth1_MonthDistance.ReadOnly = true;
            this.ColumnLastMonth1_MonthDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth1_LeasingDistance
            // 
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.Format = "F0";
            this.ColumnLastMonth1_LeasingDistance.DefaultCellStyle = dataGridViewCellStyle35;
            this.ColumnLastMonth1_LeasingDistance.HeaderText = LastMonth_LeasingDistance_HeaderText;
            this.ColumnLastMonth1_LeasingDistance.Name = "ColumnLastMonth1_LeasingDistance";
            this.ColumnLastMonth1_LeasingDistance.ReadOnly = true;
            this.ColumnLastMonth1_LeasingDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnLastMonth1_LeasingDistanceDeviation
            // 
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle36.Format = "F0";
            this.ColumnLastMonth1_LeasingDistanceDeviation.DefaultCellStyle = dataGridViewCellStyle36;
            this.ColumnLastMonth1_LeasingDistanceDeviation.HeaderText = LastMonth_LeasingDistanceDeviation_HeaderText;
            this.ColumnLastMonth1_LeasingDistanceDeviation.Name = "ColumnLastMonth1_LeasingDistanceDeviation";
            this.ColumnLastMonth1_LeasingDistanceDeviation.ReadOnly = true;
            this.ColumnLastMonth1_LeasingDistanceDeviation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnLastMonth1_LeasingDistanceDeviation.Width = 101;
            // 
            // DealLimitTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1095, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.DealLimitHead);
            this.DoubleBuffered = true;
            this.Name = "DealLimitTable";
            this.Text = "DealLimitTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// ClearContent runs before the sort setup. It also refreshes the month headers, so they
        /// are correct even before any data is set.
        /// </summary>
        public override bool InitContent()
        {
            Header = DealLimitHead;
            ReportTitle = LC.Localizer["UserReports.DEALLIMIT_Title"];
            ClearContent();
            SetProgrammaticSort();
            DataGridViewXExtensions.InitiateExtension(Grid);
            // The grid is handed to GridTable only after the extension has been initiated on it.
            GridTable = Grid;
            return true;
        }

        public void SetProgrammaticSort()
        {
            // In the designer, the suggested-driver average, the swap prediction, the swap
            // remaining-km and the swap cost columns keep the default automatic sort mode. This
            // loop makes every column programmatic, so a header click is handled only by
            // Grid_ColumnHeaderMouseClick.
            foreach (DataGridViewColumn column in Grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        public void FilterData(string txt)
        {
        }

        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            // Any sender that is not a progress bar column is ignored.
            DataGridViewProgressBarXColumn progressCol = sender as DataGridViewProgressBarXColumn;
            if (progressCol != null)
            {
                // The bar value is read in tenths of a percent. For example, 875 is shown as "87.5
                // %".
                double val = progressCol.Value/10.0;
                progressCol.Text = val.ToString("F1")+ " %";
                // The color table is reset to Normal on every paint, whatever the value.
                progressCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }
        /// <summary>
        /// If no localizer is available, the header keeps the name set in the designer.
        /// </summary>
        public override void Localize()
        {
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                DealLimitHead.MainDescName = (Torlafen.LangTools.LC.Localizer["StdReports.OrgUnitShort"]);
            }
        }
        /// <summary>
        /// Only the header and the month header texts are reset here. Rows already in the grid stay
        /// until the next ShowResult call clears them.
        /// </summary>
        public override void ClearContent()
        {
            DealLimitHead.ClearContent();
            SetHeadersnamesforLastMonthColumns();
        }
        /// <summary>
        /// ReportData must be assigned before this is called, because ShowResult reads its
        /// MainList. The parameter object must be a DealLimitParamsObj, or the cast throws.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // The parameter object is stored before anything is displayed, so Params reflects the
            // last call even if a later step throws.
            mParams = (DealLimitParamsObj)param;

            // ToLocalTime treats a value with an unspecified kind as UTC when converting it.
            DealLimitHead.DateFrom = mParams.DateStart.ToLocalTime();
            DealLimitHead.DateTo = mParams.DateStop.ToLocalTime();
            // The main name is blanked, so the header shows only its description and the date
            // range.
            DealLimitHead.MainName = "";
            // Called on every refresh, so a view left open across a month boundary shows the new
            // month names the next time its content is set.
            SetHeadersnamesforLastMonthColumns();
            // Rows always come from ReportData, not from the parameter object. The empty string is
            // passed as the filter argument.
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Headers are built from the current clock and culture, not from the report parameters.
        /// AddMonths clamps the day, so on the 31st of a month the value one month back is the last
        /// day of the previous month, and the month name is still right.
        /// </summary>
        private void SetHeadersnamesforLastMonthColumns()
        {
            // If the current month is January, these two values fall in December and November of
            // the previous year, because AddMonths rolls back across the year boundary.
            DateTime preLastMonth1 = DateTime.Now.AddMonths(-1);
            DateTime preLastMonth2 = DateTime.Now.AddMonths(-2);
            // MMMM gives the full month name in the current culture, followed by a hyphen and the
            // four-digit year.
            string lastMonth1 = preLastMonth1.ToString("MMMM-yyyy");
            string lastMonth2 = preLastMonth2.ToString("MMMM-yyyy");
            // The base text and the month name sit on separate lines. This relies on the header
            // style's WrapMode being true and on the header height auto-sizing.
            ColumnLastMonth1_Counter.HeaderText = $"{LastMonth_Counter_HeaderText}{Environment.NewLine}{lastMonth1}";
            ColumnLastMonth1_MonthDistance.HeaderText = $"{LastMonth_MonthDistance_HeaderText}{Environment.NewLine}{lastMonth1}";
            ColumnLastMonth1_LeasingDistance.HeaderText = $"{LastMonth_LeasingDistance_HeaderText}{Environment.NewLine}{lastMonth1}";
            ColumnLastMonth1_LeasingDistanceDeviation.HeaderText = $"{LastMonth_LeasingDistanceDeviation_HeaderText}{Environment.NewLine}{lastMonth1}";
            ColumnLastMonth2_Counter.HeaderText = $"{LastMonth_Counter_HeaderText}{Environment.NewLine}{lastMonth2}";
            ColumnLastMonth2_MonthDistance.HeaderText = $"{LastMonth_MonthDistance_HeaderText}{Environment.NewLine}{lastMonth2}";
            ColumnLastMonth2_LeasingDistance.HeaderText = $"{LastMonth_LeasingDistance_HeaderText}{Environment.NewLine}{lastMonth2}";
            ColumnLastMonth2_LeasingDistanceDeviation.HeaderText = $"{LastMonth_LeasingDistanceDeviation_HeaderText}{Environment.NewLine}{lastMonth2}";
        }

        /// <summary>
        /// The rows are rebuilt from scratch on every call. Any row type other than report, empty
        /// or summary is skipped without adding a row.
        /// </summary>
        private void ShowResult(List<DealLimitItemRow> list, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();
            // A null list throws here. An empty list leaves the grid with no rows.
            foreach (DealLimitItemRow item in list)
            {
                // The rows are added in list order, so any grouping or summary placement must
                // already be present in the list.
                switch (item.RowType)
                {
                    case ERowType.Standard:
                        FillCarRow(item);
                        break;
                    case ERowType.rtEmpty:
                        FillEmptyRow(item);
                        break;
                    case ERowType.SummaryNode:
                        FillSumRow(item);
                        break;
                }
            }
            Grid.ResumeLayout();
            // Changing the selection mode makes the grid clear its current selection, so the round
            // trip through RowHeaderSelect leaves no row selected and restores full-row selection.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Adds one row for a Standard item, styles it, and writes all 32 cells from the item's
        /// fields by position.
        /// </summary>
        private void FillCarRow(DealLimitItemRow item)
        {
            // The index returned by Rows.Add is used for every style and value write in this
            // method.
            int index_new = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[index_new];
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            // This 8.25 pt font overrides the grid's 6.75 pt default for data rows.
            float fontsize = 8.25f;
            // Only the family name is taken from the grid font. Size and style come from fontsize
            // and the defaults.
            rowStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontsize);
            rowStyle.ForeColor = System.Drawing.Color.Black;
            row.DefaultCellStyle = rowStyle;

            // These styles are copied from the row style so that they keep its font and color and
            // change only the background.
            DataGridViewCellStyle textBoxBgCellStyle = new DataGridViewCellStyle(row.DefaultCellStyle);
            textBoxBgCellStyle.BackColor = Const.TextBoxBgColor;
            // These indices follow the column order given to Columns.AddRange: 7 is the suggested
            // driver and 16, 18, 20 and 22 are the swap figures. Adding, removing or reordering a
            // column shifts every index used here and in FillSumRow.
            Grid.Rows[index_new].Cells[7].Style = textBoxBgCellStyle;
            Grid.Rows[index_new].Cells[16].Style = textBoxBgCellStyle;
            Grid.Rows[index_new].Cells[18].Style = textBoxBgCellStyle;
            Grid.Rows[index_new].Cells[20].Style = textBoxBgCellStyle;
            Grid.Rows[index_new].Cells[22].Style = textBoxBgCellStyle;

            DataGridViewCellStyle BgCellStyle = new DataGridViewCellStyle(row.DefaultCellStyle);
            BgCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 158);
            // Cells 24 to 27 hold the month two back and are shaded pale yellow. Cells 28 to 31
            // hold the month one back and are shaded full yellow, so the two month groups can be
            // told apart.
            Grid.Rows[index_new].Cells[24].Style = BgCellStyle;
            Grid.Rows[index_new].Cells[25].Style = BgCellStyle;
            Grid.Rows[index_new].Cells[26].Style = BgCellStyle;
            Grid.Rows[index_new].Cells[27].Style = BgCellStyle;

            DataGridViewCellStyle BgCellStyle2 = new DataGridViewCellStyle(row.DefaultCellStyle);
            BgCellStyle2.BackColor = System.Drawing.Color.FromArgb(255, 255, 0);
            Grid.Rows[index_new].Cells[28].Style = BgCellStyle2;
            Grid.Rows[index_new].Cells[29].Style = BgCellStyle2;
            Grid.Rows[index_new].Cells[30].Style = BgCellStyle2;
            Grid.Rows[index_new].Cells[31].Style = BgCellStyle2;

            // Values are stored in their raw form, and each column's Format is applied only when
            // the value is displayed. For example, 1234.56 in an F1 column shows as 1234.6, and a
            // date in a yyyy-MM-dd column shows year, month and day only. Format strings have no
            // effect on string values such as the make and model.
            Grid.Rows[index_new].Cells[0].Value = item.RowName;
            Grid.Rows[index_new].Cells[1].Value = item.RegistrationNumber;
            Grid.Rows[index_new].Cells[2].Value = item.Mark;
            Grid.Rows[index_new].Cells[3].Value = item.Model;
            Grid.Rows[index_new].Cells[4].Value = item.CarType;
            Grid.Rows[index_new].Cells[5].Value = item.OrgUnit;
            Grid.Rows[index_new].Cells[6].Value = item.CarUser;
            Grid.Rows[index_new].Cells[7].Value = item.NewCarUserSuggestion;
            Grid.Rows[index_new].Cells[8].Value = item.DealDateStart;
            Grid.Rows[index_new].Cells[9].Value = item.DealDateStop;
            Grid.Rows[index_new].Cells[10].Value = item.DealPeriod;
            Grid.Rows[index_new].Cells[11].Value = item.KilometersLimit;
            Grid.Rows[index_new].Cells[12].Value = item.KilometersLimitPerMonth;
            Grid.Rows[index_new].Cells[13].Value = item.ActualOdometer;
            Grid.Rows[index_new].Cells[14].Value = item.DistanceToLimitEnd;
            Grid.Rows[index_new].Cells[15].Value = item.AvgDistancePerMonth;
            Grid.Rows[index_new].Cells[16].Value = item.AvgDistancePerMonthForSuggestedCarUser;
            Grid.Rows[index_new].Cells[17].Value = item.PredictionForDealEnd;
            Grid.Rows[index_new].Cells[18].Value = item.PredictionForDealEndWithCarUserSwap;
            Grid.Rows[index_new].Cells[19].Value = item.EstimatedKilometersLimitLeft;
            Grid.Rows[index_new].Cells[20].Value = item.EstimatedKilometersLimitLeftWithCarUserSwap;
            Grid.Rows[index_new].Cells[21].Value = item.CostLimit;
            Grid.Rows[index_new].Cells[22].Value = item.CostLimitWithCarUserSwap;
            Grid.Rows[index_new].Cells[23].Value = item.MaxMontDistance;
            Grid.Rows[index_new].Cells[24].Value = item.LastMonth2_Counter;
            Grid.Rows[index_new].Cells[25].Value = item.LastMonth2_MonthDistance;
            Grid.Rows[index_new].Cells[26].Value = item.LastMonth2_LeasingDistance;
            Grid.Rows[index_new].Cells[27].Value = item.LastMonth2_LeasingDistanceDeviation;
            Grid.Rows[index_new].Cells[28].Value = item.LastMonth1_Counter;
            Grid.Rows[index_new].Cells[29].Value = item.LastMonth1_MonthDistance;
            Grid.Rows[index_new].Cells[30].Value = item.LastMonth1_LeasingDistance;
            Grid.Rows[index_new].Cells[31].Value = item.LastMonth1_LeasingDistanceDeviation;

            // The item is kept on the row so that Grid_CellPainting, and the comparer used in
            // sorting, can read the row type and figures.
            Grid.Rows[index_new].Tag = item;
        }

        /// <summary>
        /// Adds a bold summary row with the summary background color. The name and cost cells are
        /// filled from the item.
        /// </summary>
        private void FillSumRow(DealLimitItemRow item)
        {
            int index_new = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[index_new];
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = Const.SumRowReportTableColor;
            float fontsize = 8.25f;
            rowStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontsize);
            // The row's font ends up as the grid's own font made bold, and it replaces the font
            // set on the line above.
            rowStyle.Font = new System.Drawing.Font(Grid.Font, System.Drawing.FontStyle.Bold);
            row.DefaultCellStyle = rowStyle;

            // Cell 0 gets its own style, with left alignment and a red selection background, so
            // the name cell stands out when the row is selected.
            DataGridViewCellStyle colDiffCellStyle = new DataGridViewCellStyle();
            colDiffCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            colDiffCellStyle.Format = "F2";
            colDiffCellStyle.SelectionBackColor = System.Drawing.Color.Red;
            row.Cells[0].Style = colDiffCellStyle;

            Grid.Rows[index_new].Cells[0].Value = item.RowName;
            // A summary row fills only the name and the two cost columns, 21 and 22. Every other
            // cell stays empty.
            Grid.Rows[index_new].Cells[21].Value = item.CostLimit;
            Grid.Rows[index_new].Cells[22].Value = item.CostLimitWithCarUserSwap;
            Grid.Rows[index_new].Tag = item;
        }

        /// <summary>
        /// Adds a blank row whose only content is its Tag. Grid_CellPainting reads this tag to
        /// remove the row's side borders.
        /// </summary>
        private void FillEmptyRow(DealLimitItemRow item)
        {
            int index_new = Grid.Rows.Add();
            Grid.Rows[index_new].Tag = item;
        }

        #region Events

        /// <summary>
        /// Moves the clicked column's sort glyph to the next direction, clears the glyphs on all
        /// other columns, then sorts the rows with RowComparerDealLimitTable in the new direction.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn col = Grid.Columns[e.ColumnIndex];

            // The glyph on the clicked header is the only record of the current sort state. None
            // goes to Ascending, Ascending goes to Descending, and Descending goes back to
            // Ascending, so a column never returns to unsorted.
            var lastOrder = col.HeaderCell.SortGlyphDirection;

            switch (lastOrder)
            {
                case SortOrder.None:
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                }
                case SortOrder.Ascending:
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                }
                case SortOrder.Descending:
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                }
                // Any value outside the three SortOrder members is handled the same way as None.
                default:
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                }
            }

            // All other headers are cleared so that only one column ever shows a sort glyph. The
            // next click on a different column therefore always starts at Ascending.
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                // Columns are matched by Name, so each column needs a distinct Name for the
                // clicked column to keep its glyph.
                if (!column.Name.Equals(col.Name))
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }

            // The direction passed in is the one just set on the clicked header.
            Grid.Sort(new RowComparerDealLimitTable(col.HeaderCell.SortGlyphDirection, col));
            // The add-row setting is returned to false after sorting, which keeps the grid from
            // showing an editable new-row line.
            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// Only the advanced border style is changed here. Handled is never set, so the grid still
        /// does its normal painting, using the changed borders.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Columns whose name contains this text are painted with no border changes.
            if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
            {
                return;
            }
            // The bounds check skips header cells, which arrive with a row index of -1.
            if ((e.RowIndex >= 0) && (e.RowIndex < Grid.Rows.Count))
            {
                // Rows with no Tag, or with a Tag of another type, keep their normal borders.
                DealLimitItemRow item = Grid.Rows[e.RowIndex].Tag as DealLimitItemRow;
                if (item != null)
                {
                    // Total and empty rows lose their left and right borders, so each one reads as
                    // a single band across the grid.
                    if (item.RowType == ERowType.rtTotalRow)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (item.RowType == ERowType.rtEmpty)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }
        #endregion Events
    }
}
