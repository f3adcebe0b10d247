/*
 * Shows the RSLOT_PO or RSLOT_WO result for one vehicle or one worker. mType decides the first
 * column's title, the header label and which name MainName gives. Columns bind to
 * RslotPoDataSet.Columns names, SetContent keeps the parameters for the header, and ReportData
 * must be assigned before the base class reads Rows.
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
    /// Table view of the RSLOT_PO / RSLOT_WO reports: the trips of one vehicle (with its drivers)
    /// or one worker (with the vehicles), start and stop time and place, distance, times, speeds,
    /// fuel, odometer and the extra parameter column (as RslotNTable).
    /// </summary>
    public class RslotPoTable : OneObjectTable
    {
        private RslotPoParamsObj mParams;
        private RslotPoDataSet mReportData;

        /// <summary>
        /// The parameterless constructor leaves this at the enum's default value.
        /// </summary>
        private readonly RslotPoForm.RSLOT_POType mType;

        public RslotPoTable()
        {
            Localize();
        }

        public RslotPoTable(FBaseDockReport parent, RslotPoForm.RSLOT_POType type)
            : base(parent)
        {
            // Set before Localize, which reads it to pick the header label.
            mType = type;
            Localize();
        }

        protected override void AddColumns()
        {
            // The first column holds the other party: workers in the vehicle report and vehicles
            // in the worker report, both drawn from the same WorkerOrCarName field.
            AddColumn(new TextColumn(LC.Localizer[mType == RslotPoForm.RSLOT_POType.Vehicle ? "StdReports.Worker" : "StdReports.Vehicle"], 120), RslotPoDataSet.Columns.WorkerOrCarName).Alignment = ColumnAlignment.Left;
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartTime"], 80), RslotPoDataSet.Columns.RouteStartTime).Alignment = ColumnAlignment.Left;
            TextColumn cs = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), RslotPoDataSet.Columns.PositionStartHtml);
            cs.Alignment = ColumnAlignment.Left;
            cs.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStop"], 80), RslotPoDataSet.Columns.RouteStopTime).Alignment = ColumnAlignment.Left;
            TextColumn ce = (TextColumn)AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), RslotPoDataSet.Columns.PositionStopHtml);
            ce.Alignment = ColumnAlignment.Left;
            ce.Renderer = new GTextRenderer(true, GTextWrapMode.NoWrap);
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 74), RslotPoDataSet.Columns.Distance, true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 60), RslotPoDataSet.Columns.RouteTime, true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColStopTime"], 60), RslotPoDataSet.Columns.ParkingTime, true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), RslotPoDataSet.Columns.AverageSpeed, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), RslotPoDataSet.Columns.MaxSpeed, "F1").Alignment = ColumnAlignment.Right;
            // Fuel, odometer, the extra parameter column and the note appear here but not in the
            // RSLOT_N table.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsed"], 70), RslotPoDataSet.Columns.FuelUsed, true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColCounter"], 80), RslotPoDataSet.Columns.Odometer, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOtherParams"], 120), RslotPoDataSet.Columns.OtherParams);
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColNote"], 120), RslotPoDataSet.Columns.Note);
            // IdEvent is registered as an index field of the table view, as in RslotNTable.
            TableView.IndexNames.Add("IdEvent");
        }

        /// <summary>
        /// Picks VehicleName or WorkerName by mType, and is empty before SetContent.
        /// </summary>
        protected override string MainName { get { return mParams != null ? (mType == RslotPoForm.RSLOT_POType.Vehicle ? mParams.VehicleName : mParams.WorkerName) : ""; } }

        /// <summary>
        /// One title key serves both report types.
        /// </summary>
        protected override string TitleKey { get { return "StdReports.RSLOT_PO_Title"; } }

        /// <summary>
        /// Throws if read before ReportData has been assigned.
        /// </summary>
        protected override DataTable Rows { get { return mReportData.ResultTable; } }

        public override void Localize()
        {
            // The header caption follows mType, matching the name MainName supplies.
            if (LC.Localizer != null)
                Head.MainDescName = LC.Localizer[mType == RslotPoForm.RSLOT_POType.Vehicle ? "StdReports.Vehicle" : "StdReports.Worker"];
        }

        public override void SetContent(IReportParameters param)
        {
            // Stored before the base call, so the base sees the new name if it reads MainName.
            // Another parameter type makes the cast throw.
            mParams = (RslotPoParamsObj)param;
            base.SetContent(param);
        }

        public RslotPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
    }
}
