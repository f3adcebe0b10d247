/*
 * Builds the SHIFTDET report window. InitContent installs a ShiftDetParams panel before the base
 * initialisation runs. Each new-report request creates a ShiftDetDataSet, adds it to Reports and
 * makes it the active report. It then opens a ShiftDetTable tab bound to that data set in
 * DocPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	/// <summary>
	/// The window of the SHIFTDET report (distances of vehicles by shifts): its parameters panel
	/// (ShiftDetParams) and one table tab for each new report.
	/// </summary>
	public class ShiftDetForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every ShiftDetForm instance shares the one FormInfo that the Info setter
		/// stores.
		/// </summary>
		private static FormInfo mFormInfo;

		public ShiftDetForm()
			: base("SHIFTDET")
		{
			// Without a localizer, Localize leaves the title as it is.
			Localize();
		}

		public override bool InitContent()
		{
			// Must be set before any report is created, because OnNewReport calls
			// ParamPanel.SetDefaultDates.
			this.ParamPanel = new ShiftDetParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
				this.Text = LC.Localizer["StdReports.SHIFTDET_Title"];
		}

		#region IFormPlugin
		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public System.Drawing.Icon FormIcon
		{
			get { return this.Icon; }
		}

		public Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}
		#endregion

		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements rep = new ReportElements();
			rep.DataSet = new ShiftDetDataSet();
			rep.DataSet.Caption = this.Symbol;
			rep.DataSet.Symbol = this.Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			// Read after Reports.Add, so it belongs to the report just added. CreateNewDocument
			// shows this number after the localized TableTab text in the tab title.
			rep.Index = this.LastIndex;
			this.ActRepData = rep;

			CreateNewDocument(rep);

			this.ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
			this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

			base.OnNewReport(sender, e);
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			ShiftDetTable report = new ShiftDetTable(this);
			report.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			report.ReportData = (ShiftDetDataSet)rep.DataSet;
			// ReportData is assigned first, so the table's InitContent runs with its data set
			// already in place.
			report.InitContent();
			rep.TableView = report;

			report.Show(DocPanel);
		}
	}
}
