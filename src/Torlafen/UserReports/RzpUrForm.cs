/*
 * Hosts the RZPUR report as a docked window with a toolbar offering Generate, Excel and HTML.
 * InitContent creates the parameter panel, and each new report gets its own RzpUrDataSet and an
 * RzpUrTable tab shown in DocPanel. When the background work finishes, the form builds a header
 * that carries the report number and hands it to the active table, which needs it before it can
 * show the report. The form description in Info is static, so every instance reads and writes the
 * same value.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// RzpUrForm - okno główne raportu.
    /// </summary>
    public class RzpUrForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so a value set through Info on one form is seen by all RzpUrForm instances.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// Refers only to the most recently created table; each new report overwrites it.
        /// </summary>
        private RzpUrTable mRzpUrTable;
        private RzpUrParams mRzpUrParams;
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public RzpUrForm() : base("RZPUR")
        {
            InitializeComponent();
            Localize();

            base.ButtonsMask = FBaseDockReport.EToolbarItems.Generate
                | FBaseDockReport.EToolbarItems.Excel
                | FBaseDockReport.EToolbarItems.Html;

            // The CSV button is hidden directly on the toolbar item rather than through
            // ButtonsMask.
            this.BItemCsv.Visible = false;

        }

        public override bool InitContent()
        {
            // The panel is created before the base initialization runs, so mRzpUrParams keeps the
            // same instance the base class later uses.
            base.ParamPanel = new RzpUrParams();

            //// Объект параметров отчета
            RzpUrParams rzpUrParam = base.ParamPanel as RzpUrParams;
            // If the panel is not an RzpUrParams, mRzpUrParams keeps its previous value, which may
            // be null.
            if (rzpUrParam != null)
            {
                mRzpUrParams = rzpUrParam;
            }

            return base.InitContent();
        }


        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                Text = LC.Localizer["UserReports.RZPUR_Title"];
            }
        }

        #region IFormPlugin Members

        /// <summary>
        /// Opis okna - informacje do prezentacji w kontroli MDI.
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Ikona formularza - informacje do prezentacji w kontroli MDI.
        /// </summary>
        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// Obrazy formularza - informacje do prezentacji w programach docelowych.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            // No images are provided, so callers get null rather than an empty dictionary.
            get { return null; }
        }
        #endregion

        /// <summary>
        /// Utworzenie nowego raportu.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repData = new ReportElements();

            repData.DataSet = new RzpUrDataSet();
            repData.DataSet.Caption = base.Symbol;
            repData.DataSet.Symbol = base.Symbol;
            repData.DataSet.Title = null;

            // The report is added first because its index is read from LastIndex right after the
            // add.
            Reports.Add(repData);
            repData.Index = base.LastIndex;

            // The active report and its Index must be set before CreateNewDocument, which puts the
            // index in the tab title.
            ActRepData = repData;
            CreateNewDocument(repData);

            // Default dates are chosen by the report symbol, which is the one passed to the base
            // constructor.
            base.ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Tworzy wypełnienie nagłówka dla wybranej karty raportu.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Requires the dataset parameters to be an RzpUrParamsObj; any other type gives null,
            // and reading RepNumber then throws.
            RzpUrParamsObj param = repData.DataSet.Parameters as RzpUrParamsObj;
            RepViewHeader repViewHead = new RepViewHeader(repData, "", true);
            repViewHead.OtherParams["ReportNumber"] = param.RepNumber;
            return repViewHead;
        }


        protected override void CreateNewDocument(ReportElements rep)
        {
            RzpUrTable doc = new RzpUrTable(this);
            // For report index 2, the tab reads as the localized table label followed by 2.
            doc.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            doc.ReportData = (RzpUrDataSet)rep.DataSet;
            // ReportData is assigned before InitContent so the table has its dataset before it is
            // shown.
            doc.InitContent();
            rep.TableView = doc;
            mRzpUrTable = doc;
            doc.Show(DocPanel);
        }

        /// <summary>
        /// Wydarzenie wykonane po zakończeniu pracy w wątku roboczym
        /// </summary>
        protected override void OnWorkCompleted(object sender,
                RunWorkerCompletedEventArgs e)
        {
            // RzpUrTable skips the viewer while RepViewHead is null, so the header is assigned
            // here before the base completion handling runs.
            if ((ActRepData != null)
                    && (ActRepData.TableView != null))
            {
                RzpUrTable doc = ActRepData.TableView as RzpUrTable;
                if (doc != null)
                {
                    ReportElements repData = base.GetActiveRepData();
                    doc.RepViewHead = this.FillActiveRepHead(repData);
                }
            }

            base.OnWorkCompleted(sender, e);
        }

        /// <summary>
        /// Release the resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(776, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(776, 36);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(776, 491);
            // 
            // RzpUrForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 552);
            this.Name = "RzpUrForm";
            this.Text = "RzpUrForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }



        #endregion
    }
}
