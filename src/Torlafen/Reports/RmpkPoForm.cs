/*
 * Dockable report window for RMPK_PO, exposed to the host as a form plugin. InitContent installs
 * an RmpkPoParams panel before the base initialization runs. OnNewReport builds a ReportElements
 * with a fresh RmpkPoDataSet tagged with the form's Symbol, registers it, makes it active and
 * opens an RmpkPoTable for it through CreateNewDocument. The plugin info lives in a static field
 * that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Raporty Unlimited MPK PO.
	/// </summary>
	public class RmpkPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so Info set through any instance, public or through IFormPlugin, is seen by all
		/// instances.
		/// </summary>
		static FormInfo formInfo;
		private RmpkPoTable mRmpkPoTable;
		private RmpkPoParams mRmpkPoParams;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RmpkPoForm()
			: base("RMPK_PO")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();
			this.Icon = Torlafen.ResData.Properties.Resources.AdminCar161;
		}

		/// <summary>
		/// Init panel param
		/// </summary>
		/// <returns></returns>
		public override bool InitContent()
		{
			// The panel must exist before base.InitContent runs.
			ParamPanel = new RmpkPoParams();
			RmpkPoParams p = ParamPanel as RmpkPoParams;
			// mRmpkPoParams is assigned only when the cast succeeds, so it stays null if it fails.
			if (p != null) mRmpkPoParams = p;
			return base.InitContent();
		}

		/// <summary>
		/// Localize components.
		/// </summary>
		public override void Localize()
		{
			// The base runs first so that this title wins over any text it sets.
			base.Localize();
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["StdReports.RMPK_PO_Title"];
			}
		}

		#region Implement IFormPlugin
		/// <summary>
		/// Informacje o formularzu
		/// </summary>
		public FormInfo Info
		{
			get { return formInfo; }
			set { formInfo = value; }
		}

		/// <summary>
		/// Ikona formularza
		/// </summary>
		public System.Drawing.Icon FormIcon
		{
			get
			{
				return this.Icon;
			}
		}

		/// <summary>
		/// Obrazy formularza
		/// </summary>
		public Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get
			{
				// No images are supplied; both this and the explicit IFormPlugin member return
				// null.
				return null;
			}
		}

		FormInfo IFormPlugin.Info
		{
			set { formInfo = value; }
			get { return formInfo; }
		}

		System.Drawing.Icon IFormPlugin.FormIcon
		{
			get
			{
				return this.Icon;
			}
		}

		Dictionary<EFormImage, System.Drawing.Image> IFormPlugin.FormImages
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region overrided
		/// <summary>
		/// Tworzenie nowego raportu
		/// </summary>
		protected override void OnNewReport(object sender, System.EventArgs e)
		{
			ReportElements reportElements = new ReportElements();
			reportElements.DataSet = new RmpkPoDataSet();
			reportElements.DataSet.Caption = Symbol;
			(reportElements.DataSet as RmpkPoDataSet).Symbol = Symbol;
			(reportElements.DataSet as RmpkPoDataSet).Title = null;
			Reports.Add(reportElements);
			// Index must be set before CreateNewDocument, which puts it into the tab caption.
			reportElements.Index = LastIndex;
			this.ActRepData = reportElements;
			this.CreateNewDocument(reportElements);
			// Default dates are loaded for the RMPK_PO symbol carried by the new data set.
			ParamPanel.SetDefaultDates(reportElements.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = reportElements.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}

		/// <summary>
		/// Wypełnia nagłówek aktywnego raportu.
		/// </summary>
		/// <param name="repData"></param>
		/// <returns></returns>
		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			IReportParameters param = repData.DataSet.Parameters;
			return new RepViewHeader(repData, "", true);
		}

		/// <summary>
		/// Tworzenie widoku dokumentu
		/// </summary>
		/// <param name="rep"></param>
		protected override void CreateNewDocument(ReportElements rep)
		{
			// The cast of rep.DataSet throws unless the data set is an RmpkPoDataSet, as
			// OnNewReport creates.
			RmpkPoTable rao = new RmpkPoTable(this);
			rao.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			rao.ReportData = (RmpkPoDataSet)rep.DataSet;
			// InitContent builds the table before it is shown; mRmpkPoTable then points to the
			// newest table only.
			rao.InitContent();
			rep.TableView = rao;
			mRmpkPoTable = rao;
			rao.Show(DocPanel);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hides the preview, print and document buttons for this report.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(1060, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
			this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
			// 
			// BItemPreview
			// 
			this.BItemPreview.Visible = false;
			// 
			// BItemPrint
			// 
			this.BItemPrint.Visible = false;
			// 
			// BItemDoc
			// 
			this.BItemDoc.Visible = false;
			// 
			// RmpkPoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1060, 552);
			this.Name = "RmpkPoForm";
			this.Text = "RmpkPoForm";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
