/*
 * Hosts the fuel report as a docking plugin form with a parameter panel and, for each generated
 * report, a table pane and a chart pane built from one shared RzzpPoDataSet. OnNewReport creates
 * the data set and its ReportElements entry, opens the table pane and sets default dates, then
 * hands over to the base class. CreateNewChart builds the chart pane on the same data set. A
 * change of engine type in the parameter panel relabels every open table, and the auto-generate
 * button turns the current parameters into an automatic report definition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;


namespace Torlafen.Reports
{
    public class RzzpPoForm : FBaseDockReport, IFormPlugin
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Static, so every instance of this form shares one plugin description.
        /// </summary>
        private static FormInfo mFormInfo = null;

        #region IFormPlugin Members
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }

        public System.Drawing.Icon FormIcon { get { return Icon; } }

        /// <summary>
        /// This plugin supplies no extra images, so callers always get null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages { get { return null; } }
        #endregion

        /// <summary>
        /// Der Konstruktor
        /// </summary>
        public RzzpPoForm() : base("RZZP_PO")
		{
			//Required designer support
			InitializeComponent();
            // Runs after InitializeComponent so the localized title replaces the designer title.
            Localize();
            // Shows the auto-generate button and connects it to BItemAutoGen_Click.
            BItemAutoGen.Visible = true;
            BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
        }

        public override bool InitContent()
        {
            // Builds a new parameter panel on each call. The engine-type handler is attached
            // before the panel is assigned and the base initialization runs.
            RzzpPoParams prm = new RzzpPoParams();
            prm.EngineTypeChangedToElectric += SetHeadersBasedOnEngineType;
            ParamPanel = prm;
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();

            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.FReportFuel"]; ;
            }
        }

        /// <summary>
        /// Erzeugen der Datenstrukturen
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repData = new ReportElements();

            // The caption and symbol both come from the form symbol passed to the base
            // constructor, and the title is left empty.
            repData.DataSet = new RzzpPoDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;
            Reports.Add(repData);
            // Index is read from LastIndex after the entry has been added to Reports; the table
            // tab text later shows this index.
            repData.Index = LastIndex;

            // Marks the new entry as active, then opens its table pane before default dates and
            // the status label are set.
            ActRepData = repData;
            CreateNewDocument(repData);

            // Default dates are chosen by the report symbol.
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);

            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Erstellt die Kopfangaben für die Detailreports
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RzzpPoParamsObj rp = repData.DataSet.Parameters as RzzpPoParamsObj;

            // Uses the same naming rule as RzzpPoChart.SetContent: tag names are appended only
            // when the report is not for all cars and tag names exist.
            string mainName = rp.AggName;
            if (!rp.AllCars && !String.IsNullOrEmpty(rp.TagsNames))
            {
                mainName = mainName + ", " + rp.TagsNames;
            }

            // The header text is the localized options label followed directly by the name.
            // FuelRound is set to 1 on the header.
            return new RepViewHeader(repData,
                LC.Localizer["StdReports.ReportOtions"] + mainName, true) { FuelRound = 1 };
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            // The table pane gets a tab title with the report index and is bound to the entry's
            // data set before it is docked.
            RzzpPoTable table = new RzzpPoTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = rep.DataSet as RzzpPoDataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show(this.DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            // Order matters here. DataSet is set before InitContent, which binds ChartTable, and
            // SetContent then fills the header from the entry's parameters and binds again.
            RzzpPoChart chart = new RzzpPoChart(this);
            chart.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chart.DataSet = rep.DataSet as RzzpPoDataSet;
            chart.InitContent();
            rep.ChartView = chart;
            chart.SetContent(rep.DataSet.Parameters);
            chart.Show(this.DocPanel);
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Does nothing unless the panel currently holds RzzpPoParamsObj parameters.
            RzzpPoParamsObj prm = ParamPanel.Parameters as RzzpPoParamsObj;
            if (prm == null) return;

            // The dialog receives the serialized parameters and the report symbol. Only an OK
            // result registers the automatic report.
            FormAutoGenParams frmAut = new FormAutoGenParams(prm.Serialize(), Symbol);

            if (frmAut.ShowDialog() == DialogResult.OK)
            {
                AutoRepParams.AddedRepMessageBox(frmAut.AutoRepParams);
            }
        }

        private void SetHeadersBasedOnEngineType(bool isElectric)
        {
            // Applies the engine type to every open report. Entries whose table view is not an
            // RzzpPoTable are skipped.
            foreach (ReportElements rep in Reports)
            {
                RzzpPoTable table = rep.TableView as RzzpPoTable;
                if (table != null)
                {
                    if (isElectric)
                    {
                        table.SetHeadersForElectricEngineVehicles();
                    }
                    else
                    {
                        table.SetHeadersForCombustionEngineVehicles();
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RzzpPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RzzpPoForm";
            this.Text = "RzzpPoForm";
            this.ResumeLayout(false);
        }
		#endregion
	}
}
