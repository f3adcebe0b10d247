using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// DB information
    /// </summary>
    public class DBInfo
    {
        /// <summary>
        /// Database ID
        /// </summary>
        public int ID;
        /// <summary>
        /// Database name
        /// </summary>
        public string Name;

        /// <summary>
        /// Plain pair of a numeric id and a name; no check is done on either.
        /// </summary>
        public DBInfo(int id, string name)
        {
            ID = id;
            Name = name;
        }
    }
}
