/*
 * Caches vehicle sub-types from DictVehicleSubType, each with a name and the id of its vehicle
 * type. It uses SqlLogCache with a full-load query and a Logs-driven refresh query that share one
 * column layout.
 */
using FentaTo;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Implements ITagListItem by exposing Name as TagName and the id read from column 0 as
    /// TagValue.
    /// </summary>
    public class DictVehicleSubTypeObj : BaseCacheObj, ITagListItem
    {
        public string Name;
        public int IdVehicleType;

        public override string ToString()
        {
            return Name;
        }

        public string TagName => Name;
        public int TagValue => Index;
    }

    public class DictVehicleSubTypeCache : SqlLogCache<DictVehicleSubTypeObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name), idVehicleType FROM DictVehicleSubType";

        /// <summary>
        /// idVehicleType is the fourth column, so the UNION branch carries two nulls after the
        /// operation to keep the column counts equal.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.id, l.operation, RTRIM(t.name), t.idVehicleType FROM Logs l, " +
                                         "DictVehicleSubType t WHERE t.id = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null, null " +
                                         " FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public DictVehicleSubTypeCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictVehicleSubType, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// idVehicleType is read with GetInt32, so it must be a non-null int column.
        /// </summary>
        protected override void Translate(ref DictVehicleSubTypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.IdVehicleType = rd.GetInt32(3);
        }

        public Dictionary<int, DictVehicleSubTypeObj>.ValueCollection Items => mItemsColl.Values;
    }
}
