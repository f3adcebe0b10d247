/*
 * Hosts the trailer route report in a docking report window. It installs an RslotNParams panel,
 * creates an RslotNDataSet for each new report and shows that report's rows in an RslotNTable tab
 * docked in DocPanel. The base class drives report generation, while this form supplies the report
 * symbol, the header with the trailer name, the toolbar buttons and the localized title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Kernel;

using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.GpsReports;

namespace Torlafen.GpsReports
{
    public class RslotNForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the FormInfo assigned through Info is shared by every instance of this form.
        /// </summary>
        private static FormInfo mFormInfo = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Passes the report symbol to the base class. Localize runs after InitializeComponent, so
        /// the localized title replaces the designer text.
        /// </summary>
        public RslotNForm()
            : base("RSLOT_N")
        {
            InitializeComponent();

            Icon = Torlafen.Reports.Properties.Resources.ReportGPS16ico;

            Localize();

            this.ButtonsMask = (EToolbarItems.Print | EToolbarItems.PrintPreview | EToolbarItems.ExportToHTML | EToolbarItems.ExportToRtf
                                      | EToolbarItems.ExportToText | EToolbarItems.ExportToCsv | EToolbarItems.EmailHTML | EToolbarItems.OpenFileDb);
        }

        /// <summary>
        /// The parameter panel is assigned before the base InitContent runs.
        /// </summary>
        public override bool InitContent()
        {
            this.ParamPanel = new RslotNParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RslotNForm"];
            }
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get
            {
                return RslotNForm.mFormInfo;
            }
            set
            {
                RslotNForm.mFormInfo = value;
            }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion


        /// <summary>
        /// Sets up a report in order: a data set named by the form symbol, registration and index,
        /// the active report, its table tab, and then default dates for the symbol, before the base
        /// handler runs.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements newRep = new ReportElements();
            newRep.DataSet = new RslotNDataSet();
            newRep.DataSet.Caption = this.Symbol;
            newRep.DataSet.Symbol = this.Symbol;
            newRep.DataSet.Title = null;
            this.Reports.Add(newRep);
            newRep.Index = this.LastIndex;
            ActRepData = newRep;

            CreateNewDocument(newRep);

            base.ParamPanel.SetDefaultDates(newRep.DataSet.Symbol);

            this.ReportStatus.LabelCodeName.Text = newRep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Expects the data set's parameters to be RslotNParamsObj. The header is the localized
        /// trailer label followed by the trailer name.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RslotNParamsObj aparam = (repData.DataSet.Parameters as RslotNParamsObj);

            return new RepViewHeader(repData, LC.Localizer["StdReports.Trailer"] + aparam.TrailerName, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RslotNTable tab = new RslotNTable(this);
            // The tab title joins the localized table label and the report index, so index 2 gives
            // the label followed by " 2".
            tab.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            tab.ReportData = (RslotNDataSet)rep.DataSet;
            tab.InitContent();
            rep.TableView = tab;
            tab.Show(this.DocPanel);
        }

        /// <summary>
        /// No chart view is created for this report.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        protected override void OnGenerateReport(object sender, EventArgs e)
        {
            base.OnGenerateReport(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region kod generowany przez Projektanta składników

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RslotNForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "RslotNForm";
            this.Text = "RslotNForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
