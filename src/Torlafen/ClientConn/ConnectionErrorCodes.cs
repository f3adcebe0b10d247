namespace Torlafen.ClientConn
{
    /// <summary>
    /// Why a connection to the application server failed (ErrorProcessEvent of ClientConn2 and
    /// DiagConn2).
    /// </summary>
    public enum ConnectionErrorCodes
    {
        ConnectionLost,
    }
}
