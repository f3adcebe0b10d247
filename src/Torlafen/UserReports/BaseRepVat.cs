/*
 * Builds a per-trip mileage report for one vehicle and keeps the user-edited trip descriptions
 * that feed it. GetVatReport reads the odometer at both ends of the range and loads the routes as
 * records. It overlays stored descriptions, drops short trips and trips on free days, then fills
 * in addresses and area names. Last, it rescales trip distances so they add up to the odometer
 * difference. OdometerOnStart and OdometerOnStop set early in GetVatReport are read later by
 * CalculateDistance, so those steps must keep their order. Each database method takes its own
 * connection from AGS.SqlConn and hands it back through AGS.SqlConnMgr.Unlock in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using BradeZa.VehicleEvent;
using BradeZa.Vehicle;

using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using FentaTo.Log;
using WebApiLibrary.Common;
using LogLevel = FentaTo.Log.Logs.LogLevel;

namespace Torlafen.UserReports {
    /// <summary>
    /// Raport ewidencji przebiegu pojazdu
    /// </summary>
    class BaseRepVat {
        /// <summary>
        /// All distances are rounded to this many decimals of a kilometre, so 1 means the code
        /// works in units of 0.1 km (see DistancePrecision).
        /// </summary>
        private const int DistanceDigitPlaces = 1;

        /// <summary>
        /// Map service used only by Degeocode to turn coordinates into address text.
        /// </summary>
        private IMapDataService Map;

        /// <summary>
        /// Set to Ok only by the constructor, and changed only by the error branches in
        /// GetVatReport and CalculateDistance, so an error code stays on the instance after later
        /// calls.
        /// </summary>
        public VatResultCodes ResultCode { get; private set; }

        /// <summary>
        /// Stan licznika na poczatku
        /// </summary>
        public double OdometerOnStart { get; private set; }
        /// <summary>
        /// Stan licznika na koniec
        /// </summary>
        public double OdometerOnStop { get; private set; }
        /// <summary>
        /// Stan licznika na poczatku rozliczenia wpisany do pojazdu
        /// </summary>
        public double? OdometerOnEppStart { get; private set; }
        /// <summary>
        /// Stan licznika na koniec rozliczenia wpisany do pojazdu
        /// </summary>
        public double? OdometerOnEppStop { get; private set; }

        /// <param name="mapConn">Adapter m.</param>
        public BaseRepVat(IMapDataService mapConn)
        {
            Map = mapConn;
            ResultCode = VatResultCodes.Ok;
        }

        /// <summary>
        /// Pobranie danych do raportu Ewidencji przebegu
        /// </summary>
        /// <param name='parameters'>
        ///     Parametry raportu
        /// </param>
        /// <returns>
        ///     Rekordy raportu dla poszczegolnych odcinkow trasy
        /// </returns>
        public List<RepVatRecord> GetVatReport(IEppPoParameters parameters)
        {
            // Declared outside the try so the finally block can hand the connection back even when
            // an exception is thrown.
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;

                BradeZa.IBradeZa bradeZa = BradeZa.BradeZa.CreateInstance(conn);
                // MOID identifies the vehicle; all later queries use the same id, passed as
                // idVehicle or idMo.
                IVehicle vehicle = bradeZa.GetVehicle(parameters.MOID);

                DateTime start = parameters.ReportStartDate;
                DateTime stop = parameters.ReportStopDate;

                // pobranie stanow licznika poczatkowego i koncowego
                OdometerOnStart = Math.Round(vehicle.GetOdometer(start) ?? 0, DistanceDigitPlaces);
                // Like the start reading above, a missing odometer value becomes 0 and is rounded
                // to one decimal; CalculateDistance later relies on these two values.
                OdometerOnStop = Math.Round(vehicle.GetOdometer(stop) ?? 0, DistanceDigitPlaces);

                // odometry z negatywna wartoscia oznacza, ze nie udalo sie poprawnie sparsowac
                // np. wartosc w tabeli Counters jest rozmiaru int4 a w tabeli events int8 i nastepuje przepelnienie
                // innym powodem sa synchronizacje wadliwych pakietow z drugiej alfy
                // w kazdym z wymienionych przypadkow argumentem wyjsciowym powinien byc blad ze wzgledu na brak
                // mozliwosci obliczenia przebiegu
                if (OdometerOnStart < 0 || OdometerOnStop < 0)
                {
                    Logs.Log(LogLevel.Error, "EPP - fail to load odometers - returns value < 0");
                    // Callers see a null result together with this code, so they can tell the
                    // failure apart from an empty report.
                    this.ResultCode = VatResultCodes.CounterSynchNegative;
                    return null;
                }

                {
                    // For each settlement end, the odometer stored in the vehicle's tax
                    // information wins; only when it is null is the reading taken at the
                    // settlement date. With no settlement date the property is not set by this
                    // call.
                    DateTime? eppStart = vehicle.TaxInformations.SettlementStart;
                    if (eppStart.HasValue)
                    {
                        OdometerOnEppStart = vehicle.TaxInformations.OdometerOnStart;
                        if (OdometerOnEppStart == null)
                        {
                            OdometerOnEppStart = vehicle.GetOdometer(eppStart.Value);
                            OdometerOnEppStart = Math.Round(OdometerOnEppStart ?? 0, DistanceDigitPlaces);
                        }
                    }

                    DateTime? eppStop = vehicle.TaxInformations.SettlementStop;
                    if (eppStop.HasValue)
                    {
                        OdometerOnEppStop = vehicle.TaxInformations.OdometerOnStop;
                        if (OdometerOnEppStop == null)
                        {
                            OdometerOnEppStop = vehicle.GetOdometer(eppStop.Value);
                            OdometerOnEppStop = Math.Round(OdometerOnEppStop ?? 0, DistanceDigitPlaces);
                        }
                    }
                }

                // Route end points are always loaded; driver data is added only when the report
                // shows drivers, and the note and type only when the desktop setting
                // EppRouteTargetFromEventNote is set.
                EventLoadDetails details = EventLoadDetails.IncludeEndpoints;
                if (parameters.ShowDriverName)
                {
                    details |= EventLoadDetails.IncludeWho;
                }
                if (WebApiLibrary.Common.BradeZaApi.Instance.IsPropertyValueSet(
                    "EppRouteTargetFromEventNote", BradeZaApiCustomizationStore.TargetPlatform.Desktop))
                {
                    details |= EventLoadDetails.IncludeNoteAndType;
                }
                // Sorting by start time is required: FillDrivers copies drivers forward,
                // ImposeDescriptions merges later neighbours, and GetAreas skips rows on the
                // assumption that routes come in time order.
                var routes = vehicle.GetRoutes(start, stop, details).OrderBy(x => x.StartTime).ToList();
                if (routes.Count == 0)
                {
                    // With no routes the distance is forced to zero by making the stop odometer
                    // equal the start one; a rising odometer is only logged as a warning.
                    if (OdometerOnStop > OdometerOnStart)
                    {
                        Logs.Log(LogLevel.Warning,
                            "EPP - Odometers for {0}({1}) on report range ({2} - {3}) are different but no routes",
                            parameters.VehicleName, parameters.MOID, start, stop);
                    }
                    OdometerOnStop = OdometerOnStart;
                    return new List<RepVatRecord>();
                }

                // Records without a note get the report's default description as their route
                // target.
                var ret = this.RoutesToReportRecords(routes, parameters.DefaultDescription);
                if (parameters.ShowDriverName &&
                    parameters.DriverNameFillEmpty)
                {
                    // Runs before ImposeDescriptions, so a driver stored in a description still
                    // overrides the filled-in one.
                    this.FillDrivers(ret, parameters.MOID, start);
                }
                // Must run before the hiding steps: merged and described records get their final
                // distance here, and that distance is what the length filter checks.
                this.ImposeDescriptions(ret, parameters.MOID, start, stop);

                // Len is a minimum trip length in metres; 0 or less turns the filter off.
                if (parameters.Len > 0)
                {
                    this.HideShortRouteRecords(ret, parameters.Len);
                }

                if (parameters.WeekClear)
                {
                    this.HideRouteRecordsInFreeDays(ret, parameters.MOID, start, stop);
                }

                // Unlike the no-routes case above, OdometerOnStop is left unchanged here, and
                // distances are not recalculated.
                if (ret.Count == 0)
                {
                    if (OdometerOnStop > OdometerOnStart)
                    {
                        Logs.Log(LogLevel.Warning,
                            "EPP - Odometers for {0}({1}) on report range ({2} - {3}) are different but routes was hidden",
                            parameters.VehicleName, parameters.MOID, start, stop);
                    }
                    return ret;
                }

                // Degeocoding fills only empty RouteFrom and RouteTo, so addresses stored in
                // descriptions are kept; GetAreas runs after it and either appends area names or
                // replaces the address.
                this.Degeocode(ret);
                if (parameters.ShowAreas)
                {
                    this.GetAreas(ret, start, stop, parameters.MOID, parameters.HideAddress);
                }

                // Runs last, because it needs the final set of visible records and their distances
                // to chain the per-record odometer values.
                this.CalculateDistance(ret, parameters.Len);

                return ret;
            }
            catch (Exception exc)
            {
                // Any failure, including one thrown from the helper methods, ends in a null
                // result; ResultCode is not changed here.
                Logs.Log(LogLevel.Error, exc);
                return null;
            }
            finally
            {
                // The connection is only handed back if it was obtained; the helper methods take
                // and return their own.
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Metoda setuje area definitions dla poszczegolnych wierszy
        /// </summary>
        /// <param name='rows'></param>
        /// <param name='from'></param>
        /// <param name='to'></param>
        /// <param name='IDMO'></param>
        /// <returns></returns>
        private bool GetAreas(List<RepVatRecord> rows, DateTime from, DateTime to, int idMo, bool hideAddresses)
        {
            // Finds the city areas the vehicle was in at the start and end of each route, and adds
            // their names to RouteFrom and RouteTo. Only SqlException is handled here, with a log
            // entry, a message box and false. Other exceptions reach GetVatReport's catch.
            const bool addShortName = true;
            const bool compareLengthAddShortName = false;
            // Events of this aggregate value are the ones treated as city-area visits.
            const int idAreaAggregate = 4; //obszar miasta
            SqlDataReader reader = null;
            SqlConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // An area visit is selected when it overlaps the report range (starts before stop
                // and ends after start), and rows come ordered by visit start, which the skipping
                // below depends on.
                sb.Append("SELECT ei.start, ei.stop, RTRIM(a.name), RTRIM(a.info)  ");
                sb.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
                sb.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                sb.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
                sb.Append(" WHERE ei.start < @stop ");
                sb.Append("   AND ei.stop > @start ");
                sb.Append("   AND eic.idAggregateValue = @idAreaAgg ");
                sb.Append("   AND ea.flag = 1 ");
                sb.Append("   AND ei.idMeasureObject = @idMeasureObject ");
                sb.Append(" ORDER BY ei.start ");

                conn = AGS.SqlConn;
                var cmd = conn.CreateCommand();

                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = from;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = to;
                cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMo;
                cmd.Parameters.Add("@idAreaAgg", SqlDbType.Int).Value = idAreaAggregate;

                reader = cmd.ExecuteReader();

                int start_idx = 0;
                // Two slots per record: index i*2 collects areas at the route start and i*2+1
                // areas at the route stop.
                var descs = new string[rows.Count * 2];
                while (reader.Read())
                {
                    var areaInStart = reader.GetDateTime(0);
                    var areaInStop = reader.GetDateTime(1);
                    // normalize
                    var name = GMarkupLabel.Normalize(reader.GetString(2));
                    var info = reader.GetNullableString(3);
                    info = String.IsNullOrEmpty(info) ? String.Empty : GMarkupLabel.Normalize(info);

                    // Builds the area label from the name and info, using the two flags set at the
                    // top of the method.
                    var areaDescription = Areas.JoinNames(name, info, addShortName, compareLengthAddShortName);

                    // rozwazane poprzednio -> nie ma szans na matching
                    for (int i = start_idx; i < rows.Count; i++)
                    {
                        var rec = rows[i];

                        // A point belongs to an area when it falls in the half-open range [visit
                        // start, visit stop); several matching areas are joined with "; ".
                        if (rec.RouteStart >= areaInStart && rec.RouteStart < areaInStop)
                        {
                            if (String.IsNullOrEmpty(descs[i * 2]))
                            {
                                descs[i * 2] = areaDescription;
                            }
                            else if (!String.IsNullOrEmpty(areaDescription))
                            {
                                descs[i * 2] += "; " + areaDescription;
                            }
                        }
                        if (rec.RouteStop >= areaInStart && rec.RouteStop < areaInStop)
                        {
                            if (String.IsNullOrEmpty(descs[i * 2 + 1]))
                            {
                                descs[i * 2 + 1] = areaDescription;
                            }
                            else if (!String.IsNullOrEmpty(areaDescription))
                            {
                                descs[i * 2 + 1] += "; " + areaDescription;
                            }
                        }
                        // daleje nie rozwazano ze wzgledu na posortowanie zapytania
                        if (rec.RouteStop < areaInStart)
                        {
                            // Since visits come ordered by start, a route that ended before this
                            // visit also ended before every later one, so the next visit's scan
                            // begins from this index.
                            start_idx = i;
                        }
                    }
                }

                // The reader is closed before the records are changed; setting it to null keeps
                // the finally block from closing it a second time.
                reader.Close();
                reader = null;
                for (int i = 0; i < rows.Count; i++)
                {
                    var rec = rows[i];
                    // With hideAddresses the area label replaces the degeocoded address; otherwise
                    // it is appended on a new line.
                    if (!String.IsNullOrEmpty(descs[i * 2]))
                    {
                        if (!hideAddresses)
                        {
                            rec.RouteFrom += "\n" + descs[i * 2];
                        }
                        else
                        {
                            rec.RouteFrom = descs[i * 2];
                        }
                    }
                    if (!String.IsNullOrEmpty(descs[i * 2 + 1]))
                    {
                        if (!hideAddresses)
                        {
                            rec.RouteTo += "\n" + descs[i * 2 + 1];
                        }
                        else
                        {
                            rec.RouteTo = descs[i * 2 + 1];
                        }
                    }
                }
            }
            catch (SqlException excSql)
            {
                // The message box shows the localized read-error text followed by the SQL error
                // message.
                Logs.Log(LogLevel.Error, excSql);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + excSql.Message,
                    LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                AGS.SqlConnMgr.Unlock(conn);
            }

            return true;
        }

        /// <summary>
        /// Konwersja eventow na rekordy raportu i wstepne filtrowanie wynikow
        /// </summary>
        /// <param name="routes">Routy do przeliczenia na rekord</param>
        /// <param name="defaultRuoteTarget">target uzywany jezeli eventRoute nie posiada uwag</param>
        /// <returns>
        ///     Rekord odcinka
        /// </returns>
        private List<RepVatRecord> RoutesToReportRecords(IList<IVehicleEvent> routes, String defaultRuoteTarget)
        {
            // Makes one record per route, in the given order, with no filtering.
            List<RepVatRecord> ret = new List<RepVatRecord>();

            foreach (var x in routes)
            {
                RepVatRecord r = new RepVatRecord();

                // A missing route distance counts as 0; otherwise it is rounded to 0.1 km and
                // stored as a float.
                r.Distance = (float)(x.Distance != null ? Math.Round(x.Distance.Value, DistanceDigitPlaces) : 0);

                r.IdEvent = x.IdEvent;

                // A driver with no worker id leaves IdWorker at 0, which later code treats as no
                // driver.
                if (x.Driver != null)
                    r.IdWorker = x.Driver.IdWorker ?? default(int);

                if (x.StartLocation != null)
                {
                    r.LatitudeStart = x.StartLocation.Latitude;
                    r.LongitudeStart = x.StartLocation.Longitude;
                }
                else
                {
                    // 361 is outside the range of valid latitudes and longitudes; both coordinates
                    // of a missing end point get this value.
                    r.LatitudeStart = 361d;
                    r.LongitudeStart = 361d;
                }
                if (x.StopLocation != null)
                {
                    r.LatitudeStop = x.StopLocation.Latitude;
                    r.LongitudeStop = x.StopLocation.Longitude;
                }
                else
                {
                    r.LatitudeStop = 361d;
                    r.LongitudeStop = 361d;
                }

                r.RouteStart = x.StartTime;
                r.RouteStop = x.StopTime;
                // The event note wins over the default target; an empty note still counts as
                // present because only null falls back.
                r.RouteTarget = x.Note ?? defaultRuoteTarget;

                ret.Add(r);
            }

            return ret;
        }


        /// <summary>
        /// Wypelnienie pustych wierszy danymi kierowcy
        /// </summary>
        /// <param name='records'></param>
        /// <param name='idVehicle'></param>
        /// <param name='start'></param>
        private void FillDrivers(List<RepVatRecord> records, int idVehicle, DateTime start)
        {
            // Only the first record looks for a driver outside the list; later records copy
            // forward from the one before. The list must not be empty, which GetVatReport ensures
            // by returning early when there are no routes.
            if (records[0].IdWorker <= 0)
            {
                // FindPreviousDriver returns 0 when it finds nobody and -1 on error; both count as
                // not found.
                int driverId = this.FindPreviousDriver(idVehicle, start);
                if (driverId <= 0)
                {
                    // Fallback is the first driver that appears later in the report. Example: ids
                    // [0, 5, 0, 7, 0] with no earlier driver become [5, 5, 5, 7, 7].
                    RepVatRecord r2 = records.FirstOrDefault(x => x.IdWorker > 0);
                    if (r2 != null)
                        driverId = r2.IdWorker;
                }

                // With no driver anywhere, every record is left unchanged.
                if (driverId <= 0)
                    return;

                records[0].IdWorker = driverId;
            }

            for (int i = 1; i < records.Count; i++)
            {
                if (records[i].IdWorker <= 0)
                {
                    records[i].IdWorker = records[i - 1].IdWorker;
                }
            }
        }

        /// <summary>
        /// Wczytuje opisy z bazy i nakladanie na raport
        /// </summary>
        /// <param name="records">Dane bazowe raportu</param>
        /// <param name="idVehicle">id pojazdu</param>
        /// <param name="start">poczatek</param>
        /// <param name="stop">koniec</param>
        /// <returns></returns>
        private void ImposeDescriptions(List<RepVatRecord> records, int idVehicle, DateTime start, DateTime stop)
        {
            // Descriptions are matched to records by exact start time, and a description replaces
            // the record's end points text, driver, target and distance.
            List<VatRecDesc> descs = LoadDescriptions(idVehicle, start, stop);
            if (descs.Count == 0)
                return;

            for (int idx = 0; idx < records.Count; idx++)
            {
                RepVatRecord x = records[idx];
                // Only an exact start-time match counts; a description whose start differs by any
                // amount is not applied.
                VatRecDesc d = descs.FirstOrDefault(xx => xx.StartTime == x.RouteStart);
                if (d != null)
                {
                    x.RouteFrom = d.FromDesc;
                    x.RouteTo = d.ToDesc;
                    x.IdWorker = d.IdWorker;
                    x.RouteTarget = d.RouteTarget;
                    x.Distance = (float)Math.Round(d.Distance, DistanceDigitPlaces);
                    x.IdEventDesc = d.IdDescription;
                    // A description can cover several routes: each following record that starts
                    // before the description's stop is folded into this one. Example: routes at
                    // 8:00, 8:30 and 9:10 with a description from 8:00 to 9:00 leave two records,
                    // 8:00 (now ending where 8:30 ended) and 9:10.
                    while (idx + 1 < records.Count)
                    {
                        RepVatRecord x2 = records[idx + 1];
                        if (x2.RouteStart >= d.StopTime)
                            break;
                        x.LatitudeStop = x2.LatitudeStop;
                        x.LongitudeStop = x2.LongitudeStop;
                        x.RouteStop = x2.RouteStop;
                        records.RemoveAt(idx + 1);
                    }
                }

                // Removing the used description shortens later searches; when d is null nothing is
                // removed, and the loop stops once every description is used.
                descs.Remove(d);
                if (descs.Count == 0)
                    break;
            }
        }

        /// <summary>
        /// Finalne ukrycie wierszy przed wyswietleniem raportu - wykonywane dopiero 
        /// po wczytaniu opisow i nalozeniu ich na dane bazowe, aby byc pewnym ze ukryte wiersze
        /// nie wystepuja w opisach z bazy
        /// /// </summary>
        /// <param name="records"></param>
        /// <param name="minRouteLength"></param>
        /// <returns></returns>
        private void HideShortRouteRecords(List<RepVatRecord> records, int minRouteLength)
        {
            // Stepping i back after RemoveAt keeps the next record from being skipped.
            for (int i = 0; i < records.Count; i++)
            {
                // Distance is in km and minRouteLength in metres. Example: 0.3 km gives 300 m,
                // which is removed when the limit is 500.
                if (records[i].Distance * 1000 /*[m]*/ < minRouteLength)
                {
                    records.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Ukryj routy w dniach wolnych od pracy
        /// </summary>
        /// <param name='records'></param>
        /// <param name='idVehicle'></param>
        /// <param name='start'></param>
        /// <param name='stop'></param>
        private void HideRouteRecordsInFreeDays(List<RepVatRecord> records,
            int idVehicle, DateTime start, DateTime stop)
        {
            var dayCalendar = new DayCalendar();
            // CheckDays gets the range in local time and returns a flag per local date; a record
            // is dropped only when its date is present and the flag is false.
            var freeDaysDict = dayCalendar.CheckDays(start.ToLocalTime(), stop.ToLocalTime(), idVehicle, null, true);
            for (int i = 0; i < records.Count; i++)
            {
                // Only the local date of the route start decides; a route that runs past midnight
                // is judged by the day it began.
                DateTime date = records[i].RouteStart.ToLocalTime().Date;
                if (freeDaysDict.ContainsKey(date) && freeDaysDict[date] == false)
                {   // w calosci w dniu wolnym - usun
                    records.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        ///  degeokodowanie adresow - tylko jezeli nie ustawiono przez areas
        /// </summary>
        /// <param name='records'>
        ///     Kolekcja rekordow raportu
        /// </param>
        private void Degeocode(List<RepVatRecord> records)
        {
            // The two loops below must use the same conditions in the same order, start then stop
            // for each record, because results are matched to records purely by position.
            List<PositionPoint> latLons = new List<PositionPoint>();

            foreach (var rec in records)
            {
                if (rec.LocStartCorrect && String.IsNullOrEmpty(rec.RouteFrom))
                {
                    // PositionPoint takes longitude first, then latitude.
                    latLons.Add(new PositionPoint(rec.LongitudeStart, rec.LatitudeStart));
                }
                if (rec.LocStopCorrect && String.IsNullOrEmpty(rec.RouteTo))
                {
                    latLons.Add(new PositionPoint(rec.LongitudeStop, rec.LatitudeStop));
                }
            }
            // A null result or one whose count differs from the request leaves every address
            // empty, since positions could no longer be matched.
            var descr = Map.Degeocode(latLons, null);
            if (descr == null || descr.Count != latLons.Count)
                return;

            int j = 0;
            foreach (var rec in records)
            {
                if (rec.LocStartCorrect && String.IsNullOrEmpty(rec.RouteFrom))
                {
                    var res = descr[j];
                    var pt = new LonLat(rec.LongitudeStart, rec.LatitudeStart);
                    // The conversion gets both the result and the original point, so the text is
                    // built from both.
                    rec.RouteFrom = AGS.GetDegeolocalizeText(res, 0, pt, true);
                    j++;
                }
                if (rec.LocStopCorrect && String.IsNullOrEmpty(rec.RouteTo))
                {
                    var res = descr[j];
                    var pt = new LonLat(rec.LongitudeStop, rec.LatitudeStop);
                    rec.RouteTo = AGS.GetDegeolocalizeText(res, 0, pt, true);
                    j++;
                }
            }
        }

        /// <summary>
        /// 10 raised to DistanceDigitPlaces, here 10; multiplying a km value by it gives whole 0.1
        /// km units, so the sums below are done on integers.
        /// </summary>
        private int DistancePrecision
        {
            get { return (int)Math.Pow(10, DistanceDigitPlaces); }
        }

        /// <summary>
        /// Dopasowanie dlugosci przebiegu z poszczegolnych odcinkow do
        /// rzeczywistej dlugosci przebiegu przy zachowaniu jego ksztaltu (wyeliminowanie)
        /// roznicy wynikajacej z zaokraglenia liczb dzwiejacych przebyta droge
        /// </summary>
        /// <param name='records'></param>
        private void CalculateDistance(List<RepVatRecord> records, int minRouteLength)
        {
            // srednie predkosci na odcinkach maja miec ostatecznie ta sama dlugosc co dlugosc jazdy
            int distSum = records.Sum(x => (int)(x.Distance * DistancePrecision));
            // The gap, in 0.1 km units, between the odometer difference and the sum of the record
            // distances; the int cast in the sum truncates rather than rounds. Example: odometers
            // 1000.0 and 1012.3 give 123; records of 5.0, 4.1 and 3.0 km sum to 121, so the gap is
            // 2.
            int distEppDiff =
                (int)(Math.Round(OdometerOnStop - OdometerOnStart, DistanceDigitPlaces) * DistancePrecision)
                - distSum;
            if (distEppDiff != 0)
            {
                // Only records without a stored description (IdEventDesc of 0 or less) take part
                // in the correction; described distances stay as entered.
                int nonDescSum = records.Where(x => x.IdEventDesc <= 0).Sum(x => (int)(x.Distance * DistancePrecision));
                if (distEppDiff < 0)
                {
                    // poprawka ujemna moze skrocic bez ograniczen np. do przecinka
                    // ogranicz c troche i generuj blad jezeli uzytkownik poda na tyle duze calosci to nie bedzie mozliwe
                    // odjecie takiej ilosci jakiej by sie chcialo
                    int dist4Change =
                        (int)(Math.Round((double)minRouteLength / 1000 /*[m]*/, DistanceDigitPlaces) * DistancePrecision);
                    // When shortening, each undescribed record keeps at least the minimum trip
                    // length, so only the distance above it is available. Example: a 500 m limit
                    // gives 5 units; with records of 50, 41 and 30 units, 121 - 3*5 = 106 units
                    // can be cut.
                    int effDist = nonDescSum - dist4Change * records.Count(x => x.IdEventDesc <= 0);
                    if (effDist >= Math.Abs(distEppDiff))
                    {
                        this.UpdateDistance(records, effDist, distEppDiff, dist4Change);
                    }
                    else
                    {
                        // If the surplus is larger than what can be cut, distances are left as
                        // they are and only this code reports the problem.
                        this.ResultCode = VatResultCodes.RoutesLenSeparationError;
                    }
                }
                else
                {
                    // Lengthening has no lower limit to keep, so the whole undescribed distance is
                    // the base and the minimum is 0.
                    this.UpdateDistance(records, nonDescSum, distEppDiff, 0);
                }
            }

            // Chains odometer readings from OdometerOnStart through every record, so each record
            // starts where the previous one ended.
            for (int i = 0; i < records.Count; i++)
            {
                var r = records[i];
                if (i == 0)
                {
                    r.OdometerStart = this.OdometerOnStart;
                }
                else
                {
                    r.OdometerStart = records[i - 1].Odometer;
                }

                if (i == 0)
                {
                    r.Odometer = OdometerOnStart + r.Distance;
                }
                else
                {
                    r.Odometer = records[i - 1].Odometer + r.Distance;
                }
            }
        }

        /// <summary>
        /// Spreads distanceDiff, in 0.1 km units, over undescribed records in proportion to each
        /// record's distance above minRouteLength, which here is also in 0.1 km units.
        /// currentRouteDistance is the total those shares are taken from.
        /// </summary>
        private void UpdateDistance(List<RepVatRecord> records, int currentRouteDistance,
            int distanceDiff, int minRouteLength)
        {
            //liczby calkowite dlatego distanceDiff nazwano distance nie entering

            // 0. liczby w postaci calkowitej zbyt duze -> robimy obliczenia w przecinkach (poziom zaokraglenia spada)
            // 1. wyrownanie dlugosci calego przebiegu wzgledem dlugosci dystansow 
            //    odseparowanego od odcinków z opisem przy unikalnym zachowaniu ksztaltu dystansu  
            int distanceDiffEntering = distanceDiff;
            foreach (var r in records)
            {
                // Records with zero distance are never changed, so trips that did not move stay at
                // 0.
                if (r.IdEventDesc <= 0 && r.Distance != 0.0f)
                {
                    // Example: a gap of 2 over 50, 41 and 30 units out of 121 gives round(0.83)=1,
                    // round(0.68)=1 and round(0.50)=0, so the distances become 5.1, 4.2 and 3.0 km
                    // and the whole 2 is used up.
                    int diffDiv = (int)Math.Round(
                        (double)((r.Distance * DistancePrecision - minRouteLength) / currentRouteDistance * distanceDiff));
                    r.Distance += (float)diffDiv / DistancePrecision;
                    if (r.Distance < 0)
                    {
                        diffDiv -= (int)(r.Distance * DistancePrecision);
                    }
                    // Keeps the part of the gap not yet placed, since rounding can leave some over
                    // or under.
                    distanceDiffEntering -= diffDiv;
                }
            }

            // 2. dystans nie ma przydzialu w wybranym odcinku obslugiwany osobno 
            if (Math.Abs(distanceDiffEntering) > 0)
            {
                // The method calls itself again only while the remainder keeps shrinking, so the
                // recursion always ends.
                if (Math.Abs(distanceDiffEntering) < Math.Abs(distanceDiff))
                {
                    // wykonujemy ponownie krok 1 - 2 poki obslugujemy calosci
                    this.UpdateDistance(records, currentRouteDistance, distanceDiffEntering, minRouteLength);
                    return;
                }
                else // do calosci dochodzimy tylko jezeli wszystko mial 0
                {
                    // If rounding placed nothing, the whole remainder goes to one record. When
                    // shortening, that record must have at least the minimum plus the amount
                    // removed, so it does not fall below the minimum.
                    if (distanceDiffEntering < 0)
                        minRouteLength += Math.Abs(distanceDiffEntering);
                    // Takes the first undescribed record that qualifies; if none does, the
                    // remainder is not applied.
                    RepVatRecord r2 = records.FirstOrDefault(x => x.IdEventDesc <= 0 && x.Distance * DistancePrecision >= minRouteLength);
                    if (r2 != null)
                    {
                        r2.Distance += (float)distanceDiffEntering / DistancePrecision;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the id of a driver of the vehicle at dtFrom, 0 when none is found and -1 on
        /// error.
        /// </summary>
        private int FindPreviousDriver(int idVehicle, DateTime dtFrom)
        {
            // The function is called with an empty range (start equals stop), so it looks for
            // drivers at that moment. Rows are ranked by source type first, then by start.
            const string sql = "SELECT TOP 1 vd.idWorker"
                             + "    FROM GetVehicleDrivers(@idMo, @start, @stop) vd"
                             + "   WHERE idWorker IS NOT NULL"
                             + "   ORDER BY vd.sourceType, vd.start ";

            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add("@idMo", SqlDbType.Int).Value = idVehicle;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = dtFrom;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = dtFrom;
                // A missing row gives null and is reported as 0; any result that is not an int is
                // also 0.
                object o = cmd.ExecuteScalar();
                if (o != null && o is int)
                    return (int)o;
                return 0;
            }
            catch (Exception exc)
            {
                Logs.Log(LogLevel.Error, exc);
                return -1;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Wczytuje opisy z bazy
        /// </summary>
        /// <param name="idVehicle">id pojazdu</param>
        /// <param name="dtFrom">początek</param>
        /// <param name="dtTo">koniec</param>
        /// <returns></returns>
        private List<VatRecDesc> LoadDescriptions(int idVehicle, DateTime dtFrom, DateTime dtTo)
        {
            // Returns the vehicle's stored descriptions ordered by start, or null if the query
            // fails.
            List<VatRecDesc> descs = new List<VatRecDesc>();

            SqlDataReader reader = null;
            SqlConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT idDescription, idWorker, [start], [stop], RTRIM(routeTarget), distance, fromDesc, toDesc ");
                sb.Append("  FROM EventDescription ");
                sb.Append(" WHERE idMeasureObject = @idMo ");
                // Both bounds are exclusive, so a description starting exactly at the report start
                // or stop is not loaded.
                sb.Append("   AND [start] > @start ");
                sb.Append("   AND [start] < @stop ");
                sb.Append(" ORDER BY [start] ");
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@idMo", SqlDbType.Int).Value = idVehicle;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = dtFrom;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = dtTo;

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    VatRecDesc r = new VatRecDesc();
                    r.IdDescription = reader.GetInt32(0);
                    // Null worker, from and to columns leave the description's fields at their
                    // defaults; the other columns are read without a null check.
                    if (!reader.IsDBNull(1))
                        r.IdWorker = reader.GetInt32(1);
                    r.StartTime = reader.GetDateTime(2);
                    r.StopTime = reader.GetDateTime(3);
                    r.RouteTarget = reader.GetString(4);
                    r.Distance = reader.GetFloat(5);
                    if (!reader.IsDBNull(6))
                        r.FromDesc = reader.GetString(6);
                    if (!reader.IsDBNull(7))
                        r.ToDesc = reader.GetString(7);
                    descs.Add(r);
                }
                reader.Close();
                reader = null;
            }
            catch (Exception exc)
            {
                Logs.Log(LogLevel.Error, exc);
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }

            return descs;
        }

        /// <summary>
        /// A negative IdDescription means a new description: the up to two old descriptions it
        /// replaces are deleted first, then the new one is added. Otherwise the existing one is
        /// updated. The result is the description id or -1, and delete results are not checked.
        /// </summary>
        public int RepVatModRec(int idMeasureObject, FModRecordType flags, VatRecDesc r,
            int idDescOld1, int idDescOld2)
        {
            int ret = -1;
            if (r.IdDescription < 0)
            {
                if (idDescOld1 > 0)
                    this.DelRec(idDescOld1);
                if (idDescOld2 > 0)
                    this.DelRec(idDescOld2);
                ret = this.AddRec(idMeasureObject, flags, r);
            }
            else
            {
                ret = this.ModRec(flags, r);
            }
            return ret;
        }

        /// <summary>
        /// Returns what DelRec returns: the affected row count, or -1 on error.
        /// </summary>
        public int RepVatDelRec(int idDesc)
        {
            return this.DelRec(idDesc);
        }

        /// <summary>
        /// Dodanie rekordu do bazy
        /// </summary>
        /// <param name='r'></param>
        /// <returns></returns>
        private int AddRec(int idMeasureObject, FModRecordType flags, VatRecDesc r)
        {
            SqlConnection conn = null;
            int ret = -1;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[dbo].[addEventDescription]";
                // The return-value parameter is added first because the new description id is read
                // back from Parameters[0] after the call.
                cmd.Parameters.Add("@idEventDesc", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMeasureObject;
                // A worker id of 0 or less is saved as NULL.
                cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = r.IdWorker > 0 ? (object)r.IdWorker : DBNull.Value;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = r.StartTime;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = r.StopTime;
                cmd.Parameters.Add("@distance", SqlDbType.Real).Value = r.Distance;
                // Parameter sizes come from the string lengths, so a null RouteTarget, ToDesc or
                // FromDesc throws inside the try and the method returns -1.
                cmd.Parameters.Add("@target", SqlDbType.NChar, r.RouteTarget.Length).Value = r.RouteTarget;
                cmd.Parameters.Add("@toDesc", SqlDbType.NVarChar, r.ToDesc.Length).Value = r.ToDesc;
                cmd.Parameters.Add("@fromDesc", SqlDbType.NVarChar, r.FromDesc.Length).Value = r.FromDesc;
                cmd.ExecuteNonQuery();
                // Holds the new id returned by the stored procedure.
                ret = (int)cmd.Parameters[0].Value;
            }
            catch (Exception exc)
            {
                Logs.Log(LogLevel.Error, exc);
                return -1;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            return ret;
        }

        /// <summary>
        /// Zmiana rekordu
        /// </summary>
        /// <param name='r'></param>
        /// <returns></returns>
        private int ModRec(FModRecordType flags, VatRecDesc r)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[dbo].[modEventDescriptionEx]";
                // The flags value is passed to the procedure as a plain integer.
                cmd.Parameters.Add("@Flags", SqlDbType.Int).Value = flags;
                cmd.Parameters.Add("@idEventDescription", SqlDbType.Int).Value = r.IdDescription;
                cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = r.IdWorker > 0 ? (object)r.IdWorker : DBNull.Value;
                cmd.Parameters.Add("@distance", SqlDbType.Real).Value = r.Distance;
                cmd.Parameters.Add("@info", SqlDbType.NChar, r.RouteTarget.Length).Value = r.RouteTarget;
                cmd.Parameters.Add("@toDesc", SqlDbType.NChar, r.ToDesc.Length).Value = r.ToDesc;
                cmd.Parameters.Add("@fromDesc", SqlDbType.NChar, r.FromDesc.Length).Value = r.FromDesc;
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Logs.Log(LogLevel.Error, exc);
                return -1;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }

            // On success the caller gets back the id it passed in; -1 means the update failed.
            return r.IdDescription;
        }

        /// <summary>
        /// Skasowanie opisu o podanym idDesc
        /// </summary>
        /// <param name="idDesc"></param>
        /// <returns></returns>
        private int DelRec(int idDesc)
        {
            SqlConnection conn = null;
            int n = 0;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[dbo].[delEventDescription]";
                cmd.Parameters.Add("@idDescription", SqlDbType.Int).Value = idDesc;
                // Returns the count from ExecuteNonQuery, or -1 when the call throws.
                n = cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Logs.Log(LogLevel.Error, exc);
                return -1;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
            return n;
        }
    } // class BaseRepVat
}
