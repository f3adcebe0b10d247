/*
 * Holds an expense tag's database id and name.
 */
namespace Torlafen.BaseForms
{
    using System.Data.SqlTypes;

    public class BaseExpenseTag
    {
        public SqlInt32 IdExpenseTag;
        public string Name;
    }
}
