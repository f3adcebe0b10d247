/*
 * Holds a trade mark's key and name as plain public fields.
 */
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.BaseForms
{
    public class BaseTradeMark
    {
        public SqlInt32 IdTradeMark;
        public string TradeMark;
    }
}
