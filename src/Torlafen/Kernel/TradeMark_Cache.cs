/*
 * Caches trade marks from the TradeMark table as an id and a trimmed name. TradeMarksCache gives
 * SqlLogCache a full select and a log-based change query under the eBrand id. Translate copies one
 * row into a TradeMarkObj, and Items exposes the cached objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class TradeMarkObj : BaseCacheObj
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }
    }

    public class TradeMarksCache : SqlLogCache<TradeMarkObj>
    {
        #region insert/update SQL query
        private const string SelString =
            "SELECT idMark, null, RTRIM(name) FROM TradeMark";

        private const string RefString =
            "SELECT DISTINCT t.idMark, l.operation, RTRIM(t.name) " +
                "FROM Logs l, TradeMark t " +
                "WHERE t.idMark = l.idRec " +
                " AND l.idTable = @cacheID " +
                " AND l.date >= @refTime " +
                " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null " +
                " FROM Logs l2 " +
                " WHERE l2.idTable = @cacheID  " +
                "  AND l2.date >= @refTime  " +
                "  AND l2.operation = 3";

        public TradeMarksCache(SqlConnection connection)
            : base((int)CacheID.eBrand, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref TradeMarkObj obj, SqlDataReader rd)
        {
            // Column 1, the operation, is skipped. GetString throws on NULL, so a row read here
            // must have a name.
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        #endregion

        /// <summary>
        /// Live view of the cached values; it changes as the cache changes.
        /// </summary>
        public Dictionary<int, TradeMarkObj>.ValueCollection Items
        {
            get { return this.mItemsColl.Values; }
        }
    }
}
