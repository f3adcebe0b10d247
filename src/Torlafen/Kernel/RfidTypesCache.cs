/*
 * Caches RFID type names from RFIDTypes keyed by idRFIDType and offers name lookup by RfidType
 * enum value. The SqlLogCache base loads with SelString, refreshes from Logs with RefString and
 * calls Translate for each row. GetName reads the result through TryGetItem.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FentaTo;
using Torlafen.DataTypes;

namespace Torlafen.Kernel {
    public class RfidTypeObj: BaseCacheObj {
        public string Name;
        public override string ToString() {
            return Name;
        }
    }

    public class RfidTypesCache : SqlLogCache<RfidTypeObj> {
        private const string SelString = "SELECT idRFIDType, null, RTRIM(name) FROM RFIDTypes";
        /// <summary>
        /// Operations 1 and 2 are joined to RFIDTypes for the current name. Operation 3 rows come
        /// from Logs alone with a null name.
        /// </summary>
        private const string RefString = "SELECT DISTINCT t.idRFIDType, l.operation, RTRIM(t.name) " +
                                         " FROM Logs l, RFIDTypes t" +
                                         " WHERE t.idRFIDType = l.idRec " +
                                         " AND l.idTable = @cacheID" +
                                         " AND l.date >= @refTime " +
                                         " AND l.operation IN (1, 2) " +
                                         "UNION SELECT l2.idRec, l2.operation, null " +
                                         " FROM Logs l2" +
                                         " WHERE l2.idTable = @cacheID " +
                                         " AND l2.date >= @refTime " +
                                         " AND l2.operation = 3";
        public RfidTypesCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.RfidTypes, connection, SelString, RefString) {
        }

        /// <summary>
        /// Column 1 is not read, and a NULL name makes GetString throw.
        /// </summary>
        protected override void Translate(ref RfidTypeObj obj, SqlDataReader rd) {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        public Dictionary<int, RfidTypeObj>.ValueCollection Items { get { return mItemsColl.Values; } }

        /// <summary>
        /// Casts the enum to its int value to use as the cache key. A type with no cached entry
        /// gives an empty string rather than null.
        /// </summary>
        public string GetName(RfidType rfidType) {
            RfidTypeObj obj = TryGetItem((int)rfidType);
            if (obj == null) {
                return string.Empty;
            }
            return obj.Name;
        }
    }
}
