/*
 * Hosts the RAZT_PO report window: each new report gets its own RaztPoDataSet and a table view
 * docked in DocPanel, and CreateNewChart builds a chart view over that same data set. InitContent
 * installs the RaztPoParams panel before the base initialization, and the plugin members hand the
 * host the form's info and icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using FentaTo;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Alarms
{
	public class RaztPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so the FormInfo set through Info is shared by every instance of this form.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;

		public RaztPoForm()
			: base("RAZT_PO")
		{
			InitializeComponent();
			Localize();
		}

		public override bool InitContent()
		{
			ParamPanel = new RaztPoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			// With no localizer the title keeps the designer text.
			if ( LC.Localizer != null )
			{
				Text = LC.Localizer["AlarmMod.FReportRaztPo"];
			}
		}

		#region IFormPlugin Members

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
			get { return base.Icon; }
		}

        public Dictionary<EFormImage, Image> FormImages
		{
			// Supplies no images to the host.
			get { return null; }
		}

		#endregion

		#region Reports

		protected override void OnNewReport( object sender, EventArgs e )
		{
			ReportElements rep = new ReportElements( );
			rep.DataSet = new RaztPoDataSet( );
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;
			Reports.Add( rep );
			// Index must be set before CreateNewDocument, whose tab title includes it.
			rep.Index = LastIndex;
			ActRepData = rep;
			CreateNewDocument( rep );
			// Default dates are chosen by the report symbol, which the status label then shows.
			ParamPanel.SetDefaultDates( rep.DataSet.Symbol );
			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
			base.OnNewReport( sender, e );
		}

		protected override RepViewHeader FillActiveRepHead( ReportElements repData )
		{
			RaztPoParamsObj par = repData.DataSet.Parameters as RaztPoParamsObj;
			// Header text is the localized org-unit prefix followed by the name stored in the
			// report's parameters.
			return new RepViewHeader( repData, LC.Localizer["StdReports.OrgUnit__"] + par.OrgUnitName, true );
		}


		protected override void CreateNewDocument( ReportElements rep )
		{
			RaztPoTable table = new RaztPoTable( this );
			table.Text = String.Format( "{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index );
			table.ReportData = ( RaztPoDataSet )rep.DataSet;
			table.InitContent();
			rep.TableView = table;
			table.Show( DocPanel );
		}


		protected override void CreateNewChart( ReportElements rep )
		{
			RaztPoChart chart = new RaztPoChart( this );
			chart.Text = String.Format( "{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index );
			chart.DataSet = ( RaztPoDataSet )rep.DataSet;
			chart.InitContent();
			rep.ChartView = chart;
			// Content is set only after InitContent, from the data set's current parameters.
			chart.SetContent( rep.DataSet.Parameters );
			chart.Show( DocPanel );
		}
		#endregion

		#region Designer generated code
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RaztPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 525);
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(765, 500);
            // 
            // RaztPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 550);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RaztPoForm";
            this.Text = "RaztPoForm";
            this.ResumeLayout(false);
		}
		#endregion
	}
}
