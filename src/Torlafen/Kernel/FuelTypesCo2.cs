namespace Torlafen.Kernel
{
    /// <summary>
    /// Fuel kinds of the CO2 report (idCo2FuelType); Unknown, or NieDotyczy (not applicable), is 0.
    /// </summary>
    public enum FuelTypesCo2
    {
        Unknown = 0,
        NieDotyczy = Unknown,
        Gasoline = 1,
        Petrol = 2,
        LPG = 3,
        CNG = 4,
        DieselFuelLowSulphur = 5,
        DieselFuelUltraLowSulphur = 6,
    }
}
