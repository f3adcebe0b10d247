/*
 * Builds a report of alarms for one measured object over a time window: ReadData loads the
 * matching alarms and their extra parameters from SQL, and Recalculate turns them into result rows
 * with readable descriptions and locations. GetResult copies each alarm into ResultTable. When an
 * alarm has no stored position it substitutes the last known GPS fix, and it collects every valid
 * point in row order. Recalculate then reverse-geocodes those points through the map module and
 * fills the location text. GetAreas then appends the names of areas the object was in at the start
 * and stop times. Parameters must be set before ReadData, and ReadData must have loaded EntryTable
 * and mTmpTable before Recalculate, which reads both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Reports;
using FentaTo;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RasPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Private copy made by the Parameters setter; ReadData, GetResult and GetAreas read the
        /// date range, selected alarm types and MOID from it.
        /// </summary>
        private RasPoParamsObj mParam;
        /// <summary>
        /// Holds the AlarmParameters rows of every loaded alarm in one table, told apart only by
        /// their idAlarm column; GetInfo scans it linearly for each alarm.
        /// </summary>
        private DataTable mTmpTable;
        /// <summary>
        /// Worker cache fetched once per data set; the as-cast leaves it null if the cache manager
        /// returns another type, and GetWorkerName then yields null.
        /// </summary>
        private WorkersCache WoCache;

        /// <summary>
        /// Alarmy, które mają dodatkową informację w AlarmParams
        /// </summary>
        private HashSet<EStandardAlarms> AlarmsWithParameters = new HashSet<EStandardAlarms>()
        {
            EStandardAlarms.BIG_DOOR_OPEN,
            EStandardAlarms.SMALL_DOOR_OPEN,
            EStandardAlarms.BOARD_OPEN,
            EStandardAlarms.GATES_OPEN,

            EStandardAlarms.UNLOCKED,
            EStandardAlarms.DISTANCE_LIMIT,
            EStandardAlarms.MANYROTATES,
            EStandardAlarms.MHEXCEED,
            EStandardAlarms.MH_LIMIT,
            EStandardAlarms.DRIVE_WITHOUT_DRIVER,

            EStandardAlarms.LOW_VOLT,
            EStandardAlarms.VEH_OFF_TIME,

            EStandardAlarms.OVERSPEED
        };


        public RasPoDataSet() : base()
        {
            this.WoCache = AGS.CacheMgr.GetCache(CardFiles.WORKERS, CacheRefreshType.ON_LOAD_IF_CACHE_DIRTY) as WorkersCache;

            // The scratch table is registered in the base class DataSet between BeginInit and
            // EndInit.
            this.mTmpTable = new DataTable();
            System.ComponentModel.ISupportInitialize _mTmpTable = (System.ComponentModel.ISupportInitialize)this.mTmpTable;
            _mTmpTable.BeginInit();
            this.mTmpTable.TableName = "TmpTable";
            this.DataSet.Tables.AddRange(new System.Data.DataTable[] { this.mTmpTable });
            _mTmpTable.EndInit();


            // Result columns are filled by GetResult, Recalculate and GetAreas; coordinates use
            // 361 as a missing-position marker, and AlarmTime, DiffStart and DiffStop are counts
            // of seconds.
            this.AddColumn(this.ResultTable, "IdAlarm", Type.GetType("System.Int32"));
            this.AddColumn(this.ResultTable, "StartTime", Type.GetType("System.DateTime"));
            this.AddColumn(this.ResultTable, "StopTime", Type.GetType("System.DateTime"));
            // The Html columns carry markup for display, while LocStart and LocStop carry the same
            // information as plain text with line breaks.
            this.AddColumn(this.ResultTable, "LocStartHtml", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "LocStopHtml", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "LatitudeStart", Type.GetType("System.Double"));
            this.AddColumn(this.ResultTable, "LongitudeStart", Type.GetType("System.Double"));
            this.AddColumn(this.ResultTable, "LatitudeStop", Type.GetType("System.Double"));
            this.AddColumn(this.ResultTable, "LongitudeStop", Type.GetType("System.Double"));
            this.AddColumn(this.ResultTable, "LocStart", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "LocStop", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "AlarmTime", Type.GetType("System.Int32"));
            this.AddColumn(this.ResultTable, "AlarmInfo", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "AlarmName", Type.GetType("System.String"));
            this.AddColumn(this.ResultTable, "DetectTime", Type.GetType("System.DateTime"));
            this.AddColumn(this.ResultTable, "IdAlarmType", Type.GetType("System.Int32"));
            this.AddColumn(this.ResultTable, "DiffStart", Type.GetType("System.Int32"));
            this.AddColumn(this.ResultTable, "DiffStop", Type.GetType("System.Int32"));
        }

        public override IReportParameters Parameters
        {
            get
            {
                return this.mParam;
            }
            set
            {
                // Stores a copy made by the copy constructor, so later changes to the caller's
                // object do not affect this report; a value of another type fails the cast.
                this.mParam = new RasPoParamsObj((RasPoParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // The selected alarm type indexes are joined into a comma list, e.g. indexes 3, 7 and
            // 12 give "3,7,12", which is inlined into the IN clause of the main query.
            string typeAlarms = "";
            if (this.mParam.Alarms != null && this.mParam.Alarms.Count > 0)
            {
                StringBuilder str = new StringBuilder();
                foreach (AlarmTypeObj p in this.mParam.Alarms)
                {
                    str.AppendFormat("{0},", p.Index);
                }
                typeAlarms = str.ToString().TrimEnd(',');
            }
            // With no selected type the IN clause would be empty, so the read stops here and
            // returns false without touching the database.
            if (this.mParam.Alarms == null)
                return false;
            if (this.mParam.Alarms.Count == 0)
                return false;

            SqlStmt MAIN = null;
            // RowsFetched stays -1 if the main query fails before loading.
            this.RowsFetched = -1;

            try
            {
                MAIN = new SqlStmt(AGS.SqlConn);
                MAIN.InitQuery();

                // Selects alarms whose start lies strictly between @start and @stop and that are
                // still open or ended after @start. The LEFT JOIN keeps alarms with no stored
                // location, leaving their coordinates null, and AlarmTime is null while StopTime
                // is null.
                MAIN.Append("SELECT a.idAlarm, d.idAlarmType, a.StartTime, a.StopTime, a.DetectTime, ");
                MAIN.Append("       b.latStart, b.lonStart, b.latStop, b.lonStop, RTRIM(t.name) AS AlarmName, t.typeGroup, ");
                MAIN.Append("       DATEDIFF(second, a.StartTime, a.StopTime) AS AlarmTime, d.params AS AlarmParams ");
                MAIN.Append("  FROM Alarms a ");
                MAIN.Append("  JOIN AlarmDefinitions d ON a.idAlarmDef = d.idAlarmDef ");
                MAIN.Append("  JOIN AlarmTypes t ON d.idAlarmType = t.idAlarmType ");
                MAIN.Append("  LEFT JOIN AlarmLocation b ON b.idAlarm = a.idAlarm ");                
                MAIN.Append(" WHERE a.idMeasureObject = @idMeasureObject ");                
                MAIN.AppendFormat(" AND d.idAlarmType IN ({0}) ", typeAlarms);                
                MAIN.Append("   AND (a.StartTime < @stop AND a.StartTime > @start) ");
                MAIN.Append("   AND (a.StopTime > @start OR a.StopTime IS NULL) ");
                MAIN.Append(" ORDER BY a.StartTime ");


                MAIN.AddParameter("@start", SqlDbType.DateTime, this.mParam.DateStart);
                MAIN.AddParameter("@stop", SqlDbType.DateTime, this.mParam.DateStop);
                MAIN.AddParameter("@idMeasureObject", SqlDbType.Int, this.mParam.MOID);

                MAIN.PrepareQueryAndBeginTransaction();
                this.EntryTable.Load(MAIN.Execute(CommandBehavior.Default));
                // RowsFetched counts the alarms and is the base for the progress ticks below.
                this.RowsFetched = this.EntryTable.Rows.Count;

                // The first statement is closed and committed before a second statement opens its
                // own transaction on the same connection.
                MAIN.Close();
                MAIN.Reset();
                MAIN.Commit();


                MAIN = new SqlStmt(AGS.SqlConn);
                MAIN.InitQuery();

                // Prepared once and run per alarm. The outer join keeps values whose parameter is
                // not defined, leaving Name null, and GetInfo then picks a localized label by
                // alarm type.
                MAIN.Append(" SELECT a.idAlarm, a.idParameter, a.value, RTRIM(p.Name) AS Name, p.idParamType ");
                MAIN.Append("   FROM AlarmParameters a ");
                MAIN.Append("   LEFT OUTER JOIN Parameters p ON a.idParameter = p.idParameter ");
                MAIN.Append("  WHERE a.idAlarm = @idAlarm ");

                MAIN.AddParameter("@idAlarm", SqlDbType.Int);

                MAIN.PrepareQueryAndBeginTransaction();

                foreach (DataRow r in this.EntryTable.Rows)
                {

                    // Rebinding @idAlarm and loading appends each alarm's parameters to mTmpTable,
                    // so after the loop it holds rows for all alarms.
                    MAIN.SetValue("@idAlarm", (int)r["idAlarm"]);

                    this.mTmpTable.Load(MAIN.Execute(CommandBehavior.Default));
                    // Progress reports the alarms plus the parameter rows read so far.
                    Tick(this.RowsFetched + this.mTmpTable.Rows.Count);
                }

                MAIN.Close();
                MAIN.Commit();
            }
            catch (SqlException e)
            {
                // On a database error the statement is closed and rolled back; if the rollback
                // itself fails, only that second error is logged and shown.
                if (MAIN != null)
                    MAIN.Close();
                try
                {
                    if (MAIN != null)
                        MAIN.Rollback();
                }
                catch (Exception e1)
                {
                    Logs.Log(Logs.LogLevel.Error, e1);
                    TorlafenMessageBox.Show(e1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (MAIN != null) MAIN.Close();
            }
            // Only after both reads succeed does the base class ReadData decide the final result.
            return base.ReadData();
        }

        public override bool Recalculate()
        {
            this.UseResultTable = true;

            List<PositionPoint> pts = new List<PositionPoint>();
            // GetResult fills ResultTable and collects one point per valid coordinate, start
            // before stop, in row order.
            this.GetResult(pts);

            // Without the map module or without any valid point, the location columns are not set
            // here and only area names are added later.
            if (AGS.IsMapsModuleLoaded && (pts.Count > 0))
            {
                AlarmMapDS ds = new AlarmMapDS(ModInfo.GetMapDataSource());
                // Descriptions are taken by position in pts; a shorter list leaves the trailing
                // points without a description, so p stays null for them.
                List<PointDescription> locations = ds.Degeocode(pts);

                int index = 0;

                // index walks pts in step with this loop. The validity tests here see the same row
                // values GetResult tested after its GPS fallback, so each valid coordinate
                // consumes exactly one point. Changing the order or the test on either side breaks
                // this pairing.
                foreach (DataRow row in this.ResultTable.Rows)
                {
                    double latitudeStart = (double)row["LatitudeStart"];
                    double longitudeStart = (double)row["LongitudeStart"];

                    double latitudeStop = (double)row["LatitudeStop"];
                    double longitudeStop = (double)row["LongitudeStop"];

                    // DiffStart and DiffStop are null when the row kept its own stored position,
                    // and 0 is passed on in that case.
                    int diffStart = !DBNull.Value.Equals(row["DiffStart"]) ? (int)row["DiffStart"] : 0;
                    int diffStop = !DBNull.Value.Equals(row["DiffStop"]) ? (int)row["DiffStop"] : 0;



                    if (CorectCoordinate(longitudeStart, latitudeStart))
                    {
                        PointDescription p = null;

                        if (index < locations.Count)
                        {
                            p = locations[index];
                        }

                        // Both texts are built from the same description, seconds offset and
                        // point.
                        row["LocStartHtml"] = AGS.GetDegeolocalizeHtml(p, diffStart, pts[index]);
                        row["LocStart"] = AGS.GetDegeolocalizeText(p, diffStart, pts[index]);

                        index++;
                    }
                    else
                    {
                        // Invalid coordinates that remain after the fallback are written to the
                        // console and leave empty location text, which GetAreas can still append
                        // to.
                        Console.WriteLine("lonStart:{0},   latStart:{1}   idAlarm:{2}", longitudeStart, latitudeStart, (int)row["idAlarm"]);
                        row["LocStartHtml"] = "";
                        row["LocStart"] = "";
                    }

                    if (CorectCoordinate(longitudeStop, latitudeStop))
                    {
                        PointDescription p = null;

                        if (index < locations.Count)
                        {
                            p = locations[index];
                        }
                        row["LocStopHtml"] = AGS.GetDegeolocalizeHtml(p, diffStop, pts[index]);
                        row["LocStop"] = AGS.GetDegeolocalizeText(p, diffStop, pts[index]);

                        index++;
                    }
                    else
                    {
                        Console.WriteLine("lonstop:{0},   latStop:{1}   idAlarm:{2}", longitudeStop, latitudeStop, (int)row["idAlarm"]);
                        row["LocStopHtml"] = "";
                        row["LocStop"] = "";
                    }
                }
            }
            // RowsFetched is reset from the alarm count to the number of result rows.
            this.RowsFetched = this.ResultTable.Rows.Count;

            // An area lookup failure makes the whole recalculation fail.
            if (!GetAreas())
                return false;

            return true;
        }

        /// <summary>
        /// Copies each EntryTable row into a new ResultTable row. DataRow column lookups ignore
        /// case, so names like IdAlarm and LatStart match idAlarm and latStart from the query.
        /// </summary>
        private void GetResult(List<PositionPoint> pts)
        {
            foreach (DataRow inRow in this.EntryTable.Rows)
            {
                DataRow outRow = this.ResultTable.NewRow();

                outRow["IdAlarm"] = (int)inRow["IdAlarm"];
                outRow["StartTime"] = (DateTime)inRow["StartTime"];

                if (!DBNull.Value.Equals(inRow["StopTime"]))
                    outRow["StopTime"] = (DateTime)inRow["StopTime"];
                else
                    outRow["StopTime"] = DBNull.Value;

                // Null coordinates become 361, outside any valid range, so CorectCoordinate
                // rejects them and they mark a missing position.
                outRow["LatitudeStart"] = !DBNull.Value.Equals(inRow["LatStart"]) ? (double)inRow["LatStart"] : 361;
                outRow["LongitudeStart"] = !DBNull.Value.Equals(inRow["LonStart"]) ? (double)inRow["LonStart"] : 361;
                outRow["LatitudeStop"] = !DBNull.Value.Equals(inRow["LatStop"]) ? (double)inRow["LatStop"] : 361;
                outRow["LongitudeStop"] = !DBNull.Value.Equals(inRow["LonStop"]) ? (double)inRow["LonStop"] : 361;


                // AlarmTime stays DBNull for open alarms because DATEDIFF yields null when
                // StopTime is null.
                if (!DBNull.Value.Equals(inRow["AlarmTime"]))
                    outRow["AlarmTime"] = (int)inRow["AlarmTime"];

                outRow["AlarmName"] = inRow["AlarmName"];
                string alarmParams = null;
                if (inRow["AlarmParams"] != DBNull.Value)
                {
                    alarmParams = (string)inRow["AlarmParams"];
                }
                // typeGroup is unboxed as byte, so the column must arrive as a byte value.
                // mTmpTable must already hold the parameters, because GetInfo reads them.
                outRow["AlarmInfo"] = GetInfo((int)inRow["IdAlarm"], (int)inRow["idAlarmType"], (byte)inRow["typeGroup"], alarmParams);
                outRow["DetectTime"] = (DateTime)inRow["DetectTime"];
                outRow["IdAlarmType"] = (int)inRow["idAlarmType"];

                // A valid start point goes straight into pts. Otherwise the last GPS fix at or
                // before StartTime replaces it, and DiffStart holds how many seconds earlier that
                // fix was.
                if (CorectCoordinate((double)outRow["LongitudeStart"], (double)outRow["LatitudeStart"]))
                {
                    pts.Add(new PositionPoint((double)outRow["LongitudeStart"], (double)outRow["LatitudeStart"]));
                }
                else
                {
                    // For example, an alarm starting at 10:00:30 whose latest earlier fix was
                    // stored at 10:00:00 gets that fix's coordinates and DiffStart 30.
                    NearestLocation near = FindNearestLocation((DateTime)outRow["StartTime"], this.mParam.MOID);

                    // Each field is copied only when found, so with no fix the 361 markers remain
                    // and the row adds no start point.
                    if (near.Lat.HasValue)
                        outRow["LatitudeStart"] = near.Lat.Value;
                    if (near.Lon.HasValue)
                        outRow["LongitudeStart"] = near.Lon.Value;
                    if (near.Diff.HasValue)
                        outRow["DiffStart"] = near.Diff.Value;

                    if (CorectCoordinate((double)outRow["LongitudeStart"], (double)outRow["LatitudeStart"]))
                    {
                        pts.Add(new PositionPoint((double)outRow["LongitudeStart"], (double)outRow["LatitudeStart"]));
                    }
                }

                // The stop point follows the same pattern, but the fallback runs only when
                // StopTime exists; open alarms keep 361 and add no stop point.
                if (CorectCoordinate((double)outRow["LongitudeStop"], (double)outRow["LatitudeStop"]))
                {
                    pts.Add(new PositionPoint((double)outRow["LongitudeStop"], (double)outRow["LatitudeStop"]));
                }
                else if (!DBNull.Value.Equals(outRow["StopTime"]))
                {
                    NearestLocation near = FindNearestLocation((DateTime)outRow["StopTime"], this.mParam.MOID);

                    if (near.Lat.HasValue)
                        outRow["LatitudeStop"] = near.Lat.Value;
                    if (near.Lon.HasValue)
                        outRow["LongitudeStop"] = near.Lon.Value;
                    if (near.Diff.HasValue)
                        outRow["DiffStop"] = near.Diff.Value;

                    if (CorectCoordinate((double)outRow["LongitudeStop"], (double)outRow["LatitudeStop"]))
                    {
                        pts.Add(new PositionPoint((double)outRow["LongitudeStop"], (double)outRow["LatitudeStop"]));
                    }
                }
                this.ResultTable.Rows.Add(outRow);
            }
        }

        /// <summary>
        /// Position point that also carries the time it was recorded.
        /// </summary>
        private class LocationPoint : PositionPoint
        {
            public DateTime Time;

            public LocationPoint(double lon, double lat, DateTime time)
                : base(lon, lat)
            {
                this.Time = time;
            }
        }

        /// <summary>
        /// Result of FindNearestLocation; each field stays null when no fix or no value was found.
        /// </summary>
        private class NearestLocation
        {
            public double? Lat;
            public double? Lon;
            public int? Diff;
            public NearestLocation()
            {
                
            }
        }
        /// <summary>
        /// Returns the newest GPS fix of idMo at or before time, skipping rows marked with 361,
        /// with Diff as the seconds from that fix to time. SQL errors are logged and give an empty
        /// result instead of failing the report.
        /// </summary>
        private NearestLocation FindNearestLocation(DateTime time, int idMo)
        {
            NearestLocation location = new NearestLocation();

            SqlStmt MAIN = null;

            try
            {

                MAIN = new SqlStmt(AGS.SqlConn);
                MAIN.InitQuery();

                MAIN.Append(" SELECT TOP 1 latitude, longitude, DATEDIFF(second, time, @time) FROM ValuesGPS ");
                MAIN.Append(" WHERE idMeasureObject = @idMeasureObject   ");
                MAIN.Append(" AND time <= @time    ");
                MAIN.Append(" AND latitude < 361   ");
                MAIN.Append(" AND longitude < 361  ");
                MAIN.Append(" ORDER BY time desc   ");

                MAIN.AddParameter("@idMeasureObject", SqlDbType.Int, idMo);
                MAIN.AddParameter("@time", SqlDbType.DateTime, time);
                MAIN.PrepareQuery();
                MAIN.Execute();
                // TOP 1 with descending time yields at most one row; no row leaves all fields
                // null.
                if (MAIN.Read())
                {
                    if (!MAIN.IsNull(0))
                        location.Lat = MAIN.GetDouble(0, 361);
                    if (!MAIN.IsNull(1))
                        location.Lon = MAIN.GetDouble(1, 361);
                    if (!MAIN.IsNull(2))
                        location.Diff = MAIN.GetInt32(2, 0);
                }

                MAIN.Close();
            }
            catch (SqlException e)
            {

                if (MAIN != null)
                    MAIN.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                return location;
            }
            finally
            {
                if (MAIN != null) MAIN.Close();
            }
            return location;
        }

        /// <summary>
        /// Builds the AlarmInfo text from the XML params column and the alarm's rows in mTmpTable.
        /// Alarms in a type group above 1 or listed in AlarmsWithParameters get a parameter
        /// listing; others get text only when they are area alarms.
        /// </summary>
        private string GetInfo(int idAlarm, int alarmType, byte typeGroup, string alarmParams)
        {
            if (typeGroup > 1 || AlarmsWithParameters.Contains((EStandardAlarms)alarmType))
            {
                StringBuilder result = new StringBuilder();

                // Limit alarms first show the desc entry from the XML params on its own line, and
                // overspeed shows its max_over threshold in the same way.
                if (alarmType == (int)EStandardAlarms.DISTANCE_LIMIT || alarmType == (int)EStandardAlarms.MH_LIMIT)
                {
                    string par = GetFromAlarmParams("desc", alarmParams);

                    if (!string.IsNullOrEmpty(par))
                    {
                        result.AppendFormat("{0}\n", par);
                    }
                }

                if (alarmType == (int)EStandardAlarms.OVERSPEED)
                {
                    string par = GetFromAlarmParams("max_over", alarmParams);

                    if (!string.IsNullOrEmpty(par))
                    {
                        result.AppendFormat("Próg: {0} km/h\n", par);
                    }
                }

                // Each parameter row of this alarm becomes a Name: value pair followed by "; ".
                // For example, a SPEED row named Speed with value 87.44 gives "Speed: 87.4; ".
                foreach (DataRow row in this.mTmpTable.Rows)
                {
                    if (idAlarm == (int)row["idAlarm"])
                    {
                        if (row["Name"] != DBNull.Value)
                        {
                            ParamTypes pt = (ParamTypes)row["idParamType"];

                            // For this parameter type the value is a worker index and is shown as
                            // the worker's name; a missing worker prints an empty value.
                            if (pt == ParamTypes.VEH_OFF_TIME_OFF_LIMIT)
                            {
                                result.AppendFormat("{0}: {1}; ", row["Name"], GetWorkerName((int)((decimal)row["value"])));
                            }
                            else
                            {
                                result.AppendFormat("{0}: {1}; ", row["Name"],FormatValue((decimal)row["value"],pt) );
                            }
                        }
                        else
                        {
                            // Rows without a defined parameter get a localized label chosen by
                            // alarm type, with the value rounded to a whole number; for other
                            // alarm types such rows add nothing.
                            if ((int)EStandardAlarms.DISTANCE_LIMIT == alarmType)
                                result.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.DistCounter"], (decimal)row["value"]);
                            else if ((int)EStandardAlarms.MH_LIMIT == alarmType)
                                result.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.MhCounter"], (decimal)row["value"]);
                            else if ((int)EStandardAlarms.OVERSPEED == alarmType)
                                result.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.SpeedLimit"], (decimal)row["value"]);
                            else if ((int)EStandardAlarms.VEH_OFF_TIME == alarmType)
                                result.AppendFormat("{0}: {1:F0} min; ", LC.Localizer["AlarmMod.OffTime"], (decimal)row["value"]);
                        }
                    }
                }
                // Trailing semicolons and spaces are removed, so the last pair ends without a
                // separator; a trailing newline from the desc or threshold line is kept.
                return result.ToString().TrimEnd(';', ' ');
            }
            else
            {
                // Area alarms store the area index as their parameter value. The first matching
                // row decides the text, and a missing cache or area gives an empty string.
                if (alarmType == (int)EStandardAlarms.OUTAREA || alarmType == (int)EStandardAlarms.INAREA)
                {
                    foreach (DataRow row in this.mTmpTable.Rows)
                    {
                        if (idAlarm == (int)row["idAlarm"])
                        {
                            // Convert.ToInt32 rounds the decimal value to the nearest integer.
                            int areaIndex = System.Convert.ToInt32((decimal)row["value"]);

                            AreaCache areaCache = AGS.CacheMgr.GetCache(CardFiles.AREA, CacheRefreshType.ON_LOAD_IF_CACHE_DIRTY) as AreaCache;

                            if (areaCache == null) return "";

                            AreaObj areaObj = areaCache.TryGetItem(areaIndex) as AreaObj;

                            if (areaObj == null) return "";

                            return string.Format("Obszar: {0}", areaObj.Name);
                        }
                    }
                    return "";
                }
                else return "";
            }
        }


        /// <summary>
        /// Returns the Value attribute of the Param node whose Key equals what, or an empty string
        /// if none matches. Any exception during loading or lookup, such as a node without a Key
        /// attribute, is logged and also gives an empty string.
        /// </summary>
        private string GetFromAlarmParams(string what, string from)
        {
            try
            {

                XMLDocSupport doc = new XMLDocSupport("Params");
                doc.LoadXML(from);

                foreach (System.Xml.XmlNode n in doc.SelectNodes("/Param"))
                {
                    if (n.Attributes["Key"].Value == what)
                        return n.Attributes["Value"].Value;
                }

                return "";
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return "";
            }
        }

        /// <summary>
        /// Formats a parameter value by type. Measurement types use one decimal, e.g. 12.34 gives
        /// 12.3. On/off types map exactly 1 to the first label and anything else to the second, and
        /// all other types are rounded to a whole number; the current culture decides the decimal
        /// separator.
        /// </summary>
        private string FormatValue(decimal val, ParamTypes pt)
        {
            switch (pt)
            {
                case ParamTypes.EW_INDICATOR:

                case ParamTypes.VOLTAGE:
                case ParamTypes.BATTERY:
                case ParamTypes.CENTRAL_VOLTAGE:
                case ParamTypes.POWER:

                case ParamTypes.SPEED:
                case ParamTypes.SPEED_SATELLITE:
                case ParamTypes.ALTITUDE:

                case ParamTypes.TEMPERATURE:
                case ParamTypes.LAT:
                case ParamTypes.LON:
                case ParamTypes.ALL_DIST:
                case ParamTypes.ALL_MEASURE:
                case ParamTypes.AIR_TEMPERATURE:
                case ParamTypes.RS_555_VOLTAGE:
                    return val.ToString("F1");

                case ParamTypes.LEVEL:
                case ParamTypes.GSM_BOX_DOOR:
                case ParamTypes.POWER_SUPPLY_STATUS:
                case ParamTypes.PWR_SUPPLY:
                    if (val == 1)
                        return "Wł";
                    return "Wył";

                default:
                    return val.ToString("F0");
            }
        }


        /// <summary>
        /// A pair is usable when longitude is within ±180 and latitude within ±90; the 361 marker
        /// fails both tests, while 0,0 passes.
        /// </summary>
        private bool CorectCoordinate(double lon, double lat)
        {
            if (Math.Abs(lon) > 180) return false;
            if (Math.Abs(lat) > 90) return false;

            return true;
        }

        /// <summary>
        /// Appends the names of areas the object was inside at each alarm's start and stop time to
        /// the location columns. The statement is prepared once and rebound for each time.
        /// </summary>
        private bool GetAreas()
        {
            SqlStmt MAIN = null;

            try
            {

                MAIN = new SqlStmt(AGS.SqlConn);
                MAIN.InitQuery();

                MAIN.Append("SELECT RTRIM(a.name) ");
                MAIN.Append("  FROM Events ei ");
                MAIN.Append("  JOIN EventConditions eic ON (ei.idEventCondition = eic.idEventCondition) ");
                MAIN.Append("  JOIN EventsAreas ea ON (ea.idEvent = ei.idEvent) ");
                MAIN.Append("  JOIN Areas a ON (ea.idArea = a.idArea) ");
                // An area counts when a flagged area event with the IN_AREA aggregate for this
                // object spans the time, with both bounds exclusive.
                MAIN.Append(" WHERE ei.start < @myDateTime ");
                MAIN.Append("   AND ei.stop > @myDateTime ");
                MAIN.Append("   AND ei.idMeasureObject = @idMeasureObject ");
                MAIN.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                MAIN.Append("   AND ea.flag = 1 ");

                MAIN.AddParameter("@myDateTime", SqlDbType.DateTime);
                MAIN.AddParameter("@idMeasureObject", SqlDbType.Int, this.mParam.MOID);
                MAIN.AddParameter("@idAreaAgg", SqlDbType.Int, (int)EAggregateValues.IN_AREA);

                MAIN.PrepareQuery();

                string areaName = "";
                string areaPrintName = "";

                foreach (DataRow row in ResultTable.Rows)
                {
                    int counter;

                    if (!DBNull.Value.Equals(row["StartTime"]))
                    {
                        MAIN.SetValue("@myDateTime", (DateTime)row["StartTime"]);
                        MAIN.Execute();

                        // Both strings are reset for each lookup so names from one time do not
                        // leak into the next.
                        areaName = "";
                        areaPrintName = "";
                        counter = 0;

                        while (MAIN.Read())
                        {
                            // Names are joined with "; " and the plain text starts on a new line.
                            // For example, areas A and B give "\nA; B" as text, and "A; B" wrapped
                            // in a line break and bold coloured font as HTML.
                            if (counter == 0)
                            {
                                areaName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                                areaPrintName += "\n";
                                areaPrintName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                            }
                            else
                            {
                                areaName += "; ";
                                areaName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                                areaPrintName += "; ";
                                areaPrintName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                            }
                            counter++;
                        }

                        // The reader must be closed before the statement runs again for the stop
                        // time or the next row.
                        MAIN.CloseReader();

                        // With no areas both strings stay empty, so appending them leaves the
                        // location unchanged.
                        if (counter > 0)
                        {
                            areaName = string.Format("<br/><font color='#0078af'><b>{0}</b></font>", areaName);
                        }

                        row["LocStartHtml"] += areaName;
                        row["LocStart"] += areaPrintName;
                    }

                    // Open alarms have no stop time and get no stop-area lookup.
                    if (!DBNull.Value.Equals(row["StopTime"]))
                    {
                        MAIN.SetValue("@myDateTime", (DateTime)row["StopTime"]);
                        MAIN.Execute();

                        areaName = "";
                        areaPrintName = "";
                        counter = 0;

                        while (MAIN.Read())
                        {
                            if (counter == 0)
                            {
                                areaName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                                areaPrintName += "\n";
                                areaPrintName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                            }
                            else
                            {
                                areaName += "; ";
                                areaName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                                areaPrintName += "; ";
                                areaPrintName += GMarkupLabel.Normalize(MAIN.GetString(0, ""));
                            }
                            counter++;
                        }

                        MAIN.CloseReader();

                        if (counter > 0)
                        {
                            areaName = string.Format("<br/><font color='#0078af'><b>{0}</b></font>", areaName);
                        }

                        row["LocStopHtml"] += areaName;
                        row["LocStop"] += areaPrintName;
                    }
                }

                MAIN.Close();
            }
            catch (SqlException ex)
            {

                // Any SQL error is logged and shown to the user, and Recalculate then returns
                // false.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (MAIN != null) MAIN.Close();
            }
            return true;
        }

        /// <summary>
        /// Resolves a worker index through the cache into its display text; returns null when the
        /// cache or the worker is missing.
        /// </summary>
        private string GetWorkerName(int indx)
        {
            if (this.WoCache == null)
                return null;

            WorkerCacheObj wco = this.WoCache.TryGetItem(indx) as WorkerCacheObj;

            if (wco == null)
                return null;

            return wco.ToString();
        }
    }
}
