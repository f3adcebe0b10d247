namespace Torlafen.DataTypes
{
    /// <summary>
    /// One recipient of a vehicle notice (NotificationRecipients): how it is told (MsgType, as
    /// NoticeType bits: 1 e-mail, 2 SMS, 8 push) and where.
    /// </summary>
    public class NoticeRecipient
    {
        public int IdRecipient = 0;
        public byte MsgType = 0;
        public string CellPhone = "";
        public string Mail = "";
        public int IDPerson = 0;
        /// <summary>The person's push tokens (PushNotificationCfg), sent with push notices.</summary>
        public System.Collections.Generic.List<string> PUSHTokens = new System.Collections.Generic.List<string>();
    }
}
