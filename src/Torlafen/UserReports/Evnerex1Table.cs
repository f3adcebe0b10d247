/*
 * Shows the daily vehicle report as a table below a header with the vehicle name and the date
 * range. InitContent must run first: it binds the designer's TableView as the browsing table,
 * defines the day, time, distance and fuel-usage columns and clears everything. SetContent then
 * takes the parameters object and the dataset assigned earlier through ReportData, fills the
 * header and adds the rows of that dataset's ResultTable. ClearContent empties the header and the
 * rows again.
 */
using XPTable.Models;
using XPTable.Events;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.UserReports.Properties;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    public partial class Evnerex1Table : ReportContent, ILocalizable
    {
        /// <summary>
        /// Obiekt z parametrami raportu
        /// </summary>
        private Evnerex1ParamsObj mParams;

        /// <summary>
        /// Dataset z danymi raportu
        /// </summary>
        private Evnerex1DataSet mReportData;

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Evnerex1Table()
        {
            // Header is assigned only after InitializeComponent, because Evnerex1Head is null
            // until the designer code creates it; the parent-taking constructor repeats the same
            // three steps.
            InitializeComponent();
            Header = Evnerex1Head;
            Localize();
        }

        public Evnerex1Table(FBaseDockReport parent) : base(parent, ContentType.BrwsTableDs)
        {
            InitializeComponent();
            Header = Evnerex1Head;
            Localize();
        }

        /// <summary>
        /// Podłączenie dataseta z danymi
        /// </summary>
        public Evnerex1DataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Odczyt i ustawienie parametrów raportu
        /// </summary>
        public Evnerex1ParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region TableReportContent members

        /// <summary>
        /// Inicjalizacja okna zawartości raportu tabelarycznego
        /// </summary>
        /// <returns>Czy inicjalizacja zakończona powodzeniem?</returns>
        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 32;
            Header = Evnerex1Head;
            // Each AddColumn pairs a localized caption and a width with a field name. The day
            // column format prints the year, month and day followed by the abbreviated weekday
            // name of the current culture.
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 130), "Day").Format = "yyyy-MM-dd - ddd";
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColTimeBusines"], 100), "TimeBusines",true).Alignment =
                               ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColTimePriv"], 100), "TimePriv",true).Alignment =
                               ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColSumTime"], 85), "Time",true).Alignment =
                ColumnAlignment.Right;
            // The distance and fuel-usage columns get the standard F1 numeric format, which
            // renders 123.456 as 123.5.
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistanceBusines"], 80),
                      "DistanceBusines",true,"F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistancePriv"], 80),
                      "DistancePriv",true,"F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistance"], 80),
                      "Distance",true,"F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUseKm"], 100), "FUsageKM",
                      false,"F1").Alignment = ColumnAlignment.Right;
            TableView.IndexNames.Add("Day");
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = "Raport dzienny czasu pracy, kilometrów i spalania dla pojazdu";
            // Runs after the columns exist, so the table and header start empty before the column
            // hints are built.
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        /// <summary>
        /// Lokalizacja kontrolek okna
        /// </summary>
        public override void Localize()
        {
            // Returns early when there is no localizer; with one it changes no control, because
            // the column captions are localized in InitContent.
            TorlafenLocalizer localizer = LC.Localizer;
            if (localizer == null)
                return;
        }

        /// <summary>
        /// Czyszczenie zawartości
        /// </summary>
        public override void ClearContent()
        {
            Evnerex1Head.ClearContent();
            // BeginUpdate and EndUpdate bracket the row removal so the table is changed as one
            // batch.
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        /// <summary>
        /// Podłączenie danych do raportu
        /// </summary>
        /// <param name="param">Obiekt z parametrami raportu</param>
        public override void SetContent(IReportParameters param)
        {
            // The cast throws InvalidCastException for any other parameter type, and a null param
            // fails at the first property access.
            mParams = (Evnerex1ParamsObj)param;
            // DateTime.ToLocalTime treats a value of unspecified kind as UTC, so the stored dates
            // are expected in UTC and shown in local time.
            Evnerex1Head.DateFrom = mParams.DateStart.ToLocalTime();
            Evnerex1Head.DateTo = mParams.DateStop.ToLocalTime();
            Evnerex1Head.MainName = mParams.VehicleName;
            TableView.BeginUpdate();
            // mReportData must be set through ReportData before this call, or this line throws.
            // SetContent itself clears nothing; ClearContent is the step that empties the table.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
        }

        /// <summary>
        /// Pobranie parametrów raportu zapisanych w pamięci
        /// </summary>
        /// <param name="symbol">Symbol raporu</param>
        /// <param name="index">Dodatkowy indeks na wypadek powtarzania się raportu</param>
        /// <returns>Obiekt z parametrami raportu</returns>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Adds nothing to the base lookup by report symbol and index.
            return base.GetParameters(symbol, index);
        }

        #endregion
    }
}
