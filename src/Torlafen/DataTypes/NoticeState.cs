namespace Torlafen.DataTypes
{
    /// <summary>
    /// State of a vehicle notice (MObjectNotifications.state, TINYINT): SENDED while it waits on
    /// the server for its condition; the server's check gives Off while the condition is not met
    /// and On once it is.
    /// </summary>
    public enum NoticeState : byte
    {
        Undefined = 0,
        SENDED = 1,
        Off = 2,
        On = 3,
    }
}
