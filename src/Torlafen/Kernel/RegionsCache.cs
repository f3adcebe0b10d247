/*
 * Caches regions as RegionCacheObj entries keyed by idState, each with a trimmed name and its
 * country id, refreshed from Logs like the other caches.
 */
using System;
using System.Text;
using System.Data.SqlClient;

namespace Torlafen.Kernel
{
    public class RegionsCache : FentaTo.SqlLogCache<RegionCacheObj>
    {
        // Wybierz
        const string SelString =
            "SELECT idState, null, RTRIM(name), idCountry " +
            "FROM Regions";
        // PrzeLOGuj
        const string RefString =
            "SELECT DISTINCT t.idState, l.operation, RTRIM(t.name), t.idCountry " +
            "FROM Logs l, Regions t " +
            "WHERE t.idState = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public RegionsCache(SqlConnection connection)
            : base(29, connection, SelString, RefString)
        { }

        /// <summary>
        /// Reads column 0 as the id, 2 as the name and 3 as the country id; column 1, the log
        /// operation, is not read.
        /// </summary>
        protected override void Translate(ref RegionCacheObj obj, SqlDataReader rd)
        {
            obj.Index = (rd.GetInt32(0));
            obj.Name = rd.GetString(2);
            obj.IdCountry = (rd.GetInt32(3));
        }
    }
}
