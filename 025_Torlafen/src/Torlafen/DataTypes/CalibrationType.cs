namespace Torlafen.DataTypes
{
    /// <summary>
    /// Calibration kinds of a sensor.
    /// </summary>
    public enum CalibrationType
    {
        Unknown = 0,
        Binary = 1,
        CALIB_LIN_fuelLevel = Linearized,
        Default = 3,
        Half = 4,
        Last = 5,
        Linear = Linearized,
        Linearized = 7,
        MLOffset = 8,
        MlOffset = MLOffset,
        MultiplerOffset = MLOffset,
        MULTIPLER_OFFSET = MultiplerOffset,
        Millivolt = 10,
        Single = 11,
        Temperature = 12,
        TEMPERATURE = Temperature,
        Tare = 13,
        TypeBinary = 14,
        TypeLinear = 15,
        TypeMultiplerOffset = 16,
        TypeNone = 17,
        TypeTemperature = 18,
        TypeVoltage = 19,
        Voltage = 20,
        VOLTAGE = Voltage,
        mmc_flats_ferguson2004 = Linearized,
    }
}
