namespace Torlafen.DataTypes
{
    /// <summary>
    /// State of a vehicle's data sending to e-TOLL (eTollStatus.status in the database, the
    /// e-toll status notification and the web API's status counters). The second names are the
    /// ones the status grid uses for the same states.
    /// </summary>
    public enum ETollStatus
    {
        NoRegister = 0,
        NoDataSending = 1,
        SendingOk = 2,
        SendingDelayed = 3,
        SendingError = 4,

        NotRegistered = NoRegister,
        Disabled = NoDataSending,
        Active = SendingOk,
        Delayed = SendingDelayed,
        NoData = SendingError,
    }
}
