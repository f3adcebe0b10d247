/*
 * A dockable report window plugin for the "RZT_ZZ_PO" report. Creating a new report builds a
 * RztZzPoDataSet, registers it with the window, opens a table tab for it and sets default dates on
 * the parameter panel. Chart tabs are built on demand from the same data set and its parameters.
 * The parameter panel is created in InitContent before the base class initialises the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;

using Torlafen.Plugins;
using System.Collections.Generic;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Report form registered as a form plugin. It connects the parameter panel, the data set and
    /// the table and chart views of this report.
    /// </summary>
    public class RztZzPoForm : FBaseDockReport, IFormPlugin
    {
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Static, so the plugin info assigned through Info is shared by every instance of this
        /// form.
        /// </summary>
        private static FormInfo formInfo = null;
        public FormInfo Info
        {
            get { return formInfo; }
            set { formInfo = value; } 
        }

        public Icon FormIcon {
			get { return this.Icon; }
		}
		
		/// <summary>
		/// The form supplies no images, and callers receive null.
		/// </summary>
		public Dictionary<EFormImage, Image> FormImages {
            get { return null; }
        }

        #region Constructor
        /// <summary>
        /// Localize runs after InitializeComponent, so the localized title replaces the designer
        /// text.
        /// </summary>
        public RztZzPoForm() : base(String.Intern("RZT_ZZ_PO"))
        {
            InitializeComponent();
            Localize();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// ParamPanel is assigned before base.InitContent, which may use it.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new RztZzPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if ( LC.Localizer != null )
                Text = LC.Localizer["GpsReports.FReportRztZzPo"];
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Each new report gets its own data set and entry. It is added to Reports before Index is
        /// read from LastIndex, and the active report is set before the table tab is created.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rData = new ReportElements();

            //dataset
            rData.DataSet = new RztZzPoDataSet();
            rData.DataSet.Caption = Symbol;
            rData.DataSet.Symbol = Symbol;
            rData.DataSet.Title = null;

            Reports.Add(rData);
            rData.Index = LastIndex;

            //aktualny raport
            ActRepData = rData;
            //utworzenie nowego dokumentu
            CreateNewDocument(rData);
            // Default dates are applied from the report symbol after the document exists.
            ParamPanel.SetDefaultDates(rData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// The header gets an empty string for its second argument and true for its third.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RepViewHeader rvHead = new RepViewHeader(repData, String.Empty, true);
            return rvHead;
        }

        /// <summary>
        /// Builds the table tab titled with the report index, binds it to the report's data set and
        /// docks it in DocPanel.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            RztZzPoTable tableView = new RztZzPoTable(this);
            tableView.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            tableView.ReportData = (RztZzPoDataSet)rep.DataSet;
            tableView.InitContent();
            rep.TableView = tableView;
            tableView.Show(DocPanel);
        }

        /// <summary>
        /// Builds a chart tab bound to the same data set and passes the report parameters to
        /// SetContent before docking.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
            RztZzPoChart chartView = new RztZzPoChart(this);
            chartView.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chartView.DataSet = (RztZzPoDataSet)rep.DataSet;
            chartView.InitContent();
            rep.ChartView = chartView;
            chartView.SetContent(rep.DataSet.Parameters);
            chartView.Show(DocPanel);
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Disposes the designer components when disposing is true, then runs the base cleanup.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztZzPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 525);
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(765, 500);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 550);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RztZzPoForm";
            this.Text = "RztZzPoForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
