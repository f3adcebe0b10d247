/*
 * Hosts a WinForms ReportViewer that fills the control and shows a DataTable as a paginated report
 * laid out by an RDLC template. ShowReport keeps the table and header in fields and applies
 * localized viewer messages when a localizer exists. It then hands the viewer, header and table to
 * the extension helper, sets the header's table-view parameters and display options, and
 * refreshes. PreviewTable reads the same fields to choose the template, which may be a rewritten
 * copy in a temp folder, and binds the data table plus a one-row header table carrying the logo.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
	public class EmbeddedReportViewer : UserControl
	{
		public EmbeddedReportViewer()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Stores both inputs in fields so later steps can reach them; neither argument is checked
        /// here. The viewer opens in print layout scaled to a whole page, with the refresh button
        /// offered and the export button hidden.
        /// </summary>
        public void ShowReport(DataTable myTable, MSRepViewHeader head)
        {
            mTable = myTable;
            mHead = head;
            mViewType = RVViewType.TableView;

            // add custom message strings here
            try
            {
                // If custom message strings cannot be set, or no localizer gives them, the viewer
                // keeps its default strings and the report is still shown.
                if (Torlafen.LangTools.LC.Localizer != null) RepPreviewRV.Messages = new CCustomMessageClass();
            }
            catch { }

            ExtensionMSReportViewer.FillReportTablePreview(RepPreviewRV, mHead, mTable);

            // TableView adds the header's column names as ExtraParam0, ExtraParam1 and so on, plus
            // its extra named parameters, to the standard header set.
            RepPreviewRV.LocalReport.SetParameters(mHead.GetParamList(RVViewType.TableView));
            RepPreviewRV.LocalReport.EnableHyperlinks = true;
            RepPreviewRV.SetDisplayMode(DisplayMode.PrintLayout);
            RepPreviewRV.ZoomMode = ZoomMode.FullPage;
            RepPreviewRV.ShowRefreshButton = true;
            RepPreviewRV.ShowExportButton = false;
            // Nothing is drawn until this call renders the report with all the settings above.
            RepPreviewRV.RefreshReport();
        }

		DataTable mTable = null;
		MSRepViewHeader mHead = null;

		Image mLandscape = null;
		Image mPortrait = null;
		Image mMapImg = null;

		RVViewType mViewType = RVViewType.TableView;

		private void PreviewTable()
		{
			string atherTemplPath = "";
            // ShowDays defaults to true, so days are hidden only when the setting is explicitly
            // false.
            bool hideDays = !AGS.Config.GetValue("/Reports/ShowDays", true);

			atherTemplPath = AGS.RepSchemaDir + "\\" + mHead.RepSymbol + ".rdlc";

			// The template is rewritten only when columns or days are hidden; otherwise the shared
			// template in the schema directory is used as is.
			if (mHead.HiddenColumns.Count > 0 || hideDays)
			{              

                // create temp dir
                string tempDir = AGS.ApplicationDataPath + "\\RepTemp";
                try
                {
                    System.IO.Directory.CreateDirectory(tempDir);
                }
                catch { }
                // The copy is named after the report symbol, so each symbol has one fixed temp
                // path that a later preview of the same symbol targets again.
                tempDir = tempDir + "\\" + mHead.RepSymbol + ".rdlc";


				if (mHead.HiddenColumns.Count > 0)
				{
					// Hidden column indices and the day flag go into one rewrite; if it returns
					// false, the original template path is kept.
					if (ReportTemplColumnMngr.RemoveColumns(atherTemplPath, tempDir, mHead.HiddenColumns.ToArray(), hideDays))
					{
						atherTemplPath = tempDir;
					}
				}
				else
				{
					// Reached only when days are hidden and no columns are, so only the time-span
					// columns are changed.
					if (ReportTemplColumnMngr.ChangeTimeSpanCols(atherTemplPath, tempDir)) // za sve izvestaje
					{
						atherTemplPath = tempDir;
					}
				}
			}
				


			RepPreviewRV.LocalReport.ReportPath = atherTemplPath;

			DataTable headTable = new DataTable("HeadTable");
			DataColumn imageLogoColumn = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
			headTable.Columns.Add(imageLogoColumn);

			DataRow headRow = headTable.NewRow();
			// The logo is stored as PNG bytes; without one, the cell is DBNull so the template
			// gets no image.
			if (mHead.ImageLogo != null)
			{
				MemoryStream imgCLmemstream = new MemoryStream();
				mHead.ImageLogo.Save(imgCLmemstream, System.Drawing.Imaging.ImageFormat.Png);
				headRow["ImageLogo"] = imgCLmemstream.ToArray();
			}
			else
			{
				headRow["ImageLogo"] = System.DBNull.Value;
			}

			headTable.Rows.Add(headRow);

			// set the report data source (bind the data)
			RepPreviewRV.LocalReport.DataSources.Clear();
			// These source names must match the dataset names declared in the RDLC template, or
			// the report cannot bind the data.
			RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", mTable));
			RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
		}



		#region Dispose, Initialize

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.RepPreviewRV = new Microsoft.Reporting.WinForms.ReportViewer();
			this.SuspendLayout();
			// 
			// ReportViewer
			// 
			this.RepPreviewRV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RepPreviewRV.Location = new System.Drawing.Point(0, 0);
			this.RepPreviewRV.Name = "ReportViewer";
			this.RepPreviewRV.ShowBackButton = false;
			this.RepPreviewRV.ShowDocumentMapButton = false;
			this.RepPreviewRV.ShowFindControls = false;
			this.RepPreviewRV.ShowPromptAreaButton = false;
			this.RepPreviewRV.ShowRefreshButton = false;
			this.RepPreviewRV.ShowStopButton = false;
			this.RepPreviewRV.Size = new System.Drawing.Size(437, 352);
			this.RepPreviewRV.TabIndex = 0;
			// 
			// EmbeddedReportViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RepPreviewRV);
			this.Name = "EmbeddedReportViewer";
			this.Size = new System.Drawing.Size(437, 352);
			this.ResumeLayout(false);

		}
		private IContainer components;
		private ReportViewer RepPreviewRV;

		#endregion

	}
}
