/*
 * Holds an aggregation value's database id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseAggregation
    {
        public SqlInt32 IdAggregateValue;
        public string AvName;
    }
}
