namespace Torlafen.DataTypes
{
    /// <summary>
    /// How an alarm message is sent; a receiver's channels are combined as flags.
    /// </summary>
    public enum AlarmMsgType
    {
        NoMsg = 0,
        None = NoMsg,
        Email = 1,
        EMail = Email,
        Mail = Email,
        TextMsg = 2,
        SMS = TextMsg,
        Sms = TextMsg,
        MobileApp = 4,
        PUSH = MobileApp,
        Push = MobileApp,
    }
}
