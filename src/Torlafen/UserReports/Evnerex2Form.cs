using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.UserReports.Properties;
using Localizer = Torlafen.LangTools.LC;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Formatka do prezentowania raportu
    /// </summary>
    public partial class Evnerex2Form : FBaseDockReport, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Informacja o wtyczce
        /// </summary>
        private static FormInfo mFormInfo;

        // - metody -
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Evnerex2Form() : base("EVNEREX2")
        {
            // Each new form uses the report symbol EVNEREX2.
            InitializeComponent();
            Icon = Resources.Report;
            Localize();
            // Mask 0xFFFB is every bit set except 0x0004, so one toolbar item is hidden.
            ButtonsMask = (FBaseDockReport.EToolbarItems)0xFFFB;
        }

        /// <summary>
        /// Inicjalizacja raportu
        /// </summary>
        /// <returns>Czy poprawnie zainicjowano raport?</returns>
        public override bool InitContent()
        {
            // The parameter panel has to exist before base.InitContent runs, because the base
            // class may use ParamPanel.
            ParamPanel = new Evnerex2Params();
            return base.InitContent();

        }

        #region ILocalizable Members
        /// <summary>
        /// Lokalizacja raportu i kontrolek
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            TorlafenLocalizer localizer = LC.Localizer;
            if (localizer == null)
                return;

            Text = LC.Localizer["StdReports.Evnerex2Form"];
        }
        #endregion


        #region IFormPlugin Members
        /// <summary>
        /// Informacje o wtyczce
        /// </summary>
        public FormInfo Info
        {
            // The field is static, so setting Info on one form instance changes it for every
            // instance.
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Zwraca ikonę wtyczki
        /// </summary>
        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// Zwraca listę zdefiniowanych obrazów wtyczki
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        #endregion

        #region FBaseDockReport Members
        /// <summary>
        /// Akcja po naciśnięciu przycisku tworzenia nowego raportu
        /// Tworzy nowy zbiór danych oraz nowe okno prezentacji danych (tabela)
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            // Each new report gets its own dataset, whose caption and symbol are both the form
            // symbol.
            rep.DataSet = new Evnerex2DataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            // The index is read after Reports.Add, so LastIndex already counts the new report; the
            // tab caption uses it.
            rep.Index = LastIndex;
            ActRepData = rep;

            // Stworzenie właściwego dokumentu
            CreateNewDocument(rep);

            // Dates are reset to defaults after the document is created, using the same symbol and
            // defaults as the parameter panel.
            ParamPanel.SetDefaultDates("EVNEREX2",
                EReportDefDates.ThisDayFrom2OC, EPeriods.Right);

            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Tworzenie nagłówka raportu na podstawie wskazanego dataset'u
        /// </summary>
        /// <param name="repData">raport</param>
        /// <returns>Nagłówek raportu</returns>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // as gives null for any other parameter type, and the next line would then throw.
            var parObj = repData.DataSet.Parameters as Evnerex2ParamsObj;
            String mainParam = String.Format("{0}", parObj.OrgUnitName);
            // The header joins the localized prefix and the organisational unit name; the same
            // name also fills the second header line.
            return new RepViewHeader(repData, LC.Localizer["StdReports.RoutePlanner__"] + mainParam)
            {
                RepParamsLine2 = parObj.OrgUnitName
            };
        }

        /// <summary>
        /// Utworzenie nowego dokumentu, przypisanie doń danych
        /// </summary>
        /// <param name="rep">Raport, którego dokument tworzony jest na nowo</param>
        protected override void CreateNewDocument(ReportElements rep)
        {
            // The table is given its dataset and initialized before it is docked in DocPanel.
            Evnerex2Table table = new Evnerex2Table(this);
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (Evnerex2DataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show(this.DocPanel);
        }

        #endregion
    }

}
