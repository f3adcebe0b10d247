/*
 * Caches event conditions as EventConditionObj items keyed by idEventCondition. Each item is
 * combined with its aggregation value's name and user-defined flag and with its parameter's
 * measure object. Both queries inner-join EventConditions to AggregationValues and Parameters, so
 * a condition with no matching row in either table is not loaded. Translate maps the shared
 * eight-column layout by ordinal, and ToString returns the aggregate name.
 */
using FentaTo;
using Torlafen.DataTypes;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class EventConditionObj : BaseCacheObj
    {
        public string AggregateName;
        public bool IsUserDefined;
        public int IdParameter;
        public int IdMeasureObject;
        public int IdAggregateValue;
        public bool IsArchived;

        public override string ToString()
        {
            return AggregateName;
        }
    }

    public class EventConditionsCache : SqlLogCache<EventConditionObj>
    {
        /// <summary>
        /// Column 1 is a null placeholder for the log operation that RefString returns at that
        /// position.
        /// </summary>
        private const string SelString = "SELECT a.idEventCondition, null, a.idAggregateValue, RTRIM(b.name), b.isUserDefined, a.idParameter,\r\n                                              c.IdMeasureObject, a.offFlag FROM EventConditions a JOIN AggregationValues b ON a.idAggregateValue = b.idAggregateValue\r\n                                              JOIN Parameters c ON a.idParameter = c.idParameter";

        /// <summary>
        /// Logs is joined with a comma, while AggregationValues and Parameters use JOIN. The UNION
        /// branch pads the six data columns with nulls for operation 3 rows.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idEventCondition, l.operation, t.idAggregateValue, RTRIM(b.name), b.isUserDefined, t.idParameter, c.IdMeasureObject, t.offFlag " +
                                         " FROM Logs l, EventConditions t JOIN AggregationValues b ON t.idAggregateValue = b.idAggregateValue " +
                                         "  JOIN Parameters c ON t.idParameter = c.idParameter " +
                                         " WHERE t.idEventCondition = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         " UNION " +
                                         " SELECT l2.idRec, l2.operation, null, null, null, null, null, null " +
                                         "  FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public EventConditionsCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.EventConditions, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// isUserDefined must be a bit column, and idParameter and IdMeasureObject must be non-null
        /// ints, since GetBoolean and GetInt32 throw on DBNull.
        /// </summary>
        protected override void Translate(ref EventConditionObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.IdAggregateValue = rd.GetInt32(2);
            obj.AggregateName = rd.GetString(3);
            obj.IsUserDefined = rd.GetBoolean(4);
            obj.IdParameter = rd.GetInt32(5);
            obj.IdMeasureObject = rd.GetInt32(6);
            // offFlag feeds IsArchived, and a null offFlag counts as not archived.
            if (!rd.IsDBNull(7))
            {
                obj.IsArchived = rd.GetBoolean(7);
            }
            else
            {
                obj.IsArchived = false;
            }
        }

        public Dictionary<int, EventConditionObj>.ValueCollection Items => mItemsColl.Values;
    }
}
