/*
 * Hosts the report as a dockable plugin form with the symbol RZZPD_JO. InitContent installs the
 * RzzpdJoParams panel, which OnNewReport later uses to set default dates. Each new report gets a
 * fresh RzzpdJoDataSet wrapped in ReportElements, is registered as the active report and is shown
 * first as a table document. CreateNewChart adds a chart view bound to the same data set, and the
 * header line is built from the parameters' SelParams text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	/// <summary>
	/// Pārskats par patērētiem degvielas līdzekļiem
	/// </summary>
	public class RzzpdJoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region fields
		/// <summary>
		/// Static, so every instance of this form shares one FormInfo.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;

		#endregion

		#region constructors
		public RzzpdJoForm()
			: base("RZZPD_JO")
		{
			InitializeComponent();
			this.Icon = global::Torlafen.Reports.Properties.Resources.ReportFuel16ico;
			Localize();
		}
		#endregion

		#region public members
		public override bool InitContent()
		{
			// The panel must exist before OnNewReport runs, because that method calls
			// SetDefaultDates on it.
			ParamPanel = new RzzpdJoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["GpsReports.FReportRzzpdJo"];
				ReportTitle = LC.Localizer["StdReports.RZZPD_JO_Label"];
			}
		}

		#region IFormPlugin members
		/// <summary>
		/// forma info
		/// </summary>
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

		/// <summary>
		/// Forma ikonas attēls
		/// </summary>
		public Icon FormIcon
		{
			get
			{
				return this.Icon;
			}
		}

		/// <summary>
		/// Formai piesaistīto atbalsta attēlu kolekcija
		/// </summary>
		public Dictionary<EFormImage, Image> FormImages
		{
			get
			{
				// No support images are provided, so callers receive null.
				return null;
			}
		}
		#endregion
		#endregion

		#region protected members
		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements rep = new ReportElements();
			rep.DataSet = new RzzpdJoDataSet();
			rep.DataSet.Caption = this.Symbol;
			rep.DataSet.Symbol = this.Symbol;
			rep.DataSet.Title = null;
			Reports.Add(rep);
			rep.Index = LastIndex;
			ActRepData = rep;
			CreateNewDocument(rep);
			//iestata parametrus pēc noklusējuma
			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
			//uzraksta raporta kodu
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		/// <summary>
		/// saliek raporta header info
		/// </summary>
		/// <param name="repData"></param>
		/// <returns></returns>
		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			// Parameters must be an RzzpdJoParamsObj. Otherwise the as-cast yields null and
			// reading SelParams throws NullReferenceException.
			RzzpdJoParamsObj param = repData.DataSet.Parameters as RzzpdJoParamsObj;
			return new RepViewHeader(repData, LC.Localizer["StdReports.OrgUnit__"] + param.SelParams);
		}

		/// <summary>
		/// izveido jaunu dokumentu
		/// </summary>
		/// <param name="rep"></param>
		protected override void CreateNewDocument(ReportElements rep)
		{
			RzzpdJoTable ctrl = new RzzpdJoTable(this);
			ctrl.Text = LC.Localizer["StdReports.TableTab"];
			// The as-cast yields null if the data set is of another type.
			ctrl.ReportData = rep.DataSet as RzzpdJoDataSet;
			ctrl.InitContent();
			rep.TableView = ctrl;
			ctrl.Show(DocPanel);
		}

		/// <summary>
		/// izveido jaunu diagrammu
		/// </summary>
		/// <param name="rep"></param>
		protected override void CreateNewChart(ReportElements rep)
		{
			RzzpdJoChart ctrl = new RzzpdJoChart(this);
			ctrl.Text = LC.Localizer["StdReports.ChartTab"];
			// Order matters: DataSet is set before InitContent, which binds ChartTable, and
			// SetContent runs last to fill the header and rebind. Null Parameters leave the header
			// with its initial values.
			ctrl.DataSet = rep.DataSet as RzzpdJoDataSet;
			ctrl.InitContent();
			rep.ChartView = ctrl;
			ctrl.SetContent(rep.DataSet.Parameters);
			ctrl.Show(DocPanel);
		}
		#endregion

		#region dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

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
			this.ReportStatus.Size = new System.Drawing.Size(765, 25);
			//
			// RzzpdJoForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 552);
			this.Name = "RzzpdJoForm";
			this.Text = "RzzpdJoForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
