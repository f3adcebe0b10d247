namespace Torlafen.GSM
{
    /// <summary>
    /// Which sender of the SMS gateway sends a message; its number goes in the TCP handshake
    /// after the 8-byte magic.
    /// </summary>
    public enum SMSSenderID
    {
        C35i = 11,
    }
}
