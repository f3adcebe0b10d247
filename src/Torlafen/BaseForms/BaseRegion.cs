/*
 * Holds a region's id, its country's id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseRegion
    {
        public SqlInt32 IdRegion;
        public SqlInt32 IdCountry;
        public string Region;
    }
}
