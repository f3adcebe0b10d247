/*
 * Builds the data for a report that shows, for each selected vehicle as of the parameters'
 * DateStop, its owner, its counter reading (odometer or motohours), the last synchronised counter
 * and the distance since it, the latest fuel level and voltage, and the last known position.
 * ReadData loads a record for each vehicle row returned by the database into the records list.
 * LoadData then fills in counter, position, area, fuel and voltage values for each record over the
 * same connection. Recalculate later turns the records into ResultTable rows, reverse-geocoding
 * positions when the maps module is loaded, so ReadData has to run first.
 */
using System;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.MapInterface;
using System.Collections.Generic;
using System.Data;
using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;
using System.Linq;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
    public class RaslPoJoDataSet : ReportDataSet
    {
        private RaslPoJoParamsObj parameters;

        public override Torlafen.Kernel.IReportParameters Parameters 
        { 
            get => parameters; 
            // The cast throws InvalidCastException for any other parameter type, and the field
            // receives a newly constructed object built from the value rather than the passed
            // instance itself.
            set => parameters = new RaslPoJoParamsObj((RaslPoJoParamsObj)value); 
        }

        /// <summary>
        /// Declares the chart columns and the result columns; the result column names must match
        /// the keys Recalculate writes into each row.
        /// </summary>
        public RaslPoJoDataSet()
        {
            AddColumn(ChartTable, "OwnerName", System.Type.GetType("System.String"));
            AddColumn(ChartTable, "WorkTime", System.Type.GetType("System.Single"));
            
            //Табличные данные
            AddColumn(ResultTable, "idOwner", System.Type.GetType("System.Int32"));             //идентификатор перевозчика
            AddColumn(ResultTable, "idMeasureObject", System.Type.GetType("System.Int32"));     //идентификатор ТС
            AddColumn(ResultTable, "OwnerName", System.Type.GetType("System.String"));          //организация
            AddColumn(ResultTable, "Vehicle", System.Type.GetType("System.String"));            //гос. номер ТС
            AddColumn(ResultTable, "Counter", Type.GetType("System.Double"));            //пробег
            AddColumn(ResultTable, "SyncCounterDate", Type.GetType("System.DateTime"));  //дата синхронизации пробега
            AddColumn(ResultTable, "SyncCounterVal", Type.GetType("System.Double"));      //пробег синхронизации
            AddColumn(ResultTable, "SyncDistance", Type.GetType("System.Double"));       //расчетный пробег
            AddColumn(ResultTable, "FuelValue", Type.GetType("System.Double"));           //уровень топлива
            AddColumn(ResultTable, "Voltage", Type.GetType("System.Double"));            //напряжение сети
            AddColumn(ResultTable, "LocationHtml", Type.GetType("System.String"));          //положение ТС на момент построения отчета
            AddColumn(ResultTable, "LocationText", Type.GetType("System.String"));          //положение ТС на момент построения отчета
            AddColumn(ResultTable, "LocationTime", Type.GetType("System.DateTime"));     //время положения
        }

        /// <summary>
        /// Per-vehicle records: cleared and filled by ReadData, completed by LoadData and read by
        /// Recalculate.
        /// </summary>
        private readonly List<RASL_PO_JO.ReportRecord> records = new List<RASL_PO_JO.ReportRecord>();

        public override bool Recalculate()
        {
            UseResultTable = true;
            List<PointDescription> degeoResults = new List<PointDescription>();

            if (AGS.IsMapsModuleLoaded)
            {
                // Only records that have a position are geocoded, and they are passed in record
                // order, so the result list is shorter than records whenever some vehicle has no
                // GPS fix.
                var pts = records.Where(x => x.Location != null).Select(x => x.Location).ToList();
                degeoResults = Degeolocalize(pts); 
            }

            // i walks all records while j walks degeoResults and advances only for records with a
            // position. With records A (position), B (none) and C (position), A uses
            // degeoResults[0], B skips, and C uses degeoResults[1].
            for (int i = 0, j = 0; i < records.Count; i++)
            {
                DataRow nrow = ResultTable.NewRow();

                nrow["OwnerName"] = records[i].OwnerName;
                nrow["Vehicle"] = records[i].VehicleName;
                nrow["idOwner"] = records[i].OwnerId;
                nrow["idMeasureObject"] = records[i].VehicleId;
                // A counter read from CAN gets only the Counter column; the synchronisation
                // columns are filled only for counters that are not from CAN.
                if(!records[i].IsFromCAN)
                {
                    if (records[i].CounterValue.HasValue)
                    {
                        nrow["Counter"] = records[i].CounterValue.Value;
                    }

                    if (records[i].SynchCounterValue.HasValue)
                    {
                        nrow["SyncCounterVal"] = records[i].SynchCounterValue.Value;
                        nrow["SyncCounterDate"] = records[i].SynchCounterTime.Value;

                        if (records[i].CounterValue.HasValue)
                        {
                            // Distance since the last synchronisation, for example a counter of
                            // 12500.0 and a synchronised value of 12000.0 give 500.0.
                            nrow["SyncDistance"] = records[i].CounterValue.Value - records[i].SynchCounterValue.Value;
                        };
                    }
                }
                else
                {
                    if (records[i].CounterValue.HasValue)
                    {
                        nrow["Counter"] = records[i].CounterValue.Value;
                    }
                }

                // Топливо
                if (records[i].FuelValue.HasValue)
                {
                    nrow["FuelValue"] = records[i].FuelValue.Value;
                }

                // Напруга
                if (records[i].Voltage.HasValue)
                {
                    nrow["Voltage"] = records[i].Voltage.Value;
                }

                // Местонахождение
                if (records[i].Location != null)
                {
                    // LoadPosition sets LocationTime together with Location, so Value is present
                    // whenever Location is.
                    nrow["LocationTime"] = records[i].LocationTime.Value;

                    if (AGS.IsMapsModuleLoaded)
                    {
                        // Assumes Degeocode returned one description per point, in the order the
                        // points were passed.
                        PointDescription degeoDesc = degeoResults[j];
                        // The area text from LoadArea is appended in bold after the geocoded
                        // description; it adds nothing when no area was loaded.
                        nrow["LocationHtml"] = AGS.GetDegeolocalizeHtml(degeoDesc, 0,
                            records[i].Location) + string.Format("<br/><font color='#0078af'><b>{0}</b></font>", records[i].AreasText);

                        nrow["LocationText"] = AGS.GetDegeolocalizeText(degeoDesc, 0,
                            records[i].Location)
                        + "\n" + records[i].AreasText;
                    }
                    else
                    {
                        // Without the maps module, raw coordinates are shown in the configured
                        // format.
                        nrow["LocationHtml"] = HtmlCoordinate(records[i].Location);
                        nrow["LocationText"] = TextCoordinate(records[i].Location);
                    }

                    j++;
                }
                else
                {
                    // A vehicle with no qualifying GPS fix gets the localized no-GPS text in both
                    // location columns.
                    nrow["LocationHtml"] = LC.Localizer["Common.NoGPS"];
                    nrow["LocationText"] = LC.Localizer["Common.NoGPS"];
                }

                ResultTable.Rows.Add(nrow);
            }

            return true;
        }

        public override bool ReadData()
        {
            records.Clear();

            // The vehicle ids come from the parameters after tag filtering. An empty result leaves
            // no records and returns without querying or calling base.ReadData.
            var vehicleIdsStr = parameters.GetVehiclesIDCommaStringFilteredByTags();

            if(string.IsNullOrEmpty(vehicleIdsStr))
            {
                RowsFetched = 0;
                return true;
            }

            System.Data.SqlClient.SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;
                System.Data.SqlClient.SqlCommand comm = conn.CreateCommand();
                // Lists non-archived vehicles from the id list with their owner name. The LEFT
                // JOIN adds the synchronised counter reading at the latest readTime at or before
                // @date for the chosen counter type, and leaves those columns null when no such
                // reading exists. Rows are ordered by vehicle id.
                comm.CommandText = string.Format(
@"SELECT mo.idOwner, mo.idMeasureObject, mo.name AS Vehicle, RTRIM(ow.Name) AS OwnerName, 
       sc.counterF AS SyncCounterVal, sc.readTime AS SyncCounterDate
  FROM MeasureObjects mo
  LEFT JOIN FMSyncCounter sc ON (sc.idMeasureObject = mo.idMeasureObject
       AND sc.readTime = (SELECT MAX(readTime)
                            FROM FMSyncCounter
                           WHERE idMeasureObject = mo.idMeasureObject
                             AND readTime <= @date AND idCounterType = @counterType))
  JOIN Owners ow ON ow.idOwner = mo.idOwner
 WHERE mo.idMeasureObject IN ({0}) 
   AND (mo.archived IS NULL OR mo.archived = 0) 
 ORDER BY  mo.idMeasureObject ", SanitizeIdList(vehicleIdsStr));

                comm.Parameters.Add("@date", System.Data.SqlDbType.DateTime).Value = this.parameters.DateStop;
                comm.Parameters.Add("@counterType", SqlDbType.Int).Value = (int)parameters.CounterType;

                // Reader ordinals follow the SELECT order; columns 4 and 5 are read as nullable
                // because of the LEFT JOIN.
                using (System.Data.SqlClient.SqlDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var rr = new RASL_PO_JO.ReportRecord();

                        rr.OwnerId = reader.GetInt32(0);
                        rr.VehicleId = reader.GetInt32(1);
                        rr.VehicleName = reader.GetString(2);
                        rr.OwnerName = reader.GetString(3);
                        rr.SynchCounterValue = reader.GetNullableDouble(4);
                        rr.SynchCounterTime = reader.GetNullableDateTimeUtc(5);

                        records.Add(rr);
                    }
                }

                RowsFetched = records.Count;

                // LoadData runs on the same connection inside the try, before the finally block
                // releases it.
                LoadData(conn);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Only SqlException is handled here: it is logged and shown in a message box, and
                // false is returned. Any other exception propagates after the finally block.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]
                                + e.Message, LC.Localizer["Messages.SqlError"],
                                System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Releases the connection on both success and failure, once it was obtained.
                if (conn != null) AGS.SqlConnMgr.Unlock(conn);
            }

            return base.ReadData();
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as int, trimmed. For example "12,
        /// 7,x,,30" becomes "12,7,30".
        /// </summary>
        private static string SanitizeIdList(string idList)
        {
            int id;
            return string.Join(",", idList.Split(',')
                .Select(s => s.Trim())
                .Where(s => int.TryParse(s, out id)));
        }

        /// <returns>Текстовое представление координат позиции</returns>
        private object TextCoordinate(PositionPoint positionPoint)
        {
            // The coordinate format comes from configuration, with a built-in default; the text
            // form is prefixed with a space.
            var format = " " + AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
            return positionPoint.FromatString(format);
        }
        /// <returns>HTML-представление координат позиции</returns>
        private object HtmlCoordinate(PositionPoint positionPoint)
        {
            // Same configured format as TextCoordinate, wrapped in a black font tag for the HTML
            // column.
            var format = "<font color='black'>" + AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5")
                    + "</font>";
            return positionPoint.FromatString(format);
        }

        /// <summary>
        /// Получение списка геокодов для точек
        /// Если PtsToDegeocode - пустой, то вернет пустой список
        /// </summary>
        private List<PointDescription> Degeolocalize(List<PositionPoint> ptsToDegeocode)
        {
            // The map data source is created on every call, but Degeocode is called only when
            // there are points.
            var data = new GpsRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());

            return ptsToDegeocode.Count > 0 ? data.Degeocode(ptsToDegeocode) : new List<PointDescription>()
                    ;
        }

        private void LoadData(System.Data.SqlClient.SqlConnection conn)
        {
            var bradeZa = BradeZa.BradeZa.CreateInstance(conn);

            foreach (var rec in records)
            {
                var vehicle = bradeZa.GetVehicle(rec.VehicleId);

                // This local list of vehicle parameters shadows the field, so the report
                // parameters are reached through this.parameters in this loop.
                var parameters = vehicle.GetParameters().ToList();

                // The counter type chosen in the report decides whether the odometer or the
                // motohours counter is read, and which CAN check sets IsFromCAN.
                if (this.parameters.CounterType == Torlafen.DataTypes.CounterTypes.distance)
                {
                    rec.IsFromCAN = vehicle.HasDistanceCounterFromCAN();
                    rec.CounterValue = vehicle.GetOdometer(this.parameters.DateStop);
                }
                else
                {
                    rec.IsFromCAN = vehicle.HasMotohoursCounterParameter();
                    rec.CounterValue = vehicle.GetMotoHours(this.parameters.DateStop);
                }

                // LoadPosition has to run before LoadArea, because LoadArea looks up areas at the
                // position time and does nothing without one.
                LoadPosition(conn, rec, this.parameters.DateStop);
                LoadArea(conn, rec);

                // Fuel is read only from the first fuel parameter that has an aggregation; if
                // there is none, FuelValue stays unset.
                var fuelParam = parameters.FirstOrDefault(x => x.Type == Torlafen.DataTypes.ParamTypes.fuel && x.AggregationId != null);

                if(fuelParam != null)
                {
                    rec.FuelValue = LoadFuelValue(conn, fuelParam.Id, this.parameters.DateStop);
                }

                // Voltage uses the first voltage parameter, with no further condition.
                var voltageParam = parameters.FirstOrDefault(x => x.Type == Torlafen.DataTypes.ParamTypes.voltage);

                if (voltageParam != null)
                {
                    rec.Voltage = LoadVoltageValue(conn, voltageParam.Id, this.parameters.DateStop);
                }
            }
        }

        private void LoadArea(System.Data.SqlClient.SqlConnection conn, RASL_PO_JO.ReportRecord rec)
        {
            // Areas are loaded only when the report shows area names, area descriptions, or both.
            if (!this.parameters.ShowAreas && !this.parameters.ShowAreasDesc)
                return;

            if (!rec.LocationTime.HasValue)
                return;


            var comm = conn.CreateCommand();
            // Finds area-type events of this vehicle that are active strictly around the position
            // time (start before it, stop after it) and are linked to areas with flag 1.
            comm.CommandText = " SELECT RTRIM(a.name), RTRIM(a.info) " +
                               " FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition " +
                               " JOIN EventsAreas ea ON ea.idEvent = ei.idEvent " +
                               " JOIN Areas a ON ea.idArea = a.idArea " +
                               " WHERE ei.start < @time " +
                               " AND ei.stop > @time " +
                               " AND eic.idAggregateValue = @idAreaAgg " +
                               " AND ea.flag = 1 " +
                               " AND ei.idMeasureObject = @idMo ";
            comm.Parameters.Add("@idMo", SqlDbType.Int).Value = rec.VehicleId;
            comm.Parameters.Add("@time", SqlDbType.DateTime).Value = rec.LocationTime.Value;
            comm.Parameters.Add("@idAreaAgg", SqlDbType.Int).Value = (int)DataTypes.AggregateValues.aggInArea;

            using (var reader = comm.ExecuteReader())
            {
                int j = 0;
                while (reader.Read())
                {
                    // Null names or descriptions become empty strings; the others are normalized
                    // through GMarkupLabel and trimmed.
                    string AreaName = reader.IsDBNull(0) ? "" : GMarkupLabel.Normalize(reader.GetString(0)).Trim();
                    string AreaInfo = reader.IsDBNull(1) ? "" : GMarkupLabel.Normalize(reader.GetString(1)).Trim();

                    // A separator goes before every area except the first, so two areas give
                    // "first; second" built from their JoinNames results.
                    if(j++ > 0)
                    {
                        rec.AreasText += "; ";
                    }
                    rec.AreasText += Areas.JoinNames(AreaName, AreaInfo, parameters.ShowAreas, parameters.ShowAreasDesc);
                }
            }
        }

        private float? LoadFuelValue(System.Data.SqlClient.SqlConnection conn, int parameterId, DateTime atTime)
        {
            var comm = conn.CreateCommand();
            // Takes the latest fuel value at or before atTime.
            comm.CommandText = "SELECT TOP 1 [value] FROM ValuesFuel WHERE [idParameter] = @idParam AND [time] <= @time ORDER BY [time] DESC"; ;
            comm.Parameters.Add("@idParam", System.Data.SqlDbType.Int).Value = parameterId;
            comm.Parameters.Add("@time", System.Data.SqlDbType.DateTime).Value = atTime;

            var result = comm.ExecuteScalar();

            // Only a boxed float (Single) is accepted. No row, DBNull or any other value type
            // gives null.
            if(result != null && result is float)
            {
                return (float)result;
            }

            return null;
        }

        private void LoadPosition(System.Data.SqlClient.SqlConnection conn, RASL_PO_JO.ReportRecord rec, DateTime atTime)
        {
            var comm = conn.CreateCommand();
            // Takes the latest GPS fix at or before atTime, skipping rows whose latitude or
            // longitude is 361 or higher.
            comm.CommandText =
            "SELECT TOP 1 time, latitude, longitude FROM ValuesGPS " +
            "WHERE [idMeasureObject] = @idMo " +
            "   AND [time] <= @time " +
            "   AND [latitude] < 361 " +
            "   AND [longitude] < 361 " +
            "ORDER BY [time] DESC";

            comm.Parameters.Add("@idMo", SqlDbType.Int).Value = rec.VehicleId;
            comm.Parameters.Add("@time", SqlDbType.DateTime).Value = atTime;

            using (var reader = comm.ExecuteReader())
            {
                // With no row, LocationTime and Location both stay unset, which Recalculate and
                // LoadArea treat as having no position.
                if (reader.Read())
                {
                    rec.LocationTime = reader.GetDateTimeUtc(0);
                    rec.Location = new PositionPoint();
                    rec.Location.Latitude = reader.GetDouble(1);
                    rec.Location.Longitude = reader.GetDouble(2);
                }
            }
        }

        private float? LoadVoltageValue(System.Data.SqlClient.SqlConnection conn, int parameterId, DateTime atTime)
        {
            // Same lookup as LoadFuelValue, but it reads the voltage values for the given
            // parameter.
            var query = "SELECT TOP 1 [value] FROM ValuesVoltage WHERE [idParameter] = @idParam AND [time] <= @time ORDER BY [time] DESC";

            var comm = conn.CreateCommand();
            comm.CommandText = query;
            comm.Parameters.Add("@idParam", System.Data.SqlDbType.Int).Value = parameterId;
            comm.Parameters.Add("@time", System.Data.SqlDbType.DateTime).Value = atTime;

            var result = comm.ExecuteScalar();

            if (result != null && result is float)
            {
                return (float)result;
            }

            return null;
        }
    }
}
