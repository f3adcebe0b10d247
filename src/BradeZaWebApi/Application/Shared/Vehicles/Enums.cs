namespace BradeZaWebApi.Application.Shared.Vehicles
{
    /// <summary>Ryzyko roamingu</summary>
    public enum VehicleRoamingRiskCategory
    {
        /// <summary>
        /// Kategoria nieznana
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// W zakresie ryzyka za granicą
        /// </summary>
        AtRiskAbroad = 1,

        /// <summary>
        /// Poza zakresem ryzyka za granicą
        /// </summary>
        AtRiskNotAbroad = 2,

        /// <summary>
        /// Poza zakresem ryzyka
        /// </summary>
        NotAtRisk = 3,

        /// <summary>
        /// Nazwa używana przez klienta dla AtRiskAbroad
        /// </summary>
        RoamingRisk = AtRiskAbroad
    }

    /// <summary>
    /// Rodzaj paliwa
    /// </summary>
    public enum FuelTypes
    {
        /// <summary>
        /// Nieznany
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Benzwna bezołowiowa 95
        /// </summary>
        NPb95 = 1,

        /// <summary>
        /// Benzyna bezołowiowa 98
        /// </summary>
        NPb98 = 2,

        /// <summary>
        /// Olej napędowy
        /// </summary>
        ON = 3,

        /// <summary>
        /// LPG
        /// </summary>
        LPG = 4,

        /// <summary>
        /// The numeric values of fuel types may be persisted, so a new type should take the next
        /// free number, not be inserted between existing ones.
        /// </summary>
        OE = 5,

        /// <summary>
        /// Olej estryfikowany lniany
        /// </summary>
        OEL = 6,

        /// <summary>
        /// Olej napędowy z gliceryną
        /// </summary>
        ONG = 7,

        /// <summary>
        /// Olej napędowy z dodatkiem do 40% estrów
        /// </summary>
        ONIZ40 = 8,

        /// <summary>
        /// AdBlue
        /// </summary>
        AdBlue = 9,

        // Spellings used by the client parts; each names the value above.
        BenzynaBio = 10,
        CNG = 11,
        Other = 12,
        OtherProduct = Other,
        Brak = Unknown,
        Nieustalony = Unknown,
        NOTDEFINED = Unknown,
        Non = Unknown,
        None = Unknown,
        Undefined = Unknown,
        ftUnknown = Unknown,
        ONGIZ40 = ONIZ40,
        eLPG = LPG,
        Benzyna = NPb95,
    }
}
