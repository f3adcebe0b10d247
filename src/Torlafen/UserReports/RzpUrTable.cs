/*
 * Shows one RZPUR report as a tab, with a header strip docked at the top and an embedded report
 * viewer filling the rest. The owning form sets ReportData and RepViewHead. SetContent then takes
 * the parameters, puts the start and stop dates into the header in local time and calls
 * ShowResult. ShowResult applies the filter, builds the title and passes the export table and
 * header to the viewer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// RzpUrTable - okno tabeli raportu.
    /// </summary>
    public class RzpUrTable : ReportContent, ILocalizable, IFormInitialize
    {
        private RzpUrParamsObj mParams;
        RepHeader RzpUrHead;
        private Torlafen.CommonComp.EmbeddedReportViewer EmbeddedReportViewer1;

        /// <summary>
        /// RzpUrTable - okno tabeli raportu.
        /// </summary>
        public RzpUrTable()
        {
            InitializeComponent();

            // Assigned after InitializeComponent because RzpUrHead is created there and is null
            // before it.
            base.Header = RzpUrHead;
            Localize();
        }

        public RzpUrTable(FBaseDockReport parent) :
            base(parent, ContentType.TableContent)
        {
            InitializeComponent();
            base.Header = RzpUrHead;
            // Tables created for a parent form hide both the header label and the header itself.
            RzpUrHead.ShowLabelName(false);
            RzpUrHead.HideHeader();
            Localize();
        }

        private RzpUrDataSet mReportData = null;
        public RzpUrDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Set by the owning form after the background work completes.
        /// </summary>
        public RepViewHeader RepViewHead { get; set; }

        public RzpUrParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public override bool InitContent()
        {
            base.Header = RzpUrHead;
            base.ReportTitle = LC.Localizer["UserReports.RZPUR_Label"];

            // Always returns true, and leaves only a cleared header.
            ClearContent();
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RzpUrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        public override void ClearContent()
        {
            RzpUrHead.ClearContent();
        }

        public override void SetContent(IReportParameters param)
        {
            // A direct cast, so parameters of any other type throw InvalidCastException.
            mParams = (RzpUrParamsObj)param;

            // ToLocalTime treats values of unspecified kind as UTC, and leaves values already
            // marked local unchanged.
            RzpUrHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzpUrHead.DateTo = mParams.DateStop.ToLocalTime();

            RzpUrHead.MainName = "";

            // The whole main list is shown with an empty filter.
            ShowResult(mReportData.MainList, "");
        }

        private void ShowResult(List<RzpUrItemRow> list, string filter)
        {
            mReportData.SetKeysAndFilter(filter);
            
            // The localized date format receives the dates as arguments {1} and {2}, each in
            // day-month-year form with two-digit day and month.
            string sTitleFmt = "{0}  " + LC.Localizer["StdReports.RepTitleDate"];
            string header = LC.Localizer["UserReports.RZPUR_Label"];

            string start = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
            string stop = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
            base.ReportTitle = string.Format(sTitleFmt, header, start, stop);

            // If the export table or the header is still missing, the viewer is left showing its
            // previous content.
            if (mReportData != null && mReportData.ExportTable != null && RepViewHead != null)
            {
                this.EmbeddedReportViewer1.ShowReport(mReportData.ExportTable, RepViewHead);
            }
        }

        /// <summary>
        /// Release the resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.RzpUrHead = new Torlafen.Reports.RepHeader();
            this.EmbeddedReportViewer1 = new Torlafen.CommonComp.EmbeddedReportViewer();
            this.SuspendLayout();
            // 
            // RzpUrHead
            // 
            this.RzpUrHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RzpUrHead.BackColor = System.Drawing.Color.White;
            this.RzpUrHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzpUrHead.Location = new System.Drawing.Point(0, 0);
            this.RzpUrHead.MainDescName = "Jednostka";
            this.RzpUrHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.RzpUrHead.Name = "RzpUrHead";
            this.RzpUrHead.ReportTitle = null;
            this.RzpUrHead.Size = new System.Drawing.Size(1051, 26);
            this.RzpUrHead.TabIndex = 5;
            // 
            // EmbeddedReportViewer1
            // 
            this.EmbeddedReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmbeddedReportViewer1.Location = new System.Drawing.Point(0, 26);
            this.EmbeddedReportViewer1.Name = "EmbeddedReportViewer1";
            this.EmbeddedReportViewer1.Size = new System.Drawing.Size(1051, 500);
            this.EmbeddedReportViewer1.TabIndex = 6;
            // 
            // RzpUrTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 526);
            this.Controls.Add(this.EmbeddedReportViewer1);
            this.Controls.Add(this.RzpUrHead);
            this.DoubleBuffered = true;
            this.Name = "RzpUrTable";
            this.Text = "RzpUrTable";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
