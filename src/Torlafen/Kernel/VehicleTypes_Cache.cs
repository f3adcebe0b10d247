/*
 * Caches vehicle types from VehicleTypes as an id and a trimmed name. VehicleTypeCache gives
 * SqlLogCache a full select and a log-based change query under the eVehicleType id. Translate
 * fills a VehicleTypeObj, and Items exposes the results. VehicleTypeObj also serves as a tag item
 * that shows the name and carries the id as its value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class VehicleTypeObj : BaseCacheObj, ITagListItem
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }

        #region | ITagListItem |

        public string TagName
        {
            get { return Name; }
        }

        public int TagValue
        {
            // The tag value is the record id from Index.
            get { return Index; }
        }

        #endregion
    }     

    public class VehicleTypeCache : SqlLogCache<VehicleTypeObj>
    {
        #region insert/update SQL query
        private const string SelString =
            "SELECT idVehicleType, null, RTRIM(name) FROM VehicleTypes";

        private const string RefString =
            "SELECT DISTINCT t.idVehicleType, l.operation, RTRIM(t.name) " +
                "FROM Logs l, VehicleTypes t " +
                "WHERE t.idVehicleType = l.idRec " +
                " AND l.idTable = @cacheID " +
                " AND l.date >= @refTime " +
                " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null " +
                " FROM Logs l2 " +
                " WHERE l2.idTable = @cacheID  " +
                "  AND l2.date >= @refTime  " +
                "  AND l2.operation = 3";

        public VehicleTypeCache(SqlConnection connection)
            : base((int)CacheID.eVehicleType, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref VehicleTypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            // Column 1 is skipped. GetString throws on NULL, so the name must be present for any
            // row read here.
            obj.Name = rd.GetString(2);
        }

        #endregion

        public Dictionary<int, VehicleTypeObj>.ValueCollection Items
        {
            // Live view over the cache dictionary, reflecting later refreshes.
            get { return this.mItemsColl.Values; }
        }
    }
}
