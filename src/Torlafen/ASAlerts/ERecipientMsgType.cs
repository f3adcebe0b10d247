using System;

namespace Torlafen.ASAlerts
{
    /// <summary>How a recipient of an alert is told (AlarmReceivers.msgType, flags).</summary>
    [Flags]
    enum ERecipientMsgType
    {
        None = 0,
        Email = 1,
        Phone = 2,
    }
}
