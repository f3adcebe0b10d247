/*
 * A docked report window for the "AP_PO" report that the host loads as a form plugin. Each New
 * command adds a ReportElements entry that holds an ApPoDataSet, and shows an ApPoTable tab bound
 * to that data set. Before print preview, print, Word export or Excel export, the events visible
 * in the active tab's table are copied as text rows into the data set's result table. The base
 * action runs only when at least one event is visible. FormInfo is kept in a static field, so
 * every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.Analisys
{
	public class ApPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Static, so setting Info on any instance changes the value that all ApPoForm instances
		/// return.
		/// </summary>
		private static FormInfo mFormInfo = null;

		public ApPoForm()
			: base("AP_PO")
		{
			InitializeComponent();
			Icon = Torlafen.ResData.Properties.Resources.Diagram;
			// Runs after InitializeComponent, so the localized title replaces the designer's
			// "ApPoForm" text.
			Localize();
			ButtonsMask = EToolbarItems.New | EToolbarItems.GenerateReport | EToolbarItems.Shredder | EToolbarItems.Settings | EToolbarItems.PrintPreview |
				EToolbarItems.Print | EToolbarItems.Help | EToolbarItems.ExportToExcel | EToolbarItems.ExportToWord;
		}

		public override bool InitContent()
		{
			// OnNewReport calls SetDefaultDates on this panel, so it has to be assigned before any
			// report is created.
			ParamPanel = new ApPoParams();
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();
			// With no localizer loaded, the title keeps whatever text it already had.
			if (Torlafen.LangTools.LC.Localizer != null)
			{
				this.Text = Torlafen.LangTools.LC.Localizer["Analisys.ApPoForm"];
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
			get { return Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}

		#endregion

		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements rep = new ReportElements();
            rep.DataSet = new ApPoDataSet
            {
                Caption = Symbol,
                Symbol = Symbol,
                Title = null
            };
			Reports.Add(rep);
            // The index is set after Add and is used in the tab caption, which is built as the
            // localized table label, a space, then this index.
            rep.Index = LastIndex;
			ActRepData = rep;
			CreateNewDocument(rep);
			// Default dates for the parameter panel are chosen from the new data set's symbol.
			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
		}

        protected override void CreateNewDocument(ReportElements rep)
        {
            ApPoTable table = new ApPoTable(this);
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (ApPoDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show(DocPanel);
        }

		protected override void OnGenerateReport(object sender, EventArgs e)
		{
			base.OnGenerateReport(sender, e);
		}

		protected override void OnPrintPreview(object sender, EventArgs e)
		{
			if (!SetupResultTable()) return;
			base.OnPrintPreview(sender, e);
		}

		protected override void OnPrintReport(object sender, EventArgs e)
		{
			if (!SetupResultTable()) return;
			base.OnPrintReport(sender, e);
		}

		protected override void OnExportToDoc(object sender, EventArgs e)
		{
			if (!SetupResultTable()) return;
			base.OnExportToDoc(sender, e);
		}

		protected override void OnExportToExcel(object sender, EventArgs e)
		{
			if (!SetupResultTable()) return;
			base.OnExportToExcel(sender, e);
		}

        private bool SetupResultTable()
        {
            ReportElements rep = GetActiveRepData();
            // The cast depends on TableView being an ApPoTable, which holds for every report built
            // through CreateNewDocument.
            ApPoTable oTable = (ApPoTable)rep.TableView;
            List<VehicleEvent> events = oTable.GetVisibleEvents();
            if (events.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NoDataToPrintOrExport"], LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return false;
            }

            System.Data.DataTable dt = rep.DataSet.ResultTable;
			// The rows are cleared first, so running print or export again rebuilds the table
			// instead of appending duplicate rows.
			dt.Rows.Clear();
			foreach (VehicleEvent ev in events)
			{
				System.Data.DataRow row = dt.NewRow();
				row["EventName"] = ev.GetName();
				// DateTime.MinValue marks an event with no known start, so both its start time and
				// start location are left blank.
				if (ev.Start != DateTime.MinValue)
				{
					row["Start"] = ev.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    row["LocationStart"] = ev.GetLocationStart();
                }
				else
				{
					row["Start"] = "";
					row["LocationStart"] = "";
				}
				// DateTime.MaxValue marks an event that has no stop yet, so both its stop time and
				// stop location are left blank.
				if (ev.Stop != DateTime.MaxValue)
				{
					row["Stop"] = ev.Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    row["LocationStop"] = ev.GetLocationStop();
                }
				else
				{
					row["Stop"] = "";
					row["LocationStop"] = "";
				}
				row["Other"] = ev.GetOtherInformations();
				dt.Rows.Add(row);
			}
			// Only set once the table is filled, so a failed setup returns false and leaves the
			// previous flag state.
			rep.DataSet.UseResultTable = true;
			return true;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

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
            // ApPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Name = "ApPoForm";
            this.Text = "ApPoForm";
            this.ResumeLayout(false);

		}
        #endregion
	}
}
