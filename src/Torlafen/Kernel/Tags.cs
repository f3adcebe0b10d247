/*
 * Holds an in-memory many-to-many map from tag id to object ids, filled by a query whose first
 * column is the object id and second column the tag id. Subclasses supply the query and clear the
 * map before calling the base Refresh. Lookups by tag read the map directly, while lookups by
 * object scan every tag.
 */
using System;
using System.Collections.Generic;
using DataTypes = Torlafen.DataTypes;
using Torlafen.DBTools;
using FentaTo.Log;

namespace Torlafen.Kernel
{
    public class Tags : IDisposable
    {
        /// <summary>
        /// Tag id mapped to the ids of objects carrying that tag.
        /// </summary>
        protected Dictionary<int, List<int>> mTags;
        /// <summary>
        /// Must select the object id, then the tag id, and be ordered by tag id.
        /// </summary>
        protected string mQuery;

        public Tags()
        {
            mTags = new Dictionary<int, List<int>>();
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            if (mTags.Count > 0)
                mTags.Clear();
        }

        #endregion

        /// <summary>
        /// Groups consecutive rows with the same tag into one list. The query ordering is required,
        /// because a tag that reappeared after another tag would hit mTags.Add with an existing key
        /// and throw. This base method does not clear the map itself. A database error is logged
        /// and rethrown wrapped in a new exception.
        /// </summary>
        public virtual bool Refresh()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Query = mQuery;
                stmt.PrepareQuery();
                stmt.Execute();

                int idTag = 0;
                int idCompare = 0;
                while (stmt.Read())
                {
                    idTag = stmt.GetInt32(1);        
                    if (idTag != idCompare)
                    {
                        mTags.Add(idTag, new List<int>(5));
                        mTags[idTag].Add(stmt.GetInt32(0));
                        idCompare = idTag;
                    }
                    else
                    {
                        mTags[idTag].Add(stmt.GetInt32(0));
                    }
                }
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                throw new Exception("Refresh tags sql exception.", ex);
            }
            finally
            {
                if (stmt != null) stmt.Close(); 
            }

            return true;
        }

        public virtual int[] ToArray(int idObject)
        {
            List<int> lst = ToList(idObject);
            // Gives an empty array where ToList gives null.
            return lst == null ? new int[0] : lst.ToArray();
        }

        /// <summary>
        /// Finds every tag whose list contains the object, in the dictionary's key order. Returns
        /// null rather than an empty list when there is none.
        /// </summary>
        public virtual List<int> ToList(int idObject)
        {
            List<int> lst = new List<int>(10);

            foreach (int key in mTags.Keys)
            {
                if (mTags[key].Contains(idObject) && !lst.Contains(key))
                {
                    lst.Add(key);
                }
            }

            if (lst.Count > 0) return lst;
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, or null for an unknown tag.
        /// </summary>
        public virtual List<int> GetObjects(int tag)
        {
            if (mTags.ContainsKey(tag))
            {
                return mTags[tag];
            }
            return null;
        }

        /// <summary>
        /// Union of the objects of all given tags, without repeats, in first-seen order. Unknown
        /// tags are skipped, and the result is an empty list rather than null when nothing matches.
        /// </summary>
        public virtual List<int> GetObjects(List<int> tags)
        {
            List<int> lst = new List<int>(10);

            foreach (int key in tags)
            {
                if (mTags.ContainsKey(key))
                {
                    foreach (int value in mTags[key])
                    {
                        if (!lst.Contains(value)) lst.Add(value);
                    }
                }
            }

            return lst;
        }
    }

    public class VehicleTags : Tags
    {
        public VehicleTags() : base() {}

        public override bool Refresh()
        {
            // Clearing first lets a repeated refresh rebuild the map, since the base method only
            // adds entries.
            mTags.Clear();
            mQuery = "SELECT idMeasureObject, idVehicleType FROM VehicleTags " +
                     "ORDER BY idVehicleType ";

            return base.Refresh();
        }
    }

    public class AreaTags : Tags
    {
        public AreaTags() : base() { }

        public override bool Refresh()
        {
            mTags.Clear();
            mQuery = "SELECT idArea, idAreaTag FROM RelTagsAreas " +
                     "ORDER BY idAreaTag ";

            return base.Refresh();
        }
    }
}
