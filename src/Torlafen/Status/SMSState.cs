namespace Torlafen.Status
{
    /// <summary>
    /// State of a row of the SMS table as the status windows show it: an outgoing message is
    /// waiting (0, Torlafen.SMS.SMSState.New), sent (1, Sended), failed (2, Error) or refused
    /// for the sending limit; an incoming message is new (0) until read (1, setSMSState).
    /// </summary>
    public enum SMSState : byte
    {
        wait = 0,
        ok = 1,
        error = 2,
        noLimit = 3,
        SMS_READED = 1,
    }
}
