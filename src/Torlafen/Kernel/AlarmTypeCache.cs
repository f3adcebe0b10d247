/*
 * Caches alarm types from the AlarmTypes table as AlarmTypeObj items keyed by idAlarmType, through
 * SqlLogCache. SelString loads every row, and RefString reads only the rows referenced in Logs for
 * this table's CardFiles id since @refTime. Both queries return one column layout, which Translate
 * maps onto an object by ordinal, and Items exposes the loaded objects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;
using FentaTo;

namespace Torlafen.Kernel
{
    using Torlafen.DataTypes;

    public class AlarmTypeObj : BaseCacheObj
    {
        public string Name;
        public ETypeGroup TypeGroup;
        public string Params;
        public string Symbol;

        public override string ToString()
        {
            return Name;
        }
    }

    public class AlarmTypeCache : SqlLogCache<AlarmTypeObj>
    {
        /// <summary>
        /// Column 1 is null here because RefString puts the log operation at that position, so both
        /// queries keep the same layout.
        /// </summary>
        private const string SelString = "SELECT idAlarmType, null, RTRIM(name), typeGroup, RTRIM(symbol), CAST(params AS nvarchar(MAX)) FROM AlarmTypes ORDER BY name";

        /// <summary>
        /// Rows with operation 1 or 2 carry the current AlarmTypes values. Operation 3 rows come
        /// from Logs alone and have null data columns. Any column added to the first branch needs a
        /// matching null in the UNION branch.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idAlarmType, l.operation, RTRIM(t.name), t.typeGroup, RTRIM(t.symbol), CAST(t.params AS nvarchar(MAX)) " +
                                         " FROM Logs l, AlarmTypes t " +
                                         "WHERE t.idAlarmType = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null, null, null, null " +
                                         "  FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public AlarmTypeCache(SqlConnection connection)
            : base((int)CardFiles.AlarmTypes, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Relies on the shared column order. GetString throws on DBNull, so name and symbol must
        /// be non-null. typeGroup is read as a byte and cast to ETypeGroup without a range check.
        /// </summary>
        protected override void Translate(ref AlarmTypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj. Name = rd.GetString(2);
            obj.TypeGroup = (ETypeGroup) rd.GetByte(3);
            obj.Symbol = rd.GetString(4);
            if (!rd.IsDBNull(5))
            {
                obj.Params = rd. GetString(5);
            }
            else
            {
                // Assigned explicitly so that a null params column never leaves an earlier Params
                // value on the object.
                obj.Params = null;
            }
        }

        public Dictionary<int, AlarmTypeObj>.ValueCollection Items => mItemsColl.Values;
    }
}
