namespace Torlafen.DataTypes
{
    /// <summary>
    /// Where a driver assignment comes from.
    /// </summary>
    public enum EDriverSourceType
    {
        Identifier = 0,
        Protocol = 1,
        RFID = 2,
        Rfid = RFID,
        VehicleAdmin = 3,
    }
}
