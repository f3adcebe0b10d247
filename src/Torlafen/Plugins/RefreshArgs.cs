using Torlafen.DataTypes;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Passed with AGS.RiseRefreshEvent when a card file record changed: which card file, which
    /// record, the token of the application that made the change and the kind of change.
    /// </summary>
    public class RefreshArgs : System.EventArgs
    {
        public RefreshArgs(int index, EFormMessageType messageType, DataTypes.CardFiles cardFile, long token, ModTypes modType)
        {
            Index = index;
            MessageType = messageType;
            CardFile = cardFile;
            Token = token;
            ModType = modType;
        }

        /// <summary>Id of the changed record.</summary>
        public int Index { get; private set; }

        public EFormMessageType MessageType { get; private set; }

        public DataTypes.CardFiles CardFile { get; private set; }

        public long Token { get; private set; }

        public ModTypes ModType { get; private set; }
    }
}
