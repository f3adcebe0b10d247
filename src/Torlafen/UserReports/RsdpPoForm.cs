/*
 * Hosts this report in a dockable form. InitContent installs the report's parameter panel. Each
 * new report gets its own RsdpPoDataSet and a table view docked into DocPanel. The view header
 * shows the vehicle name from the report parameters. The auto-generation button hands the current
 * parameters, serialized, to a dialog and registers the result once the dialog is confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;

namespace Torlafen.UserReports
{
    public class RsdpPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of the form shares the one FormInfo set through Info.
        /// </summary>
        private static FormInfo mFormInfo;
        private IContainer components;

        #region konstruktor
        public RsdpPoForm()
            : base("RSDP_PO")
        {
            // InitializeComponent runs before Localize, so the localized title replaces the
            // designer's text whenever a localizer is available.
            InitializeComponent();
            Localize();

            ButtonsMask = (EToolbarItems)0xFFFB;
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Does nothing unless the panel currently holds RsdpPoParamsObj parameters.
            RsdpPoParamsObj prms = ParamPanel.Parameters as RsdpPoParamsObj;
            if (prms == null) return;

            FormAutoGenParams form = new FormAutoGenParams(prms.Serialize(), Symbol);
            if (form.ShowDialog() == DialogResult.OK)
            {
                AutoRepParams.AddedRepMessageBox(form.AutoRepParams);
            }
        }

        public override bool InitContent()
        {
            base.ParamPanel = new RsdpPoParams();
            return base.InitContent();
        }
        #endregion

        #region ILocalizable Members

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["UserReports.RsdpPoForm"];
            }
        }

        #endregion

        #region IFormPlugin Members

        public FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        public Icon FormIcon
        {
            get { return base.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra images are supplied; callers get null.
            get { return null; }
        }

        #endregion


        #region Virtual methods overrides
        protected override void OnNewReport(object sender, EventArgs e)
        {
            // The order matters: the dataset is attached and the report added and indexed before
            // CreateNewDocument, which reads rep.DataSet and uses rep.Index in the tab title.
            ReportElements rep = new ReportElements();
            rep.DataSet = new RsdpPoDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            rep.Index = LastIndex;

            ActRepData = rep;

            CreateNewDocument(rep);

            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Requires the dataset's parameters to be RsdpPoParamsObj, since p is used without a
            // null check.
            RsdpPoParamsObj p = repData.DataSet.Parameters as RsdpPoParamsObj;
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + p.VehicleName, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The cast below requires rep.DataSet to be an RsdpPoDataSet, which OnNewReport
            // guarantees for reports it creates.
            RsdpPoTable frm = new RsdpPoTable(this);
            frm.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            frm.ReportData = (RsdpPoDataSet)rep.DataSet;
            frm.InitContent();
            rep.TableView = frm;
            frm.Show(DocPanel);
        }

        /// <summary>
        /// Left empty, so this form never builds a chart view.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RsdpPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new Size(765, 25);
            // 
            // RsdpPoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(765, 552);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "RsdpPoForm";
            this.Text = "RsdpPoForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
