/*
 * Caches per-owner report headers keyed by idOwner: three text lines, an alignment value and an
 * optional logo image decoded from the stored bytes. Unlike the other refresh queries, this one
 * uses UNION ALL without DISTINCT. An owner logged several times since @refTime therefore comes
 * back as several rows.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;

namespace Torlafen.Kernel
{
    public class OwnerLogoObj : FentaTo.BaseCacheObj
    {
        public string HdrLine1;
        public string HdrLine2;
        public string HdrLine3;
        public Image Logo;
        public int HdrAlign;
    }

    public class OwnersLogoCache : FentaTo.SqlLogCache<OwnerLogoObj>
    {
        // Wybierz
        const string SelString =
            "SELECT a.idOwner, null, a.hdrLine1, a.hdrLine2, a.hdrLine3, " +
            "a.logo, a.hdrAlign " +
            "FROM OwnersLogo a";
        // PrzeLOGuj
        const string RefString =
            "SELECT a.idOwner, l.operation, a.hdrLine1, a.hdrLine2, a.hdrLine3, " +
            "a.logo, a.hdrAlign " +
            " FROM Logs l, OwnersLogo a " +
            " WHERE a.idOwner = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION ALL " +
            "SELECT l2.idRec, l2.operation, null, null, null, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID " +
            "  AND l2.date >= @refTime " +
            "  AND l2.operation = 3";

        public OwnersLogoCache(SqlConnection connection)
            : base(35, connection, SelString, RefString)
        { }

        /// <summary>
        /// Null header lines become empty strings, and a null logo leaves Logo null.
        /// </summary>
        protected override void Translate(ref OwnerLogoObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.HdrLine1 = !rd.IsDBNull(2) ? rd.GetString(2) : "";
            obj.HdrLine2 = !rd.IsDBNull(3) ? rd.GetString(3) : "";
            obj.HdrLine3 = !rd.IsDBNull(4) ? rd.GetString(4) : "";

            if (!rd.IsDBNull(5))
            {
                // The MemoryStream is not disposed, because a GDI+ Bitmap built from a stream
                // needs that stream for the bitmap's whole lifetime.
                Bitmap img = new Bitmap(new MemoryStream((byte[])rd[5]));
                obj.Logo = img;
            }
            else
            {
                obj.Logo = null;
            }

            obj.HdrAlign = rd.GetInt32(6);
        }
    }
}
