/*
 * Caches FuelAgregation rows as FuelAggregationObj items keyed by idFuelAgregation. Each item
 * holds a parameter id, an aggregation type, a start and optional stop time, an off flag and an
 * optional aggregation value id. SqlLogCache runs SelString for the full set and RefString for the
 * rows logged against this table's CardFiles id since @refTime, and Translate maps both by
 * ordinal.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    using Torlafen.FuelAgregationDefs;

    public class FuelAggregationObj : BaseCacheObj
    {
        public int IdParameter;
        public FuelAgregationType IdAggregationType;
        public DateTime Start;
        public DateTime? Stop;
        public bool OffFlag;
        public int? IdAggregationValue;


        /// <summary>
        /// Every item returns the same fixed text, so items cannot be told apart by ToString.
        /// </summary>
        public override string ToString()
        {
            return "FuelAggregation";
        }
    }

    public class FuelAggregationCache : SqlLogCache<FuelAggregationObj>
    {
        /// <summary>
        /// Column 1 is null where RefString has the log operation, which keeps eight columns in
        /// both queries.
        /// </summary>
        private const string SelString = "SELECT a.idFuelAgregation, null, a.idParameter, a.idAgregationType, a.start, a.stop, a.offFlag, a.idAggregationValue\r\n                                         FROM FuelAgregation a ";

        private const string RefString = "SELECT DISTINCT t.idFuelAgregation, l.operation, t.idParameter, t.idAgregationType, t.start, t.stop, t.offFlag, t.idAggregationValue " +
                                         " FROM Logs l, FuelAgregation t " +
                                         " WHERE t.idFuelAgregation = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         " UNION " +
                                         " SELECT l2.idRec, l2.operation, null, null, null, null, null, null " +
                                         "  FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public FuelAggregationCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.FuelAggregation, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// start and offFlag are read without a null check, so they must be non-null.
        /// idAgregationType is read as a byte and cast to FuelAgregationType without a range check.
        /// </summary>
        protected override void Translate(ref FuelAggregationObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.IdParameter=rd.GetInt32(2);
            obj.IdAggregationType=(FuelAgregationType)rd.GetByte(3);
            obj.Start= rd.GetDateTime(4);
            // Stop and IdAggregationValue are nullable and take null from a null column, instead
            // of keeping an older value.
            if (rd.IsDBNull(5))
            {
                obj.Stop = null;
            }
            else
            {
                obj.Stop=rd.GetDateTime(5);
            }
            obj.OffFlag=rd.GetBoolean(6);
            if (rd.IsDBNull(7))
            {
             obj.IdAggregationValue=null;
            }
            else
            {
          obj.IdAggregationValue=rd.GetInt32(7);
            }
        }

        public Dictionary<int, FuelAggregationObj>.ValueCollection Items => mItemsColl.Values;
    }
}
