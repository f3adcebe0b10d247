using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.CodeDom;
using System.Data.SqlClient;

using Torlafen.BaseForms;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using FentaTo.Log;

using DevComponents.DotNetBar;


namespace Torlafen.Reports
{
    /// <summary>
    /// Rzeczowo-finansowe rozliczenie opłaty produktowej OBIEKTÓW
    /// wykorzystywanie na cele inne niż pęd silnika pojazdów samochodowych, z wyjątkiem silników pojazdów szynowych (w zł).
    /// </summary>
    /// 
    public partial class Rco2PoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares one FormInfo; setting Info on any instance
        /// changes it for all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        // set fields
        private Rco2PoTable mRco2PoTable;
        private Rco2PoParams mRco2PoParams;
        private int mCurrentReportTabIndex;

        #region Constructors
        /// <summary>
        /// ButtonsMask selects which toolbar items the base report form offers for this report.
        /// </summary>
        public Rco2PoForm()
            : base("Rco2Po")
        {
            InitializeComponent();
            Localize();
            ButtonsMask = EToolbarItems.BItemNew |
                          EToolbarItems.BItemTable |
                          EToolbarItems.BItemPreview |
                          EToolbarItems.BItemPrint |
                          EToolbarItems.BItemDoc |
                          EToolbarItems.BItemExcel |
                          EToolbarItems.BItemGenerate |
                          EToolbarItems.BItemCancel |
                          EToolbarItems.BItemHelp |

                          EToolbarItems.BItemPrintAll |
                          EToolbarItems.BItemExportAll |
                          EToolbarItems.BItemGenerateAll |

                          EToolbarItems.BItemMail |

                          EToolbarItems.BItmemXML1
                          ;
            // The CSV button is hidden explicitly, separately from the mask above.
            BItemCsv.Visible = false;
        }

        #endregion

        #region Implementation of virtual FBaseDockReport function
        public override bool InitContent()
        {
            // The parameter panel is created and kept typed in mRco2PoParams before
            // base.InitContent runs.
            ParamPanel = new Rco2PoParams();
            if (ParamPanel is Rco2PoParams)
            {
                mRco2PoParams = (Rco2PoParams)ParamPanel;
            }
            return base.InitContent();
        }


        public override void Localize()
        {
            base.Localize();
            // tl³umacz tylko od razu po zaladowaniu formatki można sprawdzać czy not null
            if (LC.Localizer != null) Text = LC.Localizer["StdReports.Rco2Po_Title"];
        }
        #endregion

        #region Implementation of IFormPlugin
        public FormInfo Info
        {
            set { mFormInfo = value; }
            get { return mFormInfo; }
        }

        public Icon FormIcon => Icon;

        /// <summary>
        /// No form images are supplied for this plugin.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages => null;

        #endregion


        //*** PROCEDURY SYSTEMOWE TWORZENIA RAPORTU ********************/
        // przycisk "nowy"
        protected override void OnNewReport(object sender, System.EventArgs e)
        {
            // tworzenie elementów nowego raportu
            ReportElements rep = new ReportElements();
            // The caption and symbol both take the form's symbol, and the title stays null.
            rep.DataSet = new Rco2PoDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;

            // dodanie do kolekcji raportów
            this.Reports.Add(rep);
            // The index is read from LastIndex only after the report has been added to Reports.
            rep.Index = LastIndex;

            // ustawienie nowego aktywnego obrazu raportu
            ActRepData = rep;

            // utworzenie odpowiednich dokumentów w panelu dokumentów
            CreateNewDocument(rep);

            // ustawianie parametrów drukowania na poczatku
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);

            // ustawienie naglówka raportu/paragona
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;

            // The base handler runs last, after the document exists and the default dates are set.
            base.OnNewReport(sender, e);
        }

        //--------------------------------------------------------------
        // funkcja pobiera dane o nazwie firmy (pierwszy element danych
        // jest danymi firmowymi), oraz danymi raportu z parametrów
        // dla danego raportu, a nie z bazy danych (tu funkcja do nadpisania)
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // ustawienie naglówka raportu
            // pobranie danych firmowych
            Rco2PoDataSet ds = repData.DataSet as Rco2PoDataSet;
            // This expects an Rco2PoDataSet with Rco2PoParamsObj parameters; there is no fallback
            // when either cast yields null.
            Rco2PoParamsObj param = ds?.Parameters as Rco2PoParamsObj;
            RepViewHeader head = new RepViewHeader(repData, "", true);

            // dodatkowe informacje
            head.OtherParams.Add("RepYear", param.DateStart.ToLocalTime().Year.ToString());
            // The company fields are always empty strings here.
            head.OtherParams.Add("CompanyName", "");
            head.OtherParams.Add("CompanyAddress", "");
            head.OtherParams.Add("CompanyREGON", "");
            head.OtherParams.Add("CompanyPhone", "");
            head.OtherParams.Add("CompanyEmail", "");
            // The total is formatted with the current culture's number format.
            head.OtherParams.Add("TotalAmount", ds.GetTotalAmount().ToString());

            return head;
        }

        //--------------------------------------------------------------
        // funkcja tworzy dokumenty z raportem danych
        protected override void CreateNewDocument(ReportElements rep)
        {
            // tworzenie widoków do drukowania
            // widok tabeli
            Rco2PoTable table = new Rco2PoTable(this);
            // The tab caption is the localized table label plus the report index, for example
            // "Table 2".
            table.Text = $"{LC.Localizer["StdReports.TableTab"]} {rep.Index}";
            table.ReportData = (Rco2PoDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            // Only the table of the most recently created report is kept here.
            mRco2PoTable = table;
            // dodanie do panelu dokumentów
            table.Show(DocPanel);
        }

        //--------------------------------------------------------------
        protected override void OnWorkerDoWork(object sender,
                                               System.ComponentModel.DoWorkEventArgs e)
        {
            // The tab index is captured when background work starts, so that OnWorkCompleted fills
            // the header of the report that was actually read.
            mCurrentReportTabIndex = ActRepData.Index;
            base.OnWorkerDoWork(sender, e);
        }

        //--------------------------------------------------------------
        // zakoñczenie wczytywania danych
        protected override void OnWorkCompleted(object sender,
                                   System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The header is filled only when the active report's table view is an Rco2PoTable and
            // the captured index still resolves to a report.
            if (ActRepData != null &&
                ActRepData.TableView != null)
            {
                // ustawienie naglówka raportu ...
                // odczyt danych naglówka i ustawienie dla dokumentów raportu ##
                Rco2PoTable temp = ActRepData.TableView as Rco2PoTable;
                if (temp != null)
                {
                    ReportElements rep = GetRepDataByTabIndex(mCurrentReportTabIndex);
                    if (rep != null)
                        temp.RepViewHead = FillActiveRepHead(rep);
                }
            }

            // The base completion runs after the header is set.
            base.OnWorkCompleted(sender, e);
        }

        //--------------------------------------------------------------


    }
}
