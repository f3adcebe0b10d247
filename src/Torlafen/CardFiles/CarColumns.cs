using System.Collections.Generic;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// The vehicle fields the card export can write, in the order EksportCars writes them; the
    /// numbers are the values the column list hands back.
    /// </summary>
    public enum CarColumns
    {
        UniqName,
        ProdYear,
        RegistrationCard,
        RegistrationNr,
        Info,
        FuelTank,
        Combustion,
        Vin,
        EngineNr,
        FuelCard,
        WarrantyCard,
        InsuranceNr,
        MaxSpeed,
        IdleEngSpeed,
        MaxEngSpeed,
        IdUser,
        TradeMark,
        ModelName,
        OwnerName,
        GlobalID
    }

    /// <summary>Column headers of the vehicle export (fixed Polish text, as the user export's).</summary>
    public static class CarColumnsDict
    {
        public static readonly Dictionary<CarColumns, string> Dict = new Dictionary<CarColumns, string>
        {
            { CarColumns.UniqName, "Nazwa" },
            { CarColumns.ProdYear, "Rok produkcji" },
            { CarColumns.RegistrationCard, "Dowód rejestracyjny" },
            { CarColumns.RegistrationNr, "Numer rejestracyjny" },
            { CarColumns.Info, "Informacje" },
            { CarColumns.FuelTank, "Zbiornik paliwa" },
            { CarColumns.Combustion, "Spalanie" },
            { CarColumns.Vin, "VIN" },
            { CarColumns.EngineNr, "Numer silnika" },
            { CarColumns.FuelCard, "Karta paliwowa" },
            { CarColumns.WarrantyCard, "Karta gwarancyjna" },
            { CarColumns.InsuranceNr, "Numer polisy" },
            { CarColumns.MaxSpeed, "Prędkość maksymalna" },
            { CarColumns.IdleEngSpeed, "Obroty biegu jałowego" },
            { CarColumns.MaxEngSpeed, "Obroty maksymalne" },
            { CarColumns.IdUser, "Użytkownik" },
            { CarColumns.TradeMark, "Marka" },
            { CarColumns.ModelName, "Model" },
            { CarColumns.OwnerName, "Jednostka organizacyjna" },
            { CarColumns.GlobalID, "Identyfikator globalny" }
        };
    }

    /// <summary>
    /// The worker fields the card export can write, in the order EksportWorkers writes them.
    /// </summary>
    public enum WorkerColumns
    {
        Name,
        LastName,
        Acronym,
        IdCard,
        Email,
        Pesel,
        CellPhone,
        Appointment,
        OwnerName,
        GlobalID
    }

    /// <summary>Column headers of the worker export.</summary>
    public static class WorkerColumnsDict
    {
        public static readonly Dictionary<WorkerColumns, string> Dict = new Dictionary<WorkerColumns, string>
        {
            { WorkerColumns.Name, "Imię" },
            { WorkerColumns.LastName, "Nazwisko" },
            { WorkerColumns.Acronym, "Akronim" },
            { WorkerColumns.IdCard, "Numer dowodu" },
            { WorkerColumns.Email, "E-mail" },
            { WorkerColumns.Pesel, "PESEL" },
            { WorkerColumns.CellPhone, "Telefon komórkowy" },
            { WorkerColumns.Appointment, "Stanowisko" },
            { WorkerColumns.OwnerName, "Jednostka organizacyjna" },
            { WorkerColumns.GlobalID, "Identyfikator globalny" }
        };
    }
}
