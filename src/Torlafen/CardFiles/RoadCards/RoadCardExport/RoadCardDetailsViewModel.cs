/*
 * Turns one road card's details record into the text columns of a printed road card, doing all the
 * work in the constructor in one pass. It decides once whether the card counts mileage or machine
 * hours. Every number goes through Number and every duration through Time. The start and end of
 * work come from the schedule sorted by start, and the two row lists are filled: refuels in date
 * order with running record numbers, then tasks in start order. Missing collections and strings
 * become empty, so absent values show as empty strings rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BradeZaWebApi.Application.Shared.RoadCards;

namespace Torlafen.CardFiles.RoadCards.RoadCardExport
{
    /// <summary>
    /// A road card's details as its print shows them: the counters (mileage of a road vehicle,
    /// machine hours of another), fuel levels and use, the times, the first and last task, the
    /// refuellings and the work schedule; numbers as text ("0.#"), times as hours:minutes.
    /// </summary>
    internal class RoadCardDetailsViewModel
    {
        public string InitialCounter { get; set; }
        public string FinalCounter { get; set; }
        public string CounterDiff { get; set; }
        public string InitialFuelLevel { get; set; }
        public string FinalFuelLevel { get; set; }
        public string RefuelsSum { get; set; }
        public string FuelUsed { get; set; }
        public string AverageFuelUsage { get; set; }
        public string WorkTime { get; set; }
        public string IgnitionTime { get; set; }
        public string MachineTime { get; set; }
        public string WorkStartedDate { get; set; }
        public string WorkFinishedDate { get; set; }
        public string Comments { get; set; }
        public IList<RefuelingViewModel> RefuelingViewModelCollection { get; set; } = new List<RefuelingViewModel>();
        public IList<WorkScheduleViewModel> WorkScheduleViewModelCollection { get; set; } = new List<WorkScheduleViewModel>();

        public RoadCardDetailsViewModel(RoadCardDetailsDto details)
        {
            // A card with no vehicle counts as a road vehicle. This one flag picks mileage or
            // machine hours for the three counters and for every refuel row's counter column.
            bool road = details.Vehicle == null || details.Vehicle.IsRoadVehicle;
            InitialCounter = Number(road ? details.InitialMileage : details.InitialMachineHours);
            FinalCounter = Number(road ? details.FinalMileage : details.FinalMachineHours);
            CounterDiff = Number(road ? details.DistanceTravelled : details.MachineHoursWorked);
            InitialFuelLevel = Number(details.InitialFuelLevel);
            FinalFuelLevel = Number(details.FinalFuelLevel);
            List<RefuelingDto> refuels = details.Refuels ?? new List<RefuelingDto>();
            // Totals the litres of all refuels. With no refuels the sum is 0, so the text is "0",
            // not empty.
            RefuelsSum = Number(refuels.Sum(r => r.FuelAmountLitres));
            FuelUsed = Number(details.FuelUsed);
            AverageFuelUsage = Number(details.AverageFuelUsage);
            WorkTime = Time(details.WorkTime);
            IgnitionTime = Time(details.IgnitionTime);
            MachineTime = Time(details.MachineTime);
            // Ordering by the nullable DateFrom puts tasks without a start first, because null
            // sorts below any date. The schedule rows below keep this order.
            List<ScheduleTaskDto> tasks = (details.WorkSchedule ?? new List<ScheduleTaskDto>()).OrderBy(t => t.DateFrom).ToList();
            // The start of work is the earliest DateFrom among the tasks that have one.
            DateTime? started = tasks.Where(t => t.DateFrom.HasValue).Select(t => t.DateFrom).FirstOrDefault();
            // The end of work is the DateTo of the last task, in DateFrom order, that has a
            // DateTo.
            DateTime? finished = tasks.Where(t => t.DateTo.HasValue).Select(t => t.DateTo).LastOrDefault();
            // ToLocalTime treats a time as UTC unless its Kind is already Local. An absent date
            // prints as an empty string.
            WorkStartedDate = started.HasValue ? started.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm") : "";
            WorkFinishedDate = finished.HasValue ? finished.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm") : "";
            Comments = details.Comments ?? "";
            // Refuel rows are numbered from 1 in date order. OrderBy is stable, so refuels with
            // the same date keep their order in the record.
            int nr = 1;
            foreach (RefuelingDto r in refuels.OrderBy(r => r.Date))
            {
                // A refuel with no seller, driver or invoice gets empty text in that column. Its
                // counter column shows mileage or machine hours by the same road flag as the card.
                RefuelingViewModelCollection.Add(new RefuelingViewModel
                {
                    RecordNumber = nr++,
                    Date = r.Date,
                    Location = r.SellerName ?? "",
                    FuelAmount = Number(r.FuelAmountLitres),
                    DriverFullName = r.Driver != null ? r.Driver.FullName : "",
                    Mileage = Number(road ? r.Mileage : r.MachineHours),
                    InvoiceNumber = r.InvoiceNumber ?? ""
                });
            }
            foreach (ScheduleTaskDto t in tasks)
            {
                // Each task becomes one row, in start order. The date shows only the local day,
                // and the approver column is always empty.
                WorkScheduleViewModelCollection.Add(new WorkScheduleViewModel
                {
                    Date = t.DateFrom.HasValue ? t.DateFrom.Value.ToLocalTime().ToString("yyyy-MM-dd") : "",
                    CostCentreNumber = t.CostCentreNumber ?? "",
                    Purpose = t.Notes ?? "",
                    Driver = t.Driver != null ? t.Driver.FullName : "",
                    IgnitionTime = Time(t.IgnitionTime),
                    WorkTime = Time(t.WorkTime),
                    MachineTime = Time(t.MachineTime),
                    Distance = Number(t.Distance),
                    Approver = ""
                });
            }
        }

        /// <summary>
        /// Formats with at most one decimal, rounded, in the current culture. For example, 12.34
        /// gives "12.3", 7.0 gives "7", and null gives an empty string.
        /// </summary>
        private static string Number(double? value)
        {
            return value.HasValue ? value.Value.ToString("0.#") : "";
        }

        /// <summary>
        /// Shows whole hours, which may exceed 24, and then two-digit minutes. For example, 1 day 2
        /// h 5 min has TotalHours 26.08 and prints as "26:05".
        /// </summary>
        private static string Time(TimeSpan time)
        {
            return string.Format("{0}:{1:00}", (int)time.TotalHours, time.Minutes);
        }
    }
}
