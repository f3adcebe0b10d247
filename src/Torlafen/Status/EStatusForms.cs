namespace Torlafen.Status
{
    /// <summary>
    /// The status windows a group, owner or vehicle can be shown on; one bit each in the
    /// CheckedInForms masks (saved by checkMOGroup).
    /// </summary>
    [System.Flags]
    public enum EStatusForms : ushort
    {
        TableStatus = 0x0001,
        MapStatus = 0x0002,
    }
}
