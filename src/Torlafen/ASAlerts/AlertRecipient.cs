namespace Torlafen.ASAlerts
{
    /// <summary>One recipient of a vehicle's alerts: its user's e-mail address and phone.</summary>
    class AlertRecipient
    {
        public int IdUser = 0;
        public ERecipientMsgType MsgType = ERecipientMsgType.None;
        public string Email = "";
        public string Phone = "";
    }
}
