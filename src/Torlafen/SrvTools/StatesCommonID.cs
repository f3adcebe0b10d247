namespace Torlafen.SrvTools
{
    /// <summary>
    /// State ids (GetStateList) of the client message server, in the block of its setting ids
    /// (ConfigsCommonID).
    /// </summary>
    public enum StatesCommonID
    {
        ConnectedClientsCount = 7000,
        ReceiverMessagesCount = 7001,
        SendMessagesCount = 7002
    }
}
