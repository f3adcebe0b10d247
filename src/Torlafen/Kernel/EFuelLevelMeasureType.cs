namespace Torlafen.Kernel
{
    /// <summary>
    /// How fuel level is measured; a null id is None (0).
    /// </summary>
    public enum EFuelLevelMeasureType
    {
        None = 0,
        BuiltInSensor = 1,
        CAN = 2,
        Can = CAN,
        Level = 3,
        PhysicalLitres = 4,
        Probe = 5,
        Swimmer = 6,
    }
}
