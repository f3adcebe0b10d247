/*
 * Renders client-side RDLC report templates for on-screen preview and for printing. Each entry
 * point resolves a template in the report schema folder. When columns are hidden or time spans
 * must show minutes, it may write a modified copy under a RepTemp folder in application data. It
 * then binds the row data plus a one-row head table that carries images as PNG bytes. Printing
 * first calls Export, which renders one EMF image per page into streams that CreateStream collects
 * in mStreams. PrintPage then draws those streams in order through mCurrentPageIndex, and Dispose
 * closes them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using Torlafen.Utils;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Page size and four margins handed to EmfDeviceInfo when pages are rendered; every value is
    /// fixed once a constructor has run.
    /// </summary>
    public class PageInfo
    {
        public SizeF PageSize { get; private set; }
        public double MarginLeft { get; private set; }
        public double MarginRight { get; private set; }
        public double MarginTop { get; private set; }
        public double MarginBottom { get; private set; }
        public PageInfo(PageOrientation pageOrientation)
        {
            // Orientation only swaps the two dimensions: landscape yields 295 by 210, portrait
            // yields 210 by 295.
            PageSize = pageOrientation == PageOrientation.Landscape ? new SizeF(295, 210) : new SizeF(210, 295);
            // The orientation-only constructor gives every margin the same value of 10.
            MarginLeft = MarginRight = MarginTop = MarginBottom = 10;
        }
        public PageInfo(SizeF pageSize, double marginLeft, double marginRight, double marginTop, double marginBottom)
        {
            PageSize = pageSize;
            MarginLeft = marginLeft;
            MarginRight = marginRight;
            MarginTop = marginTop;
            MarginBottom = marginBottom;
        }
        /// <summary>
        /// Copy constructor for derived types; it forwards each value to the full constructor, so
        /// pageInfo must not be null.
        /// </summary>
        protected PageInfo(PageInfo pageInfo):this(pageInfo.PageSize, pageInfo.MarginLeft, pageInfo.MarginRight, pageInfo.MarginTop, pageInfo.MarginBottom)
        {
        }
    }
    /// <summary>
    /// Extension that prepares a ReportViewer control with the same template and head-table setup
    /// the print paths use, but sets no report parameters.
    /// </summary>
    public static class ExtensionMSReportViewer
    {
        /// <summary>
        /// Points the viewer's local report at the resolved template and replaces its data sources
        /// with the given rows and a head table holding the logo; header must not be null, and its
        /// HiddenColumns list must exist.
        /// </summary>
        public static void FillReportTablePreview(this ReportViewer reportViewer, MSRepViewHeader header, DataTable dataTable)
        {
            //Get path of template
            bool timeSpanDisplayMins = !AGS.Config.GetValue("/Reports/ShowDays", true);
            // timeSpanDisplayMins is true only when the /Reports/ShowDays setting is false, with
            // true as its default. A RepSymbol of X resolves to RepSchemaDir\X.rdlc.
            string reportTemplatePath = AGS.RepSchemaDir + "\\" + header.RepSymbol + ".rdlc";
            // A modified copy is attempted only when some columns are hidden or minutes display is
            // on; otherwise the schema template is used unchanged.
            if (header.HiddenColumns.Count > 0 || timeSpanDisplayMins)
            {
                //Show days at TimeSpan cells and hide need columns
                //Generate template
                string reportTemplateTemp = AGS.ApplicationDataPath + "\\RepTemp";
                // Any exception from creating the folder is swallowed and the code carries on with
                // the path; CreateDirectory does nothing when the folder already exists.
                try
                {
                    Directory.CreateDirectory(reportTemplateTemp);
                }
                catch { }
                // The copy keeps the template's file name, so every call for the same RepSymbol
                // targets the same temp path.
                reportTemplateTemp = reportTemplateTemp + "\\" + header.RepSymbol + ".rdlc";
                if (header.HiddenColumns.Count > 0)
                {
                    // Both changes go into one copy because the minutes flag travels with the
                    // column list. The temp path replaces the schema path only when the call
                    // returns true; otherwise the unmodified template is used.
                    if (ReportTemplColumnMngr.RemoveColumns(reportTemplatePath, reportTemplateTemp, header.HiddenColumns.ToArray(),
                        timeSpanDisplayMins))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                }
                else
                {
                    // Reached only when no column is hidden, so timeSpanDisplayMins is true here
                    // and only the time span cells are rewritten.
                    if (ReportTemplColumnMngr.ChangeTimeSpanCols(reportTemplatePath, reportTemplateTemp))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                }
            }
            //Fill report template
            reportViewer.LocalReport.ReportPath = reportTemplatePath;
            //Generate parametr table
            DataTable paramTable = new DataTable("HeadTable");
            // The head table's single ImageLogo column holds a byte array, which the template
            // reads through the DataSet1_HeadTable source.
            DataColumn paramImageColumn = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
            paramTable.Columns.Add(paramImageColumn);
            DataRow paramMyRow = paramTable.NewRow();
            // A logo is stored as PNG bytes; without one the cell gets DBNull rather than an empty
            // array.
            if (header.ImageLogo != null)
            {
                MemoryStream logoStream = new MemoryStream();
                header.ImageLogo.Save(logoStream, ImageFormat.Png);
                paramMyRow["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                paramMyRow["ImageLogo"] = DBNull.Value;
            }
            paramTable.Rows.Add(paramMyRow);
            //Clear Data Source
            reportViewer.LocalReport.DataSources.Clear();
            //Set Data Source
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", dataTable));
            // The two source names must match the dataset names inside the template, or the report
            // cannot bind its data.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", paramTable));
        }
    }
    /// <summary>
    /// Renders a LocalReport to per-page EMF streams and sends them to a printer through
    /// PrintDocument. The instance holds the pages of its last export, so it serves one print at a
    /// time; Dispose releases those pages.
    /// </summary>
    public class PrintByMSRepView : IDisposable
    {
        //Print work parameters
        private int mCurrentPageIndex;
        /// <summary>
        /// Page images from the most recent Export, in render order, so list index equals page
        /// index; each export replaces the list, and Dispose sets it to null.
        /// </summary>
        private IList<Stream> mStreams;
        // Routine to provide to the report renderer, in order to save an image for each page of the report.
        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
        {
            // The renderer calls this once per page, so each page gets its own MemoryStream,
            // appended in page order.
            Stream stream = new MemoryStream();
            mStreams.Add(stream);
            return stream;
        }
        // Export the given report as an EMF
        private void Export(LocalReport report, PageOrientation pageOrientation)
        {
            // Wraps the orientation in EmfDeviceInfo so callers that lack a full PageInfo can
            // still render.
            Export(report, new EmfDeviceInfo(pageOrientation));
        }
        private void Export(LocalReport report, PageInfo pageInfo)
        {
            // Used when the caller supplies explicit page size and margins, as PrintRoadCardList
            // does.
            Export(report, new EmfDeviceInfo(pageInfo));
        }
        private void Export(LocalReport report, EmfDeviceInfo deviceInfo)
        {
            // A new list is created before rendering so that CreateStream appends only this
            // report's pages.
            mStreams = new List<Stream>();
            Warning[] warnings;
            string deviceInfoStr = deviceInfo.ToString();
            // Rendering in the Image format with this device info string yields pages through
            // CreateStream; the warnings it returns are not inspected.
            report.Render("Image", deviceInfoStr, CreateStream, out warnings);
            // Each stream is rewound after rendering, because Metafile in PrintPage reads from the
            // stream's current position.
            foreach (Stream stream in mStreams)
                stream.Position = 0;
        }
        // Handler for PrintPageEvents
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {
            // PrintDocument calls this once per printed page. mCurrentPageIndex must start at 0,
            // which every print path sets right after Export.
            Metafile pageImage = new Metafile(mStreams[mCurrentPageIndex]);
            // The page image is stretched to the full PageBounds, so the print document's margins
            // play no part in placement.
            ev.Graphics.DrawImage(pageImage, ev.PageBounds);
            mCurrentPageIndex++;
            // With three streams, the calls draw indices 0, 1 and 2; after the third call the
            // index is 3, HasMorePages turns false and the job ends.
            ev.HasMorePages = (mCurrentPageIndex < mStreams.Count);
        }
        /// <summary>
        /// Prints a table report from head.RepSymbol's template in the orientation set by
        /// head.Landscape, and renders before asking the user for a printer. If rendering produced
        /// no pages, no dialog is shown.
        /// </summary>
        public void Print(DataTable myTable, MSRepViewHeader head)
        {
            //Create report
            LocalReport localReport = new LocalReport { EnableHyperlinks = true };
            //Get path of template
            bool timeSpanDisplayMins = !AGS.Config.GetValue("/Reports/ShowDays", true);
            string reportTemplatePath = AGS.RepSchemaDir + "\\" + head.RepSymbol + ".rdlc";
            if (head.HiddenColumns.Count > 0 || timeSpanDisplayMins)
            {
                //Show days at TimeSpan cells and hide need columns
                //Generate template
                string reportTemplateTemp = AGS.ApplicationDataPath + "\\RepTemp";
                try
                {
                    Directory.CreateDirectory(reportTemplateTemp);
                }
                catch { }
                reportTemplateTemp = reportTemplateTemp + "\\" + head.RepSymbol + ".rdlc";
                if (head.HiddenColumns.Count > 0)
                {
                    if (ReportTemplColumnMngr.RemoveColumns(reportTemplatePath, reportTemplateTemp, head.HiddenColumns.ToArray(),
                        timeSpanDisplayMins))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                } 
                else
                {
                    if (ReportTemplColumnMngr.ChangeTimeSpanCols(reportTemplatePath, reportTemplateTemp))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                }
            }
            //Fill report template
            localReport.ReportPath = reportTemplatePath;
            //Generate parametr table
            DataTable paramTable = new DataTable("HeadTable");
            DataColumn paramImageColumn = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
            paramTable.Columns.Add(paramImageColumn);
            DataRow paramMyRow = paramTable.NewRow();
            if (head.ImageLogo != null)
            {
                MemoryStream logoStream = new MemoryStream();
                head.ImageLogo.Save(logoStream, ImageFormat.Png);
                paramMyRow["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                paramMyRow["ImageLogo"] = DBNull.Value;
            }
            paramTable.Rows.Add(paramMyRow);
            //Clear Data Source
            localReport.DataSources.Clear();
            //Set Data Source
            localReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
            localReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", paramTable));
            // Parameters come from the header for the table view and are set after the data
            // sources.
            localReport.SetParameters(head.GetParamList(RVViewType.TableView));
            //Set page orientation
            PageOrientation pageOrientation = head.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            //Export to Emf
            Export(localReport, pageOrientation);
            // The page counter is reset here so that PrintPage starts at the first page of this
            // export.
            mCurrentPageIndex = 0;
            //Check exist stream
            if (mStreams == null || mStreams.Count == 0)
            {
                return;
            }
            //Set Print Settings
            PrintDialog printDialog = new PrintDialog { UseEXDialog = true };
            // Orientation is set before the dialog opens so it appears preselected, then set again
            // after OK so the printer uses the orientation the pages were already rendered in,
            // whatever the user picked.
            printDialog.PrinterSettings.DefaultPageSettings.Landscape = head.Landscape;
            PrintDocument printDocument = new PrintDocument();
            //Show dialog for print
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.PrinterSettings.DefaultPageSettings.Landscape = head.Landscape;
                printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                // With an invalid printer the user sees an error and nothing is printed.
                if (!printDocument.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(String.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return;
                }
                // Print raises PrintPage for each page until HasMorePages turns false.
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
            }
        }
        /// <summary>
        /// Prints a chart page. Both landscape and portrait images must be non-null, because both
        /// are saved unconditionally. They go into the head table, and the orientation chosen in
        /// the dialog picks CHART_L or CHART_P, so each template reads its own column.
        /// </summary>
        public void Print(DataTable myTable, MSRepViewHeader head, Image landscape, Image portrait)
        {
            LocalReport localReport = new LocalReport();
            //Generate head table
            DataTable headTable = new DataTable("HeadTable");
            DataColumn headImageColumn = new DataColumn("ImageLogo", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageColumn);
            DataColumn headImageChartLandscapeColumn = new DataColumn("ImageChartLandscape", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageChartLandscapeColumn);
            DataColumn headImageChartPortraitColumn = new DataColumn("ImageChartPortrait", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageChartPortraitColumn);
            //Get byte array of logo
            MemoryStream logoStream = new MemoryStream();
            // The logo stream is filled only when a logo exists; when it is empty its bytes are
            // never read, since the cell then gets DBNull.
            if (head.ImageLogo != null)
            {
                head.ImageLogo.Save(logoStream, ImageFormat.Png);
            }
            MemoryStream landscapeStream = new MemoryStream();
            landscape.Save(landscapeStream, ImageFormat.Png);
            MemoryStream portraitStream = new MemoryStream();
            portrait.Save(portraitStream, ImageFormat.Png);
            //Make row and set parameter
            DataRow row = headTable.NewRow();
            if (head.ImageLogo != null)
            {
                row["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                row["ImageLogo"] = DBNull.Value;
            }
            row["ImageChartLandscape"] = landscapeStream.ToArray();
            row["ImageChartPortrait"] = portraitStream.ToArray();
            headTable.Rows.Add(row);
            //Clear Data Source
            localReport.DataSources.Clear();
            //Set Data Source
            localReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
            localReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
            //Show dialog for print
            PrintDialog printDialog = new PrintDialog();
            // The dialog opens with landscape preselected.
            printDialog.PrinterSettings.DefaultPageSettings.Landscape = true;
            printDialog.UseEXDialog = true;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Unlike the table print, orientation comes from the user's dialog choice, so
                // template, parameters and rendering all happen after the dialog closes.
                bool landscapeLayout = printDialog.PrinterSettings.DefaultPageSettings.Landscape;
                localReport.ReportPath = AGS.RepSchemaDir + "\\" + (landscapeLayout ? "CHART_L.rdlc" : "CHART_P.rdlc");
                // The parameter list is requested without a view type, unlike the table paths.
                localReport.SetParameters(head.GetParamList());
                //Set page orientation
                PageOrientation pageOrientation = landscapeLayout ? PageOrientation.Landscape : PageOrientation.Portrait;
                //Export to Emf
                Export(localReport, pageOrientation);
                mCurrentPageIndex = 0;
                //Check exist stream
                if (mStreams == null || mStreams.Count == 0)
                {
                    return;
                }
                PrintDocument printDocument = new PrintDocument();
                printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                if (!printDocument.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(String.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return;
                }
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
            }
        }
        /// <summary>
        /// Prints a map page that has only the head table as a data source; map must be non-null.
        /// The preselected orientation follows the image shape: an 800 by 600 image preselects
        /// landscape, while a square image preselects portrait, because only a strictly greater
        /// width counts.
        /// </summary>
        public void Print(MSRepViewHeader head, Image map)
        {
            LocalReport localReport = new LocalReport();
            //Generate head table
            DataTable headTable = new DataTable("HeadTable");
            DataColumn headImageColumn = new DataColumn("ImageLogo", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageColumn);
            DataColumn headImageMapColumn = new DataColumn("ImageMap", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageMapColumn);
            //Get byte array of logo
            MemoryStream logoStream = new MemoryStream();
            if (head.ImageLogo != null)
            {
                head.ImageLogo.Save(logoStream, ImageFormat.Png);
            }
            MemoryStream mapStream = new MemoryStream();
            map.Save(mapStream, ImageFormat.Png);
            //Make row and set parameter
            DataRow row = headTable.NewRow();
            if (head.ImageLogo != null)
            {
                row["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                row["ImageLogo"] = DBNull.Value;
            }
            row["ImageMap"] = mapStream.ToArray();
            headTable.Rows.Add(row);
            //Clear Data Source
            localReport.DataSources.Clear();
            //Set Data Source
            localReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
            //Show dialog for print
            PrintDialog printDialog = new PrintDialog { UseEXDialog = true };
            if (map.Width > map.Height)
            {
                printDialog.PrinterSettings.DefaultPageSettings.Landscape = true;
            }
            else
            {
                printDialog.PrinterSettings.DefaultPageSettings.Landscape = false;
            }
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // The user's final choice, not the preselection, decides between MAP_L and MAP_P
                // and the render orientation.
                bool landscapeLayout = printDialog.PrinterSettings.DefaultPageSettings.Landscape;
                localReport.ReportPath = AGS.RepSchemaDir + "\\" + (landscapeLayout ? "MAP_L.rdlc" : "MAP_P.rdlc");
                localReport.SetParameters(head.GetParamList());
                //Set page orientation
                PageOrientation pageOrientation = landscapeLayout ? PageOrientation.Landscape : PageOrientation.Portrait;
                //Export to Emf
                Export(localReport, pageOrientation);
                mCurrentPageIndex = 0;
                //Check exist stream
                if (mStreams == null || mStreams.Count == 0)
                {
                    return;
                }
                PrintDocument printDocument = new PrintDocument();
                printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                if (!printDocument.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(String.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return;
                }
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
            }
        }
        /// <summary>
        /// Prints a table report with an optional map image. Template resolution and orientation
        /// follow the table-only Print, and the head table gains an ImageMap column.
        /// </summary>
        public void Print(DataTable myTable, MSRepViewHeader head, Image map)
        {
            //Create report
            LocalReport localReport = new LocalReport();
            //Get path of template
            bool timeSpanDisplayMins = !AGS.Config.GetValue("/Reports/ShowDays", true);
            string reportTemplatePath = AGS.RepSchemaDir + "\\" + head.RepSymbol + ".rdlc";
            if (head.HiddenColumns.Count > 0 || timeSpanDisplayMins)
            {
                //Show days at TimeSpan cells and hide need columns
                //Generate template
                string reportTemplateTemp = AGS.ApplicationDataPath + "\\RepTemp";
                try
                {
                    Directory.CreateDirectory(reportTemplateTemp);
                }
                catch { }
                reportTemplateTemp = reportTemplateTemp + "\\" + head.RepSymbol + ".rdlc";
                if (head.HiddenColumns.Count > 0)
                {
                    if (ReportTemplColumnMngr.RemoveColumns(reportTemplatePath, reportTemplateTemp, head.HiddenColumns.ToArray(),
                        timeSpanDisplayMins))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                }
                else
                {
                    if (ReportTemplColumnMngr.ChangeTimeSpanCols(reportTemplatePath, reportTemplateTemp))
                    {
                        reportTemplatePath = reportTemplateTemp;
                    }
                }
            }
            //Fill report template
            localReport.ReportPath = reportTemplatePath;
            //Generate head table
            DataTable headTable = new DataTable("HeadTable");
            DataColumn headImageColumn = new DataColumn("ImageLogo", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageColumn);
            DataColumn headImageMapColumn = new DataColumn("ImageMap", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageMapColumn);
            //Get byte array of logo
            MemoryStream logoStream = new MemoryStream();
            if (head.ImageLogo != null)
            {
                head.ImageLogo.Save(logoStream, ImageFormat.Png);
            }
            MemoryStream mapStream = new MemoryStream();
            // A null map is allowed here; its cell gets DBNull, as a missing logo does.
            if (map != null)
            {
                map.Save(mapStream, ImageFormat.Png);
            }
            //Make row and set parameter
            DataRow headTableRow = headTable.NewRow();
            if (head.ImageLogo != null)
            {
                headTableRow["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                headTableRow["ImageLogo"] = DBNull.Value;
            }
            if (map != null)
            {
                headTableRow["ImageMap"] = mapStream.ToArray();
            }
            else
            {
                headTableRow["ImageMap"] = DBNull.Value;
            }
            headTable.Rows.Add(headTableRow);
            //Clear Data Source
            localReport.DataSources.Clear();
            //Set Data Source
            localReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
            localReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
            localReport.SetParameters(head.GetParamList(RVViewType.TableView));
            //Set page orientation
            PageOrientation pageOrientation = head.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            //Export to Emf
            Export(localReport, pageOrientation);
            mCurrentPageIndex = 0;
            //Check exist stream
            if (mStreams == null || mStreams.Count == 0)
            {
                return;
            }
            //Set Print Settings
            PrintDialog printDialog = new PrintDialog();
            // As in the table-only Print, head.Landscape is applied before and after the dialog,
            // so the rendered orientation wins.
            printDialog.PrinterSettings.DefaultPageSettings.Landscape = head.Landscape;
            printDialog.UseEXDialog = true;
            PrintDocument printDocument = new PrintDocument();
            //Show dialog for print
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.PrinterSettings.DefaultPageSettings.Landscape = head.Landscape;
                printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                if (!printDocument.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(String.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return;
                }
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
            }
        }
        /// <summary>
        /// Prints without any dialog to the given printerSettings, which must be non-null. The
        /// template is used straight from the schema folder, so hidden columns and the ShowDays
        /// setting have no effect here.
        /// </summary>
        public void Print(DataTable myTable, MSRepViewHeader head, Image map, PrinterSettings printerSettings)
        {
            //Create report
            LocalReport localReport = new LocalReport();
            localReport.ReportPath = AGS.RepSchemaDir + "\\" + head.RepSymbol + ".rdlc";
            //Generate head table
            DataTable headTable = new DataTable("HeadTable");
            DataColumn headImageColumn = new DataColumn("ImageLogo", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageColumn);
            DataColumn headImageMapColumn = new DataColumn("ImageMap", Type.GetType("System.Byte[]"));
            headTable.Columns.Add(headImageMapColumn);
            //Get byte array of logo
            MemoryStream logoStream = new MemoryStream();
            if (head.ImageLogo != null)
            {
                head.ImageLogo.Save(logoStream, ImageFormat.Png);
            }
            MemoryStream mapStream = new MemoryStream();
            if (map != null)
            {
                map.Save(mapStream, ImageFormat.Png);
            }
            //Make row and set parameter
            DataRow headTableRow = headTable.NewRow();
            if (head.ImageLogo != null)
            {
                headTableRow["ImageLogo"] = logoStream.ToArray();
            }
            else
            {
                headTableRow["ImageLogo"] = DBNull.Value;
            }
            if (map != null)
            {
                headTableRow["ImageMap"] = mapStream.ToArray();
            }
            else
            {
                headTableRow["ImageMap"] = DBNull.Value;
            }
            headTable.Rows.Add(headTableRow);
            //Clear Data Source
            localReport.DataSources.Clear();
            //Set Data Source
            localReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", myTable));
            localReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", headTable));
            localReport.SetParameters(head.GetParamList(RVViewType.TableView));
            //Set page orientation
            PageOrientation pageOrientation = head.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            //Export to Emf
            Export(localReport, pageOrientation);
            mCurrentPageIndex = 0;
            //Check exist stream
            if (mStreams == null || mStreams.Count == 0)
            {
                return;
            }
            //Set Print Settings
            PrintDocument printDocument = new PrintDocument
            {
                DefaultPageSettings = printerSettings.DefaultPageSettings,
                PrinterSettings = printerSettings
            };
            // The handler is attached right before printing, so page drawing starts from the
            // counter reset after this export.
            printDocument.PrintPage += PrintPage;
            printDocument.Print();
        }
        //Print table for RoadCardListForm
        public bool PrintRoadCardList(LocalReport localReport, string reportFileName, PageInfo pageInfo)
        {
            Export(localReport, pageInfo);
            mCurrentPageIndex = 0;
            //Check exist stream
            if (mStreams == null || mStreams.Count == 0)
            {
                return false;
            }
            //Set Print Settings
            PrintDialog printDialog = new PrintDialog { UseEXDialog = true };
            // Portrait is forced both before and after the dialog, whatever the user selects.
            printDialog.PrinterSettings.DefaultPageSettings.Landscape = false;
            PrintDocument printDocument = new PrintDocument();
            //Show dialog for print
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.PrinterSettings.DefaultPageSettings.Landscape = false;
                printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
                printDocument.PrinterSettings = printDialog.PrinterSettings;
                if (!printDocument.PrinterSettings.IsValid)
                {
                    TorlafenMessageBox.Show(String.Format("Can't find printer \"{0}\".", "Microsoft XPS Document Writer"), "Print Error");
                    return false;
                }
                printDocument.PrintPage += PrintPage;
                printDocument.Print();
                return true;
            }
            return false;
        }
        // Dispose resources
        public void Dispose()
        {
            // Every page stream is closed and the list dropped, so a second Dispose does nothing;
            // a later print export creates a new list.
            if (mStreams != null)
            {
                foreach (Stream stream in mStreams)
                {
                    stream.Close();
                }
                mStreams = null;
            }
        }
    }
}
