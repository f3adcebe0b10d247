/*
 * Caches task types keyed by idTaskType. SelString loads every row, RefString returns logged
 * inserts and updates joined to current rows plus deletes carrying only id and operation, and both
 * are handed to the base class. Translate maps either row shape into a TaskTypeObj by the same
 * column indexes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;
using FentaTo;

namespace Torlafen.Kernel
{
    /// <summary>
    /// A task type with a reminder lead and an optional period.
    /// </summary>
    public class TaskTypeObj : BaseCacheObj
    {
        public string Name;
        public int RemindBefore;
        public long? Period;

        public override string ToString()
        {
            return Name;
        }
    }

    public class TaskTypeCache : SqlLogCache<TaskTypeObj>
    {
        /// <summary>
        /// Column 1 is selected as null so the full load has the same layout as RefString, whose
        /// column 1 is the operation.
        /// </summary>
        private const string SelString = "SELECT idTaskType, null, RTRIM(name), remindBefore, period FROM TaskTypes";

        /// <summary>
        /// The delete branch pads three nulls so both UNION branches have five columns.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idTaskType, l.operation, RTRIM(t.name), t.remindBefore, t.period " +
                                         " FROM Logs l, TaskTypes t " +
                                         "WHERE t.idTaskType = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null, null, null " +
                                         "  FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public TaskTypeCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.TaskTypes, connection, SelString, RefString)
        {
        }

        protected override void Translate(ref TaskTypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj. Name = rd.GetString(2);
            // GetSqlInt32(...).Value throws on a null remindBefore, so the column must not be
            // null.
            obj.RemindBefore = rd.GetSqlInt32(3).Value;
            // A null period means no period and is kept as null.
            if (!rd.IsDBNull(4))
            {
                // GetSqlInt64 requires a bigint column, so period must be stored as bigint.
                obj.Period = rd.GetSqlInt64(4).Value;
            }
            else
            {
                obj.Period = null;
            }
        }

        /// <summary>
        /// A ValueCollection is a live view of the dictionary, not a copy.
        /// </summary>
        public Dictionary<int, TaskTypeObj>.ValueCollection Items => mItemsColl.Values;
    }
}
