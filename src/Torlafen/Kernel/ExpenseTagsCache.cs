/*
 * Caches expense tags from ExpenseTags as ExpenseTagObj items keyed by idExpenseTag, which serve
 * as tag list entries through ITagListItem. SelString and RefString return the same three columns,
 * the second being null or the log operation, and Translate keeps the id and the name.
 */
using FentaTo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class ExpenseTagObj : BaseCacheObj, ITagListItem
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// TagName and TagValue expose the name and the id read from column 0, so a tag's value is
        /// its record id.
        /// </summary>
        public string TagName => Name;
        public int TagValue => Index;
    }

    public class ExpenseTagsCache : SqlLogCache<ExpenseTagObj>
    {
        private const string SelString = "SELECT idExpenseTag, null, RTRIM(name) FROM ExpenseTags";

        private const string RefString = "SELECT DISTINCT t.idExpenseTag, l.operation, RTRIM(t.name) FROM Logs l, " +
                                         "ExpenseTags t WHERE t.idExpenseTag = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public ExpenseTagsCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.ExpenseTags, connection, SelString, RefString)
        {
        }

        protected override void Translate(ref ExpenseTagObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, ExpenseTagObj>.ValueCollection Items => mItemsColl.Values;
    }
}
