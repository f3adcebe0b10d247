namespace Torlafen.Kernel
{
    /// <summary>
    /// How fuel usage is measured; a null id is None (0).
    /// </summary>
    public enum EFuelUsageMeasureType
    {
        None = 0,
        Can = 1,
        FuelLevelCAN = 2,
        FuelLevelProbe = 3,
        FuelUsageCAN = 4,
        LevelCan = 5,
        LevelSonda = 6,
        PhysicalLitres = 7,
    }
}
