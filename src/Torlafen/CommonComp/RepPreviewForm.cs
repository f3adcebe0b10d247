/*
 * Shows a maximized window that renders a local RDLC report in a ReportViewer, for one of four
 * kinds of content: a plain table, a chart, a map, or a table with a map. Each constructor stores
 * the data and images and records a view type. The Load handler then uses that view type to pick a
 * method that sets the template path and binds the data sources. It finishes by setting report
 * parameters from the header object. CCustomMessageClass supplies the viewer's toolbar and prompt
 * texts from the shared localizer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Torlafen.Kernel;
using System.Drawing.Imaging;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// The four constructors differ only in which inputs they keep and which RVViewType they
    /// record, and that recorded value alone decides what RepPreviewForm_Load builds.
    /// </summary>
    public class RepPreviewForm : Form, ILocalizable
    {
        /// <summary>
        /// Main report rows; null in map view, where only the header table is bound.
        /// </summary>
        DataTable mTable;
        MSRepViewHeader mHead;
        /// <summary>
        /// Chart images for the two page orientations; this form disposes them when it closes.
        /// </summary>
        Image mLandscape;
        Image mPortrait;
        /// <summary>
        /// Map picture, used by the map and table-with-map views.
        /// </summary>
        Image mMapImg;
        /// <summary>
        /// Set once by the constructor and read by the Load handler to choose both the preview
        /// method and the parameter list.
        /// </summary>
        RVViewType mViewType;

        private IContainer components = null;
        private ReportViewer RepPreviewRV;

        /// <summary>
        /// Localize must run after InitializeComponent, because InitializeComponent sets Text to
        /// the designer title that Localize overwrites.
        /// </summary>
        public RepPreviewForm(DataTable myTable, MSRepViewHeader head)
        {
            InitializeComponent();
            Localize();
            mTable = myTable;
            mHead = head;
            mViewType = RVViewType.TableView;
        }

        /// <summary>
        /// PreviewChart calls Save on both images without a null check, so both must be non-null
        /// for this view.
        /// </summary>
        public RepPreviewForm(DataTable myTable, MSRepViewHeader head, Image landscape, Image portrait)
        {
            InitializeComponent();
            Localize();
            mTable = myTable;
            mHead = head;
            mLandscape = landscape;
            mPortrait = portrait;
            mViewType = RVViewType.ChartView;
        }

        /// <summary>
        /// mTable is left null, and PreviewMap binds only the header table.
        /// </summary>
        public RepPreviewForm(MSRepViewHeader head, Image map)
        {
            InitializeComponent();
            Localize();
            mTable = null;
            mHead = head;
            mMapImg = map;
            mViewType = RVViewType.MapView;
        }

        /// <summary>
        /// mMapImg may be null here; PreviewTabMap then stores DBNull in the map column.
        /// </summary>
        public RepPreviewForm(DataTable myTable, MSRepViewHeader head, Image map)
        {
            InitializeComponent();
            Localize();
            mTable = myTable;
            mHead = head;
            mMapImg = map;
            mViewType = RVViewType.TabMapView;
        }

        private void RepPreviewForm_Shown(object sender, EventArgs e)
        {
            // Runs after Load has bound the data, so the first page the user sees is already in
            // print layout.
            RepPreviewRV.SetDisplayMode(DisplayMode.PrintLayout);
        }

        private void RepPreviewForm_Load(object sender, EventArgs e)
        {
            try
            {
                // CCustomMessageClass reads LC.Localizer directly, so it is installed only when a
                // localizer exists; any exception is swallowed and the viewer keeps its own texts.
                if (LC.Localizer != null) RepPreviewRV.Messages = new CCustomMessageClass();
            }
            catch { }
            switch (mViewType)
            {
                // The table view is filled by a shared extension helper, while the other three
                // views use the private methods below.
                case RVViewType.TableView: ExtensionMSReportViewer.FillReportTablePreview(RepPreviewRV, mHead, mTable); break;
                case RVViewType.ChartView: PreviewChart(); break;
                case RVViewType.MapView: PreviewMap(); break;
                case RVViewType.TabMapView: PreviewTabMap(); break;
                // An unknown view type leaves the viewer empty and skips the parameter step.
                default: return;
            }
            try
            {
                // The parameter list depends on the view type because each template declares its
                // own parameters; a failure is only logged, so the window still opens.
                RepPreviewRV.LocalReport.SetParameters(mHead.GetParamList(mViewType));
                RepPreviewRV.ZoomMode = ZoomMode.PageWidth;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        private void RepPreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the chart images are disposed here; mMapImg and the header logo are not
            // touched.
            if (mLandscape != null) mLandscape.Dispose();
            if (mPortrait != null) mPortrait.Dispose();
        }

        /// <summary>
        /// Picks the template named after the report symbol. For example, a RepSymbol of "ABC"
        /// gives RepSchemaDir\ABC.rdlc. The template is rewritten into a temporary copy when
        /// columns must be hidden or day values suppressed.
        /// </summary>
        private void PreviewTabMap()
        {
            // The setting defaults to true, so hideDays is true only when "/Reports/ShowDays" is
            // explicitly false.
            bool hideDays = !AGS.Config.GetValue("/Reports/ShowDays", true);
            String RepSchemaPath = AGS.RepSchemaDir + "\\" + mHead.RepSymbol + ".rdlc";
            if (mHead.HiddenColumns.Count > 0 || hideDays)
            {
                String temp_dir = AGS.ApplicationDataPath + @"\RepTemp";
                try
                {
                    // Errors are ignored. If the copy cannot be written, the manager call below
                    // returns false and the original template path stays in use.
                    System.IO.Directory.CreateDirectory(temp_dir);
                }
                catch { }
                // temp_dir now holds the full path of the rewritten copy, e.g.
                // ApplicationDataPath\RepTemp\ABC.rdlc.
                temp_dir += @"\" + mHead.RepSymbol + ".rdlc";
                if(mHead.HiddenColumns.Count > 0)
                {
                    // Hidden columns are removed, and the hideDays flag travels with them, so one
                    // rewrite handles both cases.
                    if (ReportTemplColumnMngr.RemoveColumns(RepSchemaPath, temp_dir, mHead.HiddenColumns.ToArray(), hideDays))
                        RepSchemaPath = temp_dir;
                }
                else
                {
                    // This branch is reached only when no columns are hidden and hideDays is true,
                    // so only the time-span columns are changed.
                    if (ReportTemplColumnMngr.ChangeTimeSpanCols(RepSchemaPath, temp_dir))
                        RepSchemaPath = temp_dir;
                }
            }
            // The path must be set before the data sources are added, because the source names
            // have to match datasets declared in that template.
            RepPreviewRV.LocalReport.ReportPath = RepSchemaPath;
            // A single-row header table carries images as PNG byte arrays, which is how the
            // template receives pictures through a dataset.
            DataTable head = new DataTable("HeadTable");
            DataColumn imgLogo = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(imgLogo);
            DataColumn imgMap = new DataColumn("ImageMap", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(imgMap);
            DataRow headTableRow = head.NewRow();
            if (mHead.ImageLogo != null)
            {
                MemoryStream imgstream = new MemoryStream();
                mHead.ImageLogo.Save(imgstream, ImageFormat.Png);
                headTableRow["ImageLogo"] = imgstream.ToArray();
            }
            else
                headTableRow["ImageLogo"] = DBNull.Value;
            if (mMapImg != null)
            {
                MemoryStream imgstreamm = new MemoryStream();
                mMapImg.Save(imgstreamm, ImageFormat.Png);
                headTableRow["ImageMap"] = imgstreamm.ToArray();
            }
            else
                headTableRow["ImageMap"] = DBNull.Value;
            head.Rows.Add(headTableRow);
            // Clearing removes the placeholder sources with null values that InitializeComponent
            // registered under the same names.
            RepPreviewRV.LocalReport.DataSources.Clear();
            RepPreviewRV.LocalReport.EnableHyperlinks = true;
            // "DataSet1_DataTable" and "DataSet1_HeadTable" must match the dataset names inside
            // the .rdlc file.
            RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", mTable));
            RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", head));
        }

        /// <summary>
        /// Always uses the CHART_L template, which receives both orientations' chart pictures plus
        /// the logo in one header row.
        /// </summary>
        private void PreviewChart()
        {
            RepPreviewRV.LocalReport.ReportPath = AGS.RepSchemaDir + "\\CHART_L.rdlc";
            DataTable head = new DataTable("HeadTable");
            DataColumn imgLogo = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(imgLogo);
            DataColumn chLandscape = new DataColumn("ImageChartLandscape", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(chLandscape);
            DataColumn chPortrait = new DataColumn("ImageChartPortrait", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(chPortrait);
            DataRow headTableRow = head.NewRow();
            if (mHead.ImageLogo != null)
            {
                MemoryStream imgstream = new MemoryStream();
                mHead.ImageLogo.Save(imgstream, ImageFormat.Png);
                headTableRow["ImageLogo"] = imgstream.ToArray();
            }
            else
                headTableRow["ImageLogo"] = DBNull.Value;
            MemoryStream imgstreamLand = new MemoryStream();
            // Both chart images are encoded whole into memory. A null image throws here, and
            // RepPreviewForm_Load does not catch it.
            mLandscape.Save(imgstreamLand, ImageFormat.Png);
            MemoryStream imgstreamPort = new MemoryStream();
            mPortrait.Save(imgstreamPort, ImageFormat.Png);
            headTableRow["ImageChartLandscape"] = imgstreamLand.ToArray();
            headTableRow["ImageChartPortrait"] = imgstreamPort.ToArray();
            RepPreviewRV.LocalReport.ReportPath = AGS.RepSchemaDir + "\\CHART_L.rdlc";
            head.Rows.Add(headTableRow);
            RepPreviewRV.LocalReport.DataSources.Clear();
            RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_DataTable", mTable));
            RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", head));
        }

        /// <summary>
        /// Binds only the header table, so the map template has to draw everything from the logo
        /// and map images.
        /// </summary>
        private void PreviewMap()
        {
            DataTable head = new DataTable("HeadTable");
            DataColumn imgLogo = new DataColumn("ImageLogo", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(imgLogo);
            DataColumn imgMap = new DataColumn("ImageMap", System.Type.GetType("System.Byte[]"));
            head.Columns.Add(imgMap);
            DataRow headTableRow = head.NewRow();
            if (mHead.ImageLogo != null)
            {
                MemoryStream imgstream = new MemoryStream();
                mHead.ImageLogo.Save(imgstream, ImageFormat.Png);
                headTableRow["ImageLogo"] = imgstream.ToArray();
            }
            else
                headTableRow["ImageLogo"] = DBNull.Value;
            MemoryStream imgstreamm = new MemoryStream();
            // mMapImg is saved without a null check, so the map view needs a map image.
            mMapImg.Save(imgstreamm, ImageFormat.Png);
            headTableRow["ImageMap"] = imgstreamm.ToArray();
            // Orientation follows the image shape. For example, 800×600 selects MAP_L, while
            // 600×800 and a square 600×600 both select MAP_P.
            if (mMapImg.Width > mMapImg.Height)
                RepPreviewRV.LocalReport.ReportPath = AGS.RepSchemaDir + "\\MAP_L.rdlc";
            else
                RepPreviewRV.LocalReport.ReportPath = AGS.RepSchemaDir + "\\MAP_P.rdlc";
            head.Rows.Add(headTableRow);
            RepPreviewRV.LocalReport.DataSources.Clear();
            RepPreviewRV.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", head));
        }

        /// <summary>
        /// Локализация формы
        /// </summary>
        public void Localize()
        {
            // Without a localizer the title stays "RepPreviewForm", as set by InitializeComponent.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RepPreviewFormTitle"];
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so in practice only base.Dispose does
            // the work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers empty sources and an embedded report as defaults; the preview methods replace
        /// both before rendering. It also wires the Load, Shown and FormClosing handlers that drive
        /// the whole preview sequence.
        /// </summary>
        private void InitializeComponent()
        {
            ReportDataSource reportDataSource1 = new ReportDataSource();
            ReportDataSource reportDataSource2 = new ReportDataSource();
            this.RepPreviewRV = new ReportViewer();
            this.SuspendLayout();
            // 
            // RepPreviewRV
            // 
            this.RepPreviewRV.Dock = DockStyle.Fill;
            reportDataSource1.Name = "DataSet1_DataTable";
            reportDataSource1.Value = null;
            reportDataSource2.Name = "DataSet1_HeadTable";
            reportDataSource2.Value = null;
            this.RepPreviewRV.LocalReport.DataSources.Add(reportDataSource1);
            this.RepPreviewRV.LocalReport.DataSources.Add(reportDataSource2);
            this.RepPreviewRV.LocalReport.EnableHyperlinks = true;
            this.RepPreviewRV.LocalReport.ReportEmbeddedResource = "Schema1.Report1.rdlc";
            this.RepPreviewRV.Location = new Point(0, 0);
            this.RepPreviewRV.Name = "RepPreviewRV";
            this.RepPreviewRV.ShowBackButton = false;
            this.RepPreviewRV.ShowDocumentMapButton = false;
            this.RepPreviewRV.ShowFindControls = false;
            this.RepPreviewRV.ShowPromptAreaButton = false;
            this.RepPreviewRV.ShowStopButton = false;
            this.RepPreviewRV.Size = new Size(571, 241);
            this.RepPreviewRV.TabIndex = 1;
            // 
            // RepPreviewForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(571, 241);
            this.Controls.Add(this.RepPreviewRV);
            this.Name = "RepPreviewForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RepPreviewForm";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.RepPreviewForm_Load);
            this.Shown += new EventHandler(this.RepPreviewForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.RepPreviewForm_FormClosing);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Each property reads the localizer when the viewer asks for it, with no caching. A null
    /// LC.Localizer would make any localized getter throw, which is why the Load handler installs
    /// this class only when a localizer exists.
    /// </summary>
    public class CCustomMessageClass : IReportViewerMessages
    {
        public string BackButtonToolTip
        {
            // The tooltip and the menu item share one key here, as do the other button and menu
            // pairs below.
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.BackButton"]; }
        }

        public string BackMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.BackButton"]; }
        }

        public string ChangeCredentialsText
        {
            // Properties that return null hand no localized text to the viewer for that element.
            get { return null; }
        }

        public string CurrentPageTextBoxToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.CurrentPage"]; }
        }

        public string DocumentMapButtonToolTip
        {
            get { return null; }
        }

        public string DocumentMapMenuItemText
        {
            get { return null; }
        }

        public string ExportButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Eksport"]; }
        }

        public string ExportMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Eksport"]; }
        }

        public string FalseValueText
        {
            get { return null; }
        }

        public string FindButtonText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Find"]; }
        }

        public string FindButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Find"]; }
        }

        public string FindNextButtonText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.FindNext"]; }
        }

        public string FindNextButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.FindNext"]; }
        }

        public string FirstPageButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.FirstPage"]; }
        }

        public string LastPageButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.LastPage"]; }
        }

        public string NextPageButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.NextPage"]; }
        }

        /// <summary>
        /// The two search outcome messages, NoMoreMatches and TextNotFound, use separate keys.
        /// </summary>
        public string NoMoreMatches
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.NoMoreMatches"]; }
        }

        public string NullCheckBoxText
        {
            get { return null; }
        }

        public string NullCheckBoxToolTip
        {
            get { return null; }
        }

        public string NullValueText
        {
            get { return null; }
        }

        /// <summary>
        /// PageOf uses its own key, separate from TotalPagesToolTip.
        /// </summary>
        public string PageOf
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PageOf"]; }
        }

        public string PageSetupButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PageSetup"]; }
        }

        public string PageSetupMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PageSetup"]; }
        }

        public string ParameterAreaButtonToolTip
        {
            get { return null; }
        }

        public string PasswordPrompt
        {
            get { return null; }
        }

        public string PreviousPageButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PreviousPage"]; }
        }

        public string PrintButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Print"]; }
        }

        public string PrintLayoutButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PrintLayout"]; }
        }

        public string PrintLayoutMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.PrintLayout"]; }
        }

        public string PrintMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Print"]; }
        }

        public string ProgressText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Progress"]; }
        }

        public string RefreshButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Refresh"]; }
        }

        public string RefreshMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Refresh"]; }
        }

        public string SearchTextBoxToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.SearchTextBox"]; }
        }

        public string SelectAValue
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.SelectAValue"]; }
        }

        public string SelectAll
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.SelectAll"]; }
        }

        public string StopButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Stop"]; }
        }

        public string StopMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Stop"]; }
        }

        public string TextNotFound
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.TextNotFound"]; }
        }

        public string TotalPagesToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.TotalPages"]; }
        }

        public string TrueValueText
        {
            get { return null; }
        }

        public string UserNamePrompt
        {
            // The user name prompt is localized, while PasswordPrompt returns null.
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.User"]; }
        }

        public string ViewReportButtonText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.ViewReport"]; }
        }

        public string ViewReportButtonToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.ViewReport"]; }
        }

        public string ZoomControlToolTip
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Zoom"]; }
        }

        public string ZoomMenuItemText
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.Zoom"]; }
        }

        public string ZoomToPageWidth
        {
            // The two fit-to-page zoom choices have separate keys, and both are distinct from the
            // general Zoom key.
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.ZoomToPageWidth"]; }
        }

        public string ZoomToWholePage
        {
            get { return Torlafen.LangTools.LC.Localizer["ReportViewer.ZoomToWholePage"]; }
        }
    }

}
