/*
 * Shows the RSLOT_N result table for one trailer. AddColumns binds each column to a field of
 * mReportData.ResultTable by name, and SetContent keeps the parameters so the header can name the
 * trailer. ReportData must be assigned before the base class asks for Rows.
 */
namespace Torlafen.GpsReports
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Reports;
    using System.Data;
    using XPTable.Models;
    using XPTable.Renderers;

    /// <summary>
    /// Table view of the RSLOT_N report: the trips of the vehicles that pulled one trailer, with
    /// start and stop time and place, distance, times and speeds (as RspGpsPoTable).
    /// </summary>
    public class RslotNTable : OneObjectTable
    {
        private RslotNParamsObj mParams;
        private RslotNDataSet mReportData;

        public RslotNTable()
        {
            Localize();
        }

        public RslotNTable(FBaseDockReport parent)
            : base(parent)
        {
            Localize();
        }

        /// <summary>
        /// The second argument of each AddColumn is the name of a result-table field, so these
        /// strings must match the columns of ResultTable.
        /// </summary>
        protected override void AddColumns()
        {
            AddColumn(new TextColumn(LC.Localizer["StdReports.Vehicle"], 120), "MoName").Alignment = ColumnAlignment.Left;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80), "RouteStart").Alignment = ColumnAlignment.Left;
            // The position columns use GTextRenderer with wrapping turned off, so long places stay
            // on one line.
            TextColumn cs = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "RouteStartPozHtml");
            cs.Alignment = ColumnAlignment.Left;
            cs.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), "RouteStop").Alignment = ColumnAlignment.Left;
            TextColumn ce = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), "RouteStopPozHtml");
            ce.Alignment = ColumnAlignment.Left;
            ce.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 74), "Distance", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 60), "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColStopTime"], 60), "StopTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), "AvgSpeed", "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), "MaxSpeed", "F1").Alignment = ColumnAlignment.Right;
            // IdEvent is registered as an index field of the table view.
            TableView.IndexNames.Add("IdEvent");
        }

        /// <summary>
        /// Empty until SetContent has supplied parameters.
        /// </summary>
        protected override string MainName { get { return mParams != null ? mParams.TrailerName : ""; } }

        protected override string TitleKey { get { return "StdReports.RSLOT_N_Title"; } }

        /// <summary>
        /// Throws if read before ReportData has been assigned.
        /// </summary>
        protected override DataTable Rows { get { return mReportData.ResultTable; } }

        public override void Localize()
        {
            // Only the header label changes here; column titles are read from the localizer when
            // AddColumns runs.
            if (LC.Localizer != null)
                Head.MainDescName = LC.Localizer["StdReports.Trailer"];
        }

        public override void SetContent(IReportParameters param)
        {
            // Stored before the base call, so anything the base reads through MainName already
            // sees the new trailer. A parameter object of another type makes the cast throw.
            mParams = (RslotNParamsObj)param;
            base.SetContent(param);
        }

        public RslotNDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
