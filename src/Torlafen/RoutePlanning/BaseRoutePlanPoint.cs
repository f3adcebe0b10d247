/*
 * Loads the points of a stored route plan from the database and turns them into in-memory objects,
 * each with its area, its timing data and the delivery documents assigned to it. GetPointsFromDB
 * runs one joined query, which returns one row per document. It folds consecutive rows that share
 * a point id into one BaseRoutePlanPoint. It also renumbers the point order and builds a running
 * arrival time from the plan's start time and default break.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.RoutePlanning;

using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using FentaTo.Log;


using Torlafen.Maps;
using System.Data.SqlClient;



namespace Torlafen.RoutePlanning
{
    // ================================== BaseRoutePlanPoint ===========================

    public class BaseRoutePlanPoint
    {
        /// <summary>
        /// These ids and the order start at -1 and keep that value until GetPointsFromDB fills them
        /// from the database row.
        /// </summary>
        public SqlInt32 IdRoutePlannerPoint = -1;
        public SqlInt32 IdRoutePlanner = -1;
        public SqlInt32 PointOrder = -1;

        //--  NULL: inokupywat punkty zdawalno-odbierawczych dla tej wizyty (ale istniejące)
        // >0: punkt zdawalno-odbierawczy wprowadzony w Alfie (w obszarach).
        // 0, -1: nowe punkty zdawalno-odbierawcze wpisane przez uzytkownika w polu Ann

        public SqlInt32 StartTime, StopTime, BreakTime;
        /// <summary>
        /// A new point gets visit condition 1, but a loaded point takes whatever the row holds,
        /// including null.
        /// </summary>
        public SqlInt32 IdVisitCondition = 1;

        public SqlSingle SegmentLen = SqlSingle.Null;
        /// <summary>
        /// GetPointsFromDB adds SegmentTime to a DateTime with AddSeconds, so the value is treated
        /// as seconds.
        /// </summary>
        public SqlInt32 SegmentTime = SqlInt32.Null;
        /// <summary>
        /// The cumulative time at this point, measured from the plan start. It stays null when the
        /// point's own SegmentTime is null.
        /// </summary>
        public DateTime? SumaryTime;

        /// <summary>
        /// Holds only documents whose id is not null. A point with no documents keeps an empty
        /// list.
        /// </summary>
        public List<BaseDelivDoc> DocsList = new List<BaseDelivDoc>();
        public BaseDocsArea Area = new BaseDocsArea();

        public bool Expanded = true;  // wskazuje, czy punkt ma być po zoptymalizowaniu wyświetlony rozwinięty
        public bool Anchor = false;

        // --- pole pomocnicze, używane ostatnio do weryfikacji poprawności trasy
        public int OptIdx = -1;

        public SqlInt32 PrevBreakTime = SqlInt32.Null;
        public SqlBoolean Skip = false;  // punkt oznakowany jako do pominięcia przy optymalizacji trasy lub przy realizacji planisty

        public BaseContractor Contractor;
        public bool? Visited;

        /// <summary>
        /// Returns the plan's points in their stored order with their documents attached. Returns
        /// null after a SqlException, so callers must tell null apart from an empty list.
        /// </summary>
        public static List<BaseRoutePlanPoint> GetPointsFromDB(BasePlanRoute pr)
        {
            List<BaseRoutePlanPoint> pp = new List<BaseRoutePlanPoint>();
            SqlStmt rsql = null;

            try
            {
                rsql = new SqlStmt(AGS.SqlConn);

                rsql.InitQuery();
                // The left joins make a point with no documents produce one row with null document
                // columns, and a point with n documents produce n rows. Sorting by pointOrder and
                // then by point id keeps each point's rows adjacent, which the grouping loop below
                // depends on.
                rsql.Append(@"        
        SELECT  rpp.idRoutePlannerPoint, rpp.idRoutePlanner, rpp.pointOrder, rpp.idArea,
                rpp.startTime, rpp.stopTime, rpp.breakTime, rpp.idVisitCondition, rpp.SegmentLen, rpp.SegmentTime, 
                RTRIM(dd.number), dd.value, dd.date, dd.boxesCnt, 
                RTRIM(c.nameP1), c.idContractor, c.info,
                RTRIM(a.name), a.info, dd.idDeliveryDocument, a.idAreaType, c.idClientForeignDB, dd.Annotation, RTRIM(dd.wzl),
                RTRIM(c.nameP2), dd.idOrderType
        FROM RoutePlannerPoints rpp
                LEFT OUTER JOIN Areas a ON a.idArea = rpp.idArea
                LEFT OUTER JOIN DeliveryDocuments dd ON dd.idRoutePlannerPoint = rpp.idRoutePlannerPoint
                LEFT OUTER JOIN Contractors c ON c.idContractor = dd.idContractor
                WHERE rpp.idRoutePlanner = @idRP 
                order by pointOrder, rpp.idRoutePlannerPoint  ");

                rsql.AddParameter("@idRP", SqlDbType.Int, pr.IdRoutePlanner);
                rsql.PrepareQuery();
                rsql.Execute();

                // oldPointNo holds the id of the point being filled. A row whose id differs from
                // it starts a new point, and any other row adds another document to the current
                // point.
                int oldPointNo = -1;
                int pointNo = -1;
                BaseRoutePlanPoint pnt = null;
                int pointOrder = 0;
                // The running clock starts at the plan's start time and advances by each timed
                // segment.
                DateTime? sumTime = pr.StartTime.Value;
                bool first = true;

                while (rsql.Read())
                {
                    pointNo = rsql.GetSqlInt32(0).Value;
                    if (oldPointNo != pointNo)
                    {
                        oldPointNo = pointNo;
                        pnt = new BaseRoutePlanPoint();

                        pnt.IdRoutePlannerPoint = rsql.GetSqlInt32(0);
                        pnt.IdRoutePlanner = rsql.GetSqlInt32(1);
                        pnt.PointOrder = rsql.GetSqlInt32(2);
                        // The order is rewritten as a consecutive 0-based position, so stored
                        // orders 0, 2 and 5 become 0, 1 and 2.
                        if (pnt.PointOrder.Value != pointOrder)
                        {
                            pnt.PointOrder = new SqlInt32(pointOrder);
                        }
                        pointOrder++;

                        pnt.Area.IdArea = rsql.GetSqlInt32(3);
                        pnt.StartTime = rsql.GetSqlInt32(4);
                        pnt.StopTime = rsql.GetSqlInt32(5);
                        pnt.BreakTime = rsql.GetSqlInt32(6);
                        pnt.IdVisitCondition = rsql.GetSqlInt32(7);
                        pnt.SegmentLen = rsql.IsNull(8) ? SqlSingle.Null : rsql.GetSqlSingle(8);
                        pnt.SegmentTime = rsql.GetSqlInt32(9);

                        if (!pnt.SegmentTime.IsNull)
                        {
                            int sgTime = pnt.SegmentTime.Value;
                            // The default break is added before every timed segment except the
                            // first. For example, with a start of 8:00, segments of 600 s and 900
                            // s, and a break of 300 s, the first point gets 8:10 and the second
                            // gets 8:10 plus 1200 s, which is 8:30. Points with a null segment are
                            // skipped and don't reset the first flag.
                            if (!first)
                            {
                                sgTime += pr.DefaultBreakTime.Value;
                            }
                            sumTime = sumTime.Value.AddSeconds(sgTime);
                            pnt.SumaryTime = sumTime;
                            first = false;
                        }
                        else
                        {
                            pnt.SumaryTime = null;
                        }


                        pnt.Area.Name = rsql.GetString(17, "");
                        pnt.Area.Info = rsql.GetString(18, "");
                        // The smallint column is cast through ushort into the AreaTypes enum.
                        pnt.Area.AreaType = (AreaTypes)(ushort)rsql.GetSqlInt16(20).Value;

                        // The first row of a point also carries that point's first document, if it
                        // has one, so a document is built from it here.
                        BaseDelivDoc dd = new BaseDelivDoc();

                        dd.Number = rsql.GetString(10, "");
                        dd.Value = rsql.IsNull(11) ? new SqlDecimal(0) : rsql.GetDecimal(11);
                        dd.IdOrderType = rsql.GetSqlInt32(25);

                        dd.Date = rsql.GetSqlDateTime(12);
                        dd.BoxesCnt = rsql.GetSqlInt32(13);
                        dd.Contractor.NameP1 = rsql.GetString(14, "");
                        dd.Contractor.NameP2 = rsql.GetString(24, "");
                        dd.Contractor.IdContractor = rsql.GetSqlInt32(15);
                        dd.Contractor.Info = rsql.GetString(16, "");
                        dd.Contractor.IdClientForeignDB = rsql.GetSqlInt64(21);

                        dd.IdDeliveryDocument = rsql.GetSqlInt32(19);
                        dd.Annotation = rsql.GetString(22, "");
                        dd.Wzl = rsql.GetString(23, "");
                        // Each document copies the area id of its point. This reads .Value, so it
                        // relies on the row's idArea not being null.
                        dd.IdArea = pnt.Area.IdArea.Value;

                        if (!dd.IdDeliveryDocument.IsNull)
                        {
                            pnt.DocsList.Add(dd);
                        }

                        // sprawdzenie, czy nie ma informacji o płatności tutaj
                        int idx = dd.Annotation.IndexOf("PL:");
                        if (idx >= 0)
                        {
                            dd.PaymentInfo = dd.Annotation.Substring(idx + 3);
                            dd.Annotation = dd.Annotation.Remove(idx);
                        }                        

                        pp.Add(pnt);
                    }
                    else
                    {
                        // A further row for the same point only adds a document. pnt is set here,
                        // because the first row always takes the branch above.
                        BaseDelivDoc dd = new BaseDelivDoc();

                        dd.Number = rsql.GetString(10, "");
                        dd.Value = rsql.IsNull(11) ? new SqlDecimal(0) : rsql.GetDecimal(11);
                        dd.Date = rsql.GetSqlDateTime(12);
                        dd.BoxesCnt = rsql.GetSqlInt32(13);
                        dd.Contractor.NameP1 = rsql.GetString(14, "");
                        dd.Contractor.NameP2 = rsql.GetString(24, "");
                        dd.Contractor.IdContractor = rsql.GetSqlInt32(15);
                        dd.Contractor.Info = rsql.GetString(16, "");
                        dd.Contractor.IdClientForeignDB = rsql.GetSqlInt64(21);

                        dd.IdDeliveryDocument = rsql.GetSqlInt32(19);
                        dd.Annotation = rsql.GetString(22, "");
                        dd.Wzl = rsql.GetString(23, "");
                        dd.IdArea = pnt.Area.IdArea.Value;
                        dd.IdOrderType = rsql.GetSqlInt32(25);

                        // sprawdzenie, czy nie ma informacji o płatności tutaj
                        int idx = dd.Annotation.IndexOf("PL:");
                        if (idx >= 0)
                        {
                            dd.PaymentInfo = dd.Annotation.Substring(idx + 3);
                            dd.Annotation = dd.Annotation.Remove(idx);
                        }

                        // A null document id can only come from a point with no documents, so
                        // nothing is added in that case.
                        if (!dd.IdDeliveryDocument.IsNull)
                        {
                            pnt.DocsList.Add(dd);
                        }
                    }
                }

                rsql.Close();
            }
            catch (SqlException e)
            {
                // The statement is closed, the error is logged and shown to the user with a
                // localized message, and the method returns null.
                if (rsql != null)
                    rsql.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                // Runs on both the success path and the error path, so Close may be called a
                // second time after the explicit calls above.
                if (rsql != null) rsql.Close();
            }

            // The list is empty when the plan has no points.
            return pp;
        }


    }
}
