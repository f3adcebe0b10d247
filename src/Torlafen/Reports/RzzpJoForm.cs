/*
 * A docked report window for the "RZZP_JO" report that creates one data set per new report and
 * shows it in a table tab (RzzpJoTable) and a chart tab (RzzpJoChart) inside DocPanel. OnNewReport
 * builds a ReportElements entry, registers it in Reports, makes it active and opens its table,
 * then sets default dates in the parameter panel. The FormInfo descriptor lives in a static field,
 * so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;

namespace Torlafen.Reports
{
	public class RzzpJoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every RzzpJoForm reads and writes the same descriptor; the last value
		/// assigned through Info wins.
		/// </summary>
		private static FormInfo mFormInfo;

        private System.ComponentModel.IContainer components = null;

		public RzzpJoForm()
			: base("RZZP_JO")
		{
			InitializeComponent();
			Localize();
		}

		public override bool InitContent()
		{
			// The parameter panel is installed here, before base initialization, because
			// OnNewReport later calls SetDefaultDates on it.
			this.ParamPanel = new RzzpJoParams();
			return base.InitContent();
		}

        /// <summary>
        /// Локализация
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.FReportFuel"];
        }
            
		#region реализация IFormPlugin
		public FormInfo Info 
		{
			get { return mFormInfo; }
            set { mFormInfo = value; }
        }
        
		public System.Drawing.Icon FormIcon 
		{
			get 
			{
				return this.Icon; 
			}
		}
        
		public Dictionary<EFormImage, System.Drawing.Image> FormImages 
		{
			// Callers must accept null here.
			get { return null; }
		}
		#endregion

		protected override void OnNewReport(object sender, EventArgs e)
		{
			// The new data set takes the form's Symbol as both caption and code. Index is assigned
			// only after the entry joins Reports, and the entry becomes ActRepData before its
			// table is created.
			ReportElements rep = new ReportElements();
			rep.DataSet = new RZZP_JO_DataSet();
			rep.DataSet.Caption = this.Symbol;
			rep.DataSet.Symbol = this.Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			rep.Index = this.LastIndex;
            this.ActRepData = rep;

            CreateNewDocument(rep);
                    
            // Only the table tab is opened here; the chart tab is created separately through
            // CreateNewChart.
            this.ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            base.OnNewReport(sender, e);
		}

        /// <summary>
        /// Создание RepHeader для активного отчета
        /// </summary>
        /// <param name="repData">Отчет</param>
        /// <returns>RepHeader</returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Parameters must be an RzzpJoParamsObj. The caption is the localized fuel-calculation
            // label, then ": ", then AggName.
            RzzpJoParamsObj par = repData.DataSet.Parameters as RzzpJoParamsObj;
            return new RepViewHeader(repData, LC.Localizer["CardFiles.LabelFuelCalc"] + ": " + par.AggName);
        }

		protected override void CreateNewDocument(ReportElements rep)
		{
            RzzpJoTable report = new RzzpJoTable(this);
            // The tab caption is the localized table word plus the report index, for example
            // "Table 3" for index 3.
            report.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            report.ReportData = (RZZP_JO_DataSet)rep.DataSet;
            report.InitContent();
            rep.TableView = report;

            report.Show(DocPanel);
		}

		protected override void CreateNewChart(ReportElements rep)
        {
            RzzpJoChart report = new RzzpJoChart(this);
            report.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            report.DataSet = (RZZP_JO_DataSet)rep.DataSet;
            report.InitContent();
            rep.ChartView = report;
            
            // Runs after InitContent has bound the chart, so the header gets its dates and name
            // and the chart is bound a second time.
            report.SetContent(rep.DataSet.Parameters);
            
            report.Show(DocPanel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
		/// Функция инициализации компонентов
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
	}
}
