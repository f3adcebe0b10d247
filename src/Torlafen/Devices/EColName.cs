namespace Torlafen.Devices
{
    /// <summary>
    /// Parts of a device row text of DeviceList that DeviceList.Filter can match: the text split on
    /// its bold tags is [markup, serial number, the rest].
    /// </summary>
    public enum EColName
    {
        SerialNumber = 1,
    }
}
