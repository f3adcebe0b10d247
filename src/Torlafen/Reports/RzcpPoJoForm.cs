/*
 * Hosts the report as a dockable form keyed by the symbol "RZCP_PO_JO". InitContent installs an
 * RzcpPoJoParams panel before the base initialization. OnNewReport creates a ReportElements around
 * a fresh RzcpPoJoDataSet, registers it, opens its table document and applies default dates to the
 * panel. CreateNewChart opens a chart tab bound to the same data set, so the table and the chart
 * show one set of rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;

using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RzcpPoJoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {

        public RzcpPoJoForm()
            : base("RZCP_PO_JO")
        { 
			InitializeComponent();
			this.Localize();
        }

        override public bool InitContent()
        {

            // The panel is assigned before base.InitContent, so it exists when OnNewReport later
            // calls SetDefaultDates on it.
            ParamPanel = new RzcpPoJoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RzcpPoJoForm"];
            }
        }

        #region IFormInitialize interface members
        public Torlafen.Plugins.FormInfo Info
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
        public System.Drawing.Icon FormIcon { get { return this.Icon; } }
        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }
        #endregion

        #region PRIVATE FIELDS AND METHODS
        /// <summary>
        /// Static, so every instance of this form shares one FormInfo.
        /// </summary>
        private static FormInfo mFormInfo;

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // The data set is registered in Reports before Index is read from LastIndex; that
            // index numbers the tab captions, for example "Table 3".
            ReportElements rep = new ReportElements();
            rep.DataSet = new RzcpPoJoDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;
            this.Reports.Add(rep);
            rep.Index = this.LastIndex;
            this.ActRepData = rep;

            // The table document is created first, and then the panel's default date range for
            // this symbol is applied.
            this.CreateNewDocument(rep);
            //ustawienie domyslnego przedzialu czasowego
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);

        }
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            IReportParameters parameters = repData.DataSet.Parameters;

            return new RepViewHeader(repData, "");

        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RzcpPoJoTable tb = new RzcpPoJoTable(this);
            tb.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            tb.ReportData = (RzcpPoJoDataSet)rep.DataSet;
            tb.InitContent();
            rep.TableView = tb;
            tb.Show(DocPanel);
        }
        protected override void CreateNewChart(ReportElements rep)
        {
            // The order matters: DataSet must be set before InitContent binds ChartTable, and
            // SetContent comes last to fill the header dates and rebind. The caption reads, for
            // example, "Chart 2".
            RzcpPoJoChart ch = new RzcpPoJoChart(this);
            ch.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            ch.DataSet = (RzcpPoJoDataSet)rep.DataSet;
            ch.InitContent();
            rep.ChartView = ch;
            ch.SetContent(rep.DataSet.Parameters);
            ch.Show(DocPanel);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzcpPoJoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RzcpPoJoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzcpPoJoForm";
            this.Text = "RzcpPoJoForm";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        #endregion

    }
}
