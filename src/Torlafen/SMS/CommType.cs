namespace Torlafen.SMS
{
    /// <summary>How the SMS gateway is reached (AlertSender reads it as its ESMSCommType).</summary>
    public enum CommType
    {
        UDP = 0,
        TCP = 1,
    }
}
