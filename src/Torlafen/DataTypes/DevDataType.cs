namespace Torlafen.DataTypes
{
    /// <summary>
    /// Kinds of device data the client asks the server for.
    /// </summary>
    public enum DevDataType
    {
        AggregStatus = 0,
        AggregStatusList = 1,
        DeviceInfoList = 2,
    }
}
