using Torlafen.CardFiles;

namespace Torlafen.Personals
{
    /// <summary>
    /// The older module's view of one worker: name, register number and org unit as text, read
    /// through the card files' BasePersonalRead.
    /// </summary>
    public class BasePersonalsRead
    {
        public string UniqName = "";
        public string GlobalID = "";
        public string OwnerName = "";

        /// <summary>False when the worker could not be read (a database error).</summary>
        public bool Read(int idUser)
        {
            BasePersonalRead reader = new BasePersonalRead();
            if (!reader.Read(idUser))
                return false;
            UniqName = string.Format("{0} {1}", reader.LastName, reader.Name).Trim();
            GlobalID = reader.GlobalID.IsNull ? "" : reader.GlobalID.Value.Trim();
            OwnerName = reader.OwnerName.IsNull ? "" : reader.OwnerName.Value;
            return true;
        }
    }
}
