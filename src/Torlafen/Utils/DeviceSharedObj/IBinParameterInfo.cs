namespace Torlafen.Utils.DeviceSharedObj
{
    /// <summary>One bit (or group of bits, Bitmask) of a device parameter that is a sensor of its own.</summary>
    public interface IBinParameterInfo
    {
        int ID { get; }
        ulong Bitmask { get; }
        string Name { get; }
        string Description { get; }
        string DevSupport { get; }
    }
}
