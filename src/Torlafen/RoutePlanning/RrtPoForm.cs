/*
 * A docking report window for the vehicle's planned-route execution report. Each new report gets
 * its own RrtPoDataSet, which is then bound to a table view and, on request, to a chart view.
 * InitContent installs the RrtPoParams panel that OnNewReport later uses to set default dates.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Plugins;
using Torlafen.Reports.Properties;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Reports;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Вид с виджетом мобильного объекта
	/// </summary>
	public class RrtPoForm : FBaseDockReport,ILocalizable,IFormPlugin, IFormInitialize
	{
        /// <summary>
        /// Static, so every instance of this form shares the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Конструктор
		/// </summary> 
		public RrtPoForm():base("RRT_PO")
		{
			//
			// Required for Windows Form Designer support
			//			
			InitializeComponent();
			// The form's icon is also what FormIcon returns.
			Icon = Resources.ReportEvent16ico;
			//
			//Параметры локализации
			//
			Localize();
			// Starts from 65535 and takes away the value of the chart button, leaving that button
			// out of the mask.
			ButtonsMask =(EToolbarItems) (65535 - (int)EToolbarItems.buttonChart);
		}

		#region IFormInitialize Members

		public override bool InitContent()
		{
			// The parameter panel is assigned before the base runs. OnNewReport calls
			// ParamPanel.SetDefaultDates, so InitContent must come first.
			ParamPanel = new RrtPoParams();

			return base.InitContent();
		}


		#endregion

		#region ILocalizable Members

		public override void Localize()
		{
			base.Localize();

			// Without a localizer the title stays as the designer text.
			if (LC.Localizer != null)
			{
                 Text = LC.Localizer["StdReports.RrtPoForm"];
			}
		}

		#endregion

		#region IFormPlugin Members

        /// <summary>
		/// Информация о виджете
		/// </summary>
		public FormInfo Info
		{
            get { return mFormInfo; }
            set { mFormInfo = value; }

		}

		public System.Drawing.Icon FormIcon
		{
			get { return Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}
		#endregion


		#region Event methods

		/// <summary>
		/// Создание нового отчета
		/// </summary>
		protected override void OnNewReport(object sender, System.EventArgs e)
		{
			// Each new report gets a fresh dataset, with the form's symbol as both its caption and
			// its symbol.
			ReportElements re = new ReportElements();
			
			RrtPoDataSet dset= new RrtPoDataSet();

			re.DataSet = dset;			
			
			re.DataSet.Caption = Symbol;
			re.DataSet.Symbol = Symbol;
			re.DataSet.Title = null;
			
			Reports.Add(re);

			// The index is set after the report is added; CreateNewDocument uses it in the tab
			// title.
			re.Index = LastIndex;
			ActRepData = re;
			
			CreateNewDocument(re);			

            // The defaults are applied after the table view exists, under the same "RRT_PO" key
            // passed to the base constructor.
            ParamPanel.SetDefaultDates("RRT_PO", EReportDefDates.minusThreeMonthFirstDayAndLastDay, EPeriods.Custom);
            
			ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;
			base.OnNewReport(sender,e);
		}


		/// <summary>
		/// Create report header
		/// </summary>
		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			// The cast uses "as", so a dataset whose parameters are of another type would fail
			// when VehicleName is read.
			RrtPoParamsObj param = repData.DataSet.Parameters as RrtPoParamsObj;						
			return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + param.VehicleName,true);
		}


		/// <summary>
		/// New document creating
		/// </summary>		
		protected override void CreateNewDocument(ReportElements rep)
		{			
			// The table view is bound to the dataset before InitContent and only then shown in
			// DocPanel.
			RrtPoTable form = new RrtPoTable(this);
			form.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

			form.ReportData = (RrtPoDataSet) rep.DataSet;
			form.InitContent();
			rep.TableView = form;			
			form.Show(DocPanel);				

		}


		/// <summary>
		/// New chart creating
		/// </summary>		
		protected override void CreateNewChart(ReportElements rep)
		{			
			RrtPoChart form = new RrtPoChart(this);
			form.Text = String.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);

			form.DataSet = (RrtPoDataSet) rep.DataSet;
			form.InitContent();
			rep.ChartView = form;
			// The chart also receives the report parameters, which hold the DictRpps visit points
			// that Recalculate stores.
			form.SetContent(rep.DataSet.Parameters);
			form.Show(DocPanel);				
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();

            this.ReportStatus.Size = new System.Drawing.Size(759, 25);
            this.DocPanel.Size = new System.Drawing.Size(759, 502);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 552);
            this.Name = "RrtPoForm";
            this.Text = "RrtPoForm";
            this.ResumeLayout(false);

		}
		#endregion
	}

}
