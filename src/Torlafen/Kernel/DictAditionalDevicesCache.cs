/*
 * Holds an id-to-name lookup of additional devices, loaded from DictAditionalDevices and refreshed
 * from Logs rows for this table's cache id through the SqlLogCache base, which calls Translate for
 * each row. GetNames and Items both read the base's mItemsColl dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using FentaTo;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Lets a device appear as a tag whose label is its name and whose value is its database id.
    /// </summary>
    public class DictAditionalDevicesObj : BaseCacheObj, ITagListItem
    {
        public string Name;

        public override string ToString()
        {
            return Name;
        }

        #region ITagListItem Members

        public string TagName
        {
            get { return Name; }
        }

        public int TagValue
        {
            get { return Index; }
        }

        #endregion
    }

    public class DictAditionalDevicesCache : SqlLogCache<DictAditionalDevicesObj>
    {
        /// <summary>
        /// The null second column stands where RefString returns the log operation, so both result
        /// layouts line up.
        /// </summary>
        private const string SelString = "SELECT id, null, RTRIM(name) FROM DictAditionalDevices";
        /// <summary>
        /// Operations 1 and 2 join the live row for its current name. Operation 3 rows come from
        /// Logs alone with a null name, so they appear even if the table row is gone.
        /// </summary>
        private const string RefString =
            "SELECT DISTINCT t.id, l.operation, RTRIM(t.name) " +
            "FROM Logs l, DictAditionalDevices t " +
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

        public DictAditionalDevicesCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.DictAditionalDevices, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// Column 1 is not read. GetString throws on a database NULL, so the name must be set.
        /// </summary>
        protected override void Translate(ref DictAditionalDevicesObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
        }

        /// <summary>
        /// Returns the dictionary's own live values view, not a copy, so it reflects later
        /// refreshes.
        /// </summary>
        public Dictionary<int, DictAditionalDevicesObj>.ValueCollection Items { get { return mItemsColl.Values; } }

        /// <summary>
        /// Null or empty input gives an empty string. Unknown ids are skipped, and the other names
        /// are joined with ", " in input order, with duplicates kept. For ids 3, 7, 9, where 3 is
        /// named A, 9 is named C and 7 is unknown, the result is "A, C".
        /// </summary>
        public string GetNames(IList<int> devicesIds)
        {
            if (devicesIds == null || !devicesIds.Any()) {
                return string.Empty;
            }
            var sb = new StringBuilder();
            foreach (int deviceId in devicesIds)
            {
                DictAditionalDevicesObj obj = TryGetItem(deviceId);
                if (obj == null)
                {
                    continue;
                }
                // Testing the builder rather than the loop position keeps a leading separator out
                // even when the first ids were skipped.
                if (sb.Length == 0)
                {
                    sb.Append(obj.Name);
                }
                else
                {
                    sb.AppendFormat(", {0}", obj.Name);
                }
            }
            return sb.ToString();
        }
    }
}
