namespace Torlafen.DataTypes
{
    /// <summary>
    /// Kinds of messages shown to the client.
    /// </summary>
    public enum MessageTypes
    {
        Advertisment = 0,
        Error = 1,
        ExitApplication = 2,
        Info = 3,
        LastInfo = 4,
        Ok = 5,
        Payment = 6,
        System = 7,
    }
}
