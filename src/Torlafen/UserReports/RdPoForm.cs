/*
 * Hosts the RD_PO report as a dockable form. Each new report or series report gets a fresh
 * RdPoDataSet wrapped in ReportElements, which is registered in Reports, made active and shown as
 * an RdPoTable document in DocPanel, with the parameter panel reset to its default dates. The form
 * supplies a vehicle-name header and no chart view.
 */
using System;
using System.Windows.Forms;
using Torlafen.Reports;
using Torlafen.UserReports.Properties;
using Torlafen.Plugins;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Collections.Generic;

namespace Torlafen.UserReports
{
	public class RdPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{

		/// <summary>
		/// Static, so the FormInfo set through Info is shared by every instance of this form.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;

		public RdPoForm()
			: base("RD_PO", false)
		{
			InitializeComponent();
			Icon = Resources.Report;
			this.Localize();
			ButtonsMask = FBaseDockReport.EToolbarItems.AllExceptXls;
		}

		/// <summary>
		/// The parameter panel is assigned before base.InitContent runs.
		/// </summary>
		public override bool InitContent()
		{
			this.ParamPanel = new RdPoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["UserReports.RdPoForm"];
			}
		}

		#region IFormInitialize Members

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

		#endregion

		#region IFormPlugin Members

		public System.Drawing.Icon FormIcon
		{
			get
			{
				return Icon;
			}
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get
			{
				return null;
			}
		}

		#endregion

		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements repElem = new ReportElements();
			repElem.DataSet = new RdPoDataSet();
			repElem.DataSet.Caption = Symbol;
			repElem.DataSet.Symbol = Symbol;
			repElem.DataSet.Title = null;
			Reports.Add(repElem);
			// Index comes from LastIndex after the Add, and CreateNewDocument puts it in the tab
			// caption.
			repElem.Index = LastIndex;
			ActRepData = repElem;
			CreateNewDocument(repElem);
			this.ParamPanel.SetDefaultDates(repElem.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = repElem.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		protected override void OnNewSeriesReport(object sender, EventArgs e)
		{
			ReportElements repElem = new ReportElements();
			repElem.DataSet = new RdPoDataSet();
			repElem.DataSet.Caption = Symbol;
			repElem.DataSet.Symbol = Symbol;
			repElem.DataSet.Title = null;
			Reports.Add(repElem);
			repElem.Index = LastIndex;
			ActRepData = repElem;
			// This is the only difference from OnNewReport: the elements are marked as series 1.
			repElem.SeriesId = 1;
			CreateNewDocument(repElem);
			this.ParamPanel.SetDefaultDates(repElem.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = repElem.DataSet.Symbol;
			base.OnNewSeriesReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			RdPoParamsObj rp = (repData.DataSet.Parameters as RdPoParamsObj);
			// The header text is the localized vehicle label followed by the vehicle name from the
			// report parameters.
			return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + rp.VehicleName, true) { FuelRound = 1 };
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			RdPoTable frm = new RdPoTable(this);
			frm.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			// The cast needs an RdPoDataSet, which both new-report handlers create.
			frm.ReportData = (RdPoDataSet)rep.DataSet;
			frm.InitContent();
			rep.TableView = (ReportContent)frm;
			frm.Show(DocPanel);
		}

		/// <summary>
		/// This report creates no chart view.
		/// </summary>
		protected override void CreateNewChart(ReportElements rep)
		{
		}

		protected override bool SetDataToView(ReportElements re)
		{
			if (!base.SetDataToView(re))
				return false;
			if (re.TableView != null)
			{
				RdPoTable tab = (RdPoTable)re.TableView;
			}
			return true;
		}

		public override void EnableButtons(bool enable)
		{
			// The enabled state shows every toolbar item except Excel export, and the disabled
			// state leaves only the new-report button.
			if (enable)
				base.EnableButtons(FBaseDockReport.EToolbarItems.AllExceptXls);
			else
				base.EnableButtons(FBaseDockReport.EToolbarItems.NewReport);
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
			// RdPoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(758, 552);
			this.Name = "RdPoForm";
			this.Text = "RdPoForm";
			this.ResumeLayout(false);

		}
	}
}
