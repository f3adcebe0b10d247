/*
 * Hosts the EVNEREX3 report as a docked window: InitContent installs an Evnerex3Params panel, and
 * each new report gets an Evnerex3DataSet, an index and its own Evnerex3Table tab in DocPanel. The
 * header of the active report names the vehicle taken from its parameters. The form info is kept
 * in a static field, so all windows of this type share it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.UserReports.Properties;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Window of the EVNEREX3 report (planned visits against their execution), built as
    /// Evnerex2Form: parameter panel, one table per generated report.
    /// </summary>
    public class Evnerex3Form : FBaseDockReport, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Static, so setting Info on one window changes it for every Evnerex3Form.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components = null;

        public Evnerex3Form() : base("EVNEREX3")
        {
            InitializeComponent();
            Icon = Resources.Report;
            Localize();
            ButtonsMask = (FBaseDockReport.EToolbarItems)0xFFFB;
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
            this.SuspendLayout();
            this.ReportStatus.Size = new System.Drawing.Size(754, 25);
            this.DocPanel.Size = new System.Drawing.Size(754, 502);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 552);
            this.Name = "Evnerex3Form";
            this.Text = "Evnerex3Form";
            this.ResumeLayout(false);
        }

        public override bool InitContent()
        {
            ParamPanel = new Evnerex3Params();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["UserReports.EVNEREX3_Title"];
        }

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
            // No extra images are offered; callers get null.
            get { return null; }
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new Evnerex3DataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            // The index is set after the report joins Reports, and CreateNewDocument needs it for
            // the tab title, e.g. index 3 gives the localized table word followed by 3.
            rep.Index = LastIndex;
            ActRepData = rep;

            CreateNewDocument(rep);

            // The panel's dates are reset to the defaults of this report's symbol for each new
            // report.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var parObj = repData.DataSet.Parameters as Evnerex3ParamsObj;
            // Until parameters of this type are attached, the header shows the vehicle label with
            // an empty name.
            return new RepViewHeader(repData, LC.Localizer["Common.LabVehicle"] + ": " + (parObj == null ? "" : parObj.VehicleName));
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            Evnerex3Table table = new Evnerex3Table(this);
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (Evnerex3DataSet)rep.DataSet;
            table.InitContent();
            // The table is stored on the report before it is docked, so the report refers to its
            // view as soon as it is shown.
            rep.TableView = table;
            table.Show(this.DocPanel);
        }
    }
}
