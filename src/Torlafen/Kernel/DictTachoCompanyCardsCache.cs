/*
 * Caches company cards from TachoCompanyCards by idCompanyCard, with each card's name and serial
 * number. The SqlLogCache base runs the full load and the log-driven refresh. Translate copies
 * each four-column row into a DictTachoCompanyCardsObj.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictTachoCompanyCardsObj : BaseCacheObj
    {
        public string Name;
        public string SerialNumber;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictTachoCompanyCardsCache : SqlLogCache<DictTachoCompanyCardsObj>
    {
        /// <summary>
        /// Uses idCompanyCard as the key and adds serialNumber as a fourth column, unlike the
        /// three-column name lookups.
        /// </summary>
        private const string SelString = "SELECT idCompanyCard, null, RTRIM(name), serialNumber FROM TachoCompanyCards";
        /// <summary>
        /// The operation 3 half pads two nulls so its column count matches the joined half, as
        /// UNION requires.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.idCompanyCard, l.operation, RTRIM(t.name), t.serialNumber " +
            "FROM Logs l, TachoCompanyCards t " +
            "WHERE t.idCompanyCard = l.idRec " +
            " AND l.idTable = @cacheID " +
            " AND l.date >= @refTime " +
            " AND l.operation IN (1, 2) " +
            "UNION " +
            "SELECT l2.idRec, l2.operation, null, null " +
            " FROM Logs l2 " +
            " WHERE l2.idTable = @cacheID  " +
            "  AND l2.date >= @refTime  " +
            "  AND l2.operation = 3";

        public DictTachoCompanyCardsCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictTachoCompanyCards, connection, SelString,
                   RefString)
        {
        }

        /// <summary>
        /// Both GetString calls throw on NULL, so the name and the serial number must be set. The
        /// serial number is read without trimming.
        /// </summary>
        protected override void Translate(ref DictTachoCompanyCardsObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.SerialNumber = rd.GetString(3);
        }

        public Dictionary<int, DictTachoCompanyCardsObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
