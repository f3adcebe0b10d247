/*
 * Loads the AggregationValues table into an in-memory cache of AggregateValueObj entries keyed by
 * id, and exposes them through Items. The SqlLogCache base receives a full-load query and a
 * refresh query. The refresh query reads the Logs rows for this table since @refTime. It returns
 * current data for log operations 1 and 2, and only the id and operation code for operation 3.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class AggregateValueObj : BaseCacheObj
    {
        public string Name;
        public bool IsUserDefined;
        /// <summary>Id of the built-in "last value" row the fuel aggregations offer.</summary>
        public const int SYSTEMID_LAST_VALUE = (int)Torlafen.DataTypes.EAggregateValues.LastValue;
        public override string ToString()
        {
            return Name;
        }
    }

    public class AggregationValuesCache : FentaTo.SqlLogCache<AggregateValueObj>
    {
        // Wybierz
        const string SelString =
            "SELECT idAggregateValue, null, RTRIM(name), isUserDefined " +
            "FROM AggregationValues";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT t.idAggregateValue, l.operation, RTRIM(t.name), isUserDefined " +
            " FROM Logs l, AggregationValues t " +
            "WHERE t.idAggregateValue = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public AggregationValuesCache(SqlConnection connection)
            : base(38, connection, SelString, RefString)
        { }
        /// <summary>
        /// Reads columns by position: 0 is the id, 2 the trimmed name and 3 the user-defined flag.
        /// Column 1 is not read here; it holds the log operation in refresh rows and null in the
        /// full load.
        /// </summary>
        protected override void Translate(ref AggregateValueObj obj, SqlDataReader rd)
        {
            obj.Index = (rd.GetInt32(0));
            obj.Name = rd.GetString(2);
            obj.IsUserDefined = rd.GetBoolean(3);
        }

        public Dictionary<int, AggregateValueObj>.ValueCollection Items
        {
            get
            {
                return mItemsColl.Values;
            }
        }
    }
}
