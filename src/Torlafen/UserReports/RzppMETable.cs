/*
 * Builds a grid report of engine and operator times from a prepared data set and lets the user
 * open a detailed report for a chosen data row. ReportData must be assigned before SetContent,
 * which hands the data set's MainList to ShowResult; that method clears the grid and adds one
 * styled row per RowData according to its row type. Each grid row keeps its RowData in its Tag,
 * and that Tag is the state shared by the rest of the class: the painting handler, the sort
 * comparer and the menu handlers all read it back to decide how to draw, order or open a row.
 * InitContent wires the two context-menu entries, and a menu choice or a double-click turns the
 * selected row into a parameter object sent to another report form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using DataGridViewXExtensions = Torlafen.CommonComp.DataGridViewXExtensions;

namespace Torlafen.UserReports
{
    /// <summary>
    /// The grid rows are rebuilt from scratch on every SetContent, so no row, style or selection
    /// state survives a new data set.
    /// </summary>
    public class RzppMETable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// The context menu is created with this container, so disposing the container in Dispose
        /// also disposes the menu.
        /// </summary>
        private IContainer components = null;
        private RepHeader ReportHeader;
        /// <summary>
        /// Holds the parameters last passed to SetContent, cast to this report's parameter type;
        /// the Params property reads and writes this same field.
        /// </summary>
        private RzppMEParamsObj mParams;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MIReport1;
        private ToolStripMenuItem MIReport2;
        /// <summary>
        /// The column fields below are added to the grid in this same order, and that order fixes
        /// the cell indices SetRowCells reaches through ECol casts.
        /// </summary>
        private DataGridViewTextBoxColumn ColCar;
        private DataGridViewTextBoxColumn ColWeek;
        private DataGridViewTextBoxColumn ColDate;
        private DataGridViewTextBoxColumn ColDay;
        private DataGridViewTextBoxColumn ColStart;
        private DataGridViewTextBoxColumn ColStop;
        private DataGridViewTextBoxColumn ColOperatorTime;
        private DataGridViewTextBoxColumn ColEngineTime;
        private DataGridViewTextBoxColumn ColStopTime;
        private DataGridViewTextBoxColumn ColEffectiveTime;
        private DataGridViewTextBoxColumn ColIdleTime;
        private DataGridViewTextBoxColumn ColWorkEffective;
        private DataGridViewTextBoxColumn ColUsage;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColLocalization;
        /// <summary>
        /// Assigned only through the ReportData property and read by SetContent; it is never
        /// created here.
        /// </summary>
        private RzppMEDataSet mReportData;

        public RzppMETable()
        {
            // InitializeComponent must run first, because ReportHeader is null until it creates
            // the header control.
            InitializeComponent();

            //dla ReportContent
            Header = ReportHeader;
            // Localize runs after the designer values are set, so a localized label replaces the
            // designer text "Jednostka" when a localizer exists.
            Localize();
        }

        public RzppMETable(FBaseDockReport parent) : base(parent, ContentType.Map)
        {
            InitializeComponent();

            //dla ReportContent
            Header = ReportHeader;
            // The header is hidden only when the table is embedded in a parent report form.
            ReportHeader.ShowLabelName(false);
            // The header is both stripped of its label name and hidden here, while the
            // parameterless constructor leaves it visible.
            ReportHeader.HideHeader();
            Localize();

            // Column tags are set only in this constructor. A table made with the parameterless
            // one has no tags, and sorting it would fail when the tag is read.
            SetColumnsTags();
        }

        /// <summary>
        /// The base Dispose releases the child controls, while the container released here holds
        /// the context menu.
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
        /// Struktura danych wykorzystywana do wyświetlania
        /// </summary>
        public RzppMEDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// parametry do budowania raportu
        /// </summary>
        public RzppMEParamsObj Params
        {
            get
            {
                // SetContent overwrites this field as well, so a value set here lasts only until
                // the next SetContent.
                return mParams;
            }
            set
            {
                mParams = value;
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportHeader = new Torlafen.Reports.RepHeader();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWeek = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOperatorTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEngineTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEffectiveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIdleTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkEffective = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLocalization = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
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
            this.ColCar,
            this.ColWeek,
            this.ColDate,
            this.ColDay,
            this.ColStart,
            this.ColStop,
            this.ColOperatorTime,
            this.ColEngineTime,
            this.ColStopTime,
            this.ColEffectiveTime,
            this.ColIdleTime,
            this.ColWorkEffective,
            this.ColUsage,
            this.ColLocalization});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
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
            this.Grid.Size = new System.Drawing.Size(1138, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1,
            this.MIReport2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 48);
            // 
            // MIReport1
            // 
            this.MIReport1.Name = "MIReport1";
            this.MIReport1.Size = new System.Drawing.Size(118, 22);
            this.MIReport1.Text = "Raport 1";
            // 
            // MIReport2
            // 
            this.MIReport2.Name = "MIReport2";
            this.MIReport2.Size = new System.Drawing.Size(118, 22);
            this.MIReport2.Text = "Raport 2";
            // 
            // ReportHeader
            // 
            this.ReportHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ReportHeader.BackColor = System.Drawing.Color.White;
            this.ReportHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ReportHeader.Location = new System.Drawing.Point(0, 0);
            this.ReportHeader.MainDescName = "Jednostka";
            this.ReportHeader.MinimumSize = new System.Drawing.Size(596, 26);
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.ReportTitle = null;
            this.ReportHeader.Size = new System.Drawing.Size(1138, 26);
            this.ReportHeader.TabIndex = 5;
            // 
            // ColCar
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColCar.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColCar.Frozen = true;
            this.ColCar.HeaderText = "Pojazd";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 220;
            // 
            // ColWeek
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.NullValue = null;
            this.ColWeek.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColWeek.HeaderText = "Tydzień";
            this.ColWeek.Name = "ColWeek";
            this.ColWeek.ReadOnly = true;
            this.ColWeek.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWeek.Width = 70;
            // 
            // ColDate
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.Format = "d";
            dataGridViewCellStyle16.NullValue = null;
            this.ColDate.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColDate.HeaderText = "Data";
            this.ColDate.Name = "ColDate";
            this.ColDate.ReadOnly = true;
            this.ColDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDate.Width = 70;
            // 
            // ColDay
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.NullValue = null;
            this.ColDay.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColDay.HeaderText = "Dzień";
            this.ColDay.Name = "ColDay";
            this.ColDay.ReadOnly = true;
            this.ColDay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDay.Width = 50;
            // 
            // ColStart
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.NullValue = null;
            this.ColStart.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColStart.HeaderText = "START (początek pracy silnika w danym dniu)";
            this.ColStart.Name = "ColStart";
            this.ColStart.ReadOnly = true;
            this.ColStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColStart.Width = 95;
            // 
            // ColStop
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.NullValue = null;
            this.ColStop.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColStop.HeaderText = "STOP (koniec pracy silnika w danym dniu)";
            this.ColStop.Name = "ColStop";
            this.ColStop.ReadOnly = true;
            this.ColStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColStop.Width = 95;
            // 
            // ColOperatorTime
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColOperatorTime.DefaultCellStyle = dataGridViewCellStyle20;
            this.ColOperatorTime.HeaderText = "Czas pracy operatora\r\n(A)";
            this.ColOperatorTime.Name = "ColOperatorTime";
            this.ColOperatorTime.ReadOnly = true;
            this.ColOperatorTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOperatorTime.Width = 70;
            // 
            // ColEngineTime
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColEngineTime.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColEngineTime.HeaderText = "Czas pracy silnika\r\n(B)";
            this.ColEngineTime.Name = "ColEngineTime";
            this.ColEngineTime.ReadOnly = true;
            this.ColEngineTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColEngineTime.Width = 85;
            // 
            // ColStopTime
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColStopTime.DefaultCellStyle = dataGridViewCellStyle22;
            this.ColStopTime.HeaderText = "Czas postoju\r\n(C=A-B)";
            this.ColStopTime.Name = "ColStopTime";
            this.ColStopTime.ReadOnly = true;
            this.ColStopTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColStopTime.Width = 70;
            // 
            // ColEffectiveTime
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.NullValue = null;
            this.ColEffectiveTime.DefaultCellStyle = dataGridViewCellStyle23;
            this.ColEffectiveTime.HeaderText = "Efektywny czas pracy silnika\r\n(D)";
            this.ColEffectiveTime.Name = "ColEffectiveTime";
            this.ColEffectiveTime.ReadOnly = true;
            this.ColEffectiveTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColEffectiveTime.Width = 70;
            // 
            // ColIdleTime
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColIdleTime.DefaultCellStyle = dataGridViewCellStyle24;
            this.ColIdleTime.HeaderText = "Czas biegu jałowego\r\n(E=B-D)";
            this.ColIdleTime.Name = "ColIdleTime";
            this.ColIdleTime.ReadOnly = true;
            this.ColIdleTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColIdleTime.Width = 70;
            // 
            // ColWorkEffective
            // 
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColWorkEffective.DefaultCellStyle = dataGridViewCellStyle25;
            this.ColWorkEffective.HeaderText = "Efektywność pracy [%]\r\n(F=D/B)";
            this.ColWorkEffective.Name = "ColWorkEffective";
            this.ColWorkEffective.ReadOnly = true;
            // 
            // ColUsage
            // 
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColUsage.DefaultCellStyle = dataGridViewCellStyle26;
            this.ColUsage.HeaderText = "Stopień wykorzystania w czasie pracy [%]\r\n(G=D/A)";
            this.ColUsage.Name = "ColUsage";
            this.ColUsage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColUsage.Width = 145;
            // 
            // ColLocalization
            // 
            this.ColLocalization.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.ColLocalization.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColLocalization.HeaderText = "Lokalizacja początku pracy";
            this.ColLocalization.Name = "ColLocalization";
            this.ColLocalization.ReadOnly = true;
            this.ColLocalization.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColLocalization.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.ColLocalization.Width = 180;
            // 
            // RzppMETable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1138, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.ReportHeader);
            this.DoubleBuffered = true;
            this.Name = "RzppMETable";
            this.Text = "RzppMETable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region ReportContent Members|IFormInitialize Members|ILozalizable Members

        /// <summary>
        /// inicjalizacja zawartości raportu
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            // The header is assigned again here, so the base class refers to this header even if
            // it was replaced after construction.
            base.Header = ReportHeader;
            base.ReportTitle = LC.Localizer["UserReports.RZPP_ME_Label"];
            // ClearContent resets only the header; the grid rows are cleared later by ShowResult.
            ClearContent();
            // This sets every column to programmatic sorting, including the location column the
            // designer marks as automatic, so all sorting goes through the custom comparer.
            SetProgrammaticSort();

            // MIReport1 is the default entry shown in bold, and it is also what a double-click
            // opens.
            SetItemMenu(MIReport1, "RSLOT_PO", true);
            SetItemMenu(MIReport2, "ASP_PO", false);

            DataGridViewXExtensions.InitiateExtension(Grid);

            // The grid is given to the base only after the extension is set up, and the method
            // reports success in every case.
            base.GridTable = Grid;
            return true;
        }

        /// <summary>
        /// With Programmatic sort mode a header click does not reorder rows by itself;
        /// Grid_ColumnHeaderMouseClick performs the sort and sets the sort glyph.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        /// <summary>
        /// Metoda odpowiedzialna za lokalizacje nazw, nagłówków i etykiet danego ustawienia
        /// </summary>
        public override void Localize()
        {
            // Without a localizer nothing changes, and the header keeps its designer description
            // text.
            if (LC.Localizer != null)
            {
                //Header info
                ReportHeader.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Metoda odpowiedzialna za wyczyszczenie danych ustawienia
        /// </summary>
        public override void ClearContent()
        {
            // Grid rows are not removed here; only the header content is reset.
            ReportHeader.ClearContent();
        }

        /// <summary>
        /// Metoda odpowiedzialna za przypisanie danych z ustawien do odpowiedniego raportu 
        /// </summary>
        /// <param name="param"></param>
        public override void SetContent(IReportParameters param)
        {
            // A parameter object of another type makes this cast throw, and a null one passes the
            // cast but fails on the next line.
            mParams = (RzppMEParamsObj)param;
            // Report parameters hold UTC times, and the header shows them in local time.
            ReportHeader.DateFrom = mParams.DateStart.ToLocalTime();
            ReportHeader.DateTo = mParams.DateStop.ToLocalTime();
            // The main name is blanked each time, so the header shows no earlier value after new
            // parameters arrive.
            ReportHeader.MainName = "";

            // mReportData must be assigned through ReportData before SetContent is called, because
            // the rows come only from its MainList.
            ShowResult(mReportData.MainList);
        }

        #endregion

        #region Pobieranie danych do raportu

        /// <summary>
        /// Adds rows in the order of the list, so the grid shows the data set's grouping as it was
        /// built until the user sorts a column.
        /// </summary>
        void ShowResult(IEnumerable<RzppMEDataSet.RowData> list)
        {
            // PerformLayout is not the pair of the ResumeLayout below; the grid's layout is never
            // suspended here.
            Grid.PerformLayout();
            // Clearing first means a second SetContent replaces the rows rather than appending to
            // them.
            Grid.Rows.Clear();

            foreach (RzppMEDataSet.RowData item in list)
            {
                // A row type not named in this switch adds no grid row at all.
                switch (item.RowType)
                {                   
                    case ERowType.Body:
                        FillDataRow(item);
                        break;
                    case ERowType.Summary:
                        FillSumRow(item);
                        break;
                    case ERowType.MoName:
                        FillCarRow(item);
                        break;
                    case ERowType.Empty:
                        FillEmptyRow(item);
                        break;
                    case ERowType.InfoRow:
                        FillInfoRow(item);
                        break;
                    case ERowType.MainSummary:
                        FillMainSummaryRow(item);
                        break;
                    
                }
            }

            Grid.ResumeLayout();

            //odświeżenie
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private void FillDataRow(RzppMEDataSet.RowData item)
        {
            // Rows.Add() builds the cells from the column templates, so in this row the location
            // cell belongs to the label column type, unlike the plain text cells of FillCarRow.
            int ix = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[ix];

            //styl wiersza
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // A row style outranks the column and grid default styles, so data rows use 8.25 point
            // text instead of the 6.75 point grid default.
            style.Font = new Font(Grid.Font.FontFamily.Name, 8.25F);
            style.ForeColor = Color.Black;
            r.DefaultCellStyle = style;

            //wysokość wiersza
            r.Height = GetRowHeight(item.LinesCnt);

            // The height is set before the values, and the line count from the data decides it
            // through GetRowHeight.
            SetRowCells(r, item);
        }

        private void FillCarRow(RzppMEDataSet.RowData item)
        {
            // A row is built with a plain text cell for every column, so the label-style location
            // column holds a simple text cell in this row too.
            DataGridViewRow newEmptyRow = new DataGridViewRow();
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();        
                newEmptyRow.Cells.Add(cell);
            }

            int ix = Grid.Rows.Add(newEmptyRow);            
            DataGridViewRow r = Grid.Rows[ix];

            //styl wiersza
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Font = new Font(Grid.Font.FontFamily.Name, 8.25F);
            // The vehicle row shares its background colour with the info rows, and both come from
            // the application constants.
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            r.DefaultCellStyle = style;

            //wysokość wiersza
            r.Height = GetRowHeight(item.LinesCnt);

            SetRowCells(r, item);
            // A cell-level style outranks the row and column styles, so the first cell is
            // left-aligned whatever the column default says.
            r.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }


        private void FillSumRow(RzppMEDataSet.RowData item)
        {
            int ix = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[ix];

            //styl wiersza
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.SumRowReportTableColor;            
            // Summary rows use a bold copy of the grid control's font and a fixed height of 20
            // pixels, whatever their line count.
            style.Font = new Font(Grid.Font, FontStyle.Bold);
            r.DefaultCellStyle = style;

            //wysokość wiersza
            r.Height = 20;

            SetRowCells(r, item);
        }

        private void FillMainSummaryRow(RzppMEDataSet.RowData item)
        {
            int ix = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[ix];

            //styl wiersza
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.SumRowReportTableColor;
            // The only difference from FillSumRow is the regular font weight, which sets the
            // overall summary apart from the per-group summaries.
            style.Font = new Font(Grid.Font, FontStyle.Regular);
            r.DefaultCellStyle = style;

            //wysokość wiersza
            r.Height = 20;

            SetRowCells(r, item);
        }

        private void FillInfoRow(RzppMEDataSet.RowData item)
        {
            int ix = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[ix];
            //styl wiersza
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            // A smaller 7 point bold font is used, and the row height stays at the grid default
            // because none is set.
            style.Font = new Font(Grid.Font.FontFamily.Name, 7F, FontStyle.Bold);
            r.DefaultCellStyle = style;
            //wystylizowanie komórek
            DataGridViewCellStyle g = new DataGridViewCellStyle();
            g.Alignment = DataGridViewContentAlignment.MiddleLeft;
            g.Format = "F2";
            // This style applies only to the first cell, so only that cell shows a red selection
            // background.
            g.SelectionBackColor = Color.Red;
            // The info row fills only its first cell. Other cells keep no values, and it is never
            // sorted.
            r.Cells[0].Style = g;
            //wpisanie danych do komórek           
            r.Cells[0].Value = item.RowName;            
            // The Tag marks the row as InfoRow, which the painting handler and the comparer both
            // check.
            r.Tag = item;
        }

        private void FillEmptyRow(RzppMEDataSet.RowData item)
        {
            DataGridViewRow newEmptyRow = new DataGridViewRow();
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                newEmptyRow.Cells.Add(cell);
            }

            int ix = Grid.Rows.Add(newEmptyRow);
            // The Tag is the only thing set, so the painting handler can recognise the row as
            // Empty; cells stay without values and the height stays at the grid default.
            Grid.Rows[ix].Tag = item;
        }

        void SetRowCells(DataGridViewRow r, RzppMEDataSet.RowData item)
        {
            // Cell positions come from ECol values, so the ECol order must match the column order
            // in the designer; the location cell is looked up by its name.
            r.Cells[(int)RzppMEDataSet.RowData.ECol.RowName].Value = item.RowName;
            // Rows with no date leave the week, date and day cells empty.
            if (item.Date.HasValue)
            {
                DateTime dt = item.Date.Value;
                // A row whose date falls in week 12 shows "Tydz. 12" here; the week number comes
                // from the shared date helper.
                r.Cells[(int)RzppMEDataSet.RowData.ECol.Week].Value = String.Format("Tydz. {0}", DateUtilities.GetWeekNumber(dt));
                r.Cells[(int)RzppMEDataSet.RowData.ECol.Date].Value = dt.ToString("yyyy-MM-dd");
                r.Cells[(int)RzppMEDataSet.RowData.ECol.Day].Value = dt.DayOfWeek.ShortName();
            }
            // The time cells are written even when the date is missing, so summary and vehicle
            // rows can show totals without a date.
            r.Cells[(int)RzppMEDataSet.RowData.ECol.Start].Value = item.Start.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.Stop].Value = item.Stop.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.OperatorTime].Value = item.OperationTime.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.EngineTime].Value = item.EngineTime.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.StopTime].Value = item.StopTime.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.EffectiveTime].Value = item.EffectiveEngineTime.TimeSpanFormat();
            r.Cells[(int)RzppMEDataSet.RowData.ECol.IdleTime].Value = item.IdleTime.TimeSpanFormat();
            // A missing percentage leaves its cell empty, so it cannot be mistaken for 0%.
            if (item.WorkEffective.HasValue)
                r.Cells[(int)RzppMEDataSet.RowData.ECol.WorkEffective].Value = item.WorkEffective.Value.ToString("F2") + "%";
            // F2 follows the current culture, so a usage of 87.456 shows as "87.46%" or "87,46%"
            // depending on the decimal separator.
            if (item.Usage.HasValue)
                r.Cells[(int)RzppMEDataSet.RowData.ECol.Usage].Value = item.Usage.Value.ToString("F2") + "%";
            // The location cell is reached by column name rather than an ECol index, so its value
            // lands in the location column wherever that column sits.
            r.Cells["ColLocalization"].Value = item.FirstTimeEnginStartLocationHtml;
            // Storing the RowData is what links the visible row back to its data for painting,
            // sorting and opening reports.
            r.Tag = item;
        }

        int GetRowHeight(int linesCnt)
        {
            // One to five lines get ten pixels per line plus ten, so three lines give 40 and five
            // lines give 60. Six lines also give 60, and zero, negative or larger counts fall back
            // to 20.
            if (linesCnt > 0 && linesCnt < 6)
            {
                return (linesCnt + 1) * 10;
            }
            if (linesCnt == 6)
            {
                return 60;
            }
            return 20;
        }

        /// <summary>
        /// The comparer unboxes these Tags into ECol, so every sortable column needs one; the
        /// location column gets ECol.Location, which SetRowCells never uses as an index.
        /// </summary>
        void SetColumnsTags()
        {
            ColCar.Tag = RzppMEDataSet.RowData.ECol.RowName;
            ColWeek.Tag = RzppMEDataSet.RowData.ECol.Week;
            ColDate.Tag = RzppMEDataSet.RowData.ECol.Date;
            ColDay.Tag = RzppMEDataSet.RowData.ECol.Day;
            ColStart.Tag = RzppMEDataSet.RowData.ECol.Start;
            ColStop.Tag = RzppMEDataSet.RowData.ECol.Stop;
            ColOperatorTime.Tag = RzppMEDataSet.RowData.ECol.OperatorTime;
            ColEngineTime.Tag = RzppMEDataSet.RowData.ECol.EngineTime;
            ColStopTime.Tag = RzppMEDataSet.RowData.ECol.StopTime;
            ColEffectiveTime.Tag = RzppMEDataSet.RowData.ECol.EffectiveTime;
            ColIdleTime.Tag = RzppMEDataSet.RowData.ECol.IdleTime;
            ColWorkEffective.Tag = RzppMEDataSet.RowData.ECol.WorkEffective;
            ColUsage.Tag = RzppMEDataSet.RowData.ECol.Usage;
            ColLocalization.Tag = RzppMEDataSet.RowData.ECol.Location;
        }
        #endregion

        #region Sortowanie tabeli
        void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The new-row placeholder is shown only while the sort runs and is removed again right
            // after it.
            Grid.AllowUserToAddRows = true;

            // Header clicks on any column reach here, including columns the designer marks as
            // automatic, because InitContent switched all of them to programmatic sorting.
            DataGridViewColumn col = Grid.Columns[e.ColumnIndex];
            // A column that has never been sorted (None) starts ascending, then alternates between
            // ascending and descending on each click.
            col.HeaderCell.SortGlyphDirection = (col.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);

            // Every other column has its glyph cleared, so only one column shows a sort direction;
            // for example, clicking Week after Date leaves Week ascending and Date with no glyph.
            foreach (DataGridViewColumn c in Grid.Columns)
            {
                if (!c.Name.Equals(col.Name))
                {
                    c.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // The comparer reads the column's Tag and glyph direction, so it must be built after
            // the glyphs are updated above; columns tagged in SetColumnsTags are the only ones
            // that give a valid ECol.
            Grid.Sort(new RowComparerRzppMETable(col));
            // The placeholder row is removed once the sort ends, so users still cannot add rows.
            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// Adapts the typed RowData comparer to the untyped IComparer that DataGridView.Sort
        /// expects, working on whole grid rows.
        /// </summary>
        public class RowComparerRzppMETable : IComparer
        {
            /// <summary>
            /// Built once per header click, so a comparer keeps the column and direction that were
            /// current when the sort started.
            /// </summary>
            IComparer<RzppMEDataSet.RowData> RowComparer;

            public RowComparerRzppMETable(DataGridViewColumn col)
            {
                // Unboxing needs the Tag to hold an ECol value; a Tag of any other type throws
                // here before any rows are compared.
                RzppMEDataSet.RowData.ECol ecol = (RzppMEDataSet.RowData.ECol)(col.Tag);
                // This reads the direction the click handler has just set, not the previous one.
                SortOrder sortOrder = col.HeaderCell.SortGlyphDirection;
                RowComparer = new RzppMEDataSet.ReportData.RowComparer(ecol, sortOrder);
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow rx = x as DataGridViewRow;
                DataGridViewRow ry = y as DataGridViewRow;
                // Rows without a RowData tag, such as the transient new-row placeholder, are
                // always reported as smaller, whichever side they are on.
                if (rx.Tag == null)
                    return -1;
                if (ry.Tag == null)
                    return -1;

                // MoName and MainSummary rows are not filtered out below, so two rows of either
                // type are ordered by RowComparer in the same way as two Body rows of one Group.
                RzppMEDataSet.RowData ix = rx.Tag as RzppMEDataSet.RowData;
                RzppMEDataSet.RowData iy = ry.Tag as RzppMEDataSet.RowData;
                if (ix == null)
                    return -1;
                if (iy == null)
                    return -1;

                //wiersze puste, infowiersze i główne podsumowania nie podlegają sortowaniu
                if (ix.RowType == ERowType.Empty) return -1;
                if (iy.RowType == ERowType.Empty) return -1;
                if (ix.RowType == ERowType.Summary) return -1;
                if (iy.RowType == ERowType.Summary) return -1;
                // Because each of these checks answers -1 for either side, rows of the excluded
                // types are not given a consistent position by the sort.
                if (ix.RowType == ERowType.InfoRow) return -1;
                if (iy.RowType == ERowType.InfoRow) return -1;

                //zgodność typu wiersza
                if (ix.RowType != iy.RowType) return -1;

                //sprawdza czy dane w wierszu odpowiadają danym w grupie
                if (ix.RowType == ERowType.Body && iy.RowType == ERowType.Body && ix.Group != iy.Group) return -1;

                // The comparer's result is negated, so the order shown is the reverse of what
                // RowComparer reports for the glyph direction it was given.
                return -RowComparer.Compare(ix, iy);
            }
        }
        #endregion

        #region Obsługa zdarzeń toolstripów

        /// <summary>
        /// Binds a menu entry to a report form by its name, storing the form info in the entry's
        /// Tag for MenuItem_Click to read back.
        /// </summary>
        void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo formInfo = AGS.GetFormByName(report);
            // When the form is unknown, the item keeps its designer text and gets no Click
            // handler, so choosing it does nothing.
            if (formInfo == null) return;
            item.Text = formInfo.MenuItemName;
            item.Image = formInfo.Image;
            // MenuItem_Click reads this Tag to learn which form to open, so an entry with no Tag
            // cannot open anything.
            item.Tag = formInfo;

            // The handler is added on every call, so calling this more than once for the same item
            // would open the report more than once per click.
            item.Click += new EventHandler(MenuItem_Click);

            if (isDefault)
            {
                // Both fonts are the same size and only the weight differs, which marks the
                // default entry in the menu.
                item.Font = new Font("Microsoft Sans Serif", (float)(8.25), FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            }
            else
            {
                item.Font = new Font("Microsoft Sans Serif", (float)(8.25), FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            }
        }



        /// <summary>
        /// Serves both the menu entries and the double-click handler; in both cases the sender's
        /// Tag names the form to open.
        /// </summary>
        void MenuItem_Click(object sender, EventArgs e)
        {
            RzppMEDataSet.RowData row = null;

            // MultiSelect is off, so at most one row is selected and index 0 is that row.
            if (Grid.SelectedRows.Count > 0)
            {
                row = Grid.SelectedRows[0].Tag as RzppMEDataSet.RowData;
                // Only vehicle-day data rows open a detailed report, because those are the rows
                // that carry a Date and a Group; summary, info, empty and vehicle-group rows are
                // ignored.
                if (row != null && row.RowType == ERowType.Body)
                {
                    // For a double-click the sender is MIReport1 itself, so this works even though
                    // that path does not go through the menu's Click event.
                    FormInfo info = ((ToolStripItem)sender).Tag as FormInfo;
                    if (info != null)
                    {
                        // The access check is made on every click, since a menu item is set up
                        // even when the user lacks rights to the report it opens.
                        if (!AGS.Glob.User.HasAccessToForm(info))
                        {
                            // The user is warned and nothing is sent when they have no access to
                            // the chosen form.
                            TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"]
                                , MessageBoxButtons.OK, MessageBoxIconA.Warning);
                            return;
                        }
                        // The request goes through the parent report form as an asynchronous
                        // plugin message, from this form's plugin id to the target form's id.
                        ParentReportForm.FormMessage(ParentReportForm
                                    , new FormMessageArgs(0
                                                        , EFormMessageType.AsyncGenericPlugin
                                                        , ((IFormPlugin)this.ParentForm).Info.IdForm
                                                        , info.IdForm
                                                        , GetParams(info.UniqName, row)));
                    }

                }
            }
        }

        /// <summary>
        /// The form's unique name from FormInfo selects which parameter builder runs.
        /// </summary>
        private IReportParameters GetParams(string symbol, RzppMEDataSet.RowData row)
        {
            // The symbols must match the names passed to SetItemMenu in InitContent; any other
            // symbol gives no parameters.
            switch (symbol)
            {
                case "RSLOT_PO":
                    return GetParamsRSLOT_PO(row);
                case "ASP_PO":
                    return GetParamsASP_PO(row);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The row is expected to be a Body row with a Date and a Group, which MenuItem_Click
        /// checks before calling.
        /// </summary>
        private RslotPoParamsObj GetParamsRSLOT_PO(RzppMEDataSet.RowData row)
        {
            RslotPoParamsObj result = new RslotPoParamsObj();
            // The day shown in the row is turned back into a UTC range from its local midnight to
            // the next local midnight, so a detailed report covers exactly one local day.
            result.DateStart = row.Date.Value.Date.ToUniversalTime();
            // AddDays is applied before the UTC conversion so the range stays one local calendar
            // day, even on a day when the clock changes.
            result.DateStop = row.Date.Value.Date.AddDays(1).ToUniversalTime();

            // The vehicle id and name come from the row's Group, not from the displayed cells, so
            // sorting or formatting the grid does not change them.
            result.MOID = row.Group.IdMo;
            result.VehicleName = row.Group.MoName;
            // The route length comes from the application configuration, with 0 passed as the
            // fallback when no value is stored.
            result.Len = AGS.Config.GetValue("/Reports/RSLOT_PO/RouteLen", 0);

            return result;
        }

        private AspPoParamsObj GetParamsASP_PO(RzppMEDataSet.RowData row)
        {
            AspPoParamsObj result = new AspPoParamsObj();
            // The same local-day range is built as in GetParamsRSLOT_PO; for example, a row at
            // 14:30 in a zone two hours ahead of UTC gives a range from 22:00 UTC on the day
            // before to 22:00 UTC on the row's day.
            result.DateStart = row.Date.Value.Date.ToUniversalTime();
            result.DateStop = row.Date.Value.Date.AddDays(1).ToUniversalTime();

            // The parameter list is filled before InitializeParamsLst runs at the end of this
            // method.
            result.ParamList = GetParamsExt(row.Group.IdMo);

            // The value count is reset to zero before the parameter list is initialised.
            result.ParamsValuesCnt = 0;
            result.MOID = row.Group.IdMo;
            result.VehicleName = row.Group.MoName;
            result.InitializeParamsLst();

            return result;
        }

        /// <summary>
        /// Walks the whole parameter cache each time and keeps the matching entries in cache order.
        /// </summary>
        private List<ParameterObjExt> GetParamsExt(int idMo)
        {
            List<ParameterObjExt> result = new List<ParameterObjExt>();
            // When the parameter cache is not available, an empty list is returned instead of
            // failing.
            ParametersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Params) as ParametersCache;
            if (cache == null) return result;
            // Only archived-free parameters of this vehicle with analog or logical types are
            // passed on; other parameter types are left out.
            foreach (ParameterObj p in cache.Items)
            {
                // For example, a vehicle with one active logical parameter, one archived analog
                // parameter and one active parameter of another type yields a one-item list.
                if (!p.IsArchived && p.IdMObject == idMo)
                {
                    switch (p.ParamType)
                    {
                        case DataTypes.ParamTypes.Analog:
                        case DataTypes.ParamTypes.AnalogPrec:
                        case DataTypes.ParamTypes.AnalogPrecestum:
                        case DataTypes.ParamTypes.Logical:
                            result.Add(new ParameterObjExt(p));
                            break;
                    }
                }
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Header double-clicks have a row index of -1 and are ignored here.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // A double-click always opens the default report, the one set up in bold for
                // MIReport1, no matter which cell was clicked.
                MenuItem_Click(MIReport1, null);
            }
        }

        /// <summary>
        /// Custom painting depends only on the row's RowData type; rows without one are painted by
        /// the grid as usual.
        /// </summary>
        void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The upper bound check keeps the row lookup within the grid's current rows while
            // painting.
            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                RzppMEDataSet.RowData row = Grid.Rows[e.RowIndex].Tag as RzppMEDataSet.RowData;
                if (row != null)
                {
                    switch (row.RowType)
                    {
                        // Summary rows fall through to the grid's normal painting, so their row
                        // style is the whole of their look.
                        case ERowType.MainSummary:
                        case ERowType.Summary:
                            break;
                        case ERowType.MoName:
                            // Vehicle group rows draw their background without the location cell's
                            // content, so the location text is not shown in those rows.
                            e.PaintBackground(e.CellBounds, false);
                            if (e.ColumnIndex != ColLocalization.Index)
                                e.PaintContent(e.CellBounds);
                            // Setting Handled stops the grid from painting over this drawing, and
                            // passing false to PaintBackground leaves out the selection colour, so
                            // vehicle rows never show as selected.
                            e.Handled = true;
                            break;
                        case ERowType.Empty:
                            // Empty rows drop their right and bottom borders, so a run of them
                            // looks like one blank gap between groups.
                            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                            e.PaintBackground(e.CellBounds, false);
                            // Only the background is drawn and the content is skipped, so an Empty
                            // row shows no text even if a cell had a value.
                            e.Handled = true;
                            break;
                        case ERowType.InfoRow:
                            // Info rows drop only the right border, so the name in the first cell
                            // can read across the row.
                            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                            // Handled is left false, so the grid still paints the cell itself,
                            // only without its right border.
                            break;
                    }
                }
            }
        }
    }
}
