/*
 * Holds one row of fuel and time figures per vehicle and additional device. Raw values are set
 * through properties, and distance, normal usage, percentages, actual usage and averages are
 * computed on every read. FillRow writes the figures into a DataGridViewRow by column name.
 * CreateRowForTable builds a DataRow for a DataTable. Actual and average fuel figures are written
 * only when FuelUsageMeasurementTypeValue is PhysicalLitres; otherwise the grid shows "-" with a
 * tooltip and the DataRow leaves those fields unset.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    class ZpdudDataRow
    {
        public int VehicleId { get; set; }

        public Int32? AdditionalDeviceAggregationId { get; set; }

        public string OrganisationalUnit { get; set; }

        public string VehiclePlateNumber { get; set; }

        public string VehicleMake { get; set; }

        public string VehicleModel { get; set; }

        public Int16? VehicleProductionYear { get; set; }

        public string VehicleType { get; set; }

        public string VehicleSubtype { get; set; }

        public string AdditionalDeviceName { get; set; }

        public EFuelType? FuelTypeValue { get; set; }

        /// <summary>
        /// Localized name of the fuel type, or "-" when none is set.
        /// </summary>
        public string FuelType
        {
            get
            {
                return FuelTypeValue.HasValue
                    ? EnumNames.ToLocalName(FuelTypeValue.Value)
                    : "-";
            }
        }

        public EFuelLevelMeasureType? FuelMeasurementTypeValue { get; set; }

        public string FuelMeasurementType
        {
            get
            {
                return FuelMeasurementTypeValue.HasValue
                    ? EnumNames.ToLocalName(FuelMeasurementTypeValue.Value)
                    : "-";
            }
        }

        public double InitialMileage { get; set; }

        public double FinalMileage { get; set; }

        /// <summary>
        /// For example, mileages 12500 and 12800 give 300. The result is negative if the final
        /// mileage is below the initial one.
        /// </summary>
        public double DistanceTravelled { get { return FinalMileage - InitialMileage; } }

        public double RouteFuelUsageNorm { get; set; }

        /// <summary>
        /// The norm is per 100 distance units: a norm of 8 over 300 gives 8 × 300 / 100 = 24.
        /// </summary>
        public double NormalFuelUsedForRoutes { get { return RouteFuelUsageNorm * DistanceTravelled / 100; } }

        public double AdditionalDeviceFuelUsageNorm { get; set; }

        /// <summary>
        /// The norm is per hour: 90 minutes at a norm of 4 gives 90 × 4 / 60 = 6.
        /// </summary>
        public double NormalFuelUsedByAdditionalDevice { get { return (AdditionalDeviceTimeMins * AdditionalDeviceFuelUsageNorm / 60); } }

        public double TotalOperationTimeMins { get; set; }

        /// <summary>
        /// The (int) cast drops fractional minutes: 125.7 becomes 125 minutes, shown as "2:05:00".
        /// </summary>
        public string TotalOperationTimeString { get { return FormatTimeSpan(new TimeSpan(0, (int)TotalOperationTimeMins, 0)); } }

        public double RouteTimeMins { get; set; }

        public string RouteTimeString { get { return FormatTimeSpan(new TimeSpan(0, (int)RouteTimeMins, 0)); } }

        /// <summary>
        /// A fraction from 0 upward, not multiplied by 100: 90 of 120 minutes gives 0.75. A zero
        /// total yields 0 instead of dividing by zero.
        /// </summary>
        public double RouteTimePercentage { get { return TotalOperationTimeMins != 0 ? (RouteTimeMins / TotalOperationTimeMins) : 0; } }

        public double TotalFuelUsed { get; set; }

        public double AdditionalDeviceTimeMins { get; set; }

        public string AdditionalDeviceTimeString { get { return FormatTimeSpan(new TimeSpan(0, (int)AdditionalDeviceTimeMins, 0)); } }

        /// <summary>
        /// Measured against route time, not total operation time.
        /// </summary>
        public double AdditionalDeviceTimePercentage { get { return RouteTimeMins != 0 ? (AdditionalDeviceTimeMins / RouteTimeMins) : 0; } }

        public double FuelUsedByAdditionalDevice { get; set; }

        /// <summary>
        /// Whatever is not attributed to the device: 50 total minus 6 by the device gives 44.
        /// </summary>
        public double FuelUsedForRoutes { get { return TotalFuelUsed - FuelUsedByAdditionalDevice; } }

        /// <summary>
        /// Usage per 100 distance units: 44 / (300 / 100) ≈ 14.67. Zero distance gives 0.
        /// </summary>
        public double AverageFuelUsedForRoutes { get { return DistanceTravelled != 0 ? (FuelUsedForRoutes / (DistanceTravelled / 100)) : 0; } }

        /// <summary>
        /// Usage per hour of device time: 6 over 90 minutes gives 6 / 1.5 = 4. Zero minutes gives
        /// 0.
        /// </summary>
        public double AverageFuelUsedByAdditionalDevice { get { return AdditionalDeviceTimeMins != 0 ? (FuelUsedByAdditionalDevice / (AdditionalDeviceTimeMins / 60)) : 0; } }

        public EFuelUsageMeasureType? FuelUsageMeasurementTypeValue { get; set; }

        public IReportParameters GenerationParameters { get; set; }

        /// <summary>
        /// Cells are addressed by column name, so the grid must define every name used here, or the
        /// cell indexer throws. Tag is set to this object so the row can be mapped back to its
        /// data.
        /// </summary>
        public void FillRow(DataGridViewRow row)
        {
            row.Cells["columnOrgUnit"].Value = OrganisationalUnit;
            row.Cells["columnVehiclePlateNumber"].Value = VehiclePlateNumber;
            row.Cells["columnVehicleMake"].Value = VehicleMake;
            row.Cells["columnVehicleModel"].Value = VehicleModel;
            // The (object) cast gives ?? a common type, so a missing year shows as "-".
            row.Cells["columnVehicleProductionYear"].Value = VehicleProductionYear ?? (object)"-";
            row.Cells["columnVehicleType"].Value = VehicleType;
            row.Cells["columnVehicleSubtype"].Value = VehicleSubtype;
            row.Cells["columnAdditionalDeviceName"].Value = AdditionalDeviceName;
            row.Cells["columnFuelType"].Value = FuelType;
            row.Cells["columnFuelMeasurementType"].Value = FuelMeasurementType;
            row.Cells["columnInitialMileage"].Value = InitialMileage;
            row.Cells["columnFinalMileage"].Value = FinalMileage;
            row.Cells["columnDistanceTravelled"].Value = DistanceTravelled;
            row.Cells["columnTotalOperationTime"].Value = TotalOperationTimeString;
            row.Cells["columnRouteTime"].Value = RouteTimeString;
            row.Cells["columnRouteTimePercentage"].Value = RouteTimePercentage;
            row.Cells["columnTotalFuelUsed"].Value = TotalFuelUsed;
            row.Cells["columnRouteFuelUsageNorm"].Value = RouteFuelUsageNorm;
            row.Cells["columnNormalFuelUsedForRoutes"].Value = NormalFuelUsedForRoutes;
            row.Cells["columnAdditionalDeviceOperationTime"].Value = AdditionalDeviceTimeString;
            row.Cells["columnAdditionalDeviceOperationTimePercentage"].Value = AdditionalDeviceTimePercentage;
            row.Cells["columnAdditionalDeviceFuelUsageNorm"].Value = AdditionalDeviceFuelUsageNorm;
            row.Cells["columnNormalFuelUsedByAdditionalDevice"].Value = NormalFuelUsedByAdditionalDevice;
            // A null measurement type compares unequal, so it takes the "-" branch.
            if (FuelUsageMeasurementTypeValue == EFuelUsageMeasureType.PhysicalLitres)
            {
                row.Cells["columnActualFuelUsedByAdditionalDevice"].Value = FuelUsedByAdditionalDevice.ToString("N1");
                // These cells receive strings formatted with N1, computed the same way as the
                // average properties, while the other numeric cells receive raw doubles.
                row.Cells["columnAverageFuelUsedByAdditionalDevice"].Value = AdditionalDeviceTimeMins != 0 ? (FuelUsedByAdditionalDevice / (AdditionalDeviceTimeMins / 60)).ToString("N1") : 0.0.ToString("N1");
                row.Cells["columnActualFuelUsedForRoutes"].Value = FuelUsedForRoutes.ToString("N1");
                row.Cells["columnAverageFuelUsedForRoutes"].Value = DistanceTravelled != 0 ? (FuelUsedForRoutes / (DistanceTravelled / 100)).ToString("N1") : 0.0.ToString("N1");
            }
            else
            {
                // The tooltip is set on each of the four "-" cells.
                var tooltip = LC.Localizer["UserReports.ZPDUD_BlankCellTooltip"];
                row.Cells["columnActualFuelUsedByAdditionalDevice"].Value = "-";
                row.Cells["columnAverageFuelUsedByAdditionalDevice"].Value = "-";
                row.Cells["columnActualFuelUsedForRoutes"].Value = "-";
                row.Cells["columnAverageFuelUsedForRoutes"].Value = "-";
                row.Cells["columnActualFuelUsedByAdditionalDevice"].ToolTipText = tooltip;
                row.Cells["columnAverageFuelUsedByAdditionalDevice"].ToolTipText = tooltip;
                row.Cells["columnActualFuelUsedForRoutes"].ToolTipText = tooltip;
                row.Cells["columnAverageFuelUsedForRoutes"].ToolTipText = tooltip;
            }
            row.Tag = this;
        }

        /// <summary>
        /// NewRow only creates a row with the table's schema; the caller must still add it to the
        /// table's Rows.
        /// </summary>
        public DataRow CreateRowForTable(DataTable table)
        {
            var row = table.NewRow();
            row["OrganisationalUnit"] = OrganisationalUnit;
            row["VehiclePlateNumber"] = VehiclePlateNumber;
            row["VehicleMake"] = VehicleMake;
            row["VehicleModel"] = VehicleModel;
            // A missing year is stored as DBNull.
            row["VehicleProductionYear"] = VehicleProductionYear.HasValue ? VehicleProductionYear.Value : (object)DBNull.Value;
            row["VehicleType"] = VehicleType;
            row["VehicleSubtype"] = VehicleSubtype;
            row["AdditionalDeviceName"] = AdditionalDeviceName;
            row["FuelType"] = FuelType;
            row["FuelMeasurementType"] = FuelMeasurementType;
            // A missing enum value is stored as 0.
            row["FuelTypeValue"] = (int)(FuelTypeValue ?? 0);
            row["FuelMeasurementTypeValue"] = (int)(FuelMeasurementTypeValue ?? 0);
            row["InitialMileage"] = InitialMileage;
            row["FinalMileage"] = FinalMileage;
            row["DistanceTravelled"] = DistanceTravelled;
            row["TotalOperationTimeString"] = TotalOperationTimeString;
            row["RouteTimeString"] = RouteTimeString;
            row["RouteTimePercentage"] = RouteTimePercentage;
            row["TotalFuelUsed"] = TotalFuelUsed;
            row["RouteFuelUsageNorm"] = RouteFuelUsageNorm;
            row["NormalFuelUsedForRoutes"] = NormalFuelUsedForRoutes;
            row["AdditionalDeviceTimeString"] = AdditionalDeviceTimeString;
            row["AdditionalDeviceTimePercentage"] = AdditionalDeviceTimePercentage;
            row["AdditionalDeviceFuelUsageNorm"] = AdditionalDeviceFuelUsageNorm;
            row["NormalFuelUsedByAdditionalDevice"] = NormalFuelUsedByAdditionalDevice;
            // Outside PhysicalLitres these four fields are not assigned and keep the column's
            // default.
            if (FuelUsageMeasurementTypeValue == EFuelUsageMeasureType.PhysicalLitres)
            {
                row["FuelUsedByAdditionalDevice"] = FuelUsedByAdditionalDevice;
                row["AverageFuelUsedByAdditionalDevice"] = AverageFuelUsedByAdditionalDevice;
                row["FuelUsedForRoutes"] = FuelUsedForRoutes;
                row["AverageFuelUsedForRoutes"] = AverageFuelUsedForRoutes;
            }
            return row;
        }

        /// <summary>
        /// Hours are floored from TotalHours, so they can exceed 24: 1500 minutes gives "25:00:00".
        /// N0 adds group separators for the current culture. Seconds are always "00" here, because
        /// every caller builds the span from whole minutes.
        /// </summary>
        private string FormatTimeSpan(TimeSpan t)
        {
            return string.Format("{0:N0}:{1}:{2}",
                Math.Floor(t.TotalHours),
                t.Minutes.ToString("00"),
                t.Seconds.ToString("00"));
        }
    }
}
