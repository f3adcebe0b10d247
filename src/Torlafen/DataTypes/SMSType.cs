/*
 * Numbers SMS kinds 0 to 8 in declaration order, each with a single name.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// SMS kinds.
    /// </summary>
    public enum SMSType
    {
        Alert = 0,
        INBOUND = 1,
        INBOUND_CALL_INFO = 2,
        SMSNotification = 3,
        SMSUnknownToken = 4,
        SMSUser = 5,
        USER = 6,
        received = 7,
        sended = 8,
    }
}
