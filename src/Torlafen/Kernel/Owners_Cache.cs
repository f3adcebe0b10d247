/*
 * Caches organisation units from Owners, left-joined with OwnerStamp for extra names, city,
 * country and area. OrgUnitCache gives SqlLogCache a full select ordered by name and a log-based
 * change query under the eOrgUnit id. Translate turns one row into an OrgUnitObj and maps missing
 * stamp data to empty strings or null ids. GetDepartmentOrgUnit walks Parent links through the
 * cached units to find the unit just below a root.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.Utils;
using FentaTo;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class OrgUnitObj : BaseCacheObj
    {
        public String Name;
        public int? Parent;
        public byte? Archived;
        public String NameL1;
        public String NameL2;
        public String City;
        public int? IdCountry;
        public int? IdArea;

        public bool IsArchived
        {
            // Only a stored value of exactly 1 counts as archived; NULL or any other byte counts
            // as not archived.
            get { return Archived.HasValue && Archived.Value == 1; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class OrgUnitCache : SqlLogCache<OrgUnitObj>
    {
        #region insert/update SQL query
        /// <summary>
        /// The LEFT JOIN keeps owners with no OwnerStamp row, whose stamp columns 5 to 9 then come
        /// back NULL.
        /// </summary>
        private const string SelString =
            @"SELECT a.idOwner, null, RTRIM(a.name), a.idOwnerParent, a.archived,
                                              RTRIM(b.nameL1), RTRIM(b.nameL2), RTRIM(b.city), b.idCountry, b.idArea    
                                       FROM Owners a LEFT JOIN OwnerStamp b ON a.idOwner = b.idOwner
                                       ORDER BY a.name ";

        private const string RefString =
            @"SELECT DISTINCT t.idOwner, l.operation, RTRIM(t.name), t.idOwnerParent, t.archived,
        RTRIM(b.nameL1), RTRIM(b.nameL2), RTRIM(b.city), b.idCountry, b.idArea
  FROM Logs l, Owners t LEFT JOIN OwnerStamp b ON t.idOwner = b.idOwner
  WHERE t.idOwner = l.idRec
  AND l.idTable = @cacheID
  AND l.date >= @refTime
  AND l.operation IN (1, 2)
UNION
SELECT l2.idRec, l2.operation, null, null, null, null, null, null, null, null
   FROM Logs l2
  WHERE l2.idTable = @cacheID
   AND l2.date >= @refTime
   AND l2.operation = 3";

        public OrgUnitCache(SqlConnection connection)
            : base((int)CacheID.eOrgUnit, connection, SelString, RefString)
        {
        }
        #endregion

        #region | Обработка функций класса Cache |

        /// <summary>Перемещает данные из считанной SQL-строки в объект</summary>
        protected override void Translate(ref OrgUnitObj obj, SqlDataReader rd)
        {
            // Name is read with GetString, which throws on NULL; every later column is checked
            // with IsDBNull first.
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);

            // A NULL parent marks a root unit, which GetDepartmentOrgUnit relies on to stop its
            // walk.
            if(rd.IsDBNull(3))
                obj.Parent = null;
            else
                obj.Parent = rd.GetInt32(3);

            if (rd.IsDBNull(4))
                obj.Archived = null;
            else
                obj.Archived = rd.GetByte(4);

            // Missing stamp text becomes an empty string rather than null, so callers can use
            // NameL1, NameL2 and City without null checks.
            if (rd.IsDBNull(5))
                obj.NameL1 = "";
            else
                obj.NameL1 = rd.GetString(5);

            if (rd.IsDBNull(6))
                obj.NameL2 = "";
            else
                obj.NameL2 = rd.GetString(6);

            if (rd.IsDBNull(7))
                obj.City = "";
            else
                obj.City = rd.GetString(7);

            if (rd.IsDBNull(8))
                obj.IdCountry = null;
            else
                obj.IdCountry =rd.GetInt32(8);

            if (rd.IsDBNull(9))
                obj.IdArea = null;
            else
                obj.IdArea =rd.GetInt32(9);
        }

        #endregion

        public Dictionary<int, OrgUnitObj>.ValueCollection Items
        {
            get { return mItemsColl.Values; }
        }

        /// <summary>
        /// Returns the ancestor of ownerId, or the unit itself, whose parent is a root. For the
        /// chain 7 to 3 to 1, where 1 has no parent, the walk moves from 7 to 3, sees that 1 is a
        /// root, and returns 3. A unit that is itself a root, or that TryGetItem does not find,
        /// yields null.
        /// </summary>
        public OrgUnitObj GetDepartmentOrgUnit(int ownerId)
        {
            OrgUnitObj currentOrgUnit = TryGetItem(ownerId);
            while (currentOrgUnit != null && currentOrgUnit.Parent != null)
            {
                OrgUnitObj parentOrgUnit = TryGetItem((int)currentOrgUnit.Parent);

                // A parent id that TryGetItem does not find ends the search with null rather than
                // a partial answer.
                if (parentOrgUnit == null)
                    return null;

                // The parent is a root, so the current unit is the top-level unit under that root.
                if (parentOrgUnit.Parent == null)
                    return currentOrgUnit;

                currentOrgUnit = parentOrgUnit;
            }

            // Reached only when the starting unit was not found or had no parent.
            return null;
        }

    }
}
