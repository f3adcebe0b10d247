/*
 * Table tab of the RURA_R report, showing one row per report with its name, symbol, generation
 * count, and average and maximum generation time. InitContent binds the columns to the ResultTable
 * column names of RuraRDataSet and uses IdForm as the row key. SetContent then stores the
 * parameters, fills the header with the date range in local time and copies the rows. ReportData
 * must therefore be set, and its data recalculated, before SetContent is called. GetParameters
 * builds parameter objects for three follow-up reports from a selected index list and the stored
 * date range.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.LangTools;


using XPTable.Models;
using XPTable.Sorting;
using XPTable.Events;
using XPTable.Renderers;
using XPTable.Editors;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    /// <summary>
    /// Content of (visiting) tab for report RURA_R. Shows result in form
    /// of XPTable.
    /// </summary>
    public class RuraRTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by SetContent. GetParameters reads its dates, so SetContent must run before it.
        /// </summary>
        private RuraRParamsObj mParams;
        
        private RepHeader RuraRHead;
        
        
        private CommonComp.BrwsTableDs TableView;
        // data source for report as a whole
        private RuraRDataSet mReportData;
        /// <summary>
        /// Both constructors run InitializeComponent, attach the header created there and localize
        /// it. Only this one leaves out the parent and the content type passed to the base
        /// constructor.
        /// </summary>
        public RuraRTable()
        {
            InitializeComponent();
            Header = RuraRHead;
            Localize();

            
        }
        public RuraRTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Initializing visual parts;
            Header = RuraRHead;
            // Header is assigned again in InitContent.
            Localize();
                        
        }

        
        /// <summary>
        /// The data set whose ResultTable SetContent copies into the table.
        /// </summary>
        public RuraRDataSet ReportData
        {
            set
            {
                this.mReportData = value;
            }
            get
            {
                return mReportData;
            }
        }        
        
        public RuraRParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

           
            this.RuraRHead = new Torlafen.Reports.RepHeader();
            
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();

            
            // 
            // RuraRHead
            // 
            this.RuraRHead.BackColor = System.Drawing.Color.White;
            this.RuraRHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RuraRHead.Location = new System.Drawing.Point(0, 0);
            this.RuraRHead.MainDescName = "Raport";
            this.RuraRHead.Name = "RuraRHead";
            this.RuraRHead.Size = new System.Drawing.Size(561, 79);
            this.RuraRHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(561, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RuraRTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RuraRHead);
            this.DoubleBuffered = true;
            this.Name = "RuraRTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Inicjalizuje składowe pomocnicze
        /// </summary>

        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = RuraRHead;


            // add names and widths of columns
            AddColumn(new TextColumn(LC.Localizer["Common.ReportName"], 220), "RepName");
            // Each column is bound by the name of a ResultTable column. IdForm has no visible
            // column and serves only as the row key.
            AddColumn(new TextColumn(LC.Localizer["StdReports.RepSymbolLabel"], 70), "RepSymbol");
            // The count column and both time columns are right-aligned.
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColGenCnt"], 80), "GenCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColAvgGenTime"], 100), "AvgGenTime",false).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColMaxGenTime"], 100), "MaxGenTime",false).Alignment = ColumnAlignment.Right;

            //Menu kontekstowe:
            TableView.ContextMenuStrip = ContextPopMenu;

            //Klucz dla brwsTable:
            TableView.IndexNames.Add("IdForm");

            // Set visual styles for BrwsTable
            ReportElements.SetTableStyle(BrwsTable);

            // Fills the header with texts that not depend on table contents; mostly labels.
            ReportTitle = LC.Localizer["StdReports.RURA_R_Label"];

            // The table is emptied at the end of initialization, so a new tab starts without rows.
            ClearContent();

            InitBrwsTableColumnsHints();
            return true;

        }
        /// <summary>
        /// Apply language to all strings in the GUI. Overloaded on class inheritance.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer == null)
                return;
           
            // Replaces the designer default "Raport" with the localized label.
            RuraRHead.MainDescName = LC.Localizer["Common.Button_Report"];            
           
        }

        /// <summary>
        /// Clears contents of the WHOLE PANE: combos, texts, table forming active
        /// report.
        /// </summary>
        public override void ClearContent()
        {
            
            RuraRHead.ClearContent();

            
            // Removing rows is bracketed by BeginUpdate and EndUpdate, in the same way that adding
            // rows is in SetContent.
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
            
            
            return;
        }
        /// <summary>
        /// Called after the "Generate" button is depressed on report parameters
        /// panel - but only after parameters checking is passed.
        /// </summary>
        /// <param name="param">Parameters for report</param>
        public override void SetContent(IReportParameters param)
        {
            // The cast requires a RuraRParamsObj. The parameter panel fills its dates from
            // StartUTC and StopUTC, hence the ToLocalTime conversion for the header.
            mParams = (RuraRParamsObj)param;
            
            RuraRHead.DateFrom = mParams.DateStart.ToLocalTime();
            RuraRHead.DateTo = mParams.DateStop.ToLocalTime();
            RuraRHead.MainName = LC.Localizer["StdReports.AllReports"];

            TableView.BeginUpdate();
            // Rows are appended without a ClearRows call here; the table was emptied by
            // ClearContent during InitContent.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            
        }
        /// <summary>
        /// Builds parameters for the follow-up report named by symbol. Any other symbol is handed
        /// to the base implementation.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {

            switch (symbol)
            {
                case "RDP_PR":
                    {
                        // index must be an IList holding the worker id as an int at position 0,
                        // the worker name as a string at 1 and the owner id as an int at 2. Other
                        // element types make the casts throw InvalidCastException. Example: {42,
                        // "N", 3} gives WorkerID 42, WorkerName "N" and IdOwner 3, together with
                        // this report's dates.
                        if (!(index is IList))
                            throw new ArgumentException("Parameter \"index\" is not a IList type.");
                        RdpPrParamsObj rdObj = new RdpPrParamsObj();
                        rdObj.DateStart = mParams.DateStart;
                        rdObj.DateStop = mParams.DateStop;
                        rdObj.WorkerID = (int)((IList)index)[0];
                        rdObj.WorkerName = (string)((IList)index)[1];
                        rdObj.IdOwner = (int)((IList)index)[2];
                        return rdObj;

                    }
                case "RZMP_PR":
                    {
                        if (!(index is IList))
                            throw new ArgumentException("Parameter \"index\" is not a IList type.");
                        RzmpPrParamsObj rzmpObj = new RzmpPrParamsObj();
                        rzmpObj.DateStart = mParams.DateStart;
                        rzmpObj.DateStop = mParams.DateStop;
                        rzmpObj.WorkerID = (int)((IList)index)[0];
                        rzmpObj.WorkerName = (string)((IList)index)[1];
                        rzmpObj.IdOwner = (int)((IList)index)[2];
                        return rzmpObj;
                    }
                // Works like the cases above, except that only the first two list elements are
                // read and no owner id is set.
                case "RSCP_KPR":
                    {
                        if (!(index is IList))
                            throw new ArgumentException("Parameter \"index\" is not a IList type.");
                        RscpKprParamsObj rscpObj = new RscpKprParamsObj();
                        rscpObj.DateStart = mParams.DateStart;
                        rscpObj.DateStop = mParams.DateStop;
                        rscpObj.WorkerID = (int)((IList)index)[0];
                        rscpObj.WorkerName = (string)((IList)index)[1];
                        return rscpObj;
                    }

                default: return base.GetParameters(symbol, index);

            }
        }
    }   
}
