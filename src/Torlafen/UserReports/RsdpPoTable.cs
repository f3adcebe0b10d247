/*
 * Shows the report as a table with one row per day, giving business and private time, distance and
 * fuel use, together with the sums. Before SetContent is called, the caller must set ReportData;
 * SetContent then casts the parameters, fills the header and appends the rows from ResultTable.
 * InitContent builds the columns, registers "Day" as the row index and adds the "RST_ZZ_PO"
 * context menu item. That menu is offered only when the aggregation name contains one of two fixed
 * literals. GetParameters turns a clicked day into parameters for that report, limited to the
 * event condition tied to the chosen aggregation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using XPTable.Events;
using XPTable.Models;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Formularz prezentacji raportu z czasami i drogami wyznaczonymi automatycznie
    /// </summary>
    public partial class RsdpPoTable : ReportContent, ILocalizable, IFormInitialize
    {

        /// <summary>
        /// Set by SetContent. Properties that read mParams need SetContent to have run first.
        /// </summary>
        RsdpPoParamsObj mParams;
        /// <summary>
        /// Must be assigned through ReportData before SetContent, which reads its ResultTable.
        /// </summary>
        RsdpPoDataSet mReportData;

        bool CanSwitchToEventDetailsReport
        {
            get
            {
                var aggregName = mParams.AggregName;
                if (string.IsNullOrEmpty(aggregName))
                {
                    return false;
                }
                // Lowercasing makes the match case-insensitive. Either of the two literals turns
                // on the context menu.
                aggregName = aggregName.ToLower();
                return aggregName.Contains("jazda służbowa") || aggregName.Contains("jazda prywatna");
            }
        }

        protected override bool CanShowContextMenu
        {
            get
            {
                return CanSwitchToEventDetailsReport;
            }
        }

        public RsdpPoTable()
        {
            InitializeComponent();
            Header = RsdpPoHead;

            Localize();
        }

        public RsdpPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            // Header is assigned in both constructors and again in InitContent.
            InitializeComponent();
            Header = RsdpPoHead;
            Localize();
        }

        public RsdpPoDataSet ReportData
        {
            get { return this.mReportData; }
            set { this.mReportData = value; }
        }

        public RsdpPoParamsObj Params
        {
            get { return this.mParams; }
            set { this.mParams = value; }
        }



        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 32;

            Header = RsdpPoHead;
            // The "Day" column holds a UTC date shown as yyyy-MM-dd. Time columns are
            // right-aligned, and the double columns below use "F1", one decimal place.
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 80), "Day").Format = "yyyy-MM-dd";
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColTimeBusines"], 100), "TimeBusines", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColTimePriv"], 100), "TimePriv", true).Alignment = ColumnAlignment.Right; ;
            AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColSumTime"], 85), "Time", true).Alignment = ColumnAlignment.Right;


            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistanceBusines"], 80), "DistanceBusines", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistancePriv"], 80), "DistancePriv", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColDistance"], 80), "Distance", true, "F1").Alignment = ColumnAlignment.Right;

          
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColFuelUsedBusines"], 90), "FuelUsedBusines", true, "F1").Alignment = ColumnAlignment.Right; ;
            AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColFuelUsedPriv"], 90), "FuelUsedPriv", true, "F1").Alignment = ColumnAlignment.Right; ;
           

            // "Day" is the index name, and GetParameters expects a DateTime as the first element
            // of the index list.
            TableView.IndexNames.Add("Day");
            ReportElements.SetTableStyle(BrwsTable);
            // Registers the menu item whose symbol GetParameters handles.
            AddItemMenu("RST_ZZ_PO", true);
            TableView.ContextMenuStrip = ContextPopMenu;
            // mParams may still be null here, so the title gets an empty vehicle name.
            SetReportTitle();
           
            ClearContent();
            InitBrwsTableColumnsHints();
            
            return true;
            
        }


        #region ILocalizable Members

        /// <summary>
        /// Lokalizacja komunikatów
        /// </summary>
        public override void Localize()
        {
            var localizer = LC.Localizer;
            // Column headers are localized in InitContent, so nothing is set here.
            if (localizer == null)
                return;
        }

        #endregion ILocalizable Members

        public override void ClearContent()
        {
            RsdpPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(Torlafen.Kernel.IReportParameters param)
        {
            // param must be an RsdpPoParamsObj, otherwise the cast throws.
            mParams = (RsdpPoParamsObj)param;

            // The stored UTC dates are converted to local time for display.
            RsdpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RsdpPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RsdpPoHead.MainName = mParams.VehicleName;

            TableView.BeginUpdate();
            // Rows are appended to what the table already holds; ClearContent is what empties it.
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            // The title is refreshed now that the vehicle name is known.
            SetReportTitle();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RST_ZZ_PO")
            {
                var indexList = index as List<object>;
                // Returns null unless the index is a non-empty List<object> whose first element is
                // a DateTime.
                if (indexList == null || indexList.Count == 0)
                {
                    return null;
                }
                var utcTime = indexList[0];
                if (!(utcTime is DateTime))
                {
                    return null;
                }
                var utcDate = ((DateTime)utcTime).ToUniversalTime();
                // Spans the whole clicked day, for example 00:00:00.000 to 23:59:59.999, by adding
                // one day and subtracting one millisecond.
                var utcNextDate = utcDate.AddDays(1).AddMilliseconds(-1);

                var rst_zz_po_params = new RstZzPoParamsObj()
                {
                    DateStart = utcDate,
                    DateStop = utcNextDate,
                    MOID = mParams.MOID,
                    VehicleName = mParams.VehicleName,
                };

                var cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.EventConditions) as EventConditionsCache;
                EventConditionObj eventCondition = null;
                // Takes the first event condition whose IdAggregateValue equals the chosen
                // aggregation. When none matches, the list below holds a single null.
                foreach (var elem in cache.Items)
                {
                    if (elem.IdAggregateValue == mParams.Aggreg)
                    {
                        eventCondition = elem;
                        break;
                    }
                }

                rst_zz_po_params.Events = new List<EventConditionObj> { eventCondition };

                return rst_zz_po_params;
            }

            // Other menu symbols are handled by the base class.
            return base.GetParameters(symbol, index);
        }

        private void SetReportTitle()
        {
            // The resource key joins ReportTitleSymbol with RSDP_PO, and the vehicle name follows,
            // or an empty string when mParams is null.
            ReportTitle = String.Format("{0} {1}", LC.Localizer[Resources.ReportTitleSymbol+ ERegisteredForms.RSDP_PO], mParams != null ? mParams.VehicleName : "");
        }

    } // class RsdpPoTable
} // namespace Torlafen.UserReports
