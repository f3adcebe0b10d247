using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    /// <summary>
    /// Describes one change to a record, passed to those notified about it.
    /// </summary>
    public class MsgCardFileChangeObj
    {
        public string FromWho;
        /// <summary>
        /// Baza w ktorej nastapila zmiana 
        /// </summary>
        public string BaseName;
        /// <summary>
        /// Pod ktorym wpisem zaszla zmiana
        /// </summary>
        public DataTypes.CardFiles CardType;
        /// <summary>
        /// Typ wpisu: Bufor lub baza
        /// </summary>
        public ModTypes CardModType;
        /// <summary>
        /// Id rekordu podlegajacego zmianie
        /// </summary>
        public int RecordID;
    }
}
