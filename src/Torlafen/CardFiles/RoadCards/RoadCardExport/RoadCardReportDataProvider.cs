/*
 * Builds the data tables behind printed road card reports from a list of road card DTOs. The
 * constructor copies the list and fills a RoadCardDataSet once. That fill covers the logo head
 * table and three id tables (daily, weekly, monthly), which list cards that have a vehicle,
 * ordered by plate number and then start date. The report engine then calls OnRoadCardProcessing
 * with a subreport name and a card id. Each call clears and refills the matching section tables
 * from that card and its details, then returns named data sources wrapping them. The section
 * tables are shared across calls, so each holds only the most recently requested card's rows.
 * Dispose calls Clear on the details provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.CardFiles.RoadCards.DataSet;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.CommonComp.PrintAndExport.RoadCards;
using BradeZaWebApi.Application.Shared.RoadCards;
using static Torlafen.CommonComp.ExportByMSRepView;

namespace Torlafen.CardFiles.RoadCards.RoadCardExport
{
    internal class RoadCardReportDataProvider : IRoadCardReportDataProvider, IDisposable
    {
        /// <summary>
        /// Lookups by id search this full list, not the filtered and sorted id tables built from
        /// it.
        /// </summary>
        private IList<RoadCardDto> RoadCardList;
        /// <summary>
        /// Built once in the constructor; its section tables (Header, RoadCardSummary, Refuelings,
        /// RoadCardCosts, Notes, RoadCardProperties) are overwritten on every OnRoadCardProcessing
        /// call.
        /// </summary>
        private RoadCardDataSet DataSet;

        /// <summary>
        /// One details provider per instance, queried by the header, refuelings, costs and notes
        /// sections; Dispose calls Clear on it.
        /// </summary>
        private IRoadCardDetailsProvider RoadCardDetailsProvider = new RoadCardDetailsProvider();

        public RoadCardReportDataProvider(IEnumerable<RoadCardDto> roadCardList)
        {
            // Materialized once, so the caller's sequence is enumerated a single time and later
            // lookups see a fixed snapshot.
            RoadCardList = roadCardList.ToList();
            // PrepareDataSet reads RoadCardList, so it must run after the assignment above.
            DataSet = PrepareDataSet();
        }

        public DataTable DailyRoadCards => DataSet.DailyRoadCards;
        public DataTable WeeklyRoadCards => DataSet.WeeklyRoadCards;
        public DataTable MonthlyRoadCards => DataSet.MonthlyRoadCards;
        public DataTable HeadTable => DataSet.HeadTable;

        /// <summary>
        /// Each of the four sections accepts Daily, Weekly and Monthly names, with or without the
        /// TaltevanOperator suffix, and all variants of one section build the same tables. Matching
        /// is exact and case-sensitive; any other name falls to the default branch and the method
        /// returns null.
        /// </summary>
        public IList<RoadCardDataSource> OnRoadCardProcessing(string reportName, int idRoadCard)
        {
            IList<RoadCardDataSource> s = null;
            switch (reportName)
            {
                case "DailyRoadCardHeader":
                case "WeeklyRoadCardHeader":
                case "MonthlyRoadCardHeader":
                case "DailyRoadCardHeaderTaltevanOperator":
                case "WeeklyRoadCardHeaderTaltevanOperator":
                case "MonthlyRoadCardHeaderTaltevanOperator":
                    s = SetupHeaderDataSources(idRoadCard);
                    break;
                case "DailyRoadCardRefuelings":
                case "WeeklyRoadCardRefuelings":
                case "MonthlyRoadCardRefuelings":
                case "DailyRoadCardRefuelingsTaltevanOperator":
                case "WeeklyRoadCardRefuelingsTaltevanOperator":
                case "MonthlyRoadCardRefuelingsTaltevanOperator":
                    s = SetupRefuelingsDataSources(idRoadCard);
                    break;
                case "WeeklyRoadCardCosts":
                case "MonthlyRoadCardCosts":
                case "WeeklyRoadCardCostsTaltevanOperator":
                case "MonthlyRoadCardCostsTaltevanOperator":
                case "DailyRoadCardCosts":
                case "DailyRoadCardCostsTaltevanOperator":
                    s = SetupCostsDataSources(idRoadCard, reportName);
                    break;
                case "DailyRoadCardNotes":
                case "DailyRoadCardNotesTaltevanOperator":
                case "WeeklyRoadCardNotes":
                case "MonthlyRoadCardNotes":
                case "WeeklyRoadCardNotesTaltevanOperator":
                case "MonthlyRoadCardNotesTaltevanOperator":
                    s = SetupNotesDataSources(idRoadCard);
                    break;
                default:
                    break;
            }
            return s;
        }

        public void Dispose()
        {
            RoadCardDetailsProvider.Clear();
        }

        private RoadCardDataSet PrepareDataSet()
        {
            // Null cards and cards without a vehicle are dropped before sorting, because the sort
            // reads Vehicle.PlateNumber. For example, cards for plate A starting on day 2 and day
            // 1 plus one for plate B come out as A (day 1), A (day 2), B. The query is deferred,
            // so each of the three Where calls below re-runs the filter and sort before its
            // ToList.
            var orderedRoadCardList = RoadCardList.Where(x => x != null && x.Vehicle != null).OrderBy(x => x.Vehicle.PlateNumber).ThenBy(x => x.DateFrom);
            RoadCardDataSet roadCardDataSet = new RoadCardDataSet();
            // The head table depends only on the current user's settings, not on the road card
            // list.
            FillHeaderTable(roadCardDataSet.HeadTable);
            FillDailyRoadCardsReportData(roadCardDataSet.DailyRoadCards, orderedRoadCardList.Where(x => x.Type == CardType.Daily).ToList());
            FillWeeklyRoadCardsReportData(roadCardDataSet.WeeklyRoadCards, orderedRoadCardList.Where(x => x.Type == CardType.Weekly).ToList());
            FillMonthlyRoadCardsReportData(roadCardDataSet.MonthlyRoadCards, orderedRoadCardList.Where(x => x.Type == CardType.Monthly).ToList());
            return roadCardDataSet;
        }

        #region Setup DataSources

        /// <summary>
        /// Fills one header row of card and vehicle values, with enum fields turned into display
        /// labels. It then fills the summary and properties tables and returns four sources,
        /// including the shared HeadTable.
        /// </summary>
        private IList<RoadCardDataSource> SetupHeaderDataSources(int idRoadCard)
        {
            var roadCard = GetRoadCardById(idRoadCard);
            var vehicle = roadCard.Vehicle;

            var headerTable = DataSet.Header;
            headerTable.Clear();
            // The tank capacity keeps at most one decimal: 60 gives "60 l" and 62.54 gives "62.5
            // l".
            headerTable.AddHeaderRow(
                roadCard.Number, roadCard.DateFrom, roadCard.DateTo, vehicle.Make,
                vehicle.Model, vehicle.PlateNumber, vehicle.OwnerName,
                SerializeFuelType(vehicle), vehicle.FuelTankCapacity.ToString("0.#") + " l",
                SerializeDistanceMeasurementMethod(vehicle), SerializeFuelMeasurementMethod(vehicle),
                vehicle.AditionalDevice, SerializeFuelUsageMeasurementMethod(vehicle));

            var roadCardSummaryTable = DataSet.RoadCardSummary;
            roadCardSummaryTable.Clear();
            // An incomplete card leaves the summary table with no rows. A completed card whose
            // details come back null gets one blank row.
            if (roadCard.IsCompleted)
            {
                RoadCardDetailsViewModel roadCardDetails = RoadCardDetailsProvider.GetRoadCardDetails(roadCard);
                if (roadCardDetails == null)
                {
                    roadCardSummaryTable.Rows.Add();
                }
                else
                {
                    roadCardSummaryTable.AddRoadCardSummaryRow(
                        roadCardDetails.InitialCounter, roadCardDetails.FinalCounter, roadCardDetails.CounterDiff,
                        roadCardDetails.InitialFuelLevel, roadCardDetails.FinalFuelLevel,
                        roadCardDetails.RefuelsSum, roadCardDetails.FuelUsed,
                        roadCardDetails.AverageFuelUsage, roadCardDetails.WorkTime,
                        roadCardDetails.IgnitionTime, roadCardDetails.MachineTime,
                        roadCardDetails.WorkStartedDate, roadCardDetails.WorkFinishedDate);
                }
            }

            var roadCardPropertiesDataSource = SetupRoadCardPropertiesDataSource(roadCard);
            // "Summary" wraps DataSet.RoadCardSummary, the same table filled above through
            // roadCardSummaryTable.
            return new List<RoadCardDataSource> {
                new RoadCardDataSource("Header", headerTable),
                new RoadCardDataSource("HeadTable", DataSet.HeadTable),
                new RoadCardDataSource("Summary", DataSet.RoadCardSummary),
                roadCardPropertiesDataSource
            };
        }

        /// <summary>
        /// Lists the refuelings of a completed card whose details were found; otherwise the table
        /// holds only padding rows.
        /// </summary>
        private IList<RoadCardDataSource> SetupRefuelingsDataSources(int idRoadCard)
        {
            var refuelingsTable = DataSet.Refuelings;
            refuelingsTable.Clear();

            RoadCardDto roadCard = GetRoadCardById(idRoadCard);
            if (roadCard.IsCompleted)
            {
                RoadCardDetailsViewModel roadCardDetails = RoadCardDetailsProvider.GetRoadCardDetails(roadCard);
                if (roadCardDetails != null)
                {
                    foreach (RefuelingViewModel refueling in roadCardDetails.RefuelingViewModelCollection)
                    {
                        // Each refueling date is converted to local time before it is stored.
                        refuelingsTable.AddRefuelingsRow(refueling.RecordNumber, refueling.Date.ToLocalTime(), refueling.Location,
                            refueling.FuelAmount, refueling.DriverFullName, refueling.Mileage, refueling.InvoiceNumber);
                    }
                }
            }

            // Pads the table to at least four rows. One refueling gets three blank rows added; six
            // refuelings get none, and all six are kept.
            while (refuelingsTable.Rows.Count < 4)
            {
                refuelingsTable.Rows.Add();
            }

            return new List<RoadCardDataSource> { new RoadCardDataSource("Refuelings", refuelingsTable) };
        }

        /// <summary>
        /// Writes a single row holding the vehicle's IsRoadVehicle flag. The header and costs
        /// sections both call this, and each call clears the table first.
        /// </summary>
        private RoadCardDataSource SetupRoadCardPropertiesDataSource(RoadCardDto roadCard)
        {
            var table = DataSet.RoadCardProperties;
            table.Clear();
            table.AddRoadCardPropertiesRow(roadCard.Vehicle.IsRoadVehicle);
            return new RoadCardDataSource("RoadCardProperties", table);
        }

        /// <summary>
        /// Adds one costs row per work schedule entry of a completed card with details. It returns
        /// the costs table together with the road card properties source.
        /// </summary>
        private IList<RoadCardDataSource> SetupCostsDataSources(int idRoadCard, string reportName)
        {
            var roadCard = GetRoadCardById(idRoadCard);
            RoadCardDataSource roadCardPropertiesDataSource = SetupRoadCardPropertiesDataSource(roadCard);

            var roadCardCostsTable = DataSet.RoadCardCosts;
            roadCardCostsTable.Clear();
            if (roadCard.IsCompleted)
            {
                RoadCardDetailsViewModel roadCardDetails = RoadCardDetailsProvider.GetRoadCardDetails(roadCard);
                if (roadCardDetails != null)
                {
                    foreach (WorkScheduleViewModel workSchedule in roadCardDetails.WorkScheduleViewModelCollection)
                    {
                        roadCardCostsTable.AddRoadCardCostsRow(
                            workSchedule.Date, workSchedule.CostCentreNumber, workSchedule.Purpose,
                            workSchedule.Driver, workSchedule.IgnitionTime, workSchedule.WorkTime,
                            workSchedule.MachineTime, workSchedule.Distance, workSchedule.Approver);
                    }
                }
            }

            // Pads to at least seventeen rows: five work schedule entries get twelve blank rows,
            // and twenty entries stay at twenty.
            while (roadCardCostsTable.Rows.Count < 17)
            {
                roadCardCostsTable.Rows.Add();
            }

            return new List<RoadCardDataSource> { new RoadCardDataSource("RoadCardCosts", roadCardCostsTable), roadCardPropertiesDataSource };
        }

        /// <summary>
        /// Always produces exactly one notes row, holding the card's comments.
        /// </summary>
        private IList<RoadCardDataSource> SetupNotesDataSources(int idRoadCard)
        {
            var roadCard = GetRoadCardById(idRoadCard);
            var table = DataSet.Notes;
            table.Clear();
            // Unlike the other sections, this one does not check IsCompleted. When the returned
            // details are null, the notes row is added with no comments.
            RoadCardDetailsViewModel roadCardDetails = RoadCardDetailsProvider.GetRoadCardDetails(roadCard);
            table.AddNotesRow(roadCardDetails?.Comments);
            return new List<RoadCardDataSource> { new RoadCardDataSource("Notes", table) };
        }

        #endregion

        /// <summary>
        /// Reads the report header configuration of the current user. With no configuration or no
        /// logo the table stays empty; otherwise it gets one row of logo bytes with the second
        /// column left null.
        /// </summary>
        private void FillHeaderTable(RoadCardDataSet.HeadTableDataTable table)
        {
            ReportHeaderConfig reportHeader = Glob.User.GetUserHdrConfig();

            if (reportHeader?.Logo == null)
                return;

            byte[] logo = ImageToByteArray(reportHeader.Logo);
            table.AddHeadTableRow(logo, null);
        }

        #region Pomocnicze

        /// <summary>
        /// First throws InvalidOperationException when no card has the id. If several cards share
        /// the id, the earliest one in the original list order wins, not the sorted order.
        /// </summary>
        private RoadCardDto GetRoadCardById(int idRoadCard)
        {
            return RoadCardList.First(x => x.Id == idRoadCard);
        }

        /// <summary>
        /// Clears the table and then adds one row per card id, keeping the plate-and-date order of
        /// the list passed in.
        /// </summary>
        private DataTable FillDailyRoadCardsReportData(RoadCardDataSet.DailyRoadCardsDataTable table, List<RoadCardDto> roadCardList)
        {
            table.Clear();
            roadCardList.ForEach(roadCard =>
            {
                table.AddDailyRoadCardsRow(roadCard.Id);
            });
            return table;
        }

        /// <summary>
        /// Same steps as the daily fill, but for weekly cards.
        /// </summary>
        private DataTable FillWeeklyRoadCardsReportData(RoadCardDataSet.WeeklyRoadCardsDataTable table, List<RoadCardDto> roadCardList)
        {
            table.Clear();
            roadCardList.ForEach(roadCard =>
            {
                table.AddWeeklyRoadCardsRow(roadCard.Id);
            });
            return table;
        }

        /// <summary>
        /// Same steps as the daily fill, but for monthly cards.
        /// </summary>
        private DataTable FillMonthlyRoadCardsReportData(RoadCardDataSet.MonthlyRoadCardsDataTable table, List<RoadCardDto> roadCardList)
        {
            table.Clear();
            roadCardList.ForEach(roadCard =>
            {
                table.AddMonthlyRoadCardsRow(roadCard.Id);
            });
            return table;
        }

        /// <summary>
        /// Maps the numeric fuel type to a short label, with several enum values sharing one label.
        /// Diesel, DieselB10, DieselLPG and DieselLPGB10 all give "ON"; any value not listed gives
        /// an empty string.
        /// </summary>
        private static string SerializeFuelType(RoadCardVehicleDto vehicle)
        {
            switch ((EFuelType)vehicle.FuelType)
            {
                case EFuelType.Pb95CJB10:
                case EFuelType.Pb95CJB10LPG:
                    return "Pb";
                case EFuelType.Pb95LPG:
                    return "Pb/LPG";
                case EFuelType.Diesel:
                case EFuelType.DieselB10:
                case EFuelType.DieselLPG:
                case EFuelType.DieselLPGB10:
                    return "ON";
                case EFuelType.LNG:
                    return "LPG";
                case EFuelType.CNG:
                    return "CNG";
                case EFuelType.DieselBio:
                case EFuelType.DieselBioB10:
                case EFuelType.DieselBioLPG:
                case EFuelType.DieselBioLPGB10:
                    return "ON/CNG";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only the Can and Gps values get a label; every other value prints as an empty string.
        /// </summary>
        private static string SerializeDistanceMeasurementMethod(RoadCardVehicleDto vehicle)
        {
            switch ((EDistanceMeasureType)vehicle.DistanceMeasurementMethod)
            {
                case EDistanceMeasureType.Can:
                    return "CAN";
                case EDistanceMeasureType.Gps:
                    return "GPS";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns a fixed label for the three listed fuel level methods and an empty string for
        /// any other value.
        /// </summary>
        private static string SerializeFuelMeasurementMethod(RoadCardVehicleDto vehicle)
        {
            switch ((EFuelLevelMeasureType)vehicle.FuelMeasurementMethod)
            {
                case EFuelLevelMeasureType.Can:
                    return "CAN";
                case EFuelLevelMeasureType.Level:
                    return "Pływak";
                case EFuelLevelMeasureType.BuiltInSensor:
                    return "Sonda";
                default:
                    return "";
            }
        }

        /// <summary>
        /// None and any unlisted value both give an empty string, so the two cannot be told apart
        /// in the printed header.
        /// </summary>
        private static string SerializeFuelUsageMeasurementMethod(RoadCardVehicleDto vehicle)
        {
            switch ((EFuelUsageMeasureType)vehicle.FuelUsageMeasurementMethod)
            {
                case EFuelUsageMeasureType.None:
                    return "";
                case EFuelUsageMeasureType.LevelCan:
                    return "Poziom paliwa CAN";
                case EFuelUsageMeasureType.LevelSonda:
                    return "Poziom paliwa Sonda";
                case EFuelUsageMeasureType.Can:
                    return "Zużycie paliwa CAN";
                default:
                    return "";
            }
        }
            #endregion
        }
}
