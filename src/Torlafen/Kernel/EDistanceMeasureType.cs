namespace Torlafen.Kernel
{
    /// <summary>
    /// How distance is measured; a null id is -1 (CDistanceMeasureType).
    /// </summary>
    public enum EDistanceMeasureType
    {
        Null = -1,
        CAN = 0,
        Can = CAN,
        GPS = 1,
        Gps = GPS,
    }
}
