/*
 * Shows one report's results as a table beneath a header that holds the date range and
 * organisational unit. The constructors build the designer controls, point the base Header at them
 * and apply localized text. InitContent then defines the columns and context menu and empties the
 * view. A caller must assign ReportData before SetContent, which copies the parameters into the
 * header and appends the rows of the data set's EntryTable. GetParameters turns a selected row
 * index into parameters for the "RSZDA_PO" report.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;

namespace Torlafen.Reports
{
    /// <summary>
    /// Summary description for RfOcAcPoTable.
    /// </summary>
    public class RfOcAcPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Parameters last passed to SetContent; GetParameters reuses their date range.
        /// </summary>
        private RfOcAcPoParamsObj mParams;
        private RepHeader RfOcAcPoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        private RfOcAcPoDataSet mReportData;

        public RfOcAcPoTable()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Header is assigned only after InitializeComponent, because RfOcAcPoHead is null
            // before that call; Localize also writes to it.
            Header = RfOcAcPoHead;
            Localize();
        }

        public RfOcAcPoTable(FBaseDockReport parent)
            : base (parent, ContentType.Table)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Same order as the parameterless constructor; the parent and the Table content type
            // go to the base class.
            Header = RfOcAcPoHead;
            Localize();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components exists only once InitializeComponent has run, hence the null check.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region New Methods
        /// <summary>
        /// Must be set before SetContent, which reads EntryTable from it.
        /// </summary>
        public RfOcAcPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RfOcAcPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RfOcAcPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RfOcAcPoHead
            // 
            this.RfOcAcPoHead.BackColor = System.Drawing.Color.White;
            this.RfOcAcPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RfOcAcPoHead.Location = new System.Drawing.Point(0, 0);
            this.RfOcAcPoHead.MainDescName = "Jednostka";
            this.RfOcAcPoHead.Name = "RfOcAcPoHead";
            this.RfOcAcPoHead.Size = new System.Drawing.Size(565, 79);
            this.RfOcAcPoHead.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(565, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RfOcAcPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RfOcAcPoHead);
            this.DoubleBuffered = true;
            this.Name = "RfOcAcPoTable";
            this.Text = "RfOcAcPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Interface methods

        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = RfOcAcPoHead;

            // Each column is bound to the data column named by the second argument. MoName and
            // DriverName are text, DataOC and DaysOcCnt are numbers, and DataAc and DaysAcCnt are
            // time spans; all except the text columns are right-aligned.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"],     120), "MoName");
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColDataOC"],     120), "DataOC", true).Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColDaysOcCnt"], 80), "DaysOcCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColDataAc"], 120), "DataAc", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColDaysAcCnt"], 100), "DaysAcCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColDriverName"], 100), "DriverName");

            AddItemMenu("RFOCAC_PO", true);
            // The context menu is attached only after AddItemMenu has been called for this
            // report's symbol.
            TableView.ContextMenuStrip = ContextPopMenu;
            // idMeasureObject is registered as an index name for the table rows.
            TableView.IndexNames.Add("idMeasureObject");
            
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["StdReports.RFOCAC_PO_Label"];
            // The view starts empty, and rows arrive only through SetContent. Column hints are set
            // up once all the columns exist.
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }
        
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Replaces the designer's default caption; when no localizer is loaded this is
                // skipped and the default stays.
                RfOcAcPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        
        public override void ClearContent()
        {
            RfOcAcPoHead.ClearContent();
            // BeginUpdate and EndUpdate batch the row removal into a single redraw.
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }
        
        public override void SetContent(IReportParameters param)
        {
            // The cast throws InvalidCastException for any other parameter type, and a null param
            // makes the next line throw.
            mParams = (RfOcAcPoParamsObj)param;
            // Dates are converted to local time only for the header; mParams keeps the original
            // values.
            RfOcAcPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RfOcAcPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RfOcAcPoHead.MainName = mParams.OrgUnitName;
            TableView.BeginUpdate();
            // Rows are appended, and earlier rows are removed only by ClearContent.
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RSZDA_PO")
            {
                // index must be a list whose first element is a boxed int measure-object id;
                // anything that is not an IList throws ArgumentException before any parameter is
                // built.
                if (!(index is System.Collections.IList)) throw new System.ArgumentException("Parameter \"index\" is not a IList type.");

                RszdaPoParamsObj rszdaParams = new RszdaPoParamsObj();
                rszdaParams.DateStart   = mParams.DateStart;
                rszdaParams.DateStop    = mParams.DateStop;
                rszdaParams.MOID        = (int)((System.Collections.IList)index)[0];
                // The vehicle name comes from the measure-object cache; if that cache is not a
                // MeasureObjectsCache, null is returned instead of parameters.
                MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (mCache == null) return null;
                rszdaParams.VehicleName = mCache.GetItem((int)((System.Collections.IList)index)[0]).ToString();
                rszdaParams.AggregationID = 0;
                return rszdaParams;
            }

            // Every other symbol is handled by the base class.
            return base.GetParameters(symbol, index);
        }
        
        #endregion
    }
}
