namespace Torlafen.DataTypes
{
    /// <summary>
    /// Which worker an RFID alarm compares the card read against (alarm parameter compare_type,
    /// stored as a number). The second names are the complex alarm's spellings of the same choices
    /// (both show the same labels).
    /// </summary>
    public enum ERFIDCompareType : byte
    {
        AnyWorker = 0,
        Anyone = AnyWorker,
        NoWorker = 1,
        None = NoWorker,
        CurrentWorker = 2,
        Identical = CurrentWorker,
        OtherWorker = 3,
        Different = OtherWorker,
    }
}
