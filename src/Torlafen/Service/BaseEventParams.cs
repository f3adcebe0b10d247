/*
 * Holds the event conditions of one measure object grouped by aggregation value, together with
 * that object's parameters. AggregValueParams owns a list of EventConditionParams; AddAggregation
 * creates each entry empty and appends it for the caller to fill. BaseEventParams holds the groups
 * and the parameter list, and finds a parameter by id.
 */
using System.Data.SqlTypes;
using System.Collections.Generic;
using Torlafen.DataTypes;
using System;
using Torlafen.Kernel;
using System.Data.SqlClient;
using Torlafen.LangTools;
using System.Windows.Forms;
using Torlafen.DBTools;

namespace Torlafen.Service
{
    class EventConditionParams
    {
        public SqlInt32 IdEventCondition;
        public SqlInt32 IdParameter;
        public SqlDateTime StartTime;
        public DateTime? StopTime;
        public BoolSign Sign;
        public decimal Value;
        public SqlBoolean Off;

        public override string ToString()
        {
            // Requires a non-null StartTime, since SqlDateTime.Value throws on null; the stored
            // time is shown converted to local time.
            return String.Format("{0} - {1}", IdEventCondition, StartTime.Value.ToLocalTime());
        }
    }

    class AggregValueParams
    {
        public int IdAggregationValue;
        public SqlString Name;
        public bool UserDefined;
        public List<EventConditionParams> Aggregations;

        public AggregValueParams()
        {
            Aggregations = new List<EventConditionParams>();
        }

        public override string ToString()
        {
            // Name must be non-null, because SqlString.Value throws on null.
            return Name.Value;
        }

        /// <summary>
        /// Returns the new empty entry so the caller can fill its fields; entries stay in the order
        /// of calls.
        /// </summary>
        public EventConditionParams AddAggregation()
        {
            EventConditionParams ag = new EventConditionParams();
            Aggregations.Add(ag);
            return ag;
        }
    }

    class BaseEventParams
    {
        public SqlInt32 IdMeasureObject;
        public List<AggregValueParams> EventAggregations;
        public List<MOParameter> MOParameters;

        public BaseEventParams()
        {
            EventAggregations = new List<AggregValueParams>();
            MOParameters = new List<MOParameter>();
        }

        /// <summary>
        /// Linear scan that returns the first parameter with this id, or null when none matches.
        /// </summary>
        public MOParameter GetParameter(int idParameter)
        {
            foreach (MOParameter param in MOParameters)
            {
                if (param.IdParameter == idParameter)
                    return param;
            }
            return null;
        }
    }
}
