/*
 * Caches parameter units from ParamUnits as ParamUnitObj entries keyed by idJM; the queries trim
 * trailing spaces from names and symbols. ToString gives the display text: the name alone, or the
 * name with its symbol in brackets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace Torlafen.Kernel
{
    public class ParamUnitObj : FentaTo.BaseCacheObj
    {
        public string Name;
        public string Symbol;

        /// <summary>
        /// Example: Name "Kilogram", Symbol "kg" gives "Kilogram [kg] ", with a trailing space; a
        /// null or empty symbol gives "Kilogram".
        /// </summary>
        public override string ToString()
        {
            if (Symbol == null || Symbol == "")
                return Name;
            else
                return Name + " [" + Symbol + "] ";
        }
    }

    public class ParamUnitsCache : FentaTo.SqlLogCache<ParamUnitObj>
    {
        // Wybierz
        const string SelString =
            "SELECT idJM, null, RTRIM(name), RTRIM(symbol) " +
            "FROM ParamUnits";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT t.idJM, l.operation, RTRIM(t.name), RTRIM(t.symbol) " +
            "FROM Logs l, ParamUnits t " +
            "WHERE t.idJM = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public ParamUnitsCache(SqlConnection connection)
            : base(30, connection, SelString, RefString)
        { }
        /// <summary>
        /// Column 1 holds the log operation in refresh rows and is skipped; columns 2 and 3 are the
        /// name and symbol.
        /// </summary>
        protected override void Translate(ref ParamUnitObj obj, SqlDataReader rd)
        {
            obj.Index = (rd.GetInt32(0));
            obj.Name = rd.GetString(2);
            obj.Symbol = rd.GetString(3);
        }

        public Dictionary<int, ParamUnitObj>.ValueCollection Items
        {
            get
            {
                return mItemsColl.Values;
            }
        }
    }


}
