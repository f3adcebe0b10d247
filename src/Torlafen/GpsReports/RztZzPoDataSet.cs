/*
 * Builds the data for a per-object report of aggregate-1 events (the "spans") and of the selected
 * events that overlap them, over the parameters' date window. ReadData runs four SQL queries in a
 * fixed order. EntryTable gets per-object span totals, eventRoutesTable the single spans,
 * otherEventsTable the events of the chosen aggregates, and tempTable the aggregate-4 area
 * entries. Recalculate then matches events to each object's spans by time overlap (alternative or
 * conjunction, chosen by EventLogic), can keep only events inside the chosen area, and fills
 * ResultTable and ChartTable. Times are clipped to the window and counted in seconds.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.DataTypes;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Report data set whose ReadData must run before Recalculate, because Recalculate reads only
    /// the tables that ReadData filled.
    /// </summary>
    public class RztZzPoDataSet : ReportDataSet
    {
        /// <summary>
        /// The report keeps its own parameter object, built in the Parameters setter. SQL filters
        /// and Recalculate both read it.
        /// </summary>
        private RztZzPoParamsObj parameters;
        public override IReportParameters Parameters
        {
            get { return parameters; }
            // The value is cast to RztZzPoParamsObj and passed to that type's constructor. Any
            // other IReportParameters type makes the cast throw.
            set { parameters = new RztZzPoParamsObj( (RztZzPoParamsObj)value ); }
        }

        /// <summary>
        /// Stage timestamps for PrintTimes. ReadData sets indices 0 to 5 and Recalculate sets 6 to
        /// 8. If ReadData returns early, the later slots keep older values.
        /// </summary>
        private readonly System.DateTime[] timesElapsed = new System.DateTime[9];

        /// <summary>
        /// One row per aggregate-1 event of the kept objects, clipped to the window and ordered by
        /// object and start. These rows are the spans that events are measured against.
        /// </summary>
        private readonly DataTable eventRoutesTable;
        /// <summary>
        /// Rows for events whose aggregate is one of the selected conditions, in the same clipped
        /// shape and order as eventRoutesTable.
        /// </summary>
        private readonly DataTable otherEventsTable;
        /// <summary>
        /// Area entries (aggregate 4, flag 1) that CheckArea scans to test whether a moment falls
        /// inside an area.
        /// </summary>
        private readonly DataTable tempTable;

        /// <summary>
        /// A time interval with distance and duration, used by the conjunction logic. The list is
        /// sorted through CompareTo, which orders items by Start only.
        /// </summary>
        private class EventItem : IComparable<EventItem>
        {
            public DateTime Start;
            public DateTime Stop;
            public double Len;
            public int Time; //sekundy
            public int EventCnt;

            public int CompareTo(EventItem other)
            {
                return Start.CompareTo(other.Start);
            }
        }

        /// <summary>
        /// Registers the three working tables in the inherited DataSet and declares the columns of
        /// ChartTable and ResultTable. Recalculate fills these columns by name, so the names here
        /// must match.
        /// </summary>
        public RztZzPoDataSet()
        {
            tempTable = new DataTable();
            eventRoutesTable = new DataTable();
            otherEventsTable = new DataTable();

            tempTable.BeginInit();
            eventRoutesTable.BeginInit();
            otherEventsTable.BeginInit();

            tempTable.TableName = "TmpTable";
            eventRoutesTable.TableName = "EvtTable";
            otherEventsTable.TableName = "EvtOthersTable";

            // The tables are added between BeginInit and EndInit, so they are registered before
            // any rows are loaded.
            DataSet.Tables.AddRange( new DataTable[] { tempTable,
                                                       eventRoutesTable,
                                                       otherEventsTable } );

            eventRoutesTable.EndInit();
            otherEventsTable.EndInit();
            tempTable.EndInit();

            //definicja tabeli wykresu
            AddColumn( ChartTable, "MoName", Type.GetType( "System.String" ) );
            // ChartTable gets one row per ResultTable row. Distance and event count are copied as
            // they are, and EventTime is converted to hours.
            AddColumn( ChartTable, "Distance", Type.GetType( "System.Double" ) );
            AddColumn( ChartTable, "EventTime", Type.GetType( "System.Double" ) );
            AddColumn( ChartTable, "EventCnt", Type.GetType( "System.Int32" ) );

            //definicja ResultTable - dane z bazy
            AddColumn( ResultTable, "IdMeasureObject", Type.GetType( "System.Int32" ) );                  // jednostki pomiaru + grupy pojazdów
            // These columns are copied straight from EntryTable, except RouteTimeWithoutEvents and
            // AverageSpeedWithoutEvents, which Recalculate derives.
            AddColumn( ResultTable, "Vehicle", Type.GetType( "System.String" ) );                         //nazwa jednostki pomiaru
            AddColumn( ResultTable, "OrganizationalUnitName", Type.GetType( "System.String" ) );          //nazwa jednostki organizacyjnej
            AddColumn( ResultTable, "RouteLen", Type.GetType( "System.Double" ) );    //dystans przejechany 
            AddColumn( ResultTable, "RouteTime", Type.GetType( "System.Int32" ) );      //czas przejechany 
            AddColumn( ResultTable, "RouteTimeWithoutEvents", Type.GetType( "System.Int32" ) );         //czas postoju bez zdarzen
            AddColumn( ResultTable, "AverageSpeedWithoutEvents", Type.GetType( "System.Double" ) );    //średnia prędkość bez zdarzeń

            //definicja ResultTable - przeliczenia
            AddColumn( ResultTable, "RouteLenEvent", Type.GetType( "System.Double" ) );    //dystans przejechany w interesujacych zdarzeniach
            // RouteLenEvent, EventTime (in seconds) and EventCnt are written by GetForAlternative
            // or GetForConjunction.
            AddColumn( ResultTable, "EventTime", Type.GetType( "System.Int32" ) );      //czas poztoju w interesujacych zdarzeniach
            AddColumn( ResultTable, "EventCnt", Type.GetType( "System.Int32" ) );

            //nazwa strefy
            AddColumn( ResultTable, "AreaName", Type.GetType( "System.String" ) );
            AddColumn( ResultTable, "IdArea", Type.GetType( "System.String" ) );
        }

        /// <summary>
        /// Runs the four queries in sequence, each with its own statement and transaction,
        /// committed after loading. It returns true early when no object has spans. On SqlException
        /// it rolls back, logs, shows a message and returns false. Otherwise it returns the result
        /// of base.ReadData.
        /// </summary>
        public override bool ReadData()
        {
            timesElapsed[0] = System.DateTime.Now;
            tempTable.Clear();
            eventRoutesTable.Clear();
            otherEventsTable.Clear();
            // Comma-separated object ids, spliced into each query's IN list. After the first query
            // it is replaced by only the ids that had results.
            string sqlMOs = parameters.GetVehiclesIdCommaStringFilteredByTags();
			string sqlEvents = "";
            // Builds the selected condition ids as a comma-separated list. For ids 3 and 7 the
            // loop yields "3,7," and the Remove call drops the last comma, giving "3,7".
            if ( parameters.Events != null && parameters.Events.Count > 0 )
            {
                // alarmy musza nalezec do wysw zatrzymania
                StringBuilder sb = new StringBuilder();
                foreach ( EventConditionObj eic in parameters.Events )
                {
                    //potrzebujemy samych idów
                    sb.AppendFormat("{0},",eic.IdAggregateValue);
                }
                sb= sb.Remove( sb.Length - 1, 1 );
                sqlEvents = sb.ToString( );
            }

            timesElapsed[1] = System.DateTime.Now;
            //pobranie danych tras
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt( AGS.SqlConn );
                stmt.InitQuery();
                stmt.Append(" With Tmp AS( ");
                // Each event is clipped to [@start, @stop] before DATEDIFF. An event from 07:00 to
                // 09:00 with @start at 08:00 contributes 3600 s.
                stmt.Append(" SELECT SUM( DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
                stmt.Append("         (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))) AS EventTime, ");
                stmt.Append("        COUNT(ei.idEvent) AS RouteCnt, ");
                stmt.Append("        SUM(ROUND(ei.Distance,1)) AS Distance,  ");
                stmt.Append("         me.idMeasureObject, me.name AS MoName, MIN(ei.start) AS RStart, MAX(ei.stop) AS RStop, o.name as OrganizationalUnitName ");
                stmt.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                stmt.Append("     JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
                stmt.Append("     JOIN Owners o ON o.idOwner = me.idOwner ");
                stmt.AppendFormat( "  WHERE me.idMeasureObject IN ({0}) ", sqlMOs );
                stmt.Append("      AND eic.idAggregateValue = @idWorkAgg  ");
                // The two conditions keep every event that overlaps the window, including events
                // that begin before it or end after it.
                stmt.Append("      AND ei.start < @stop  ");
                stmt.Append("      AND ei.stop > @start  ");
                stmt.Append(" GROUP BY me.idMeasureObject, me.name, o.name) ");
                stmt.Append("SELECT EventTime, RouteCnt,  Distance, idMeasureObject, MoName, OrganizationalUnitName ");
                stmt.Append("FROM Tmp t; " );

                stmt.AddParameter( "@start", SqlDbType.DateTime, parameters.DateStart );
                stmt.AddParameter( "@stop", SqlDbType.DateTime, parameters.DateStop );
                // Aggregate value 1 selects the span events. The same fixed value appears in the
                // second query, so both describe the same set of events.
                stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, 1 );

                stmt.PrepareQueryAndBeginTransaction();

                // One row per object: clipped total seconds, span count, summed rounded distance,
                // and the names. Its row count starts the progress counter.
                EntryTable.Load( stmt.Execute( CommandBehavior.Default ) );
                RowsFetched = EntryTable.Rows.Count;
                Tick( RowsFetched );

                stmt.Close();
                stmt.Reset();
                stmt.Commit();

                //dzieki czemu dostaje stalą ` listę obiektów
                sqlMOs = GetNewMOsList();
                // GetNewMOsList replaces the id list with only the objects found above. When there
                // are none, the method returns true without running base.ReadData.
                if ( String.IsNullOrEmpty( sqlMOs ) == true )
                    return true;

                timesElapsed[2] = System.DateTime.Now;
                //pobieranie rozszerzonych danych odcinków do zdarzeń interesujących
                stmt = new SqlStmt( AGS.SqlConn );
                stmt.InitQuery();
                // Same clipping as the first query, but per event. RouteTime is therefore the
                // clipped duration, which the proportional-distance formulas divide by.
                stmt.Append( "SELECT ei.idEvent AS IdEvent, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, " );
                stmt.Append( "       (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ROUND(ei.distance,1) AS Distance, " );
                stmt.Append( "       DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), " );
                stmt.Append( "               (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS RouteTime, " );
                stmt.Append( "       eic.idAggregateValue, ei.idMeasureObject, el.latitudeStart " );
                stmt.Append( "  FROM EventConditions eic " );
                stmt.Append( "       INNER JOIN Events ei ON ei.idEventCOndition = eic.idEventCondition " );
                stmt.AppendFormat( "  AND ei.idMeasureObject IN ({0}) ", sqlMOs );
                stmt.Append( "       LEFT JOIN EventsLocation el ON el.idEvent = ei.idEvent " );
                stmt.Append( "       WHERE eic.idAggregateValue = @idWorkAgg " );
                stmt.Append( "   AND ei.start < @stop  " );
                stmt.Append( "   AND ei.stop > @start  " );
                // Rows are ordered by object and start. The matching loops still compare every
                // row's object id themselves.
                stmt.Append( "   ORDER BY ei.idMeasureObject, ei.start " );

                stmt.AddParameter( "@start", SqlDbType.DateTime, parameters.DateStart );
                stmt.AddParameter( "@stop", SqlDbType.DateTime, parameters.DateStop );
                stmt.AddParameter( "@idWorkAgg", SqlDbType.Int, 1 );

                stmt.PrepareQueryAndBeginTransaction();

                eventRoutesTable.Load( stmt.Execute( CommandBehavior.Default ) );
                Tick( RowsFetched + eventRoutesTable.Rows.Count );
                RowsFetched += eventRoutesTable.Rows.Count;

                stmt.Close();
                stmt.Reset();
                stmt.Commit();
                timesElapsed[3] = System.DateTime.Now;
                Console.WriteLine( "mEvtRoutesTable.Rows.Count:{0}", eventRoutesTable.Rows.Count );

                //pobranie danych do interesujacych zdarzeń
                stmt = new SqlStmt( AGS.SqlConn );
                stmt.InitQuery();
                stmt.Append( "SELECT ei.idEvent AS IdEvent, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, " );
                stmt.Append( "       (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ROUND(ei.distance,1) AS Distance, " );
                stmt.Append( "       DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), " );
                stmt.Append( "               (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS RouteTime, " );
                stmt.Append( "       eic.idAggregateValue, ei.idMeasureObject, el.latitudeStart " );
                stmt.Append( "  FROM EventConditions eic " );
                stmt.Append( "       INNER JOIN Events ei ON ei.idEventCOndition = eic.idEventCondition " );
                stmt.AppendFormat( "  AND ei.idMeasureObject IN ({0}) ", sqlMOs );
                stmt.Append( "       LEFT JOIN EventsLocation el ON el.idEvent = ei.idEvent " );
                // Same shape as the span query, but filtered to the selected condition ids instead
                // of aggregate 1. It has no @idWorkAgg parameter.
                stmt.AppendFormat( " WHERE eic.idAggregateValue IN ({0}) ", sqlEvents );
                stmt.Append( "   AND ei.start < @stop  " );
                stmt.Append( "   AND ei.stop > @start  " );
                stmt.Append( "   ORDER BY ei.idMeasureObject, ei.start " );

                stmt.AddParameter( "@start", SqlDbType.DateTime, parameters.DateStart );
                stmt.AddParameter( "@stop", SqlDbType.DateTime, parameters.DateStop );

                stmt.PrepareQueryAndBeginTransaction();

                otherEventsTable.Load( stmt.Execute( CommandBehavior.Default ) );
                Tick( RowsFetched + otherEventsTable.Rows.Count );
                RowsFetched += otherEventsTable.Rows.Count;

                stmt.Close();
                stmt.Reset();
                stmt.Commit();
                timesElapsed[4] = System.DateTime.Now;
                Console.WriteLine("mEvtOthersTable.Rows.Count:{0}", otherEventsTable.Rows.Count);

                //pobranie danych do stref
                stmt = new SqlStmt( AGS.SqlConn );
                stmt.InitQuery( );
                // Area events are kept unclipped. CheckArea compares a moment against their raw
                // start and stop.
                stmt.Append(" SELECT ei.idEvent, ei.start, ei.stop, ea.idArea, ea.flag, RTRIM(a.name) as name, ei.idMeasureObject ");
                stmt.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                stmt.Append("     JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                stmt.Append("     JOIN Areas a ON ea.idArea = a.idArea ");
                stmt.Append("    WHERE ei.start < @stop ");
                stmt.Append("      AND ei.stop > @start ");
                stmt.Append("      AND eic.idAggregateValue = @idAreaAgg ");
                // Only area rows with flag 1 are loaded, and aggregate value 4 is bound through
                // @idAreaAgg below.
                stmt.Append("      AND ea.flag = 1  ");
                stmt.AppendFormat( "  AND ei.idMeasureObject IN ({0}) ", sqlMOs );
                stmt.Append(" ORDER BY ei.idMeasureObject, ei.start ");

                stmt.AddParameter( "@start", SqlDbType.DateTime, parameters.DateStart );
                stmt.AddParameter( "@stop", SqlDbType.DateTime, parameters.DateStop );
                stmt.AddParameter( "@idAreaAgg", SqlDbType.Int, 4 );
                stmt.PrepareQueryAndBeginTransaction( );

                tempTable.Load( stmt.Execute( CommandBehavior.Default ) );
                Tick( RowsFetched + tempTable.Rows.Count );
                RowsFetched += tempTable.Rows.Count;

                stmt.Close( );
                stmt.Commit( );
                timesElapsed[5] = System.DateTime.Now;
                Console.WriteLine("mTmpTable.Rows.Count:{0}", tempTable.Rows.Count);
            }
            catch ( SqlException e )
            {
                // The statement is closed before the rollback. If the rollback itself throws, that
                // exception is the one logged and shown, and the original SqlException is not.
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch ( Exception ex )
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, ex);
                    TorlafenMessageBox.Show( ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error );
                    return false;
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show( LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error );
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return and after a catch.
                stmt?.Close();
            }
            return base.ReadData();
        }

        #region Recalculations
        /// <summary>
        /// Builds one ResultTable row per EntryTable row, then one ChartTable row per result row.
        /// It always returns true and prints the stage timings at the end.
        /// </summary>
        public override bool Recalculate()
        {
            timesElapsed[6] = System.DateTime.Now;
            UseResultTable = true;
            //RzeczywistĪ prĪdkosÜ jest obliczana z zaleūnoÜci v=S/T(oĆ), 
            //gdzie S to droga w kilometrach pokonywana przez pojazd, zaĆ T(oĆ) oznacza efektywny czas jazdy, 
            //zatem w odróūnieniu od standardowego „T” nie zawiera czasu przestoju.

            /* a) Tabelka danych:
             - dystans przejechany: wyliczony na podstawie zdarzeń
             - czas przejazdu: wyliczony na podstawie zdarzeń
             - średnia prędkość: wyliczona na podstawie pola wyżej 
             
            b) tabelka danych:
             - dystans przejechany: dystans przejechany z 1 kolumny // rejestrator
             - czas pracy: wyliczony na podstawie zdarzeń
             - średnia prędkość: wyliczona na podstawie pola wyżej */

            foreach ( DataRow row in EntryTable.Rows )
            {
                // RouteLen and RouteTime come from the database totals. The event columns come
                // from GetEventsData.
                DataRow newrow = ResultTable.NewRow();
                //nazwa +
                newrow["IdMeasureObject"] = row["IdMeasureObject"];
                newrow["Vehicle"] = row["MoName"];
                newrow["RouteLen"] = row["Distance"];       //pobrana z bazy danych(odleglosc calej podróży)
                newrow["RouteTime"] = row["EventTime"];     //czas podróży
                newrow["OrganizationalUnitName"] = row["OrganizationalUnitName"];       

                //event routes
                GetEventsData( newrow, (int)row["IdMeasureObject"] );
                //na podstawie wyliczonych czasow

                //czas postoju bez zdarzen = czasRoute - czasEvent LUB czasRoute - 0
                newrow["RouteTimeWithoutEvents"] = ( (int)newrow["RouteTime"] -
                                                    (int)newrow["EventTime"] );

                //srednia predkosc bez zdarzen = rozwiazanieRoute = stala -> regula trzech prostych
                double len = (double)newrow["RouteLen"];
                int time = (int)newrow["RouteTimeWithoutEvents"];
                // Speed equals distance divided by hours of RouteTime minus EventTime. For 120
                // with 10800 s total and 3600 s of events: 120 / 2 = 60. A zero remainder gives 0
                // instead of dividing by zero.
                newrow["AverageSpeedWithoutEvents"] = ( ( time != 0d ) ? len / ( (double)time / 3600d ) : 0d );

                // With an area selected, every row is labelled with it. Otherwise the row gets
                // "--" and -1.
                if ( parameters.IdArea > 0 )
                {
                    newrow["AreaName"] = parameters.AreaName;
                    newrow["IdArea"] = parameters.IdArea;
                }
                else
                {
                    newrow["AreaName"] = "--";
                    newrow["IdArea"] = -1;
                }
                ResultTable.Rows.Add( newrow );
            }

            timesElapsed[7] = System.DateTime.Now;
            //chart
            foreach ( DataRow row in ResultTable.Rows )
            {
                // DBNull values become 0. EventTime is converted from seconds to hours, so 5400 s
                // becomes 1.5.
                DataRow cRow = ChartTable.NewRow();
                cRow["MoName"] = row["Vehicle"];
				cRow["Distance"] = (DBNull.Value.Equals(row["RouteLenEvent"]) == false ? row["RouteLenEvent"] : 0d);
                cRow["EventTime"] = (DBNull.Value.Equals(row["EventTime"]) == false) ? (int)row["EventTime"] / 3600d : 0d;
                cRow["EventCnt"] = (DBNull.Value.Equals(row["EventCnt"]) == false ? row["EventCnt"] : 0);
                
                ChartTable.Rows.Add(cRow);
            }

            timesElapsed[8] = System.DateTime.Now;
            PrintTimes();

            return true;
        }

        /// <summary>
        /// Collects the object ids from EntryTable, the objects that had at least one span, and
        /// passes them to AGS.IntListToStr for the IN lists of the later queries.
        /// </summary>
        private string GetNewMOsList()
        {
            List<int> temp = new List<int>();
            foreach ( DataRow row in EntryTable.Rows )
            {
                temp.Add( (int)row["idMeasureObject"] );
            }
			return AGS.IntListToStr(temp);
        }

        private void GetEventsData( DataRow row, int idMo )
        {
            // EEventLogic.Sum uses the conjunction path. Any other value falls to the alternative
            // path.
            if ( parameters.EventLogic == EEventLogic.Sum )
                GetForConjunction( row, idMo );
            else //if alternative
                GetForAlternative( row, idMo );
        }

        /// <summary>
        /// Alternative logic. Each selected event that overlaps a span of this object counts once
        /// per span it overlaps. Its time is clipped to that span, and the totals are written into
        /// row.
        /// </summary>
        private void GetForAlternative( DataRow row, int idMo )
        {
            double evtRouteLen = 0;
            int eventSum = 0;
            int eventCnt = 0;

            foreach (DataRow evtRoute in eventRoutesTable.Rows)
            {
                if ((int)evtRoute["idMeasureObject"] == idMo)
                {
                    DateTime evtRouteStart = (DateTime)evtRoute["RouteStart"];
                    DateTime evtRouteStop = (DateTime)evtRoute["RouteStop"];
                    double evtRouteSegLen = 0;
                    if (evtRoute["Distance"] != DBNull.Value)
                        evtRouteSegLen = (double)evtRoute["Distance"];

                    int evtRouteTime = (int)evtRoute["RouteTime"];

                    foreach (DataRow evtRecord in otherEventsTable.Rows)
                    {
                        if ((int)evtRecord["idMeasureObject"] == idMo)
                        {
                            DateTime evtRecordStart = (DateTime)evtRecord["RouteStart"];
                            DateTime evtRecordStop = (DateTime)evtRecord["RouteStop"];

                            // Strict overlap test. An event that only touches a span at its edge
                            // is not counted.
                            if (evtRecordStart < evtRouteStop && evtRecordStop > evtRouteStart)
                            {
                                // Only a clipped event takes the proportional distance.
                                bool found = false;
                                // found records whether the event was clipped on either side. That
                                // flag decides how its distance is taken below.
                                if (evtRecordStart < evtRouteStart)
                                {
                                    evtRecordStart = evtRouteStart;
                                    found = true;
                                }
                                if (evtRecordStop > evtRouteStop)
                                {
                                    evtRecordStop = evtRouteStop;
                                    found = true;
                                }

                                // The area test uses the clipped start. Events failing it add
                                // nothing to time, distance or count.
                                if (parameters.IdArea > 0)
                                {
                                    //check area
                                    if (!CheckArea(evtRecordStart, parameters.IdArea, idMo))
                                        continue;
                                }

                                double secLen = (evtRecordStop - evtRecordStart).TotalSeconds;
                                int newTime = (int)secLen;
                                eventSum += newTime;

                                // Unclipped events, or spans with zero time, use the event's own
                                // distance. A clipped event gets a time share of the span
                                // distance: span 10, 1000 s, clipped event 250 s gives 10 × 0.25 =
                                // 2.5.
                                if (found == false || evtRouteTime == 0)
                                {
                                    if (evtRecord["Distance"] != DBNull.Value)
                                        evtRouteLen += (double)evtRecord["Distance"];
                                }
                                else
                                {
                                    double newLen = evtRouteSegLen * (secLen / (double)evtRouteTime);
                                    evtRouteLen += newLen;
                                }
                                eventCnt++;
                            }
                        }
                    }
                }
            }
            row["RouteLenEvent"] = evtRouteLen;
            row["EventTime"] = eventSum;
            row["EventCnt"] = eventCnt;
        }

        /// <summary>
        /// Conjunction logic. It starts from this object's spans sorted by start and narrows them
        /// to the intervals where each selected condition's events overlap, in turn. It then sums
        /// what remains, which passes the optional area test.
        /// </summary>
        private void GetForConjunction( DataRow row, int idMo )
        {
            List<EventItem> eventRoutes = new List<EventItem>();
            double evtRouteLen = 0;
            int eventSum = 0;
            int eventCnt = 0;

            foreach ( DataRow evtRoute in eventRoutesTable.Rows )
            {
                if ( (int)evtRoute["idMeasureObject"] == idMo )
                {
                    EventItem evtItemRoute = new EventItem();
                    evtItemRoute.Start = (DateTime)evtRoute["RouteStart"];
                    evtItemRoute.Stop = (DateTime)evtRoute["RouteStop"];
                    evtItemRoute.Len = ( evtRoute.IsNull( "Distance" ) == false ? (double)evtRoute["Distance"] : 0d );
                    evtItemRoute.Time = (int)evtRoute["RouteTime"];
                    evtItemRoute.EventCnt = 0;
                    eventRoutes.Add( evtItemRoute );
                }
            }
            // Sorting relies on EventItem.CompareTo, so the intervals are in start order before
            // the first intersection.
            eventRoutes.Sort();

            // wiele zdarzen - koniunkcja
            foreach ( EventConditionObj eic in parameters.Events )
            {
                // Each pass replaces the list with its overlap with one condition's events. When
                // the list becomes empty, the loop stops early and nothing is counted. With no
                // conditions, the spans themselves are summed.
                eventRoutes = GetEvents( eventRoutes, eic.IdAggregateValue, idMo );
                if ( eventRoutes == null || eventRoutes.Count <= 0 )
                    break;
                eventRoutes.Sort();
            }

            if ( eventRoutes != null )
            {
                foreach ( EventItem eir in eventRoutes )
                {
                    // The area is tested at each remaining interval's start, and intervals outside
                    // it are skipped.
                    if ( parameters.IdArea > 0 )
                    {
                        //check area
                        if ( !CheckArea( eir, parameters.IdArea, idMo ) )
                            continue;
                    }

                    eventSum += eir.Time;
                    evtRouteLen += eir.Len;
                    eventCnt++;
                }
            }

            row["RouteLenEvent"] = evtRouteLen;
            row["EventTime"] = eventSum;
            row["EventCnt"] = eventCnt;
        }

        /// <summary>
        /// Intersects every interval in events with every row of otherEventsTable for this object
        /// and aggregate av. Each overlapping pair gives one new interval clipped to the input
        /// interval's bounds. The result can hold more items than the input.
        /// </summary>
        private List<EventItem> GetEvents( List<EventItem> events, int av, int idMo )
        {
            List<EventItem> newEvents = new List<EventItem>();
            foreach ( EventItem evRoute in events )
            {
                foreach ( DataRow evt in otherEventsTable.Rows )
                {
                    // znaleźć wszystkie interesujące nas zdarzenia
                    if ( (int)evt["idMeasureObject"] != idMo || (int)evt["idAggregateValue"] != av )
                        continue;

                    EventItem evtRecord = new EventItem();
                    evtRecord.Start = (DateTime)evt["RouteStart"];
                    evtRecord.Stop = (DateTime)evt["RouteStop"];

                    // Strict overlap: intervals that only touch at an endpoint produce no item.
                    if ( evtRecord.Start < evRoute.Stop && evtRecord.Stop > evRoute.Start )
                    {
                        // Only a clipped event takes a share of the span distance.
                        bool changed = false;
                        if ( evt["Distance"] != DBNull.Value )
                            evtRecord.Len = (double)evt["Distance"];
                        else
                            evtRecord.Len = 0;
                        evtRecord.Time = (int)evt["RouteTime"];
                        evtRecord.EventCnt++;

                        // changed marks clipping on either side. Time is then recomputed as the
                        // clipped length in seconds.
                        if ( evtRecord.Start < evRoute.Start )
                        {
                            evtRecord.Start = evRoute.Start;
                            changed = true;
                        }
                        if ( evtRecord.Stop > evRoute.Stop )
                        {
                            evtRecord.Stop = evRoute.Stop;
                            changed = true;
                        }

                        double secLen = ( evtRecord.Stop - evtRecord.Start ).TotalSeconds;
                        evtRecord.Time = (int)secLen;

                        // A clipped interval takes the input interval's Len scaled by its time
                        // share: Len 6 over 1200 s, clipped to 300 s, gives 1.5. Otherwise the
                        // event's own distance stays.
                        if ( changed && evRoute.Time != 0 )
                        {
                            double newLen = evRoute.Len * ( secLen / evRoute.Time );
                            evtRecord.Len = newLen;
                        }
                        newEvents.Add( evtRecord );
                    }
                }
            }

            return newEvents;
        }

        /// <summary>
        /// Tests an interval by its start moment only.
        /// </summary>
        private bool CheckArea( EventItem ei, int idArea, int idMo ) 
        {
            return CheckArea( ei.Start, idArea, idMo );
        }

        /// <summary>
        /// Returns true when tempTable holds a row for this object and area whose start to stop
        /// range contains the moment, with both ends inclusive.
        /// </summary>
        private bool CheckArea( DateTime start, int idArea, int idMo )
        {
            // With no area rows loaded, every moment fails, so an area filter then excludes all
            // events.
            if ( tempTable.Rows.Count <= 0 )
                return false;

            foreach ( DataRow row in tempTable.Rows )
            {
                if ( (int)row["idMeasureObject"] == idMo )
                    if ( ( (DateTime)row["start"] <= start &&
                           (DateTime)row["stop"] >= start ) &&
                           idArea == (int)row["idArea"] )
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Writes to the console the seconds between each pair of consecutive timestamps, eight
        /// intervals for nine entries.
        /// </summary>
        private void PrintTimes()
        {
            for ( int i = 0; i < timesElapsed.Length - 1; i++ )
            {
                Console.Write( "  Czas[{0}-{1}]: ", i, i + 1 );
                Console.Write( ( timesElapsed[i + 1] - timesElapsed[i] ).TotalSeconds );
                Console.WriteLine( "" );
            }
            Console.WriteLine();
        }

        #endregion
    }
}
