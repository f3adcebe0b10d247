/*
 * Loads euro norm names from DictEuroNorm into an id-keyed cache and keeps it current from Logs
 * rows whose idTable equals the DictEuroNorm cache id. The SqlLogCache base runs both queries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo;

namespace Torlafen.Kernel
{
    public class DictEuroNormObj : BaseCacheObj
    {
        public string Name;
        public int IdVehicleType;

        public override string ToString()
        {
            return Name;
        }
    }

    public class DictEuroNormCache : SqlLogCache<DictEuroNormObj>
    {
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictEuroNorm";
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictEuroNorm t " +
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

        public DictEuroNormCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictEuroNorm, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Index takes the table id; column 1 is not read.
        /// </summary>
        protected override void Translate(ref DictEuroNormObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, DictEuroNormObj>.ValueCollection Items { get { return mItemsColl.Values; } }
    }
}
