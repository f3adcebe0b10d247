namespace BradeZaWebApi.Application.Shared.VehicleExpenses
{
    /// <summary>Typ wydatku</summary>
    public enum FMExpenseTypes
    {
        /// <summary>Nieznany</summary>
        Unknow = 0,

        /// <summary>Paliwo</summary>
        Fuel = 1,

         /// <summary>Serwis</summary>
        Servis = 2,

        /// <summary>Eksploatacja</summary>
        Exploitation = 3,

        /// <summary>Ubezpieczenie OC</summary>
        Insurance = 4,

        /// <summary>Przegląd II i późniejsze</summary>
         Inspection = 5,

        /// <summary>Opłaty leasingowe</summary>
        Leasing = 6,

        /// <summary>Pozostałe wydatki</summary>
        OtherExpenses = 7,

        /// <summary>Oplaty autostrady</summary>
        ViatoolAndHighway = 8,

        /// <summary>Wynagrodzenie</summary>
        Salary = 9,

        // Spellings used by the client parts; each names the value above.
        Unknown = Unknow,
        ExpenseFuel = Fuel,
        Refuel = Fuel,
        Tankowanie = Fuel,
        Serwis = Servis,
        Service = Servis,
        Servicing = Servis,
        Expl = Exploitation,
        Exploiting = Exploitation,
        Inspections = Inspection,
        ViaTool = ViatoolAndHighway,
        Viatool = ViatoolAndHighway,
        HiwayFinesAndViatoll = ViatoolAndHighway,
        Other = OtherExpenses,
        MiscExpenses = OtherExpenses,
    }

     /// <summary>Jednostka miary</summary>
    public enum MeasureUnits : byte
    {
        /// <summary>Brak</summary>
        None = 0,
        /// <summary>Kilogram</summary>
        Kg,
        /// <summary>Stopień Celsjusza</summary>
        C,
        /// <summary>Sztuki</summary>
        Unit,
        /// <summary>Litr</summary>
        L,
        /// <summary>Metr</summary>
        M,
        /// <summary>Wolt</summary>
        V,
        /// <summary>Kilometr na godzinę</summary>
        Km_h,
        /// <summary>Mpa</summary>
        MPa,
        /// <summary>Amper</summary>
        A,
        /// <summary>Obr/min</summary>
        Round_min,
        /// <summary>Kilometr</summary>
        Km,
        /// <summary>m/s^2</summary>
        MS2,
        /// <summary>g</summary>
        G,
        // Units the client parts use that the list above lacks.
        Procent,
        ON_OFF,
        sekundy,
        do_personalizowania,

        // Spellings used by the client parts; each names the value above.
        Undefined = None,
        Unknown = None,
        NULL = None,
        l = L,
        Metry = M,
        Kilometry = Km,
        KmGodz = Km_h,
        Wolty = V,
        StopnieC = C,
        Aperture = A,
    }
}
