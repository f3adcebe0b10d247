/*
 * Caches trailers from Trailers as TrailerObj items keyed by idTrailer, each with a name, an owner
 * id, an optional RFID and an archived flag. SqlLogCache uses SelString for a full load and
 * RefString for the rows logged against this table's CardFiles id since @refTime. Translate maps
 * the shared six-column layout by ordinal, and ToString returns the name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo.Log;
using FentaTo;
using FentaTo.SqlRelatedExtension;

namespace Torlafen.Kernel
{
    public class TrailerObj : BaseCacheObj
    {
        public string Name;
        public long? RFID;
        public bool Archived;
        public int IdOwner;

        public override string ToString()
        {
            return Name;
        }
    }

    public class TrailersCache : SqlLogCache<TrailerObj>
    {
        private const string SelString = "SELECT idTrailer, null, RTRIM(name), idOwner, rfid, archived FROM Trailers";

        /// <summary>
        /// The UNION branch pads four nulls after the operation, so both branches return six
        /// columns.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idTrailer, l.operation, RTRIM(t.name), idOwner, t.rfid, t.archived " +
                                         " FROM Logs l, Trailers t " +
                                         "WHERE t.idTrailer = l.idRec " +
                                         " AND l.idTable = @cacheID " +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null, null, null, null " +
                                         "  FROM Logs l2 " +
                                         " WHERE l2.idTable = @cacheID " +
                                         "  AND l2.date >= @refTime " +
                                         "  AND l2.operation = 3";

        public TrailersCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.Trailers, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// idOwner is read with GetInt32 and must be non-null. RFID is read through
        /// GetNullableInt64 from FentaTo.SqlRelatedExtension.
        /// </summary>
        protected override void Translate(ref TrailerObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.IdOwner = rd.GetInt32(3);
            // RFID is reset to null when the column is null, so an object reused across refreshes
            // does not keep an earlier RFID.
            obj.RFID = rd.GetNullableInt64(4);
            // A null archived column counts as not archived.
            if (!rd.IsDBNull(5))
            {
                obj.Archived = rd.GetBoolean(5);
            }
            else
            {
                obj.Archived = false;
            }
        }

        public Dictionary<int, TrailerObj>.ValueCollection Items => mItemsColl.Values;
    }
}
