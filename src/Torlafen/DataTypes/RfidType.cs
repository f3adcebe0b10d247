namespace Torlafen.DataTypes
{
    /// <summary>
    /// RFID identifier kinds.
    /// </summary>
    public enum RfidType
    {
        Driver = 0,
    }
}
