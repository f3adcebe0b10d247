/*
 * Provides the dockable window for this report. Creating a new report builds a ReportElements with
 * a fresh RdArsDataSet, registers it and shows it as a table tab docked in DocPanel. The parameter
 * panel is created in InitContent. Info lives in a static field, so every instance of the form
 * shares it.
 */
#region Using directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using WeifenLuo.WinFormsUI.Docking;
using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;
#endregion

namespace Torlafen.UserReports
{
	public class RdArsForm : FBaseDockReport,ILocalizable,IFormPlugin,IFormInitialize
	{
		private static FormInfo mFormInfo = null;
		private System.ComponentModel.IContainer components = null;

		public RdArsForm() : base("Rd_Ars")
		{
			InitializeComponent();
			Localize();
			ButtonsMask = EToolbarItems.NoNewMap;
		}

#region implementation of FBaseDock
		public override bool InitContent()
		{
			// ParamPanel must exist before base.InitContent runs, and OnNewReport later calls it
			// for default dates.
			ParamPanel = new RdArsParams();
			return base.InitContent();
		}
		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
				// Components
				Text = LC.Localizer["UserReports.RdArsForm"];
			}
		}
#endregion

#region IFormPlugin members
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
			get { return null; }
		}
#endregion

#region event handlers
		protected override void OnNewReport(object sender, System.EventArgs e)
		{
			// The report is added to Reports before it reads LastIndex, and the index must be set
			// before CreateNewDocument, because the tab title uses rep.Index.
			ReportElements rep = new ReportElements();
			rep.DataSet = new RdArsDataSet();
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
			// The as cast gives null if the parameters are not RdArsParamsObj. In that case,
			// reading VehicleName throws.
			RdArsParamsObj param = repData.DataSet.Parameters as RdArsParamsObj;
			return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + param.VehicleName,true);
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			RdArsTable table = new RdArsTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			table.ReportData = (RdArsDataSet)rep.DataSet;
			table.InitContent();
			rep.TableView = table;
			table.Show(DocPanel);
		}

		protected override void CreateNewChart(ReportElements rep)
		{
		}

		protected override void OnExportToExcel(object sender, System.EventArgs e)
		{
			base.OnExportToExcel(sender, e);
		}
#endregion

#region Dispose and generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(759, 25);
			// 
			// DocPanel
			// 
			this.DocPanel.Size = new System.Drawing.Size(759, 502);
			// 
			// RdArsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(759, 552);
			this.Name = "RdArsForm";
			this.Text = "RdArsForm";
			this.ResumeLayout(false);

		}
		#endregion
	#endregion
	}
}
