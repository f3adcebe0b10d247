/*
 * Loads refuelling records for one vehicle and time range from the database into EntryTable, then
 * turns them into chart rows and display text. Parameters must be set before ReadData, because
 * ReadData dereferences mParam without a null check. ReadData runs one SQL query whose WHERE
 * clause depends on the view option and tank flags. Recalculate then reads the loaded EntryTable
 * to fill ChartTable and rewrite the driver names, so it has to run after ReadData. When the maps
 * module is loaded, Recalculate finally asks the map data service to describe each change's
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.DataTypes;

namespace Torlafen.Reports
{
    public class RsltPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Stays null until the Parameters setter runs; both ReadData and the query building read
        /// their options from it.
        /// </summary>
        RsltPoParamsObj mParam;

        /// <summary>
        /// ChartTable's columns carry the same names that the chart's LevelSeries and TankSeries
        /// bind as X and Y values. Location and LocationHtml are also selected as nulls by the
        /// query, and DegeocodeLocations fills them later.
        /// </summary>
        public RsltPoDataSet()
        {
            AddColumn(EntryTable, "LocationHtml", Type.GetType("System.String"));
            AddColumn(EntryTable, "Location", Type.GetType("System.String"));

            AddColumn(ChartTable, "start",       Type.GetType("System.String"));
            AddColumn(ChartTable, "levelStart",  Type.GetType("System.Single"));
            AddColumn(ChartTable, "changeVal",   Type.GetType("System.Single"));
        }

        #region Property: Parameters

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new RsltPoParamsObj built from the given value. Passing any other
            // IReportParameters type throws at the cast.
            set { mParam = new RsltPoParamsObj((RsltPoParamsObj)value); }
        }
        #endregion
        /*--------------------------------------------------------------------*/
        /* OPIS: Wczytanie danych z bazy danych                               */
        /*--------------------------------------------------------------------*/
        public override bool ReadData()
        {
            // The user's options are written to the configuration before the query runs, so they
            // are saved even when reading fails.
            AGS.Config.PutValue("/Reports/RSLT_PO/ViewOptions", (Int32)mParam.ViewOptions);
            AGS.Config.PutValue("/Reports/RSLT_PO/MainTank", mParam.MainTank);
            AGS.Config.PutValue("/Reports/RSLT_PO/OtherTank", mParam.OtherTank);

            MethodMeasurement mm = new MethodMeasurement();
            mm.StartMeasure("RSLT_PO.ReadData");

            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The CTE lists the vehicle's drivers in the range. WrkName is the person's full
                // name when idWorker is known, and otherwise the RFID tag converted to text.
                stmt.Append(" WITH VehicleDrivers AS (  ");
                stmt.Append(" SELECT vd.idWorker, vd.start, vd.stop, vd.sourceType,  ");
                stmt.Append("        (CASE WHEN vd.idWorker IS NOT NULL THEN (RTRIM(ps.name) + ' '+ RTRIM(ps.lastname)) ELSE CONVERT(nvarchar, vd.rfidTag) END) AS WrkName  ");
                stmt.Append("   FROM GetVehicleDrivers(@idMeasureObject, @start, @stop) vd  ");
                stmt.Append("   LEFT OUTER JOIN Persons ps ON (ps.idUser = vd.idWorker)  ");
                stmt.Append(" ) ");
                stmt.Append(" SELECT fc.idFuelChange, fc.idFuelAgregation, fb.start, fb.stop, fb.changeVal, fc.idMeasureObject, fc.accepted,  ");
                stmt.Append("        fc.latitude, fc.longitude, ");
                stmt.Append("        flSt.average AS levelStart, flEnd.average AS levelStop, ");
                stmt.Append("        p.idParameter, RTRIM(p.name) AS ParamName, ");
                stmt.Append("        null AS LocationHtml, null AS Location, ");
                // CntEvent holds one event id whose condition watches the same aggregate value on
                // this object and whose time overlaps the change, or NULL when no such event
                // exists.
                stmt.Append("        (SELECT TOP 1 e.idEvent ");
                stmt.Append("           FROM Events e ");
                stmt.Append("          WHERE e.idEventCondition IN ( ");
                stmt.Append("            SELECT eic.idEventCondition FROM EventConditions eic ");
                stmt.Append("                  JOIN Parameters p ON (p.idParameter = eic.idParameter AND p.idMeasureObject = fc.idMeasureObject) ");
                stmt.Append("                 WHERE eic.idAggregateValue = fg.idAggregationValue ");
                stmt.Append("                   AND eic.start < fb.stop  ");
                stmt.Append("                   AND (eic.stop > fb.start OR eic.stop IS NULL)) ");
                stmt.Append("            and e.start < fb.stop ");
                stmt.Append("            and e.stop > fb.start ");
                stmt.Append("         ) AS CntEvent, ");
                stmt.Append("        driver.idWorker, driver.WrkName, driver.sourceType, CONVERT(nvarchar(200), NULL) as WrkNameHtml ");
                stmt.Append(" FROM FuelChanges fc ");
                stmt.Append(" JOIN FuelChangeDesc fb ON fb.idFuelChange = fc.idFuelChange AND fb.best = 1  ");
                stmt.Append(" JOIN FuelLevels flSt ON flSt.idFuelLevel = fc.idFuelLevelStart  ");
                stmt.Append(" JOIN FuelLevels flEnd ON flEnd.idFuelLevel = fc.idFuelLevelStop  ");
                stmt.Append(" JOIN MeasureObjects mo ON mo.idMeasureObject = fc.idMeasureObject  ");
                stmt.Append(" JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
                stmt.Append(" JOIN Parameters p ON (p.idParameter = fg.idParameter) ");
                // Picks at most one driver whose period overlaps the change widened by 5 minutes
                // on each side, preferring the lowest sourceType and then the earliest start. For
                // example, a change from 10:00 to 10:02 matches a driver starting at 10:06, since
                // 10:07 >= 10:06. Rows with no match keep NULL driver columns.
                stmt.Append(" OUTER APPLY (SELECT TOP 1 vd.idWorker, vd.sourceType, vd.WrkName ");
                stmt.Append("                FROM VehicleDrivers vd ");
                stmt.Append("               WHERE DATEADD(minute, 5, fb.stop) >= vd.start AND DATEADD(minute, -5, fb.start) < vd.stop ");
                stmt.Append("               ORDER BY vd.sourceType, vd.start ) as driver ");

                // Unrecognised options fall back to the same filter as optOnlyAccepted.
                switch (mParam.ViewOptions)
                {
                    case FuelViewOptions.optShowAll:
                        stmt.Append(" WHERE fc.accepted >= 0  "); break;
                    case FuelViewOptions.optOnlyAccepted:
                        stmt.Append(" WHERE fc.accepted > 0  "); break;
                    case FuelViewOptions.optOnlyDiscard:
                        stmt.Append(" WHERE fc.accepted = 0  "); break;
                    default:
                        stmt.Append(" WHERE fc.accepted > 0  "); break;
                }

                stmt.Append("    and fc.idMeasureObject = @idMeasureObject ");
                stmt.Append("    and fb.Start < @stop ");
                stmt.Append("    and fb.Stop > @start ");
                // Only changes with a positive value are kept, that is, level increases.
                stmt.Append("    and fb.changeVal > 0 ");

                // When only the main tank is chosen, the query keeps aggregation value 1. When
                // only other tanks are chosen, it keeps everything except 1. When both or neither
                // are chosen, no tank filter is added.
                if (mParam.MainTank == true && mParam.OtherTank == false)
                {
                    stmt.Append("    and fg.idAggregationValue = @idAgg ");
                }
                else if (mParam.MainTank == false && mParam.OtherTank == true)
                {
                    stmt.Append("    and fg.idAggregationValue != @idAgg ");
                }

                stmt.Append(" ORDER BY fb.start ");

                stmt.AddParameter("@start", SqlDbType.DateTime,    mParam.DateStart);
                stmt.AddParameter("@stop",  SqlDbType.DateTime,   mParam.DateStop);
                stmt.AddParameter("@idMeasureObject",  SqlDbType.Int,   mParam.MOID);

                // @idAgg is added whenever the two flags differ, which covers both branches above
                // that reference it.
                if (mParam.MainTank != mParam.OtherTank)
                {
                    stmt.AddParameter("@idAgg", SqlDbType.Int, (Int32)1);
                }

                stmt.PrepareQuery();

                // Rows come back ordered by fb.start, so ChartTable is built in time order as
                // well.
                EntryTable.Load(stmt.Execute(CommandBehavior.Default));

                RowsFetched = EntryTable.Rows.Count;

                stmt.Close();

                mm.StopMeasure("RSLT_PO.ReadData");
                mm.Report();
            }
            catch (SqlException e)  //Nieznaleziony rekord itd...
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            // On success, the result of ReadData is whatever the base class returns.
            return base.ReadData();
        }
        /*--------------------------------------------------------------------*/
        /* OPIS: Przeliczenie dodatkowych danych po wczytaniu danych          */
        /*--------------------------------------------------------------------*/
        public override bool Recalculate()
        {
            //Utworzenie danych dla wykresu
            bool showDriverSourceType = AGS.Config.GetValue("/Reports/ShowDriverSourceType", false);
            
            // WrkName and WrkNameHtml are overwritten in the loop below, which needs writable
            // columns.
            foreach (DataColumn column in EntryTable.Columns)
            {
                //Umozliwia zdefiniowanie nowych kolumn
                column.ReadOnly = false;
            }

            // Each entry row yields exactly one chart row. The UTC start is converted to local
            // time and formatted to the minute, so the chart X value is a category string rather
            // than a date.
            foreach (DataRow entryRow in EntryTable.Rows)
            {                
                DataRow row = ChartTable.NewRow();

                DateTime start  = (DateTime)entryRow["start"];                
                row["start"]        = start.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
                row["levelStart"]   = entryRow["levelStart"];
                row["changeVal"]    = entryRow["changeVal"];
            
                ChartTable.Rows.Add(row);
                
                // Rows without any matched driver are left unchanged. When idWorker is NULL,
                // WrkName holds the RFID tag text, and it is replaced by the localized
                // unknown-driver label.
                if (!entryRow["WrkName"].Equals(DBNull.Value))
                {
                    String workerName = (String)entryRow["WrkName"];
                    if (entryRow["idWorker"].Equals(DBNull.Value))
                        workerName = LC.Localizer["Common.UnknownDriver"];

                    // With the option on, the localized source type is appended on a second line,
                    // as "\n" in the plain text and "<br/>" in the HTML. The HTML padding differs
                    // between the two layouts.
                    if (showDriverSourceType)
                    {
                        EDriverSourceType sourceType = (EDriverSourceType)entryRow["sourceType"];
                        entryRow["WrkName"] = String.Format("{0} \n{1}", workerName, EnumNames.LocalName(sourceType));
                        entryRow["WrkNameHtml"] = String.Format("<p align='left' padding='15,18,2,18'>{0}<br/><font color='gray'>{1}</font></p>", workerName, EnumNames.LocalName(sourceType));
                    }
                    else
                    {
                        entryRow["WrkName"] = workerName;
                        entryRow["WrkNameHtml"] = String.Format("<p align='left' padding='15,23,2,23'>{0}</p>", workerName);
                    }
                }
            }
            
            // Locations are filled only when the maps module is loaded; otherwise Location and
            // LocationHtml stay null.
            if (AGS.IsMapsModuleLoaded)
            {
                DegeocodeLocations();
            }

            return true;
        }

        /// <summary>
        /// Works in two passes with identical skip rules, so the n-th collected point lines up with
        /// the n-th row that is updated. Rows with a null coordinate, longitude above 180 or
        /// latitude above 90 are skipped in both passes; for example, lon 200 and lat 50 is
        /// skipped. If the service is missing or returns null, the method returns without changes.
        /// </summary>
        private void DegeocodeLocations()
        {
            IMapDataService degeocodeProvider = Torlafen.Maps.MInf.ModInfo.GetMapDataSource();
            if (degeocodeProvider == null)
            { 
                return;
            }

            List<MapInterface.PositionPoint> points = new List<MapInterface.PositionPoint>();
            foreach (DataRow entryRow in EntryTable.Rows)
            {
                if (entryRow["latitude"] != DBNull.Value && entryRow["longitude"] != DBNull.Value)
                {
                    double lon = (double)entryRow["longitude"];
                    double lat = (double)entryRow["latitude"];
                    if (lon > 180d || lat > 90d)
                        continue;

                    MapInterface.PositionPoint pp = new MapInterface.PositionPoint(lon, lat);
                    points.Add(pp);
                }
            }

            if (points.Count > 0)
            {
                List<MapInterface.PointDescription> pointDescriptions = degeocodeProvider.Degeocode(points, null);
                if (pointDescriptions == null)
                {
                    return;
                }

                // A result count that differs from the number of points sent would misalign rows,
                // so a warning is logged and no locations are written.
                if (pointDescriptions.Count != points.Count)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, "Degeocode fail.");
                    return;
                }

                // index only advances on rows that passed the same checks as in the first pass.
                int index = 0;
                foreach (DataRow entryRow in EntryTable.Rows)
                {
                    if (entryRow["latitude"] != DBNull.Value && entryRow["longitude"] != DBNull.Value)
                    {
                        double lon = (double)entryRow["longitude"];
                        double lat = (double)entryRow["latitude"];
                        if (lon > 180d || lat > 90d)
                            continue;

                        MapInterface.PointDescription pointDescription = pointDescriptions[index];
                        MapInterface.PositionPoint pp = points[index];

                        // The description and point at the same index are used to build both the
                        // HTML and the plain-text location.
                        entryRow["LocationHtml"] = AGS.GetDegeolocalizeHtml(pointDescription, 0, pp);
                        entryRow["Location"] = AGS.GetDegeolocalizeText(pointDescription, 0, pp);

                        index++;
                    }
                }
            }
        }
    }
    /*-------------------------------------------------------------------11*/
}
