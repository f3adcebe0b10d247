/*
 * Shows the report as a header strip above a summary table whose rows carry a vehicle name with
 * route, break, work and effective times and two percentage columns computed from postfix
 * formulas. InitContent builds the columns, drill-down menu items and row indexes once. SetContent
 * needs an RzcpPoParamsObj and an already assigned ReportData, since it fills the header from the
 * parameters and the rows from the dataset's EntryTable. GetParameters turns a chosen row's index
 * values into parameters for one of two drill-down reports that reuse this report's UTC date
 * range.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Reports
{
    /// <summary>
    /// Raport  odbytych czasowych postojów podsumowanie
    /// </summary>
    public class RzcpPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by SetContent or the Params setter; GetParameters and SetReportTitle read it, so
        /// drill-down needs it to be set first.
        /// </summary>
        RzcpPoParamsObj mParams;

        private RepHeader RzcpPoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        /// <summary>
        /// Only its EntryTable is used, as the row source in SetContent.
        /// </summary>
        private RzcpPoDataSet mReportData;

        public RzcpPoTable()
        {
            InitializeComponent();
            // InitContent assigns Header again, together with BrwsTable.
            Header = RzcpPoHead;
            this.Localize();
        }

        public RzcpPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RzcpPoHead;
            this.Localize();
        }

        /// <summary>
        /// TableView was created with this container, so disposing components also releases the
        /// table before the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public RzcpPoDataSet ReportData
        {
            get
            {
                return mReportData;
            }
            set
            {
                mReportData = value as RzcpPoDataSet;
            }
        }

        public RzcpPoParamsObj Params
        {
            get
            {
                return mParams;
            }
            set
            {
                this.mParams = value;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RzcpPoHead = new RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs( this.components );

            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();

            this.SuspendLayout();

            //
            // RzcpPoHead
            // 
            this.RzcpPoHead.BackColor = System.Drawing.Color.White;
            this.RzcpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPoHead.Location = new System.Drawing.Point(0, 0);
            this.RzcpPoHead.MainDescName = "Jednostka";
            this.RzcpPoHead.Name = "RzcpPoHead";
            this.RzcpPoHead.Size = new System.Drawing.Size(563, 79);
            this.RzcpPoHead.TabIndex = 5;
            // 
            // TableView
            //
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = DockStyle.Fill;
            this.TableView.FontSummary
                = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont
                = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(563, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";

            // 
            // RzcpPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RzcpPoHead);
            this.DoubleBuffered = true;
            this.Name = "RzcpPoTable";
            this.Text = "RzcpPoTable";

            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        #region IFormInitialize Members

        public override bool InitContent()
        {
            // SetTableStyle below works on BrwsTable, so it is assigned before the columns are
            // built.
            this.BrwsTable = TableView;
            this.Header = RzcpPoHead;
            XPTable.Models.Column col;

            // The second argument names the data field; the formula columns below refer to these
            // same names, so renaming a field also means changing any formula that uses it.
            col = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColVehicle"], 200), "MoName");
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // "F1" shows the distance with one decimal place, so 12.34 appears as 12.3.
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColRouteLen"], 80), "Distance", true, "F1");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColBreakTime"], 100), "BreakTime", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColUseVal"], 100), "UseVal", true, "P0");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // The formula is in postfix order: RouteTime / (BreakTime + RouteTime). For example, 6
            // h driving and 2 h break give 6 / 8 = 0.75, shown as 75% by "P0".
            TableView.ColumnAlgorithm(col, "RouteTime BreakTime RouteTime + /");
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 100), "WorkTime", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColEfectiveTime"], 100), "WorkTimeEff", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColEfective"], 80), "Effective", true, "P0");
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // For example, 3 h effective out of 4 h engine-on gives 0.75, shown as 75%.
            TableView.ColumnAlgorithm(col, "WorkTimeEff WorkTime /"); //Efektywność jest ze wzoru z substrakcji czas efektywny/ czas wlączonego silnika

            // These symbols must match the ones handled in GetParameters.
            AddItemMenu("RSCP_KPO", true);
            AddItemMenu("RZMP_PO", false);

            // The menu filled by AddItemMenu becomes the table's right-click menu, which is where
            // the drill-down symbols are offered.
            TableView.ContextMenuStrip = this.ContextPopMenu;

            //set indexes
            TableView.IndexNames.Add("idMO");
            // GetParameters casts the first index entry to int and the second to string, which
            // fits this order of idMO then MoName.
            TableView.IndexNames.Add("MoName");

            // Styling is applied only after all columns exist, so every column gets the style.
            ReportElements.SetTableStyle(BrwsTable);
            SetReportTitle();
            // mParams is still null here, so the title carries only the label.
            ClearContent();

            // Hints are set up last, when every column is in place.
            this.InitBrwsTableColumnsHints();

            return true;
        }

        #endregion

        #region repcontent methods

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Without a localizer the designer value set in InitializeComponent stays as the
                // label.
                RzcpPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Czysczenie zawartości tabeli i danych raportu
        /// </summary>
        public override void ClearContent()
        {
            // The header is cleared with the rows, so an empty report shows no stale dates or
            // vehicle description.
            RzcpPoHead.ClearContent();
            // BeginUpdate and EndUpdate bracket the change so the table redraws once instead of
            // per row.
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast throws if param is of another type. ReportData must already be set, because
            // its EntryTable is read below.
            this.mParams = (RzcpPoParamsObj)param;
            // The parameters hold UTC values, and the header shows them in local time.
            RzcpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzcpPoHead.DateTo = mParams.DateStop.ToLocalTime();
            // SelParams is the text description of the chosen vehicles, shown as the main name.
            RzcpPoHead.MainName = mParams.SelParams;
            TableView.BeginUpdate();
            TableView.AddRows(this.mReportData.EntryTable);
            TableView.EndUpdate();
            // The title is rebuilt now that mParams holds SelParams.
            SetReportTitle();
        }

        public override Torlafen.Kernel.IReportParameters GetParameters(string symbol, object index)
        {
            // Both drill-down reports take the vehicle id and name from this list by position.
            if (!(index is IList))
            {
                // Any other index type stops here, before any parameter object is built.
                throw new ArgumentException("Parameter \"index\" is not a IList type.");
            }

            if (symbol == "RSCP_KPO")
            {
                RscpKpoParamsObj param = new RscpKpoParamsObj();
                // Dates are copied unchanged, so the drill-down report gets the same UTC range as
                // this one.
                param.DateStart = mParams.DateStart;
                param.DateStop = mParams.DateStop;
                // The cast throws if the first entry is not a boxed int, so the index list must
                // hold the id first.
                param.MOID = (int)((IList)index)[0];
                param.VehicleName = (string)((IList)index)[1];
                param.AggValue = 2;
                return param;
            }
            else if (symbol == "RZMP_PO")
            {
                RzmpPoParamsObj param = new RzmpPoParamsObj();
                param.DateStart = mParams.DateStart;
                param.DateStop = mParams.DateStop;
                // Same id and name extraction as the RSCP_KPO branch; this report also needs an
                // owner from the cache.
                param.MOID = (int)((IList)index)[0];
                param.VehicleName = (string)((IList)index)[1];
                // dozukomplentuj dane w RzmpPo params
                MeasureObjectsCache mocache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject)
                                           as MeasureObjectsCache;
                // Returning null here avoids handing out RZMP_PO parameters without an owner.
                if (mocache == null)
                {
                    return null;
                }
                MeasureObjectObj obj = mocache.TryGetItem(param.MOID);
                // A vehicle missing from the cache also yields null rather than parameters with an
                // unset IdOwner.
                if (obj == null)
                {
                    return null;
                }
                // IdOwner comes from the cached vehicle record, not from the table row.
                param.IdOwner = obj.IdOwner;
                param.ShiftNr = 0;

                return param;
            }
            // Other symbols go to the base class.
            return base.GetParameters(symbol, index);
        }

        private void SetReportTitle()
        {
            // Before parameters are set, the title is the label followed by a space.
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RZCP_PO_Label"], mParams != null ? mParams.SelParams : "");
        }

        #endregion
    }
}
