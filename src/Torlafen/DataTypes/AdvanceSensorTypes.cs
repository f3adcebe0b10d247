namespace Torlafen.DataTypes
{
    /// <summary>
    /// Global ids of the computed (advanced) sensor types, which follow the device sensor types of SensorTypes.
    /// </summary>
    public enum AdvanceSensorTypes
    {
        Sum = 443,
        Average = 444,
        BinaryLogic = 445,
        DistanceCounter = 446,
        MoveDurationCounter = 447,
        EngineOnDurationCounter = 448,
    }
}
