/*
 * Provides a dockable report window, registered as a form plugin, that shows ASPM_PO data in table
 * tabs. The constructor builds the form, localizes its title and enables the Close, SaveCSV, New
 * and Print toolbar buttons. InitContent installs the parameter panel before base initialization.
 * Each new report gets a fresh data set, is added to Reports and made active, then gets its own
 * table document. CSV export works on the active report and keeps reopening the save dialog until
 * a write succeeds or the user cancels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.ResData.Properties;

namespace Torlafen.Analisys {
	public class AspmPoForm : FBaseDockReport, IFormPlugin {
		/// <summary>
		/// Static, so the plugin info set through Info on one instance is seen by every instance of
		/// this form.
		/// </summary>
		private static Torlafen.Plugins.FormInfo mFormInfo = null;

		#region Components
		private System.ComponentModel.IContainer components = null;
		#endregion

		public AspmPoForm() : base("ASPM_PO") {
			InitializeComponent();
			Icon = Resources.Diagram;

			Localize();
			ButtonsMask = EToolbarItems.Close | EToolbarItems.SaveCSV | EToolbarItems.New | EToolbarItems.Print;
		}

		public override bool InitContent() {
			// OnNewReport later calls SetDefaultDates on this panel, so it must be assigned here
			// first.
			ParamPanel = new AspmPoParams();
			return base.InitContent();
		}

		public override void Localize() {
			base.Localize();
			// Without a localizer the title stays at the designer value "ApPoForm".
			if (LC.Localizer != null) {
				Text = LC.Localizer["Analisys.ApPoForm"];
			}
		}

		#region IFormPlugin
		public Plugins.FormInfo Info {
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon {
			get { return this.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages {
			// No per-state images are supplied; callers receive null.
			get { return null; }
		}
		#endregion

		#region event handling
		protected override void OnNewReport(object sender, EventArgs e) {
			ReportElements rep = new ReportElements();

			rep.DataSet = new AspmPoDataSet();
			rep.DataSet.Caption = Symbol;
			rep.DataSet.Symbol = Symbol;
			rep.DataSet.Title = null;

			this.Reports.Add(rep);
			// The index must be set before CreateNewDocument, which puts it in the tab caption.
			rep.Index = LastIndex;
			this.ActRepData = rep;

			CreateNewDocument(rep);

			ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

			ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

			base.OnNewReport(sender, e);
		}
		#endregion

		#region aplication logic methods
		protected override void CreateNewDocument(ReportElements rep) {
			AspmPoTable tableView = new AspmPoTable(this);
			// The caption is the localized table label plus the report index, for example "<label>
			// 3" for index 3.
			tableView.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			// The cast holds because OnNewReport always creates an AspmPoDataSet for reports of
			// this form.
			tableView.ReportData = (AspmPoDataSet)rep.DataSet;
			tableView.InitContent();

			rep.TableView = tableView;

			tableView.Show(DocPanel);
		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData) {
			AspPoParamsObj rp = repData.DataSet.Parameters as AspPoParamsObj;

			// The header text is the localized vehicle label with the vehicle name from the report
			// parameters appended.
			return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + rp.VehicleName, false);
		}

		protected override void OnExportToCsv(object sender, EventArgs e) {
			ReportContent rv = DocPanel.ActiveDocument as ReportContent;
			ReportElements rep = GetActiveRepData();

			if (rep == null || rep.BrwsTable == null)
				return;

			string fn = "";

			SaveFileDialog sfDlg = new SaveFileDialog();
			sfDlg.DefaultExt = "csv";
			sfDlg.FileName = GetCsvFileName(rv, rep);
			sfDlg.Filter = "Csv file (*.csv)|*.csv|Text file (*.txt)|*.txt";
			sfDlg.RestoreDirectory = true;

			// A failed write shows an error and reopens the dialog. Success, or a report with no
			// browse table, leaves the loop. Cancel ends it at once.
			while (sfDlg.ShowDialog() == DialogResult.OK ) {
				try {
					if (rep.BrwsTable != null) {
						ExportCsv.ExportToCsv(rep.BrwsTable, rep.DataSet.EntryTable, sfDlg.FileName);
						fn = sfDlg.FileName;
					}
				} catch {
					TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					continue;
				}
				break;
			}

			sfDlg.Dispose();

			// fn is set only after a successful export, so the file is opened only when it was
			// actually written and the config option allows it (it defaults to true).
			if (!String.IsNullOrEmpty(fn) && AGS.Config.GetValue("/Main/ShowExportedFiles", true))
				AGS.ShowExportedFile(fn);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			//
			// StatBar
			//
			(this.ReportStatus).Size = new System.Drawing.Size(765, 25);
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
