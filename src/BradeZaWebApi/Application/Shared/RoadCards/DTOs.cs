using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using BradeZaWebApi.Application.Shared.Vehicles;
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public enum ApprovedState
    {
        ValidatedCorectly = 0,                   
        ValidationExists = 1,                  
        CardStateIsIncorecttoApproved = 2
    }

    public class RoadCardDetailsDto
    {      
        public double? InitialMileage { get; set; }
        public double? FinalMileage { get; set; }     
        public double? DistanceTravelled { get; set; }
        public double? InitialMachineHours { get; set; }       
        public double? FinalMachineHours { get; set; }      
        public double? InitialFuelLevel { get; set; }
        public double? FinalFuelLevel { get; set; }
        public double? FuelUsed { get; set; }
        public double? NormalizedFuelUsed { get; set; }
        public double? AverageFuelUsage { get; set; }
        public double? FuelDifference { get; set; }
        public List<RoadCardDriverDto> Drivers { get; set; }
        public List<ScheduleTaskDto> WorkSchedule { get; set; }
        public List<RefuelingDto> Refuels { get; set; }
        public int? AdditionalDeviceUsageCount { get; set; }
        public int Id { get; set; }
        public string Number { get; set; }
        public string ShortNumber { get; set; }
        public int Year { get { return DateFrom.Year; } }
        public int Month { get { return DateFrom.Month; } }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public RoadCardVehicleDto Vehicle { get; set; }
        public CardStatus Status { get; set; }      
        public object BaseArea { get; set; }  
        public CardType Type { get; set; }
        public TimeSpan WorkTime { get; set; } 
        public TimeSpan IgnitionTime { get; set; }
        public TimeSpan MachineTime { get; set; }
        public byte[] Version { get; set; }
        public string Comments { get; set; }
        public RoadCardDriverDto ReleasedToDriver { get; set; }
        public RoadCardDriverDto ReturnedByDriver { get; set; }
        public IList<ExternalCostDto> ExternalCosts { get; set; }

        [JsonIgnore]
        public double MachineHoursWorked
        {
            // Machine hours worked are the final reading minus the initial one, with a missing
            // reading counted as zero, so 1250.5 and 1242 give 8.5.
            get { return FinalMachineHours.GetValueOrDefault() - InitialMachineHours.GetValueOrDefault(); }
        }        
        [JsonIgnore]
        public string Period {
            get
            {
                // Only the day and month are compared, so two dates that fall on the same day of
                // the same month in different years still print as one day.
                if (DateFrom.Day == DateTo.Day && DateFrom.Month == DateTo.Month)
                {
                    return DateFrom.ToString("dd MMM yyyy");
                }

                // A range is shown with the days only and the month and year of DateFrom, so 3 to
                // 9 March 2021 prints as "3 — 9 Mar 2021".
                return string.Format("{0} — {1} {2}", DateFrom.Day, DateTo.Day, DateFrom.ToString("MMM yyyy"));
            } 
        }
        [JsonIgnore]
        public double MileageDiff
        {
            get {
                // A missing counter reading counts as zero, so a card with only a final mileage
                // returns the whole final reading as the difference.
                var initialMileage = InitialMileage.GetValueOrDefault();
                var finalMileage = FinalMileage.GetValueOrDefault();

                return finalMileage - initialMileage;
            }
        }
        [JsonIgnore]
        public double RefuelsSum
        {
            get
            {
               // Refuels is created by the constructor, but if it is set to null or deserialised
               // as null this call throws.
               return  Refuels.Sum(x =>x.FuelAmountLitres);
            }
        }

        [JsonIgnore]
        public double? FuelUsageCalc
        {
            get
            {
              if (InitialFuelLevel == null || FinalFuelLevel == null)
                    return null;

                // Fuel used is the start level minus the end level plus all refuels, so 40 l at
                // start, 25 l at end and 30 l refuelled give 45 l.
                var usage = (InitialFuelLevel.Value - FinalFuelLevel.Value + RefuelsSum);

                // A negative result means the readings do not add up, and null is returned instead
                // of a negative consumption.
                if (usage < 0)
                    return null;
                return usage;
            }
        }
        [JsonIgnore]
        public double? AverageFuelUsageCalc
        {
            get
            {
                if (FuelUsageCalc == null)
                    return null;

                // This gives litres per 100 units of distance, so 45 l over 600 km gives 7.5, or
                // litres per hour for machine vehicles. A zero divisor returns null.
                var divisor = Vehicle != null && !Vehicle.IsRoadVehicle ? MachineHoursWorked : MileageDiff / 100;
                if (divisor == 0)
                    return null;
                var value = FuelUsageCalc.Value / divisor;
                // A negative average, for example from a final mileage below the initial one, is
                // returned as null.
                if (value < 0)
                    return null;
                return value;
               }
        }



        [JsonIgnore]
        public double? InitialCounter
        {
            get
            {
                // Road vehicles report mileage and all others report machine hours. Vehicle must
                // be set, or this throws.
                if (Vehicle.IsRoadVehicle)
                {
                    return InitialMileage;
                }
                return InitialMachineHours;
            }
        }
        [JsonIgnore]
        public double? FinalCounter
        {
            get
            {
                if (Vehicle.IsRoadVehicle)
                {
                    return FinalMileage;
                }
                return FinalMachineHours;
            }
        }
        [JsonIgnore]
        public string UnitMeter
        {
            get
            {
                return GetUnitMeter(Vehicle.MeterUnit);
            }
        }
        [JsonIgnore]
        public string UnitMeterForFuelUsage
        {
            get
            {
                return GetUnitMeterForFuelUsage(Vehicle.MeterUnit);
            }
        }


        /// <summary>
        /// The three lists start empty so that RefuelsSum and callers that enumerate them do not
        /// need a null check on a new instance.
        /// </summary>
        public RoadCardDetailsDto()
        {
            Drivers = new List<RoadCardDriverDto>();
            WorkSchedule = new List<ScheduleTaskDto>();
            Refuels = new List<RefuelingDto>();

        }
        /// <summary>
        /// Unknown and any unlisted unit fall back to kilometres, in line with IsRoadVehicle, which
        /// treats Unknown as a road vehicle.
        /// </summary>
        private static string GetUnitMeter(VehicleMeterUnit meterUnit)
        {
            switch (meterUnit)
            {
                case VehicleMeterUnit.LitresPer100Km:
                    return "km";
                case VehicleMeterUnit.LitresPerHour:
                    return "mh";
                case VehicleMeterUnit.Unknown:
                    return "km";
            }
            return "km";
        }
        /// <summary>
        /// As with GetUnitMeter, only LitresPerHour gives a per-hour unit, and every other value
        /// gives l/100 km.
        /// </summary>
        private static string GetUnitMeterForFuelUsage(VehicleMeterUnit meterUnit)
        {
            switch (meterUnit)
            {
                case VehicleMeterUnit.LitresPer100Km:
                    return "l/100 km";
                case VehicleMeterUnit.LitresPerHour:
                    return "l/h";
                case VehicleMeterUnit.Unknown:
                    return "l/100 km";
            }
            return "l/100 km";
        }


    }

    public class RoadCardDriverDto
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? PersonId { get; set; }

        [JsonIgnore]
        public RoadCardDriverDto Self
        {
            get { return this; }
        }
        [JsonIgnore]
        public string FullName
        {
            // Trim removes the separating space when either name is missing, so a driver with only
            // a last name gives just that name.
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public override string ToString()
        {
            return FullName;
        }

        public override bool Equals(object obj)
        {
            RoadCardDriverDto o = obj as RoadCardDriverDto;
            if (o == null) return false;

            // Two drivers are equal only when both have a PersonId. A driver without one is never
            // equal to any driver, not even to itself.
            bool equalsPeronId = PersonId.HasValue && o.PersonId.HasValue && PersonId == o.PersonId;

            return FullName == o.FullName && equalsPeronId;

        }
        public override int GetHashCode()
        {
            // The hash uses only FullName, which matches equal drivers because equality also
            // requires equal full names.
            return FullName.GetHashCode();
        }
    }

    public class RoadCardDto
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string ShortNumber { get; set; }
        public int Year { get { return DateFrom.Year; } }
        public int Month { get { return DateFrom.Month; } }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public RoadCardVehicleDto Vehicle { get; set; }
        public CardStatus Status { get; set; }
        public CardType Type { get; set; }
        public object BaseArea { get; set; }
        public byte[] Version { get; set; }
        [JsonIgnore]
        public bool IsCompleted { get { return (Status == CardStatus.Checked || Status == CardStatus.Blocked); } }

    }
    public class RoadCardLockStateDto
    {
        public bool IsReadOnly { get; set; }
        public string LockedBy { get; set; }
        public string WorkstationName { get; set; }
    }
    public class RoadCardVehicleDto
    {
        public int IdMeasureObject { get; set; }
        public string Name { get; set; }
        public string PlateNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string SideNumber { get; set; }
        public DistanceMeasurementType DistanceMeasurementMethod { get; set; }
        public FuelMeasurementType FuelMeasurementMethod { get; set; }
        public string InventoryNumber { get; set; }
        public FuelTypes FuelType { get; set; }
        public double FuelUsageNorm { get; set; }
        public double FuelTankCapacity { get; set; }
        public VehicleMeterUnit MeterUnit { get; set; }
        public int? ProductionYear { get; set; }
        public string OwnerName { get; set; }
        public string ControlingNumber { get; set; }
        public string AditionalDevice { get; set; }
        public double? AditionalDeviceFuelUsageNorm { get; set; }
        public FuelUsageMeasurementType FuelUsageMeasurementMethod { get; set; }

        [JsonIgnore]
        public bool IsRoadVehicle { get { return MeterUnit == VehicleMeterUnit.LitresPer100Km || MeterUnit == VehicleMeterUnit.Unknown; } }
    }

    public class SapEntryDto
    {
        public string ControllingArea { get; set; }
        public string DocumentNumber { get; set; }
        public string StatisticalKeyFigure { get; set; }
        public double StatisticalQuantity { get; set; }
        public string ReceiverCostCenter { get; set; }
        public string ReceiverOrder { get; set; }
        public string ReceiverWorkBreakdown { get; set; }
        public string Text { get; set; }
        public string VehiclePlateNumber { get; set; }
        public string ControllingOrderNumber { get; set; }
        public string Unit { get; set; }
    }

    public class SapExportDataDto
    {
        public SapHeaderDto Header { get; set; }
        public IList<SapEntryDto> Entries { get; set; }

        public SapExportDataDto()
        {
            Header = new SapHeaderDto();
            Entries = new List<SapEntryDto>();
        }
    }

    public class SapHeaderDto
    {
        public string ControllingArea { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime PostingDate { get; set; }
        public string UserName { get; set; }
        public string Text { get; set; }
    }
    public enum RoadCardErrorType
    {
        /// <summary>
        /// Nieznany błąd
        /// </summary>
        Unknow = 0,
        /// <summary>
        ///  W zadaniu wynikającym z arkusza drogowego pole Numer PSP, Numer zlecenia lub Numer przeznaczenia kosztu nie jest uzupełnione.
        /// </summary>
        CentreNumberIsEmptyForRoadCardTask,
        /// <summary>
        /// W zadaniu wynikającym z arkusza drogowego wartość w polu Numer PSP, Numer zlecenia lub Numer przęznaczenia kosztu nie występuje w strukturze PSP, struturze zleceń wewnętrznych lub strukturze przeznaczeń kosztów.
        /// </summary>
        CentreNumberNotExistsForRoadCardTask,
        /// <summary>
        /// Dla zadania wynikającego z arkusza drogowego nie wskazano kierowcy.
        /// </summary>
        DriverIsEmptyForRoadCardTask,
        /// <summary>
        /// Dla pojazdu drogowego w arkuszu w polu końcowe wskazania nie wskazano licznika przebiegu.
        /// </summary>
        FinalMileageIsEmpty,
        /// <summary>
        /// Dla pojazdu drogowego w arkuszu w polu początkowe wskazania nie wskazano licznika przebiegu.
        /// </summary>
        InitialMileageIsEmpty,
        /// <summary>
        /// Dla pojazdu drogowego w arkuszu w polu końcowe wskazania podano przebieg niższy niż w polu początkowe wskazania.
        /// </summary>
        FinalMileageIsLowerThenInitialMileage,
        /// <summary>
        /// Dla pojazdu drogowego wartość w polu czas włączenia silnika jest niezgodna z sumą czasów włączenia silnica z zadań w AD.
        /// </summary>
        IgnitionTimeIsNotEqualsToSumOfRoadCardTasks,
        /// <summary>
        /// Dla pojazdu drogowego wartość w polu czas pracy niezgodna z sumą czasów pracy z zadań w AD.
        /// </summary>
        WorkTimeIsNotEqualsToSumOfRoadCardTasks,
        /// <summary>
        /// Wartość w polu odpracowane godziny jest niezgodna z sumą godzin z zadań w AD. 
        /// </summary>
        MachineHoursIsNotEqualsToSumOfRoadCardTasks,
        /// <summary>
        /// Wartość w polu przebieg po różnicy wskazań jest niezgodna z sumą odległości z zadań w AD.  
        /// </summary>
        DistanceIsNotEqualsToSumOfRoadCardTasks,
        /// <summary>
        /// Wartość w polu końcowy poziom paliwa nie jest uzupełniona.
        /// </summary>
        FinalFuelLevelIsEmpty,
        DateFromEmptyForRoadCardTask,
        DateToEmptyForRoadCardTask

    }

    public enum RoadCardCheckState
    {
        /// <summary>
        /// Poprawnie zweryfikowany
        /// </summary>
        ValidatedCorectly = 0,
        /// <summary>
        /// Błąd weryfikacji
        /// </summary>
        ValidationError = 1,
        /// <summary>
        /// Nie dotyczy
        /// </summary>
        NotApply = 2
    }



    /// <summary>Status zadania: zatwierdzone, gdy ma zatwierdzającego (ApproverId, ApprovedDate)</summary>
    public enum ScheduleTaskStatus
    {
        NotApproved = 0,
        Approved = 1
    }

    public class ScheduleTaskDto
    {
        /// <summary>ID zadania drogowego</summary>
        public int Id { get; set; }
        /// <summary>Status zadania</summary>
        public ScheduleTaskStatus Status { get; set; }
        /// <summary>Data i czas rozpoczęcia zadania</summary>
        public DateTime? DateFrom { get; set; }
        /// <summary>Data i czas zakończenia zadania</summary>
        public DateTime? DateTo { get; set; }
        /// <summary>Numer PSP/Zlecenia swewnętrznego/Komórki kosztowej</summary>
        public string CostCentreNumber { get; set; }
        /// <summary>Typ centrum kosztu</summary>
        public CostType CostCentreType { get; set; }
        /// <summary>Przejechana odległość</summary>
        public double Distance { get; set; }
        /// <summary>Czas pracy</summary>
        public TimeSpan WorkTime { get; set; }
        /// <summary>Czas pracujacego silnika</summary>
        public TimeSpan IgnitionTime { get; set; }
        /// <summary>Czas pracy silnika (godziny odpracowane)</summary>
        public TimeSpan MachineTime { get; set; }
        /// <summary>Uwogi</summary>
        public string Notes { get; set; }
        /// <summary>Informacje o kierowcy wykonującym zadanie</summary>
        public RoadCardDriverDto Driver { get; set; }
        public int AdditionalDeviceUsageCount { get; set; }
        public double InitialMileage { get; set; }
        public double FinalMileage { get; set; }
        public TimeSpan StopTime { get; set; }
        public int ExternalId { get; set; }
        public string SourceAddress { get; set; }
        public string DestinationAddress { get; set; }
        public int? DriverId { get; set; }
        public string ApproverName { get; set; }
        public int? ApproverId { get; set; }
        public DateTime? ApprovedDate { get; set; }

        /// <summary>
        /// Data rozpoczęcia zadania
        /// </summary>
        [JsonIgnore]
        public DateTime Date
        {
            get
            {
                // DateFrom is treated as UTC and shown in local time. With no start date, the
                // minimum date is returned so that TimeFrom gives midnight.
                return DateFrom.HasValue ? DateFrom.Value.ToLocalTime() : new DateTime(0, DateTimeKind.Local);
            }
            set
            {
                // The start is kept in UTC, so a local value converts back on read.
                DateFrom = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Czas rozpoczęcia zadania
        /// </summary>
        [JsonIgnore]
        public TimeSpan TimeFrom
        {
            get
            {
                return Date.TimeOfDay;
            }
            set
            {
                // Only the time of day is replaced, and the local date of the start is kept.
                var date = Date.Date;
                var dateTime = date.AddSeconds(value.TotalSeconds);
                Date = dateTime;
            }
        }

        /// <summary>
        /// Czas zakończenia zadania
        /// </summary>
        [JsonIgnore]
        public TimeSpan TimeTo
        {
            get
            {
                return (DateTo.HasValue ? DateTo.Value.ToLocalTime() : new DateTime(0, DateTimeKind.Local)).TimeOfDay;
            }
            set
            {
                // The end time is built on the start's local date, so a task that passes midnight
                // gets an end earlier than its start.
                var dateTime = Date.Date;
                dateTime = dateTime.AddSeconds(value.TotalSeconds);
                DateTo = dateTime.ToUniversalTime();
            }
        }

        public ScheduleTaskDto Clone()
        {
            var clone = MemberwiseClone() as ScheduleTaskDto;
            // MemberwiseClone shares the Driver reference, so a new driver is built to keep edits
            // on the clone apart. A missing driver stays missing.
            clone.Driver = Driver == null ? null : new RoadCardDriverDto { FirstName = Driver.FirstName, LastName = Driver.LastName, PersonId = Driver.PersonId };
            return clone;
        }
    }

    /// <summary>Typ centrum kosztu</summary>
    public enum CostType
    {
        /// <summary>Zlecenie CO- Numer PSP</summary>
        Psp = 1,

        /// <summary>Zlecenie CO- Zlecenie wewnętrzne</summary>
        Order = 2,

        /// <summary>Zlecenie CO- Komórka kosztowa</summary>
        Mpk = 3,

    }
    public enum FuelMeasurementType
    {    
        None = 0,
        CAN = 1,
        Probe = 2,
        FuelUsageCAN = 3
    }

    public enum FuelUsageMeasurementType
    {        
        /// <summary>
        /// Brak
        /// </summary>
        Null = -1,       
        /// <summary>
        /// Brak
        /// </summary>
        None = 0,
        /// <summary>
        /// Pomiar wskazań bezpośredno z CAN
        /// </summary>
        FuelLevelCAN = 1,
        /// <summary>
        /// Pomiar wskazań z sondy
        /// </summary>
        FuelLevelProbe = 2,
        /// <summary>
        /// Pomiar wskazań bezpośredno z CAN
        /// </summary>
        FuelUsageCAN = 3
    }

    /// <summary>
    /// Sposób pomiaru przebiegu
    /// </summary>
    public enum DistanceMeasurementType
    {
        Unknown = 0,
        /// <summary>
        /// Pomiar przebiegu przez CAN
        /// </summary>
        CAN = 1,
        /// <summary>
        /// Pomiar przebiegu przez GPS
        /// </summary>
        GPS = 2
    }

    public static class CardStatusName
    {
        /// <summary>
        /// The status names are in Polish and are shown to users.
        /// </summary>
        private static readonly Dictionary<CardStatus, string> dictionary = new Dictionary<CardStatus, string>

		                                                                     {
		                                                                     	{CardStatus.New, "Nowa"},
		                                                                     	{CardStatus.Released, "Wydana"},
		                                                                     	{CardStatus.Returned, "Zwrócona"},
		                                                                     	{CardStatus.Checked, "Sprawdzona"},
		                                                                     	{CardStatus.Blocked, "Zablokowana"},
		                                                                     };

        public static IDictionary<CardStatus, string> Names { get { return dictionary; } }
    }
    public static class CardTypeName
    {
        private static Dictionary<CardType, string> dictionary;
        public static Dictionary<CardType, string> Names
        {
            get
            {
                // The dictionary is built on first access without a lock, so two threads reading
                // it together may both build it.
                if (dictionary != null)
                {
                    return dictionary;
                }
                dictionary = new Dictionary<CardType, string>();
                dictionary.Add(CardType.Unknown, "Nieznany");
                dictionary.Add(CardType.All, "Wszystkie");
                dictionary.Add(CardType.OneDay, "Dzienna");
                dictionary.Add(CardType.Weekly, "Tygodniowa");
                dictionary.Add(CardType.Monthly, "Miesięczna");
                return dictionary;
            }
        }
    }
    public enum VehicleMeterUnit
    {
        Unknown = 0,
        /// <summary>
        /// l/100 km
        /// </summary>
        LitresPer100Km = 1,
        /// <summary>
        /// l/h
        /// </summary>
        LitresPerHour = 2,
        /// <summary>Pojazd rozliczany w motogodzinach (l/h)</summary>
        Engine_hours = LitresPerHour
    }
    public enum CardStatus
    {
        New = 1,
        Released = 2,
        Returned = 3,
        Checked = 4,
        Blocked = 5,

        // Names of the same states in the approval flow of the client parts.
        Planned = New,
        InProgress = Released,
        WaitingForApprove = Returned,
        Approved = Checked,
        Rejected = Blocked
    }
    public enum CardType
    {
        Unknown = -1,
        All = 0,
        OneDay = 1,
        Daily = OneDay,
        Weekly = 2,
        Monthly = 3
    }
    public enum PrintRoadCardTemplateType
    {
        Default = 0,
        /// <summary>Wydruk dla operatora audytu</summary>
        TaltevanOperator = 1,
    }
    public enum SapExportTemplateType
    {
        None = 0,
        /// <summary>Plik dla operatora audytu</summary>
        TaltevanOperator = 1,
        /// <summary>Plik dla obsługi technicznej</summary>
        TaltevanSerwis = 2,
    }
}
