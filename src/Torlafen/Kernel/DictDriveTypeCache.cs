/*
 * Maps drive type ids to names from DictDriveType. SelString loads the whole table and RefString
 * applies Logs entries tagged with this cache id. The SqlLogCache base executes both queries and
 * calls Translate for each row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictDriveTypeObj : BaseCacheObj
    {
        public string Name;
        public int IdVehicleType;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictDriveTypeCache : SqlLogCache<DictDriveTypeObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictDriveType";
        /// <summary>
        /// UNION needs three columns in both halves, so the operation 3 half pads the name with
        /// null. Those rows do not depend on a DictDriveType row existing.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictDriveType t " +
            "WHERE t.id = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID  " +
            "  AND l2.date >= @refTime  " +
            "  AND l2.operation = 3";

        public DictDriveTypeCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictDriveType, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// GetString(2) throws on NULL, so only rows that have a name can be translated.
        /// </summary>
        protected override void Translate(ref DictDriveTypeObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictDriveTypeObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
