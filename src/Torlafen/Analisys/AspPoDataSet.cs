/*
 * Reads the measured values of a list of vehicle parameters over a time range and turns them into
 * one time-ordered table. ReadData builds the result columns, may first narrow the range from a
 * fuel change, then runs one query per parameter in six-hour slices and merges every row into a
 * dictionary keyed by timestamp, where each parameter owns fixed slots in a shared object array.
 * Recalculate then walks the timestamps in order, carries binary and RFID states forward, and
 * writes typed values to ResultTable and formatted text to EntryTable. Parameters is set first,
 * then ReadData, then Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Data;
using Torlafen.DBTools;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Maps;
using FentaTo.Log;
using Cache = FentaTo;

namespace Torlafen.Analisys
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class AspPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parameter set used by every read. GetFuelChange may change its DateStart and DateStop,
        /// and its ParamList order fixes both the column order and the slot layout.
        /// </summary>
        private AspPoParamsObj mParam;
        private DataSet mDs;

        /// <summary>
        /// Merge buffer. Each key is a timestamp as returned by the database (slices are sent in
        /// UTC), and each value holds ParamsValuesCnt slots, with each parameter writing from its
        /// FirstFieldPos. Sorting by key lets Recalculate emit rows in time order. A slot left null
        /// means that parameter has no value at that moment.
        /// </summary>
        private SortedDictionary<DateTime, object[]> mDict =
            new SortedDictionary<DateTime, object[]>();

        public AspPoDataSet()
        {
            mDs = new DataSet();
            // EntryTable has a fixed layout: Time plus eight string columns, SensorVal1 to
            // SensorVal8. Recalculate fills them by position, not by name.
            AddColumn(EntryTable, "Time", Type.GetType("System.DateTime"));

            for (int i = 1; i <= 8; i++)
            {
                AddColumn(EntryTable, "SensorVal" + i.ToString(), Type.GetType("System.String"));
            }
        }

        /// <summary>
        /// Clears and drops the dictionary and the DataSet, so DataDict and TmpDs return null
        /// afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (mDict != null)
            {
                mDict.Clear();
                mDict = null;
            }

            if (mParam != null)
            {
                mParam = null;
            }

            if (mDs != null)
            {
                mDs.Dispose();
                mDs = null;
            }

            base.Dispose();
        }

        #region Properties
        public SortedDictionary<DateTime, object[]> DataDict
        {
            get { return mDict; }
        }

        /// <summary>
        /// The setter casts the value to AspPoParamsObj, so any other IReportParameters type throws
        /// InvalidCastException. It then stores a new object built from that value.
        /// </summary>
        public override IReportParameters Parameters
        {
            set
            {
                mParam = new AspPoParamsObj((AspPoParamsObj)value);
            }
            get { return mParam; }
        }

        public DataSet TmpDs
        {
            get { return mDs; }
        }

        #endregion

        //////////////////////////////////////////

        #region ReportOperations

        public override bool ReadData()
        {
            // Kolumny tabeli wynikowej
            AddColumns(mParam);

            string q = "";
            // Cleared so that a repeated ReadData does not mix in rows from an earlier run.
            mDict.Clear();

            #region Zmiana paliwa
            // Jeśli jest definicja zmiany paliwa to najpierw pobierz dane zmiany paliwa.
            if (mParam.IdFuelChange > 0)
            {
                // Runs before the parameter queries because it can move mParam.DateStart and
                // DateStop, which every later query and slice uses.
                GetFuelChange(mParam);
            }
            #endregion Zmiana paliwa

            // Running count of kept rows across all parameters. It is passed by ref so that each
            // call continues the total.
            int cnt = 0;

            foreach (ParameterObjExt op in mParam.ParamList)
            {
                // The query shape depends on the parameter type. The columns selected there must
                // match the dr[n] positions read in ReadDataOneParam.
                q = GetOneParamQuery(op);
                ReadDataOneParam(q, op, ref cnt);
            }
          
            return true;
        }

        private void GetFuelChange(AspPoParamsObj param)
        {
            FuelChangeInfo info = new FuelChangeInfo();
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                #region Levels
                stmt.InitQuery();

                // The UNION returns the start and stop time of two fuel levels of the change: the
                // one linked as idFuelLevelStart and the one linked as idFuelLevelStop. Both
                // branches bind the same @idChange.
                stmt.Append("SELECT f1.start, f1.stop   ");
                stmt.Append("  FROM FuelChanges fc      ");
                stmt.Append("  JOIN FuelLevels f1       ");
                stmt.Append("    ON (f1.idFuelLevel = fc.idFuelLevelStart)  ");
                stmt.Append(" WHERE fc.idFuelChange = @idChange             ");
                stmt.Append(" UNION                                         ");
                stmt.Append("SELECT f2.start, f2.stop   ");
                stmt.Append("  FROM FuelChanges fc      ");
                stmt.Append("  JOIN FuelLevels f2       ");
                stmt.Append("    ON (f2.idFuelLevel = fc.idFuelLevelStop)   ");
                stmt.Append(" WHERE fc.idFuelChange = @idChange             ");

                stmt.AddParameter("@idChange", SqlDbType.Int, param.IdFuelChange);

                stmt.PrepareQuery();
                stmt.Execute();

                // The first row read is taken as the start level and the second row as the stop
                // level.
                if (stmt.Read())
                {
                    info.LevelStart = new FuelChangeInfo.TimeRange();
                    info.LevelStart.Start = stmt.GetDateTime(0);
                    info.LevelStart.Stop = stmt.GetDateTime(1);
                }

                if (stmt.Read())
                {
                    info.LevelStop = new FuelChangeInfo.TimeRange();
                    info.LevelStop.Start = stmt.GetDateTime(0);
                    info.LevelStop.Stop = stmt.GetDateTime(1);
                }

                stmt.Close(); stmt = null;
                #endregion

                #region Filters
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                // Reads the time ranges of the change's fuel lines whose filters value is 1. Each
                // range becomes one entry in info.Lines.
                stmt.Append("SELECT fl.start, fl.stop   ");
                stmt.Append("  FROM FuelLines fl        ");
                stmt.Append(" WHERE fl.idFuelChange = @idChange ");
                stmt.Append("   AND fl.filters = @idFilter      ");

                stmt.AddParameter("@idChange", SqlDbType.Int, param.IdFuelChange);
                stmt.AddParameter("@idFilter", SqlDbType.Int, 1);

                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    FuelChangeInfo.TimeRange tr = new FuelChangeInfo.TimeRange();
                    tr.Start = stmt.GetDateTime(0);
                    tr.Stop = stmt.GetDateTime(1);

                    info.Lines.Add(tr);
                }

                stmt.Close(); stmt = null;
                #endregion

                // The range is adjusted only after both queries succeed. A DateStart later than
                // the start level's start is moved back to it, and a DateStop later than the stop
                // level's stop is moved back to that stop. For example, with DateStart 10:00 and a
                // start level beginning at 09:30, reading begins at 09:30.
                param.FuelChangeInfo = info;

                // ustaw zakres czasu według pobranych poziomów paliwa
                if (param.DateStart > info.LevelStart.Start)
                {
                    param.DateStart = info.LevelStart.Start;
                }

                if (param.DateStop > info.LevelStop.Stop)
                {
                    param.DateStop = info.LevelStop.Stop;
                }
            }
            catch (SqlException e)
            {
                if (stmt != null) { stmt.Close(); }
                // Only SqlException is caught here. The error is logged and shown in a message
                // box, and the report continues with the range it had.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Odczyt danych dla jednego parametru
        /// </summary>
        /// <param name="q">Zapytanie</param>
        /// <param name="p">Parametr</param>
        /// <param name="cnt">Licznik rekordów pobranych z bazy, zwiększany przez metodę</param>
        public bool ReadDataOneParam(string q, ParameterObjExt p, ref int cnt)
        {
            SqlStmt stmt = null;

            // -1 marks a read in progress. After each slice it becomes the running count; at the
            // end it holds the final count, or 0 if the read was cancelled.
            RowsFetched = -1;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                stmt.Append(q);

                // Both parameters are added here with the full range and then overwritten for
                // every slice by SetValue inside the loop.
                stmt.AddParameter("@tstart", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@tstop", SqlDbType.DateTime, mParam.DateStop);

                // Vehicle-level types filter by measure object id, and all other types bind the
                // parameter index as @idParameter. This matches the WHERE clauses built in
                // GetOneParamQuery.
                switch (p.ParamType)
                {
                    case ParamTypes.SK_Speed:
                    case ParamTypes.SK_Navigation:
                    case ParamTypes.SK_GpsSat:
                    case ParamTypes.SK_Gsm:
                    case ParamTypes.SK_Position:
                        stmt.AddParameter("@idMeasureObject", SqlDbType.Int, p.IdMObject);
                        break;
                    default:
                        stmt.AddParameter("@idParameter", SqlDbType.Int, p.Index);
                        break;
                }

                stmt.PrepareQuery();

                // Slice length. The range is queried six hours at a time rather than in one
                // statement.
                TimeSpan lts = TimeSpan.FromHours(6);

                // Slicing is done in local time, and each slice is converted back to UTC when it
                // is sent.
                DateTime dts = mParam.DateStart.ToLocalTime();
                // The next line caps dte at dts + 6 h − 1 s, so a slice ends one second before the
                // next begins. For a range of 08:00 to 17:00, the slices are 08:00–13:59:59 and
                // 14:00–17:00.
                DateTime dte = mParam.DateStop.ToLocalTime();

                // dostosowanie
                if (dte > dts.AddHours(6).AddSeconds(-1)) { dte = dts.AddHours(6).AddSeconds(-1); }

                bool binaryParam = p.ParamIsBinary();
                // bnFirst means the first row of a binary or RFID parameter has not been seen yet.
                // For other types it starts false and is never used.
                bool bnFirst = binaryParam || p.ParamType == ParamTypes.SK_RFID;

                #region Pętlą obejmuje zakres zapytania.
                // Zapytanie realizowane jest na wycinkach czasu. Powyżej ustawiany jest odpowiedni zakres czasu. Zwykle 6 godzin.
                while (dts < mParam.DateStop.ToLocalTime())
                {
                    // Cancellation is checked between slices. Rows already in mDict stay there,
                    // but the count is reset after the loop.
                    if (CancellationPending) { break; }

                    stmt.SetValue("@tstart", dts.ToUniversalTime()); // zakres wysyłamy w UTC
                    stmt.SetValue("@tstop", dte.ToUniversalTime());

                    SqlDataReader dr = stmt.Execute(CommandBehavior.Default);

                    while (dr.Read())
                    {
                        // The first row returned seeds FirstValue and ActualValue before the time
                        // filter below. This way, a state that began before the range start still
                        // gives Recalculate a starting value.
                        if (bnFirst && binaryParam)
                        {
                            p.ActualValue = p.FirstValue = (bool)dr[1];
                            bnFirst = false;
                        }

                        if (bnFirst && p.ParamType == ParamTypes.SK_RFID)
                        {
                            // For RFID, the first row's stop time, card value and optional object
                            // and table ids are kept as the first card state.
                            p.FirstRFIDStop = (DateTime)dr[1];
                            p.FirstRFIDValue = (long)dr[2];

                            if (!dr.IsDBNull(3)) { p.FirstRFIDIdObject = (int)dr[3]; } // idObject i idTable są opcjonalne
                            if (!dr.IsDBNull(4)) { p.FirstRFIDIdTable = (short)dr[4]; }

                            bnFirst = false;
                        }

                        DateTime dtr = (DateTime)dr[0];
                        DateTime vh = dts.ToUniversalTime();

                        // Interval queries also return rows that started before the slice start.
                        // These are skipped, so an interval is not added again in a later slice,
                        // although the very first row has already seeded the state above.
                        if (dtr < vh) { continue; }

                        cnt++;

                        object[] objs;

                        // Rows of different parameters with the same timestamp share one array. A
                        // new array is created on the first value seen at that time.
                        if (!mDict.TryGetValue(dtr, out objs))
                        {
                            objs = new object[mParam.ParamsValuesCnt];
                            mDict.Add(dtr, objs);
                        }

                        if (binaryParam)
                        {
                            // Binary values are stored unconverted; Recalculate casts them to
                            // bool.
                            objs[p.FirstFieldPos] = dr[1];
                        }
                        else
                        {
                            if (p.ParamType == ParamTypes.SK_Position)
                            {
                                // Position uses two slots (longitude, latitude), maximum
                                // acceleration uses three, and RFID uses four (stop time, card
                                // value, object id, table id). Every other type uses one.
                                objs[p.FirstFieldPos] = (Double)dr[1];
                                objs[p.FirstFieldPos + 1] = (Double)dr[2];
                            }
                            // Max przyspieszenie
                            else if (p.ParamType == ParamTypes.SC_MaxAccel)
                            {
                                objs[p.FirstFieldPos] = (Int16)dr[1];
                                objs[p.FirstFieldPos + 1] = (Int16)dr[2];
                                objs[p.FirstFieldPos + 2] = (Int16)dr[3];
                            }
                            else if (p.ParamType == ParamTypes.SK_RFID)
                            {
                                objs[p.FirstFieldPos] = (DateTime)dr[1];
                                objs[p.FirstFieldPos + 1] = (long)dr[2];

                                if (!dr.IsDBNull(3)) { objs[p.FirstFieldPos + 2] = (int)dr[3]; } // idObj i idTab są opcją dla RFID

                                if (!dr.IsDBNull(4)) { objs[p.FirstFieldPos + 3] = (short)dr[4]; }
                            }
                            else if (p.ParamType == ParamTypes.SK_Gsm ||
                                p.ParamType == ParamTypes.SK_GpsSat)
                            {
                                // A NULL value leaves the slot null. GSM and satellite counts are
                                // read as Int16, GPS inputs as long and the default as float; each
                                // is widened to double.
                                if (!dr.IsDBNull(1))
                                    objs[p.FirstFieldPos] = (double)(Int16)dr[1];
                            }
                            else if (p.ParamType == ParamTypes.SK_GpsInputs)
                            {
                                if (!dr.IsDBNull(1))
                                    objs[p.FirstFieldPos] = (double)(long)dr[1];
                            }
                            else
                            {
                                if (!dr.IsDBNull(1))
                                    objs[p.FirstFieldPos] = (Double)(float)dr[1];
                            }
                        }
                    }

                    // Tick is given the running count after every slice.
                    Tick(cnt);

                    dr.Close();

                    RowsFetched = cnt;

                    // Przesuń dalszy zakres
                    dte = dte.Add(lts);
                    // Both ends move on by six hours, and the end is capped at the range stop. The
                    // loop ends once the start reaches the stop. For 08:00 to 17:00, dte becomes
                    // 19:59:59 after the first slice, is capped to 17:00, and dts becomes 14:00.
                    if (dte > mParam.DateStop.ToLocalTime()) { dte = mParam.DateStop.ToLocalTime(); }
                    dts = dts.Add(lts);
                }
                #endregion

                if (!CancellationPending) { RowsFetched = cnt; }
                else
                {
                    // A cancelled read reports zero rows and empties EntryTable.
                    RowsFetched = 0;
                    EntryTable.Clear();
                }

                stmt.Close(); stmt = null;
            }
            catch (SqlException e)
            {
                if (stmt != null) { stmt.Close(); }
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // On an SQL error, the error is logged and shown, and false is returned without
                // calling base.ReadData.
                return false;
            }
            finally
            {
                if (stmt != null) { stmt.Close(); }
            }

            return base.ReadData();
        }

        /// <summary>
        /// Przetwarza dane i wstawia do tabeli wynikowej.
        /// </summary>
        public override bool Recalculate()
        {
            // States carried from row to row are reset through the parameter set before the walk
            // begins.
            mParam.ResetActualValues(); // na wszelki wypadek

            // Worker and trailer caches are refreshed so that RFID cards resolve to current names
            // in GetRFIDName.
            AGS.CacheMgr.RefreshCache(CardFiles.Workers);
            AGS.CacheMgr.RefreshCache(CardFiles.Trailers);

            ResultTable.DefaultView.Sort = "";
            
            // SortedDictionary enumerates keys in ascending time, so the carried states follow the
            // timeline.
            foreach (DateTime dt in mDict.Keys)
            {
                DataRow resr = ResultTable.NewRow();
                DataRow entr = EntryTable.NewRow();

                // Pobierz wszystkie wartosci 
                object[] vals = mDict[dt];

                // Column 0 of both tables is the timestamp. Each parameter's values start at idx +
                // 1, where idx counts the value columns already used, in the same order AddColumns
                // created them.
                resr["time"] = dt;
                entr["Time"] = dt;

                int idx = 0;

                foreach (ParameterObjExt p in mParam.ParamList)
                {
                    #region Jak parametr binarny
                    if (p.ParamIsBinary())
                    {
                        bool ba;
                        // A binary value is present only where a row was read for it. Other
                        // timestamps repeat the last known state, so the output shows a continuous
                        // on/off line. The result table gets 1 or 0, and the entry table gets the
                        // text Wł or Wył.
                        if (vals[p.FirstFieldPos] == null)
                        {
                            ba = p.ActualValue;
                        }
                        else
                        {
                            ba = (bool)vals[p.FirstFieldPos];
                            p.ActualValue = ba;
                        }

                        resr[idx + 1] = ba ? 1 : 0;
                        entr[idx + 1] = ba ? "Wł" : "Wył";
                        idx++;
                    }
                    #endregion
                    #region Jak Karta
                    else if (p.ParamType == ParamTypes.SK_RFID)
                    {
                        // A card stays shown while the row time is not after its stop time. After
                        // that, the cell is empty and the card state is reset. A default DateTime
                        // stop means no card is held.
                        if (p.RFIDStop != new DateTime() && dt <= p.RFIDStop)
                        {
                            resr[idx + 1] = GetRFIDName(p.RFIDValue, p.RFIDIdTable, p.RFIDIdObject);
                            entr[idx + 1] = GetRFIDName(p.RFIDValue, p.RFIDIdTable, p.RFIDIdObject);
                        }
                        else
                        {
                            resr[idx + 1] = DBNull.Value;
                            entr[idx + 1] = DBNull.Value;

                            p.ResetRFID();
                        }

                        // A card read at this timestamp replaces the held card and is shown at
                        // once. When its object or table id is null, the value kept from before is
                        // used.
                        if (vals[p.FirstFieldPos] != null)
                        {
                            // zapamietaj os. wykonującą czynność
                            p.RFIDStop = (DateTime)vals[p.FirstFieldPos];
                            p.RFIDValue = (long)vals[p.FirstFieldPos + 1];

                            if (vals[p.FirstFieldPos + 2] != null) { p.RFIDIdObject = (int)vals[p.FirstFieldPos + 2]; }
                            if (vals[p.FirstFieldPos + 3] != null) { p.RFIDIdTable = (short)vals[p.FirstFieldPos + 3]; }

                            resr[idx + 1] = GetRFIDName(p.RFIDValue, p.RFIDIdTable, p.RFIDIdObject);
                            entr[idx + 1] = GetRFIDName(p.RFIDValue, p.RFIDIdTable, p.RFIDIdObject);
                        }

                        idx++;
                    }
                    #endregion
                    #region Position
                    else if (p.ParamType == ParamTypes.SK_Position)
                    {
                        // Position fills two columns, shown with six decimals, for example
                        // 19.123456.
                        if (vals[p.FirstFieldPos] != null)
                        {
                            resr[idx + 1] = (Double)vals[p.FirstFieldPos];
                            entr[idx + 1] = ((Double)vals[p.FirstFieldPos]).ToString("F6");
                        }

                        if (vals[p.FirstFieldPos + 1] != null)
                        {
                            resr[idx + 2] = (Double)vals[p.FirstFieldPos + 1];
                            entr[idx + 2] = ((Double)vals[p.FirstFieldPos + 1]).ToString("F6");
                        }

                        idx += 2;
                    }
                    #endregion
                    #region Max przyspieszenie
                    else if (p.ParamType == ParamTypes.SC_MaxAccel)
                    {
                        // Maximum acceleration fills three columns, shown as whole numbers.
                        if (vals[p.FirstFieldPos] != null)
                        {
                            resr[idx + 1] = (Int16)vals[p.FirstFieldPos];
                            entr[idx + 1] = ((Int16)vals[p.FirstFieldPos]).ToString();
                        }

                        if (vals[p.FirstFieldPos + 1] != null)
                        {
                            resr[idx + 2] = (Int16)vals[p.FirstFieldPos + 1];
                            entr[idx + 2] = ((Int16)vals[p.FirstFieldPos + 1]).ToString();
                        }

                        if (vals[p.FirstFieldPos + 2] != null)
                        {
                            resr[idx + 3] = (Int16)vals[p.FirstFieldPos + 2];
                            entr[idx + 3] = ((Int16)vals[p.FirstFieldPos + 2]).ToString();
                        }

                        idx += 3;
                    }
                    #endregion
                    else
                    {
                        if (vals[p.FirstFieldPos] != null)
                        {
                            resr[idx + 1] = (Double)vals[p.FirstFieldPos];

                            // Direction, satellite and GSM values are shown without decimals, and
                            // other values with two. For example, 12.3456 becomes 12 or 12.35.
                            switch (p.ParamType)
                            {
                                case ParamTypes.SK_Navigation:
                                case ParamTypes.SK_GpsSat:
                                case ParamTypes.SK_Gsm:
                                    entr[idx + 1] = ((Double)vals[p.FirstFieldPos]).ToString("F0");
                                    break;
                                default:
                                    entr[idx + 1] = ((Double)vals[p.FirstFieldPos]).ToString("F2");
                                    break;
                            }
                        }

                        idx++;
                    }
                }

                // One row per timestamp is added to each table, even when only some parameters
                // have values there.
                ResultTable.Rows.Add(resr);
                EntryTable.Rows.Add(entr);
            }
            
            return base.Recalculate();
        }

        /// <summary>
        /// Wyznaczanie nazwiska na dostarczonym RFID i typie obiektu (Osoba | Naczepa)
        /// </summary>
        /// <param name="value">Wartość RFID</param>
        /// <param name="idTable">Typ obiektu</param>
        /// <param name="idObject">Identyfikator obiektu</param>
        private object GetRFIDName(Int64 value, short idTable, int idObject)
        {
            // A value of 0 means no card and gives an empty cell. Without a table or object id,
            // the raw number is shown, so card 1234 becomes "1234". The Workers table id gives the
            // first and last name, and any other table id gives a trailer name.
            if (value == 0)
                return DBNull.Value;

            if (idTable == 0 || idObject == 0) 
                return value.ToString();

            if (idTable == (short)CardFiles.Workers)
                return GetWorkerName(idObject);
            else
                return GetTrailerName(idObject);
        }

        private object GetWorkerName(int idObject)
        {
            // A missing cache or missing worker gives an empty cell rather than an error. The
            // trailer lookup below works the same way.
            WorkersCache wcache = AGS.CacheMgr.GetCache(CardFiles.Workers, Cache.CacheRefreshType.Normal) as WorkersCache;
            if (wcache == null) { return DBNull.Value; }

            WorkerCacheObj wobj = wcache.TryGetItem(idObject);
            if (wobj == null) { return DBNull.Value; }

            return string.Format("{0} {1}", wobj.Name, wobj.LastName);
        }

        private object GetTrailerName(int idObject)
        {
            TrailersCache tcache = AGS.CacheMgr.GetCache(CardFiles.Trailers, Cache.CacheRefreshType.Normal) as TrailersCache;
            if (tcache == null) { return DBNull.Value; }

            TrailerObj tobj = tcache.TryGetItem(idObject);
            if (tobj == null) { return DBNull.Value; }

            return tobj.Name;
        }

        private void GenerateChartTable()
        {
            // ChartTable is rebuilt from EntryTable's columns on each call. Boolean columns become
            // Int32 so they can be plotted.
            if (ChartTable.Columns.Count > 0)
            {
                ChartTable.Clear();
                ChartTable.Columns.Clear();
            }

            // Kolumny tabeli do wykresu różnią się od tabeli wynikowej, wartosci bool mają zmienione typy na int.
            for (int i = 0; i < EntryTable.Columns.Count; i++)
            {
                if (EntryTable.Columns[i].DataType == Type.GetType("System.Boolean"))
                {
                    AddColumn(ChartTable, EntryTable.Columns[i].ColumnName, Type.GetType("System.Int32"));
                }
                else
                {
                    AddColumn(ChartTable, EntryTable.Columns[i].ColumnName, EntryTable.Columns[i].DataType);
                }
            }
        }

        private Boolean CalculateChart()
        {
            return true;
        }

        /// <summary>
        /// Kopia wszystkich wartosci z tablei która suyży do wyświetlania danych w gridzie do tablicy która posłuży do narysowania danych na wykresie.
        /// Kopiowanie w tym wypadku jest sprwdzone jako najszybsza metoda.
        /// </summary>
        private Boolean CopyTable()
        {
            // cardpos ends as the list index of the last RFID parameter, or -1 if there is none.
            int cardpos = -1;

            PointValue.ValuesTypes.Clear();

            // Szukaj czy istnieje parametr typu RFID
            for (int i = 0; i < mParam.ParamList.Count; i++)
            {
                if (mParam.ParamList[i].ParamType == ParamTypes.SK_RFID)
                {
                    cardpos = i;
                }
            }

            foreach (DataRow df in EntryTable.Rows)
            {
                DataRow dt = ChartTable.NewRow();
                // Each Boolean in a row becomes a step level: the first true value plots at 10,
                // the next at 8, then 6 and so on, and false plots at 0. This keeps several on/off
                // lines from overlapping.
                int idx = 10;

                for (int i = 0; i < df.ItemArray.Length; i++)
                {
                    if (df.ItemArray[i] is DateTime)
                    {
                        DateTime tdx = (DateTime)df.ItemArray[i];
                        // Timestamps are converted to local time for the chart.
                        dt[i] = tdx.ToLocalTime();
                    }
                    else if (df.ItemArray[i] is bool)
                    {
                        // Zmien na inta 10, 8, 6, 4 ... co 2
                        bool bdx = (bool)df.ItemArray[i];
                        dt[i] = bdx ? idx : 0;
                        idx -= 2;
                    }
                    else if (cardpos != -1 && i == (cardpos + 2)) // dla każdego RFID kolejny element w danych jest RFID
                    {
                        // The column at index cardpos + 2 is drawn as 12 when it holds a positive
                        // Int32, and as 0 when it is zero, negative or null.
                        if (!DBNull.Value.Equals(df.ItemArray[i]))
                        {
                            dt[i] = (Int32)df.ItemArray[i] > 0 ? 12 : 0;
                        }
                        else
                        {
                            dt[i] = 0;
                        }
                    }
                    else
                    {
                        dt[i] = df.ItemArray[i];
                    }
                }

                ChartTable.Rows.Add(dt);
            }

            return true;
        }
        #endregion

        #region Private functions

        private void AddColumns(AspPoParamsObj par)
        {
            // Columns are rebuilt on each read: time first, then each parameter's columns in
            // ParamList order. Recalculate fills them by idx in that same order.
            ResultTable.Columns.Clear();
            AddColumn(ResultTable, "time", Type.GetType("System.DateTime"));

            foreach (ParameterObjExt p in par.ParamList)
            {
                foreach (DataColumn c in p.GetParamColumns())
                {
                    AddColumn(ResultTable, c.ColumnName, c.DataType);
                }
            }
        }

        private void MyLog()
        {
            // Prints the layouts of both tables and each parameter's slot positions to the
            // console.
            Console.WriteLine("\nResultTable");
            foreach (DataColumn c in ResultTable.Columns)
            {
                Console.WriteLine("Column: {0}, - {1}", c.ColumnName, c.DataType.ToString());
            }

            Console.WriteLine("\nEntryTable");
            foreach (DataColumn c in EntryTable.Columns)
            {
                Console.WriteLine("Column: {0}, - {1}", c.ColumnName, c.DataType.ToString());
            }

            Console.WriteLine("\n----------------------\nPARAMETRY:");
            foreach (ParameterObjExt p in mParam.ParamList)
            {
                Console.WriteLine("{0} IDX:{1} FieldsCnt:{2} FirstFieldPos:{3}", p.Name, p.Index, p.FieldsCnt, p.FirstFieldPos);
            }
        }

        /// <summary>
        /// Pobiera nazwę tabeli wartości dla określonego parametru
        /// </summary>
        /// <param name="p">Parametr</param>
        private string GetTableName(ParameterObjExt p)
        {
            // The value table depends only on the parameter type.
            return AGS.GetTableName(p.ParamType);
        }

        /// <summary>
        /// Zwraca komendę odczytu wartosci dla parametru
        /// </summary>
        /// <param name="p">Parametr</param>
        private string GetOneParamQuery(ParameterObjExt p)
        {
            StringBuilder q = new StringBuilder();

            switch (p.ParamType)
            {
                // Parametry binarne
                case ParamTypes.SC_Binary:
                case ParamTypes.SC_Counter:
                case ParamTypes.SC_Stoper:
                case ParamTypes.SK_DINAmp:
                    // Interval tables return a row when its interval overlaps the slice, that is,
                    // when it starts no later than the slice end and stops after the slice start.
                    q.Append(" SELECT a.startTime, a.value ");
                    // The table name is inserted as text from AGS.GetTableName, while times and
                    // ids are bound as parameters.
                    q.AppendFormat(" FROM {0} a ", GetTableName(p));
                    q.Append(" WHERE ");
                    q.Append("     a.startTime <= @tstop ");
                    q.Append(" AND a.stopTime > @tstart ");
                    q.Append(" AND a.idParameter = @idParameter ORDER BY a.startTime ");
                    break;
                case ParamTypes.SK_RFID:
                    // RFID rows also return the stop time, card value and optional object and
                    // table ids, read as dr[1] to dr[4]. Here, an interval that ends exactly at
                    // the slice start still matches.
                    q.Append(" SELECT a.startTime, a.stopTime, a.value, a.idObject, a.idTable ");
                    q.AppendFormat(" FROM {0} a ", GetTableName(p));
                    q.Append(" WHERE ");
                    q.Append("     a.startTime <= @tstop ");
                    q.Append(" AND a.stopTime >= @tstart ");
                    q.Append(" AND a.idParameter = @idParameter ORDER BY a.startTime ");
                    break;
                case ParamTypes.SK_Position:
                    // Sample tables select rows whose time lies inside the slice, with both ends
                    // included. Speed, direction, satellite and GSM queries also skip NULL
                    // readings.
                    q.AppendFormat(" SELECT v.time, v.longitude, v.latitude FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject ORDER BY v.time ", GetTableName(p));
                    break;
                case ParamTypes.SC_MaxAccel:
                    q.AppendFormat(" SELECT v.time, v.maxAccelerating, v.maxDecelerating, v.maxAccelTurn  FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idParameter = @idParameter ORDER BY v.time ", GetTableName(p));
                    break;
                case ParamTypes.SK_Speed:
                    q.AppendFormat(" SELECT v.time, v.speed FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.speed IS NOT NULL ORDER BY v.time ", GetTableName(p));
                    break;
                case ParamTypes.SK_Navigation:
                    q.AppendFormat(" SELECT v.time, v.direction FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.direction IS NOT NULL ORDER BY v.time ", GetTableName(p));
                    break;
                case ParamTypes.SK_GpsSat:
                    q.AppendFormat(" SELECT v.time, v.visibleSatelites FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.visibleSatelites IS NOT NULL ORDER BY v.time ", GetTableName(p));
                    break;
                case ParamTypes.SK_Gsm:
                    q.AppendFormat(" SELECT v.time, v.gsmLevel FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.gsmLevel IS NOT NULL ORDER BY v.time ", GetTableName(p));
                    break;
                default:
                    // Default case: one value per sample, filtered by parameter index.
                    q.AppendFormat(" SELECT v.time, v.value FROM {0} v  WHERE v.time BETWEEN @tstart and @tstop AND v.idParameter = @idParameter ORDER BY v.time", GetTableName(p));
                    break;
            }

            return q.ToString();
        }
        #endregion
    }
}
