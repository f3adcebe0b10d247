/*
 * Docked report window for this report. The constructor sets which toolbar buttons are enabled,
 * and InitContent installs RscpKprParams as the parameter panel. Each new report gets its own
 * RscpKprDataSet and an RscpKprTable tab inside DocPanel. The report header shows the worker's
 * name taken from the report's parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    public class RscpKprForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the same Info.
        /// </summary>
        private static FormInfo mFormInfo;

        private IContainer components;

        public RscpKprForm()
            : base("RSCP_KPR")
        {
            InitializeComponent();
            Localize();

            // Enables the listed toolbar actions; the chart action is left out, and CreateNewChart
            // is empty.
            ButtonsMask = EToolbarItems.BItemNew |
                          EToolbarItems.BItemTable |
                          EToolbarItems.BItemPreview |
                          EToolbarItems.BItemPrint |
                          EToolbarItems.BItemDoc |
                          EToolbarItems.BItemExcel |
                          EToolbarItems.BItemGenerate |
                          EToolbarItems.BItemCancel |
                          EToolbarItems.BItemHelp |
                          EToolbarItems.BItemPrintAll |
                          EToolbarItems.BItemExportAll |
                          EToolbarItems.BItemGenerateAll |
                          EToolbarItems.BItemMail |
                          EToolbarItems.BItemCsv |
                          EToolbarItems.BItmemXML1;            
        }//RscpKprForm

        public override bool InitContent()
        {
            // The panel is assigned before base initialization, so the base works with this panel.
            ParamPanel = new RscpKprParams();
            return base.InitContent();
        }//InitContent
      
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RscpKprForm"];
            }//if            
        }//Localize

        public FormInfo Info
        {
            get{ return mFormInfo; }
            set{ mFormInfo = value; }            
        }//get Info
        public Icon FormIcon
        {
            get { return Icon; }
        }//get FormIcon
        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra form images are supplied.
            get { return null; }
        }//get FormImages

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Order matters here. The report is added before Index is read from LastIndex, and
            // Index must be set before CreateNewDocument, which puts it in the tab title.
            // ActRepData is also set first, so the new report is the active one.
            var rep = new ReportElements();
            rep.DataSet = new RscpKprDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            // Default dates are chosen per report symbol, the same key the panel uses in its
            // InitContent.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);           
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }//OnNewReport

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Expects the parameters to be an RscpKprParamsObj, as copied in by
            // RscpKprDataSet.Parameters.
            var par = repData.DataSet.Parameters as RscpKprParamsObj;         
            return new RepViewHeader(repData, LC.Localizer["StdReports.Worker__"] + par.WorkerName, true);            
        }//FillActiveRepHead

        protected override void CreateNewDocument(ReportElements rep)
        {
            // Each report gets its own table view. The cast is valid because OnNewReport always
            // creates an RscpKprDataSet.
            var report = new RscpKprTable(this);
            report.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            report.ReportData = (RscpKprDataSet)rep.DataSet;
            report.InitContent();
            rep.TableView = report;
            report.Show(DocPanel);
        }//CreateNewDocument
              
        protected override void CreateNewChart(ReportElements rep)
        {
        }//CreateNewChart

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }//Dispose
              
        /// <summary>
        /// Designer layout: status bar width, form size and the icon loaded from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RscpKprForm));
            SuspendLayout();
            // 
            // ReportStatus
            // 
            ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RscpKprForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(765, 552);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "RscpKprForm";
            Text = "RscpKprForm";
            ResumeLayout(false);
        }//InitializeComponent        
    }//class RscpKprForm
}
