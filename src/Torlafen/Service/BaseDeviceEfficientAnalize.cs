/*
 * Builds a per-device quality report over a time window from SQL Server data. Params must be set
 * before Read, which opens one connection and runs five stages in order: the device list with its
 * parameter ids, ignition intervals, GPS gaps and jumps, power-fail intervals, and connection
 * gaps. Each stage walks mDevices, fills the interval lists and totals of each
 * EfficientDeviceInfo, reports progress through the BackgroundWorker and stops early on
 * cancellation. Ignition is read before GPS because jump filtering looks up the ignition
 * intervals. A failing stage returns false and leaves its message in ErrorMsg, and the results are
 * read back through Devices.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using System.Data.SqlClient;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;

using FentaTo;
using FentaTo.Log;

namespace Torlafen.Service
{
    class BaseDeviceEfficientAnalize
    {
        /// <summary>
        /// Degrees-to-radians factor (π/180), used by CalcDistance.
        /// </summary>
        private const double Rad = 0.017453292519943295;

        /// <summary>
        /// Filled by ReadDevices and then enriched by every later stage. Read appends to it without
        /// clearing it first.
        /// </summary>
        List<EfficientDeviceInfo> mDevices = new List<EfficientDeviceInfo>();

        DateTime mStartGenerate;

        /// <summary>
        /// Must be assigned through Params before Read; every stage reads the window and thresholds
        /// from it.
        /// </summary>
        DevEfficientAnalizeParams mParams;

        /// <summary>
        /// Set from the exception message when a stage fails. A cancellation also makes Read return
        /// false but leaves this unchanged.
        /// </summary>
        string mErrorMsg;

        public BaseDeviceEfficientAnalize()
        {
        }        

        /// <summary>
        /// Runs the stages strictly in order and stops at the first one that returns false, whether
        /// from an error or from cancellation. GetDevicesParams runs inside ReadDevices, so the
        /// parameter ids exist before ignition, GPS and power-fail reading. ReadIgnition must come
        /// before ReadGPS because InIgnition uses the Ignition lists. Exceptions thrown by any
        /// stage, including opening the connection, are logged and turned into a false result.
        /// </summary>
        public bool Read(BackgroundWorker worker)
        {
           
            // A single connection is shared by all stages. Each stage switches database with a
            // "use" statement per device, so one connection can serve several databases.
            SqlConnection conn = new SqlConnection(AGS.SqlConnMgr.ConnectionString);
            try
            {
                conn.Open();

                if (!ReadDevices(worker, conn))
                {   
                    return false;
                }

                if (!ReadIgnition(worker, conn))
                {   
                    return false;
                }

                if (!ReadGPS(worker, conn))
                {   
                    return false;
                }

                if (!ReadPowerFails(worker, conn))
                {   
                    return false;
                }

                if (!ReadOnOff(worker, conn))
                {   
                    return false;
                }

            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;

                return false;
            }
            finally
            {
                // Closing in finally releases the connection on success, on a false stage result
                // and on an exception.
                if (conn != null)
                {
                    conn.Close();
                }
            }            

            return true;
        }

        /// <summary>
        /// Database names are substituted into "use {0}" text rather than passed as SQL parameters,
        /// so they are wrapped in brackets with any closing bracket doubled. For example a]b
        /// becomes [a]]b], and null becomes [].
        /// </summary>
        static string QuoteDbName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Fills mDevices from one of two sources and moves the progress from 0 to 50;
        /// GetDevicesParams then takes it from 50 to 100. With an empty MoList, each database in
        /// DataBases is queried for devices that are not archived. With a non-empty MoList, the
        /// devices come straight from that list, are all assigned to the first database, and no
        /// type filter is applied.
        /// </summary>
        bool ReadDevices(BackgroundWorker worker, SqlConnection conn)
        {
            worker.ReportProgress(0, LC.Localizer["Service.LoadDevices"]);

            bool retVal = true;
            if (mParams.MoList.Count == 0)
            {
                // Splits the first half of the progress bar evenly across the databases. With 4
                // databases each one adds 12.5.
                double percAdd = 50.0 / mParams.DataBases.Count;
                double percCur = 0;

                SqlDataReader reader = null;

                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("use {0}; ");
                    sb.Append("SELECT d.idDevice, RTRIM(d.serialNR), d.globalTypeID ");
                    sb.Append("  FROM Device d ");
                    sb.Append(" WHERE ((d.archived IS NULL) OR (d.archived = 0)) ");

                    // On cancellation the loop breaks with retVal false, and the check at the end
                    // then skips GetDevicesParams.
                    foreach (string s in mParams.DataBases)
                    {
                        if (worker.CancellationPending)
                        {
                            retVal = false;
                            break;
                        }

                        SqlCommand cmd = conn.CreateCommand();
                        // The device id is read by column position, so the SELECT column order
                        // (id, serial, type) must match the GetInt32/GetString indexes below.
                        cmd.CommandText = string.Format( sb.ToString(), QuoteDbName(s));
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            DeviceType type = (DeviceType)reader.GetInt32(2);
                            // An empty Types list means no filtering. Otherwise only devices whose
                            // type is in the list are kept.
                            if (mParams.Types.Count > 0)
                            {
                                if (mParams.Types.IndexOf(type) == -1)
                                {
                                    continue;
                                }
                            }
                            EfficientDeviceInfo ed = new EfficientDeviceInfo();
                            ed.BaseName = s;
                            ed.DeviceID = reader.GetInt32(0);
                            ed.SerialNR = reader.GetString(1);
                            ed.Type = type;
                            mDevices.Add(ed);

                        }
                        // The reader is closed and nulled before the next database, because the
                        // shared connection can only run the next command once the reader is
                        // closed. The finally block then closes only a reader left open by an
                        // exception.
                        reader.Close();
                        reader = null;

                        percCur += percAdd;
                        worker.ReportProgress((int)percCur);
                    }
                }
                catch (Exception E)
                {
                    Logs.Log(Logs.LogLevel.Error, E);
                    mErrorMsg = E.Message;
                    return false;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            else
            {
                foreach (MoDevice mo in mParams.MoList)
                {
                    EfficientDeviceInfo ed = new EfficientDeviceInfo();
                    // Entries taken from MoList always belong to DataBases[0], so that list must
                    // hold at least one name in this branch.
                    ed.BaseName = mParams.DataBases[0];
                    ed.DeviceID = mo.IDDevice;
                    ed.SerialNR = mo.DeviceNr;
                    ed.Type = (DeviceType)mo.DeviceType;

                    mDevices.Add(ed);
                }
                worker.ReportProgress(50);
            }


            if (retVal)
            {
                if (!GetDevicesParams(worker, conn))
                {
                    return false;
                }
            }

            return retVal;
        }        

        /// <summary>
        /// For each device, loads the sensor parameters of three types and stores their ids, which
        /// gate the later stages: an id left at 0 makes that stage skip the device. The optGPS type
        /// sets GPSId, optIgnSen sets IgnitionId, and optGPSStr sets PowerFailId only when
        /// IsPowerFailParam accepts its connection info. MOName and MoID are overwritten by each
        /// row, so the last row read wins. Progress moves from 50 to 100 in equal steps per device.
        /// </summary>
        bool GetDevicesParams(BackgroundWorker worker, SqlConnection conn)
        {
            bool retVal = true;
            SqlDataReader reader = null;

            double perc = 50.0 / mDevices.Count;
            double percCur = 50.0;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("use {0}; ");
                sb.Append("SELECT sd.connInfo, p.idParameter, p.idParamType, RTRIM(mo.Name), mo.idMeasureObject ");
                sb.Append("  FROM SensorDeviceR sd ");
                sb.Append("  JOIN Sensors s ON (s.idSensor = sd.idSensor AND (s.archived IS NULL OR s.archived = 0)) ");
                sb.Append("  JOIN Parameters p ON (p.idSensor = s.idSensor AND (p.archived IS NULL OR p.archived = 0)) ");
                sb.Append("  JOIN MeasureObjects mo ON (mo.idMeasureObject = p.idMeasureObject AND (mo.archived IS NULL OR mo.archived = 0)) ");
                sb.Append(" WHERE sd.idDevice = {1} ");
                // AppendFormat fills in the three numeric type codes now. That consumes this
                // fragment's {0}–{2}, so the {0} and {1} left in the final template come only from
                // the plain Append calls (database and device id).
                sb.AppendFormat("   AND p.idParamType IN ({0}, {1}, {2}) ",
                    (int)ParamTypes.optGPSStr,
                    (int)ParamTypes.optGPS,
                    (int)ParamTypes.optIgnSen);

                foreach (EfficientDeviceInfo ed in mDevices)
                {   
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }
                    
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(sb.ToString(), QuoteDbName(ed.BaseName), ed.DeviceID);
                    reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // A NULL connInfo becomes an empty string, which SensorTypeIs rejects at
                        // once.
                        string commInfo = "";
                        if (!reader.IsDBNull(0))
                        {
                            commInfo = reader.GetString(0);
                        }

                        int idParameter = reader.GetInt32(1);
                        ParamTypes pt = (ParamTypes)reader.GetInt32(2);

                        if (pt == ParamTypes.optGPS)
                        {
                            ed.GPSId = idParameter;
                        }
                        else if (pt == ParamTypes.optIgnSen)
                        {
                            ed.IgnitionId = idParameter;
                        }else if (IsPowerFailParam(ed.Type, commInfo))
                        {
                            ed.PowerFailId = idParameter;
                        }

                        ed.MOName = reader.GetString(3);
                        ed.MoID = reader.GetInt32(4);
                    }
                    reader.Close();
                    reader = null;

                    percCur += perc;
                    worker.ReportProgress((int)percCur);
                    
                }
            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds, for each device with an ignition parameter, the list of periods when the binary
        /// value is 1, limited to the report window. Rows come ordered by startTime, and a row
        /// whose start equals the stored stop of the previous interval extends that interval
        /// instead of opening a new one. For example, rows 08:00–09:00 and 09:00–10:30 become a
        /// single 08:00–10:30 entry. The sorted result lets InIgnition stop scanning early.
        /// </summary>
        bool ReadIgnition(BackgroundWorker worker, SqlConnection conn)
        {
            worker.ReportProgress(0, LC.Localizer["Service.AnalizeIgnition"]);

            double perc = 100.0 / mDevices.Count;
            double percCur = 0;
            bool retVal = true;

            SqlDataReader reader = null;

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("use {0}; ");
                sb.Append("SELECT startTime, stopTime ");
                sb.Append("  FROM ValuesBinary ");
                sb.Append(" WHERE idParameter = {1} ");
                sb.Append("   AND value = 1 ");
                // Selects every interval that overlaps the window, including ones that start
                // before it or end after it; the loop then clips them to the window.
                sb.Append("   AND startTime <= @stop ");
                sb.Append("   AND stopTime >= @start ");
                sb.Append(" ORDER BY startTime ");

                foreach(EfficientDeviceInfo ed in mDevices)
                {   
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }

                    // Devices without an ignition parameter still advance the progress, so the bar
                    // reaches 100 after the last device.
                    if (ed.IgnitionId == 0)
                    {   
                        percCur += perc;
                        worker.ReportProgress((int)percCur);
                        continue;
                    }

                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(sb.ToString(), QuoteDbName(ed.BaseName), ed.IgnitionId);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = mParams.DateStart;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = mParams.DateStop;

                    DeviceErrorInfo least = null;

                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        DateTime dtStart = reader.GetDateTime(0);
                        DateTime dtStop = reader.GetDateTime(1);

                        if ((least == null) || (least.Stop != dtStart))
                        {

                            // Clipping: with DateStart 08:30, a row starting at 08:00 is stored as
                            // starting at 08:30.
                            if (dtStart < mParams.DateStart)
                                dtStart = mParams.DateStart;
                            if (dtStop > mParams.DateStop)
                                dtStop = mParams.DateStop;
                            least = new DeviceErrorInfo(dtStart, dtStop);
                            ed.Ignition.Add(least);
                        }
                        else
                        {
                            if (dtStop > mParams.DateStop)
                                dtStop = mParams.DateStop;
                            least.Stop = dtStop;
                        }
                    }
                    reader.Close();
                    reader = null;
                    
                    percCur += perc;
                    worker.ReportProgress((int)percCur);
                }
            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Scans each device's GPS points in time order within the window and records three kinds
        /// of problems. NoGPS holds stretches of points without a position that last longer than
        /// MaxGPSTime minutes. NoData holds gaps between consecutive points, or between DateStart
        /// and the first point, longer than MaxBreakTime minutes. Jumps holds moves between
        /// positioned points that are farther than MaxJump and more than 30 seconds apart. It also
        /// counts the points and derives the average time between measurements.
        /// </summary>
        bool ReadGPS(BackgroundWorker worker, SqlConnection conn)
        {
            worker.ReportProgress(0, LC.Localizer["Service.AnalizeGPS"]);

            double perc = 100.0 / mDevices.Count;
            double percCur = 0;
            bool retVal = true;

            SqlDataReader reader = null;

            try
            {
                foreach(EfficientDeviceInfo ed in mDevices)
                {   
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }

                    if (ed.GPSId == 0)
                    {
                        percCur += perc;
                        worker.ReportProgress((int)percCur);
                        continue;
                    }
                    
                    SqlCommand cmd = conn.CreateCommand();
                    // Points are selected by the device's measure object id (MoID from
                    // GetDevicesParams), even though only a non-zero GPSId decides whether the
                    // device is scanned.
                    cmd.CommandText = string.Format(" use {0}; SELECT time, latitude, longitude" +
                                                    " FROM ValuesGPS WHERE idMeasureObject = {1}" +
                                                    " AND time >= @start  AND time <= @stop ORDER BY time;", QuoteDbName(ed.BaseName), ed.MoID);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = mParams.DateStart;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = mParams.DateStop;


                    // Despite the names, gpsFirst holds the previous row and gpsPrev2 is the
                    // buffer that the current row is read into. The two objects are swapped at the
                    // end of each row, so the fields of a buffer are overwritten two rows later.
                    GPSPoint gpsFirst = null;
                    GPSPoint gpsPrev2 = new GPSPoint();

                    // Holds the time of the first point in the current run of points without a
                    // position; it is empty while positions are arriving.
                    DateTime? nullTime = new DateTime?();
                    // A copy of the last point that had a position. It is used to measure a jump
                    // across a stretch of points without a position.
                    GPSPoint prevNonNull = null;

                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Every row counts, including rows without a position and the row on which
                        // cancellation is noticed.
                        ed.PtsCnt += 1;

                        if (worker.CancellationPending)
                        {
                            retVal = false;
                            break;
                        }

                        // After the first swap gpsPrev2 is null, so a second object is created
                        // once; from then on the two objects alternate.
                        if (gpsPrev2 == null)
                            gpsPrev2 = new GPSPoint();
                        gpsPrev2.Time = reader.GetDateTime(0);
                        gpsPrev2.Latitude = reader.GetDouble(1);
                        gpsPrev2.Longitude = reader.GetDouble(2);

                        // A row with both coordinates above 360 is treated as having no position.
                        // Only the start of such a run is recorded, so a long run costs one
                        // timestamp.
                        if (gpsPrev2.Latitude > 360 && gpsPrev2.Longitude > 360)
                        {
                            if (!nullTime.HasValue)
                            {
                                nullTime = gpsPrev2.Time;
                            }
                        }
                        else
                        {
                            // The first positioned point after a run without a position ends that
                            // run. The run is measured from its first point to this point. With
                            // MaxGPSTime 10, a run from 12:00 to 12:15 lasts 15 minutes and is
                            // recorded.
                            if (nullTime.HasValue)
                            {
                                TimeSpan ts = gpsPrev2.Time - nullTime.Value;
                                if (ts.TotalMinutes > mParams.MaxGPSTime)
                                {
                                    ed.NoGPS.Add(new DeviceErrorInfo(nullTime.Value, gpsPrev2.Time));
                                    ed.SummNoGPS += ts;
                                }

                                if (prevNonNull != null)
                                {
                                    double dist = CalcDistance(gpsPrev2, prevNonNull);
                                    // CalcDistance returns distance in units a thousand times
                                    // larger than MaxJump's, hence the multiplication. The extra
                                    // 30-second condition keeps closely spaced points from
                                    // counting as jumps. For example, with MaxJump 500 and dist
                                    // 0.8, 800 > 500, so the move is recorded if the points are 45
                                    // seconds apart.
                                    if ((dist * 1000) > mParams.MaxJump)
                                    {
                                        if ((gpsPrev2.Time - prevNonNull.Time).TotalSeconds > 30)
                                        {
                                            // With JumpNoIgnition set, a jump that lies entirely
                                            // inside one ignition interval is not recorded.
                                            if (!mParams.JumpNoIgnition || !ed.InIgnition(prevNonNull.Time, gpsPrev2.Time))
                                            {
                                                ed.Jumps.Add(new DeviceErrorInfo(prevNonNull.Time, gpsPrev2.Time, dist));
                                                ed.SummJumps += dist;
                                            }
                                        }
                                    }
                                }

                                nullTime = new DateTime?();
                            }
                            else if (gpsFirst != null)
                            {
                                double dist = CalcDistance(gpsPrev2, gpsFirst);
                                if ((dist * 1000) > mParams.MaxJump)
                                {
                                    if ((gpsPrev2.Time - gpsFirst.Time).TotalSeconds > 30)
                                    {
                                        if (!mParams.JumpNoIgnition || !ed.InIgnition(gpsFirst.Time, gpsPrev2.Time))
                                        {
                                            ed.Jumps.Add(new DeviceErrorInfo(gpsFirst.Time, gpsPrev2.Time, dist));
                                            ed.SummJumps += dist;
                                        }
                                    }
                                }
                            }

                            // A new object is built instead of keeping a reference, because the
                            // gpsPrev2 buffer is reused and overwritten two rows later.
                            prevNonNull = new GPSPoint();
                            prevNonNull.Time = gpsPrev2.Time;
                            prevNonNull.Latitude = gpsPrev2.Latitude;
                            prevNonNull.Longitude = gpsPrev2.Longitude;
                        }

                        // Gaps are measured between consecutive rows whether or not they have a
                        // position. Before the first row, the gap is measured from DateStart. For
                        // example, with MaxBreakTime 30 and a first point 45 minutes after
                        // DateStart, a DateStart-to-first-point entry is added.
                        if (gpsFirst != null)
                        {
                            TimeSpan ts = gpsPrev2.Time - gpsFirst.Time;
                            if (ts.TotalMinutes > mParams.MaxBreakTime)
                            {
                                ed.NoData.Add(new DeviceErrorInfo(gpsFirst.Time, gpsPrev2.Time));
                                ed.SummNoData += ts;
                            }
                        }
                        else
                        {
                            TimeSpan ts = gpsPrev2.Time - mParams.DateStart;
                            if (ts.TotalMinutes > mParams.MaxBreakTime)
                            {
                                ed.NoData.Add(new DeviceErrorInfo(mParams.DateStart, gpsPrev2.Time));
                                ed.SummNoData += ts;
                            }
                        }

                        // Swap: the current row becomes gpsFirst (the previous row for the next
                        // iteration), and the old previous row's object is handed back as the
                        // buffer.
                        GPSPoint p = gpsPrev2;
                        gpsPrev2 = gpsFirst;
                        gpsFirst = p;
                        
                    }
                    reader.Close();
                    reader = null;

                    // No rows at all means the whole window counts as one no-data period.
                    if (gpsFirst == null)
                    {
                        ed.NoData.Add(new DeviceErrorInfo(mParams.DateStart, mParams.DateStop));
                        ed.SummNoData += mParams.DateStop - mParams.DateStart;
                    }

                    // Closes a run without a position that was still open when the rows ran out,
                    // measuring it up to the time held in gpsPrev2 after the final swap.
                    if ((gpsPrev2 != null) && nullTime.HasValue)
                    {
                        TimeSpan ts = gpsPrev2.Time - nullTime.Value;
                        if (ts.TotalMinutes > mParams.MaxGPSTime)
                        {
                            ed.NoGPS.Add(new DeviceErrorInfo(nullTime.Value, gpsPrev2.Time));
                            ed.SummNoGPS += ts;
                        }
                        nullTime = new DateTime?();
                    }

                    if (ed.PtsCnt > 0)
                    {
                        // The average spacing is the window length minus the no-data time, divided
                        // by the row count. For example, a 24 h window (86400 s) with 2 h of no
                        // data (7200 s) and 790 rows gives 79200 / 790 ≈ 100.3 seconds. It stays
                        // null when no rows were read.
                        ed.AvgMesurTime = (mParams.DateStop - mParams.DateStart - ed.SummNoData).TotalSeconds / ed.PtsCnt;
                    }

                    percCur += perc;
                    worker.ReportProgress((int)percCur);
                    
                }
            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Collects the intervals during which the power-fail parameter was 1. Merging and clipping
        /// follow the same rules as ReadIgnition, but this stage also keeps a running total in
        /// SummPowerFail. Devices whose PowerFailId stayed 0 in GetDevicesParams are skipped,
        /// though they still advance the progress.
        /// </summary>
        bool ReadPowerFails(BackgroundWorker worker, SqlConnection conn)
        {
            worker.ReportProgress(0, LC.Localizer["Service.AnalizePowerFial"]);

            double perc = 100.0 / mDevices.Count;
            double percCur = 0;
            bool retVal = true;

            SqlDataReader reader = null;

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("use {0}; ");
                sb.Append("SELECT startTime, stopTime ");
                sb.Append("  FROM ValuesBinary ");
                sb.Append(" WHERE idParameter = {1} ");
                sb.Append("   AND value = 1 ");
                sb.Append("   AND startTime <= @stop ");
                sb.Append("   AND stopTime >= @start ");
                sb.Append(" ORDER BY startTime ");

                foreach(EfficientDeviceInfo ed in mDevices)
                {
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }

                    if (ed.PowerFailId == 0)
                    {
                        percCur += perc;
                        worker.ReportProgress((int)percCur);
                        continue;
                    }
                    
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(sb.ToString(), QuoteDbName(ed.BaseName), ed.PowerFailId);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = mParams.DateStart;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = mParams.DateStop;

                    DeviceErrorInfo least = null;
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        DateTime dtStart = reader.GetDateTime(0);
                        DateTime dtStop = reader.GetDateTime(1);

                        if ((least == null) || (least.Stop != dtStart))
                        {

                            if (dtStart < mParams.DateStart)
                                dtStart = mParams.DateStart;
                            if (dtStop > mParams.DateStop)
                                dtStop = mParams.DateStop;
                            least = new DeviceErrorInfo(dtStart, dtStop);
                            ed.PowerFail.Add(least);
                            // The sum grows when an interval is opened and again when it is
                            // extended. The length added is the clipped length at that moment.
                            ed.SummPowerFail += (dtStop - dtStart);
                        }
                        else
                        {
                            if (dtStop > mParams.DateStop)
                                dtStop = mParams.DateStop;
                            // Only the extension beyond the previous stop is added, so time
                            // already counted is not added twice. For example, 09:00–10:00
                            // followed by 10:00–10:20 adds 60 minutes and then 20 minutes.
                            ed.SummPowerFail += (dtStop - least.Stop);
                            least.Stop = dtStop;
                        }
                    }
                    reader.Close();
                    reader = null;
                    
                    percCur += perc;
                    worker.ReportProgress((int)percCur);
                    
                }
            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Finds offline gaps from each device's connection log within the window. A gap counts
        /// when it lasts at least MaxOffTime minutes; here the comparison is inclusive, unlike the
        /// strict comparisons in the GPS stage. Three kinds of gap are checked: from DateStart to
        /// the first connect, between a disconnect and the next connect, and from the last
        /// disconnect to the end of the window. A device with no connection rows gets no entry.
        /// </summary>
        bool ReadOnOff(BackgroundWorker worker, SqlConnection conn)
        {
            worker.ReportProgress(0, LC.Localizer["Service.AnalizeOnOff"]);

            SqlDataReader reader = null;
            bool retVal = true;
            double perc = 100.0 / mDevices.Count;
            double percCur = 0;

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("use {0}; ");
                sb.Append("SELECT connect, disconnect ");
                sb.Append("  FROM DeviceGPRSConnections ");
                sb.Append(" WHERE idDevice = {1} ");
                sb.Append("   AND connect <= @stop ");
                sb.Append("   AND disconnect >= @start ");
                sb.Append(" ORDER BY connect ");

                foreach (EfficientDeviceInfo ed in mDevices)
                {   
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }

                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(sb.ToString(), QuoteDbName(ed.BaseName), ed.DeviceID);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = mParams.DateStart;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = mParams.DateStop;

                    DateTime? prevDisc = null;
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        DateTime conn1 = reader.GetDateTime(0);
                        DateTime disc1 = reader.GetDateTime(1);

                        // Rows are ordered by connect time, so the gap is the time from the
                        // previous disconnect to this connect. With MaxOffTime 30, a disconnect at
                        // 10:00 and a connect at 10:45 give 45 minutes, which is recorded.
                        if (prevDisc.HasValue)
                        {   
                            TimeSpan diff = conn1 - prevDisc.Value;
                             
                            if (diff.TotalMinutes >= mParams.MaxOffTime)
                            {
                                ed.OnOff.Add(new DeviceErrorInfo(prevDisc.Value, conn1));
                                ed.SummOnOff += diff;
                            }
                        }
                        else
                        {
                            // The first row of the device is compared with the start of the
                            // window. A connection that began before DateStart leaves no leading
                            // gap.
                            if (conn1 > mParams.DateStart)
                            {
                                if ((conn1 - mParams.DateStart).TotalMinutes >= mParams.MaxOffTime)
                                {
                                    ed.OnOff.Add(new DeviceErrorInfo(mParams.DateStart, conn1));
                                    ed.SummOnOff += (conn1 - mParams.DateStart);
                                }
                            }
                        }

                        prevDisc = disc1;
                    }
                    reader.Close();
                    reader = null;

                    if (prevDisc.HasValue && (prevDisc.Value < mParams.DateStop))
                    {
                        // The trailing gap ends at DateStop or at the current UTC time, whichever
                        // is earlier, so a window reaching into the future is not counted as
                        // offline. This compares DateStop with UTC, so the window is taken as UTC
                        // here.
                        DateTime from = (mParams.DateStop > DateTime.Now.ToUniversalTime()) ? DateTime.Now.ToUniversalTime() : mParams.DateStop;
                        if (from > prevDisc)
                        {   
                            if ((from - prevDisc.Value).TotalMinutes >= mParams.MaxOffTime)
                            {
                                ed.OnOff.Add(new DeviceErrorInfo(prevDisc.Value, from));
                                ed.SummOnOff += (from - prevDisc.Value);
                            }
                        }
                    }
                    
                    percCur += perc;
                    worker.ReportProgress((int)percCur);
                    
                }
            }
            catch (Exception E)
            {
                Logs.Log(Logs.LogLevel.Error, E);
                mErrorMsg = E.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Only two device types can have a power-fail parameter; each is identified by an "Ext"
        /// kind at its own input index. Any other type returns false.
        /// </summary>
        bool IsPowerFailParam(DeviceType type, string commInfo)
        {
            switch (type)
            {
                case DeviceType.TorlafenGSMGPS:
                    return SensorTypeIs(commInfo, "Ext", 8); 

                case DeviceType.TorlafenWakerGPS:
                    return SensorTypeIs(commInfo, "Ext", 21);
            }

            return false;
        }

        /// <summary>
        /// Performs plain substring checks on the connection info: both kind="…" and devInIndex="N"
        /// must appear somewhere in it, not necessarily in the same element. Because the closing
        /// quote is part of the pattern, index 2 does not match devInIndex="21".
        /// </summary>
        bool SensorTypeIs(string commInfo, string sensorType, int index)
        {
            if (commInfo == "")
                return false;

            if (commInfo.IndexOf(string.Format("kind=\"{0}\"", sensorType)) == -1)
                return false;

            if (commInfo.IndexOf(string.Format("devInIndex=\"{0}\"", index)) == -1)
                return false;


            return true;
        }

        public DateTime StartGenerate
        {
            set { mStartGenerate = value; }
            get { return mStartGenerate; }
        }

        public DevEfficientAnalizeParams Params
        {
            set { mParams = value; }
            get { return mParams; }
        }

        public string ErrorMsg
        {
            set { mErrorMsg = value; }
            get { return mErrorMsg; }
        }

        /// <summary>
        /// Computes the spherical law-of-cosines distance between two points. Acos gives the
        /// central angle in radians, multiplying by 180/π turns it into degrees, and the last
        /// factor scales degrees to the distance unit. Rounding can push the Acos argument slightly
        /// above 1 for identical points; the NaN that results is returned as 0.
        /// </summary>
        double CalcDistance(GPSPoint p1, GPSPoint p2)
        {   
            double lat1 = p2.Latitude * Rad;
            double lat2 = p1.Latitude * Rad;
            double dif = (p2.Longitude - p1.Longitude) * Rad;
            double retVal = Math.Acos((Math.Sin(lat1) * Math.Sin(lat2)) + (Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(dif))) * 57.29577951308232 * 111.196672;
            if (!Double.IsNaN(retVal)) {
                return Math.Abs(retVal);
            }
            return 0;
        }

        public List<EfficientDeviceInfo> Devices
        {
            get { return mDevices; }
        }
    }

    /// <summary>
    /// Settings for one analysis run. DateStart and DateStop bound every query. MaxGPSTime,
    /// MaxBreakTime and MaxOffTime are compared with minutes, and MaxJump with the distance
    /// multiplied by 1000.
    /// </summary>
    class DevEfficientAnalizeParams
    {
        public DateTime DateStart;
        public DateTime DateStop;
        /// <summary>
        /// Must hold at least one name: ReadDevices and ToString both index into it.
        /// </summary>
        public IList<string> DataBases;
        public List<DeviceType> Types = new List<DeviceType>();
        public int MaxGPSTime;
        public int MaxBreakTime;
        public int MaxJump;
        public int MaxOffTime;
        public bool JumpNoIgnition;
        /// <summary>
        /// When non-empty, replaces the device query in ReadDevices, and Types is then not applied.
        /// </summary>
        public List<MoDevice> MoList = new List<MoDevice>();

        public bool SkipEfficient = true;

        /// <summary>
        /// Produces a summary line of the GPS, no-data and jump thresholds, labelled in minutes,
        /// minutes and metres. A note is added when JumpNoIgnition is set, and the database name is
        /// added only when exactly one database is selected.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Maks. brak GPS {0} min; Maks. brak danych {1} min; Maks. skok {2} m",
                MaxGPSTime, MaxBreakTime, MaxJump);
            if (JumpNoIgnition)
            {
                sb.Append("; Skoki bez stacyjki");
            }

            if (DataBases.Count == 1)
            {
                sb.AppendFormat("\nBaza danych: {0}", DataBases[0]);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds one device's identity, the parameter ids found for it, and the problem intervals and
    /// totals filled in by each analysis stage.
    /// </summary>
    class EfficientDeviceInfo
    {
        public int DeviceID;
        public string SerialNR;
        public string BaseName;
        public DeviceType Type;

        /// <summary>
        /// Ignition holds merged intervals sorted by start, which InIgnition relies on; the other
        /// lists hold detected problems.
        /// </summary>
        public string MOName = "";
        public List<DeviceErrorInfo> NoGPS = new List<DeviceErrorInfo>();
        public List<DeviceErrorInfo> NoData = new List<DeviceErrorInfo>();
        public List<DeviceErrorInfo> Jumps = new List<DeviceErrorInfo>();
        public List<DeviceErrorInfo> PowerFail = new List<DeviceErrorInfo>();
        public List<DeviceErrorInfo> OnOff = new List<DeviceErrorInfo>();
        public List<DeviceErrorInfo> Ignition = new List<DeviceErrorInfo>();

        public TimeSpan SummNoGPS = TimeSpan.Zero;
        public TimeSpan SummNoData = TimeSpan.Zero;
        public TimeSpan SummPowerFail = TimeSpan.Zero;
        public TimeSpan SummOnOff = TimeSpan.Zero;
        /// <summary>
        /// Jump distances are added in the CalcDistance unit, not in MaxJump's unit.
        /// </summary>
        public double SummJumps = 0;

        /// <summary>
        /// Zero means no matching parameter was found, and the stage that needs it skips the
        /// device.
        /// </summary>
        public int GPSId;
        public int PowerFailId;
        public int IgnitionId;

        public int MoID;

        public double? AvgMesurTime = null;
        public int PtsCnt = 0;

        /// <summary>
        /// Returns true only when one ignition interval fully covers start..stop. Because the list
        /// is sorted by start, the scan stops at the first interval that starts after stop.
        /// </summary>
        public bool InIgnition(DateTime start, DateTime stop)
        {
            foreach (DeviceErrorInfo inf in Ignition)
            {
                if (inf.Start > stop)
                {
                    return false;
                }

                if ((inf.Start <= start) && (inf.Stop >= stop))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when no offline, no-position, no-data, jump or power-fail entries exist. Ignition
        /// intervals do not count against the device.
        /// </summary>
        public bool Efficient
        {
            get
            {
                return (OnOff.Count + NoGPS.Count + NoData.Count + Jumps.Count + PowerFail.Count == 0);
            }
        }

        /// <summary>
        /// Like Efficient but ignoring OnOff, so it is also true whenever Efficient is true.
        /// </summary>
        public bool OnlyMultiConnection
        {
            get
            {
                return (NoGPS.Count + NoData.Count + Jumps.Count + PowerFail.Count == 0);
            }
        }
    }

    class GPSPoint
    {
        public DateTime Time;
        public double Latitude;
        public double Longitude;
    }

    /// <summary>
    /// One detected interval. Value carries the jump distance for entries in Jumps and is 0 for the
    /// other kinds.
    /// </summary>
    class DeviceErrorInfo
    {
        public DateTime Start;
        public DateTime Stop;
        public double Value;

        public DeviceErrorInfo(DateTime start, DateTime stop)
        {
            Start = start;
            Stop = stop;
            Value = 0;
        }

        public DeviceErrorInfo(DateTime start, DateTime stop, double val)
        {
            Start = start;
            Stop = stop;
            Value = val;
        }

        public DeviceErrorInfo()
        { 
        }
    }

    internal class MoDevice
    {
        public int IdMeasureObject;
        public string MoName;
        public string DeviceNr;
        public int IDDevice;
        public int DeviceType;

        public MoDevice()
        { 
        }
        /// <summary>
        /// The string form of an entry is MoName.
        /// </summary>
        public override string ToString()
        {
            return MoName;
        }
    }
}
