/*
 * Caches vehicle models from the VehicleModels table with a trimmed name and the id of their mark.
 * VehicleModelsCache gives SqlLogCache a full select and a log-based change query under the
 * eVehicleModel id. Translate maps a row onto a VehicleModelObj, and Items exposes the cached
 * models.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;

namespace Torlafen.Kernel
{
    public class VehicleModelObj : BaseCacheObj
    {
        public string Name;
        /// <summary>
        /// Holds the idMark of the model's trade mark.
        /// </summary>
        public int IdMark;

        public override string ToString()
        {
            return Name;
        }
    }     

    public class VehicleModelsCache : SqlLogCache<VehicleModelObj>
    {
        #region insert/update SQL query
        private const string SelString =
            "SELECT idModel, null, RTRIM(name), idMark FROM VehicleModels";

        private const string RefString =
            "SELECT DISTINCT t.idModel, l.operation, RTRIM(t.name), idMark " +
                "FROM Logs l, VehicleModels t " +
                "WHERE t.idModel = l.idRec " +
                " AND l.idTable = @cacheID " +
                " AND l.date >= @refTime " +
                " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null" +
                " FROM Logs l2 " +
                " WHERE l2.idTable = @cacheID  " +
                "  AND l2.date >= @refTime  " +
                "  AND l2.operation = 3";

        public VehicleModelsCache(SqlConnection connection)
            : base((int)CacheID.eVehicleModel, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref VehicleModelObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            // Neither name nor idMark is checked for NULL, so GetString or GetInt32 throws if the
            // row lacks them.
            obj.IdMark = rd.GetInt32(3);
        }

        #endregion

        /// <summary>
        /// Live view of the cached models, not a copy.
        /// </summary>
        public Dictionary<int, VehicleModelObj>.ValueCollection Items
        {
            get { return this.mItemsColl.Values; }
        }
    }
}
