/*
 * Hosts the "RRT_TR" route execution report in a docked report window. InitContent installs the
 * RrtTrParams panel, and each new report creates an RrtTrDataSet, registers it in Reports and
 * opens a table view on it. The header shows route, vehicle and period from the data set's
 * parameters. Chart views are built the same way as table views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning
{
    public class RrtTrForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        private static FormInfo mFormInfo;

        private System.ComponentModel.IContainer components = null;

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        /// <summary>
        /// The constructor passes the report symbol to the base class, and Localize sets the window
        /// title after the designer-generated layout is applied.
        /// </summary>
        public RrtTrForm() : base("RRT_TR")
        {
            InitializeComponent();
            Icon = Torlafen.Reports.Properties.Resources.ReportEvent16ico;
            Localize();
            ButtonsMask = (EToolbarItems)0xfffb;
        }

        public override bool InitContent()
        {
            // OnNewReport later calls SetDefaultDates on ParamPanel, so this method has to run
            // before a new report is created.
            ParamPanel = new RrtTrParams();
            return base.InitContent();
        }

        #region ILocalizable Members

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RrtTrForm"];
            }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // Each new report gets its own data set object, so reports opened in this window do
            // not share results.
            ReportElements repData = new ReportElements();
            repData.DataSet = new RrtTrDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;
            Reports.Add(repData);
            // Index must be set before CreateNewDocument, which puts it into the tab title.
            repData.Index = LastIndex;
            ActRepData = repData;
            CreateNewDocument(repData);
            // Defaults the report period to a full week for the "RRT_TR" symbol.
            ParamPanel.SetDefaultDates("RRT_TR", EReportDefDates.StartEndOfWeek, EPeriods.FullWeek);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RrtTrParamsObj prms = repData.DataSet.Parameters as RrtTrParamsObj;
            // The period is shown in local time, in the same way as the planned and recorded times
            // in the table.
            string strRepParam = string.Format("{0} ({1})   od: {2}  do: {3}",
                                        prms.PlanRouteName,
                                        prms.VehicleName,
                                        prms.DateStartRoute.ToLocalTime(),
                                        prms.DateStopRoute.ToLocalTime());
            RepViewHeader head = new RepViewHeader(repData, LC.Localizer["StdReports.RoutePlanner__"] + strRepParam);
            head.RepParamsLine2 = prms.VehicleName;
            return head;
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RrtTrTable form = new RrtTrTable(this);
            form.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The cast holds because OnNewReport always creates an RrtTrDataSet for this form.
            form.ReportData = (RrtTrDataSet)rep.DataSet;
            form.InitContent();
            rep.TableView = form;
            form.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            RrtTrChart form = new RrtTrChart(this);
            form.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            form.DataSet = (RrtTrDataSet)rep.DataSet;
            form.InitContent();
            rep.ChartView = form;
            // The chart receives the parameters only after its own InitContent has run.
            form.SetContent(rep.DataSet.Parameters);
            form.Show(DocPanel);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RrtTrForm));
            this.SuspendLayout();
            this.ReportStatus.Size = new System.Drawing.Size(763, 25);
            this.DocPanel.Size = new System.Drawing.Size(763, 502);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RrtTrForm";
            this.Text = "RrtTrForm";
            this.ResumeLayout(false);

        }

        #endregion
    }   // class RrtTrForm
}   // namespace Torlafen.RoutePlanning
