/*
 * Dockable report window for the RURA_U report. It installs RuraUParams as its parameter panel
 * and, for each new report, creates a RuraUDataSet, registers it, and opens a table tab. Chart
 * tabs are built through CreateNewChart. OnNewReport depends on InitContent having set ParamPanel,
 * because it asks the panel for default dates.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.CommonComp;

using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RuraUForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so an Info value set on one instance is shared by every RuraUForm.
        /// </summary>
        private static FormInfo mFormInfo;
        private IContainer components;
 
        #region Konstruktory

        public RuraUForm()
            : base("RURA_U")
        {
			// Wymagane przez Windows Forms Designer
			InitializeComponent();
			Localize();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Metody i funkcje

		public override Boolean InitContent()
		{
            // The panel is set before base.InitContent runs, so the base initialization already
            // sees it.
            ParamPanel = new RuraUParams();
            return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
                Text = LC.Localizer["StdReports.RuraUForm"];
			}
		}

		#endregion

		#region Properties

        // Obsluga interfejsu
        public FormInfo Info
        {
            set
            {
                mFormInfo = value;
            }
            get
            {
                return mFormInfo;
            }
        }
        public Icon FormIcon
        {
            get
            {
                return Icon;
            }
        }

        // Obsluga interfejsu
        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get
            {
                // No form images are provided.
                return null;
            }
        }
		#endregion

		#region Metody i funkcje

		protected override void OnNewReport(object sender, EventArgs e)
		{
            ReportElements rep = new ReportElements();

            rep.DataSet = new RuraUDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;

            Reports.Add(rep);
			rep.Index = LastIndex;
			ActRepData = rep;

			CreateNewDocument(rep);

            // Requires ParamPanel, which InitContent sets.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            
			base.OnNewReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			RepViewHeader	rvh = new RepViewHeader(repData, LC.Localizer["StdReports.AllUsers"]);
		
			return rvh;
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
            RuraUTable rut = new RuraUTable(this);
			// Tab caption is the localized table word followed by the report index, for example
			// "Table 2" for index 2.
			rut.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            rut.ReportData = (RuraUDataSet)rep.DataSet;
			rut.InitContent();

			rep.TableView = rut;
            rut.Show(DocPanel);
		}
        
		protected override void CreateNewChart(ReportElements rep)
		{
            RuraUChart ruc = new RuraUChart(this);
			ruc.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            // DataSet is assigned before InitContent, which binds to its ChartTable; SetContent
            // then fills the header from the data set's stored parameter copy.
            ruc.DataSet = (RuraUDataSet)rep.DataSet;
			ruc.InitContent();
			rep.ChartView = ruc;
            // While the data set has no parameters, SetContent returns without touching the
            // header.
            ruc.SetContent(rep.DataSet.Parameters);
            ruc.Show(DocPanel);
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuraUForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(758, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(758, 502);
            // 
            // RuraUForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RuraUForm";
            this.Text = "RuraUForm";
            this.ResumeLayout(false);

        }

	    #endregion
    }
}
