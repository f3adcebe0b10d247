/*
 * Loads and saves the stops of a route plan. GetPointsFromDB runs one joined query that returns a
 * row per linked delivery document. It folds consecutive rows into stop objects with their
 * documents, renumbers the stops from zero, keeps a running arrival time, and totals document
 * values and boxes on each stop's area. SavePoints works inside one transaction: it calls
 * clearDocuments and delRoutePlannerPoints for the plan, inserts every point with XML info from
 * GetInfo, stores the returned ids on the points, then links each point's documents through those
 * ids. ReadInfo and GetInfo are the read and write halves of that per-point XML.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning.Sollelio
{
    static class RoutePlannerPoints
    {

        /// <summary>
        /// Copies a stored point's XML info onto the point, using false or 0 for any missing
        /// element. It runs before the document columns are read, so FuelType and FuelTank are only
        /// starting values. Document rows later add to BoxesCount and replace IdOrderType: with
        /// FuelTank 5 and a document of 3 boxes, BoxesCount ends at 8.
        /// </summary>
        private static void ReadInfo(BaseRoutePlanPoint p, string info)
        {
            XMLDocSupport xmldoc = new XMLDocSupport("Info");
            xmldoc.LoadXML(info);
            p.Anchor = xmldoc.GetValue<bool>("/Anchor", false);
            p.Area.IdOrderType = xmldoc.GetValue<int>("/FuelType", 0);
            p.Area.BoxesCount = xmldoc.GetValue<int>("/FuelTank", 0);
        }

        /// <summary>
        /// Returns the plan's points in stop order, an empty list when the plan has none, or null
        /// after an SQL error. pr.StartTime must be non-null, and DefaultBreakTime must be non-null
        /// once a second point has a segment time.
        /// </summary>
        public static List<BaseRoutePlanPoint> GetPointsFromDB(Torlafen.RoutePlanning.BasePlanRoute pr)
        {
            List<BaseRoutePlanPoint> points = new List<BaseRoutePlanPoint>();

            SqlStmt db = null;

            try
            {
                db = new SqlStmt(AGS.SqlConn);
                db.InitQuery();
                // The LEFT OUTER JOINs keep a stop without documents as a single row whose
                // document columns are null. A stop with three documents yields three rows with
                // the point columns repeated. The reads below use column positions in this select
                // list, so nameP2 is read from the last column, 30.
                db.Append(@"        
        SELECT  rpp.idRoutePlannerPoint, rpp.idRoutePlanner, rpp.pointOrder, rpp.idArea,
                rpp.startTime, rpp.stopTime, rpp.breakTime, rpp.idVisitCondition, rpp.SegmentLen, rpp.SegmentTime, rpp.info,
                RTRIM(a.name), a.info, a.idAreaType,
                dd.idDeliveryDocument, RTRIM(dd.number), dd.value, dd.date, dd.Annotation, dd.boxesCnt, dd.idOrderType, dd.idGlobalType, dd.idArea, 
                RTRIM(ad.name), ad.info,
                RTRIM(c.nameP1), c.idContractor, c.info, c.idClientForeignDB, c.phone, RTRIM(c.nameP2)
        FROM RoutePlannerPoints rpp
                LEFT OUTER JOIN Areas a ON a.idArea = rpp.idArea
                LEFT OUTER JOIN RelRPPointsDocuments rel ON (rel.idRoutePlannerPoint = rpp.idRoutePlannerPoint)
                LEFT OUTER JOIN DeliveryDocuments dd ON dd.idDeliveryDocument = rel.idDeliveryDocument
                LEFT OUTER JOIN Contractors c ON c.idContractor = dd.idContractor
                LEFT OUTER JOIN Areas ad ON ad.idArea = dd.idArea
                WHERE rpp.idRoutePlanner = @idRP 
                order by pointOrder, rpp.idRoutePlannerPoint  ");

                db.AddParameter("@idRP", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                db.PrepareQuery();
                db.Execute();
                // The value -1 makes the first row always start a new point, which assumes no
                // stored point id is -1.
                int idCurrent = -1;
                int id = -1;
                BaseRoutePlanPoint p = null;
                int ordercount = 0;
                DateTime? rptime = pr.StartTime.Value;
                bool firstpoint = true;
                while (db.Read())
                {
                    id = db.GetSqlInt32(0).Value;
                    // Rows come one per linked document, ordered by pointOrder, so one stop spans
                    // consecutive rows. A change of idRoutePlannerPoint starts a new stop and
                    // later rows with the same id only add documents. This relies on all rows of a
                    // stop being adjacent, which ordering by pointOrder and then by
                    // idRoutePlannerPoint gives.
                    if (idCurrent != id)
                    {
                        idCurrent = id;
                        p = new BaseRoutePlanPoint();
                        p.IdRoutePlannerPoint = db.GetSqlInt32(0);
                        p.IdRoutePlanner = db.GetSqlInt32(1);
                        p.PointOrder = db.GetSqlInt32(2);
                        // Stored orders are replaced by a gap-free sequence in read order, so
                        // stored orders 0, 2 and 5 become 0, 1 and 2. If the points are later
                        // saved, SavePoints writes these renumbered values.
                        if (p.PointOrder.Value != ordercount)
                        {
                            p.PointOrder = new SqlInt32(ordercount);
                        }
                        ordercount++;
                        p.Area.IdArea = db.GetSqlInt32(3);
                        p.StartTime = db.GetSqlInt32(4);
                        p.StopTime = db.GetSqlInt32(5);
                        p.BreakTime = db.GetSqlInt32(6);
                        p.IdVisitCondition = db.GetSqlInt32(7);
                        p.SegmentLen = db.IsNull(8) ? SqlSingle.Null : db.GetSqlSingle(8);
                        p.SegmentTime = db.GetSqlInt32(9);

                        // Each point's SumaryTime is the running arrival time. Example: start
                        // 08:00, default break 300 s, segment times 600 then 900. The first timed
                        // point gets 08:10 with no break added; the second gets 08:10 + 900 + 300
                        // = 08:30. A null segment time gives a null SumaryTime, leaves the clock
                        // unchanged and does not clear firstpoint.
                        if (!p.SegmentTime.IsNull)
                        {
                            int t = p.SegmentTime.Value;
                            if (!firstpoint)
                            {
                                t += pr.DefaultBreakTime.Value;
                            }
                            rptime = rptime.Value.AddSeconds(t);
                            p.SumaryTime = rptime;
                            firstpoint = false;
                        }
                        else
                        {
                            p.SumaryTime = null;
                        }
                        // Empty or missing info skips ReadInfo, so Anchor and the area's order
                        // type and box count keep their defaults.
                        string pxml = db.GetXmlString(10, "");

                        if (!string.IsNullOrEmpty(pxml))
                        {
                            ReadInfo(p, pxml);
                        }

                        p.Area.Name = db.GetString(11, "");
                        p.Area.Info = db.GetString(12, "");
                        p.Area.AreaType = (AreaTypes)(ushort)db.GetSqlInt16(13).Value;
                        // A null document id means this is the single joined row of a stop without
                        // documents, so nothing is added to DocsList.
                        SqlInt32 doc = db.GetSqlInt32(14);
                        if (!doc.IsNull)
                        {
                            BaseDelivDoc d = new BaseDelivDoc();
                            d.IdDeliveryDocument = doc;
                            d.Number = db.GetString(15, "");
                            // A null document value is stored as 0, so it adds nothing to the area
                            // total.
                            d.Value = db.IsNull(16) ? new SqlDecimal(0) : db.GetDecimal(16);
                            d.Date = db.GetSqlDateTime(17);
                            d.Annotation = db.GetString(18, "");
                            d.BoxesCnt = db.GetSqlInt32(19);
                            d.IdOrderType = db.GetSqlInt32(20);
                            d.IdGlobalType = db.GetInt32(21);
                            d.IdArea = db.GetSqlInt32(22);
                            // The destination text is built only when the document has its own
                            // area, as "name; info" with both parts trimmed.
                            if (!db.IsNull(22))
                            {
                                d.DestinationArea = string.Format( "{0}; {1}", db.GetString(23, "").Trim(), db.GetString(24, "").Trim());
                            }
                            d.Contractor.NameP1 = db.GetString(25, "");
                            d.Contractor.NameP2 = db.GetString(30, "");
                            d.Contractor.IdContractor = db.GetSqlInt32(26);
                            d.Contractor.Info = db.GetString(27, "");
                            d.Contractor.IdClientForeignDB = db.GetSqlInt64(28);
                            d.Contractor.Phone = db.GetString(29, "");

                            p.DocsList.Add(d);

                            if (!d.Value.IsNull)
                            {
                                // Area.Value and Area.BoxesCount are summed over all documents of
                                // the stop: documents worth 120.50 and 79.50 give 200.0. The first
                                // document's order type becomes the stop's type.
                                p.Area.Value += Convert.ToDouble(d.Value.Value);
                            }
                            if (!d.BoxesCnt.IsNull)
                            {
                                p.Area.BoxesCount += d.BoxesCnt.Value;
                            }

                            if (!d.IdOrderType.IsNull)
                            {
                                p.Area.IdOrderType = d.IdOrderType.Value;
                            }
                        }
                        points.Add(p);
                    }
                    else
                    {

                        // A later row of the current stop maps the same columns into another
                        // document and adds it to the point already in the list.
                        BaseDelivDoc d = new BaseDelivDoc();
                        d.IdDeliveryDocument = db.GetSqlInt32(14);
                        d.Number = db.GetString(15, "");
                        d.Value = db.IsNull(16) ? new SqlDecimal(0) : db.GetDecimal(16);
                        d.Date = db.GetSqlDateTime(17);
                        d.Annotation = db.GetString(18, "");
                        d.BoxesCnt = db.GetSqlInt32(19);
                        d.IdOrderType = db.GetSqlInt32(20);
                        d.IdGlobalType = db.GetInt32(21);
                        d.IdArea = db.GetSqlInt32(22);
                        if (!db.IsNull(22))
                        {
                            d.DestinationArea = string.Format( "{0}; {1}", db.GetString(23, "").Trim(), db.GetString(24, "").Trim());
                        }
                        d.Contractor.NameP1 = db.GetString(25, "");
                        d.Contractor.NameP2 = db.GetString(30, "");
                        d.Contractor.IdContractor = db.GetSqlInt32(26);
                        d.Contractor.Info = db.GetString(27, "");
                        d.Contractor.IdClientForeignDB = db.GetSqlInt64(28);
                        d.Contractor.Phone = db.GetString(29, "");

                        p.DocsList.Add(d);

                        if (!d.Value.IsNull)
                        {
                            p.Area.Value += Convert.ToDouble(d.Value.Value);
                        }
                        if (!d.BoxesCnt.IsNull)
                        {
                            p.Area.BoxesCount += d.BoxesCnt.Value;
                        }
                        // When the documents disagree on order type, the stop's type becomes 0.
                        // Types 3, 3 stay 3. Types 3, 4 give 0, and a third document of type 3
                        // keeps it 0, because 0 differs from 3 as well.
                        if (!d.IdOrderType.IsNull)
                        {
                            if (p.Area.IdOrderType != d.IdOrderType.Value)
                            {
                                p.Area.IdOrderType = 0;
                            }
                        }


                    }
                }

                db.Close();
                db.Commit();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (db != null)
                    db.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Returning null tells the caller the read failed, as opposed to an empty list for
                // a plan without points.
                return null;
            }
            finally
            {
                if (db != null)
                {
                    db.Close();
                }
            }

            return points;
        }


        /// <summary>
        /// Returns null, saved as SQL NULL, when nothing needs storing: a point with documents or
        /// with order type 0 gets info only if it is anchored. Fuel values are written only for a
        /// point without documents and with a non-zero type, because for document points the loader
        /// rebuilds them from the documents. Example: no documents, type 2, 10 tanks, not anchored
        /// gives FuelType 2, FuelTank 10 and Anchor false.
        /// </summary>
        private static string GetInfo(BaseRoutePlanPoint p)
        {
            if (p.DocsList.Count > 0 || p.Area.IdOrderType == 0)
            {
                if (!p.Anchor)
                {
                    return null;
                }
            }
            XMLDocSupport xmldoc = new XMLDocSupport("Info");
            xmldoc.InitDocument();
            if (p.DocsList.Count == 0 && p.Area.IdOrderType != 0)
            {
                xmldoc.PutValue("/FuelType", p.Area.IdOrderType);
                xmldoc.PutValue("/FuelTank", p.Area.BoxesCount);
            }
            xmldoc.PutValue("/Anchor", p.Anchor);
            return xmldoc.DocumentRootXML;
        }

        /// <summary>
        /// Replaces all stored points and document links of the plan with pts inside one
        /// transaction. It returns true on commit and false after an SQL error. It overwrites
        /// IdRoutePlannerPoint on every point in pts.
        /// </summary>
        public static bool SavePoints(BasePlanRoute pr, List<BaseRoutePlanPoint> pts)
        {

            SqlStmt db = null;
            try
            {
                db = new SqlStmt(AGS.SqlConn);
                db.BeginTransaction();
                db.CommandType = System.Data.CommandType.StoredProcedure;
                db.Query = "clearDocuments";
                db.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                db.PrepareQuery();
                db.ExecuteNonQuery();
                // Reset clears the query and parameters between commands. Links and points are
                // removed before any insert, so re-saving the same plan leaves no old rows behind.
                db.Reset();
                db.Query = "EXEC delRoutePlannerPoints  @idRoutePlanner ";
                db.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                db.PrepareQuery();
                db.ExecuteNonQuery();
                db.Reset();

                db.CommandType = System.Data.CommandType.StoredProcedure;
                db.Query = "addRoutePlannerPointEx";
                // The parameters are declared once and refilled for each point with SetValue. The
                // procedure's return value carries the new point id.
                db.AddParameter("@idRoutePlannerPoint", System.Data.SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
                db.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                db.AddParameter("@pointOrder", System.Data.SqlDbType.Int);
                db.AddParameter("@idArea", System.Data.SqlDbType.Int);
                db.AddParameter("@startTime", System.Data.SqlDbType.Int);
                db.AddParameter("@stopTime", System.Data.SqlDbType.Int);
                db.AddParameter("@breakTime", System.Data.SqlDbType.Int);
                db.AddParameter("@idVisitCondition", System.Data.SqlDbType.Int);
                db.AddParameter("@segmentLen", System.Data.SqlDbType.Real);
                db.AddParameter("@segmentTime", System.Data.SqlDbType.Int);
                db.AddParameter("@info", System.Data.SqlDbType.Xml);

                foreach (Torlafen.RoutePlanning.BaseRoutePlanPoint p in pts)
                {
                    db.SetValue("@idRoutePlanner", pr.IdRoutePlanner);
                    db.SetValue("@pointOrder", p.PointOrder);
                    db.SetValue("@idArea", p.Area.IdArea);
                    db.SetValue("@startTime", p.StartTime);
                    db.SetValue("@stopTime", p.StopTime);
                    db.SetValue("@breakTime", p.BreakTime);
                    db.SetValue("@idVisitCondition", p.IdVisitCondition);
                    db.SetValue("@segmentLen", p.SegmentLen);
                    db.SetValue("@segmentTime", p.SegmentTime);

                    string pointInfo = GetInfo(p);

                    if (string.IsNullOrEmpty(pointInfo))
                    {
                        db.SetValue("@info", System.Data.SqlTypes.SqlXml.Null);
                    }
                    else
                    {
                        db.SetValue("@info", pointInfo);
                    }
                    db.PrepareQuery();
                    db.ExecuteNonQuery();
                    // The new id is written back because the link loop below needs it, and the
                    // caller's point objects then hold the ids now in the database.
                    p.IdRoutePlannerPoint = new SqlInt32((int)db.GetValue("@idRoutePlannerPoint"));
                }

                // Documents are linked in a second pass, after every point has been inserted and
                // has its new id.
                db.Reset();

                db.CommandType = System.Data.CommandType.StoredProcedure;
                db.Query = "sendDocument";
                db.AddParameter("@idRoutePlannerPoint", System.Data.SqlDbType.Int);
                db.AddParameter("@idDeliveryDocument", System.Data.SqlDbType.Int);
                // Every linked document gets the plan's start time as its send date.
                db.AddParameter("@sendDate", System.Data.SqlDbType.DateTime, pr.StartTime);
                foreach (Torlafen.RoutePlanning.BaseRoutePlanPoint p in pts)
                {
                    db.SetValue("@idRoutePlannerPoint", p.IdRoutePlannerPoint);
                    foreach (BaseDelivDoc d in p.DocsList)
                    {
                        db.SetValue("@idDeliveryDocument", d.IdDeliveryDocument);
                        db.PrepareQuery();
                        db.ExecuteNonQuery();
                    }
                }

                db.Close();
                db.Commit();
                // db is set to null after the commit, so the finally block skips a second Close.
                db = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                // Every SQL error shows the localized RouteStarted notice as an information
                // message, not the exception text.
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.RouteStarted"], Torlafen.LangTools.LC.Localizer["Messages.Info"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Asterisk);

                // The rollback has its own handler, so a failing rollback is logged and shown and
                // the method still returns false.
                try
                {
                    if (db != null)
                        db.Rollback();
                }
                catch (Exception ex1)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex1);
                    TorlafenMessageBox.Show(ex1.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                }

                return false;
            }
            finally
            {
                if (db != null)
                {
                    db.Close();
                }
            }

            return true;
        }
    }
}
