/*
 * Hosts the employee journeys report in a dockable report window. InitContent installs the
 * JpJsWoParams panel, and each new report gets a JpJsWoDataSet plus a JpJsWoTable document. The
 * auto-generation button serializes the current parameters into FormAutoGenParams. Before each
 * header is built, RecalcPrintTable rebuilds the dataset's ResultTable from the rows shown in the
 * active grid, so printing follows the grid rather than the dataset's own list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using System.ComponentModel;

namespace Torlafen.UserReports
{
    public class JpJsWoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Private Fields

        /// <summary>
        /// Static, so every instance of the form reads and replaces the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// Only the newest table document is kept here, and filter text goes only to it.
        /// </summary>
        private JpJsWoTable mJpJsWoTable = null;
        private JpJsWoParams mJpJsWoParams = null;
        #endregion

        private System.ComponentModel.IContainer components = null;

        public JpJsWoForm()
            : base("JPJS_WO")
        {
            InitializeComponent();
            Localize();
            Icon = Torlafen.Reports.Properties.Resources.ReportMix16ico;
            // XOR flips the Bonus, Map and Cloud bits of All, which hides those three buttons as
            // long as All includes them.
            ButtonsMask = EToolbarItems.All ^ (EToolbarItems.Bonus
                                | EToolbarItems.Map
                                | EToolbarItems.Cloud);
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Parameters of any other type end the click without a message.
            JpJsWoParamsObj paramObj = ParamPanel.Parameters as JpJsWoParamsObj;
            if (paramObj == null)
                return;

            FormAutoGenParams frm = new FormAutoGenParams(paramObj.Serialize(), Symbol);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Only an accepted dialog registers the automatic report.
                AutoRepParams.AddedRepMessageBox(frm.AutoRepParams);
            }
        }

        #region FBaseRaport implementation

        public override bool InitContent()
        {
            // podłącznie panelu parametrów tego raportu
            ParamPanel = new JpJsWoParams();
            // The cast cannot fail right after the assignment; mJpJsWoParams keeps a typed
            // reference to the same panel.
            if (ParamPanel as JpJsWoParams != null)
                mJpJsWoParams = ParamPanel as JpJsWoParams;
            return base.InitContent();
        }

        private void par_OnFilterChanged(object sender, string txt)
        {
            // Before the first document exists the filter text is ignored.
            if (mJpJsWoTable != null)
                mJpJsWoTable.FilterData(txt);
        }

        #endregion

        /// <summary>
        /// Wykonuje lokalizację formy
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // Without a localizer the caption stays as set in InitializeComponent.
            if (LC.Localizer != null)
                Text = LC.Localizer["Analisys.FReportJpJsWo"];
        }

        #region IFormPlugin implementation

        /// <summary>
        /// Informacja o formie. m.in. identyfikator, kategoria
        /// </summary>
        public FormInfo Info
        {
            set { mFormInfo = value; }
            get { return mFormInfo; }
        }

        /// <summary>
        /// Ikona wyświetlana na głównym pasku aplikacji
        /// </summary>
        public System.Drawing.Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Dodatkowe ikony formy - nieobsługiwane
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // Callers get null, not an empty dictionary.
            get { return null; }
        }

        #endregion

        #region IReportForm implementation

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Caption and symbol both take the form's symbol, while Title stays null.
            ReportElements newRep = new ReportElements();
            newRep.DataSet = new JpJsWoDataSet();
            newRep.DataSet.Caption = Symbol;
            newRep.DataSet.Symbol = Symbol;
            newRep.DataSet.Title = null;

            Reports.Add(newRep);
            // Index must be set before CreateNewDocument, which puts it into the tab title.
            newRep.Index = LastIndex;
            ActRepData = newRep;
            CreateNewDocument(newRep);

            // Default dates are chosen by the report symbol, which the status bar also shows.
            ParamPanel.SetDefaultDates(newRep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = newRep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // The print table is rebuilt before every header, so it matches the grid at that
            // moment; the header gets an empty title.
            RecalcPrintTable();
            IReportParameters p = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "", false);
        }

        private void RecalcPrintTable()
        {
            // Requires the active document to be a JpJsWoTable; otherwise these as-casts give null
            // and the following lines throw NullReferenceException.
            DevComponents.DotNetBar.Controls.DataGridViewX dgv = (DocPanel.ActiveDocument as ReportContent).GridTable;
            JpJsWoTable activeTable = DocPanel.ActiveDocument as JpJsWoTable;
            activeTable.ReportData.ResultTable.Clear();

            // Rows come from the grid rows' Tag objects in grid order, so sorting or filtering
            // done in the grid carries into the print table; rows without a JpJsWoDataRow tag are
            // skipped.
            foreach (DataGridViewRow dgv_row in dgv.Rows)
            {
                JpJsWoDataRow mdr = dgv_row.Tag as JpJsWoDataRow;
                if (mdr == null) continue;
                DataRow tbl_row = activeTable.ReportData.ResultTable.NewRow();
                tbl_row["RowName"] = mdr.RowName;
                tbl_row["RowType"] = (int)mdr.RowType;

                // Column rules match the dataset's RecalcPrintTable: dividers carry only name and
                // type, and nulls become DBNull.
                if (mdr.RowType == ERowType.Divider)
                {
                    // nie wypełniam pozostałych kolumn- pusty wiersz
                    activeTable.ReportData.ResultTable.Rows.Add(tbl_row);
                    continue;
                }
 

                tbl_row["WeekDay"] = mdr.WeekDay;
                tbl_row["WorkerName"] = mdr.WorkerName;
                tbl_row["EwidenceNr"] = mdr.EwidenceNr;
                tbl_row["MainOrgUnit"] = mdr.MainOrgUnit;
                tbl_row["MPK"] = mdr.MPK;
                tbl_row["OwnerName"] = mdr.OwnerName;
                tbl_row["DrivingModeStr"] = mdr.DrivingModeStr;


                tbl_row["RoutesCnt"] = mdr.RoutesCnt.HasValue ? (object)mdr.RoutesCnt : DBNull.Value;
                tbl_row["RoutesTime"] =  mdr.RoutesTime.HasValue ? AGS.TimeSpanFormat(mdr.RoutesTime.Value, true, false) : "";
                tbl_row["RoutesLen"] = mdr.RoutesLen.HasValue ? (object)mdr.RoutesLen : DBNull.Value;
                tbl_row["FuelUsage"] = mdr.FuelUsage.HasValue ? (object)mdr.FuelUsage : DBNull.Value;
                tbl_row["FuelUsage100km"] = mdr.FuelUsage100Km.HasValue ? (object)mdr.FuelUsage100Km : DBNull.Value;
                tbl_row["Cost1km"] = mdr.Cost1km.HasValue ? (object)mdr.Cost1km : DBNull.Value;
                tbl_row["Cost"] = mdr.Cost.HasValue ? (object)mdr.Cost : DBNull.Value;

                if (mdr.RowType == ERowType.Total)
                {
                    // dodanie sumarycznego wiersza informacji
                    tbl_row["WorkerName"] = "";
                    tbl_row["OwnerName"] = "";
                    tbl_row["EwidenceNr"] = "";
                    tbl_row["MainOrgUnit"] = "";
                    tbl_row["MPK"] = "";
                    tbl_row["DrivingModeStr"] = "";
                }
                if (mdr.RowType == ERowType.WorkerInfo)
                {
                    tbl_row["OwnerName"] = "";
                    tbl_row["EwidenceNr"] = "";
                    tbl_row["MainOrgUnit"] = "";
                    tbl_row["MPK"] = "";
                    tbl_row["DrivingModeStr"] = "";
                }

                tbl_row["ExtraBkgColor"] = mdr.PrintBkgColor;
                tbl_row["ExtraFontColor"] = mdr.PrintFontColor;

                activeTable.ReportData.ResultTable.Rows.Add(tbl_row);
            }
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // ReportData must be assigned before InitContent is called on the table.
            JpJsWoTable mpRes = new JpJsWoTable(this);
            mpRes.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            mpRes.ReportData = (JpJsWoDataSet)rep.DataSet;

            mpRes.InitContent();
            rep.TableView = mpRes;
            // Only the last created table is kept, so filtering acts on the newest
            // document.
            mJpJsWoTable = mpRes;
            mpRes.Show(DocPanel);
        }

        #endregion

        #region Inicjalizacja i sprzątanie

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inicjalizuje zmienne formy obsługujące raport jazd pracowników
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            ReportStatus.Size = new System.Drawing.Size(761, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(761, 25);
            // 
            // DocPanel
            // 
            DocPanel.Size = new System.Drawing.Size(761, 502);
            // 
            // JpJsWoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 552);
            this.Name = "JpJsWoForm";
            this.Text = "JpJsWoForm";
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
