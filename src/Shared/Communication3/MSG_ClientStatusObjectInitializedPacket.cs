using FentaTo.Communication;

namespace Shared.Communication3
{
    /// <summary>
    /// Tells the server that the client's live status engine has loaded its vehicles and
    /// parameters (sent once by Torlafen.Status.StatusWorker, to servers of version 34209817 or
    /// later). It carries no data.
    /// </summary>
    public class MSG_ClientStatusObjectInitializedPacket : MsgBase
    {
        public static uint ClassID = 0x0003001B;

        public MSG_ClientStatusObjectInitializedPacket() { }
    }
}
