/*
 * Holds a country's database id, name, code and English name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseCauntry
    {
        public SqlInt32 IdCountry;
        public string Country;
        public string Code;
        public string EngName;
    }
}
