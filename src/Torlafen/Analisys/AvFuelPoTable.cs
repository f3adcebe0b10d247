/*
 * Shows the fuel report for one vehicle as a header and a table. InitContent defines the columns,
 * each bound to a field name of the result data, then applies the table style and clears the view.
 * SetContent copies the date range and vehicle name from the parameters into the header and adds
 * the rows of ReportData.ResultTable. ReportData must therefore be assigned before SetContent is
 * called, and ClearContent empties both the header and the rows.
 */
using System.Windows.Forms;

using XPTable.Models;
using XPTable.Events;
using XPTable.Editors;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;

namespace Torlafen.Analisys
{
    public partial class AvFuelPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Holds the parameters last passed to SetContent.
        /// </summary>
        private AvFuelPoParamsObj mParams;
			
        public AvFuelPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
        public AvFuelPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

		
        public AvFuelPoTable()
        {
            InitializeComponent();
            Header = AvFuelPoHead;
            Localize();
        }
        /// <summary>
        /// Passes the parent report and the table content type to the base class, and hides the
        /// header's label name.
        /// </summary>
        public AvFuelPoTable(FBaseDockReport parent)
            : base(parent,ContentType.Table)
        {
            InitializeComponent();

            Header = AvFuelPoHead;
            AvFuelPoHead.ShowLabelName(false);
            Localize();
        }
        #region IFormInitialize Members
        /// <summary>
        /// Holds the dataset whose ResultTable is shown; SetContent reads it without a null check.
        /// </summary>
        private AvFuelPoDataSet mReportData;

        /// <summary>
        /// Obiekt odpowiedzialny za definicję wyglądu arkusza raportu
        /// </summary>
        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = AvFuelPoHead;

            // Each AddColumn call takes a localized title and width, the data field name, and for
            // some columns a flag and a format string. F1 shows one decimal place and F2 two, so
            // 12.345 appears as 12.3 or 12.35.
            AddColumn(new UTCColumn(LC.Localizer["Analisys.ColTankDate"], 120), "TankDate").Alignment = ColumnAlignment.Center;
				AddColumn(new TextColumn(LC.Localizer["Analisys.ColFuelType"], 40), "FuelType").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColFuelTank"], 80), "FuelTank", true, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColFuelGps"], 80), "FuelGps", true, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColFuelDiff"], 50), "FuelDiff", false, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColFuelValue"], 60), "FuelValue", false, @"F2").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColInvoiceValue"], 70), "InvoiceValue", true, @"F2").Alignment = ColumnAlignment.Center;
	            AddColumn(new TextColumn(LC.Localizer["Analisys.ColFullTank"], 80), "FullTank").Alignment = ColumnAlignment.Center;
	            AddColumn(new TextColumn(LC.Localizer["Analisys.ColPourMan"], 80), "PourMan", false, @"F0").Alignment = ColumnAlignment.Center;
	            AddColumn(new TextColumn(LC.Localizer["Analisys.ColInvoiceNr"], 80), "InvoiceNr").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColCounter"], 80), "Counter", false, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColLastTankKm"], 80), "LastTankKm", false, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColAvgUsedFuel"], 80), "AvgUsedFuel", false, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColCost1kmbetwT"], 80), "Cost1kmbetwT", false, @"F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new NumberColumn(LC.Localizer["Analisys.ColCounterH"], 80), "CounterH", false, "F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new TimeSpanColumn(LC.Localizer["Analisys.ColLastTankH"], 80), "LastTankH", false, "F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColAvgUsedFuelH1"], 80), "AvgUsedFuelH", false, "F1").Alignment = ColumnAlignment.Center;
	            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColCost1hbetw"], 80), "Cost1hbetw", false, @"F1").Alignment = ColumnAlignment.Center;
				
            TableView.IndexNames.Add("TankDate");
				
            // Style, clearing and column hints run after all columns exist, so they cover every
            // column.
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["Analisys.AV_FUEL_PO_Label"];
            ClearContent();

            InitBrwsTableColumnsHints();
            return true;
        }

        #endregion

        #region ILocalizable Members

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                AvFuelPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        #endregion

        /// <summary>
        /// Czyści zawartość widoku
        /// </summary>
		public override void ClearContent()
		{
            AvFuelPoHead.ClearContent();
            // Rows are cleared between BeginUpdate and EndUpdate, so the table redraws only once.
            TableView.BeginUpdate();
            TableView.TableModel.Rows.Clear();
            TableView.EndUpdate();
		}
		
        public override void SetContent(IReportParameters param)
        {
            // param must be a non-null AvFuelPoParamsObj; any other type throws on this cast.
            mParams = (AvFuelPoParamsObj) param;
            // The dates are stored in UTC, as the parameter form sets them, and are converted to
            // local time only for display.
            AvFuelPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            AvFuelPoHead.DateTo = mParams.DateStop.ToLocalTime();
            AvFuelPoHead.MainName = mParams.VehicleName;
            TableView.BeginUpdate();
            // ResultTable rows are added between BeginUpdate and EndUpdate, so the table redraws
            // only once after the fill.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Delegates to the base class without change.
            return base.GetParameters(symbol, index);
        }
    }
}
