using Torlafen.DataTypes;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Types of the messages the client shows that come from outside the database's Messages
    /// table (the ICE server's text); FormTextMsg reads them as MessageTypes.
    /// </summary>
    internal enum EMessageType
    {
        /// <summary>A plain text message, shown as information.</summary>
        MessageText = MessageTypes.Info,
    }
}
