/*
 * Renders RDLC reports straight to files through a LocalReport that is never displayed. Each
 * public entry point picks a template from the schema directory, either by report symbol or by a
 * fixed name. When columns or days are hidden, it swaps in a rewritten copy. It then builds a
 * one-row HeadTable of PNG image bytes, binds it with any data table and sets header parameters.
 * Every path ends in the protected static Export, which renders in the format named by the
 * ExportType value and writes the bytes to the target file.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
	/// <summary>
	/// ExportType
	/// </summary>
	public enum ExportType
	{
		/// <summary>
		/// PDF format
		/// </summary>
		PDF,

		/// <summary>
		/// Archive Ghostscript report (AGS). Actually .XML file
		/// </summary>
		AGR,

		/// <summary>
		/// Excel workbook
		/// </summary>
		Excel,

		// The spellings other callers use.
		Pdf = PDF, EXCEL = Excel, XLS = Excel, Xls = Excel
	}

	/// <summary>
	/// Export report to file.
	/// </summary>
	public class ExportByMSRepView
	{
		/// <summary>
		/// Export to file
		/// </summary>
		/// <param name="myTable"></param>
		/// <param name="type"></param>
		/// <param name="outFPath"></param>
		/// <param name="head"></param>
		public void Export(DataTable myTable, ExportType type, string outFPath, MSRepViewHeader head)
		{            
			// Table export: the template comes from the header's RepSymbol. Failures while
			// rendering or writing are shown to the user and logged rather than thrown, while
			// errors raised earlier, such as from SetParameters, still reach the caller.
			LocalReport report = new LocalReport();
            report.EnableHyperlinks = true;
			// Days are hidden only when /Reports/ShowDays is explicitly set to false; the default
			// is true.
			bool hideDays = !AGS.Config.GetValue("/Reports/ShowDays", true);

			string atherTemplPath = GetReportFilePath(head.RepSymbol);

			// HasHiddenColumns and HiddenColumns.Count > 0 test the same list. So inside, hidden
			// columns lead to RemoveColumns, which also gets hideDays, and no hidden columns means
			// only time-span columns change.
			if (head.HasHiddenColumns || hideDays)
			{

				// create temp dir
				string tempDir = AGS.ApplicationDataPath + "\\RepTemp";
				try
				{
					// A failure to create the folder is ignored here; the template path switches
					// to the temp copy only if the rewrite call below returns true.
					System.IO.Directory.CreateDirectory(tempDir);
				}
				catch { }
				// One fixed file per report symbol, so exports of the same symbol aim the rewrite
				// at the same path.
				tempDir = tempDir + "\\" + head.RepSymbol + ".rdlc";

				if (head.HiddenColumns.Count > 0)
				{
					// On false, the original template stays in use and the export still runs
					// without the column removal.
					if (ReportTemplColumnMngr.RemoveColumns(atherTemplPath, tempDir, head.HiddenColumns.ToArray(), hideDays))
					{
						atherTemplPath = tempDir;
					}
				}
				else
				{
					if (ReportTemplColumnMngr.ChangeTimeSpanCols(atherTemplPath, tempDir)) // za sve izvestaje
					{
						atherTemplPath = tempDir;
					}
				}
			}
				

			report.ReportPath = atherTemplPath;

			DataTable headTable = new DataTable("HeadTable");
			AddImageColumn(headTable, "ImageLogo");

			DataRow headRow = headTable.NewRow();
			SetImage(headRow, "ImageLogo", head.ImageLogo);

			headTable.Rows.Add(headRow);


			// set the report data source (bind the data)
			report.DataSources.Clear();

			// These names must equal the dataset names in the RDLC template for the report to bind
			// them.
			report.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
			report.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
			// The TableView list carries the column captions as ExtraParam entries and every
			// OtherParams entry besides the standard header values.
			report.SetParameters(head.GetParamList(RVViewType.TableView));

			try
			{
				Export(type, outFPath, report);
			}
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(ex.Message, "BradeZa");
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
		}

        /// <summary>
		/// Export to file
		/// </summary>
		/// <param name="myTable"></param>
		/// <param name="type"></param>
		/// <param name="outFPath"></param>
		/// <param name="head"></param>
		/// <param name="schemasDir"></param>
        public bool ExportAGR(DataTable myTable, ExportType type, string outFPath, MSRepViewHeader head, string schemasDir)
        {
            // Follows the same flow as the table export, but the temp copy goes under the caller's
            // schemasDir and the outcome is returned. It returns false after a rendering or write
            // failure, which is logged without a message box.
            LocalReport report = new LocalReport();
            report.EnableHyperlinks = true;
            bool hideDays = !AGS.Config.GetValue("/Reports/ShowDays", true);

            string atherTemplPath = GetReportFilePath(head.RepSymbol);

            if (head.HasHiddenColumns || hideDays)
            {

                // create temp dir
                string tempDir = schemasDir + "\\RepTemp";
                try
                {
                    System.IO.Directory.CreateDirectory(tempDir);
                }
                catch { }
                tempDir = tempDir + "\\" + head.RepSymbol + ".rdlc";

                if (head.HiddenColumns.Count > 0)
                {
                    if (ReportTemplColumnMngr.RemoveColumns(atherTemplPath, tempDir, head.HiddenColumns.ToArray(), hideDays))
                    {
                        atherTemplPath = tempDir;
                    }
                }
                else
                {
                    if (ReportTemplColumnMngr.ChangeTimeSpanCols(atherTemplPath, tempDir)) // za sve izvestaje
                    {
                        atherTemplPath = tempDir;
                    }
                }
            }


            report.ReportPath = atherTemplPath;

            DataTable headTable = new DataTable("HeadTable");
            AddImageColumn(headTable, "ImageLogo");

            DataRow headRow = headTable.NewRow();
            SetImage(headRow, "ImageLogo", head.ImageLogo);

            headTable.Rows.Add(headRow);


            // set the report data source (bind the data)
            report.DataSources.Clear();

            report.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
            report.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));

            List<ReportParameter> par = head.GetParamList(RVViewType.TableView);
            report.SetParameters(par);

            try
            {
                // True is returned only after the file has been written.
                Export(type, outFPath, report);
                return true;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return false;
            }
        }

		/// <summary>
		/// Export chart 
		/// </summary>
		/// <param name="type">export type</param>
		/// <param name="outFPath"></param>
		/// <param name="landscape"></param>
		/// <param name="portrait"></param>
		public void Export(DataTable myTable, ExportType type, string outFPath, MSRepViewHeader head, Image landscape, Image portrait)
		{
			// Chart export always uses the CHART_L template, leaves its columns unchanged, and
			// puts the logo plus both chart orientations in the header row. Both landscape and
			// portrait must be non-null, since each is saved unconditionally.
			LocalReport report = new LocalReport();
			report.ReportPath = GetReportFilePath("CHART_L");
            report.EnableHyperlinks = true;

			DataTable headTable = new DataTable("HeadTable");
			AddImageColumn(headTable, "ImageLogo");
			AddImageColumn(headTable, "ImageChartLandscape");
			AddImageColumn(headTable, "ImageChartPortrait");

			DataRow headRow = headTable.NewRow();


			MemoryStream imgCLmemstream = new MemoryStream();
			MemoryStream imgChartLandMemStream = new MemoryStream();
			landscape.Save(
				imgChartLandMemStream,
				ImageFormat.Png);

			MemoryStream imgChartPortMemStream = new MemoryStream();
			portrait.Save(
				imgChartPortMemStream,
				ImageFormat.Png);

			// Without a logo, the cell holds DBNull so the template shows no image.
			if (head.ImageLogo != null)
			{
				head.ImageLogo.Save(
					imgCLmemstream,
					System.Drawing.Imaging.ImageFormat.Png);

				headRow["ImageLogo"] = imgCLmemstream.ToArray();
			}
			else
			{
				headRow["ImageLogo"] = System.DBNull.Value;
			}




			headRow["ImageChartLandscape"] = imgChartLandMemStream.ToArray();
			headRow["ImageChartPortrait"] = imgChartPortMemStream.ToArray();

			headTable.Rows.Add(headRow);


			// set the report data source (bind the data)
			report.DataSources.Clear();

			report.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
			report.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));

			// Parameters come without a view type, so no ExtraParam or OtherParams entries are
			// sent, and nothing in this method catches an exception.
			report.SetParameters(head.GetParamList());

			Export(type, outFPath, report);
		}

		/// <summary>
		/// Export map with no TABLE data. No header!
		/// </summary>
		/// <param name="type"></param>
		/// <param name="outFPath"></param>
		/// <param name="head"></param>
		/// <param name="map"></param>
		public void Export(ExportType type, string outFPath, MSRepViewHeader head, Image map)
		{
			// The template is chosen by shape: a 1200x800 map uses MAP_L, while 800x1200 or a
			// square 800x800 uses MAP_P, because the test is strictly wider than high.
			LocalReport report = new LocalReport();
			if (map.Width > map.Height)
			{
				report.ReportPath = GetReportFilePath("MAP_L");
			}
			else
			{
				report.ReportPath = GetReportFilePath("MAP_P");
			}
            report.EnableHyperlinks = true;

			DataTable headTable = new DataTable("HeadTable");
			AddImageColumn(headTable, "ImageLogo");
			AddImageColumn(headTable, "ImageMap");

			DataRow headRow = headTable.NewRow();
			MemoryStream imgCLmemstream = new MemoryStream();

			if (head.ImageLogo != null)
			{
				head.ImageLogo.Save(
					imgCLmemstream,
					System.Drawing.Imaging.ImageFormat.Png);

				headRow["ImageLogo"] = imgCLmemstream.ToArray();
			}
			else
			{
				headRow["ImageLogo"] = System.DBNull.Value;
			}

			MemoryStream imgMapMemstream = new MemoryStream();
			map.Save(
				imgMapMemstream,
				System.Drawing.Imaging.ImageFormat.Png);

			headRow["ImageMap"] = imgMapMemstream.ToArray();

			headTable.Rows.Add(headRow);


			// set the report data source (bind the data)
			report.DataSources.Clear();

			// Only the header table is bound, since these map templates take no table data.
			report.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));

			report.SetParameters(head.GetParamList());

			Export(type, outFPath, report);
		}


		/// <summary>
		/// UKLJUCENI GRAFIK U IZVESTAJ
		/// Export Table data. Chart and map hiden.
		/// </summary>
		/// <param name="myTable"></param>
		/// <param name="type"></param>
		/// <param name="outFPath"></param>
		/// <param name="head"></param>
		/// <param name="map"></param>
		public void Export(DataTable myTable, ExportType type, string outFPath, MSRepViewHeader head, Image map)
		{
			// Works like the table export, but the header row also carries the map, and any
			// failure propagates to the caller instead of being shown.
			LocalReport report = new LocalReport();
            report.EnableHyperlinks = true;
			bool hideDays = !AGS.Config.GetValue("/Reports/ShowDays", true);

			string tempTemplatePath = GetReportFilePath(head.RepSymbol);

			if (head.HiddenColumns.Count > 0 || hideDays)
			{
              
                // create temp dir
                string tempDir = AGS.ApplicationDataPath + "\\RepTemp";
                try
                {
                    System.IO.Directory.CreateDirectory(tempDir);
                }
                catch { }
                tempDir = tempDir + "\\" + head.RepSymbol + ".rdlc";



				if (head.HiddenColumns.Count > 0)
				{
					if (ReportTemplColumnMngr.RemoveColumns(tempTemplatePath, tempDir, head.HiddenColumns.ToArray(), hideDays))
					{
						tempTemplatePath = tempDir;
					}
				}
				else
				{
					if (ReportTemplColumnMngr.ChangeTimeSpanCols(tempTemplatePath, tempDir)) // za sve izvestaje
					{
						tempTemplatePath = tempDir;
					}
				}
			}

			report.ReportPath = tempTemplatePath;

			// map may be null here, in which case SetupHeadTable stores DBNull in ImageMap.
			DataTable headTable = SetupHeadTable(head.ImageLogo, map);


			// set the report data source (bind the data)
			report.DataSources.Clear();

			report.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
			report.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));

			// Sends the TableView parameter set, the same list the other table exports use.
			SetupTableParameters(report, head);

			Export(type, outFPath, report);
		}
		/// <summary>
		/// Builds the one-row HeadTable with ImageLogo and ImageMap byte columns; a null image
		/// becomes DBNull, so map can be left out.
		/// </summary>
		protected static DataTable SetupHeadTable(Image logo, Image map = null)
		{
			DataTable headTable = new DataTable("HeadTable");
			AddImageColumn(headTable, "ImageLogo");
			AddImageColumn(headTable, "ImageMap");

			DataRow headRow = headTable.NewRow();

			SetImage(headRow, "ImageLogo", logo);
			SetImage(headRow, "ImageMap", map);

			headTable.Rows.Add(headRow);
			return headTable;
		}

		// Render the given report in the given format, write it out to a file
		protected static void Export(ExportType type, string filePath, LocalReport report)
		{
			// Shared final step of every public export; the out values Render fills are collected
			// but not read.
			Warning[] warnings;
			string[] streams;
			string mimeType;
			string extension;
			string encoding;

			// The ExportType value's name is given as the rendering format, and null device info
			// leaves page size and margins to the template.
			byte[] bytes = report.Render(
				type.ToString(),
				null,
				out mimeType,
				out encoding, 
				out extension,
				out streams,
				out warnings);
			// Write the rendered bytes to the file.
			FileStream stream = new FileStream(filePath, FileMode.Create);
			// FileMode.Create creates or truncates the file, so an earlier file at filePath is
			// replaced.
			stream.Write(bytes, 0, bytes.Length);
			stream.Close();
		}

		private static void AddImageColumn(DataTable table, string columnName)
		{
			// Byte[] columns let the template's image items read the PNG data from the row.
			DataColumn imageColumn = new DataColumn(columnName, System.Type.GetType("System.Byte[]"));
			table.Columns.Add(imageColumn);
		}
		private static void SetImage(DataRow row, string columnName, Image image)
		{
			// Null images become DBNull rather than an empty array, so the template receives no
			// image at all.
			if (image != null)
			{
				row[columnName] = ImageToByteArray(image);
			}
			else
			{
				row[columnName] = System.DBNull.Value;
			}
		}

		/// <summary>
		/// Serializes any image to PNG bytes in memory; the stream is disposed after its contents
		/// are copied out.
		/// </summary>
		public static byte[] ImageToByteArray(Image image)
		{
			using (MemoryStream ms = new MemoryStream())
			{
                image.Save(ms, ImageFormat.Png);  
				return ms.ToArray();
			}
		}

		/// <summary>
		/// For example, "MAP_L" maps to RepSchemaDir\MAP_L.rdlc; no check that the file exists is
		/// made here.
		/// </summary>
		private static string GetReportFilePath(string reportName)
		{
			return AGS.RepSchemaDir + "\\" + reportName + ".rdlc";
		}

		/// <summary>
		/// Sends only the standard header parameters, without column captions or OtherParams.
		/// </summary>
		private static void SetupReportParameters(LocalReport report, MSRepViewHeader headerInfo)
		{
			IList<ReportParameter> parameters = headerInfo.GetParamList();

			report.SetParameters(parameters);
		}
		/// <summary>
		/// Adds the TableView extras, ExtraParam0 onward from ColumnsNames and every OtherParams
		/// entry, to the standard set.
		/// </summary>
		private static void SetupTableParameters(LocalReport report, MSRepViewHeader headerInfo)
		{
			IList<ReportParameter> parameters = headerInfo.GetParamList(RVViewType.TableView);

			report.SetParameters(parameters);
		}
	}
}
