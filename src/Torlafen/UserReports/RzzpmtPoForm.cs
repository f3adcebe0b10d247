/*
 * A docking report form, keyed by the symbol "RZZPMT_PO", builds a set of views for each new
 * report and shows them in the document panel. OnNewReport creates the report's data set and adds
 * it to Reports. It then sets the index and active report, opens the table view and sets default
 * dates on the parameter panel. A chart view is built the same way from the report's parameters.
 * RepDetValues holds eight nullable results, and Clear empties them all.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;
using WeifenLuo.WinFormsUI.Docking;
#endregion

namespace Torlafen.UserReports
{   
    public class RzzpmtPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {          
        #region Variables
        /// <summary>
        /// Static, so every instance of the form shares it, and the Info setter on any one instance
        /// changes it for all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components;
        #endregion Variables
    
        #region Properties
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon
        {
            get
            {
                return base.Icon;
            }
        }

        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // No form images are supplied, so callers get null rather than an empty dictionary.
            get { return null; }
        }
        #endregion Properties

        #region Constructors
        public RzzpmtPoForm()
            : base("RZZPMT_PO")
		{
			InitializeComponent();
            Icon = Torlafen.Reports.Properties.Resources.ReportFuel16ico;
            // Runs after InitializeComponent, so the localized title replaces the designer's Text,
            // but only when a localizer exists.
            Localize();
		}
        #endregion Constructors

        #region override methods

        public override bool InitContent()
        {
            // The panel is set before the base initialisation, so it is in place before
            // OnNewReport calls SetDefaultDates on it.
            ParamPanel = new RzzpmtPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null) Text = LC.Localizer["GpsReports.FReportRzzpmtPo"];
        }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements repNew = new ReportElements();
            repNew.DataSet = new RzzpmtPoDataSet();
            repNew.DataSet.Caption = Symbol;
            repNew.DataSet.Symbol = Symbol;
            repNew.DataSet.Title = null; 
            Reports.Add(repNew);
            // The index must be set before CreateNewDocument, because the table tab's title is
            // built from it.
            repNew.Index = LastIndex;
            ActRepData = repNew;
            CreateNewDocument(repNew);
            // Called after the document is created, with the same symbol the data set was given.
            ParamPanel.SetDefaultDates(repNew.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repNew.DataSet.Symbol;            
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Needs RzzpmtPoParamsObj parameters; with any other type the cast gives null and
            // reading TagsNames throws.
            RzzpmtPoParamsObj lParams = repData.DataSet.Parameters as RzzpmtPoParamsObj;
            return new RepViewHeader(repData, LC.Localizer["StdReports.CheckedTags"] + lParams.TagsNames);
        }

		protected override void CreateNewDocument(ReportElements rep)
		{
			RzzpmtPoTable repTable = new RzzpmtPoTable(this);
            // For index 3 this gives the localized table label followed by " 3".
            repTable.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            repTable.ReportData = rep.DataSet as RzzpmtPoDataSet;
			repTable.InitContent();
            rep.TableView = repTable;
			repTable.Show(DocPanel);
		}

        protected override void CreateNewChart(ReportElements rep)
        {
			RzzpmtPoChart repChart = new RzzpmtPoChart(this);
            repChart.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            repChart.DataSet = rep.DataSet as RzzpmtPoDataSet;
			repChart.InitContent();
            rep.ChartView = repChart;
            // Called only after DataSet is assigned and InitContent has run, so the chart has its
            // data before the parameters are applied.
            repChart.SetContent(rep.DataSet.Parameters);
			repChart.Show(DocPanel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion override methods

        /// <summary>
        /// Wymagane metody pomocnicze projektanta formularza - nie należy modyfikować
        /// zawartość tej metody w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(764, 25);
            // 
            // DocPanel
            // 
			this.DocPanel.Size = new System.Drawing.Size(764, 502);
            // 
            // RzzpmtPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(764, 552);
            this.Name = "RzzpmtPoForm";
            this.Text = "RzzpmtPoForm";
            this.ResumeLayout(false);
        }
    }

    public class RepDetValues
    {
        public double? FuelSum;
        public double? FuelSumD;
        public double? Difference;
        public double? LenFromTank;
        public double? FuelUsage;
        public double? AvgUsedFuel;
        public double? AvgUsedFuelDystr;
        public int? WTimeFromTank;

        /// <summary>
        /// Sets all eight fields back to null, the same state as a new instance.
        /// </summary>
        public void Clear()
        {
            FuelSum = default(double?);
            FuelSumD = default(double?);
            Difference = default(double?);
            LenFromTank = default(double?);
            FuelUsage = default(double?);
            AvgUsedFuel = default(double?);
            AvgUsedFuelDystr = default(double?);
            WTimeFromTank = default(int?);
        }
    }
    
}
