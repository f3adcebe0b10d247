namespace Torlafen.DataTypes
{
    /// <summary>
    /// Group of an alarm receiver (idGroup in AlarmReceivers).
    /// </summary>
    public enum EAlarmGroup : byte
    {
        None = 0
    }
}
