namespace Torlafen.Utils.DeviceSharedObj.Teltonika2021
{
    /// <summary>Whether a Teltonika I/O value is read as a signed number.</summary>
    public enum ESignType
    {
        UNSIGNED = 0,
        SIGNED = 1,
    }
}
