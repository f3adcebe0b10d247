/*
 * Hosts the RZPP-ME report in a dockable report window built on the shared report base form, which
 * drives it through overridden hooks. Construction lays out the window, applies the localized
 * title and limits the toolbar. InitContent then installs the report's own parameter panel. Each
 * new report gets a fresh data set and its own table tab, and the new report becomes the active
 * one. Word, Excel and CSV exports all take one file name built from the table title, the tab text
 * and the report's date range. The static form info is shared by every instance of this form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;

using WeifenLuo.WinFormsUI.Docking;
using DevComponents.DotNetBar;


namespace Torlafen.UserReports
{
    #region === RzppMEForm ======================================
    /// <summary>
    /// Izvještaj RZPP-ME.
    /// </summary>
    public class RzppMEForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {

        /// <summary> Info forme - dll plugin. </summary>
        private static FormInfo mFormInfo;
        /// <summary> Podaci u tablicnom prikazu. </summary>
        private RzppMETable reportDataTable = null;

        /// <summary> Parametri izvještaja. </summary>
        RzppMEParams reportParams;

        /// <summary> Konstruktor inicijalizira izgled i parametre. </summary>
        public RzppMEForm()
            : base("RZPP_ME")
        {
            // Runs before Localize so that the localized title replaces the "RzppMEForm" text that
            // the designer code assigns.
            InitializeComponent();

            Localize();

            this.Icon = Torlafen.UserReports.Properties.Resources.Report;
            // Keeps every toolbar item except the map and graph buttons.
            ButtonsMask = EToolbarItems.All & ~EToolbarItems.Map & ~EToolbarItems.Graf;
            BItemAutoGen.Visible = false;
            // The click handler sends the current parameters to the auto-generation dialog.
            BItemAutoGen.Click += new EventHandler(this.BItemAutoGen_Click);
        }


        #region --- UI -----------------------------------

        /// <summary>
        /// Incijaliziranje custom parametara.
        /// </summary>
        public override bool InitContent()
        {
            // Installs this report's parameter panel before the base initialisation runs; the
            // typed copy in reportParams is set only when the cast succeeds.
            base.ParamPanel = new RzppMEParams();
            RzppMEParams par = base.ParamPanel as RzppMEParams;
            if (par != null)
            {
                reportParams = par;
            }

            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            // If no localizer is available, the designer title stays in place.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["UserReports.RZPP_ME_Title"];
            }
        }

        #region ===== IFormPlugin =====

        /// <summary> Postavi/Dohvati informacije forme. </summary>
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        /// <summary> Postavi/Dohvati osnovnu sliku forme (ikonu). </summary>
        public Icon FormIcon { get { return Icon; } }
        /// <summary> Dohvati sve slike forme pohranjene u rječniku {image, name}. </summary>
        public Dictionary<EFormImage, Image> FormImages { get { return null; } }
        #endregion

        #endregion


        #region --- Metode -------------------------------

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // The data set's caption and symbol both come from the form's symbol, and its title is
            // left null.
            ReportElements rep = new ReportElements();
            rep.DataSet = new RzppMEDataSet();
            rep.DataSet.Caption = base.Symbol;
            rep.DataSet.Symbol = base.Symbol;
            rep.DataSet.Title = null;

            Reports.Add(rep);
            // The index is read from LastIndex after the Add, so these two lines must stay in this
            // order.
            rep.Index = LastIndex;
            ActRepData = rep;

            // This must come after the index is set, because the table's tab text includes
            // rep.Index.
            CreateNewDocument(rep);

            // Set initial dates.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            // The status bar shows the symbol of the report just created.
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            // The base handler is called last, once the report is fully set up and active.
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            return new RepViewHeader(repData, "", true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RzppMETable rzppMETable = new RzppMETable(this);
            // The tab text is the localized table label followed by the report index, for example
            // "<label> 2".
            rzppMETable.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

            rzppMETable.ReportData = (RzppMEDataSet)rep.DataSet;
            rzppMETable.InitContent();
            rep.TableView = rzppMETable;
            // Holds only the most recently created table; each earlier table stays reachable
            // through its own report's TableView.
            reportDataTable = rzppMETable;

            rzppMETable.Show(this.DocPanel);
        }

        protected override string GetDocFileName(ReportContent tab, ReportElements reportElements)
        {
            // All three export types share the same base file name.
            return GetInitialReportFileName(reportElements);
        }

        protected override string GetXlsFileName(ReportContent tab, ReportElements reportElements)
        {
            return GetInitialReportFileName(reportElements);
        }

        protected override string GetCsvFileName(ReportContent tab, ReportElements reportElements)
        {
            return GetInitialReportFileName(reportElements);
        }

        private void BItemAutoGen_Click(object sender, EventArgs e)
        {
            // Does nothing if the parameters are not RZPP-ME parameters.
            RzppMEParamsObj param = ParamPanel.Parameters as RzppMEParamsObj;
            if (param == null) return;

            FormAutoGenParams fag = new FormAutoGenParams(param.Serialize(), base.Symbol);
            // Auto-report parameters are handed on only when the dialog closes with OK.
            if (fag.ShowDialog() == DialogResult.OK)
            {
                AutoRepParams.AddedRepMessageBox(fag.AutoRepParams);
            }
        }

        private string GetInitialReportFileName(ReportElements reportElements)
        {
            // Both ends of the range are converted to local time first, so the day and month in
            // the name follow the local calendar.
            DateTime start = reportElements.DataSet.Parameters.DateStart.ToLocalTime();
            DateTime end = reportElements.DataSet.Parameters.DateStop.ToLocalTime();

            // The month name comes from the start date only, in the current culture, so a range
            // that spans two months names just the first month.
            string monthName = start.ToString("MMMM", CultureInfo.CurrentCulture);
            // The title and the tab text are joined without a separator, and invalid file-name
            // characters are removed from the result.
            string name = AGS.DelInvalidFileNameChars(String.Format("{0}{1} {2}",
                    reportElements.TableView.ReportTitle, reportElements.TableView.TabText, monthName));

            // Appends " od " and the range as two-digit day.month values, for example "name od
            // 01.03 - 31.03".
            return String.Format("{0} od {1} - {2}", name, start.ToString("dd.MM"), end.ToString("dd.MM"));
        }
        #endregion


        #region --- Dispose and dr. ----------------------
        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, never from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(771, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(771, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(771, 502);
            // 
            // RzppMEForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "RzppMEForm";
            this.Text = "RzppMEForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
    #endregion
}
