/*
 * Docked report window for the vehicle stop report, registered with the base class under the
 * symbol RSLPO_PO. A new report creates an RslpoPoDataSet, puts it in a numbered table tab and
 * sets the parameter panel's default dates for the symbol; the report header shows the vehicle
 * and, when a stop filter is set, its direction and minutes. A toolbar button passes the
 * serialized panel parameters to the automatic report dialog, and this report has no chart.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.GpsReports
{
	public class RslpoPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        private IContainer components;

        /// <summary>
        /// Static, so the plugin information is shared by every window of this form.
        /// </summary>
        static FormInfo mFormInfo;

        public RslpoPoForm() : base("RSLPO_PO")
        {

            InitializeComponent();
            Icon = Torlafen.Reports.Properties.Resources.ReportGPS16ico;
            Localize();

            // The automatic generation button is shown in addition to the default new report
            // toolbar items.
            ButtonsMask = FBaseDockReport.EToolbarItems.NewReportDefaultCaption;
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
		}

        public override bool InitContent()
        {
            // The panel must exist before the base setup runs, because base.InitContent is called
            // after it.
            ParamPanel = new RslpoPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RslpoPoForm"];
            }
        }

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

        #endregion IFormPlugin Members

        #region IFormInitialize Members

        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// This form provides no extra images.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements newRepData = new ReportElements();
            newRepData.DataSet = new RslpoPoDataSet();
            newRepData.DataSet.Caption = Symbol;
            newRepData.DataSet.Symbol = Symbol;
            newRepData.DataSet.Title = null;
            // The report is added to the list before Index is read from LastIndex, and Index must
            // be set before CreateNewDocument because the tab title uses it.
            Reports.Add(newRepData);
            newRepData.Index = LastIndex;
            ActRepData = newRepData;
            CreateNewDocument(newRepData);

            ParamPanel.SetDefaultDates(newRepData.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = newRepData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // The parameters held by the data set are expected to be of this report's type.
            RslpoPoParamsObj param = repData.DataSet.Parameters as RslpoPoParamsObj;
            RepViewHeader header = new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + param.VehicleName);
            // The second header line is shown only when a stop length filter is active, with the
            // greater or less label and the minutes.
            if (param.Filter != RslpoPoParamsObj.StandFilter.SFOff)
            {
                header.RepParamsLine2 = string.Format(LC.Localizer["GpsReports.RSLPOPOLine2"], (param.Filter == RslpoPoParamsObj.StandFilter.SFGreaterThan) ?
                    LC.Localizer["GpsReports.GreatThan"] : LC.Localizer["GpsReports.LessThan"], param.FilterTime);
            }
            return header;
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RslpoPoTable tableData = new RslpoPoTable(this);
            tableData.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The table reads its rows from the data set of the report it shows.
            tableData.ReportData = (RslpoPoDataSet)rep.DataSet;
            tableData.InitContent();
            rep.TableView = tableData;
            tableData.Show(DocPanel);
        }

        /// <summary>
        /// Left empty, so this report opens only as a table.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        { }

        void BItemAutoGen_Click(object sender, EventArgs e)
        {
            RslpoPoParamsObj p = ParamPanel.Parameters as RslpoPoParamsObj;
            // Does nothing when the panel holds no parameters of this report's type.
            if (p == null) return;
            FormAutoGenParams f = new FormAutoGenParams(p.Serialize(), Symbol);
            if (f.ShowDialog() == DialogResult.OK)
            {
                AutoRepParams.AddedRepMessageBox(f.AutoRepParams);
            }
        }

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
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RslpoPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "RslpoPoForm";
            this.Text = "RslpoPoForm";
            this.ResumeLayout(false);

        }
    }
}
