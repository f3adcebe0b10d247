/*
 * Holds a parameter subtype's database id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseParamSubtype
    {

        public SqlInt32 IdParamSubtype;
        public string AvName;
    }
}
