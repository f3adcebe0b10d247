/*
 * Provides the dockable report window for the "RAST_PO" report. The constructor builds the layout,
 * localizes the title and drops the Chart button from the toolbar mask. InitContent installs a
 * RastPoParams panel before the base setup runs. Each new report wraps a RastPoDataSet in
 * ReportElements, registers it as the active report and opens a table tab in the dock panel. The
 * report header reads the vehicle name from the data set's RastPoParamsObj parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.LangTools;
using System.ComponentModel;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Formularz raportu Rast po
    /// </summary>
    public class RastPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every RastPoForm instance shares one FormInfo, and setting Info on any form
        /// changes it for all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        private IContainer components;
        public RastPoForm()
            : base("RAST_PO")
        {
            this.InitializeComponent();
            this.Localize();
            // XOR with AllButtons turns off the Chart flag, which matches CreateNewChart creating
            // nothing.
            ButtonsMask = (EToolbarItems.AllButtons ^ EToolbarItems.Chart);
        }

        public override bool InitContent()
        {
            // Assigned before the base call, so the panel is already in place while
            // base.InitContent runs.
            ParamPanel = new RastPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // With no localizer, the title keeps the designer text "RastPoForm".
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.RastPoForm"];
        }

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new RastPoDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;
            this.Reports.Add(rep);
            // The index must be set before CreateNewDocument, which puts it in the tab title, for
            // example "Table 3".
            rep.Index = this.LastIndex;
            this.ActRepData = rep;
            this.CreateNewDocument(rep);
            // Resets the parameter panel's dates for this report's symbol, which is the form's own
            // Symbol.
            this.ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // The parameters must be a RastPoParamsObj, because its VehicleName is appended
            // directly after the localized label.
            RastPoParamsObj par = repData.DataSet.Parameters as RastPoParamsObj;
            return new RepViewHeader(repData,
                LC.Localizer["StdReports.Vehicle__"]
                + par.VehicleName, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RastPoTable view = new RastPoTable(this);
            view.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            view.ReportData = rep.DataSet as RastPoDataSet;
            view.InitContent();
            rep.TableView = view;
            view.Show(this.DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RastPoForm));
            SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new Size(765, 25);
            // 
            // RastPoForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(765, 552);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "RastPoForm";
            Text = "RastPoForm";
            ResumeLayout(false);
        }
    }
}
