/*
 * A table tab for this report, with a header panel above a grid. InitContent must run first: it
 * binds the designer controls, defines one vehicle text column and three numeric columns, and adds
 * two drill-down menu entries. SetContent stores the parameters, fills the header and appends the
 * ReportData result rows, so ReportData must already be set. GetParameters turns a selected row's
 * index list into parameters for the matching drill-down report, with position 0 as the vehicle
 * id. OnRowApperance colours a row by reading position 1 of its tag list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using XPTable.Models;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RzzpdPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stays null until SetContent runs, and SetReportTitle checks for that.
        /// </summary>
        private RzzpdPoParamsObj mParams;
        private RepHeader RzzpdPoHead;
        private BrwsTableDs TableView;
        private RzzpdPoDataSet mReportData;

        public RzzpdPoTable()
        {
            InitializeComponent();
            this.Header = RzzpdPoHead;
            Localize();
        }

        public RzzpdPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            this.Header = RzzpdPoHead;
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region class properties
        public RzzpdPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RzzpdPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RzzpdPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RzzpdPoHead
            // 
            this.RzzpdPoHead.BackColor = System.Drawing.Color.White;
            this.RzzpdPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzzpdPoHead.Location = new System.Drawing.Point(0, 0);
            this.RzzpdPoHead.MainDescName = "Jednostka";
            this.RzzpdPoHead.Name = "RzzpdPoHead";
            this.RzzpdPoHead.Size = new System.Drawing.Size(563, 79);
            this.RzzpdPoHead.TabIndex = 5;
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
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(563, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RzzpdPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RzzpdPoHead);
            this.DoubleBuffered = true;
            this.Name = "RzzpdPoTable";
            this.Text = "RzzpdPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region ReportContent Members
        public override bool InitContent()
        {
            // Points the base-class table and header at the designer controls so that the
            // inherited helpers work on them.
            this.BrwsTable = TableView;
            this.Header = RzzpdPoHead;

            XPTable.Models.TextColumn t;
            DoubleColumn n;
            t = new XPTable.Models.TextColumn(LC.Localizer["StdReports.Vehicle"], 150);
            AddColumn(t, "MOName");

            n = new DoubleColumn(LC.Localizer["StdReports.ColFuelSum"], 120);
            // "F1" is a .NET numeric format with one decimal, so 12.345 is shown as 12.3.
            AddColumn(n, "FuelSum", true, "F1").Alignment = XPTable.Models.ColumnAlignment.Right;

            n = new DoubleColumn(LC.Localizer["StdReports.ColFuelSumD"], 180);
            AddColumn(n, "FuelSumD", true, "F1").Alignment = XPTable.Models.ColumnAlignment.Right;

            n = new DoubleColumn(LC.Localizer["StdReports.ColDifference"], 140);
            AddColumn(n, "Difference", true, "F1").Alignment = XPTable.Models.ColumnAlignment.Right;
            // These symbols are the ones GetParameters handles.
            AddItemMenu("RDZPD_PO", true);
            AddItemMenu("RSLT_PO", false);
            TableView.ContextMenuStrip = this.ContextPopMenu;

            // The order of the index names matters: GetParameters reads position 0 as the vehicle
            // id and OnRowApperance reads position 1 as the flag.
            this.TableView.IndexNames.Add("idMeasureObject");
            TableView.IndexNames.Add("FlagOK");
            ReportElements.SetTableStyle(this.BrwsTable);
            TableView.RowApperance += OnRowApperance;
            SetReportTitle();
            // Leaves the header and grid empty until SetContent supplies data.
            this.ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RzzpdPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        public override void ClearContent()
        {
            this.RzzpdPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.TableModel.Rows.Clear();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws if the parameters are of any other type.
            mParams = (RzzpdPoParamsObj)param;

            // ToLocalTime leaves Local values unchanged and converts Utc and Unspecified ones, so
            // the default DateTime.Now values pass through as they are.
            RzzpdPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzpdPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzpdPoHead.MainName = mParams.SelParams;

            TableView.BeginUpdate();
            // Rows are appended between BeginUpdate and EndUpdate, so the grid redraws once.
            // ReportData must be set, as CreateNewDocument does before InitContent.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();

            SetReportTitle();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Each drill-down copies this report's period and takes the vehicle id from the first
            // element of the row index list. It returns null when the measure-object cache is
            // unavailable.
            if (symbol == "RDZPD_PO")
            {
                if (!(index is System.Collections.IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                System.Collections.IList ll = (System.Collections.IList)index;
                RdzpdPoParamsObj obj = new RdzpdPoParamsObj();
                obj.DateStart = mParams.DateStart;
                obj.DateStop = mParams.DateStop;
                obj.MOID = (Int32)ll[0];
                var c = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
                if (c == null) return null;
                obj.VehicleName = (c.GetItem((Int32)ll[0])).ToString();
                return obj;
            }
            else if (symbol == "RSLT_PO")
            {
                if (!(index is System.Collections.IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                System.Collections.IList ll = (System.Collections.IList)index;
                RsltPoParamsObj obj = new RsltPoParamsObj();
                obj.DateStart = mParams.DateStart;
                obj.DateStop = mParams.DateStop;
                obj.MOID = (Int32)ll[0];
                // This drill-down also fixes its options to the main tank only and the show-all
                // view.
                obj.MainTank = true;
                obj.OtherTank = false;
                obj.ViewOptions = FuelViewOptions.optShowAll;
                var c = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
                if (c == null) return null;
                obj.VehicleName = (c.GetItem((Int32)ll[0])).ToString();
                return obj;
            }
            // Any other symbol falls through to the base implementation.
            return (base.GetParameters(symbol, index));
        }
        #endregion

        private void OnRowApperance(Row r)
        {
            // Rows without a tag keep the default colour.
            if (r.Tag == null)
                return;
            // A tag list such as {57, 0} turns the row OrangeRed, while {57, 1} leaves it
            // unchanged. The element must be a boxed Int32 for the cast to succeed.
            if ((Int32)((System.Collections.IList)r.Tag)[1] == 0)
            {
                r.ForeColor = System.Drawing.Color.OrangeRed;
            }
        }

        private void SetReportTitle()
        {
            // Before SetContent runs, the title is just the localized label followed by a space.
            this.ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.RZZPD_PO_Label"], mParams == null ? "" : mParams.SelParams);
        }
    }
}
