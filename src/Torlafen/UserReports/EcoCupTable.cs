/*
 * Report panel that shows the EcoCup results as a header with the date range plus an embedded
 * report viewer. Callers set ReportData and RepViewHead first, then call SetContent with an
 * EcoCupParamsObj. SetContent copies the period into the header and hands off to ShowResult, which
 * builds the window title and passes the export table to the viewer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.UserReports
{
    public class EcoCupTable : ReportContent, ILocalizable, IFormInitialize
    {
        private EcoCupParamsObj mParams;
        private RepHeader EcoCupHead;
        private EcoCupDataSet mReportData;
        private System.ComponentModel.IContainer components;
        private EmbeddedReportViewer EmbeddedReportViewer1;

        public EcoCupTable()
            : base()
		{
            InitializeComponent();
            // Must follow InitializeComponent, which is what creates EcoCupHead; assigning it
            // earlier would hand the base class null.
            base.Header = EcoCupHead;
            Localize();
        }

        public EcoCupTable(FBaseDockReport parent)
            : base(parent, ContentType.TABLE)
        {
            InitializeComponent();

            base.Header = EcoCupHead;

            // When docked under a parent report, the header's label and the header itself are
            // hidden.
            EcoCupHead.ShowLabelName(false);
            EcoCupHead.HideHeader();

            Localize();
        }

        public EcoCupDataSet ReportData
        {
            set { mReportData = value; }
            get { return mReportData; }
        }

        public RepViewHeader RepViewHead { get; set; }

        public EcoCupParamsObj Params
        {
            set { mParams = value; }
            get { return mParams; }
        }

        public override bool InitContent()
        {
            base.Header = EcoCupHead;

            base.ReportTitle = LC.Localizer["UserReports.EcoCup_Label"]; 
            ClearContent();
            return true;
        }

        public override void Localize()
        {
            // Constructors call this too, so with no localizer the designer's default label text
            // is kept.
            if (LC.Localizer != null)
            {
                EcoCupHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        public override void ClearContent()
        {
            EcoCupHead.ClearContent();
        }

        public override void SetContent(IReportParameters param)
        {
            // Throws InvalidCastException if another parameter type is passed.
            mParams = (EcoCupParamsObj)param;

            // ToLocalTime treats Unspecified kinds as UTC and leaves Local kinds unchanged.
            EcoCupHead.DateFrom = mParams.DateStart.ToLocalTime();
            EcoCupHead.DateTo = mParams.DateStop.ToLocalTime();

            EcoCupHead.MainName = "";
            // ReportData must already be set; a null mReportData throws here.
            ShowResult(mReportData.MainList, "");
        }

        private void ShowResult(EcoCupItemRowList list, String filter)
        {
            // The title is the localized label, two spaces, then both dates as dd-MM-yyyy.
            String S = "{0}  od {1} do {2}";

            String part1 = LC.Localizer["UserReports.EcoCup_Label"];
            String part2 = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
            String part3 = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
            base.ReportTitle = String.Format(S, part1, part2, part3);

            // The viewer is refreshed only when data, export table and view header are all
            // present; otherwise it keeps its previous content.
            if ((mReportData != null) && (mReportData.ExportTable != null) && (RepViewHead != null))
            {
                EmbeddedReportViewer1.ShowReport(mReportData.ExportTable, RepViewHead);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it can be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EcoCupHead = new Torlafen.Reports.RepHeader();
            this.EmbeddedReportViewer1 = new Torlafen.CommonComp.EmbeddedReportViewer();
            this.SuspendLayout();
            // 
            // EcoCupHead
            // 
            this.EcoCupHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.EcoCupHead.BackColor = System.Drawing.Color.White;
            this.EcoCupHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.EcoCupHead.Location = new System.Drawing.Point(0, 0);
            this.EcoCupHead.MainDescName = "Jednostka";
            this.EcoCupHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.EcoCupHead.Name = "EcoCupHead";
            this.EcoCupHead.ReportTitle = null;
            this.EcoCupHead.Size = new System.Drawing.Size(1051, 26);
            this.EcoCupHead.TabIndex = 5;
            // 
            // EmbeddedReportViewer1
            // 
            this.EmbeddedReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmbeddedReportViewer1.Location = new System.Drawing.Point(0, 26);
            this.EmbeddedReportViewer1.Name = "EmbeddedReportViewer1";
            this.EmbeddedReportViewer1.Size = new System.Drawing.Size(1051, 500);
            this.EmbeddedReportViewer1.TabIndex = 6;
            // 
            // EcoCupTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 526);
            this.Controls.Add(this.EmbeddedReportViewer1);
            this.Controls.Add(this.EcoCupHead);
            this.DoubleBuffered = true;
            this.Name = "EcoCupTable";
            this.Text = "EcoCupTable";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
