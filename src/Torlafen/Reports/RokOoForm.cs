/*
 * Hosts the rok_oo report in a docked report window with a RokOoParams parameter panel. Each new
 * report gets a RokOoDataSet and a table tab, and a chart tab on request. OnNewReport registers
 * the new ReportElements, makes it active and opens its table, and CreateNewChart wires a
 * RokOoChart to the same data set and parameters. An extra toolbar button checks privileges and
 * then asks the host, through FormMessage, to open the client areas map form. The form descriptor
 * behind Info is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Reports
{
    /// <summary>
    /// Raporty standardowe
    /// </summary>
    public class RokOoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Components
        private IContainer components;
        #endregion
        /// <summary>
        /// informacja o formatce przypisana w konstruktorze
        /// </summary>
        private static FormInfo mFormInfo;

        #region Constructors
        /// <summary>
        /// Konstruktor formatki
        /// </summary>
        public RokOoForm()
            : base("ROK_OO")
        {
            // "ROK_OO" is the symbol given to the base; OnNewReport copies Symbol into each data
            // set's Caption and Symbol.
            InitializeComponent();
            Localize();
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
                        | EToolbarItems.BItmemXML1
                        ;
            // Shows the add-area button for this report and wires it to open the areas map.
            BItemAddArea.Visible = true;
            BItemAddArea.Click += new EventHandler(BItemAddArea_Click);
        }

        void BItemAddArea_Click(object sender, EventArgs e)
        {

            FormInfo fi;
            fi = AGS.GetFormByName("FormClientAreasMap");
            // Returns silently if the map form is not registered, and shows an error if the user
            // lacks access to it.
            if (fi == null) return;
            // The id passed to the opened form is fixed at 1.
            int? ids = 1;
            if (!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // The request uses this form's Info.IdForm, so Info must be set. Nothing happens if no
            // handler is attached to FormMessage.
            if (FormMessage != null) FormMessage(this, new FormMessageArgs((ushort)FormCall.Message, EFormMessageType.FormOpen, Info.IdForm,
              FormMessageArgs.GetId((ushort)IdMessages.IDM_CLIENTAREASMAP, (ushort)fi.IdForm), ids));

        }

        #endregion

        #region Overriden
        public override bool InitContent()
        {
            // The panel is created ahead of base initialization; OnNewReport uses it later for
            // default dates.
            ParamPanel = new RokOoParams();
            return base.InitContent();
        }

        #endregion
        #region ILocalizable implementation
        /// <summary>
        /// Lokalizacja do panującego języka
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.RokOoForm"];
            }
        }
        #endregion

        #region IFormPlugin Members
        /// <summary>
        /// Identyfikacja okna 
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set
            {
                mFormInfo = value;
            }
        }
        /// <summary>
        /// Ikona okna
        /// </summary>
        public Icon FormIcon
        {
            get
            {
                return this.Icon;
            }
        }
        /// <summary>
        /// Lista graficznych symboli
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // This form provides no extra images; callers get null.
                return null;
            }
        }
        #endregion
        #region Virtual methods
        /// <summary>
        /// Utworzenie nowego raportu
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rd = new ReportElements();
            rd.DataSet = new RokOoDataSet();
            rd.DataSet.Caption = Symbol;
            rd.DataSet.Symbol = this.Symbol;
            rd.DataSet.Title = null;

            Reports.Add(rd);
            // Index is taken from LastIndex after Add and appears in the tab captions, for example
            // the localized table label followed by 2.
            rd.Index = LastIndex;
            // The new report becomes active before its table document is created.
            ActRepData = rd;


            CreateNewDocument(rd);
            // Needs ParamPanel, so InitContent must run before a new report is created.
            ParamPanel.SetDefaultDates(rd.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rd.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Pobranie nagłówka dla zakładki Podgląd
        /// </summary>
        /// <param name="repData">aktywny raport</param>
        /// <returns></returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            IReportParameters parms = repData.DataSet.Parameters;
            // The header for this report has empty extra text.
            return new RepViewHeader(repData, string.Empty);
        }

        /// <summary>
        /// Utworzenie nowego dokumentu
        /// </summary>
        /// <param name="rep"></param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            //wydruk tradycyjny
            RokOoTable RokOoView = new RokOoTable(this);
            RokOoView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The cast needs rep.DataSet to be a RokOoDataSet, which is what OnNewReport creates.
            RokOoView.ReportData = (RokOoDataSet)rep.DataSet;
            RokOoView.InitContent();
            rep.TableView = RokOoView;
            RokOoView.Show(DocPanel);
        }

        /// <summary>
        /// Utworzenie wykresu
        /// </summary>
        /// <param name="rep">dane do wykresu</param>
        protected override void CreateNewChart(ReportElements rep)
        {
            RokOoChart chartView = new RokOoChart(this);
            chartView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.ChartTab"], rep.Index);
            chartView.DataSet = (RokOoDataSet)rep.DataSet;
            // Order matters here. DataSet must be set before InitContent binds ChartTable, and
            // SetContent then fills the header dates and binds again. A null Parameters makes
            // SetContent return without changes.
            chartView.InitContent();
            rep.ChartView = chartView;

            chartView.SetContent(rep.DataSet.Parameters);
            chartView.Show(DocPanel);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"> </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Kod wygenerowany przez projektanta formularzy systemu Windows
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RokOoForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RokOoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RokOoForm";
            this.Text = "RokOoForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
