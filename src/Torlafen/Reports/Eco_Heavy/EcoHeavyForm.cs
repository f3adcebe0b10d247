/*
 * A docked report window that opens report tabs, each an EcoHeavyTable bound to a new
 * EcoHeavyDataSet, and previews or exports the active tab. InitContent installs the parameter
 * panel and subscribes to its percentage toggle. SetDisplayModeOnTables stores the flag and pushes
 * it to every open table, and CreateNewDocument copies the stored flag into tables created later.
 * Preview and export both look up the active report's table and do nothing when it is not an
 * EcoHeavyTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.CommonComp;
using Torlafen.ResData;

namespace Torlafen.Reports.Eco_Heavy
{
	public class EcoHeavyForm : FBaseDockReport, IFormPlugin
	{
		#region Fields

		/// <summary>
		/// Static, so a FormInfo assigned through Info on one instance is seen by every instance of
		/// this form.
		/// </summary>
		private static FormInfo formInfo;
		private EcoHeavyTable reportTable;
		private EcoHeavyParams reportParams;
		/// <summary>
		/// Last mode chosen in the parameter panel, kept so tables created after a toggle start in
		/// the same mode.
		/// </summary>
		private bool displayingPercentages;
		private IContainer components;

		#endregion

		#region Ctor

		public EcoHeavyForm()
			: base("Eco_Heavy")
		{
			InitializeComponent();
			Localize();
			Icon = Resources.ReportFuel16_red1;
			ButtonsMask = EToolbarItems.BItemNew
				| EToolbarItems.BItemTable
				| EToolbarItems.BItemPreview
				| EToolbarItems.BItemPrint
				| EToolbarItems.BItemDoc
				| EToolbarItems.BItemExcel
				| EToolbarItems.BItemGenerate
				| EToolbarItems.BItemCancel
				| EToolbarItems.BItemHelp
				| EToolbarItems.BItemPrintAll
				| EToolbarItems.BItemExportAll
				| EToolbarItems.BItemGenerateAll
				| EToolbarItems.BItemMail
				| EToolbarItems.BItemCsv
				| EToolbarItems.BItmemXML1;
		}

		#endregion

		#region FBaseDockReport overrides

		public override bool InitContent()
		{
			reportParams = new EcoHeavyParams();
			// The handler updates every table in Reports, not just the active one.
			reportParams.DisplayModeChangedToPercentage += SetDisplayModeOnTables;
			ParamPanel = reportParams;
			return base.InitContent();
		}

		public override void Localize()
		{
			base.Localize();

			if (LC.Localizer != null)
			{
				Text = LC.Localizer["StdReports.Eco_Heavy_Title"];
			}
		}

		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements repElem = new ReportElements
			{
				DataSet = new EcoHeavyDataSet()
			};
			repElem.DataSet.Caption = Symbol;
			repElem.DataSet.Symbol = Symbol;
			repElem.DataSet.Title = null;
			Reports.Add(repElem);
			// CreateNewDocument builds the tab caption from this index, so it must be set before
			// that call.
			repElem.Index = LastIndex;
			ActRepData = repElem;
			CreateNewDocument(repElem);
			ParamPanel.SetDefaultDates(repElem.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = repElem.DataSet.Symbol;
			base.OnNewReport(sender, e);

		}

		protected override void CreateNewDocument(ReportElements rep)
		{
			EcoHeavyTable table = new EcoHeavyTable(this);

			table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			table.ReportData = rep.DataSet as EcoHeavyDataSet;
			table.DisplayingPercentages = displayingPercentages;
			table.InitContent();
			rep.TableView = table;
			// Holds only the most recently created table; preview and export find their table
			// through GetActiveRepData instead.
			reportTable = table;
			table.Show(DocPanel);
		}

		protected override void OnPrintPreview(object sender, EventArgs e)
		{
			ReportElements rep = GetActiveRepData();
			RepViewHeader preHead = FillActiveRepHead(rep);
			EcoHeavyTable table = (rep != null ? rep.TableView : null) as EcoHeavyTable;

			// No preview opens when there is no active report or its view is not an EcoHeavyTable.
			if (table == null)
			{
				return;
			}

			// The header from FillActiveRepHead is cast to MSRepViewHeader, which throws if it is
			// any other RepViewHeader type.
			RepPreviewForm repView = new RepPreviewForm(table.GetExportDataTable(), (MSRepViewHeader)preHead);
			repView.ShowDialog();
		}

		protected override void OnExportToExcel(object sender, EventArgs e)
		{
			Export("xls", "Excel file (*.xls)| *.xls", ExportType.Excel);
		}

		protected override void OnExportToDoc(object sender, EventArgs e)
		{
			Export("pdf", "Pdf file (*.pdf)| *.pdf", ExportType.Pdf);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region FormPlugin

		public FormInfo Info
		{
			get { return formInfo; }
			set { formInfo = value; }
		}

		public Icon FormIcon
		{
			get { return Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			// Returns null, so this form supplies no image set to the plugin host.
			get { return null; }
		}

		#endregion

		#region Event Handlers

		private void SetDisplayModeOnTables(bool percentageDisplay)
		{
			displayingPercentages = percentageDisplay;

			foreach (ReportElements repData in Reports)
			{
				EcoHeavyTable table = repData.TableView as EcoHeavyTable;

				if (table != null)
				{
					table.SetDisplayMode(percentageDisplay);
				}
			}
		}

		#endregion

		#region Private methods

		private void Export(
			string extension,
			string fileFilter,
			ExportType exportType)
		{
			ReportContent Doc = DocPanel.ActiveDocument as ReportContent;
			ReportElements Rep = GetActiveRepData();
			// Doc is used only to suggest the file name; a missing table ends the export before
			// any dialog opens.
			EcoHeavyTable Table = (Rep != null ? Rep.TableView : null) as EcoHeavyTable;

			if (Table == null)
			{
				return;
			}

			string fname = "";
			SaveFileDialog saveXls = new SaveFileDialog();
			saveXls.DefaultExt = extension;
			saveXls.FileName = GetXlsFileName(Doc, Rep);
			saveXls.Filter = fileFilter;
			saveXls.RestoreDirectory = true;
			saveXls.Title = LC.Localizer["StdReports.SaveDialogTitle"];
			// Cancel leaves the loop with fname still empty. A failed export shows an error and
			// reopens the same dialog. A successful one records the file name and exits.
			while (true)
			{
				if (saveXls.ShowDialog() != DialogResult.OK) break;
				// The header is rebuilt on each attempt, so a retry uses the current state of the
				// active report.
				RepViewHeader Header = FillActiveRepHead(Rep);
				ExportByMSRepView ex = new ExportByMSRepView();
				try
				{
					ex.Export(Table.GetExportDataTable(), exportType, saveXls.FileName, (MSRepViewHeader)Header);
					fname = saveXls.FileName;
				}
				catch
				{
					TorlafenMessageBox.Show(
						LC.Localizer["Messages.SaveFileError"],
						LC.Localizer["Messages.Error"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					continue;
				}
				break;
			}
			saveXls.Dispose();
			// The file is opened only after a successful export, and only if the config setting
			// allows it; a missing setting counts as true.
			if ((!string.IsNullOrEmpty(fname)) &&
				(AGS.Config.GetValue("/Main/ShowExportedFiles", true)))
			{
				AGS.ShowExportedFile(fname);
			}
			
		}

		private void InitializeComponent()
		{
			((ISupportInitialize)(ToolBar)).BeginInit();
			SuspendLayout();
			ReportStatus.Size = new Size(777, 25);
			ToolBar.ColorScheme.BarBackground = Color.White;
			ToolBar.ColorScheme.BarStripeColor = Color.White;
			ToolBar.Size = new Size(777, 36);
			DocPanel.Size = new Size(777, 491);
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(777, 552);
			Name = "EcoHeavyForm";
			Text = "EcoHeavyForm";
			((ISupportInitialize)(ToolBar)).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
