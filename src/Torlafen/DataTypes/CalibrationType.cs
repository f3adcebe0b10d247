namespace Torlafen.DataTypes
{
    /// <summary>
    /// Calibration kinds of a sensor. A calibration's type is written with ToString and read back by
    /// CalibTypesNames ("linear", "multipleroffset"...); of the names a value has, ToString gives one,
    /// and the order below makes it the one that is read back.
    /// </summary>
    public enum CalibrationType
    {
        Unknown = 0,
        Binary = 1,
        Default = 3,
        Half = 4,
        Last = 5,
        Linear = 7,
        Linearized = Linear,
        CALIB_LIN_fuelLevel = Linear,
        mmc_flats_ferguson2004 = Linear,
        MULTIPLER_OFFSET = MultiplerOffset,
        MlOffset = MultiplerOffset,
        MLOffset = MultiplerOffset,
        MultiplerOffset = 8,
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
    }
}
