/*
 * Caches areas from the Areas table as AreaObj items keyed by idArea, and attaches each area's tag
 * ids and boundary points. Translate fills the scalar fields and empties the child lists.
 * OnCacheInit then runs InitTags and InitPoints, which read RelTagsAreas and AreaPoints through
 * AGS.SqlConn, not the constructor's connection, and refill those lists area by area. Both loaders
 * log SQL errors instead of rethrowing them.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using FentaTo.Log;

#endregion

namespace Torlafen.Kernel
{
    public class AreaCache : SqlLogCache<AreaObj>
    {
        /// <summary>
        /// Column 1 stays null to match RefString, whose column 1 is the log operation. Translate
        /// reads columns 0 and 2 through 7 by ordinal.
        /// </summary>
        private const string SelString = "SELECT a.idArea, null, RTRIM(a.name), a.idAreaType, a.tolerance,"
                                         + " RTRIM(a.info), a.archived, a.color"
                                         + " FROM Areas a ORDER BY a.name";

        /// <summary>
        /// The UNION branch has one null for each data column, so both branches return eight
        /// columns. DISTINCT and UNION drop duplicate log entries for the same record and
        /// operation.
        /// </summary>
        private const string RefString = "SELECT DISTINCT a.idArea, l.operation, RTRIM(a.name),"
                                         + " a.idAreaType, a.tolerance, RTRIM(a.info), a.archived, a.color "
                                         + " FROM Logs l, Areas a "
                                         + " WHERE a.idArea = l.idRec "
                                         + " AND l.idTable = @cacheID "
                                         + " AND l.date >= @refTime "
                                         + " AND l.operation IN (1, 2) "
                                         + "UNION SELECT l2.idRec, l2.operation, null, null, null, null, null, null "
                                         + "  FROM Logs l2 "
                                         + " WHERE l2.idTable = @cacheID "
                                         + "  AND l2.date >= @refTime "
                                         + "  AND l2.operation = 3";

        public AreaCache(SqlConnection connection)
            : base((int)DataTypes.CardFiles.Areas, connection, SelString, RefString)
        {
        }

        /// <summary>
        /// idAreaType must be a smallint and tolerance a float, because GetInt16 and GetDouble do
        /// not convert other column types.
        /// </summary>
        protected override void Translate(ref AreaObj obj, SqlDataReader rd)
        {
            obj.Index = rd.GetInt32(0);
            obj.Name = rd.GetString(2);
            obj.IdAreaType = rd.GetInt16(3);
            obj.Tolerance = rd.GetDouble(4);
            if (!rd.IsDBNull(5))
            {
                obj.Info = rd.GetString(5);
            }
            else
            {
                // A null info becomes an empty string, whereas a null archived or color becomes
                // null.
                obj.Info = "";
            }

            if (!rd.IsDBNull(6))
            {
                obj.Archived = rd.GetByte(6);
            }
            else
            {
                obj.Archived = null;
            }

            if (!rd.IsDBNull(7))
            {
                obj.AreaColor = rd.GetInt32(7);
            }
            else
            {
                obj.AreaColor = null;
            }

            // The child lists are emptied and TagsLoaded is reset, so a translated area has no
            // tags or points until InitTags and InitPoints refill them.
            obj.Points.Clear();
            obj.TagsList.Clear();
            obj.TagsLoaded = false;
        }

        protected override void OnCacheInit()
        {
            // Tags load before points. A SqlException in InitTags is logged, and InitPoints still
            // runs afterwards.
            InitTags();
            InitPoints();
        }

        private void InitTags()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                // Ordering by idArea keeps each area's rows together, which the group change check
                // below depends on.
                stmt.Query = "SELECT idArea, idAreaTag FROM RelTagsAreas ORDER BY idArea ";
                stmt.PrepareQuery();
                stmt.Execute();

                AreaObj area = null;
                while (stmt.Read())
                {
                    int idArea = stmt.GetInt32(0);
                    int idTag = stmt.GetInt32(1);

                    // area group change
                    if (area == null || area.Index != idArea)
                    {
                        if (area != null)
                        {
                            area.TagsLoaded = true;
                        }

                        area = GetItem(idArea);
                        area.TagsList.Clear();
                    }

                    area.TagsList.Add(idTag);
                }

                // mark last area as tags loaded
                if (area != null)
                {
                    area.TagsLoaded = true;
                }

                // close reader
                stmt.Close();
            }
            catch (SqlException ex)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            // Runs after the try block whatever happened there. Areas with no RelTagsAreas rows
            // therefore count as loaded with an empty TagsList. After a logged SqlException, every
            // area counts as loaded with an empty or partial list.
            foreach (AreaObj areaObj in mItemsColl.Values)
            {
                areaObj.TagsLoaded = true;
            }
        }

        /// <summary>
        /// Rebuilds each area's Points from AreaPoints and sets no loaded flag. Any exception, SQL
        /// or otherwise, is logged and swallowed, so the areas read before the failure keep their
        /// points.
        /// </summary>
        private void InitPoints()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                // Sorting by idArea and then idPoint keeps an area's points contiguous, and Points
                // keeps them in idPoint order.
                stmt.AppendFormat(" SELECT idArea, idPoint, lon, lat"
                                  + " FROM AreaPoints ORDER BY idArea, idPoint ");
                stmt.PrepareQuery();
                stmt.Execute();

                AreaObj area = null;

                while (stmt.Read())
                {
                    int areaId = stmt.GetInt32(0);

                    // area change
                    if (area == null || area.Index != areaId)
                    {
                        area = GetItem(areaId);
                        area.Points.Clear();
                    }

                    int pointId = stmt.GetInt32(1);
                    double lon = stmt.GetDouble(2);
                    double lat = stmt.GetDouble(3);


                    area.Points.Add(new AreaObj.AreaPointObj(pointId, lon, lat));
                }

                // close reader
                stmt.Close();
                return;
            }
            catch (SqlException ex)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                return;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
        }

        public Dictionary<int, AreaObj>.ValueCollection Items => mItemsColl.Values;
    }
}
