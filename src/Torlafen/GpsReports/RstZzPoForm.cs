/*
 * Provides a docked report form whose reports each get a vehicle-titled header and a table tab,
 * but no chart. InitContent installs the parameter panel before the base setup runs. OnNewReport
 * creates the dataset, registers it and makes it active, then builds its table tab and seeds
 * default dates from the symbol. Info is held in a static field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Reports.Properties;

namespace Torlafen.GpsReports
{
	public class RstZzPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so Info set through any instance is seen by all instances.
		/// </summary>
		private static FormInfo mFormInfo;

		private System.ComponentModel.IContainer components;

		public RstZzPoForm()
			: base("RST_ZZ_PO")
		{
			InitializeComponent();
			base.Icon = Resources.ReportGPS16ico;
			Localize();
			base.ButtonsMask = (EToolbarItems)65531;
		}

		public override bool InitContent()
		{
			base.ParamPanel = new RstZzPoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["StdReports.RstZzPoForm"];
			}
		}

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

		public Icon FormIcon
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

		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements reportElements = new ReportElements();
			reportElements.DataSet = new RstZzPoDataSet();
			reportElements.DataSet.Caption = base.Symbol;
			reportElements.DataSet.Symbol = base.Symbol;
			reportElements.DataSet.Title = null;
			Reports.Add(reportElements);
			// Index is read after Add, so it reflects this report's registration;
			// CreateNewDocument appends it to the tab caption.
			reportElements.Index = LastIndex;
			ActRepData = reportElements;
			CreateNewDocument(reportElements);
			// Default dates are seeded only after the table document exists.
			ParamPanel.SetDefaultDates(reportElements.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = reportElements.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			// Parameters must be RstZzPoParamsObj; otherwise the cast yields null and reading
			// VehicleName throws.
			RstZzPoParamsObj rstZzPoParamsObj = repData.DataSet.Parameters as RstZzPoParamsObj;
			string reportCaption = LC.Localizer["StdReports.Vehicle__"] + rstZzPoParamsObj.VehicleName;
			return new RepViewHeader(repData, reportCaption, true);
		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			RstZzPoTable rstZzPoTable = new RstZzPoTable(this);
			rstZzPoTable.Text = $"{LC.Localizer["StdReports.TableTab"]} {rep.Index}";
			// This cast holds because OnNewReport always supplies an RstZzPoDataSet.
			rstZzPoTable.ReportData = (RstZzPoDataSet)rep.DataSet;
			rstZzPoTable.InitContent();
			rep.TableView = rstZzPoTable;
			rstZzPoTable.Show(DocPanel);
		}

		/// <summary>
		/// Left empty, so this report gets no chart view.
		/// </summary>
		protected override void CreateNewChart(ReportElements rep)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			ReportStatus.Size = new System.Drawing.Size(765, 25);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(765, 552);
			Name = "RstZzPoForm";
			Text = "RstZzPoForm";
			ResumeLayout(false);
		}
	}
}
