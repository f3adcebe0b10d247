/*
 * Hosts the "RZTP_PO" report as a dockable plugin form. InitContent installs an RztpPoParams
 * panel. Each new report creates an RztpPoDataSet wrapped in a ReportElements entry, makes it
 * active and opens a table view on it. Chart views are built from the same data set, and the
 * header text comes from the parameters' SelParams.
 */
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Raport zużycia paliwa etc. (na podstawie EventsAgg)
    /// </summary>
    public class RztpPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Because the field is static, Info is shared by every instance of this form.
        /// </summary>
        private static FormInfo mFormInfo;
        private System.ComponentModel.IContainer components = null;

        public RztpPoForm()
            : base("RZTP_PO")
        {
            InitializeComponent();
            Localize();
            // Casting 0xFFFF to the flags enum turns on every toolbar flag in the low 16 bits.
            ButtonsMask = (EToolbarItems)0xFFFF;
        }

        /// <summary>
        /// metoda wywoływana przez PluginManager po załadowaniu pluginu (przed wyświetleniem)
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            // The parameters panel is assigned before base.InitContent runs.
            ParamPanel = new RztpPoParams();
            return base.InitContent();
        }

        /// <summary>
        /// Ustawia teksty/napisy dla komponentów zależnych od wybranego języka
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["GpsReports.FReportRztpPo"];
            }
        }

        /// <summary>
        /// Informacje o formie
        /// </summary>
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }

        /// <summary>
        /// Ikona formy
        /// </summary>
        public Icon FormIcon { get { return Icon; } }

        /// <summary>
        /// Lista obrazow w pluginie, przydatnych dla Managera Komunikatow
        /// </summary>
        public System.Collections.Generic.Dictionary<EFormImage, Image> FormImages { get { return null; } }

        /// <summary>
        /// Tworzy nowy raport (od obliczenia danych poczynając)
        /// </summary>
        protected override void OnNewReport(object sender, System.EventArgs e)
        {
            var replem = new ReportElements();
            replem.DataSet = new RztpPoDataSet();
            // Caption and Symbol both take the form's Symbol, and Title is cleared.
            replem.DataSet.Caption = Symbol;
            replem.DataSet.Symbol = Symbol;
            replem.DataSet.Title = null;
            Reports.Add(replem);
            replem.Index = LastIndex;
            // Setting ActRepData makes the new report the active one before its table view is
            // created.
            ActRepData = replem;

            CreateNewDocument(replem);
            ParamPanel.SetDefaultDates(replem.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = replem.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Zwraca status raportu
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var param = repData.DataSet.Parameters as RztpPoParamsObj;
            // This expects the data set's Parameters to be an RztpPoParamsObj, because the as-cast
            // result is dereferenced without a check.
            return new RepViewHeader(repData, LC.Localizer["StdReports.OrgUnit__"] + param.SelParams, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            var rv = new RztpPoTable(this);
            rv.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The table view gets its data set before InitContent, and InitContent runs before the
            // view is shown in DocPanel.
            rv.ReportData = (RztpPoDataSet)rep.DataSet;
            rv.InitContent();
            rep.TableView = rv;
            rv.Show(DocPanel);
        }

        protected override void CreateNewChart(ReportElements rep)
        {
            var rv = new RztpPoChart(this);
            rv.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            rv.DataSet = (RztpPoDataSet)rep.DataSet;
            rv.InitContent();
            rep.ChartView = rv;
            // The chart receives the report's parameters before it is shown.
            rv.SetContent(rep.DataSet.Parameters);
            rv.Show(DocPanel);
        }

        /// <summary>
        /// Zwalnia używane zasoby.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztpPoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 525);
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(765, 500);
            // 
            // RztpPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 550);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RztpPoForm";
            this.Text = "RztpPoForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
